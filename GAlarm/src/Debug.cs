/*
 * Writes a debug log, one file per day, in the device root and prunes old ones. W appends one
 * timestamped line to the current day's file, only while Variables.Debug is set, and its overloads
 * add a part label or unwind an exception chain into several such lines. Clear deletes day files
 * more than eight days old. File errors in both paths are swallowed.
 */
namespace GAlarm
{
    using Microsoft.WindowsMobile.Status;
    using System;
    using System.Diagnostics;

    public class Debug
    {
        public static void Clear()
        {
            try
            {
                string[] files = System.IO.Directory.GetFiles(@"\", "*_GAlarmDebug.txt");
                for (int i = 0; i < files.Length; i++)
                {
                    // Removing the suffix and the backslashes leaves the eight-digit year, month
                    // and day prefix of the name.
                    string str = files[i].Replace("_GAlarmDebug.txt", "").Replace(@"\", "");
                    // A name whose first eight characters are not digits throws here, and the
                    // outer catch then ends the whole sweep.
                    DateTime time = new DateTime(Convert.ToInt32(str.Substring(0, 4)), Convert.ToInt32(str.Substring(4, 2)), Convert.ToInt32(str.Substring(6, 2)));
                    // The file's date is taken at midnight and compared with the current time, so
                    // the age includes the time of day.
                    if ((Functions.Now() - time) > TimeSpan.FromDays(8.0))
                    {
                        try
                        {
                            System.IO.File.Delete(files[i]);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public static void W(string line)
        {
            if (Variables.Debug)
            {
                try
                {
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                    // The file name is built from the current year, month and day, and true opens
                    // it for appending.
                    System.IO.StreamWriter writer = new System.IO.StreamWriter(builder.Append(@"\").Append(Functions.Now().Year.ToString("0000")).Append(Functions.Now().Month.ToString("00")).Append(Functions.Now().Day.ToString("00")).Append("_GAlarmDebug.txt").ToString(), true);
                    try
                    {
                        builder = new System.Text.StringBuilder();
                        writer.WriteLine(builder.Append(Functions.Now().ToShortDateString()).Append(" ").Append(Functions.Now().ToLongTimeString()).Append(": ").Append(line).ToString());
                    }
                    finally
                    {
                        writer.Close();
                    }
                    writer = null;
                }
                catch
                {
                }
            }
        }

        public static void W(string part, string line)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            W(builder.Append(part).Append(": ").Append(line).ToString());
        }

        public static void W(string part, Exception e)
        {
            while (e != null)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                // Each exception in the chain becomes its own entry with type name, message and
                // stack trace on separate lines, outermost first.
                W(part, builder.Append(e.GetType().Name).Append("\r\n").Append(e.Message).Append("\r\n").Append(e.StackTrace).ToString());
                e = e.InnerException;
            }
        }
    }
}
