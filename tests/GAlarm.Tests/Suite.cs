using System;
using System.Collections;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace GAlarm.Tests
{
    // Runs the programs as they are started, and stores alarms as GAlarmScreen's AlarmWriter does.
    static class Suite
    {
        public const string Key = @"Software\syvarel\G-Alarm";

        public static string Bin
        {
            get { return Path.GetDirectoryName(typeof(Suite).Assembly.Location); }
        }

        public static void Clear()
        {
            // the keys' files go, as Mono's own deletion trips over keys that other threads of
            // the programs run here still hold
            SyncRegistry();
            string keys = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono/registry/CurrentUser/software/syvarel");
            if (Directory.Exists(keys))
                Directory.Delete(keys, true);
            SyncRegistry();
            File.Delete(Path.Combine(Bin, "notifications.txt"));
            Sensors();
        }

        // The programs keep an option that the registry lacks as it was: the sensor options are
        // stored, all off unless named.
        public static void Sensors(params string[] on)
        {
            foreach (string o in new[] { "GSensor", "FaceDownMuting", "ShakeMuting", "LightOnMuting" })
                Registry.SetValue("HKEY_CURRENT_USER\\" + Key, o, on.Contains(o) ? "True" : "False");
        }

        public static void StoreAlarm(long id, int type, string startTime, string weekdays, DateTime oneTime, bool deleteAfter)
        {
            RegistryKey k = Registry.CurrentUser.CreateSubKey(Key + "\\" + id);
            k.SetValue("Active", "True");
            k.SetValue("AlarmType", type, RegistryValueKind.DWord);
            k.SetValue("StartTime", startTime);
            k.SetValue("Weekdays", weekdays);
            k.SetValue("OneTime", oneTime.Year + "." + oneTime.Month + "." + oneTime.Day + "." + oneTime.Hour + "." + oneTime.Minute + "." + oneTime.Second);
            k.SetValue("DeleteAfterExecution", Convert.ToString(deleteAfter));
            k.Close();
            string ids = (string)Registry.GetValue("HKEY_CURRENT_USER\\" + Key, "IDs", "");
            Registry.SetValue("HKEY_CURRENT_USER\\" + Key, "IDs", ids == null || ids == "" ? id.ToString() : ids + "," + id);
        }

        // Mono keeps registry keys in memory and writes them out later: write ours out now, and
        // forget the cached ones so that what another process wrote is read.
        public static void SyncRegistry()
        {
            Type handler = typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");
            Hashtable dirs = (Hashtable)handler.GetField("dir_to_handler", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            lock (handler)
            {
                foreach (object h in dirs.Values)
                {
                    // a key that a thread of an earlier test wrote after its folder went stays gone
                    try { handler.GetMethod("Flush").Invoke(h, null); }
                    catch (TargetInvocationException) { }
                }
                dirs.Clear();
                ((Hashtable)handler.GetField("key_to_handler", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            }
        }

        // the running processes that this process started, with that text in their command line
        public static int[] Children(string command)
        {
            string parent = "PPid:\t" + Process.GetCurrentProcess().Id;
            return Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d)).Where(p => p.All(char.IsDigit)).Where(p =>
            {
                try
                {
                    string[] status = File.ReadAllLines("/proc/" + p + "/status");
                    return status.Contains(parent) && !status.Any(l => l.StartsWith("State:\tZ")) && File.ReadAllText("/proc/" + p + "/cmdline").Contains(command);
                }
                catch { return false; }
            }).Select(int.Parse).ToArray();
        }

        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                System.Threading.Thread.Sleep(50);
            }
            return true;
        }

        // A silent mono 8 kHz 16-bit WAV file of that length
        public static string Wav(string name, double seconds)
        {
            string path = Path.Combine(Path.GetTempPath(), "galarm-" + name + ".wav");
            int data = (int)(seconds * 16000);
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVEfmt ".ToCharArray());
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
            }
            return path;
        }

        // Stores values under the alarm's subkey: int as DWORD, the rest as strings, Playlist
        // in its subkey as AlarmWriter keeps it.
        public static void Set(long id, params object[] nameValues)
        {
            RegistryKey k = Registry.CurrentUser.CreateSubKey(Key + "\\" + id);
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                string name = (string)nameValues[i];
                object value = nameValues[i + 1];
                if (name == "Playlist")
                {
                    RegistryKey p = k.CreateSubKey("Playlist");
                    string[] songs = ((string)value).Split('|');
                    for (int n = 0; n < songs.Length; n++)
                        p.SetValue("p" + n.ToString("0000"), songs[n]);
                    p.Close();
                }
                else if (value is int)
                    k.SetValue(name, value, RegistryValueKind.DWord);
                else
                    k.SetValue(name, Convert.ToString(value));
            }
            k.Close();
        }

        public static int Run(string exe, string args)
        {
            SyncRegistry();
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\" " + args);
            psi.UseShellExecute = false;
            Process p = Process.Start(psi);
            if (!p.WaitForExit(60000))
                p.Kill();
            SyncRegistry();
            return p.ExitCode;
        }

        // handle, type, start time, application, arguments
        public static string[][] Notifications()
        {
            string file = Path.Combine(Bin, "notifications.txt");
            if (!File.Exists(file))
                return new string[0][];
            return File.ReadAllLines(file).Select(l => l.Split('\t')).ToArray();
        }
    }
}
