/*
 * Turns the screen off or on by sending display-driver escape codes through ExtEscape on the
 * screen's device context. Each method first asks the driver whether the set-power escape is
 * supported. Only if it is does the method send a 12-byte block naming the wanted power state, and
 * then it releases the device context. PowerOff and PowerOn differ only in the state value
 * written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace GAlarm
{
    class Display
    {
        #region enum & Constants

        /// <summary>
        /// The 32-bit values written into the power block; only VideoPowerOn and VideoPowerOff are
        /// used here.
        /// </summary>
        public enum VideoPowerState : uint
        {
            VideoPowerOn = 0x01, VideoPowerStandBy = 0x02, VideoPowerSuspend = 0x03,
            VideoPowerOff = 0x04
        }

        const UInt32 QUERYESCSUPPORT = 8;
        const UInt32 GETVFRAMEPHYSICAL = 6144;
        const UInt32 GETVFRAMELEN = 6145;
        const UInt32 DBGDRIVERSTAT = 6146;
        const UInt32 SETPOWERMANAGEMENT = 6147;
        const UInt32 GETPOWERMANAGEMENT = 6148;

        #endregion


        [DllImport("coredll", EntryPoint = "ExtEscape")]
        static extern int ExtEscapeSet(IntPtr hdc, UInt32 nEscape, UInt32 cbInput, byte[] lpszInData, int cbOutput, IntPtr lpszOutData);
        [DllImport("coredll")]
        static extern IntPtr GetDC(IntPtr hwnd);
        [DllImport("coredll.dll")]
        static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        public static void PowerOff()
        {
            IntPtr hdc = GetDC(IntPtr.Zero);

            UInt32 dwBufIn = 4;
            byte[] buf = new byte[dwBufIn];
            BitConverter.GetBytes(SETPOWERMANAGEMENT).CopyTo(buf, 0);
            long x = 0;
            // QUERYESCSUPPORT takes the escape code to test as a 4-byte input, and a nonzero
            // result means the driver handles it, so unsupported drivers skip the set call.
            x = ExtEscapeSet(hdc, QUERYESCSUPPORT, dwBufIn, buf, 0, IntPtr.Zero);
            if (x != 0)
            {
                // Three 32-bit fields in machine byte order: the block size (12) at offset 0, the
                // value 1 at offset 4 and the power state at offset 8.
                UInt32 dwBytes = 3 * 4;
                byte[] lpOutBuf = new byte[(int)dwBytes];
                BitConverter.GetBytes(dwBytes).CopyTo(lpOutBuf, 0);
                BitConverter.GetBytes(1).CopyTo(lpOutBuf, 4);
                BitConverter.GetBytes((UInt32)VideoPowerState.VideoPowerOff).CopyTo(lpOutBuf, 8);
                // The result is ignored, so a driver that rejects the request goes unreported.
                ExtEscapeSet(hdc, SETPOWERMANAGEMENT, dwBytes, lpOutBuf, 0, IntPtr.Zero);
            }
            // Runs whether or not the escape was supported, so the device context is released on
            // both paths.
            ReleaseDC(IntPtr.Zero, hdc);
        }

        public static void PowerOn()
        {
            IntPtr hdc = GetDC(IntPtr.Zero);

            UInt32 dwBufIn = 4;
            byte[] buf = new byte[dwBufIn];
            BitConverter.GetBytes(SETPOWERMANAGEMENT).CopyTo(buf, 0);
            long x = 0;
            x = ExtEscapeSet(hdc, QUERYESCSUPPORT, dwBufIn, buf, 0, IntPtr.Zero);
            if (x != 0)
            {
                UInt32 dwBytes = 3 * 4;
                byte[] lpOutBuf = new byte[(int)dwBytes];
                BitConverter.GetBytes(dwBytes).CopyTo(lpOutBuf, 0);
                BitConverter.GetBytes(1).CopyTo(lpOutBuf, 4);
                // Same layout as in PowerOff, but with VideoPowerOn (1) at offset 8.
                BitConverter.GetBytes((UInt32)VideoPowerState.VideoPowerOn).CopyTo(lpOutBuf, 8);
                ExtEscapeSet(hdc, SETPOWERMANAGEMENT, dwBytes, lpOutBuf, 0, IntPtr.Zero);
            }
            ReleaseDC(IntPtr.Zero, hdc);
        }
    }
}
