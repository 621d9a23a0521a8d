namespace GAlarm
{
	partial class frmAlarm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer tmrClose;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tmrClose = new System.Windows.Forms.Timer();
			this.tmrPowerState = new System.Windows.Forms.Timer();
			this.pictSnooze = new System.Windows.Forms.PictureBox();
			this.cntSnooze = new System.Windows.Forms.ContextMenu();
			this.mnuSnooze5 = new System.Windows.Forms.MenuItem();
			this.mnuSnooze10 = new System.Windows.Forms.MenuItem();
			this.mnuSnooze15 = new System.Windows.Forms.MenuItem();
			this.mnuSnooze20 = new System.Windows.Forms.MenuItem();
			this.mnuSnooze30 = new System.Windows.Forms.MenuItem();
			this.mnuSnooze45 = new System.Windows.Forms.MenuItem();
			this.mnuSnooze60 = new System.Windows.Forms.MenuItem();
			this.pictClose = new System.Windows.Forms.PictureBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblClock = new System.Windows.Forms.Label();
			this.tmrClock = new System.Windows.Forms.Timer();
			this.lblSnooze = new System.Windows.Forms.Label();
			this.tmrLabyrinth = new System.Windows.Forms.Timer();
			this.pictNextSong = new System.Windows.Forms.PictureBox();
			this.tmrVibrate = new System.Windows.Forms.Timer();
			this.pnlAlBackground = new System.Windows.Forms.Panel();
			this.lblCurrentSong = new System.Windows.Forms.Label();
			this.pnlMath = new System.Windows.Forms.Panel();
			this.pictMath2 = new System.Windows.Forms.PictureBox();
			this.pictMath4 = new System.Windows.Forms.PictureBox();
			this.pictMath3 = new System.Windows.Forms.PictureBox();
			this.pictMath1 = new System.Windows.Forms.PictureBox();
			this.lblQuestion = new System.Windows.Forms.Label();
			this.tmrContextMenu = new System.Windows.Forms.Timer();
			this.tmrSensorDisabled = new System.Windows.Forms.Timer();
			this.tmrShowNextMaze = new System.Windows.Forms.Timer();
			this.lblClock2 = new System.Windows.Forms.Label();
			this.pnlAlBackground.SuspendLayout();
			this.pnlMath.SuspendLayout();
			this.SuspendLayout();
			// 
			// tmrClose
			// 
			this.tmrClose.Tick += new System.EventHandler(this.tmrClose_Tick);
			// 
			// tmrPowerState
			// 
			this.tmrPowerState.Interval = 9000;
			this.tmrPowerState.Tick += new System.EventHandler(this.tmrPowerState_Tick);
			// 
			// pictSnooze
			// 
			this.pictSnooze.Location = new System.Drawing.Point(15, 159);
			this.pictSnooze.Name = "pictSnooze";
			this.pictSnooze.Size = new System.Drawing.Size(214, 139);
			this.pictSnooze.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictSnooze.Tag = "p13";
			this.pictSnooze.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnooze_MouseUp);
			this.pictSnooze.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnooze_MouseDown);
			// 
			// cntSnooze
			// 
			this.cntSnooze.MenuItems.Add(this.mnuSnooze5);
			this.cntSnooze.MenuItems.Add(this.mnuSnooze10);
			this.cntSnooze.MenuItems.Add(this.mnuSnooze15);
			this.cntSnooze.MenuItems.Add(this.mnuSnooze20);
			this.cntSnooze.MenuItems.Add(this.mnuSnooze30);
			this.cntSnooze.MenuItems.Add(this.mnuSnooze45);
			this.cntSnooze.MenuItems.Add(this.mnuSnooze60);
			// 
			// mnuSnooze5
			// 
			this.mnuSnooze5.Text = "5 min.";
			this.mnuSnooze5.Click += new System.EventHandler(this.mnuSnooze5_Click);
			// 
			// mnuSnooze10
			// 
			this.mnuSnooze10.Text = "10 min.";
			this.mnuSnooze10.Click += new System.EventHandler(this.mnuSnooze10_Click);
			// 
			// mnuSnooze15
			// 
			this.mnuSnooze15.Text = "15 min.";
			this.mnuSnooze15.Click += new System.EventHandler(this.mnuSnooze15_Click);
			// 
			// mnuSnooze20
			// 
			this.mnuSnooze20.Text = "20 min.";
			this.mnuSnooze20.Click += new System.EventHandler(this.mnuSnooze20_Click);
			// 
			// mnuSnooze30
			// 
			this.mnuSnooze30.Text = "30 min.";
			this.mnuSnooze30.Click += new System.EventHandler(this.mnuSnooze30_Click);
			// 
			// mnuSnooze45
			// 
			this.mnuSnooze45.Text = "45 min.";
			this.mnuSnooze45.Click += new System.EventHandler(this.mnuSnooze45_Click);
			// 
			// mnuSnooze60
			// 
			this.mnuSnooze60.Text = "60 min.";
			this.mnuSnooze60.Click += new System.EventHandler(this.mnuSnooze60_Click);
			// 
			// pictClose
			// 
			this.pictClose.Location = new System.Drawing.Point(15, 113);
			this.pictClose.Name = "pictClose";
			this.pictClose.Size = new System.Drawing.Size(160, 39);
			this.pictClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictClose.Tag = "p11";
			this.pictClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictClose_MouseUp);
			this.pictClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictClose_MouseDown);
			this.pictClose.Click += new System.EventHandler(this.pictClose_Click);
			// 
			// lblDescription
			// 
			this.lblDescription.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.lblDescription.ForeColor = System.Drawing.Color.White;
			this.lblDescription.Location = new System.Drawing.Point(-1, 56);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(240, 30);
			this.lblDescription.Text = "New Alarm";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblClock
			// 
			this.lblClock.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
			this.lblClock.ForeColor = System.Drawing.Color.White;
			this.lblClock.Location = new System.Drawing.Point(2, 9);
			this.lblClock.Name = "lblClock";
			this.lblClock.Size = new System.Drawing.Size(240, 47);
			this.lblClock.Text = "23:23:23";
			this.lblClock.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// tmrClock
			// 
			this.tmrClock.Enabled = true;
			this.tmrClock.Interval = 1000;
			this.tmrClock.Tick += new System.EventHandler(this.tmrClock_Tick);
			// 
			// lblSnooze
			// 
			this.lblSnooze.ForeColor = System.Drawing.Color.White;
			this.lblSnooze.Location = new System.Drawing.Point(15, 86);
			this.lblSnooze.Name = "lblSnooze";
			this.lblSnooze.Size = new System.Drawing.Size(214, 20);
			this.lblSnooze.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// tmrLabyrinth
			// 
			this.tmrLabyrinth.Interval = 50;
			this.tmrLabyrinth.Tick += new System.EventHandler(this.tmrLabyrinth_Tick);
			// 
			// pictNextSong
			// 
			this.pictNextSong.Location = new System.Drawing.Point(175, 113);
			this.pictNextSong.Name = "pictNextSong";
			this.pictNextSong.Size = new System.Drawing.Size(54, 39);
			this.pictNextSong.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictNextSong.Tag = "p12";
			this.pictNextSong.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictNextSong_MouseUp);
			this.pictNextSong.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictNextSong_MouseDown);
			this.pictNextSong.Click += new System.EventHandler(this.pictNextSong_Click);
			// 
			// tmrVibrate
			// 
			this.tmrVibrate.Interval = 4000;
			this.tmrVibrate.Tick += new System.EventHandler(this.tmrVibrate_Tick);
			// 
			// pnlAlBackground
			// 
			this.pnlAlBackground.BackColor = System.Drawing.Color.Black;
			this.pnlAlBackground.Controls.Add(this.lblCurrentSong);
			this.pnlAlBackground.Controls.Add(this.lblClock);
			this.pnlAlBackground.Controls.Add(this.pictNextSong);
			this.pnlAlBackground.Controls.Add(this.pictSnooze);
			this.pnlAlBackground.Controls.Add(this.lblSnooze);
			this.pnlAlBackground.Controls.Add(this.pictClose);
			this.pnlAlBackground.Controls.Add(this.lblDescription);
			this.pnlAlBackground.Location = new System.Drawing.Point(0, 0);
			this.pnlAlBackground.Name = "pnlAlBackground";
			this.pnlAlBackground.Size = new System.Drawing.Size(240, 320);
			// 
			// lblCurrentSong
			// 
			this.lblCurrentSong.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblCurrentSong.Location = new System.Drawing.Point(0, 305);
			this.lblCurrentSong.Name = "lblCurrentSong";
			this.lblCurrentSong.Size = new System.Drawing.Size(240, 15);
			// 
			// pnlMath
			// 
			this.pnlMath.BackColor = System.Drawing.Color.Black;
			this.pnlMath.Controls.Add(this.lblClock2);
			this.pnlMath.Controls.Add(this.pictMath2);
			this.pnlMath.Controls.Add(this.pictMath4);
			this.pnlMath.Controls.Add(this.pictMath3);
			this.pnlMath.Controls.Add(this.pictMath1);
			this.pnlMath.Controls.Add(this.lblQuestion);
			this.pnlMath.Location = new System.Drawing.Point(0, 0);
			this.pnlMath.Name = "pnlMath";
			this.pnlMath.Size = new System.Drawing.Size(240, 320);
			this.pnlMath.Visible = false;
			// 
			// pictMath2
			// 
			this.pictMath2.Location = new System.Drawing.Point(120, 143);
			this.pictMath2.Name = "pictMath2";
			this.pictMath2.Size = new System.Drawing.Size(80, 80);
			this.pictMath2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictMath2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMath2_MouseUp);
			this.pictMath2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMath2_MouseDown);
			// 
			// pictMath4
			// 
			this.pictMath4.Location = new System.Drawing.Point(120, 223);
			this.pictMath4.Name = "pictMath4";
			this.pictMath4.Size = new System.Drawing.Size(80, 80);
			this.pictMath4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictMath4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMath4_MouseUp);
			this.pictMath4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMath4_MouseDown);
			// 
			// pictMath3
			// 
			this.pictMath3.Location = new System.Drawing.Point(40, 223);
			this.pictMath3.Name = "pictMath3";
			this.pictMath3.Size = new System.Drawing.Size(80, 80);
			this.pictMath3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictMath3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMath3_MouseUp);
			this.pictMath3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMath3_MouseDown);
			// 
			// pictMath1
			// 
			this.pictMath1.Location = new System.Drawing.Point(40, 143);
			this.pictMath1.Name = "pictMath1";
			this.pictMath1.Size = new System.Drawing.Size(80, 80);
			this.pictMath1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictMath1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMath1_MouseUp);
			this.pictMath1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMath1_MouseDown);
			// 
			// lblQuestion
			// 
			this.lblQuestion.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Bold);
			this.lblQuestion.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblQuestion.Location = new System.Drawing.Point(0, 56);
			this.lblQuestion.Name = "lblQuestion";
			this.lblQuestion.Size = new System.Drawing.Size(240, 76);
			this.lblQuestion.Text = "312 / 412";
			this.lblQuestion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// tmrContextMenu
			// 
			this.tmrContextMenu.Interval = 800;
			this.tmrContextMenu.Tick += new System.EventHandler(this.tmrContextMenu_Tick);
			// 
			// tmrSensorDisabled
			// 
			this.tmrSensorDisabled.Enabled = true;
			this.tmrSensorDisabled.Interval = 5000;
			this.tmrSensorDisabled.Tick += new System.EventHandler(this.tmrSensorDisabled_Tick);
			// 
			// tmrShowNextMaze
			// 
			this.tmrShowNextMaze.Interval = 1;
			this.tmrShowNextMaze.Tick += new System.EventHandler(this.tmrShowNextMaze_Tick);
			// 
			// lblClock2
			// 
			this.lblClock2.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
			this.lblClock2.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblClock2.Location = new System.Drawing.Point(0, 12);
			this.lblClock2.Name = "lblClock2";
			this.lblClock2.Size = new System.Drawing.Size(239, 44);
			this.lblClock2.Text = "23:23:23";
			this.lblClock2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// frmAlarm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.pnlMath);
			this.Controls.Add(this.pnlAlBackground);
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimizeBox = false;
			this.Name = "frmAlarm";
			this.Text = "G-Alarm";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closed += new System.EventHandler(this.frmAlarm_Closed);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmAlarm_MouseUp);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAlarm_Closing);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmAlarm_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmAlarm_MouseDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmAlarm_KeyUp);
			this.GotFocus += new System.EventHandler(this.frmAlarm_GotFocus);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmAlarm_KeyDown);
			this.Activated += new System.EventHandler(this.frmAlarm_Activated);
			this.pnlAlBackground.ResumeLayout(false);
			this.pnlMath.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Timer tmrPowerState;
		private System.Windows.Forms.PictureBox pictSnooze;
		private System.Windows.Forms.PictureBox pictClose;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblClock;
		private System.Windows.Forms.Timer tmrClock;
		private System.Windows.Forms.Label lblSnooze;
		private System.Windows.Forms.Timer tmrLabyrinth;
		private System.Windows.Forms.PictureBox pictNextSong;
		private System.Windows.Forms.Timer tmrVibrate;
		private System.Windows.Forms.Panel pnlAlBackground;
		private System.Windows.Forms.ContextMenu cntSnooze;
		private System.Windows.Forms.MenuItem mnuSnooze5;
		private System.Windows.Forms.MenuItem mnuSnooze10;
		private System.Windows.Forms.MenuItem mnuSnooze15;
		private System.Windows.Forms.MenuItem mnuSnooze20;
		private System.Windows.Forms.MenuItem mnuSnooze30;
		private System.Windows.Forms.MenuItem mnuSnooze45;
		private System.Windows.Forms.MenuItem mnuSnooze60;
		private System.Windows.Forms.Label lblCurrentSong;
		private System.Windows.Forms.Timer tmrContextMenu;
		private System.Windows.Forms.Timer tmrSensorDisabled;
		private System.Windows.Forms.Timer tmrShowNextMaze;
		private System.Windows.Forms.Panel pnlMath;
		private System.Windows.Forms.Label lblQuestion;
		private System.Windows.Forms.PictureBox pictMath2;
		private System.Windows.Forms.PictureBox pictMath4;
		private System.Windows.Forms.PictureBox pictMath3;
		private System.Windows.Forms.PictureBox pictMath1;
		private System.Windows.Forms.Label lblClock2;
	}
}
