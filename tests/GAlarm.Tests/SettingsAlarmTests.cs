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
        const string Ids = "HKEY_CURRENT_USER\\" + Suite.Key;

        static void Set(object o, string member, object value)
        {
            FieldInfo f = o.GetType().GetField(member);
            if (f != null) f.SetValue(o, value); else o.GetType().GetProperty(member).SetValue(o, value);
        }

        static void SelectRow(SettingsRun run, int index)
        {
            run.Tap(100, 40 + index * 50 + 25);
        }

        static string Value(long id, string name)
        {
            return Convert.ToString(Registry.GetValue(Ids + "\\" + id, name, null));
        }

        static readonly string Songs = Path.Combine(Path.GetTempPath(), "galarm-playlist");

        // no alarm stored; the file browser starts in the Songs folder
        static void Clear()
        {
            Suite.Clear();
            Directory.CreateDirectory(Songs);
            foreach (string f in new[] { "a.wav", "b.wav" })
                File.Copy(Suite.Wav("gym", 1), Path.Combine(Songs, f), true);
            Registry.SetValue(Ids, "LastFolder", Songs);
        }

        // Adds "Gym" at 6:45 (Mo We Fr if days) with the two songs of the Songs folder, snooze 7
        // minutes and the maths task, through the menu, the template and the file browser.
        static void AddGym(SettingsRun run, bool days)
        {
            run.Menu(0, 0);
            Assert.Equal("pAATemplate", ProgramRun.Get(run.Page, "Name"));
            // the template drop-down: open it, take its second entry (an empty alarm)
            run.Tap(120, 70);
            ProgramRun.On(run.Form, new Action(run.Form.Refresh));
            run.Tap(120, 175);
            Assert.Equal(1, ProgramRun.Get(run.Control("cmbTemplate"), "SelectedIndex"));
            run.Tap(180, 300);
            Assert.Equal("pBasicAlarm", ProgramRun.Get(run.Page, "Name"));
            // the description box: a tap hosts the text box, a tap elsewhere takes its text
            run.Tap(120, 103);
            ProgramRun.On((TextBox)ProgramRun.Get(run.Control("txtDescription"), "TextBox"), new Action(() => ((TextBox)ProgramRun.Get(run.Control("txtDescription"), "TextBox")).Text = "Gym"));
            run.Tap(120, 75);
            Assert.Equal("Gym", ProgramRun.Get(run.Control("txtDescription"), "Text"));
            ProgramRun.On(run.Form, new Action(() =>
            {
                Set(run.Control("clkTime"), "Hour", 6);
                Set(run.Control("clkTime"), "Minute", 45);
                foreach (string d in new[] { "chkMo", "chkTu", "chkWe", "chkTh", "chkFr", "chkSa", "chkSu" })
                    Set(run.Control(d), "Checked", days && (d == "chkMo" || d == "chkWe" || d == "chkFr"));
                Set(run.Control("nmrSnooze"), "Value", 7);
                Set(run.Control("chkTasks"), "Checked", true);
            }));
            // the playlist through the file browser: select all, OK
            run.Call("btnOpenPlaylist_MouseUp", null, null, false);
            Assert.True(Suite.WaitFor(() => ProgramRun.Get(run.Page, "CurrentDir") as string == Songs, 5000));
            Suite.WaitFor(() => (int)ProgramRun.Get(ProgramRun.Get(run.Page.GetType().GetMethod("get_CurrentSubpage").Invoke(run.Page, null), "Movable"), "Count") >= 2, 5000);
            // select all (the browser keeps what was chosen before: then it is select none)
            run.Tap(220, 20);
            if (((ICollection)ProgramRun.Get(run.Page, "Checked")).Count != 2)
                run.Tap(220, 20);
            run.Tap(180, 300);
            Assert.Equal(2, ((ArrayList)run.Get("PlaylistSongs")).Count);
        }

        [Fact]
        public void AddStoresTheAlarmListsAndSchedulesIt()
        {
            Clear();
            using (SettingsRun run = new SettingsRun())
            {
                AddGym(run, true);
                run.Tap(180, 300);
                Suite.SyncRegistry();
                Assert.Equal("1", Registry.GetValue(Ids, "IDs", ""));
                long id = 1;
                Assert.Equal("Gym", Value(id, "Description"));
                Assert.Equal("06:45:00", Value(id, "StartTime"));
                Assert.Equal("MoWeFr", Value(id, "Weekdays"));
                Assert.Equal("420", Value(id, "Snooze"));
                Assert.Equal("True", Value(id, "Maths"));
                RegistryKey playlist = Registry.CurrentUser.OpenSubKey(Suite.Key + "\\1\\Playlist");
                Assert.Equal(2, playlist.GetValueNames().Length);
                Assert.True(File.Exists(((string)playlist.GetValue("p0000")).Replace('\\', '/')));
                Assert.Equal(1, ((IList)run.Get("AlarmsList")).Count);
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
            var before = key.GetValueNames().ToDictionary(n => n, n => Convert.ToString(key.GetValue(n)));
            using (SettingsRun run = new SettingsRun())
            {
                SelectRow(run, 0);
                run.Menu(0, 1);
                Assert.Equal("pBasicAlarm", ProgramRun.Get(run.Page, "Name"));
                Assert.Equal("Work", ProgramRun.Get(run.Control("txtDescription"), "Text"));
                ProgramRun.On(run.Form, new Action(() => Set(run.Control("txtDescription"), "Text", "Office")));
                run.Tap(180, 300);
            }
            Assert.Equal("4", Registry.GetValue(Ids, "IDs", ""));
            key = Registry.CurrentUser.OpenSubKey(Suite.Key + "\\4");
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
                IAsyncResult ok = run.Form.BeginInvoke(new Action(() => run.Tap(180, 300)));
                Form box = null;
                Assert.True(Suite.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null, 15000));
                ProgramRun.On(box, new Action(() => box.DialogResult = DialogResult.OK));
                run.Form.EndInvoke(ok);
                Assert.True(Suite.WaitFor(() => "pBasicAlarm" == (string)ProgramRun.Get(run.Page, "Name"), 5000));
            }
            Assert.Equal("", Registry.GetValue(Ids, "IDs", ""));
        }

        [Fact]
        public void DeleteRemovesTheAlarmAndTestRingsIt()
        {
            Clear();
            Suite.StoreAlarm(5, 0, "23:59:00", "MoTuWeThFrSaSu", DateTime.Now, false);
            Suite.StoreAlarm(6, 0, "23:58:00", "MoTuWeThFrSaSu", DateTime.Now, false);
            Suite.Set(5, "Description", "A");
            Suite.Set(6, "Description", "B");
            Suite.Run("GAlarmReload.exe", "");
            using (SettingsRun run = new SettingsRun())
            {
                SelectRow(run, 1);
                run.Menu(1, 1);
                Assert.True(Suite.WaitFor(() => Screens().Length > 0, 15000));
                foreach (string pid in Screens())
                    System.Diagnostics.Process.GetProcessById(Convert.ToInt32(pid)).Kill();

                SelectRow(run, 0);
                run.Menu(2, 1);
                Assert.Equal(1, ((IList)run.Get("AlarmsList")).Count);
                Assert.True(Suite.WaitFor(() => !(bool)SettingsRun.Static("GAlarm.Variables", "Thread"), 10000));
            }
            Assert.Equal("6", Registry.GetValue(Ids, "IDs", ""));
            Assert.Null(Registry.CurrentUser.OpenSubKey(Suite.Key + "\\5"));
            Assert.DoesNotContain(Suite.Notifications(), n => n[3].EndsWith("GAlarmScreen.exe") && n[4] == "5");
            Assert.Contains(Suite.Notifications(), n => n[3].EndsWith("GAlarmScreen.exe") && n[4] == "6");
        }

        // the processes ringing alarm 6 in test mode
        static string[] Screens()
        {
            return Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d)).Where(p => p.All(char.IsDigit)).Where(p =>
            {
                try { string c = File.ReadAllText("/proc/" + p + "/cmdline").Replace('\0', ' '); return c.Contains("GAlarmScreen.exe") && c.Contains("6 test"); }
                catch { return false; }
            }).ToArray();
        }
    }
}
