/*
 * Stores alarms in the current user's registry, one subkey per alarm ID, and keeps the
 * comma-separated IDs value on the parent key in step with them. The SetAlReg overloads pick the
 * storage form: bools and doubles as strings, ints and longs as DWORDs, and strings as strings,
 * except the playlist. AddAlarm either removes an alarm's values, subkey and ID, or writes every
 * field, allocating a new ID when asked, adds two display lines, and moves the ID to the end of
 * the list. ActivateDeactivate flips a single stored flag.
 */
using System;

using Microsoft.Win32;

namespace GAlarm
{
  class AlarmWriter
  {
    private static void SetAlReg(long id, string val, bool value)
    {
      // Convert.ToString turns true and false into "True" and "False" here.
      string s = @"HKEY_CURRENT_USER\Software\syvarel\G-Alarm\" + Convert.ToString(id);
      Registry.SetValue(s, val, Convert.ToString(value), RegistryValueKind.String);
    }

    private static void SetAlReg(long id, string val, double value)
    {
      string s = @"HKEY_CURRENT_USER\Software\syvarel\G-Alarm\" + Convert.ToString(id);
      Registry.SetValue(s, val, Convert.ToString(value), RegistryValueKind.String);
    }

    private static void SetAlReg(long id, string val, int value)
    {
      string s = @"HKEY_CURRENT_USER\Software\syvarel\G-Alarm\" + Convert.ToString(id);
      // Registry.SetValue creates the alarm's subkey when it does not exist yet.
      Registry.SetValue(s, val, value, RegistryValueKind.DWord);
    }

    private static void SetAlReg(long id, string val, long value)
    {
      string s = @"HKEY_CURRENT_USER\Software\syvarel\G-Alarm\" + Convert.ToString(id);
      Registry.SetValue(s, val, value, RegistryValueKind.DWord);
    }

    public static void SetAlReg(long id, string val, string value)
    {
      // The playlist is stored as separate values in the subkey Playlist
      string s = @"Software\syvarel\G-Alarm\" + Convert.ToString(id);
      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(s);
      // The playlist is split on "|" into numbered values of a Playlist subkey, not stored as one
      // string.
      if (val == "Playlist")
      {
        Microsoft.Win32.RegistryKey keySub = key.CreateSubKey("Playlist");
        // Delete already existing entries before creating new ones
        foreach (string keyValue in keySub.GetValueNames())
        {
          // Old entries are removed first, so a shorter playlist leaves none of the longer one
          // behind.
          keySub.DeleteValue(keyValue);
        }

        string[] ths = value.Split('|');
        for (int i = 0; i < ths.Length; i++)
        {
          if (ths[i].Replace(" ", "").Length > 0)
          {
            // Names keep the entry's position, so blank entries leave gaps: "a| |b" writes p0000
            // and p0002.
            keySub.SetValue("p" + i.ToString("0000"), ths[i], RegistryValueKind.String);
          }
  }
        keySub.Close();
        // remove old Playlist variables on registry key
        key.DeleteValue("Playlist", false);
      }
      else
      {
        // Every other string field is a plain string value on the alarm's subkey.
        key.SetValue(val, value, RegistryValueKind.String);
      }
      key.Close();
    }  // SetAlReg
    

    public static void ActivateDeactivate(long EditID)
    {
      // A missing Active value reads as false, so toggling it writes True.
      bool active = Functions.GetAlReg(EditID, "Active", false);
      if (active)
        SetAlReg(EditID, "Active", false);
      else
        SetAlReg(EditID, "Active", true);

    } // ActivateDeactivate

    public static bool AddAlarm(Alarm nAlarm, long EditId, bool Remove)
    {
      // Removal always reports true, even when the subkey could not be opened or deleted, since
      // such failures are swallowed.
      if (Remove)
      {
        try
        {
          // Each known value is deleted by name, with missing ones ignored.
          Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\syvarel\G-Alarm\" + EditId.ToString(), true);
          key.DeleteValue("Active", false);
          key.DeleteValue("AlarmType", false);
          key.DeleteValue("AutoSnooze", false);
          key.DeleteValue("ConfirmClose", false);
          key.DeleteValue("ConfirmCloseMode", false);
          key.DeleteValue("ConfirmSnooze", false);
          key.DeleteValue("ConfirmSnoozeMode", false);
          key.DeleteValue("DeleteAfterExecution", false);
          key.DeleteValue("Description", false);
          key.DeleteValue("Every", false);
          key.DeleteValue("FadeIn", false);
          key.DeleteValue("FadeInDuration", false);
          key.DeleteValue("ForceVolume", false);
          key.DeleteValue("Labyrinth", false);
          key.DeleteValue("Maths", false);
          key.DeleteValue("MazesNumber", false);
          key.DeleteValue("NoMazeAfterSnooze", false);
          key.DeleteValue("OneTime", false);
          key.DeleteValue("Playlist", false);
          key.DeleteValue("PluginAlarmLine", false);
          key.DeleteValue("PluginSecondLine", false);
          key.DeleteValue("PreAmp", false);
          key.DeleteValue("Random", false);
          key.DeleteValue("RepeatMinutes", false);
          key.DeleteValue("RepeatTimes", false);
          key.DeleteValue("Snooze", false);
          key.DeleteValue("SnoozeDecrease", false);
          key.DeleteValue("SnoozeMode", false);
          key.DeleteValue("SnoozeRandom", false);
          key.DeleteValue("StartTime", false);
          key.DeleteValue("Vibrate", false);
          key.DeleteValue("Volume", false);
          key.DeleteValue("Weekdays", false);
          key.DeleteValue("Program", false);
          key.DeleteValue("ProgramPath", false);
          key.DeleteValue("ProgramArg", false);
          key.DeleteValue("Pause", false);
          key.DeleteValue("LastExecution", false);

          key.Close();

          // remove playlist subkey
          Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(@"Software\syvarel\G-Alarm\" + EditId.ToString() + @"\Playlist", false);

          // The whole subkey tree goes last, including anything not named above.
          Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\syvarel\G-Alarm\" + EditId.ToString());
        }
        catch
        {
        }
        // retrieve list of ids, delete id and write list again without id
        string a1 = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\syvarel\G-Alarm", "IDs", "");
        // The ID is dropped from the list even if deleting its subkey failed; "3,7,5" without 7
        // becomes "3,5".
        string[] ids = a1.Split(',');
        string tt = "";
        // z counts kept IDs, so a comma goes only between entries.
        int z = 0;
        for (int i = 0; i < ids.Length; i++)
        {
          if (ids[i] != null && ids[i].Length > 0)
          {
            if (Convert.ToInt64(ids[i]) != EditId)
            {
              z++;
              if (z > 1)
                tt += ",";
              tt += ids[i];
            }
          }
        }

        Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\syvarel\G-Alarm", "IDs", tt);

        return true;
      } // Remove
      else
      {
        // insert 
        // nothing? Find max id + 1
        if (EditId < 0)
        {
          // A missing IDs value is treated like an empty list.
          string idF = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\syvarel\G-Alarm", "IDs", "") ?? "";
          // A list of only commas or nothing starts numbering at 1.
          if (idF.Replace(",", "") == "")
          {
            EditId = 1;
          }
          else
          {
            string[] ids = idF.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
              // Ends at the largest ID plus one: for "3,7,5", EditId goes from -1 to 4, then 8,
              // and 5 changes nothing.
              if (ids[i] != null && ids[i].Length > 0 && EditId <= Convert.ToInt64(ids[i]))
                EditId = Convert.ToInt64(ids[i]) + 1;
            }
          }
        }

        // Active, LastExecution, Description, the display lines and the ID list are written only
        // for a positive ID; the other fields are written for any ID.
        if (EditId > 0)
          SetAlReg(EditId, "Active", nAlarm.Active);

        // LastExecution is cleared on every save.
        if (EditId > 0)
          SetAlReg(EditId, "LastExecution", "");

        SetAlReg(EditId, "StartTime", nAlarm.StartTime);
        SetAlReg(EditId, "Weekdays", nAlarm.Weekdays);
        if (EditId > 0)
          SetAlReg(EditId, "Description", nAlarm.Description);
        // This goes through the string overload, so it becomes the Playlist subkey.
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
        SetAlReg(EditId, "Maths", nAlarm.Maths);
        SetAlReg(EditId, "NoMazeAfterSnooze", nAlarm.NoMazeAfterSnooze);
        SetAlReg(EditId, "RepeatMinutes", nAlarm.RepeatMinutes);
        SetAlReg(EditId, "RepeatTimes", nAlarm.RepeatTimes);
        SetAlReg(EditId, "AlarmType", nAlarm.AlarmType);
        // OneTime is stored as year.month.day.hour.minute.second without zero padding, so 8
        // o'clock is written as "8".
        string l = nAlarm.OneTime.Year + "." + nAlarm.OneTime.Month + "." + nAlarm.OneTime.Day + "." + nAlarm.OneTime.Hour + "." + nAlarm.OneTime.Minute + "." + nAlarm.OneTime.Second;
        SetAlReg(EditId, "OneTime", l);
        SetAlReg(EditId, "DeleteAfterExecution", nAlarm.DeleteAfterExecution);

        SetAlReg(EditId, "Every", nAlarm.Every);
        SetAlReg(EditId, "AutoSnooze", nAlarm.AutoSnooze);
        SetAlReg(EditId, "FadeInDuration", nAlarm.FadeInDuration);
        SetAlReg(EditId, "SnoozeMode", nAlarm.SnoozeMode);
        // The field names differ here: DecreaseSnooze is stored as SnoozeDecrease and
        // RandomMinSnooze as SnoozeRandom.
        SetAlReg(EditId, "SnoozeDecrease", nAlarm.DecreaseSnooze);
        SetAlReg(EditId, "SnoozeRandom", nAlarm.RandomMinSnooze);
        SetAlReg(EditId, "MazesNumber", nAlarm.MazesNumber);
        // PreAmp is stored negated, so the default -32 is written as 32.
        SetAlReg(EditId, "PreAmp", (-1 * nAlarm.PreAmp));

        SetAlReg(EditId, "Program", nAlarm.Program);
        SetAlReg(EditId, "ProgramPath", nAlarm.ProgramPath);
        SetAlReg(EditId, "ProgramArg", nAlarm.ProgramArg);
        SetAlReg(EditId, "Pause", nAlarm.Pause);

        if (EditId > 0)
        {
          // write values for main app
          if (nAlarm.AlarmType == 0 || nAlarm.AlarmType == 2)
          {
            // Daily and weekday alarms show their start time on today's date, formatted with
            // Variables.TimeFormat; "07:30:00" with "HH:mm" gives "07:30".
            string[] una = nAlarm.StartTime.Split(':');
            DateTime x = Functions.Now();
            DateTime ue = new DateTime(x.Year, Functions.Now().Month, Functions.Now().Day, Convert.ToInt32(una[0]), Convert.ToInt32(una[1]), Convert.ToInt32(una[2]), DateTimeKind.Local);
            string alStr = ue.ToString(Variables.TimeFormat);
            SetAlReg(EditId, "PluginAlarmLine", alStr);
            // The second line holds the localized weekday list.
            SetAlReg(EditId, "PluginSecondLine", Functions.LocalizeWeekdays(nAlarm.Weekdays));
          }
          else if (nAlarm.AlarmType == 3)
          {
            string[] una = nAlarm.StartTime.Split(':');
            DateTime x = Functions.Now();
            DateTime ue = new DateTime(x.Year, Functions.Now().Month, Functions.Now().Day, Convert.ToInt32(una[0]), Convert.ToInt32(una[1]), Convert.ToInt32(una[2]), DateTimeKind.Local);
            string alStr = ue.ToString(Variables.TimeFormat);
            SetAlReg(EditId, "PluginAlarmLine", alStr);
            // A non-empty language string 85 replaces this English template.
            string for3 = "Every |EVERY| weeks on |WEEKDAY|";
            if (Variables.Languages[85] != null && Variables.Languages[85].Length > 0)
              for3 = Variables.Languages[85];
            // The placeholders are filled with Every and OneTime's weekday name, so Every 2 gives
            // "Every 2 weeks on" followed by that day.
            SetAlReg(EditId, "PluginSecondLine", for3.Replace("|EVERY|", Convert.ToString(nAlarm.Every)).Replace("|WEEKDAY|", nAlarm.OneTime.ToString("dddd")));
          }
          else if (nAlarm.AlarmType == 1)
          {
            // One-time alarms show OneTime's time and its short date.
            DateTime x = nAlarm.OneTime;
            string alStr = x.ToString(Variables.TimeFormat);
            SetAlReg(EditId, "PluginAlarmLine", alStr);
            SetAlReg(EditId, "PluginSecondLine", nAlarm.OneTime.ToShortDateString());
          }

          // write ID to register
          string a1 = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\syvarel\G-Alarm", "IDs", "");
          string[] ids = a1.Split(',');
          string tt = "";

          // The list is rebuilt without this ID, and the ID is appended at the end: editing 4 in
          // "1,4,2" gives "1,2,4".
          int z = 0;
          for (int i = 0; i < ids.Length; i++)
          {
            if (ids[i] != null && ids[i].Length > 0)
            {
              if (Convert.ToInt64(ids[i]) != EditId)
              {
                z++;
                if (z > 1)
                  tt += ",";
                tt += ids[i];
              }
            }
          }
          // A comma precedes the ID only when other IDs were kept.
          if (z > 0)
            tt += ",";
          tt += Convert.ToString(EditId);

          Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\syvarel\G-Alarm", "IDs", tt);
        }

        // Both branches return true; nothing here returns false.
        return true;
      }
    } // AddAlarm
  } // Class
} // Namespace
