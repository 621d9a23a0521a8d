/*
 * Finds processes by executable name through a toolhelp snapshot of the process list, and either
 * terminates the first match or reports whether one exists. Kill and IsRunning both hand a
 * 564-byte buffer, whose first field holds its own size, to Process32First and Process32Next,
 * decode each filled buffer into a PROCESSENTRY32 by fixed offsets, and compare names ignoring
 * case. The snapshot handle is closed on every return path.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace GAlarm.KillProcess
{
    class KillProcess
    {
        // Define the different fields that you pass to the 
        // CreateToolhelp32Snapshot function.
        [FlagsAttribute]
        public enum SnapshotFlags : uint
        {
            TH32CS_INHERIT = 0x80000000, // Indicates that the snapshot handle is to be inheritable
            /// <summary>
            /// Combines the heap, module, 32-bit module, process and thread flags; C# allows the
            /// members it names to be declared after it.
            /// </summary>
            TH32CS_SNAPALL = TH32CS_SNAPHEAPLIST | TH32CS_SNAPMODULE | TH32CS_SNAPMODULE32 | TH32CS_SNAPPROCESS | TH32CS_SNAPTHREAD, //Includes all processes and threads in the system in the snapshot
            TH32CS_SNAPHEAPLIST = 0x00000001, // Includes the heap list of the specified process in the snapshot.
            TH32CS_SNAPMODULE = 0x00000008, // Includes the module list of the specified process in the snapshot.
            TH32CS_SNAPMODULE32 = 0x00000010, // Includes the 32-bit module list of the specified process in the snapshot when called from a 64-bit process
            TH32CS_SNAPPROCESS = 0x00000002, // Includes all processes in the system in the snapshot.
            TH32CS_SNAPTHREAD = 0x00000004, // Includes all threads in the system in the snapshot.
            TH32CS_SNAPNOHEAPS = 0x40000000  // for WinCE here is a not heaps include
        }

        /// <summary>
        /// Access requested when opening a matched process before terminating it.
        /// </summary>
        const uint PROCESS_ALL_ACCESS = 0x1F0FFF;

        internal class Util
        {
            /// <summary>
            /// Reads four bytes at Offset in the platform's byte order, so four bytes must remain
            /// after Offset.
            /// </summary>
            internal static uint GetUInt(byte[] aData, int Offset)
            {
                return BitConverter.ToUInt32(aData, Offset);
            }
            /// <summary>
            /// Writes Value's four bytes at Offset, overwriting what was there.
            /// </summary>
            internal static void SetUInt(byte[] aData, int Offset, int Value)
            {
                byte[] resu = BitConverter.GetBytes(Value);
                Buffer.BlockCopy(resu, 0, aData, Offset, resu.Length);
            }

            /// <summary>
            /// Decodes Length bytes as UTF-16, so Length must be twice the character count; NUL
            /// characters are kept for the caller to trim.
            /// </summary>
            internal static string GetString(byte[] aData, int Offset, int Length)
            {
                string sRet = Encoding.Unicode.GetString(aData, Offset, Length);
                return sRet;
            }
        }

        /// <summary>
        /// Managed view of one native process entry, read field by field from the raw buffer the
        /// toolhelp calls fill.
        /// </summary>
        public class PROCESSENTRY32
        {
            private const int SizeOffset = 0;
            private const int UsageOffset = 4;
            private const int ProcessIDOffset = 8;
            private const int DefaultHeapIDOffset = 12;
            private const int ModuleIDOffset = 16;
            private const int ThreadsOffset = 20;
            private const int ParentProcessIDOffset = 24;
            private const int PriClassBaseOffset = 28;
            private const int dwFlagsOffset = 32;
            /// <summary>
            /// The name holds MAX_PATH UTF-16 characters, 260 × 2 = 520 bytes, so it runs from 36
            /// to 556 where MemoryBaseOffset begins; AccessKeyOffset at 560 plus four bytes ends at
            /// Size, 564.
            /// </summary>
            private const int ExeFileOffset = 36;
            private const int MemoryBaseOffset = 556;
            private const int AccessKeyOffset = 560;
            private const int Size = 564;
            private const int MAX_PATH = 260;

            public uint dwSize;
            public uint cntUsage;
            public uint th32ProcessID;
            public uint th32DefaultHeapID;
            public uint th32ModuleID;
            public uint cntThreads;
            public uint th32ParentProcessID;
            public long pcPriClassBase;
            public uint dwFlags;
            public string szExeFile;
            public uint th32MemoryBase;
            public uint th32AccessKey;

            public PROCESSENTRY32()
            {
            }

            /// <summary>
            /// The buffer must be at least Size bytes, since the last field is read at offset 560.
            /// </summary>
            public PROCESSENTRY32(byte[] aData)
            {
                this.dwSize = Util.GetUInt(aData, 0);
                this.cntUsage = Util.GetUInt(aData, UsageOffset);
                this.th32ProcessID = Util.GetUInt(aData, ProcessIDOffset);
                this.th32DefaultHeapID = Util.GetUInt(aData, DefaultHeapIDOffset);
                this.th32ModuleID = Util.GetUInt(aData, ModuleIDOffset);
                this.cntThreads = Util.GetUInt(aData, ThreadsOffset);
                this.th32ParentProcessID = Util.GetUInt(aData, ParentProcessIDOffset);
                // The four-byte priority value is widened to long.
                this.pcPriClassBase = Util.GetUInt(aData, PriClassBaseOffset);
                this.dwFlags = Util.GetUInt(aData, dwFlagsOffset);
                // The fixed-size name field is NUL-filled after the name, so trailing NULs are
                // trimmed to leave the bare file name.
                this.szExeFile = Util.GetString(aData, ExeFileOffset, MAX_PATH * 2).TrimEnd(new char[] { '\0' });
                this.th32MemoryBase = Util.GetUInt(aData, MemoryBaseOffset);
                this.th32AccessKey = Util.GetUInt(aData, AccessKeyOffset);
            }

            /// <summary>
            /// Produces a zeroed buffer of Size bytes with dwSize set to 564 at offset 0; the
            /// toolhelp enumeration calls expect that size field to be set before they fill the
            /// buffer.
            /// </summary>
            public byte[] ToByteArray()
            {
                byte[] aData = new byte[Size];
                Util.SetUInt(aData, 0, Size);
                return aData;
            }

            public string ExeFile
            {
                get { return this.szExeFile; }
            }

            public ulong ProcessID
            {
                get { return this.th32ProcessID; }
            }

            public uint BaseAddress
            {
                get { return this.th32MemoryBase; }
            }

            public ulong ThreadCount
            {
                get { return this.cntThreads; }
            }

        }

        //function definitions
        [DllImport("toolhelp.dll", SetLastError = true)]
        static extern IntPtr CreateToolhelp32Snapshot(SnapshotFlags dwFlags, uint processid);

        [DllImport("Toolhelp.dll", SetLastError = true)]
        public static extern bool CloseToolhelp32Snapshot(IntPtr hSnapshot);

        [DllImport("coredll.dll")]
        static extern IntPtr OpenProcess(uint flags, bool fInherit, uint PID);

        [DllImport("coredll.dll", SetLastError = true)]
        static extern bool CloseHandle(IntPtr hHandle);

        [DllImport("toolhelp.dll", SetLastError = true)]
        internal static extern int Process32First(IntPtr handle, byte[] pe);

        [DllImport("toolhelp.dll", SetLastError = true)]
        internal static extern int Process32Next(IntPtr handle, byte[] pe);


        [DllImport("coredll", SetLastError = true)]
        internal static extern uint GetWindowThreadProcessId(IntPtr hwnd, out uint lpdwProcessId);


        [DllImport("CoreDLL.dll", SetLastError = true)]
        static extern bool GetExitCodeProcess(IntPtr Handle, out IntPtr Wait);

        [DllImport("CoreDll.dll", SetLastError = true)]
        static extern int TerminateProcess(IntPtr processIdOrHandle, IntPtr exitCode);


        /// <summary>
        /// Terminates only the first process whose name matches pName ignoring case; if none
        /// matches, nothing is terminated. The exit code handed to TerminateProcess is the one
        /// GetExitCodeProcess reports for the process at that moment.
        /// </summary>
        public static void Kill(string pName)
        {

            // Snapshot of the process list without heap lists, with 0 as the process id argument.
            IntPtr pHandle = CreateToolhelp32Snapshot(SnapshotFlags.TH32CS_SNAPPROCESS | SnapshotFlags.TH32CS_SNAPNOHEAPS, 0);

            IntPtr hwnd;
            PROCESSENTRY32 procEntry = new PROCESSENTRY32();
            PROCESSENTRY32 pe = new PROCESSENTRY32();
            byte[] aData = procEntry.ToByteArray();
            pe = new PROCESSENTRY32(aData);

            // Each call overwrites aData with the next entry; the loop continues while the call
            // returns 1, decoding a new PROCESSENTRY32 from the buffer on every pass.
            int aErr = Process32First(pHandle, aData);
            while (aErr == 1)
            {
                pe = new PROCESSENTRY32(aData);

                if (pe.szExeFile.ToLower() == pName.ToLower())
                {
                    hwnd = OpenProcess(PROCESS_ALL_ACCESS, false, pe.th32ProcessID);

                    IntPtr Wait;
                    GetExitCodeProcess(hwnd, out Wait);
                    TerminateProcess(hwnd, Wait);
                    // Both the process handle and the snapshot are closed here, since the early
                    // return skips the cleanup after the loop.
                    CloseHandle(hwnd);
                    CloseToolhelp32Snapshot(pHandle);
                    return;

                }
                aErr = Process32Next(pHandle, aData);
            }

            CloseToolhelp32Snapshot(pHandle);

        }




        /// <summary>
        /// Returns true at the first case-insensitive name match and false once the entries run
        /// out.
        /// </summary>
        public static bool IsRunning(string pName)
        {

            IntPtr pHandle = CreateToolhelp32Snapshot(SnapshotFlags.TH32CS_SNAPPROCESS | SnapshotFlags.TH32CS_SNAPNOHEAPS, 0);

            PROCESSENTRY32 procEntry = new PROCESSENTRY32();
            PROCESSENTRY32 pe = new PROCESSENTRY32();
            byte[] aData = procEntry.ToByteArray();
            pe = new PROCESSENTRY32(aData);

            int aErr = Process32First(pHandle, aData);
            while (aErr == 1)
            {
                pe = new PROCESSENTRY32(aData);

                if (pe.szExeFile.ToLower() == pName.ToLower())
                {
                    CloseToolhelp32Snapshot(pHandle);
                    return true;
                }
                aErr = Process32Next(pHandle, aData);
            }
            CloseToolhelp32Snapshot(pHandle);
            return false;
        }

    }
}
