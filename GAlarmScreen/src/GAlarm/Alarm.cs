/*
 * Holds one alarm's settings as public fields with defaults, and orders alarms by Description so
 * that a sorted list of them follows that text.
 */
using System;

namespace GAlarm
{
    public class Alarm : IComparable
    {
        public long ID;
        public int AlarmType;
        public string Weekdays = "";
        public Boolean Active= true;
        public string Description = "";
        public string Playlist = "";
        public Boolean Random= true;
        public bool Program;
        public string ProgramPath = "";
        public string ProgramArg = "";
        public string LastExecution = "";
        /// <summary>
        /// Evaluated when each Alarm is created, so the default one-time date is one day after that
        /// moment.
        /// </summary>
        public DateTime OneTime = GAlarm.Functions.Now().AddDays(1.0);
        public string StartTime = "08:00:00";
        public int Snooze = 180;
        public int Volume = 60;
        public Boolean FadeIn = true;

        public Boolean ForceVolume = true;
        public Boolean Vibrate = true;
        public Boolean Labyrinth;
        public Boolean Maths;
        public Boolean NoMazeAfterSnooze;
        public int VibrateDelay = 20;
        public int Pause;
        public Boolean DeleteAfterExecution= true;
        public int Every = 2;
        public int FadeInDuration = 20;
        public int RepeatMinutes;
        public int RepeatTimes;
        public int DecreaseSnooze = 50;
        public int AutoSnooze;
        public int RandomMinSnooze = 30;
        public int SnoozeMode;
        public bool ConfirmClose;
        public int ConfirmCloseMode;
        public bool ConfirmSnooze;
        public int ConfirmSnoozeMode;
        public int MazesNumber = 1;
        public int PreAmp= -32;
        public Alarm()
        {
        }

        /// <summary>
        /// Orders by a culture-sensitive string comparison of the two descriptions. A null argument
        /// is not an Alarm, so it also throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Alarm)
            {
                Alarm temp = (Alarm)obj;
                return this.Description.CompareTo(temp.Description);
            }
            throw new ArgumentException("object is not an alarm");
        }
    }
}
