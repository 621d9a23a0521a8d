// Stand-in for the device's notification database (CeSetUserNotificationEx and its kin) that
// GAlarmReload registers its wakeups in. The database can't be had off the device, so the entries
// are kept in notifications.txt beside the programs, one notification a line:
// handle, type, start time, application, arguments (tab-separated).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace GAlarmReload
{
    public class ReloadFunctions
    {
        public enum NotificationType { Event = 1, Time = 2, Period = 3, ClassicTime = 4 }

        public class SystemTime
        {
            private DateTime time;

            public SystemTime(short year, short month, short day, short hour, short minute, short second)
            {
                time = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Local);
            }

            public static explicit operator DateTime(SystemTime st)
            {
                return st.time;
            }
        }

        public class UserNotificationTrigger
        {
            public NotificationType Type;
            public string Application;
            public string Arguments;
            public DateTime StartTime;
        }

        public class UserNotification
        {
        }

        public class UserNotificationInfoHeader
        {
            public int Handle;
            public UserNotificationTrigger UserNotificationTrigger;
        }

        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        public static string StartupPath
        {
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        private static string DatabaseFile
        {
            get { return Path.Combine(StartupPath, "notifications.txt"); }
        }

        private static List<UserNotificationInfoHeader> Read()
        {
            List<UserNotificationInfoHeader> list = new List<UserNotificationInfoHeader>();
            if (!File.Exists(DatabaseFile))
                return list;
            foreach (string line in File.ReadAllLines(DatabaseFile))
            {
                string[] f = line.Split('\t');
                if (f.Length < 5)
                    continue;
                UserNotificationInfoHeader info = new UserNotificationInfoHeader();
                info.Handle = Convert.ToInt32(f[0]);
                info.UserNotificationTrigger = new UserNotificationTrigger();
                info.UserNotificationTrigger.Type = (NotificationType)Convert.ToInt32(f[1]);
                info.UserNotificationTrigger.StartTime = DateTime.ParseExact(f[2], TimeFormat, CultureInfo.InvariantCulture);
                info.UserNotificationTrigger.Application = f[3];
                info.UserNotificationTrigger.Arguments = f[4];
                list.Add(info);
            }
            return list;
        }

        private static void Write(List<UserNotificationInfoHeader> list)
        {
            List<string> lines = new List<string>();
            foreach (UserNotificationInfoHeader info in list)
            {
                UserNotificationTrigger t = info.UserNotificationTrigger;
                lines.Add(info.Handle + "\t" + (int)t.Type + "\t" + t.StartTime.ToString(TimeFormat, CultureInfo.InvariantCulture) + "\t" + t.Application + "\t" + t.Arguments);
            }
            File.WriteAllLines(DatabaseFile, lines.ToArray());
        }

        public static int[] GetUserNotificationHandles()
        {
            return Read().ConvertAll(info => info.Handle).ToArray();
        }

        public static UserNotificationInfoHeader GetUserNotification(int handle)
        {
            return Read().Find(info => info.Handle == handle);
        }

        public static bool ClearUserNotification(int handle)
        {
            List<UserNotificationInfoHeader> list = Read();
            bool removed = list.RemoveAll(info => info.Handle == handle) > 0;
            Write(list);
            return removed;
        }

        /// <summary>
        /// The stub ignores the notification argument and keeps only the trigger, whereas the
        /// device's CeSetUserNotificationEx also stores the user notification passed with it. A
        /// handle here is one past the largest stored handle, or 1 when none is stored: handles 1
        /// and 4 give 5.
        /// </summary>
        public static int SetUserNotification(UserNotificationTrigger trigger, UserNotification notification)
        {
            List<UserNotificationInfoHeader> list = Read();
            UserNotificationInfoHeader info = new UserNotificationInfoHeader();
            info.Handle = 1;
            foreach (UserNotificationInfoHeader other in list)
                info.Handle = Math.Max(info.Handle, other.Handle + 1);
            info.UserNotificationTrigger = trigger;
            list.Add(info);
            Write(list);
            return info.Handle;
        }
    }
}
