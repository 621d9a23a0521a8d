/*
 * Runs GAlarmPopup's PopupForm in this process for one alarm that GAlarmReload has just scheduled,
 * and checks that ticking the active picture only counts on OK. After Cancel the stored Active
 * value is still True. After OK it is False, and the alarm's GAlarmScreen notification goes away.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace GAlarm.Tests
{
    [Collection("programs")]
    public class PopupTests
    {
        static readonly Assembly Popup = Assembly.LoadFrom(Path.Combine(Suite.Bin, "GAlarmPopup.exe"));

        [Fact]
        public void UntickingActiveStoresTheAlarmInactiveAndUnschedulesIt()
        {
            Suite.Clear();
            Suite.StoreAlarm(3, 0, "23:59:00", "MoTuWeThFrSaSu", System.DateTime.Now, false);
            Suite.Set(3, "PluginAlarmLine", "23:59", "PluginSecondLine", "every day");
            // The reload must first register alarm 3's GAlarmScreen notification, with argument
            // "3", so that the last check can show that OK removes it.
            Suite.Run("GAlarmReload.exe", "");
            Assert.Contains(Suite.Notifications(), n => n[3].EndsWith("GAlarmScreen.exe") && n[4] == "3");

            // the popup shows the alarm's stored lines at the top-left corner; Cancel changes nothing
            using (ProgramRun run = new ProgramRun(Popup, "PopupForm", "3"))
            {
                // Location is read through On, so the read runs on the form's own thread.
                Assert.Equal(System.Drawing.Point.Empty, ProgramRun.On(run.Form, new System.Func<object>(() => run.Form.Location)));
                Assert.Contains("every day", run.Form.Controls.Cast<System.Windows.Forms.Control>().Select(c => c.Text));
                run.Click("pictActive");
                // Ticking and then cancelling must leave the registry untouched, which the read
                // after this block checks.
                run.Click("pictCancel");
                Assert.True(run.Ended(5000));
            }
            Suite.SyncRegistry();
            Assert.Equal("True", Registry.GetValue("HKEY_CURRENT_USER\\" + Suite.Key + "\\3", "Active", ""));

            using (ProgramRun run = new ProgramRun(Popup, "PopupForm", "3"))
            {
                run.Click("pictActive");
                // The same tick confirmed with OK is what stores the alarm as inactive.
                run.Click("pictOK");
                Assert.True(run.Ended(5000));
            }
            Suite.SyncRegistry();
            Assert.Equal("False", Registry.GetValue("HKEY_CURRENT_USER\\" + Suite.Key + "\\3", "Active", ""));
            // The removal is not checked at once; the notifications are polled for up to 15
            // seconds until no GAlarmScreen entry is left.
            Assert.True(Suite.WaitFor(() => !Suite.Notifications().Any(n => n[3].EndsWith("GAlarmScreen.exe")), 15000));
        }
    }
}
