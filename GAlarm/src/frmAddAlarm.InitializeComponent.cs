namespace GAlarm
{
    public partial class frmAddAlarm : System.Windows.Forms.Form
    {
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabPages = new System.Windows.Forms.TabControl();
            this.tabTime = new System.Windows.Forms.TabPage();
            this.pictAMPMUp = new System.Windows.Forms.PictureBox();
            this.pictAMPMDown = new System.Windows.Forms.PictureBox();
            this.lblAMPM = new System.Windows.Forms.Label();
            this.lblSecond = new System.Windows.Forms.Label();
            this.lblMinute = new System.Windows.Forms.Label();
            this.lblHour = new System.Windows.Forms.Label();
            this.pictSecUp = new System.Windows.Forms.PictureBox();
            this.pictMinUp = new System.Windows.Forms.PictureBox();
            this.pictHourUp = new System.Windows.Forms.PictureBox();
            this.pictSecDown = new System.Windows.Forms.PictureBox();
            this.pictMinDown = new System.Windows.Forms.PictureBox();
            this.pictHourDown = new System.Windows.Forms.PictureBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.chkTh = new System.Windows.Forms.CheckBox();
            this.chkSu = new System.Windows.Forms.CheckBox();
            this.chkWe = new System.Windows.Forms.CheckBox();
            this.chkSa = new System.Windows.Forms.CheckBox();
            this.chkTu = new System.Windows.Forms.CheckBox();
            this.chkFr = new System.Windows.Forms.CheckBox();
            this.chkMo = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblStartAt = new System.Windows.Forms.Label();
            this.cmbTime = new System.Windows.Forms.DateTimePicker();
            this.pnlTimeBG = new System.Windows.Forms.Panel();
            this.tabDate = new System.Windows.Forms.TabPage();
            this.cmbDatePattern = new System.Windows.Forms.ComboBox();
            this.pnlDateOnce = new System.Windows.Forms.Panel();
            this.lblYear = new System.Windows.Forms.Label();
            this.lblMonth = new System.Windows.Forms.Label();
            this.lblDay = new System.Windows.Forms.Label();
            this.pictDayDown = new System.Windows.Forms.PictureBox();
            this.pictMonthDown = new System.Windows.Forms.PictureBox();
            this.pictYearDown = new System.Windows.Forms.PictureBox();
            this.pictDayUp = new System.Windows.Forms.PictureBox();
            this.pictMonthUp = new System.Windows.Forms.PictureBox();
            this.pictYearUp = new System.Windows.Forms.PictureBox();
            this.lblDeleteAfter = new System.Windows.Forms.LinkLabel();
            this.pictDeleteAfterTrue = new System.Windows.Forms.PictureBox();
            this.pictDeleteAfterFalse = new System.Windows.Forms.PictureBox();
            this.cmbOneTime = new System.Windows.Forms.DateTimePicker();
            this.lblOneTime = new System.Windows.Forms.Label();
            this.chkDeleteAfter = new System.Windows.Forms.CheckBox();
            this.pnlOneTime = new System.Windows.Forms.Panel();
            this.pnlPattern = new System.Windows.Forms.Panel();
            this.lblEveryWeekDay = new System.Windows.Forms.Label();
            this.lblEveryYear = new System.Windows.Forms.Label();
            this.lblEveryMonth = new System.Windows.Forms.Label();
            this.lblEveryDay = new System.Windows.Forms.Label();
            this.lblBeginningFrom = new System.Windows.Forms.Label();
            this.lblEveryYearD = new System.Windows.Forms.Label();
            this.lblEveryMonthD = new System.Windows.Forms.Label();
            this.lblEveryDayD = new System.Windows.Forms.Label();
            this.pictEveryDayDown = new System.Windows.Forms.PictureBox();
            this.pictEveryMonthDown = new System.Windows.Forms.PictureBox();
            this.pictEveryYearDown = new System.Windows.Forms.PictureBox();
            this.pictEveryDayUp = new System.Windows.Forms.PictureBox();
            this.pictEveryMonthUp = new System.Windows.Forms.PictureBox();
            this.pictEveryYearUp = new System.Windows.Forms.PictureBox();
            this.pictPatternUp = new System.Windows.Forms.PictureBox();
            this.lblPattern = new System.Windows.Forms.Label();
            this.pictPatternDown = new System.Windows.Forms.PictureBox();
            this.pnlOverPattern = new System.Windows.Forms.Panel();
            this.nmrPattern = new System.Windows.Forms.NumericUpDown();
            this.pnlWorkdays = new System.Windows.Forms.Panel();
            this.lblWeekend = new System.Windows.Forms.LinkLabel();
            this.lblWorkdays = new System.Windows.Forms.LinkLabel();
            this.lblAlldays = new System.Windows.Forms.LinkLabel();
            this.chkAlldays = new System.Windows.Forms.CheckBox();
            this.chkWorkDays = new System.Windows.Forms.CheckBox();
            this.chkWeekend = new System.Windows.Forms.CheckBox();
            this.pictWeekendTrue = new System.Windows.Forms.PictureBox();
            this.pictWorkdaysTrue = new System.Windows.Forms.PictureBox();
            this.pictWeekendFalse = new System.Windows.Forms.PictureBox();
            this.pictWorkdaysFalse = new System.Windows.Forms.PictureBox();
            this.pictAllDaysTrue = new System.Windows.Forms.PictureBox();
            this.pictAllDaysFalse = new System.Windows.Forms.PictureBox();
            this.pnlWeekdays = new System.Windows.Forms.Panel();
            this.lblWe = new System.Windows.Forms.LinkLabel();
            this.lblSu = new System.Windows.Forms.LinkLabel();
            this.lblTu = new System.Windows.Forms.LinkLabel();
            this.lblSa = new System.Windows.Forms.LinkLabel();
            this.lblMo = new System.Windows.Forms.LinkLabel();
            this.lblFr = new System.Windows.Forms.LinkLabel();
            this.lblWeekdays = new System.Windows.Forms.Label();
            this.lblTh = new System.Windows.Forms.LinkLabel();
            this.pictFrTrue = new System.Windows.Forms.PictureBox();
            this.pictThTrue = new System.Windows.Forms.PictureBox();
            this.pictSuTrue = new System.Windows.Forms.PictureBox();
            this.pictSaTrue = new System.Windows.Forms.PictureBox();
            this.pictWeTrue = new System.Windows.Forms.PictureBox();
            this.pictTuTrue = new System.Windows.Forms.PictureBox();
            this.pictThFalse = new System.Windows.Forms.PictureBox();
            this.pictWeFalse = new System.Windows.Forms.PictureBox();
            this.pictSuFalse = new System.Windows.Forms.PictureBox();
            this.pictSaFalse = new System.Windows.Forms.PictureBox();
            this.pictFrFalse = new System.Windows.Forms.PictureBox();
            this.pictTuFalse = new System.Windows.Forms.PictureBox();
            this.pictMoTrue = new System.Windows.Forms.PictureBox();
            this.pictMoFalse = new System.Windows.Forms.PictureBox();
            this.tabPlaylist = new System.Windows.Forms.TabPage();
            this.lblPlaylist = new System.Windows.Forms.Label();
            this.pictRemove = new System.Windows.Forms.PictureBox();
            this.pictDown = new System.Windows.Forms.PictureBox();
            this.pictUp = new System.Windows.Forms.PictureBox();
            this.pictAdd = new System.Windows.Forms.PictureBox();
            this.lblRandom = new System.Windows.Forms.LinkLabel();
            this.pictChkRandomTrue = new System.Windows.Forms.PictureBox();
            this.pictChkRandomFalse = new System.Windows.Forms.PictureBox();
            this.chkRandom = new System.Windows.Forms.CheckBox();
            this.lstPlaylist = new System.Windows.Forms.TreeView();
            this.cntPlaylist = new System.Windows.Forms.ContextMenu();
            this.mnuClearPlaylist = new System.Windows.Forms.MenuItem();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.pnlSnoozeDecrease = new System.Windows.Forms.Panel();
            this.pictSnoozeDecMaxTimeUp = new System.Windows.Forms.PictureBox();
            this.pnlOvernmrSnoozeDecMaxTime = new System.Windows.Forms.Panel();
            this.nmrSnoozeDecMaxTime = new System.Windows.Forms.NumericUpDown();
            this.pictSnoozeDecMaxTimeDown = new System.Windows.Forms.PictureBox();
            this.lblSnoozeDecMaxTime = new System.Windows.Forms.Label();
            this.lblSnoozeDecreasePercent = new System.Windows.Forms.Label();
            this.lblSnoozeDecrease = new System.Windows.Forms.Label();
            this.pictSnoozeDecreaseUp = new System.Windows.Forms.PictureBox();
            this.pnlOverSnoozePercent = new System.Windows.Forms.Panel();
            this.nmrSnoozeDecrease = new System.Windows.Forms.NumericUpDown();
            this.pictSnoozeDecreaseDown = new System.Windows.Forms.PictureBox();
            this.cmbSnoozeMode = new System.Windows.Forms.ComboBox();
            this.lblSnoozeMode = new System.Windows.Forms.Label();
            this.lblConfirm = new System.Windows.Forms.LinkLabel();
            this.pictConfirmFalse = new System.Windows.Forms.PictureBox();
            this.pictConfirmTrue = new System.Windows.Forms.PictureBox();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlSnoozeRandom = new System.Windows.Forms.Panel();
            this.pictSnoozeRandomMaxUp = new System.Windows.Forms.PictureBox();
            this.pictSnoozeRandomMinUp = new System.Windows.Forms.PictureBox();
            this.pnlOvernmrSnoozeRandomMax = new System.Windows.Forms.Panel();
            this.pnlOvernmrSnoozeRandomMin = new System.Windows.Forms.Panel();
            this.nmrSnoozeRandomMax = new System.Windows.Forms.NumericUpDown();
            this.nmrSnoozeRandomMin = new System.Windows.Forms.NumericUpDown();
            this.pictSnoozeRandomMaxDown = new System.Windows.Forms.PictureBox();
            this.pictSnoozeRandomMinDown = new System.Windows.Forms.PictureBox();
            this.lblSnoozeRandomMax = new System.Windows.Forms.Label();
            this.lblSnoozeRandomMin = new System.Windows.Forms.Label();
            this.pnlSnoozeNormal = new System.Windows.Forms.Panel();
            this.pictSnoozeUp = new System.Windows.Forms.PictureBox();
            this.pictSnoozeDown = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblSnooze = new System.Windows.Forms.LinkLabel();
            this.nmrSnoozeTime = new System.Windows.Forms.NumericUpDown();
            this.tabMaze = new System.Windows.Forms.TabPage();
            this.lblMaths = new System.Windows.Forms.LinkLabel();
            this.chkMaths = new System.Windows.Forms.CheckBox();
            this.pictMathsTrue = new System.Windows.Forms.PictureBox();
            this.pictMathsFalse = new System.Windows.Forms.PictureBox();
            this.pictMazesNumberUp = new System.Windows.Forms.PictureBox();
            this.pnlOverMazesNumber = new System.Windows.Forms.Panel();
            this.nmrMazesNumber = new System.Windows.Forms.NumericUpDown();
            this.pictMazesNumberDown = new System.Windows.Forms.PictureBox();
            this.lblMazesNumber = new System.Windows.Forms.Label();
            this.lblNoMazeAfterSnooze = new System.Windows.Forms.LinkLabel();
            this.pictNoMazeAfterSnoozeFalse = new System.Windows.Forms.PictureBox();
            this.pictNoMazeAfterSnoozeTrue = new System.Windows.Forms.PictureBox();
            this.chkNoMazeAfterSnooze = new System.Windows.Forms.CheckBox();
            this.lblMazes = new System.Windows.Forms.Label();
            this.lblMaze = new System.Windows.Forms.LinkLabel();
            this.pictMazeFalse = new System.Windows.Forms.PictureBox();
            this.pictMazeTrue = new System.Windows.Forms.PictureBox();
            this.tabOptions = new System.Windows.Forms.TabPage();
            this.lblFadeInSeconds = new System.Windows.Forms.Label();
            this.pictFadeInDurationUp = new System.Windows.Forms.PictureBox();
            this.pictFadeInDurationDown = new System.Windows.Forms.PictureBox();
            this.pnlOverFadeInDuration = new System.Windows.Forms.Panel();
            this.nmrFadeInDuration = new System.Windows.Forms.NumericUpDown();
            this.chkVibrate = new System.Windows.Forms.CheckBox();
            this.lblVibrate = new System.Windows.Forms.LinkLabel();
            this.pictVibrateTrue = new System.Windows.Forms.PictureBox();
            this.pictVibrateFalse = new System.Windows.Forms.PictureBox();
            this.pictVolUp = new System.Windows.Forms.PictureBox();
            this.pictVolDown = new System.Windows.Forms.PictureBox();
            this.lblFadeIn = new System.Windows.Forms.LinkLabel();
            this.lblForceVolume = new System.Windows.Forms.LinkLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictFadeInFalse = new System.Windows.Forms.PictureBox();
            this.pictForceVolumeFalse = new System.Windows.Forms.PictureBox();
            this.pictFadeInTrue = new System.Windows.Forms.PictureBox();
            this.pictForceVolumeTrue = new System.Windows.Forms.PictureBox();
            this.chkLabyrinth = new System.Windows.Forms.CheckBox();
            this.chkFadeIn = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.nmrMaxVolume = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.chkConfirm = new System.Windows.Forms.CheckBox();
            this.chkForceVolume = new System.Windows.Forms.CheckBox();
            this.tabRepeat = new System.Windows.Forms.TabPage();
            this.pictAutoSnoozeUp = new System.Windows.Forms.PictureBox();
            this.pictAutoSnoozeDown = new System.Windows.Forms.PictureBox();
            this.lblAutoSnooze = new System.Windows.Forms.Label();
            this.pictRepMinUp = new System.Windows.Forms.PictureBox();
            this.pictRepTimesUp = new System.Windows.Forms.PictureBox();
            this.pictRepTimesDown = new System.Windows.Forms.PictureBox();
            this.pictRepMinDown = new System.Windows.Forms.PictureBox();
            this.pnlOverAutoSnooze = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblInfinite3 = new System.Windows.Forms.Label();
            this.lblInfinite2 = new System.Windows.Forms.Label();
            this.lblInfinite1 = new System.Windows.Forms.Label();
            this.lblRepeatTimes = new System.Windows.Forms.Label();
            this.lblRepeatMinutes = new System.Windows.Forms.Label();
            this.nmrRepeatTimes = new System.Windows.Forms.NumericUpDown();
            this.nmrRepeatMinutes = new System.Windows.Forms.NumericUpDown();
            this.nmrAutoSnooze = new System.Windows.Forms.NumericUpDown();
            this.pictLeft = new System.Windows.Forms.PictureBox();
            this.pictRight = new System.Windows.Forms.PictureBox();
            this.pictCancel = new System.Windows.Forms.PictureBox();
            this.pictOK = new System.Windows.Forms.PictureBox();
            this.sipKeyboard = new Microsoft.WindowsCE.Forms.InputPanel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.tmrUpDown = new System.Windows.Forms.Timer();
            this.tabPages.SuspendLayout();
            this.tabTime.SuspendLayout();
            this.tabDate.SuspendLayout();
            this.pnlDateOnce.SuspendLayout();
            this.pnlPattern.SuspendLayout();
            this.pnlWorkdays.SuspendLayout();
            this.pnlWeekdays.SuspendLayout();
            this.tabPlaylist.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.pnlSnoozeDecrease.SuspendLayout();
            this.pnlSnoozeRandom.SuspendLayout();
            this.pnlSnoozeNormal.SuspendLayout();
            this.tabMaze.SuspendLayout();
            this.tabOptions.SuspendLayout();
            this.tabRepeat.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPages
            // 
            this.tabPages.Controls.Add(this.tabTime);
            this.tabPages.Controls.Add(this.tabDate);
            this.tabPages.Controls.Add(this.tabPlaylist);
            this.tabPages.Controls.Add(this.tabSettings);
            this.tabPages.Controls.Add(this.tabMaze);
            this.tabPages.Controls.Add(this.tabOptions);
            this.tabPages.Controls.Add(this.tabRepeat);
            this.tabPages.Location = new System.Drawing.Point(0, 0);
            this.tabPages.Name = "tabPages";
            this.tabPages.SelectedIndex = 0;
            this.tabPages.Size = new System.Drawing.Size(240, 286);
            this.tabPages.TabIndex = 0;
            // 
            // tabTime
            // 
            this.tabTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.tabTime.Controls.Add(this.pictAMPMUp);
            this.tabTime.Controls.Add(this.pictAMPMDown);
            this.tabTime.Controls.Add(this.lblAMPM);
            this.tabTime.Controls.Add(this.lblSecond);
            this.tabTime.Controls.Add(this.lblMinute);
            this.tabTime.Controls.Add(this.lblHour);
            this.tabTime.Controls.Add(this.pictSecUp);
            this.tabTime.Controls.Add(this.pictMinUp);
            this.tabTime.Controls.Add(this.pictHourUp);
            this.tabTime.Controls.Add(this.pictSecDown);
            this.tabTime.Controls.Add(this.pictMinDown);
            this.tabTime.Controls.Add(this.pictHourDown);
            this.tabTime.Controls.Add(this.lblTime);
            this.tabTime.Controls.Add(this.chkTh);
            this.tabTime.Controls.Add(this.chkSu);
            this.tabTime.Controls.Add(this.chkWe);
            this.tabTime.Controls.Add(this.chkSa);
            this.tabTime.Controls.Add(this.chkTu);
            this.tabTime.Controls.Add(this.chkFr);
            this.tabTime.Controls.Add(this.chkMo);
            this.tabTime.Controls.Add(this.label3);
            this.tabTime.Controls.Add(this.lblStartAt);
            this.tabTime.Controls.Add(this.cmbTime);
            this.tabTime.Controls.Add(this.pnlTimeBG);
            this.tabTime.Location = new System.Drawing.Point(0, 0);
            this.tabTime.Name = "tabTime";
            this.tabTime.Size = new System.Drawing.Size(240, 263);
            this.tabTime.Text = "Time";
            // 
            // pictAMPMUp
            // 
            this.pictAMPMUp.Location = new System.Drawing.Point(165, 215);
            this.pictAMPMUp.Name = "pictAMPMUp";
            this.pictAMPMUp.Size = new System.Drawing.Size(36, 36);
            this.pictAMPMUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictAMPMUp.Visible = false;
            this.pictAMPMUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictAMPMUp_MouseDown);
            this.pictAMPMUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictAMPMUp_MouseUp);
            // 
            // pictAMPMDown
            // 
            this.pictAMPMDown.Location = new System.Drawing.Point(99, 215);
            this.pictAMPMDown.Name = "pictAMPMDown";
            this.pictAMPMDown.Size = new System.Drawing.Size(36, 36);
            this.pictAMPMDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictAMPMDown.Visible = false;
            this.pictAMPMDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictAMPMDown_MouseDown);
            this.pictAMPMDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictAMPMDown_MouseUp);
            // 
            // lblAMPM
            // 
            this.lblAMPM.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblAMPM.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblAMPM.Location = new System.Drawing.Point(3, 220);
            this.lblAMPM.Name = "lblAMPM";
            this.lblAMPM.Size = new System.Drawing.Size(90, 20);
            this.lblAMPM.Tag = "10";
            this.lblAMPM.Text = "AM/PM:";
            this.lblAMPM.Visible = false;
            // 
            // lblSecond
            // 
            this.lblSecond.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSecond.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSecond.Location = new System.Drawing.Point(3, 170);
            this.lblSecond.Name = "lblSecond";
            this.lblSecond.Size = new System.Drawing.Size(90, 20);
            this.lblSecond.Tag = "9";
            this.lblSecond.Text = "Second:";
            // 
            // lblMinute
            // 
            this.lblMinute.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblMinute.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblMinute.Location = new System.Drawing.Point(3, 120);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new System.Drawing.Size(90, 20);
            this.lblMinute.Tag = "8";
            this.lblMinute.Text = "Minute:";
            // 
            // lblHour
            // 
            this.lblHour.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblHour.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblHour.Location = new System.Drawing.Point(3, 70);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(90, 20);
            this.lblHour.Tag = "7";
            this.lblHour.Text = "Hour:";
            // 
            // pictSecUp
            // 
            this.pictSecUp.Location = new System.Drawing.Point(165, 165);
            this.pictSecUp.Name = "pictSecUp";
            this.pictSecUp.Size = new System.Drawing.Size(36, 36);
            this.pictSecUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSecUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSecUp_MouseDown);
            this.pictSecUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSecUp_MouseUp);
            // 
            // pictMinUp
            // 
            this.pictMinUp.Location = new System.Drawing.Point(165, 115);
            this.pictMinUp.Name = "pictMinUp";
            this.pictMinUp.Size = new System.Drawing.Size(36, 36);
            this.pictMinUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMinUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMinUp_MouseDown);
            this.pictMinUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMinUp_MouseUp);
            // 
            // pictHourUp
            // 
            this.pictHourUp.Location = new System.Drawing.Point(165, 65);
            this.pictHourUp.Name = "pictHourUp";
            this.pictHourUp.Size = new System.Drawing.Size(36, 36);
            this.pictHourUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictHourUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictHourUp_MouseDown);
            this.pictHourUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictHourUp_MouseUp);
            // 
            // pictSecDown
            // 
            this.pictSecDown.Location = new System.Drawing.Point(99, 165);
            this.pictSecDown.Name = "pictSecDown";
            this.pictSecDown.Size = new System.Drawing.Size(36, 36);
            this.pictSecDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSecDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSecDown_MouseDown);
            this.pictSecDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSecDown_MouseUp);
            // 
            // pictMinDown
            // 
            this.pictMinDown.Location = new System.Drawing.Point(99, 115);
            this.pictMinDown.Name = "pictMinDown";
            this.pictMinDown.Size = new System.Drawing.Size(36, 36);
            this.pictMinDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMinDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMinDown_MouseDown);
            this.pictMinDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMinDown_MouseUp);
            // 
            // pictHourDown
            // 
            this.pictHourDown.Location = new System.Drawing.Point(99, 65);
            this.pictHourDown.Name = "pictHourDown";
            this.pictHourDown.Size = new System.Drawing.Size(36, 36);
            this.pictHourDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictHourDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictHourDown_MouseDown);
            this.pictHourDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictHourDown_MouseUp);
            // 
            // lblTime
            // 
            this.lblTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblTime.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblTime.Location = new System.Drawing.Point(1, 36);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(238, 20);
            this.lblTime.Text = " 12 : 24 : 33 AM";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkTh
            // 
            this.chkTh.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkTh.Location = new System.Drawing.Point(182, 210);
            this.chkTh.Name = "chkTh";
            this.chkTh.Size = new System.Drawing.Size(55, 22);
            this.chkTh.TabIndex = 13;
            this.chkTh.Text = "Th";
            this.chkTh.Visible = false;
            this.chkTh.CheckedChanged += new System.EventHandler(this.chkTh_CheckStateChanged);
            // 
            // chkSu
            // 
            this.chkSu.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkSu.Location = new System.Drawing.Point(123, 234);
            this.chkSu.Name = "chkSu";
            this.chkSu.Size = new System.Drawing.Size(55, 22);
            this.chkSu.TabIndex = 12;
            this.chkSu.Text = "Su";
            this.chkSu.Visible = false;
            this.chkSu.CheckedChanged += new System.EventHandler(this.chkSu_CheckStateChanged);
            // 
            // chkWe
            // 
            this.chkWe.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkWe.Location = new System.Drawing.Point(123, 210);
            this.chkWe.Name = "chkWe";
            this.chkWe.Size = new System.Drawing.Size(58, 22);
            this.chkWe.TabIndex = 16;
            this.chkWe.Text = "We";
            this.chkWe.Visible = false;
            this.chkWe.CheckedChanged += new System.EventHandler(this.chkWe_CheckStateChanged);
            // 
            // chkSa
            // 
            this.chkSa.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkSa.Location = new System.Drawing.Point(65, 234);
            this.chkSa.Name = "chkSa";
            this.chkSa.Size = new System.Drawing.Size(55, 22);
            this.chkSa.TabIndex = 15;
            this.chkSa.Text = "Sa";
            this.chkSa.Visible = false;
            this.chkSa.CheckedChanged += new System.EventHandler(this.chkSa_CheckStateChanged);
            // 
            // chkTu
            // 
            this.chkTu.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkTu.Location = new System.Drawing.Point(65, 210);
            this.chkTu.Name = "chkTu";
            this.chkTu.Size = new System.Drawing.Size(55, 22);
            this.chkTu.TabIndex = 11;
            this.chkTu.Text = "Tu";
            this.chkTu.Visible = false;
            this.chkTu.CheckedChanged += new System.EventHandler(this.chkTu_CheckStateChanged);
            // 
            // chkFr
            // 
            this.chkFr.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkFr.Location = new System.Drawing.Point(7, 234);
            this.chkFr.Name = "chkFr";
            this.chkFr.Size = new System.Drawing.Size(55, 22);
            this.chkFr.TabIndex = 14;
            this.chkFr.Text = "Fr";
            this.chkFr.Visible = false;
            this.chkFr.CheckedChanged += new System.EventHandler(this.chkFr_CheckStateChanged);
            // 
            // chkMo
            // 
            this.chkMo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkMo.Location = new System.Drawing.Point(7, 210);
            this.chkMo.Name = "chkMo";
            this.chkMo.Size = new System.Drawing.Size(55, 22);
            this.chkMo.TabIndex = 10;
            this.chkMo.Text = "Mo";
            this.chkMo.Visible = false;
            this.chkMo.CheckedChanged += new System.EventHandler(this.chkMo_CheckStateChanged);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(7, 179);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Weekdays:";
            this.label3.Visible = false;
            // 
            // lblStartAt
            // 
            this.lblStartAt.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblStartAt.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblStartAt.Location = new System.Drawing.Point(7, 7);
            this.lblStartAt.Name = "lblStartAt";
            this.lblStartAt.Size = new System.Drawing.Size(226, 20);
            this.lblStartAt.Tag = "6";
            this.lblStartAt.Text = "Start alarm at:";
            // 
            // cmbTime
            // 
            this.cmbTime.CustomFormat = "";
            this.cmbTime.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.cmbTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.cmbTime.Location = new System.Drawing.Point(114, 7);
            this.cmbTime.Name = "cmbTime";
            this.cmbTime.Size = new System.Drawing.Size(123, 24);
            this.cmbTime.TabIndex = 9;
            this.cmbTime.Value = new System.DateTime(2008, 8, 28, 9, 3, 0, 0);
            this.cmbTime.Visible = false;
            this.cmbTime.ValueChanged += new System.EventHandler(this.cmbTime_ValueChanged);
            // 
            // pnlTimeBG
            // 
            this.pnlTimeBG.Location = new System.Drawing.Point(0, 35);
            this.pnlTimeBG.Name = "pnlTimeBG";
            this.pnlTimeBG.Size = new System.Drawing.Size(240, 22);
            // 
            // tabDate
            // 
            this.tabDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.tabDate.Controls.Add(this.cmbDatePattern);
            this.tabDate.Controls.Add(this.pnlDateOnce);
            this.tabDate.Controls.Add(this.pnlPattern);
            this.tabDate.Controls.Add(this.pnlWorkdays);
            this.tabDate.Controls.Add(this.pnlWeekdays);
            this.tabDate.Location = new System.Drawing.Point(0, 0);
            this.tabDate.Name = "tabDate";
            this.tabDate.Size = new System.Drawing.Size(232, 260);
            this.tabDate.Text = "Date";
            // 
            // cmbDatePattern
            // 
            this.cmbDatePattern.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.cmbDatePattern.Items.Add("Weekly alarm pattern");
            this.cmbDatePattern.Items.Add("Singular alarm");
            this.cmbDatePattern.Items.Add("Workdays/Weekend/Everyday");
            this.cmbDatePattern.Items.Add("Alarm pattern");
            this.cmbDatePattern.Location = new System.Drawing.Point(6, 4);
            this.cmbDatePattern.Name = "cmbDatePattern";
            this.cmbDatePattern.Size = new System.Drawing.Size(227, 25);
            this.cmbDatePattern.TabIndex = 35;
            this.cmbDatePattern.Tag = "11";
            this.cmbDatePattern.SelectedIndexChanged += new System.EventHandler(this.cmbDatePattern_SelectedIndexChanged);
            // 
            // pnlDateOnce
            // 
            this.pnlDateOnce.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlDateOnce.Controls.Add(this.lblYear);
            this.pnlDateOnce.Controls.Add(this.lblMonth);
            this.pnlDateOnce.Controls.Add(this.lblDay);
            this.pnlDateOnce.Controls.Add(this.pictDayDown);
            this.pnlDateOnce.Controls.Add(this.pictMonthDown);
            this.pnlDateOnce.Controls.Add(this.pictYearDown);
            this.pnlDateOnce.Controls.Add(this.pictDayUp);
            this.pnlDateOnce.Controls.Add(this.pictMonthUp);
            this.pnlDateOnce.Controls.Add(this.pictYearUp);
            this.pnlDateOnce.Controls.Add(this.lblDeleteAfter);
            this.pnlDateOnce.Controls.Add(this.pictDeleteAfterTrue);
            this.pnlDateOnce.Controls.Add(this.pictDeleteAfterFalse);
            this.pnlDateOnce.Controls.Add(this.cmbOneTime);
            this.pnlDateOnce.Controls.Add(this.lblOneTime);
            this.pnlDateOnce.Controls.Add(this.chkDeleteAfter);
            this.pnlDateOnce.Controls.Add(this.pnlOneTime);
            this.pnlDateOnce.Location = new System.Drawing.Point(0, 29);
            this.pnlDateOnce.Name = "pnlDateOnce";
            this.pnlDateOnce.Size = new System.Drawing.Size(240, 225);
            this.pnlDateOnce.Visible = false;
            // 
            // lblYear
            // 
            this.lblYear.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblYear.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblYear.Location = new System.Drawing.Point(3, 141);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(90, 20);
            this.lblYear.Tag = "22";
            this.lblYear.Text = "Year:";
            // 
            // lblMonth
            // 
            this.lblMonth.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblMonth.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblMonth.Location = new System.Drawing.Point(3, 91);
            this.lblMonth.Name = "lblMonth";
            this.lblMonth.Size = new System.Drawing.Size(90, 20);
            this.lblMonth.Tag = "21";
            this.lblMonth.Text = "Month:";
            // 
            // lblDay
            // 
            this.lblDay.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblDay.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblDay.Location = new System.Drawing.Point(3, 41);
            this.lblDay.Name = "lblDay";
            this.lblDay.Size = new System.Drawing.Size(90, 20);
            this.lblDay.Tag = "20";
            this.lblDay.Text = "Day:";
            // 
            // pictDayDown
            // 
            this.pictDayDown.Location = new System.Drawing.Point(99, 36);
            this.pictDayDown.Name = "pictDayDown";
            this.pictDayDown.Size = new System.Drawing.Size(36, 36);
            this.pictDayDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictDayDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictDayDown_MouseDown);
            this.pictDayDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictDayDown_MouseUp);
            // 
            // pictMonthDown
            // 
            this.pictMonthDown.Location = new System.Drawing.Point(99, 86);
            this.pictMonthDown.Name = "pictMonthDown";
            this.pictMonthDown.Size = new System.Drawing.Size(36, 36);
            this.pictMonthDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMonthDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMonthDown_MouseDown);
            this.pictMonthDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMonthDown_MouseUp);
            // 
            // pictYearDown
            // 
            this.pictYearDown.Location = new System.Drawing.Point(99, 136);
            this.pictYearDown.Name = "pictYearDown";
            this.pictYearDown.Size = new System.Drawing.Size(36, 36);
            this.pictYearDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictYearDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictYearDown_MouseDown);
            this.pictYearDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictYearDown_MouseUp);
            // 
            // pictDayUp
            // 
            this.pictDayUp.Location = new System.Drawing.Point(165, 36);
            this.pictDayUp.Name = "pictDayUp";
            this.pictDayUp.Size = new System.Drawing.Size(36, 36);
            this.pictDayUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictDayUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictDayUp_MouseDown);
            this.pictDayUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictDayUp_MouseUp);
            // 
            // pictMonthUp
            // 
            this.pictMonthUp.Location = new System.Drawing.Point(165, 86);
            this.pictMonthUp.Name = "pictMonthUp";
            this.pictMonthUp.Size = new System.Drawing.Size(36, 36);
            this.pictMonthUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMonthUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMonthUp_MouseDown);
            this.pictMonthUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMonthUp_MouseUp);
            // 
            // pictYearUp
            // 
            this.pictYearUp.Location = new System.Drawing.Point(165, 136);
            this.pictYearUp.Name = "pictYearUp";
            this.pictYearUp.Size = new System.Drawing.Size(36, 36);
            this.pictYearUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictYearUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictYearUp_MouseDown);
            this.pictYearUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictYearUp_MouseUp);
            // 
            // lblDeleteAfter
            // 
            this.lblDeleteAfter.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblDeleteAfter.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblDeleteAfter.Location = new System.Drawing.Point(50, 180);
            this.lblDeleteAfter.Name = "lblDeleteAfter";
            this.lblDeleteAfter.Size = new System.Drawing.Size(182, 44);
            this.lblDeleteAfter.TabIndex = 5;
            this.lblDeleteAfter.Tag = "23";
            this.lblDeleteAfter.Text = "Delete alarm after execution";
            this.lblDeleteAfter.Click += new System.EventHandler(this.lblDeleteAfter_Click);
            // 
            // pictDeleteAfterTrue
            // 
            this.pictDeleteAfterTrue.Location = new System.Drawing.Point(6, 180);
            this.pictDeleteAfterTrue.Name = "pictDeleteAfterTrue";
            this.pictDeleteAfterTrue.Size = new System.Drawing.Size(38, 37);
            this.pictDeleteAfterTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictDeleteAfterTrue.Click += new System.EventHandler(this.pictDeleteAfterTrue_Click);
            // 
            // pictDeleteAfterFalse
            // 
            this.pictDeleteAfterFalse.Location = new System.Drawing.Point(6, 180);
            this.pictDeleteAfterFalse.Name = "pictDeleteAfterFalse";
            this.pictDeleteAfterFalse.Size = new System.Drawing.Size(38, 37);
            this.pictDeleteAfterFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictDeleteAfterFalse.Visible = false;
            this.pictDeleteAfterFalse.Click += new System.EventHandler(this.pictDeleteAfterFalse_Click);
            // 
            // cmbOneTime
            // 
            this.cmbOneTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.cmbOneTime.Location = new System.Drawing.Point(7, 185);
            this.cmbOneTime.Name = "cmbOneTime";
            this.cmbOneTime.Size = new System.Drawing.Size(200, 22);
            this.cmbOneTime.TabIndex = 2;
            this.cmbOneTime.Visible = false;
            this.cmbOneTime.ValueChanged += new System.EventHandler(this.cmbOneTime_ValueChanged);
            // 
            // lblOneTime
            // 
            this.lblOneTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblOneTime.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblOneTime.Location = new System.Drawing.Point(1, 7);
            this.lblOneTime.Name = "lblOneTime";
            this.lblOneTime.Size = new System.Drawing.Size(238, 20);
            this.lblOneTime.Text = "Date: 12/12/2002";
            this.lblOneTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkDeleteAfter
            // 
            this.chkDeleteAfter.Checked = true;
            this.chkDeleteAfter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDeleteAfter.Location = new System.Drawing.Point(51, 187);
            this.chkDeleteAfter.Name = "chkDeleteAfter";
            this.chkDeleteAfter.Size = new System.Drawing.Size(100, 20);
            this.chkDeleteAfter.TabIndex = 6;
            this.chkDeleteAfter.Text = "Delete alarm after execution";
            this.chkDeleteAfter.Visible = false;
            this.chkDeleteAfter.CheckedChanged += new System.EventHandler(this.chkDeleteAfter_CheckStateChanged);
            // 
            // pnlOneTime
            // 
            this.pnlOneTime.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlOneTime.Location = new System.Drawing.Point(0, 6);
            this.pnlOneTime.Name = "pnlOneTime";
            this.pnlOneTime.Size = new System.Drawing.Size(240, 22);
            // 
            // pnlPattern
            // 
            this.pnlPattern.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlPattern.Controls.Add(this.lblEveryWeekDay);
            this.pnlPattern.Controls.Add(this.lblEveryYear);
            this.pnlPattern.Controls.Add(this.lblEveryMonth);
            this.pnlPattern.Controls.Add(this.lblEveryDay);
            this.pnlPattern.Controls.Add(this.lblBeginningFrom);
            this.pnlPattern.Controls.Add(this.lblEveryYearD);
            this.pnlPattern.Controls.Add(this.lblEveryMonthD);
            this.pnlPattern.Controls.Add(this.lblEveryDayD);
            this.pnlPattern.Controls.Add(this.pictEveryDayDown);
            this.pnlPattern.Controls.Add(this.pictEveryMonthDown);
            this.pnlPattern.Controls.Add(this.pictEveryYearDown);
            this.pnlPattern.Controls.Add(this.pictEveryDayUp);
            this.pnlPattern.Controls.Add(this.pictEveryMonthUp);
            this.pnlPattern.Controls.Add(this.pictEveryYearUp);
            this.pnlPattern.Controls.Add(this.pictPatternUp);
            this.pnlPattern.Controls.Add(this.lblPattern);
            this.pnlPattern.Controls.Add(this.pictPatternDown);
            this.pnlPattern.Controls.Add(this.pnlOverPattern);
            this.pnlPattern.Controls.Add(this.nmrPattern);
            this.pnlPattern.Location = new System.Drawing.Point(0, 29);
            this.pnlPattern.Name = "pnlPattern";
            this.pnlPattern.Size = new System.Drawing.Size(240, 225);
            this.pnlPattern.Visible = false;
            // 
            // lblEveryWeekDay
            // 
            this.lblEveryWeekDay.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblEveryWeekDay.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblEveryWeekDay.Location = new System.Drawing.Point(116, 39);
            this.lblEveryWeekDay.Name = "lblEveryWeekDay";
            this.lblEveryWeekDay.Size = new System.Drawing.Size(124, 19);
            this.lblEveryWeekDay.Text = "Wednesday";
            // 
            // lblEveryYear
            // 
            this.lblEveryYear.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblEveryYear.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblEveryYear.Location = new System.Drawing.Point(147, 191);
            this.lblEveryYear.Name = "lblEveryYear";
            this.lblEveryYear.Size = new System.Drawing.Size(43, 20);
            this.lblEveryYear.Text = "08";
            this.lblEveryYear.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblEveryMonth
            // 
            this.lblEveryMonth.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblEveryMonth.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblEveryMonth.Location = new System.Drawing.Point(147, 150);
            this.lblEveryMonth.Name = "lblEveryMonth";
            this.lblEveryMonth.Size = new System.Drawing.Size(43, 20);
            this.lblEveryMonth.Text = "12";
            this.lblEveryMonth.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblEveryDay
            // 
            this.lblEveryDay.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblEveryDay.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblEveryDay.Location = new System.Drawing.Point(147, 108);
            this.lblEveryDay.Name = "lblEveryDay";
            this.lblEveryDay.Size = new System.Drawing.Size(43, 20);
            this.lblEveryDay.Text = "30";
            this.lblEveryDay.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblBeginningFrom
            // 
            this.lblBeginningFrom.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblBeginningFrom.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblBeginningFrom.Location = new System.Drawing.Point(7, 71);
            this.lblBeginningFrom.Name = "lblBeginningFrom";
            this.lblBeginningFrom.Size = new System.Drawing.Size(225, 22);
            this.lblBeginningFrom.Tag = "95";
            this.lblBeginningFrom.Text = "starting with:";
            // 
            // lblEveryYearD
            // 
            this.lblEveryYearD.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblEveryYearD.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblEveryYearD.Location = new System.Drawing.Point(9, 191);
            this.lblEveryYearD.Name = "lblEveryYearD";
            this.lblEveryYearD.Size = new System.Drawing.Size(90, 20);
            this.lblEveryYearD.Tag = "22";
            this.lblEveryYearD.Text = "Year:";
            // 
            // lblEveryMonthD
            // 
            this.lblEveryMonthD.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblEveryMonthD.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblEveryMonthD.Location = new System.Drawing.Point(9, 150);
            this.lblEveryMonthD.Name = "lblEveryMonthD";
            this.lblEveryMonthD.Size = new System.Drawing.Size(90, 20);
            this.lblEveryMonthD.Tag = "21";
            this.lblEveryMonthD.Text = "Month:";
            // 
            // lblEveryDayD
            // 
            this.lblEveryDayD.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblEveryDayD.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblEveryDayD.Location = new System.Drawing.Point(9, 108);
            this.lblEveryDayD.Name = "lblEveryDayD";
            this.lblEveryDayD.Size = new System.Drawing.Size(90, 20);
            this.lblEveryDayD.Tag = "20";
            this.lblEveryDayD.Text = "Day:";
            // 
            // pictEveryDayDown
            // 
            this.pictEveryDayDown.Location = new System.Drawing.Point(105, 103);
            this.pictEveryDayDown.Name = "pictEveryDayDown";
            this.pictEveryDayDown.Size = new System.Drawing.Size(36, 36);
            this.pictEveryDayDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictEveryDayDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictDayDown_MouseDown);
            this.pictEveryDayDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictDayDown_MouseUp);
            // 
            // pictEveryMonthDown
            // 
            this.pictEveryMonthDown.Location = new System.Drawing.Point(105, 145);
            this.pictEveryMonthDown.Name = "pictEveryMonthDown";
            this.pictEveryMonthDown.Size = new System.Drawing.Size(36, 36);
            this.pictEveryMonthDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictEveryMonthDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMonthDown_MouseDown);
            this.pictEveryMonthDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMonthDown_MouseUp);
            // 
            // pictEveryYearDown
            // 
            this.pictEveryYearDown.Location = new System.Drawing.Point(105, 186);
            this.pictEveryYearDown.Name = "pictEveryYearDown";
            this.pictEveryYearDown.Size = new System.Drawing.Size(36, 36);
            this.pictEveryYearDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictEveryYearDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictYearDown_MouseDown);
            this.pictEveryYearDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictYearDown_MouseUp);
            // 
            // pictEveryDayUp
            // 
            this.pictEveryDayUp.Location = new System.Drawing.Point(196, 103);
            this.pictEveryDayUp.Name = "pictEveryDayUp";
            this.pictEveryDayUp.Size = new System.Drawing.Size(36, 36);
            this.pictEveryDayUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictEveryDayUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictDayUp_MouseDown);
            this.pictEveryDayUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictDayUp_MouseUp);
            // 
            // pictEveryMonthUp
            // 
            this.pictEveryMonthUp.Location = new System.Drawing.Point(196, 145);
            this.pictEveryMonthUp.Name = "pictEveryMonthUp";
            this.pictEveryMonthUp.Size = new System.Drawing.Size(36, 36);
            this.pictEveryMonthUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictEveryMonthUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMonthUp_MouseDown);
            this.pictEveryMonthUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMonthUp_MouseUp);
            // 
            // pictEveryYearUp
            // 
            this.pictEveryYearUp.Location = new System.Drawing.Point(196, 186);
            this.pictEveryYearUp.Name = "pictEveryYearUp";
            this.pictEveryYearUp.Size = new System.Drawing.Size(36, 36);
            this.pictEveryYearUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictEveryYearUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictYearUp_MouseDown);
            this.pictEveryYearUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictYearUp_MouseUp);
            // 
            // pictPatternUp
            // 
            this.pictPatternUp.Location = new System.Drawing.Point(74, 30);
            this.pictPatternUp.Name = "pictPatternUp";
            this.pictPatternUp.Size = new System.Drawing.Size(36, 36);
            this.pictPatternUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictPatternUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictPatternUp_MouseDown);
            this.pictPatternUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictPatternUp_MouseUp);
            // 
            // lblPattern
            // 
            this.lblPattern.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblPattern.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblPattern.Location = new System.Drawing.Point(7, 7);
            this.lblPattern.Name = "lblPattern";
            this.lblPattern.Size = new System.Drawing.Size(225, 20);
            this.lblPattern.Tag = "94";
            this.lblPattern.Text = "Play alarm every";
            // 
            // pictPatternDown
            // 
            this.pictPatternDown.Location = new System.Drawing.Point(9, 30);
            this.pictPatternDown.Name = "pictPatternDown";
            this.pictPatternDown.Size = new System.Drawing.Size(36, 36);
            this.pictPatternDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictPatternDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictPatternDown_MouseDown);
            this.pictPatternDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictPatternDown_MouseUp);
            // 
            // pnlOverPattern
            // 
            this.pnlOverPattern.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlOverPattern.Location = new System.Drawing.Point(70, 36);
            this.pnlOverPattern.Name = "pnlOverPattern";
            this.pnlOverPattern.Size = new System.Drawing.Size(29, 24);
            // 
            // nmrPattern
            // 
            this.nmrPattern.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.nmrPattern.Location = new System.Drawing.Point(48, 36);
            this.nmrPattern.Maximum = new decimal(new int[] {
            55,
            0,
            0,
            0});
            this.nmrPattern.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nmrPattern.Name = "nmrPattern";
            this.nmrPattern.Size = new System.Drawing.Size(48, 24);
            this.nmrPattern.TabIndex = 31;
            this.nmrPattern.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // pnlWorkdays
            // 
            this.pnlWorkdays.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlWorkdays.Controls.Add(this.lblWeekend);
            this.pnlWorkdays.Controls.Add(this.lblWorkdays);
            this.pnlWorkdays.Controls.Add(this.lblAlldays);
            this.pnlWorkdays.Controls.Add(this.chkAlldays);
            this.pnlWorkdays.Controls.Add(this.chkWorkDays);
            this.pnlWorkdays.Controls.Add(this.chkWeekend);
            this.pnlWorkdays.Controls.Add(this.pictWeekendTrue);
            this.pnlWorkdays.Controls.Add(this.pictWorkdaysTrue);
            this.pnlWorkdays.Controls.Add(this.pictWeekendFalse);
            this.pnlWorkdays.Controls.Add(this.pictWorkdaysFalse);
            this.pnlWorkdays.Controls.Add(this.pictAllDaysTrue);
            this.pnlWorkdays.Controls.Add(this.pictAllDaysFalse);
            this.pnlWorkdays.Location = new System.Drawing.Point(0, 29);
            this.pnlWorkdays.Name = "pnlWorkdays";
            this.pnlWorkdays.Size = new System.Drawing.Size(240, 225);
            this.pnlWorkdays.Visible = false;
            // 
            // lblWeekend
            // 
            this.lblWeekend.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblWeekend.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblWeekend.Location = new System.Drawing.Point(51, 130);
            this.lblWeekend.Name = "lblWeekend";
            this.lblWeekend.Size = new System.Drawing.Size(181, 20);
            this.lblWeekend.TabIndex = 9;
            this.lblWeekend.Tag = "26";
            this.lblWeekend.Text = "Weekend only";
            this.lblWeekend.Click += new System.EventHandler(this.lblWeekend_Click);
            // 
            // lblWorkdays
            // 
            this.lblWorkdays.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblWorkdays.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblWorkdays.Location = new System.Drawing.Point(51, 75);
            this.lblWorkdays.Name = "lblWorkdays";
            this.lblWorkdays.Size = new System.Drawing.Size(181, 20);
            this.lblWorkdays.TabIndex = 9;
            this.lblWorkdays.Tag = "25";
            this.lblWorkdays.Text = "Every workday";
            this.lblWorkdays.Click += new System.EventHandler(this.lblWorkdays_Click);
            // 
            // lblAlldays
            // 
            this.lblAlldays.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblAlldays.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblAlldays.Location = new System.Drawing.Point(51, 21);
            this.lblAlldays.Name = "lblAlldays";
            this.lblAlldays.Size = new System.Drawing.Size(181, 20);
            this.lblAlldays.TabIndex = 9;
            this.lblAlldays.Tag = "24";
            this.lblAlldays.Text = "Everyday";
            this.lblAlldays.Click += new System.EventHandler(this.lblAlldays_Click);
            // 
            // chkAlldays
            // 
            this.chkAlldays.Location = new System.Drawing.Point(7, 197);
            this.chkAlldays.Name = "chkAlldays";
            this.chkAlldays.Size = new System.Drawing.Size(100, 20);
            this.chkAlldays.TabIndex = 8;
            this.chkAlldays.Text = "All Days";
            this.chkAlldays.Visible = false;
            this.chkAlldays.CheckedChanged += new System.EventHandler(this.chkAlldays_CheckStateChanged);
            // 
            // chkWorkDays
            // 
            this.chkWorkDays.Location = new System.Drawing.Point(125, 178);
            this.chkWorkDays.Name = "chkWorkDays";
            this.chkWorkDays.Size = new System.Drawing.Size(100, 20);
            this.chkWorkDays.TabIndex = 7;
            this.chkWorkDays.Text = "Workdays";
            this.chkWorkDays.Visible = false;
            this.chkWorkDays.CheckedChanged += new System.EventHandler(this.chkWorkDays_CheckStateChanged);
            // 
            // chkWeekend
            // 
            this.chkWeekend.Location = new System.Drawing.Point(120, 197);
            this.chkWeekend.Name = "chkWeekend";
            this.chkWeekend.Size = new System.Drawing.Size(100, 20);
            this.chkWeekend.TabIndex = 6;
            this.chkWeekend.Text = "Weekend";
            this.chkWeekend.Visible = false;
            this.chkWeekend.CheckedChanged += new System.EventHandler(this.chkWeekend_CheckStateChanged);
            // 
            // pictWeekendTrue
            // 
            this.pictWeekendTrue.Location = new System.Drawing.Point(7, 120);
            this.pictWeekendTrue.Name = "pictWeekendTrue";
            this.pictWeekendTrue.Size = new System.Drawing.Size(38, 37);
            this.pictWeekendTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictWeekendTrue.Visible = false;
            this.pictWeekendTrue.Click += new System.EventHandler(this.pictWeekendTrue_Click);
            // 
            // pictWorkdaysTrue
            // 
            this.pictWorkdaysTrue.Location = new System.Drawing.Point(7, 65);
            this.pictWorkdaysTrue.Name = "pictWorkdaysTrue";
            this.pictWorkdaysTrue.Size = new System.Drawing.Size(38, 37);
            this.pictWorkdaysTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictWorkdaysTrue.Visible = false;
            this.pictWorkdaysTrue.Click += new System.EventHandler(this.pictWorkdaysTrue_Click);
            // 
            // pictWeekendFalse
            // 
            this.pictWeekendFalse.Location = new System.Drawing.Point(7, 120);
            this.pictWeekendFalse.Name = "pictWeekendFalse";
            this.pictWeekendFalse.Size = new System.Drawing.Size(38, 37);
            this.pictWeekendFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictWeekendFalse.Click += new System.EventHandler(this.pictWeekendFalse_Click);
            // 
            // pictWorkdaysFalse
            // 
            this.pictWorkdaysFalse.Location = new System.Drawing.Point(7, 65);
            this.pictWorkdaysFalse.Name = "pictWorkdaysFalse";
            this.pictWorkdaysFalse.Size = new System.Drawing.Size(38, 37);
            this.pictWorkdaysFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictWorkdaysFalse.Click += new System.EventHandler(this.pictWorkdaysFalse_Click);
            // 
            // pictAllDaysTrue
            // 
            this.pictAllDaysTrue.Location = new System.Drawing.Point(7, 11);
            this.pictAllDaysTrue.Name = "pictAllDaysTrue";
            this.pictAllDaysTrue.Size = new System.Drawing.Size(38, 37);
            this.pictAllDaysTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictAllDaysTrue.Visible = false;
            this.pictAllDaysTrue.Click += new System.EventHandler(this.pictAllDaysTrue_Click);
            // 
            // pictAllDaysFalse
            // 
            this.pictAllDaysFalse.Location = new System.Drawing.Point(7, 11);
            this.pictAllDaysFalse.Name = "pictAllDaysFalse";
            this.pictAllDaysFalse.Size = new System.Drawing.Size(38, 37);
            this.pictAllDaysFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictAllDaysFalse.Click += new System.EventHandler(this.pictAllDaysFalse_Click);
            // 
            // pnlWeekdays
            // 
            this.pnlWeekdays.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlWeekdays.Controls.Add(this.lblWe);
            this.pnlWeekdays.Controls.Add(this.lblSu);
            this.pnlWeekdays.Controls.Add(this.lblTu);
            this.pnlWeekdays.Controls.Add(this.lblSa);
            this.pnlWeekdays.Controls.Add(this.lblMo);
            this.pnlWeekdays.Controls.Add(this.lblFr);
            this.pnlWeekdays.Controls.Add(this.lblWeekdays);
            this.pnlWeekdays.Controls.Add(this.lblTh);
            this.pnlWeekdays.Controls.Add(this.pictFrTrue);
            this.pnlWeekdays.Controls.Add(this.pictThTrue);
            this.pnlWeekdays.Controls.Add(this.pictSuTrue);
            this.pnlWeekdays.Controls.Add(this.pictSaTrue);
            this.pnlWeekdays.Controls.Add(this.pictWeTrue);
            this.pnlWeekdays.Controls.Add(this.pictTuTrue);
            this.pnlWeekdays.Controls.Add(this.pictThFalse);
            this.pnlWeekdays.Controls.Add(this.pictWeFalse);
            this.pnlWeekdays.Controls.Add(this.pictSuFalse);
            this.pnlWeekdays.Controls.Add(this.pictSaFalse);
            this.pnlWeekdays.Controls.Add(this.pictFrFalse);
            this.pnlWeekdays.Controls.Add(this.pictTuFalse);
            this.pnlWeekdays.Controls.Add(this.pictMoTrue);
            this.pnlWeekdays.Controls.Add(this.pictMoFalse);
            this.pnlWeekdays.Location = new System.Drawing.Point(0, 29);
            this.pnlWeekdays.Name = "pnlWeekdays";
            this.pnlWeekdays.Size = new System.Drawing.Size(240, 225);
            // 
            // lblWe
            // 
            this.lblWe.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblWe.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblWe.Location = new System.Drawing.Point(51, 137);
            this.lblWe.Name = "lblWe";
            this.lblWe.Size = new System.Drawing.Size(68, 20);
            this.lblWe.TabIndex = 17;
            this.lblWe.Tag = "15";
            this.lblWe.Text = "Wed";
            this.lblWe.Click += new System.EventHandler(this.lblWe_Click);
            // 
            // lblSu
            // 
            this.lblSu.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSu.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSu.Location = new System.Drawing.Point(169, 180);
            this.lblSu.Name = "lblSu";
            this.lblSu.Size = new System.Drawing.Size(68, 20);
            this.lblSu.TabIndex = 17;
            this.lblSu.Tag = "19";
            this.lblSu.Text = "Sun";
            this.lblSu.Click += new System.EventHandler(this.lblSu_Click);
            // 
            // lblTu
            // 
            this.lblTu.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblTu.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblTu.Location = new System.Drawing.Point(51, 94);
            this.lblTu.Name = "lblTu";
            this.lblTu.Size = new System.Drawing.Size(68, 20);
            this.lblTu.TabIndex = 17;
            this.lblTu.Tag = "14";
            this.lblTu.Text = "Tue";
            this.lblTu.Click += new System.EventHandler(this.lblTu_Click);
            // 
            // lblSa
            // 
            this.lblSa.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSa.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSa.Location = new System.Drawing.Point(169, 137);
            this.lblSa.Name = "lblSa";
            this.lblSa.Size = new System.Drawing.Size(68, 20);
            this.lblSa.TabIndex = 17;
            this.lblSa.Tag = "18";
            this.lblSa.Text = "Sat";
            this.lblSa.Click += new System.EventHandler(this.lblSa_Click);
            // 
            // lblMo
            // 
            this.lblMo.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblMo.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblMo.Location = new System.Drawing.Point(51, 51);
            this.lblMo.Name = "lblMo";
            this.lblMo.Size = new System.Drawing.Size(68, 20);
            this.lblMo.TabIndex = 17;
            this.lblMo.Tag = "13";
            this.lblMo.Text = "Mon";
            this.lblMo.Click += new System.EventHandler(this.lblMo_Click);
            // 
            // lblFr
            // 
            this.lblFr.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblFr.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblFr.Location = new System.Drawing.Point(169, 94);
            this.lblFr.Name = "lblFr";
            this.lblFr.Size = new System.Drawing.Size(68, 20);
            this.lblFr.TabIndex = 17;
            this.lblFr.Tag = "17";
            this.lblFr.Text = "Fri";
            this.lblFr.Click += new System.EventHandler(this.lblFr_Click);
            // 
            // lblWeekdays
            // 
            this.lblWeekdays.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblWeekdays.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblWeekdays.Location = new System.Drawing.Point(7, 7);
            this.lblWeekdays.Name = "lblWeekdays";
            this.lblWeekdays.Size = new System.Drawing.Size(146, 20);
            this.lblWeekdays.Tag = "12";
            this.lblWeekdays.Text = "Select weekdays:";
            // 
            // lblTh
            // 
            this.lblTh.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblTh.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblTh.Location = new System.Drawing.Point(169, 51);
            this.lblTh.Name = "lblTh";
            this.lblTh.Size = new System.Drawing.Size(68, 20);
            this.lblTh.TabIndex = 17;
            this.lblTh.Tag = "16";
            this.lblTh.Text = "Thu";
            this.lblTh.Click += new System.EventHandler(this.lblTh_Click);
            // 
            // pictFrTrue
            // 
            this.pictFrTrue.Location = new System.Drawing.Point(125, 84);
            this.pictFrTrue.Name = "pictFrTrue";
            this.pictFrTrue.Size = new System.Drawing.Size(38, 37);
            this.pictFrTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictFrTrue.Visible = false;
            this.pictFrTrue.Click += new System.EventHandler(this.pictFrTrue_Click);
            // 
            // pictThTrue
            // 
            this.pictThTrue.Location = new System.Drawing.Point(125, 41);
            this.pictThTrue.Name = "pictThTrue";
            this.pictThTrue.Size = new System.Drawing.Size(38, 37);
            this.pictThTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictThTrue.Visible = false;
            this.pictThTrue.Click += new System.EventHandler(this.pictThTrue_Click);
            // 
            // pictSuTrue
            // 
            this.pictSuTrue.Location = new System.Drawing.Point(125, 170);
            this.pictSuTrue.Name = "pictSuTrue";
            this.pictSuTrue.Size = new System.Drawing.Size(38, 37);
            this.pictSuTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSuTrue.Visible = false;
            this.pictSuTrue.Click += new System.EventHandler(this.pictSuTrue_Click);
            // 
            // pictSaTrue
            // 
            this.pictSaTrue.Location = new System.Drawing.Point(125, 127);
            this.pictSaTrue.Name = "pictSaTrue";
            this.pictSaTrue.Size = new System.Drawing.Size(38, 37);
            this.pictSaTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSaTrue.Visible = false;
            this.pictSaTrue.Click += new System.EventHandler(this.pictSaTrue_Click);
            // 
            // pictWeTrue
            // 
            this.pictWeTrue.Location = new System.Drawing.Point(7, 127);
            this.pictWeTrue.Name = "pictWeTrue";
            this.pictWeTrue.Size = new System.Drawing.Size(38, 37);
            this.pictWeTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictWeTrue.Visible = false;
            this.pictWeTrue.Click += new System.EventHandler(this.pictWeTrue_Click);
            // 
            // pictTuTrue
            // 
            this.pictTuTrue.Location = new System.Drawing.Point(7, 84);
            this.pictTuTrue.Name = "pictTuTrue";
            this.pictTuTrue.Size = new System.Drawing.Size(38, 37);
            this.pictTuTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictTuTrue.Visible = false;
            this.pictTuTrue.Click += new System.EventHandler(this.pictTuTrue_Click);
            // 
            // pictThFalse
            // 
            this.pictThFalse.Location = new System.Drawing.Point(125, 41);
            this.pictThFalse.Name = "pictThFalse";
            this.pictThFalse.Size = new System.Drawing.Size(38, 37);
            this.pictThFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictThFalse.Click += new System.EventHandler(this.pictThFalse_Click);
            // 
            // pictWeFalse
            // 
            this.pictWeFalse.Location = new System.Drawing.Point(7, 127);
            this.pictWeFalse.Name = "pictWeFalse";
            this.pictWeFalse.Size = new System.Drawing.Size(38, 37);
            this.pictWeFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictWeFalse.Click += new System.EventHandler(this.pictWeFalse_Click);
            // 
            // pictSuFalse
            // 
            this.pictSuFalse.Location = new System.Drawing.Point(125, 170);
            this.pictSuFalse.Name = "pictSuFalse";
            this.pictSuFalse.Size = new System.Drawing.Size(38, 37);
            this.pictSuFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSuFalse.Click += new System.EventHandler(this.pictSuFalse_Click);
            // 
            // pictSaFalse
            // 
            this.pictSaFalse.Location = new System.Drawing.Point(125, 127);
            this.pictSaFalse.Name = "pictSaFalse";
            this.pictSaFalse.Size = new System.Drawing.Size(38, 37);
            this.pictSaFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSaFalse.Click += new System.EventHandler(this.pictSaFalse_Click);
            // 
            // pictFrFalse
            // 
            this.pictFrFalse.Location = new System.Drawing.Point(125, 84);
            this.pictFrFalse.Name = "pictFrFalse";
            this.pictFrFalse.Size = new System.Drawing.Size(38, 37);
            this.pictFrFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictFrFalse.Click += new System.EventHandler(this.pictFrFalse_Click);
            // 
            // pictTuFalse
            // 
            this.pictTuFalse.Location = new System.Drawing.Point(7, 84);
            this.pictTuFalse.Name = "pictTuFalse";
            this.pictTuFalse.Size = new System.Drawing.Size(38, 37);
            this.pictTuFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictTuFalse.Click += new System.EventHandler(this.pictTuFalse_Click);
            // 
            // pictMoTrue
            // 
            this.pictMoTrue.Location = new System.Drawing.Point(7, 41);
            this.pictMoTrue.Name = "pictMoTrue";
            this.pictMoTrue.Size = new System.Drawing.Size(38, 37);
            this.pictMoTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMoTrue.Visible = false;
            this.pictMoTrue.Click += new System.EventHandler(this.pictMoTrue_Click);
            // 
            // pictMoFalse
            // 
            this.pictMoFalse.Location = new System.Drawing.Point(7, 41);
            this.pictMoFalse.Name = "pictMoFalse";
            this.pictMoFalse.Size = new System.Drawing.Size(38, 37);
            this.pictMoFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMoFalse.Click += new System.EventHandler(this.pictMoFalse_Click);
            // 
            // tabPlaylist
            // 
            this.tabPlaylist.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.tabPlaylist.Controls.Add(this.lblPlaylist);
            this.tabPlaylist.Controls.Add(this.pictRemove);
            this.tabPlaylist.Controls.Add(this.pictDown);
            this.tabPlaylist.Controls.Add(this.pictUp);
            this.tabPlaylist.Controls.Add(this.pictAdd);
            this.tabPlaylist.Controls.Add(this.lblRandom);
            this.tabPlaylist.Controls.Add(this.pictChkRandomTrue);
            this.tabPlaylist.Controls.Add(this.pictChkRandomFalse);
            this.tabPlaylist.Controls.Add(this.chkRandom);
            this.tabPlaylist.Controls.Add(this.lstPlaylist);
            this.tabPlaylist.Location = new System.Drawing.Point(0, 0);
            this.tabPlaylist.Name = "tabPlaylist";
            this.tabPlaylist.Size = new System.Drawing.Size(232, 260);
            this.tabPlaylist.Text = "Playlist";
            // 
            // lblPlaylist
            // 
            this.lblPlaylist.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblPlaylist.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblPlaylist.Location = new System.Drawing.Point(7, 7);
            this.lblPlaylist.Name = "lblPlaylist";
            this.lblPlaylist.Size = new System.Drawing.Size(220, 20);
            this.lblPlaylist.Tag = "27";
            this.lblPlaylist.Text = "Playlist:";
            // 
            // pictRemove
            // 
            this.pictRemove.Location = new System.Drawing.Point(120, 138);
            this.pictRemove.Name = "pictRemove";
            this.pictRemove.Size = new System.Drawing.Size(120, 36);
            this.pictRemove.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictRemove.Tag = "p8";
            this.pictRemove.Click += new System.EventHandler(this.pictRemove_Click);
            this.pictRemove.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictRemove_MouseDown);
            this.pictRemove.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictRemove_MouseUp);
            this.pictRemove.EnabledChanged += new System.EventHandler(this.pictRemove_EnabledChanged);
            // 
            // pictDown
            // 
            this.pictDown.Location = new System.Drawing.Point(120, 174);
            this.pictDown.Name = "pictDown";
            this.pictDown.Size = new System.Drawing.Size(120, 36);
            this.pictDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictDown.Tag = "p10";
            this.pictDown.Click += new System.EventHandler(this.pictDown_Click);
            this.pictDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictDown_MouseDown);
            this.pictDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictDown_MouseUp);
            this.pictDown.EnabledChanged += new System.EventHandler(this.pictDown_EnabledChanged);
            // 
            // pictUp
            // 
            this.pictUp.Location = new System.Drawing.Point(0, 174);
            this.pictUp.Name = "pictUp";
            this.pictUp.Size = new System.Drawing.Size(120, 36);
            this.pictUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictUp.Tag = "p9";
            this.pictUp.Click += new System.EventHandler(this.pictUp_Click);
            this.pictUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictUp_MouseDown);
            this.pictUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictUp_MouseUp);
            this.pictUp.EnabledChanged += new System.EventHandler(this.pictUp_EnabledChanged);
            // 
            // pictAdd
            // 
            this.pictAdd.Location = new System.Drawing.Point(0, 138);
            this.pictAdd.Name = "pictAdd";
            this.pictAdd.Size = new System.Drawing.Size(120, 36);
            this.pictAdd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictAdd.Tag = "p7";
            this.pictAdd.Click += new System.EventHandler(this.pictAdd_Click);
            this.pictAdd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictAdd_MouseDown);
            this.pictAdd.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictAdd_MouseUp);
            // 
            // lblRandom
            // 
            this.lblRandom.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblRandom.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblRandom.Location = new System.Drawing.Point(44, 227);
            this.lblRandom.Name = "lblRandom";
            this.lblRandom.Size = new System.Drawing.Size(196, 20);
            this.lblRandom.TabIndex = 5;
            this.lblRandom.Tag = "28";
            this.lblRandom.Text = "Random order";
            this.lblRandom.Click += new System.EventHandler(this.lblRandom_Click);
            // 
            // pictChkRandomTrue
            // 
            this.pictChkRandomTrue.Location = new System.Drawing.Point(2, 217);
            this.pictChkRandomTrue.Name = "pictChkRandomTrue";
            this.pictChkRandomTrue.Size = new System.Drawing.Size(38, 37);
            this.pictChkRandomTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictChkRandomTrue.Click += new System.EventHandler(this.pictChkRandomTrue_Click);
            // 
            // pictChkRandomFalse
            // 
            this.pictChkRandomFalse.Location = new System.Drawing.Point(2, 217);
            this.pictChkRandomFalse.Name = "pictChkRandomFalse";
            this.pictChkRandomFalse.Size = new System.Drawing.Size(38, 37);
            this.pictChkRandomFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictChkRandomFalse.Visible = false;
            this.pictChkRandomFalse.Click += new System.EventHandler(this.pictChkRandomFalse_Click);
            // 
            // chkRandom
            // 
            this.chkRandom.Checked = true;
            this.chkRandom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRandom.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkRandom.Location = new System.Drawing.Point(6, 215);
            this.chkRandom.Name = "chkRandom";
            this.chkRandom.Size = new System.Drawing.Size(221, 20);
            this.chkRandom.TabIndex = 1;
            this.chkRandom.Text = "Random order";
            this.chkRandom.Visible = false;
            this.chkRandom.CheckedChanged += new System.EventHandler(this.chkRandom_CheckStateChanged);
            // 
            // lstPlaylist
            // 
            this.lstPlaylist.ContextMenu = this.cntPlaylist;
            this.lstPlaylist.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.lstPlaylist.Location = new System.Drawing.Point(0, 30);
            this.lstPlaylist.Name = "lstPlaylist";
            this.lstPlaylist.ShowLines = false;
            this.lstPlaylist.ShowPlusMinus = false;
            this.lstPlaylist.ShowRootLines = false;
            this.lstPlaylist.Size = new System.Drawing.Size(240, 102);
            this.lstPlaylist.TabIndex = 0;
            this.lstPlaylist.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.lstPlaylist_AfterSelect);
            // 
            // cntPlaylist
            // 
            this.cntPlaylist.MenuItems.Add(this.mnuClearPlaylist);
            // 
            // mnuClearPlaylist
            // 
            this.mnuClearPlaylist.Text = "Clear Playlist";
            this.mnuClearPlaylist.Click += new System.EventHandler(this.mnuClearPlaylist_Click);
            // 
            // tabSettings
            // 
            this.tabSettings.AutoScroll = true;
            this.tabSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.tabSettings.Controls.Add(this.pnlSnoozeDecrease);
            this.tabSettings.Controls.Add(this.cmbSnoozeMode);
            this.tabSettings.Controls.Add(this.lblSnoozeMode);
            this.tabSettings.Controls.Add(this.lblConfirm);
            this.tabSettings.Controls.Add(this.pictConfirmFalse);
            this.tabSettings.Controls.Add(this.pictConfirmTrue);
            this.tabSettings.Controls.Add(this.txtTitle);
            this.tabSettings.Controls.Add(this.lblTitle);
            this.tabSettings.Controls.Add(this.pnlSnoozeRandom);
            this.tabSettings.Controls.Add(this.pnlSnoozeNormal);
            this.tabSettings.Location = new System.Drawing.Point(0, 0);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Size = new System.Drawing.Size(232, 260);
            this.tabSettings.Text = "Settings";
            // 
            // pnlSnoozeDecrease
            // 
            this.pnlSnoozeDecrease.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlSnoozeDecrease.Controls.Add(this.pictSnoozeDecMaxTimeUp);
            this.pnlSnoozeDecrease.Controls.Add(this.pnlOvernmrSnoozeDecMaxTime);
            this.pnlSnoozeDecrease.Controls.Add(this.nmrSnoozeDecMaxTime);
            this.pnlSnoozeDecrease.Controls.Add(this.pictSnoozeDecMaxTimeDown);
            this.pnlSnoozeDecrease.Controls.Add(this.lblSnoozeDecMaxTime);
            this.pnlSnoozeDecrease.Controls.Add(this.lblSnoozeDecreasePercent);
            this.pnlSnoozeDecrease.Controls.Add(this.lblSnoozeDecrease);
            this.pnlSnoozeDecrease.Controls.Add(this.pictSnoozeDecreaseUp);
            this.pnlSnoozeDecrease.Controls.Add(this.pnlOverSnoozePercent);
            this.pnlSnoozeDecrease.Controls.Add(this.nmrSnoozeDecrease);
            this.pnlSnoozeDecrease.Controls.Add(this.pictSnoozeDecreaseDown);
            this.pnlSnoozeDecrease.Location = new System.Drawing.Point(7, 154);
            this.pnlSnoozeDecrease.Name = "pnlSnoozeDecrease";
            this.pnlSnoozeDecrease.Size = new System.Drawing.Size(218, 98);
            this.pnlSnoozeDecrease.Visible = false;
            // 
            // pictSnoozeDecMaxTimeUp
            // 
            this.pictSnoozeDecMaxTimeUp.Location = new System.Drawing.Point(182, 62);
            this.pictSnoozeDecMaxTimeUp.Name = "pictSnoozeDecMaxTimeUp";
            this.pictSnoozeDecMaxTimeUp.Size = new System.Drawing.Size(36, 36);
            this.pictSnoozeDecMaxTimeUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnoozeDecMaxTimeUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeDecMaxTimeUp_MouseDown);
            this.pictSnoozeDecMaxTimeUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeDecMaxTimeUp_MouseUp);
            // 
            // pnlOvernmrSnoozeDecMaxTime
            // 
            this.pnlOvernmrSnoozeDecMaxTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlOvernmrSnoozeDecMaxTime.Location = new System.Drawing.Point(179, 68);
            this.pnlOvernmrSnoozeDecMaxTime.Name = "pnlOvernmrSnoozeDecMaxTime";
            this.pnlOvernmrSnoozeDecMaxTime.Size = new System.Drawing.Size(29, 24);
            // 
            // nmrSnoozeDecMaxTime
            // 
            this.nmrSnoozeDecMaxTime.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.nmrSnoozeDecMaxTime.Location = new System.Drawing.Point(137, 68);
            this.nmrSnoozeDecMaxTime.Maximum = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            this.nmrSnoozeDecMaxTime.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nmrSnoozeDecMaxTime.Name = "nmrSnoozeDecMaxTime";
            this.nmrSnoozeDecMaxTime.Size = new System.Drawing.Size(68, 24);
            this.nmrSnoozeDecMaxTime.TabIndex = 41;
            this.nmrSnoozeDecMaxTime.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nmrSnoozeDecMaxTime.GotFocus += new System.EventHandler(this.nmrSnoozeDecMaxTime_GotFocus);
            this.nmrSnoozeDecMaxTime.LostFocus += new System.EventHandler(this.nmrSnoozeDecMaxTime_LostFocus);
            // 
            // pictSnoozeDecMaxTimeDown
            // 
            this.pictSnoozeDecMaxTimeDown.Location = new System.Drawing.Point(98, 62);
            this.pictSnoozeDecMaxTimeDown.Name = "pictSnoozeDecMaxTimeDown";
            this.pictSnoozeDecMaxTimeDown.Size = new System.Drawing.Size(36, 36);
            this.pictSnoozeDecMaxTimeDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnoozeDecMaxTimeDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeDecMaxTimeDown_MouseDown);
            this.pictSnoozeDecMaxTimeDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeDecMaxTimeDown_MouseUp);
            // 
            // lblSnoozeDecMaxTime
            // 
            this.lblSnoozeDecMaxTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSnoozeDecMaxTime.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSnoozeDecMaxTime.Location = new System.Drawing.Point(3, 70);
            this.lblSnoozeDecMaxTime.Name = "lblSnoozeDecMaxTime";
            this.lblSnoozeDecMaxTime.Size = new System.Drawing.Size(96, 20);
            this.lblSnoozeDecMaxTime.Tag = "116";
            this.lblSnoozeDecMaxTime.Text = "Max. time:";
            // 
            // lblSnoozeDecreasePercent
            // 
            this.lblSnoozeDecreasePercent.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSnoozeDecreasePercent.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSnoozeDecreasePercent.Location = new System.Drawing.Point(132, 29);
            this.lblSnoozeDecreasePercent.Name = "lblSnoozeDecreasePercent";
            this.lblSnoozeDecreasePercent.Size = new System.Drawing.Size(86, 20);
            this.lblSnoozeDecreasePercent.Tag = "114";
            this.lblSnoozeDecreasePercent.Text = "percent";
            // 
            // lblSnoozeDecrease
            // 
            this.lblSnoozeDecrease.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSnoozeDecrease.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSnoozeDecrease.Location = new System.Drawing.Point(3, 0);
            this.lblSnoozeDecrease.Name = "lblSnoozeDecrease";
            this.lblSnoozeDecrease.Size = new System.Drawing.Size(215, 20);
            this.lblSnoozeDecrease.Tag = "113";
            this.lblSnoozeDecrease.Text = "Decrease snooze time by:";
            // 
            // pictSnoozeDecreaseUp
            // 
            this.pictSnoozeDecreaseUp.Location = new System.Drawing.Point(94, 21);
            this.pictSnoozeDecreaseUp.Name = "pictSnoozeDecreaseUp";
            this.pictSnoozeDecreaseUp.Size = new System.Drawing.Size(36, 36);
            this.pictSnoozeDecreaseUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnoozeDecreaseUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeDecreaseUp_MouseDown);
            this.pictSnoozeDecreaseUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeDecreaseUp_MouseUp);
            // 
            // pnlOverSnoozePercent
            // 
            this.pnlOverSnoozePercent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlOverSnoozePercent.Location = new System.Drawing.Point(91, 27);
            this.pnlOverSnoozePercent.Name = "pnlOverSnoozePercent";
            this.pnlOverSnoozePercent.Size = new System.Drawing.Size(29, 24);
            // 
            // nmrSnoozeDecrease
            // 
            this.nmrSnoozeDecrease.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.nmrSnoozeDecrease.Location = new System.Drawing.Point(49, 27);
            this.nmrSnoozeDecrease.Maximum = new decimal(new int[] {
            95,
            0,
            0,
            0});
            this.nmrSnoozeDecrease.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nmrSnoozeDecrease.Name = "nmrSnoozeDecrease";
            this.nmrSnoozeDecrease.Size = new System.Drawing.Size(68, 24);
            this.nmrSnoozeDecrease.TabIndex = 35;
            this.nmrSnoozeDecrease.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nmrSnoozeDecrease.GotFocus += new System.EventHandler(this.nmrSnoozeDecrease_GotFocus);
            this.nmrSnoozeDecrease.LostFocus += new System.EventHandler(this.nmrSnoozeDecrease_LostFocus);
            // 
            // pictSnoozeDecreaseDown
            // 
            this.pictSnoozeDecreaseDown.Location = new System.Drawing.Point(10, 21);
            this.pictSnoozeDecreaseDown.Name = "pictSnoozeDecreaseDown";
            this.pictSnoozeDecreaseDown.Size = new System.Drawing.Size(36, 36);
            this.pictSnoozeDecreaseDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnoozeDecreaseDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeDecreaseDown_MouseDown);
            this.pictSnoozeDecreaseDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeDecreaseDown_MouseUp);
            // 
            // cmbSnoozeMode
            // 
            this.cmbSnoozeMode.Items.Add("Normal mode");
            this.cmbSnoozeMode.Items.Add("Random snooze time");
            this.cmbSnoozeMode.Items.Add("Decrease snooze time");
            this.cmbSnoozeMode.Location = new System.Drawing.Point(7, 126);
            this.cmbSnoozeMode.Name = "cmbSnoozeMode";
            this.cmbSnoozeMode.Size = new System.Drawing.Size(208, 22);
            this.cmbSnoozeMode.TabIndex = 40;
            this.cmbSnoozeMode.Tag = "112";
            this.cmbSnoozeMode.SelectedIndexChanged += new System.EventHandler(this.cmbSnoozeMode_SelectedIndexChanged);
            // 
            // lblSnoozeMode
            // 
            this.lblSnoozeMode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSnoozeMode.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSnoozeMode.Location = new System.Drawing.Point(7, 103);
            this.lblSnoozeMode.Name = "lblSnoozeMode";
            this.lblSnoozeMode.Size = new System.Drawing.Size(197, 20);
            this.lblSnoozeMode.Tag = "111";
            this.lblSnoozeMode.Text = "Snooze mode:";
            // 
            // lblConfirm
            // 
            this.lblConfirm.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblConfirm.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblConfirm.Location = new System.Drawing.Point(51, 61);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new System.Drawing.Size(153, 37);
            this.lblConfirm.TabIndex = 32;
            this.lblConfirm.Tag = "3";
            this.lblConfirm.Text = "Confirm closing of this alarm";
            this.lblConfirm.Click += new System.EventHandler(this.lblConfirm_Click);
            // 
            // pictConfirmFalse
            // 
            this.pictConfirmFalse.Location = new System.Drawing.Point(7, 61);
            this.pictConfirmFalse.Name = "pictConfirmFalse";
            this.pictConfirmFalse.Size = new System.Drawing.Size(38, 37);
            this.pictConfirmFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictConfirmFalse.Visible = false;
            this.pictConfirmFalse.Click += new System.EventHandler(this.pictConfirmFalse_Click);
            // 
            // pictConfirmTrue
            // 
            this.pictConfirmTrue.Location = new System.Drawing.Point(7, 61);
            this.pictConfirmTrue.Name = "pictConfirmTrue";
            this.pictConfirmTrue.Size = new System.Drawing.Size(38, 37);
            this.pictConfirmTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictConfirmTrue.Click += new System.EventHandler(this.pictConfirmTrue_Click);
            // 
            // txtTitle
            // 
            this.txtTitle.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.txtTitle.Location = new System.Drawing.Point(17, 32);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(187, 23);
            this.txtTitle.TabIndex = 1;
            this.txtTitle.Tag = "1";
            this.txtTitle.Text = "New Alarm";
            this.txtTitle.GotFocus += new System.EventHandler(this.txtTitle_GotFocus);
            this.txtTitle.LostFocus += new System.EventHandler(this.txtTitle_LostFocus);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblTitle.Location = new System.Drawing.Point(7, 7);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(197, 22);
            this.lblTitle.Tag = "0";
            this.lblTitle.Text = "Title:";
            // 
            // pnlSnoozeRandom
            // 
            this.pnlSnoozeRandom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlSnoozeRandom.Controls.Add(this.pictSnoozeRandomMaxUp);
            this.pnlSnoozeRandom.Controls.Add(this.pictSnoozeRandomMinUp);
            this.pnlSnoozeRandom.Controls.Add(this.pnlOvernmrSnoozeRandomMax);
            this.pnlSnoozeRandom.Controls.Add(this.pnlOvernmrSnoozeRandomMin);
            this.pnlSnoozeRandom.Controls.Add(this.nmrSnoozeRandomMax);
            this.pnlSnoozeRandom.Controls.Add(this.nmrSnoozeRandomMin);
            this.pnlSnoozeRandom.Controls.Add(this.pictSnoozeRandomMaxDown);
            this.pnlSnoozeRandom.Controls.Add(this.pictSnoozeRandomMinDown);
            this.pnlSnoozeRandom.Controls.Add(this.lblSnoozeRandomMax);
            this.pnlSnoozeRandom.Controls.Add(this.lblSnoozeRandomMin);
            this.pnlSnoozeRandom.Location = new System.Drawing.Point(7, 154);
            this.pnlSnoozeRandom.Name = "pnlSnoozeRandom";
            this.pnlSnoozeRandom.Size = new System.Drawing.Size(218, 88);
            this.pnlSnoozeRandom.Visible = false;
            // 
            // pictSnoozeRandomMaxUp
            // 
            this.pictSnoozeRandomMaxUp.Location = new System.Drawing.Point(182, 42);
            this.pictSnoozeRandomMaxUp.Name = "pictSnoozeRandomMaxUp";
            this.pictSnoozeRandomMaxUp.Size = new System.Drawing.Size(36, 36);
            this.pictSnoozeRandomMaxUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnoozeRandomMaxUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeRandomMaxUp_MouseDown);
            this.pictSnoozeRandomMaxUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeRandomMaxUp_MouseUp);
            // 
            // pictSnoozeRandomMinUp
            // 
            this.pictSnoozeRandomMinUp.Location = new System.Drawing.Point(182, 0);
            this.pictSnoozeRandomMinUp.Name = "pictSnoozeRandomMinUp";
            this.pictSnoozeRandomMinUp.Size = new System.Drawing.Size(36, 36);
            this.pictSnoozeRandomMinUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnoozeRandomMinUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeRandomMinUp_MouseDown);
            this.pictSnoozeRandomMinUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeRandomMinUp_MouseUp);
            // 
            // pnlOvernmrSnoozeRandomMax
            // 
            this.pnlOvernmrSnoozeRandomMax.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlOvernmrSnoozeRandomMax.Location = new System.Drawing.Point(179, 48);
            this.pnlOvernmrSnoozeRandomMax.Name = "pnlOvernmrSnoozeRandomMax";
            this.pnlOvernmrSnoozeRandomMax.Size = new System.Drawing.Size(29, 24);
            // 
            // pnlOvernmrSnoozeRandomMin
            // 
            this.pnlOvernmrSnoozeRandomMin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlOvernmrSnoozeRandomMin.Location = new System.Drawing.Point(179, 6);
            this.pnlOvernmrSnoozeRandomMin.Name = "pnlOvernmrSnoozeRandomMin";
            this.pnlOvernmrSnoozeRandomMin.Size = new System.Drawing.Size(29, 24);
            // 
            // nmrSnoozeRandomMax
            // 
            this.nmrSnoozeRandomMax.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.nmrSnoozeRandomMax.Location = new System.Drawing.Point(137, 48);
            this.nmrSnoozeRandomMax.Maximum = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            this.nmrSnoozeRandomMax.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nmrSnoozeRandomMax.Name = "nmrSnoozeRandomMax";
            this.nmrSnoozeRandomMax.Size = new System.Drawing.Size(68, 24);
            this.nmrSnoozeRandomMax.TabIndex = 31;
            this.nmrSnoozeRandomMax.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nmrSnoozeRandomMax.ValueChanged += new System.EventHandler(this.nmrSnoozeRandomMax_ValueChanged);
            this.nmrSnoozeRandomMax.GotFocus += new System.EventHandler(this.nmrSnoozeRandomMax_GotFocus);
            this.nmrSnoozeRandomMax.LostFocus += new System.EventHandler(this.nmrSnoozeRandomMax_LostFocus);
            // 
            // nmrSnoozeRandomMin
            // 
            this.nmrSnoozeRandomMin.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.nmrSnoozeRandomMin.Location = new System.Drawing.Point(137, 6);
            this.nmrSnoozeRandomMin.Maximum = new decimal(new int[] {
            1799,
            0,
            0,
            0});
            this.nmrSnoozeRandomMin.Minimum = new decimal(new int[] {
            29,
            0,
            0,
            0});
            this.nmrSnoozeRandomMin.Name = "nmrSnoozeRandomMin";
            this.nmrSnoozeRandomMin.Size = new System.Drawing.Size(68, 24);
            this.nmrSnoozeRandomMin.TabIndex = 31;
            this.nmrSnoozeRandomMin.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nmrSnoozeRandomMin.ValueChanged += new System.EventHandler(this.nmrSnoozeRandomMin_ValueChanged);
            this.nmrSnoozeRandomMin.GotFocus += new System.EventHandler(this.nmrSnoozeRandomMin_GotFocus);
            this.nmrSnoozeRandomMin.LostFocus += new System.EventHandler(this.nmrSnoozeRandomMin_LostFocus);
            // 
            // pictSnoozeRandomMaxDown
            // 
            this.pictSnoozeRandomMaxDown.Location = new System.Drawing.Point(98, 42);
            this.pictSnoozeRandomMaxDown.Name = "pictSnoozeRandomMaxDown";
            this.pictSnoozeRandomMaxDown.Size = new System.Drawing.Size(36, 36);
            this.pictSnoozeRandomMaxDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnoozeRandomMaxDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeRandomMaxDown_MouseDown);
            this.pictSnoozeRandomMaxDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeRandomMaxDown_MouseUp);
            // 
            // pictSnoozeRandomMinDown
            // 
            this.pictSnoozeRandomMinDown.Location = new System.Drawing.Point(98, 0);
            this.pictSnoozeRandomMinDown.Name = "pictSnoozeRandomMinDown";
            this.pictSnoozeRandomMinDown.Size = new System.Drawing.Size(36, 36);
            this.pictSnoozeRandomMinDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnoozeRandomMinDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeRandomMinDown_MouseDown);
            this.pictSnoozeRandomMinDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeRandomMinDown_MouseUp);
            // 
            // lblSnoozeRandomMax
            // 
            this.lblSnoozeRandomMax.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSnoozeRandomMax.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSnoozeRandomMax.Location = new System.Drawing.Point(3, 50);
            this.lblSnoozeRandomMax.Name = "lblSnoozeRandomMax";
            this.lblSnoozeRandomMax.Size = new System.Drawing.Size(96, 20);
            this.lblSnoozeRandomMax.Tag = "116";
            this.lblSnoozeRandomMax.Text = "Max. time:";
            // 
            // lblSnoozeRandomMin
            // 
            this.lblSnoozeRandomMin.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSnoozeRandomMin.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSnoozeRandomMin.Location = new System.Drawing.Point(3, 8);
            this.lblSnoozeRandomMin.Name = "lblSnoozeRandomMin";
            this.lblSnoozeRandomMin.Size = new System.Drawing.Size(96, 20);
            this.lblSnoozeRandomMin.Tag = "115";
            this.lblSnoozeRandomMin.Text = "Min. time:";
            // 
            // pnlSnoozeNormal
            // 
            this.pnlSnoozeNormal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlSnoozeNormal.Controls.Add(this.pictSnoozeUp);
            this.pnlSnoozeNormal.Controls.Add(this.pictSnoozeDown);
            this.pnlSnoozeNormal.Controls.Add(this.panel3);
            this.pnlSnoozeNormal.Controls.Add(this.lblSnooze);
            this.pnlSnoozeNormal.Controls.Add(this.nmrSnoozeTime);
            this.pnlSnoozeNormal.Location = new System.Drawing.Point(7, 154);
            this.pnlSnoozeNormal.Name = "pnlSnoozeNormal";
            this.pnlSnoozeNormal.Size = new System.Drawing.Size(218, 88);
            // 
            // pictSnoozeUp
            // 
            this.pictSnoozeUp.Location = new System.Drawing.Point(94, 30);
            this.pictSnoozeUp.Name = "pictSnoozeUp";
            this.pictSnoozeUp.Size = new System.Drawing.Size(36, 36);
            this.pictSnoozeUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnoozeUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeUp_MouseDown);
            this.pictSnoozeUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeUp_MouseUp);
            // 
            // pictSnoozeDown
            // 
            this.pictSnoozeDown.Location = new System.Drawing.Point(10, 30);
            this.pictSnoozeDown.Name = "pictSnoozeDown";
            this.pictSnoozeDown.Size = new System.Drawing.Size(36, 36);
            this.pictSnoozeDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnoozeDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeDown_MouseDown);
            this.pictSnoozeDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnoozeDown_MouseUp);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.panel3.Location = new System.Drawing.Point(91, 36);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(29, 24);
            // 
            // lblSnooze
            // 
            this.lblSnooze.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblSnooze.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblSnooze.Location = new System.Drawing.Point(3, 0);
            this.lblSnooze.Name = "lblSnooze";
            this.lblSnooze.Size = new System.Drawing.Size(197, 20);
            this.lblSnooze.TabIndex = 30;
            this.lblSnooze.Tag = "4";
            this.lblSnooze.Text = "Snooze time";
            // 
            // nmrSnoozeTime
            // 
            this.nmrSnoozeTime.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.nmrSnoozeTime.Location = new System.Drawing.Point(49, 36);
            this.nmrSnoozeTime.Maximum = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            this.nmrSnoozeTime.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nmrSnoozeTime.Name = "nmrSnoozeTime";
            this.nmrSnoozeTime.Size = new System.Drawing.Size(68, 24);
            this.nmrSnoozeTime.TabIndex = 27;
            this.nmrSnoozeTime.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nmrSnoozeTime.ValueChanged += new System.EventHandler(this.nmrSnoozeTime_ValueChanged);
            this.nmrSnoozeTime.GotFocus += new System.EventHandler(this.nmrSnoozeTime_GotFocus);
            this.nmrSnoozeTime.LostFocus += new System.EventHandler(this.nmrSnoozeTime_LostFocus);
            // 
            // tabMaze
            // 
            this.tabMaze.AutoScroll = true;
            this.tabMaze.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.tabMaze.Controls.Add(this.lblMaths);
            this.tabMaze.Controls.Add(this.chkMaths);
            this.tabMaze.Controls.Add(this.pictMathsTrue);
            this.tabMaze.Controls.Add(this.pictMathsFalse);
            this.tabMaze.Controls.Add(this.pictMazesNumberUp);
            this.tabMaze.Controls.Add(this.pnlOverMazesNumber);
            this.tabMaze.Controls.Add(this.nmrMazesNumber);
            this.tabMaze.Controls.Add(this.pictMazesNumberDown);
            this.tabMaze.Controls.Add(this.lblMazesNumber);
            this.tabMaze.Controls.Add(this.lblNoMazeAfterSnooze);
            this.tabMaze.Controls.Add(this.pictNoMazeAfterSnoozeFalse);
            this.tabMaze.Controls.Add(this.pictNoMazeAfterSnoozeTrue);
            this.tabMaze.Controls.Add(this.chkNoMazeAfterSnooze);
            this.tabMaze.Controls.Add(this.lblMazes);
            this.tabMaze.Controls.Add(this.lblMaze);
            this.tabMaze.Controls.Add(this.pictMazeFalse);
            this.tabMaze.Controls.Add(this.pictMazeTrue);
            this.tabMaze.Location = new System.Drawing.Point(0, 0);
            this.tabMaze.Name = "tabMaze";
            this.tabMaze.Size = new System.Drawing.Size(240, 263);
            this.tabMaze.Text = "Maze";
            // 
            // lblMaths
            // 
            this.lblMaths.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblMaths.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblMaths.Location = new System.Drawing.Point(51, 98);
            this.lblMaths.Name = "lblMaths";
            this.lblMaths.Size = new System.Drawing.Size(168, 20);
            this.lblMaths.TabIndex = 78;
            this.lblMaths.Tag = "127";
            this.lblMaths.Text = "Do a calculation task";
            this.lblMaths.Click += new System.EventHandler(this.lblMaths_Click);
            // 
            // chkMaths
            // 
            this.chkMaths.Checked = true;
            this.chkMaths.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMaths.Location = new System.Drawing.Point(90, 28);
            this.chkMaths.Name = "chkMaths";
            this.chkMaths.Size = new System.Drawing.Size(100, 20);
            this.chkMaths.TabIndex = 77;
            this.chkMaths.Text = "Maths";
            this.chkMaths.Visible = false;
            this.chkMaths.CheckedChanged += new System.EventHandler(this.chkMaths_CheckStateChanged);
            // 
            // pictMathsTrue
            // 
            this.pictMathsTrue.Location = new System.Drawing.Point(7, 88);
            this.pictMathsTrue.Name = "pictMathsTrue";
            this.pictMathsTrue.Size = new System.Drawing.Size(38, 37);
            this.pictMathsTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMathsTrue.Click += new System.EventHandler(this.lblMaths_Click);
            // 
            // pictMathsFalse
            // 
            this.pictMathsFalse.Location = new System.Drawing.Point(7, 88);
            this.pictMathsFalse.Name = "pictMathsFalse";
            this.pictMathsFalse.Size = new System.Drawing.Size(38, 37);
            this.pictMathsFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMathsFalse.Visible = false;
            this.pictMathsFalse.Click += new System.EventHandler(this.lblMaths_Click);
            // 
            // pictMazesNumberUp
            // 
            this.pictMazesNumberUp.Location = new System.Drawing.Point(135, 208);
            this.pictMazesNumberUp.Name = "pictMazesNumberUp";
            this.pictMazesNumberUp.Size = new System.Drawing.Size(36, 36);
            this.pictMazesNumberUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMazesNumberUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMazesNumberUp_MouseDown);
            this.pictMazesNumberUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMazesNumberUp_MouseUp);
            // 
            // pnlOverMazesNumber
            // 
            this.pnlOverMazesNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlOverMazesNumber.Location = new System.Drawing.Point(132, 214);
            this.pnlOverMazesNumber.Name = "pnlOverMazesNumber";
            this.pnlOverMazesNumber.Size = new System.Drawing.Size(29, 24);
            // 
            // nmrMazesNumber
            // 
            this.nmrMazesNumber.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.nmrMazesNumber.Location = new System.Drawing.Point(90, 214);
            this.nmrMazesNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmrMazesNumber.Name = "nmrMazesNumber";
            this.nmrMazesNumber.Size = new System.Drawing.Size(68, 24);
            this.nmrMazesNumber.TabIndex = 65;
            this.nmrMazesNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmrMazesNumber.GotFocus += new System.EventHandler(this.nmrMazesNumber_GotFocus);
            this.nmrMazesNumber.LostFocus += new System.EventHandler(this.nmrMazesNumber_LostFocus);
            // 
            // pictMazesNumberDown
            // 
            this.pictMazesNumberDown.Location = new System.Drawing.Point(51, 208);
            this.pictMazesNumberDown.Name = "pictMazesNumberDown";
            this.pictMazesNumberDown.Size = new System.Drawing.Size(36, 36);
            this.pictMazesNumberDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMazesNumberDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMazesNumberDown_MouseDown);
            this.pictMazesNumberDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMazesNumberDown_MouseUp);
            // 
            // lblMazesNumber
            // 
            this.lblMazesNumber.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblMazesNumber.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblMazesNumber.Location = new System.Drawing.Point(7, 185);
            this.lblMazesNumber.Name = "lblMazesNumber";
            this.lblMazesNumber.Size = new System.Drawing.Size(212, 20);
            this.lblMazesNumber.Tag = "125";
            this.lblMazesNumber.Text = "Number of quiz:";
            // 
            // lblNoMazeAfterSnooze
            // 
            this.lblNoMazeAfterSnooze.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblNoMazeAfterSnooze.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblNoMazeAfterSnooze.Location = new System.Drawing.Point(51, 136);
            this.lblNoMazeAfterSnooze.Name = "lblNoMazeAfterSnooze";
            this.lblNoMazeAfterSnooze.Size = new System.Drawing.Size(189, 37);
            this.lblNoMazeAfterSnooze.TabIndex = 53;
            this.lblNoMazeAfterSnooze.Tag = "126";
            this.lblNoMazeAfterSnooze.Text = "Ask a quiz before the first snooze only";
            this.lblNoMazeAfterSnooze.Click += new System.EventHandler(this.lblNoMazeAfterSnooze_Click);
            // 
            // pictNoMazeAfterSnoozeFalse
            // 
            this.pictNoMazeAfterSnoozeFalse.Location = new System.Drawing.Point(7, 136);
            this.pictNoMazeAfterSnoozeFalse.Name = "pictNoMazeAfterSnoozeFalse";
            this.pictNoMazeAfterSnoozeFalse.Size = new System.Drawing.Size(38, 37);
            this.pictNoMazeAfterSnoozeFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictNoMazeAfterSnoozeFalse.Tag = "p15";
            this.pictNoMazeAfterSnoozeFalse.Click += new System.EventHandler(this.pictNoMazeAfterSnoozeFalse_Click);
            // 
            // pictNoMazeAfterSnoozeTrue
            // 
            this.pictNoMazeAfterSnoozeTrue.Location = new System.Drawing.Point(7, 136);
            this.pictNoMazeAfterSnoozeTrue.Name = "pictNoMazeAfterSnoozeTrue";
            this.pictNoMazeAfterSnoozeTrue.Size = new System.Drawing.Size(38, 37);
            this.pictNoMazeAfterSnoozeTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictNoMazeAfterSnoozeTrue.Tag = "p14";
            this.pictNoMazeAfterSnoozeTrue.Visible = false;
            this.pictNoMazeAfterSnoozeTrue.Click += new System.EventHandler(this.pictNoMazeAfterSnoozeTrue_Click);
            // 
            // chkNoMazeAfterSnooze
            // 
            this.chkNoMazeAfterSnooze.Location = new System.Drawing.Point(51, 169);
            this.chkNoMazeAfterSnooze.Name = "chkNoMazeAfterSnooze";
            this.chkNoMazeAfterSnooze.Size = new System.Drawing.Size(182, 24);
            this.chkNoMazeAfterSnooze.TabIndex = 45;
            this.chkNoMazeAfterSnooze.Text = "No maze after snooze";
            this.chkNoMazeAfterSnooze.Visible = false;
            this.chkNoMazeAfterSnooze.CheckedChanged += new System.EventHandler(this.chkNoMazeAfterSnooze_CheckStateChanged);
            // 
            // lblMazes
            // 
            this.lblMazes.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblMazes.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblMazes.Location = new System.Drawing.Point(7, 7);
            this.lblMazes.Name = "lblMazes";
            this.lblMazes.Size = new System.Drawing.Size(184, 20);
            this.lblMazes.Tag = "123";
            this.lblMazes.Text = "Quiz:";
            // 
            // lblMaze
            // 
            this.lblMaze.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblMaze.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblMaze.Location = new System.Drawing.Point(51, 51);
            this.lblMaze.Name = "lblMaze";
            this.lblMaze.Size = new System.Drawing.Size(186, 20);
            this.lblMaze.TabIndex = 34;
            this.lblMaze.Tag = "30";
            this.lblMaze.Text = "Show mazes";
            this.lblMaze.Click += new System.EventHandler(this.lblMaze_Click);
            // 
            // pictMazeFalse
            // 
            this.pictMazeFalse.Location = new System.Drawing.Point(7, 41);
            this.pictMazeFalse.Name = "pictMazeFalse";
            this.pictMazeFalse.Size = new System.Drawing.Size(38, 37);
            this.pictMazeFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMazeFalse.Visible = false;
            this.pictMazeFalse.Click += new System.EventHandler(this.pictMazeFalse_Click);
            // 
            // pictMazeTrue
            // 
            this.pictMazeTrue.Location = new System.Drawing.Point(7, 41);
            this.pictMazeTrue.Name = "pictMazeTrue";
            this.pictMazeTrue.Size = new System.Drawing.Size(38, 37);
            this.pictMazeTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMazeTrue.Click += new System.EventHandler(this.pictMazeTrue_Click);
            // 
            // tabOptions
            // 
            this.tabOptions.AutoScroll = true;
            this.tabOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.tabOptions.Controls.Add(this.lblFadeInSeconds);
            this.tabOptions.Controls.Add(this.pictFadeInDurationUp);
            this.tabOptions.Controls.Add(this.pictFadeInDurationDown);
            this.tabOptions.Controls.Add(this.pnlOverFadeInDuration);
            this.tabOptions.Controls.Add(this.nmrFadeInDuration);
            this.tabOptions.Controls.Add(this.chkVibrate);
            this.tabOptions.Controls.Add(this.lblVibrate);
            this.tabOptions.Controls.Add(this.pictVibrateTrue);
            this.tabOptions.Controls.Add(this.pictVibrateFalse);
            this.tabOptions.Controls.Add(this.pictVolUp);
            this.tabOptions.Controls.Add(this.pictVolDown);
            this.tabOptions.Controls.Add(this.lblFadeIn);
            this.tabOptions.Controls.Add(this.lblForceVolume);
            this.tabOptions.Controls.Add(this.panel2);
            this.tabOptions.Controls.Add(this.pictFadeInFalse);
            this.tabOptions.Controls.Add(this.pictForceVolumeFalse);
            this.tabOptions.Controls.Add(this.pictFadeInTrue);
            this.tabOptions.Controls.Add(this.pictForceVolumeTrue);
            this.tabOptions.Controls.Add(this.chkLabyrinth);
            this.tabOptions.Controls.Add(this.chkFadeIn);
            this.tabOptions.Controls.Add(this.label5);
            this.tabOptions.Controls.Add(this.nmrMaxVolume);
            this.tabOptions.Controls.Add(this.label4);
            this.tabOptions.Controls.Add(this.chkConfirm);
            this.tabOptions.Controls.Add(this.chkForceVolume);
            this.tabOptions.Location = new System.Drawing.Point(0, 0);
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.Size = new System.Drawing.Size(232, 260);
            this.tabOptions.Text = "Volume";
            // 
            // lblFadeInSeconds
            // 
            this.lblFadeInSeconds.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblFadeInSeconds.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblFadeInSeconds.Location = new System.Drawing.Point(142, 155);
            this.lblFadeInSeconds.Name = "lblFadeInSeconds";
            this.lblFadeInSeconds.Size = new System.Drawing.Size(77, 22);
            this.lblFadeInSeconds.Tag = "106";
            this.lblFadeInSeconds.Text = "seconds";
            // 
            // pictFadeInDurationUp
            // 
            this.pictFadeInDurationUp.Location = new System.Drawing.Point(102, 144);
            this.pictFadeInDurationUp.Name = "pictFadeInDurationUp";
            this.pictFadeInDurationUp.Size = new System.Drawing.Size(36, 36);
            this.pictFadeInDurationUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictFadeInDurationUp.Tag = "p17";
            this.pictFadeInDurationUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictFadeInDurationUp_MouseDown);
            this.pictFadeInDurationUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictFadeInDurationUp_MouseUp);
            this.pictFadeInDurationUp.EnabledChanged += new System.EventHandler(this.pictFadeInDurationUp_EnabledChanged);
            // 
            // pictFadeInDurationDown
            // 
            this.pictFadeInDurationDown.Location = new System.Drawing.Point(18, 144);
            this.pictFadeInDurationDown.Name = "pictFadeInDurationDown";
            this.pictFadeInDurationDown.Size = new System.Drawing.Size(36, 36);
            this.pictFadeInDurationDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictFadeInDurationDown.Tag = "p16";
            this.pictFadeInDurationDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictFadeInDurationDown_MouseDown);
            this.pictFadeInDurationDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictFadeInDurationDown_MouseUp);
            this.pictFadeInDurationDown.EnabledChanged += new System.EventHandler(this.pictFadeInDurationDown_EnabledChanged);
            // 
            // pnlOverFadeInDuration
            // 
            this.pnlOverFadeInDuration.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlOverFadeInDuration.Location = new System.Drawing.Point(99, 153);
            this.pnlOverFadeInDuration.Name = "pnlOverFadeInDuration";
            this.pnlOverFadeInDuration.Size = new System.Drawing.Size(29, 22);
            // 
            // nmrFadeInDuration
            // 
            this.nmrFadeInDuration.Location = new System.Drawing.Point(57, 153);
            this.nmrFadeInDuration.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.nmrFadeInDuration.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmrFadeInDuration.Name = "nmrFadeInDuration";
            this.nmrFadeInDuration.Size = new System.Drawing.Size(68, 22);
            this.nmrFadeInDuration.TabIndex = 50;
            this.nmrFadeInDuration.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nmrFadeInDuration.GotFocus += new System.EventHandler(this.nmrFadeInDuration_GotFocus);
            this.nmrFadeInDuration.LostFocus += new System.EventHandler(this.nmrFadeInDuration_LostFocus);
            // 
            // chkVibrate
            // 
            this.chkVibrate.Checked = true;
            this.chkVibrate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVibrate.Location = new System.Drawing.Point(150, 200);
            this.chkVibrate.Name = "chkVibrate";
            this.chkVibrate.Size = new System.Drawing.Size(54, 20);
            this.chkVibrate.TabIndex = 37;
            this.chkVibrate.Text = "Vibrate";
            this.chkVibrate.Visible = false;
            this.chkVibrate.CheckedChanged += new System.EventHandler(this.chkVibrate_CheckStateChanged);
            // 
            // lblVibrate
            // 
            this.lblVibrate.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblVibrate.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblVibrate.Location = new System.Drawing.Point(54, 209);
            this.lblVibrate.Name = "lblVibrate";
            this.lblVibrate.Size = new System.Drawing.Size(165, 20);
            this.lblVibrate.TabIndex = 36;
            this.lblVibrate.Tag = "36";
            this.lblVibrate.Text = "Vibrate";
            this.lblVibrate.Click += new System.EventHandler(this.lblVibrate_Click);
            // 
            // pictVibrateTrue
            // 
            this.pictVibrateTrue.Location = new System.Drawing.Point(7, 199);
            this.pictVibrateTrue.Name = "pictVibrateTrue";
            this.pictVibrateTrue.Size = new System.Drawing.Size(38, 37);
            this.pictVibrateTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictVibrateTrue.Click += new System.EventHandler(this.pictVibrateTrue_Click);
            // 
            // pictVibrateFalse
            // 
            this.pictVibrateFalse.Location = new System.Drawing.Point(7, 199);
            this.pictVibrateFalse.Name = "pictVibrateFalse";
            this.pictVibrateFalse.Size = new System.Drawing.Size(38, 37);
            this.pictVibrateFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictVibrateFalse.Visible = false;
            this.pictVibrateFalse.Click += new System.EventHandler(this.pictVibrateFalse_Click);
            // 
            // pictVolUp
            // 
            this.pictVolUp.Location = new System.Drawing.Point(102, 50);
            this.pictVolUp.Name = "pictVolUp";
            this.pictVolUp.Size = new System.Drawing.Size(36, 36);
            this.pictVolUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictVolUp.Tag = "p17";
            this.pictVolUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictVolUp_MouseDown);
            this.pictVolUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictVolUp_MouseUp);
            this.pictVolUp.EnabledChanged += new System.EventHandler(this.pictVolUp_EnabledChanged);
            // 
            // pictVolDown
            // 
            this.pictVolDown.Location = new System.Drawing.Point(18, 50);
            this.pictVolDown.Name = "pictVolDown";
            this.pictVolDown.Size = new System.Drawing.Size(36, 36);
            this.pictVolDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictVolDown.Tag = "p16";
            this.pictVolDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictVolDown_MouseDown);
            this.pictVolDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictVolDown_MouseUp);
            this.pictVolDown.EnabledChanged += new System.EventHandler(this.pictVolDown_EnabledChanged);
            // 
            // lblFadeIn
            // 
            this.lblFadeIn.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblFadeIn.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblFadeIn.Location = new System.Drawing.Point(51, 111);
            this.lblFadeIn.Name = "lblFadeIn";
            this.lblFadeIn.Size = new System.Drawing.Size(168, 20);
            this.lblFadeIn.TabIndex = 21;
            this.lblFadeIn.Tag = "35";
            this.lblFadeIn.Text = "Fade in";
            this.lblFadeIn.Click += new System.EventHandler(this.lblFadeIn_Click);
            // 
            // lblForceVolume
            // 
            this.lblForceVolume.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblForceVolume.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblForceVolume.Location = new System.Drawing.Point(51, 17);
            this.lblForceVolume.Name = "lblForceVolume";
            this.lblForceVolume.Size = new System.Drawing.Size(168, 20);
            this.lblForceVolume.TabIndex = 21;
            this.lblForceVolume.Tag = "34";
            this.lblForceVolume.Text = "Force volume";
            this.lblForceVolume.Click += new System.EventHandler(this.lblForceVolume_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.panel2.Location = new System.Drawing.Point(99, 59);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(29, 24);
            // 
            // pictFadeInFalse
            // 
            this.pictFadeInFalse.Location = new System.Drawing.Point(7, 101);
            this.pictFadeInFalse.Name = "pictFadeInFalse";
            this.pictFadeInFalse.Size = new System.Drawing.Size(38, 37);
            this.pictFadeInFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictFadeInFalse.Visible = false;
            this.pictFadeInFalse.Click += new System.EventHandler(this.pictFadeInFalse_Click);
            // 
            // pictForceVolumeFalse
            // 
            this.pictForceVolumeFalse.Location = new System.Drawing.Point(7, 7);
            this.pictForceVolumeFalse.Name = "pictForceVolumeFalse";
            this.pictForceVolumeFalse.Size = new System.Drawing.Size(38, 37);
            this.pictForceVolumeFalse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictForceVolumeFalse.Visible = false;
            this.pictForceVolumeFalse.Click += new System.EventHandler(this.pictForceVolumeFalse_Click);
            // 
            // pictFadeInTrue
            // 
            this.pictFadeInTrue.Location = new System.Drawing.Point(7, 101);
            this.pictFadeInTrue.Name = "pictFadeInTrue";
            this.pictFadeInTrue.Size = new System.Drawing.Size(38, 37);
            this.pictFadeInTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictFadeInTrue.Click += new System.EventHandler(this.pictFadeInTrue_Click);
            // 
            // pictForceVolumeTrue
            // 
            this.pictForceVolumeTrue.Location = new System.Drawing.Point(7, 7);
            this.pictForceVolumeTrue.Name = "pictForceVolumeTrue";
            this.pictForceVolumeTrue.Size = new System.Drawing.Size(38, 37);
            this.pictForceVolumeTrue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictForceVolumeTrue.Click += new System.EventHandler(this.pictForceVolumeTrue_Click);
            // 
            // chkLabyrinth
            // 
            this.chkLabyrinth.Checked = true;
            this.chkLabyrinth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLabyrinth.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkLabyrinth.Location = new System.Drawing.Point(90, 232);
            this.chkLabyrinth.Name = "chkLabyrinth";
            this.chkLabyrinth.Size = new System.Drawing.Size(129, 20);
            this.chkLabyrinth.TabIndex = 2;
            this.chkLabyrinth.Text = "Show maze";
            this.chkLabyrinth.Visible = false;
            this.chkLabyrinth.CheckedChanged += new System.EventHandler(this.chkLabyrinth_CheckStateChanged);
            // 
            // chkFadeIn
            // 
            this.chkFadeIn.Checked = true;
            this.chkFadeIn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFadeIn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkFadeIn.Location = new System.Drawing.Point(155, 216);
            this.chkFadeIn.Name = "chkFadeIn";
            this.chkFadeIn.Size = new System.Drawing.Size(78, 20);
            this.chkFadeIn.TabIndex = 2;
            this.chkFadeIn.Text = "Fade in";
            this.chkFadeIn.Visible = false;
            this.chkFadeIn.CheckedChanged += new System.EventHandler(this.chkFadeIn_CheckStateChanged);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(3, 212);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(127, 17);
            this.label5.Text = "Snooze time (sec.):";
            this.label5.Visible = false;
            // 
            // nmrMaxVolume
            // 
            this.nmrMaxVolume.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.nmrMaxVolume.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nmrMaxVolume.Location = new System.Drawing.Point(57, 59);
            this.nmrMaxVolume.Name = "nmrMaxVolume";
            this.nmrMaxVolume.Size = new System.Drawing.Size(68, 24);
            this.nmrMaxVolume.TabIndex = 1;
            this.nmrMaxVolume.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nmrMaxVolume.GotFocus += new System.EventHandler(this.nmrMaxVolume_GotFocus);
            this.nmrMaxVolume.LostFocus += new System.EventHandler(this.nmrMaxVolume_LostFocus);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(120, 223);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 17);
            this.label4.Text = "Max. volume:";
            this.label4.Visible = false;
            // 
            // chkConfirm
            // 
            this.chkConfirm.Checked = true;
            this.chkConfirm.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkConfirm.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkConfirm.Location = new System.Drawing.Point(7, 213);
            this.chkConfirm.Name = "chkConfirm";
            this.chkConfirm.Size = new System.Drawing.Size(175, 20);
            this.chkConfirm.TabIndex = 8;
            this.chkConfirm.Text = "Confirm closing of alarm";
            this.chkConfirm.Visible = false;
            this.chkConfirm.CheckedChanged += new System.EventHandler(this.chkConfirm_CheckStateChanged);
            // 
            // chkForceVolume
            // 
            this.chkForceVolume.Checked = true;
            this.chkForceVolume.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkForceVolume.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.chkForceVolume.Location = new System.Drawing.Point(54, 216);
            this.chkForceVolume.Name = "chkForceVolume";
            this.chkForceVolume.Size = new System.Drawing.Size(175, 28);
            this.chkForceVolume.TabIndex = 5;
            this.chkForceVolume.Text = "Force volume (even if muted)";
            this.chkForceVolume.Visible = false;
            this.chkForceVolume.CheckedChanged += new System.EventHandler(this.chkForceVolume_CheckStateChanged);
            // 
            // tabRepeat
            // 
            this.tabRepeat.AutoScroll = true;
            this.tabRepeat.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.tabRepeat.Controls.Add(this.pictAutoSnoozeUp);
            this.tabRepeat.Controls.Add(this.pictAutoSnoozeDown);
            this.tabRepeat.Controls.Add(this.lblAutoSnooze);
            this.tabRepeat.Controls.Add(this.pictRepMinUp);
            this.tabRepeat.Controls.Add(this.pictRepTimesUp);
            this.tabRepeat.Controls.Add(this.pictRepTimesDown);
            this.tabRepeat.Controls.Add(this.pictRepMinDown);
            this.tabRepeat.Controls.Add(this.pnlOverAutoSnooze);
            this.tabRepeat.Controls.Add(this.panel4);
            this.tabRepeat.Controls.Add(this.panel1);
            this.tabRepeat.Controls.Add(this.lblInfinite3);
            this.tabRepeat.Controls.Add(this.lblInfinite2);
            this.tabRepeat.Controls.Add(this.lblInfinite1);
            this.tabRepeat.Controls.Add(this.lblRepeatTimes);
            this.tabRepeat.Controls.Add(this.lblRepeatMinutes);
            this.tabRepeat.Controls.Add(this.nmrRepeatTimes);
            this.tabRepeat.Controls.Add(this.nmrRepeatMinutes);
            this.tabRepeat.Controls.Add(this.nmrAutoSnooze);
            this.tabRepeat.Location = new System.Drawing.Point(0, 0);
            this.tabRepeat.Name = "tabRepeat";
            this.tabRepeat.Size = new System.Drawing.Size(232, 260);
            this.tabRepeat.Tag = "";
            this.tabRepeat.Text = "Repeat";
            // 
            // pictAutoSnoozeUp
            // 
            this.pictAutoSnoozeUp.Location = new System.Drawing.Point(100, 27);
            this.pictAutoSnoozeUp.Name = "pictAutoSnoozeUp";
            this.pictAutoSnoozeUp.Size = new System.Drawing.Size(36, 36);
            this.pictAutoSnoozeUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictAutoSnoozeUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictAutoSnoozeUp_MouseDown);
            this.pictAutoSnoozeUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictAutoSnoozeUp_MouseUp);
            // 
            // pictAutoSnoozeDown
            // 
            this.pictAutoSnoozeDown.Location = new System.Drawing.Point(16, 27);
            this.pictAutoSnoozeDown.Name = "pictAutoSnoozeDown";
            this.pictAutoSnoozeDown.Size = new System.Drawing.Size(36, 36);
            this.pictAutoSnoozeDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictAutoSnoozeDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictAutoSnoozeDown_MouseDown);
            this.pictAutoSnoozeDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictAutoSnoozeDown_MouseUp);
            // 
            // lblAutoSnooze
            // 
            this.lblAutoSnooze.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblAutoSnooze.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblAutoSnooze.Location = new System.Drawing.Point(7, 4);
            this.lblAutoSnooze.Name = "lblAutoSnooze";
            this.lblAutoSnooze.Size = new System.Drawing.Size(212, 20);
            this.lblAutoSnooze.Tag = "96";
            this.lblAutoSnooze.Text = "Auto-Snooze after x secs:";
            // 
            // pictRepMinUp
            // 
            this.pictRepMinUp.Location = new System.Drawing.Point(100, 194);
            this.pictRepMinUp.Name = "pictRepMinUp";
            this.pictRepMinUp.Size = new System.Drawing.Size(36, 36);
            this.pictRepMinUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictRepMinUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictRepMinUp_MouseDown);
            this.pictRepMinUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictRepMinUp_MouseUp);
            // 
            // pictRepTimesUp
            // 
            this.pictRepTimesUp.Location = new System.Drawing.Point(100, 112);
            this.pictRepTimesUp.Name = "pictRepTimesUp";
            this.pictRepTimesUp.Size = new System.Drawing.Size(36, 36);
            this.pictRepTimesUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictRepTimesUp.Click += new System.EventHandler(this.pictRepTimesUp_Click);
            this.pictRepTimesUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictRepTimesUp_MouseDown);
            this.pictRepTimesUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictRepTimesUp_MouseUp);
            // 
            // pictRepTimesDown
            // 
            this.pictRepTimesDown.Location = new System.Drawing.Point(16, 112);
            this.pictRepTimesDown.Name = "pictRepTimesDown";
            this.pictRepTimesDown.Size = new System.Drawing.Size(36, 36);
            this.pictRepTimesDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictRepTimesDown.Click += new System.EventHandler(this.pictRepTimesDown_Click);
            this.pictRepTimesDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictRepTimesDown_MouseDown);
            this.pictRepTimesDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictRepTimesDown_MouseUp);
            // 
            // pictRepMinDown
            // 
            this.pictRepMinDown.Location = new System.Drawing.Point(16, 194);
            this.pictRepMinDown.Name = "pictRepMinDown";
            this.pictRepMinDown.Size = new System.Drawing.Size(36, 36);
            this.pictRepMinDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictRepMinDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictRepMinDown_MouseDown);
            this.pictRepMinDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictRepMinDown_MouseUp);
            // 
            // pnlOverAutoSnooze
            // 
            this.pnlOverAutoSnooze.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.pnlOverAutoSnooze.Location = new System.Drawing.Point(94, 34);
            this.pnlOverAutoSnooze.Name = "pnlOverAutoSnooze";
            this.pnlOverAutoSnooze.Size = new System.Drawing.Size(29, 24);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.panel4.Location = new System.Drawing.Point(94, 120);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(29, 24);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(48)))), ((int)(((byte)(41)))));
            this.panel1.Location = new System.Drawing.Point(94, 202);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(29, 24);
            // 
            // lblInfinite3
            // 
            this.lblInfinite3.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblInfinite3.Location = new System.Drawing.Point(7, 66);
            this.lblInfinite3.Name = "lblInfinite3";
            this.lblInfinite3.Size = new System.Drawing.Size(212, 20);
            this.lblInfinite3.Tag = "97";
            this.lblInfinite3.Text = "(0: disable auto-snooze)";
            // 
            // lblInfinite2
            // 
            this.lblInfinite2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblInfinite2.Location = new System.Drawing.Point(7, 151);
            this.lblInfinite2.Name = "lblInfinite2";
            this.lblInfinite2.Size = new System.Drawing.Size(140, 20);
            this.lblInfinite2.Tag = "38";
            this.lblInfinite2.Text = "(0: no limit)";
            this.lblInfinite2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblInfinite1
            // 
            this.lblInfinite1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblInfinite1.Location = new System.Drawing.Point(7, 233);
            this.lblInfinite1.Name = "lblInfinite1";
            this.lblInfinite1.Size = new System.Drawing.Size(140, 20);
            this.lblInfinite1.Tag = "38";
            this.lblInfinite1.Text = "(0: no limit)";
            this.lblInfinite1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblRepeatTimes
            // 
            this.lblRepeatTimes.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblRepeatTimes.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblRepeatTimes.Location = new System.Drawing.Point(7, 89);
            this.lblRepeatTimes.Name = "lblRepeatTimes";
            this.lblRepeatTimes.Size = new System.Drawing.Size(212, 20);
            this.lblRepeatTimes.Tag = "39";
            this.lblRepeatTimes.Text = "Repeat alarm x times:";
            // 
            // lblRepeatMinutes
            // 
            this.lblRepeatMinutes.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblRepeatMinutes.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblRepeatMinutes.Location = new System.Drawing.Point(7, 171);
            this.lblRepeatMinutes.Name = "lblRepeatMinutes";
            this.lblRepeatMinutes.Size = new System.Drawing.Size(220, 20);
            this.lblRepeatMinutes.Tag = "37";
            this.lblRepeatMinutes.Text = "Close alarm after x min.:";
            // 
            // nmrRepeatTimes
            // 
            this.nmrRepeatTimes.Location = new System.Drawing.Point(58, 120);
            this.nmrRepeatTimes.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nmrRepeatTimes.Name = "nmrRepeatTimes";
            this.nmrRepeatTimes.Size = new System.Drawing.Size(62, 22);
            this.nmrRepeatTimes.TabIndex = 1;
            this.nmrRepeatTimes.GotFocus += new System.EventHandler(this.nmrRepeatTimes_GotFocus);
            this.nmrRepeatTimes.LostFocus += new System.EventHandler(this.nmrRepeatTimes_LostFocus);
            // 
            // nmrRepeatMinutes
            // 
            this.nmrRepeatMinutes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.nmrRepeatMinutes.Location = new System.Drawing.Point(58, 202);
            this.nmrRepeatMinutes.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.nmrRepeatMinutes.Name = "nmrRepeatMinutes";
            this.nmrRepeatMinutes.Size = new System.Drawing.Size(62, 22);
            this.nmrRepeatMinutes.TabIndex = 0;
            this.nmrRepeatMinutes.GotFocus += new System.EventHandler(this.nmrRepeatMinutes_GotFocus);
            this.nmrRepeatMinutes.LostFocus += new System.EventHandler(this.nmrRepeatMinutes_LostFocus);
            // 
            // nmrAutoSnooze
            // 
            this.nmrAutoSnooze.Location = new System.Drawing.Point(58, 35);
            this.nmrAutoSnooze.Maximum = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            this.nmrAutoSnooze.Name = "nmrAutoSnooze";
            this.nmrAutoSnooze.Size = new System.Drawing.Size(62, 22);
            this.nmrAutoSnooze.TabIndex = 13;
            this.nmrAutoSnooze.GotFocus += new System.EventHandler(this.nmrAutoSnooze_GotFocus);
            this.nmrAutoSnooze.LostFocus += new System.EventHandler(this.nmrAutoSnooze_LostFocus);
            // 
            // pictLeft
            // 
            this.pictLeft.Location = new System.Drawing.Point(0, 0);
            this.pictLeft.Name = "pictLeft";
            this.pictLeft.Size = new System.Drawing.Size(36, 36);
            this.pictLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictLeft.Click += new System.EventHandler(this.pictLeft_Click);
            this.pictLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictLeft_MouseDown);
            this.pictLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictLeft_MouseUp);
            // 
            // pictRight
            // 
            this.pictRight.Location = new System.Drawing.Point(204, 0);
            this.pictRight.Name = "pictRight";
            this.pictRight.Size = new System.Drawing.Size(36, 36);
            this.pictRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictRight.Click += new System.EventHandler(this.pictRight_Click);
            this.pictRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictRight_MouseDown);
            this.pictRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictRight_MouseUp);
            // 
            // pictCancel
            // 
            this.pictCancel.Location = new System.Drawing.Point(36, 0);
            this.pictCancel.Name = "pictCancel";
            this.pictCancel.Size = new System.Drawing.Size(84, 36);
            this.pictCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictCancel.Click += new System.EventHandler(this.pictCancel_Click);
            this.pictCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictCancel_MouseDown);
            this.pictCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictCancel_MouseUp);
            // 
            // pictOK
            // 
            this.pictOK.Location = new System.Drawing.Point(120, 0);
            this.pictOK.Name = "pictOK";
            this.pictOK.Size = new System.Drawing.Size(84, 36);
            this.pictOK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictOK.Click += new System.EventHandler(this.pictOK_Click);
            this.pictOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictOK_MouseDown);
            this.pictOK.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictOK_MouseUp);
            // 
            // sipKeyboard
            // 
            this.sipKeyboard.EnabledChanged += new System.EventHandler(this.sipKeyboard_EnabledChanged);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.pictLeft);
            this.pnlButtons.Controls.Add(this.pictRight);
            this.pnlButtons.Controls.Add(this.pictCancel);
            this.pnlButtons.Controls.Add(this.pictOK);
            this.pnlButtons.Location = new System.Drawing.Point(0, 258);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(240, 36);
            // 
            // tmrUpDown
            // 
            this.tmrUpDown.Interval = 800;
            this.tmrUpDown.Tick += new System.EventHandler(this.tmrUpDown_Tick);
            // 
            // frmAddAlarm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.tabPages);
            this.MinimizeBox = false;
            this.Name = "frmAddAlarm";
            this.Text = "G-Alarm: New Alarm";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAddAlarm_Closing);
            this.tabPages.ResumeLayout(false);
            this.tabTime.ResumeLayout(false);
            this.tabDate.ResumeLayout(false);
            this.pnlDateOnce.ResumeLayout(false);
            this.pnlPattern.ResumeLayout(false);
            this.pnlWorkdays.ResumeLayout(false);
            this.pnlWeekdays.ResumeLayout(false);
            this.tabPlaylist.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.pnlSnoozeDecrease.ResumeLayout(false);
            this.pnlSnoozeRandom.ResumeLayout(false);
            this.pnlSnoozeNormal.ResumeLayout(false);
            this.tabMaze.ResumeLayout(false);
            this.tabOptions.ResumeLayout(false);
            this.tabRepeat.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
