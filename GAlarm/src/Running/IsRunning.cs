/*
 * Detects an earlier running copy of the program by creating a named mutex and checking whether
 * the name already existed. CreateMutex is declared with SetLastError, so
 * Marshal.GetLastWin32Error can read the error it left.
 */
using System;
using System.Runtime.InteropServices;

namespace GAlarm.Running
{
    class IsRunning
    {
        [DllImport("coredll.dll")]
        static extern int GetLastError();
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, Boolean InitialOwner, string MutexName);
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern Boolean ReleaseMutex(IntPtr hMutex);

        public const Int32 NATIVE_ERROR_ALREADY_EXISTS = 183;

        public static bool IsInstanceRunning()
        {
            IntPtr mutexHandle;
            // The handle is not stored or closed here, so the mutex stays open while this process
            // runs.
            mutexHandle = CreateMutex(IntPtr.Zero, true, "GAlarmMutex");
            if (mutexHandle == IntPtr.Zero)
            {
                // A failed create reports that no other instance is running.
                return false;
            }
            else if (Marshal.GetLastWin32Error() == NATIVE_ERROR_ALREADY_EXISTS)
            {
                // Error 183 means the name already existed, so another instance created it first.
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
