/*
 * Starts GAlarmReload.exe from this program's own folder with the argument "uninstall" through the
 * shell, then returns without waiting for it.
 */
using System;

namespace GAlarmUninstall
{
    class Program
    {
        static void Main(string[] args)
        {
            var i = new System.Diagnostics.ProcessStartInfo();
            i.Arguments = "uninstall";
            i.FileName = StartupPath + "\\GAlarmReload.exe";
            i.UseShellExecute = true;
            var p = new System.Diagnostics.Process();
            p.StartInfo = i;
            p.Start();
        }

        public static string StartupPath
        {
            get { return System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetCallingAssembly().GetName().CodeBase).LocalPath); }
        }
    }
}
