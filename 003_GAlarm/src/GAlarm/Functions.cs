using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace GAlarm
{
  class Functions
  {
    public static string StartupPath
    {
      get
      {
        string path = Assembly.GetCallingAssembly().GetName().CodeBase;
        return Path.GetDirectoryName(path);
      }
    }

    public static DateTime Now()
    {
      DateTime nowUTC = DateTime.UtcNow;
      return nowUTC.ToLocalTime(); 
    } // Now

    public static bool GetAlReg(long id, string val, bool value)
    {
      string s = @"Software\syvarel\G-Alarm\" + Convert.ToString(id);

      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(s, false);
      string ret = (string)key.GetValue(val, Convert.ToString(value));
      key.Close();

      return Convert.ToBoolean(ret);
    }

    private static double GetAlReg(long id, string val, double value)
    {
      string s = @"Software\syvarel\G-Alarm\" + Convert.ToString(id);

      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(s, false);
      string ret = (string)key.GetValue(val, Convert.ToString(value));
      key.Close();

      return Convert.ToDouble(ret);
    }

    private static int GetAlReg(long id, string val, int value)
    {
      string s = @"Software\syvarel\G-Alarm\" + Convert.ToString(id);

      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(s, false);
      int ret = (int)key.GetValue(val, value);
      key.Close();
      return ret;
    }

    private static long GetAlReg(long id, string val, long value)
    {
      string s = @"Software\syvarel\G-Alarm\" + Convert.ToString(id);

      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(s, false);
      int ret = (int)key.GetValue(val, Convert.ToInt32(value));
      key.Close();
      return ret;
    }

    public static string GetAlReg(long id, string val, string value)
    {
      string s = @"Software\syvarel\G-Alarm\" + Convert.ToString(id);

      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(s, false);
      string ret = "";
      if (val == "Playlist")
      {
        Microsoft.Win32.RegistryKey keySub = key.OpenSubKey("Playlist", false);
        if (keySub == null)
        {
          // Legacy 0.9.6.1 - put Playlist into single string
          ret = (string)key.GetValue(val, "");
        }
        else
        {
          // New from 0.9.6.2 - store Playlist as separate settings in subkey Playlist
          // Read settings a create single playlist string
          System.Collections.ArrayList list = new System.Collections.ArrayList();

          foreach (string keyValueName in keySub.GetValueNames())
          {
            string s1 = keyValueName + "|" + keySub.GetValue(keyValueName, "");
            list.Add(s1);
          }
          // Sort entries
          list.Sort();

          for (int i = 0; i < (int)list.Count; i++)
          {
            string s1 = (string)list[i];
            string[] s2 = s1.Split('|');
            if (s2[1] != null && s2[1].Length > 0)
            {
              ret = ret + s2[1] + "|";
            }
          }
        }
      }
      else
      {
        ret = (string)key.GetValue(val, value);
      }
      key.Close();
      return ret;
    }

    public static bool GetReg(string val, bool value)
    {
      string s = @"HKEY_CURRENT_USER\Software\syvarel\G-Alarm";
      string ret = (string)Microsoft.Win32.Registry.GetValue(s, val, Convert.ToString(value));
      try
      {
        return Convert.ToBoolean(ret);
      }
      catch
      {
        return value;
      }
    }

    private static double GetReg(string val, double value)
    {
      string s = @"HKEY_CURRENT_USER\Software\syvarel\G-Alarm";
      string ret = (string)Microsoft.Win32.Registry.GetValue(s, val, Convert.ToString(value));
      try
      {
        return Convert.ToDouble(ret);
      }
      catch
      {
        return value;
      }
    }

    public static string GetReg(string val, string value)
    {
      string s = @"HKEY_CURRENT_USER\Software\syvarel\G-Alarm";
      string ret = (string)Microsoft.Win32.Registry.GetValue(s, val, value);
      return ret;
    }

    public static string GetXMLValue(string line, string value)
    {
      return line.Trim().Replace(String.Format("<{0}>", value), "").Replace(String.Format("</{0}>", value), "");
    }

    // Load Colors for Form (Settings)
    public static void LoadColors()
    {
      int backgroundRed = 41;
      int backgroundGreen = 48;
      int backgroundBlue = 41;
      int foregroundRed = 247;
      int foregroundGreen = 247;
      int foregroundBlue = 247;
      int startRed = -1;
      int startGreen = -1;
      int startBlue = -1;
      int transparency = 85;
      if (File.Exists(Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\settings.xml"))
      {
        StreamReader f = new StreamReader(Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\settings.xml", Encoding.Default);
        string s = "";
        while ((s = f.ReadLine()) != null)
        {
          if (s.Length > 0)
          {
            if (s.Replace("BackgroundRed", "") != s)
              backgroundRed = Convert.ToInt32(GetXMLValue(s, "BackgroundRed"));
            else
              if (s.Replace("BackgroundGreen", "") != s)
                backgroundGreen = Convert.ToInt32(GetXMLValue(s, "BackgroundGreen"));
              else
                if (s.Replace("BackgroundBlue", "") != s)
                  backgroundBlue = Convert.ToInt32(GetXMLValue(s, "BackgroundBlue"));
                else
                  if (s.Replace("ForegroundRed", "") != s)
                    foregroundRed = Convert.ToInt32(GetXMLValue(s, "ForegroundRed"));
                  else
                    if (s.Replace("ForegroundGreen", "") != s)
                      foregroundGreen = Convert.ToInt32(GetXMLValue(s, "ForegroundGreen"));
                    else
                      if (s.Replace("ForegroundBlue", "") != s)
                        foregroundBlue = Convert.ToInt32(GetXMLValue(s, "ForegroundBlue"));
                      else
                        if (s.Replace("StartRed", "") != s)
                          startRed = Convert.ToInt32(GetXMLValue(s, "StartRed"));
                        else
                          if (s.Replace("StartGreen", "") != s)
                            startGreen = Convert.ToInt32(GetXMLValue(s, "StartGreen"));
                          else
                            if (s.Replace("StartBlue", "") != s)
                              startBlue = Convert.ToInt32(GetXMLValue(s, "StartBlue"));
                            else
                              if (s.Replace("Transparency", "") != s)
                                transparency = Convert.ToInt32(GetXMLValue(s, "Transparency"));
          } // Length
        } // while
        f.Close();
      }
      Variables.BGColor = Color.FromArgb(backgroundRed, backgroundGreen, backgroundBlue);
      Variables.FGColor = Color.FromArgb(foregroundRed, foregroundGreen, foregroundBlue);
      Variables.DefaultBGColor = Variables.BGColor;
      Variables.DefaultFGColor = Variables.FGColor;
      if (startRed == -1 || startGreen == -1 || startBlue == -1)
      {
        Variables.DefaultSGColor = Variables.DefaultFGColor;
        Variables.SGColor = Variables.FGColor;
      }
      else
      {
        Variables.SGColor = Color.FromArgb(startRed, startGreen, startBlue);
        Variables.DefaultSGColor = Variables.SGColor;
      }
      Variables.DefaultTransparenz = transparency;
      Variables.Transparenz = transparency;
    } // LoadColors

    public static string LocalizeWeekdays(string s)
    {
      DateTime monday = new DateTime(2008, 09, 22, 08, 08, 08);
      DateTime tuesday = new DateTime(2008, 09, 23, 08, 08, 08);
      DateTime wednesday = new DateTime(2008, 09, 24, 08, 08, 08);
      DateTime thursday = new DateTime(2008, 09, 25, 08, 08, 08);
      DateTime friday = new DateTime(2008, 09, 26, 08, 08, 08);
      DateTime saturday = new DateTime(2008, 09, 27, 08, 08, 08);
      DateTime sunday = new DateTime(2008, 09, 28, 08, 08, 08);

      string mo = monday.ToString("ddd");
      string tu = tuesday.ToString("ddd");
      string we = wednesday.ToString("ddd");
      string th = thursday.ToString("ddd");
      string fr = friday.ToString("ddd");
      string sa = saturday.ToString("ddd");
      string su = sunday.ToString("ddd");

      if (mo.Length > 3)
        mo = mo.Substring(0, 3);
      if (tu.Length > 3)
        tu = tu.Substring(0, 3);
      if (we.Length > 3)
        we = we.Substring(0, 3);
      if (th.Length > 3)
        th = th.Substring(0, 3);
      if (fr.Length > 3)
        fr = fr.Substring(0, 3);
      if (sa.Length > 3)
        sa = sa.Substring(0, 3);
      if (su.Length > 3)
        su = su.Substring(0, 3);

      return s.Replace("Mo", mo).Replace("Tu", tu).Replace("We", we).Replace("Th", th).Replace("Fr", fr).Replace("Sa", sa).Replace("Su", su);
    } // LocalizeWeekdays

    public static int ScX(int x)
    {
      // no scaling since width doesnt change
      return (int)(x);
    } // ScX

    public static int ScY(int y)
    {
      return (int)(Variables.RatRat * y + 0.5);
    } // ScY

    public static Alarm GetAlarm(long Id)
    {
      Alarm nAlarm = new Alarm();

      Microsoft.Win32.RegistryKey key;

      try
      {
        key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\syvarel\G-Alarm\" + Convert.ToString(Id), true);
        if (key == null)
        {
          key.Close();
          return nAlarm;
        }
      }
      catch
      {
        return nAlarm;
      }

      nAlarm.ID = Id;

      nAlarm.StartTime = Functions.GetAlReg(Id, "StartTime", nAlarm.StartTime);
      nAlarm.Active = Functions.GetAlReg(Id, "Active", nAlarm.Active);
      nAlarm.Weekdays = Functions.GetAlReg(Id, "Weekdays", nAlarm.Weekdays);
      nAlarm.Description = Functions.GetAlReg(Id, "Description", nAlarm.Description);
      nAlarm.Playlist = Functions.GetAlReg(Id, "Playlist", nAlarm.Playlist);
      nAlarm.Random = Functions.GetAlReg(Id, "Random", nAlarm.Random);
      nAlarm.Snooze = Functions.GetAlReg(Id, "Snooze", nAlarm.Snooze);
      nAlarm.Volume = Functions.GetAlReg(Id, "Volume", nAlarm.Volume);
      nAlarm.FadeIn = Functions.GetAlReg(Id, "FadeIn", nAlarm.FadeIn);
      nAlarm.Labyrinth = Functions.GetAlReg(Id, "Labyrinth", nAlarm.Labyrinth);
      nAlarm.ForceVolume = Functions.GetAlReg(Id, "ForceVolume", nAlarm.ForceVolume);
      nAlarm.ConfirmClose = Functions.GetAlReg(Id, "ConfirmClose", nAlarm.ConfirmClose);
      nAlarm.ConfirmSnooze = Functions.GetAlReg(Id, "ConfirmSnooze", nAlarm.ConfirmSnooze);
      nAlarm.ConfirmCloseMode = Functions.GetAlReg(Id, "ConfirmCloseMode", nAlarm.ConfirmCloseMode);
      nAlarm.ConfirmSnoozeMode = Functions.GetAlReg(Id, "ConfirmSnoozeMode", nAlarm.ConfirmSnoozeMode);
      nAlarm.Vibrate = Functions.GetAlReg(Id, "Vibrate", nAlarm.Vibrate);
      nAlarm.Maths = Functions.GetAlReg(Id, "Maths", nAlarm.Maths);
      nAlarm.NoMazeAfterSnooze = Functions.GetAlReg(Id, "NoMazeAfterSnooze", nAlarm.NoMazeAfterSnooze);
      nAlarm.RepeatMinutes = Functions.GetAlReg(Id, "RepeatMinutes", nAlarm.RepeatMinutes);
      nAlarm.RepeatTimes = Functions.GetAlReg(Id, "RepeatTimes", nAlarm.RepeatTimes);
      nAlarm.AlarmType = Functions.GetAlReg(Id, "AlarmType", nAlarm.AlarmType);

      string s = Functions.GetAlReg(Id, "OneTime", "1984.06.04.16.23.0");
      string[] ths = s.Split('.');
      nAlarm.OneTime = new DateTime(Convert.ToInt32(ths[0]), Convert.ToInt32(ths[1]), Convert.ToInt32(ths[2]), Convert.ToInt32(ths[3]), Convert.ToInt32(ths[4]), Convert.ToInt32(ths[5]), DateTimeKind.Local);

      nAlarm.DeleteAfterExecution = Functions.GetAlReg(Id, "DeleteAfterExecution", nAlarm.DeleteAfterExecution);
      nAlarm.AutoSnooze = Functions.GetAlReg(Id, "AutoSnooze", nAlarm.AutoSnooze);
      nAlarm.Every = Functions.GetAlReg(Id, "Every", nAlarm.Every);
      nAlarm.FadeInDuration = Functions.GetAlReg(Id, "FadeInDuration", nAlarm.FadeInDuration);
      nAlarm.SnoozeMode = Functions.GetAlReg(Id, "SnoozeMode", nAlarm.SnoozeMode);
      nAlarm.DecreaseSnooze = Functions.GetAlReg(Id, "SnoozeDecrease", nAlarm.DecreaseSnooze);
      nAlarm.RandomMinSnooze = Functions.GetAlReg(Id, "SnoozeRandom", nAlarm.RandomMinSnooze);
      nAlarm.MazesNumber = Functions.GetAlReg(Id, "MazesNumber", nAlarm.MazesNumber);
      nAlarm.PreAmp = -1 * Functions.GetAlReg(Id, "PreAmp", nAlarm.PreAmp);
      nAlarm.Program = Functions.GetAlReg(Id, "Program", nAlarm.Program);
      nAlarm.ProgramPath = Functions.GetAlReg(Id, "ProgramPath", nAlarm.ProgramPath);
      nAlarm.ProgramArg = Functions.GetAlReg(Id, "ProgramArg", nAlarm.ProgramArg);
      nAlarm.Pause = Functions.GetAlReg(Id, "Pause", nAlarm.Pause);
      nAlarm.LastExecution = Functions.GetAlReg(Id, "LastExecution", nAlarm.LastExecution);
      
      return nAlarm;
    }
  } // class

  public class Alarm : IComparable
  {
    public long ID;
    // Alarm type | 0 = Once a day
    //       | 1 = Once 
    //       | 2 = Weekdays 
    //       | 3 = Every x weeks on
    public int AlarmType;

    // Mode of stopping the Alarm
    public bool Labyrinth;   // When to solve a Labyrinth
    public bool Maths;           // When to solve math's problem
    public bool NoMazeAfterSnooze;
    public int RepeatMinutes;  // Repeat last level and options after minutes (like a normal alarm)
    public int RepeatTimes;    // How many times to repeat?
    public int AutoSnooze;     // turn of automaticly (snooze) after minutes
    public int SnoozeMode;   // Snooze-Modes | 0 = Snoozed Time, don't count down like normal Alarms
                             //          | 1 = Snoozed Time, count down like normal Alarms
                             //          | 2 = Snoozed Time, count down like normal Alarms, turn off Alarm when snoozing
                             //          | 3 = a new Alarm, don't count down like normal Alarms.
    public bool ConfirmClose;    // Confirmation needed when closing/turning of?
    public int ConfirmCloseMode; // Confirmation needed when closing/turning of? 0-2
    public bool ConfirmSnooze;   // Confirmation needed when snoozing?
    public int ConfirmSnoozeMode;// Confirmation needed when snoozing? 0-2

    // external program starting
    public bool Program;     // when to start an external program

    public int Pause;        // don't open this alarm for x minutes

    // Alarm-Properties
    public string Weekdays = "";      // String like "MTWTFSS" (Capital for active days, minusghen for others)
    public DateTime OneTime = Functions.Now();        // Like StartTime

    // Common Properties
    public string StartTime = "08:00:00";     // Time, when the alarm starts
    public string Description = "";   // Description of this Alarm
    public bool Active = true;     // active
    public string Playlist = "";      // Playlist
    public bool Random = true;      // play songs in random order
    public int Snooze = 180;  // Snooze-Time in seconds (i.e. 20 mins. = 20 * 60 = 1200 sec.)
    public int Volume = 60;     // Volume for playback
    public bool FadeIn = true;      // Fading-in
    public bool ForceVolume = true; // Force this Volume
    public bool Vibrate = true;     // or play sound?
    public bool DeleteAfterExecution = true; // Delete alarm after execution?
    public int Every = 2;          // Every weeks
    public int FadeInDuration = 20; // Fading in within seconds
    public int DecreaseSnooze = 50; // decrease Snooze after x minutes repeating (percent), minimum = RandomMinSnooze
    public int RandomMinSnooze = 30; // minimum random snooze time
    public int MazesNumber = 1; // Number of Mazes to resolve
    public int PreAmp = -32;

    // external program
    public string ProgramPath = "";
    public string ProgramArg = "";

    // allow multiple execution of alarms, used for not completed alarms
    public string LastExecution = "";

    public Alarm()
    {
      // just clean! Load from Registry/File!
    } // Alarm

    #region IComparable Members

    public int CompareTo(object obj)
    {
      if (obj is Alarm)
      {
        Alarm temp = (Alarm)obj;
        return this.Description.CompareTo(temp.Description);
      }
      throw new ArgumentException("object is not an alarm");
    }

    #endregion
  } // class

  static class Program
  {
    [MTAThread]
    static void Main(string[] args)
    {
      if (args.Length == 1)
      {
        Application.Run(new PopupForm(Convert.ToInt64(args[0])));
      }
    }
  } // class
} // Namesspace
