/*
 * Builds and fills the alarm editor form. The constructor fits the time and date labels inside
 * their panels, starts the time at the current minute and the one-time date at the next time that
 * minute comes round, loads the arrow, check and button images, applies theme colors and
 * translates every tagged control. MyMother runs next: with NewAlarm false it copies a saved alarm
 * into the controls, otherwise it calls LoadLastAlarm. OpenReturn adds chosen files to the
 * playlist tree, and CheckForError blocks saving until there is a song and, for weekday patterns,
 * a ticked day.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Microsoft.WindowsCE.Forms;

namespace GAlarm
{
	public partial class frmAddAlarm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read by MyMother to choose between loading the saved alarm and LoadLastAlarm, so it has
		/// to be set before MyMother is called.
		/// </summary>
		public bool NewAlarm = true;

        /// <summary>
        /// Hides Form.ActiveControl: the getter searches the whole control tree for the focused
        /// control, and the setter only calls Focus when the control is not already focused. A null
        /// value throws on the Focused check.
        /// </summary>
        public new virtual Control ActiveControl
        {
            get
            {
                return GetFocusedControl(this);
            }
            set
            {
                if (!value.Focused) // True on all platforms except desktop
                {
                    value.Focus();
                }
            }
        }

        /// <summary>
        /// Depth-first, pre-order search: a control is tested before its children, and the first
        /// focused control found is returned. It returns null when nothing in the tree has focus.
        /// </summary>
        private Control GetFocusedControl(Control parent) { 
            // true on desktop, false on Windows Mobile
            if (parent.Focused) 
                return parent; 
            foreach (Control child in parent.Controls) { 
                Control result = GetFocusedControl(child); 
                if (result != null) 
                    return result; 
            } 
            return null; 
        } 

		/// <summary>
		/// Scale of the current client width against a 480-pixel-wide layout.
		/// </summary>
		private double Ratio=1;

		/// <summary>
		/// Holds the designer's tmrUpDown interval, read in the constructor.
		/// </summary>
		private int tIv=500;

		/// <summary>
		/// Stays true for a new alarm; when editing, MyMother copies the saved alarm's Active flag
		/// here.
		/// </summary>
		private bool AlarmActive=true;
		
		public frmAddAlarm()
		{
			InitializeComponent();
			Functions.ResizeAll(this);

			// Example: a 240-pixel-wide client gives 0.5, and a 720-pixel-wide client gives 1.5.
			// Widths under 240 are raised to 0.5 by the next line.
			Ratio=(double)(this.ClientRectangle.Width) / (double)(480);
			if (Ratio<0.5) Ratio=0.5;

			// The inset is Ratio rounded to the nearest whole pixel: 0.5 gives (int)1.0 = 1, 1.0
			// gives (int)1.5 = 1 and 1.5 gives (int)2.0 = 2. The label is moved in by that amount
			// on each side, which leaves a border of panel color around it.
			lblTime.Left=pnlTimeBG.Left+(int)(Ratio+0.5);
			lblTime.Width=pnlTimeBG.Width-(2*(int)(Ratio+0.5));
			lblTime.Top=pnlTimeBG.Top+(int)(Ratio+0.5);
			lblTime.Height=pnlTimeBG.Height-(2*(int)(Ratio+0.5));

			lblOneTime.Left=pnlOneTime.Left+(int)(Ratio+0.5);
			lblOneTime.Top=pnlOneTime.Top+(int)(Ratio+0.5);
			lblOneTime.Width=pnlOneTime.Width-(2*(int)(Ratio+0.5));
			lblOneTime.Height=pnlOneTime.Height-(2*(int)(Ratio+0.5));

			// Ratio is worked out again here without the 0.5 floor, so from this line on it is the
			// raw width ratio. For example, a 200-pixel-wide client gives about 0.417.
			Ratio=(double)(this.ClientRectangle.Width) / (double)(480);

			tIv=tmrUpDown.Interval;

			// These starting sizes and positions are saved before anything else in the form can
			// change them.
			PictCancelHeight=pictCancel.Height;
			OrigTabHeight=tabPages.Height;
			OrigButtonsTop=pnlButtons.Top;
			// The current time with the seconds set to zero, so the alarm starts on a whole
			// minute.
			cmbTime.Value=new DateTime(Functions.Now().Year,Functions.Now().Month,Functions.Now().Day,Functions.Now().Hour,Functions.Now().Minute,0);
			cmbOneTime.Value=cmbTime.Value;
			// Setting the seconds to zero nearly always puts the value slightly in the past. For
			// example, at 07:30:20 the value is 07:30:00, which is earlier than now, so the
			// one-time date moves to tomorrow.
			if (cmbOneTime.Value<Functions.Now()) cmbOneTime.Value=cmbOneTime.Value.AddDays(1);
			string lbltext="Date:";
			// When entry 73 of Variables.Languages is non-empty, it replaces the default "Date:"
			// label text.
			if (Variables.Languages[73]!=null && Variables.Languages[73].Length>0)	lbltext=Variables.Languages[73];
			lblOneTime.Text=lbltext+" "+cmbOneTime.Value.ToShortDateString();

			try
			{
				// The volume box starts at the value GetVolume returns, and at 50 if that call
				// throws.
				nmrMaxVolume.Value=(decimal)Functions.GetVolume();
			}
			catch (Exception)
			{
				nmrMaxVolume.Value=50;

			}

			// A 12-hour clock is detected by looking for AM or PM in the current long time string,
			// upper-cased; the Replace calls change the string only when that text is present. On
			// 24-hour systems the AM/PM controls keep their designer visibility.
			string today=Functions.Now().ToLongTimeString();
			today=today.ToUpper();
			if ((today.Replace("PM",""))!=today || (today.Replace("AM",""))!=today) 
			{
				pictAMPMUp.Visible=true;
				pictAMPMDown.Visible=true;
				lblAMPM.Visible=true;
			}

			Functions.LoadImage(ref pictChkRandomFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictChkRandomTrue,Variables.CheckTrue);

			Functions.LoadImage(ref pictMoFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictMoTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictTuFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictTuTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictWeFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictWeTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictThFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictThTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictFrFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictFrTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictSaFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictSaTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictSuFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictSuTrue,Variables.CheckTrue);

			Functions.LoadImage(ref pictConfirmFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictConfirmTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictForceVolumeFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictForceVolumeTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictFadeInFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictFadeInTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictMazeFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictMazeTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictVibrateFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictVibrateTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictMathsFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictMathsTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictNoMazeAfterSnoozeFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictNoMazeAfterSnoozeTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictDeleteAfterFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictDeleteAfterTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictWorkdaysFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictWorkdaysTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictWeekendFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictWeekendTrue,Variables.CheckTrue);
			Functions.LoadImage(ref pictAllDaysFalse,Variables.CheckFalse);
			Functions.LoadImage(ref pictAllDaysTrue,Variables.CheckTrue);

			Functions.LoadImage(ref pictHourDown,Variables.Down);
			Functions.LoadImage(ref pictMinDown,Variables.Down);
			Functions.LoadImage(ref pictSecDown,Variables.Down);
			Functions.LoadImage(ref pictSnoozeDown,Variables.Down);
			Functions.LoadImage(ref pictVolDown,Variables.Down);
			Functions.LoadImage(ref pictHourUp,Variables.Up);
			Functions.LoadImage(ref pictMinUp,Variables.Up);
			Functions.LoadImage(ref pictSecUp,Variables.Up);
			Functions.LoadImage(ref pictVolUp,Variables.Up);
			Functions.LoadImage(ref pictSnoozeUp,Variables.Up);
			Functions.LoadImage(ref pictRepMinDown,Variables.Down);
			Functions.LoadImage(ref pictRepTimesDown,Variables.Down);
			Functions.LoadImage(ref pictRepTimesUp,Variables.Up);
			Functions.LoadImage(ref pictRepMinUp,Variables.Up);
			Functions.LoadImage(ref pictYearDown,Variables.Down);
			Functions.LoadImage(ref pictMonthDown,Variables.Down);
			Functions.LoadImage(ref pictDayDown,Variables.Down);
			Functions.LoadImage(ref pictYearUp,Variables.Up);
			Functions.LoadImage(ref pictMonthUp,Variables.Up);
			Functions.LoadImage(ref pictDayUp,Variables.Up);
			Functions.LoadImage(ref pictAMPMDown,Variables.Down);
			Functions.LoadImage(ref pictAMPMUp,Variables.Up);
			Functions.LoadImage(ref pictPatternDown,Variables.Down);
			Functions.LoadImage(ref pictPatternUp,Variables.Up);
			Functions.LoadImage(ref pictAutoSnoozeDown,Variables.Down);
			Functions.LoadImage(ref pictAutoSnoozeUp,Variables.Up);
			Functions.LoadImage(ref pictFadeInDurationDown,Variables.Down);
			Functions.LoadImage(ref pictFadeInDurationUp,Variables.Up);
			Functions.LoadImage(ref pictEveryDayDown,Variables.Down);
			Functions.LoadImage(ref pictEveryDayUp,Variables.Up);
			Functions.LoadImage(ref pictEveryMonthDown,Variables.Down);
			Functions.LoadImage(ref pictEveryMonthUp,Variables.Up);
			Functions.LoadImage(ref pictEveryYearDown,Variables.Down);
			Functions.LoadImage(ref pictEveryYearUp,Variables.Up);
			Functions.LoadImage(ref pictSnoozeDecreaseDown,Variables.Down);
			Functions.LoadImage(ref pictSnoozeDecreaseUp,Variables.Up);
			Functions.LoadImage(ref pictSnoozeRandomMaxDown,Variables.Down);
			Functions.LoadImage(ref pictSnoozeRandomMaxUp,Variables.Up);
			Functions.LoadImage(ref pictSnoozeRandomMinDown,Variables.Down);
			Functions.LoadImage(ref pictSnoozeRandomMinUp,Variables.Up);
			Functions.LoadImage(ref pictMazesNumberDown,Variables.Down);
			Functions.LoadImage(ref pictMazesNumberUp,Variables.Up);
			Functions.LoadImage(ref pictSnoozeDecMaxTimeDown,Variables.Down);
			Functions.LoadImage(ref pictSnoozeDecMaxTimeUp,Variables.Up);

			// The shared Add, Remove, Up and Down images load from files first, because the four
			// picture boxes below take their images from them.
			Functions.LoadImage(ref Add,"frmAddAlarm\\add.png");
			Functions.LoadImage(ref Remove,"frmAddAlarm\\remove.png");
			Functions.LoadImage(ref Up,"frmAddAlarm\\up_w.png");
			Functions.LoadImage(ref Down,"frmAddAlarm\\down_w.png");
			Functions.LoadImage(ref pictAdd,Add);
			Functions.LoadImage(ref pictRemove,Remove);
			Functions.LoadImage(ref pictUp,Up);
			Functions.LoadImage(ref pictDown,Down);

			Functions.LoadImage(ref pictLeft,Variables.Left);
			Functions.LoadImage(ref pictRight,Variables.Right);
		
			Functions.LoadImage(ref pictCancel,Variables.Cancel);
			Functions.LoadImage(ref pictOK,Variables.OK);

			tabDate.BackColor=Variables.BGColor;
			tabSettings.BackColor=Variables.BGColor;
			tabTime.BackColor=Variables.BGColor;
			tabPlaylist.BackColor=Variables.BGColor;
			tabOptions.BackColor=Variables.BGColor;
			tabRepeat.BackColor=Variables.BGColor;
			tabMaze.BackColor=Variables.BGColor;
			panel2.BackColor=Variables.BGColor;
			panel3.BackColor=Variables.BGColor;
			panel4.BackColor=Variables.BGColor;
			panel1.BackColor=Variables.BGColor;
			pnlWeekdays.BackColor=Variables.BGColor;
			pnlDateOnce.BackColor=Variables.BGColor;
			pnlTimeBG.BackColor=Variables.FGColor;
			pnlOneTime.BackColor=Variables.FGColor;
			pnlWorkdays.BackColor=Variables.BGColor;
			pnlPattern.BackColor=Variables.BGColor;
			pnlOverPattern.BackColor=Variables.BGColor;
			pnlOverAutoSnooze.BackColor=Variables.BGColor;
			pnlOverFadeInDuration.BackColor=Variables.BGColor;
			pnlSnoozeDecrease.BackColor=Variables.BGColor;
			pnlSnoozeNormal.BackColor=Variables.BGColor;
			pnlSnoozeRandom.BackColor=Variables.BGColor;
			pnlOvernmrSnoozeRandomMax.BackColor=Variables.BGColor;
			pnlOvernmrSnoozeRandomMin.BackColor=Variables.BGColor;
			pnlOverSnoozePercent.BackColor=Variables.BGColor;
			pnlOverMazesNumber.BackColor=Variables.BGColor;
			pnlOvernmrSnoozeDecMaxTime.BackColor=Variables.BGColor;
			Functions.SetColor(ref lblYear);
			Functions.SetColor(ref lblMonth);
			Functions.SetColor(ref lblDay);
			Functions.SetColor(ref lblHour);
			Functions.SetColor(ref lblMinute);
			Functions.SetColor(ref lblSecond);
			Functions.SetColor(ref lblAMPM);
			Functions.SetColor(ref lblTitle);
			Functions.SetColor(ref lblConfirm);
			Functions.SetColor(ref lblMaze);
			Functions.SetColor(ref lblSnooze);
			Functions.SetColor(ref lblPlaylist);
			Functions.SetColor(ref lblMazes);
			Functions.SetColor(ref lblRepeatMinutes);
			Functions.SetColor(ref lblRepeatTimes);
			Functions.SetColor(ref lblInfinite1);
			Functions.SetColor(ref lblInfinite2);
			Functions.SetColor(ref lblOneTime);
			Functions.SetColor(ref lblDeleteAfter);
			Functions.SetColor(ref lblStartAt);
			Functions.SetColor(ref lblTime);
			Functions.SetColor(ref lblWeekdays);
			Functions.SetColor(ref lblMo);
			Functions.SetColor(ref lblTu);
			Functions.SetColor(ref lblWe);
			Functions.SetColor(ref lblTh);
			Functions.SetColor(ref lblFr);
			Functions.SetColor(ref lblSa);
			Functions.SetColor(ref lblSu);
			Functions.SetColor(ref lblRandom);
			Functions.SetColor(ref lblForceVolume);
			Functions.SetColor(ref lblFadeIn);
			Functions.SetColor(ref lblVibrate);
			Functions.SetColor(ref lblMaths);
			Functions.SetColor(ref lblNoMazeAfterSnooze);
			Functions.SetColor(ref lblAlldays);
			Functions.SetColor(ref lblWeekend);
			Functions.SetColor(ref lblWorkdays);
			Functions.SetColor(ref lblPattern);
			Functions.SetColor(ref lblAutoSnooze);
			Functions.SetColor(ref lblBeginningFrom);
			Functions.SetColor(ref lblEveryDay);
			Functions.SetColor(ref lblEveryDayD);
			Functions.SetColor(ref lblEveryMonth);
			Functions.SetColor(ref lblEveryMonthD);
			Functions.SetColor(ref lblEveryYear);
			Functions.SetColor(ref lblEveryYearD);
			Functions.SetColor(ref lblEveryWeekDay);
			Functions.SetColor(ref lblInfinite3);
			Functions.SetColor(ref lblFadeInSeconds);
			Functions.SetColor(ref lblMazesNumber);
			Functions.SetColor(ref lblSnoozeDecMaxTime);

			// Remove and the reorder arrows start out disabled.
			pictRemove.Enabled=false;

			pictUp.Enabled=false;
			pictDown.Enabled=false;

			// Runs after layout and coloring. mnuClearPlaylist is a menu item, not part of the
			// Controls tree that TranslateAll walks, so it is translated on its own.
			TranslateAll(this);
			if (Variables.Languages[98]!=null && Variables.Languages[98].Length>0) mnuClearPlaylist.Text=Variables.Languages[98];
			// Both combo boxes are set to their first item only after TranslateAll, because
			// translating clears and refills their item lists.
			cmbDatePattern.SelectedIndex=0;
			cmbSnoozeMode.SelectedIndex=0;
			Cursor.Current=Cursors.Default;
		}

		/// <summary>
		/// Walks the control tree. A control with a non-empty string Tag that is not a PictureBox
		/// takes its text from that index of Variables.Languages, and its children are not visited.
		/// Every other control, including tagged picture boxes, is searched recursively. A tag that
		/// is not a number makes Convert.ToInt32 throw, and a Tag that is not a string makes the
		/// cast throw.
		/// </summary>
		private void TranslateAll(Control control)
		{
			int posLanguage=-1;

			foreach (Control c in control.Controls)
			{
				string tag=(string)c.Tag;

				if (tag!=null && tag!="" && ((c is PictureBox)==false))
				{
					posLanguage=Convert.ToInt32(tag);

					// An entry that is null or empty leaves the control's text as the designer set
					// it.
					if (posLanguage>=0 && Variables.Languages[posLanguage]!=null && Variables.Languages[posLanguage]!="")
					{
						// A combo box entry holds one text per item, separated by pipes. Example:
						// "A||C" on a three-item box replaces items 0 and 2 and keeps item 1's old
						// text. Extra parts are ignored, so the number of items never changes.
						if (c is ComboBox)
						{
							ComboBox c2=(ComboBox)c;
							string[] ct=Variables.Languages[posLanguage].Split('|');
							string[] ct2=new string[c2.Items.Count];
							for (int i=0;i<c2.Items.Count;i++)
							{
								if (i<ct.Length && ct[i]!=null && ct[i].Length>0)
								{
									ct2[i]=ct[i];
								}
								else
								{
									ct2[i]=c2.GetItemText(c2.Items[i]);
								}
							}

							// The items are rebuilt instead of edited in place, so any selection
							// is lost; the constructor sets SelectedIndex afterwards.
							c2.Items.Clear();
							for (int j=0;j<ct2.Length;j++) c2.Items.Add(ct2[j]);
						}
						else
						{
							c.Text=Variables.Languages[posLanguage];
						}
					}
				}
				else
				{
					TranslateAll(c);
				}
			}

		}
		
		/// <summary>
		/// Adds one node per path, showing the text after the last backslash and keeping the full
		/// path in Tag. A path with no backslash is shown whole. Existing nodes stay, and
		/// duplicates are not checked.
		/// </summary>
		public void OpenReturn(System.Collections.ArrayList Checked)
		{
			string[] OpenFile;
			TreeNode tn;

			foreach (string aFile in Checked)
			{
				OpenFile=aFile.Split('\\');
				tn=new TreeNode(OpenFile[OpenFile.Length-1]);
				tn.Tag=aFile;
				lstPlaylist.Nodes.Add(tn);
			}
		}

		/// <summary>
		/// Stores the parent form. When editing, it copies every field of the alarm returned by
		/// Functions.GetAlarm into the controls. Setting a NumericUpDown value outside its Minimum
		/// and Maximum, or an index outside a combo box's items, throws.
		/// </summary>
		public void MyMother(frmStart frmMother)
		{
			StartMother=frmMother;
			if (NewAlarm==false)
			{
				this.Text="G-Alarm: Edit Alarm";
				Alarm tempAlarm=Functions.GetAlarm();

				AlarmActive=tempAlarm.Active;

				txtTitle.Text=tempAlarm.Description;
				
				DateTime tempDateTime=Functions.Now();
				string[] temp=tempAlarm.StartTime.Split(':');
				// StartTime has to split into three colon-separated numbers, as in "06:45:00";
				// fewer parts throw. Today's date is used, so only the time of day is loaded.
				DateTime alarmDateTime=new DateTime(tempDateTime.Year,tempDateTime.Month,tempDateTime.Day,Convert.ToInt32(temp[0]),Convert.ToInt32(temp[1]),Convert.ToInt32(temp[2]));
				cmbTime.Value=alarmDateTime;

				//checks
				string weekdays=tempAlarm.Weekdays;
				// Each day is found by a substring test, so "MoWeFr" ticks Monday, Wednesday and
				// Friday.
				if (weekdays.Replace("Mo","")!=weekdays) chkMo.Checked=true;
				if (weekdays.Replace("Tu","")!=weekdays) chkTu.Checked=true;
				if (weekdays.Replace("We","")!=weekdays) chkWe.Checked=true;
				if (weekdays.Replace("Th","")!=weekdays) chkTh.Checked=true;
				if (weekdays.Replace("Fr","")!=weekdays) chkFr.Checked=true;
				if (weekdays.Replace("Sa","")!=weekdays) chkSa.Checked=true;
				if (weekdays.Replace("Su","")!=weekdays) chkSu.Checked=true;
				// Runs after all seven day boxes are set, so it sees the loaded days.
				CheckUpdateDays();

				//play random
				if (!Convert.ToBoolean(tempAlarm.Random))chkRandom.Checked=false;

				

				//playlist
				string[] temps=tempAlarm.Playlist.Split('|');
				// The playlist is pipe-separated, and empty parts such as a trailing pipe are
				// skipped. When there is no backslash, LastIndexOf returns -1 and Substring(0)
				// keeps the whole path.
				TreeNode tn;
				for (int i=0;i<temps.Length;i++)
				{
					if (temps[i].Length>0)
					{
						tn=new TreeNode(temps[i].Substring(temps[i].LastIndexOf("\\")+1));
						tn.Tag=temps[i];
						lstPlaylist.Nodes.Add(tn);
					}
				}

				nmrMaxVolume.Value=tempAlarm.Volume;
				nmrSnoozeTime.Value=tempAlarm.Snooze;

				//fade in
				if (!Convert.ToBoolean(tempAlarm.FadeIn))chkFadeIn.Checked=false;

				//labyrinth
				if (!Convert.ToBoolean(tempAlarm.Labyrinth))chkLabyrinth.Checked=false;
				
				// These boxes are only turned off here, so a true saved flag leaves them as they
				// started. NoMazeAfterSnooze works the other way and is only turned on.
				if (!tempAlarm.ForceVolume)chkForceVolume.Checked=false;
				if (!tempAlarm.ConfirmClose)chkConfirm.Checked=false;
				if (!tempAlarm.Vibrate)chkVibrate.Checked=false;
				if (!tempAlarm.Maths)chkMaths.Checked=false;
				if (tempAlarm.NoMazeAfterSnooze) chkNoMazeAfterSnooze.Checked=true;

				cmbDatePattern.SelectedIndex=tempAlarm.AlarmType;
				nmrRepeatMinutes.Value=tempAlarm.RepeatMinutes;
				nmrRepeatTimes.Value=tempAlarm.RepeatTimes;
				if (!tempAlarm.DeleteAfterExecution)chkDeleteAfter.Checked=false;
				cmbOneTime.Value=tempAlarm.OneTime;
				nmrAutoSnooze.Value=tempAlarm.AutoSnooze;
				nmrPattern.Value=tempAlarm.Every;
				nmrFadeInDuration.Value=tempAlarm.FadeInDuration;
				// For any pattern other than 1 and 3, the saved one-time date is replaced by
				// today, or by tomorrow when the saved time of day has already passed. For
				// example, with a saved time of 06:00 and the clock at 09:00, tomorrow is shown.
				if (tempAlarm.AlarmType!=1 && tempAlarm.AlarmType!=3)
				{
					cmbOneTime.Value=Functions.Now();
					if (cmbTime.Value<Functions.Now()) cmbOneTime.Value=cmbOneTime.Value.AddDays(1);
					string lbltext="Date:";
					if (Variables.Languages[73]!=null && Variables.Languages[73].Length>0)lbltext=Variables.Languages[73];
					lblOneTime.Text=lbltext+" "+cmbOneTime.Value.ToShortDateString();
				}

				nmrSnoozeDecrease.Value=tempAlarm.DecreaseSnooze;
				nmrSnoozeRandomMin.Value=tempAlarm.RandomMinSnooze;
				nmrMazesNumber.Value=tempAlarm.MazesNumber;
				cmbSnoozeMode.SelectedIndex=tempAlarm.SnoozeMode;
			}
			else
			{
				LoadLastAlarm();
			}			

		}

		/// <summary>
		/// Returns false after showing one message for the first problem found: an empty playlist
		/// is checked before the day selection. The messages are fixed English text and are not
		/// translated.
		/// </summary>
		private bool CheckForError()
		{
			//check for at least one song
			if (lstPlaylist.Nodes.Count<1)
			{
				MessageBox.Show("You have to add at least one song!","G-Alarm",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				return false;
			}

			//check for at least one selected day
			if (cmbDatePattern.SelectedIndex==0 || cmbDatePattern.SelectedIndex==2)
			{
				if (chkMo.Checked==false && chkTu.Checked==false && chkWe.Checked==false && chkTh.Checked==false && chkFr.Checked==false && chkSa.Checked==false && chkSu.Checked==false)
				{
					MessageBox.Show("You have to select at least one day!","G-Alarm",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
					return false;
				}
			}
			return true;
		}
	}
}
