/*
 * Entry point of the alarm screen process. It takes the alarm id from the command line and leaves
 * early if that alarm already ran today. Otherwise it wakes the display, holds device power
 * requirements and runs frmAlarm; afterwards it may toggle flight mode and send a stored PIN. An
 * eight-digit date stamp built at start is compared with the alarm's LastExecution and later
 * written back. An exception in the main body starts GAlarmError.exe with the alarm id, and the
 * finally block releases power, removes the close file and shows the taskbar again.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.IO;

namespace GAlarm {
    static class Program {
        [MTAThread]
        static void Main(string[] args) {
            // A single "show" argument exits before any power or UI work. Because this happens
            // outside the try, none of the cleanup runs either.
            if (args.Length == 1 && args[0] == "show") {
                return;
            }
            int i_TaskbarHeight = 0;
            bool b_test = false;
            // Pads the year to four digits and the month and day to two, giving the eight-digit
            // key that is checked against and stored in LastExecution.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(Functions.Now().Year.ToString("0000")).
                Append(Functions.Now().Month.ToString("00")).
                Append(Functions.Now().Day.ToString("00"));

            // Stays IntPtr.Zero unless SetPowerRequirement returns a handle, so the finally block
            // only releases a handle that was obtained.
            IntPtr SDKPowerReq = IntPtr.Zero;

            try {
                // Reads the Debug setting, with the current value as the default, before the first
                // Debug.W call.
                Variables.Debug = Functions.GetReg("Debug", Variables.Debug);
                Debug.W("ScrProg", "Start");
                Functions.PowerPolicyNotify(3, true);

                Display.PowerOn();
                Functions.ForcePower();
                // The handle is stored in Variables.BKLPower. The finally block releases it and
                // sets it back to IntPtr.Zero.
                Variables.BKLPower = Functions.SetPowerRequirement("BKL1:", Functions.CEDevicePowerState.D1, 1, IntPtr.Zero, 0);
                try {
                    // Removes any close file in the startup folder before the alarm starts. Errors
                    // are swallowed so they cannot stop the alarm.
                    if (File.Exists(Functions.StartupPath + @"\close")) {
                        File.Delete(Functions.StartupPath + @"\close");
                    }
                } catch {
                }

                Variables.RatRat = Functions.RationalRatio();
                Variables.RatX = Functions.RatX();
                Variables.RatY = Functions.RatY();

                // Drops seconds from the culture's long time pattern. For example, "H:mm:ss"
                // becomes "H:mm" and "HH.mm.ss" becomes "HH.mm".
                Variables.TimeFormat = CultureInfo.CurrentUICulture.DateTimeFormat.LongTimePattern.Replace(":ss", string.Empty).Replace(".ss", string.Empty);
                SDKPowerReq = Functions.SetPowerRequirement("SDK1:", Functions.CEDevicePowerState.D0, 1, IntPtr.Zero, 0);

                // The first argument is the alarm id; a non-numeric value makes Convert.ToInt64
                // throw, which leads to the error launcher. A second argument "test" skips the
                // already-run check and the LastExecution write.
                if (args != null && args.Length >= 1) {
                    Variables.ID = Convert.ToInt64(args[0]);
                    if (args.Length == 2 && args[1] == "test") {
                        b_test = true;
                    }
                }

                Alarm al = Functions.GetAlarm(Variables.ID);

                if (!b_test) {
                    // Check if this alarm was already executed today
                    Debug.W("ScrProg", "Check if already executed");
                    // Stopping here still goes through the finally block. That block rewrites the
                    // same stamp and releases the power requirements already taken.
                    if (sb.ToString() == al.LastExecution) {
                        Debug.W("ScrProg", "already executed -> exiting");
                        return;
                    }
                }

                // Options, cache folder and language are loaded only after the early exit, so a
                // repeated alarm does none of this setup.
                Functions.LoadOptions();
                Functions.GetCacheDir();
                Functions.LoadLanguage();
                Functions.SystemIdleTimerReset();

                // The taskbar height is the difference between the screen bounds and the working
                // area. For example, 320 minus 294 gives 26. The same value is later given to
                // ShowTaskbar.
                i_TaskbarHeight = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                Functions.HideTaskbar(i_TaskbarHeight);
                Debug.W("ScrProg", "Loading frmAlarm");
                frmAlarm frm = new frmAlarm(al, i_TaskbarHeight);
                // The form may already be disposed once its constructor returns. In that case no
                // message loop is run.
                if (!frm.IsDisposed) Application.Run(frm);
                Debug.W("ScrProg", "Alarm ended");
                try {
                    // Runs only when the FlightMode setting is true. The setting is cleared
                    // afterwards even if this block throws, because the exception is caught just
                    // below.
                    if (Functions.GetReg("FlightMode", false)) {
                        FlightMode fFlightMode = new FlightMode();
                        fFlightMode.Initialize();
                        int i = fFlightMode.IsFlightMode();
                        if (i == 1) {
                            fFlightMode.ToggleFlightMode();

                            // A stored PIN of "-1" means none is set. Otherwise the value is
                            // decrypted and every null character removed, and a result of "0"
                            // sends no PIN.
                            string sPin = Functions.GetReg("PIN", "-1");
                            if (sPin != "-1") {
                                sPin = Crypto.decrypt3des(sPin, "").Replace("\0", "");
                                if (sPin != "0") {
                                    SIM sim = new SIM();
                                    sim.PIN(sPin);
                                }
                            }
                        }
                        fFlightMode.Shutdown();
                    }
                } catch (Exception ex) {
                    Debug.W("ScrProg: Flightmode Catch", ex);
                }
                Functions.SetReg("FlightMode", false);
                Functions.VibrateStop();
            } catch (Exception x) {
                Debug.W("ScrProg", x);
                Debug.W("ScrProg", "Launching error vibration...");
                ProcessStartInfo launch = new ProcessStartInfo();
                launch.UseShellExecute = true;
                launch.FileName = Functions.StartupPath + @"\GAlarmError.exe";
                launch.Arguments = Variables.ID.ToString();
                Process.Start(launch);
            } finally {
                try {
                    if (File.Exists(Functions.StartupPath + @"\close")) {
                        File.Delete(Functions.StartupPath + @"\close");
                    }
                } catch {
                }
                // Records the run only for a real alarm id and outside test mode. The stamp is the
                // one computed at start, even if the alarm ran past midnight.
                if (Variables.ID > 0 && !b_test) {
                    // Record execution when not test
                    AlarmWriter.SetAlReg(Variables.ID, "LastExecution", sb.ToString());
                }
                
                // Each cleanup step has its own empty catch, so one failure does not skip the
                // steps after it.
                try {
                    Functions.AfterAlarm();
                } catch { }
                try {
                    Functions.ProcReload();
                } catch { }
                
                try {
                    if (SDKPowerReq != IntPtr.Zero) {
                        Functions.ReleasePowerRequirement(SDKPowerReq);
                    }
                    if (Variables.BKLPower != IntPtr.Zero) {
                        Functions.ReleasePowerRequirement(Variables.BKLPower);
                        Variables.BKLPower = IntPtr.Zero;
                    }
                    // Pairs with the PowerPolicyNotify(3, true) call made at start.
                    Functions.PowerPolicyNotify(3, false);
                    Debug.Clear();
                } catch { }
                try {
                    // Runs last, with the height measured before the form. If setup failed before
                    // that measurement, the height is still 0.
                    Functions.ShowTaskbar(i_TaskbarHeight);
                } catch { }
            }
        }
    }
}
