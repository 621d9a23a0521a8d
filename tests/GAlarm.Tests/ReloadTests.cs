/*
 * Runs GAlarmReload.exe and GAlarmUninstall.exe against alarms stored under Suite.Key and reads
 * back the notifications they register. Each notification is an array of string fields: [2] is the
 * start time, [3] the application and [4] the arguments. The tests cover a weekly alarm with its
 * wakeup 15 seconds ahead, the removal of a past alarm, the next day chosen from LastExecution,
 * the snooze argument, and the uninstaller clearing every GAlarm notification.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace GAlarm.Tests
{
    [Collection("programs")]
    public class ReloadTests
    {
        /// <summary>
        /// The array is indexed by DayOfWeek, where Sunday is 0, and gives the two-letter codes
        /// used in the alarms' day strings; a Wednesday gives index 3, "We".
        /// </summary>
        static string Day(DateTime d)
        {
            return new[] { "Su", "Mo", "Tu", "We", "Th", "Fr", "Sa" }[(int)d.DayOfWeek];
        }

        static DateTime Time(string[] n)
        {
            // Field [2] is parsed in the same invariant pattern the notification lines are written
            // in.
            return DateTime.ParseExact(n[2], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ReloadRegistersWeeklyAlarmAndRemovesPastOnce()
        {
            Suite.Clear();
            DateTime later = DateTime.Now.AddMinutes(2);
            // If two minutes from now falls after midnight, the alarm goes to 08:00 the next day
            // instead. For example, at 23:59 it becomes 08:00 tomorrow, and Day(later) then names
            // tomorrow.
            if (later.Date != DateTime.Now.Date)
                later = DateTime.Now.Date.AddDays(1).AddHours(8);
            Suite.StoreAlarm(1, 2, later.ToString("HH:mm:ss"), Day(later), DateTime.Now, false);
            // Alarm 2 has no days and a date a day back; the asserts below expect its key deleted
            // and its ID dropped.
            Suite.StoreAlarm(2, 1, "08:00:00", "", DateTime.Now.AddDays(-1), true);
            // Key 0 is not listed in IDs, and the reload must leave it in place.
            Registry.CurrentUser.CreateSubKey(Suite.Key + "\\0").SetValue("Description", "template");
            Registry.SetValue("HKEY_CURRENT_USER\\" + Suite.Key, "IDs", "1,2,");

            Suite.Run("GAlarmReload.exe", "");

            var screen = Suite.Notifications().Where(n => n[3].EndsWith("GAlarmScreen.exe")).ToArray();
            Assert.Single(screen);
            Assert.Equal("1", screen[0][4]);
            Assert.Equal(later.ToString("yyyy-MM-dd HH:mm:ss"), screen[0][2]);
            // The wakeup entry must lie exactly 15 seconds before the alarm's screen entry, to the
            // second.
            Assert.Contains(Suite.Notifications(), n => n[4] == "wakeup" && Time(n) == Time(screen[0]).AddSeconds(-15));
            // The ID list "1,2," must come back as "1", without alarm 2 and without a trailing
            // comma.
            Assert.Equal("1", Registry.GetValue("HKEY_CURRENT_USER\\" + Suite.Key, "IDs", ""));
            Assert.Null(Registry.CurrentUser.OpenSubKey(Suite.Key + "\\2"));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(Suite.Key + "\\0"));
        }

        // the following days: not the day of the last execution; an alarm at midnight itself
        [Fact]
        public void ReloadFindsTheNextDayOfWeeklyAlarms()
        {
            Suite.Clear();
            DateTime tomorrow = DateTime.Now.Date.AddDays(1);
            Suite.StoreAlarm(3, 0, "00:01:00", "MoTuWeThFrSaSu", DateTime.Now, false);
            // A LastExecution of tomorrow makes the every-day 00:01 alarm skip tomorrow. Starting
            // from today D, the expected time is D+2 at 00:01.
            Registry.SetValue("HKEY_CURRENT_USER\\" + Suite.Key + "\\3", "LastExecution", tomorrow.ToString("yyyyMMdd"));
            Suite.StoreAlarm(4, 0, "00:00:00", Day(tomorrow), DateTime.Now, false);
            // With no LastExecution, alarm 4 falls on tomorrow's weekday exactly at midnight, so
            // its expected time is tomorrow at 00:00:00.
            Suite.Set(4, "LastExecution", "");

            Suite.Run("GAlarmReload.exe", "");

            var screen = Suite.Notifications().Where(n => n[3].EndsWith("GAlarmScreen.exe")).ToArray();
            Assert.Equal(tomorrow.AddDays(1).AddMinutes(1), Time(screen.Single(n => n[4] == "3")));
            Assert.Equal(tomorrow, Time(screen.Single(n => n[4] == "4")));
        }

        [Fact]
        public void SnoozeRegistersWakeupAMinuteAhead()
        {
            Suite.Clear();
            DateTime before = DateTime.Now;

            // "snooze 60" must register exactly one notification, with the argument "snooze", 60
            // seconds ahead.
            Suite.Run("GAlarmReload.exe", "snooze 60");

            var n = Suite.Notifications().Single();
            Assert.Equal("snooze", n[4]);
            // The range allows one second either way around the run, as the stored time keeps
            // whole seconds only.
            Assert.InRange(Time(n), before.AddSeconds(59), DateTime.Now.AddSeconds(61));
        }

        [Fact]
        public void UninstallLeavesNoNotificationOfTheSuite()
        {
            Suite.Clear();
            Suite.StoreAlarm(1, 0, "23:59:59", "MoTuWeThFrSaSu", DateTime.Now, false);
            Suite.Run("GAlarmReload.exe", "");
            Assert.NotEmpty(Suite.Notifications());

            Suite.Run("GAlarmUninstall.exe", "");

            // Polls at most 100 times, 200 ms apart, so about 20 seconds, until no notification's
            // application contains GAlarm.
            for (int i = 0; i < 100 && Suite.Notifications().Any(n => n[3].Contains("GAlarm")); i++)
                Thread.Sleep(200);
            Assert.DoesNotContain(Suite.Notifications(), n => n[3].Contains("GAlarm"));
        }
    }
}
