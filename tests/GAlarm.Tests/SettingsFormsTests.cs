/*
 * Drives the settings program's dialogs (quick alarm, advanced alarm, song picker, advanced
 * options) and its options and program pages, then checks what they wrote to the registry and what
 * a later start reads back. Each test clears stored state, starts a SettingsRun, finds the dialog
 * it opened among Application.OpenForms, and runs every access to that form on the form's own
 * thread through ProgramRun.On. Private fields and handlers are reached by name through
 * reflection. Taps raise the control's protected mouse and click methods, and buttons are pressed
 * by invoking their handlers. Suite.SyncRegistry must run after a run ends and before any value is
 * read, or cached keys hide what the program wrote.
 */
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
        /// <summary>
        /// Full key path, hive included, as Registry.GetValue and SetValue need; an alarm's subkey
        /// is this plus "\\" and its id.
        /// </summary>
        const string Ids = "HKEY_CURRENT_USER\\" + Suite.Key;

        // the dialog that the program opened, at the screen's top-left corner
        static Form Dialog(string name)
        {
            Form f = null;
            // Polls for up to 10 s for an open form whose class has exactly this short name; the
            // assignment inside the condition keeps the first match for the return.
            Assert.True(Suite.WaitFor(() => (f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == name)) != null, 10000));
            // The location is read on the form's thread, and every dialog opened here must sit at
            // Point.Empty.
            Assert.Equal(System.Drawing.Point.Empty, ProgramRun.On(f, new Func<object>(() => f.Location)));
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
            // Handlers are private instance methods taking (sender, EventArgs); the form itself is
            // passed as sender, so a handler that reads its sender sees the dialog, not a button.
            On(f, d => d.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { d, EventArgs.Empty }));
        }

        // a tap on one of the dialog's controls: press, release and click
        static void Tap(Form f, string control)
        {
            On(f, d =>
            {
                Control c = (Control)Field(d, control);
                // Left button, one click at (1,1), no wheel delta; down and up share these
                // arguments, while OnClick gets EventArgs.Empty.
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
                // Down, up, then click, in the order a real tap raises them, so handlers that
                // track a press between down and up see a whole tap.
                foreach (string raise in new[] { "OnMouseDown", "OnMouseUp", "OnClick" })
                    typeof(Control).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { raise == "OnClick" ? EventArgs.Empty : e });
            });
        }

        static bool Shows(Form f, string picture)
        {
            PictureBox p = (PictureBox)Field(f, picture);
            // The field is fetched first, but Visible and Image are read on the form's thread;
            // true only when the picture is shown with an image.
            return (bool)ProgramRun.On(f, new Func<object>(() => p.Visible && p.Image != null));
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
                Assert.True(Shows(quick, "pictHourUp"));
                Tap(quick, "pictHourUp");
                Tap(quick, "pictHourUp");
                Call(quick, "pictOK_Click");
                // Saving finishes when the Thread flag in Variables drops and the list holds
                // exactly one alarm; both are polled for up to 10 s.
                Assert.True(Suite.WaitFor(() => !(bool)SettingsRun.Static("GAlarm.Variables", "Thread") && ((System.Collections.IList)run.Get("AlarmsList")).Count == 1, 10000));
            }
            Suite.SyncRegistry();
            // With the stored keys cleared, the quick alarm takes id 1 as the only entry in IDs.
            Assert.Equal("1", Registry.GetValue(Ids, "IDs", ""));
            Assert.Equal(1, Registry.GetValue(Ids + "\\1", "AlarmType", 0));
            Assert.Equal("True", Registry.GetValue(Ids + "\\1", "DeleteAfterExecution", ""));
            // OneTime is stored as Year.Month.Day.Hour.Minute.Second, unpadded numbers split on
            // the dots, the same format Suite.StoreAlarm writes.
            string[] t = ((string)Registry.GetValue(Ids + "\\1", "OneTime", "")).Split('.');
            DateTime one = new DateTime(int.Parse(t[0]), int.Parse(t[1]), int.Parse(t[2]), int.Parse(t[3]), int.Parse(t[4]), int.Parse(t[5]));
            // Two hour-up taps put the alarm 36000 s (10 h) ahead; the 60 s of slack below allows
            // for the time passed since saving and any dropped seconds.
            Assert.InRange(one, DateTime.Now.AddSeconds(36000 - 60), DateTime.Now.AddSeconds(36000 + 5));
            // Notification fields are handle, type, start time, application, arguments: the alarm
            // screen must be registered with argument "1", the alarm's id.
            Assert.Contains(Suite.Notifications(), n => n[3].EndsWith("GAlarmScreen.exe") && n[4] == "1");
        }

        [Fact]
        public void AdvancedFormStoresItsValuesAndShowsThemAgain()
        {
            Suite.Clear();
            // Alarm 2 is stored before the start, type 2 at 06:00 on Monday and Tuesday, so the
            // run opens it for editing.
            Suite.StoreAlarm(2, 2, "06:00:00", "MoTu", DateTime.Now, false);
            // A one-second silent WAV is its only song, and the Program setting is on with a path.
            Suite.Set(2, "Description", "Run", "Playlist", Suite.Wav("run", 1), "Program", true, "ProgramPath", "/usr/bin/true");
            using (SettingsRun run = new SettingsRun())
            {
                run.Tap(100, 65);
                run.Menu(0, 1, false);
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pBasicAlarm", 5000));
                // BeginInvoke queues the handler on the program's thread, so the dialog it opens
                // does not block the test, which then finds the dialog by name.
                run.Form.BeginInvoke(new Action(() => run.Call("btnAddAlarmAdvanced_MouseUp", null, null, false)));
                Form add = Dialog("frmAddAlarm");
                On(add, d => ((NumericUpDown)Field(d, "nmrRepeatTimes")).Value = 3);
                // All days shows ticked and ticks the seven days
                Tap(add, "pictAllDaysFalse");
                // Visible reads false while a control's tab page is hidden, so tab 1 is selected
                // before the ticked picture is checked.
                On(add, d => ((TabControl)Field(d, "tabPages")).SelectedIndex = 1);
                Assert.True(Shows(add, "pictAllDaysTrue"));
                // the keyboard that the description asks for covers nothing here: OK stays in place
                On(add, d => typeof(Control).GetMethod("OnGotFocus", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field(d, "txtTitle"), new object[] { EventArgs.Empty }));
                // The title box's focus handler runs, yet the button panel's top is still 258.
                Assert.Equal(258, ProgramRun.On(add, new Func<object>(() => ((Panel)Field(add, "pnlButtons")).Top)));
                Call(add, "pictOK_Click");
                // OK closes the dialog and the program returns to its start page.
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pStart", 5000));

                // shown again
                run.Tap(100, 65);
                run.Menu(0, 1, false);
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pBasicAlarm", 5000));
                run.Form.BeginInvoke(new Action(() => run.Call("btnAddAlarmAdvanced_MouseUp", null, null, false)));
                add = Dialog("frmAddAlarm");
                // The value comes back as a decimal, hence 3m.
                Assert.Equal(3m, ((NumericUpDown)Field(add, "nmrRepeatTimes")).Value);
                // Cancel leaves the reopened alarm as it was stored.
                Call(add, "pictCancel_Click");
            }
            Suite.SyncRegistry();
            Assert.Equal(3, Registry.GetValue(Ids + "\\2", "RepeatTimes", 0));
            // The stored "MoTu" is replaced by all seven days, written comma-separated.
            Assert.Equal("Mo,Tu,We,Th,Fr,Sa,Su", Registry.GetValue(Ids + "\\2", "Weekdays", ""));
            Assert.Equal("Run", Registry.GetValue(Ids + "\\2", "Description", ""));
            Assert.Equal("True", Registry.GetValue(Ids + "\\2", "Program", ""));
            // IDs still holds only 2: editing kept the alarm's id and added none.
            Assert.Equal("2", Registry.GetValue(Ids, "IDs", ""));
        }

        // The song picker of the advanced form walks from its first folder into the songs; the
        // saved alarm is the last alarm, that the next advanced alarm and quick alarm start from.
        [Fact]
        public void AdvancedFormPicksSongsAndIsTheNextAlarmsStart()
        {
            SettingsAlarmTests.Clear();
            // Without this file the first advanced form starts with no previous alarm.
            File.Delete(Path.Combine(Suite.Bin, "lastalarm.xml"));
            string songs = SettingsAlarmTests.Songs;
            using (SettingsRun run = new SettingsRun())
            {
                run.Menu(0, 0);
                run.Tap(180, 300);
                run.Form.BeginInvoke(new Action(() => run.Call("btnAddAlarmAdvanced_MouseUp", null, null, false)));
                Form add = Dialog("frmAddAlarm");
                Call(add, "pictAdd_Click");
                Form open = Dialog("frmOpen");
                TreeView tree = (TreeView)Field(open, "trvDir");
                // The tree is disabled until it is filled, so the test waits up to 10 s for it to
                // be enabled.
                Assert.True(Suite.WaitFor(() => (bool)ProgramRun.On(open, new Func<object>(() => tree.Enabled)), 10000));
                // each folder of the path selected in the tree, as a tap selects it (Mono's own
                // selection scrolls the tree, which stalls the message loops run side by side here)
                On(open, d =>
                {
                    TreeNodeCollection nodes = tree.Nodes;
                    foreach (string folder in songs.Split('/').Where(n => n.Length > 0))
                    {
                        // A top-level node may show its name with a leading backslash, so either
                        // form matches.
                        TreeNode node = nodes.Cast<TreeNode>().First(n => n.Text == folder || n.Text == "\\" + folder);
                        // The handler is invoked with the node as a tap would select it, which
                        // fills the file list for that folder.
                        d.GetType().GetMethod("trvDir_AfterSelect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { tree, new TreeViewEventArgs(node) });
                        // The next folder is searched among this node's children.
                        nodes = node.Nodes;
                    }
                    foreach (ListViewItem song in ((ListView)Field(d, "lstFiles")).Items)
                        song.Checked = true;
                });
                Call(open, "mnuOK_Click");
                On(add, d => ((CheckBox)Field(d, "chkMo")).Checked = true);
                Call(add, "pictOK_Click");
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pStart" && !(bool)SettingsRun.Static("GAlarm.Variables", "Thread"), 10000));
                // The song folder as the program writes it: leading and trailing slashes dropped,
                // the rest turned to backslashes, with one backslash in front.
                string dir = @"\" + songs.Trim('/').Replace('/', '\\');
                // Playlist sorts by path, so both checked songs compare in a fixed order.
                Assert.Equal(new[] { dir + @"\a.wav", dir + @"\b.wav" }, Playlist(1));

                run.Menu(0, 0);
                run.Tap(180, 300);
                run.Form.BeginInvoke(new Action(() => run.Call("btnAddAlarmAdvanced_MouseUp", null, null, false)));
                add = Dialog("frmAddAlarm");
                // The next advanced form starts from the saved alarm, so its playlist holds those
                // 2 songs.
                Assert.Equal(2, ProgramRun.On(add, new Func<object>(() => ((TreeView)Field(add, "lstPlaylist")).Nodes.Count)));
                Call(add, "pictCancel_Click");

                run.Menu(1, 0, false);
                Call(Dialog("frmQuickAlarm"), "pictOK_Click");
                // The quick alarm saved from the same start is the second alarm in the list.
                Assert.True(Suite.WaitFor(() => ((System.Collections.IList)run.Get("AlarmsList")).Count == 2, 10000));
            }
            // The quick alarm's playlist equals the advanced alarm's.
            Assert.Equal(Playlist(1), Playlist(2));
        }

        static string[] Playlist(long id)
        {
            Suite.SyncRegistry();
            RegistryKey k = Registry.CurrentUser.OpenSubKey(Suite.Key + "\\" + id + "\\Playlist");
            // Values are named p0000, p0001 and so on, but are compared by their paths, ordered.
            return k.GetValueNames().Select(n => (string)k.GetValue(n)).OrderBy(p => p).ToArray();
        }

        [Fact]
        public void OptionsAndRegistrationAreStoredAndReadBack()
        {
            Suite.Clear();
            // A 0.1-second WAV, used only as an existing file to store as the wallpaper.
            string wallpaper = Suite.Wav("wallpaper", 0.1);
            using (SettingsRun run = new SettingsRun())
            {
                run.Menu(0, 2, false);
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pBasicOptions", 5000));
                ProgramRun.On(run.Form, new Action(() =>
                {
                    // strWallpaper is a public field, so GetField finds it without binding flags.
                    run.Page.GetType().GetField("strWallpaper").SetValue(run.Page, wallpaper);
                    // The inner TextBox is emptied before the control's own Text is set.
                    Field(Field(run.Page, "txtRegFor"), "TextBox").GetType().GetProperty("Text").SetValue(Field(Field(run.Page, "txtRegFor"), "TextBox"), "");
                    Field(run.Page, "txtRegFor").GetType().GetProperty("Text").SetValue(Field(run.Page, "txtRegFor"), "Ann Owner");
                    Field(run.Page, "txtRegKey").GetType().GetProperty("Text").SetValue(Field(run.Page, "txtRegKey"), "KEY-1");
                }));
                // The tap at (180, 300) stores the options and returns to the start page.
                run.Tap(180, 300);
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pStart", 5000));

                // the advanced options
                run.Form.BeginInvoke(new Action(() => run.Call("btnOptionsAdvanced_MouseUp", null, null, false)));
                Form options = Dialog("frmOptions");
                On(options, d => ((NumericUpDown)Field(d, "nmrBacklightOff")).Value = 42);
                // a tap on an option's box ticks it
                On(options, d => ((TabControl)Field(d, "tabPages")).SelectedIndex = 7);
                Tap(options, "pictForegroundFalse");
                Assert.True(Shows(options, "pictForegroundTrue"));
                Call(options, "pictOK_Click");
                // OK closes the dialog; it is disposed within 5 s.
                Assert.True(Suite.WaitFor(() => options.IsDisposed, 5000));
            }
            Suite.SyncRegistry();
            // The owner's name is stored under ControlPanel\Owner, outside the program's key.
            Assert.Equal("Ann Owner", Registry.GetValue("HKEY_CURRENT_USER\\ControlPanel\\Owner", "Name", ""));
            Assert.Equal("KEY-1", Registry.GetValue(Ids, "RegKey", ""));
            Assert.Equal("42", Registry.GetValue(Ids, "BacklightOffSec", ""));
            Assert.Equal("True", Registry.GetValue(Ids, "ForceForeground", ""));

            // read back by the next start; a file without a dot in the language folder is no
            // language and does not keep the form from opening, and with no file for the stored
            // language the options are still stored
            string stray = Path.Combine(Suite.Bin, "lang", "README");
            // The file has no dot, so it is not taken as a language.
            File.WriteAllText(stray, "");
            // No language file exists with this name.
            Registry.SetValue(Ids, "Language", "removed");
            try
            {
                using (SettingsRun run = new SettingsRun())
                {
                    Assert.Equal(wallpaper, SettingsRun.Static("GAlarm.Variables", "Wallpaper"));
                    // The backlight value comes back as an int, though it was stored as the string
                    // "42".
                    Assert.Equal(42, SettingsRun.Static("GAlarm.Variables", "BacklightOffSec"));
                    run.Form.BeginInvoke(new Action(() => run.Call("btnOptionsAdvanced_MouseUp", null, null, false)));
                    Form options = Dialog("frmOptions");
                    On(options, d => ((TabControl)Field(d, "tabPages")).SelectedIndex = 7);
                    Assert.True(Shows(options, "pictForegroundTrue"));
                    // A tap on the ticked box unticks it, which the stored "False" below confirms.
                    Tap(options, "pictForegroundTrue");
                    Call(options, "pictOK_Click");
                    Assert.True(Suite.WaitFor(() => options.IsDisposed, 5000));
                }
                Suite.SyncRegistry();
                Assert.Equal("False", Registry.GetValue(Ids, "ForceForeground", ""));
            }
            finally
            {
                // The stray file goes even when an assertion fails, so later starts do not see it.
                File.Delete(stray);
            }
        }

        [Fact]
        public void ProgramButtonStoresAnAlarmThatStartsTheProgram()
        {
            Suite.Clear();
            string dir = Path.Combine(Path.GetTempPath(), "galarm-programs");
            Directory.CreateDirectory(dir);
            // An empty file is enough for the folder listing to show it.
            File.WriteAllText(Path.Combine(dir, "tool.exe"), "");
            using (SettingsRun run = new SettingsRun())
            {
                run.Menu(2, 0, false);
                SettingsAlarmTests.Browse(run, dir);
                run.TapEntry("tool.exe");
                run.Tap(180, 300);
                // Choosing the program leads to the basic alarm page.
                Assert.True(Suite.WaitFor(() => (string)Field(run.Page, "Name") == "pBasicAlarm", 5000));
                // another template, "Empty alarm", keeps the program
                ProgramRun.On(run.Form, new Action(() =>
                {
                    // Template 1 is chosen and Monday ticked, and the program still stays set.
                    Field(run.Page, "cmbTemplate").GetType().GetProperty("SelectedIndex").SetValue(Field(run.Page, "cmbTemplate"), 1);
                    Field(run.Page, "chkMo").GetType().GetProperty("Checked").SetValue(Field(run.Page, "chkMo"), true);
                }));
                run.Tap(180, 300);
            }
            Suite.SyncRegistry();
            Assert.Equal("True", Registry.GetValue(Ids + "\\1", "Program", ""));
            // Backslashes become slashes so that Path.GetFileName, which splits on '/' here,
            // returns the file name.
            Assert.Equal("tool.exe", Path.GetFileName(((string)Registry.GetValue(Ids + "\\1", "ProgramPath", "")).Replace('\\', '/')));
        }
    }
}
