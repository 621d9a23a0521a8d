/*
 * Reads acceleration from a Toshiba sensor through Axcon.dll. Create registers the calling module
 * for sampling every 100 ms and keeps the ID that the DLL returns. GetRawGVector polls the latest
 * sample by that ID and remaps its axes, and GetGVector scales the result. Dispose deregisters the
 * ID, so it must run after Create and only once per registration.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Sensors {
    class ToshibaGSensor : GSensorBase {

        #region Toshiba Axcon.dll Calls
        [DllImport("CoreDll.dll", SetLastError = true)]
        public static extern IntPtr GetModuleHandle(IntPtr ModuleName);

        [DllImport("CoreDll.dll", SetLastError = true)]
        public static extern Int32 GetModuleFileName(IntPtr hModule, StringBuilder ModuleName, Int32 cch);

        public struct _FILETIME {
            int dwLowDateTime;
            int dwHighDateTime;
        }

        /// <summary>
        /// Fields stay in this order because the struct is passed by ref to TSGetAcceleration and
        /// marshalled sequentially.
        /// </summary>
        public struct _TS_ACCELERATION {
		    public short x;
		    public short y;
		    public short z;
		    public _FILETIME time;
	    };

        [DllImport("Axcon.dll", SetLastError = true)]
        public static extern int TSRegisterAcceleration(IntPtr hModule, uint uPeriod, out uint puID);

        [DllImport("Axcon.dll", SetLastError = true)]
        public static extern int TSDeregisterAcceleration(uint uID);

        [DllImport("Axcon.dll", SetLastError = true)]
        public static extern int TSGetAcceleration(uint uID,ref _TS_ACCELERATION accel);
        #endregion

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);

            // A non-zero myHandle marks a live registration, and clearing it makes a repeated
            // Dispose skip the second deregistration.
            if (myHandle != IntPtr.Zero) {
                TSDeregisterAcceleration(mypuID);
                myHandle = IntPtr.Zero;
            }
        }

        private IntPtr myHandle;
        private uint mypuID;

        public static ToshibaGSensor Create() {
            IntPtr module = GetModuleHandle(IntPtr.Zero);
            uint uID;
            TSRegisterAcceleration(module, (uint)100 /*ms*/, out uID); // 10x per second
            return new ToshibaGSensor(module, uID);
        }

        private ToshibaGSensor(IntPtr handle, uint puId) {
            myHandle = handle;
            mypuID = puId;
        }

        /// <summary>
        /// A non-zero CalScaleFactor replaces the default factor; zero means no calibration is set.
        /// </summary>
        public override GVector GetGVector() {
            // convert to m/s^2
            if (CalScaleFactor != 0)
                return GetRawGVector().Scale(CalScaleFactor);
            // With the default factor, a raw reading of 1000 becomes 9.8.
            return GetRawGVector().Scale(0.009800000000000001);
        }

        public override GVector GetRawGVector() {
            _TS_ACCELERATION accel = new _TS_ACCELERATION();
            TSGetAcceleration(mypuID, ref accel);

            GVector gVector = new GVector();

            // The device's x and y axes are swapped into the vector's Y and X.
            gVector.X = accel.y;
            gVector.Y = accel.x;
            gVector.Z = -1*accel.z; // inverted according to Image on how to hold the device in GSensor.java
            return gVector;
        }
    }
}
