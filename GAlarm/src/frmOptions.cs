/*
 * Implements the options dialog of a Windows Forms alarm app. The constructor copies values from
 * the static Variables settings into CheckBoxes that are never shown, combo boxes and a
 * NumericUpDown, and it loads skin thumbnails and language files from folders under
 * Functions.StartupPath. It then translates captions through numeric control tags. Each option
 * CheckBox is drawn as a pair of overlapping True/False PictureBoxes: a click on either picture or
 * on the caption toggles the CheckBox, and its CheckedChanged handler swaps which picture is
 * visible. A 20 ms timer moves the skin thumbnails toward the selected one. When the form closes,
 * SaveOptions writes every control back to Variables unless a Cancel handler set IsCancel; it also
 * triggers skin and language reloads through the parent form and may force a device reset.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace GAlarm
{
	/// <summary>
	/// Options dialog.
	/// </summary>
	public class frmOptions : Form
	{
		#region Constructor & Destructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public frmOptions()
		{
			// set wait cursor
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			// InitializeComponent must run first, because every later step reads or writes the
			// designer-created controls, and the pnlImages size set there is used to place the
			// thumbnails.
			InitializeComponent();

			// calculate ratios
			this.RatioX = Screen.PrimaryScreen.Bounds.Width / 480.0;
			this.RatioY = Screen.PrimaryScreen.Bounds.Height / 640.0;
			// The F ratios are measured against a 240x320 layout, so they are always twice RatioX
			// and RatioY. On a 480x640 screen RatioX is 1.0 and FRatioX is 2.0; on a 240x320
			// screen they are 0.5 and 1.0. Thumbnails are first sized with RatioX and then resized
			// by tmrResize_Tick using the F ratios.
			this.FRatioX = Screen.PrimaryScreen.Bounds.Width / 240.0;
			this.FRatioY = Screen.PrimaryScreen.Bounds.Height / 320.0;

			// The animation timer stays off until LevelCurrent is known; it is switched on again
			// after UpdatePreview below.
			tmrResize.Enabled = false;

			// load skins
			string[] folders = System.IO.Directory.GetDirectories(Functions.StartupPath + @"\gfx\");
			// LevelCount counts folders as they are added, and it also serves as the 1-based index
			// of the thumbnail being built.
			LevelCount = 0;
			// lc defaults to 1, so the first folder is selected when no folder name equals
			// Variables.Skin.
			int lc = 1;
			// Each subfolder of gfx is one skin. The order Directory.GetDirectories returns fixes
			// every thumbnail's index and its place in the row.
			foreach (string folder in folders)
			{
				LevelCount++;

				// create new preview picture
				PictureBox pic = new PictureBox();
				// Thumbnail fallback chain: the skin's own Thumb.png, else NoThumb.png from the
				// folder of the currently active skin, else the NoThumb.png at the root of gfx.
				if (!System.IO.File.Exists(folder + "\\Thumb.png"))
				{
					// set empty thumb
					if (!System.IO.File.Exists(Functions.StartupPath + @"\gfx\" + Variables.Skin + "\\NoThumb.png"))
					{
						// standard thumb
						pic.Image = ABitmap.Bmp(Functions.StartupPath + @"\gfx\NoThumb.png");
					}
					else
					{
						// skin thumb
						pic.Image = ABitmap.Bmp(Functions.StartupPath + @"\gfx\" + Variables.Skin + "\\NoThumb.png");
					}
				}
				else
				{
					// load custom thumbnail image
					pic.Image = ABitmap.Bmp(folder + "\\Thumb.png");
				}
				// set skin tags
				LevelTags[LevelCount-1] = folder.Replace(Functions.StartupPath + @"\gfx\", "").Trim('/');
				// LevelTags stores the folder name with the gfx prefix removed, at index
				// LevelCount-1. The folder whose name equals Variables.Skin becomes the initial
				// selection.
				if (LevelTags[LevelCount-1] == Variables.Skin)
					lc = LevelCount;

				// The Tag carries the 1-based index as a string. PreviewPics_Click and
				// tmrResize_Tick convert it back with Convert.ToInt32 to compare it with
				// LevelCurrent.
				pic.Tag = Convert.ToString(LevelCount);
                pic.SizeMode = PictureBoxSizeMode.StretchImage;
				// set size and position
				pic.Width = (int)(37.5 * this.RatioX);
				pic.Height = (int)(50 * this.RatioX);
				// The first folder starts at double size whichever skin is selected. The timer
				// shrinks it again if another thumbnail is current.
				if (LevelCount == 1)
				{
					// highlight first picture
					pic.Width *= 2;
					pic.Height *= 2;
				}
				// Each thumbnail starts centred in pnlImages, and every thumbnail after the first
				// is shifted right. Example with RatioX 1 and LevelCount 3: the offset is 75 +
				// (int)(2*2 + (int)37.5) = 75 + 41 = 116 pixels past the centred position.
				pic.Left = (int)pnlImages.Width/2 - pic.Width/2;
				if (LevelCount > 1)
					pic.Left += (int)(75 * this.RatioX) + (int)((LevelCount - 1) * 2 * this.RatioX + (int)((LevelCount - 2) * 37.5 * this.RatioX));
				// Vertically centred in the panel, using the size just computed.
				pic.Top = (int)pnlImages.Height/2 - pic.Height/2;
				// click event
				pic.Click += new EventHandler(PreviewPics_Click);
				// Only PictureBoxes are ever added to pnlImages. tmrResize_Tick loops over its
				// Controls with a PictureBox variable and relies on that.
				pnlImages.Controls.Add(pic);
			}
			// LevelCurrent must be set before UpdatePreview, which reads
			// LevelTags[LevelCurrent-1].
			LevelCurrent = lc;
			UpdatePreview();
			// Enabling the timer here starts the movement of all thumbnails from their start
			// positions to targets around LevelCurrent.
			tmrResize.Enabled = true;
			
			Functions.ResizeAll(this);

			// Assigning Checked raises CheckedChanged only when the value differs from the
			// designer default, and the handlers then swap the True/False pictures. The designer
			// already shows the picture that matches each default, so the two always agree.
			this.chkForceTopMost.Checked = Variables.ForceForeground;
			this.chkSnoozePowerSave.Checked = Variables.SnoozePowerSave;
			this.chkAlarmBug.Checked = Variables.FixAlarmBug;
			this.chkS2U2.Checked = Variables.S2U2Exception;

			this.chkGSensor.Checked = Variables.GSensor;

			// OneButton and TwoLines are stored as integers. Only the value that differs from the
			// designer default is applied: chkOneButton starts unchecked and chkTwoLines starts
			// checked, so any OneButton other than 1 leaves it unchecked and any TwoLines other
			// than 0 leaves it checked.
			if (Variables.OneButton==1)
				this.chkOneButton.Checked = true;
			if (Variables.TwoLines==0)
				this.chkTwoLines.Checked = false;

			// IsLoading is still true here, which keeps chkIntTF3D_CheckStateChanged from showing
			// its warning while the stored value is applied.
			this.chkIntS2U2.Checked = Variables.IntS2U2;
			this.chkIntTF3D.Checked = Variables.IntTF3D;

			// The stored seconds go straight into the control, whose designer Maximum is 1800.
			this.nmrBacklightOff.Value = Variables.BacklightOffSec;

			// These assignments trigger the handlers that enable the matching mode combo boxes.
			// The face-down and shake ones are adjusted again by the explicit
			// chkGSensor_CheckStateChanged call near the end.
			this.chkLightOnMute.Checked = Variables.LightOnMuting;
			this.chkFaceDownMute.Checked = Variables.FaceDownMuting;
			this.chkShake.Checked = Variables.ShakeMuting;

			// Fills cmbLanguage before TranslateAll runs. cmbLanguage has no Tag, so TranslateAll
			// leaves the language names as read from the files.
			LoadLanguages();

			// set graphics
			Functions.LoadImage(ref this.pictS2U2False, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictS2U2True, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictForegroundFalse, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictForegroundTrue, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictAlarmBugFalse, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictAlarmBugTrue, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictPowersaveFalse, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictPowersaveTrue, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictChkGSensorFalse, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictChkGSensorTrue, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictCheckOneButtonFalse, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictCheckOneButtonTrue, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictCheckTwoLinesFalse, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictCheckTwoLinesTrue, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictIntS2U2False, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictIntS2U2True, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictIntTF3DFalse, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictIntTF3DTrue, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictFaceDownMuteFalse, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictFaceDownMuteTrue, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictLightOnMuteFalse, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictLightOnMuteTrue, Variables.CheckTrue);

			Functions.LoadImage(ref this.pictShakeFalse, Variables.CheckFalse);
			Functions.LoadImage(ref this.pictShakeTrue, Variables.CheckTrue);

			// Arrow images for the backlight seconds spinner; the MouseUp handlers reload them
			// after SetPress replaced them.
			Functions.LoadImage(ref this.pictBacklightOffSecUp, Variables.Up);
			Functions.LoadImage(ref this.pictBacklightOffSecDown, Variables.Down);

			// Small arrow images for stepping through the skin thumbnails.
			Functions.LoadImage(ref this.pictSkinLeft, Variables.Left_s);
			Functions.LoadImage(ref this.pictSkinRight, Variables.Right_s);

			// set colors
			this.tabAbout.BackColor = Variables.BGColor;
			this.tabAdvanced.BackColor = Variables.BGColor;
			
			this.tabSkin.BackColor = Variables.BGColor;

			this.tabGSensor.BackColor = Variables.BGColor;
			this.tabToday.BackColor = Variables.BGColor;

			this.tabBacklight.BackColor = Variables.BGColor;

			this.tabIntegration.BackColor = Variables.BGColor;
			this.tabLanguage.BackColor = Variables.BGColor;

			this.tabLightSensor.BackColor = Variables.BGColor;

			// panel3 sits over the right end of nmrBacklightOff (x 137 to 166 against 95 to 163 in
			// designer units) and is given the same background colour.
			this.panel3.BackColor = Variables.BGColor;
			this.pnlImages.BackColor = Variables.BGColor;

			// buttons
			Functions.LoadImage(ref this.pictLeft, Variables.Left);
			Functions.LoadImage(ref this.pictRight, Variables.Right);
			Functions.LoadImage(ref this.pictCancel, Variables.Cancel);
			Functions.LoadImage(ref this.pictOK, Variables.OK);

			// load logo
			Bitmap bmpBG = new Bitmap(154, 62);
			// A 154x62 bitmap filled with the background colour is passed, with the embedded logo
			// resource name and its full rectangle, to Skin.DrawFromEmbedded. pictLogo is 77x31
			// with StretchImage, so the result is shown at half size.
			Graphics g = Graphics.FromImage(bmpBG);
			// The Graphics is disposed in finally even if Clear throws. bmpBG itself stays alive
			// for the draw call below.
			try
			{
				g.Clear(Variables.BGColor);
			}
			finally
			{
				if (g != null)
					((IDisposable)g).Dispose();
			}
			Functions.LoadImage(ref this.pictLogo, Skin.DrawFromEmbedded("GAlarm.Gfx.logo.png", bmpBG, new Rectangle(0, 0, 154, 62)));
			// colors

			Functions.SetColor(ref this.lblShake);
			Functions.SetColor(ref this.lblForeground);
			Functions.SetColor(ref this.lblPowersave);
			Functions.SetColor(ref this.lblAlarmBug);
			Functions.SetColor(ref this.lblS2U2);
			Functions.SetColor(ref this.lblAbout);
			Functions.SetColor(ref this.lblAbout1);
			Functions.SetColor(ref this.lblAdvanced);
			Functions.SetColor(ref this.lblSkin);
			Functions.SetColor(ref this.lblLanguage);
			Functions.SetColor(ref this.lblChkGSensor);
			Functions.SetColor(ref this.lblGSensor);
			Functions.SetColor(ref this.lblChkGSensor);
			Functions.SetColor(ref this.lblToday);
			Functions.SetColor(ref this.lblCheckOneButton);
			Functions.SetColor(ref this.lblCheckTwoLines);
			Functions.SetColor(ref this.lblIntegration);
			Functions.SetColor(ref this.lblIntS2U2);
			Functions.SetColor(ref this.lblIntTF3D);
			Functions.SetColor(ref this.lblBacklight);
			Functions.SetColor(ref this.lblBacklightOffSec);
			Functions.SetColor(ref this.lblDontTurnOff);
			Functions.SetColor(ref this.lblBacklightHint);
			Functions.SetColor(ref this.lblTranslator);
			Functions.SetColor(ref this.lblTranslatorTitle);
			Functions.SetColor(ref this.lblLightOnMute);
			Functions.SetColor(ref this.lblFaceDownMute);
			Functions.SetColor(ref this.lblLightSensorSensitivity);
			Functions.SetColor(ref this.lblUrl);
			Functions.SetColor(ref this.lblUrlSkins);
			Functions.SetColor(ref this.lblPreview);
			Functions.SetColor(ref this.lblTitle);	
			
			// load translator's about text
			if (Variables.LangCreator != null && Variables.LangCreator.Length > 0)
				this.lblTranslator.Text = Variables.LangCreator;

			// TranslateAll runs after all captions and combo items exist and before the combo
			// selections below. Translating a ComboBox clears and refills its Items, which would
			// drop any selection made earlier.
			TranslateAll(this);

			// Sensitivity is an index into Low, Medium and High. Anything outside 0 to 2 falls
			// back to 2.
			if (Variables.LightSensorSensitivity >= 0 && Variables.LightSensorSensitivity <= 2)
				this.cmbLightSensorSensitivity.SelectedIndex = Variables.LightSensorSensitivity;
			else
				this.cmbLightSensorSensitivity.SelectedIndex = 2;

			// Mode values are indices into the two-item lists, Snooze and Close alarm, or their
			// translations.
			this.cmbShakeMode.SelectedIndex = Variables.ShakeMode;
			this.cmbLightOnMode.SelectedIndex = Variables.LightOnMode;
			this.cmbFaceDownMode.SelectedIndex = Variables.FaceDownMode;

			// Called directly because CheckedChanged does not fire when Variables.GSensor matches
			// the unchecked default. The call applies the enabled or disabled state of the
			// face-down and shake controls in both cases. It has to come after chkFaceDownMute and
			// chkShake are set, since it reads them.
			this.chkGSensor_CheckStateChanged(new object(), new EventArgs());

			// From here on, checking chkIntTF3D shows its warning.
			this.IsLoading = false;

			// set standard cursor
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// True until the constructor finishes. chkIntTF3D_CheckStateChanged uses it to tell
		/// loading apart from a user click.
		/// </summary>
		private bool IsLoading = true;
		/// <summary>
		/// Language file names without the .txt extension. Entries are appended together with
		/// cmbLanguage.Items and Translators, so one index refers to the same file in all three.
		/// </summary>
		private ArrayList Languages = new ArrayList();
		/// <summary>
		/// Creator text per language, or the placeholder -none-, at the same index as Languages.
		/// </summary>
		private ArrayList Translators = new ArrayList();
		#endregion

		#region Private variables
		/// <summary>
		/// False by default, so any close that does not go through a Cancel handler saves the
		/// options in frmOptions_Closing.
		/// </summary>
		private bool IsCancel;
		/// <summary>
		/// Parent form set through MyMother. SaveOptions calls its LoadSkin when the skin or the
		/// language changes.
		/// </summary>
		private frmStart StartMother;
		
		/// <summary>
		/// Number of skin folders found. The constructor resets it to 0 and counts it up.
		/// </summary>
		private int LevelCount = -1;
		/// <summary>
		/// Folder names by 0-based index, which is the thumbnail index minus one. The fixed length
		/// limits how many skins can be listed.
		/// </summary>
		private string[] LevelTags = new string[30000];
		/// <summary>
		/// 1-based index of the selected skin, matching the thumbnail Tag values. The arrow
		/// handlers keep it between 1 and LevelCount.
		/// </summary>
		private int LevelCurrent;

		// since on dpi aware pocketpc hardware form autoscale is turned off and we have to do manual resizing we use resize ratio here
		public double RatioX = 1.0;
		public double RatioY = 1.0;
		public double FRatioX = 1.0;
		public double FRatioY = 1.0;

		// backlight off up/down buttons
		bool BacklightOffD;
		/// <summary>
		/// Held-button flags for the backlight spinner. MouseDown sets them, MouseUp clears them,
		/// and tmrUpDown_Tick polls them.
		/// </summary>
		bool BacklightOffU;
		/// <summary>
		/// Initial auto-repeat delay in milliseconds, equal to the designer Interval of tmrUpDown.
		/// Each MouseUp restores it after the tick has shortened the interval to 100.
		/// </summary>
		int tIv = 800;

		// power state flags for restarting the device
		private const int POWER_STATE_RESET = 0x00800000;
		/// <summary>
		/// Both flags are passed to Functions.SetSystemPowerState at the end of SaveOptions when
		/// the user agrees to a restart.
		/// </summary>
		private const int POWER_FORCE = 0x00001000;
		#endregion
		#region Languages
		/// <summary>
		/// Translate all dialog controls.
		/// </summary>
		/// <param name="control">Control to translate.</param>
		private void TranslateAll(Control control)
		{
			// Walks the control tree recursively. A control with a non-empty Tag that is not a
			// PictureBox counts as a caption: its Tag is used as an index into
			// Variables.Languages, and its children are not visited. Controls without a Tag, and
			// PictureBoxes, are recursed into instead, since PictureBox tags such as p19 or
			// thumbnail indices are not language keys. An empty or null translation leaves the
			// designer text in place.
			int p = -1;
			foreach (Control cntrl in control.Controls)
			{
				string ctag = (string)cntrl.Tag;
				if (ctag != null && ctag != "" && !(cntrl is PictureBox))
				{
					// Convert.ToInt32 throws on a non-numeric tag, so every non-PictureBox Tag on
					// this form is a plain number.
					p = Convert.ToInt32(ctag);
					if (p >= 0)
						if (Variables.Languages[p] != null && Variables.Languages[p] != "")
						{
							// combobox?
							if (cntrl is ComboBox)
							{
								// split languages by "|"
								ComboBox cmb = (ComboBox)cntrl;
								// For a ComboBox the entry lists the item captions separated by
								// '|'. Example: for a two-item combo, the entry A replaces only
								// the first caption and keeps the second, while A|B replaces both.
								// Parts beyond Items.Count are ignored.
								string[] strTitles = Variables.Languages[p].Split('|');
								// The buffer is filled before Items.Clear, because GetItemText
								// reads the old items for any caption that is not translated.
								string[] strBuffer = new string[cmb.Items.Count];
								for (int z = 0; z < cmb.Items.Count; z++)
								{
									if (z < strTitles.Length && strTitles[z] != null && strTitles[z].Length > 0)
										strBuffer[z] = strTitles[z];
									else
										strBuffer[z] = cmb.GetItemText(cmb.Items[z]);
								}

								// Clearing the items also clears the selection. The constructor
								// therefore sets combo selections only after TranslateAll.
								cmb.Items.Clear();
								for (int k = 0; k < strBuffer.Length; k++)
								{
									cmb.Items.Add(strBuffer[k]);
								}
							}
							else
							{
								// default control, just change text
								cntrl.Text = Variables.Languages[p];
							}
						}
				}
				else
				{
					TranslateAll(cntrl);
				}
			}
		}
		#endregion
		#region Mother
		/// <summary>
		/// Set mother dialog.
		/// </summary>
		/// <param name="frmMother">Mother dialog.</param>
		public void MyMother(frmStart frmMother)
		{
			// Must be called before the dialog closes with a changed skin or language, because
			// SaveOptions then calls StartMother.LoadSkin.
			this.StartMother = frmMother;
		}
		#endregion
		#region Languages
		private void LoadLanguages()
		{
			// Cleared first so the combo items line up one to one with the Languages and
			// Translators lists filled below.
			this.cmbLanguage.Items.Clear();
			string[] strLanguages;
			// Every file in lang is considered, but only names of the form name.txt are read:
			// exactly one dot and a lower-case txt extension. Names such as de.old.txt or en.TXT
			// are skipped.
			strLanguages = System.IO.Directory.GetFiles(Functions.StartupPath + @"\lang\");
			string langname = "";
			string langcreator = "";
			foreach (string strLanguage in strLanguages)
			{
				langname = "";
				langcreator = "";

				string tmp = strLanguage.Replace(Functions.StartupPath + @"\lang\", "").Trim('/');
				string[] bfr = tmp.Split('.');
				if (bfr.Length == 2 && bfr[1] == "txt")
				{
					// Read with Encoding.Default, the platform's default code page, rather than
					// UTF-8.
					System.IO.StreamReader sr = new System.IO.StreamReader(strLanguage, Encoding.Default);
					string line = "";
					while ((line = sr.ReadLine()) != null)
					{
						if (line.Length > 0)
						{
							string[] strTmp;
							// Lines have the form key=value. Only the text between the first and
							// any second '=' is used, and keys are compared case-sensitively. A
							// literal backslash-r-backslash-n in a Creator value becomes a real
							// line break, so Creator=A\r\nB shows as two lines.
							strTmp = line.Split('=');
							if (strTmp[0] == "Creator")
							{
								langcreator = strTmp[1].Replace(@"\r\n", "\r\n"); // translator name(s)
							}
							if (strTmp[0] == "LanguageLocalName")
							{
								langname = strTmp[1]; // language name
							}
						}
					}
					sr.Close();
					// A file without LanguageLocalName is skipped entirely. This keeps
					// cmbLanguage.Items, Languages and Translators the same length.
					if (langname.Length > 0)
					{
						this.cmbLanguage.Items.Add(langname);
						this.Languages.Add(tmp.Replace(".txt", ""));
						
						if (langcreator.Length > 0)
						{
							this.Translators.Add(langcreator);
						}
						else
						{
							// Placeholder, so every language has a translator entry.
							// cmbLanguage_SelectedIndexChanged shows it as it is.
							this.Translators.Add("-none-");
						}
					}
				}
			}

			// select current language
			for (int i = 0; i < this.Languages.Count; i++)
			{
				// Setting SelectedIndex raises cmbLanguage_SelectedIndexChanged, which shows that
				// language's translator. If no file matches Variables.Language, the selection
				// stays -1 and SaveOptions keeps the current language.
				if (((string)this.Languages[i]) == Variables.Language)
				{
					this.cmbLanguage.SelectedIndex = i;
					break;
				}
			}
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Designer pattern: components is disposed only on an explicit Dispose call, then
				// the base form releases its own controls.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer fields. Each chk CheckBox is created with Visible false and only stores an
		/// option. The matching pict True and False PictureBoxes share one location, and the
		/// handlers show one of them and hide the other. Numeric Tag values on captions and combo
		/// boxes are language keys for TranslateAll.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabPages;
		private System.Windows.Forms.TabPage tabAdvanced;
		private System.Windows.Forms.TabPage tabAbout;
		private System.Windows.Forms.Label lblAbout;
		private System.Windows.Forms.CheckBox chkForceTopMost;
		private System.Windows.Forms.CheckBox chkSnoozePowerSave;
		private System.Windows.Forms.CheckBox chkAlarmBug;
		private System.Windows.Forms.CheckBox chkS2U2;
		private System.Windows.Forms.LinkLabel lblS2U2;
		private System.Windows.Forms.LinkLabel lblAlarmBug;
		private System.Windows.Forms.LinkLabel lblForeground;
		private System.Windows.Forms.PictureBox pictS2U2False;
		private System.Windows.Forms.PictureBox pictS2U2True;
		private System.Windows.Forms.PictureBox pictAlarmBugFalse;
		private System.Windows.Forms.PictureBox pictAlarmBugTrue;
		private System.Windows.Forms.PictureBox pictForegroundFalse;
		private System.Windows.Forms.PictureBox pictForegroundTrue;
		private System.Windows.Forms.PictureBox pictRight;
		private System.Windows.Forms.PictureBox pictOK;
		private System.Windows.Forms.PictureBox pictCancel;
		private System.Windows.Forms.PictureBox pictLeft;
		private System.Windows.Forms.TabPage tabSkin;
		private System.Windows.Forms.Label lblAdvanced;
		private System.Windows.Forms.Label lblSkin;
		private System.Windows.Forms.Label lblAbout1;
		private System.Windows.Forms.TabPage tabGSensor;
		private System.Windows.Forms.TabPage tabToday;
		private System.Windows.Forms.Label lblGSensor;
		private System.Windows.Forms.LinkLabel lblChkGSensor;
		private System.Windows.Forms.PictureBox pictChkGSensorFalse;
		private System.Windows.Forms.PictureBox pictChkGSensorTrue;
		private System.Windows.Forms.CheckBox chkGSensor;
		private System.Windows.Forms.PictureBox pictCheckTwoLinesFalse;
		private System.Windows.Forms.Label lblToday;
		private System.Windows.Forms.CheckBox chkOneButton;
		private System.Windows.Forms.CheckBox chkTwoLines;
		private System.Windows.Forms.LinkLabel lblCheckOneButton;
		private System.Windows.Forms.LinkLabel lblCheckTwoLines;
		private System.Windows.Forms.PictureBox pictCheckOneButtonFalse;
		private System.Windows.Forms.PictureBox pictCheckTwoLinesTrue;
		private System.Windows.Forms.PictureBox pictCheckOneButtonTrue;
		private System.Windows.Forms.TabPage tabBacklight;
		private System.Windows.Forms.TabPage tabIntegration;
		private System.Windows.Forms.PictureBox pictIntS2U2False;
		private System.Windows.Forms.PictureBox pictIntS2U2True;
		private System.Windows.Forms.Label lblIntegration;
		private System.Windows.Forms.CheckBox chkIntTF3D;
		private System.Windows.Forms.CheckBox chkIntS2U2;
		private System.Windows.Forms.LinkLabel lblIntTF3D;
		private System.Windows.Forms.LinkLabel lblIntS2U2;
		private System.Windows.Forms.PictureBox pictIntTF3DFalse;
		private System.Windows.Forms.PictureBox pictIntTF3DTrue;
		private System.Windows.Forms.Label lblBacklightOffSec;
		private System.Windows.Forms.Label lblBacklight;
		private System.Windows.Forms.PictureBox pictBacklightOffSecDown;
		private System.Windows.Forms.PictureBox pictBacklightOffSecUp;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Designer range goes up to 1800 with a default of 180. The arrow pictures step it by 5.
		/// </summary>
		private System.Windows.Forms.NumericUpDown nmrBacklightOff;
		private System.Windows.Forms.PictureBox pictPowersaveFalse;
		private System.Windows.Forms.PictureBox pictPowersaveTrue;
		private System.Windows.Forms.LinkLabel lblPowersave;
		/// <summary>
		/// Auto-repeat timer for the backlight arrows, with an 800 ms first interval.
		/// </summary>
		private System.Windows.Forms.Timer tmrUpDown;
		private System.Windows.Forms.Label lblDontTurnOff;
		private System.Windows.Forms.Label lblBacklightHint;
		private System.Windows.Forms.PictureBox pictFaceDownMuteFalse;
		private System.Windows.Forms.PictureBox pictFaceDownMuteTrue;
		private System.Windows.Forms.LinkLabel lblFaceDownMute;
		private System.Windows.Forms.CheckBox chkLightOnMute;
		private System.Windows.Forms.CheckBox chkFaceDownMute;
		private System.Windows.Forms.LinkLabel lblUrlSkins;
		private System.Windows.Forms.TabPage tabLanguage;
		private System.Windows.Forms.Label lblTranslator;
		private System.Windows.Forms.Label lblTranslatorTitle;
		private System.Windows.Forms.ComboBox cmbLanguage;
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.PictureBox pictSkinRight;
		private System.Windows.Forms.PictureBox pictSkinLeft;
		private System.Windows.Forms.Panel pnlImages;
		/// <summary>
		/// Thumbnail animation timer, ticking every 20 ms.
		/// </summary>
		private System.Windows.Forms.Timer tmrResize;
		private System.Windows.Forms.Label lblPreview;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TabPage tabLightSensor;
		private System.Windows.Forms.ComboBox cmbLightSensorSensitivity;
		private System.Windows.Forms.Label lblLightSensorSensitivity;
		private System.Windows.Forms.LinkLabel lblLightOnMute;
		private System.Windows.Forms.PictureBox pictLightOnMuteFalse;
		private System.Windows.Forms.PictureBox pictLightOnMuteTrue;
		private System.Windows.Forms.Label lblLightSensor;
		private System.Windows.Forms.ComboBox cmbLightOnMode;
		private System.Windows.Forms.ComboBox cmbFaceDownMode;
		private System.Windows.Forms.ComboBox cmbShakeMode;
		private System.Windows.Forms.LinkLabel lblShake;
		private System.Windows.Forms.PictureBox pictShakeFalse;
		private System.Windows.Forms.PictureBox pictShakeTrue;
		private System.Windows.Forms.CheckBox chkShake;
		private System.Windows.Forms.PictureBox pictLogo;
		private System.Windows.Forms.LinkLabel lblUrl;

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabPages = new System.Windows.Forms.TabControl();
			this.tabSkin = new System.Windows.Forms.TabPage();
			this.lblPreview = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.pictSkinRight = new System.Windows.Forms.PictureBox();
			this.pictSkinLeft = new System.Windows.Forms.PictureBox();
			this.pnlImages = new System.Windows.Forms.Panel();
			this.lblUrlSkins = new System.Windows.Forms.LinkLabel();
			this.lblSkin = new System.Windows.Forms.Label();
			this.tabLanguage = new System.Windows.Forms.TabPage();
			this.lblTranslator = new System.Windows.Forms.Label();
			this.lblTranslatorTitle = new System.Windows.Forms.Label();
			this.cmbLanguage = new System.Windows.Forms.ComboBox();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.tabBacklight = new System.Windows.Forms.TabPage();
			this.lblBacklightHint = new System.Windows.Forms.Label();
			this.lblDontTurnOff = new System.Windows.Forms.Label();
			this.pictPowersaveFalse = new System.Windows.Forms.PictureBox();
			this.pictPowersaveTrue = new System.Windows.Forms.PictureBox();
			this.lblPowersave = new System.Windows.Forms.LinkLabel();
			this.pictBacklightOffSecDown = new System.Windows.Forms.PictureBox();
			this.pictBacklightOffSecUp = new System.Windows.Forms.PictureBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.nmrBacklightOff = new System.Windows.Forms.NumericUpDown();
			this.lblBacklightOffSec = new System.Windows.Forms.Label();
			this.lblBacklight = new System.Windows.Forms.Label();
			this.tabIntegration = new System.Windows.Forms.TabPage();
			this.chkIntTF3D = new System.Windows.Forms.CheckBox();
			this.chkIntS2U2 = new System.Windows.Forms.CheckBox();
			this.lblIntTF3D = new System.Windows.Forms.LinkLabel();
			this.lblIntS2U2 = new System.Windows.Forms.LinkLabel();
			this.pictIntTF3DFalse = new System.Windows.Forms.PictureBox();
			this.pictIntS2U2False = new System.Windows.Forms.PictureBox();
			this.pictIntTF3DTrue = new System.Windows.Forms.PictureBox();
			this.pictIntS2U2True = new System.Windows.Forms.PictureBox();
			this.lblIntegration = new System.Windows.Forms.Label();
			this.tabGSensor = new System.Windows.Forms.TabPage();
			this.chkShake = new System.Windows.Forms.CheckBox();
			this.cmbShakeMode = new System.Windows.Forms.ComboBox();
			this.lblShake = new System.Windows.Forms.LinkLabel();
			this.pictShakeFalse = new System.Windows.Forms.PictureBox();
			this.pictShakeTrue = new System.Windows.Forms.PictureBox();
			this.cmbFaceDownMode = new System.Windows.Forms.ComboBox();
			this.lblFaceDownMute = new System.Windows.Forms.LinkLabel();
			this.chkLightOnMute = new System.Windows.Forms.CheckBox();
			this.chkFaceDownMute = new System.Windows.Forms.CheckBox();
			this.pictFaceDownMuteFalse = new System.Windows.Forms.PictureBox();
			this.pictFaceDownMuteTrue = new System.Windows.Forms.PictureBox();
			this.lblChkGSensor = new System.Windows.Forms.LinkLabel();
			this.pictChkGSensorFalse = new System.Windows.Forms.PictureBox();
			this.pictChkGSensorTrue = new System.Windows.Forms.PictureBox();
			this.chkGSensor = new System.Windows.Forms.CheckBox();
			this.lblGSensor = new System.Windows.Forms.Label();
			this.tabLightSensor = new System.Windows.Forms.TabPage();
			this.lblLightSensor = new System.Windows.Forms.Label();
			this.cmbLightOnMode = new System.Windows.Forms.ComboBox();
			this.cmbLightSensorSensitivity = new System.Windows.Forms.ComboBox();
			this.lblLightSensorSensitivity = new System.Windows.Forms.Label();
			this.lblLightOnMute = new System.Windows.Forms.LinkLabel();
			this.pictLightOnMuteFalse = new System.Windows.Forms.PictureBox();
			this.pictLightOnMuteTrue = new System.Windows.Forms.PictureBox();
			this.tabToday = new System.Windows.Forms.TabPage();
			this.chkOneButton = new System.Windows.Forms.CheckBox();
			this.chkTwoLines = new System.Windows.Forms.CheckBox();
			this.lblCheckOneButton = new System.Windows.Forms.LinkLabel();
			this.lblCheckTwoLines = new System.Windows.Forms.LinkLabel();
			this.pictCheckOneButtonFalse = new System.Windows.Forms.PictureBox();
			this.pictCheckTwoLinesTrue = new System.Windows.Forms.PictureBox();
			this.pictCheckOneButtonTrue = new System.Windows.Forms.PictureBox();
			this.pictCheckTwoLinesFalse = new System.Windows.Forms.PictureBox();
			this.lblToday = new System.Windows.Forms.Label();
			this.tabAdvanced = new System.Windows.Forms.TabPage();
			this.lblAdvanced = new System.Windows.Forms.Label();
			this.lblS2U2 = new System.Windows.Forms.LinkLabel();
			this.lblAlarmBug = new System.Windows.Forms.LinkLabel();
			this.pictS2U2False = new System.Windows.Forms.PictureBox();
			this.pictS2U2True = new System.Windows.Forms.PictureBox();
			this.pictAlarmBugFalse = new System.Windows.Forms.PictureBox();
			this.pictAlarmBugTrue = new System.Windows.Forms.PictureBox();
			this.pictForegroundFalse = new System.Windows.Forms.PictureBox();
			this.pictForegroundTrue = new System.Windows.Forms.PictureBox();
			this.chkS2U2 = new System.Windows.Forms.CheckBox();
			this.chkAlarmBug = new System.Windows.Forms.CheckBox();
			this.chkSnoozePowerSave = new System.Windows.Forms.CheckBox();
			this.lblForeground = new System.Windows.Forms.LinkLabel();
			this.chkForceTopMost = new System.Windows.Forms.CheckBox();
			this.tabAbout = new System.Windows.Forms.TabPage();
			this.pictLogo = new System.Windows.Forms.PictureBox();
			this.lblUrl = new System.Windows.Forms.LinkLabel();
			this.lblAbout1 = new System.Windows.Forms.Label();
			this.lblAbout = new System.Windows.Forms.Label();
			this.pictRight = new System.Windows.Forms.PictureBox();
			this.pictOK = new System.Windows.Forms.PictureBox();
			this.pictCancel = new System.Windows.Forms.PictureBox();
			this.pictLeft = new System.Windows.Forms.PictureBox();
			this.tmrUpDown = new System.Windows.Forms.Timer();
			this.tmrResize = new System.Windows.Forms.Timer();
			this.tabPages.SuspendLayout();
			this.tabSkin.SuspendLayout();
			this.tabLanguage.SuspendLayout();
			this.tabBacklight.SuspendLayout();
			this.tabIntegration.SuspendLayout();
			this.tabGSensor.SuspendLayout();
			this.tabLightSensor.SuspendLayout();
			this.tabToday.SuspendLayout();
			this.tabAdvanced.SuspendLayout();
			this.tabAbout.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPages
			// 
			this.tabPages.Controls.Add(this.tabSkin);
			this.tabPages.Controls.Add(this.tabLanguage);
			this.tabPages.Controls.Add(this.tabBacklight);
			this.tabPages.Controls.Add(this.tabIntegration);
			this.tabPages.Controls.Add(this.tabGSensor);
			this.tabPages.Controls.Add(this.tabLightSensor);
			this.tabPages.Controls.Add(this.tabToday);
			this.tabPages.Controls.Add(this.tabAdvanced);
			this.tabPages.Controls.Add(this.tabAbout);
			this.tabPages.Location = new System.Drawing.Point(0, 0);
			this.tabPages.Name = "tabPages";
			this.tabPages.SelectedIndex = 0;
			this.tabPages.Size = new System.Drawing.Size(240, 286);
			this.tabPages.TabIndex = 1;
			// 
			// tabSkin
			// 
			this.tabSkin.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.tabSkin.Controls.Add(this.lblPreview);
			this.tabSkin.Controls.Add(this.lblTitle);
			this.tabSkin.Controls.Add(this.pictSkinRight);
			this.tabSkin.Controls.Add(this.pictSkinLeft);
			this.tabSkin.Controls.Add(this.pnlImages);
			this.tabSkin.Controls.Add(this.lblUrlSkins);
			this.tabSkin.Controls.Add(this.lblSkin);
			this.tabSkin.Location = new System.Drawing.Point(0, 0);
			this.tabSkin.Name = "tabSkin";
			this.tabSkin.Size = new System.Drawing.Size(240, 263);
			this.tabSkin.Text = "Skin";
			// 
			// lblPreview
			// 
			this.lblPreview.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblPreview.Location = new System.Drawing.Point(20, 162);
			this.lblPreview.Name = "lblPreview";
			this.lblPreview.Size = new System.Drawing.Size(200, 72);
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblTitle.Location = new System.Drawing.Point(20, 142);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(200, 20);
			this.lblTitle.Text = "default";
			// 
			// pictSkinRight
			// 
			this.pictSkinRight.Location = new System.Drawing.Point(200, 33);
			this.pictSkinRight.Name = "pictSkinRight";
			this.pictSkinRight.Size = new System.Drawing.Size(40, 106);
			this.pictSkinRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictSkinRight.Tag = "p19";
			this.pictSkinRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSkinRight_MouseDown);
			this.pictSkinRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSkinRight_MouseUp);
			// 
			// pictSkinLeft
			// 
			this.pictSkinLeft.Location = new System.Drawing.Point(0, 33);
			this.pictSkinLeft.Name = "pictSkinLeft";
			this.pictSkinLeft.Size = new System.Drawing.Size(40, 106);
			this.pictSkinLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictSkinLeft.Tag = "p18";
			this.pictSkinLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSkinLeft_MouseDown);
			this.pictSkinLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSkinLeft_MouseUp);
			// 
			// pnlImages
			// 
			this.pnlImages.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.pnlImages.Location = new System.Drawing.Point(42, 33);
			this.pnlImages.Name = "pnlImages";
			this.pnlImages.Size = new System.Drawing.Size(156, 106);
			// 
			// lblUrlSkins
			// 
			this.lblUrlSkins.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblUrlSkins.Location = new System.Drawing.Point(0, 236);
			this.lblUrlSkins.Name = "lblUrlSkins";
			this.lblUrlSkins.Size = new System.Drawing.Size(240, 20);
			this.lblUrlSkins.TabIndex = 8;
			this.lblUrlSkins.Text = "http://www.alarmvendor.example/?s=galarm/skins";
			this.lblUrlSkins.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblUrlSkins.Click += new System.EventHandler(this.lblUrlSkins_Click);
			// 
			// lblSkin
			// 
			this.lblSkin.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblSkin.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblSkin.Location = new System.Drawing.Point(7, 7);
			this.lblSkin.Name = "lblSkin";
			this.lblSkin.Size = new System.Drawing.Size(197, 20);
			this.lblSkin.Tag = "40";
			this.lblSkin.Text = "Choose skin:";
			// 
			// tabLanguage
			// 
			this.tabLanguage.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.tabLanguage.Controls.Add(this.lblTranslator);
			this.tabLanguage.Controls.Add(this.lblTranslatorTitle);
			this.tabLanguage.Controls.Add(this.cmbLanguage);
			this.tabLanguage.Controls.Add(this.lblLanguage);
			this.tabLanguage.Location = new System.Drawing.Point(0, 0);
			this.tabLanguage.Name = "tabLanguage";
			this.tabLanguage.Size = new System.Drawing.Size(232, 260);
			this.tabLanguage.Text = "Language";
			// 
			// lblTranslator
			// 
			this.lblTranslator.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblTranslator.Location = new System.Drawing.Point(36, 89);
			this.lblTranslator.Name = "lblTranslator";
			this.lblTranslator.Size = new System.Drawing.Size(177, 101);
			this.lblTranslator.Text = "Sample Author";
			// 
			// lblTranslatorTitle
			// 
			this.lblTranslatorTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.lblTranslatorTitle.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblTranslatorTitle.Location = new System.Drawing.Point(20, 68);
			this.lblTranslatorTitle.Name = "lblTranslatorTitle";
			this.lblTranslatorTitle.Size = new System.Drawing.Size(183, 21);
			this.lblTranslatorTitle.Tag = "99";
			this.lblTranslatorTitle.Text = "Translator:";
			// 
			// cmbLanguage
			// 
			this.cmbLanguage.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.cmbLanguage.Location = new System.Drawing.Point(20, 37);
			this.cmbLanguage.Name = "cmbLanguage";
			this.cmbLanguage.Size = new System.Drawing.Size(183, 25);
			this.cmbLanguage.TabIndex = 9;
			this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
			// 
			// lblLanguage
			// 
			this.lblLanguage.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblLanguage.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblLanguage.Location = new System.Drawing.Point(7, 7);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(197, 20);
			this.lblLanguage.Tag = "52";
			this.lblLanguage.Text = "Choose language:";
			// 
			// tabBacklight
			// 
			this.tabBacklight.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.tabBacklight.Controls.Add(this.lblBacklightHint);
			this.tabBacklight.Controls.Add(this.lblDontTurnOff);
			this.tabBacklight.Controls.Add(this.pictPowersaveFalse);
			this.tabBacklight.Controls.Add(this.pictPowersaveTrue);
			this.tabBacklight.Controls.Add(this.lblPowersave);
			this.tabBacklight.Controls.Add(this.pictBacklightOffSecDown);
			this.tabBacklight.Controls.Add(this.pictBacklightOffSecUp);
			this.tabBacklight.Controls.Add(this.panel3);
			this.tabBacklight.Controls.Add(this.nmrBacklightOff);
			this.tabBacklight.Controls.Add(this.lblBacklightOffSec);
			this.tabBacklight.Controls.Add(this.lblBacklight);
			this.tabBacklight.Location = new System.Drawing.Point(0, 0);
			this.tabBacklight.Name = "tabBacklight";
			this.tabBacklight.Size = new System.Drawing.Size(232, 260);
			this.tabBacklight.Text = "Backlight";
			// 
			// lblBacklightHint
			// 
			this.lblBacklightHint.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblBacklightHint.Location = new System.Drawing.Point(3, 193);
			this.lblBacklightHint.Name = "lblBacklightHint";
			this.lblBacklightHint.Size = new System.Drawing.Size(234, 62);
			this.lblBacklightHint.Tag = "86";
			this.lblBacklightHint.Text = "These options only work on some devices!\r\nPlease uncheck them, if you're having problems.";
			// 
			// lblDontTurnOff
			// 
			this.lblDontTurnOff.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblDontTurnOff.Location = new System.Drawing.Point(36, 128);
			this.lblDontTurnOff.Name = "lblDontTurnOff";
			this.lblDontTurnOff.Size = new System.Drawing.Size(168, 17);
			this.lblDontTurnOff.Tag = "90";
			this.lblDontTurnOff.Text = "(0: don't turn off)";
			this.lblDontTurnOff.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pictPowersaveFalse
			// 
			this.pictPowersaveFalse.Location = new System.Drawing.Point(7, 153);
			this.pictPowersaveFalse.Name = "pictPowersaveFalse";
			this.pictPowersaveFalse.Size = new System.Drawing.Size(38, 37);
			this.pictPowersaveFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictPowersaveFalse.Click += new System.EventHandler(this.pictPowersaveFalse_Click);
			// 
			// pictPowersaveTrue
			// 
			this.pictPowersaveTrue.Location = new System.Drawing.Point(7, 153);
			this.pictPowersaveTrue.Name = "pictPowersaveTrue";
			this.pictPowersaveTrue.Size = new System.Drawing.Size(38, 37);
			this.pictPowersaveTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictPowersaveTrue.Visible = false;
			this.pictPowersaveTrue.Click += new System.EventHandler(this.pictPowersaveTrue_Click);
			// 
			// lblPowersave
			// 
			this.lblPowersave.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblPowersave.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblPowersave.Location = new System.Drawing.Point(51, 153);
			this.lblPowersave.Name = "lblPowersave";
			this.lblPowersave.Size = new System.Drawing.Size(189, 37);
			this.lblPowersave.TabIndex = 34;
			this.lblPowersave.Tag = "45";
			this.lblPowersave.Text = "Turn off backlight during snoozing";
			this.lblPowersave.Click += new System.EventHandler(this.lblPowersave_Click);
			// 
			// pictBacklightOffSecDown
			// 
			this.pictBacklightOffSecDown.Location = new System.Drawing.Point(140, 89);
			this.pictBacklightOffSecDown.Name = "pictBacklightOffSecDown";
			this.pictBacklightOffSecDown.Size = new System.Drawing.Size(36, 36);
			this.pictBacklightOffSecDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictBacklightOffSecDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBacklightOffSecDown_MouseDown);
			this.pictBacklightOffSecDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictBacklightOffSecDown_MouseUp);
			// 
			// pictBacklightOffSecUp
			// 
			this.pictBacklightOffSecUp.Location = new System.Drawing.Point(56, 89);
			this.pictBacklightOffSecUp.Name = "pictBacklightOffSecUp";
			this.pictBacklightOffSecUp.Size = new System.Drawing.Size(36, 36);
			this.pictBacklightOffSecUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictBacklightOffSecUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBacklightOffSecUp_MouseDown);
			this.pictBacklightOffSecUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictBacklightOffSecUp_MouseUp);
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.panel3.Location = new System.Drawing.Point(137, 95);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(29, 24);
			// 
			// nmrBacklightOff
			// 
			this.nmrBacklightOff.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.nmrBacklightOff.Location = new System.Drawing.Point(95, 95);
			this.nmrBacklightOff.Maximum = new decimal(new int[] { 1800, 0, 0, 0 });
			this.nmrBacklightOff.Name = "nmrBacklightOff";
			this.nmrBacklightOff.Size = new System.Drawing.Size(68, 24);
			this.nmrBacklightOff.TabIndex = 31;
			this.nmrBacklightOff.Value = new decimal(new int[] { 180, 0, 0, 0 });
			// 
			// lblBacklightOffSec
			// 
			this.lblBacklightOffSec.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblBacklightOffSec.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblBacklightOffSec.Location = new System.Drawing.Point(7, 46);
			this.lblBacklightOffSec.Name = "lblBacklightOffSec";
			this.lblBacklightOffSec.Size = new System.Drawing.Size(226, 39);
			this.lblBacklightOffSec.Tag = "89";
			this.lblBacklightOffSec.Text = "Turn off backlight after x seconds during an alarm:";
			// 
			// lblBacklight
			// 
			this.lblBacklight.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblBacklight.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblBacklight.Location = new System.Drawing.Point(7, 7);
			this.lblBacklight.Name = "lblBacklight";
			this.lblBacklight.Size = new System.Drawing.Size(230, 20);
			this.lblBacklight.Tag = "88";
			this.lblBacklight.Text = "Backlight settings";
			// 
			// tabIntegration
			// 
			this.tabIntegration.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.tabIntegration.Controls.Add(this.chkIntTF3D);
			this.tabIntegration.Controls.Add(this.chkIntS2U2);
			this.tabIntegration.Controls.Add(this.lblIntTF3D);
			this.tabIntegration.Controls.Add(this.lblIntS2U2);
			this.tabIntegration.Controls.Add(this.pictIntTF3DFalse);
			this.tabIntegration.Controls.Add(this.pictIntS2U2False);
			this.tabIntegration.Controls.Add(this.pictIntTF3DTrue);
			this.tabIntegration.Controls.Add(this.pictIntS2U2True);
			this.tabIntegration.Controls.Add(this.lblIntegration);
			this.tabIntegration.Location = new System.Drawing.Point(0, 0);
			this.tabIntegration.Name = "tabIntegration";
			this.tabIntegration.Size = new System.Drawing.Size(232, 260);
			this.tabIntegration.Text = "Integration";
			// 
			// chkIntTF3D
			// 
			this.chkIntTF3D.Checked = true;
			this.chkIntTF3D.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkIntTF3D.Location = new System.Drawing.Point(3, 206);
			this.chkIntTF3D.Name = "chkIntTF3D";
			this.chkIntTF3D.Size = new System.Drawing.Size(230, 20);
			this.chkIntTF3D.TabIndex = 6;
			this.chkIntTF3D.Text = "Show next alarm on TF3D";
			this.chkIntTF3D.Visible = false;
			this.chkIntTF3D.CheckedChanged += new System.EventHandler(this.chkIntTF3D_CheckStateChanged);
			// 
			// chkIntS2U2
			// 
			this.chkIntS2U2.Checked = true;
			this.chkIntS2U2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkIntS2U2.Location = new System.Drawing.Point(3, 232);
			this.chkIntS2U2.Name = "chkIntS2U2";
			this.chkIntS2U2.Size = new System.Drawing.Size(230, 20);
			this.chkIntS2U2.TabIndex = 6;
			this.chkIntS2U2.Text = "Show next alarm in S2U2";
			this.chkIntS2U2.Visible = false;
			this.chkIntS2U2.CheckedChanged += new System.EventHandler(this.chkIntS2U2_CheckStateChanged);
			// 
			// lblIntTF3D
			// 
			this.lblIntTF3D.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblIntTF3D.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblIntTF3D.Location = new System.Drawing.Point(51, 102);
			this.lblIntTF3D.Name = "lblIntTF3D";
			this.lblIntTF3D.Size = new System.Drawing.Size(182, 37);
			this.lblIntTF3D.TabIndex = 5;
			this.lblIntTF3D.Tag = "93";
			this.lblIntTF3D.Text = "Show on TF3D / Manila2D and others";
			this.lblIntTF3D.Click += new System.EventHandler(this.lblIntTF3D_Click);
			// 
			// lblIntS2U2
			// 
			this.lblIntS2U2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblIntS2U2.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblIntS2U2.Location = new System.Drawing.Point(51, 46);
			this.lblIntS2U2.Name = "lblIntS2U2";
			this.lblIntS2U2.Size = new System.Drawing.Size(182, 37);
			this.lblIntS2U2.TabIndex = 5;
			this.lblIntS2U2.Tag = "92";
			this.lblIntS2U2.Text = "Show next alarm in S2U2 (and others)";
			this.lblIntS2U2.Click += new System.EventHandler(this.lblIntS2U2_Click);
			// 
			// pictIntTF3DFalse
			// 
			this.pictIntTF3DFalse.Location = new System.Drawing.Point(7, 102);
			this.pictIntTF3DFalse.Name = "pictIntTF3DFalse";
			this.pictIntTF3DFalse.Size = new System.Drawing.Size(38, 37);
			this.pictIntTF3DFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictIntTF3DFalse.Visible = false;
			this.pictIntTF3DFalse.Click += new System.EventHandler(this.pictIntTF3DFalse_Click);
			// 
			// pictIntS2U2False
			// 
			this.pictIntS2U2False.Location = new System.Drawing.Point(7, 46);
			this.pictIntS2U2False.Name = "pictIntS2U2False";
			this.pictIntS2U2False.Size = new System.Drawing.Size(38, 37);
			this.pictIntS2U2False.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictIntS2U2False.Visible = false;
			this.pictIntS2U2False.Click += new System.EventHandler(this.pictIntS2U2False_Click);
			// 
			// pictIntTF3DTrue
			// 
			this.pictIntTF3DTrue.Location = new System.Drawing.Point(7, 102);
			this.pictIntTF3DTrue.Name = "pictIntTF3DTrue";
			this.pictIntTF3DTrue.Size = new System.Drawing.Size(38, 37);
			this.pictIntTF3DTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictIntTF3DTrue.Click += new System.EventHandler(this.pictIntTF3DTrue_Click);
			// 
			// pictIntS2U2True
			// 
			this.pictIntS2U2True.Location = new System.Drawing.Point(7, 46);
			this.pictIntS2U2True.Name = "pictIntS2U2True";
			this.pictIntS2U2True.Size = new System.Drawing.Size(38, 37);
			this.pictIntS2U2True.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictIntS2U2True.Click += new System.EventHandler(this.pictIntS2U2True_Click);
			// 
			// lblIntegration
			// 
			this.lblIntegration.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblIntegration.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblIntegration.Location = new System.Drawing.Point(7, 7);
			this.lblIntegration.Name = "lblIntegration";
			this.lblIntegration.Size = new System.Drawing.Size(226, 20);
			this.lblIntegration.Tag = "91";
			this.lblIntegration.Text = "Integration";
			// 
			// tabGSensor
			// 
			this.tabGSensor.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.tabGSensor.Controls.Add(this.chkShake);
			this.tabGSensor.Controls.Add(this.cmbShakeMode);
			this.tabGSensor.Controls.Add(this.lblShake);
			this.tabGSensor.Controls.Add(this.pictShakeFalse);
			this.tabGSensor.Controls.Add(this.pictShakeTrue);
			this.tabGSensor.Controls.Add(this.cmbFaceDownMode);
			this.tabGSensor.Controls.Add(this.lblFaceDownMute);
			this.tabGSensor.Controls.Add(this.chkLightOnMute);
			this.tabGSensor.Controls.Add(this.chkFaceDownMute);
			this.tabGSensor.Controls.Add(this.pictFaceDownMuteFalse);
			this.tabGSensor.Controls.Add(this.pictFaceDownMuteTrue);
			this.tabGSensor.Controls.Add(this.lblChkGSensor);
			this.tabGSensor.Controls.Add(this.pictChkGSensorFalse);
			this.tabGSensor.Controls.Add(this.pictChkGSensorTrue);
			this.tabGSensor.Controls.Add(this.chkGSensor);
			this.tabGSensor.Controls.Add(this.lblGSensor);
			this.tabGSensor.Location = new System.Drawing.Point(0, 0);
			this.tabGSensor.Name = "tabGSensor";
			this.tabGSensor.Size = new System.Drawing.Size(232, 260);
			this.tabGSensor.Text = "G-Sensor";
			// 
			// chkShake
			// 
			this.chkShake.Location = new System.Drawing.Point(133, 19);
			this.chkShake.Name = "chkShake";
			this.chkShake.Size = new System.Drawing.Size(100, 20);
			this.chkShake.TabIndex = 39;
			this.chkShake.Text = "Shake";
			this.chkShake.Visible = false;
			this.chkShake.CheckedChanged += new System.EventHandler(this.chkShake_CheckStateChanged);
			// 
			// cmbShakeMode
			// 
			this.cmbShakeMode.Enabled = false;
			this.cmbShakeMode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.cmbShakeMode.Items.Add("Snooze");
			this.cmbShakeMode.Items.Add("Close alarm");
			this.cmbShakeMode.Location = new System.Drawing.Point(51, 223);
			this.cmbShakeMode.Name = "cmbShakeMode";
			this.cmbShakeMode.Size = new System.Drawing.Size(168, 25);
			this.cmbShakeMode.TabIndex = 36;
			this.cmbShakeMode.Tag = "119";
			// 
			// lblShake
			// 
			this.lblShake.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblShake.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblShake.Location = new System.Drawing.Point(51, 178);
			this.lblShake.Name = "lblShake";
			this.lblShake.Size = new System.Drawing.Size(182, 37);
			this.lblShake.TabIndex = 35;
			this.lblShake.Tag = "121";
			this.lblShake.Text = "Action when you shake the device:";
			this.lblShake.Click += new System.EventHandler(this.lblShake_Click);
			// 
			// pictShakeFalse
			// 
			this.pictShakeFalse.Location = new System.Drawing.Point(7, 178);
			this.pictShakeFalse.Name = "pictShakeFalse";
			this.pictShakeFalse.Size = new System.Drawing.Size(38, 37);
			this.pictShakeFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictShakeFalse.Tag = "p15";
			this.pictShakeFalse.Click += new System.EventHandler(this.pictShakeFalse_Click);
			this.pictShakeFalse.EnabledChanged += new System.EventHandler(this.pictShakeFalse_EnabledChanged);
			// 
			// pictShakeTrue
			// 
			this.pictShakeTrue.Location = new System.Drawing.Point(7, 178);
			this.pictShakeTrue.Name = "pictShakeTrue";
			this.pictShakeTrue.Size = new System.Drawing.Size(38, 37);
			this.pictShakeTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictShakeTrue.Tag = "p14";
			this.pictShakeTrue.Visible = false;
			this.pictShakeTrue.Click += new System.EventHandler(this.pictShakeTrue_Click);
			this.pictShakeTrue.EnabledChanged += new System.EventHandler(this.pictShakeTrue_EnabledChanged);
			// 
			// cmbFaceDownMode
			// 
			this.cmbFaceDownMode.Enabled = false;
			this.cmbFaceDownMode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.cmbFaceDownMode.Items.Add("Snooze");
			this.cmbFaceDownMode.Items.Add("Close alarm");
			this.cmbFaceDownMode.Location = new System.Drawing.Point(51, 147);
			this.cmbFaceDownMode.Name = "cmbFaceDownMode";
			this.cmbFaceDownMode.Size = new System.Drawing.Size(168, 25);
			this.cmbFaceDownMode.TabIndex = 32;
			this.cmbFaceDownMode.Tag = "119";
			// 
			// lblFaceDownMute
			// 
			this.lblFaceDownMute.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblFaceDownMute.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblFaceDownMute.Location = new System.Drawing.Point(51, 102);
			this.lblFaceDownMute.Name = "lblFaceDownMute";
			this.lblFaceDownMute.Size = new System.Drawing.Size(182, 37);
			this.lblFaceDownMute.TabIndex = 14;
			this.lblFaceDownMute.Tag = "120";
			this.lblFaceDownMute.Text = "Action when device turned face down:";
			this.lblFaceDownMute.Click += new System.EventHandler(this.lblFaceDownMute_Click);
			// 
			// chkLightOnMute
			// 
			this.chkLightOnMute.Location = new System.Drawing.Point(7, 206);
			this.chkLightOnMute.Name = "chkLightOnMute";
			this.chkLightOnMute.Size = new System.Drawing.Size(100, 20);
			this.chkLightOnMute.TabIndex = 13;
			this.chkLightOnMute.Text = "Light On Mute";
			this.chkLightOnMute.Visible = false;
			this.chkLightOnMute.CheckedChanged += new System.EventHandler(this.chkLightOnMute_CheckStateChanged);
			// 
			// chkFaceDownMute
			// 
			this.chkFaceDownMute.Location = new System.Drawing.Point(113, 232);
			this.chkFaceDownMute.Name = "chkFaceDownMute";
			this.chkFaceDownMute.Size = new System.Drawing.Size(100, 20);
			this.chkFaceDownMute.TabIndex = 12;
			this.chkFaceDownMute.Text = "Face Down Mute";
			this.chkFaceDownMute.Visible = false;
			this.chkFaceDownMute.CheckedChanged += new System.EventHandler(this.chkFaceDownMute_CheckStateChanged);
			// 
			// pictFaceDownMuteFalse
			// 
			this.pictFaceDownMuteFalse.Location = new System.Drawing.Point(7, 102);
			this.pictFaceDownMuteFalse.Name = "pictFaceDownMuteFalse";
			this.pictFaceDownMuteFalse.Size = new System.Drawing.Size(38, 37);
			this.pictFaceDownMuteFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictFaceDownMuteFalse.Tag = "p15";
			this.pictFaceDownMuteFalse.Click += new System.EventHandler(this.pictFaceDownMuteFalse_Click);
			this.pictFaceDownMuteFalse.EnabledChanged += new System.EventHandler(this.pictFaceDownMuteFalse_EnabledChanged);
			// 
			// pictFaceDownMuteTrue
			// 
			this.pictFaceDownMuteTrue.Location = new System.Drawing.Point(7, 102);
			this.pictFaceDownMuteTrue.Name = "pictFaceDownMuteTrue";
			this.pictFaceDownMuteTrue.Size = new System.Drawing.Size(38, 37);
			this.pictFaceDownMuteTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictFaceDownMuteTrue.Tag = "p14";
			this.pictFaceDownMuteTrue.Visible = false;
			this.pictFaceDownMuteTrue.Click += new System.EventHandler(this.pictFaceDownMuteTrue_Click);
			this.pictFaceDownMuteTrue.EnabledChanged += new System.EventHandler(this.pictFaceDownMuteTrue_EnabledChanged);
			// 
			// lblChkGSensor
			// 
			this.lblChkGSensor.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblChkGSensor.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblChkGSensor.Location = new System.Drawing.Point(51, 56);
			this.lblChkGSensor.Name = "lblChkGSensor";
			this.lblChkGSensor.Size = new System.Drawing.Size(182, 20);
			this.lblChkGSensor.TabIndex = 4;
			this.lblChkGSensor.Tag = "71";
			this.lblChkGSensor.Text = "Use tilt sensor";
			this.lblChkGSensor.Click += new System.EventHandler(this.lblChkGSensor_Click);
			// 
			// pictChkGSensorFalse
			// 
			this.pictChkGSensorFalse.Location = new System.Drawing.Point(7, 46);
			this.pictChkGSensorFalse.Name = "pictChkGSensorFalse";
			this.pictChkGSensorFalse.Size = new System.Drawing.Size(38, 37);
			this.pictChkGSensorFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictChkGSensorFalse.Click += new System.EventHandler(this.pictChkGSensorFalse_Click);
			// 
			// pictChkGSensorTrue
			// 
			this.pictChkGSensorTrue.Location = new System.Drawing.Point(7, 46);
			this.pictChkGSensorTrue.Name = "pictChkGSensorTrue";
			this.pictChkGSensorTrue.Size = new System.Drawing.Size(38, 37);
			this.pictChkGSensorTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictChkGSensorTrue.Visible = false;
			this.pictChkGSensorTrue.Click += new System.EventHandler(this.pictChkGSensorTrue_Click);
			// 
			// chkGSensor
			// 
			this.chkGSensor.Location = new System.Drawing.Point(7, 232);
			this.chkGSensor.Name = "chkGSensor";
			this.chkGSensor.Size = new System.Drawing.Size(100, 20);
			this.chkGSensor.TabIndex = 1;
			this.chkGSensor.Text = "Use tilt sensor";
			this.chkGSensor.Visible = false;
			this.chkGSensor.CheckedChanged += new System.EventHandler(this.chkGSensor_CheckStateChanged);
			// 
			// lblGSensor
			// 
			this.lblGSensor.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblGSensor.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblGSensor.Location = new System.Drawing.Point(7, 7);
			this.lblGSensor.Name = "lblGSensor";
			this.lblGSensor.Size = new System.Drawing.Size(226, 20);
			this.lblGSensor.Tag = "70";
			this.lblGSensor.Text = "Tilt sensor";
			// 
			// tabLightSensor
			// 
			this.tabLightSensor.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.tabLightSensor.Controls.Add(this.lblLightSensor);
			this.tabLightSensor.Controls.Add(this.cmbLightOnMode);
			this.tabLightSensor.Controls.Add(this.cmbLightSensorSensitivity);
			this.tabLightSensor.Controls.Add(this.lblLightSensorSensitivity);
			this.tabLightSensor.Controls.Add(this.lblLightOnMute);
			this.tabLightSensor.Controls.Add(this.pictLightOnMuteFalse);
			this.tabLightSensor.Controls.Add(this.pictLightOnMuteTrue);
			this.tabLightSensor.Location = new System.Drawing.Point(0, 0);
			this.tabLightSensor.Name = "tabLightSensor";
			this.tabLightSensor.Size = new System.Drawing.Size(232, 260);
			this.tabLightSensor.Text = "LightSensor";
			// 
			// lblLightSensor
			// 
			this.lblLightSensor.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblLightSensor.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblLightSensor.Location = new System.Drawing.Point(7, 7);
			this.lblLightSensor.Name = "lblLightSensor";
			this.lblLightSensor.Size = new System.Drawing.Size(228, 20);
			this.lblLightSensor.Tag = "117";
			this.lblLightSensor.Text = "Light sensor";
			// 
			// cmbLightOnMode
			// 
			this.cmbLightOnMode.Enabled = false;
			this.cmbLightOnMode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.cmbLightOnMode.Items.Add("Snooze");
			this.cmbLightOnMode.Items.Add("Close alarm");
			this.cmbLightOnMode.Location = new System.Drawing.Point(51, 90);
			this.cmbLightOnMode.Name = "cmbLightOnMode";
			this.cmbLightOnMode.Size = new System.Drawing.Size(168, 25);
			this.cmbLightOnMode.TabIndex = 28;
			this.cmbLightOnMode.Tag = "119";
			// 
			// cmbLightSensorSensitivity
			// 
			this.cmbLightSensorSensitivity.Enabled = false;
			this.cmbLightSensorSensitivity.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.cmbLightSensorSensitivity.Items.Add("Low");
			this.cmbLightSensorSensitivity.Items.Add("Medium");
			this.cmbLightSensorSensitivity.Items.Add("High");
			this.cmbLightSensorSensitivity.Location = new System.Drawing.Point(38, 153);
			this.cmbLightSensorSensitivity.Name = "cmbLightSensorSensitivity";
			this.cmbLightSensorSensitivity.Size = new System.Drawing.Size(168, 25);
			this.cmbLightSensorSensitivity.TabIndex = 28;
			this.cmbLightSensorSensitivity.Tag = "105";
			// 
			// lblLightSensorSensitivity
			// 
			this.lblLightSensorSensitivity.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblLightSensorSensitivity.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblLightSensorSensitivity.Location = new System.Drawing.Point(5, 132);
			this.lblLightSensorSensitivity.Name = "lblLightSensorSensitivity";
			this.lblLightSensorSensitivity.Size = new System.Drawing.Size(230, 18);
			this.lblLightSensorSensitivity.Tag = "104";
			this.lblLightSensorSensitivity.Text = "Light sensor sensitivity:";
			// 
			// lblLightOnMute
			// 
			this.lblLightOnMute.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblLightOnMute.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblLightOnMute.Location = new System.Drawing.Point(51, 41);
			this.lblLightOnMute.Name = "lblLightOnMute";
			this.lblLightOnMute.Size = new System.Drawing.Size(182, 37);
			this.lblLightOnMute.TabIndex = 27;
			this.lblLightOnMute.Tag = "118";
			this.lblLightOnMute.Text = "Action when the light goes on:";
			this.lblLightOnMute.Click += new System.EventHandler(this.lblLightOnMute_Click);
			// 
			// pictLightOnMuteFalse
			// 
			this.pictLightOnMuteFalse.Location = new System.Drawing.Point(7, 41);
			this.pictLightOnMuteFalse.Name = "pictLightOnMuteFalse";
			this.pictLightOnMuteFalse.Size = new System.Drawing.Size(38, 37);
			this.pictLightOnMuteFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictLightOnMuteFalse.Click += new System.EventHandler(this.pictLightOnMuteFalse_Click);
			// 
			// pictLightOnMuteTrue
			// 
			this.pictLightOnMuteTrue.Location = new System.Drawing.Point(7, 41);
			this.pictLightOnMuteTrue.Name = "pictLightOnMuteTrue";
			this.pictLightOnMuteTrue.Size = new System.Drawing.Size(38, 37);
			this.pictLightOnMuteTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictLightOnMuteTrue.Visible = false;
			this.pictLightOnMuteTrue.Click += new System.EventHandler(this.pictLightOnMuteTrue_Click);
			// 
			// tabToday
			// 
			this.tabToday.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.tabToday.Controls.Add(this.chkOneButton);
			this.tabToday.Controls.Add(this.chkTwoLines);
			this.tabToday.Controls.Add(this.lblCheckOneButton);
			this.tabToday.Controls.Add(this.lblCheckTwoLines);
			this.tabToday.Controls.Add(this.pictCheckOneButtonFalse);
			this.tabToday.Controls.Add(this.pictCheckTwoLinesTrue);
			this.tabToday.Controls.Add(this.pictCheckOneButtonTrue);
			this.tabToday.Controls.Add(this.pictCheckTwoLinesFalse);
			this.tabToday.Controls.Add(this.lblToday);
			this.tabToday.Location = new System.Drawing.Point(0, 0);
			this.tabToday.Name = "tabToday";
			this.tabToday.Size = new System.Drawing.Size(232, 260);
			this.tabToday.Text = "Today Plugin";
			// 
			// chkOneButton
			// 
			this.chkOneButton.Location = new System.Drawing.Point(3, 232);
			this.chkOneButton.Name = "chkOneButton";
			this.chkOneButton.Size = new System.Drawing.Size(100, 20);
			this.chkOneButton.TabIndex = 7;
			this.chkOneButton.Text = "Show only one button";
			this.chkOneButton.Visible = false;
			this.chkOneButton.CheckedChanged += new System.EventHandler(this.chkOneButton_CheckStateChanged);
			// 
			// chkTwoLines
			// 
			this.chkTwoLines.Checked = true;
			this.chkTwoLines.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTwoLines.Location = new System.Drawing.Point(3, 206);
			this.chkTwoLines.Name = "chkTwoLines";
			this.chkTwoLines.Size = new System.Drawing.Size(100, 20);
			this.chkTwoLines.TabIndex = 6;
			this.chkTwoLines.Text = "Show two lines";
			this.chkTwoLines.Visible = false;
			this.chkTwoLines.CheckedChanged += new System.EventHandler(this.chkTwoLines_CheckStateChanged);
			// 
			// lblCheckOneButton
			// 
			this.lblCheckOneButton.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblCheckOneButton.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblCheckOneButton.Location = new System.Drawing.Point(51, 112);
			this.lblCheckOneButton.Name = "lblCheckOneButton";
			this.lblCheckOneButton.Size = new System.Drawing.Size(186, 20);
			this.lblCheckOneButton.TabIndex = 5;
			this.lblCheckOneButton.Tag = "69";
			this.lblCheckOneButton.Text = "Show only one button";
			this.lblCheckOneButton.Click += new System.EventHandler(this.lblCheckOneButton_Click);
			// 
			// lblCheckTwoLines
			// 
			this.lblCheckTwoLines.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblCheckTwoLines.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblCheckTwoLines.Location = new System.Drawing.Point(51, 56);
			this.lblCheckTwoLines.Name = "lblCheckTwoLines";
			this.lblCheckTwoLines.Size = new System.Drawing.Size(186, 20);
			this.lblCheckTwoLines.TabIndex = 5;
			this.lblCheckTwoLines.Tag = "68";
			this.lblCheckTwoLines.Text = "Show two lines";
			this.lblCheckTwoLines.Click += new System.EventHandler(this.lblCheckTwoLines_Click);
			// 
			// pictCheckOneButtonFalse
			// 
			this.pictCheckOneButtonFalse.Location = new System.Drawing.Point(7, 102);
			this.pictCheckOneButtonFalse.Name = "pictCheckOneButtonFalse";
			this.pictCheckOneButtonFalse.Size = new System.Drawing.Size(38, 37);
			this.pictCheckOneButtonFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictCheckOneButtonFalse.Click += new System.EventHandler(this.pictCheckOneButtonFalse_Click);
			// 
			// pictCheckTwoLinesTrue
			// 
			this.pictCheckTwoLinesTrue.Location = new System.Drawing.Point(7, 46);
			this.pictCheckTwoLinesTrue.Name = "pictCheckTwoLinesTrue";
			this.pictCheckTwoLinesTrue.Size = new System.Drawing.Size(38, 37);
			this.pictCheckTwoLinesTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictCheckTwoLinesTrue.Click += new System.EventHandler(this.pictCheckTwoLinesTrue_Click);
			// 
			// pictCheckOneButtonTrue
			// 
			this.pictCheckOneButtonTrue.Location = new System.Drawing.Point(7, 102);
			this.pictCheckOneButtonTrue.Name = "pictCheckOneButtonTrue";
			this.pictCheckOneButtonTrue.Size = new System.Drawing.Size(38, 37);
			this.pictCheckOneButtonTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictCheckOneButtonTrue.Visible = false;
			this.pictCheckOneButtonTrue.Click += new System.EventHandler(this.pictCheckOneButtonTrue_Click);
			// 
			// pictCheckTwoLinesFalse
			// 
			this.pictCheckTwoLinesFalse.Location = new System.Drawing.Point(7, 46);
			this.pictCheckTwoLinesFalse.Name = "pictCheckTwoLinesFalse";
			this.pictCheckTwoLinesFalse.Size = new System.Drawing.Size(38, 37);
			this.pictCheckTwoLinesFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictCheckTwoLinesFalse.Visible = false;
			this.pictCheckTwoLinesFalse.Click += new System.EventHandler(this.pictCheckTwoLinesFalse_Click);
			// 
			// lblToday
			// 
			this.lblToday.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblToday.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblToday.Location = new System.Drawing.Point(7, 7);
			this.lblToday.Name = "lblToday";
			this.lblToday.Size = new System.Drawing.Size(226, 20);
			this.lblToday.Tag = "67";
			this.lblToday.Text = "Today Plugin";
			// 
			// tabAdvanced
			// 
			this.tabAdvanced.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.tabAdvanced.Controls.Add(this.lblAdvanced);
			this.tabAdvanced.Controls.Add(this.lblS2U2);
			this.tabAdvanced.Controls.Add(this.lblAlarmBug);
			this.tabAdvanced.Controls.Add(this.pictS2U2False);
			this.tabAdvanced.Controls.Add(this.pictS2U2True);
			this.tabAdvanced.Controls.Add(this.pictAlarmBugFalse);
			this.tabAdvanced.Controls.Add(this.pictAlarmBugTrue);
			this.tabAdvanced.Controls.Add(this.pictForegroundFalse);
			this.tabAdvanced.Controls.Add(this.pictForegroundTrue);
			this.tabAdvanced.Controls.Add(this.chkS2U2);
			this.tabAdvanced.Controls.Add(this.chkAlarmBug);
			this.tabAdvanced.Controls.Add(this.chkSnoozePowerSave);
			this.tabAdvanced.Controls.Add(this.lblForeground);
			this.tabAdvanced.Controls.Add(this.chkForceTopMost);
			this.tabAdvanced.Location = new System.Drawing.Point(0, 0);
			this.tabAdvanced.Name = "tabAdvanced";
			this.tabAdvanced.Size = new System.Drawing.Size(232, 260);
			this.tabAdvanced.Text = "Advanced";
			// 
			// lblAdvanced
			// 
			this.lblAdvanced.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblAdvanced.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblAdvanced.Location = new System.Drawing.Point(7, 7);
			this.lblAdvanced.Name = "lblAdvanced";
			this.lblAdvanced.Size = new System.Drawing.Size(197, 20);
			this.lblAdvanced.Tag = "41";
			this.lblAdvanced.Text = "Advanced options";
			// 
			// lblS2U2
			// 
			this.lblS2U2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblS2U2.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblS2U2.Location = new System.Drawing.Point(51, 121);
			this.lblS2U2.Name = "lblS2U2";
			this.lblS2U2.Size = new System.Drawing.Size(189, 35);
			this.lblS2U2.TabIndex = 11;
			this.lblS2U2.Tag = "47";
			this.lblS2U2.Text = "Add to S2U2's exception list";
			this.lblS2U2.Click += new System.EventHandler(this.lblS2U2_Click);
			// 
			// lblAlarmBug
			// 
			this.lblAlarmBug.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblAlarmBug.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblAlarmBug.Location = new System.Drawing.Point(51, 76);
			this.lblAlarmBug.Name = "lblAlarmBug";
			this.lblAlarmBug.Size = new System.Drawing.Size(189, 36);
			this.lblAlarmBug.TabIndex = 11;
			this.lblAlarmBug.Tag = "46";
			this.lblAlarmBug.Text = "Fix Windows alarm bug";
			this.lblAlarmBug.Click += new System.EventHandler(this.lblAlarmBug_Click);
			// 
			// pictS2U2False
			// 
			this.pictS2U2False.Location = new System.Drawing.Point(7, 117);
			this.pictS2U2False.Name = "pictS2U2False";
			this.pictS2U2False.Size = new System.Drawing.Size(38, 37);
			this.pictS2U2False.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictS2U2False.Click += new System.EventHandler(this.pictS2U2False_Click);
			// 
			// pictS2U2True
			// 
			this.pictS2U2True.Location = new System.Drawing.Point(7, 117);
			this.pictS2U2True.Name = "pictS2U2True";
			this.pictS2U2True.Size = new System.Drawing.Size(38, 37);
			this.pictS2U2True.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictS2U2True.Visible = false;
			this.pictS2U2True.Click += new System.EventHandler(this.pictS2U2True_Click);
			// 
			// pictAlarmBugFalse
			// 
			this.pictAlarmBugFalse.Location = new System.Drawing.Point(7, 74);
			this.pictAlarmBugFalse.Name = "pictAlarmBugFalse";
			this.pictAlarmBugFalse.Size = new System.Drawing.Size(38, 37);
			this.pictAlarmBugFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictAlarmBugFalse.Click += new System.EventHandler(this.pictAlarmBugFalse_Click);
			// 
			// pictAlarmBugTrue
			// 
			this.pictAlarmBugTrue.Location = new System.Drawing.Point(7, 74);
			this.pictAlarmBugTrue.Name = "pictAlarmBugTrue";
			this.pictAlarmBugTrue.Size = new System.Drawing.Size(38, 37);
			this.pictAlarmBugTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictAlarmBugTrue.Visible = false;
			this.pictAlarmBugTrue.Click += new System.EventHandler(this.pictAlarmBugTrue_Click);
			// 
			// pictForegroundFalse
			// 
			this.pictForegroundFalse.Location = new System.Drawing.Point(7, 30);
			this.pictForegroundFalse.Name = "pictForegroundFalse";
			this.pictForegroundFalse.Size = new System.Drawing.Size(38, 37);
			this.pictForegroundFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictForegroundFalse.Click += new System.EventHandler(this.pictForegroundFalse_Click);
			// 
			// pictForegroundTrue
			// 
			this.pictForegroundTrue.Location = new System.Drawing.Point(7, 30);
			this.pictForegroundTrue.Name = "pictForegroundTrue";
			this.pictForegroundTrue.Size = new System.Drawing.Size(38, 37);
			this.pictForegroundTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictForegroundTrue.Visible = false;
			this.pictForegroundTrue.Click += new System.EventHandler(this.pictForegroundTrue_Click);
			// 
			// chkS2U2
			// 
			this.chkS2U2.Location = new System.Drawing.Point(101, 107);
			this.chkS2U2.Name = "chkS2U2";
			this.chkS2U2.Size = new System.Drawing.Size(219, 27);
			this.chkS2U2.TabIndex = 7;
			this.chkS2U2.Text = "Add to S2U2's exception list";
			this.chkS2U2.Visible = false;
			this.chkS2U2.CheckedChanged += new System.EventHandler(this.chkS2U2_CheckStateChanged);
			// 
			// chkAlarmBug
			// 
			this.chkAlarmBug.Location = new System.Drawing.Point(101, 74);
			this.chkAlarmBug.Name = "chkAlarmBug";
			this.chkAlarmBug.Size = new System.Drawing.Size(226, 27);
			this.chkAlarmBug.TabIndex = 6;
			this.chkAlarmBug.Text = "Fix Windows alarm bug";
			this.chkAlarmBug.Visible = false;
			this.chkAlarmBug.CheckedChanged += new System.EventHandler(this.chkAlarmBug_CheckStateChanged);
			// 
			// chkSnoozePowerSave
			// 
			this.chkSnoozePowerSave.Location = new System.Drawing.Point(101, 73);
			this.chkSnoozePowerSave.Name = "chkSnoozePowerSave";
			this.chkSnoozePowerSave.Size = new System.Drawing.Size(226, 27);
			this.chkSnoozePowerSave.TabIndex = 4;
			this.chkSnoozePowerSave.Text = "Better powersaving during snoozing";
			this.chkSnoozePowerSave.Visible = false;
			this.chkSnoozePowerSave.CheckedChanged += new System.EventHandler(this.chkSnoozePowerSave_CheckStateChanged);
			// 
			// lblForeground
			// 
			this.lblForeground.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblForeground.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblForeground.Location = new System.Drawing.Point(51, 33);
			this.lblForeground.Name = "lblForeground";
			this.lblForeground.Size = new System.Drawing.Size(189, 35);
			this.lblForeground.TabIndex = 11;
			this.lblForeground.Tag = "44";
			this.lblForeground.Text = "Show alarm over all other windows";
			this.lblForeground.Click += new System.EventHandler(this.lblForeground_Click);
			// 
			// chkForceTopMost
			// 
			this.chkForceTopMost.Location = new System.Drawing.Point(101, 40);
			this.chkForceTopMost.Name = "chkForceTopMost";
			this.chkForceTopMost.Size = new System.Drawing.Size(230, 27);
			this.chkForceTopMost.TabIndex = 2;
			this.chkForceTopMost.Text = "Show alarm over all other windows";
			this.chkForceTopMost.Visible = false;
			this.chkForceTopMost.CheckedChanged += new System.EventHandler(this.chkForceTopMost_CheckStateChanged);
			// 
			// tabAbout
			// 
			this.tabAbout.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.tabAbout.Controls.Add(this.pictLogo);
			this.tabAbout.Controls.Add(this.lblUrl);
			this.tabAbout.Controls.Add(this.lblAbout1);
			this.tabAbout.Controls.Add(this.lblAbout);
			this.tabAbout.Location = new System.Drawing.Point(0, 0);
			this.tabAbout.Name = "tabAbout";
			this.tabAbout.Size = new System.Drawing.Size(240, 263);
			this.tabAbout.Text = "About";
			// 
			// pictLogo
			// 
			this.pictLogo.Location = new System.Drawing.Point(7, 7);
			this.pictLogo.Name = "pictLogo";
			this.pictLogo.Size = new System.Drawing.Size(77, 31);
			this.pictLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictLogo.Click += new System.EventHandler(this.lblUrl_Click);
			// 
			// lblUrl
			// 
			this.lblUrl.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblUrl.Location = new System.Drawing.Point(0, 233);
			this.lblUrl.Name = "lblUrl";
			this.lblUrl.Size = new System.Drawing.Size(238, 19);
			this.lblUrl.TabIndex = 3;
			this.lblUrl.Text = "http://www.alarmvendor.example/?s=donations";
			this.lblUrl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblUrl.Visible = false;
			this.lblUrl.Click += new System.EventHandler(this.lblUrl_Click);
			// 
			// lblAbout1
			// 
			this.lblAbout1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblAbout1.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblAbout1.Location = new System.Drawing.Point(7, 47);
			this.lblAbout1.Name = "lblAbout1";
			this.lblAbout1.Size = new System.Drawing.Size(147, 21);
			this.lblAbout1.Text = "G-Alarm v0.9.7.3";
			// 
			// lblAbout
			// 
			this.lblAbout.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblAbout.Location = new System.Drawing.Point(7, 68);
			this.lblAbout.Name = "lblAbout";
			this.lblAbout.Size = new System.Drawing.Size(226, 184);
			this.lblAbout.Tag = "49";
			this.lblAbout.Text = "Please visit www.alarmvendor.example for updates and other apps/games for your PocketPC!\r\n\r\nThanks for using G-Alarm!\r\nBug reports, ideas and donations are welcome: www.alarmvendor.example";
			// 
			// pictRight
			// 
			this.pictRight.Location = new System.Drawing.Point(204, 258);
			this.pictRight.Name = "pictRight";
			this.pictRight.Size = new System.Drawing.Size(36, 36);
			this.pictRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictRight.Click += new System.EventHandler(this.pictRight_Click);
			this.pictRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictRight_MouseDown);
			this.pictRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictRight_MouseUp);
			// 
			// pictOK
			// 
			this.pictOK.Location = new System.Drawing.Point(120, 258);
			this.pictOK.Name = "pictOK";
			this.pictOK.Size = new System.Drawing.Size(84, 36);
			this.pictOK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictOK.Click += new System.EventHandler(this.pictOK_Click);
			this.pictOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictOK_MouseDown);
			this.pictOK.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictOK_MouseUp);
			// 
			// pictCancel
			// 
			this.pictCancel.Location = new System.Drawing.Point(36, 258);
			this.pictCancel.Name = "pictCancel";
			this.pictCancel.Size = new System.Drawing.Size(84, 36);
			this.pictCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictCancel.Click += new System.EventHandler(this.pictCancel_Click);
			this.pictCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictCancel_MouseDown);
			this.pictCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictCancel_MouseUp);
			// 
			// pictLeft
			// 
			this.pictLeft.Location = new System.Drawing.Point(0, 258);
			this.pictLeft.Name = "pictLeft";
			this.pictLeft.Size = new System.Drawing.Size(36, 36);
			this.pictLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictLeft.Click += new System.EventHandler(this.pictLeft_Click);
			this.pictLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictLeft_MouseDown);
			this.pictLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictLeft_MouseUp);
			// 
			// tmrUpDown
			// 
			this.tmrUpDown.Interval = 800;
			this.tmrUpDown.Tick += new System.EventHandler(this.tmrUpDown_Tick);
			// 
			// tmrResize
			// 
			this.tmrResize.Interval = 20;
			this.tmrResize.Tick += new System.EventHandler(this.tmrResize_Tick);
			// 
			// frmOptions
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(41, 48, 41);
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Controls.Add(this.pictRight);
			this.Controls.Add(this.pictOK);
			this.Controls.Add(this.pictCancel);
			this.Controls.Add(this.pictLeft);
			this.Controls.Add(this.tabPages);
			this.MinimizeBox = false;
			this.Name = "frmOptions";
			this.Text = "G-Alarm: Options";
			this.LostFocus += new System.EventHandler(this.frmOptions_LostFocus);
			this.GotFocus += new System.EventHandler(this.frmOptions_GotFocus);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmOptions_Closing);
			this.tabPages.ResumeLayout(false);
			this.tabSkin.ResumeLayout(false);
			this.tabLanguage.ResumeLayout(false);
			this.tabBacklight.ResumeLayout(false);
			this.tabIntegration.ResumeLayout(false);
			this.tabGSensor.ResumeLayout(false);
			this.tabLightSensor.ResumeLayout(false);
			this.tabToday.ResumeLayout(false);
			this.tabAdvanced.ResumeLayout(false);
			this.tabAbout.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Save Options
		/// <summary>
		/// Copies every control back into Variables and then persists them through
		/// Functions.SaveOptions. The alarm-bug calls run only on a change of state, judged against
		/// the value Variables still holds, so Variables.FixAlarmBug may be assigned only after
		/// that comparison.
		/// </summary>
		private void SaveOptions()
		{
			// top window
			Variables.ForceForeground = this.chkForceTopMost.Checked;

			// powersave snooze
			Variables.SnoozePowerSave = this.chkSnoozePowerSave.Checked;

			// fix alarm bug
			bool restartDevice = false;
			// Switching the option on calls Functions.FixAlarmBug and asks whether to restart now,
			// with No as the default button. Switching it off calls UnFixAlarmBug without a
			// prompt. An unchanged state calls neither.
			if (Variables.FixAlarmBug == false && this.chkAlarmBug.Checked == true)
			{
				// write reg key
				Functions.FixAlarmBug();
				DialogResult res = System.Windows.Forms.MessageBox.Show("Fixing the alarm bug needs a restart of the device to complete the operation!\r\n\r\nDo you want to restart now?",
					"G-Alarm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
				if (res == DialogResult.Yes)
				{
					// The restart waits until the end, so the remaining options are written by
					// Functions.SaveOptions before the device resets.
					restartDevice = true;
				}
			}
			else if (Variables.FixAlarmBug == true && this.chkAlarmBug.Checked == false)
			{
				// restore reg key
				Functions.UnFixAlarmBug();
			}
			// save settings
			Variables.FixAlarmBug = this.chkAlarmBug.Checked;
			
			// S2U2 should snooze
			Variables.S2U2Exception = this.chkS2U2.Checked;
			// Called on every save, whether or not the flag changed.
			Functions.S2U2Exception();

			// skin
			if (Variables.Skin != LevelTags[LevelCurrent-1])
			{
				// Order matters: Variables.Skin is updated first, so LoadColors and the parent's
				// LoadSkin read the new folder name.
				Variables.Skin = LevelTags[LevelCurrent-1];
				Functions.LoadColors();
				this.StartMother.LoadSkin();
			}
			// lanugage
			if (this.cmbLanguage.SelectedIndex >= 0 && Variables.Language != (string)this.Languages[this.cmbLanguage.SelectedIndex])
			{
				// A SelectedIndex of -1, meaning no language matched when loading, leaves the
				// language alone. Languages is indexed in step with the combo items.
				Variables.Language = (string)this.Languages[this.cmbLanguage.SelectedIndex];
				Functions.LoadLanguage();
				// LoadSkin is called again after the language loads, even if the skin block
				// already called it, so the parent picks up the new texts.
				this.StartMother.LoadSkin();
			}

			// tiltsensor
			Variables.GSensor = this.chkGSensor.Checked;

			// today
			if (this.chkTwoLines.Checked == true)
				Variables.TwoLines = 1;
			else
				Variables.TwoLines = 0;
			if (this.chkOneButton.Checked == true)
				Variables.OneButton = 1;
			else
				Variables.OneButton = 0;

			// integration
			Variables.IntS2U2 = this.chkIntS2U2.Checked;
			Variables.IntTF3D = this.chkIntTF3D.Checked;

			// backlight off sec
			Variables.BacklightOffSec = Convert.ToInt32(this.nmrBacklightOff.Value);

			// mute options
			Variables.FaceDownMuting = this.chkFaceDownMute.Checked;
			Variables.LightOnMuting = this.chkLightOnMute.Checked;
			Variables.ShakeMuting = this.chkShake.Checked;
			// A combo with no selection stores -1 as it is. On the next open the constructor maps
			// an out-of-range sensitivity back to 2.
			Variables.LightSensorSensitivity = this.cmbLightSensorSensitivity.SelectedIndex;
			Variables.FaceDownMode = this.cmbFaceDownMode.SelectedIndex;
			Variables.LightOnMode = this.cmbLightOnMode.SelectedIndex;
			Variables.ShakeMode = this.cmbShakeMode.SelectedIndex;

			// save all
			Functions.SaveOptions();

			// Restart
			if (restartDevice)
				Functions.SetSystemPowerState(null, POWER_STATE_RESET, POWER_FORCE);
		}
		#endregion
		#region Controls Events
		/// <summary>
		/// Runs for every way of closing the form. The animation timer is stopped before the form
		/// is disposed, and the options are saved unless IsCancel was set.
		/// </summary>
		private void frmOptions_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			tmrResize.Enabled = false;
			if (this.IsCancel == false)
				SaveOptions();
			Dispose();
		}
		/// <summary>
		/// Don't save anything.
		/// </summary>
		private void mnuCancel_Click(object sender, EventArgs e)
		{
			// The flag must be set before Close, because the Closing handler reads it.
			this.IsCancel = true;
			Close();
		}
		/// <summary>
		/// Save all changes.
		/// </summary>
		private void mnuOK_Click(object sender, EventArgs e)
		{
			// Clearing the flag makes the Closing handler save.
			this.IsCancel = false;
			Close();
		}
		#region Checkbox toggel changed
		/// <summary>
		/// Keeps the visible picture in step with the option's checkbox. The same pattern repeats
		/// for every option below.
		/// </summary>
		private void chkSnoozePowerSave_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkSnoozePowerSave.Checked == true)
			{
				this.pictPowersaveFalse.Visible = false;
				this.pictPowersaveTrue.Visible = true;
			}
			else
			{
				this.pictPowersaveFalse.Visible = true;
				this.pictPowersaveTrue.Visible = false;
			}
		}

		private void chkS2U2_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkS2U2.Checked == true)
			{
				this.pictS2U2False.Visible = false;
				this.pictS2U2True.Visible = true;
			}
			else
			{
				this.pictS2U2False.Visible = true;
				this.pictS2U2True.Visible = false;
			}
		}

		private void chkAlarmBug_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkAlarmBug.Checked == true)
			{
				this.pictAlarmBugFalse.Visible = false;
				this.pictAlarmBugTrue.Visible = true;
			}
			else
			{
				this.pictAlarmBugFalse.Visible = true;
				this.pictAlarmBugTrue.Visible = false;
			}
		}
		/// <summary>
		/// Toggle helpers flip the checkbox. Its CheckedChanged handler then updates the pictures,
		/// so the picture and label click handlers only need to call these.
		/// </summary>
		private void CheckAlarmBug()
		{
			if (this.chkAlarmBug.Checked == true)
				this.chkAlarmBug.Checked = false;
			else
				this.chkAlarmBug.Checked = true;
		}
		private void CheckS2U2()
		{
			if (this.chkS2U2.Checked == true)
				this.chkS2U2.Checked = false;
			else
				this.chkS2U2.Checked = true;
		}
		private void CheckSnoozePowersave()
		{
			if (this.chkSnoozePowerSave.Checked == true)
				this.chkSnoozePowerSave.Checked = false;
			else
				this.chkSnoozePowerSave.Checked = true;
		}
		private void CheckForeground()
		{
			if (this.chkForceTopMost.Checked == true)
				this.chkForceTopMost.Checked = false;
			else
				this.chkForceTopMost.Checked = true;

		}
		private void chkForceTopMost_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkForceTopMost.Checked == true)
			{
				this.pictForegroundFalse.Visible = false;
				this.pictForegroundTrue.Visible = true;
			}
			else
			{
				this.pictForegroundFalse.Visible = true;
				this.pictForegroundTrue.Visible = false;
			}
		}

		/// <summary>
		/// The True picture, the False picture and the caption label all lead to the same toggle,
		/// so clicking whichever is visible flips the option.
		/// </summary>
		private void pictForegroundTrue_Click(object sender, EventArgs e)
		{
			CheckForeground();
		}
		private void pictForegroundFalse_Click(object sender, EventArgs e)
		{
			CheckForeground();
		}
		private void lblForeground_Click(object sender, EventArgs e)
		{
			CheckForeground();
		}

		private void pictPowersaveTrue_Click(object sender, EventArgs e)
		{
			CheckSnoozePowersave();
		}
		private void pictPowersaveFalse_Click(object sender, EventArgs e)
		{
			CheckSnoozePowersave();
		}
		private void lblPowersave_Click(object sender, EventArgs e)
		{
			CheckSnoozePowersave();
		}
		
		private void pictAlarmBugTrue_Click(object sender, EventArgs e)
		{
			CheckAlarmBug();
		}
		private void pictAlarmBugFalse_Click(object sender, EventArgs e)
		{
			CheckAlarmBug();
		}
		private void lblAlarmBug_Click(object sender, EventArgs e)
		{
			CheckAlarmBug();
		}
		
		private void pictS2U2True_Click(object sender, EventArgs e)
		{
			CheckS2U2();
		}
		private void pictS2U2False_Click(object sender, EventArgs e)
		{
			CheckS2U2();
		}
		private void lblS2U2_Click(object sender, EventArgs e)
		{
			CheckS2U2();
		}
		#endregion
		#region Navigation Events

		private void pictOK_Click(object sender, EventArgs e)
		{
			// OK
			this.IsCancel = false;
			Close();
		}

		private void pictCancel_Click(object sender, EventArgs e)
		{
			// Cancel
			this.IsCancel = true;
			Close();
		}

		/// <summary>
		/// Wraps around. With nine tab pages, Right from index 8 goes to 0 and Left from 0 goes to
		/// 8.
		/// </summary>
		private void pictRight_Click(object sender, EventArgs e)
		{
			// next
			int actualtab = this.tabPages.SelectedIndex;
			actualtab++;
			if (actualtab >= this.tabPages.TabPages.Count)
				actualtab = 0;

			this.tabPages.SelectedIndex = actualtab;
		}

		private void pictLeft_Click(object sender, EventArgs e)
		{
			// previous
			int actualtab = this.tabPages.SelectedIndex;
			actualtab--;
			if (actualtab < 0)
                actualtab = this.tabPages.TabPages.Count - 1;

			this.tabPages.SelectedIndex = actualtab;
		}
		#region Navigation press/unpress
		private void pictRight_MouseDown(object sender, MouseEventArgs e)
		{
			// SetPress returns a pressed-looking image of the current picture. MouseUp reloads the
			// normal image from Variables.
			this.pictRight.Image = Functions.SetPress(this.pictRight);
		}

		private void pictRight_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref this.pictRight, Variables.Right);
		}

		private void pictLeft_MouseDown(object sender, MouseEventArgs e)
		{
			this.pictLeft.Image = Functions.SetPress(this.pictLeft);
		}

		private void pictLeft_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref this.pictLeft, Variables.Left);
		}
		
		private void pictCancel_MouseDown(object sender, MouseEventArgs e)
		{
			this.pictCancel.Image = Functions.SetPress(this.pictCancel);
		}
		private void pictCancel_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref this.pictCancel, Variables.Cancel);
		}

		private void pictOK_MouseDown(object sender, MouseEventArgs e)
		{
			this.pictOK.Image = Functions.SetPress(this.pictOK);
		}
		private void pictOK_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref this.pictOK, Variables.OK);
		}
		#endregion
		#endregion
		#region G-Sensor Events
		/// <summary>
		/// Enables or disables the face-down and shake controls as a group. When enabling, each
		/// mode combo is enabled only if its own option is checked. Changing Enabled on the
		/// pictures fires their EnabledChanged handlers, which swap in normal or greyed images.
		/// </summary>
		private void chkGSensor_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkGSensor.Checked == true)
			{
				this.pictChkGSensorFalse.Visible = false;
				this.pictChkGSensorTrue.Visible = true;

				this.pictFaceDownMuteFalse.Enabled = true;
				this.pictFaceDownMuteTrue.Enabled = true;
				this.pictShakeFalse.Enabled = true;
				this.pictShakeTrue.Enabled = true;

				this.lblShake.Enabled = true;
				this.lblFaceDownMute.Enabled = true;

				if (this.chkFaceDownMute.Checked) this.cmbFaceDownMode.Enabled = true;
				if (this.chkShake.Checked == true) this.cmbShakeMode.Enabled = true;
			}
			else
			{
				this.pictChkGSensorFalse.Visible = true;
				this.pictChkGSensorTrue.Visible = false;
				this.cmbFaceDownMode.Enabled = false;
				this.cmbShakeMode.Enabled = false;
				
				this.pictFaceDownMuteFalse.Enabled = false;
				this.pictFaceDownMuteTrue.Enabled = false;
				this.pictShakeFalse.Enabled = false;
				this.pictShakeTrue.Enabled = false;

				this.lblShake.Enabled = false;
				this.lblFaceDownMute.Enabled = false;
			}
		}
		/// <summary>
		/// Unchecking takes effect at once. Checking requires the user to confirm, a sensor created
		/// by Sensors.GSensorFactory, and one reading. That reading, taken while the device should
		/// lie flat, is stored as the calibration in Variables.CalX, CalY and CalZ. If the user
		/// declines or anything throws, the checkbox stays unchecked.
		/// </summary>
		private void CheckGSensor()
		{
			if (this.chkGSensor.Checked == true)
			{
				this.chkGSensor.Checked = false;
			}
			else
			{
				// warning
				string strMsg = "This function works only on supported tilt sensors!\r\nG-Alarm will test if it can access the sensor and calibrate it.\r\nIf you wish to proceed please lay down the device on a flat ground and press \"Yes\".";
				// Language entry 72 replaces the prompt, with literal \r\n turned into line
				// breaks. Entry 79 replaces the success message without that conversion.
				if (Variables.Languages[72] != null && Variables.Languages[72].Length > 0)
					strMsg = Variables.Languages[72].Replace(@"\r\n", "\r\n");
				// No is the default button, so an accidental confirm does not start the sensor
				// test.
				DialogResult res = System.Windows.Forms.MessageBox.Show(strMsg, "G-Alarm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
				if (res == DialogResult.Yes)
				{
					// test
					try
					{
						// will throw exceptions if device couldn't provide an tilt sensor
						Sensors.IGSensor gsensor = Sensors.GSensorFactory.CreateGSensor();
						// The sensor is disposed in finally whether or not GetGVector throws. An
						// exception still reaches the outer catch, which shows the error and
						// leaves the option unchecked.
						try
						{
							// get calibration
							Sensors.GVector gv = gsensor.GetGVector();
							Variables.CalX = gv.X;
							Variables.CalY = gv.Y;
							Variables.CalZ = gv.Z;
						}
						finally
						{
							// dispose
							gsensor.Dispose();
							gsensor = null;
						}

						// successful
						this.chkGSensor.Checked = true;
						// message
						strMsg = "Your tilt sensor could be accessed and calibrated!";
						if (Variables.Languages[79] != null && Variables.Languages[79].Length > 0)
							strMsg = Variables.Languages[79];
						System.Windows.Forms.MessageBox.Show(strMsg, "G-Alarm", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					}
					catch (Exception ex)
					{
						// error
						System.Windows.Forms.MessageBox.Show("Your device doesn't seem to have an tilt sensor!\r\n\r\nError message:" + ex.Message,
							"G-Alarm", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					}
				}
			}
		}
		private void pictChkGSensorTrue_Click(object sender, EventArgs e)
		{
			CheckGSensor();
		}

		private void pictChkGSensorFalse_Click(object sender, EventArgs e)
		{
			CheckGSensor();
		}

		private void lblChkGSensor_Click(object sender, EventArgs e)
		{
			CheckGSensor();
		}
		#endregion
		#region Today plugin checkbox changed handlers
		private void chkTwoLines_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkTwoLines.Checked == true)
			{
				this.pictCheckTwoLinesFalse.Visible = false;
				this.pictCheckTwoLinesTrue.Visible = true;
			}
			else
			{
				this.pictCheckTwoLinesFalse.Visible = true;
				this.pictCheckTwoLinesTrue.Visible = false;
			}
		}
		/// <summary>
		/// Flips chkTwoLines. chkTwoLines_CheckStateChanged then swaps the pictures, and
		/// SaveOptions stores the result as 1 or 0.
		/// </summary>
		private void CheckTwoLines()
		{
			if (this.chkTwoLines.Checked == true)
				this.chkTwoLines.Checked = false;
			else
				this.chkTwoLines.Checked = true;
		}

		private void chkOneButton_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkOneButton.Checked == true)
			{
				this.pictCheckOneButtonFalse.Visible = false;
				this.pictCheckOneButtonTrue.Visible = true;
			}
			else
			{
				this.pictCheckOneButtonFalse.Visible = true;
				this.pictCheckOneButtonTrue.Visible = false;
			}
		}
		/// <summary>
		/// Flips chkOneButton. SaveOptions stores the result as 1 or 0.
		/// </summary>
		private void CheckOneButton()
		{
			if (this.chkOneButton.Checked == true)
				this.chkOneButton.Checked = false;
			else
				this.chkOneButton.Checked = true;
		}
		private void pictCheckTwoLinesFalse_Click(object sender, EventArgs e)
		{
			CheckTwoLines();
		}

		private void pictCheckTwoLinesTrue_Click(object sender, EventArgs e)
		{
			CheckTwoLines();
		}

		private void lblCheckTwoLines_Click(object sender, EventArgs e)
		{
			CheckTwoLines();
		}

		private void pictCheckOneButtonTrue_Click(object sender, EventArgs e)
		{
			CheckOneButton();
		}

		private void pictCheckOneButtonFalse_Click(object sender, EventArgs e)
		{
			CheckOneButton();
		}

		private void lblCheckOneButton_Click(object sender, EventArgs e)
		{
			CheckOneButton();
		}
		#endregion
		#region Integration events
		private void chkIntS2U2_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkIntS2U2.Checked == true)
			{
				this.pictIntS2U2False.Visible = false;
				this.pictIntS2U2True.Visible = true;
			}
			else
			{
				this.pictIntS2U2False.Visible = true;
				this.pictIntS2U2True.Visible = false;
			}
		}

		/// <summary>
		/// Warns only when the box becomes checked after loading; IsLoading silences the
		/// constructor's assignment. Language entry 87 replaces the warning text. The pictures are
		/// updated in either case.
		/// </summary>
		private void chkIntTF3D_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.IsLoading == false && this.chkIntTF3D.Checked == true)
			{
				// warning
				string strMsg = "If you activate this option, G-Alarm will override and disable all other Windows alarms!";
				if (Variables.Languages[87] != null && Variables.Languages[87].Length > 0)
					strMsg = Variables.Languages[87];
				System.Windows.Forms.MessageBox.Show(strMsg, "G-Alarm", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}
			if (this.chkIntTF3D.Checked == true)
			{
				this.pictIntTF3DFalse.Visible = false;
				this.pictIntTF3DTrue.Visible = true;
			}
			else
			{
				this.pictIntTF3DFalse.Visible = true;
				this.pictIntTF3DTrue.Visible = false;
			}
		}
		/// <summary>
		/// Flips chkIntS2U2; the handler above swaps the pictures.
		/// </summary>
		private void CheckIntS2U2()
		{
			if (this.chkIntS2U2.Checked == true)
				this.chkIntS2U2.Checked = false;
			else
				this.chkIntS2U2.Checked = true;
		}
		private void CheckIntTF3D()
		{
			if (this.chkIntTF3D.Checked == true)
				this.chkIntTF3D.Checked = false;
			else
				this.chkIntTF3D.Checked = true;
		}

		private void pictIntS2U2False_Click(object sender, EventArgs e)
		{
			CheckIntS2U2();
		}

		private void pictIntS2U2True_Click(object sender, EventArgs e)
		{
			CheckIntS2U2();
		}

		private void lblIntS2U2_Click(object sender, EventArgs e)
		{
			CheckIntS2U2();
		}

		private void pictIntTF3DTrue_Click(object sender, EventArgs e)
		{
			CheckIntTF3D();
		}

		private void pictIntTF3DFalse_Click(object sender, EventArgs e)
		{
			CheckIntTF3D();
		}

		private void lblIntTF3D_Click(object sender, EventArgs e)
		{
			CheckIntTF3D();
		}
		#endregion

		#region Snooze events
		
		private void pictSnoozeDown_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void pictSnoozeDown_MouseUp(object sender, MouseEventArgs e)
		{
		}

		private void pictSnoozeUp_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void pictSnoozeUp_MouseUp(object sender, MouseEventArgs e)
		{
		}
		private void nmrSnoozeTime_GotFocus(object sender, EventArgs e)
		{
		}

		private void nmrSnoozeTime_LostFocus(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Auto-repeat for a held backlight arrow. The first tick comes 800 ms after MouseDown,
		/// then the interval drops to 100 ms, giving steps of 5 about ten times a second until
		/// MouseUp. Values clamp at the control limits: going up from 1797 sets 1800, and going
		/// down from within 4 of Minimum sets Minimum.
		/// </summary>
		private void tmrUpDown_Tick(object sender, EventArgs e)
		{
			tmrUpDown.Interval = 100;
			if (this.BacklightOffD == true)
			{
				if (this.nmrBacklightOff.Value > this.nmrBacklightOff.Minimum + 4)
					this.nmrBacklightOff.Value -= 5;
				else
					this.nmrBacklightOff.Value = nmrBacklightOff.Minimum;
			}
			if (this.BacklightOffU == true)
			{
				if (this.nmrBacklightOff.Value < this.nmrBacklightOff.Maximum - 4)
					this.nmrBacklightOff.Value += 5;
				else
					this.nmrBacklightOff.Value = nmrBacklightOff.Maximum;
			}
		}
		// playback timeout up
		private void pictBacklightOffSecUp_MouseDown(object sender, MouseEventArgs e)
		{
			// press image
			this.pictBacklightOffSecUp.Image = Functions.SetPress(this.pictBacklightOffSecUp);
			// The press itself steps once at once, so a short tap moves the value by 5 without
			// waiting for the timer.
			if (this.nmrBacklightOff.Value < this.nmrBacklightOff.Maximum - 4)
				this.nmrBacklightOff.Value += 5;
			else
				this.nmrBacklightOff.Value = nmrBacklightOff.Maximum;

			this.BacklightOffU = true;
			tmrUpDown.Enabled = true;

		}

		private void pictBacklightOffSecUp_MouseUp(object sender, MouseEventArgs e)
		{
			// load image
			Functions.LoadImage(ref this.pictBacklightOffSecUp, Variables.Up);
			// The interval goes back to tIv, so the next press again waits 800 ms before
			// repeating.
			tmrUpDown.Enabled = false;

			this.BacklightOffU = false;
			tmrUpDown.Interval = tIv;
		}
		// playback timeout down
		private void pictBacklightOffSecDown_MouseDown(object sender, MouseEventArgs e)
		{
			// press image
			this.pictBacklightOffSecDown.Image = Functions.SetPress(this.pictBacklightOffSecDown);
			
			if (this.nmrBacklightOff.Value > this.nmrBacklightOff.Minimum + 4)
				this.nmrBacklightOff.Value -= 5;
			else
				this.nmrBacklightOff.Value = nmrBacklightOff.Minimum;
			
			this.BacklightOffD = true;
			tmrUpDown.Enabled = true;
		}

		private void pictBacklightOffSecDown_MouseUp(object sender, MouseEventArgs e)
		{
			// load image
			Functions.LoadImage(ref this.pictBacklightOffSecDown, Variables.Down);
			tmrUpDown.Enabled = false;

			this.BacklightOffD = false;
			tmrUpDown.Interval = tIv;
		}
		#endregion
		#endregion

		/// <summary>
		/// Shows the selected language's entry from the parallel Translators list. This is only a
		/// preview; nothing is stored until SaveOptions.
		/// </summary>
		private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.Translators[this.cmbLanguage.SelectedIndex] != null)
			{
				string txt = (string)this.Translators[this.cmbLanguage.SelectedIndex];
				if (txt.Length > 0)
					this.lblTranslator.Text = txt;
			}
		}

		/// <summary>
		/// Enables the face-down mode combo together with the option. The tilt-sensor state is
		/// applied separately in chkGSensor_CheckStateChanged.
		/// </summary>
		private void chkFaceDownMute_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkFaceDownMute.Checked == true)
			{
				this.pictFaceDownMuteFalse.Visible = false;
				this.pictFaceDownMuteTrue.Visible = true;

				this.cmbFaceDownMode.Enabled = true;
			}
			else
			{
				this.pictFaceDownMuteFalse.Visible = true;
				this.pictFaceDownMuteTrue.Visible = false;

				this.cmbFaceDownMode.Enabled = false;
			}
		}
		private void CheckFaceDownMute()
		{
			if (this.chkFaceDownMute.Checked == true)
				this.chkFaceDownMute.Checked = false;
			else
				this.chkFaceDownMute.Checked = true;
		}

		/// <summary>
		/// Enables both the mode and the sensitivity combos together with the option.
		/// </summary>
		private void chkLightOnMute_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkLightOnMute.Checked == true)
			{
				this.pictLightOnMuteFalse.Visible = false;
				this.pictLightOnMuteTrue.Visible = true;
				this.cmbLightOnMode.Enabled = true;
				this.cmbLightSensorSensitivity.Enabled = true;
			}
			else
			{
				this.pictLightOnMuteFalse.Visible = true;
				this.pictLightOnMuteTrue.Visible = false;
				this.cmbLightOnMode.Enabled = false;
				this.cmbLightSensorSensitivity.Enabled = false;
			}
		}
		/// <summary>
		/// Unchecking takes effect at once. Checking requires the user to confirm and a sensor from
		/// Sensors.LightSensorFactory. The checkbox is set as soon as the sensor object exists, and
		/// the success message then gets GetLumens and Brightness appended on separate lines.
		/// Language entries 102 and 103 replace the prompt and the success text.
		/// </summary>
		private void CheckLightOnMute()
		{
			if (this.chkLightOnMute.Checked == true)
			{
				this.chkLightOnMute.Checked = false;
			}
			else
			{
				// warning
				string strMsg = "This function works only on supported HTC light sensors!\r\nG-Alarm will test if it can access the sensor.\r\nIf you wish to proceed please hold the phone to a light and press \"Yes\".";
				if (Variables.Languages[102] != null && Variables.Languages[102].Length > 0)
					strMsg = Variables.Languages[102].Replace(@"\r\n", "\r\n");
				DialogResult res = System.Windows.Forms.MessageBox.Show(strMsg, "G-Alarm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
				if (res == DialogResult.Yes)
				{
					// test
					try
					{
						// will throw exceptions if device couldn't provide a light sensor
						Sensors.ILightSensor lsensor = Sensors.LightSensorFactory.CreateLightSensor();
						// Dispose runs in finally. An exception from reading the sensor goes to
						// the outer catch, which shows the error text.
						try
						{
							// successful
							this.chkLightOnMute.Checked = true;
							// message
							strMsg = "Your light sensor could be accessed! It reported following value:";
							if (Variables.Languages[103] != null && Variables.Languages[103].Length > 0)
								strMsg = Variables.Languages[103];

							strMsg = strMsg + "\r\n" + lsensor.GetLumens() + "\r\n" + lsensor.Brightness;
						}
						finally
						{
							// dispose
							lsensor.Dispose();
							lsensor = null;
						}
						
						System.Windows.Forms.MessageBox.Show(strMsg, "G-Alarm", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					}
					catch (Exception ex)
					{
						// error
						System.Windows.Forms.MessageBox.Show("Your device doesn't seem to have a light sensor!\r\n\r\nError message:" + ex.Message,
							"G-Alarm", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					}
				}
			}
		}
		private void pictFaceDownMuteTrue_Click(object sender, EventArgs e)
		{
			CheckFaceDownMute();
		}
		private void pictFaceDownMuteFalse_Click(object sender, EventArgs e)
		{
			CheckFaceDownMute();
		}
		private void lblFaceDownMute_Click(object sender, EventArgs e)
		{
			CheckFaceDownMute();
		}

		private void pictLightOnMuteTrue_Click(object sender, EventArgs e)
		{
			CheckLightOnMute();
		}
		private void pictLightOnMuteFalse_Click(object sender, EventArgs e)
		{
			CheckLightOnMute();
		}
		private void lblLightOnMute_Click(object sender, EventArgs e)
		{
			CheckLightOnMute();
		}

		private void lblUrl_Click(object sender, EventArgs e)
		{
			// UseShellExecute hands the link to the shell, which chooses the program that opens
			// it. The logo click is routed here as well.
			System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
			psi.UseShellExecute = true;
			psi.FileName = "http://www.alarmvendor.example/?s=donations";
			System.Diagnostics.Process.Start(psi);
		}

		private void lblUrlSkins_Click(object sender, EventArgs e)
		{
			// Same shell launch as lblUrl_Click, with the skins link.
			System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
			psi.UseShellExecute = true;
			psi.FileName = "http://www.alarmvendor.example/?s=galarm/skins";
			System.Diagnostics.Process.Start(psi);
		}

		/// <summary>
		/// Every 20 ms tick moves each thumbnail one fixed step toward its target; the timer does
		/// not stop itself, and once all pictures sit at their targets the comparisons leave them
		/// unchanged. The current thumbnail is sized 75 x 100 scaled by the F ratios and starts
		/// 37.5 left of the panel centre. The others are 37.5 x 50 and sit on either side with a
		/// 2-unit gap. With FRatioX 1 and panel width W, the current one starts at W/2-37, the next
		/// at W/2+39 and the previous at W/2-76.
		/// </summary>
		private void tmrResize_Tick(object sender, EventArgs e)
		{
			// Guards against a LevelCurrent outside 1 to LevelCount, such as when no skin folder
			// exists.
			if (LevelCurrent > 0 && LevelCurrent <= LevelCount)
			{
				foreach (PictureBox pic in this.pnlImages.Controls)
				{
					// position
					int tag = Convert.ToInt32((string)pic.Tag);
					int moveto_y = 0;
					int moveto_x = 0;
					if (tag < LevelCurrent)
					{
						// img is before highlighted pic, move left, make a little bit smaller
						int sub = LevelCurrent - tag;
						// Sizes of thumbnails that are not current: widths within 2 of 37.5 snap
						// to it, and larger ones shrink by 3 per tick. With FRatioX 1, a thumbnail
						// that was current goes 75, 72, ... 39, 36 and then snaps to 37. Heights
						// shrink by 4 and snap to 50 once inside the window, for example 100, 96,
						// ... 52, then 50.
						if (pic.Width > (int)(35.5 * this.FRatioX) && pic.Width < (int)(39.5 * this.FRatioX)) pic.Width = (int)(37.5 * this.FRatioX);
						if (pic.Height > (int)(47 * this.FRatioY) && pic.Height < (int)(53 * this.FRatioY)) pic.Height = (int)(50 * this.FRatioY);
						if (pic.Width > (int)(37.5 * this.FRatioX))
							pic.Width -= (int)(3 * this.FRatioX);
						if (pic.Height > (int)(50 * this.FRatioY))
							pic.Height -= (int)(4 * this.FRatioY);

						moveto_y = (int)(pnlImages.Height / 2) - (pic.Height / 2); // y
						moveto_x = (int)(pnlImages.Width / 2) - (int)(37.5 * this.FRatioX) - (int)(sub * 2 * this.FRatioX) - (int)(sub * 37.5 * this.FRatioX); // x
					}
					if (tag > LevelCurrent)
					{
						// img is after highlighted pic, move right, make a little bit smaller
						int add = tag - LevelCurrent;
						if (pic.Width > (int)(35.5 * this.FRatioX) && pic.Width < (int)(39.5 * this.FRatioX)) pic.Width = (int)(37.5 * this.FRatioX);
						if (pic.Height > (int)(47 * this.FRatioY) && pic.Height < (int)(53 * this.FRatioY)) pic.Height = (int)(50 * this.FRatioY);
						if (pic.Width > (int)(37.5 * this.FRatioX))
							pic.Width -= (int)(3 * this.FRatioX);
						if (pic.Height > (int)(50 * this.FRatioY))
							pic.Height -= (int)(4 * this.FRatioY);
						
						moveto_y = (int)(pnlImages.Height / 2) - (pic.Height / 2); // y
						moveto_x = (int)(pnlImages.Width / 2) + (int)(37.5 * this.FRatioX) + (int)(add * 2 * this.FRatioX) + (int)((add - 1) * 37.5 * this.FRatioX); // x
					}
					if (tag == LevelCurrent)
					{
						// img is highlighted pic
						if (pic.Width > (int)(73 * this.FRatioX) && pic.Width < (int)(77 * this.FRatioX)) pic.Width = (int)(75 * this.FRatioX);
						// The current thumbnail grows by 3 and 4 per tick. With FRatioX 1 the
						// width goes 37, 40, ... 73, 76 and then snaps to 75; the height goes 50,
						// 54, ... 98 and then snaps to 100.
						if (pic.Height > (int)(97 * this.FRatioY) && pic.Height < (int)(103 * this.FRatioY)) pic.Height = (int)(100 * this.FRatioY);
						if (pic.Width < (int)(75 * this.FRatioX))
							pic.Width += (int)(3 * this.FRatioX);
						if (pic.Height < (int)(100 * this.FRatioY))
							pic.Height += (int)(4 * this.FRatioY);
						
						moveto_y = (int)(pnlImages.Height / 2) - (pic.Height / 2); // y
						moveto_x = (int)(pnlImages.Width / 2) - (int)(37.5 * this.FRatioX); // x
					}
					
					// move
					if (pic.Left > (moveto_x - (int)(4 * this.FRatioX)) && pic.Left < (moveto_x + (int)(4 * this.FRatioX)))
						pic.Left = moveto_x;
					// Together with the snap above, the position moves by 4 times the F ratio per
					// tick and lands exactly once within that distance. Example with FRatioX 1:
					// Left 100 heading for 90 goes 96, 92, then snaps to 90.
					if (pic.Left > moveto_x)
						pic.Left = pic.Left - (int)(4 * this.FRatioX);
					if (pic.Left < moveto_x)
						pic.Left = pic.Left + (int)(4 * this.FRatioX);

					if (pic.Top > (moveto_y - (int)(4 * this.FRatioY)) && pic.Top < (moveto_y + (int)(4 * this.FRatioY)))
						pic.Top = moveto_y;
					if (pic.Top > moveto_y)
						pic.Top = pic.Top - (int)(4 * this.FRatioY);
					if (pic.Top < moveto_y)
						pic.Top = pic.Top + (int)(4 * this.FRatioY);
					
				}
			}
		}
		/// <summary>
		/// Pair of doubles; ToString gives, for example, X=1.5 Y=2.
		/// </summary>
		private struct Vector2D
		{
			public double X;
			public double Y;

			public Vector2D(double x, double y)
			{
				X = x;
				Y = y;
			}

			public override string ToString()
			{
				return string.Format("X={0} Y={1}", X, Y);
			}
		}
		/// <summary>
		/// Shows the selected folder name as the title. If that folder has description.xml,
		/// lblPreview is built from the root's child nodes whose name attribute is createdby,
		/// contact or description, in document order, each followed by a line break. Nodes without
		/// attributes, such as text or comments, and other names are skipped.
		/// </summary>
		private void UpdatePreview()
		{
			lblPreview.Text = "";
			lblTitle.Text = LevelTags[LevelCurrent-1];
			if (System.IO.File.Exists(Functions.StartupPath + @"\gfx\" + LevelTags[LevelCurrent-1] + "\\description.xml"))
			{
				// found xml
				XmlDocument xd = new XmlDocument();
				// With XmlResolver set to null, XmlDocument does not fetch external resources such
				// as a referenced DTD while loading.
				xd.XmlResolver = null;
				xd.Load(Functions.StartupPath + @"\gfx\" + LevelTags[LevelCurrent-1] + "\\description.xml");
				XmlElement root = xd.DocumentElement;
				foreach (XmlNode xn in root.ChildNodes)
				{
					if (xn.Attributes == null || xn.Attributes["name"] == null)
						continue;
					if (xn.Attributes["name"].InnerText == "createdby")
					{
						// Literal \r\n sequences in the XML text become real line breaks, the same
						// convention as the language files.
						lblPreview.Text = lblPreview.Text + xn.InnerText.Replace(@"\r\n", "\r\n") + "\r\n";
					}
					if (xn.Attributes["name"].InnerText == "contact")
					{
						lblPreview.Text = lblPreview.Text + xn.InnerText.Replace(@"\r\n", "\r\n") + "\r\n";
					}
					if (xn.Attributes["name"].InnerText == "description")
					{
						lblPreview.Text = lblPreview.Text + xn.InnerText.Replace(@"\r\n", "\r\n") + "\r\n";
					}
				}
			}
		}

		private void PreviewPics_Click(object sender, EventArgs e)
		{
			// change current skin
			PictureBox tmp = (PictureBox)sender;
			// The clicked thumbnail's Tag is its 1-based index. The timer is enabled again so the
			// row moves to the new selection.
			LevelCurrent = Convert.ToInt32((string)tmp.Tag);
			UpdatePreview();
			tmrResize.Enabled = true;
		}

		private void frmOptions_GotFocus(object sender, EventArgs e)
		{
			// Enables the animation timer again whenever the form regains focus.
			this.tmrResize.Enabled = true;
		}

		private void frmOptions_LostFocus(object sender, EventArgs e)
		{
		}

		private void pictSkinRight_MouseDown(object sender, MouseEventArgs e)
		{
			this.pictSkinRight.Image = Functions.SetPress(this.pictSkinRight);
			// Stays within 1 to LevelCount. At either end the press still refreshes the preview
			// without moving.
			if (this.LevelCurrent+1 <= this.LevelCount) LevelCurrent++;
			UpdatePreview();
			tmrResize.Enabled = true;
		}

		private void pictSkinLeft_MouseDown(object sender, MouseEventArgs e)
		{
			this.pictSkinLeft.Image = Functions.SetPress(this.pictSkinLeft);
			if (this.LevelCurrent-1 >= 1) LevelCurrent--;
			UpdatePreview();
			tmrResize.Enabled = true;
		}

		private void pictSkinRight_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref this.pictSkinRight, Variables.Right_s);
		}

		private void pictSkinLeft_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref this.pictSkinLeft, Variables.Left_s);
		}

		/// <summary>
		/// Enables the shake mode combo together with the option. The tilt-sensor state is applied
		/// separately in chkGSensor_CheckStateChanged.
		/// </summary>
		private void chkShake_CheckStateChanged(object sender, EventArgs e)
		{
			if (this.chkShake.Checked == true)
			{
				this.pictShakeFalse.Visible = false;
				this.pictShakeTrue.Visible = true;

				this.cmbShakeMode.Enabled = true;
			}
			else
			{
				this.pictShakeTrue.Visible = false;
				this.pictShakeFalse.Visible = true;

				this.cmbShakeMode.Enabled = false;
			}
		}
		private void CheckShake()
		{
			if (this.chkShake.Checked == true)
				this.chkShake.Checked = false;
			else
				this.chkShake.Checked = true;
		}
		private void pictShakeFalse_Click(object sender, EventArgs e)
		{
			CheckShake();
		}
		private void pictShakeTrue_Click(object sender, EventArgs e)
		{
			CheckShake();
		}
		private void lblShake_Click(object sender, EventArgs e)
		{
			CheckShake();
		}

		/// <summary>
		/// Swaps between the normal image and a greyed copy from Functions.SetDisable when
		/// chkGSensor_CheckStateChanged changes Enabled. The picture of the pair that is currently
		/// hidden is updated too, so it is already correct when shown.
		/// </summary>
		private void pictShakeTrue_EnabledChanged(object sender, EventArgs e)
		{
			if(this.pictShakeTrue.Enabled)
				Functions.LoadImage(ref this.pictShakeTrue, Variables.CheckTrue);
			else
				this.pictShakeTrue.Image = Functions.SetDisable(this.pictShakeTrue);
		}

		private void pictShakeFalse_EnabledChanged(object sender, EventArgs e)
		{
			if (this.pictShakeFalse.Enabled)
				Functions.LoadImage(ref this.pictShakeFalse, Variables.CheckFalse);
			else
				this.pictShakeFalse.Image = Functions.SetDisable(this.pictShakeFalse);
		}

		/// <summary>
		/// Same swap as for the shake pictures, for the face-down pair.
		/// </summary>
		private void pictFaceDownMuteFalse_EnabledChanged(object sender, EventArgs e)
		{
			if (this.pictFaceDownMuteFalse.Enabled)
				Functions.LoadImage(ref this.pictFaceDownMuteFalse, Variables.CheckFalse);
			else
				this.pictFaceDownMuteFalse.Image = Functions.SetDisable(this.pictFaceDownMuteFalse);
		}

		private void pictFaceDownMuteTrue_EnabledChanged(object sender, EventArgs e)
		{
			if (this.pictFaceDownMuteTrue.Enabled)
				Functions.LoadImage(ref this.pictFaceDownMuteTrue, Variables.CheckTrue);
			else
				this.pictFaceDownMuteTrue.Image = Functions.SetDisable(this.pictFaceDownMuteTrue);
		}
	}
}
