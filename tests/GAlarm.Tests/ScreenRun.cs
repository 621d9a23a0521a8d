using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GAlarm.Tests
{
    // Starts GAlarmScreen's Main in this process and reaches into its frmAlarm.
    class ScreenRun : ProgramRun
    {
        public static readonly Assembly Program = Assembly.LoadFrom(Path.Combine(Suite.Bin, "GAlarmScreen.exe"));

        public ScreenRun(params string[] args) : base(Program, "frmAlarm", args)
        {
        }

        public static object Static(string type, string field)
        {
            return Program.GetType(type).GetField(field, All).GetValue(null);
        }

        // the alarm ends as the close button ends it, with no confirmation
        protected override void End()
        {
            object alarm = Get("nAlarm");
            alarm.GetType().GetField("ConfirmClose").SetValue(alarm, false);
            Form.GetType().GetMethod("CloseAlarm", All).Invoke(Form, null);
        }
    }

    // Starts the settings program's Main in this process and reaches into its pages.
    class SettingsRun : ProgramRun
    {
        public static readonly Assembly Program = Assembly.LoadFrom(Path.Combine(Suite.Bin, "GAlarm.exe"));

        public SettingsRun() : base(Program, "frmStart", Fresh())
        {
        }

        // As a new process would start: no folder chosen before, no file browser made yet.
        static string[] Fresh()
        {
            Program.GetType("GAlarm.Variables").GetField("LastFolder").SetValue(null, "\\");
            Program.GetType("GAlarm.Filebrowser").GetField("fb", All).SetValue(null, null);
            Program.GetType("GAlarm.frmStart").GetField("frmM").SetValue(null, null);
            return new string[0];
        }

        public static object Static(string type, string field)
        {
            return Program.GetType(type).GetField(field, All).GetValue(null);
        }

        // and its rescheduling in the background (StartThread)
        protected override bool Busy()
        {
            return (bool)Static("GAlarm.Variables", "Thread") || base.Busy();
        }

        public object Page
        {
            get
            {
                object frmM = Static("GAlarm.frmStart", "frmM");
                return frmM.GetType().GetProperty("CurrentPage").GetValue(frmM);
            }
        }

        public object Control(string name)
        {
            return Get(Page, name);
        }

        // Taps the file browser's entry by its name, first dragging the list up until it shows.
        public void TapEntry(string text)
        {
            object sub = null, entry = null;
            Assert.True(Suite.WaitFor(() =>
            {
                sub = Get(Page, "CurrentSubpage");
                entry = ((Array)Get(Get(sub, "Movable"), "List")).Cast<object>().FirstOrDefault(o => o != null && (string)Get(o, "Text") == text);
                return entry != null;
            }, 10000), text);
            Rectangle view = (Rectangle)Get(sub, "DMovableRect");
            for (int i = 0; i < 50; i++)
            {
                Rectangle r = (Rectangle)entry.GetType().GetMethod("SRectangle").Invoke(entry, new object[] { Get(sub, "MouseMoveTopLeft") });
                if (view.Contains(r))
                {
                    Tap(r.X + 80, r.Y + r.Height / 2);
                    return;
                }
                Mouse("Down", 120, view.Bottom - 10);
                Mouse("Move", 120, view.Bottom - 110);
                Mouse("Up", 120, view.Bottom - 110);
            }
            Assert.Fail(text + " not shown");
        }

        // Opens the menu and taps the button in that column and row; a button that opens a
        // dialog is tapped without waiting for it.
        public void Menu(int column, int row, bool wait = true)
        {
            object menu = Get("mnuMenu");
            Tap(120, 310);
            Assert.True(Suite.WaitFor(() => (int)menu.GetType().GetProperty("Height").GetValue(menu) == 276, 5000));
            if (wait)
                Tap(column * 80 + 40, 44 + row * 80 + 40);
            else
                Form.BeginInvoke(new Action(() => Tap(column * 80 + 40, 44 + row * 80 + 40)));
        }
    }

    // Starts a program's Main in this process, on a thread of its own, and waits for its form.
    // What the native stand-ins print to stderr meanwhile is kept in Log.
    class ProgramRun : IDisposable
    {
        protected const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        Thread thread;
        NativeLog log = new NativeLog();
        public Form Form;
        public Exception Error;

        public ProgramRun(Assembly program, string form, params string[] args)
        {
            Suite.SyncRegistry();
            thread = new Thread(() =>
            {
                try { program.EntryPoint.Invoke(null, program.EntryPoint.GetParameters().Length == 0 ? null : new object[] { args }); }
                catch (Exception e) { Error = e; }
            });
            thread.IsBackground = true;
            thread.Start();
            Suite.WaitFor(() => (Form = Open(form)) != null || !thread.IsAlive, 30000);
            Assert.True(Form != null || (!thread.IsAlive && Error == null), form + " did not open: " + Error);
        }

        static Form Open(string form)
        {
            foreach (Form f in Application.OpenForms)
                if (f.GetType().Name == form)
                    return f;
            return null;
        }

        public string Log
        {
            get { return log.Text; }
        }

        // Runs the call on the control's thread and waits for it. Mono's message loop can miss
        // the wakeup for a call from another thread; a repaint request wakes it. Mono runs the
        // call inside its wait for the next message, so a dialog that the call closes ends its
        // loop only after the next message, and the next call would run inside that loop: the
        // windows are repainted until the loop has taken a message.
        public static object On(Control c, Delegate call)
        {
            if (!c.InvokeRequired)
                return call.DynamicInvoke();
            IAsyncResult r = c.BeginInvoke(call);
            while (!r.AsyncWaitHandle.WaitOne(500))
                c.Invalidate();
            object result = c.EndInvoke(r);
            NextMessage next = new NextMessage();
            Application.AddMessageFilter(next);
            for (int i = 0; i < 50 && !next.Taken.WaitOne(100); i++)
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f.Visible)
                        f.Invalidate();
            Application.RemoveMessageFilter(next);
            return result;
        }

        class NextMessage : IMessageFilter
        {
            public ManualResetEvent Taken = new ManualResetEvent(false);

            public bool PreFilterMessage(ref Message m)
            {
                Taken.Set();
                return false;
            }
        }

        public object Get(string field)
        {
            return Form.GetType().GetField(field, All).GetValue(Form);
        }

        public static object Get(object o, string member)
        {
            FieldInfo f = o.GetType().GetField(member, All);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(member, All).GetValue(o);
        }

        // Calls a method of the form on its own thread, as an event would.
        public object Call(string method, params object[] args)
        {
            return On(Form, new Func<object>(() => Form.GetType().GetMethod(method, All).Invoke(Form, args)));
        }

        public void Press(string picture)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
            Call(picture + "_MouseDown", Form, e);
            Call(picture + "_MouseUp", Form, e);
        }

        // a click on one of the form's controls
        public void Click(string control)
        {
            Control c = (Control)Get(control);
            On(Form, new Action(() => typeof(Control).GetMethod("OnClick", All).Invoke(c, new object[] { EventArgs.Empty })));
        }

        // a tap or drag on the window: "Down", "Move" or "Up" at x, y
        public void Mouse(string what, int x, int y)
        {
            MouseEventArgs e = new MouseEventArgs(what == "Up" ? MouseButtons.None : MouseButtons.Left, 1, x, y, 0);
            On(Form, new Action(() => typeof(Control).GetMethod("OnMouse" + what, All).Invoke(Form, new object[] { e })));
        }

        public void Tap(int x, int y)
        {
            Mouse("Down", x, y);
            Mouse("Up", x, y);
        }

        public bool Ended(int milliseconds)
        {
            return thread.Join(milliseconds);
        }

        protected virtual void End()
        {
            Form.Close();
        }

        public void Dispose()
        {
            if (thread.IsAlive && Form != null && !Form.IsDisposed)
                Form.BeginInvoke(new Action(End));
            bool ended = thread.Join(20000);
            // a program, thread or process left running would go on among the next test's windows
            // and write the registry over the next test's alarms
            bool done = Suite.WaitFor(() => !Busy(), 30000);
            log.Dispose();
            Suite.SyncRegistry();
            Assert.True(ended && done, "the program did not end");
        }

        // what the program started and that goes on after its window: the processes it started
        protected virtual bool Busy()
        {
            return Suite.Children("").Length > 0;
        }
    }

    // Sends this process's stderr (fd 2) into a pipe while it lives, and keeps what comes.
    class NativeLog : IDisposable
    {
        [DllImport("libc")] static extern int pipe(int[] fds);
        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);

        StringBuilder text = new StringBuilder();
        int saved;
        Thread reader;

        public NativeLog()
        {
            int[] fds = new int[2];
            pipe(fds);
            saved = dup(2);
            dup2(fds[1], 2);
            close(fds[1]);
            reader = new Thread(() =>
            {
                byte[] buffer = new byte[4096];
                int n;
                while ((n = (int)read(fds[0], buffer, (IntPtr)buffer.Length)) > 0)
                    lock (text)
                        text.Append(Encoding.UTF8.GetString(buffer, 0, n));
                close(fds[0]);
            });
            reader.IsBackground = true;
            reader.Start();
        }

        public string Text
        {
            get { lock (text) return text.ToString(); }
        }

        public void Dispose()
        {
            dup2(saved, 2);
            close(saved);
            reader.Join(5000);
        }
    }
}
