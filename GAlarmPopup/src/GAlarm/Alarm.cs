using System;

namespace GAlarm
{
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
}
