/*
 * Runs the full-screen alarm: it plays the alarm's playlist through SoundPlayer and lets the user
 * snooze or close, optionally only after solving a tilt maze or an arithmetic question. The
 * constructor either launches a configured program and closes, or builds the skinned screen, sets
 * volume and fade-in, and starts vibration and the first quiz. The one-second tmrClock_Tick then
 * drives first playback, the snooze countdown and wakeup, auto-snooze, auto-close, backlight
 * timeout, light muting and fade-in. Snooze and close requests from buttons, keys, calls, sensors
 * and timers go through the snooze press handlers or CloseAlarm. A confirmation quiz records the
 * pending action, and EndLabyrinth completes it once the quiz is solved.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Sensors;
using ScreenOrientation = Sensors.ScreenOrientation;
using System.ComponentModel;

namespace GAlarm
{
    public class frmAlarm : Form
    {
        #region "Imports"
        [DllImport("mfp.dll", SetLastError = true)]
        private static extern int GetSystemVolume();
        [DllImport("mfp.dll", SetLastError = true)]
        private static extern void SetSystemVolume(int i);
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern Boolean SetForegroundWindow(IntPtr hWnd);
        [DllImport("Coredll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        #endregion

        #region "Globals"
        /// <summary>
        /// A plain pair of doubles for the ball's position and velocity in screen pixels. As a
        /// struct it is copied on assignment, so changing a copy does not change myBall.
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
                return string.Format("X={0} Y={1}", this.X, this.Y);
            }

        }

        /// <summary>
        /// Value type. ApplyDevicePhysics receives a copy, changes it and returns it.
        /// ApplyScreenBounds writes to the myBall field directly and returns it, and callers assign
        /// the result back to myBall.
        /// </summary>
        private struct Ball
        {
            public int Radius;
            public Vector2D Position;
            public Vector2D Velocity;
        }

        /// <summary>
        /// The point where the snooze button was pressed. After a long press, tmrContextMenu_Tick
        /// opens the snooze-length menu here.
        /// </summary>
        private Point SnoozePoint = new Point();
        //Control Variables
        private int MazesShown = 0;
        /// <summary>
        /// Starts at -1, so the first decreasing snooze raises it to 0 and applies no reduction.
        /// Each later snooze adds one more reduction step.
        /// </summary>
        private int DecreaseSteps = -1;
        private int TaskHeight;
        private bool IgnoreFocus;
        private bool IsFocused;
        /// <summary>
        /// RunStart and RunSeconds measure how long the alarm has rung, for the RepeatMinutes
        /// auto-close. Snooze restarts RunStart unless DontResetAutoClose is set.
        /// </summary>
        private DateTime RunStart = Functions.Now();
        private long RunSeconds = 0;
        /// <summary>
        /// Running total of all snooze lengths. It is subtracted from the elapsed time so that
        /// snoozed periods do not count towards RepeatMinutes.
        /// </summary>
        private TimeSpan SnoozeTimeSpan = new TimeSpan(0, 0, 0);
        /// <summary>
        /// Volumes and mode captured before ForceVolume overrides them. -1 means the value was not
        /// captured, and CloseAlarm and Snooze then skip restoring it.
        /// </summary>
        private long StartVolume = -1;
        private int StartRingerVolume = -1;
        private int StartMode = -1;
        /// <summary>
        /// Number of times the alarm has rung. It starts at 1 and rises on each snooze wakeup; once
        /// it reaches nAlarm.RepeatTimes, Snooze closes the alarm instead.
        /// </summary>
        private long RunTimes = 1;
        /// <summary>
        /// Seconds left before tmrClock_Tick turns the display off. Most user actions reset it to
        /// Variables.BacklightOffSec.
        /// </summary>
        private int BacklightOff = 0;

        //Sensor
        private IGSensor mySensor = null;
        private ILightSensor LightSensor = null;
        /// <summary>
        /// Light-sensor ticks still to skip. While the value is 0 or more, a tick only records the
        /// reading and counts down, so 0 skips one tick and 2 skips three.
        /// </summary>
        private int LightSensorWait = 0;

        //Key Control
        private bool KeyHoldDown = false;
        private int myLastPaint = Environment.TickCount;
        private int MoveSpeed = 1;
        private int MaxMoveSpeed = 20;
        private Keys keyCode = Keys.Cancel;
        /// <summary>
        /// Counts repeats while a volume button is held. Each tmrUpDown tick changes the volume by
        /// tmrPower^1.1 rounded, so counts 0 to 5 give steps of 0, 1, 2, 3, 5 and 6.
        /// </summary>
        private double tmrPower = 0;

        //Sound files
        private SoundPlayer SndPlayer = new SoundPlayer();
        /// <summary>
        /// Power requirement that keeps WAV1: at full power while the alarm sounds. IntPtr.Zero
        /// means none is held.
        /// </summary>
        private IntPtr WavStateHandle = IntPtr.Zero;
        private Thread vibThr = null;

        //Snooze
        private static DateTime vibStartTime = Functions.Now();
        private static TimeSpan vibTimeSpan = new TimeSpan(0, 0, 0);
        private static bool TimerVibrate = false;
        /// <summary>
        /// Set only around an auto-snooze, so that Snooze keeps RunStart and RepeatMinutes counts
        /// across automatic snoozes.
        /// </summary>
        private bool DontResetAutoClose = false;

        //Skin data (buttons)
        private SkinBmp imgSnooze = new SkinBmp(),
            imgStop = new SkinBmp(),
            imgMinimize = new SkinBmp(),
            imgNext = new SkinBmp(),
            imgPrev = new SkinBmp(),
            imgPlay = new SkinBmp(),
            imgVolD = new SkinBmp(),
            imgVolU = new SkinBmp(),
            imgMediaUp = new SkinBmp(),
            imgMediaDown = new SkinBmp(),
            imgMediaText = new SkinBmp(),
            imgMath1 = new SkinBmp(),
            imgMath2 = new SkinBmp(),
            imgMath3 = new SkinBmp(),
            imgMath4 = new SkinBmp(),
            imgMathTask = new SkinBmp(),
            imgMazeMathTime = new SkinBmp(),
            imgAlarmTime = new SkinBmp(),
            imgMazeMathBack = new SkinBmp();
        private Bitmap imgWrongMaths = null;

        //Play control
        private int FadeActVol = 0;

        //Alarm Object
        private Alarm nAlarm = null;

        //Closeing and muting
        private bool HasClosed = false;
        private bool SaveToClose = false;

        //Labyrinth
        private bool IsLabyrinth = false;
        private ArrayList BallPositions = new ArrayList();
        private ArrayList MazeImages = new ArrayList();
        private ArrayList TextureImages = new ArrayList();
        /// <summary>
        /// -1 lets the first NextMaze draw any of the mazes.
        /// </summary>
        private int CurrentMaze = -1;
        /// <summary>
        /// Pixels per metre of the display, computed on the first maze frame. 0 means the value is
        /// not known yet.
        /// </summary>
        private double myDPM = 0;
        private Bitmap myBackBuffer = null;
        private Graphics myBackBufferGraphics = null;
        private Image BallImage = null;
        private Bitmap LabyrinthImg = null;
        Bitmap LabyrinthTxt = null;
        private Ball myBall = new Ball();
        private Rectangle FullArea = new Rectangle();
        /// <summary>
        /// Snooze length in seconds. While snoozing, tmrClock_Tick rewrites it every second with
        /// the seconds left until SnoozeEnd.
        /// </summary>
        private long SnoozeTime;
        private DateTime SnoozeEnd;
        private bool BallPress = false;
        /// <summary>
        /// Seconds left before the alarm snoozes itself. It counts down once per tmrClock tick
        /// while the alarm rings.
        /// </summary>
        private int AutoSnooze = 0;

        //Animations
        private int FadeInDurationEvery = 1;
        private long FadeInDurationCount = 0;
        private int FadeInSteps = 1;
        private double Bright = 0, BrightOld = 0;

        //Mathematics
        private double MathDifficulty = 0.5;

        //Sensor data
        private ScreenOrientation[] ScrOrient = new ScreenOrientation[3];
        private int ScrOrientSample = 0;
        /// <summary>
        /// Ring buffer of the last ten accelerometer magnitudes, averaged for shake detection.
        /// </summary>
        private double[] ShakeG = new double[10];
        private int ShakeGmyCurrentSample = 0;

        //Confirmation text
        private int VolumeControl = -1;
        /// <summary>
        /// True while the quiz confirms a close or snooze rather than serving as a wake-up task.
        /// The time area then shows the back image, and tapping it cancels the quiz.
        /// </summary>
        private bool IsConfirmation = false;

        //Decide what is tested by the user
        private struct Globals
        {
            public string Time;
            public string MazeTime;
            public Bitmap MazeTimeBmp;
            public bool CloseAfterQuiz;
            public bool SnoozeAfterQuiz;
        }
        private Globals alGlobals = new Globals();

        //Timer behavior
        private bool TimerSnooze = false;
        private bool TimerBacklightOffSec = false;
        private bool TimerAutoSnooze = false;
        private bool TimerFadeIn = false;
        private bool TimerMediaUpDown = false;
        private bool TimerPlay = true;
        private bool TimerForcePlay = false;
        private bool VolU = false;
        private bool VolD = false;
        /// <summary>
        /// Delay restored to tmrUpDown when a volume button is released. Repeats then switch to 100
        /// ms once the button is held again.
        /// </summary>
        private int tIv = 500;
        private bool IsMediaUpdating = false;
        /// <summary>
        /// Consecutive silent ticks counted before tmrClock_Tick restarts playback.
        /// </summary>
        private int ForcePlayCount = 0;
        #endregion

        #region "InitializeComponent"


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Lays the controls out for a 240 by 320 screen. The constructor then resizes them and
        /// moves the math and media controls relative to the real screen height.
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
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuVibrationOff = new System.Windows.Forms.MenuItem();
            this.pictClose = new System.Windows.Forms.PictureBox();
            this.tmrClock = new System.Windows.Forms.Timer();
            this.tmrLabyrinth = new System.Windows.Forms.Timer();
            this.pnlAlBackground = new System.Windows.Forms.Panel();
            this.pictMinimize = new System.Windows.Forms.PictureBox();
            this.pnlMedia = new System.Windows.Forms.Panel();
            this.pictVolUp = new System.Windows.Forms.PictureBox();
            this.pictNext = new System.Windows.Forms.PictureBox();
            this.pictPlayPause = new System.Windows.Forms.PictureBox();
            this.pictPrev = new System.Windows.Forms.PictureBox();
            this.pictVolDown = new System.Windows.Forms.PictureBox();
            this.pictMediaText = new System.Windows.Forms.PictureBox();
            this.pictMediaDown = new System.Windows.Forms.PictureBox();
            this.pictMediaUp = new System.Windows.Forms.PictureBox();
            this.pictAlarmTime = new System.Windows.Forms.PictureBox();
            this.pictAlWP = new System.Windows.Forms.PictureBox();
            this.pnlMath = new System.Windows.Forms.Panel();
            this.pictMathTime = new System.Windows.Forms.PictureBox();
            this.pictMathTask = new System.Windows.Forms.PictureBox();
            this.pictMath2 = new System.Windows.Forms.PictureBox();
            this.pictMath4 = new System.Windows.Forms.PictureBox();
            this.pictMath3 = new System.Windows.Forms.PictureBox();
            this.pictMath1 = new System.Windows.Forms.PictureBox();
            this.pictMathWP = new System.Windows.Forms.PictureBox();
            this.tmrContextMenu = new System.Windows.Forms.Timer();
            this.tmrSensorDisabled = new System.Windows.Forms.Timer();
            this.tmrShowNextMaze = new System.Windows.Forms.Timer();
            this.tmrFaceDown = new System.Windows.Forms.Timer();
            this.tmrUpDown = new System.Windows.Forms.Timer();
            this.tmrWrongMaths = new System.Windows.Forms.Timer();
            this.pnlAlBackground.SuspendLayout();
            this.pnlMedia.SuspendLayout();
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
            this.pictSnooze.Location = new System.Drawing.Point(0, 147);
            this.pictSnooze.Name = "pictSnooze";
            this.pictSnooze.Size = new System.Drawing.Size(240, 115);
            this.pictSnooze.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictSnooze.Tag = "p13";
            this.pictSnooze.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictSnooze_MouseDown);
            this.pictSnooze.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictSnooze_MouseUp);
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
            this.cntSnooze.MenuItems.Add(this.menuItem1);
            this.cntSnooze.MenuItems.Add(this.mnuVibrationOff);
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
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // mnuVibrationOff
            // 
            this.mnuVibrationOff.Text = "Vibration off";
            this.mnuVibrationOff.Click += new System.EventHandler(this.mnuVibrationOff_Click);
            // 
            // pictClose
            // 
            this.pictClose.Location = new System.Drawing.Point(60, 0);
            this.pictClose.Name = "pictClose";
            this.pictClose.Size = new System.Drawing.Size(180, 36);
            this.pictClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictClose.Tag = "p11";
            this.pictClose.Click += new System.EventHandler(this.pictClose_Click);
            this.pictClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictClose_MouseDown);
            this.pictClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictClose_MouseUp);
            // 
            // tmrClock
            // 
            this.tmrClock.Enabled = true;
            this.tmrClock.Interval = 1000;
            this.tmrClock.Tick += new System.EventHandler(this.tmrClock_Tick);
            // 
            // tmrLabyrinth
            // 
            this.tmrLabyrinth.Interval = 50;
            this.tmrLabyrinth.Tick += new System.EventHandler(this.tmrLabyrinth_Tick);
            // 
            // pnlAlBackground
            // 
            this.pnlAlBackground.BackColor = System.Drawing.Color.Black;
            this.pnlAlBackground.Controls.Add(this.pictMinimize);
            this.pnlAlBackground.Controls.Add(this.pictSnooze);
            this.pnlAlBackground.Controls.Add(this.pnlMedia);
            this.pnlAlBackground.Controls.Add(this.pictMediaUp);
            this.pnlAlBackground.Controls.Add(this.pictAlarmTime);
            this.pnlAlBackground.Controls.Add(this.pictClose);
            this.pnlAlBackground.Controls.Add(this.pictAlWP);
            this.pnlAlBackground.Location = new System.Drawing.Point(0, 0);
            this.pnlAlBackground.Name = "pnlAlBackground";
            this.pnlAlBackground.Size = new System.Drawing.Size(240, 320);
            // 
            // pictMinimize
            // 
            this.pictMinimize.Location = new System.Drawing.Point(0, 0);
            this.pictMinimize.Name = "pictMinimize";
            this.pictMinimize.Size = new System.Drawing.Size(60, 36);
            this.pictMinimize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMinimize.Click += new System.EventHandler(this.pictMinimize_Click);
            this.pictMinimize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMinimize_MouseDown);
            this.pictMinimize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMinimize_MouseUp);
            // 
            // pnlMedia
            // 
            this.pnlMedia.BackColor = System.Drawing.Color.Black;
            this.pnlMedia.Controls.Add(this.pictVolUp);
            this.pnlMedia.Controls.Add(this.pictNext);
            this.pnlMedia.Controls.Add(this.pictPlayPause);
            this.pnlMedia.Controls.Add(this.pictPrev);
            this.pnlMedia.Controls.Add(this.pictVolDown);
            this.pnlMedia.Controls.Add(this.pictMediaText);
            this.pnlMedia.Controls.Add(this.pictMediaDown);
            this.pnlMedia.Location = new System.Drawing.Point(0, 206);
            this.pnlMedia.Name = "pnlMedia";
            this.pnlMedia.Size = new System.Drawing.Size(240, 114);
            this.pnlMedia.Visible = false;
            // 
            // pictVolUp
            // 
            this.pictVolUp.Location = new System.Drawing.Point(192, 66);
            this.pictVolUp.Name = "pictVolUp";
            this.pictVolUp.Size = new System.Drawing.Size(48, 48);
            this.pictVolUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictVolUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictVolUp_MouseDown);
            this.pictVolUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictVolUp_MouseUp);
            // 
            // pictNext
            // 
            this.pictNext.Location = new System.Drawing.Point(144, 66);
            this.pictNext.Name = "pictNext";
            this.pictNext.Size = new System.Drawing.Size(48, 48);
            this.pictNext.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictNext.Click += new System.EventHandler(this.pictNext_Click);
            this.pictNext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictNext_MouseDown);
            this.pictNext.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictNext_MouseUp);
            // 
            // pictPlayPause
            // 
            this.pictPlayPause.Location = new System.Drawing.Point(96, 66);
            this.pictPlayPause.Name = "pictPlayPause";
            this.pictPlayPause.Size = new System.Drawing.Size(48, 48);
            this.pictPlayPause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictPlayPause.Click += new System.EventHandler(this.pictPlayPause_Click);
            this.pictPlayPause.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictPlayPause_MouseDown);
            this.pictPlayPause.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictPlayPause_MouseUp);
            // 
            // pictPrev
            // 
            this.pictPrev.Location = new System.Drawing.Point(48, 66);
            this.pictPrev.Name = "pictPrev";
            this.pictPrev.Size = new System.Drawing.Size(48, 48);
            this.pictPrev.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictPrev.Click += new System.EventHandler(this.pictPrev_Click);
            this.pictPrev.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictPrev_MouseDown);
            this.pictPrev.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictPrev_MouseUp);
            // 
            // pictVolDown
            // 
            this.pictVolDown.Location = new System.Drawing.Point(0, 66);
            this.pictVolDown.Name = "pictVolDown";
            this.pictVolDown.Size = new System.Drawing.Size(48, 48);
            this.pictVolDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictVolDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictVolDown_MouseDown);
            this.pictVolDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictVolDown_MouseUp);
            // 
            // pictMediaText
            // 
            this.pictMediaText.Location = new System.Drawing.Point(0, 30);
            this.pictMediaText.Name = "pictMediaText";
            this.pictMediaText.Size = new System.Drawing.Size(240, 36);
            this.pictMediaText.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictMediaDown
            // 
            this.pictMediaDown.Location = new System.Drawing.Point(0, 0);
            this.pictMediaDown.Name = "pictMediaDown";
            this.pictMediaDown.Size = new System.Drawing.Size(240, 30);
            this.pictMediaDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMediaDown.Click += new System.EventHandler(this.pictMediaDown_Click);
            this.pictMediaDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMediaDown_MouseDown);
            this.pictMediaDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMediaDown_MouseUp);
            // 
            // pictMediaUp
            // 
            this.pictMediaUp.Location = new System.Drawing.Point(0, 290);
            this.pictMediaUp.Name = "pictMediaUp";
            this.pictMediaUp.Size = new System.Drawing.Size(240, 30);
            this.pictMediaUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMediaUp.Click += new System.EventHandler(this.pictMediaUp_Click);
            this.pictMediaUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMediaUp_MouseDown);
            this.pictMediaUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMediaUp_MouseUp);
            // 
            // pictAlarmTime
            // 
            this.pictAlarmTime.Location = new System.Drawing.Point(0, 36);
            this.pictAlarmTime.Name = "pictAlarmTime";
            this.pictAlarmTime.Size = new System.Drawing.Size(240, 100);
            this.pictAlarmTime.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictAlWP
            // 
            this.pictAlWP.Location = new System.Drawing.Point(0, 0);
            this.pictAlWP.Name = "pictAlWP";
            this.pictAlWP.Size = new System.Drawing.Size(240, 320);
            this.pictAlWP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pnlMath
            // 
            this.pnlMath.BackColor = System.Drawing.Color.Black;
            this.pnlMath.Controls.Add(this.pictMathTime);
            this.pnlMath.Controls.Add(this.pictMathTask);
            this.pnlMath.Controls.Add(this.pictMath2);
            this.pnlMath.Controls.Add(this.pictMath4);
            this.pnlMath.Controls.Add(this.pictMath3);
            this.pnlMath.Controls.Add(this.pictMath1);
            this.pnlMath.Controls.Add(this.pictMathWP);
            this.pnlMath.Location = new System.Drawing.Point(0, 0);
            this.pnlMath.Name = "pnlMath";
            this.pnlMath.Size = new System.Drawing.Size(240, 320);
            this.pnlMath.Visible = false;
            // 
            // pictMathTime
            // 
            this.pictMathTime.Location = new System.Drawing.Point(0, 11);
            this.pictMathTime.Name = "pictMathTime";
            this.pictMathTime.Size = new System.Drawing.Size(240, 51);
            this.pictMathTime.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMathTime.Visible = false;
            this.pictMathTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMathTime_MouseDown);
            this.pictMathTime.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMathTime_MouseUp);
            // 
            // pictMathTask
            // 
            this.pictMathTask.Location = new System.Drawing.Point(37, 98);
            this.pictMathTask.Name = "pictMathTask";
            this.pictMathTask.Size = new System.Drawing.Size(166, 47);
            this.pictMathTask.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictMath2
            // 
            this.pictMath2.Location = new System.Drawing.Point(120, 145);
            this.pictMath2.Name = "pictMath2";
            this.pictMath2.Size = new System.Drawing.Size(83, 78);
            this.pictMath2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMath2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMath2_MouseDown);
            this.pictMath2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMath2_MouseUp);
            // 
            // pictMath4
            // 
            this.pictMath4.Location = new System.Drawing.Point(120, 223);
            this.pictMath4.Name = "pictMath4";
            this.pictMath4.Size = new System.Drawing.Size(83, 82);
            this.pictMath4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMath4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMath4_MouseDown);
            this.pictMath4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMath4_MouseUp);
            // 
            // pictMath3
            // 
            this.pictMath3.Location = new System.Drawing.Point(37, 223);
            this.pictMath3.Name = "pictMath3";
            this.pictMath3.Size = new System.Drawing.Size(83, 82);
            this.pictMath3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMath3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMath3_MouseDown);
            this.pictMath3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMath3_MouseUp);
            // 
            // pictMath1
            // 
            this.pictMath1.Location = new System.Drawing.Point(37, 145);
            this.pictMath1.Name = "pictMath1";
            this.pictMath1.Size = new System.Drawing.Size(83, 78);
            this.pictMath1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictMath1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictMath1_MouseDown);
            this.pictMath1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictMath1_MouseUp);
            // 
            // pictMathWP
            // 
            this.pictMathWP.Location = new System.Drawing.Point(0, 0);
            this.pictMathWP.Name = "pictMathWP";
            this.pictMathWP.Size = new System.Drawing.Size(240, 320);
            this.pictMathWP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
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
            // tmrFaceDown
            // 
            this.tmrFaceDown.Tick += new System.EventHandler(this.tmrFaceDown_Tick);
            // 
            // tmrUpDown
            // 
            this.tmrUpDown.Interval = 800;
            this.tmrUpDown.Tick += new System.EventHandler(this.tmrUpDown_Tick);
            // 
            // tmrWrongMaths
            // 
            this.tmrWrongMaths.Interval = 2000;
            this.tmrWrongMaths.Tick += new System.EventHandler(this.tmrWrongMaths_Tick);
            // 
            // frmAlarm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Controls.Add(this.pnlAlBackground);
            this.Controls.Add(this.pnlMath);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "frmAlarm";
            this.Text = "G-Alarm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmAlarm_MouseUp);
            this.Closed += new System.EventHandler(this.frmAlarm_Closed);
            this.LostFocus += new System.EventHandler(this.frmAlarm_LostFocus);
            this.Activated += new System.EventHandler(this.frmAlarm_Activated);
            this.GotFocus += new System.EventHandler(this.frmAlarm_GotFocus);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmAlarm_MouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAlarm_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmAlarm_KeyUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmAlarm_MouseMove);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmAlarm_KeyDown);
            this.pnlAlBackground.ResumeLayout(false);
            this.pnlMedia.ResumeLayout(false);
            this.pnlMath.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Designer variables
        private System.ComponentModel.IContainer components;
        System.Windows.Forms.Timer tmrClose;
        System.Windows.Forms.Timer tmrPowerState;
        System.Windows.Forms.PictureBox pictSnooze;
        System.Windows.Forms.PictureBox pictClose;
        System.Windows.Forms.Timer tmrClock;
        System.Windows.Forms.Timer tmrLabyrinth;
        System.Windows.Forms.Panel pnlAlBackground;
        System.Windows.Forms.ContextMenu cntSnooze;
        System.Windows.Forms.MenuItem mnuSnooze5;
        System.Windows.Forms.MenuItem mnuSnooze10;
        System.Windows.Forms.MenuItem mnuSnooze15;
        System.Windows.Forms.MenuItem mnuSnooze20;
        System.Windows.Forms.MenuItem mnuSnooze30;
        System.Windows.Forms.MenuItem mnuSnooze45;
        System.Windows.Forms.MenuItem mnuSnooze60;
        System.Windows.Forms.Timer tmrContextMenu;
        System.Windows.Forms.Timer tmrSensorDisabled;
        System.Windows.Forms.Timer tmrShowNextMaze;
        System.Windows.Forms.Panel pnlMath;
        System.Windows.Forms.PictureBox pictMath2;
        System.Windows.Forms.PictureBox pictMath4;
        System.Windows.Forms.PictureBox pictMath3;
        System.Windows.Forms.PictureBox pictMath1;
        System.Windows.Forms.Timer tmrFaceDown;
        System.Windows.Forms.PictureBox pictMathWP;
        System.Windows.Forms.PictureBox pictMathTask;
        System.Windows.Forms.PictureBox pictMathTime;
        System.Windows.Forms.PictureBox pictAlWP;
        System.Windows.Forms.PictureBox pictAlarmTime;
        System.Windows.Forms.Panel pnlMedia;
        System.Windows.Forms.PictureBox pictMediaText;
        System.Windows.Forms.PictureBox pictMediaDown;
        System.Windows.Forms.PictureBox pictMediaUp;
        System.Windows.Forms.PictureBox pictVolUp;
        System.Windows.Forms.PictureBox pictNext;
        System.Windows.Forms.PictureBox pictPlayPause;
        System.Windows.Forms.PictureBox pictPrev;
        System.Windows.Forms.PictureBox pictVolDown;
        System.Windows.Forms.Timer tmrUpDown;
        System.Windows.Forms.Timer tmrWrongMaths;
        System.Windows.Forms.MenuItem menuItem1;
        System.Windows.Forms.MenuItem mnuVibrationOff;
        System.Windows.Forms.PictureBox pictMinimize;
        #endregion


        #endregion
        #endregion

        #region "Constructor"

        /// <summary>
        /// An alarm that runs a program only starts that program and closes. Otherwise the
        /// constructor builds the screen, loads skin images sized to each control, applies the
        /// volume and fade-in settings, starts vibration and the first quiz, and powers the
        /// display. Playback itself starts on the first tmrClock tick.
        /// </summary>
        public frmAlarm(Alarm overgiveAlarm, int overgiveTaskHeight)
        {
            Functions.SystemIdleTimerReset(); //Disable sleep mode
            nAlarm = overgiveAlarm;
            TaskHeight = overgiveTaskHeight;

            // With UseShellExecute the path is opened through the shell. A failed launch only
            // shows a message, and the form closes either way without ringing.
            if (nAlarm.Program)
            {
                try
                {
                    System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo();
                    pi.UseShellExecute = true;
                    pi.FileName = nAlarm.ProgramPath;
                    pi.Arguments = nAlarm.ProgramArg;
                    System.Diagnostics.Process.Start(pi);
                }
                catch (Exception ex)
                {
                    Debug.W("frmAlarm", ex);
                    MessageBox.Show("Could not launch " + nAlarm.ProgramPath + "!", "G-Alarm");
                }
                Cursor.Current = Cursors.Default;
                Close();
                return;
            }
            else
            {
                // RandomMinSnooze is the lower bound for random snoozes in Snooze, so it is kept
                // at 15 seconds or more.
                if (nAlarm.RandomMinSnooze < 15)
                {
                    nAlarm.RandomMinSnooze = 15;
                }
            }

            // initialize components
            InitializeComponent();

            //Wallpaper
            Debug.W("frmAlarm", "Wallpaper");
            Skin.InitAlarmWallpaper(Variables.Wallpaper); //Set wallpaper
            Variables.CurrentSong = "";

            //Screen Size changes
            Functions.ExtendedStyle(this.Handle);

            Debug.W("frmAlarm", "Resizing");
            // ResizeAll scales the initial layout. The lines below then fix the positions that
            // depend on the screen height.
            Functions.ResizeAll(this, this);

            this.pictMathWP.Height = Screen.PrimaryScreen.Bounds.Height; 
            this.pictAlWP.Height = Screen.PrimaryScreen.Bounds.Height;
            // The answer buttons form a 2-by-2 grid directly under the task box: 1 and 2 in the
            // first row, 3 and 4 in the second, matching RightMath indexes 0 to 3.
            this.pictMath1.Top = this.pictMathTask.Top + this.pictMathTask.Height;
            this.pictMath2.Top = this.pictMath1.Top;
            this.pictMath3.Top = this.pictMath1.Top + this.pictMath1.Height;
            this.pictMath4.Top = this.pictMath3.Top;

            //Media
            this.pictMediaUp.Top = Screen.PrimaryScreen.Bounds.Height - pictMediaUp.Height;
            // The media panel ends at the bottom of the screen with its three rows stacked inside.
            // With the initial heights 30, 36 and 48 on a 320-pixel screen, Top is 320 - 114 =
            // 206.
            this.pnlMedia.Top = Screen.PrimaryScreen.Bounds.Height - this.pictMediaDown.Height - this.pictMediaText.Height - this.pictVolDown.Height;
            this.pnlMedia.Height = Screen.PrimaryScreen.Bounds.Height - this.pnlMedia.Top;
            this.pictMediaDown.Top = 0;
            this.pictMediaText.Top = this.pictMediaDown.Top + this.pictMediaDown.Height;
            this.pictVolDown.Top = this.pictMediaText.Top + this.pictMediaText.Height;
            this.pictVolUp.Top = this.pictVolDown.Top;
            this.pictNext.Top = this.pictVolDown.Top;
            this.pictPrev.Top = this.pictVolDown.Top;
            this.pictPlayPause.Top = this.pictVolDown.Top;

            //Start Sensors
            if (Variables.GSensor)
            {
                Debug.W("frmAlarm", "Init GSensor");
                mySensor = GSensorFactory.CreateGSensor();

                // Seeds the ring buffer with Portrait plus one live reading, so tmrFaceDown_Tick
                // sees no three-sample agreement until two more samples arrive.
                if (Variables.FaceDownMuting || Variables.ShakeMuting)
                {
                    this.tmrFaceDown.Enabled = true;
                    this.ScrOrient[0] = ScreenOrientation.Portrait;
                    this.ScrOrient[1] = ScreenOrientation.Portrait;
                    this.ScrOrient[2] = ScreenOrientation.Portrait;
                    this.ScrOrient[this.ScrOrientSample++] = this.IsFaceDown();
                    this.ScrOrientSample %= this.ScrOrient.Length;
                }
            }

            if (Variables.LightOnMuting)
            {
                Debug.W("frmAlarm", "Init Lightsensor");
                this.LightSensor = LightSensorFactory.CreateLightSensor();
                // Baseline brightness for light muting. A later reading well above both Bright and
                // BrightOld triggers the muting action.
                if (this.LightSensor != null) this.Bright = this.LightSensor.GetLumens();
                this.BrightOld = this.Bright;
            }

            this.FullArea = Screen.PrimaryScreen.Bounds;

            //Pre Amplification
            if (nAlarm.PreAmp != -32)
            {
                this.SndPlayer.SetPreAmp(nAlarm.PreAmp);
            }

            #region Mazes
            //Look for Math confirmation images
            if (nAlarm.Maths || nAlarm.Labyrinth || nAlarm.ConfirmClose || nAlarm.ConfirmSnooze)
            {
                Skin.LoadImage(ref imgMazeMathTime, new Rectangle(this.pictMathTime.Left,
                    this.pictMathTime.Top,
                    this.pictMathTime.Width,
                    this.pictMathTime.Height), "frmAlarm\\mazemath_time",100, Skin.AlarmWallpaper);
            }

            // The back image is needed only for quiz-based confirmations (modes 0 to 2). Mode 3
            // asks with a message box instead.
            if ((nAlarm.ConfirmSnooze && nAlarm.ConfirmSnoozeMode <= 2) || (nAlarm.ConfirmClose && nAlarm.ConfirmCloseMode <= 2))
            {
                Skin.LoadImage(ref this.imgMazeMathBack, new Rectangle(this.pictMathTime.Left,
                    this.pictMathTime.Top,
                    this.pictMathTime.Width,
                    this.pictMathTime.Height), "frmAlarm\\back", 100, Skin.AlarmWallpaper);
            }

            //Buff the Mazes
            if (nAlarm.Labyrinth || nAlarm.ConfirmSnooze || nAlarm.ConfirmClose)
            {
                // Two full-screen buffers: LabyrinthImg holds the collision picture that
                // ApplyScreenBounds probes, and LabyrinthTxt holds the textured picture drawn on
                // screen.
                this.LabyrinthImg = ABitmap.Bmp(FullArea.Width, FullArea.Height);
                this.LabyrinthTxt = ABitmap.Bmp(FullArea.Width, FullArea.Height);

                //Add the labyrinth graphics
                //maze 1
                this.MazeImages.Add("GAlarmScreen.Gfx.maze1.png");
                if (File.Exists(Functions.StartupPath+"\\skins\\" + Variables.Skin + "\\frmAlarm\\maze1.png"))
                    this.TextureImages.Add(Functions.StartupPath+"\\skins\\" + Variables.Skin + "\\frmAlarm\\maze1.png");
                else
                    this.TextureImages.Add(Functions.StartupPath+"\\skins\\default\\frmAlarm\\maze1.png");
                this.BallPositions.Add("388,556");
                //maze 2
                this.MazeImages.Add("GAlarmScreen.Gfx.maze2.png");
                if (File.Exists(Functions.StartupPath+"\\skins\\" + Variables.Skin + "\\frmAlarm\\maze2.png"))
                    this.TextureImages.Add(Functions.StartupPath+"\\skins\\" + Variables.Skin + "\\frmAlarm\\maze2.png");
                else
                    this.TextureImages.Add(Functions.StartupPath+"\\skins\\default\\frmAlarm\\maze2.png");
                this.BallPositions.Add("36,556");
                //maze 3
                this.MazeImages.Add("GAlarmScreen.Gfx.maze3.png");
                if (File.Exists(Functions.StartupPath+"\\skins\\" + Variables.Skin + "\\frmAlarm\\maze3.png"))
                    this.TextureImages.Add(Functions.StartupPath+"\\skins\\" + Variables.Skin + "\\frmAlarm\\maze3.png");
                else
                    this.TextureImages.Add(Functions.StartupPath+"\\skins\\default\\frmAlarm\\maze3.png");
                this.BallPositions.Add("208,480");
                //maze 4
                this.MazeImages.Add("GAlarmScreen.Gfx.maze4.png");
                if (File.Exists(Functions.StartupPath+"\\skins\\" + Variables.Skin + "\\frmAlarm\\maze4.png"))
                    this.TextureImages.Add(Functions.StartupPath+"\\skins\\" + Variables.Skin + "\\frmAlarm\\maze4.png");
                else
                    this.TextureImages.Add(Functions.StartupPath+"\\skins\\default\\frmAlarm\\maze4.png");
                this.BallPositions.Add("378,236");

                //Ball Image
                Image ball = null;
                if (File.Exists(Functions.StartupPath+"\\skins\\" + Variables.Skin + "\\frmAlarm\\newball.png"))
                    ball = ABitmap.Bmp(Functions.StartupPath+"\\skins\\" + Variables.Skin + "\\frmAlarm\\newball.png");
                else
                    ball = ABitmap.Bmp(Functions.StartupPath+"\\skins\\default\\frmAlarm\\newball.png");
                // The ball image is scaled once from its 27-pixel reference size. OnPaint treats
                // magenta as transparent when drawing it.
                Rectangle BallSize = new Rectangle(0, 0, Functions.ScX(27), Functions.ScY(27));
                this.BallImage = ABitmap.Bmp(BallSize.Width, BallSize.Height);
                Graphics BallGraph = Graphics.FromImage(this.BallImage);
                BallGraph.DrawImage(ball, BallSize, new Rectangle(0, 0, ball.Width, ball.Height), GraphicsUnit.Pixel);
                ball.Dispose();
                ImgMazeTime();
            }
            #endregion

            // The math images are loaded both for math quizzes and for confirmations, because
            // confirmation modes 0 and 2 can show a math question.
            if (nAlarm.Maths || nAlarm.ConfirmClose || nAlarm.ConfirmSnooze)
            {
                pictMathWP.Image = Skin.AlarmWallpaper;
                Skin.LoadImage(ref imgMath1, new Rectangle(this.pictMath1.Left,
                    this.pictMath1.Top,
                    this.pictMath1.Width, this.pictMath1.Height), "frmAlarm\\math1", 100, Skin.AlarmWallpaper);
                Skin.LoadImage(ref imgMath2, new Rectangle(this.pictMath2.Left,
                    this.pictMath2.Top,
                    this.pictMath2.Width, this.pictMath2.Height), "frmAlarm\\math2", 100, Skin.AlarmWallpaper);
                Skin.LoadImage(ref imgMath3, new Rectangle(this.pictMath3.Left,
                    this.pictMath3.Top,
                    this.pictMath3.Width, this.pictMath3.Height), "frmAlarm\\math3", 100, Skin.AlarmWallpaper);
                Skin.LoadImage(ref imgMath4, new Rectangle(this.pictMath4.Left,
                    this.pictMath4.Top,
                    this.pictMath4.Width, this.pictMath4.Height), "frmAlarm\\math4", 100, Skin.AlarmWallpaper);
                Skin.LoadImage(ref imgMathTask, new Rectangle(this.pictMathTask.Left,
                    this.pictMathTask.Top,
                    this.pictMathTask.Width, this.pictMathTask.Height), "frmAlarm\\math_task", 100, Skin.AlarmWallpaper);

                ImgMathTime();
            }

            Functions.SystemIdleTimerReset();

            //Images
            pictAlWP.Image = Skin.AlarmWallpaper;
            Skin.LoadImage(ref this.imgStop, new Rectangle(this.pictClose.Left,
                this.pictClose.Top,
                this.pictClose.Width, this.pictClose.Height), "frmAlarm\\close", Variables.Transparenz, Skin.AlarmWallpaper);
            Skin.LoadImage(ref this.imgMinimize, new Rectangle(this.pictMinimize.Left,
                this.pictMinimize.Top,
                this.pictMinimize.Width, this.pictMinimize.Height), "frmAlarm\\minimize", Variables.Transparenz, Skin.AlarmWallpaper);
            Skin.LoadImage(ref this.imgSnooze, new Rectangle(this.pictSnooze.Left,
                this.pictSnooze.Top,
                this.pictSnooze.Width, this.pictSnooze.Height), "frmAlarm\\snooze", Variables.Transparenz, Skin.AlarmWallpaper);
            // The media-panel images are loaded at their absolute screen position (the panel's Top
            // added), with no wallpaper and a fixed 100. The buttons above use
            // Variables.Transparenz over the wallpaper instead.
            Skin.LoadImage(ref this.imgNext, new Rectangle(this.pictNext.Left,
                this.pictNext.Top + pnlMedia.Top,
                this.pictNext.Width, this.pictNext.Height), "frmAlarm\\next", 100, null);
            Skin.LoadImage(ref this.imgPrev, new Rectangle(this.pictPrev.Left,
                this.pictPrev.Top + pnlMedia.Top,
                this.pictPrev.Width, this.pictPrev.Height), "frmAlarm\\prev", 100, null);
            Skin.LoadImage(ref this.imgPlay, new Rectangle(this.pictPlayPause.Left,
                this.pictPlayPause.Top + pnlMedia.Top,
                this.pictPlayPause.Width, this.pictPlayPause.Height), "frmAlarm\\playpause", 100, null);
            Skin.LoadImage(ref this.imgVolD, new Rectangle(this.pictVolDown.Left,
                this.pictVolDown.Top + pnlMedia.Top,
                this.pictVolDown.Width, this.pictVolDown.Height), "frmAlarm\\vol_down", 100, null);
            Skin.LoadImage(ref this.imgVolU, new Rectangle(this.pictVolUp.Left,
                this.pictVolUp.Top + pnlMedia.Top,
                this.pictVolUp.Width, this.pictVolUp.Height), "frmAlarm\\vol_up", 100, null);
            Skin.LoadImage(ref this.imgMediaDown, new Rectangle(this.pictMediaDown.Left,
                this.pictMediaDown.Top + pnlMedia.Top,
                this.pictMediaDown.Width, this.pictMediaDown.Height), "frmAlarm\\media_down", 100, null);
            Skin.LoadImage(ref this.imgMediaUp, new Rectangle(this.pictMediaUp.Left,
                this.pictMediaUp.Top,
                this.pictMediaUp.Width, this.pictMediaUp.Height), "frmAlarm\\media_up", Variables.Transparenz, Skin.AlarmWallpaper);
            Skin.LoadImage(ref this.imgMediaText, new Rectangle(this.pictMediaText.Left,
                this.pictMediaText.Top + pnlMedia.Top,
                this.pictMediaText.Width, this.pictMediaText.Height), "frmAlarm\\media_text", 100, null);
            Skin.LoadImage(ref this.imgAlarmTime, new Rectangle(this.pictAlarmTime.Left,
                this.pictAlarmTime.Top,
                this.pictAlarmTime.Width, this.pictAlarmTime.Height), "frmAlarm\\alarm_time", Variables.Transparenz, Skin.AlarmWallpaper);

            Skin.SetGraphic(ref this.pictClose, this.imgStop.Normal);
            Skin.SetGraphic(ref this.pictMinimize, this.imgMinimize.Normal);
            Skin.SetGraphic(ref this.pictSnooze, this.imgSnooze.Normal);
            Skin.SetGraphic(ref this.pictNext, this.imgNext.Normal);
            Skin.SetGraphic(ref this.pictPrev, this.imgPrev.Normal);
            Skin.SetGraphic(ref this.pictPlayPause, this.imgPlay.Normal);
            Skin.SetGraphic(ref this.pictVolDown, this.imgVolD.Normal);
            Skin.SetGraphic(ref this.pictVolUp, this.imgVolU.Normal);
            Skin.SetGraphic(ref this.pictMediaDown, this.imgMediaDown.Normal);
            Skin.SetGraphic(ref this.pictMediaUp, this.imgMediaUp.Normal);
            Skin.SetGraphic(ref this.pictMediaText, this.imgMediaText.Normal);

            //Colors
            this.BackColor = Variables.BGColor;
            this.ForeColor = Variables.FGColor;
            this.pnlAlBackground.BackColor = Variables.BGColor;
            this.pnlMath.BackColor = Variables.BGColor;

            //Alarm parameter
            this.SnoozeTime = nAlarm.Snooze;

            // Captures the current volumes before overriding them, so CloseAlarm and Snooze can
            // restore them. If the mode cannot be read, StartMode stays -1 and the mode is not
            // restored.
            if (nAlarm.ForceVolume)
            {
                this.StartVolume = Functions.GetStartVolume();
                this.StartRingerVolume = Functions.GetRingVolume();
                try { this.StartMode = Functions.GetVolumeMode(); }
                catch { this.StartMode = -1; }
                Functions.SetVolume(Functions.NextVolume(nAlarm.Volume - 1));
                Functions.SetRingVolume(Functions.NextRingVolume(nAlarm.Volume));
            }

            // With fade-in the player starts silent. Once playback has started, each tmrClock tick
            // raises the volume step by step.
            if (Convert.ToBoolean(nAlarm.FadeIn))
            {
                this.SndPlayer.NewVolume(0);
                this.FadeActVol = 0;
            }
            // Converts FadeInDuration into ticks per step, with i = duration / 100. If i is 1 or
            // more, the volume rises by 1 every round(i) ticks; otherwise it rises by round(1 / i)
            // per tick. So 300 gives one step every 3 ticks and reaches 100 after 300 ticks, and
            // 50 gives 2 per tick and reaches 100 after 50 ticks.
            if (nAlarm.FadeInDuration > 0)
            {
                double i = nAlarm.FadeInDuration / 100d;
                if (i >= 1)
                {
                    this.FadeInDurationEvery = (int)(i + 0.5);
                    this.FadeInSteps = 1;
                }
                else
                {
                    this.FadeInDurationEvery = 1;
                    this.FadeInSteps = (int)((1 / i) + 0.5);
                }
            }

            // Vibration runs on its own thread, so the sleeps in VibratePattern do not block the
            // UI. VibrateDelay seconds pass before the first pulse.
            if (nAlarm.Vibrate)
            {
                vibTimeSpan = new TimeSpan(0, 0, nAlarm.VibrateDelay);
                vibStartTime = Functions.Now();
                TimerVibrate = true;
                vibThr = new Thread(VibratePattern);
                vibThr.Priority = ThreadPriority.AboveNormal;
                vibThr.Start();
            }
            Functions.SystemIdleTimerReset();
            // Shows a wake-up quiz straight away when the alarm has mazes or maths. Otherwise only
            // the quiz counters change.
            NextQuiz();
            EnablePhone(); //Power & backlight
            BacklightOff = Variables.BacklightOffSec;
            

            // Draws the time and media text once now. From then on tmrClock_Tick refreshes them
            // every second.
            ImgAlarmTime();
            ImgMediaText();

            SetForegroundWindow(this.Handle);
            Functions.SystemIdleTimerReset();
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region "Methods"

        #region Sensors
        private void mySensor_OrientationChanged(IGSensor sender)
        {
            // Snoozes or closes when the device lies face down or face up, but only outside the
            // 5-second sensor pause, outside quizzes and while ringing. ConfirmSnooze is switched
            // off around the simulated press so that no confirmation quiz appears, then restored.
            // FaceDownMode 1 clears ConfirmClose for good before closing.
            if (!this.tmrSensorDisabled.Enabled && Variables.FaceDownMuting && !this.IsLabyrinth)
            {
                if (!this.TimerSnooze || (this.SnoozeTime <= 0))
                {
                    if ((sender.Orientation == ScreenOrientation.FaceDown) || (sender.Orientation == ScreenOrientation.FaceUp))
                    {
                        if (Variables.FaceDownMode == 0)
                        {
                            bool tc = nAlarm.ConfirmSnooze;
                            nAlarm.ConfirmSnooze = false;
                            this.pictSnooze_MouseDown(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                            this.pictSnooze_MouseUp(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                            nAlarm.ConfirmSnooze = tc;
                        }
                        else if (Variables.FaceDownMode == 1)
                        {
                            nAlarm.ConfirmClose = false;
                            this.pictClose_Click(new object(), new EventArgs());
                        }
                    }
                }
            }
        }
        #endregion

        #region Quizes
        /// <summary>
        /// Hides both panels so that OnPaint draws the maze straight onto the form. Resetting
        /// myLastPaint keeps the first physics step from spanning the time the maze was hidden.
        /// </summary>
        private void ShowMaze()
        {
            //Show the maze
            this.IsLabyrinth = true;
            this.pnlAlBackground.Visible = false;
            this.pnlMath.Visible = false;
            myLastPaint = Environment.TickCount;
            this.tmrLabyrinth.Enabled = true;
        }

        /// <summary>
        /// The math panel covers the form, so no maze painting is needed. IsLabyrinth is still set,
        /// which keeps the sensors and the backlight countdown paused.
        /// </summary>
        private void ShowMaths()
        {
            //Show the mathematics
            this.IsLabyrinth = true;
            this.pnlAlBackground.Visible = false;
            this.pnlMath.Visible = true;
        }

        /// <summary>
        /// Starts a wake-up quiz rather than a confirmation, so both pending actions are cleared.
        /// With both mazes and maths enabled, Next(1, 3) picks 1 or 2 with equal chance; with
        /// neither enabled, only the counters change.
        /// </summary>
        private void NextQuiz()
        {
            Debug.W("frmAlarm","Next quiz");
            this.IsConfirmation = alGlobals.CloseAfterQuiz = alGlobals.SnoozeAfterQuiz = false;

            //Show maze or math, or both

            this.MazesShown++;
            this.MathDifficulty += 0.5;
            // A confirmation leaves the back image in pictMathTime. Clearing Time forces
            // ImgMathTime to render the clock again on the next tick.
            if (this.pictMathTime.Image != null && this.pictMathTime.Image == this.imgMazeMathBack.Normal)
            {
                this.pictMathTime.Image = null;
                alGlobals.Time = null;
            }

            if (Convert.ToBoolean(nAlarm.Labyrinth) && nAlarm.Maths)
            {
                //both
                Random r = new Random();
                int i = r.Next(1, 3);

                switch (i)
                {
                    case 1:
                        NextMath();
                        ShowMaths();
                        break;
                    case 2:
                        NextMaze();
                        ShowMaze();
                        break;
                }
            }
            else if (Convert.ToBoolean(nAlarm.Labyrinth) && !nAlarm.Maths)
            {
                //maze
                NextMaze();
                ShowMaze();
            }
            else if (!Convert.ToBoolean(nAlarm.Labyrinth) && nAlarm.Maths)
            {
                //Math
                NextMath();
                ShowMaths();
            }
        }

        /// <summary>
        /// Maths.AskQuestion returns the task text, four answers and the index of the correct one.
        /// The old images are disposed before new ones, with the text drawn on, are assigned.
        /// </summary>
        private void NextMath()
        {
            Debug.W("frmAlarm", "Next calculation");

            string Task;
            int[] Erg;
            int Right;
            Maths m = new Maths();
            m.AskQuestion(this.MathDifficulty, out Task, out Erg, out Right);
            // The answers are kept so the MouseDown handlers can redraw the pressed image with the
            // same number.
            this.MathErg = new int[] { Erg[0], Erg[1], Erg[2], Erg[3] };

            if (this.pictMath1.Image != null) this.pictMath1.Image.Dispose();
            if (this.pictMath2.Image != null) this.pictMath2.Image.Dispose();
            if (this.pictMath3.Image != null) this.pictMath3.Image.Dispose();
            if (this.pictMath4.Image != null) this.pictMath4.Image.Dispose();
            if (this.pictMathTask.Image != null) this.pictMathTask.Image.Dispose();
            System.GC.Collect();
            this.pictMathTask.Image = MathImage(this.imgMathTask.Normal, Task, new Font(FontFamily.GenericSansSerif, 20, FontStyle.Bold));
            this.pictMath1.Image = MathImage(this.imgMath1.Normal, Erg[0]);
            this.pictMath2.Image = MathImage(this.imgMath2.Normal, Erg[1]);
            this.pictMath3.Image = MathImage(this.imgMath3.Normal, Erg[2]);
            this.pictMath4.Image = MathImage(this.imgMath4.Normal, Erg[3]);
            this.RightMath = Right;
        }

        private Image MathImage(Image i, int Erg)
        {
            return MathImage(i, Erg.ToString(), new Font(FontFamily.GenericSansSerif, 26, FontStyle.Bold));
        }

        /// <summary>
        /// Returns a new bitmap that copies i with the text centred in the foreground colour. A
        /// null base is returned unchanged, so the caller gets no image.
        /// </summary>
        private Image MathImage(Image i, string Erg, Font fnt)
        {
            if (i == null) return i;
            Image r = ABitmap.Bmp(i);
            Rectangle r2 = new Rectangle(0, 0, i.Width, i.Height);
            using (Graphics gp = Graphics.FromImage(r))
            {
                StringFormat f = new StringFormat();
                f.Alignment = StringAlignment.Center;
                f.LineAlignment = StringAlignment.Center;
                gp.DrawString(Erg, fnt, new SolidBrush(Variables.FGColor), r2, f);
            }
            return r;
        }

        /// <summary>
        /// Draws again until the maze differs from the current one, so two mazes in a row are never
        /// the same. It then builds the collision and texture buffers, sizes the ball, and places
        /// it at the maze's start cell.
        /// </summary>
        private void NextMaze()
        {
            Debug.W("frmAlarm","Next maze");

            #region Select a random maze
            Random rand = new Random();
            int CM = CurrentMaze;
            while (CM == CurrentMaze)
            {
                CM = rand.Next(0, MazeImages.Count);
            }
            CurrentMaze = CM;
            #endregion

            #region Create background graphics for this maze

            System.Reflection.Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();

            // The embedded image is the collision map: ApplyScreenBounds treats its black pixels
            // as walls and its pure green pixels as the goal.
            Image bck = ABitmap.Bmp(thisExe.GetManifestResourceStream((string)MazeImages[CurrentMaze]));
            Bitmap bckTxt;

            if (File.Exists((string)TextureImages[CurrentMaze]) && Variables.Cache && Directory.Exists(Variables.CacheDir))
            {
                string filePath = (string)TextureImages[CurrentMaze];
                string fileName = filePath.Remove(0, filePath.LastIndexOf("\\")+1);
                filePath = string.Format(string.Format("{0}\\frmAlarm\\{1}", Variables.CacheDir, fileName));
                if (File.Exists(filePath))
                    bckTxt = ABitmap.Bmp(filePath);
                else
                {
                    bckTxt = Skin.DrawFromFile((string)TextureImages[CurrentMaze], Skin.AlarmWallpaper, new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height), new Rectangle(0, 0, Skin.AlarmWallpaper.Width, Skin.AlarmWallpaper.Height), 100);
                    ABitmap.Save(bckTxt, Variables.CacheDir, string.Format("frmAlarm\\{0}", fileName));
                }
            }
            else if (File.Exists((string)TextureImages[CurrentMaze]))
                bckTxt = Skin.DrawFromFile((string)TextureImages[CurrentMaze], Skin.AlarmWallpaper, new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height), new Rectangle(0, 0, Skin.AlarmWallpaper.Width, Skin.AlarmWallpaper.Height), 100);
            else
                bckTxt = ABitmap.Bmp(thisExe.GetManifestResourceStream((string)MazeImages[CurrentMaze]));

            Graphics LabGraph = Graphics.FromImage(LabyrinthImg);
            LabGraph.DrawImage(bck, FullArea, new Rectangle(0, 0, bck.Width, bck.Height), GraphicsUnit.Pixel);
            Graphics Lab2Graph = Graphics.FromImage(LabyrinthTxt);
            Lab2Graph.DrawImage(bckTxt, FullArea, new Rectangle(0, 0, bckTxt.Width, bckTxt.Height), GraphicsUnit.Pixel);

            LabGraph.Dispose(); LabGraph = null;
            Lab2Graph.Dispose(); Lab2Graph = null;
            bck.Dispose(); bck = null;
            bckTxt.Dispose(); bckTxt = null;

            #region Ball-Size
            // Scales from the 480 by 640 reference using the smaller ratio, so the ball fits in
            // both directions. On a 240 by 320 screen both ratios are 0.5, giving radius 13 and
            // MaxMoveSpeed 13.
            double rx = FullArea.Width / 480d;
            double ry = FullArea.Height / 640d;
            if (rx < ry)
            {
                this.myBall.Radius = (int)(rx * 27d);
                this.MaxMoveSpeed = (int)(27 * rx);
            }
            else
            {
                this.myBall.Radius = (int)(ry * 27d);
                this.MaxMoveSpeed = (int)(27 * ry);
            }
            #endregion

            #region Player-Position
            // Centres the ball in a 48-pixel reference cell. For maze 1 ("388,556") at ratio 0.5
            // with radius 13: X = 194 + 13 + (24 - 26) / 2 = 206, and Y = 278 + 13 - 1 = 290.
            string[] p = ((string)BallPositions[CurrentMaze]).Split(',');
            int posCx = Convert.ToInt32(p[0]);
            int posCy = Convert.ToInt32(p[1]);
            myBall.Position.X = (int)(rx * (double)posCx) + myBall.Radius + ((int)(rx * (double)48) - (2 * myBall.Radius)) / 2;
            myBall.Position.Y = (int)(ry * (double)posCy) + myBall.Radius + ((int)(ry * (double)48) - (2 * myBall.Radius)) / 2;
            #endregion

            #endregion
        }

        #endregion

        #region Power and volume management
        /// <summary>
        /// Wakes the device for ringing. It takes the backlight requirement unless one is already
        /// held, turns the display on, brings the form forward and hides the taskbar. The sound
        /// requirement is taken only once, followed by a one-second wait; tmrPowerState then resets
        /// the idle timer every 9 seconds.
        /// </summary>
        private void EnablePhone()
        {
            Functions.ForcePower();

            if (Variables.BKLPower == IntPtr.Zero)
                Variables.BKLPower = Functions.SetPowerRequirement("BKL1:", Functions.CEDevicePowerState.D1, 1, IntPtr.Zero, 0);
            Display.PowerOn();
            SetForegroundWindow(this.Handle);
            Functions.HideTaskbar(this.TaskHeight);

            if (this.WavStateHandle == IntPtr.Zero)
            {
                //Set sound state fullpower
                this.WavStateHandle = Functions.SetPowerRequirement("WAV1:", Functions.CEDevicePowerState.D0, 1, IntPtr.Zero, 0);
                System.Threading.Thread.Sleep(1000);
            }
            this.tmrPowerState.Enabled = true;

        }

        /// <summary>
        /// Used when snoozing. It turns the display off if SnoozeBacklight is set and gives up the
        /// backlight requirement, but the sound requirement stays held.
        /// </summary>
        private void DisablePhone()
        {
            if (Variables.SnoozeBacklight)
                Display.PowerOff();
            if (Variables.BKLPower != IntPtr.Zero)
            {
                Functions.ReleasePowerRequirement(Variables.BKLPower);
                Variables.BKLPower = IntPtr.Zero;
            }
        }
        #endregion

        /// <summary>
        /// Returns true once closing has begun, and false while a confirmation is pending or after
        /// it was declined. Vibration stops in every case. On success it stops the player, restores
        /// the captured volumes and starts tmrClose, which exits on its next tick.
        /// </summary>
        private bool CloseAlarm()
        {
            // The snooze and backlight flags are saved so that a No in the yes/no confirmation can
            // put them back.
            bool st = this.TimerSnooze;
            bool bo = this.TimerBacklightOffSec;

            this.TimerSnooze = false;

            this.BacklightOff = Variables.BacklightOffSec;
            this.TimerBacklightOffSec = false;

            if (TimerVibrate)
                TimerVibrate = false;

            if (vibThr != null)
            {
                vibThr.Abort();
                vibThr = null;
            }
            Functions.VibrateStop();

            // Modes 0 to 2 start a quiz and return false; once the quiz is solved, EndLabyrinth
            // calls CloseAlarm again with ConfirmClose off. Mode 3 asks directly and goes on only
            // after Yes.
            if (nAlarm.ConfirmClose)
            {
                this.IsConfirmation = true;
                alGlobals.CloseAfterQuiz = true;
                bool e = true;
                if (nAlarm.ConfirmCloseMode == 0)
                {
                    #region Random
                    Random r = new Random();
                    int i = r.Next(1, 3);
                    switch (i)
                    {
                        case 1:
                            NextMaze();
                            ShowMaze();
                            break;
                        case 2:
                            NextMath();
                            ShowMaths();
                            break;
                    }
                    #endregion
                }
                else if (nAlarm.ConfirmCloseMode == 1)
                {
                    #region Maze only
                    NextMaze();
                    ShowMaze();
                    #endregion
                }
                else if (nAlarm.ConfirmCloseMode == 2)
                {
                    #region Math only
                    NextMath();
                    ShowMaths();
                    #endregion
                }
                else if (nAlarm.ConfirmCloseMode == 3)
                {
                    #region Confirm Yes / No
                    string tx = "Do you want to close the alarm?";
                    // Uses the translated text from slot 138 only when it is present and
                    // non-empty.
                    if (Variables.Languages[138] != null)
                        if (Variables.Languages[138].Length > 0)
                            tx = Variables.Languages[138];

                    // No is preselected, so an unthinking confirm keeps the alarm ringing.
                    DialogResult drr = MessageBox.Show(tx, "G-Alarm", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    if (drr == DialogResult.Yes)
                    {
                        e = false;
                    }
                    else
                    {
                        this.TimerBacklightOffSec = bo;
                        this.TimerSnooze = st;
                        alGlobals.CloseAfterQuiz = false;
                    }
                    #endregion
                }
                if (e)
                    return false;
            }

            // SaveToClose lets frmAlarm_Closing accept the close.
            this.SaveToClose = true;
            this.TimerFadeIn = false;

            if (SndPlayer != null)
            {
                SndPlayer.StopPlayback();
                SndPlayer.Dispose();
            }

            this.HasClosed = true;
            // Each value is restored only if it was captured (not -1). The two volumes are also
            // restored only if they differ from the current ones.
            if (nAlarm.ForceVolume && this.StartMode != -1)
            {
                Functions.SetVolumeMode(this.StartMode);
            }
            if (nAlarm.ForceVolume && Functions.GetStartVolume() != this.StartVolume && this.StartVolume != -1)
            {
                Functions.SetStartVolume(this.StartVolume);
            }
            if (nAlarm.ForceVolume && Functions.GetRingVolume() != this.StartRingerVolume && this.StartRingerVolume != -1)
            {
                Functions.SetRingVolume(this.StartRingerVolume);
            }
            this.tmrClose.Enabled = true;
            return true;
        }

        #region "Controls"

        #region frmAlarm
        /// <summary>
        /// Runs once. It releases the form's resources and then exits the whole application, not
        /// just this form.
        /// </summary>
        private void tmrClose_Tick(object sender, System.EventArgs e)
        {
            this.tmrClose.Enabled = false;
            this.DismissAll();
            Application.Exit();
        }

        /// <summary>
        /// Every 9 seconds, keeps the device from going idle while the alarm is active.
        /// </summary>
        private void tmrPowerState_Tick(object sender, System.EventArgs e)
        {
            Functions.SystemIdleTimerReset();
        }

        private void frmAlarm_Closed(object sender, EventArgs e)
        {
            DismissAll();
        }

        /// <summary>
        /// Stops vibration and the clock and power timers, releases the sound requirement, and
        /// disposes every skin image, buffer and sensor the form holds.
        /// </summary>
        private void DismissAll()
        {
            if (TimerVibrate)
                TimerVibrate = false;
            if (vibThr != null)
            {
                vibThr.Abort();
                vibThr = null;
            }
            Functions.VibrateStop();

            this.tmrClock.Enabled = false;
            this.tmrPowerState.Enabled = false;
            Functions.ReleasePowerRequirement(this.WavStateHandle);
            this.WavStateHandle = IntPtr.Zero;

            //Dispose memory
            if (this.LabyrinthImg != null) LabyrinthImg.Dispose();
            if (this.LabyrinthTxt != null) LabyrinthTxt.Dispose();
            this.imgSnooze.Dispose();
            this.imgStop.Dispose();
            this.imgMinimize.Dispose();
            this.imgNext.Dispose();
            this.imgPrev.Dispose();
            this.imgPlay.Dispose();
            this.imgVolD.Dispose();
            this.imgVolU.Dispose();
            this.imgMediaDown.Dispose();
            this.imgMediaUp.Dispose();
            this.imgMediaText.Dispose();
            this.imgMath1.Dispose();
            this.imgMath2.Dispose();
            this.imgMath3.Dispose();
            this.imgMath4.Dispose();
            this.imgMathTask.Dispose();
            this.imgMazeMathTime.Dispose();
            this.imgMazeMathBack.Dispose();
            this.imgAlarmTime.Dispose();
            if (this.imgWrongMaths != null) { this.imgWrongMaths.Dispose(); this.imgWrongMaths = null; }
            if (this.myBackBuffer != null) { this.myBackBuffer.Dispose(); this.myBackBuffer = null; }
            if (this.myBackBufferGraphics != null) { this.myBackBufferGraphics.Dispose(); this.myBackBufferGraphics = null; }
            if (this.BallImage != null) { this.BallImage.Dispose(); this.BallImage = null; }
            if (LightSensor != null) { LightSensor.Dispose(); LightSensor = null; }
            if (mySensor != null) { mySensor.Dispose(); mySensor = null; }
        }

        private void pictClose_Click(object sender, System.EventArgs e)
        {
            CloseAlarm();
        }

        /// <summary>
        /// Any close not started by CloseAlarm is cancelled, so the form can only be dismissed
        /// through CloseAlarm.
        /// </summary>
        private void frmAlarm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!this.SaveToClose)
            {
                e.Cancel = true;
            }
            else
            {
                if (!this.HasClosed)
                {
                    this.DismissAll();
                    e.Cancel = true;
                    this.CloseAlarm();
                }
            }
        }
        #endregion


        /// <summary>
        /// After subtracting calibration, reports FaceDown when X and Y both lie within ±2.5 and Z
        /// exceeds 2.5, for example (0.4, -1.0, 9.5). Any other reading, or a missing sensor, gives
        /// FaceUp.
        /// </summary>
        private ScreenOrientation IsFaceDown()
        {
            if (this.mySensor != null)
            {
                GVector acceleration = this.mySensor.GetGVector();

                #region "calculate the true gVector"
                double gForceX = acceleration.X - Variables.CalX;
                double gForceY = acceleration.Y - Variables.CalY;
                double gForceZ = acceleration.Z - Variables.CalZ; 
                #endregion

                const double limit = 2.5;
                if ((gForceX >= -limit && gForceX <= limit) && (gForceY >= -limit && gForceY <= limit) && (gForceZ > limit))
                {
                    return ScreenOrientation.FaceDown;
                }
                return ScreenOrientation.FaceUp;
            }
            return ScreenOrientation.FaceUp;
        }

        #region Image Generation
        /// <summary>
        /// Generates the screen images
        /// </summary>
        private void ImgAlarmTime()
        {
            // Renders a fresh copy of the alarm-time background on each call, with the time, the
            // long date and the description, plus the remaining snooze while snoozing. The new
            // image replaces and disposes the old one. An exception leaves the previous image
            // showing.
            try
            {
                Image img = ABitmap.Bmp(this.imgAlarmTime.Normal);
                using (Graphics gp = Graphics.FromImage(img))
                {
                    StringFormat f = new StringFormat();
                    f.Alignment = StringAlignment.Center;
                    f.LineAlignment = StringAlignment.Center;
                    Font fnt = new Font(FontFamily.GenericSansSerif, 20, FontStyle.Regular);
                    Rectangle r = new Rectangle(0, Functions.ScY(10), this.pictAlarmTime.Width, Functions.ScY(24));
                    gp.DrawString(Functions.Now().ToString(Variables.TimeFormat), Functions.GetFontSize(r.Size, Functions.Now().ToString(Variables.TimeFormat), fnt, this), new SolidBrush(Variables.FGColor), r, f);
                    fnt = new Font(FontFamily.GenericSansSerif, (int)9, FontStyle.Regular);
                    r = new Rectangle(0, Functions.ScY(34), this.pictAlarmTime.Width, Functions.ScY(16));
                    gp.DrawString(Functions.Now().ToLongDateString(), Functions.GetFontSize(r.Size, Functions.Now().ToLongDateString(), fnt, this), new SolidBrush(Variables.FGColor), r, f);
                    fnt = new Font(FontFamily.GenericSansSerif, (int)12, FontStyle.Regular);
                    r = new  Rectangle(0, Functions.ScY(53), this.pictAlarmTime.Width, Functions.ScY(16));
                    gp.DrawString(this.nAlarm.Description, Functions.GetFontSize(r.Size, this.nAlarm.Description, fnt, this), new SolidBrush(Variables.FGColor), r, f);
                    if (this.TimerSnooze && this.SnoozeTime > 0)
                    {
                        fnt = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
                        r = new Rectangle(0, this.pictAlarmTime.Height - Functions.ScY(20), this.pictAlarmTime.Width, Functions.ScY(16));

                        // Splits the seconds into minutes and seconds, so 125 gives "2 min 5 sec".
                        // When slot 140 is present, it replaces this text with |SNOOZEMINUTES| and
                        // |SNOOZESECONDS| filled in.
                        int min = (int)(System.Convert.ToDouble(SnoozeTime) / 60);
                        int scc = (int)(SnoozeTime - (min * 60));
                        string ef = "Snooze: " + min + " min " + scc + " sec";
                        if (Variables.Languages[140] != null)
                            if (Variables.Languages[140].Length > 0)
                                ef = Variables.Languages[140].Replace("|SNOOZEMINUTES|", min.ToString()).Replace("|SNOOZESECONDS|", scc.ToString());

                        gp.DrawString(ef, Functions.GetFontSize(r.Size, ef, fnt, this), new SolidBrush(Variables.FGColor), r, f);
                    }
                }
                if (this.pictAlarmTime.Image != null)
                    this.pictAlarmTime.Image.Dispose();
                this.pictAlarmTime.Image = img;
            }
            catch { }
            System.GC.Collect();
        }

        /// <summary>
        /// Generates the Mediaplayer text
        /// </summary>
        private void ImgMediaText()
        {
            // Draws the track title, the volume and the position and duration onto a copy of the
            // media-text background. IsMediaUpdating makes a nested call return at once.
            try
            {
                if (this.IsMediaUpdating)
                    return;
                IsMediaUpdating = true;
                if (SndPlayer != null)
                {
                    Image img = ABitmap.Bmp(this.imgMediaText.Normal);
                    using (Graphics gp = Graphics.FromImage(img))
                    {
                        StringFormat f = new StringFormat();
                        f.Alignment = StringAlignment.Near;
                        f.LineAlignment = StringAlignment.Center;

                        Font fnt = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
                        Rectangle r = new Rectangle(Functions.ScX(3), 0, this.pictMediaText.Width - Functions.ScX(3), Functions.ScY(18));
                        gp.DrawString(Variables.CurrentSong, fnt, new SolidBrush(Variables.FGColor), r, f);

                        fnt = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
                        r = new Rectangle(Functions.ScX(3), Functions.ScY(18), this.pictMediaText.Width / 2, Functions.ScY(18));

                        //Play duration and sound volume
                        if (VolumeControl == -1 && this.SndPlayer != null)
                            VolumeControl = SndPlayer.ReadVolume();
                        gp.DrawString("Volume: " + VolumeControl.ToString() + "%", fnt, new SolidBrush(Variables.FGColor), r, f);

                        // Position and duration are drawn inside their own try, so a failing
                        // native query loses only that text.
                        try
                        {
                        f.Alignment = StringAlignment.Far;
                        f.LineAlignment = StringAlignment.Center;
                        r = new Rectangle(this.pictMediaText.Width / 2, Functions.ScY(18), this.pictMediaText.Width / 2 - Functions.ScX(3), Functions.ScY(18));
                        gp.DrawString(this.SndPlayer.GetCurrentPosition().ToString() + " / " + this.SndPlayer.GetSongDuration().ToString(), fnt, new SolidBrush(Variables.FGColor), r, f);
                        } catch (Exception ex) { Debug.W("frmAlarm", ex); }
                    }
                    // imgMediaText.Normal is the shared skin bitmap and is never disposed here;
                    // only previously generated images are disposed.
                    if (this.pictMediaText.Image != null && this.pictMediaText.Image != this.imgMediaText.Normal)
                        this.pictMediaText.Image.Dispose();
                    this.pictMediaText.Image = img;
                }
                else
                {
                    this.pictMediaText.Image = this.imgMediaText.Normal;
                }
            }
            catch { }
            System.GC.Collect();
            IsMediaUpdating = false;
        }

        /// <summary>
        /// Generates the time text on Maze
        /// </summary>
        private void ImgMazeTime()
        {
            // Re-renders the maze clock only when the formatted time text changes, so a
            // minutes-only format redraws once a minute. OnPaint draws the cached bitmap.
            try
            {
                string tm = Functions.Now().ToString(Variables.TimeFormat);
                if (tm != alGlobals.MazeTime)
                {
                    alGlobals.MazeTime = tm;
                    if (alGlobals.MazeTimeBmp != null)
                    {
                        alGlobals.MazeTimeBmp.Dispose();
                    }
                    alGlobals.MazeTimeBmp = ABitmap.Bmp(this.MathImage(this.imgMazeMathTime.Normal, alGlobals.MazeTime, new Font(FontFamily.GenericSansSerif, 20, FontStyle.Regular)));
                    System.GC.Collect();
                }
            }
            catch { }
        }

        /// <summary>
        /// Generates the time text on Math
        /// </summary>
        private void ImgMathTime()
        {
            // Redraws the math clock only when the time text changes. It also makes the time box
            // visible again after it was hidden.
            try
            {
                string tm = Functions.Now().ToString(Variables.TimeFormat);
                if (tm != alGlobals.Time)
                {
                    alGlobals.Time = tm;
                    if (this.pictMathTime.Image != null) this.pictMathTime.Image.Dispose();
                    this.pictMathTime.Image = this.MathImage(this.imgMazeMathTime.Normal, alGlobals.Time, new Font("Tahoma", 20, FontStyle.Regular));
                    if (!this.pictMathTime.Visible) this.pictMathTime.Visible = true;
                    System.GC.Collect();
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// The form's one-second heartbeat. In order, it checks the exit signal, refreshes the
        /// visible images, handles RepeatMinutes, the backlight requirement, forced playback, phone
        /// calls and the media refresh, starts first playback, runs the snooze countdown and
        /// wakeup, then the backlight timeout, auto-snooze, light muting and fade-in. The backlight
        /// section can return early and skip the sections after it.
        /// </summary>
        private void tmrClock_Tick(object sender, EventArgs e)
        {
            // A file named close in the startup folder closes the alarm without confirmation. The
            // clock is stopped first so the check does not run again.
            if (File.Exists(Functions.StartupPath + "\\close"))
            {
                Debug.W("frmAlarm", "Caught exit signal");
                this.nAlarm.ConfirmClose = false;
                this.tmrClock.Enabled = false;
                this.CloseAlarm();
                return;
            }

            //Screen Images
            if (this.pnlAlBackground.Visible)
            {
                ImgAlarmTime();
            }
            if (this.pnlMedia.Visible && this.SndPlayer != null)
            {
                ImgMediaText();
            }
            if (this.pnlMath.Visible)
            {
                // During a confirmation quiz the time box shows the back image instead of the
                // clock.
                if (IsConfirmation)
                    this.pictMathTime.Image = this.imgMazeMathBack.Normal;
                else
                    ImgMathTime();
            }
            if (this.IsLabyrinth && !IsConfirmation)
            {
                ImgMazeTime();
            }

            //Repeat auto-alarm
            if (this.nAlarm.RepeatMinutes > 0 && !this.TimerSnooze)
            {
                TimeSpan ts = Functions.Now() - this.RunStart;
                ts = ts.Subtract(this.SnoozeTimeSpan);
                this.RunSeconds = (int)ts.TotalSeconds;
                if (this.nAlarm.RepeatMinutes * 60 < this.RunSeconds)
                {
                    this.nAlarm.ConfirmClose = false;
                    this.CloseAlarm();
                }
            }

            //Release backlight
            if (this.SndPlayer != null && Variables.BKLPower != IntPtr.Zero && this.SndPlayer.Playing())
            {
                Functions.ReleasePowerRequirement(Variables.BKLPower);
                Variables.BKLPower = IntPtr.Zero;
            }

            //music force play
            if (TimerForcePlay && SndPlayer != null && !SndPlayer.Playing() && !SndPlayer.DoSleep && SnoozeTime <= 0)
            {
                if (ForcePlayCount >= 5)
                {
                    SndPlayer.PlayPause();
                    ForcePlayCount = -1;
                }
                ForcePlayCount++;
            }
            else
            {
                ForcePlayCount = 0;
            }

            #region "Snooze"
            // A phone call while ringing snoozes the alarm. A running quiz is ended first with
            // MazesNumber forced to 1, so EndLabyrinth schedules no further quiz (any count mod 1
            // is 0).
            if (!this.TimerSnooze)
            {
                //Phone call
                try
                {
                    if (Functions.IsCalling())
                    {
                        if (IsLabyrinth)
                        {
                            int ms = nAlarm.MazesNumber;
                            nAlarm.MazesNumber = 1;
                            EndLabyrinth();
                            nAlarm.MazesNumber = ms;
                        }
                        this.pictSnooze_MouseDown(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                        this.pictSnooze_MouseUp(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                    }
                }
                catch (Exception ex) { Debug.W("frmAlarm", ex); }
            }
            #endregion

            // The paired clicks leave the panel's visibility as it was, while re-running
            // ImgMediaText and BringToFront.
            if (TimerMediaUpDown)
            {
                TimerMediaUpDown = false;
                //Fix volume problem
                if (!this.pnlMedia.Visible)
                {
                    this.pictMediaUp_Click(new object(), new EventArgs());
                    this.pictMediaDown_Click(new object(), new EventArgs());
                }
                else
                {
                    this.pictMediaDown_Click(new object(), new EventArgs());
                    this.pictMediaUp_Click(new object(), new EventArgs());
                }
            }


            #region "Play"
            // First tick only. It builds the playlist from the '|'-separated paths, skipping empty
            // entries and missing files. If none remain, the emergency sound is used, and an
            // IOException is thrown when that file is missing too.
            if (TimerPlay)
            {
                TimerPlay = false;
                Debug.W("frmAlarm", "tmrPlay");

                #region "Settings"
                if (Convert.ToBoolean(nAlarm.Random)) 
                    this.SndPlayer.RandomPlay = true;

                // Pause is given in seconds, so 3 becomes a 3000 ms gap between tracks.
                this.SndPlayer.DoPause = (int)nAlarm.Pause * 1000;
                #endregion

                #region "Playlist"
                int ip = 0;
                string[] p = nAlarm.Playlist.Split(Convert.ToChar("|"));
                for (int i = 0; i < p.Length; i++)
                {
                    if (p[i].Length > 0)
                    {
                        if (File.Exists(p[i]))
                        {
                            this.SndPlayer.AddSong(p[i]);
                            ip++;
                        }
                    }
                }
                #endregion

                #region "emergency playlist"
                if (ip < 1)
                {
                    if (!File.Exists(Variables.EmergencySound))
                    {
                        throw new IOException(string.Format("Can't find emergency sound file: {0}", Variables.EmergencySound));
                    }
                    this.SndPlayer.AddSong(Variables.EmergencySound);
                }
                #endregion

                this.PlayNextSong();

                // The fade-in starts from the 0 set in the constructor; without fade-in the volume
                // goes to full at once.
                if (Convert.ToBoolean(nAlarm.FadeIn))
                {
                    this.FadeInDurationCount = 0;
                    this.TimerFadeIn = true;
                }
                else
                    this.SndPlayer.NewVolume(100);
                if (nAlarm.ForceVolume)
                {
                    Functions.SetVolume(Functions.NextVolume(nAlarm.Volume - 1));
                    Functions.SetRingVolume(Functions.NextRingVolume(nAlarm.Volume));
                }

                // AutoSnooze counts down once per tick, about once a second.
                if (nAlarm.AutoSnooze > 0)
                {
                    this.AutoSnooze = nAlarm.AutoSnooze;
                    this.TimerAutoSnooze = true;
                }

                #region "Force resetting the sound amp"
                if (Variables.LightOnMuting && this.LightSensor != null)
                {
                    this.Bright = LightSensor.GetLumens();
                    this.BrightOld = this.Bright;
                }
                #endregion

                //Repeat enable media ++
                this.pictPlayPause_Click(new object(), new EventArgs());
                this.pictPlayPause_Click(new object(), new EventArgs());

                TimerForcePlay = true;
                this.TimerMediaUpDown = true;
            }
            #endregion

            #region "Timer Snooze"
            if (this.TimerSnooze)
            {
                #region "Count down"

                // SnoozeTime is recomputed from SnoozeEnd on every tick and rounded to whole
                // seconds.
                if (this.SnoozeEnd > Functions.Now())
                {
                    TimeSpan ts = this.SnoozeEnd - Functions.Now();
                    this.SnoozeTime = Convert.ToInt32(ts.TotalSeconds);
                }
                else
                {
                    this.SnoozeTime = 0;
                }

                #endregion
                #region "Phone call"
                // During a call, SnoozeTime is set to the full length for this tick only, which
                // holds off the power-up and wakeup checks below. SnoozeEnd is unchanged, so the
                // next tick recomputes the real remaining time.
                try
                {
                    if (Functions.IsCalling())
                    {
                        this.SnoozeTime = nAlarm.Snooze;
                    }
                }
                catch (Exception ex)
                {
                    Debug.W("frmAlarm", ex);
                }
                #endregion
                #region "Shutdown"
                // Ten seconds before wakeup the phone is powered up, so the sound path is ready
                // when playback restarts.
                if (this.SnoozeTime == 10)
                {
                    this.EnablePhone();
                }
                #endregion
                #region "Wakeup"
                // Wakeup: counts another ring and restores the sound power requirement. Playback
                // is restarted with the configured volume behaviour only when nothing is playing.
                if (this.SnoozeTime <= 0)
                {
                    this.RunTimes++;
                    TimerSnooze = false;

                    if (this.WavStateHandle == IntPtr.Zero)
                    {
                        //Set sound state fullpower
                        this.WavStateHandle = Functions.SetPowerRequirement("WAV1:", Functions.CEDevicePowerState.D0, 1, IntPtr.Zero, 0);
                        System.Threading.Thread.Sleep(1000);
                    }

                    if (!SndPlayer.Playing())
                    {
                        // The volumes are captured again here because Snooze restored the
                        // originals.
                        if (nAlarm.ForceVolume)
                        {
                            this.StartVolume = Functions.GetStartVolume();
                            this.StartRingerVolume = Functions.GetRingVolume();
                            this.StartMode = Functions.GetVolumeMode();
                            Functions.SetVolume(Functions.NextVolume(nAlarm.Volume - 1));
                            Functions.SetRingVolume(Functions.NextRingVolume(nAlarm.Volume));
                        }

                        if (Convert.ToBoolean(nAlarm.FadeIn))
                        {
                            this.SndPlayer.NewVolume(0);
                            this.FadeActVol = 0;
                            this.FadeInDurationCount = 0;
                            this.TimerFadeIn = true;
                        }
                        else
                            this.SndPlayer.NewVolume(100);

                        this.PlayNextSong();
                        //play fix ++
                        this.pictPlayPause_Click(new object(), new EventArgs());
                        this.pictPlayPause_Click(new object(), new EventArgs());
                        this.TimerMediaUpDown = true;
                    }

                    // NoMazeAfterSnooze skips the wake-up quiz after a snooze.
                    if (!nAlarm.NoMazeAfterSnooze)
                    {
                        NextQuiz();
                    }

                    if (nAlarm.Vibrate)
                    {
                        vibTimeSpan = new TimeSpan(0, 0, nAlarm.VibrateDelay);
                        vibStartTime = Functions.Now();
                        TimerVibrate = true;
                        vibThr = new Thread(VibratePattern);
                        vibThr.Priority = ThreadPriority.AboveNormal;
                        vibThr.Start();
                    }

                    if (Variables.BacklightOffSec > 0)
                    {
                        this.BacklightOff = Variables.BacklightOffSec;
                        this.TimerBacklightOffSec = true;
                    }
                    if (nAlarm.AutoSnooze > 0)
                    {
                        this.AutoSnooze = nAlarm.AutoSnooze;
                        this.TimerAutoSnooze = true;
                    }

                    #region "Force resetting the sound amp"
                    if (Variables.LightOnMuting && this.LightSensor != null)
                    {
                        this.Bright = LightSensor.GetLumens();
                        this.BrightOld = this.Bright;
                    }
                    #endregion

                    // The orientation ring is reset so that readings from before the snooze cannot
                    // trigger face-down muting at once.
                    if (Variables.GSensor && Variables.FaceDownMuting)
                    {
                        this.ScrOrient[0] = ScreenOrientation.Portrait;
                        this.ScrOrient[1] = ScreenOrientation.Portrait;
                        this.ScrOrient[2] = ScreenOrientation.Portrait;
                        this.ScrOrientSample = 0;
                        this.ScrOrient[this.ScrOrientSample++] = this.IsFaceDown();
                        this.ScrOrientSample %= this.ScrOrient.Length;
                    }

                    TimerForcePlay = true;
                }
                #endregion
            }
            #endregion

            #region "Focus Backlight"
            // The display turns off after BacklightOffSec focused ticks, for example 20 ticks for
            // a setting of 20. A setting of 0 or an active quiz stops the countdown, and the
            // return then skips the rest of this tick.
            if (this.IsFocused && this.TimerBacklightOffSec && Variables.AlarmBacklight)
            {
                if (Variables.BacklightOffSec == 0 || this.IsLabyrinth)
                {
                    this.TimerBacklightOffSec = false;
                    return;
                }
                this.BacklightOff--;
                if (this.BacklightOff <= 0)
                {
                    this.TimerBacklightOffSec = false;
                    this.BacklightOff = Variables.BacklightOffSec;
                    Display.PowerOff();

                    #region "Force resetting the sound amp"
                    // After the display turns off, the light sensor skips three ticks and takes a
                    // new baseline, so readings right after the switch are not compared.
                    if (Variables.LightOnMuting && this.LightSensor != null)
                    {
                        this.LightSensorWait = 2;
                        this.Bright = LightSensor.GetLumens();
                        this.BrightOld = this.Bright;
                    }
                    #endregion
                }

            }
            #endregion

            #region Auto-Snooze
            // Auto-snooze while ringing counts down once per tick. At zero it ends any quiz, with
            // MazesNumber forced to 1, and snoozes. DontResetAutoClose keeps RunStart, so
            // RepeatMinutes still counts from the first ring.
            if (this.TimerAutoSnooze && (!this.TimerSnooze || this.SnoozeTime <= 0))
            {
                if (this.AutoSnooze < 1 || nAlarm.AutoSnooze < 1)
                {
                    this.TimerAutoSnooze = false;
                }
                else
                {
                    this.AutoSnooze--;
                    if (this.AutoSnooze == 0)
                    {
                        if (this.IsLabyrinth)
                        {
                            int ms = nAlarm.MazesNumber;
                            nAlarm.MazesNumber = 1;
                            this.EndLabyrinth();
                            nAlarm.MazesNumber = ms;
                        }
                        this.DontResetAutoClose = true;
                        this.pictSnooze_MouseDown(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                        this.pictSnooze_MouseUp(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                        this.DontResetAutoClose = false;
                    }
                }
            }
            #endregion

            #region Show Lightsensor or cover Phone
            // A reading that rises above both Bright and BrightOld by at least the threshold
            // triggers snooze or close. The thresholds are 10, 20 and 60 for sensitivity 2, 1 and
            // 0. At sensitivity 2, Bright 5, BrightOld 6 and a reading of 17 give -12 and -11, so
            // it fires. A darker reading becomes the new baseline; a brighter one below the
            // threshold leaves the baseline unchanged.
            if (Variables.LightOnMuting && this.LightSensor != null && !this.IsLabyrinth && (!this.TimerSnooze || this.SnoozeTime <= 0) && !this.tmrSensorDisabled.Enabled)
            {
                double br = this.LightSensor.GetLumens();
                if (this.LightSensorWait >= 0)
                {
                    this.LightSensorWait--;
                    this.BrightOld = this.Bright;
                    this.Bright = br;
                }
                else
                {
                    #region "LightSensor normal
                    if (Variables.LightSensorSensitivity == 2)
                    {
                        if ((this.Bright - br <= -10) && (this.BrightOld - br <= -10))
                        {
                            if (Variables.LightOnMode == 0)
                            {
                                bool tu = nAlarm.ConfirmSnooze;
                                nAlarm.ConfirmSnooze = false;
                                this.pictSnooze_MouseDown(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                                this.pictSnooze_MouseUp(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                                nAlarm.ConfirmSnooze = tu;
                            }
                            else if (Variables.LightOnMode == 1)
                            {
                                nAlarm.ConfirmClose = false;
                                this.pictClose_Click(new object(), new EventArgs());
                            }
                        }
                        else if (this.Bright > br)
                        {
                            this.BrightOld = this.Bright;
                            this.Bright = br;
                        }
                    }
                        #endregion
                        #region "Lightsensor sensitive
                    else if (Variables.LightSensorSensitivity == 1)
                    {
                        if ((this.Bright - br <= -20) && (this.BrightOld - br <= -20))
                        {
                            if (Variables.LightOnMode == 0)
                            {
                                bool tu = nAlarm.ConfirmSnooze;
                                nAlarm.ConfirmSnooze = false;
                                this.pictSnooze_MouseDown(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                                this.pictSnooze_MouseUp(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                                nAlarm.ConfirmSnooze = tu;
                            }
                            else if (Variables.LightOnMode == 1)
                            {
                                nAlarm.ConfirmClose = false;
                                this.pictClose_Click(new object(), new EventArgs());
                            }
                        }
                        else if (this.Bright > br)
                        {
                            this.BrightOld = this.Bright;
                            this.Bright = br;
                        }
                    }
                        #endregion
                        #region "Lightsensor very sensitive
                    else if (Variables.LightSensorSensitivity == 0)
                    {
                        if ((this.Bright - br <= -60) && (this.BrightOld - br <= -60))
                        {
                            if (Variables.LightOnMode == 0)
                            {
                                bool tu = nAlarm.ConfirmSnooze;
                                nAlarm.ConfirmSnooze = false;
                                this.pictSnooze_MouseDown(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                                this.pictSnooze_MouseUp(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                                nAlarm.ConfirmSnooze = tu;
                            }
                            else if (Variables.LightOnMode == 1)
                            {
                                nAlarm.ConfirmClose = false;
                                this.pictClose_Click(new object(), new EventArgs());
                            }
                        }
                        else if (this.Bright > br)
                        {
                            this.BrightOld = this.Bright;
                            this.Bright = br;
                        }
                    }

                        #endregion
                }
            }
            #endregion

            #region "Fade-In"
            // On the first tick and then every FadeInDurationEvery ticks, the level rises by
            // FadeInSteps. It is capped at 100, which also ends the fade. With Every 3 and Steps
            // 1, ticks 0, 3 and 6 give levels 1, 2 and 3.
            if (this.TimerFadeIn)
            {
                if ((this.FadeInDurationCount == 0) || this.FadeInDurationCount % this.FadeInDurationEvery == 0)
                {
                    int act = this.FadeActVol;
                    int next = act + this.FadeInSteps;
                    if (next >= 100)
                    {
                        this.TimerFadeIn = false;
                        next = 100;
                    }
                    if (act < 100)
                    {
                        act = next;
                        this.SndPlayer.NewVolume(act);
                        this.FadeActVol = act;
                    }
                    this.VolumeControl = act;
                }
                this.FadeInDurationCount++;
            }
            #endregion
        }

        /// <summary>
        /// Left empty so that the background is not erased before OnPaint fills the whole client
        /// area from its back buffer.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs paintg)
        {
        }

        #region "Labyrinth control"

        private void DisposeBackBuffer()
        {
            if (myBackBuffer != null)
            {
                myBackBuffer.Dispose();
                myBackBuffer = null;
            }

            if (myBackBufferGraphics != null)
            {
                myBackBufferGraphics.Dispose();
                myBackBufferGraphics = null;
            }
        }

        /// <summary>
        /// Creates the back buffer when it is missing or the client size has changed. False means
        /// it could not be created, and OnPaint then draws nothing for this frame.
        /// </summary>
        private bool PrepareBackBuffer()
        {
            try
            {
                if (myBackBuffer == null ||
                    myBackBuffer.Width != ClientSize.Width ||
                    myBackBuffer.Height != ClientSize.Height)
                {
                    DisposeBackBuffer();
                    myBackBuffer = ABitmap.Bmp(ClientSize.Width, ClientSize.Height);
                    myBackBufferGraphics = Graphics.FromImage(myBackBuffer);
                }
            }
            catch
            {
                // couldn't create backbuffer or backbuffer graphics!!
                return false;
            }
            return true;
        }

        /// <summary>
        /// One explicit Euler step on a copy of the ball: the position moves by the old velocity,
        /// then the velocity grows by the scaled g-vector. At 100 px/s over 50 ms the ball moves 5
        /// px. A g component of 3000 scaled by 1/150 is 20, which adds 20 × 50 / 300 ≈ 3.3 to the
        /// velocity.
        /// </summary>
        private Ball ApplyDevicePhysics(GVector gVector, Ball ball, int millisecondsElapsed)
        {

            gVector = gVector.Scale(1d / (Variables.myArbitraryFeelGoodConstant));

            #region "Change the position of the ball"
            ball.Position.X += (ball.Velocity.X * millisecondsElapsed) / 1000;
            ball.Position.Y += (ball.Velocity.Y * millisecondsElapsed) / 1000;
            #endregion
            #region "Update the velocity of the ball"
            ball.Velocity.X += (gVector.X * millisecondsElapsed) / 300;
            ball.Velocity.Y += (gVector.Y * millisecondsElapsed) / 300;
            #endregion

            return ball;
        }

        /// <summary>
        /// Moves myBall towards the proposed position one pixel at a time, X first and then Y,
        /// within the screen. Before each step it probes two LabyrinthImg pixels just beyond the
        /// ball's leading edge. Black on either pixel stops that axis and zeroes its velocity;
        /// green on both ends the maze through EndLabyrinth. Only the velocity is taken from the
        /// proposed ball.
        /// </summary>
        private Ball ApplyScreenBounds(Ball NewBall)
        {
            // Black pixels of the collision image block movement, and pure green pixels (0, 255,
            // 0) end the maze.
            Color RoadColor = System.Drawing.Color.FromArgb(System.Drawing.Color.Black.ToArgb()),
                EndColor = System.Drawing.Color.FromArgb(0, 255, 0);

            // The integer start points of the pixel walks below.
            int x = (int)myBall.Position.X, y = (int)myBall.Position.Y;
            myBall.Velocity = NewBall.Velocity;
            Vector2D nbpos = NewBall.Position;

            #region "Rechtes Ende"
            if (nbpos.X > FullArea.Width)
            {
                nbpos.X = FullArea.Width;
            }
            if (nbpos.X < 0)
            {
                nbpos.X = 0;
            }
            if (nbpos.Y > FullArea.Height)
            {
                nbpos.Y = FullArea.Height;
            }
            if (nbpos.Y < 0)
            {
                nbpos.Y = 0;
            }
            #endregion

            Color col1, col2;

            // Each step re-probes from myBall's current position, so after a wall is hit the
            // remaining steps keep probing the same spot and the ball stays put.
            if (nbpos.X > myBall.Position.X)
            {
                for (int i = x; i <= nbpos.X; i++)
                {
                    col1 = LabyrinthImg.GetPixel((int)(myBall.Position.X + myBall.Radius + 1),
                        (int)(myBall.Position.Y - myBall.Radius + 1));
                    col2 = LabyrinthImg.GetPixel((int)(myBall.Position.X + myBall.Radius + 1),
                        (int)(myBall.Position.Y + myBall.Radius - 1));

                    if ((col1 != RoadColor) && (col2 != RoadColor))
                    {
                        myBall.Position.X = i;
                    }
                    else
                    {
                        myBall.Velocity.X = 0;
                    }
                    if ((col1 == EndColor) && (col2 == EndColor))
                    {
                        //Win
                        EndLabyrinth();
                        return myBall;
                    }
                }
            }
            if (nbpos.X < myBall.Position.X)
            {
                for (int i = x; i >= nbpos.X; i--)
                {
                    col1 = LabyrinthImg.GetPixel((int)(myBall.Position.X - 1 - myBall.Radius),
                        (int)(myBall.Position.Y - myBall.Radius + 1));

                    col2 = LabyrinthImg.GetPixel((int)(myBall.Position.X - 1 - myBall.Radius),
                        (int)(myBall.Position.Y + myBall.Radius - 1));

                    if ((col1 != RoadColor) && (col2 != RoadColor))
                    {
                        myBall.Position.X = i;
                    }
                    else
                    {
                        myBall.Velocity.X = 0;
                    }
                    if ((col1 == EndColor) && (col2 == EndColor))
                    {
                        //Win
                        EndLabyrinth();
                        return myBall;
                    }
                }
            }
            if (nbpos.Y > myBall.Position.Y)
            {
                for (int i = y; i <= nbpos.Y; i++)
                {
                    col1 = LabyrinthImg.GetPixel((int)(myBall.Position.X - myBall.Radius + 1),
                        (int)(myBall.Position.Y + myBall.Radius + 1));
                    col2 = LabyrinthImg.GetPixel((int)(myBall.Position.X + myBall.Radius - 1),
                        (int)(myBall.Position.Y + myBall.Radius + 1));

                    if ((col1 != RoadColor) && (col2 != RoadColor))
                    {
                        myBall.Position.Y = i;
                    }
                    else
                    {
                        myBall.Velocity.Y = 0;
                    }

                    if ((col2 == EndColor) && (col1 == EndColor))
                    {
                        //Win!
                        EndLabyrinth();
                        return myBall;
                    }
                }
            }
            if (nbpos.Y < myBall.Position.Y)
            {
                for (int i = y; i >= nbpos.Y; i--)
                {
                    col1 = LabyrinthImg.GetPixel((int)(myBall.Position.X - myBall.Radius + 1),
                        (int)(myBall.Position.Y - myBall.Radius - 1));
                    col2 = LabyrinthImg.GetPixel((int)(myBall.Position.X + myBall.Radius - 1),
                        (int)(myBall.Position.Y - myBall.Radius - 1));

                    if ((col1 != RoadColor) && (col2 != RoadColor))
                    {
                        myBall.Position.Y = i;
                    }
                    else
                    {
                        myBall.Velocity.Y = 0;
                    }

                    if ((col1 == EndColor) && (col2 == EndColor))
                    {
                        //Win
                        EndLabyrinth();
                        return myBall;
                    }
                }
            }
            return myBall;
        }

        /// <summary>
        /// During a maze, it moves the ball by sensor and keys, composites the texture, the clock
        /// or back image and the ball onto the back buffer, and copies that to the screen.
        /// Otherwise it just fills the background colour. Magenta in the ball image is drawn as
        /// transparent.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            ImageAttributes myAttributes = new ImageAttributes();
            myAttributes.SetColorKey(Color.Magenta, Color.Magenta);

            if (tmrLabyrinth.Enabled && IsLabyrinth)
            {
                base.OnPaint(e);

                // Pixels per metre, from the horizontal dots per inch (device cap 88) times 39.37
                // inches per metre. For example, 96 dpi gives about 3780.
                if (myDPM == 0)
                {
                    System.IntPtr dc = e.Graphics.GetHdc();
                    myDPM = GetDeviceCaps(dc, 88); //DPM = LOGPIXELSX
                    // dots per meter
                    myDPM *= 39.3700787; //=> 39.37 inches in a meter
                    e.Graphics.ReleaseHdc(dc);
                }

                #region "Move ball ++"
                //If a key is pressed simulate accelerometer
                int t = Environment.TickCount;

                #region "Sensor"
                if (Variables.GSensor)
                {
                    // The sensor is created lazily if it does not exist yet.
                    if (mySensor == null)
                    {
                        mySensor = GSensorFactory.CreateGSensor();
                    }
                    GVector gvector = this.mySensor.GetGVector();

                    // The g-vector is converted to pixels and the scaled calibration is subtracted
                    // before the physics step.
                    gvector = gvector.Scale(myDPM);  //from meters to pixels

                    #region "Calibration"
                    gvector.X -= Variables.CalX * myDPM;
                    gvector.Y -= Variables.CalY * myDPM;
                    gvector.Z -= Variables.CalZ * myDPM;
                    #endregion

                    // Integrates over the milliseconds since the last sensor frame.
                    Ball Ball = ApplyDevicePhysics(gvector, myBall,
                        t - myLastPaint);
                    //calculate a new screen position
                    myBall = ApplyScreenBounds(Ball); //check position and apply boundaries
                }
                #endregion
                #region "Key"
                // Keys move the ball by MoveSpeed pixels per frame, accelerating by 1 per frame up
                // to MaxMoveSpeed. With a sensor active, both moves apply in the same frame.
                if (KeyHoldDown)
                {
                    Ball nb = (Ball)myBall;
                    if (this.keyCode == Keys.Up)
                    {
                        nb.Position.Y -= MoveSpeed;
                    }
                    else if (this.keyCode == Keys.Down)
                    {
                        nb.Position.Y += MoveSpeed;
                    }
                    else if (this.keyCode == Keys.Left)
                    {
                        nb.Position.X -= MoveSpeed;
                    }
                    else if (this.keyCode == Keys.Right)
                    {
                        nb.Position.X += MoveSpeed;
                    }
                    myBall = ApplyScreenBounds(nb); //check position and apply boundaries
                    if (MoveSpeed < MaxMoveSpeed) MoveSpeed++;
                }
                #endregion
                #endregion

                if (!PrepareBackBuffer())
                {
                    return;
                }

                myBackBufferGraphics.DrawImage(this.LabyrinthTxt, 0, 0, this.FullArea, GraphicsUnit.Pixel);
                if (alGlobals.MazeTimeBmp != null && !IsConfirmation)
                {
                    myBackBufferGraphics.DrawImage(this.alGlobals.MazeTimeBmp, new Rectangle(this.pictMathTime.Left,
                        this.pictMathTime.Top,
                        this.pictMathTime.Width,
                        this.pictMathTime.Height), new Rectangle(0, 0, alGlobals.MazeTimeBmp.Width, alGlobals.MazeTimeBmp.Height), GraphicsUnit.Pixel);
                }
                if (this.IsConfirmation && this.imgMazeMathBack.Normal != null)
                {
                    myBackBufferGraphics.DrawImage(this.imgMazeMathBack.Normal, new Rectangle(this.pictMathTime.Left,
                        this.pictMathTime.Top,
                        this.pictMathTime.Width,
                        this.pictMathTime.Height), new Rectangle(0, 0, alGlobals.MazeTimeBmp.Width, alGlobals.MazeTimeBmp.Height), GraphicsUnit.Pixel);
                }

                if (this.BallImage != null)
                {
                    myBackBufferGraphics.DrawImage(
                        BallImage,
                        new Rectangle((int)Math.Round(myBall.Position.X - myBall.Radius),
                            (int)Math.Round(myBall.Position.Y - myBall.Radius),
                            myBall.Radius * 2, myBall.Radius * 2),
                        0, 0,
                        BallImage.Width, BallImage.Height,
                        GraphicsUnit.Pixel,
                        myAttributes);
                }

                e.Graphics.DrawImage(this.myBackBuffer, 0, 0);

                // The buffer is released after every frame, so PrepareBackBuffer creates a new one
                // on the next paint.
                DisposeBackBuffer();

                // myLastPaint advances only when the sensor is used, because key moves do not
                // depend on elapsed time.
                if (Variables.GSensor)
                {
                    myLastPaint = t;
                }
            }
            else
            {
                if (!PrepareBackBuffer())
                {
                    return;
                }
                myBackBufferGraphics.Clear(Variables.BGColor);

                e.Graphics.DrawImage(myBackBuffer, 0, 0);

                DisposeBackBuffer();
            }

        }

        /// <summary>
        /// At 50 ms intervals this repaints about 20 times a second, and each paint advances the
        /// ball.
        /// </summary>
        private void tmrLabyrinth_Tick(object sender, EventArgs e)
        {
            //invalidate so repaint
            this.Invalidate();
        }

        /// <summary>
        /// In a quiz, a tap on the time box during a confirmation cancels it. A tap whose 20-pixel
        /// square overlaps the ball's central square, whose side equals the radius, starts
        /// dragging. With radius 13 that square spans from X - 6 to X + 7.
        /// </summary>
        private void frmAlarm_MouseDown(object sender, MouseEventArgs e)
        {
            if (IsLabyrinth)
            {
                if (IsConfirmation && e.X >= this.pictMathTime.Left
                    && e.X <= this.pictMathTime.Width + this.pictMathTime.Left
                    && e.Y >= this.pictMathTime.Top
                    && e.Y <= this.pictMathTime.Top + this.pictMathTime.Height)
                {
                    this.CancelLabyrinth();
                }

                Rectangle rb = new Rectangle((int)(myBall.Position.X - myBall.Radius / 2),
                    (int)(myBall.Position.Y - myBall.Radius / 2),
                    myBall.Radius, myBall.Radius);
                Rectangle rm = new Rectangle(e.X - 10, e.Y - 10, 20, 20);

                if (rb.IntersectsWith(rm))
                {
                    this.BallPress = true;
                }
            }

        }

        private void frmAlarm_MouseUp(object sender, MouseEventArgs e)
        {
            this.BallPress = false;
        }

        /// <summary>
        /// Dragging proposes the finger position, and ApplyScreenBounds walks there from the
        /// current position, so walls still stop the ball.
        /// </summary>
        private void frmAlarm_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.BallPress && this.IsLabyrinth)
            {
                Ball nb = (Ball)myBall;
                nb.Position.X = e.X;
                nb.Position.Y = e.Y;
                myBall = ApplyScreenBounds(nb); //check position and apply boundaries
            }
        }

        /// <summary>
        /// Called when a quiz is solved. It restores the alarm screen, restarts the backlight
        /// countdown and the light baseline, then completes a pending close or snooze. Otherwise
        /// another quiz follows unless MazesShown is a multiple of MazesNumber: with 3, quizzes 1
        /// and 2 lead on and the third ends the series.
        /// </summary>
        private void EndLabyrinth()
        {
            System.GC.Collect();
            this.IsLabyrinth = false;
            this.tmrLabyrinth.Enabled = false;
            this.Invalidate();
            this.pnlMath.Visible = false;
            this.pnlAlBackground.Visible = true;

            #region "BL"
            if (Variables.BacklightOffSec > 0)
            {
                this.BacklightOff = Variables.BacklightOffSec;
                this.TimerBacklightOffSec = true;
            }
            #endregion
            #region "Force resetting the LightSensor amp"
            if (Variables.LightOnMuting && this.LightSensor != null)
            {
                this.Bright = LightSensor.GetLumens();
                this.BrightOld = this.Bright;
            }
            #endregion

            if (alGlobals.CloseAfterQuiz)
            {
                // ConfirmClose is cleared so that CloseAlarm closes without asking for another
                // quiz.
                nAlarm.ConfirmClose = false;
                this.CloseAlarm();
                return;
            }
            if (alGlobals.SnoozeAfterQuiz)
            {
                alGlobals.SnoozeAfterQuiz = false;
                // ConfirmSnooze is off only for the simulated press, then set back to true, which
                // was its value when the confirmation started.
                this.nAlarm.ConfirmSnooze = false;
                pictSnooze_MouseDown(new object(),
                    new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                pictSnooze_MouseUp(new object(),
                    new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                this.nAlarm.ConfirmSnooze = true;
                return;
            }

            #region "tmrMaze start"
            // The next quiz starts from a tmrShowNextMaze tick rather than inside this call.
            if (MazesShown % nAlarm.MazesNumber != 0)
            {
                this.tmrShowNextMaze.Enabled = true;
            }
            #endregion

        }

        /// <summary>
        /// Abandons a confirmation quiz. It returns to the alarm screen and drops the pending close
        /// or snooze, so the alarm keeps ringing.
        /// </summary>
        private void CancelLabyrinth()
        {
            System.GC.Collect();
            this.IsLabyrinth = false;
            this.tmrLabyrinth.Enabled = false;
            this.Invalidate();
            this.pnlMath.Visible = false;
            this.pnlAlBackground.Visible = true;
            #region "BL"
            alGlobals.CloseAfterQuiz = false;
            alGlobals.SnoozeAfterQuiz = false;
            if (Variables.BacklightOffSec > 0)
            {
                this.BacklightOff = Variables.BacklightOffSec;
                this.TimerBacklightOffSec = true;
            }
            #endregion
            #region "Force resetting the LightSensor amp"
            if (Variables.LightOnMuting && this.LightSensor != null)
            {
                this.Bright = LightSensor.GetLumens();
                this.BrightOld = this.Bright;
            }
            #endregion

        }
        #endregion

        /// <summary>
        /// Generates the snooze vibration
        /// </summary>
        private static void VibratePattern()
        {
            // Loops until TimerVibrate is cleared. It waits in 1-second steps until the delay has
            // passed, then repeats three 200 ms pulses separated by 200 ms gaps and followed by a
            // 2-second pause, a 3-second cycle. The flag is checked between pulses, so a stop cuts
            // the pattern short.
            while (TimerVibrate)
            {
                if ((Functions.Now() - vibStartTime) >= vibTimeSpan)
                {
                    Functions.VibrateStart();
                    Thread.Sleep(200);
                    if (!TimerVibrate) return;
                    Functions.VibrateStop();
                    Thread.Sleep(200);
                    if (!TimerVibrate) return;
                    Functions.VibrateStart();
                    Thread.Sleep(200);
                    if (!TimerVibrate) return;
                    Functions.VibrateStop();
                    Thread.Sleep(200);
                    if (!TimerVibrate) return;
                    Functions.VibrateStart();
                    Thread.Sleep(200);
                    if (!TimerVibrate) return;
                    Functions.VibrateStop();
                    Thread.Sleep(2000);
                }
                else
                {
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Starts the 800 ms tmrContextMenu: releasing before it fires counts as a tap and snoozes,
        /// while holding lets it open the snooze menu. Sensors pause for 5 seconds so that handling
        /// the phone does not trigger them.
        /// </summary>
        private void pictSnooze_MouseDown(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictSnooze, this.imgSnooze.Pressed);
            this.tmrSensorDisabled.Enabled = true;
            this.tmrContextMenu.Enabled = true;
            this.SnoozePoint = new Point(e.X, e.Y);
        }

        /// <summary>
        /// Runs GAlarmReload.exe with "snooze &lt;seconds&gt;" and blocks until it exits.
        /// </summary>
        private void SnoozeWakeUp(long Wakeup)
        {
            System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo();
            pi.Arguments = "snooze " + Convert.ToString(Wakeup);
            pi.FileName = Functions.StartupPath + "\\GAlarmReload.exe";
            pi.UseShellExecute = false;
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = pi;
            p.Start();
            p.WaitForExit();
        }

        /// <summary>
        /// Pauses the sound, restores the captured volumes, picks the snooze length, schedules the
        /// external wakeup, stops vibration and powers down. tmrClock_Tick then counts down to
        /// SnoozeEnd. Once RepeatTimes is reached, it closes the alarm instead.
        /// </summary>
        private void Snooze()
        {
            Debug.W("frmAlarm", "Snooze");

            //Sound
            TimerForcePlay = false;

            //Snooze reset
            this.tmrSensorDisabled.Enabled = false;
            this.tmrSensorDisabled.Enabled = true;
            if (!this.DontResetAutoClose)
            {
                this.RunSeconds = 0;
                this.RunStart = Functions.Now();
            }
            if (this.TimerBacklightOffSec)
            {
                this.TimerBacklightOffSec = false;
            }
            // With RepeatTimes 3, RunTimes is 3 after two wakeups, so the third snooze request
            // closes the alarm.
            if (nAlarm.RepeatTimes > 0 && nAlarm.RepeatTimes <= RunTimes)
            {
                nAlarm.ConfirmClose = false;
                CloseAlarm();
                return;
            }

            if (SndPlayer != null)
            {
                // A playing track is paused so the wakeup can resume it; a silent player is
                // stopped.
                if (SndPlayer.Playing())
                {
                    SndPlayer.PlayPause();
                }
                else
                {
                    SndPlayer.StopPlayback();
                }
            }
            if (nAlarm.ForceVolume && this.StartMode != -1)
            {
                Functions.SetVolumeMode(this.StartMode);
            }
            if (nAlarm.ForceVolume && Functions.GetStartVolume() != this.StartVolume && this.StartVolume != -1)
            {
                Functions.SetStartVolume(this.StartVolume);
            }
            if (nAlarm.ForceVolume && Functions.GetRingVolume() != this.StartRingerVolume && this.StartRingerVolume != -1)
            {
                Functions.SetRingVolume(this.StartRingerVolume);
            }

            // Mode 0 uses Snooze as it is. Mode 1 draws from [min(RandomMinSnooze, Snooze),
            // Snooze]. Mode 2 shrinks it by DecreaseSnooze percent per earlier snooze, with a
            // 15-second floor; with 600 s and 20 %, successive snoozes last 600, 480 and 384
            // seconds.
            this.SnoozeTime = nAlarm.Snooze;
            if (nAlarm.SnoozeMode == 1)
            {
                Random rndTime = new Random();
                this.SnoozeTime = rndTime.Next(Math.Min(nAlarm.RandomMinSnooze, nAlarm.Snooze), nAlarm.Snooze + 1); //RND
            }
            else if (nAlarm.SnoozeMode == 2)
            {
                this.DecreaseSteps++;
                this.SnoozeTime = nAlarm.Snooze;
                for (int I = 1; I <= this.DecreaseSteps; I++)
                {
                    this.SnoozeTime = (long)(this.SnoozeTime * (1 - nAlarm.DecreaseSnooze / 100d) + 0.5);
                }
                if (this.SnoozeTime < 15) 
                    this.SnoozeTime = 15;
            }
            // Added to the running total so that RepeatMinutes ignores snoozed time.
            this.SnoozeTimeSpan = this.SnoozeTimeSpan.Add(new TimeSpan(0, 0, (int)this.SnoozeTime));

            //Snoozewakeup
            long wkTime = this.SnoozeTime - 25;
            if (wkTime <= 0) wkTime = this.SnoozeTime - 14;
            this.SnoozeWakeUp(wkTime);
            this.SnoozeEnd = Functions.Now().AddSeconds(this.SnoozeTime);


            //Vibration
            if (TimerVibrate)
            {
                TimerVibrate = false;
            }
            if (vibThr != null)
            {
                vibThr.Abort();
                vibThr = null;
            }
            Functions.VibrateStop();

            #region Set Snooze
            // From here on, tmrClock_Tick counts down and handles the wakeup.
            this.TimerSnooze = true;
            #endregion

            DisablePhone(); //Power & backlight
        }

        private void pictSnooze_MouseUp(object sender, MouseEventArgs e)
        {
            // A still-running tmrContextMenu means a short tap. With ConfirmSnooze, a quiz or a
            // question is shown instead, and SnoozeAfterQuiz lets EndLabyrinth repeat this press
            // with confirmation off. A Yes in mode 3 re-enables the timer so the block below
            // snoozes.
            Skin.SetGraphic(ref this.pictSnooze, this.imgSnooze.Normal);
            if (nAlarm.ConfirmSnooze && this.tmrContextMenu.Enabled)
            {
                this.tmrContextMenu.Enabled = false;
                alGlobals.SnoozeAfterQuiz = true;
                this.IsConfirmation = true;
                bool v = true;
                if (nAlarm.ConfirmSnoozeMode == 0)
                {
                    Random r = new Random();
                    int i = r.Next(1, 3);
                    switch (i)
                    {
                        case 1:
                            NextMath();
                            ShowMaths();
                            break;
                        case 2:
                            NextMaze();
                            ShowMaze();
                            break;
                    }
                }
                else if (nAlarm.ConfirmSnoozeMode == 1)
                {
                    NextMaze();
                    ShowMaze();
                }
                else if (nAlarm.ConfirmSnoozeMode == 2)
                {
                    NextMath();
                    ShowMaths();
                }
                else if (nAlarm.ConfirmSnoozeMode == 3)
                {
                    #region Confirm Yes / No
                    string tx = "Do you want to snooze the alarm?";
                    if (Variables.Languages[139] != null)
                        if (Variables.Languages[139].Length > 0)
                            tx = Variables.Languages[139];

                    DialogResult drr = MessageBox.Show(tx, "G-Alarm", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    alGlobals.SnoozeAfterQuiz = false;
                    if (drr == DialogResult.Yes)
                    {
                        this.tmrContextMenu.Enabled = true;
                        v = false;
                    }
                    #endregion
                }
                if (v)
                    return;
            }

            if (this.tmrContextMenu.Enabled)
            {
                this.tmrContextMenu.Enabled = false;
                this.Snooze();
            }
        }

        private void pictClose_MouseDown(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictClose, this.imgStop.Pressed);
        }

        private void pictClose_MouseUp(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictClose, this.imgStop.Normal);
        }

        private void frmAlarm_Activated(object sender, EventArgs e)
        {
            // Restarts the backlight countdown whenever the form is activated.
            if (Variables.BacklightOffSec > 0)
            {
                this.BacklightOff = Variables.BacklightOffSec;
                this.TimerBacklightOffSec = true;
            }
        }

        private void frmAlarm_GotFocus(object sender, EventArgs e)
        {
            // IsFocused gates the backlight countdown in tmrClock_Tick.
            this.IsFocused = true;
            if (Variables.BacklightOffSec > 0)
            {
                this.BacklightOff = Variables.BacklightOffSec;
                this.TimerBacklightOffSec = true;
            }
            if (!this.IgnoreFocus)
                Functions.HideTaskbar(this.TaskHeight);
        }

        private void frmAlarm_KeyDown(object sender, KeyEventArgs e)
        {
            keyDown(e.KeyCode);
        }
        private void keyDown(Keys inKeyCode)
        {
            // Enter, MButton, RButton and F23 act as the snooze button outside a quiz, and any
            // other key is stored for maze movement. KeyHoldDown stays set until keyUp, so
            // auto-repeat does nothing.
            if (!KeyHoldDown)
            {
                if (inKeyCode == System.Windows.Forms.Keys.Return ||
                    inKeyCode == System.Windows.Forms.Keys.MButton ||
                    inKeyCode == System.Windows.Forms.Keys.RButton ||
                    inKeyCode == System.Windows.Forms.Keys.F23)	//Linksschalter beim Audiokasten
                {
                    KeyHoldDown = true;
                    if (!this.IsLabyrinth)
                    {
                        this.pictSnooze_MouseDown(new object(),
                            new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                        this.pictSnooze_MouseUp(new object(),
                            new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    this.keyCode = inKeyCode;
                    this.KeyHoldDown = true;
                }
            }
        }

        private void frmAlarm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            keyUp();
        }
        private void keyUp()
        {
            KeyHoldDown = false;
            MoveSpeed = 1;
        }

        private void SnoozeForMinutes(int i)
        {
            // Runs a normal snooze press with a temporary fixed length of i minutes, so 15 gives
            // 900 seconds. The alarm's own length and mode are restored afterwards.
            int msnz = nAlarm.Snooze, msnm = nAlarm.SnoozeMode;
            nAlarm.Snooze = i * 60;
            nAlarm.SnoozeMode = 0;
            pictSnooze_MouseDown(new object(),
                new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            pictSnooze_MouseUp(new object(),
                new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            nAlarm.Snooze = msnz;
            nAlarm.SnoozeMode = msnm;
        }

        #region "SnoozeContextMenu"
        private void mnuSnooze5_Click(object sender, EventArgs e)
        {
            SnoozeForMinutes(5);
        }

        private void mnuSnooze10_Click(object sender, EventArgs e)
        {
            SnoozeForMinutes(10);
        }

        private void mnuSnooze15_Click(object sender, EventArgs e)
        {
            SnoozeForMinutes(15);
        }

        private void mnuSnooze20_Click(object sender, EventArgs e)
        {
            SnoozeForMinutes(20);
        }

        private void mnuSnooze30_Click(object sender, EventArgs e)
        {
            SnoozeForMinutes(30);
        }

        private void mnuSnooze45_Click(object sender, EventArgs e)
        {
            SnoozeForMinutes(45);
        }

        private void mnuSnooze60_Click(object sender, EventArgs e)
        {
            SnoozeForMinutes(60);
        }
        #endregion

        private void tmrContextMenu_Tick(object sender, EventArgs e)
        {
            // Long press: the timer is stopped first, so the simulated release only restores the
            // button image and does not snooze. The menu then opens at the press point.
            this.tmrContextMenu.Enabled = false;
            this.pictSnooze_MouseUp(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            this.cntSnooze.Show(this, this.SnoozePoint);
        }

        private void tmrSensorDisabled_Tick(object sender, EventArgs e)
        {
            // After the 5-second pause, the orientation ring restarts with Portrait and one fresh
            // reading, as at startup.
            this.tmrSensorDisabled.Enabled = false;
            for (int I = 0; I < this.ScrOrient.Length; I++)
            {
                this.ScrOrient[I] = ScreenOrientation.Portrait;
            }
            this.ScrOrientSample = 0;
            this.ScrOrient[this.ScrOrientSample++] = this.IsFaceDown();
            this.ScrOrientSample %= this.ScrOrient.Length;
        }

        private void tmrShowNextMaze_Tick(object sender, EventArgs e)
        {
            // Starts the next quiz scheduled by EndLabyrinth.
            this.tmrShowNextMaze.Enabled = false;
            this.NextQuiz();
        }

        private void InvisibleMaths()
        {
            // Wrong answer: hides the quiz and shows a red overlay, built once and then reused,
            // for 2 seconds. tmrWrongMaths then asks a harder question.
            if (this.imgWrongMaths == null)
            {
                this.imgWrongMaths = Skin.DrawFromEmbedded("GAlarmScreen.Gfx.red.png", Skin.AlarmWallpaper, new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height));
            }
            this.pictMath1.Visible = false;
            this.pictMath2.Visible = false;
            this.pictMath3.Visible = false;
            this.pictMath4.Visible = false;
            this.pictMathTask.Visible = false;
            this.pictMathTime.Visible = false;
            this.pictMathWP.Image = this.imgWrongMaths;
            try { this.pictMath1.Image.Dispose(); this.pictMath2.Image.Dispose(); this.pictMath3.Image.Dispose(); this.pictMath4.Image.Dispose(); }
            catch { }
            this.tmrWrongMaths.Enabled = true;
        }

        private void VisibleMaths()
        {
            pictMathWP.Image = Skin.AlarmWallpaper;
            this.pictMath1.Visible = true;
            this.pictMath2.Visible = true;
            this.pictMath3.Visible = true;
            this.pictMath4.Visible = true;
            this.pictMathTask.Visible = true;
            this.pictMathTime.Visible = true; 
        }

        /// <summary>
        /// 0=left top
        /// 1=right top
        /// 2=left bottom
        /// 3=right bottom
        /// </summary>
        private int RightMath = -1;
        /// <summary>
        /// The four answers in button order, kept for redrawing pressed buttons.
        /// </summary>
        private int[] MathErg;

        private void pictMath1_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.RightMath == 0)
            {
                this.EndLabyrinth();
            }
            else
            {
                this.InvisibleMaths();
            }
        }

        private void pictMath2_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.RightMath == 1)
            {
                this.EndLabyrinth();
            }
            else
            {
                this.InvisibleMaths();
            }
        }

        private void pictMath3_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.RightMath == 2)
            {
                this.EndLabyrinth();
            }
            else
            {
                this.InvisibleMaths();
            }
        }

        private void pictMath4_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.RightMath == 3)
            {
                this.EndLabyrinth();
            }
            else
            {
                this.InvisibleMaths();
            }
        }

        private void pictMath1_MouseDown(object sender, MouseEventArgs e)
        {
            // Replaced by the pressed image carrying the same answer.
            this.pictMath1.Image.Dispose();
            this.pictMath1.Image = MathImage(this.imgMath1.Pressed,this.MathErg[0]);
        }

        private void pictMath2_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictMath2.Image.Dispose();
            this.pictMath2.Image = MathImage(this.imgMath2.Pressed, this.MathErg[1]);
        }

        private void pictMath3_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictMath3.Image.Dispose();
            this.pictMath3.Image = MathImage(this.imgMath3.Pressed, this.MathErg[2]);
        }

        private void pictMath4_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictMath4.Image.Dispose();
            this.pictMath4.Image = MathImage(this.imgMath4.Pressed, this.MathErg[3]);
        }

        //Determine the alarm-stop position
        private void tmrFaceDown_Tick(object sender, EventArgs e)
        {
            // Three agreeing samples form a settled orientation. Turning the device from a settled
            // face-up to face-down, or the other way round, triggers snooze or close. The current
            // reading is then added to the ring.
            ScreenOrientation mySO = ScreenOrientation.Portrait;
            if ((ScrOrient[0] == ScreenOrientation.FaceDown)
                && (ScrOrient[1] == ScreenOrientation.FaceDown)
                && (ScrOrient[2] == ScreenOrientation.FaceDown))
            {
                mySO = ScreenOrientation.FaceDown;
            }
            else if ((ScrOrient[0] == ScreenOrientation.FaceUp)
                && (ScrOrient[1] == ScreenOrientation.FaceUp)
                && (ScrOrient[2] == ScreenOrientation.FaceUp))
            {
                mySO = ScreenOrientation.FaceUp;
            }
            if (Variables.FaceDownMuting && this.mySensor != null && !this.IsLabyrinth)
            {
                if (!this.TimerSnooze || (this.SnoozeTime <= 0))
                {
                    if (!this.tmrSensorDisabled.Enabled)
                    {
                        if (mySO == ScreenOrientation.FaceUp)
                        {
                            if (this.IsFaceDown() == ScreenOrientation.FaceDown)
                            {
                                if (Variables.FaceDownMode == 0)
                                {
                                    bool tc = nAlarm.ConfirmSnooze;
                                    nAlarm.ConfirmSnooze = false;
                                    Debug.W("frmAlarm", "FaceDown > Snooze");
                                    this.pictSnooze_MouseDown(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                                    this.pictSnooze_MouseUp(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                                    nAlarm.ConfirmSnooze = tc;
                                }
                                else if (Variables.FaceDownMode == 1)
                                {
                                    nAlarm.ConfirmClose = false;
                                    Debug.W("frmAlarm", "FaceDown > Close");
                                    this.pictClose_Click(new object(), new EventArgs());
                                }
                            }
                        }
                        else if (mySO == ScreenOrientation.FaceDown)
                        {
                            if (this.IsFaceDown() == ScreenOrientation.FaceUp)
                            {
                                if (Variables.FaceDownMode == 0)
                                {
                                    bool tc = nAlarm.ConfirmSnooze;
                                    nAlarm.ConfirmSnooze = false;
                                    Debug.W("frmAlarm", "FaceDown > Snooze");
                                    this.pictSnooze_MouseDown(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                                    this.pictSnooze_MouseUp(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                                    nAlarm.ConfirmSnooze = tc;
                                }
                                else if (Variables.FaceDownMode == 1)
                                {
                                    nAlarm.ConfirmClose = false;
                                    Debug.W("frmAlarm", "FaceDown > Close");
                                    this.pictClose_Click(new object(), new EventArgs());
                                }
                            }
                        }
                    }
                }
            }

            // Sampling goes on outside the checks above, so both rings stay current during pauses
            // and quizzes.
            if (Variables.FaceDownMuting && this.mySensor != null)
                this.ScrOrient[this.ScrOrientSample++] = this.IsFaceDown();
            if (this.mySensor != null)
                this.ShakeG[this.ShakeGmyCurrentSample++] = this.mySensor.GetGVector().Length;
            this.ScrOrientSample %= this.ScrOrient.Length;
            this.ShakeGmyCurrentSample %= this.ShakeG.Length;

            //Determine the shake-alarm-stop position
            if (Variables.ShakeMuting && this.mySensor != null && !this.IsLabyrinth && (!this.TimerSnooze || (this.SnoozeTime <= 0)) && !this.tmrSensorDisabled.Enabled)
            {
                // Shake: an average of the last ten magnitudes above 12 triggers snooze or close.
                double Av = 0;
                for (int I = 0; I < this.ShakeG.Length; I++)
                {
                    Av += this.ShakeG[I];
                }
                Av = Av / this.ShakeG.Length;

                if (Av > 12 && !this.tmrSensorDisabled.Enabled)
                {
                    if (Variables.ShakeMode == 0)
                    {
                        Debug.W("frmAlarm", "Shake > Snooze");
                        bool tc = nAlarm.ConfirmSnooze;
                        nAlarm.ConfirmSnooze = false;
                        this.pictSnooze_MouseDown(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                        this.pictSnooze_MouseUp(new object(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                        nAlarm.ConfirmSnooze = tc;
                    }
                    else if (Variables.ShakeMode == 1)
                    {
                        nAlarm.ConfirmClose = false;
                        Debug.W("frmAlarm", "Shake > Close");
                        this.pictClose_Click(new object(), new EventArgs());
                    }
                }
            }
        }

        #region Sound
        private void pictNext_Click(object sender, EventArgs e)
        {
            if (SndPlayer == null)
            {
                return;
            }
            // Goes through PlayNextSong, so a failing track is dropped and retried; pictPrev_Click
            // calls PrevSong directly.
            this.PlayNextSong();

            if (Variables.BacklightOffSec > 0)
            {
                this.BacklightOff = Variables.BacklightOffSec;
                this.TimerBacklightOffSec = true;
            }
            this.BacklightOff = Variables.BacklightOffSec;
        }

        private void pictPrev_Click(object sender, EventArgs e)
        {
            if (SndPlayer == null)
            {
                return;
            }
            SndPlayer.PrevSong();

            if (Variables.BacklightOffSec > 0)
            {
                this.BacklightOff = Variables.BacklightOffSec;
                this.TimerBacklightOffSec = true;
            }
            this.BacklightOff = Variables.BacklightOffSec;
        }

        private void pictPlayPause_Click(object sender, EventArgs e)
        {
            if (SndPlayer == null)
            {
                return;
            }
            // Pausing a playing track turns forced playback off, so tmrClock_Tick does not restart
            // it. Resuming turns it back on.
            if (SndPlayer.Playing())
            {
                TimerForcePlay = false;
            }
            else
            {
                TimerForcePlay = true;
            }

            SndPlayer.PlayPause();
            this.BacklightOff = Variables.BacklightOffSec;
        }

        private void pictVolUp_MouseDown(object sender, MouseEventArgs e)
        {
            this.BacklightOff = Variables.BacklightOffSec;
            Skin.SetGraphic(ref this.pictVolUp, this.imgVolU.Pressed);
            if (this.SndPlayer == null)
            {
                return;
            }
            // A volume press cancels any running fade-in, so the fade does not override the chosen
            // level. One step is applied at once, and tmrUpDown then repeats with growing steps.
            if (this.TimerFadeIn)
            {
                this.TimerFadeIn = false;
            }
            if (this.VolumeControl == -1)
            {
                this.VolumeControl = this.SndPlayer.ReadVolume();
            }

            this.VolumeControl++;
            if (this.VolumeControl > 100)
            {
                this.VolumeControl = 100;
            }
            this.SndPlayer.NewVolume(this.VolumeControl);

            this.ImgMediaText();

            this.VolU = true;
            this.tmrUpDown.Enabled = true;
        }

        private void pictVolDown_MouseDown(object sender, MouseEventArgs e)
        {
            this.BacklightOff = Variables.BacklightOffSec;
            Skin.SetGraphic(ref this.pictVolDown, this.imgVolD.Pressed);
            if (this.SndPlayer == null)
            {
                return;
            }
            if (this.TimerFadeIn)
            {
                this.TimerFadeIn = false;
            }
            if (this.VolumeControl == -1)
            {
                this.VolumeControl = this.SndPlayer.ReadVolume();
            }

            this.VolumeControl--;
            if (this.VolumeControl < 0)
            {
                this.VolumeControl = 0;
            }
            this.SndPlayer.NewVolume(this.VolumeControl);

            this.ImgMediaText();

            this.VolD = true;
            this.tmrUpDown.Enabled = true;
        }

        private void pictMediaDown_Click(object sender, EventArgs e)
        {
            this.pnlMedia.Visible = false;
            this.BacklightOff = Variables.BacklightOffSec;
        }

        private void pictMediaUp_Click(object sender, EventArgs e)
        {
            this.ImgMediaText();
            this.pnlMedia.Visible = true;
            this.pnlMedia.BringToFront();
            this.BacklightOff = Variables.BacklightOffSec;
        }
        #endregion

        #region Buttons
        private void pictVolDown_MouseUp(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictVolDown, this.imgVolD.Normal);
            this.tmrUpDown.Enabled = false;
            this.VolD = false;
            this.tmrUpDown.Interval = this.tIv;
            this.tmrPower = 0;
        }

        private void pictPrev_MouseDown(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictPrev, this.imgPrev.Pressed);
        }

        private void pictPrev_MouseUp(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictPrev, this.imgPrev.Normal);
        }

        private void pictPlayPause_MouseDown(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictPlayPause, this.imgPlay.Pressed);
        }

        private void pictPlayPause_MouseUp(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictPlayPause, this.imgPlay.Normal);
        }

        private void pictNext_MouseDown(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictNext, this.imgNext.Pressed);
        }

        private void pictNext_MouseUp(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictNext, this.imgNext.Normal);
        }


        private void pictVolUp_MouseUp(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictVolUp, this.imgVolU.Normal);
            this.tmrUpDown.Enabled = false;
            this.VolU = false;
            this.tmrUpDown.Interval = this.tIv;
            this.tmrPower = 0;
        }

        private void pictMediaDown_MouseDown(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictMediaDown, this.imgMediaDown.Pressed);
        }

        private void pictMediaDown_MouseUp(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictMediaDown, this.imgMediaDown.Normal);
        }

        private void pictMediaUp_MouseDown(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictMediaUp, this.imgMediaUp.Pressed);
        }

        private void pictMediaUp_MouseUp(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictMediaUp, this.imgMediaUp.Normal);
        }
        #endregion

        private void tmrUpDown_Tick(object sender, EventArgs e)
        {
            if (SndPlayer == null)
            {
                return;
            }
            // After the first tick the interval drops to 100 ms. The step grows with tmrPower, for
            // example 13 on the tenth count (10^1.1 ≈ 12.6), and the volume stays within 0 to 100.
            this.tmrUpDown.Interval = 100;
            if (this.VolD)
            {
                this.VolumeControl -= Convert.ToInt32(Math.Pow(this.tmrPower, 1.1));
                if (this.VolumeControl < 0)
                {
                    this.VolumeControl = 0;
                }
            }
            if (this.VolU)
            {
                this.VolumeControl += Convert.ToInt32(Math.Pow(this.tmrPower, 1.1));
                if (this.VolumeControl > 100)
                {
                    this.VolumeControl = 100;
                }
            }
            
            this.SndPlayer.NewVolume(this.VolumeControl);

            this.ImgMediaText();
            tmrPower++;
            this.BacklightOff = Variables.BacklightOffSec;
        }

        private void PlayNextSong()
        {
            // Retries until NextSong reports success. The first pass uses a sentinel that is
            // neither empty nor a real path. Each later pass removes the failed path, adding the
            // emergency sound if the list becomes empty. After 50 tries the list is reduced to the
            // emergency sound alone; if that fails too, the phone vibrates and the loop ends.
            Debug.W("frmAlarm","Play next song");
            string failedSong = "ageyesgeileszeug"; int tries = 0;
            while (failedSong != "")
            {
                tries++;
                if (failedSong != "ageyesgeileszeug")
                {
                    int songsLeft = this.SndPlayer.RemoveSong(failedSong);
                    if (songsLeft < 1)
                    {
                        #region "emergency playlist"
                        if (!File.Exists(Variables.EmergencySound))
                        {
                            throw new IOException(string.Format("Can't find emergency sound file: {0}", Variables.EmergencySound));
                        }
                        this.SndPlayer.AddSong(Variables.EmergencySound);
                        #endregion
                    }
                }
                failedSong = this.SndPlayer.NextSong();

                #region "emergency playlist"
                if (tries > 50)
                {
                    #region "emergency playlist"
                    this.SndPlayer.ClearList();
                    if (!File.Exists(Variables.EmergencySound))
                    {
                        throw new IOException(string.Format("Can't find emergency sound file: {0}", Variables.EmergencySound));
                    }
                    this.SndPlayer.AddSong(Variables.EmergencySound);
                    #endregion
                    failedSong = this.SndPlayer.NextSong();
                    #region "emergency vibration"
                    if (failedSong != "")
                    {
                        Functions.VibrateStart();
                        failedSong = "";
                    }
                    #endregion
                }
                #endregion
            }
        }

        private void tmrWrongMaths_Tick(object sender, EventArgs e)
        {
            // After the 2-second red overlay, shows the buttons again and asks a harder question.
            this.tmrWrongMaths.Enabled = false;
            this.VisibleMaths();
            this.MathDifficulty += 0.5;
            this.NextMath();
            this.ShowMaths();
        }

        private void mnuVibrationOff_Click(object sender, EventArgs e)
        {
            //Reset vibration
            if (TimerVibrate)
            {
                TimerVibrate = false;
            }
            if (vibThr != null)
            {
                vibThr.Abort();
                vibThr = null;
            }
            Functions.VibrateStop();
        }

        private void frmAlarm_LostFocus(object sender, EventArgs e)
        {
            // Showing the taskbar and clearing IsFocused pauses the backlight countdown while the
            // form is in the background.
            if (!this.IgnoreFocus)
                Functions.ShowTaskbar(this.TaskHeight);
            this.IsFocused = false;
        }

        private void pictMathTime_MouseDown(object sender, MouseEventArgs e)
        {
            // A tap on the time box cancels a confirmation quiz.
            if (IsConfirmation)
            {
                CancelLabyrinth();
            }
        }

        private void pictMathTime_MouseUp(object sender, MouseEventArgs e)
        {

        }

        private void pictMinimize_Click(object sender, EventArgs e)
        {
            // Minimising leaves the alarm running; only the window and the taskbar change.
            Functions.MinimizeWindow(this.Handle);
            Functions.ShowTaskbar(this.TaskHeight);
        }

        private void pictMinimize_MouseDown(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictMinimize, this.imgMinimize.Pressed);
        }

        private void pictMinimize_MouseUp(object sender, MouseEventArgs e)
        {
            Skin.SetGraphic(ref this.pictMinimize, this.imgMinimize.Normal);
        }
        #endregion
        #endregion
    }
}
