/*
 * Command-line helper that schedules a snooze, clears scheduled handles on uninstall, or reloads
 * alarms by default.
 */
using System;
using GAlarm;

namespace GAlarmReload
{
    static class Program
    {
        static void Main(string[] args)
        {
            // The snooze path runs before LoadOptions and schedules handle -3 at the current time
            // plus the given number of seconds.
            if (args.Length == 2 && args[0] == "snooze")
            {
                Reload.CheckHandle(-3, Functions.Now().AddSeconds(Convert.ToInt32(args[1])));
                return;
            }
            Functions.LoadOptions();
            if (args.Length == 1 && args[0] == "uninstall")
            {
                Reload.ClearHandles();
                Reload.ClearNext();
                return;
            }
            // ReloadAlarms gives up by itself after Reload.RetryCount tries
            for (; ; )
            {
                // Any exception restarts the reload, and only a normal return ends the loop.
                try
                {
                    Reload.ReloadAlarms();
                    return;
                }
                catch { }
            }
        }
    }
}
