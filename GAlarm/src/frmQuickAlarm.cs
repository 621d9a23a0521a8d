/*
 * Lets the user set a one-off alarm a chosen number of seconds from now, and saves it when the
 * form closes. StartIn holds that offset. The arrow picture boxes change it by an hour, minute or
 * second when pressed, and through tmrUpDown they keep changing it while held; every button change
 * is clamped to 1..86400. tmrUpdate_Tick turns StartIn into the label texts and into
 * nAlarm.OneTime, once a second and after every change. nAlarm starts from settings read out of
 * lastalarm.xml, with fixed one-time values laid over them. On a close that is not a cancel,
 * SaveAlarm writes nAlarm, the offset is kept as the next default, and the frmStart given through
 * MyMother reloads its alarms.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace GAlarm
{
    public class frmQuickAlarm : Form
    {
        #region Designer Form

        /// <summary>
        /// Parent form handed in through MyMother. frmQuickAlarm_Closing calls it after a
        /// successful save, so it must be set before the form can close with Cancel false.
        /// </summary>
        private frmStart StartMother;
        /// <summary>
        /// The alarm being built. The constructor fills its fixed fields, tmrUpdate_Tick rewrites
        /// OneTime on every call, and SaveAlarm derives StartTime from OneTime just before writing.
        /// </summary>
        private Alarm nAlarm = new Alarm();

        /// <summary>
        /// Press-and-hold flags. A MouseDown handler sets one and the matching MouseUp clears it,
        /// and tmrUpDown_Tick applies one step for every flag that is set on each tick.
        /// </summary>
        private bool HourD, HourU;
        private bool MinuteD, MinuteU;
        private bool SecondD, SecondU;

        /// <summary>
        /// Starts false and only pictCancel_Click sets it true. Closing the form any other way
        /// therefore goes through the save path in frmQuickAlarm_Closing.
        /// </summary>
        private bool Cancel;
        /// <summary>
        /// Delay before auto-repeat starts, in milliseconds. MouseUp handlers restore
        /// tmrUpDown.Interval to it after tmrUpDown_Tick has shortened it to 100.
        /// </summary>
        private int tIv = 800;

        /// <summary>
        /// Seconds from now until the alarm. The constructor replaces this starting value with
        /// Variables.QuickAlarm, and the arrow handlers keep it within 1..86400.
        /// </summary>
        private long StartIn = 28800; // 8 hours as a beginning        

        /// <summary>
        /// Cached so pictOK_MouseUp and pictCancel_MouseUp can restore the normal image after
        /// Functions.SetPress swapped in a pressed one.
        /// </summary>
        private Bitmap OKBmp, CancelBmp;

        public frmQuickAlarm()
        {
            // Creates the controls that every later line in the constructor reads or passes by
            // ref, so it has to come first.
            InitializeComponent();

            Functions.ResizeAll(this);

            // Loading images
            Functions.LoadImage(ref OKBmp, "frmAddAlarm\\ok_quick.png");
            // These two bitmaps go into fields rather than straight into the picture boxes, so the
            // release handlers can reuse them.
            Functions.LoadImage(ref CancelBmp, "frmAddAlarm\\cancel_quick.png");

            // Arrows load from Variables.Down and Variables.Up, the same sources their MouseUp
            // handlers reload from after a press.
            Functions.LoadImage(ref pictHourDown, Variables.Down);
            Functions.LoadImage(ref pictHourUp, Variables.Up);
            Functions.LoadImage(ref pictMinDown, Variables.Down);
            Functions.LoadImage(ref pictMinUp, Variables.Up);
            Functions.LoadImage(ref pictSecDown, Variables.Down);
            Functions.LoadImage(ref pictSecUp, Variables.Up);

            Functions.LoadImage(ref pictOK, OKBmp);
            Functions.LoadImage(ref pictCancel, CancelBmp);

            Functions.SetColor(ref lblHour);
            Functions.SetColor(ref lblMinute);
            Functions.SetColor(ref lblSecond);
            Functions.SetColor(ref lblTime);
            Functions.SetColor(ref lblWakeup);
            Functions.SetColor(ref lblIn);

            // Runs before the fixed settings below, so the type, deletion flag, description,
            // weekdays and start time always override anything read from lastalarm.xml. A playlist
            // from the file is kept unless it is empty.
            LoadLastAlarm();

            // The remembered offset from the last confirmed quick alarm becomes the start value.
            // It is not clamped here; only button presses clamp.
            StartIn = Variables.QuickAlarm;

            // Falls back to the emergency sound only when neither the file nor the Alarm defaults
            // supplied a playlist.
            if (nAlarm.Playlist.Length < 1) nAlarm.Playlist = Variables.EmergencySound + "|";
            nAlarm.DeleteAfterExecution = true;
            nAlarm.AlarmType = 1;
            // Language entry 108 replaces the default description when it exists and is non-empty.
            nAlarm.Description = "Quick alarm"; if (Variables.Languages[108] != null && Variables.Languages[108].Length > 0) nAlarm.Description = Variables.Languages[108];
            nAlarm.Weekdays = "Mo";
            // Overwritten in SaveAlarm from OneTime before the alarm is written.
            nAlarm.StartTime = "00:00:00";

            // Called directly so lblIn, lblTime and nAlarm.OneTime are filled at once rather than
            // after tmrUpdate's first 1000 ms tick.
            tmrUpdate_Tick(new object(), new EventArgs());

            // Runs after the labels are filled. lblIn and lblTime carry no Tag, so TranslateAll
            // leaves their computed texts alone.
            TranslateAll(this);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Walks the control tree and replaces each tagged control's text with
        /// Variables.Languages[Tag]. Controls with a non-empty tag are translated but not descended
        /// into; untagged controls and PictureBoxes are recursed into instead.
        /// </summary>
        void TranslateAll(Control control)
        {
            int ID = -1;
            string Tag;
            foreach (Control c in control.Controls)
            {
                // The cast assumes Tag is a string or null; any other Tag type throws
                // InvalidCastException.
                Tag = (string)c.Tag;
                // PictureBoxes are excluded because their tags, such as "p20" on pictCancel, are
                // not numbers and Convert.ToInt32 would throw on them.
                if (Tag != null && Tag != "" && !(c is PictureBox))
                {
                    ID = Convert.ToInt32(Tag);

                    // A negative ID or a missing or empty language entry leaves the designer text
                    // in place. For example, lblHour with Tag "7" only changes if Languages[7] has
                    // text.
                    if (ID >= 0 && Variables.Languages[ID] != null && Variables.Languages[ID] != "")
                    {
                        c.Text = Variables.Languages[ID];
                    }
                }
                else
                {
                    TranslateAll(c);
                }
            }
        }

        /// <summary>
        /// Copies the playback and snooze settings of the last alarm from lastalarm.xml into
        /// nAlarm, matching each node by name. Elements that are absent keep the Alarm defaults,
        /// and a value that fails to convert throws out of the constructor. Nothing happens if the
        /// file is missing.
        /// </summary>
        void LoadLastAlarm()
        {
            if (System.IO.File.Exists(Functions.StartupPath + "\\lastalarm.xml"))
            {
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(Functions.StartupPath + "\\lastalarm.xml");
                // Clearing the resolver stops the reader from fetching any external DTD or entity
                // the file refers to.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.Name == "Playlist") nAlarm.Playlist = reader.ReadString();
                    if (reader.Name == "Random") nAlarm.Random = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Snooze") nAlarm.Snooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "Volume") nAlarm.Volume = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "FadeIn") nAlarm.FadeIn = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Labyrinth") nAlarm.Labyrinth = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "ForceVolume") nAlarm.ForceVolume = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "ConfirmAlarm") nAlarm.ConfirmClose = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Vibrate") nAlarm.Vibrate = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Maths") nAlarm.Maths = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "NoMazeAfterSnooze") nAlarm.NoMazeAfterSnooze = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "RepeatMinutes") nAlarm.RepeatMinutes = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "RepeatTimes") nAlarm.RepeatTimes = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "AutoSnooze") nAlarm.AutoSnooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "FadeInDuration") nAlarm.FadeInDuration = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeMode") nAlarm.SnoozeMode = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeDecrease") nAlarm.DecreaseSnooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeRandom") nAlarm.RandomMinSnooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "MazesNumber") nAlarm.MazesNumber = Convert.ToInt32(reader.ReadString());
                }

                reader.Close();
            }
        }

        /// <summary>
        /// Fires first after tIv (800 ms) of holding, then every 100 ms, because of the interval
        /// change below. Each tick applies one step per held button, with the same clamping as the
        /// MouseDown handlers.
        /// </summary>
        private void tmrUpDown_Tick(object sender, EventArgs e)
        {
            tmrUpDown.Interval = 100;

            // Each else binds to the inner if, so the clamp to 1 only happens when HourD is set.
            // Example: StartIn 2000 with HourD set gives 2000 - 3600 <= 0, so StartIn becomes 1
            // rather than 0 or negative.
            if (HourD) if (StartIn - 3600 > 0) StartIn -= 3600; else StartIn = 1;
            if (MinuteD) if (StartIn - 60 > 0) StartIn -= 60; else StartIn = 1;
            if (SecondD) if (StartIn - 1 > 0) StartIn -= 1; else StartIn = 1;

            // Upward steps cap at 86400. Example: 84000 + 3600 = 87600 is not below 86400, so
            // StartIn becomes exactly 86400.
            if (HourU) if (StartIn + 3600 < 86400) StartIn += 3600; else StartIn = 86400;
            if (MinuteU) if (StartIn + 60 < 86400) StartIn += 60; else StartIn = 86400;
            if (SecondU) if (StartIn + 1 < 86400) StartIn += 1; else StartIn = 86400;

            tmrUpdate_Tick(new object(), new EventArgs());
        }

        /// <summary>
        /// Splits a count of seconds into whole hours and minutes, and returns the hours unpadded
        /// or the minutes padded to two digits. Leftover seconds are dropped. Example: 5430 gives
        /// Hours 1 with 1830 left, then Minutes 30, so it returns "1" for false and "30" for true;
        /// 300 gives "0" and "05".
        /// </summary>
        string FormatTime(long ms, bool minutes)
        {
            int Hours = 0;
            int Minutes = 0;

            if (ms >= 3600)
            {
                Hours = (int)(ms / 3600.0);
                ms -= Hours * 3600;
            }

            if (ms >= 60)
            {
                Minutes = (int)(ms / 60.0);
                ms -= Minutes * 60;
            }

            if (!minutes) return Hours.ToString(); else return Minutes.ToString("D2");
        }

        /// <summary>
        /// Takes one step at once, so a short click moves by exactly one unit. It then sets the
        /// hold flag and starts tmrUpDown for auto-repeat, and refreshes the labels. The other five
        /// MouseDown arrow handlers follow the same pattern with their own step and bound.
        /// </summary>
        private void pictHourDown_MouseDown(object sender, MouseEventArgs e)
        {
            pictHourDown.Image = Functions.SetPress(pictHourDown);

            // Same lower clamp as tmrUpDown_Tick, so the offset never goes below 1 second.
            if (StartIn - 3600 > 0) StartIn -= 3600; else StartIn = 1;
            HourD = true;
            tmrUpDown.Enabled = true;

            tmrUpdate_Tick(new object(), new EventArgs());
        }

        private void pictMinDown_MouseDown(object sender, MouseEventArgs e)
        {
            pictMinDown.Image = Functions.SetPress(pictMinDown);

            if (StartIn - 60 > 0) StartIn -= 60; else StartIn = 1;
            MinuteD = true;
            tmrUpDown.Enabled = true;

            tmrUpdate_Tick(new object(), new EventArgs());
        }

        private void pictSecDown_MouseDown(object sender, MouseEventArgs e)
        {
            pictSecDown.Image = Functions.SetPress(pictSecDown);

            if (StartIn - 1 > 0) StartIn -= 1; else StartIn = 1;
            SecondD = true;
            tmrUpDown.Enabled = true;

            tmrUpdate_Tick(new object(), new EventArgs());
        }

        private void pictHourUp_MouseDown(object sender, MouseEventArgs e)
        {
            pictHourUp.Image = Functions.SetPress(pictHourUp);

            // Same upper clamp as tmrUpDown_Tick, so the offset never exceeds 86400 seconds.
            if (StartIn + 3600 < 86400) StartIn += 3600; else StartIn = 86400;
            HourU = true;
            tmrUpDown.Enabled = true;

            tmrUpdate_Tick(new object(), new EventArgs());
        }

        private void pictMinUp_MouseDown(object sender, MouseEventArgs e)
        {
            pictMinUp.Image = Functions.SetPress(pictMinUp);

            if (StartIn + 60 < 86400) StartIn += 60; else StartIn = 86400;
            MinuteU = true;
            tmrUpDown.Enabled = true;

            tmrUpdate_Tick(new object(), new EventArgs());
        }

        private void pictSecUp_MouseDown(object sender, MouseEventArgs e)
        {
            pictSecUp.Image = Functions.SetPress(pictSecUp);

            if (StartIn + 1 < 86400) StartIn += 1; else StartIn = 86400;
            SecondU = true;
            tmrUpDown.Enabled = true;

            tmrUpdate_Tick(new object(), new EventArgs());
        }

        /// <summary>
        /// Restores the arrow image, stops the repeat and clears the flag. Resetting the interval
        /// to tIv means the next press again waits 800 ms before repeating. The other MouseUp arrow
        /// handlers do the same for their own button.
        /// </summary>
        private void pictHourDown_MouseUp(object sender, MouseEventArgs e)
        {
            Functions.LoadImage(ref pictHourDown, Variables.Down);
            tmrUpDown.Enabled = false;
            HourD = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictHourUp_MouseUp(object sender, MouseEventArgs e)
        {
            Functions.LoadImage(ref pictHourUp, Variables.Up);
            tmrUpDown.Enabled = false;
            HourU = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictMinUp_MouseUp(object sender, MouseEventArgs e)
        {
            Functions.LoadImage(ref pictMinUp, Variables.Up);
            tmrUpDown.Enabled = false;
            MinuteU = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictMinDown_MouseUp(object sender, MouseEventArgs e)
        {
            Functions.LoadImage(ref pictMinDown, Variables.Down);
            tmrUpDown.Enabled = false;
            MinuteD = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictSecDown_MouseUp(object sender, MouseEventArgs e)
        {
            Functions.LoadImage(ref pictSecDown, Variables.Down);
            tmrUpDown.Enabled = false;
            SecondD = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictSecUp_MouseUp(object sender, MouseEventArgs e)
        {
            Functions.LoadImage(ref pictSecUp, Variables.Up);
            tmrUpDown.Enabled = false;
            SecondU = false;
            tmrUpDown.Interval = tIv;
        }

        /// <summary>
        /// Marking Cancel before Close makes frmQuickAlarm_Closing skip saving.
        /// </summary>
        private void pictCancel_Click(object sender, EventArgs e)
        {
            Cancel = true;
            this.Close();
        }

        /// <summary>
        /// The wait cursor covers the save done in frmQuickAlarm_Closing, which resets it to
        /// default after a successful save.
        /// </summary>
        private void pictOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Cancel = false;
            this.Close();
        }

        /// <summary>
        /// Runs for every close. When not cancelled, it saves first; a failed save shows a warning
        /// and sets e.Cancel so the form stays open for another try. Only after a successful save
        /// are StartIn remembered as Variables.QuickAlarm, the options saved, and the parent's
        /// alarms reloaded and its thread started, in that order.
        /// </summary>
        private void frmQuickAlarm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!Cancel)
            {
                // Saving...
                if (!SaveAlarm())
                {
                    MessageBox.Show("Error saving alarm! Please try again or cancel!",
                        "G-Alarm", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    e.Cancel = true;
                    return;
                }

                Variables.QuickAlarm = StartIn;
                Functions.SaveOptions();
                StartMother.LoadAlarms();
                StartMother.StartThread();

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Must be called before the form is closed with Cancel false, since the save path calls
        /// StartMother.
        /// </summary>
        public void MyMother(frmStart frmMother)
        {
            StartMother = frmMother;
        }

        /// <summary>
        /// Stamps StartTime from the current OneTime and hands nAlarm to AlarmWriter.AddAlarm,
        /// returning its success flag to frmQuickAlarm_Closing.
        /// </summary>
        bool SaveAlarm()
        {
            Alarm aData = new Alarm();
            ArrayList aAlarms = new ArrayList();
            // Builds a zero-padded HH:mm:ss string. Example: a OneTime of 7:05:09 gives
            // "07:05:09". OneTime comes from the last tmrUpdate_Tick, so it can lag the moment OK
            // was pressed by up to a second.
            nAlarm.StartTime = nAlarm.OneTime.Hour.ToString("D2") + ":" + nAlarm.OneTime.Minute.ToString("D2") + ":" + nAlarm.OneTime.Second.ToString("D2");
            // stored with the other alarms, in the registry
            return AlarmWriter.AddAlarm(nAlarm, -1, false);

            aAlarms.Add(nAlarm);
            long MaxID = 0L;

            if (System.IO.File.Exists(Functions.StartupPath + "\\alarms.xml"))
            {
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(Functions.StartupPath + "\\alarms.xml");
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "Alarm")
                        aData = new Alarm();

                    if (reader.Name == "ID")
                    {
                        aData.ID = Convert.ToInt64(reader.ReadString());
                        if (MaxID < aData.ID) MaxID = aData.ID;
                    }
                    if (reader.Name == "Active") aData.Active = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "StartTime") aData.StartTime = reader.ReadString();
                    if (reader.Name == "Weekdays") aData.Weekdays = reader.ReadString();
                    if (reader.Name == "Description") aData.Description = reader.ReadString();
                    if (reader.Name == "Playlist") aData.Playlist = reader.ReadString();
                    if (reader.Name == "Random") aData.Random = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Snooze") aData.Snooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "Volume") aData.Volume = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "FadeIn") aData.FadeIn = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Labyrinth") aData.Labyrinth = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "ForceVolume") aData.ForceVolume = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "ConfirmAlarm") aData.ConfirmClose = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Vibrate") aData.Vibrate = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "Maths") aData.Maths = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "NoMazeAfterSnooze") aData.NoMazeAfterSnooze = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "RepeatMinutes") aData.RepeatMinutes = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "RepeatTimes") aData.RepeatTimes = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "AlarmType") aData.AlarmType = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "OneTime")
                    {
                        string onetime = reader.ReadString();
                        string[] imsi = onetime.Split('.');
                        aData.OneTime = new DateTime(Convert.ToInt32(imsi[0]), Convert.ToInt32(imsi[1]), 
                            Convert.ToInt32(imsi[2]), Convert.ToInt32(imsi[3]),
                            Convert.ToInt32(imsi[4]), Convert.ToInt32(imsi[5]));
                    }
                    if (reader.Name == "DeleteAfterExecution") aData.DeleteAfterExecution = Convert.ToBoolean(reader.ReadString());
                    if (reader.Name == "AutoSnooze") aData.AutoSnooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "Every") aData.Every = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "FadeInDuration") aData.FadeInDuration = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeMode") aData.SnoozeMode = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeDecrease") aData.DecreaseSnooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "SnoozeRandom") aData.RandomMinSnooze = Convert.ToInt32(reader.ReadString());
                    if (reader.Name == "MazesNumber") aData.MazesNumber = Convert.ToInt32(reader.ReadString());

                    if (reader.NodeType == System.Xml.XmlNodeType.EndElement && reader.Name == "Alarm" && aData.ID > 0L)
                    {
                        if (aData.AlarmType != 1 || !aData.DeleteAfterExecution || aData.OneTime > Functions.Now())
                            aAlarms.Add(aData);
                        aData = new Alarm();
                    }
                }

                reader.Close();
            }

            // Writing ...

            try
            {
                System.Xml.XmlWriterSettings xws = new System.Xml.XmlWriterSettings();
                xws.Indent = true;
                xws.IndentChars = "   ";
                xws.ConformanceLevel = System.Xml.ConformanceLevel.Auto;

                System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(Functions.StartupPath + "\\alarms.xml", xws);
                writer.WriteStartElement("GAlarm");

                int i2 = 0;
                foreach (Alarm data in aAlarms)
                {
                    i2++;

                    if (data.ID == 0) data.ID = MaxID + 1;

                    writer.WriteStartElement("Alarm");
                    writer.WriteElementString("ID", Convert.ToString(data.ID));
                    writer.WriteElementString("Active", Convert.ToString(data.Active));
                    writer.WriteElementString("Description", data.Description);
                    writer.WriteElementString("AlarmType", Convert.ToString(data.AlarmType));
                    string _StartTime = data.OneTime.Year + "." + data.OneTime.Month + "." + data.OneTime.Day + "." + 
                        data.OneTime.Hour + "." + data.OneTime.Minute + "." + data.OneTime.Second;
                    writer.WriteElementString("OneTime", _StartTime);
                    writer.WriteElementString("Weekdays", data.Weekdays);
                    writer.WriteElementString("StartTime", data.StartTime);
                    writer.WriteElementString("Playlist", data.Playlist);
                    writer.WriteElementString("Random", Convert.ToString(data.Random));
                    writer.WriteElementString("Snooze", Convert.ToString(data.Snooze));
                    writer.WriteElementString("Volume", Convert.ToString(data.Volume));
                    writer.WriteElementString("FadeIn", Convert.ToString(data.FadeIn));
                    writer.WriteElementString("Labyrinth", Convert.ToString(data.Labyrinth));
                    writer.WriteElementString("ForceVolume", Convert.ToString(data.ForceVolume));
                    writer.WriteElementString("ConfirmAlarm", Convert.ToString(data.ConfirmClose));
                    writer.WriteElementString("Vibrate", Convert.ToString(data.Vibrate));
                    writer.WriteElementString("Maths", Convert.ToString(data.Maths));
                    writer.WriteElementString("NoMazeAfterSnooze", Convert.ToString(data.NoMazeAfterSnooze));
                    writer.WriteElementString("RepeatMinutes", Convert.ToString(data.RepeatMinutes));
                    writer.WriteElementString("RepeatTimes", Convert.ToString(data.RepeatTimes));
                    writer.WriteElementString("DeleteAfterExecution", Convert.ToString(data.DeleteAfterExecution));
                    writer.WriteElementString("Every", Convert.ToString(data.Every));
                    writer.WriteElementString("AutoSnooze", Convert.ToString(data.AutoSnooze));
                    writer.WriteElementString("FadeInDuration", Convert.ToString(data.FadeInDuration));
                    writer.WriteElementString("SnoozeMode", Convert.ToString(data.SnoozeMode));
                    writer.WriteElementString("SnoozeDecrease", Convert.ToString(data.DecreaseSnooze));
                    writer.WriteElementString("SnoozeRandom", Convert.ToString(data.RandomMinSnooze));
                    writer.WriteElementString("MazesNumber", Convert.ToString(data.MazesNumber));

                    // Plugin data!
                    if (data.AlarmType == 0 || data.AlarmType == 2)
                    {
                        string[] parts = data.StartTime.Split(':');
                        DateTime startTime = new DateTime(Functions.Now().Year, Functions.Now().Month, 
                            Functions.Now().Day, Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));

                        string timeText = startTime.ToLongTimeString();

                        if (timeText.Replace("AM", "") != timeText || timeText.Replace("PM", "") != timeText)
                        {
                            // On 12 h format - it is more complicated!
                            if (startTime.Hour >= 12)
                            {
                                timeText = ((startTime.Hour + 11) % 12 + 1).ToString() + ":" + startTime.Minute.ToString("D2") + " PM";
                            }
                            else
                            {
                                timeText = ((startTime.Hour + 11) % 12 + 1).ToString() + ":" + startTime.Minute.ToString("D2") + " AM";
                            }
                            timeText = data.Description + " " + timeText;
                        }
                        else
                        {
                            timeText = data.Description + " " + startTime.ToShortTimeString();
                        }

                        writer.WriteElementString("PluginFirstLine", timeText);
                        writer.WriteElementString("PluginSecondLine", Functions.LocalizeWeekdays(data.Weekdays));
                    }
                    if (data.AlarmType == 3)
                    {
                        string[] parts = data.StartTime.Split(':');
                        DateTime startTime = new DateTime(Functions.Now().Year, Functions.Now().Month,
                            Functions.Now().Day, Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));

                        string timeText = startTime.ToLongTimeString();

                        if (timeText.Replace("AM", "") != timeText || timeText.Replace("PM", "") != timeText)
                        {
                            // On 12 h format - it is more complicated!
                            if (startTime.Hour >= 12)
                            {
                                timeText = ((startTime.Hour + 11) % 12 + 1).ToString() + ":" + startTime.Minute.ToString("D2") + " PM";
                            }
                            else
                            {
                                timeText = ((startTime.Hour + 11) % 12 + 1).ToString() + ":" + startTime.Minute.ToString("D2") + " AM";
                            }
                            timeText = data.Description + " " + timeText;
                        }
                        else
                        {
                            timeText = data.Description + " " + startTime.ToShortTimeString();
                        }

                        writer.WriteElementString("PluginFirstLine", timeText);
                        string secondText = "Every |EVERY| weeks on |WEEKDAY|";
                        if (Variables.Languages[85] != null && Variables.Languages[85].Length > 0) secondText = Variables.Languages[85];
                        writer.WriteElementString("PluginSecondLine", secondText.Replace("|EVERY|", Convert.ToString(data.Every)).Replace("|WEEKDAY|", data.OneTime.ToString("dddd")));
                    }
                    else if (data.AlarmType == 1)
                    {
                        DateTime startTime = data.OneTime;

                        string timeText = startTime.ToLongTimeString();

                        if (timeText.Replace("AM", "") != timeText || timeText.Replace("PM", "") != timeText)
                        {
                            // On 12 h format - it is more complicated!
                            if (startTime.Hour >= 12)
                            {
                                timeText = ((startTime.Hour + 11) % 12 + 1).ToString() + ":" + startTime.Minute.ToString("D2") + " PM";
                            }
                            else
                            {
                                timeText = ((startTime.Hour + 11) % 12 + 1).ToString() + ":" + startTime.Minute.ToString("D2") + " AM";
                            }
                            timeText = data.OneTime.ToShortDateString() + " " + timeText;
                        }
                        else
                        {
                            timeText = data.OneTime.ToShortDateString() + " " + data.OneTime.ToShortTimeString();
                        }

                        writer.WriteElementString("PluginFirstLine", data.Description + timeText.Replace(data.OneTime.ToShortDateString(), ""));
                        writer.WriteElementString("PluginSecondLine", timeText);
                    }

                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.Close();
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Renders StartIn through language entry 110, or the English template, and recomputes the
        /// alarm moment as now plus StartIn. Because tmrUpdate calls this every second, the target
        /// time moves forward with the clock until OK is pressed. Example: StartIn 28800 shows "in
        /// 8 hours and 00 minutes" and a time 8 hours ahead.
        /// </summary>
        private void tmrUpdate_Tick(object sender, EventArgs e)
        {
            string IstLine = "in |HOURS| hours and |MINUTES| minutes";
            if (Variables.Languages[110] != null && Variables.Languages[110].Length > 0) IstLine = Variables.Languages[110];

            lblIn.Text = IstLine.Replace("|HOURS|", FormatTime(StartIn, false)).Replace("|MINUTES|", FormatTime(StartIn, true));
            // OneTime is the value SaveAlarm later formats into StartTime and hands to
            // AlarmWriter.
            nAlarm.OneTime = Functions.Now().AddSeconds(StartIn);
            lblTime.Text = nAlarm.OneTime.ToLongTimeString();
        }

        /// <summary>
        /// Swaps in the pressed image; pictCancel_MouseUp restores it from CancelBmp. The OK button
        /// pair below works the same way with OKBmp.
        /// </summary>
        private void pictCancel_MouseDown(object sender, MouseEventArgs e)
        {
            pictCancel.Image = Functions.SetPress(pictCancel);
        }

        private void pictCancel_MouseUp(object sender, MouseEventArgs e)
        {
            Functions.LoadImage(ref pictCancel, CancelBmp);
        }

        private void pictOK_MouseDown(object sender, MouseEventArgs e)
        {
            pictOK.Image = Functions.SetPress(pictOK);
        }

        private void pictOK_MouseUp(object sender, MouseEventArgs e)
        {
            Functions.LoadImage(ref pictOK, OKBmp);
        }

        #endregion
        #region Dispose

        /// <summary>
        /// Standard designer disposal of the component container, followed by the base Form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Windows Form Designer generated code

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private System.Windows.Forms.Label lblWakeup;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.PictureBox pictHourDown;
        private System.Windows.Forms.PictureBox pictMinDown;
        private System.Windows.Forms.PictureBox pictSecDown;
        private System.Windows.Forms.PictureBox pictHourUp;
        private System.Windows.Forms.PictureBox pictMinUp;
        private System.Windows.Forms.PictureBox pictSecUp;
        private System.Windows.Forms.Label lblSecond;
        private System.Windows.Forms.Label lblMinute;
        private System.Windows.Forms.Label lblHour;
        private System.Windows.Forms.Label lblIn;
        private System.Windows.Forms.PictureBox pictCancel;
        private System.Windows.Forms.PictureBox pictOK;
        /// <summary>
        /// Auto-repeat timer for held arrows. It is disabled until a MouseDown handler enables it.
        /// </summary>
        private System.Windows.Forms.Timer tmrUpDown;
        /// <summary>
        /// Enabled in the designer at 1000 ms so the countdown labels and nAlarm.OneTime stay
        /// current while the form is open.
        /// </summary>
        private System.Windows.Forms.Timer tmrUpdate;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The designer setup hides the seconds label and arrows, so users can only adjust whole
        /// hours and minutes, while the second handlers stay wired. The label Tag numbers feed
        /// TranslateAll, tmrUpDown starts at 800 ms to match tIv, and Closing is wired to
        /// frmQuickAlarm_Closing.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblWakeup = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.pictHourDown = new System.Windows.Forms.PictureBox();
            this.pictMinDown = new System.Windows.Forms.PictureBox();
            this.pictSecDown = new System.Windows.Forms.PictureBox();
            this.pictHourUp = new System.Windows.Forms.PictureBox();
            this.pictMinUp = new System.Windows.Forms.PictureBox();
            this.pictSecUp = new System.Windows.Forms.PictureBox();
            this.lblSecond = new System.Windows.Forms.Label();
            this.lblMinute = new System.Windows.Forms.Label();
            this.lblHour = new System.Windows.Forms.Label();
            this.lblIn = new System.Windows.Forms.Label();
            this.pictCancel = new System.Windows.Forms.PictureBox();
            this.pictOK = new System.Windows.Forms.PictureBox();
            this.tmrUpDown = new System.Windows.Forms.Timer();
            this.tmrUpdate = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // lblWakeup
            // 
            this.lblWakeup.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblWakeup.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblWakeup.Location = new System.Drawing.Point(7, 7);
            this.lblWakeup.Name = "lblWakeup";
            this.lblWakeup.Size = new System.Drawing.Size(230, 20);
            this.lblWakeup.Tag = "109";
            this.lblWakeup.Text = "Wake me up at:";
            // 
            // lblTime
            // 
            this.lblTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblTime.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblTime.Location = new System.Drawing.Point(0, 38);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(240, 20);
            this.lblTime.Text = "08:30:00 PM";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictHourDown
            // 
            this.pictHourDown.Location = new System.Drawing.Point(100, 114);
            this.pictHourDown.Name = "pictHourDown";
            this.pictHourDown.Size = new System.Drawing.Size(36, 36);
            this.pictHourDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictHourDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictHourDown_MouseDown);
            this.pictHourDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictHourDown_MouseUp);
            // 
            // pictMinDown
            // 
            this.pictMinDown.Location = new System.Drawing.Point(100, 164);
            this.pictMinDown.Name = "pictMinDown";
            this.pictMinDown.Size = new System.Drawing.Size(36, 36);
            this.pictMinDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMinDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMinDown_MouseDown);
            this.pictMinDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMinDown_MouseUp);
            // 
            // pictSecDown
            // 
            this.pictSecDown.Location = new System.Drawing.Point(100, 204);
            this.pictSecDown.Name = "pictSecDown";
            this.pictSecDown.Size = new System.Drawing.Size(36, 36);
            this.pictSecDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSecDown.Visible = false;
            this.pictSecDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSecDown_MouseDown);
            this.pictSecDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSecDown_MouseUp);
            // 
            // pictHourUp
            // 
            this.pictHourUp.Location = new System.Drawing.Point(166, 114);
            this.pictHourUp.Name = "pictHourUp";
            this.pictHourUp.Size = new System.Drawing.Size(36, 36);
            this.pictHourUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictHourUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictHourUp_MouseDown);
            this.pictHourUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictHourUp_MouseUp);
            // 
            // pictMinUp
            // 
            this.pictMinUp.Location = new System.Drawing.Point(166, 164);
            this.pictMinUp.Name = "pictMinUp";
            this.pictMinUp.Size = new System.Drawing.Size(36, 36);
            this.pictMinUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMinUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMinUp_MouseDown);
            this.pictMinUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMinUp_MouseUp);
            // 
            // pictSecUp
            // 
            this.pictSecUp.Location = new System.Drawing.Point(166, 204);
            this.pictSecUp.Name = "pictSecUp";
            this.pictSecUp.Size = new System.Drawing.Size(36, 36);
            this.pictSecUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSecUp.Visible = false;
            this.pictSecUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSecUp_MouseDown);
            this.pictSecUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSecUp_MouseUp);
            // 
            // lblSecond
            // 
            this.lblSecond.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSecond.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSecond.Location = new System.Drawing.Point(7, 212);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.Size = new System.Drawing.Size(90, 20);
            this.lblSecond.Tag = "9";
            this.lblSecond.Text = "Second:";
            this.lblSecond.Visible = false;
            // 
            // lblMinute
            // 
            this.lblMinute.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblMinute.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblMinute.Location = new System.Drawing.Point(7, 172);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new System.Drawing.Size(90, 20);
            this.lblMinute.Tag = "8";
            this.lblMinute.Text = "Minute:";
            // 
            // lblHour
            // 
            this.lblHour.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblHour.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblHour.Location = new System.Drawing.Point(7, 122);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(90, 20);
            this.lblHour.Tag = "7";
            this.lblHour.Text = "Hour:";
            // 
            // lblIn
            // 
            this.lblIn.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblIn.Location = new System.Drawing.Point(13, 64);
            this.lblIn.Name = "lblIn";
            this.lblIn.Size = new System.Drawing.Size(223, 30);
            this.lblIn.Text = "in 24 hours and 59 minutes";
            this.lblIn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictCancel
            // 
            this.pictCancel.Location = new System.Drawing.Point(0, 258);
            this.pictCancel.Name = "pictCancel";
            this.pictCancel.Size = new System.Drawing.Size(120, 36);
            this.pictCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictCancel.Tag = "p20";
            this.pictCancel.Click += new System.EventHandler(this.pictCancel_Click);
            this.pictCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictCancel_MouseDown);
            this.pictCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictCancel_MouseUp);
            // 
            // pictOK
            // 
            this.pictOK.Location = new System.Drawing.Point(120, 258);
            this.pictOK.Name = "pictOK";
            this.pictOK.Size = new System.Drawing.Size(120, 36);
            this.pictOK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictOK.Tag = "p21";
            this.pictOK.Click += new System.EventHandler(this.pictOK_Click);
            this.pictOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictOK_MouseDown);
            this.pictOK.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictOK_MouseUp);
            // 
            // tmrUpDown
            // 
            this.tmrUpDown.Interval = 800;
            this.tmrUpDown.Tick += new System.EventHandler(this.tmrUpDown_Tick);
            // 
            // tmrUpdate
            // 
            this.tmrUpdate.Enabled = true;
            this.tmrUpdate.Interval = 1000;
            this.tmrUpdate.Tick += new System.EventHandler(this.tmrUpdate_Tick);
            // 
            // frmQuickAlarm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Controls.Add(this.pictCancel);
            this.Controls.Add(this.pictOK);
            this.Controls.Add(this.lblIn);
            this.Controls.Add(this.lblSecond);
            this.Controls.Add(this.lblMinute);
            this.Controls.Add(this.lblHour);
            this.Controls.Add(this.pictSecUp);
            this.Controls.Add(this.pictSecDown);
            this.Controls.Add(this.pictMinUp);
            this.Controls.Add(this.pictMinDown);
            this.Controls.Add(this.pictHourUp);
            this.Controls.Add(this.pictHourDown);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblWakeup);
            this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "frmQuickAlarm";
            this.Text = "G-Alarm";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmQuickAlarm_Closing);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
