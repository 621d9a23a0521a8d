/*
 * Finds processes by executable name on a Windows CE device through the toolhelp snapshot API. It
 * can terminate the first match or report whether any match is running. Both public methods take a
 * process snapshot and pass one raw byte buffer to Process32First and then repeatedly to
 * Process32Next. Each filled buffer is decoded into a PROCESSENTRY32 object read at fixed byte
 * offsets. ToByteArray must write the buffer's own size into its first four bytes before the first
 * call, and the same buffer is reused for every step of the walk. Names are matched
 * case-insensitively by lowercasing both sides.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;


namespace GAlarm.KillProcess
{
    class KillProcess
    {
        #region Private Variables and Constants
        /// <summary>
        /// The access mask requested from OpenProcess for the handle that is later passed to
        /// GetExitCodeProcess and TerminateProcess.
        /// </summary>
        const uint PROCESS_ALL_ACCESS = 0x1F0FFF;
        #endregion

        #region Functions
        [DllImport("toolhelp.dll", SetLastError = true)]
        static extern IntPtr CreateToolhelp32Snapshot(SnapshotFlags dwFlags, uint processid);
        [DllImport("Toolhelp.dll", SetLastError = true)]
        public static extern bool CloseToolhelp32Snapshot(IntPtr hSnapshot);
        [DllImport("coredll.dll")]
        static extern IntPtr OpenProcess(uint flags, bool fInherit, uint PID);
        [DllImport("coredll.dll", SetLastError = true)]
        static extern bool CloseHandle(IntPtr hHandle);
        /// <summary>
        /// Both loops treat a return value of 1 as an entry having been written into the buffer,
        /// and any other value ends the walk.
        /// </summary>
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
        #endregion

        #region Public Methods

        /// <summary>
        /// Terminates a process on the Pocket PC.
        /// </summary>
        /// <param name="pName">The name of the process to terminate.</param> 
        public static void Kill(string pName)
        {
            //Create a snapshot
            IntPtr hSnapshot = CreateToolhelp32Snapshot(KillProcess.SnapshotFlags.TH32CS_SNAPPROCESS | KillProcess.SnapshotFlags.TH32CS_SNAPNOHEAPS, 0);
            KillProcess.PROCESSENTRY32 procEnt = new KillProcess.PROCESSENTRY32();
            KillProcess.PROCESSENTRY32 procInfo;
            // The result is a 564-byte zeroed buffer whose dwSize field already holds 564, which
            // is the form the snapshot walk expects before it fills the entry.
            byte[] aux = procEnt.ToByteArray();
            procInfo = new KillProcess.PROCESSENTRY32(aux);
            //retrieve all the processes and range through to get the particular one
            int res = KillProcess.Process32First(hSnapshot, aux);
            IntPtr hProcess;
            // The buffer is overwritten in place by each Process32Next call, so procInfo must be
            // decoded afresh on every pass before the name is compared.
            while (res == 1)
            {
                procInfo = new KillProcess.PROCESSENTRY32(aux);
                if (procInfo.szExeFile.ToLower() == pName.ToLower())
                {
                    // Only the first matching entry is acted on. The method returns straight after
                    // it, so other processes with the same executable name keep running.
                    hProcess = OpenProcess(PROCESS_ALL_ACCESS, false, procInfo.th32ProcessID);
                    IntPtr uExitCode;
                    // The exit code read from the still-running process is passed on as the exit
                    // code given to TerminateProcess.
                    GetExitCodeProcess(hProcess, out uExitCode);
                    TerminateProcess(hProcess, uExitCode);
                    CloseHandle(hProcess);
                    // On this early return the snapshot is closed here, because the close after
                    // the loop is never reached.
                    CloseToolhelp32Snapshot(hSnapshot);
                    return;
                }
                res = KillProcess.Process32Next(hSnapshot, aux);
            }
            CloseToolhelp32Snapshot(hSnapshot);
        }


        /// <summary>
        /// Determins if a process is running on the Pocket PC.
        /// </summary>
        /// <param name="pName">The name of the process to use.</param> 
        public static bool IsRunning(string pName)
        {
            //Create a snapshot
            IntPtr hSnapshot = CreateToolhelp32Snapshot(KillProcess.SnapshotFlags.TH32CS_SNAPPROCESS | KillProcess.SnapshotFlags.TH32CS_SNAPNOHEAPS, 0);
            KillProcess.PROCESSENTRY32 procEnt = new KillProcess.PROCESSENTRY32();
            KillProcess.PROCESSENTRY32 procInfo;
            byte[] aux = procEnt.ToByteArray();
            procInfo = new KillProcess.PROCESSENTRY32(aux);
            //retrieve all the processes and range through to get the particular one
            int res = KillProcess.Process32First(hSnapshot, aux);
            // Counts every entry whose name matches. For example, two running copies of the same
            // executable give 2, and any count of 1 or more returns true.
            int intProcesses = 0;
            while (res == 1)
            {
                procInfo = new KillProcess.PROCESSENTRY32(aux);
                if (procInfo.szExeFile.ToLower() == pName.ToLower())
                {
                    intProcesses++;
                }
                res = KillProcess.Process32Next(hSnapshot, aux);
            }
            CloseToolhelp32Snapshot(hSnapshot);

            if (intProcesses >= 1)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region PROCESSENTRY32
        /// <summary>
        /// A managed copy of one toolhelp process entry, built by reading the raw buffer at the
        /// offsets defined below.
        /// </summary>
        public class PROCESSENTRY32
        {
            #region Constants
            //offsets in data structure
            const int SizeOffset = 0;
            const int UsageOffset = 4;
            const int ProcessIDOffset = 8;
            const int DefaultHeapIDOffset = 12;
            const int ModuleIDOffset = 16;
            const int ThreadsOffset = 20;
            const int ParentProcessIDOffset = 24;
            const int PriClassBaseOffset = 28;
            const int dwFlagsOffset = 32;
            /// <summary>
            /// The executable name takes MAX_PATH UTF-16 characters, which is 260 × 2 = 520 bytes.
            /// It runs from offset 36 up to 556, where MemoryBaseOffset begins.
            /// </summary>
            const int ExeFileOffset = 36;
            const int MemoryBaseOffset = 556;
            const int AccessKeyOffset = 560;
            /// <summary>
            /// The total buffer length is the last field's offset plus its four bytes: 560 + 4 =
            /// 564.
            /// </summary>
            const int Size = 564;
            const int MAX_PATH = 260;
            #endregion

            #region Struct Variables
            public uint dwSize;
            public uint cntUsage;
            public uint th32ProcessID;
            public uint th32DefaultHeapID;
            public uint th32ModuleID;
            public uint cntThreads;
            public uint th32ParentProcessID;
            /// <summary>
            /// This field is declared as long but is filled from a four-byte unsigned read at
            /// offset 28, so its value always fits in a uint.
            /// </summary>
            public long pcPriClassBase;
            public uint dwFlags;
            public string szExeFile;
            public uint th32MemoryBase;
            public uint th32AccessKey;
            #endregion

            public PROCESSENTRY32()
            {
            }

            public PROCESSENTRY32(byte[] aData)
            {
                dwSize = Util.GetUInt(aData, SizeOffset);
                cntUsage = Util.GetUInt(aData, UsageOffset);
                th32ProcessID = Util.GetUInt(aData, ProcessIDOffset);
                th32DefaultHeapID = Util.GetUInt(aData, DefaultHeapIDOffset);
                th32ModuleID = Util.GetUInt(aData, ModuleIDOffset);
                cntThreads = Util.GetUInt(aData, ThreadsOffset);
                th32ParentProcessID = Util.GetUInt(aData, ParentProcessIDOffset);
                pcPriClassBase = Util.GetUInt(aData, PriClassBaseOffset);
                dwFlags = Util.GetUInt(aData, dwFlagsOffset);
                // The name field is padded with NUL characters to its full 520 bytes. Trimming
                // them lets a stored name such as "app.exe" compare equal to the plain string.
                szExeFile = Util.GetString(aData, ExeFileOffset, MAX_PATH * 2).TrimEnd(new char[] { '\0' });
                th32MemoryBase = Util.GetUInt(aData, MemoryBaseOffset);
                th32AccessKey = Util.GetUInt(aData, AccessKeyOffset);
            }

            /// <summary>
            /// Only the size field is written; every other byte stays zero until a snapshot call
            /// fills the buffer.
            /// </summary>
            public byte[] ToByteArray()
            {
                byte[] aData = new byte[Size];
                Util.SetUInt(aData, SizeOffset, Size);
                return aData;
            }

            /// <summary>
            ///  The name of the .exe file for the process
            /// </summary>
            public string ExeFile
            {
                get { return szExeFile; }
            }

            /// <summary>
            ///  Process identifier
            /// </summary>
            public ulong ProcessID
            {
                // Widens the 32-bit process id to ulong without changing its value.
                get { return th32ProcessID; }
            }

            /// <summary>
            ///  The Base Address of the process
            /// </summary>
            public uint BaseAddress
            {
                get { return th32MemoryBase; }
            }

            /// <summary>
            ///  Number of threads in the process
            /// </summary>
            public ulong ThreadCount
            {
                get { return cntThreads; }
            }
        }
        #endregion
        #region Utility Methods

        internal class Util
        {
            internal static UInt32 GetUInt(byte[] aData, int Offset)
            {
                // Reads four bytes starting at Offset, in the machine's byte order.
                return System.BitConverter.ToUInt32(aData, Offset);
            }

            /// <summary>
            /// Copies the four bytes of the int into aData at Offset; it is used only to stamp the
            /// entry size.
            /// </summary>
            internal static void SetUInt(byte[] aData, int Offset, int Value)
            {
                byte[] aBytes = System.BitConverter.GetBytes(Value);
                System.Buffer.BlockCopy(aBytes, 0, aData, Offset, aBytes.Length);
            }

            internal static string GetString(byte[] aData, int Offset, int Length)
            {
                // Length is a byte count. The bytes are decoded as little-endian UTF-16, so 520
                // bytes give 260 characters.
                string str = System.Text.Encoding.Unicode.GetString(aData, Offset, Length);
                return str;
            }
        }

        /// <summary>
        /// Defines the Windows Wi32 Snapshot Flags.
        /// </summary>
        [Flags]
        public enum SnapshotFlags : uint
        {
            /// <summary>
            /// Kill and IsRunning combine TH32CS_SNAPPROCESS with TH32CS_SNAPNOHEAPS to request a
            /// process list without heap data.
            /// </summary>
            TH32CS_INHERIT = 0x80000000,
            TH32CS_SNAPALL = 31,
            TH32CS_SNAPHEAPLIST = 0x00000001,
            TH32CS_SNAPMODULE = 0x00000008,
            TH32CS_SNAPMODULE32 = 0x00000010,
            TH32CS_SNAPPROCESS = 0x00000002,
            TH32CS_SNAPTHREAD = 0x00000004,
            TH32CS_SNAPNOHEAPS = 0x40000000
        }
        #endregion
    }
}
