/*
 * Rewrites the alarm list kept in alarms.xml under Functions.StartupPath, adding, replacing or
 * removing one alarm per call. AddAlarm first reads the existing file into Alarm objects. It
 * leaves out the alarm whose ID equals EditId, drops one-shot alarms whose time has passed and
 * were set to be deleted, and tracks the highest other ID. It then gives the incoming alarm an ID
 * if needed, appends it unless Remove is true, and writes the whole list to alarms.xml.new before
 * copying that over alarms.xml. Each saved alarm also gets two display lines, PluginFirstLine and
 * PluginSecondLine, built from its type, time and description.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;


namespace GAlarm
{
    /// <summary>
    /// Has no fields and keeps no state between calls; everything known about existing alarms comes
    /// from rereading the file on each call.
    /// </summary>
    class AlarmWriter
    {
     
        /// <summary>
        /// EditId names the stored alarm to leave out of the rewrite (-1 for none). With Remove
        /// false, AddAlarm takes that alarm's place; with Remove true, that alarm is simply
        /// deleted. AddAlarm.ID may be overwritten, so the caller can read the assigned ID from the
        /// object afterward.
        /// </summary>
        public static bool AddAlarm(Alarm AddAlarm, long EditId, bool Remove)
        {                      

            //Get the last alarm ID
            Alarm Alarm = new Alarm();//Temporary alarm

            // Alarms to write back, in file order; the added alarm is appended last, so an edited
            // alarm moves to the end of the file.
            ArrayList ReWrite = new ArrayList();

            // Stays 0 when the file is missing or holds no other alarms, so the first alarm ever
            // saved gets ID 1.
            long LastId = 0;

            System.Xml.XmlTextReader ListReader; 
            
            //Load all the already present alarms
            if (File.Exists(Functions.StartupPath + "\\alarms.xml"))
            {
               	
                // The reading phase sits outside the try below: a malformed number, boolean or
                // date in the file throws to the caller instead of producing false.
                ListReader = new XmlTextReader(Functions.StartupPath + "\\alarms.xml");
                // A null resolver stops the reader from fetching any external DTD or entity
                // referenced by the file.
                ListReader.XmlResolver = null;

                while (ListReader.Read())
                {
                    // A fresh object at each Alarm start tag keeps values of the previous alarm
                    // from carrying over; the checks below match child elements by tag name only.
                    if (ListReader.NodeType == XmlNodeType.Element && ListReader.Name == "Alarm")
                    {
                        //Start a new alarm
                        Alarm = new Alarm();
                    }
                    //check name of the open element
                    if (ListReader.Name == "ID")
                    {
                        //Load the ID
                        Alarm.ID = Convert.ToInt64(ListReader.ReadString());
                        // IDs are counted before any filtering. With stored IDs 1, 2 and 5, where
                        // 5 is an expired one-shot alarm, 5 is still counted, so a new alarm gets
                        // 6. With EditId 5, LastId ends at 2 instead.
                        if (LastId < Alarm.ID && Alarm.ID != EditId)
                        {
                            LastId = Alarm.ID;
                        }
                    }
                    if (ListReader.Name == "Active")
                    {
                        Alarm.Active = Convert.ToBoolean(ListReader.ReadString());
                    }
                    if (ListReader.Name == "StartTime")
                    {
                        Alarm.StartTime = ListReader.ReadString();
                    }
                    if (ListReader.Name == "Weekdays")
                    {
                        Alarm.Weekdays = ListReader.ReadString();
                    }
                    if (ListReader.Name == "Description")
                    {
                        Alarm.Description = ListReader.ReadString();
                    }
                    if (ListReader.Name == "Playlist")
                    {
                        Alarm.Playlist = ListReader.ReadString();
                    }
                    if (ListReader.Name == "Random")
                    {
                        Alarm.Random = ListReader.ReadString();
                    }
                    if (ListReader.Name == "Snooze")
                    {
                        Alarm.Snooze = Convert.ToInt64(ListReader.ReadString());
                    }
                    if (ListReader.Name == "Volume")
                    {
                        Alarm.Volume = Convert.ToInt32(ListReader.ReadString());
                    }
                    if (ListReader.Name == "FadeIn")
                    {
                        Alarm.FadeIn = ListReader.ReadString();
                    }
                    if (ListReader.Name == "Labyrinth")
                    {
                        Alarm.Labyrinth = ListReader.ReadString();
                    }	
                    if (ListReader.Name == "ForceVolume")
                    {
                        Alarm.ForceVolume = Convert.ToBoolean(ListReader.ReadString());
                    }
                    if (ListReader.Name == "ConfirmAlarm")
                    {
                        Alarm.ConfirmAlarm = Convert.ToBoolean(ListReader.ReadString());
                    }
                    if (ListReader.Name == "Vibrate")
                    {
                        Alarm.Vibrate = Convert.ToBoolean(ListReader.ReadString());
                    }
                    if (ListReader.Name == "Maths")
                    {
                        Alarm.Maths = Convert.ToBoolean(ListReader.ReadString());
                    }
                    if (ListReader.Name == "NoMazeAfterSnooze")
                    {
                        Alarm.NoMazeAfterSnooze = Convert.ToBoolean(ListReader.ReadString());
                    }
                    if (ListReader.Name == "RepeatMinutes")
                    {
                        Alarm.RepeatMinutes = Convert.ToInt32(ListReader.ReadString());
                    }
                    if (ListReader.Name == "RepeatTimes")
                    {
                        Alarm.RepeatTimes = Convert.ToInt32(ListReader.ReadString());
                    }
                    if (ListReader.Name == "AlarmType")
                    {
                        Alarm.AlarmType = Convert.ToInt32(ListReader.ReadString());
                    }
                    if (ListReader.Name == "OneTime")
                    {
                        //Load the time
                        string[] Date;

                        // OneTime is stored as six dot-separated integers, year, month, day, hour,
                        // minute and second, in the form the writer builds below; fewer than six
                        // parts makes the indexing on the next line throw.
                        Date = ListReader.ReadString().Split(Convert.ToChar("."));

                        // Kind is set to Local, so the rebuilt value is handled as local clock
                        // time.
                        Alarm.OneTime = new DateTime(Convert.ToInt32(Date[0]), Convert.ToInt32(Date[1]), Convert.ToInt32(Date[2]), Convert.ToInt32(Date[3]), Convert.ToInt32(Date[4]), Convert.ToInt32(Date[5]), DateTimeKind.Local);                        
                    }
                    if (ListReader.Name == "DeleteAfterExecution")
                    {
                        Alarm.DeleteAfterExecution = Convert.ToBoolean(ListReader.ReadString());
                    }
                    if (ListReader.Name == "AutoSnooze")
                    {
                        Alarm.AutoSnooze = Convert.ToInt32(ListReader.ReadString());
                    }
                    if (ListReader.Name == "Every")
                    {
                        Alarm.Every =  Convert.ToInt32(ListReader.ReadString());
                    }
                    if (ListReader.Name == "FadeInDuration")
                    {
                        Alarm.FadeInDuration = Convert.ToInt32(ListReader.ReadString());
                    }
                    if (ListReader.Name == "SnoozeMode")
                    {
                        Alarm.SnoozeMode = Convert.ToInt32(ListReader.ReadString());
                    }
                    if (ListReader.Name == "SnoozeDecrease")
                    {
                        // The tag SnoozeDecrease feeds DecreaseSnooze, and SnoozeRandom below
                        // feeds RandomMinSnooze; the writer uses the same tags, so renaming a tag
                        // on one side only would lose the value on the next load.
                        Alarm.DecreaseSnooze = Convert.ToInt32(ListReader.ReadString());
                    }
	                if (ListReader.Name == "SnoozeRandom")
	                {
		                Alarm.RandomMinSnooze = Convert.ToInt32(ListReader.ReadString());
	                }
                    if (ListReader.Name == "MazesNumber")
                    {
                        Alarm.MazesNumber = Convert.ToInt32(ListReader.ReadString());
                    }
                    if (ListReader.Name == "PreAmp")
                    {
                        Alarm.PreAmp = Convert.ToInt32(ListReader.ReadString());
                    }

                    //Check if the element is closed
                    if (ListReader.NodeType == XmlNodeType.EndElement && ListReader.Name == "Alarm" && Alarm.ID > 0)
                    {
                        //Make sure we're not editing this alarm
                        if (Alarm.ID != EditId)
                        {
                            //Oneshot alarm
                            if (Alarm.AlarmType == 1 && Alarm.DeleteAfterExecution)
                            {
                                // Only type 1 alarms with DeleteAfterExecution are pruned, and
                                // only once their time is at or before now; every other alarm is
                                // kept whatever its date.
                                if (Alarm.OneTime > Functions.Now())
                                {
                                    //Add it only if it's set for the future
                                    ReWrite.Add(Alarm);
                                }
                            }
                            else
                            {
                                //Add the alarm to the list of saved alarms
                                ReWrite.Add(Alarm);    
                            }
                        }
                        //Create a new alarm
                        Alarm = new Alarm();
                    }
                }
                

                ListReader.Close();
            }

            //if we're editing, let's keep the same number
            if(EditId == -1 || AddAlarm.ID == -1)
            {
                // A new alarm (EditId -1), or one passed with ID -1, gets the next number after
                // LastId; otherwise the alarm keeps the ID it carries. Example: stored IDs 1, 2
                // and 5, EditId 5 and AddAlarm.ID -1 give ID 3.
                AddAlarm.ID = LastId + 1;
            }
            
            // With Remove true, nothing replaces the alarm left out by EditId, so the call deletes
            // it; AddAlarm may still receive an ID but is not written.
            if(Remove == false)
            {
                //Add the new alarm to the list
                ReWrite.Add(AddAlarm);
            }            

            XmlWriter AddWriter = null; 

            try
            {

                XmlWriterSettings AddSettings = new XmlWriterSettings();
           
                // Three spaces per nesting level keep the file readable by hand.
                AddSettings.Indent = true;
                AddSettings.IndentChars = ("   ");
                AddSettings.ConformanceLevel = ConformanceLevel.Auto;
       
                
                // The list is written to alarms.xml.new first, so that alarms.xml keeps every
                // alarm until the new list is complete.
                AddWriter = XmlTextWriter.Create(Functions.StartupPath + "\\alarms.xml.new", AddSettings);
                
                // A single GAlarm root wraps all alarms; the reader ignores it and reacts only to
                // Alarm and its child tags.
                AddWriter.WriteStartElement("GAlarm");
                
                
                // When ReWrite is empty, as after removing the only alarm, the file still gets an
                // empty GAlarm root.
                foreach (Alarm CheckAlarm in ReWrite)
                {
                    AddWriter.WriteStartElement("Alarm");

                    // Children are written in a different order from the read checks, which the
                    // reader allows because it matches each child by name, not by position.
                    AddWriter.WriteElementString("ID", Convert.ToString(CheckAlarm.ID));
                    AddWriter.WriteElementString("Active", Convert.ToString(CheckAlarm.Active));
                    AddWriter.WriteElementString("Description", CheckAlarm.Description);
                    AddWriter.WriteElementString("AlarmType", Convert.ToString(CheckAlarm.AlarmType));
                    // Plain integer concatenation gives no leading zeros, so month 3 is written as
                    // 3; the reader splits on dots and converts each part back to an integer.
                    string AddDate = CheckAlarm.OneTime.Year + "." + CheckAlarm.OneTime.Month + "." + CheckAlarm.OneTime.Day + "." + CheckAlarm.OneTime.Hour + "." + CheckAlarm.OneTime.Minute + "." + CheckAlarm.OneTime.Second;
                    AddWriter.WriteElementString("OneTime", AddDate);                    
                    AddWriter.WriteElementString("Weekdays", CheckAlarm.Weekdays);
                    AddWriter.WriteElementString("StartTime", CheckAlarm.StartTime);
                    AddWriter.WriteElementString("Playlist", CheckAlarm.Playlist);
                    AddWriter.WriteElementString("Random", CheckAlarm.Random);
                    AddWriter.WriteElementString("Snooze", Convert.ToString(CheckAlarm.Snooze));
                    AddWriter.WriteElementString("Volume", Convert.ToString(CheckAlarm.Volume));
                    AddWriter.WriteElementString("FadeIn", CheckAlarm.FadeIn);
                    AddWriter.WriteElementString("Labyrinth", CheckAlarm.Labyrinth);
                    AddWriter.WriteElementString("ForceVolume", Convert.ToString(CheckAlarm.ForceVolume));
                    AddWriter.WriteElementString("ConfirmAlarm", Convert.ToString(CheckAlarm.ConfirmAlarm));
                    AddWriter.WriteElementString("Vibrate", Convert.ToString(CheckAlarm.Vibrate));
                    AddWriter.WriteElementString("Maths", Convert.ToString(CheckAlarm.Maths));
                    AddWriter.WriteElementString("NoMazeAfterSnooze", Convert.ToString(CheckAlarm.NoMazeAfterSnooze));
                    AddWriter.WriteElementString("RepeatMinutes", Convert.ToString(CheckAlarm.RepeatMinutes));
                    AddWriter.WriteElementString("RepeatTimes", Convert.ToString(CheckAlarm.RepeatTimes));
                    AddWriter.WriteElementString("DeleteAfterExecution", Convert.ToString(CheckAlarm.DeleteAfterExecution));
                    AddWriter.WriteElementString("Every", Convert.ToString(CheckAlarm.Every));
                    AddWriter.WriteElementString("AutoSnooze", Convert.ToString(CheckAlarm.AutoSnooze));
                    AddWriter.WriteElementString("FadeInDuration", Convert.ToString(CheckAlarm.FadeInDuration));
                    AddWriter.WriteElementString("SnoozeMode", Convert.ToString(CheckAlarm.SnoozeMode));
                    AddWriter.WriteElementString("SnoozeDecrease", Convert.ToString(CheckAlarm.DecreaseSnooze));
                    AddWriter.WriteElementString("SnoozeRandom", Convert.ToString(CheckAlarm.RandomMinSnooze));
                    AddWriter.WriteElementString("MazesNumber", Convert.ToString(CheckAlarm.MazesNumber));
                    AddWriter.WriteElementString("PreAmp", Convert.ToString(CheckAlarm.PreAmp));

			                        


			        //Other informations for plugins
			        if(CheckAlarm.AlarmType == 0 || CheckAlarm.AlarmType == 2)
			        {

           
				        // For types 0 and 2 the display time comes from StartTime; the year, month
				        // and day taken from Now only make a valid DateTime so the time can be
				        // formatted with Variables.TimeFormat.
				        string[] WriterPluginTime;				
				
				        // StartTime must have three colon-separated parts, hours, minutes and
				        // seconds, or the indexing below throws. That throw is caught and the
				        // method returns false, leaving alarms.xml as it was.
				        WriterPluginTime = CheckAlarm.StartTime.Split(Convert.ToChar(":"));

				        DateTime WriterPluginDateTime = Functions.Now();

				        //Create a date object with the full date
				        DateTime PluginTime =  new DateTime(WriterPluginDateTime.Year, Functions.Now().Month, Functions.Now().Day, Convert.ToInt32(WriterPluginTime[0]), Convert.ToInt32(WriterPluginTime[1]), Convert.ToInt32(WriterPluginTime[2]), DateTimeKind.Local);

				        // First display line: the description, one space, then the formatted time.
				        // The second line is the weekday list passed through
				        // Functions.LocalizeWeekdays.
				        String PluginLine = CheckAlarm.Description + " " + PluginTime.ToString(Variables.TimeFormat);
				

				        AddWriter.WriteElementString("PluginFirstLine", PluginLine);

				        AddWriter.WriteElementString("PluginSecondLine", Functions.LocalizeWeekdays(CheckAlarm.Weekdays));

	
			        }

			        //Weekly alarm
			        else if(CheckAlarm.AlarmType == 3)
			        {

           
				        // Type 3 builds the same first line as types 0 and 2; only the second line
				        // differs.
				        string[] WriterPluginTime;				
				
				        WriterPluginTime = CheckAlarm.StartTime.Split(Convert.ToChar(":"));

				        DateTime WriterPluginDateTime = Functions.Now();

				        //Create a date object with the full date
				        DateTime PluginTime =  new DateTime(WriterPluginDateTime.Year, Functions.Now().Month, Functions.Now().Day, Convert.ToInt32(WriterPluginTime[0]), Convert.ToInt32(WriterPluginTime[1]), Convert.ToInt32(WriterPluginTime[2]), DateTimeKind.Local);

				        String PluginLine = CheckAlarm.Description + " " + PluginTime.ToString(Variables.TimeFormat);
				

				        AddWriter.WriteElementString("PluginFirstLine", PluginLine);

				        string WeeklyLine = "Every |EVERY| weeks on |WEEKDAY|";
				        // Entry 85 of the language table, when present and non-empty, replaces the
				        // built-in English template; either text is filled in only where it holds
				        // the |EVERY| and |WEEKDAY| markers.
				        if(Variables.Languages[85] != null && Variables.Languages[85].Length > 0)
				        {
					        WeeklyLine = Variables.Languages[85];
				        }
                        // |EVERY| becomes the week interval and |WEEKDAY| the full day name of
                        // OneTime in the current culture, so with Every 2 the default template
                        // reads "Every 2 weeks on" followed by that day name.
                        AddWriter.WriteElementString("PluginSecondLine", WeeklyLine.Replace("|EVERY|", Convert.ToString(CheckAlarm.Every)).Replace("|WEEKDAY|", CheckAlarm.OneTime.ToString("dddd")));
			        }
			        else if(CheckAlarm.AlarmType == 1)
			        {
                        DateTime PluginTime = CheckAlarm.OneTime;
                        // Short date, a space, then the time formatted with Variables.TimeFormat.
                        string PluginDateTime = CheckAlarm.OneTime.ToShortDateString() + " " + PluginTime.ToString(Variables.TimeFormat);

                        // Removing the short date leaves the space and the time, so the first line
                        // reads like that of the other types: description, space, time. The second
                        // line keeps the date and time together.
                        AddWriter.WriteElementString("PluginFirstLine", CheckAlarm.Description + PluginDateTime.Replace(CheckAlarm.OneTime.ToShortDateString(), ""));
                        AddWriter.WriteElementString("PluginSecondLine", PluginDateTime);
			        }
                
                    // Closes this Alarm element; alarm types other than 0 to 3 get no plugin lines
                    // at all.
                    AddWriter.WriteEndElement();
                }
                AddWriter.WriteEndElement();


                // Close flushes the writer and releases the file; only the finished list
                // replaces alarms.xml. The catch below still closes the writer.
                AddWriter.Close();
                // Copy with overwrite replaces alarms.xml, then the temporary file is removed; if
                // Copy throws, alarms.xml.new stays on disk and the method returns false.
                File.Copy(Functions.StartupPath + "\\alarms.xml.new", Functions.StartupPath + "\\alarms.xml", true);
                File.Delete(Functions.StartupPath + "\\alarms.xml.new");
            }
            catch (Exception Add)
            {
                // Any exception during writing is reported to the caller only as false, with
                // alarms.xml unchanged.
                if (AddWriter != null) AddWriter.Close();
                // Any partly written alarms.xml.new is left behind; the next call recreates that
                // file from scratch.
                return false;
            }
            // True means alarms.xml now holds ReWrite, with AddAlarm and its assigned ID included
            // unless Remove was set.
            return true;            
        }

    }
}
