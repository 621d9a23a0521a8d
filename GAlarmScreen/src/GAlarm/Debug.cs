/*
 * Writes dated debug log files in the device's root folder, one per day, and deletes old ones.
 * Writes happen only when Variables.Debug is set, and each write opens, appends to and closes the
 * file. Clear removes day files more than eight days old, judged by the date encoded at the start
 * of each file name.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace GAlarm
{
    public class Debug
    {
        public static void Clear()
        {
            try
            {
                string[] files = Directory.GetFiles("\\", "*_GAlarmDebug.txt");
                foreach (string file in files)
                {
                    string fname = file.Replace("_GAlarmDebug.txt", "").Replace("\\", "");
                    // The name with its suffix and backslashes stripped must start with yyyyMMdd.
                    // A name that cannot be parsed throws to the outer catch and ends the whole
                    // cleanup pass.
                    DateTime date = new DateTime(Convert.ToInt32(fname.Substring(0, 4)), Convert.ToInt32(fname.Substring(4, 2)), Convert.ToInt32(fname.Substring(6, 2)));
                    // A file is deleted only when more than eight full days have passed since
                    // midnight of the date in its name.
                    if (Functions.Now() - date > TimeSpan.FromDays(8))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }
        public static void W(string line)
        {
            if (!Variables.Debug)
                return;

            try
            {
                // The file is named from today's date as yyyyMMdd_GAlarmDebug.txt and opened in
                // append mode.
                StreamWriter DebugStream = new StreamWriter("\\" + Functions.Now().Year.ToString("0000") + Functions.Now().Month.ToString("00") + Functions.Now().Day.ToString("00") + "_GAlarmDebug.txt", true);
                try
                {
                    DebugStream.WriteLine(Functions.Now().ToShortDateString() + " " + Functions.Now().ToLongTimeString() + ": " + line);
                }
                finally
                {
                    DebugStream.Close();
                }
                DebugStream = null;
            }
            catch { }

        }
        public static void W(string part, string line)
        {
            StringBuilder _str = new StringBuilder();
            W(_str.Append(part).Append(": ").Append(line).ToString());
        }
        public static void W(string part, Exception e)
        {
            StringBuilder _str = new StringBuilder();
            // Walks the InnerException chain and writes one entry per level, each holding the type
            // name, message and stack trace.
            while (e != null)
            {
                _str.Length = 0;
                W(part, _str.Append(e.GetType().Name).Append("\r\n").Append(e.Message).Append("\r\n").Append(e.StackTrace).ToString());
                e = e.InnerException;
            }
        }
    }
}
