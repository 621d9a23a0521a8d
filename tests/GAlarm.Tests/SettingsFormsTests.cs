using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GAlarm.Tests
{
    // The older settings forms and the options page, from their places in the settings program.
    [Collection("programs")]
    public class SettingsFormsTests
    {
        const string Ids = "HKEY_CURRENT_USER\\" + Suite.Key;

        // the dialog that the program opened, with a member set and a method called on its thread
        static Form Dialog(string name)
        {
            Form f = null;
            Assert.True(Suite.WaitFor(() => (f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == name)) != null, 10000));
            return f;
        }

        static void On(Form f, Action<Form> action)
        {
            ProgramRun.On(f, new Action(() => action(f)));
        }

        static object Field(object o, string name)
        {
            return ProgramRun.Get(o, name);
        }

        static void Call(Form f, string method)
        {
            On(f, d => d.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { d, EventArgs.Empty }));
        }

        [Fact]
        public void QuickAlarmStoresAOnceOnlyAlarmThatDeletesItself()
        {
            Suite.Clear();
            using (SettingsRun run = new SettingsRun())
            {
                run.Menu(1, 0, false);
                Form quick = Dialog("frmQuickAlarm");
                System.Threading.Thread.Sleep(1500);
                Call(quick, "pictOK_Click");
                Assert.True(Suite.WaitFor(() => !(bool)SettingsRun.Static("GAlarm.Variables", "Thread") && ((System.Collections.IList)run.Get("AlarmsList")).Count == 1, 10000));
            }
            Suite.SyncRegistry();
            Assert.Equal("1", Registry.GetValue(Ids, "IDs", ""));
            Assert.Equal(1, Registry.GetValue(Ids + "\\1", "AlarmType", 0));
            Assert.Equal("True", Registry.GetValue(Ids + "\\1", "DeleteAfterExecution", ""));
            string[] t = ((string)Registry.GetValue(Ids + "\\1", "OneTime", "")).Split('.');
            DateTime one = new DateTime(int.Parse(t[0]), int.Parse(t[1]), int.Parse(t[2]), int.Parse(t[3]), int.Parse(t[4]), int.Parse(t[5]));
            Assert.InRange(one, DateTime.Now.AddSeconds(28800 - 60), DateTime.Now.AddSeconds(28800 + 5));
            Assert.Contains(Suite.Notifications(), n => n[3].EndsWith("GAlarmScreen.exe") && n[4] == "1");
        }

        [Fact]
        public void AdvancedFormStoresItsValuesAndShowsThemAgain()
        {
            Suite.Clear();
            Suite.StoreAlarm(2, 2, "06:00:00", "MoTu", DateTime.Now, false);
            Suite.Set(2, "Description", "Run", "Playlist", Suite.Wav("run", 1), "Program", true, "ProgramPath", "/usr/bin/true");
            using (SettingsRun run = new SettingsRun())
            {
                run.Tap(100, 65);
                run.Menu(0, 1, false);
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pBasicAlarm", 5000));
                run.Form.BeginInvoke(new Action(() => run.Call("btnAddAlarmAdvanced_MouseUp", null, null, false)));
                Form add = Dialog("frmAddAlarm");
                On(add, d => ((NumericUpDown)Field(d, "nmrRepeatTimes")).Value = 3);
                Call(add, "pictOK_Click");
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pStart", 5000));

                // shown again
                run.Tap(100, 65);
                run.Menu(0, 1, false);
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pBasicAlarm", 5000));
                run.Form.BeginInvoke(new Action(() => run.Call("btnAddAlarmAdvanced_MouseUp", null, null, false)));
                add = Dialog("frmAddAlarm");
                Assert.Equal(3m, ((NumericUpDown)Field(add, "nmrRepeatTimes")).Value);
                Call(add, "pictCancel_Click");
            }
            Suite.SyncRegistry();
            Assert.Equal(3, Registry.GetValue(Ids + "\\2", "RepeatTimes", 0));
            Assert.Equal("Run", Registry.GetValue(Ids + "\\2", "Description", ""));
            Assert.Equal("True", Registry.GetValue(Ids + "\\2", "Program", ""));
            Assert.Equal("2", Registry.GetValue(Ids, "IDs", ""));
        }

        [Fact]
        public void OptionsAndRegistrationAreStoredAndReadBack()
        {
            Suite.Clear();
            string wallpaper = Suite.Wav("wallpaper", 0.1);
            using (SettingsRun run = new SettingsRun())
            {
                run.Menu(0, 2, false);
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pBasicOptions", 5000));
                ProgramRun.On(run.Form, new Action(() =>
                {
                    run.Page.GetType().GetField("strWallpaper").SetValue(run.Page, wallpaper);
                    Field(Field(run.Page, "txtRegFor"), "TextBox").GetType().GetProperty("Text").SetValue(Field(Field(run.Page, "txtRegFor"), "TextBox"), "");
                    Field(run.Page, "txtRegFor").GetType().GetProperty("Text").SetValue(Field(run.Page, "txtRegFor"), "Ann Owner");
                    Field(run.Page, "txtRegKey").GetType().GetProperty("Text").SetValue(Field(run.Page, "txtRegKey"), "KEY-1");
                }));
                run.Tap(180, 300);
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pStart", 5000));

                // the advanced options
                run.Form.BeginInvoke(new Action(() => run.Call("btnOptionsAdvanced_MouseUp", null, null, false)));
                Form options = Dialog("frmOptions");
                On(options, d => ((NumericUpDown)Field(d, "nmrBacklightOff")).Value = 42);
                Call(options, "pictOK_Click");
                Assert.True(Suite.WaitFor(() => options.IsDisposed, 5000));
            }
            Suite.SyncRegistry();
            Assert.Equal("Ann Owner", Registry.GetValue("HKEY_CURRENT_USER\\ControlPanel\\Owner", "Name", ""));
            Assert.Equal("KEY-1", Registry.GetValue(Ids, "RegKey", ""));
            Assert.Equal("42", Registry.GetValue(Ids, "BacklightOffSec", ""));

            // read back by the next start of either program
            using (SettingsRun run = new SettingsRun())
            {
                Assert.Equal(wallpaper, SettingsRun.Static("GAlarm.Variables", "Wallpaper"));
                Assert.Equal(42, SettingsRun.Static("GAlarm.Variables", "BacklightOffSec"));
            }
            Suite.Set(3, "Playlist", Suite.Wav("o", 30), "ForceVolume", false, "Vibrate", false);
            using (ScreenRun run = new ScreenRun("3", "test"))
                Assert.Equal(42, ScreenRun.Static("GAlarm.Variables", "BacklightOffSec"));
        }

        [Fact]
        public void ProgramButtonStoresAnAlarmThatStartsTheProgram()
        {
            Suite.Clear();
            string dir = Path.Combine(Path.GetTempPath(), "galarm-programs");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "tool.exe"), "");
            Registry.SetValue(Ids, "LastFolder", dir);
            using (SettingsRun run = new SettingsRun())
            {
                run.Menu(2, 0, false);
                object item = null;
                Assert.True(Suite.WaitFor(() =>
                {
                    object sub = run.Page.GetType().GetProperty("CurrentSubpage").GetValue(run.Page);
                    item = ((Array)Field(Field(sub, "Movable"), "List")).Cast<object>().FirstOrDefault(o => o != null && ((string)Field(o, "Text")).EndsWith("tool.exe"));
                    return item != null;
                }, 10000));
                System.Drawing.Rectangle r = (System.Drawing.Rectangle)item.GetType().GetProperty("DRectangle").GetValue(item);
                run.Tap(r.X + r.Width - 20, r.Y + r.Height / 2);
                run.Tap(180, 300);
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pBasicAlarm", 5000));
                ProgramRun.On(run.Form, new Action(() => Field(run.Page, "chkMo").GetType().GetProperty("Checked").SetValue(Field(run.Page, "chkMo"), true)));
                run.Tap(180, 300);
            }
            Suite.SyncRegistry();
            Assert.Equal("True", Registry.GetValue(Ids + "\\1", "Program", ""));
            Assert.Equal("tool.exe", Path.GetFileName(((string)Registry.GetValue(Ids + "\\1", "ProgramPath", "")).Replace('\\', '/')));
        }
    }
}
