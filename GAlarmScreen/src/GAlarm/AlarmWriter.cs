/*
 * Stores alarm definitions in the current user's registry and keeps a comma-separated list of
 * alarm ids in sync with them. AddAlarm is the single entry point for removing, creating and
 * overwriting an alarm. It picks or checks the id, writes every setting through the SetAlReg
 * overloads, adds the home-screen plugin summary lines, and then rewrites the IDs list.
 * ActivateDeactivate flips one flag in place. Each alarm is a subkey named by its id, and its
 * playlist is a nested subkey of that alarm.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

using System.Drawing.Imaging;

namespace GAlarm
{
    /// <summary>
    /// Every alarm's settings sit under the program key in a subkey named by the decimal id, and
    /// the parent's IDs value lists the ids that count as existing alarms.
    /// </summary>
    class AlarmWriter
    {        
        /// <summary>
        /// The bool and double overloads store text made by Convert.ToString, so true is saved as
        /// "True". The int and long overloads store DWORD values.
        /// </summary>
        private static void SetAlReg(long id, string val, bool value)
        {
            string konto = "HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm\\" + Convert.ToString(id);
            Registry.SetValue(konto, val, Convert.ToString(value), RegistryValueKind.String);
        }
        private static void SetAlReg(long id, string val, double value)
        {
            string konto = "HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm\\" + Convert.ToString(id);
            Registry.SetValue(konto, val, Convert.ToString(value), RegistryValueKind.String);
        }
        private static void SetAlReg(long id, string val, int value)
        {
            string konto = "HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm\\" + Convert.ToString(id);
            Registry.SetValue(konto, val, value, RegistryValueKind.DWord);
        }
        private static void SetAlReg(long id, string val, long value)
        {
            string konto = "HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm\\" + Convert.ToString(id);
            Registry.SetValue(konto, val, value, RegistryValueKind.DWord);
        }
        /// <summary>
        /// Opens or creates the alarm subkey with CreateSubKey, so saving to a new id needs no
        /// earlier setup. The value name "Playlist" is handled apart from all other names.
        /// </summary>
        public static void SetAlReg(long id, string val, string value)
        {
            string konto = "Software\\syvarel\\G-Alarm\\" + Convert.ToString(id);
            RegistryKey key = Registry.CurrentUser.CreateSubKey(konto);
            if (val == "Playlist")
            {
                RegistryKey k2 = key.CreateSubKey("Playlist");
                // delete all existing entries
                foreach (String str in k2.GetValueNames())
                {                    
                    k2.DeleteValue(str);
                }
                // add all playlistentries
                String[] strPl = value.Split('|');
                for (int i = 0; i < strPl.Length; i++)
                {
                    if (strPl[i].Replace(" ","").Length > 0)
                    {
                        k2.SetValue("p" + i.ToString("0000"), strPl[i], RegistryValueKind.String);
                    }
                }
                k2.Close();
                // Once the entries are in the Playlist subkey, any flat "Playlist" value on the
                // alarm key is removed, so only the subkey form remains.
                key.DeleteValue("Playlist", false);
            }
            else
            {
                key.SetValue(val, value, RegistryValueKind.String);
            }
            key.Close();
        }
        public static void ActivateDeactivate(long EditID)
        {
            // A missing Active value is read as false, so the first toggle of such an alarm sets
            // it to true.
            bool Active = Functions.GetAlReg(EditID, "Active", false);
            if (Active == true)
            {
                SetAlReg(EditID, "Active", false);
            }
            else
            {
                SetAlReg(EditID, "Active", true);
            }
        }
        /// <summary>
        /// With Remove set, the alarm is deleted and the method returns at once. A negative EditId
        /// gets a fresh id first, and any other id is overwritten. The result is always true, and
        /// failures show up only as exceptions.
        /// </summary>
        public static bool AddAlarm(Alarm nAlarm, long EditId, bool Remove)
        {
            if (Remove == true)
            {
                try
                {
                    // If the alarm key does not exist, OpenSubKey returns null. That exception,
                    // like any other deletion error, is swallowed by the empty catch, so the IDs
                    // list below is cleaned up anyway.
                    RegistryKey EditKey = Registry.CurrentUser.OpenSubKey("Software\\syvarel\\G-Alarm\\" + EditId.ToString(), true);
                    EditKey.DeleteValue("Active", false);
                    EditKey.DeleteValue("AlarmType", false);
                    EditKey.DeleteValue("AutoSnooze", false);
                    EditKey.DeleteValue("ConfirmClose", false);
                    EditKey.DeleteValue("ConfirmCloseMode", false);
                    EditKey.DeleteValue("ConfirmSnooze", false);
                    EditKey.DeleteValue("ConfirmSnoozeMode", false);
                    EditKey.DeleteValue("DeleteAfterExecution", false);
                    EditKey.DeleteValue("Description", false);
                    EditKey.DeleteValue("Every", false);
                    EditKey.DeleteValue("FadeIn", false);
                    EditKey.DeleteValue("FadeInDuration", false);
                    EditKey.DeleteValue("ForceVolume", false);
                    EditKey.DeleteValue("Labyrinth", false);
                    EditKey.DeleteValue("Maths", false);
                    EditKey.DeleteValue("MazesNumber", false);
                    EditKey.DeleteValue("NoMazeAfterSnooze", false);
                    EditKey.DeleteValue("OneTime", false);
                    EditKey.DeleteValue("Playlist", false);
                    EditKey.DeleteValue("PluginAlarmLine", false);
                    EditKey.DeleteValue("PluginSecondLine", false);
                    EditKey.DeleteValue("PreAmp", false);
                    EditKey.DeleteValue("Random", false);
                    EditKey.DeleteValue("RepeatMinutes", false);
                    EditKey.DeleteValue("RepeatTimes", false);
                    EditKey.DeleteValue("Snooze", false);
                    EditKey.DeleteValue("SnoozeDecrease", false);
                    EditKey.DeleteValue("SnoozeMode", false);
                    EditKey.DeleteValue("SnoozeRandom", false);
                    EditKey.DeleteValue("StartTime", false);
                    EditKey.DeleteValue("Vibrate", false);
                    EditKey.DeleteValue("VibrateDelay", false);
                    EditKey.DeleteValue("Volume", false);
                    EditKey.DeleteValue("Weekdays", false);
                    EditKey.DeleteValue("Program", false);
                    EditKey.DeleteValue("ProgramPath", false);
                    EditKey.DeleteValue("ProgramArg", false);
                    EditKey.DeleteValue("Pause", false);
                    EditKey.DeleteValue("LastExecution", false);
                    EditKey.Close();
                    // The nested Playlist subkey is deleted on its own before the whole alarm
                    // subtree is removed.
                    Registry.CurrentUser.DeleteSubKey("Software\\syvarel\\G-Alarm\\" + EditId.ToString() + "\\Playlist", false);
                    Registry.CurrentUser.DeleteSubKeyTree("Software\\syvarel\\G-Alarm\\" + EditId.ToString());
                }
                catch
                {

                }
                // The id is dropped from the list and the commas are rebuilt. For example, IDs
                // "3,7,5" with EditId 7 becomes "3,5", and a list holding only that id becomes "".
                string IDs = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm", "IDs", "");
                String[] iIDs = IDs.Split(',');
                String nIDs = "";
                int cnt = 0;
                for (int i = 0; i < iIDs.Length; i++)
                {
                    // Empty entries, such as those left by a leading comma, are skipped. An entry
                    // that is not a number makes Convert.ToInt64 throw out of the method.
                    if (iIDs[i] != null && iIDs[i].Length > 0 && Convert.ToInt64(iIDs[i]) != EditId)
                    {
                        cnt++;
                        if (cnt > 1)
                            nIDs += ",";
                        nIDs += iIDs[i];
                    }
                }
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm", "IDs", nIDs);
                return true;
            }

            // The new id is one more than the largest listed id. For IDs "3,7,5" and EditId -1,
            // the steps give 4, then 8, and then 8 stays because 8 > 5, so the new id is 8. An
            // empty or comma-only list gives 1.
            if (EditId < 0)
            {
                // new Alarm with new id
                string IDs2 = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm", "IDs", "") ?? "";
                if (IDs2.Replace(",", "") == "")
                {
                    EditId = 1;
                }
                else
                {
                    String[] iIDs2 = IDs2.Split(',');
                    for (int i = 0; i < iIDs2.Length; i++)
                    {
                        if (iIDs2[i] != null && iIDs2[i].Length > 0 && EditId <= Convert.ToInt64(iIDs2[i]))
                        {
                            EditId = Convert.ToInt64(iIDs2[i]) + 1;
                        }
                    }
                }                                              
            }

            // save || overwrite alarm
            if (EditId > 0)
            {              
                // When EditId is 0, the settings are written to subkey "0", but Active,
                // LastExecution, Description, the plugin lines and the IDs list are all left
                // unchanged.
                SetAlReg(EditId, "Active", nAlarm.Active);
            }            
            // LastExecution is set to an empty string on every save of an alarm with a positive
            // id.
            if (EditId > 0) SetAlReg(EditId, "LastExecution", "");
            SetAlReg(EditId, "StartTime", nAlarm.StartTime);
            SetAlReg(EditId, "Weekdays", nAlarm.Weekdays);
            if (EditId > 0)
                SetAlReg(EditId, "Description", nAlarm.Description);
            // This goes through the string overload, so the alarm's old playlist entries are
            // replaced, not merged.
            SetAlReg(EditId, "Playlist", nAlarm.Playlist);
            SetAlReg(EditId, "Random", nAlarm.Random);
            SetAlReg(EditId, "Snooze", nAlarm.Snooze);
            SetAlReg(EditId, "Volume", nAlarm.Volume);
            SetAlReg(EditId, "FadeIn", nAlarm.FadeIn);
            SetAlReg(EditId, "Labyrinth", nAlarm.Labyrinth);
            SetAlReg(EditId, "ForceVolume", nAlarm.ForceVolume);
            SetAlReg(EditId, "ConfirmClose", nAlarm.ConfirmClose);
            SetAlReg(EditId, "ConfirmSnooze", nAlarm.ConfirmSnooze);
            SetAlReg(EditId, "ConfirmCloseMode", nAlarm.ConfirmCloseMode);
            SetAlReg(EditId, "ConfirmSnoozeMode", nAlarm.ConfirmSnoozeMode);
            SetAlReg(EditId, "Vibrate", nAlarm.Vibrate);
            SetAlReg(EditId, "VibrateDelay", nAlarm.VibrateDelay);
            SetAlReg(EditId, "Maths", nAlarm.Maths);
            SetAlReg(EditId, "NoMazeAfterSnooze", nAlarm.NoMazeAfterSnooze);
            SetAlReg(EditId, "RepeatMinutes", nAlarm.RepeatMinutes);
            SetAlReg(EditId, "RepeatTimes", nAlarm.RepeatTimes);
            SetAlReg(EditId, "AlarmType", nAlarm.AlarmType);
            String S_onetimetime;
            // Written as year.month.day.hour.minute.second with no zero padding, so a time of
            // 9:05:00 is saved as its parts "9.5.0".
            S_onetimetime = nAlarm.OneTime.Year + "." + nAlarm.OneTime.Month + "." + nAlarm.OneTime.Day + "." + nAlarm.OneTime.Hour + "." + nAlarm.OneTime.Minute + "." + nAlarm.OneTime.Second;
            SetAlReg(EditId, "OneTime", S_onetimetime);
            SetAlReg(EditId, "DeleteAfterExecution", nAlarm.DeleteAfterExecution);
            SetAlReg(EditId, "Every", nAlarm.Every);
            SetAlReg(EditId, "AutoSnooze", nAlarm.AutoSnooze);
            SetAlReg(EditId, "FadeInDuration", nAlarm.FadeInDuration);
            SetAlReg(EditId, "SnoozeMode", nAlarm.SnoozeMode);
            SetAlReg(EditId, "SnoozeDecrease", nAlarm.DecreaseSnooze);
            SetAlReg(EditId, "SnoozeRandom", nAlarm.RandomMinSnooze);
            SetAlReg(EditId, "MazesNumber", nAlarm.MazesNumber);
            // PreAmp is stored with its sign flipped, so a value of 6 is saved as -6.
            SetAlReg(EditId, "PreAmp", -1 * nAlarm.PreAmp);
            SetAlReg(EditId, "Program", nAlarm.Program);
            SetAlReg(EditId, "ProgramPath", nAlarm.ProgramPath);
            SetAlReg(EditId, "ProgramArg", nAlarm.ProgramArg);
            SetAlReg(EditId, "Pause", nAlarm.Pause);
                    
            // save plugin info
            if (EditId > 0)
            {
                // The plugin's first line is the alarm time in Variables.TimeFormat. The second
                // line depends on the alarm type: localized weekdays for Weekly and SameDay, the
                // repeat template for OnceEvery, and the date for Once. For any other type, no
                // plugin lines are written.
                if (nAlarm.AlarmType == (int)Variables.AlarmType.Weekly || nAlarm.AlarmType==(int)Variables.AlarmType.SameDay)
                {
                    String[] alHr = nAlarm.StartTime.Split(':');
                    // StartTime must have three ':' parts (hour, minute, second), or the indexing
                    // throws. Today's date is only there to build a DateTime that can be
                    // formatted.
                    DateTime ct = new DateTime(Functions.Now().Year, Functions.Now().Month, Functions.Now().Day, Convert.ToInt32(alHr[0]), Convert.ToInt32(alHr[1]), Convert.ToInt32(alHr[2]), DateTimeKind.Local);
                    string lt = ct.ToString(Variables.TimeFormat);
                    SetAlReg(EditId, "PluginAlarmLine", lt);
                    SetAlReg(EditId, "PluginSecondLine", Functions.LocalizeWeekdays(nAlarm.Weekdays));
                }
                else if (nAlarm.AlarmType == (int)Variables.AlarmType.OnceEvery)
                {
                    String[] alHr = nAlarm.StartTime.Split(':');
                    DateTime ct = new DateTime(Functions.Now().Year, Functions.Now().Month, Functions.Now().Day, Convert.ToInt32(alHr[0]), Convert.ToInt32(alHr[1]), Convert.ToInt32(alHr[2]), DateTimeKind.Local);
                    string lt = ct.ToString(Variables.TimeFormat);
                    SetAlReg(EditId, "PluginAlarmLine", lt);
                    // Language entry 85 replaces this English template when it is not empty. For
                    // example, Every 2 with OneTime on a Monday gives "Every 2 weeks on Monday",
                    // with the weekday name formatted by "dddd".
                    String Op = "Every |EVERY| weeks on |WEEKDAY|";
                    if (Variables.Languages[85] != null && Variables.Languages[85].Length > 0)
                        Op = Variables.Languages[85];
                    SetAlReg(EditId, "PluginSecondLine", Op.Replace("|EVERY|", Convert.ToString(nAlarm.Every)).Replace("|WEEKDAY|", nAlarm.OneTime.ToString("dddd")));
                }
                else if (nAlarm.AlarmType == (int)Variables.AlarmType.Once)
                {
                    // A one-time alarm shows the time and short date taken from OneTime, not from
                    // StartTime.
                    String lt = nAlarm.OneTime.ToString(Variables.TimeFormat);
                    SetAlReg(EditId, "PluginAlarmLine", lt);
                    SetAlReg(EditId, "PluginSecondLine", nAlarm.OneTime.ToShortDateString());
                }


                // save ids
                string IDs3 = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm", "IDs", "");
                // The saved id is taken out of the list and appended at the end. For example,
                // "3,7,5" saved with id 7 becomes "3,5,7", and a new id 8 gives "3,7,5,8".
                String[] iIDs3 = IDs3.Split(',');
                String nIDs3 = "";
                int cnt = 0;
                for (int i = 0; i < iIDs3.Length; i++)
                {
                    if (iIDs3[i] != null && iIDs3[i].Length > 0 && Convert.ToInt64(iIDs3[i]) != EditId)
                    {
                        cnt++;
                        if (cnt > 1)
                            nIDs3 += ",";
                        nIDs3 += iIDs3[i];
                    }
                }
                if (cnt > 0)
                    nIDs3 += ",";
                nIDs3 += Convert.ToString(EditId);
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\syvarel\\G-Alarm", "IDs", nIDs3);

            }
            return true;
        }
    }
}
