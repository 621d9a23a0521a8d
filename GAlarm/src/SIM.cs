using System;
using System.Runtime.InteropServices;

namespace GAlarm
{
    /// <summary>
    /// Wraps cellcore.dll SIM functions through P/Invoke; handles are passed as int, and a return
    /// of 0 is treated as success.
    /// </summary>
    public class SIM
    {
        /// <summary>
        /// Locking-facility codes for the lock-status calls, numbered 0 to 9.
        /// </summary>
        public const int SIM_LOCKFACILITY_CNTRL = 0x00;
        public const int SIM_LOCKFACILITY_PH_SIM = 0x01;
        public const int SIM_LOCKFACILITY_PH_FSIM = 0X02;
        public const int SIM_LOCKFACILITY_SIM = 0X03;
        public const int SIM_LOCKFACILITY_SIM_PIN2 = 0X04;
        public const int SIM_LOCKFACILITY_SIM_FIXEDIALING = 0X05;
        public const int SIM_LOCKFACILITY_NETWORKPERS = 0X06;
        public const int SIM_LOCKFACILITY_NETWORKSUBPERS = 0X07;
        public const int SIM_LOCKFACILITY_SERVICEPROVPERS = 0X08;
        public const int SIM_LOCKFACILITY_CORPPERS = 0X09;

        [System.Runtime.InteropServices.DllImport("cellcore.dll")]
        public static extern int SimInitialize(uint dwFlags, int lpfnCallBack, uint dwParam, ref int lphSim);
        [System.Runtime.InteropServices.DllImport("cellcore.dll")]
        public static extern int SimDeinitialize(int hSim);
        [System.Runtime.InteropServices.DllImport("cellcore.dll", SetLastError = true)]
        public static extern int SimSetLockingStatus(int hSim, uint dwLockingFacility, string lpszPassword, bool fEnabled);
        [System.Runtime.InteropServices.DllImport("cellcore.dll")]
        public static extern int SimGetPhoneLockedState(int hSim, out uint lpdwLockedState);
        [System.Runtime.InteropServices.DllImport("cellcore.dll", SetLastError = true)]
        public static extern int SimGetLockingStatus(int hSim, uint dwLockingFacility, ref string lpszPassword, ref bool fEnabled);
        [System.Runtime.InteropServices.DllImport("cellcore.dll")]
        public static extern int SimUnlockPhone(int hSim, string lpszPassword, String lpszNewPin);

        /// <summary>
        /// Reports whether the phone lock state equals 2; a failed initialize or state read yields
        /// false.
        /// </summary>
        public bool IsLocked()
        {
            int Handle = 0;
            uint State;
            // Callback and flags are passed as zero; Handle receives the SIM handle used by the
            // following calls.
            int dwResult = SimInitialize(0, 0, 0, ref Handle);
            if (dwResult != 0)
                return false;

            dwResult = SimGetPhoneLockedState(Handle, out State);
            if (dwResult != 0)
            {
                SimDeinitialize(Handle);
                return false;
            }

            dwResult = SimDeinitialize(Handle);
            // Only state 2 counts as locked; state 1 and any other value return false.
            if (State == 1)
                return false;
            else if (State == 2)
                return true;
            return false;
        }

        /// <summary>
        /// Unlocks the SIM with the given PIN when the lock state is not 1, then calls EnablePhone;
        /// returns false only if initialize or unlock fails.
        /// </summary>
        public bool PIN(string pin)
        {
            // "-1" and "0" return success at once without touching the SIM.
            if (pin == "-1" || pin == "0") return true;

            int Handle = 0;
            int dwResult = SimInitialize(0, 0, 0, ref Handle);

            if (dwResult != 0)
                return false;

            // Waits half a second after initializing before reading the lock state; the read's
            // result code is ignored and the state is written to the debug log.
            System.Threading.Thread.Sleep(500);
            uint lpState;
            SimGetPhoneLockedState(Handle, out lpState);

            Debug.W("SIM", string.Format("Lockstate: {0}", lpState));

            // Any state other than 1 leads to an unlock attempt with the PIN and no new PIN; if
            // the unlock fails the method returns false at once.
            if (lpState != 1)
            {
                dwResult = SimUnlockPhone(Handle, pin, null);
                if (dwResult != 0)
                {
                    SimDeinitialize(Handle);
                    return false;
                }
                dwResult = SimDeinitialize(Handle);
                // After a successful unlock, a FlightMode object is initialized, EnablePhone is
                // called and the object is shut down.
                FlightMode fm = new FlightMode();
                fm.Initialize();
                fm.EnablePhone();
                fm.Shutdown();
            }
            else
                SimDeinitialize(Handle);
            return true;
        }
    }
}
