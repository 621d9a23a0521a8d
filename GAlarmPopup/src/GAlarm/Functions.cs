/*
 * Keeps the alarm program's settings in the current user's registry and adapts its forms and the
 * device to them. Global options go through GetReg and SetReg, loaded and saved as a set by
 * LoadOptions and SaveOptions. Each alarm's values sit in a subkey named by its id and are read
 * through GetAlReg into an Alarm by GetAlarm. The static Variables class is the shared state:
 * LoadOptions fills it and calls LoadColors last, so the colors come from the skin just loaded,
 * while GetCacheDir and LoadImage also build their paths from Variables.Skin. The rest scales
 * controls from a 240x320 layout, reads language and skin files under the program folder, and
 * calls coredll for power, taskbar, vibration and wave volume.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace GAlarm
{
  class Functions
  {
    /// <summary>
    /// Folder of the executing assembly; every lang, skins and cache path and the reload program's
    /// path is built from it.
    /// </summary>
    public static string StartupPath
    {
      get
      {
        return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      }
    }

    /// <summary>
    /// Converting the UTC clock with ToLocalTime gives the local time with DateTimeKind.Local.
    /// </summary>
    public static DateTime Now()
    {
      DateTime nowUTC = DateTime.UtcNow;
      return nowUTC.ToLocalTime(); 
    } // Now

    /// <summary>
    /// Booleans are stored as text, so the default is turned into "True" or "False" and a missing
    /// value parses back to it; Convert.ToBoolean accepts either case. The alarm's key is opened
    /// read-only and must exist.
    /// </summary>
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

    /// <summary>
    /// Unlike the bool and double forms this expects an integer registry value, and the default is
    /// passed as an int, not as text.
    /// </summary>
    private static int GetAlReg(long id, string val, int value)
    {
      string s = @"Software\syvarel\G-Alarm\" + Convert.ToString(id);

      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(s, false);
      int ret = (int)key.GetValue(val, value);
      key.Close();
      return ret;
    }

    /// <summary>
    /// Longs are read as 32-bit integer values, so the default must fit in an int for
    /// Convert.ToInt32, and the result is widened back to long.
    /// </summary>
    private static long GetAlReg(long id, string val, long value)
    {
      string s = @"Software\syvarel\G-Alarm\" + Convert.ToString(id);

      Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(s, false);
      int ret = (int)key.GetValue(val, Convert.ToInt32(value));
      key.Close();
      return ret;
    }

    /// <summary>
    /// Only the name "Playlist" is assembled from a subkey; every other name is read directly with
    /// the given default.
    /// </summary>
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

          // Each value becomes "name|data", so sorting the strings orders the entries by value
          // name as text.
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
            // Index 1 is the data up to its first '|'; empty data is skipped and each kept entry
            // ends with '|', so two entries give "a|b|".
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

    /// <summary>
    /// Registry.GetValue gives null when the key is missing and the default when only the value is
    /// missing, so "??" covers the missing key; text that is not a boolean falls back to the
    /// default through the catch.
    /// </summary>
    public static bool GetReg(string val, bool value)
    {
      string s = @"HKEY_CURRENT_USER\Software\syvarel\G-Alarm";
      string ret = (string)Microsoft.Win32.Registry.GetValue(s, val, Convert.ToString(value)) ?? Convert.ToString(value);
      try
      {
        return Convert.ToBoolean(ret);
      }
      catch
      {
        return value;
      }
    }

    /// <summary>
    /// Same fallbacks as the bool form: a missing key or value or text that is not a number yields
    /// the default.
    /// </summary>
    private static double GetReg(string val, double value)
    {
      string s = @"HKEY_CURRENT_USER\Software\syvarel\G-Alarm";
      string ret = (string)Microsoft.Win32.Registry.GetValue(s, val, Convert.ToString(value)) ?? Convert.ToString(value);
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
      // A missing key or value both give the default.
      string ret = (string)Microsoft.Win32.Registry.GetValue(s, val, value) ?? value;
      return ret;
    }

    private static int GetReg(string val, int value)
    {
      // Ints are stored as text and read through the double form, so "2.6" is truncated to 2 by
      // the cast.
      return (int)GetReg(val, (double)value);
    }

    public static void SetReg(string val, bool value)
    {
      // Writes "True" or "False", which GetReg(string, bool) reads back.
      SetReg(val, Convert.ToString(value));
    }

    public static void SetReg(string val, string value)
    {
      // Registry.SetValue creates the key if needed and stores the value as a string.
      Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\syvarel\G-Alarm", val, value);
    }

    // Options live as strings beside the alarms; SaveOptions writes the same names.
    public static void LoadOptions()
    {
      // Each call passes the field's current value as default, so a missing setting keeps its
      // value in memory; the overload follows each field's type.
      Variables.Skin = GetReg("Skin", Variables.Skin);
      Variables.Language = GetReg("Language", Variables.Language);
      Variables.Wallpaper = GetReg("Wallpaper", Variables.Wallpaper);
      Variables.EmergencySound = GetReg("EmergencySound", Variables.EmergencySound);
      Variables.LastFolder = GetReg("LastFolder", Variables.LastFolder);
      Variables.RegKey = GetReg("RegKey", Variables.RegKey);
      Variables.GSensor = GetReg("GSensor", Variables.GSensor);
      Variables.TwoLines = GetReg("TwoLines", Variables.TwoLines);
      Variables.OneButton = GetReg("OneButton", Variables.OneButton);
      Variables.SnoozePowerSave = GetReg("SnoozePowerSave", Variables.SnoozePowerSave);
      Variables.S2U2Exception = GetReg("S2U2Exception", Variables.S2U2Exception);
      Variables.ForceForeground = GetReg("ForceForeground", Variables.ForceForeground);
      Variables.IntS2U2 = GetReg("IntS2U2", Variables.IntS2U2);
      Variables.IntTF3D = GetReg("IntTF3D", Variables.IntTF3D);
      Variables.FaceDownMuting = GetReg("FaceDownMuting", Variables.FaceDownMuting);
      Variables.LightOnMuting = GetReg("LightOnMuting", Variables.LightOnMuting);
      Variables.ShakeMuting = GetReg("ShakeMuting", Variables.ShakeMuting);
      Variables.ShowSIP = GetReg("ShowSIP", Variables.ShowSIP);
      Variables.MidnightWakeUp = GetReg("MidnightWakeUp", Variables.MidnightWakeUp);
      Variables.SnoozeBacklight = GetReg("SnoozeBacklight", Variables.SnoozeBacklight);
      Variables.AlarmBacklight = GetReg("AlarmBacklight", Variables.AlarmBacklight);
      Variables.ShowFlightMode = GetReg("ShowFlightMode", Variables.ShowFlightMode);
      Variables.OverSpeaker = GetReg("OverSpeaker", Variables.OverSpeaker);
      Variables.Cache = GetReg("Cache", Variables.Cache);
      Variables.FixAlarmBug = GetReg("FixAlarmBug", Variables.FixAlarmBug);
      Variables.BacklightOffSec = GetReg("BacklightOffSec", Variables.BacklightOffSec);
      Variables.FaceDownMode = GetReg("FaceDownMode", Variables.FaceDownMode);
      Variables.LightOnMode = GetReg("LightOnMode", Variables.LightOnMode);
      Variables.ShakeMode = GetReg("ShakeMode", Variables.ShakeMode);
      Variables.LightSensorSensitivity = GetReg("LightSensorSensitivity", Variables.LightSensorSensitivity);
      // There is no long overload, so QuickAlarm goes through the double form and is cast back.
      Variables.QuickAlarm = (long)GetReg("QuickAlarm", (double)Variables.QuickAlarm);
      Variables.CalX = GetReg("CalX", Variables.CalX);
      Variables.CalY = GetReg("CalY", Variables.CalY);
      Variables.CalZ = GetReg("CalZ", Variables.CalZ);
      // Runs last because LoadColors reads the Variables.Skin loaded above.
      LoadColors();
    } // LoadOptions

    public static void SaveOptions()
    {
      // Fields passed without Convert.ToString resolve to the bool or string overload; every value
      // lands as text, which the GetReg overloads in LoadOptions parse back.
      SetReg("Skin", Variables.Skin);
      SetReg("Language", Variables.Language);
      SetReg("Wallpaper", Variables.Wallpaper);
      SetReg("EmergencySound", Variables.EmergencySound);
      SetReg("LastFolder", Variables.LastFolder);
      SetReg("RegKey", Variables.RegKey);
      SetReg("GSensor", Variables.GSensor);
      SetReg("TwoLines", Convert.ToString(Variables.TwoLines));
      SetReg("OneButton", Convert.ToString(Variables.OneButton));
      SetReg("SnoozePowerSave", Variables.SnoozePowerSave);
      SetReg("S2U2Exception", Variables.S2U2Exception);
      SetReg("ForceForeground", Variables.ForceForeground);
      SetReg("IntS2U2", Variables.IntS2U2);
      SetReg("IntTF3D", Variables.IntTF3D);
      SetReg("FaceDownMuting", Variables.FaceDownMuting);
      SetReg("LightOnMuting", Variables.LightOnMuting);
      SetReg("ShakeMuting", Variables.ShakeMuting);
      SetReg("ShowSIP", Variables.ShowSIP);
      SetReg("MidnightWakeUp", Variables.MidnightWakeUp);
      SetReg("SnoozeBacklight", Variables.SnoozeBacklight);
      SetReg("AlarmBacklight", Variables.AlarmBacklight);
      SetReg("ShowFlightMode", Variables.ShowFlightMode);
      SetReg("OverSpeaker", Variables.OverSpeaker);
      SetReg("Cache", Variables.Cache);
      SetReg("FixAlarmBug", Variables.FixAlarmBug);
      SetReg("BacklightOffSec", Convert.ToString(Variables.BacklightOffSec));
      SetReg("FaceDownMode", Convert.ToString(Variables.FaceDownMode));
      SetReg("LightOnMode", Convert.ToString(Variables.LightOnMode));
      SetReg("ShakeMode", Convert.ToString(Variables.ShakeMode));
      SetReg("LightSensorSensitivity", Convert.ToString(Variables.LightSensorSensitivity));
      SetReg("QuickAlarm", Convert.ToString(Variables.QuickAlarm));
      SetReg("CalX", Convert.ToString(Variables.CalX));
      SetReg("CalY", Convert.ToString(Variables.CalY));
      SetReg("CalZ", Convert.ToString(Variables.CalZ));
    } // SaveOptions

    public static void GetCacheDir()
    {
      // One folder per skin and screen size; skin "default" on a 480x640 screen gives
      // StartupPath\cache\default\480x640.
      Variables.CacheDir = StartupPath + @"\cache\" + Variables.Skin + @"\" + Screen.PrimaryScreen.Bounds.Width + "x" + Screen.PrimaryScreen.Bounds.Height;
    }

    // lang\<Language>.txt holds key=value lines; a numeric key is the index in Variables.Languages.
    public static void LoadLanguage()
    {
      string fn = StartupPath + @"\lang\" + Variables.Language + ".txt";
      // Without the file the current strings stay as they are.
      if (!File.Exists(fn))
        return;
      StreamReader sr = new StreamReader(fn, Encoding.Default);
      string line;
      while ((line = sr.ReadLine()) != null)
      {
        int i = line.IndexOf('=');
        // Skips lines without '=' (index -1) and lines starting with '=' (empty key); only the
        // first '=' splits, so a value may contain more.
        if (i < 1)
          continue;
        string key = line.Substring(0, i);
        string value = line.Substring(i + 1);
        int index;
        // The Creator text turns the two-character sequences backslash-r and backslash-n into real
        // line breaks; numeric keys outside the array and other keys are ignored, so "12=Snooze"
        // only sets entry 12.
        if (key == "Creator")
          Variables.LangCreator = value.Replace(@"\r\n", "\r\n");
        else if (int.TryParse(key, out index) && index >= 0 && index < Variables.Languages.Length)
          Variables.Languages[index] = value;
      }
      sr.Close();
    } // LoadLanguage

    public static double RatX()
    {
      // Screen width over the 240-pixel design width; 480 pixels gives 2.0.
      return Screen.PrimaryScreen.Bounds.Width / 240d;
    }

    public static double RatY()
    {
      // Screen height over the 320-pixel design height; 640 pixels gives 2.0.
      return Screen.PrimaryScreen.Bounds.Height / 320d;
    }

    public static double RationalRatio()
    {
      // How much more the height grows than the width: 480x640 gives 1.0, 240x400 gives 1.25 / 1.0
      // = 1.25.
      return RatY() / RatX();
    }

    // The forms are laid out for a 240x320 screen: scale every control to the real one.
    public static void ResizeAll(Control ctrl, Form frm)
    {
      // Uses the ratios stored in Variables, not RatX and RatY. Children's bounds are relative to
      // their parent, so the recursion scales each level by the same ratio; calling it twice on
      // one form scales twice.
      foreach (Control c in ctrl.Controls)
      {
        // Adding 0.5 before the cast rounds to nearest: a width of 45 at ratio 1.5 is 67.5 and
        // becomes 68.
        c.Bounds = new Rectangle((int)(c.Left * Variables.RatX + 0.5), (int)(c.Top * Variables.RatY + 0.5), (int)(c.Width * Variables.RatX + 0.5), (int)(c.Height * Variables.RatY + 0.5));
        ResizeAll(c, frm);
      }
    }

    // The largest size of the font, down to 4 pt, at which the text fits the box.
    public static Font GetFontSize(Size size, string text, Font font, Control ctrl)
    {
      // The text is measured wrapped at the box width and the size is cut by one point per pass;
      // the given font is returned as is when it already fits.
      using (Graphics g = ctrl.CreateGraphics())
      {
        float fsize = font.Size;
        Font fnt = font;
        // Stops at 4 pt even if the text is still too tall, so a 10 pt font that first fits at 8
        // pt comes back at 8 pt.
        while (g.MeasureString(text, fnt, size.Width).Height > size.Height && fsize > 4)
        {
          fsize--;
          fnt = new Font(font.Name, fsize, font.Style);
        }
        return fnt;
      }
    }

    public static void DisplayTrack(string file)
    {
      // Only the bare name is shown: "\Music\wake.mp3" gives "wake".
      Variables.CurrentSong = Path.GetFileNameWithoutExtension(file);
    }

    public static void AfterAlarm()
    {
      // Resetting the system idle timer restarts the device's idle countdown once an alarm is
      // over.
      SystemIdleTimerReset();
    }

    public static void ProcReload()
    {
      // The alarm keys are flushed before the reload program starts so it reads the values just
      // written; a missing key gives null, which FlushRegistry ignores.
      FlushRegistry(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\syvarel\G-Alarm"));
      Process.Start(StartupPath + @"\GAlarmReload.exe", "");
    }

    // Mono writes registry values out a few seconds late: write the alarms out for the reload.
    private static void FlushRegistry(Microsoft.Win32.RegistryKey key)
    {
      // Depth first: each subkey is flushed and closed before its parent.
      if (key == null)
        return;
      foreach (string name in key.GetSubKeyNames())
        FlushRegistry(key.OpenSubKey(name));
      key.Flush();
      key.Close();
    }

    public static bool IsCalling()
    {
      // A missing key gives null and a missing value 0, so both read as no call; any count above
      // zero means a call is active.
      return (int)(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\System\State\Phone", "Active Call Count", 0) ?? 0) > 0;
    }

    #region Device
    /// <summary>
    /// Device power states from D0, fully on, to D4, off, with -1 as unspecified.
    /// </summary>
    public enum CEDevicePowerState { PwrDeviceUnspecified = -1, D0 = 0, D1, D2, D3, D4 }

    [DllImport("coredll")]
    public static extern void SystemIdleTimerReset();
    [DllImport("coredll")]
    public static extern int SetSystemPowerState(string psState, int StateFlags, int Options);
    [DllImport("coredll")]
    public static extern IntPtr SetPowerRequirement(string pvDevice, CEDevicePowerState DeviceState, int DeviceFlags, IntPtr pvSystemState, int StateFlags);
    [DllImport("coredll")]
    public static extern int ReleasePowerRequirement(IntPtr hPowerReq);
    [DllImport("coredll")]
    public static extern bool PowerPolicyNotify(int dwMessage, bool dwData);
    [DllImport("coredll")]
    static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
    [DllImport("coredll")]
    static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    [DllImport("coredll")]
    static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);
    [DllImport("coredll")]
    static extern int GetWindowLong(IntPtr hWnd, int nIndex);
    [DllImport("coredll")]
    static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    [DllImport("coredll")]
    static extern bool NLedSetDevice(int nDeviceId, int[] info);
    [DllImport("coredll")]
    static extern int waveOutGetVolume(IntPtr hwo, out uint dwVolume);
    [DllImport("coredll")]
    static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);
    [DllImport("coredll")]
    static extern IntPtr CreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);
    [DllImport("coredll")]
    static extern bool EventModify(IntPtr hEvent, int func);
    [DllImport("coredll")]
    static extern bool CloseHandle(IntPtr hObject);

    /// <summary>
    /// POWER_STATE_ON requests the on state; POWER_FORCE is the option ForcePower passes.
    /// </summary>
    const int POWER_STATE_ON = 0x00010000;
    const int POWER_FORCE = 0x00001000;
    const int SW_HIDE = 0;
    const int SW_SHOW = 5;
    const int SW_MINIMIZE = 6;
    const int GWL_EXSTYLE = -20;
    const int WS_EX_TOPMOST = 0x00000008;
    const int NLED_SETTINGS_INFO_ID = 2;
    const int VibrateLed = 1;

    // tells the device that the backlight timeouts changed
    public static void BacklightChangeEvent()
    {
      // Creating a named event opens the existing one of that name if there is one, so whoever
      // waits on it sees the signal; the handle is closed right after.
      IntPtr e = CreateEvent(IntPtr.Zero, false, false, "BackLightChangeEvent");
      EventModify(e, 3); // EVENT_SET
      CloseHandle(e);
    }

    public static void ForcePower()
    {
      // With no state name the on state is chosen by the flag alone, and POWER_FORCE is passed as
      // the option.
      SetSystemPowerState(null, POWER_STATE_ON, POWER_FORCE);
    }

    public static void HideTaskbar(int height)
    {
      // The taskbar is hidden and moved its own height above the screen; ShowTaskbar undoes this
      // in reverse order, so both should get the same height.
      IntPtr taskbar = FindWindow("HHTaskBar", null);
      ShowWindow(taskbar, SW_HIDE);
      MoveWindow(taskbar, 0, -height, Screen.PrimaryScreen.Bounds.Width, height, true);
    }

    public static void ShowTaskbar(int height)
    {
      IntPtr taskbar = FindWindow("HHTaskBar", null);
      MoveWindow(taskbar, 0, 0, Screen.PrimaryScreen.Bounds.Width, height, true);
      ShowWindow(taskbar, SW_SHOW);
    }

    public static void MinimizeWindow(IntPtr hWnd)
    {
      ShowWindow(hWnd, SW_MINIMIZE);
    }

    public static void ExtendedStyle(IntPtr hWnd)
    {
      // ORs the topmost bit into the current extended style, so the other style bits stay.
      SetWindowLong(hWnd, GWL_EXSTYLE, GetWindowLong(hWnd, GWL_EXSTYLE) | WS_EX_TOPMOST);
    }

    // NLED_SETTINGS_INFO: LedNum, OffOnBlink, TotalCycleTime, OnTime, OffTime, MetaCycleOn, MetaCycleOff
    public static void VibrateStart()
    {
      // OffOnBlink 1 turns the vibrate unit on and VibrateStop's 0 turns it off; the timing fields
      // stay zero.
      NLedSetDevice(NLED_SETTINGS_INFO_ID, new int[] { VibrateLed, 1, 0, 0, 0, 0, 0 });
    }

    public static void VibrateStop()
    {
      NLedSetDevice(NLED_SETTINGS_INFO_ID, new int[] { VibrateLed, 0, 0, 0, 0, 0, 0 });
    }
    #endregion

    #region Volume
    // The wave volume holds both channels (0..0xFFFF each); the ring volume (0..5) and the
    // volume mode (0 on, 1 vibrate, 2 off) are the phone's settings in the registry.
    // in percent, as the alarm's volume is given
    public static int GetVolume()
    {
      // Only the low channel is read: 0x7FFF7FFF gives 32767 * 100 / 65535 = 49, since integer
      // division truncates.
      return (int)((GetStartVolume() & 0xFFFF) * 100 / 0xFFFF);
    }

    public static void SetVolume(uint volume)
    {
      waveOutSetVolume(IntPtr.Zero, volume);
    }

    public static uint NextVolume(int percent)
    {
      // The percent is clamped to 0..100 and scaled to one channel, then copied into both halves:
      // 50 gives 0x7FFF and so 0x7FFF7FFF.
      uint channel = (uint)(0xFFFF * Math.Min(Math.Max(percent, 0), 100) / 100);
      return channel | (channel << 16);
    }

    public static long GetStartVolume()
    {
      uint v;
      // The packed value is widened to long, so -1 never comes from here and SetStartVolume treats
      // it as nothing to restore.
      waveOutGetVolume(IntPtr.Zero, out v);
      return v;
    }

    public static void SetStartVolume(long volume)
    {
      // The cast keeps the low 32 bits, the packed form GetStartVolume gave.
      if (volume != -1)
        SetVolume((uint)volume);
    }

    public static int GetRingVolume()
    {
      // A missing key or value gives 5; the value must be an integer for the cast.
      return (int)(Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\ControlPanel\SoundCategories\Ring", "InitVol", 5) ?? 5);
    }

    public static void SetRingVolume(int volume)
    {
      // An int is written as an integer registry value, which GetRingVolume reads back.
      Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\ControlPanel\SoundCategories\Ring", "InitVol", volume);
    }

    public static int NextRingVolume(int percent)
    {
      // Maps 0..100 percent to ring levels 0..5, rounded to nearest: 50 gives (250 + 50) / 100 =
      // 3, 10 gives 1 and 9 gives 0.
      return (Math.Min(Math.Max(percent, 0), 100) * 5 + 50) / 100;
    }

    public static int GetVolumeMode()
    {
      // A missing key or value reads as mode 0.
      return (int)(Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\ControlPanel\Sounds", "Mode", 0) ?? 0);
    }

    public static void SetVolumeMode(int mode)
    {
      // -1 means nothing to restore, as in SetStartVolume.
      if (mode != -1)
        Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\ControlPanel\Sounds", "Mode", mode);
    }
    #endregion

    // The device owner's name, as the registration stores it under ControlPanel\Owner.
    public static string GetOwner()
    {
      // Empty when the key or value is missing.
      return (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\ControlPanel\Owner", "Name", "") ?? "";
    }

    #region The older forms
    public static Alarm GetAlarm()
    {
      // Reads the alarm whose id is in Variables.ID.
      return GetAlarm(Variables.ID);
    }

    public static void ResizeAll(Control ctrl)
    {
      ResizeAll(ctrl, null);
    }

    public static void LoadImage(ref PictureBox pb, Bitmap bmp)
    {
      pb.Image = bmp;
    }

    // a picture of the skin, or of the default skin
    public static void LoadImage(ref Bitmap bmp, string file)
    {
      // The current skin's picture is tried first, then the one of the default skin; with neither,
      // the bitmap becomes null.
      string fn = StartupPath + @"\skins\" + Variables.Skin + @"\" + file;
      if (!File.Exists(fn))
        fn = StartupPath + @"\skins\default\" + file;
      // Building the Bitmap from the file's bytes leaves no file handle open while the picture is
      // in use.
      bmp = File.Exists(fn) ? new Bitmap(new MemoryStream(File.ReadAllBytes(fn))) : null;
    }

    public static void SetColor(ref Label l)
    {
      l.ForeColor = Variables.FGColor;
    }

    public static void SetColor(ref LinkLabel l)
    {
      l.ForeColor = Variables.FGColor;
      l.LinkColor = Variables.FGColor;
    }

    // the picture darkened while pressed, greyed while disabled
    public static Image SetPress(PictureBox pb)
    {
      // A black layer at alpha 96 of 255 over the whole picture.
      return Shade(pb.Image, Color.FromArgb(96, Color.Black));
    }

    public static Image SetDisable(PictureBox pb)
    {
      // A layer of the background color at alpha 160 greys the picture toward the form.
      return Shade(pb.Image, Color.FromArgb(160, Variables.BGColor));
    }

    private static Image Shade(Image img, Color shade)
    {
      if (img == null)
        return null;
      // Painting on a copy leaves the control's image as it was; a null image gives null.
      Bitmap b = new Bitmap(img);
      using (Graphics g = Graphics.FromImage(b))
        g.FillRectangle(new SolidBrush(shade), 0, 0, b.Width, b.Height);
      return b;
    }

    // A folder's entries named as the device names them, "<dir>\<name>"; Mono gives "\/etc" and "\tmp/x".
    public static string[] DevicePaths(string dir, string[] entries)
    {
      // Trimming the trailing backslashes leaves exactly one separator: "\Storage\" and "a.mp3"
      // give "\Storage\a.mp3".
      return Array.ConvertAll(entries, e => dir.TrimEnd('\\') + "\\" + Path.GetFileName(e));
    }

    public static string ToByteString(long bytes)
    {
      // Below 1024 the count is shown whole; 1536 gives "1.5 KB", with the current culture's
      // decimal sign.
      if (bytes < 1024)
        return bytes + " B";
      if (bytes < 1024 * 1024)
        return (bytes / 1024d).ToString("0.0") + " KB";
      return (bytes / 1024d / 1024d).ToString("0.0") + " MB";
    }

    // The device tweaks behind these options are the device's: the choice is kept.
    public static void FixAlarmBug()
    {
      // Only the stored choice changes here.
      SetReg("FixAlarmBug", true);
    }

    public static void UnFixAlarmBug()
    {
      SetReg("FixAlarmBug", false);
    }

    public static void S2U2Exception()
    {
      SetReg("S2U2Exception", Variables.S2U2Exception);
    }
    #endregion

    public static string GetXMLValue(string line, string value)
    {
      // Plain text work, not XML parsing: trims the line and removes the opening and closing tag,
      // so "<Transparency>85</Transparency>" gives "85" and any other text on the line stays.
      return line.Trim().Replace(String.Format("<{0}>", value), "").Replace(String.Format("</{0}>", value), "");
    }

    // Load Colors for Form (Settings)
    public static void LoadColors()
    {
      // These defaults stand when the skin has no settings.xml or a value is missing from it; -1
      // marks a start color part as unset.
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
            // Replace changes the line only if it holds the name, so this tests for it; the first
            // name found wins, so each line sets at most one value.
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
      // The Default copies keep the skin's colors beside the working ones.
      Variables.DefaultBGColor = Variables.BGColor;
      Variables.DefaultFGColor = Variables.FGColor;
      // Unless all three start parts were given, the start color follows the foreground color.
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
      // Seven fixed dates falling on Monday through Sunday, so ToString("ddd") gives each
      // weekday's abbreviation in the current culture.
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

      // Abbreviations are cut to at most three characters to fit where the codes stood.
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

      // The two-letter English codes are replaced in this order; in a culture whose abbreviations
      // differ, "Tu" becomes that culture's name for Tuesday.
      return s.Replace("Mo", mo).Replace("Tu", tu).Replace("We", we).Replace("Th", th).Replace("Fr", fr).Replace("Sa", sa).Replace("Su", su);
    } // LocalizeWeekdays

    public static int ScX(int x)
    {
      // no scaling since width doesnt change
      return (int)(x);
    } // ScX

    public static int ScY(int y)
    {
      // Heights scale by Variables.RatRat and round to nearest: 1.25 and 30 give 37.5 + 0.5 = 38.
      return (int)(Variables.RatRat * y + 0.5);
    } // ScY

    public static Alarm GetAlarm(long Id)
    {
      // A new Alarm's values are the defaults; when the key is missing or cannot be opened that
      // Alarm comes back without its ID set.
      Alarm nAlarm = new Alarm();

      Microsoft.Win32.RegistryKey key;

      try
      {
        key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\syvarel\G-Alarm\" + Convert.ToString(Id), true);
        if (key == null)
          return nAlarm;
      }
      catch
      {
        return nAlarm;
      }

      nAlarm.ID = Id;

      // Each read passes the field's current value as default and picks the overload by the
      // field's type, so the stored kind must match: bools and doubles as text, ints and longs as
      // integer values.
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
      nAlarm.VibrateDelay = Functions.GetAlReg(Id, "VibrateDelay", nAlarm.VibrateDelay);
      nAlarm.Maths = Functions.GetAlReg(Id, "Maths", nAlarm.Maths);
      nAlarm.NoMazeAfterSnooze = Functions.GetAlReg(Id, "NoMazeAfterSnooze", nAlarm.NoMazeAfterSnooze);
      nAlarm.RepeatMinutes = Functions.GetAlReg(Id, "RepeatMinutes", nAlarm.RepeatMinutes);
      nAlarm.RepeatTimes = Functions.GetAlReg(Id, "RepeatTimes", nAlarm.RepeatTimes);
      nAlarm.AlarmType = Functions.GetAlReg(Id, "AlarmType", nAlarm.AlarmType);

      // OneTime is stored as text "year.month.day.hour.minute.second" and split on '.' into the
      // six parts of a local DateTime; the fixed default stands when the value is missing.
      string s = Functions.GetAlReg(Id, "OneTime", "1984.06.04.16.23.0");
      string[] ths = s.Split('.');
      nAlarm.OneTime = new DateTime(Convert.ToInt32(ths[0]), Convert.ToInt32(ths[1]), Convert.ToInt32(ths[2]), Convert.ToInt32(ths[3]), Convert.ToInt32(ths[4]), Convert.ToInt32(ths[5]), DateTimeKind.Local);

      nAlarm.DeleteAfterExecution = Functions.GetAlReg(Id, "DeleteAfterExecution", nAlarm.DeleteAfterExecution);
      nAlarm.AutoSnooze = Functions.GetAlReg(Id, "AutoSnooze", nAlarm.AutoSnooze);
      nAlarm.Every = Functions.GetAlReg(Id, "Every", nAlarm.Every);
      nAlarm.FadeInDuration = Functions.GetAlReg(Id, "FadeInDuration", nAlarm.FadeInDuration);
      nAlarm.SnoozeMode = Functions.GetAlReg(Id, "SnoozeMode", nAlarm.SnoozeMode);
      // The registry names here, "SnoozeDecrease" and "SnoozeRandom", differ from the field names,
      // so any writer must use the same names.
      nAlarm.DecreaseSnooze = Functions.GetAlReg(Id, "SnoozeDecrease", nAlarm.DecreaseSnooze);
      nAlarm.RandomMinSnooze = Functions.GetAlReg(Id, "SnoozeRandom", nAlarm.RandomMinSnooze);
      nAlarm.MazesNumber = Functions.GetAlReg(Id, "MazesNumber", nAlarm.MazesNumber);
      // PreAmp is stored negated: the default is negated before the read and the result negated
      // back, so a stored 6 gives -6.
      nAlarm.PreAmp = -1 * Functions.GetAlReg(Id, "PreAmp", -1 * nAlarm.PreAmp);
      nAlarm.Program = Functions.GetAlReg(Id, "Program", nAlarm.Program);
      nAlarm.ProgramPath = Functions.GetAlReg(Id, "ProgramPath", nAlarm.ProgramPath);
      nAlarm.ProgramArg = Functions.GetAlReg(Id, "ProgramArg", nAlarm.ProgramArg);
      nAlarm.Pause = Functions.GetAlReg(Id, "Pause", nAlarm.Pause);
      nAlarm.LastExecution = Functions.GetAlReg(Id, "LastExecution", nAlarm.LastExecution);
      
      return nAlarm;
    }
  } // class

} // Namesspace
