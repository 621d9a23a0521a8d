/*
 * Builds the alarm-setup screen: a basic page that stacks its controls in one scrolling column and
 * fills them from a chosen template alarm, a smaller page that only offers the template choice,
 * and a wrapper around the cellcore SIM functions. Both pages follow the same two steps. Load
 * creates the controls once and rebuilds the template list on every call. Position clears the
 * sub-page's movable and sticky lists and re-adds each control below the one before. Choosing a
 * template replaces the owner's shared alarm-being-added and copies its fields into the controls
 * and the owner's shared playlist. The SIM class opens a cellcore handle, reads the phone lock
 * state and, if needed, unlocks with a PIN and calls EnablePhone.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace GAlarm
{
    class pBasicAlarm : APage
    {
        /// <summary>
        /// The only sub-page of this page; every control is added to its Movable list, and its
        /// Loaded flag guards one-time control creation.
        /// </summary>
        ASubPage sBasicAlarm = new ASubPage();

        ASeparator sepTemplate;
        ASeparator sepDescription;
        ASeparator sepTime;
        ASeparator sepDate;
        ASeparator sepPlaylist;
        ASeparator sepSnooze;
        ASeparator sepTasks;
        ASeparator sepVolume;
        ASeparator sepAdvanced;

        ALabel lblTemplate;
        public ADropDown cmbTemplate;
        ALabel lblDescription;
        public ATextbox txtDescription;
        ALabel lblTime;
        public AClock clkTime;
        ALabel lblDate;
        public ASmallChkBox chkMo;
        public ASmallChkBox chkTu;
        public ASmallChkBox chkWe;
        public ASmallChkBox chkTh;
        public ASmallChkBox chkFr;
        public ASmallChkBox chkSa;
        public ASmallChkBox chkSu;
        public AIconButton btnPlaylist;
        ALabel lblSnooze;
        public ANumeric nmrSnooze;
        public ACheckbox chkTasks;
        public ACheckbox chkVolume;
        public ANumeric nmrVolume;
        AIconButton btnAdvanced;

        /// <summary>
        /// Added last in Position at the next free Y, so it sits below the final button.
        /// </summary>
        CSpacer Spacer;

        /// <summary>
        /// Registers the sub-page once at construction, so Load and Position can assume it is in
        /// SubPages.
        /// </summary>
        public pBasicAlarm()
        {
            Name = "pBasicAlarm";

            sBasicAlarm.Name = "sBasicAlarm";
            SubPages.Add(sBasicAlarm);
        }

        public override void Load()
        {
            // Controls are built only on the first Load; later calls skip this block and keep the
            // existing instances, including their event subscriptions, so handlers are not
            // attached twice.
            if (!sBasicAlarm.Loaded)
            {
                #region Temnplate
                sepTemplate = new ASeparator(Variables.Languages[250]);
                lblTemplate = new ALabel();
                lblTemplate.Text = Variables.Languages[250];
                cmbTemplate = new ADropDown();
                cmbTemplate.SelectedIndexChanged += new ADropDown.SelectedIndexChangedHandler(cmbTemplate_SelectedIndexChanged);
                #endregion
                #region Description
                sepDescription = new ASeparator(Variables.Languages[0]);
                lblDescription = new ALabel();
                lblDescription.Text = Variables.Languages[0];
                txtDescription = new ATextbox();
                #endregion
                #region Time
                sepTime = new ASeparator(Variables.Languages[6]);
                lblTime = new ALabel();
                lblTime.Text = Variables.Languages[6];
                clkTime = new AClock();
                #endregion
                #region Date
                sepDate = new ASeparator(Variables.Languages[12]);
                lblDate = new ALabel();
                lblDate.Text = Variables.Languages[12];
                // A fixed date that falls on a Monday; adding 0 to 6 days and formatting with
                // "ddd" gives the short day names Monday through Sunday in the current culture, so
                // the labels follow the device language.
                DateTime DefaultDate = new DateTime(2010, 03, 29);
                chkMo = new ASmallChkBox();
                chkMo.Text = DefaultDate.ToString("ddd");
                chkTu = new ASmallChkBox();
                chkTu.Text = DefaultDate.AddDays(1).ToString("ddd");
                chkWe = new ASmallChkBox();
                chkWe.Text = DefaultDate.AddDays(2).ToString("ddd");
                chkTh = new ASmallChkBox();
                chkTh.Text = DefaultDate.AddDays(3).ToString("ddd");
                chkFr = new ASmallChkBox();
                chkFr.Text = DefaultDate.AddDays(4).ToString("ddd");
                chkSa = new ASmallChkBox();
                chkSa.Text = DefaultDate.AddDays(5).ToString("ddd");
                chkSu = new ASmallChkBox();
                chkSu.Text = DefaultDate.AddDays(6).ToString("ddd");
                #endregion
                #region Playlist
                // Separators created with an empty caption act only as vertical gaps between
                // groups.
                sepPlaylist = new ASeparator("");
                btnPlaylist = new AIconButton();
                btnPlaylist.FirstLine = Variables.Languages[184];
                // Starts at zero songs; the handler rewrites this line with the real count of the
                // selected template's playlist.
                btnPlaylist.SecondLine = Variables.Languages[185] + " 0";
                btnPlaylist.Icon = ASkin.IPNGFromFile("frmAddAlarm\\icon_playlist");
                // Playlist and advanced buttons forward to handlers on the owner object, which
                // keeps the shared alarm state these pages edit.
                btnPlaylist.MouseUp += AControl.Owner.btnOpenPlaylist_MouseUp;
                #endregion
                #region Snooze
                sepSnooze = new ASeparator(Variables.Languages[4]);
                lblSnooze = new ALabel();
                lblSnooze.Text = Variables.Languages[4];
                nmrSnooze = new ANumeric();
                // Snooze is shown in whole minutes, from 1 to 999, while the alarm stores seconds
                // (see the conversion in the handler).
                nmrSnooze.MinValue = 1;
                nmrSnooze.MaxValue = 999;
                #endregion
                #region Tasks
                sepTasks = new ASeparator("");
                chkTasks = new ACheckbox();
                chkTasks.Text = Variables.Languages[243];
                #endregion
                #region Volume
                sepVolume = new ASeparator("");
                chkVolume = new ACheckbox();
                chkVolume.Text = Variables.Languages[34];
                nmrVolume = new ANumeric();
                // Volume runs from 0 to 100 in steps of 5.
                nmrVolume.MinValue = 0;
                nmrVolume.MaxValue = 100;
                nmrVolume.Step = 5;
                #endregion
                #region Advanced
                sepAdvanced = new ASeparator("");
                btnAdvanced = new AIconButton();
                btnAdvanced.FirstLine = Variables.Languages[252];
                btnAdvanced.Icon = ASkin.IPNGFromFile("frmAddAlarm\\icon_advanced");
                btnAdvanced.MouseUp += AControl.Owner.btnAddAlarmAdvanced_MouseUp;
                #endregion

                Spacer = new CSpacer();

                // Marks creation done, so the block above runs only once per sub-page.
                sBasicAlarm.Loaded = true;
            }

            // Runs on every Load, resetting the description to the default text even when the
            // controls already existed.
            txtDescription.Text = Variables.Languages[1];

            cmbTemplate.Items.Clear();
            // The localized entry holds the first two template captions separated by '|'; if it
            // has fewer than two parts, the index error is swallowed below and the list may be
            // left partial or empty.
            string[] TemplateList = Variables.Languages[251].Split('|');
            try
            {
                // Fixed entries keyed "0" and "-1" come first, then one entry per saved alarm
                // keyed by its ID as a string, which the handler converts back with
                // Convert.ToInt64.
                cmbTemplate.Items.Add(new ADropDown.CDropDownItem("0", TemplateList[0]));
                cmbTemplate.Items.Add(new ADropDown.CDropDownItem("-1", TemplateList[1]));
                if (AControl.Owner.AlarmsList.Count > 0)
                {
                    for (int i = 0; i < AControl.Owner.AlarmsList.Count; i++)
                    {
                        Alarm m = (Alarm)AControl.Owner.AlarmsList[i];
                        cmbTemplate.Items.Add(new ADropDown.CDropDownItem(m.ID.ToString(), m.Description));
                    }
                }
            }
            catch { }
            // Always selects the first entry after rebuilding the list.
            cmbTemplate.SelectedIndex = 0;
        }
        /// <summary>
        /// Loads the alarm behind the selected template into the owner's alAddAlarm and mirrors
        /// every field into the controls; while an existing alarm is being edited the template step
        /// is skipped and the current alAddAlarm is shown as is.
        /// </summary>
        void cmbTemplate_SelectedIndexChanged(object sender)
        {
            if (!AControl.Owner.IsAlarmEditing)
            {
                // Key "-1" starts from a fresh Alarm; any other key, including "0", is treated as
                // an alarm ID for Functions.GetAlarm.
                if (cmbTemplate.SelectedItem == "-1")
                    AControl.Owner.alAddAlarm = new Alarm();
                else
                {
                    try
                    {
                        // If the key does not convert or GetAlarm throws, the exception is
                        // swallowed and alAddAlarm keeps its previous object, which is then
                        // changed below.
                        AControl.Owner.alAddAlarm = Functions.GetAlarm(Convert.ToInt64(cmbTemplate.SelectedItem));
                        AControl.Owner.alAddAlarm.ID = Convert.ToInt64(cmbTemplate.SelectedItem);
                    }
                    catch
                    {
                    }
                }
                // Whatever alarm was loaded, the result gets ID -1 and is set active, so the
                // template's own ID is never kept on the alarm being added.
                AControl.Owner.alAddAlarm.ID = -1;
                AControl.Owner.alAddAlarm.Active = true;
            }
            Alarm alarm = AControl.Owner.alAddAlarm;

            // The description is copied only when editing; for a new alarm it keeps the default
            // text set in Load.
            if (AControl.Owner.IsAlarmEditing)
            {
                txtDescription.Text = alarm.Description;
            }

            // StartTime is expected as "hours:minutes"; for "07:30" the clock gets Hour 7 and
            // Minute 30. A value without a colon throws here, outside any try block.
            string[] StartTime = alarm.StartTime.Split(':');
            clkTime.Hour = Convert.ToInt32(StartTime[0]);
            clkTime.Minute = Convert.ToInt32(StartTime[1]);
            // Replace changes the string only if the code occurs, so each test is a substring
            // check: Weekdays "MoWeFr" checks Monday, Wednesday and Friday and leaves the rest
            // unchecked.
            chkMo.Checked = alarm.Weekdays.Replace("Mo", "") != alarm.Weekdays;
            chkTu.Checked = alarm.Weekdays.Replace("Tu", "") != alarm.Weekdays;
            chkWe.Checked = alarm.Weekdays.Replace("We", "") != alarm.Weekdays;
            chkTh.Checked = alarm.Weekdays.Replace("Th", "") != alarm.Weekdays;
            chkFr.Checked = alarm.Weekdays.Replace("Fr", "") != alarm.Weekdays;
            chkSa.Checked = alarm.Weekdays.Replace("Sa", "") != alarm.Weekdays;
            chkSu.Checked = alarm.Weekdays.Replace("Su", "") != alarm.Weekdays;
            // The owner's song list is replaced rather than cleared, so any other holder of the
            // old list keeps the old songs.
            AControl.Owner.PlaylistSongs = new ArrayList();
            // Songs are '|'-separated; blank or whitespace entries are dropped, so "a.mp3||b.mp3|"
            // gives two songs.
            string[] Playlist = alarm.Playlist.Split('|');
            foreach (string S in Playlist)
            {
                if (S != null && S.Trim().Length > 0)
                {
                    AControl.Owner.PlaylistSongs.Add(S);
                }
            }
            btnPlaylist.SecondLine = Variables.Languages[185] + " " + AControl.Owner.PlaylistSongs.Count;
            // Converts snooze seconds to minutes rounded half up: 90 s gives 1.5 + 0.5 = 2.0, so
            // 2; 89 s gives about 1.98, so 1. Zero seconds gives 0, below the control's MinValue
            // of 1.
            nmrSnooze.Value = (int)(((double)alarm.Snooze / 60) + 0.5);
            // One checkbox stands for both task kinds; it is checked if either the maths or the
            // labyrinth task is on.
            chkTasks.Checked = alarm.Maths || alarm.Labyrinth;
            chkVolume.Checked = alarm.ForceVolume;
            nmrVolume.Value = alarm.Volume;
            // Repaints the owner once after all controls are updated.
            AControl.Owner.DoInvalidate();
        }
        /// <summary>
        /// Rebuilds the layout from scratch each call; because each rectangle takes its Y from
        /// GetNextMovableY before the control is added, the order of Add calls sets the vertical
        /// order.
        /// </summary>
        public override void Position()
        {
            #region Template etc.
            sBasicAlarm.MouseMoveTopLeft = new Point(0, 0);
            sBasicAlarm.Movable.Clear();
            sBasicAlarm.Sticky.Clear();
            // The scrolling area spans the screen minus 40 pixels at the bottom, where the sticky
            // buttons stay fixed.
            sBasicAlarm.MovableRect = new Rectangle(0, 0, AScale.FullWidth, AScale.FullHeight - 40);
            sBasicAlarm.Sticky.Add(AControl.Owner.btnOK);
            sBasicAlarm.Sticky.Add(AControl.Owner.btnCancel);
            sBasicAlarm.Sticky.Add(AControl.Owner.btnCommonSpacer);

            // The template chooser appears only when adding an alarm; when editing, the column
            // starts at the description.
            if (!AControl.Owner.IsAlarmEditing)
            {
                // Separator and label read GetNextMovableY before either is added, so both get the
                // same Y and the label lies on top of the separator.
                sepTemplate.Rectangle = new Rectangle(0, sBasicAlarm.GetNextMovableY + 7, AScale.FullWidth, 22);
                lblTemplate.Rectangle = new Rectangle(7, sBasicAlarm.GetNextMovableY + 7, AScale.FullWidth - 14, 22);
                sBasicAlarm.Movable.Add(sepTemplate);
                sBasicAlarm.Movable.Add(lblTemplate);
                cmbTemplate.Rectangle = new Rectangle(14, sBasicAlarm.GetNextMovableY, AScale.FullWidth - 21, 30);
                sBasicAlarm.Movable.Add(cmbTemplate);
            }
            #endregion

            sepDescription.Rectangle = new Rectangle(0, sBasicAlarm.GetNextMovableY + 7, AScale.FullWidth, 22);
            lblDescription.Rectangle = new Rectangle(7, sBasicAlarm.GetNextMovableY + 7, AScale.FullWidth - 14, 22);
            sBasicAlarm.Movable.Add(sepDescription);
            sBasicAlarm.Movable.Add(lblDescription);
            txtDescription.Rectangle = new Rectangle(14, sBasicAlarm.GetNextMovableY, AScale.FullWidth - 28, 30);
            sBasicAlarm.Movable.Add(txtDescription);

            #region Time
            sepTime.Rectangle = new Rectangle(0, sBasicAlarm.GetNextMovableY + 5, AScale.FullWidth, 27);
            lblTime.Rectangle = new Rectangle(7, sBasicAlarm.GetNextMovableY + 7, AScale.FullWidth - 14, 25);
            sBasicAlarm.Movable.Add(sepTime);
            sBasicAlarm.Movable.Add(lblTime);

            // The 198-pixel clock is centred: left edge at half the width minus 99.
            clkTime.Rectangle = new Rectangle(AScale.FullWidth / 2 - 99, sBasicAlarm.GetNextMovableY, 198, 90);
            sBasicAlarm.Movable.Add(clkTime);
            #endregion

            #region Date
            sepDate.Rectangle = new Rectangle(0, sBasicAlarm.GetNextMovableY + 7, AScale.FullWidth, 22);
            lblDate.Rectangle = new Rectangle(7, sBasicAlarm.GetNextMovableY + 7, AScale.FullWidth - 14, 22);
            sBasicAlarm.Movable.Add(sepDate);
            sBasicAlarm.Movable.Add(lblDate);

            // Seven boxes 34 pixels wide take 238 pixels, so starting at half the width minus 119
            // centres the row; on a 240-pixel screen they run from x 1 to 239.
            int x = AScale.FullWidth / 2 - 119;
            chkMo.Rectangle = new Rectangle(x, sBasicAlarm.GetNextMovableY, 34, 52); x += 34;
            chkTu.Rectangle = new Rectangle(x, sBasicAlarm.GetNextMovableY, 34, 52); x += 34;
            chkWe.Rectangle = new Rectangle(x, sBasicAlarm.GetNextMovableY, 34, 52); x += 34;
            chkTh.Rectangle = new Rectangle(x, sBasicAlarm.GetNextMovableY, 34, 52); x += 34;
            chkFr.Rectangle = new Rectangle(x, sBasicAlarm.GetNextMovableY, 34, 52); x += 34;
            chkSa.Rectangle = new Rectangle(x, sBasicAlarm.GetNextMovableY, 34, 52); x += 34;
            chkSu.Rectangle = new Rectangle(x, sBasicAlarm.GetNextMovableY, 34, 52);
            sBasicAlarm.Movable.Add(chkMo);
            sBasicAlarm.Movable.Add(chkTu);
            sBasicAlarm.Movable.Add(chkWe);
            sBasicAlarm.Movable.Add(chkTh);
            sBasicAlarm.Movable.Add(chkFr);
            sBasicAlarm.Movable.Add(chkSa);
            sBasicAlarm.Movable.Add(chkSu);
            #endregion

            // The 14-pixel unlabelled separators add a small gap before the following control.
            sepPlaylist.Rectangle = new Rectangle(0, sBasicAlarm.GetNextMovableY, AScale.FullWidth, 14);
            sBasicAlarm.Movable.Add(sepPlaylist);
            btnPlaylist.Rectangle = new Rectangle(AScale.FullWidth / 2 - 120, sBasicAlarm.GetNextMovableY, 240, 50);
            sBasicAlarm.Movable.Add(btnPlaylist);

            #region Snooze
            sepSnooze.Rectangle = new Rectangle(0, sBasicAlarm.GetNextMovableY + 5, AScale.FullWidth, 27);
            lblSnooze.Rectangle = new Rectangle(7, sBasicAlarm.GetNextMovableY + 7, AScale.FullWidth - 14, 25);
            sBasicAlarm.Movable.Add(sepSnooze);
            sBasicAlarm.Movable.Add(lblSnooze);
            nmrSnooze.Rectangle = new Rectangle(AScale.FullWidth / 2 - 63, sBasicAlarm.GetNextMovableY, 126, 40);
            sBasicAlarm.Movable.Add(nmrSnooze);
            #endregion

            #region Tasks
            sepTasks.Rectangle = new Rectangle(0, sBasicAlarm.GetNextMovableY, AScale.FullWidth, 14);
            sBasicAlarm.Movable.Add(sepTasks);
            chkTasks.Rectangle = new Rectangle(7, sBasicAlarm.GetNextMovableY, AScale.FullWidth - 14, 44);
            sBasicAlarm.Movable.Add(chkTasks);
            #endregion
            #region Volume
            sepVolume.Rectangle = new Rectangle(0, sBasicAlarm.GetNextMovableY, AScale.FullWidth, 14);
            sBasicAlarm.Movable.Add(sepVolume);
            chkVolume.Rectangle = new Rectangle(7, sBasicAlarm.GetNextMovableY, AScale.FullWidth - 14, 44);
            sBasicAlarm.Movable.Add(chkVolume);
            nmrVolume.Rectangle = new Rectangle(AScale.FullWidth / 2 - 63, sBasicAlarm.GetNextMovableY, 126, 40);
            sBasicAlarm.Movable.Add(nmrVolume);
            #endregion

            #region Advanced
            sepAdvanced.Rectangle = new Rectangle(0, sBasicAlarm.GetNextMovableY, AScale.FullWidth, 14);
            sBasicAlarm.Movable.Add(sepAdvanced);
            btnAdvanced.Rectangle = new Rectangle(AScale.FullWidth / 2 - 120, sBasicAlarm.GetNextMovableY, 240, 50);
            sBasicAlarm.Movable.Add(btnAdvanced);
            #endregion

            // The spacer takes the Y below the last button and is added last, marking the bottom
            // of the scrolling content.
            Spacer.Top = sBasicAlarm.GetNextMovableY;
            sBasicAlarm.Movable.Add(Spacer);
        }
    }

    /// <summary>
    /// A page holding only a label and the template drop-down, filled from the same localized list
    /// and saved alarms as the basic page.
    /// </summary>
    class pAATemplate : APage
    {
        public pAATemplate()
        {
            Name = "pAATemplate";

            sAATemplate.Name = "sAATemplate";
            SubPages.Add(sAATemplate);
        }

        /// <summary>
        /// Sub-page registered in the constructor; Load and Position lay their controls out on it.
        /// </summary>
        ASubPage sAATemplate = new ASubPage();

        ALabel lblTemplate;
        public ADropDown cmbTemplate;

        public override void Load()
        {
            if (!sAATemplate.Loaded)
            {
                lblTemplate = new ALabel();
                lblTemplate.Text = Variables.Languages[253];
                cmbTemplate = new ADropDown();

                sAATemplate.Loaded = false;
            }

            // Runs on every Load: the two fixed entries, then one per saved alarm keyed by its ID;
            // a list with fewer than two parts makes the indexing throw, which is swallowed.
            string[] TemplateList = Variables.Languages[251].Split('|');
            try
            {
                cmbTemplate.Items.Add(new ADropDown.CDropDownItem("0", TemplateList[0]));
                cmbTemplate.Items.Add(new ADropDown.CDropDownItem("-1", TemplateList[1]));
                if (AControl.Owner.AlarmsList.Count > 0)
                {
                    for (int i = 0; i < AControl.Owner.AlarmsList.Count; i++)
                    {
                        Alarm m = (Alarm)AControl.Owner.AlarmsList[i];
                        cmbTemplate.Items.Add(new ADropDown.CDropDownItem(m.ID.ToString(), m.Description));
                    }
                }
            }
            catch { }
            cmbTemplate.SelectedIndex = 0;

        }
        /// <summary>
        /// Same sticky-button layout as the basic page, with the label above the drop-down.
        /// </summary>
        public override void Position()
        {
            sAATemplate.MouseMoveTopLeft = new Point(0, 0);
            sAATemplate.Movable.Clear();
            sAATemplate.Sticky.Clear();
            sAATemplate.MovableRect = new Rectangle(0, 0, AScale.FullWidth, AScale.FullHeight - 40);
            sAATemplate.Sticky.Add(AControl.Owner.btnOK);
            sAATemplate.Sticky.Add(AControl.Owner.btnCancel);
            sAATemplate.Sticky.Add(AControl.Owner.btnCommonSpacer);

            lblTemplate.Rectangle = new Rectangle(7, sAATemplate.GetNextMovableY + 7, AScale.FullWidth - 14, 45);
            sAATemplate.Movable.Add(lblTemplate);
            cmbTemplate.Rectangle = new Rectangle(14, sAATemplate.GetNextMovableY + 3, AScale.FullWidth - 21, 30);
            sAATemplate.Movable.Add(cmbTemplate);
        }
    }
}
