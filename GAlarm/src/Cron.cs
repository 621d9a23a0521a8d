/*
 * Computes the next time a five-field cron-style schedule (minute, hour, day of month, month,
 * weekday) fires. ConvertValue expands each field into a plain comma list of numbers.
 * NextExecution then tests a start time against these lists from month down to minute, recursing
 * with a later start whenever one field fails. Values are compared as strings against the DateTime
 * parts.
 */
namespace GAlarm
{
    using System;

    internal class Cron
    {
        private static bool IsInt(string t)
        {
            try
            {
                Convert.ToInt32(t);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Expands one field: "1-10/3" becomes "1,4,7,10" and "mon-fri" becomes "1,2,3,4,5". Single
        /// values pass through unchanged, and any parse error returns "".
        /// </summary>
        public static string ConvertValue(string v)
        {
            string converted;
            try
            {
                // Spaces are removed and the text is lower-cased before month names, then weekday
                // names, are replaced by numbers.
                v = v.Replace(" ", "").Trim();
                v = v.ToLower().Replace("jan", "1").Replace("feb", "2").Replace("mar", "3").Replace("apr", "4").Replace("may", "5").Replace("jun", "6").Replace("jul", "7").Replace("aug", "8").Replace("sep", "9").Replace("oct", "10").Replace("nov", "11").Replace("dec", "12");
                v = v.Replace("sun", "0").Replace("mon", "1").Replace("tue", "2").Replace("wed", "3").Replace("thu", "4").Replace("fri", "5").Replace("sat", "6");
                char[] separator = new char[] { ',' };
                string[] parts = v.Split(separator);
                string result = "";
                foreach (string part in parts)
                {
                    string expanded = "";
                    // A step needs an explicit range: "5/10" has no '-', so the Substring call
                    // throws and the whole field becomes "".
                    if (part.IndexOf("/") > -1)
                    {
                        string range = part.Substring(0, part.IndexOf("/"));
                        int step = Convert.ToInt32(part.Substring(part.IndexOf("/") + 1));
                        int from = Convert.ToInt32(range.Substring(0, range.IndexOf("-")));
                        int to = Convert.ToInt32(range.Substring(range.IndexOf("-") + 1));
                        for (int value = from; value <= to; value += step)
                        {
                            expanded = expanded + value.ToString() + ",";
                        }
                    }
                    else if (part.IndexOf("-") > -1)
                    {
                        int from = Convert.ToInt32(part.Substring(0, part.IndexOf("-")));
                        int to = Convert.ToInt32(part.Substring(part.IndexOf("-") + 1));
                        for (int i = from; i <= to; i++)
                        {
                            expanded = expanded + i.ToString() + ",";
                        }
                    }
                    else
                    {
                        expanded = expanded + part + ",";
                    }
                    result = result + expanded;
                }
                // Each part ends with a comma, so only the final one is cut.
                if (result.EndsWith(","))
                {
                    result = result.Substring(0, result.Length - 1);
                }
                converted = result.Trim();
            }
            catch
            {
                converted = "";
            }
            return converted;
        }

        /// <summary>
        /// Sets Next to the earliest matching minute at or after Now, but not earlier than two
        /// minutes from the current local time. Next is left untouched when false is returned.
        /// </summary>
        public static bool NextExecution(string T, DateTime Now, ref DateTime Next)
        {
            // Seconds are dropped so every candidate falls on a whole minute.
            Now = Now.AddSeconds((double)(Now.Second * -1));
            DateTime time = DateTime.UtcNow.ToLocalTime();
            // A start earlier than two minutes from now is moved to now + 2 minutes. At 10:00:30,
            // a request for 09:00 starts the search at 10:02.
            if (time.AddMinutes(2.0) >= Now)
            {
                Now = DateTime.UtcNow.ToLocalTime().AddMinutes(2.0);
                Now = Now.AddSeconds((double)(Now.Second * -1));
            }
            string expression = T.Trim();
            char[] separator = new char[] { ' ' };
            // Fields must be separated by single spaces; a double space makes an empty field and
            // the expression is rejected.
            string[] fields = expression.Split(separator);
            if (fields.Length != 5)
            {
                return false;
            }
            foreach (string field in fields)
            {
                if (field.Trim().Length < 1)
                {
                    return false;
                }
            }
            // Wildcards become full ranges before expansion. Day 0 in "0-31" never matches, and
            // weekday 7 is folded into 0, the number DayOfWeek gives Sunday.
            string minutes = ConvertValue(fields[0].Replace("*", "0-59"));
            string hours = ConvertValue(fields[1].Replace("*", "0-23"));
            string days = ConvertValue(fields[2].Replace("*", "0-31"));
            string months = ConvertValue(fields[3].Replace("*", "1-12"));
            string weekdays = ConvertValue(fields[4].Replace("*", "0-6")).Replace("7", "0");
            if ((((minutes == "") || (hours == "")) || ((days == "") || (months == ""))) || (weekdays == ""))
            {
                return false;
            }
            // A month miss restarts the search at midnight on the first of the next month.
            bool found = false;
            separator = new char[] { ',' };
            string[] values = months.Split(separator);
            foreach (string value in values)
            {
                if (value == Now.Month.ToString())
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                Now = Now.AddMonths(1);
                return NextExecution(T, new DateTime(Now.Year, Now.Month, 1, 0, 0, 0), ref Next);
            }
            found = false;
            separator = new char[] { ',' };
            values = days.Split(separator);
            foreach (string value in values)
            {
                if (value == Now.Day.ToString())
                {
                    found = true;
                    break;
                }
            }
            // Day of month and weekday must both match, and a miss in either restarts the search
            // at the next midnight.
            if (!found)
            {
                Now = Now.AddDays(1.0);
                return NextExecution(T, new DateTime(Now.Year, Now.Month, Now.Day, 0, 0, 0), ref Next);
            }
            found = false;
            separator = new char[] { ',' };
            values = weekdays.Split(separator);
            foreach (string value in values)
            {
                if (value == Convert.ToInt32(Now.DayOfWeek).ToString())
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                Now = Now.AddDays(1.0);
                return NextExecution(T, new DateTime(Now.Year, Now.Month, Now.Day, 0, 0, 0), ref Next);
            }
            found = false;
            separator = new char[] { ',' };
            values = hours.Split(separator);
            foreach (string value in values)
            {
                if (value == Now.Hour.ToString())
                {
                    found = true;
                    break;
                }
            }
            // An hour miss moves to the start of the next hour, and a minute miss moves to the
            // next minute.
            if (!found)
            {
                Now = Now.AddHours(1.0);
                return NextExecution(T, new DateTime(Now.Year, Now.Month, Now.Day, Now.Hour, 0, 0), ref Next);
            }
            found = false;
            separator = new char[] { ',' };
            values = minutes.Split(separator);
            foreach (string value in values)
            {
                if (value == Now.Minute.ToString())
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                return NextExecution(T, Now.AddMinutes(1.0), ref Next);
            }
            // For "30 8 * * 1" starting on a Sunday, the weekday fails until Monday 00:00, the
            // hour steps to 08:00, and the minute then steps one at a time up to 08:30, which is
            // returned.
            Next = Now;
            return true;
        }
    }
}
