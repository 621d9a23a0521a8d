/*
 * Drives the settings program the way a user would: taps at screen coordinates, menu entries, and
 * setting control values by reflection on the form's thread. Afterwards it checks the registry
 * values and wakeup notifications the program wrote. Clear resets the storage and fills the Songs
 * folder. AddGym goes through the whole add flow, from template to file browser, and leaves the
 * alarm page open for the caller's final tap. The tests cover adding, editing only what changed,
 * refusing an alarm with no days, deleting and test-ringing.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GAlarm.Tests
{
    [Collection("programs")]
    public class SettingsAlarmTests
    {
        /// <summary>
        /// The root settings key; its IDs value lists the stored alarm ids and each alarm has a
        /// subkey named by its id.
        /// </summary>
        const string Ids = "HKEY_CURRENT_USER\\" + Suite.Key;

        /// <summary>
        /// Sets a public field if one has this name, otherwise a public property. If neither
        /// exists, GetProperty returns null and the call throws.
        /// </summary>
        static void Set(object o, string member, object value)
        {
            FieldInfo f = o.GetType().GetField(member);
            if (f != null) f.SetValue(o, value); else o.GetType().GetProperty(member).SetValue(o, value);
        }

        /// <summary>
        /// Alarm rows start at y = 40 and are 50 tall, and the tap lands in the middle of a row.
        /// For index 1 the tap goes to y = 40 + 50 + 25 = 115.
        /// </summary>
        static void SelectRow(SettingsRun run, int index)
        {
            run.Tap(100, 40 + index * 50 + 25);
        }

        static string Value(long id, string name)
        {
            // Convert.ToString turns a missing value (null) into an empty string.
            return Convert.ToString(Registry.GetValue(Ids + "\\" + id, name, null));
        }

        internal static readonly string Songs = Path.Combine(Path.GetTempPath(), "galarm-playlist");

        // no alarm stored, two songs in the Songs folder
        public static void Clear()
        {
            Suite.Clear();
            Directory.CreateDirectory(Songs);
            foreach (string f in new[] { "a.wav", "b.wav" })
                File.Copy(Suite.Wav("gym", 1), Path.Combine(Songs, f), true);
        }

        // the folders of the path, from the file browser's first folder
        internal static void Browse(SettingsRun run, string path)
        {
            // Waits for the file browser page to open at its root folder "\\" before tapping any
            // entries.
            Assert.True(Suite.WaitFor(() => (string)ProgramRun.Get(run.Page, "Name") == "pFilebrowser" && ProgramRun.Get(run.Page, "CurrentDir") as string == "\\", 5000));
            // Empty parts from a leading or trailing slash are skipped. For a path such as
            // /tmp/galarm-playlist, the taps go to "tmp" and then "galarm-playlist".
            foreach (string folder in path.Split('/').Where(f => f.Length > 0))
                run.TapEntry(folder);
        }

        // Adds "Gym" at 6:45 (Mo We Fr if days) with the two songs of the Songs folder, snooze 7
        // minutes and the maths task, through the menu, the template and the file browser.
        static void AddGym(SettingsRun run, bool days)
        {
            run.Menu(0, 0);
            Assert.Equal("pAATemplate", ProgramRun.Get(run.Page, "Name"));
            // the template drop-down: open it, take its second entry (an empty alarm)
            run.Tap(120, 70);
            // Redraws after opening the drop-down so its list is on screen before the entry is
            // tapped.
            ProgramRun.On(run.Form, new Action(run.Form.Refresh));
            run.Tap(120, 175);
            Assert.Equal(1, ProgramRun.Get(run.Control("cmbTemplate"), "SelectedIndex"));
            // This spot advances to the next page. Later the same spot saves the alarm, so callers
            // tap it once more to store it.
            run.Tap(180, 300);
            Assert.Equal("pBasicAlarm", ProgramRun.Get(run.Page, "Name"));
            // the description box: a tap hosts the text box, a tap elsewhere takes its text
            run.Tap(120, 103);
            // The text is set on the hosted TextBox's own thread.
            ProgramRun.On((TextBox)ProgramRun.Get(run.Control("txtDescription"), "TextBox"), new Action(() => ((TextBox)ProgramRun.Get(run.Control("txtDescription"), "TextBox")).Text = "Gym"));
            run.Tap(120, 75);
            Assert.Equal("Gym", ProgramRun.Get(run.Control("txtDescription"), "Text"));
            // Clock, days, snooze and tasks are set directly on the controls, on the form's
            // thread.
            ProgramRun.On(run.Form, new Action(() =>
            {
                Set(run.Control("clkTime"), "Hour", 6);
                Set(run.Control("clkTime"), "Minute", 45);
                foreach (string d in new[] { "chkMo", "chkTu", "chkWe", "chkTh", "chkFr", "chkSa", "chkSu" })
                    Set(run.Control(d), "Checked", days && (d == "chkMo" || d == "chkWe" || d == "chkFr"));
                Set(run.Control("nmrSnooze"), "Value", 7);
                Set(run.Control("chkTasks"), "Checked", true);
            }));
            // the clock shows hour and minute each on one line
            ProgramRun.On(run.Form, new Action(run.Form.Refresh));
            // A height between 10 and 50 pixels means the minute takes one line of text.
            Assert.InRange(TextHeight(run, run.Control("clkTime")), 10, 50);
            // the playlist through the file browser, from its first folder
            run.Call("btnOpenPlaylist_MouseUp", null, null, false);
            Browse(run, Songs);
            run.TapEntry("a.wav");
            run.TapEntry("b.wav");
            run.Tap(180, 300);
            // Both tapped files are now in the form's PlaylistSongs list.
            Assert.Equal(2, ((ArrayList)run.Get("PlaylistSongs")).Count);
        }

        // the height that the dark text takes in the clock's minute box, on the screen
        static int TextHeight(SettingsRun run, object clock)
        {
            // Clones the drawing buffer on the form's thread, so the pixels are read from a copy
            // the form can't change meanwhile.
            System.Drawing.Bitmap screen = (System.Drawing.Bitmap)ProgramRun.On(run.Form, new Func<object>(() => ((System.Drawing.Bitmap)run.Get("buffer")).Clone()));
            // SRectangle maps the clock to screen coordinates using the current subpage's
            // MouseMoveTopLeft offset.
            System.Drawing.Rectangle r = (System.Drawing.Rectangle)clock.GetType().GetMethod("SRectangle").Invoke(clock, new object[] { ProgramRun.Get(ProgramRun.Get(run.Page, "CurrentSubpage"), "MouseMoveTopLeft") });
            int top = int.MaxValue, bottom = -1;
            // Scans a fixed window right of the clock's centre and keeps the first and last rows
            // that have a pixel darker than 0.3 brightness.
            for (int y = r.Top + r.Height / 2 - 44; y < r.Top + r.Height / 2 + 36; y++)
                for (int x = r.Left + r.Width / 2 + 9; x < r.Left + r.Width / 2 + 58; x++)
                    if (screen.GetPixel(x, y).GetBrightness() < 0.3)
                    {
                        top = Math.Min(top, y);
                        bottom = y;
                    }
            // If no dark pixel is found, top stays int.MaxValue and bottom stays -1. The result is
            // then -int.MaxValue, which fails the range check.
            return bottom - top + 1;
        }

        [Fact]
        public void AddStoresTheAlarmListsAndSchedulesIt()
        {
            Clear();
            using (SettingsRun run = new SettingsRun())
            {
                AddGym(run, true);
                run.Tap(180, 300);
                // Syncs the registry before reading the values the settings program wrote.
                Suite.SyncRegistry();
                Assert.Equal("1", Registry.GetValue(Ids, "IDs", ""));
                long id = 1;
                Assert.Equal("Gym", Value(id, "Description"));
                Assert.Equal("06:45:00", Value(id, "StartTime"));
                Assert.Equal("MoWeFr", Value(id, "Weekdays"));
                // Snooze is stored in seconds: 7 minutes × 60 = 420.
                Assert.Equal("420", Value(id, "Snooze"));
                Assert.Equal("True", Value(id, "Maths"));
                RegistryKey playlist = Registry.CurrentUser.OpenSubKey(Suite.Key + "\\1\\Playlist");
                Assert.Equal(2, playlist.GetValueNames().Length);
                // The playlist entry is stored with backslashes, so they are turned into '/'
                // before checking that the file exists.
                Assert.True(File.Exists(((string)playlist.GetValue("p0000")).Replace('\\', '/')));
                Assert.Equal(1, ((IList)run.Get("AlarmsList")).Count);
                // Saving registers a notification that starts GAlarmScreen.exe with the alarm id
                // 1.
                Assert.True(Suite.WaitFor(() => Suite.Notifications().Any(n => n[3].EndsWith("GAlarmScreen.exe") && n[4] == "1"), 10000));
            }
        }

        [Fact]
        public void EditChangesOnlyWhatWasChanged()
        {
            Clear();
            Suite.StoreAlarm(4, 2, "07:15:00", "TuTh", DateTime.Now, false);
            Suite.Set(4, "Description", "Work", "Playlist", Path.Combine(Songs, "a.wav"), "Snooze", 300, "Vibrate", false, "MazesNumber", 3);
            Suite.SyncRegistry();
            RegistryKey key = Registry.CurrentUser.OpenSubKey(Suite.Key + "\\4");
            // Snapshot of every value before editing, to compare with afterwards.
            var before = key.GetValueNames().ToDictionary(n => n, n => Convert.ToString(key.GetValue(n)));
            using (SettingsRun run = new SettingsRun())
            {
                SelectRow(run, 0);
                run.Menu(0, 1);
                Assert.Equal("pBasicAlarm", ProgramRun.Get(run.Page, "Name"));
                Assert.Equal("Work", ProgramRun.Get(run.Control("txtDescription"), "Text"));
                // Only the description is changed before saving.
                ProgramRun.On(run.Form, new Action(() => Set(run.Control("txtDescription"), "Text", "Office")));
                run.Tap(180, 300);
            }
            Assert.Equal("4", Registry.GetValue(Ids, "IDs", ""));
            key = Registry.CurrentUser.OpenSubKey(Suite.Key + "\\4");
            // Every other value must be unchanged. LastExecution is skipped from the comparison.
            // The key name is included in both strings so a failing value names itself.
            foreach (var v in before)
                if (v.Key != "Description" && v.Key != "LastExecution")
                    Assert.Equal(v.Key + "=" + v.Value, v.Key + "=" + Convert.ToString(key.GetValue(v.Key)));
            Assert.Equal("Office", key.GetValue("Description"));
            Assert.Equal(Path.Combine(Songs, "a.wav"), key.OpenSubKey("Playlist").GetValue("p0000"));
        }

        [Fact]
        public void AlarmWithoutDaysIsRefused()
        {
            Clear();
            using (SettingsRun run = new SettingsRun())
            {
                AddGym(run, false);
                // The save tap shows a message box that blocks the form's thread. It is posted
                // with BeginInvoke, the box is answered, and EndInvoke then waits for the tap to
                // return.
                IAsyncResult ok = run.Form.BeginInvoke(new Action(() => run.Tap(180, 300)));
                Form box = null;
                Assert.True(Suite.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null, 15000));
                ProgramRun.On(box, new Action(() => box.DialogResult = DialogResult.OK));
                run.Form.EndInvoke(ok);
                // After the refusal the alarm page stays open.
                Assert.True(Suite.WaitFor(() => "pBasicAlarm" == (string)ProgramRun.Get(run.Page, "Name"), 5000));
            }
            // Nothing was stored, so IDs is still empty.
            Assert.Equal("", Registry.GetValue(Ids, "IDs", ""));
        }

        [Fact]
        public void DeleteRemovesTheAlarmAndTestRingsIt()
        {
            Clear();
            Suite.StoreAlarm(5, 0, "23:59:00", "MoTuWeThFrSaSu", DateTime.Now, false);
            Suite.StoreAlarm(6, 0, "23:58:00", "MoTuWeThFrSaSu", DateTime.Now, false);
            Suite.Set(5, "Description", "A");
            string song = Suite.Wav("test", 30);
            Suite.Set(6, "Description", "B", "Playlist", song, "ForceVolume", false, "Vibrate", false);
            // Runs GAlarmReload.exe after storing the two alarms, before the settings program
            // opens.
            Suite.Run("GAlarmReload.exe", "");
            using (SettingsRun run = new SettingsRun())
            {
                // Row 1 is alarm 6, as the song played below confirms; Menu(1, 1) is Test.
                SelectRow(run, 1);
                run.Menu(1, 1);
                // the alarm screen, started by Test, rings alarm 6's song
                Assert.True(Suite.WaitFor(() => run.Log.Contains("mfp: play " + song), 30000), run.Log);
                // Exactly one screen process must be a child of the settings run.
                int[] screens = Suite.Children("GAlarmScreen.exe");
                Assert.Single(screens);
                // /proc cmdline separates arguments with NUL characters. Turned into spaces, it
                // must end with the alarm id and "test".
                Assert.EndsWith("GAlarmScreen.exe 6 test ", File.ReadAllText("/proc/" + screens[0] + "/cmdline").Replace('\0', ' '));
                // Kills the ringing screen so it doesn't outlast the test.
                System.Diagnostics.Process.GetProcessById(screens[0]).Kill();

                SelectRow(run, 0);
                // Row 0 is alarm 5, and Menu(2, 1) deletes it.
                run.Menu(2, 1);
                Assert.Equal(1, ((IList)run.Get("AlarmsList")).Count);
            }
            // Only alarm 6 remains in IDs. Alarm 5's key and notification are gone, and alarm 6 is
            // still scheduled.
            Assert.Equal("6", Registry.GetValue(Ids, "IDs", ""));
            Assert.Null(Registry.CurrentUser.OpenSubKey(Suite.Key + "\\5"));
            Assert.DoesNotContain(Suite.Notifications(), n => n[3].EndsWith("GAlarmScreen.exe") && n[4] == "5");
            Assert.Contains(Suite.Notifications(), n => n[3].EndsWith("GAlarmScreen.exe") && n[4] == "6");
        }
    }
}
