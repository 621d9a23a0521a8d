/*
 * Rebuilds the device's scheduled alarm notifications from the alarm list stored in the registry.
 * ReloadAlarms loads options, removes old notification handles through ClearHandles, and prunes
 * registry subkeys whose ids are no longer listed. For each listed alarm it works out the next
 * firing time, registers it through CheckHandle along with a wake-up trigger 15 seconds earlier,
 * and collects time, id and weekday mask in three parallel lists. The earliest entry is then
 * published through RegNextAlarm and the NextAlarmID value, or ClearNext runs when nothing is
 * pending. Variables.Thread is set true on entry and false only at the normal end of ReloadAlarms.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using GAlarmReload;
using GAlarm;

namespace GAlarmReload
{
    public class Reload
    {
        /// <summary>
        /// Counts ReloadAlarms calls in this process; nothing in this file resets it, so after the
        /// tenth call every later call returns before doing any work.
        /// </summary>
        public static int RetryCount = 0;

        /// <summary>
        /// Native import from the platform core library; SetLastError lets callers read the native
        /// error code after a failed call.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern Boolean CeRunAppAtEvent(String appName, ceEvents whichEvent);

        /// <summary>
        /// Member values are passed to the native function as they stand, so each one must match
        /// that function's event code.
        /// </summary>
        public enum ceEvents
        {
            None = 0,
            TimeChange = 1,
            SyncEnd = 2,
            DeviceChange = 7,
            RS232Detected = 9,
            RestoreEnd = 10,
            Wakeup = 11,
            TzChange = 12
        };

        /// <summary>
        /// Three parallel ArrayLists (AlarmTimes, AlarmIDs, AlarmDays) are filled in step, so index
        /// i in each describes the same scheduled alarm; the final loop depends on that alignment.
        /// </summary>
        public static void ReloadAlarms()
        {
            Variables.Thread = true;
            RetryCount ++;
            if(RetryCount > 10)
            {
                return;
            }
            ArrayList AlarmTimes = new ArrayList();
            ArrayList AlarmIDs = new ArrayList();
            ArrayList AlarmDays = new ArrayList();
            Functions.LoadOptions();
            // Old handles are cleared before any new ones are registered, so reloading does not
            // leave duplicate triggers behind.
            Reload.ClearHandles();
            DateTime ACTTime = Functions.Now();
            // Id -1 is a special value for CheckHandle and leads only to its TimeChange call;
            // positive ids are real alarms and other negative ids choose wake-up triggers.
            Reload.CheckHandle(-1,Functions.Now());
            if(Variables.MidnightWakeUp)
            {
                // Id -4 schedules the midnight trigger at 23:59:45 on the current day.
                Reload.CheckHandle(-4,new DateTime(ACTTime.Year,ACTTime.Month,ACTTime.Day,23,59,45,DateTimeKind.Local));
            }
            // Registry.GetValue returns null when the key itself is missing, so the null fallback
            // turns that into the empty list that skips all alarm processing.
            string AlarmIDS = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm","IDs","") ?? "";
            if(AlarmIDS != "")
		    {
				bool ALActive = true;
				string ALDays = "";
                string ALStartTime = "";
                DateTime ALAlarmTime = new DateTime();
                DateTime ALMsgTime = new DateTime();
				string ALOneTime = "";
                bool ALDelete = true;
                int ALType = 0;
                long tempid = 0;
                int ALEvery = 2;
                string ALLastExec = "";
                DateTime daydate = new DateTime();
                DateTime htmldate = new DateTime();
                StringBuilder execDate = new StringBuilder();
                ArrayList wd2 = new ArrayList();

                // The ids value is a comma-separated list; empty entries from stray commas are
                // skipped later by the length check.
                string[] Ids = AlarmIDS.Split(',');

                // Registry cleanup errors are swallowed so that a missing or locked key does not
                // stop alarms from being scheduled.
                try
                {
                    RegistryKey cu2 = Registry.CurrentUser.OpenSubKey("Software\\syvarel\\G-Alarm",true);

                    cu2.DeleteValue("KilledApps", false);

                    foreach(string subkey in cu2.GetSubKeyNames())
                    {
                        // Subkey "0" is always kept; every other subkey not named in the ids list
                        // is deleted with its whole tree.
                        if(subkey != "0")
                        {
                            bool found = false;

                            for(int i=0;i<Ids.Length;i++)
                            {
                                if(subkey == Ids[i])
                                {
                                    found = true;
                                    break;
                                }
                            }
                            
                            if(!found)
                            {
                                cu2.DeleteSubKeyTree(subkey);
                            }
                        }
                    }

                    cu2.Close();
                }
                catch{}               
                
                // The AL* variables are declared outside this loop and passed as defaults to
                // GetAlReg, so an alarm without a stored value takes the value read for the
                // previous alarm.
                for (int i=0; i < Ids.Length;i++)
                {
                    if (Ids[i] != null && Ids[i].Length > 0)
                    {
                        // Convert.ToInt64 throws on a non-numeric entry, and nothing here catches
                        // it, so one bad id ends the whole reload.
                        tempid = Convert.ToInt64(Ids[i]);
                        ALActive = GetAlReg(tempid, "Active", ALActive);
                        ALStartTime = GetAlReg(tempid, "StartTime", ALStartTime);
                        ALDays = GetAlReg(tempid, "Weekdays", ALDays);
                        ALOneTime = GetAlReg(tempid, "OneTime", ALOneTime);
                        // OneTime is read as six dot-separated integers: year, month, day, hour,
                        // minute, second. Fewer than six fields, or out-of-range values, throw.
                        string[] Dates = ALOneTime.Split('.');
                        ALAlarmTime = new DateTime(Convert.ToInt32(Dates[0]),Convert.ToInt32(Dates[1]),Convert.ToInt32(Dates[2]),Convert.ToInt32(Dates[3]),Convert.ToInt32(Dates[4]),Convert.ToInt32(Dates[5]),DateTimeKind.Local);
                        // Same fields as ALAlarmTime but with unspecified kind; the Local value
                        // drives notifications, while this one is what gets stored in AlarmTimes.
                        ALMsgTime = new System.DateTime(Convert.ToInt32(Dates[0]),Convert.ToInt32(Dates[1]),Convert.ToInt32(Dates[2]),Convert.ToInt32(Dates[3]),Convert.ToInt32(Dates[4]),Convert.ToInt32(Dates[5]));
                        ALType = GetAlReg(tempid, "AlarmType", ALType);
                        ALDelete = GetAlReg(tempid, "DeleteAfterExecution", ALDelete);
                        ALEvery = GetAlReg(tempid, "Every", ALEvery);
				        ALLastExec = GetAlReg(tempid, "LastExecution", ALLastExec);
                        // An empty last-execution value is replaced with a fixed string that can
                        // never equal an eight-digit date key.
                        if(ALLastExec.Length < 1) ALLastExec = "asd";
                        execDate = new StringBuilder();

                    }
                    else continue;
                    // Types 0 and 2 are weekday-based repeats and need both a start time and a
                    // weekday string.
                    if((ALType == 0 || ALType == 2) && ALStartTime != "" && ALDays != "")
					{
						if(ALActive == true)
						{
                            bool AlarmAdded = false;

                            string NowDay = "";

                            if(ACTTime.DayOfWeek == DayOfWeek.Monday)
                            {
                                NowDay = "Mo";
                            }
                            if(ACTTime.DayOfWeek == DayOfWeek.Tuesday)
                            {
                                NowDay = "Tu";
                            }
                            if(ACTTime.DayOfWeek == DayOfWeek.Wednesday)
                            {
                                NowDay = "We";
                            }
                            if(ACTTime.DayOfWeek == DayOfWeek.Thursday)
                            {
                                NowDay = "Th";
                            }
                            if(ACTTime.DayOfWeek == DayOfWeek.Friday)
                            {
                                NowDay = "Fr";
                            }
                            if(ACTTime.DayOfWeek == DayOfWeek.Saturday)
                            {
                                NowDay = "Sa";
                            }
                            if(ACTTime.DayOfWeek == DayOfWeek.Sunday)
                            {
                                NowDay = "Su";
                            }

                            // Replace changing the string is used as a contains test: "MoWeFr"
                            // with NowDay "We" yields "MoFr", so today is one of the alarm's days.
                            if(ALDays.Replace(NowDay,"") != ALDays)
                            {
                                string[] time = new string[3];
                                time = ALStartTime.Split(':');
                                // StartTime is "H:M:S"; a value with fewer than three
                                // colon-separated parts throws on time[2].
                                daydate = new DateTime(ACTTime.Year,ACTTime.Month,ACTTime.Day,Convert.ToInt32(time[0]),Convert.ToInt32(time[1]),Convert.ToInt32(time[2]),DateTimeKind.Local);
                                // execDate becomes an eight-digit yyyyMMdd key that is compared
                                // with LastExecution, so an alarm already run on that date is not
                                // scheduled again.
                                execDate.Append(daydate.Year.ToString("0000"));
                                execDate.Append(daydate.Month.ToString("00"));
                                execDate.Append(daydate.Day.ToString("00"));
                                htmldate = new DateTime(ACTTime.Year,ACTTime.Month,ACTTime.Day,Convert.ToInt32(time[0]),Convert.ToInt32(time[1]),Convert.ToInt32(time[2]));
                                // The wake-up trigger goes 15 seconds before the alarm so the
                                // device is awake when the alarm fires.
                                DateTime savedate = daydate.Subtract(new TimeSpan(0,0,15));
                                // Today counts only if the alarm time is still strictly ahead and
                                // the alarm has not yet run today.
                                if (daydate > ACTTime && execDate.ToString() != ALLastExec)
                                {
                                    AlarmTimes.Add(htmldate);
                                    AlarmIDs.Add(tempid);
                                    int tempwd = 0;
                                    // Builds a weekday bitmask with Monday as bit 0 up to Sunday
                                    // as bit 6; for "MoWeFr" the sum is 1+4+16=21.
                                    if(ALDays.Replace("Mo","") != ALDays) tempwd++;
                                    if(ALDays.Replace("Tu","") != ALDays) tempwd+=2;
                                    if(ALDays.Replace("We","") != ALDays) tempwd+=4;
                                    if(ALDays.Replace("Th","") != ALDays) tempwd+=8;
                                    if(ALDays.Replace("Fr","") != ALDays) tempwd+=16;
                                    if(ALDays.Replace("Sa","") != ALDays) tempwd+=32;
                                    if(ALDays.Replace("Su","") != ALDays) tempwd+=64;
                                    AlarmDays.Add(tempwd);
                                    Reload.CheckHandle(tempid, daydate);
                                    Reload.CheckHandle(-2, savedate);
                                    AlarmAdded = true;
                                    
                                }
                            }
                            
                            // Looks ahead from tomorrow (d=1) to the same weekday next week (d=7);
                            // AlarmAdded makes sure only the first match, today's included, is
                            // added.
                            for (int d = 1; d <= 7 ; d++)
                            {
                                // Each pass truncates ACTTime to midnight and adds d days; ACTTime
                                // is set back to Now at the end of the pass, so d always counts
                                // from today.
                                ACTTime = new DateTime(ACTTime.Year,ACTTime.Month,ACTTime.Day,0,0,0,DateTimeKind.Local);
                                ACTTime = ACTTime.AddDays(d);

                                if(ACTTime.DayOfWeek == DayOfWeek.Monday)
                                {
                                    NowDay = "Mo";
                                }
                                if(ACTTime.DayOfWeek == DayOfWeek.Tuesday)
                                {
                                    NowDay = "Tu";
                                }
                                if(ACTTime.DayOfWeek == DayOfWeek.Wednesday)
                                {
                                    NowDay = "We";
                                }
                                if(ACTTime.DayOfWeek == DayOfWeek.Thursday)
                                {
                                    NowDay = "Th";
                                }
                                if(ACTTime.DayOfWeek == DayOfWeek.Friday)
                                {
                                    NowDay = "Fr";
                                }
                                if(ACTTime.DayOfWeek == DayOfWeek.Saturday)
                                {
                                    NowDay = "Sa";
                                }
                                if(ACTTime.DayOfWeek == DayOfWeek.Sunday)
                                {
                                    NowDay = "Su";
                                }

                                if(ALDays.Replace(NowDay,"") != ALDays)
                                {  
                                    string[] time = new string[3];
                                    time = ALStartTime.Split(':');
                                    daydate = new DateTime(ACTTime.Year,ACTTime.Month,ACTTime.Day,Convert.ToInt32(time[0]),Convert.ToInt32(time[1]),Convert.ToInt32(time[2]),DateTimeKind.Local);
                                    // execDate is reused across days, so it is emptied before each
                                    // new date key is built.
                                    execDate.Length = 0;
                                    execDate.Append(daydate.Year.ToString("0000"));
                                    execDate.Append(daydate.Month.ToString("00"));
                                    execDate.Append(daydate.Day.ToString("00"));
                                    htmldate = new DateTime(ACTTime.Year,ACTTime.Month,ACTTime.Day,Convert.ToInt32(time[0]),Convert.ToInt32(time[1]),Convert.ToInt32(time[2]));
                                    DateTime savedate = daydate.Subtract(new TimeSpan(0,0,15));
                                    // Comparing against the day's midnight accepts any start time
                                    // on that day; the LastExecution check still skips a date
                                    // already run.
                                    if (!AlarmAdded && daydate >= ACTTime && execDate.ToString() != ALLastExec)
                                    {
                                        AlarmTimes.Add(htmldate);
                                        AlarmIDs.Add(tempid);
                                        int tempwd = 0;
                                        if(ALDays.Replace("Mo","") != ALDays) tempwd++;
                                        if(ALDays.Replace("Tu","") != ALDays) tempwd+=2;
                                        if(ALDays.Replace("We","") != ALDays) tempwd+=4;
                                        if(ALDays.Replace("Th","") != ALDays) tempwd+=8;
                                        if(ALDays.Replace("Fr","") != ALDays) tempwd+=16;
                                        if(ALDays.Replace("Sa","") != ALDays) tempwd+=32;
                                        if(ALDays.Replace("Su","") != ALDays) tempwd+=64;
                                        AlarmDays.Add(tempwd);
                                        Reload.CheckHandle(tempid, daydate);
                                        Reload.CheckHandle(-2, savedate);
                                        AlarmAdded = true;
                                    }
                                }
                                ACTTime = Functions.Now();
                            }
						// The continue skips the one-time and interval branches below, which
						// cannot apply to a type 0 or 2 alarm.
						tempid = 0;
							continue;
						}
					}
					// Type 1 is a one-time alarm: it is scheduled only while its time lies in the
					// future, it is active, and its date differs from LastExecution.
					if (ALType == 1 && ALAlarmTime > Functions.Now() && ALActive != false)
					{
                        execDate.Append(ALAlarmTime.Year.ToString("0000"));
                        execDate.Append(ALAlarmTime.Month.ToString("00"));
                        execDate.Append(ALAlarmTime.Day.ToString("00"));
                        if(execDate.ToString() != ALLastExec)
                        {
                            AlarmTimes.Add(ALMsgTime);
                            AlarmIDs.Add(tempid);
                            int tempwd = 0;
                            // A one-time alarm's mask holds only the single bit for its own
                            // weekday, using the same bit order as the weekly mask above.
                            if(ALAlarmTime.DayOfWeek == DayOfWeek.Monday) tempwd+=1;
                            if(ALAlarmTime.DayOfWeek == DayOfWeek.Tuesday) tempwd+=2;
                            if(ALAlarmTime.DayOfWeek == DayOfWeek.Wednesday) tempwd+=4;
                            if(ALAlarmTime.DayOfWeek == DayOfWeek.Thursday) tempwd+=8;
                            if(ALAlarmTime.DayOfWeek == DayOfWeek.Friday) tempwd+=16;
                            if(ALAlarmTime.DayOfWeek == DayOfWeek.Saturday) tempwd+=32;
                            if(ALAlarmTime.DayOfWeek == DayOfWeek.Sunday) tempwd+=64;
                            AlarmDays.Add(tempwd);
                            Reload.CheckHandle(tempid, ALAlarmTime);
                            DateTime savedate = ALAlarmTime.Subtract(new TimeSpan(0,0,15));
                            Reload.CheckHandle(-2, savedate);
                            tempid = 0;
                        }
					}
					else if (ALType == 1 && ALAlarmTime < Functions.Now() && ALDelete != false)
					{
                        Reload.RemoveAlarm(tempid);
                        tempid = 0;
					}
                    else if (ALType == 3 && ALStartTime != "")
                    {
                        // ALEvery must be positive; with zero the advancing loop below would add
                        // no days and never end.
                        if (ALActive == true && ALEvery > 0)
                        {   
                            DateTime weeklyDate = ALAlarmTime;
                            DateTime weeklyMsgDate = ALMsgTime;
				            // Steps forward in 7*ALEvery-day jumps until the date is no longer in
				            // the past; for example, Every=2 adds 14 days per step.
				            while (weeklyDate.AddDays(0) < Functions.Now())
				            {
					            weeklyDate = weeklyDate.AddDays(7 * ALEvery);
					            weeklyMsgDate = weeklyMsgDate.AddDays(7 * ALEvery);
				            }
                            execDate.Append(weeklyDate.Year.ToString("0000"));
                            execDate.Append(weeklyDate.Month.ToString("00"));
                            execDate.Append(weeklyDate.Day.ToString("00"));
                            if(execDate.ToString() != ALLastExec)
                            {
                                AlarmTimes.Add(weeklyMsgDate);
                                AlarmIDs.Add(tempid);
                                int tempwd = 0;
                                if(weeklyDate.DayOfWeek == DayOfWeek.Monday) tempwd+=1;
                                if(weeklyDate.DayOfWeek == DayOfWeek.Tuesday) tempwd+=2;
                                if(weeklyDate.DayOfWeek == DayOfWeek.Wednesday) tempwd+=4;
                                if(weeklyDate.DayOfWeek == DayOfWeek.Thursday) tempwd+=8;
                                if(weeklyDate.DayOfWeek == DayOfWeek.Friday) tempwd+=16;
                                if(weeklyDate.DayOfWeek == DayOfWeek.Saturday) tempwd+=32;
                                if(weeklyDate.DayOfWeek == DayOfWeek.Sunday) tempwd+=64;
                                AlarmDays.Add(tempwd);
                                Reload.CheckHandle(tempid, weeklyDate);
                                DateTime savedate = weeklyDate.Subtract(new TimeSpan(0,0,15));
                                Reload.CheckHandle(-2, savedate);
                            }
                            tempid = 0;
                        }    
                    }
				}
            }
            // Picks the earliest collected alarm; only a strictly earlier time replaces the
            // current pick, so on a tie the entry added first wins.
            DateTime nextAlarm = new DateTime();
            long nextAlarmID=-1;
            int tempDays=0;

            for (int i=0; i < AlarmTimes.Count;i++)
			{
				if (i==0)
				{
					nextAlarm = (DateTime)AlarmTimes[i];
					nextAlarmID = (long)AlarmIDs[i];
                    tempDays = (int)AlarmDays[i];
				}
				else
				{
					if(nextAlarm > (DateTime)AlarmTimes[i])
					{
						nextAlarm = (DateTime)AlarmTimes[i];
						nextAlarmID = (long)AlarmIDs[i];
                        tempDays = (int)AlarmDays[i];
					}
				}
            }
            if(AlarmTimes.Count > 0)
            {
                // The weekday mask goes along with the time; RegNextAlarm keeps only its low byte.
                Reload.RegNextAlarm(nextAlarm, tempDays);
                Microsoft.Win32.Registry.SetValue("HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm", "NextAlarmID", Convert.ToString(nextAlarmID));
            }
            else
            {
                // With nothing scheduled, the published next-alarm values are cleared rather than
                // left pointing at an old alarm.
                ClearNext();
            }
            
            Variables.Thread = false;
        }

        /// <summary>
        /// Clears the published next alarm: it writes a zero AlarmFlags byte to the clock key when
        /// IntTF3D is set, and deletes the Next value under the shell alarms key when IntS2U2 is
        /// set.
        /// </summary>
        public static void ClearNext()
            {
                try
                {
                    byte[] flags = new byte[1];
                    flags[0] = 0;
                    if(Variables.IntTF3D)
                    {
                        Registry.SetValue("HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Clock\\0\\", "AlarmFlags", flags, RegistryValueKind.Binary);
                    }

                    if(Variables.IntS2U2)
                    {
                        RegistryKey cu = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("System\\State\\Shell\\Alarms",true);
                        // DeleteValue without a second argument throws when Next is missing; the
                        // catch below swallows that and any other failure, including a missing
                        // key.
                        cu.DeleteValue("Next");
                        cu.Close();
                    }
                }
                catch(Exception){}

            }

        /// <summary>
        /// Clears triggers whose application path contains the checked application name. Among
        /// other triggers, time-based ones that started more than 12 hours ago are cleared, and
        /// clock triggers are cleared when IntTF3D is set.
        /// </summary>
        public static void ClearHandles()
        {
            int[] ids = ReloadFunctions.GetUserNotificationHandles();
            for(int i=0;i<ids.Length;i++)
            {
                // The freshly created header is overwritten right away by GetUserNotification; the
                // null check below covers handles that return no info.
                ReloadFunctions.UserNotificationInfoHeader info = new ReloadFunctions.UserNotificationInfoHeader();
                info = ReloadFunctions.GetUserNotification(ids[i]);
				if(info != null)
				{
                    if(info.UserNotificationTrigger != null)
                    {
                        if(info.UserNotificationTrigger.Application != null)
                        {
                            if(info.UserNotificationTrigger.Application != "")
                            {
                                string temp = info.UserNotificationTrigger.Application;
                                // Replace changing the string works as a substring test on the
                                // application path.
                                if(temp.Replace("GAlarm","") != temp)
                                {
                                    ReloadFunctions.ClearUserNotification(ids[i]);
                                }
                                else
                                {
                                    DateTime starttime = info.UserNotificationTrigger.StartTime;
                                    if(info.UserNotificationTrigger.Type == ReloadFunctions.NotificationType.Time || info.UserNotificationTrigger.Type == ReloadFunctions.NotificationType.ClassicTime)
                                    {
					                    starttime = info.UserNotificationTrigger.StartTime;
					                    // Only Time and ClassicTime triggers are aged out: one
					                    // that started more than 12 hours before now is removed.
					                    if (starttime < Functions.Now().Subtract(new TimeSpan(12,0,0))) ReloadFunctions.ClearUserNotification(ids[i]);
                                    }
                                    string b = temp;
                                    string d = temp;
                                    // Both clock checks can match the same handle, in which case
                                    // ClearUserNotification is called twice for it.
                                    if (b.Replace("clocknot.exe","") != b  && Variables.IntTF3D) ReloadFunctions.ClearUserNotification(ids[i]);
                                    if (d.Replace("Windows\\clock.exe","") != d && Variables.IntTF3D) ReloadFunctions.ClearUserNotification(ids[i]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same handle walk as ClearHandles, but it clears only the two clock application triggers,
        /// with no IntTF3D condition and no age check.
        /// </summary>
        public static void ClearClock()
        {
            int[] ids = ReloadFunctions.GetUserNotificationHandles();
            for(int i=0;i<ids.Length;i++)
            {
                ReloadFunctions.UserNotificationInfoHeader info = new ReloadFunctions.UserNotificationInfoHeader();
                info = ReloadFunctions.GetUserNotification(ids[i]);
				if(info != null)
				{
                    if(info.UserNotificationTrigger != null)
                    {
                        if(info.UserNotificationTrigger.Application != null)
                        {
                            if(info.UserNotificationTrigger.Application != "")
                            {
                                string temp = info.UserNotificationTrigger.Application;
                                    string b = temp;
                                    string d = temp;
                                    if (b.Replace("clocknot.exe","") != b) ReloadFunctions.ClearUserNotification(ids[i]);
                                    if (d.Replace("Windows\\clock.exe","") != d) ReloadFunctions.ClearUserNotification(ids[i]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Publishes nextAl and the weekday mask Days as the next alarm, writing to the clock key
        /// when IntTF3D is set and to the shell alarms key when IntS2U2 is set; each write block
        /// swallows its own exceptions.
        /// </summary>
        private static void RegNextAlarm(DateTime nextAl,int Days)
		{
            // Both the minutes value and the Next value below are taken from this shifted time;
            // the shift is by whole years, so hour and minute stay the same.
            nextAl = nextAl.AddYears(-1600);

            byte[] days = BitConverter.GetBytes(Days);

			// Only the low byte of the mask is stored; the seven weekday bits (at most 127) fit in
			// it.
			byte[] AlarmDays = new byte[1] {days[0]};
			byte[] AlarmFlags = new byte[1] {1};
			byte[] AlarmNotFlags = new byte[4] {20,0,0,0};
			string AlarmText = "Don't touch! I'm a dummy!";
			string AlarmSnd = "";
            // Stores minutes since midnight as two little-endian bytes; 07:30 gives 7*60+30=450,
            // bytes 194 and 1.
            byte[] AlarmTime = BitConverter.GetBytes(nextAl.Hour * 60 + nextAl.Minute);
            byte[] Current1 = new byte[2] {AlarmTime[0],AlarmTime[1]};
            int Len_AlarmSND = 0;
            int Len_AlarmText = 24;

			string regPath = "HKEY_LOCAL_MACHINE\\Software\\Microsoft\\Clock\\0\\";

            try
            {
                if(Variables.IntTF3D)
                {
                    Registry.SetValue(regPath, "AlarmDays", AlarmDays, RegistryValueKind.Binary);
                    Registry.SetValue(regPath, "AlarmFlags", AlarmFlags, RegistryValueKind.Binary);
                    Registry.SetValue(regPath, "AlarmNotFlags", AlarmNotFlags, RegistryValueKind.Binary);
                    Registry.SetValue(regPath, "AlarmTime", Current1, RegistryValueKind.Binary);
                    Registry.SetValue(regPath, "AlarmText", AlarmText, RegistryValueKind.String);
                    Registry.SetValue(regPath, "AlarmSnd", AlarmSnd, RegistryValueKind.String);
                    Registry.SetValue(regPath, "Len_AlarmSND", Len_AlarmSND, RegistryValueKind.DWord);
                    Registry.SetValue(regPath, "Len_AlarmText", Len_AlarmText, RegistryValueKind.DWord);
                }
            }
            catch(Exception){}

            try
            {
                if(Variables.IntS2U2)
                {
                    // CreateSubKey makes sure the Alarms key exists; DeleteValue with false does
                    // not throw when Next is absent.
                    RegistryKey cu = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("System\\State\\Shell\\Alarms");
                    cu.DeleteValue("Next", false);
                    cu.Close();
                    RegistryKey cu2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("System\\State\\Shell", true);
                    cu2.CreateSubKey("Alarms");
                    cu2.Close();
                }
            }
            catch(Exception){}

            try
            {
                if(Variables.IntS2U2)
                {
                    // AcedRegistry writes the DateTime value directly; it is disposed right after
                    // the single Put.
                    AcedRegistry reg = new AcedRegistry(AcedRootKey.CurrentUser, "System\\State\\Shell\\Alarms", true);
                    reg.Put("Next", nextAl);
                    reg.Dispose();
                }
            }
            catch(Exception){}
		}

/// <summary>
/// Registers one notification for StartTime; ID selects what runs. A positive ID runs the
/// executable under StartupPath with the ID as its argument. IDs -2, -3 and -4 run the wakeup
/// executable with "wakeup", "snooze" or "midnight", and -1 only calls TimeChange. Zero and other
/// negative IDs register nothing.
/// </summary>
public static void CheckHandle(long ID,DateTime StartTime)
{
	// Each field is cast to short for the SystemTime constructor and the value is then converted
	// back to DateTime for the trigger.
	ReloadFunctions.SystemTime st = new ReloadFunctions.SystemTime((short)StartTime.Year,(short)StartTime.Month,(short)StartTime.Day,(short)StartTime.Hour,(short)StartTime.Minute,(short)StartTime.Second);
	string action = @"\GAlarmScreen.exe";
	// For negative IDs this assignment has no effect on what is registered, because only the
	// positive-ID branch uses action.
	if(ID <= -1) action = @"\GAlarmReload.exe";
	if(ID >0)
	{
        ReloadFunctions.UserNotificationTrigger info = new ReloadFunctions.UserNotificationTrigger();
		info.Application = ReloadFunctions.StartupPath + action;
		info.Arguments = Convert.ToString(ID);
		info.StartTime = (DateTime)st;
		info.Type = ReloadFunctions.NotificationType.Time;
		ReloadFunctions.SetUserNotification(info,new ReloadFunctions.UserNotification());
	}
    if (ID == -1)
    {
        TimeChange();
    }
    if (ID == -2)
    {
        ReloadFunctions.UserNotificationTrigger info = new ReloadFunctions.UserNotificationTrigger();
        info.Application = @"\Windows\GAlarmWakeup.exe";
		info.Arguments = "wakeup";
		info.StartTime = (DateTime)st;
		info.Type = ReloadFunctions.NotificationType.Time;
		ReloadFunctions.SetUserNotification(info,new ReloadFunctions.UserNotification());
    }
    if (ID == -3)
    {
        ReloadFunctions.UserNotificationTrigger info = new ReloadFunctions.UserNotificationTrigger();
        info.Application = @"\Windows\GAlarmWakeup.exe";
		info.Arguments = "snooze";
		info.StartTime = (DateTime)st;
		info.Type = ReloadFunctions.NotificationType.Time;
		ReloadFunctions.SetUserNotification(info,new ReloadFunctions.UserNotification());
    }
    if (ID == -4)
    {
        ReloadFunctions.UserNotificationTrigger info = new ReloadFunctions.UserNotificationTrigger();
        info.Application = @"\Windows\GAlarmWakeup.exe";
		info.Arguments = "midnight";
		info.StartTime = (DateTime)st;
		info.Type = ReloadFunctions.NotificationType.Time;
		ReloadFunctions.SetUserNotification(info,new ReloadFunctions.UserNotification());
    }
}
		private static void TimeChange()
		{
		}

		/// <summary>
		/// Reads a value stored as a string and parses it with Convert.ToBoolean; the default is
		/// stringified first so that a missing value parses back to it.
		/// </summary>
		private static bool GetAlReg(long id, string val,bool value)
		{
			string reg = "HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm\\" + Convert.ToString(id);
			string vals = (string)Registry.GetValue(reg,val,Convert.ToString(value));
			return Convert.ToBoolean(vals);
		}
		private static double GetAlReg(long id, string val,double value)
		{
			string reg = "HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm\\" + Convert.ToString(id);
			string vals = (string)Registry.GetValue(reg,val,Convert.ToString(value));
			return Convert.ToDouble(vals);
		}
		/// <summary>
		/// Unlike the string-based overloads, this casts the stored object directly, so a value
		/// stored as a string instead of a DWORD throws InvalidCastException.
		/// </summary>
		private static int GetAlReg(long id, string val,int value)
		{
			string reg = "HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm\\" + Convert.ToString(id);
			return (int)Registry.GetValue(reg,val,value);
		}
		/// <summary>
		/// Reads a DWORD and widens it, so only values within int range can be stored or defaulted;
		/// Convert.ToInt32 throws on a larger default.
		/// </summary>
		private static long GetAlReg(long id, string val,long value)
		{
			string reg = "HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm\\" + Convert.ToString(id);
			int vals = (int)Registry.GetValue(reg,val,Convert.ToInt32(value));
			return vals;
		}
		/// <summary>
		/// Returns the stored string, or the given default when the value or the alarm's subkey is
		/// missing.
		/// </summary>
		private static string GetAlReg(long id, string val,string value)
		{
			string reg = "HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm\\" + Convert.ToString(id);
			string vals = (string)Registry.GetValue(reg,val,value);
			return vals;
		}

		/// <summary>
		/// Deletes the alarm's subkey (errors ignored) and then rewrites the ids list without it;
		/// for example, removing 7 from "3,7,9" gives "3,9".
		/// </summary>
		private static void RemoveAlarm(long EditId)
		{
			RegistryKey Al = Registry.CurrentUser.OpenSubKey(@"Software\syvarel\G-Alarm",true);
			try
			{
				Al.DeleteSubKeyTree(Convert.ToString(EditId));
			}
			catch{}
			Al.Close();
			// Unlike ReloadAlarms, there is no null fallback here, so a missing parent key makes
			// Split throw.
			string Ids = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm","IDs","");
			string[] Id = Ids.Split(',');
			string newIds = "";
			int count = 0;
			for (int i=0; i < Id.Length;i++)
			{
				if (Id[i] != null && Id[i].Length > 0 && Convert.ToInt64(Id[i]) != EditId)
				{
					count++;
					// A comma is placed before every kept id except the first, so the rebuilt list
					// has no leading or trailing separator.
					if(count > 1) newIds = newIds + ",";
					newIds = newIds + Id[i];
				}
			}
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm","IDs",newIds);
		}
    }

    /// <summary>
    /// Root key choices passed to the AcedRegistry constructor, as in RegNextAlarm.
    /// </summary>
    public enum AcedRootKey
    {
        ClassesRoot,
        CurrentConfig,
        CurrentUser,
        DynData,
        LocalMachine,
        PerformanceData,
        Users
    };
}
