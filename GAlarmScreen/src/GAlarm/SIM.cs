/*
 * Wraps cellcore.dll SIM calls to check whether the phone is locked and to unlock it with a PIN.
 * Each method opens its own session with SimInitialize, treats a result of 0 as success, and reads
 * the phone lock state. After a successful unlock, PIN closes the session and then runs the
 * FlightMode calls Initialize, EnablePhone and Shutdown, in that order.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GAlarm
{
    public class SIM
    {
        /// <summary>
        /// Lock facility identifiers for the dwLockingFacility parameter of SimSetLockingStatus and
        /// SimGetLockingStatus.
        /// </summary>
        public const int SIM_LOCKFACILITY_CNTRL = 0;
        public const int SIM_LOCKFACILITY_PH_SIM = 1;
        public const int SIM_LOCKFACILITY_PH_FSIM = 2;
        public const int SIM_LOCKFACILITY_SIM = 3;
        public const int SIM_LOCKFACILITY_SIM_PIN2 = 4;      
        public const int SIM_LOCKFACILITY_SIM_FIXEDIALING = 5;
        public const int SIM_LOCKFACILITY_NETWORKPERS = 6;
        public const int SIM_LOCKFACILITY_NETWORKSUBPERS = 7;
        public const int SIM_LOCKFACILITY_SERVICEPROVPERS = 8;
        public const int SIM_LOCKFACILITY_CORPPERS = 9;

        //Initializes the SIM Control Service.
        [DllImport("cellcore.dll")]
        public static extern int SimInitialize(UInt32 dwFlags, Int32 lpfnCallBack, UInt32 dwParam, ref Int32 lphSim);

        //Closes a handle to a SIM session instance, allowing for resumption of normal SIM operation.
        [DllImport("cellcore.dll")]
        public static extern int SimDeinitialize(Int32 hSim);

        //Configures whether a particular SIM locking facility is active for a phone or for a SIM card.
        [DllImport("cellcore.dll", SetLastError = true)]
        public static extern int SimSetLockingStatus(Int32 hSim,UInt32 dwLockingFacility,String lpszPassword,bool fEnabled);

        //Retrieves the current locking status of the device.
        [DllImport("cellcore.dll")]
        public static extern int SimGetPhoneLockedState(Int32 hSim,out UInt32 lpdwLockedState);

        //Queries the locking status of a particular SIM facility for a phone or for a SIM card.
        [DllImport("cellcore.dll", SetLastError = true)]
        public static extern int SimGetLockingStatus(Int32 hSim, UInt32 dwLockingFacility, ref String lpszPassword, ref bool fEnabled);

        //Unlocks the phone using the supplied PIN as specified by the international Third Generation Partnership Project (3GPP) specification 27.007 1999.
        [DllImport("cellcore.dll")]
        public static extern int SimUnlockPhone(Int32 hSim,String lpszPassword,String lpszNewPin);

        /// <summary>
        /// Returns true only when the reported lock state is 2. State 1, any other state, and a
        /// failed SimInitialize or state query all give false.
        /// </summary>
        public bool IsLocked()
        {
            int hResult;
            int simHandle = 0;
            uint phoneLockState;
            hResult = SimInitialize(0, 0, 0, ref simHandle);
            if (hResult != 0)
            {
                return false;
            }
            hResult = SimGetPhoneLockedState(simHandle, out phoneLockState);
            if (hResult != 0)
            {
                SimDeinitialize(simHandle);
                return false;
            }
            hResult = SimDeinitialize(simHandle);
            if (phoneLockState == 1)
                return false;
            if (phoneLockState == 2)
                return true;

            return false;
        }

        /// <summary>
        /// The strings "-1" and "0" return true at once, without opening a SIM session.
        /// </summary>
        public bool PIN(string pin)
        {
            if ((pin == "-1")||(pin == "0"))
                return true;
            int hResult;
            int simHandle = 0;
            
            hResult = SimInitialize(0, 0, 0, ref simHandle);
            if (hResult != 0)
            {
                return false;
            }
            // Waits half a second after opening the session before the lock state is read.
            System.Threading.Thread.Sleep(500);

            uint io;
            SimGetPhoneLockedState(simHandle, out io);
            Debug.W("SIM", String.Format("Lockstate: {0}",io));
            // Unlocking is tried for any state other than 1; when the state is 1, nothing is sent
            // and the method still returns true.
            if (io != 1)
            {
                // Passes null as the new PIN, so only the existing PIN is supplied; the method
                // returns false if this call fails.
                hResult = SimUnlockPhone(simHandle, pin, null);
                if (hResult != 0)
                {
                    SimDeinitialize(simHandle);
                    return false;
                }
                hResult = SimDeinitialize(simHandle);

                FlightMode BlueTD = new FlightMode();
                BlueTD.Initialize();
                BlueTD.EnablePhone();
                BlueTD.Shutdown();
            }
            else
            {
                hResult = SimDeinitialize(simHandle);
            }
            

            return true;
        
        }
 
    }
}
