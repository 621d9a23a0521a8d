/*
 * Saves and restores the settings of an alarm edited in frmAddAlarm, and drives the form's
 * playlist, volume, time and weekday controls. When the form closes without Cancel set, the input
 * is validated first. SaveAlarm then scans alarms.xml for the highest ID among the other alarms,
 * builds an Alarm from the controls with the next ID, writes it to lastalarm.xml through
 * SaveLastAlarm, and returns the result of AlarmWriter.AddAlarm. LoadLastAlarm reads lastalarm.xml
 * back into the same controls, so the element names written and read must stay in step. The time
 * buttons step cmbTime, and its change handler keeps the one-time date on the next occurrence of
 * that time while DateSeen is false.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using System.Collections;

namespace GAlarm
{
    public partial class frmAddAlarm : Form
    {
        /// <summary>
        /// Returns whatever AlarmWriter.AddAlarm reports for the alarm built here. It passes -1 as
        /// the second argument for a new alarm and the edited AlarmID otherwise. The closing
        /// handler treats false as a failed save and keeps the form open. Any Convert call that
        /// meets a malformed value in alarms.xml throws out of this method, because the reading
        /// loop has no try block.
        /// </summary>
        private bool SaveAlarm()
        {
            //Alarm being read or created
            Alarm oldAlarm = new Alarm();
            ///<summary>Create Alarm array</summary>
            ArrayList al = new ArrayList();
            ///<summary>Highest ID of the other alarms</summary>
            long lastAID = 0;

            //Read existing alarms
            if (File.Exists(Functions.StartupPath + @"\alarms.xml"))
            {
                // The file is read only when it exists. With no file, lastAID stays 0 and the
                // saved alarm gets ID 1.
                XmlTextReader reader = new XmlTextReader(Functions.StartupPath + @"\alarms.xml");
                // Every node is tested against every field name regardless of node type.
                // ReadString leaves the reader on the field's end tag, so the next Read moves past
                // it and each field is taken once.
                while (reader.Read())
                {
                    // A new Alarm element starts a fresh object, so fields of the previous alarm
                    // never leak into this one.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Alarm")
                    {
                        oldAlarm = new Alarm();
                    }
                    // The ID is parsed for every alarm, but only IDs other than AlarmID count
                    // toward lastAID. The edited alarm's own ID therefore never makes the new ID
                    // grow.
                    if (reader.Name == "ID")
                    {
                        oldAlarm.ID = Convert.ToInt64(reader.ReadString());
                        // Example: with stored IDs 3, 7 and 5 while editing alarm 7, lastAID ends
                        // at 5.
                        if (lastAID < oldAlarm.ID && oldAlarm.ID != AlarmID) lastAID = oldAlarm.ID;
                    }
                    // Boolean fields go through Convert.ToBoolean, which accepts "True" or "False"
                    // in any case and throws a FormatException on anything else.
                    if (reader.Name == "Active") oldAlarm.Active = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "StartTime") oldAlarm.StartTime = reader.ReadString();
                    if (reader.Name == "Weekdays") oldAlarm.Weekdays = reader.ReadString();
                    if (reader.Name == "Description") oldAlarm.Description = reader.ReadString();
                    if (reader.Name == "Playlist") oldAlarm.Playlist = reader.ReadString();
                    if (reader.Name == "Random") oldAlarm.Random = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Snooze") oldAlarm.Snooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "Volume") oldAlarm.Volume = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "FadeIn") oldAlarm.FadeIn = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Labyrinth") oldAlarm.Labyrinth = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "ForceVolume") oldAlarm.ForceVolume = Convert.ToBoolean(reader.ReadString());
                    // The element is named ConfirmAlarm but fills ConfirmClose. SaveLastAlarm and
                    // LoadLastAlarm use the same element name.
                    if (reader.Name == "ConfirmAlarm") oldAlarm.ConfirmClose = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Vibrate") oldAlarm.Vibrate = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Maths") oldAlarm.Maths = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "NoMazeAfterSnooze") oldAlarm.NoMazeAfterSnooze = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "RepeatMinutes") oldAlarm.RepeatMinutes = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "RepeatTimes") oldAlarm.RepeatTimes = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "AlarmType") oldAlarm.AlarmType = Convert.ToInt32(reader.ReadString());
                    // OneTime is stored as six dot-separated integers in the order year, month,
                    // day, hour, minute, second.
                    if (reader.Name == "OneTime")
                    {
                        // Fewer than six parts makes the indexing below throw an
                        // IndexOutOfRangeException. An impossible date makes the DateTime
                        // constructor throw.
                        string[] date = reader.ReadString().Split('.');
                        oldAlarm.OneTime = new DateTime(Convert.ToInt32(date[0]), Convert.ToInt32(date[1]), Convert.ToInt32(date[2]), Convert.ToInt32(date[3]), Convert.ToInt32(date[4]), Convert.ToInt32(date[5]));
                    }
                    if (reader.Name == "DeleteAfterExecution") oldAlarm.DeleteAfterExecution = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "AutoSnooze") oldAlarm.AutoSnooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "Every") oldAlarm.Every = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "FadeInDuration") oldAlarm.FadeInDuration = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeMode") oldAlarm.SnoozeMode = Convert.ToInt32(reader.ReadString());
                    // The stored names SnoozeDecrease and SnoozeRandom map to DecreaseSnooze and
                    // RandomMinSnooze. The lastalarm.xml writer and reader keep these element
                    // names too.
                    if (reader.Name == "SnoozeDecrease") oldAlarm.DecreaseSnooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeRandom") oldAlarm.RandomMinSnooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "MazesNumber") oldAlarm.MazesNumber = Convert.ToInt32(reader.ReadString());
                    // An alarm is finished only at its closing Alarm tag, and only when a positive
                    // ID was read. An alarm with a missing or zero ID is dropped.
                    if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Alarm" && oldAlarm.ID > 0)
                    {
                        // The entry being edited is skipped unless this is a new alarm. Other
                        // alarms are kept, except a one-time alarm (AlarmType 1) set to delete
                        // after execution whose time is not later than Functions.Now().
                        if (NewAlarm || oldAlarm.ID != AlarmID)
                            if (oldAlarm.AlarmType != 1 || oldAlarm.DeleteAfterExecution == false || oldAlarm.OneTime > Functions.Now())
                                al.Add(oldAlarm);
                        // al holds a reference to the added object. Starting a new Alarm here
                        // keeps any later field from changing the kept entry.
                        oldAlarm = new Alarm();
                    }
                }
                // Reached only when the whole file has been read without an exception.
                reader.Close();
            }

            //Add new Ones
            oldAlarm = NewAlarm ? new Alarm() : Functions.GetAlarm(AlarmID);

            // Both new and edited alarms get the next number after the highest other ID.
            // Continuing the example above, editing alarm 7 with others 3 and 5 stores it as ID 6.
            oldAlarm.ID = (lastAID + 1);
            // AlarmActive is a form field, not a control value, so the active state is kept as the
            // form holds it.
            oldAlarm.Active = AlarmActive;
            oldAlarm.Description = txtTitle.Text;
            oldAlarm.FadeIn = chkFadeIn.Checked;

            // tmp is reused: first for the playlist, then for the weekday list.
            string tmp = "";
            foreach (TreeNode tn in lstPlaylist.Nodes)
            {
                // Each node's Tag holds the full file path. Every entry is followed by a bar, so
                // nodes tagged a and b give "a|b|". LoadLastAlarm splits on the bar and skips the
                // empty last part.
                tmp += tn.Tag + "|";
            }
            oldAlarm.Playlist = tmp;
            oldAlarm.Random = chkRandom.Checked;
            oldAlarm.Snooze = (int)nmrSnoozeTime.Value;
            // The time is stored as two-digit hours, minutes and seconds, so 7:05:09 becomes
            // "07:05:09". The date part of cmbTime is dropped here.
            oldAlarm.StartTime = cmbTime.Value.Hour.ToString("D2") + ":" + cmbTime.Value.Minute.ToString("D2") + ":" + cmbTime.Value.Second.ToString("D2");
            oldAlarm.Volume = (int)nmrMaxVolume.Value;
            tmp = "";
            // The first day assigns rather than appends, which also discards the playlist text
            // left in tmp.
            if (chkMo.Checked) tmp = "Mo,";
            if (chkTu.Checked) tmp = tmp + "Tu,";
            if (chkWe.Checked) tmp = tmp + "We,";
            if (chkTh.Checked) tmp = tmp + "Th,";
            if (chkFr.Checked) tmp = tmp + "Fr,";
            if (chkSa.Checked) tmp = tmp + "Sa,";
            if (chkSu.Checked) tmp = tmp + "Su,";
            // Removes the trailing comma, so Monday, Wednesday and Friday give "Mo,We,Fr". With no
            // day checked the string stays empty.
            if (tmp.Length > 0) tmp = tmp.Substring(0, tmp.Length - 1);
            oldAlarm.Weekdays = tmp;
            oldAlarm.Labyrinth = chkLabyrinth.Checked;

            oldAlarm.ForceVolume = chkForceVolume.Checked;
            oldAlarm.ConfirmClose = chkConfirm.Checked;
            oldAlarm.Vibrate = chkVibrate.Checked;
            oldAlarm.Maths = chkMaths.Checked;
            oldAlarm.NoMazeAfterSnooze = chkNoMazeAfterSnooze.Checked;

            oldAlarm.RepeatTimes = (int)nmrRepeatTimes.Value;
            oldAlarm.RepeatMinutes = (int)nmrRepeatMinutes.Value;
            // SelectedIndex is -1 when nothing is selected. That case is clamped to 0 a few lines
            // below, after OneTime has been set.
            oldAlarm.AlarmType = cmbDatePattern.SelectedIndex;
            // The one-time moment takes its date from cmbOneTime and its time of day from cmbTime,
            // so the two pickers together form one DateTime.
            oldAlarm.OneTime = new DateTime(cmbOneTime.Value.Year, cmbOneTime.Value.Month, cmbOneTime.Value.Day, cmbTime.Value.Hour, cmbTime.Value.Minute, cmbTime.Value.Second);
            oldAlarm.DeleteAfterExecution = chkDeleteAfter.Checked;
            if (oldAlarm.AlarmType < 0) oldAlarm.AlarmType = 0;
            oldAlarm.Every = (int)nmrPattern.Value;
            oldAlarm.AutoSnooze = (int)nmrAutoSnooze.Value;
            oldAlarm.FadeInDuration = (int)nmrFadeInDuration.Value;
            oldAlarm.SnoozeMode = cmbSnoozeMode.SelectedIndex;
            oldAlarm.RandomMinSnooze = (int)nmrSnoozeRandomMin.Value;
            oldAlarm.DecreaseSnooze = (int)nmrSnoozeDecrease.Value;
            // These numeric values come from NumericUpDown decimals cast to int, so any fractional
            // part is dropped.
            oldAlarm.MazesNumber = (int)nmrMazesNumber.Value;

            //Add New Alarm to ArrayList
            if (oldAlarm.AlarmType != 1 || oldAlarm.DeleteAfterExecution == false || oldAlarm.OneTime > Functions.Now())
                al.Add(oldAlarm);

            ///<summary> Save last alarm into "LastAlarm.xml" </summary>
            SaveLastAlarm(oldAlarm);
            // stored with the other alarms, in the registry
            return AlarmWriter.AddAlarm(oldAlarm, NewAlarm ? -1 : AlarmID, false);
            //Write array in XML
            try
            {
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.IndentChars = "   ";
                xmlWriterSettings.ConformanceLevel = ConformanceLevel.Auto;
                XmlWriter xmlWriter = XmlWriter.Create(Functions.StartupPath + @"\alarms.xml", xmlWriterSettings);

                xmlWriter.WriteStartElement("GAlarm");
                foreach (Alarm i in al)
                {
                    xmlWriter.WriteStartElement("Alarm");
                    xmlWriter.WriteElementString("ID", Convert.ToString(i.ID));
                    xmlWriter.WriteElementString("Active", Convert.ToString(i.Active));
                    xmlWriter.WriteElementString("Description", i.Description);
                    xmlWriter.WriteElementString("AlarmType", Convert.ToString(i.AlarmType));
                    string onetime = i.OneTime.Year + "." + i.OneTime.Month + "." + i.OneTime.Day + "." + i.OneTime.Hour + "." + i.OneTime.Minute + "." + i.OneTime.Second;
                    xmlWriter.WriteElementString("OneTime", onetime);
                    xmlWriter.WriteElementString("Weekdays", i.Weekdays);
                    xmlWriter.WriteElementString("StartTime", i.StartTime);
                    xmlWriter.WriteElementString("Playlist", i.Playlist);
                    xmlWriter.WriteElementString("Random", Convert.ToString(i.Random));
                    xmlWriter.WriteElementString("Snooze", Convert.ToString(i.Snooze));
                    xmlWriter.WriteElementString("Volume", Convert.ToString(i.Volume));
                    xmlWriter.WriteElementString("FadeIn", Convert.ToString(i.FadeIn));
                    xmlWriter.WriteElementString("Labyrinth", Convert.ToString(i.Labyrinth));
                    xmlWriter.WriteElementString("ForceVolume", Convert.ToString(i.ForceVolume));
                    xmlWriter.WriteElementString("ConfirmAlarm", Convert.ToString(i.ConfirmClose));
                    xmlWriter.WriteElementString("Vibrate", Convert.ToString(i.Vibrate));
                    xmlWriter.WriteElementString("Maths", Convert.ToString(i.Maths));
                    xmlWriter.WriteElementString("NoMazeAfterSnooze", Convert.ToString(i.NoMazeAfterSnooze));
                    xmlWriter.WriteElementString("RepeatMinutes", Convert.ToString(i.RepeatMinutes));
                    xmlWriter.WriteElementString("RepeatTimes", Convert.ToString(i.RepeatTimes));
                    xmlWriter.WriteElementString("DeleteAfterExecution", Convert.ToString(i.DeleteAfterExecution));
                    xmlWriter.WriteElementString("Every", Convert.ToString(i.Every));
                    xmlWriter.WriteElementString("AutoSnooze", Convert.ToString(i.AutoSnooze));
                    xmlWriter.WriteElementString("FadeInDuration", Convert.ToString(i.FadeInDuration));
                    xmlWriter.WriteElementString("SnoozeMode", Convert.ToString(i.SnoozeMode));
                    xmlWriter.WriteElementString("SnoozeDecrease", Convert.ToString(i.DecreaseSnooze));
                    xmlWriter.WriteElementString("SnoozeRandom", Convert.ToString(i.RandomMinSnooze));
                    xmlWriter.WriteElementString("MazesNumber", Convert.ToString(i.MazesNumber));
                    if (i.AlarmType == 0 || i.AlarmType == 2)
                    {
                        string[] tm = i.StartTime.Split(':');
                        DateTime dt = Functions.Now();
                        DateTime dt2 = new DateTime(dt.Year, Functions.Now().Month, Functions.Now().Day, Convert.ToInt32(tm[0]), Convert.ToInt32(tm[1]), Convert.ToInt32(tm[2]));
                        string s = dt2.ToLongTimeString();
                        if (s.Replace("AM", "") != s || s.Replace("PM", "") != s)
                        {
                            if (dt2.Hour >= 12)
                            {
                                s = Convert.ToString((dt2.Hour + 11) % 12 + 1) + ":" + dt2.Minute.ToString("D2") + " PM";
                            }
                            else
                            {

                                s = Convert.ToString((dt2.Hour + 11) % 12 + 1) + ":" + dt2.Minute.ToString("D2") + " AM";
                            }
                            s = i.Description + " " + s;
                        }
                        else
                            s = i.Description + " " + dt2.ToShortTimeString();
                        xmlWriter.WriteElementString("PluginFirstLine", s);
                        xmlWriter.WriteElementString("PluginSecondLine", Functions.LocalizeWeekdays(i.Weekdays));
                    }
                    else if (i.AlarmType == 3)
                    {
                        string[] tm = i.StartTime.Split(':');
                        DateTime dt = Functions.Now();
                        DateTime dt2 = new DateTime(dt.Year, Functions.Now().Month, Functions.Now().Day, Convert.ToInt32(tm[0]), Convert.ToInt32(tm[1]), Convert.ToInt32(tm[2]));
                        string s = dt2.ToLongTimeString();
                        if (s.Replace("AM", "") != s || s.Replace("PM", "") != s)
                        {
                            if (dt2.Hour >= 12)
                            {
                                s = Convert.ToString((dt2.Hour + 11) % 12 + 1) + ":" + dt2.Minute.ToString("D2") + " PM";
                            }
                            else
                            {
                                s = Convert.ToString((dt2.Hour + 11) % 12 + 1) + ":" + dt2.Minute.ToString("D2") + " AM";

                            }
                            s = i.Description + " " + s;
                        }
                        else
                            s = i.Description + " " + dt2.ToShortTimeString();
                        xmlWriter.WriteElementString("PluginFirstLine", s);
                        string weekstr = "Every |EVERY| weeks on |WEEKDAY|";
                        if (Variables.Languages[85] != null && Variables.Languages[85].Length > 0) weekstr = Variables.Languages[85];
                        xmlWriter.WriteElementString("PluginSecondLine", weekstr.Replace("|EVERY|", Convert.ToString(i.Every)).Replace("|WEEKDAY|", i.OneTime.ToString("dddd")));
                    }
                    else if (i.AlarmType == 1)
                    {
                        DateTime dt2 = i.OneTime;
                        string s = dt2.ToLongTimeString();
                        if (s.Replace("AM", "") != s || s.Replace("PM", "") != s)
                        {
                            if (dt2.Hour >= 12)
                            {
                                s = Convert.ToString((dt2.Hour + 11) % 12 + 1) + ":" + dt2.Minute.ToString("D2") + " PM";
                            }
                            else
                            {
                                s = Convert.ToString((dt2.Hour + 11) % 12 + 1) + ":" + dt2.Minute.ToString("D2") + " AM";

                            }
                            s = i.OneTime.ToShortDateString() + " " + s;
                        }
                        else
                            s = i.OneTime.ToShortDateString() + " " + i.OneTime.ToShortTimeString();

                        xmlWriter.WriteElementString("PluginFirstLine", i.Description + s.Replace(i.OneTime.ToShortDateString(), ""));
                        xmlWriter.WriteElementString("PluginSecondLine", s);
                    }
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();

                xmlWriter.Close();
            }
            catch (Exception)
            {
                //Error
                return false;
            }
            //Sucess
            return true;
        }
        /// <summary>
        /// Writes the settings that LoadLastAlarm restores into lastalarm.xml under a GAlarm root
        /// element. ID, Active, Description and OneTime are left out. Any exception during the
        /// write makes the method return false. SaveAlarm does not use that result, so a failed
        /// write here does not change whether the save succeeds.
        /// </summary>
        private bool SaveLastAlarm(Alarm al)
        {
            try
            {
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.IndentChars = "   ";
                // ConformanceLevel.Auto lets the writer accept this output without requiring a
                // full document declaration.
                xmlWriterSettings.ConformanceLevel = ConformanceLevel.Auto;
                XmlWriter xmlWriter = XmlWriter.Create(Functions.StartupPath + @"\lastalarm.xml", xmlWriterSettings);

                // The element names below must match the reader in LoadLastAlarm. Changing one
                // without the other makes that setting silently stop loading.
                xmlWriter.WriteStartElement("GAlarm");

                xmlWriter.WriteElementString("AlarmType", Convert.ToString(al.AlarmType));
                xmlWriter.WriteElementString("Weekdays", al.Weekdays);
                xmlWriter.WriteElementString("StartTime", al.StartTime);
                xmlWriter.WriteElementString("Playlist", al.Playlist);
                xmlWriter.WriteElementString("Random", Convert.ToString(al.Random));
                xmlWriter.WriteElementString("Snooze", Convert.ToString(al.Snooze));
                xmlWriter.WriteElementString("Volume", Convert.ToString(al.Volume));
                xmlWriter.WriteElementString("FadeIn", Convert.ToString(al.FadeIn));
                xmlWriter.WriteElementString("Labyrinth", Convert.ToString(al.Labyrinth));
                xmlWriter.WriteElementString("ForceVolume", Convert.ToString(al.ForceVolume));
                xmlWriter.WriteElementString("ConfirmAlarm", Convert.ToString(al.ConfirmClose));
                xmlWriter.WriteElementString("Vibrate", Convert.ToString(al.Vibrate));
                xmlWriter.WriteElementString("Maths", Convert.ToString(al.Maths));
                xmlWriter.WriteElementString("NoMazeAfterSnooze", Convert.ToString(al.NoMazeAfterSnooze));
                xmlWriter.WriteElementString("RepeatMinutes", Convert.ToString(al.RepeatMinutes));
                xmlWriter.WriteElementString("RepeatTimes", Convert.ToString(al.RepeatTimes));
                xmlWriter.WriteElementString("DeleteAfterExecution", Convert.ToString(al.DeleteAfterExecution));
                xmlWriter.WriteElementString("Every", Convert.ToString(al.Every));
                xmlWriter.WriteElementString("AutoSnooze", Convert.ToString(al.AutoSnooze));
                xmlWriter.WriteElementString("FadeInDuration", Convert.ToString(al.FadeInDuration));
                xmlWriter.WriteElementString("SnoozeMode", Convert.ToString(al.SnoozeMode));
                xmlWriter.WriteElementString("SnoozeDecrease", Convert.ToString(al.DecreaseSnooze));
                xmlWriter.WriteElementString("SnoozeRandom", Convert.ToString(al.RandomMinSnooze));
                xmlWriter.WriteElementString("MazesNumber", Convert.ToString(al.MazesNumber));
                xmlWriter.WriteEndElement();

                xmlWriter.Close();
            }
            catch (Exception)
            {
                //Error
                return false;
            }
            //Sucess
            return true;
        }

        /// <summary>
        /// Ticks the matching summary box when the seven day boxes form one of three exact
        /// patterns: all days, Monday to Friday only, or Saturday and Sunday only. It only ever
        /// sets a summary box to true and never clears one. Any other combination leaves all three
        /// summary boxes untouched.
        /// </summary>
        private void CheckUpdateDays()
        {
            if (chkMo.Checked == true && chkTu.Checked == true && chkWe.Checked == true && chkTh.Checked == true && chkFr.Checked == true && chkSa.Checked == true && chkSu.Checked == true)
            {
                chkAlldays.Checked = true;
            }
            else
                if (chkMo.Checked == true && chkTu.Checked == true && chkWe.Checked == true && chkTh.Checked == true && chkFr.Checked == true && chkSa.Checked == false && chkSu.Checked == false)
                {
                    chkWorkDays.Checked = true;
                }
                else
                    if (chkMo.Checked == false && chkTu.Checked == false && chkWe.Checked == false && chkTh.Checked == false && chkFr.Checked == false && chkSa.Checked == true && chkSu.Checked == true)
                    {
                        chkWeekend.Checked = true;
                    }
        }
        /// <summary>
        /// Prefills the form from lastalarm.xml when that file exists. Text and number fields are
        /// overwritten. A checkbox is only cleared when its stored value is false; a stored true
        /// leaves the box in whatever state the form already had. Setting a NumericUpDown Value
        /// outside its Minimum and Maximum throws an ArgumentOutOfRangeException, and an AlarmType
        /// or SnoozeMode outside the combo's items throws as well.
        /// </summary>
        private void LoadLastAlarm()
        {
            if (File.Exists(Functions.StartupPath + @"\lastalarm.xml"))
            {
                XmlTextReader reader = new XmlTextReader(Functions.StartupPath + @"\lastalarm.xml");
                string temp = "";

                // As in SaveAlarm, names are matched on any node type. ReadString advances to the
                // field's end tag, so each stored field is applied once.
                while (reader.Read())
                {
                    temp = "";
                    if (reader.Name == "StartTime")
                    {
                        temp = reader.ReadString();

                        string[] tm = temp.Split(':');
                        DateTime dt = Functions.Now();
                        // The stored time of day is placed on today's date. This DateTime is what
                        // the one-time date is later derived from at the end of this method.
                        DateTime dt2 = new DateTime(dt.Year, dt.Month, dt.Day, Convert.ToInt32(tm[0]), Convert.ToInt32(tm[1]), Convert.ToInt32(tm[2]));
                        cmbTime.Value = dt2;

                    }
                    if (reader.Name == "Weekdays")
                    {
                        string dy = reader.ReadString();

                        // Presence is tested by checking whether removing the two-letter code
                        // changes the string. For example, "Mo,Fr" ticks only Monday and Friday.
                        // Day boxes are never cleared here.
                        if (dy.Replace("Mo", "") != dy) chkMo.Checked = true;
                        if (dy.Replace("Tu", "") != dy) chkTu.Checked = true;
                        if (dy.Replace("We", "") != dy) chkWe.Checked = true;
                        if (dy.Replace("Th", "") != dy) chkTh.Checked = true;
                        if (dy.Replace("Fr", "") != dy) chkFr.Checked = true;
                        if (dy.Replace("Sa", "") != dy) chkSa.Checked = true;
                        if (dy.Replace("Su", "") != dy) chkSu.Checked = true;
                        // Runs after all seven boxes are set, so the summary box reflects the
                        // complete stored pattern.
                        CheckUpdateDays();

                    }
                    if (reader.Name == "Playlist")
                    {
                        temp = reader.ReadString();
                        string[] files = temp.Split('|');
                        for (int i = 0; i < files.Length; i++)
                        {
                            if (files[i].Length > 0)
                            {
                                // The node shows only the part after the last backslash, while the
                                // Tag keeps the full path. For example, a Tag ending in
                                // \Music\a.mp3 displays as "a.mp3". Empty parts, such as the one
                                // after the trailing bar, are skipped.
                                TreeNode tn = new TreeNode(files[i].Substring(files[i].LastIndexOf("\\") + 1));
                                tn.Tag = files[i];
                                lstPlaylist.Nodes.Add(tn);
                            }
                        }
                    }
                    if (reader.Name == "Random")
                    {
                        temp = reader.ReadString();
                        if (!Convert.ToBoolean(temp)) chkRandom.Checked = false;
                    }
                    if (reader.Name == "Snooze")
                    {
                        // Convert.ToInt64 yields a long, which converts implicitly to the decimal
                        // the Value property expects.
                        nmrSnoozeTime.Value = Convert.ToInt64(reader.ReadString());
                    }
                    if (reader.Name == "Volume")
                    {
                        nmrMaxVolume.Value = Convert.ToInt32(reader.ReadString());
                    }
                    if (reader.Name == "FadeIn")
                    {
                        temp = reader.ReadString();
                        if (!Convert.ToBoolean(temp)) chkFadeIn.Checked = false;
                    }
                    if (reader.Name == "Labyrinth")
                    {
                        temp = reader.ReadString();
                        if (!Convert.ToBoolean(temp)) chkLabyrinth.Checked = false;
                    }
                    // The && short-circuit means ReadString runs only when the name matches. The
                    // reader therefore does not advance on other nodes.
                    if (reader.Name == "ForceVolume" && !Convert.ToBoolean(reader.ReadString())) chkForceVolume.Checked = false;
                    if (reader.Name == "ConfirmAlarm" && !Convert.ToBoolean(reader.ReadString())) chkConfirm.Checked = false;
                    if (reader.Name == "Vibrate" && !Convert.ToBoolean(reader.ReadString())) chkVibrate.Checked = false;
                    if (reader.Name == "Maths" && !Convert.ToBoolean(reader.ReadString())) chkMaths.Checked = false;
                    if (reader.Name == "NoMazeAfterSnooze" && !Convert.ToBoolean(reader.ReadString())) chkNoMazeAfterSnooze.Checked = false;
                    if (reader.Name == "RepeatMinutes") nmrRepeatMinutes.Value = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "RepeatTimes") nmrRepeatTimes.Value = Convert.ToInt32(reader.ReadString());
                    // The stored AlarmType must be a valid item index of cmbDatePattern, because
                    // SaveAlarm stored this combo's SelectedIndex.
                    if (reader.Name == "AlarmType") cmbDatePattern.SelectedIndex = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "DeleteAfterExecution" && !Convert.ToBoolean(reader.ReadString())) chkDeleteAfter.Checked = false;
                    if (reader.Name == "Every") nmrPattern.Value = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "AutoSnooze") nmrAutoSnooze.Value = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "FadeInDuration") nmrFadeInDuration.Value = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeMode") cmbSnoozeMode.SelectedIndex = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeDecrease") nmrSnoozeDecrease.Value = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeRandom") nmrSnoozeRandomMin.Value = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "MazesNumber") nmrMazesNumber.Value = Convert.ToInt32(reader.ReadString());
                }
                // The one-time date starts from the restored time on today's date. If that moment
                // is already past, it moves to tomorrow. For example, a stored 07:00 read at 14:00
                // gives tomorrow at 07:00. Without a stored StartTime, cmbTime keeps its earlier
                // value.
                cmbOneTime.Value = cmbTime.Value;
                if (cmbOneTime.Value < Functions.Now()) cmbOneTime.Value = cmbOneTime.Value.AddDays(+1);
                reader.Close();

            }
        }

        /// <summary>
        /// Validation runs before saving, so invalid input never reaches SaveAlarm. Setting
        /// e.Cancel keeps the form open for the user to correct it or to cancel.
        /// </summary>
        private void frmAddAlarm_Closing(object sender, CancelEventArgs e)
        {
            if (!Cancel)
            {
                if (!CheckForError())
                {
                    e.Cancel = true;
                    Cursor.Current = Cursors.Default;
                    return;
                }
                // A failed save keeps the form open so the user can retry or cancel, and the alarm
                // loader is not refreshed.
                if (!SaveAlarm())
                {
                    MessageBox.Show("Error saving alarm! Please try again or cancel!", "G-Alarm", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    e.Cancel = true;
                    return;
                }
                // Reloading happens only after the save has returned true, so StartMother is told
                // to load and start its thread only on success.
                StartMother.LoadAlarms();
                StartMother.StartThread();
                Cursor.Current = Cursors.Default;
            }
            if (CloseAfterEdit)
            {
                // Spins without sleeping until Variables.Thread turns false, then exits the
                // application. The UI thread does nothing else while it waits.
                do
                {
                }
                while (Variables.Thread);

                Application.Exit();
            }
            // The on-screen keyboard is switched off before the form closes.
            if (sipKeyboard.Enabled) sipKeyboard.Enabled = false;
            Close();

        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
        }

        private void lstPlaylist_AfterSelect(object sender, TreeViewEventArgs e)
        {
            DisplayButtons(e.Node);
        }

        /// <summary>
        /// Enables the playlist buttons from the selected node's position. A null node disables all
        /// three. For example, with 3 nodes, index 0 enables only Down, index 2 enables only Up,
        /// and index 1 enables both. Remove is enabled for any selected node.
        /// </summary>
        private void DisplayButtons(TreeNode tn)
        {
            if (tn == null)
            {
                pictRemove.Enabled = false;
                pictDown.Enabled = false;
                pictUp.Enabled = false;
                return;
            }

            pictRemove.Enabled = true;
            if (tn.Index > 0) pictUp.Enabled = true; else pictUp.Enabled = false;
            if (tn.Index < lstPlaylist.Nodes.Count - 1) pictDown.Enabled = true; else pictDown.Enabled = false;

        }

        private void btnUp_Click(object sender, EventArgs e)
        {
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Turns the maximum-volume input and its up/down images on or off together with the
        /// checkbox. Exactly one of the two ForceVolume pictures is visible, showing the current
        /// state.
        /// </summary>
        private void chkForceVolume_CheckStateChanged(object sender, EventArgs e)
        {
            if (!chkForceVolume.Checked)
            {
                nmrMaxVolume.Enabled = false;
                pictForceVolumeFalse.Visible = true;
                pictForceVolumeTrue.Visible = false;
                pictVolUp.Enabled = false;
                pictVolDown.Enabled = false;
            }
            else
            {
                nmrMaxVolume.Enabled = true;
                pictForceVolumeFalse.Visible = false;
                pictForceVolumeTrue.Visible = true;
                pictVolUp.Enabled = true;
                pictVolDown.Enabled = true;
            }
        }
        /// <summary>
        /// Shows the picked time with spaces around each colon, so a long time "07:05:09" becomes "
        /// 07 : 05 : 09". The exact text follows the current culture's long time format.
        /// </summary>
        private void cmbTime_ValueChanged(object sender, EventArgs e)
        {
            string tmp = " " + cmbTime.Value.ToLongTimeString();
            tmp = tmp.Replace(":", " : ");
            lblTime.Text = tmp;

            // While DateSeen is false, the one-time date follows the picked time. It is today if
            // that time is still ahead today, otherwise tomorrow. For example, at 14:00 picking
            // 09:00 sets tomorrow's date, while picking 18:00 keeps today.
            if (!DateSeen)
            {
                DateTime dt = Functions.Now();
                DateTime dt2 = new DateTime(dt.Year, Functions.Now().Month, Functions.Now().Day, cmbTime.Value.Hour, cmbTime.Value.Minute, cmbTime.Value.Second);
                if (dt2 > Functions.Now())
                    cmbOneTime.Value = Functions.Now();
                else
                    cmbOneTime.Value = Functions.Now().AddDays(+1);
            }
        }
        /// <summary>
        /// Applies one step immediately on press and enables tmrUpDown with HourD set. Stepping a
        /// DateTime crosses midnight, so 00:30 minus an hour becomes 23:30 on the previous day.
        /// </summary>
        private void pictHourDown_MouseDown(object sender, MouseEventArgs e)
        {
            pictHourDown.Image = Functions.SetPress(pictHourDown);
            cmbTime.Value = cmbTime.Value.Subtract(new TimeSpan(1, 0, 0));
            HourD = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// Same pattern as the hour button: one immediate step of a minute down, with MinuteD set
        /// and tmrUpDown enabled.
        /// </summary>
        private void pictMinDown_MouseDown(object sender, MouseEventArgs e)
        {
            pictMinDown.Image = Functions.SetPress(pictMinDown);
            cmbTime.Value = cmbTime.Value.Subtract(new TimeSpan(0, 1, 0));
            MinuteD = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// Steps one second down at once, then sets SecondD and enables tmrUpDown.
        /// </summary>
        private void pictSecDown_MouseDown(object sender, MouseEventArgs e)
        {
            pictSecDown.Image = Functions.SetPress(pictSecDown);
            cmbTime.Value = cmbTime.Value.Subtract(new TimeSpan(0, 0, 1));
            SecondD = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// Steps one hour up at once. 23:30 becomes 00:30 on the next day, and HourU is set with
        /// tmrUpDown enabled.
        /// </summary>
        private void pictHourUp_MouseDown(object sender, MouseEventArgs e)
        {
            pictHourUp.Image = Functions.SetPress(pictHourUp);
            cmbTime.Value = cmbTime.Value.AddHours(1);
            HourU = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// Steps one minute up at once, then sets MinuteU and enables tmrUpDown.
        /// </summary>
        private void pictMinUp_MouseDown(object sender, MouseEventArgs e)
        {
            pictMinUp.Image = Functions.SetPress(pictMinUp);
            cmbTime.Value = cmbTime.Value.AddMinutes(1);
            MinuteU = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// Steps one second up at once, then sets SecondU and enables tmrUpDown.
        /// </summary>
        private void pictSecUp_MouseDown(object sender, MouseEventArgs e)
        {
            pictSecUp.Image = Functions.SetPress(pictSecUp);
            cmbTime.Value = cmbTime.Value.AddSeconds(1);
            SecondU = true;
            tmrUpDown.Enabled = true;
        }
        /// <summary>
        /// Flips one day's checkbox by number, with 1 for Monday through 7 for Sunday in the order
        /// used by the weekday string. Any other number does nothing.
        /// </summary>
        private void CheckDays(int i)
        {
            switch (i)
            {
                case 1:
                    if (chkMo.Checked)
                        chkMo.Checked = false;
                    else
                        chkMo.Checked = true;
                    break;
                case 2:
                    if (chkTu.Checked)
                        chkTu.Checked = false;
                    else
                        chkTu.Checked = true;
                    break;
                case 3:
                    if (chkWe.Checked)
                        chkWe.Checked = false;
                    else
                        chkWe.Checked = true;
                    break;
                case 4:
                    if (chkTh.Checked)
                        chkTh.Checked = false;
                    else
                        chkTh.Checked = true;
                    break;
                case 5:
                    if (chkFr.Checked)
                        chkFr.Checked = false;
                    else
                        chkFr.Checked = true;
                    break;
                case 6:
                    if (chkSa.Checked)
                        chkSa.Checked = false;
                    else
                        chkSa.Checked = true;
                    break;
                case 7:
                    if (chkSu.Checked)
                        chkSu.Checked = false;
                    else
                        chkSu.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// The True and False images of a day both call CheckDays with the same number, so clicking
        /// either one flips that day's state.
        /// </summary>
        private void pictMoTrue_Click(object sender, EventArgs e)
        {
            CheckDays(1);
        }

        private void pictMoFalse_Click(object sender, EventArgs e)
        {
            CheckDays(1);
        }

        private void pictTuFalse_Click(object sender, EventArgs e)
        {
            CheckDays(2);
        }

        private void pictTuTrue_Click(object sender, EventArgs e)
        {
            CheckDays(2);
        }

        private void pictWeFalse_Click(object sender, EventArgs e)
        {
            CheckDays(3);
        }

        private void pictWeTrue_Click(object sender, EventArgs e)
        {
            CheckDays(3);
        }

        private void pictThFalse_Click(object sender, EventArgs e)
        {
            CheckDays(4);
        }

        private void pictThTrue_Click(object sender, EventArgs e)
        {
            CheckDays(4);
        }

        private void pictFrFalse_Click(object sender, EventArgs e)
        {
            CheckDays(5);
        }

        private void pictFrTrue_Click(object sender, EventArgs e)
        {
            CheckDays(5);
        }

        /// <summary>
        /// Saturday is day 6 in the CheckDays numbering.
        /// </summary>
        private void pictSaFalse_Click(object sender, EventArgs e)
        {
            CheckDays(6);
        }
    }
}
