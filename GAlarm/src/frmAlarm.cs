/*
 * Drives a full-screen alarm window on a Windows CE device: the constructor loads skin images,
 * mazes, sensors and volume settings, and one clock timer (tmrClock_Tick) then services every
 * running feature through the Timer* flags, from starting playback and fade-in to the snooze
 * countdown, auto-snooze, auto-close and sensor gestures. Before the alarm can be silenced the
 * user may have to solve a quiz, either a maths question with four answer buttons or a tilt maze
 * painted in OnPaint, and IsLabyrinth stays true while either is shown. Snoozing stops the sound,
 * records SnoozeEnd, launches a helper process and drops power requirements; when the countdown
 * ends the alarm rings again. Closing goes through CloseAlarm, which either arms tmrClose to exit
 * the application or, in test mode, tears down timers and sensors directly.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

using Microsoft.WindowsCE.Forms;

using System.Threading;

using Sensors;

namespace GAlarm
{
	public partial class frmAlarm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Counts quizzes started by NextQuiz; EndLabyrinth takes it modulo nAlarm.MazesNumber to
		/// decide whether another quiz follows.
		/// </summary>
		private int MazesShown;
		/// <summary>
		/// Step counter for the vibration pattern in tmrVibrate_Tick, cycling from 0 to 6.
		/// </summary>
		private int Vibrated;
		/// <summary>
		/// Clock ticks spent ringing outside a snooze; compared against nAlarm.RepeatMinutes * 60
		/// for auto-close and reset by Snooze.
		/// </summary>
		private long RunSeconds;
		/// <summary>
		/// Ticks left before the backlight requirement is released; reloaded from
		/// Variables.BacklightOffSec whenever the user interacts.
		/// </summary>
		private int BacklightOff;
		private Sensors.IGSensor mySensor;
		private Sensors.ILightSensor LightSensor;
		/// <summary>
		/// Number of further light readings that only refresh the baseline before a brightness jump
		/// may count; set to 2 after the backlight goes off.
		/// </summary>
		private int LightSensorWait;
		/// <summary>
		/// True from a key press until keyUp; blocks repeated KeyDown events and, for arrow keys,
		/// makes OnPaint keep moving the ball.
		/// </summary>
		private bool KeyHoldDown;
		/// <summary>
		/// True only while the auto-snooze path is inside its call to pictSnooze_MouseDown.
		/// </summary>
		private bool DontResetAutoClose;
		private Bitmap imgSnooze;
		private Bitmap imgStop;
		private Bitmap imgNext;
		private Bitmap imgSnoozeP;
		private Bitmap imgStopP;
		private Bitmap imgNextP;
		private Bitmap imgMath1;
		private Bitmap imgMath1P;
		private Bitmap imgMath2;
		private Bitmap imgMath2P;
		private Bitmap imgMath3;
		private Bitmap imgMath3P;
		private Bitmap imgMath4;
		private Bitmap imgMath4P;
		/// <summary>
		/// Volume the fade-in last applied, starting at 0 and raised by FadeInSteps until it
		/// reaches MaxVolume.
		/// </summary>
		private int FadeActVol;
		private Alarm nAlarm;
		/// <summary>
		/// HasClosed and SaveToClose are both set by a confirmed CloseAlarm; frmAlarm_Closing
		/// cancels any close request until SaveToClose is true.
		/// </summary>
		private bool HasClosed;
		private bool SaveToClose;
		/// <summary>
		/// True while a quiz (maze or maths) is on screen; sensor gestures, the backlight countdown
		/// and the snooze keys stay inactive during that time.
		/// </summary>
		private bool IsLabyrinth;
		/// <summary>
		/// Scale factor for the G-sensor vector, computed in the first maze paint; zero means it
		/// has not been computed yet.
		/// </summary>
		private double myDPM;
		private Bitmap myBackBuffer;
		private Graphics myBackBufferGraphics;
		private Image BallImage;
		/// <summary>
		/// LabyrinthImg is the collision map sampled by ApplyScreenBounds (black blocks the ball,
		/// green ends the maze); LabyrinthTxt is the texture actually drawn. Both are screen-sized.
		/// </summary>
		private Bitmap LabyrinthImg;
		private Bitmap LabyrinthTxt;
		private Rectangle FullArea;
		/// <summary>
		/// Snooze length in seconds when a snooze starts, then overwritten each tick with the
		/// seconds left until SnoozeEnd.
		/// </summary>
		private long SnoozeTime;
		private DateTime SnoozeEnd;
		private bool BallPress;
		/// <summary>
		/// Ticks left until an automatic snooze, reloaded from nAlarm.AutoSnooze each time the
		/// alarm starts ringing.
		/// </summary>
		private int AutoSnooze;
		private long FadeInDurationCount;
		/// <summary>
		/// Bright is the current light baseline and BrightOld the previous one; a snooze or close
		/// needs a reading clearly above both.
		/// </summary>
		private double Bright;
		private double BrightOld;
		/// <summary>
		/// The four answers shown on the maths buttons, kept so a button image can be redrawn with
		/// the same number on press and release.
		/// </summary>
		private int[] MathErg;
		/// <summary>
		/// Flags polled by tmrClock_Tick instead of separate timers: snooze countdown, forcing the
		/// window to front, backlight countdown, auto-snooze countdown and volume fade-in.
		/// </summary>
		private bool TimerSnooze;
		private bool TimerTopMost;
		private bool TimerBacklightOffSec;
		private bool TimerAutoSnooze;
		private bool TimerFadeIn;

		/// <summary>
		/// Native system volume access; the value read becomes MaxVolume when the alarm does not
		/// force its own volume.
		/// </summary>
		[DllImport("mfp.dll", EntryPoint = "GetSystemVolume", SetLastError = true)]
		private static extern int GetSystemVolume();

		[DllImport("mfp.dll", EntryPoint = "SetSystemVolume", SetLastError = true)]
		private static extern void SetSystemVolume(int i);

		/// <summary>
		/// Queried once in OnPaint to fill myDPM.
		/// </summary>
		[DllImport("Coredll", EntryPoint = "GetDeviceCaps")]
		private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

		/// <summary>
		/// Builds the alarm state in a fixed order: layout, sensors, maze tables, images, alarm
		/// settings, volume and fade-in rates, then the first quiz and the power requests. Playback
		/// itself waits for the first clock tick through TimerPlay.
		/// </summary>
		public frmAlarm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Cleared so tmrClock_Tick shows no stale song title until the player sets a new one.
			Variables.CurrentSong = "";

			Functions.ExtendedStyle(this.Handle);

			// ResizeAll
			double ScreenRatioX = Variables.ScreenRatioX;
			// The designer layout is scaled against a 240 x 320 base: for a 480 x 640 screen both
			// ratios become 2.0 during ResizeAll, and the shared values are restored afterwards so
			// other forms keep their own ratios.
			double ScreenRatioY = Variables.ScreenRatioY;
			Variables.ScreenRatioX = (double)(Screen.PrimaryScreen.Bounds.Width)/(double)(240);
			Variables.ScreenRatioY = (double)(Screen.PrimaryScreen.Bounds.Height)/(double)(320);
			Functions.ResizeAll(this);

			Variables.ScreenRatioX = ScreenRatioX;
			Variables.ScreenRatioY = ScreenRatioY;

			// The G-sensor serves face-down muting, shaking and maze tilting; the initial
			// orientation is captured so only a later change triggers an action.
			if(Variables.GSensor == true)
			{
				mySensor = GSensorFactory.CreateGSensor();
				
				if(Variables.FaceDownMuting == true)
				{
					ScrOrient = IsFaceDown();
				}
			}

			// The first reading seeds both brightness baselines, so the first comparison is
			// against the light as it is now.
			if(Variables.LightOnMuting == true)
			{
				LightSensor = LightSensorFactory.CreateLightSensor();
				Bright = LightSensor.GetLumens();
				BrightOld = Bright;
			}

			BacklightOff = Variables.BacklightOffSec;
			lblClock.Text = Functions.Now().ToLongTimeString();

			// Fullscreen Variables etc
			FullArea = Screen.PrimaryScreen.Bounds;
			// Screen-sized bitmaps that NextMaze redraws for each maze.
			LabyrinthImg = new Bitmap(FullArea.Width, FullArea.Height);
			LabyrinthTxt = new Bitmap(FullArea.Width, FullArea.Height);
			
			// Mazes
			MazeImages.Add("GAlarm.Gfx.maze1.png");
			// The three lists are parallel by index: an embedded collision image, a skin texture
			// (falling back to the default skin when the skin has none) and the ball start cell in
			// 480 x 640 coordinates.
			if(System.IO.File.Exists(Functions.StartupPath + "\\gfx\\" + Variables.Skin + "\\frmAlarm\\mazes\\maze1.png"))
			{
				TextureImages.Add(Functions.StartupPath + "\\gfx\\" + Variables.Skin + "\\frmAlarm\\mazes\\maze1.png");
			}
			else
			{
				TextureImages.Add(Functions.StartupPath + "\\gfx\\default\\frmAlarm\\mazes\\maze1.png");
			}
			BallPositions.Add("40,82");
			
			MazeImages.Add("GAlarm.Gfx.maze2.png");
			if(System.IO.File.Exists(Functions.StartupPath + "\\gfx\\" + Variables.Skin + "\\frmAlarm\\mazes\\maze2.png"))
			{
				TextureImages.Add(Functions.StartupPath + "\\gfx\\" + Variables.Skin + "\\frmAlarm\\mazes\\maze2.png");
			}
			else
			{
				TextureImages.Add(Functions.StartupPath + "\\gfx\\default\\frmAlarm\\mazes\\maze2.png");
			}
			BallPositions.Add("392,149");

			MazeImages.Add("GAlarm.Gfx.maze3.png");
			if(System.IO.File.Exists(Functions.StartupPath + "\\gfx\\" + Variables.Skin + "\\frmAlarm\\mazes\\maze3.png"))
			{
				TextureImages.Add(Functions.StartupPath + "\\gfx\\" + Variables.Skin + "\\frmAlarm\\mazes\\maze3.png");
			}
			else
			{
				TextureImages.Add(Functions.StartupPath + "\\gfx\\default\\frmAlarm\\mazes\\maze3.png");
			}
			BallPositions.Add("388,560");

			MazeImages.Add("GAlarm.Gfx.maze4.png");
			if(System.IO.File.Exists(Functions.StartupPath + "\\gfx\\" + Variables.Skin + "\\frmAlarm\\mazes\\maze4.png"))
			{
				TextureImages.Add(Functions.StartupPath + "\\gfx\\" + Variables.Skin + "\\frmAlarm\\mazes\\maze4.png");
			}
			else
			{
				TextureImages.Add(Functions.StartupPath + "\\gfx\\default\\frmAlarm\\mazes\\maze4.png");
			}
			BallPositions.Add("148,162");

			Bitmap BallOld = null;
			System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
			// The ball image is scaled from a 480 x 640 reference: on a 240 x 320 screen a 40 x 40
			// source becomes 20 x 20.
			if(System.IO.File.Exists(Functions.StartupPath + "\\gfx\\" + Variables.Skin + "\\frmAlarm\\newball.png"))
			{
				BallOld = new Bitmap(Functions.StartupPath + "\\gfx\\" + Variables.Skin + "\\frmAlarm\\newball.png");
			}
			else
			{
				BallOld = new Bitmap(Functions.StartupPath + "\\gfx\\default\\frmAlarm\\newball.png");
			}
			Rectangle destArea = new Rectangle(0 ,0 , (int)(FullArea.Width/480.0 * (double)BallOld.Width) , (int)(FullArea.Height/640.0 * (double)BallOld.Height));

			BallImage = new Bitmap(destArea.Width, destArea.Height);
			Graphics g = Graphics.FromImage(BallImage);
			g.DrawImage(BallOld, destArea, new Rectangle(0, 0, BallOld.Width, BallOld.Height),GraphicsUnit.Pixel);
			g.Dispose();
			BallOld.Dispose();

			// All alarm settings below come from this object; several code paths change its fields
			// for one call and then restore them.
			nAlarm = Functions.GetAlarm();

			// Volume
			if(nAlarm.ForceVolume == true)
			{
				// MaxVolume caps the fade-in; it is the alarm's own volume or, otherwise, the
				// current system volume.
				MaxVolume = nAlarm.Volume;
			}
			else
			{
				MaxVolume = GetSystemVolume();
			}

			// Math Images
			if(nAlarm.Maths == true)
			{
				// Math button images load only for maths alarms; MathImage returns null for any
				// that stay unloaded.
				Functions.LoadImage(ref imgMath1, "frmAlarm\\math1.png");
				Functions.LoadImage(ref imgMath1P, "frmAlarm\\math1p.png");
				Functions.LoadImage(ref imgMath2, "frmAlarm\\math2.png");
				Functions.LoadImage(ref imgMath2P, "frmAlarm\\math2p.png");
				Functions.LoadImage(ref imgMath3, "frmAlarm\\math3.png");
				Functions.LoadImage(ref imgMath3P, "frmAlarm\\math3p.png");
				Functions.LoadImage(ref imgMath4, "frmAlarm\\math4.png");
				Functions.LoadImage(ref imgMath4P, "frmAlarm\\math4p.png");
			}

			// Stop, Snooze, Next Song Images
			Functions.LoadImage(ref imgStop, "frmAlarm\\stop.png");
			Functions.LoadImage(ref imgSnooze, "frmAlarm\\snooze.png");
			Functions.LoadImage(ref imgNext, "frmAlarm\\nextsong.png");
			Functions.LoadImage(ref pictClose, imgStop);
			Functions.LoadImage(ref pictNextSong, imgNext);
			Functions.LoadImage(ref pictSnooze, imgSnooze);
			// Pressed variants derived from the loaded button images, swapped in by the MouseDown
			// handlers.
			imgSnoozeP =  new Bitmap(Functions.SetPress(pictSnooze));
			imgStopP = new Bitmap(Functions.SetPress(pictClose));
			imgNextP = new Bitmap(Functions.SetPress(pictNextSong));

			this.BackColor = Variables.AlarmBGColor;
			this.ForeColor = Variables.AlarmFGColor;
			pnlAlBackground.BackColor = Variables.AlarmBGColor;
			pnlMath.BackColor = Variables.AlarmBGColor;

			Functions.SetAlarmColor(ref lblClock);
			Functions.SetAlarmColor(ref lblDescription);
			Functions.SetAlarmColor(ref lblSnooze);
			Functions.SetAlarmColor(ref lblCurrentSong);
			Functions.SetAlarmColor(ref lblQuestion);
			Functions.SetAlarmColor(ref lblClock2);

			SnoozeTime = nAlarm.Snooze;

			// Start Volume 
			if(nAlarm.ForceVolume == true)
			{
				// Start Volume saven
				StartVolume = Functions.GetStartVolume();
				// Volumemode
				StartMode =  Functions.GetVolumeMode();

				// Falls nicht Fade In aktiv ist, Lautstärke schonmal setzen
				if(Convert.ToBoolean(nAlarm.FadeIn) == false)
				{
					// Without fade-in the player is set to the forced volume right away.
					SndPlayer.NewVolume(nAlarm.Volume);
				}
			}

			// Falls Fade In aktiv ist Alarm mit Lautstärke 0 starten
			if(Convert.ToBoolean(nAlarm.FadeIn) == true)
			{
				// Fade-in starts the player silent; tmrClock_Tick raises it step by step.
				SndPlayer.NewVolume(0);
				FadeActVol = 0;
			}
			// Splits the fade time into a raise interval and a raise size: 250 over MaxVolume 100
			// gives i = 2.5, so a step of 1 every 3 ticks; 50 over 100 gives i = 0.5, so a step of
			// 2 every tick.
			if(nAlarm.FadeInDuration > 0)
			{
				double i = ((double)nAlarm.FadeInDuration / (double)MaxVolume);
				if(i >= 1.0)
				{
					FadeInDurationEvery = (int)(i + 0.5);
					FadeInSteps = 1;
				}
				else
				{
					FadeInDurationEvery = 1;
					FadeInSteps = (int)((1.0 / i) + 0.5);
				}
			}

			// Check for Vibrate
			if(nAlarm.Vibrate == true)
			{
				// Timer aktivieren
				tmrVibrate.Enabled = true;
			}

			// Quiz anzeigen
			NextQuiz();

			// Handy einschalten
			EnablePhone();

			lblDescription.Text = nAlarm.Description;

			// TimerTopMost makes each clock tick pull the window to the foreground.
			if(Variables.ForceForeground == true)
			{
				TimerTopMost = true;
			}
		}

		#region TimerMaze
		/// <summary>
		/// Hides both panels so OnPaint draws the maze over the whole form, and resets myLastPaint
		/// so the first physics step does not include the time spent before.
		/// </summary>
		private void ShowMaze()
		{
			IsLabyrinth = true;
			pnlAlBackground.Visible = false;
			pnlMath.Visible = false;
			myLastPaint = Environment.TickCount;
			tmrLabyrinth.Enabled = true;
		}

		/// <summary>
		/// Shows the maths panel; IsLabyrinth is set here too, so sensor gestures and snooze keys
		/// are held off for maths as well.
		/// </summary>
		private void ShowMaths()
		{
			IsLabyrinth = true;
			pnlAlBackground.Visible = false;
			pnlMath.Visible = true;
		}

		#endregion TimerMaze

		/// <summary>
		/// Starts a quiz and raises the maths difficulty by 0.5 each time, so the first question
		/// uses 1.0. With both kinds enabled, Random.Next(1, 3) returns 1 or 2 with equal chance;
		/// with neither enabled only the counters change.
		/// </summary>
		private void NextQuiz()
		{
			MazesShown++;
			MathDifficulty = MathDifficulty + 0.5;
			
			if(Convert.ToBoolean(nAlarm.Labyrinth) == true && nAlarm.Maths == true)
			{
				Random r = new Random();
				int i = r.Next(1, 3);
				switch (i) 
				{
					case 1: // Maths
						NextMath();
						ShowMaths();
						break;
					case 2: // Labyrinth
						NextMaze();
						ShowMaze();
						break;
				}
			}
			else if(Convert.ToBoolean(nAlarm.Labyrinth) == true && nAlarm.Maths == false)
			{
				NextMaze();
				ShowMaze();
			}
			else if(Convert.ToBoolean(nAlarm.Labyrinth) == false && nAlarm.Maths == true)
			{
				NextMath();
				ShowMaths();
			}
		}

		/// <summary>
		/// Maths.AskQuestion yields the question text, four answers and the index of the right one,
		/// which the pictMathN_MouseUp handlers compare against RightMath.
		/// </summary>
		private void NextMath()
		{
			string Question;
			int[] Erg;
			int Right;
			Maths m = new Maths();
			m.AskQuestion(MathDifficulty, out Question, out Erg, out Right);
			this.MathErg = new int[]{Erg[0], Erg[1], Erg[2], Erg[3]};
			lblQuestion.Text = Question;

			// Old button images are disposed and collected before four new bitmaps are made.
			if(pictMath1.Image != null)
				pictMath1.Image.Dispose();
			if(pictMath2.Image != null)
				pictMath2.Image.Dispose();
			if(pictMath3.Image != null)
				pictMath3.Image.Dispose();
			if(pictMath4.Image != null)
				pictMath4.Image.Dispose();
			
			GC.Collect();

			pictMath1.Image = MathImage(imgMath1, Erg[0]);
			pictMath2.Image = MathImage(imgMath2, Erg[1]);
			pictMath3.Image = MathImage(imgMath3, Erg[2]);
			pictMath4.Image = MathImage(imgMath4, Erg[3]);

			RightMath = Right;
		}

		/// <summary>
		/// Returns a copy of the button image with the number centred in bold 26-point type; the
		/// source stays unchanged so it can be reused, and a null source comes back as null.
		/// </summary>
		private Image MathImage(Image i, int Erg)
		{
			if(i == null)
				return i;
			Image i1 = new Bitmap(i);
			Rectangle rectText = new Rectangle(0, 0, i.Width, i.Height);
			using( Graphics g = Graphics.FromImage(i1) ) {
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(Erg.ToString(), new Font(FontFamily.GenericSansSerif, 26, FontStyle.Bold), new SolidBrush(Variables.AlarmFGColor), rectText, format);
			}
			return i1;
		}

		/// <summary>
		/// Picks a maze other than the current one; CurrentMaze starts at -1, so the first pick
		/// accepts any index. Both maze bitmaps are then stretched to the full screen.
		/// </summary>
		private void NextMaze()
		{
			Random r = new Random();

			int i = CurrentMaze;

			while(i == CurrentMaze)
			{
				i = r.Next(0, MazeImages.Count);
			}

			CurrentMaze = i;
			System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
			// The collision image comes from an embedded resource and the texture from the skin
			// folder; only the texture is painted.
			Image Normal = new Bitmap(a.GetManifestResourceStream((string)MazeImages[CurrentMaze]));
			Image Texture = new Bitmap((string)TextureImages[CurrentMaze]);
			
			Graphics NormalGraphic = Graphics.FromImage(LabyrinthImg);
			NormalGraphic.DrawImage(Normal, FullArea, new Rectangle(0, 0, Normal.Width, Normal.Height), GraphicsUnit.Pixel);

			Graphics TextureGraphic = Graphics.FromImage(LabyrinthTxt);
			TextureGraphic.DrawImage(Texture, FullArea, new Rectangle(0, 0, Texture.Width, Texture.Height), GraphicsUnit.Pixel);
			
			NormalGraphic.Dispose();
			NormalGraphic = null;
			TextureGraphic.Dispose();
			TextureGraphic = null;
			
			Normal.Dispose();
			Normal = null;
			Texture.Dispose();
			Texture = null;


			// The ball radius and the keyboard top speed use the smaller of the two axis scales,
			// so on 240 x 320 (DX = DY = 0.5) both become 10.
			double DX = FullArea.Width/480.0;
			double DY = FullArea.Height/640.0;
			if(DX < DY)
			{
				myBall.Radius = (int)(DX * 20.0);
				MaxMoveSpeed = (int)(20 * DX);
			}
			else
			{
				myBall.Radius = (int)(DY * 20.0);
				MaxMoveSpeed = (int)(20 * DY);
			}

			string pos = (string)BallPositions[CurrentMaze];
			string[] tmp = pos.Split(new char[]{','});
			int Posx = Convert.ToInt32(tmp[0]);
			int Posy = Convert.ToInt32(tmp[1]);

			// Centres the ball in a 48-unit cell whose corner is the stored position: at scale 0.5
			// with radius 10, x = 40 gives 20 + 10 + (24 - 20) / 2 = 32.
			myBall.Position.X = (int)(DX * Posx) + myBall.Radius + (((int)(DX * 48) - 2*myBall.Radius)/2);
			myBall.Position.Y = (int)(DY * Posy) + myBall.Radius + (((int)(DY * 48) - 2*myBall.Radius)/2);
		}

		/// <summary>
		/// In a real alarm, wakes the device: requests the backlight and the wave device at full
		/// power (each only if not held yet), enters unattended mode and restores saved backlight
		/// settings, waiting one second after the wave request. tmrPowerState then keeps resetting
		/// the idle timer, in test mode too.
		/// </summary>
		private void EnablePhone()
		{
			if(Variables.AlarmTest == false)
			{
				Functions.ForcePower();
				if(Variables.AlarmPower == IntPtr.Zero)
				{
					Variables.AlarmPower = Functions.SetPowerRequirement("BKL1:", Functions.CEDevicePowerState.D0, 1, IntPtr.Zero, 0);
				}
				Functions.PowerPolicyNotify(Functions.PPN_UNATTENDEDMODE, true);

				if(this.WavStateHandle == IntPtr.Zero)
				{
					this.WavStateHandle = Functions.SetPowerRequirement("WAV1:", Functions.CEDevicePowerState.D0, 1, IntPtr.Zero, 0);
					Thread.Sleep(1000);
				}

				// A non-negative ACSuspendTimeout means original backlight settings were saved;
				// they are written back and replaced by a fresh instance.
				if(Variables.BLorig.ACSuspendTimeout >= 0)
				{
					Variables.BLorig.SetOrig();
					Variables.BLorig = new BacklightClass();
				}
			}

			tmrPowerState.Enabled = true;
		}

		/// <summary>
		/// Called at each snooze. With SnoozePowerSave both power requirements are dropped and the
		/// device is forced to suspend while tmrPowerState runs; otherwise only the backlight
		/// requirement goes, the originals are saved if not yet saved, and the snooze settings from
		/// BLnew are applied.
		/// </summary>
		private void DisablePhone()
		{
			if(Variables.SnoozePowerSave == true)
			{
				tmrPowerState.Enabled = true;
			}

			if(Variables.AlarmTest == false)
			{
				if(Variables.SnoozePowerSave == true)
				{
					Functions.ReleasePowerRequirement(this.WavStateHandle);
					this.WavStateHandle = IntPtr.Zero;
					Functions.ReleasePowerRequirement(Variables.AlarmPower);
					Variables.AlarmPower = IntPtr.Zero;
					Functions.ForceSuspend();
				}
				else
				{
					Functions.ReleasePowerRequirement(Variables.AlarmPower);
					Variables.AlarmPower = IntPtr.Zero;
					if(Variables.BLorig.ACSuspendTimeout == -1)
					{
						Variables.BLorig.GetOrig();
					}
					Variables.BLnew = new BacklightClass();
					Variables.BLnew.SetNew();
				}
			}
		}

		/// <summary>
		/// Returns true when the alarm closes. While a confirmation box is open the snooze
		/// countdown, backlight countdown, foreground forcing and vibration are paused, and on No
		/// they are put back. On Yes playback stops, the saved volume and mode are restored, and a
		/// real alarm exits through tmrClose while a test alarm tears everything down here.
		/// </summary>
		private bool CloseAlarm()
		{
			bool OldTimerSnooze = TimerSnooze;
			bool OldTimerVibrate = tmrVibrate.Enabled;
			TimerSnooze = false;
			BacklightOff = Variables.BacklightOffSec;
			TimerBacklightOffSec = false;
			if(tmrVibrate.Enabled == true)
			{
				tmrVibrate.Enabled = false;
				Functions.VibrateStop();
			}
			DialogResult Okay;
			if(nAlarm.ConfirmAlarm == true)
			{
				TimerTopMost = false;
				string Txt = "Close the alarm?";
				// Localized text at index 78 replaces the English default when present.
				if(Variables.Languages[78] != null && Variables.Languages[78].Length > 0)
				{
					Txt = Variables.Languages[78];
				}
				Okay = MessageBox.Show(Txt,"G-Alarm",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
			}
			else
			{
				Okay = DialogResult.Yes;
			}
			if(Okay == DialogResult.Yes)
			{
				SaveToClose = true;
				TimerFadeIn = false;
				if(SndPlayer !=  null)
				{
					SndPlayer.StopPlayback();
					SndPlayer.Dispose();
				}
				this.HasClosed = true;

				// Reset Volume
				if(nAlarm.ForceVolume == true && Functions.GetStartVolume() != StartVolume && StartVolume != -1)
				{
					// Restored only when a start volume was captured (not -1) and differs from the
					// current one.
					Functions.SetStartVolume(StartVolume);
				}
				if(nAlarm.ForceVolume == true && StartMode != -1)
				{
					Functions.SetVolumeMode(StartMode);
				}

				if(Variables.AlarmTest == false)
				{
					// Exit is deferred to tmrClose_Tick, which releases power and ends the
					// application.
					tmrClose.Enabled = true;
				}
				else
				{
					tmrClose.Enabled = false;
					TimerFadeIn = false;
					tmrLabyrinth.Enabled = false;
					TimerPlay = false;
					tmrPowerState.Enabled = false;
					TimerSnooze = false;
					TimerTopMost = false;
					TimerBacklightOffSec = false;
					tmrClock.Enabled = false;
					
					// Test mode does not exit the application; it stops every timer and frees
					// bitmaps and sensors here before closing the form.
					if(LabyrinthImg != null)
					{
						LabyrinthImg.Dispose();
					}

					if(LabyrinthTxt != null)
					{
						LabyrinthTxt.Dispose();
					}

					if(LightSensor != null)
					{
						LightSensor.Dispose();
						LightSensor = null;
					}

					if(mySensor != null)
					{
						mySensor.Dispose();
						mySensor = null;
					}

					DismissAll();
					this.Hide();
					base.Dispose();
					Close();
				}
				return true;
			}
			else
			{
				// Declined: the timers paused above resume.
				if(Variables.ForceForeground == true)
				{
					TimerTopMost = true;
				}

				if(Variables.BacklightOffSec > 0)
				{
					TimerBacklightOffSec = true;
				}

				TimerSnooze = OldTimerSnooze;
				tmrVibrate.Enabled = OldTimerVibrate;
				return false;
			}
		}

		/// <summary>
		/// Runs once: DismissAll releases power and sensors, then the whole application exits.
		/// </summary>
		private void tmrClose_Tick(object sender, System.EventArgs e)
		{
			tmrClose.Enabled = false;
			DismissAll();
			System.Windows.Forms.Application.Exit();
		}

		/// <summary>
		/// Keeps the device from idling while enabled.
		/// </summary>
		private void tmrPowerState_Tick(object sender, EventArgs e)
		{
			Functions.SystemIdleTimerReset();
		}

		private void frmAlarm_Closed(object sender, System.EventArgs e)
		{
			DismissAll();
		}

		/// <summary>
		/// Stops the keep-awake timer; in a real alarm it also releases both power requirements,
		/// restores saved backlight settings, leaves unattended mode and frees the maze bitmaps and
		/// sensors. Handles are zeroed after release so EnablePhone will request them again.
		/// </summary>
		private void DismissAll()
		{
			tmrPowerState.Enabled = false;
			if(Variables.AlarmTest == false)
			{
				Functions.ReleasePowerRequirement(Variables.AlarmPower);
				Variables.AlarmPower = IntPtr.Zero;
			
				Functions.ReleasePowerRequirement(WavStateHandle);
				WavStateHandle = IntPtr.Zero;

				if(Variables.BLorig.ACSuspendTimeout >= 0)
				{
					Variables.BLorig.SetOrig();
					Variables.BLorig = new BacklightClass();
				}

				Functions.PowerPolicyNotify(Functions.PPN_UNATTENDEDMODE, false);

				if(LabyrinthImg != null)
				{
					LabyrinthImg.Dispose();
				}

				if(LabyrinthTxt != null)
				{
					LabyrinthTxt.Dispose();
				}

				if(LightSensor != null)
				{
					LightSensor.Dispose();
					LightSensor = null;
				}

				if(mySensor != null)
				{
					mySensor.Dispose();
					mySensor = null;
				}
			}
		}

		private void pictClose_Click(object sender, System.EventArgs e)
		{
			CloseAlarm();
		}

		/// <summary>
		/// Blocks closing until CloseAlarm has confirmed it; a close that arrives after SaveToClose
		/// but before HasClosed is cancelled and sent through CloseAlarm.
		/// </summary>
		private void frmAlarm_Closing(object sender, CancelEventArgs e)
		{
			if(SaveToClose == false)
			{
				e.Cancel = true;
				return;
			}

			if(HasClosed == false)
			{
				DismissAll();
				e.Cancel = true;
				CloseAlarm();
			}
		}

		#region Face Down
		/// <summary>
		/// Subtracts the stored calibration from the gravity vector; face down means x and y both
		/// within ±2.5 and z above 2.5. Without a sensor it reports face up.
		/// </summary>
		private Sensors.ScreenOrientation IsFaceDown()
		{
			if(mySensor != null)
			{
				Sensors.GVector myGVector = mySensor.GetGVector();
				double x = myGVector.X - Variables.CalX;
				double y = myGVector.Y - Variables.CalY;
				double z = myGVector.Z - Variables.CalZ;
				if((x >= -2.5 && x <= 2.5) && (y >= -2.5 && y <= 2.5) && z > 2.5)
				{
					return Sensors.ScreenOrientation.FaceDown;
				}
				else
				{
					return Sensors.ScreenOrientation.FaceUp;
				}
			}
			else
			{
				return Sensors.ScreenOrientation.FaceUp;
			}
		}
		#endregion Face Down

		#region GeneralTimer
		/// <summary>
		/// The central per-tick handler, run in this order: labels, auto-close, call detection,
		/// first playback start, snooze countdown, foreground, backlight countdown, auto-snooze,
		/// face-down, light, fade-in and shake checks. Any exception is caught and ignored, so a
		/// failing step ends that tick but the timer keeps firing.
		/// </summary>
		private void tmrClock_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if(lblCurrentSong.Text != Variables.CurrentSong)
				{
					lblCurrentSong.Text = Variables.CurrentSong;
				}
				if(pnlAlBackground.Visible == true)
				{
					lblClock.Text = Functions.Now().ToLongTimeString();
				}
				if(pnlMath.Visible == true)
				{
					lblClock2.Text = Functions.Now().ToLongTimeString();
				}
				// auto close?
				if(nAlarm.RepeatMinutes > 0 && TimerSnooze == false)
				{
					// Auto-close counts only ticks outside a snooze: with RepeatMinutes 5 the
					// alarm closes without confirmation on the 301st such tick.
					RunSeconds++;
					if(nAlarm.RepeatMinutes*60 < RunSeconds)
					{
						nAlarm.ConfirmAlarm = false;
						CloseAlarm();
					}
				}

				// Telefonat
				if(TimerSnooze == false && Functions.IsCalling() == true)
				{
					//Mathe oder Labyrinth?
					if(IsLabyrinth == true)
					{
						// An incoming call ends any quiz and snoozes. MazesNumber is 1 for the
						// EndLabyrinth call, so MazesShown % 1 is 0 and no follow-up quiz is
						// queued.
						int savemazes = nAlarm.MazesNumber;
						nAlarm.MazesNumber = 1;
						EndLabyrinth();
						nAlarm.MazesNumber = savemazes;
					}
					//Snooze
					object o = new object();
					// A simulated press and immediate release: MouseDown arms tmrContextMenu and
					// MouseUp finds it still enabled, so Snooze runs rather than the context menu.
					System.Windows.Forms.MouseEventArgs e1 = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0);
					this.pictSnooze_MouseDown(o, e1);
					this.pictSnooze_MouseUp(o, e1);
				}

				// Start the Alarm
				if(TimerPlay == true)
				{
					// TimerPlay starts true, so the first tick starts playback exactly once.
					TimerPlay = false;

					// Set Random Mode?
					if(Convert.ToBoolean(nAlarm.Random) == true)
					{
						SndPlayer.RandomPlay = true;
					}
					
					// Prepare Playlist
					int mycount = 0;
					// The playlist is '|'-separated; empty entries and files that do not exist are
					// skipped, and if none remain the emergency sound is queued.
					string[] myPlaylist = nAlarm.Playlist.Split(new char[]{'|'});
					for(int i=0; i < myPlaylist.Length; i++)
					{
						if(myPlaylist[i].Length > 0 && System.IO.File.Exists(myPlaylist[i]) == true)
						{
							SndPlayer.AddSong(myPlaylist[i]);
							mycount++;
						}
					}

					if(mycount < 1)
					{
						SndPlayer.AddSong(Variables.EmergencySound);	
					}
					//Start Playing
					SndPlayer.NextSong();
					
					// Check for FaidIn
					if(Convert.ToBoolean(nAlarm.FadeIn) == true)
					{
						// The fade-in count restarts at zero, so the first step happens in this
						// same tick's fade-in check.
						FadeInDurationCount = 0;
						TimerFadeIn = true;
					}
					else
					{
						SndPlayer.NewVolume(100);
					}

					// Set Volume
					if(nAlarm.ForceVolume == true)
					{
						Functions.SetVolume(Functions.NextVolume(nAlarm.Volume));
					}

					// Check for AutoSnooze
					if(nAlarm.AutoSnooze > 0)
					{
						// AutoSnooze counts ticks from the start of ringing.
						AutoSnooze = nAlarm.AutoSnooze;
						TimerAutoSnooze = true;
					}

					// Check for LightSensor
					if(Variables.LightOnMuting == true && LightSensor != null)
					{
						Bright = LightSensor.GetLumens();
						BrightOld = Bright;
					}
				}

				// TimerSnooze?
				if(TimerSnooze == true)
				{
					// Zeit in Sekunden schreiben
					if(this.SnoozeEnd > Functions.Now())
					{
						// The remaining time is recomputed from SnoozeEnd each tick, so missed
						// ticks do not stretch the snooze.
						TimeSpan ts = this.SnoozeEnd - Functions.Now();
						SnoozeTime = Convert.ToInt32(ts.TotalSeconds);
					}
					else
					{
						SnoozeTime = 0;
					}
					if(Functions.IsCalling() == true)
					{
						// During a call this tick shows the full snooze length and cannot reach
						// the end branch.
						SnoozeTime = nAlarm.Snooze;
					}
					// Ten seconds before the end the power requirements are requested again, only
					// when a tick lands exactly on 10.
					if(SnoozeTime == 10)
					{
						EnablePhone();
					}
					if(SnoozeTime > 0)
					{
						string Txt = "Snooze: " + SnoozeTime + " seconds";
						if(Variables.Languages[82] != null && Variables.Languages[82].Length > 0)
						{
							Txt = Variables.Languages[82].Replace ("|SNOOZETIME|", Convert.ToString(SnoozeTime));
						}
						lblSnooze.Text = Txt;
					}
					else // Ende des Snoozes
					{
						// Snooze over: RunTimes counts rings for the RepeatTimes limit in Snooze,
						// and playback, quiz, vibration, timers and sensor baselines are set up as
						// for a fresh alarm.
						RunTimes++;
						TimerSnooze = false;
						lblSnooze.Text = "";
						
						if(WavStateHandle == IntPtr.Zero)
						{
							WavStateHandle = Functions.SetPowerRequirement("WAV1:", Functions.CEDevicePowerState.D0, 1, IntPtr.Zero, 0);
							Thread.Sleep(1000);
						}

						// Playback restarts only if the player stopped; with fade-in it starts
						// again from volume 0.
						if(SndPlayer.Playing() == false)
						{
							// Check Volume
							if(nAlarm.ForceVolume == true && Convert.ToBoolean(nAlarm.FadeIn) == false)
							{
								SndPlayer.NewVolume(nAlarm.Volume);
							}

							// Check for FadeIn
							if(Convert.ToBoolean(nAlarm.FadeIn) == true)
							{
								SndPlayer.NewVolume(0);
								FadeActVol = 0;
								FadeInDurationCount = 0;
								TimerFadeIn = true;
							}

							// next Song (Start Playing)
							SndPlayer.NextSong();
						}
						if(nAlarm.NoMazeAfterSnooze == false)
						{
							NextQuiz();
						}

						if(Variables.ForceForeground == true)
						{
							TimerTopMost = true;
						}

						// Check for Vibrate
						if(nAlarm.Vibrate == true)
						{
							// The first vibration burst comes after 3 seconds; tmrVibrate_Tick
							// then switches to its own pattern.
							tmrVibrate.Interval = 3000;
							Vibrated = 0;
							tmrVibrate.Enabled = true;
						}

						// Check for BacklightOff
						if(Variables.BacklightOffSec > 0)
						{
							BacklightOff = Variables.BacklightOffSec;
							TimerBacklightOffSec = true;
						}

						// Check for AutoSnooze
						if(nAlarm.AutoSnooze > 0)
						{
							AutoSnooze = nAlarm.AutoSnooze;
							TimerAutoSnooze = true;
						}

						// Check for LightSensor
						if(Variables.LightOnMuting == true && LightSensor != null)
						{
							Bright = LightSensor.GetLumens();
							BrightOld = Bright;
						}

						// Check for FaceDownMuting
						if(Variables.GSensor == true && Variables.FaceDownMuting == true)
						{
							ScrOrient = IsFaceDown();
						}
					}
				}

				if(TimerTopMost == true)
				{
					Functions.SetForeground(this);
				}

				// TimerBacklightOffSec?
				if(TimerBacklightOffSec == true)
				{
					// No countdown during a quiz or when the setting is off. The return leaves the
					// whole tick, so every check below is skipped for this tick.
					if(Variables.BacklightOffSec == 0 || IsLabyrinth == true)
					{
						TimerBacklightOffSec = false;
						return;
					}
					BacklightOff--;
					// Backlight aus
					if(BacklightOff <= 0)
					{
						// kein Timer mehr ...
						TimerBacklightOffSec = false;
						BacklightOff = Variables.BacklightOffSec;

						// When the countdown ends, the backlight requirement is released and the
						// device forced idle, while tmrPowerState keeps resetting the idle timer.
						tmrPowerState.Enabled = true;

						// PowerManagement freigeben
						if(Variables.AlarmPower != IntPtr.Zero)
						{
							Functions.ReleasePowerRequirement(Variables.AlarmPower);
							Variables.AlarmPower = IntPtr.Zero;
						}

						Functions.ForceIdle();

						// Wait two seconds because of strange luminance readings, and than save the actual luminance
						if(Variables.LightOnMuting == true && LightSensor != null)
						{
							// With LightSensorWait = 2, the next three readings (wait values 2, 1
							// and 0) only refresh the baseline before any jump can trigger.
							LightSensorWait = 2;
							Bright = LightSensor.GetLumens();
							BrightOld = Bright;
						}
					}
				}

				// TimerAutoSnooze
				if(TimerAutoSnooze == true)
				{
					// Auto-snooze counts down only while ringing; at zero it ends any quiz
					// (MazesNumber set to 1 as for calls) and snoozes, with DontResetAutoClose
					// raised across the simulated press.
					if(TimerSnooze == false || SnoozeTime <= 0)
					{
						if(AutoSnooze < 1 || nAlarm.AutoSnooze < 1)
						{
							TimerAutoSnooze = false;
						}
						else
						{
							AutoSnooze--;
							if(AutoSnooze == 0)
							{
								//Mathe oder Labyrinth?
								if(IsLabyrinth == true)
								{
									int savemazes = nAlarm.MazesNumber;
									nAlarm.MazesNumber = 1;
									EndLabyrinth();
									nAlarm.MazesNumber = savemazes;
								}
								//Snooze
								object o = new object();
								System.Windows.Forms.MouseEventArgs e1 = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0);
								DontResetAutoClose = true;
								this.pictSnooze_MouseDown(o, e1);
								DontResetAutoClose = false;
								this.pictSnooze_MouseUp(o, e1);
							}
						}
					}
				}

				// Face Down?
				if(Variables.FaceDownMuting == true && mySensor != null && IsLabyrinth == false)
				{
					// Gesture checks run only while ringing and outside the tmrSensorDisabled
					// window that each snooze press opens.
					if(TimerSnooze == false || SnoozeTime <= 0)
					{
						if(tmrSensorDisabled.Enabled == false)
						{
							// Any flip between face up and face down since the last tick triggers
							// the action: mode 0 snoozes, mode 1 closes through pictClose_Click,
							// which still asks for confirmation if the alarm requires it.
							if(ScrOrient == Sensors.ScreenOrientation.FaceUp)
							{
								if(IsFaceDown() == Sensors.ScreenOrientation.FaceDown)
								{
									if(Variables.FaceDownMode == 0)
									{
										object o = new object();
										System.Windows.Forms.MouseEventArgs e1 = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0);
										this.pictSnooze_MouseDown(o, e1);
										this.pictSnooze_MouseUp(o, e1);
									}
									else if(Variables.FaceDownMode == 1)
									{
										this.pictClose_Click(new Object(), new System.EventArgs());
									}
								}
							}
							else if(ScrOrient == Sensors.ScreenOrientation.FaceDown)
							{
								if(IsFaceDown() == Sensors.ScreenOrientation.FaceUp)
								{
									if(Variables.FaceDownMode == 0)
									{
										object o = new object();
										System.Windows.Forms.MouseEventArgs e1 = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0);
										this.pictSnooze_MouseDown(o, e1);
										this.pictSnooze_MouseUp(o, e1);
									}
									else if(Variables.FaceDownMode == 1)
									{
										this.pictClose_Click(new Object(), new System.EventArgs());
									}
								}
							}
						}
					}
				}

				// Orientation is refreshed every tick, including during quizzes, so a flip made
				// during a quiz is not acted on afterwards.
				if(Variables.FaceDownMuting == true && mySensor != null)
				{
					ScrOrient = IsFaceDown();
				}

				// LightSensor?
				if(Variables.LightOnMuting == true && LightSensor != null && IsLabyrinth == false)
				{
					if(TimerSnooze == false || SnoozeTime <= 0)
					{
						if(tmrSensorDisabled.Enabled == false)
						{
							double tmp;
							tmp = LightSensor.GetLumens();
							
							// While LightSensorWait is 0 or more, readings only shift the
							// baselines.
							if(LightSensorWait >= 0)
							{
								LightSensorWait--;
								BrightOld = Bright;
								Bright = tmp;
							}
							else
							{
							
								// Light must rise above both Bright and BrightOld by the threshold
								// for the sensitivity: 10 at level 2, 20 at level 1, 60 at level
								// 0. With Bright 5 and BrightOld 8 at level 1, a reading of 30
								// triggers (5 - 30 = -25, 8 - 30 = -22) and 26 does not. Darker
								// readings lower the baselines, so the trigger follows the darkest
								// recent light.
								if(Variables.LightSensorSensitivity == 2)
								{
									if(((Bright - tmp) <= -10) && ((BrightOld - tmp) <= -10))
									{
										if(Variables.LightOnMode == 0)
										{
											object o = new object();
											System.Windows.Forms.MouseEventArgs e2 = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0);
											this.pictSnooze_MouseDown(o, e2);
											this.pictSnooze_MouseUp(o, e2);
										}
										else if(Variables.LightOnMode == 1)
										{
											// Light and shake closes skip the confirmation box by
											// clearing ConfirmAlarm first.
											this.nAlarm.ConfirmAlarm = false;
											this.pictClose_Click(new Object(), new System.EventArgs());
										}
									}
									else if(Bright > tmp)
									{
										BrightOld = Bright;
										Bright = tmp;
									}
								}
								else if(Variables.LightSensorSensitivity == 1)
								{
									if(((Bright - tmp) <= -20) && ((BrightOld - tmp) <= -20))
									{
										if(Variables.LightOnMode == 0)
										{
											object o = new object();
											System.Windows.Forms.MouseEventArgs e2 = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0);
											this.pictSnooze_MouseDown(o, e2);
											this.pictSnooze_MouseUp(o, e2);
										}
										else if(Variables.LightOnMode == 1)
										{
											this.nAlarm.ConfirmAlarm = false;
											this.pictClose_Click(new Object(), new System.EventArgs());
										}
									}
									else if(Bright > tmp)
									{
										BrightOld = Bright;
										Bright = tmp;
									}
								}
								else if(Variables.LightSensorSensitivity == 0)
								{
									if(((Bright - tmp) <= -60) && ((BrightOld - tmp) <= -60))
									{
										if(Variables.LightOnMode == 0)
										{
											object o = new object();
											System.Windows.Forms.MouseEventArgs e2 = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0);
											this.pictSnooze_MouseDown(o, e2);
											this.pictSnooze_MouseUp(o, e2);
										}
										else if(Variables.LightOnMode == 1)
										{
											this.nAlarm.ConfirmAlarm = false;
											this.pictClose_Click(new Object(), new System.EventArgs());
										}
									}
									else if(Bright > tmp)
									{
										BrightOld = Bright;
										Bright = tmp;
									}
								}
							}
						}
					}
				}

				// TimerFadeIn
				// die duration bezieht sich nur auf den Prozentsatz
				// bei 50 Schritten und 25sec dauer, muss alle 12.5 Sekunden die Lautstärke erhöht werden
				if(TimerFadeIn == true)
				{
					// Raises the volume every FadeInDurationEvery ticks by FadeInSteps, clamped to
					// MaxVolume; reaching MaxVolume ends the fade. With steps of 2 every tick and
					// MaxVolume 100, the volume reaches 100 on the 50th step.
					if(FadeInDurationCount == 0 || (FadeInDurationCount % FadeInDurationEvery) == 0)
					{
						int actvol = FadeActVol;
						int newvol = actvol + FadeInSteps;
						if(newvol >= MaxVolume)
						{
							TimerFadeIn = false;
							newvol = MaxVolume;
						}
						if(actvol < MaxVolume)
						{
							actvol = newvol;
							if(actvol > MaxVolume)
								actvol = MaxVolume;
							SndPlayer.NewVolume(actvol);
							FadeActVol = actvol;
						}
					}
					FadeInDurationCount++;
				}

				// Sensor?
				if(Variables.ShakeMuting == true && mySensor != null && IsLabyrinth == false)
				{
					if(TimerSnooze == false || SnoozeTime <= 0)
					{
						if(tmrSensorDisabled.Enabled == false)
						{

							// A gravity vector longer than 15 counts as a shake.
							double shako = mySensor.GetGVector().Length;
							if(shako > 15 && tmrSensorDisabled.Enabled == false)
							{
								if(Variables.ShakeMode == 0)
								{
									object o = new object();
									System.Windows.Forms.MouseEventArgs e2 = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0);
									this.pictSnooze_MouseDown(o, e2);
									this.pictSnooze_MouseUp(o, e2);
								}
								else if(Variables.ShakeMode == 1)
								{
									this.nAlarm.ConfirmAlarm = false;
									this.pictClose_Click(new Object(), new System.EventArgs());
								}
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		#endregion GeneralTimer

		/// <summary>
		/// Left empty so the background is not erased separately; OnPaint fills the whole client
		/// area on every paint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs paintg)
		{
		}

		#region MazeTimer
		void DisposeBackBuffer()
		{
			if (this.myBackBuffer != null)
			{
				this.myBackBuffer.Dispose();
				this.myBackBuffer = null;
			}
			if (this.myBackBufferGraphics != null)
			{
				this.myBackBufferGraphics.Dispose();
				this.myBackBufferGraphics = null;
			}
		}

		/// <summary>
		/// A 16-bit RGB565 back buffer the size of the client area, recreated when the size
		/// differs; OnPaint disposes it again after each frame.
		/// </summary>
		void PrepareBackBuffer()
		{
			if(myBackBuffer == null || myBackBuffer.Width!= ClientSize.Width || myBackBuffer.Height != ClientSize.Height)
			{
				DisposeBackBuffer();
				myBackBuffer = new Bitmap(ClientSize.Width, ClientSize.Height, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);			
				myBackBufferGraphics = Graphics.FromImage(myBackBuffer);
			}
		}

		/// <summary>
		/// Explicit Euler step on a copy of the ball: the position moves by the old velocity over
		/// the elapsed time (100 units/s for 50 ms adds 5), then the velocity grows by the scaled
		/// gravity times milliseconds / 300. Collision is left to ApplyScreenBounds.
		/// </summary>
		private Ball ApplyDevicePhysics(Sensors.GVector gVector, Ball ball, int millisecondsElapsed)
		{						
			gVector = gVector.Scale(1.0/Variables.myArbitraryFeelGoodConstant);
			
			ball.Position.X += ((ball.Velocity.X)*millisecondsElapsed)/1000.0;
			ball.Position.Y += ((ball.Velocity.Y)*millisecondsElapsed)/1000.0;
			
			ball.Velocity.X += ((gVector.X)*millisecondsElapsed)/300.0;
			ball.Velocity.Y += ((gVector.Y)*millisecondsElapsed)/300.0;

			return ball;				
		}

		/// <summary>
		/// Moves the field myBall toward NewBall.Position one pixel at a time per axis, taking
		/// NewBall's velocity, after clamping the target to the screen. Each step samples two
		/// collision pixels just beyond the leading edge, 1 pixel inside the ball's corners: the
		/// ball advances only if neither is black, black zeroes that axis's velocity, and both
		/// green ends the maze. Returns the updated myBall.
		/// </summary>
		private Ball ApplyScreenBounds(Ball NewBall)
		{
			// Colors
			Color Black = Color.Black;
			Color White = Color.White;
			Color Green = Color.FromArgb(0, 255, 0);

			int myPosX, myPosY;
			myPosX = (int)myBall.Position.X;
			myPosY = (int)myBall.Position.Y;


			myBall.Velocity = NewBall.Velocity;
			Vector2D newPosition = NewBall.Position;
			
			if(newPosition.X > FullArea.Width)
			{
				newPosition.X = FullArea.Width;
			}
			if(newPosition.X < 0)
			{
				newPosition.X = 0;
			}

			if(newPosition.Y > FullArea.Height)
			{
				newPosition.Y = FullArea.Height;
			}
			if(newPosition.Y < 0)
			{
				newPosition.Y = 0;
			}

			// X Positiv -> Rechts
			if(newPosition.X > myBall.Position.X)
			{
				// Horizontal steps run from the old integer position to the target; X is handled
				// fully before Y, so a diagonal move still slides along a wall on the free axis.
				for(int newX = myPosX; newX <= newPosition.X; newX++)
				{
					Color A = LabyrinthImg.GetPixel((int)(myBall.Position.X + myBall.Radius + 1), (int)(myBall.Position.Y - myBall.Radius + 1));
					Color B = LabyrinthImg.GetPixel((int)(myBall.Position.X + myBall.Radius + 1), (int)(myBall.Position.Y + myBall.Radius - 1));
					if(A != Black && B != Black)
					{
						myBall.Position.X = newX;
					}
					else
					{
						myBall.Velocity.X = 0;
					}
					if(A == Green && B == Green)
					{
						EndLabyrinth();
					}
				}
			}
			// X Negativ -> Links
			if(newPosition.X < myBall.Position.X)
			{
				for(int newX = myPosX; newX >= newPosition.X; newX--)
				{
					Color A = LabyrinthImg.GetPixel((int)(myBall.Position.X - 1 - myBall.Radius), (int)(myBall.Position.Y - myBall.Radius + 1));
					Color B = LabyrinthImg.GetPixel((int)(myBall.Position.X - 1 - myBall.Radius), (int)(myBall.Position.Y + myBall.Radius - 1));
					if(A != Black && B != Black)
					{
						myBall.Position.X = newX;
					}
					else
					{
						myBall.Velocity.X = 0;
					}
					if(A == Green && B == Green)
					{
						EndLabyrinth();
					}
				}
			}

			// Y Positiv -> Runter
			if(newPosition.Y > myBall.Position.Y)
			{
				for(int newY = myPosY; newY <= newPosition.Y; newY++)
				{
					Color A = LabyrinthImg.GetPixel((int)(myBall.Position.X - myBall.Radius + 1), (int)(myBall.Position.Y + myBall.Radius + 1));
					Color B = LabyrinthImg.GetPixel((int)(myBall.Position.X + myBall.Radius - 1), (int)(myBall.Position.Y + myBall.Radius + 1));
					if(A != Black && B != Black)
					{
						myBall.Position.Y = newY;
					}
					else
					{
						myBall.Velocity.Y = 0;
					}
					if(B == Green && A == Green)
					{
						EndLabyrinth();
					}
				}
			}
			// Y Negativ -> Hoch
			if(newPosition.Y < myBall.Position.Y)
			{
				for(int newY = myPosY; newY >= newPosition.Y; newY--)
				{
					Color A = LabyrinthImg.GetPixel((int)(myBall.Position.X - myBall.Radius + 1), (int)(myBall.Position.Y - myBall.Radius - 1));
					Color B = LabyrinthImg.GetPixel((int)(myBall.Position.X + myBall.Radius - 1), (int)(myBall.Position.Y - myBall.Radius - 1));
					if(A != Black && B != Black)
					{
						myBall.Position.Y = newY;
					}
					else
					{
						myBall.Velocity.Y = 0;
					}
					if(A == Green && B == Green)
					{
						EndLabyrinth();
					}
				}
			}

			return myBall;
		}

		/// <summary>
		/// Draws a maze frame when the maze is active, otherwise only clears to the background
		/// colour. Magenta in the ball image is keyed out as transparent.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			ImageAttributes ia = new ImageAttributes();
			ia.SetColorKey(Color.Magenta, Color.Magenta);

			if(tmrLabyrinth.Enabled == true && IsLabyrinth == true)
			{
			
				base.OnPaint (e);

				// Get DeviceCaps
				if(myDPM == 0)
				{
					// Queried once: the device capability at index 88 is multiplied by 39.3700787,
					// the number of inches in a metre, and cached in myDPM.
					IntPtr hdcwnd = e.Graphics.GetHdc();
					myDPM = GetDeviceCaps(hdcwnd, 88);
					myDPM = myDPM * 39.3700787;
					e.Graphics.ReleaseHdc(hdcwnd);
				}
				
				// Errechnen der Dauer der Bewegung
				int myNow = Environment.TickCount;
				
				// Tilt input: the sensor vector is scaled by myDPM, the calibration offsets are
				// subtracted at the same scale, and the milliseconds since the last tilt paint
				// drive the physics step.
				if(Variables.GSensor == true)
				{
					if(mySensor == null)
					{
						mySensor = Sensors.GSensorFactory.CreateGSensor();	
					}
					GVector gVector = mySensor.GetGVector();
		
					// auf DPM normalisieren
					gVector = gVector.Scale(myDPM);
					gVector.X -= Variables.CalX * myDPM;
					gVector.Y -= Variables.CalY * myDPM;
					gVector.Z -= Variables.CalZ * myDPM;

					Ball newball=ApplyDevicePhysics(gVector, myBall, myNow-myLastPaint);
					myBall = ApplyScreenBounds(newball);
				}

				// Tastatur?
				if(KeyHoldDown == true)
				{
					// Ball is a struct, so newball is a copy; changes reach myBall only through
					// ApplyScreenBounds. Key movement starts at MoveSpeed 1 and speeds up by one
					// per frame up to MaxMoveSpeed.
					Ball newball = myBall;
					if(keyCode == Keys.Up)
					{
						newball.Position.Y += -MoveSpeed;
					}
					else if(keyCode == Keys.Down)
					{
						newball.Position.Y += MoveSpeed;
					}
					else if(keyCode == Keys.Left)
					{
						newball.Position.X += -MoveSpeed;
					}
					else if(keyCode == Keys.Right)
					{
						newball.Position.X += MoveSpeed;
					}
					myBall = ApplyScreenBounds(newball);
					if(MoveSpeed < MaxMoveSpeed)
					{
						MoveSpeed++;
					}
				}

				// Do the DoubleBuffering
				PrepareBackBuffer();
				// Texture, clock and ball are drawn into the back buffer in that order and copied
				// to the screen in one DrawImage.
				myBackBufferGraphics.Clear(Variables.AlarmBGColor);
				myBackBufferGraphics.DrawImage(LabyrinthTxt, 0, 0, FullArea, GraphicsUnit.Pixel);

				// Clock
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				using(Font clockFont = new Font(FontFamily.GenericSansSerif, (float)Functions.GetFontSize(20),FontStyle.Regular))
				using(SolidBrush clockBrush = new SolidBrush(Variables.AlarmFGColor))
				{
					// The clock band is 20 units down and 48 units high, scaled from the 480 x 640
					// reference.
					myBackBufferGraphics.DrawString(Functions.Now().ToLongTimeString(), clockFont, clockBrush, new Rectangle(0, (int)((double)FullArea.Width/480.0 * 20), (int)FullArea.Width, (int)((double)FullArea.Height/640.0 * 48)), format);
				}

				// Ball
				if(BallImage != null)
				{
					myBackBufferGraphics.DrawImage(BallImage,  new Rectangle((int)(Math.Round(myBall.Position.X-myBall.Radius)), (int)(Math.Round(myBall.Position.Y-myBall.Radius)), myBall.Radius*2, myBall.Radius*2),0 ,0 , BallImage.Width, BallImage.Height, GraphicsUnit.Pixel, ia);
				}

				e.Graphics.DrawImage(myBackBuffer, 0, 0);
				DisposeBackBuffer();

				// myLastPaint only matters for the tilt physics, so it is advanced only there.
				if(Variables.GSensor == true)
				{
					myLastPaint = myNow;
				}
			}
			else
			{
				PrepareBackBuffer();
				myBackBufferGraphics.Clear(Variables.AlarmBGColor);
				e.Graphics.DrawImage(myBackBuffer, 0, 0);
				DisposeBackBuffer();
			}
		}

		/// <summary>
		/// Each tick only invalidates; all maze movement happens in OnPaint.
		/// </summary>
		private void tmrLabyrinth_Tick(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// A drag starts only when the 20 x 20 square around the touch meets a square of side
		/// Radius centred on the ball.
		/// </summary>
		private void frmAlarm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(IsLabyrinth == true)
			{
				Rectangle RectBall = new Rectangle((int)(myBall.Position.X - myBall.Radius/2), (int)(myBall.Position.Y - myBall.Radius/2), myBall.Radius, myBall.Radius);
				Rectangle RectMouse = new Rectangle(e.X - 10, e.Y - 10, 20, 20);
				if(RectBall.IntersectsWith(RectMouse) == true)
				{
					this.BallPress = true;
				}
			}
		}

		private void frmAlarm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.BallPress = false;
		}

		/// <summary>
		/// Dragging aims the ball at the touch point; ApplyScreenBounds walks there pixel by pixel,
		/// so the ball stops at walls instead of jumping over them.
		/// </summary>
		private void frmAlarm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.BallPress == true && IsLabyrinth == true)
			{
				Ball newball = myBall;

				newball.Position.X = e.X;
				newball.Position.Y = e.Y;
				myBall = ApplyScreenBounds(newball);
			}
		}

		/// <summary>
		/// Ends the current maze or maths quiz: shows the alarm panel again, restarts the backlight
		/// countdown and light baselines, and queues another quiz through tmrShowNextMaze until
		/// MazesShown is a multiple of MazesNumber. With MazesNumber 3, the first two quizzes each
		/// queue a follow-up and the third does not.
		/// </summary>
		private void EndLabyrinth()
		{
			IsLabyrinth = false;
			tmrLabyrinth.Enabled = false;
			this.Invalidate();
			pnlMath.Visible = false;
			pnlAlBackground.Visible = true;
			if(Variables.BacklightOffSec > 0)
			{
				BacklightOff = Variables.BacklightOffSec;
				TimerBacklightOffSec = true;
			}
			if(Variables.LightOnMuting == true && LightSensor != null)
			{
				Bright = LightSensor.GetLumens();
				BrightOld = Bright;
			}

			// Brauchen wir noch ein Labyrinth?
			if((MazesShown % nAlarm.MazesNumber) != 0)
			{
				tmrShowNextMaze.Enabled = true;
			}
		}
		#endregion MazeTimer

		#region pictButtons
		/// <summary>
		/// Skips to the next song and restarts the backlight countdown.
		/// </summary>
		private void pictNextSong_Click(object sender, System.EventArgs e)
		{
			if(SndPlayer != null)
			{
				SndPlayer.NextSong();
				if(Variables.BacklightOffSec > 0)
				{
					BacklightOff = Variables.BacklightOffSec;
					TimerBacklightOffSec = true;
				}
			}
		}
		#endregion pictButtons

		#region VibrateTimer
		/// <summary>
		/// Pulses in a fixed pattern: on the first tick the interval drops to 200, odd counts start
		/// and even counts stop vibrating, giving three short pulses; at count 6 the interval
		/// becomes 2000 and the counter resets, so a pause follows before the next burst.
		/// </summary>
		private void tmrVibrate_Tick(object sender, System.EventArgs e)
		{
			if(Vibrated == 0)
			{
				tmrVibrate.Interval = 200;
			}
			Vibrated++;
			if((Vibrated%2) != 0)
			{
				Functions.VibrateStart();
			}
			else
			{
				Functions.VibrateStop();
			}

			if(Vibrated == 6)
			{
				tmrVibrate.Interval = 2000;
				Vibrated = 0;
			}

		}
		#endregion VibrateTimer

		/// <summary>
		/// Shows the pressed image, opens the tmrSensorDisabled window that suppresses sensor
		/// gestures, and arms tmrContextMenu: a release before it fires snoozes, otherwise the
		/// snooze-length menu appears at the press point.
		/// </summary>
		private void pictSnooze_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Functions.LoadImage(ref pictSnooze, imgSnoozeP);
			this.tmrSensorDisabled.Enabled = true;
			this.tmrContextMenu.Enabled = true;
			SnoozePoint = new Point(e.X, e.Y);
		}

		/// <summary>
		/// Starts GAlarmReload.exe with "snooze" and the offset in seconds, and blocks until it
		/// exits.
		/// </summary>
		private void SnoozeWakeUp(long Wakeup)
		{
			Process proc = new Process();
			ProcessStartInfo procinfo = new ProcessStartInfo();
			procinfo.Arguments = "snooze " + Convert.ToString(Wakeup);
			procinfo.FileName = Functions.StartupPath + "\\GAlarmReload.exe";
			procinfo.UseShellExecute = false;
			proc.StartInfo = procinfo;
			proc.Start();
			proc.WaitForExit();
			proc.Dispose();
		}

		/// <summary>
		/// Either closes the alarm, when RepeatTimes is set and RunTimes has reached it, or starts
		/// a snooze: stops playback, restores the saved volume, picks the length by SnoozeMode,
		/// runs the helper, sets SnoozeEnd and drops power through DisablePhone. RunTimes starts at
		/// 1, so with RepeatTimes 3 the snooze pressed during the third ring closes the alarm.
		/// </summary>
		private void Snooze()
		{
			// Auto Close Reset Timer
			if(DontResetAutoClose == false)
			{
				RunSeconds = 0;
			}

			if(TimerBacklightOffSec == true)
			{
				TimerBacklightOffSec = false;
			}

			// Check for RepeatTimes
			if(nAlarm.RepeatTimes > 0 && nAlarm.RepeatTimes <= RunTimes)
			{
				nAlarm.ConfirmAlarm = false;
				CloseAlarm();
			}
			else
			{
				if(this.SndPlayer != null)
					this.SndPlayer.StopPlayback();

				// Check for the volume
				if(nAlarm.ForceVolume == true && Functions.GetStartVolume() != StartVolume && StartVolume != -1)
				{
					Functions.SetStartVolume(StartVolume);
				}
				if(nAlarm.ForceVolume == true && StartMode != -1)
				{
					Functions.SetVolumeMode(StartMode);
				}

				SnoozeTime = nAlarm.Snooze;
				// Check for RandomSnooze
				if(nAlarm.SnoozeMode == 1)
				{
					// Random mode: a length from RandomMinSnooze up to and including Snooze.
					Random ran = new Random();
					SnoozeTime = ran.Next(nAlarm.RandomMinSnooze, (int)nAlarm.Snooze+1);
				}
				// Check for DecreaseSnooze
				else if(nAlarm.SnoozeMode == 2)
				{
					// Decrease mode: DecreaseSteps starts at -1, so the first snooze keeps the
					// full length; each later one shrinks it by DecreaseSnooze percent per step,
					// rounded, never below 15. With 600 s and 10 %, the second snooze is 600 * 0.9
					// + 0.5 = 540.5, truncated to 540.
					DecreaseSteps++;
					SnoozeTime = nAlarm.Snooze;
					for(int i = 1; i <= DecreaseSteps; i++)
					{
						SnoozeTime = (long)((double)SnoozeTime * (1.0 - ((double)nAlarm.DecreaseSnooze/100.0)) + 0.5);
					}
					if(SnoozeTime < 15)
					{
						SnoozeTime = 15;
					}
				}
				//WakeUp Time set
				long WakeUp = SnoozeTime - 25;
				// The helper gets a time 25 seconds before the end, or 14 seconds before it when
				// the snooze is 25 seconds or shorter: 600 gives 575, 20 gives 6.
				if(WakeUp <= 0)
				{
					WakeUp = SnoozeTime - 14;
				}
				SnoozeWakeUp(WakeUp);

				this.SnoozeEnd = Functions.Now().AddSeconds(SnoozeTime);

				string Txt = "Snooze: " + SnoozeTime + " seconds";
				if(Variables.Languages[82] != null && Variables.Languages[82].Length > 0)
				{
					Txt = Variables.Languages[82].Replace ("|SNOOZETIME|", Convert.ToString(SnoozeTime));
				}
				lblSnooze.Text = Txt;
				
				// Vibrate Timer
				if(tmrVibrate.Enabled == true)
				{
					tmrVibrate.Enabled = false;
					Functions.VibrateStop();
				}

				// TimerSnooze makes tmrClock_Tick run the countdown.
				TimerSnooze = true;

				DisablePhone();
				TimerTopMost = false;
			}
		}
		/// <summary>
		/// Snoozes only if the press was short enough that tmrContextMenu has not fired.
		/// </summary>
		private void pictSnooze_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.tmrContextMenu.Enabled == true)
			{
				this.tmrContextMenu.Enabled = false;
				this.Snooze();
			}
			
			Functions.LoadImage(ref pictSnooze, imgSnooze);
		}

		private void pictClose_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Functions.LoadImage(ref pictClose, imgStopP);
		}
		private void pictClose_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Functions.LoadImage(ref pictClose, imgStop);
		}
		private void pictNextSong_MouseDown(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictNextSong, imgNextP);
		}

		private void pictNextSong_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictNextSong, imgNext);
		}

		private void frmAlarm_Activated(object sender, EventArgs e)
		{
			if(Variables.BacklightOffSec > 0)
			{
				BacklightOff = Variables.BacklightOffSec;
				TimerBacklightOffSec = true;
			}
		}

		private void frmAlarm_GotFocus(object sender, System.EventArgs e)
		{
			if(Variables.BacklightOffSec > 0)
			{
				BacklightOff = Variables.BacklightOffSec;
				TimerBacklightOffSec = true;
			}
		}

		private void frmAlarm_KeyDown(object sender, KeyEventArgs e)
		{
			keyDown(e.KeyCode);
		}

		/// <summary>
		/// Return, MButton, RButton or F23 snooze when no quiz is shown; any other key is stored as
		/// the maze direction for OnPaint. KeyHoldDown ignores repeats until keyUp.
		/// </summary>
		private void keyDown(Keys inKeyCode)
		{
			if(KeyHoldDown == false)
			{
				if(inKeyCode == Keys.Return || inKeyCode == Keys.MButton || inKeyCode == Keys.RButton || inKeyCode == Keys.F23)
				{
					this.KeyHoldDown = true;
					//Snooze aufrufen
					if(IsLabyrinth == false)
					{
					object o = new object();
					System.Windows.Forms.MouseEventArgs e = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0);
					this.pictSnooze_MouseDown(o, e);
					this.pictSnooze_MouseUp(o, e);
					}
					}
				else
				{
					keyCode = inKeyCode;
					KeyHoldDown = true;
				}
			}
		}

		private void frmAlarm_KeyUp(object sender, KeyEventArgs e)
		{
			keyUp();
		}

		/// <summary>
		/// Releasing a key stops maze movement and resets the key speed to 1.
		/// </summary>
		private void keyUp()
		{
			KeyHoldDown = false;
			MoveSpeed = 1;
		}
		/// <summary>
		/// Press position used to place the snooze context menu.
		/// </summary>
		private Point SnoozePoint = new Point();
		/// <summary>
		/// Counts decrease-mode snoozes; starts at -1 so the first increment yields 0 steps.
		/// </summary>
		private int DecreaseSteps = -1;
		private long StartVolume = -1; // -1 wird bei SetStartVolume ignoriert, da gefahr besteht dass -1 gesetzt wird
		/// <summary>
		/// Upper volume for fade-in, replaced in the constructor.
		/// </summary>
		private int MaxVolume = 100;
		private int StartMode = -1;
		/// <summary>
		/// Ring count compared with nAlarm.RepeatTimes; the first ring counts as 1.
		/// </summary>
		private long RunTimes = 1;

		/// <summary>
		/// Runs one fixed-length snooze of i minutes by swapping in Snooze = i * 60 and mode 0 for
		/// the simulated press, then restores the alarm's own values; 15 minutes gives 900 seconds.
		/// </summary>
		private void SnoozeForMinutes(int i)
		{
			long tmp = nAlarm.Snooze;
			int tmp2 = nAlarm.SnoozeMode;
			nAlarm.Snooze = i * 60;
			nAlarm.SnoozeMode = 0;
			object o = new object();
			System.Windows.Forms.MouseEventArgs e2 = new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0);
			this.pictSnooze_MouseDown(o, e2);
			this.pictSnooze_MouseUp(o, e2);
			nAlarm.Snooze = tmp;
			nAlarm.SnoozeMode = tmp2;
		}

		/// <summary>
		/// TickCount of the last tilt physics step.
		/// </summary>
		private int myLastPaint = Environment.TickCount;
		
		private int MoveSpeed = 1;
		private int MaxMoveSpeed = 20;

		private Keys keyCode = Keys.Cancel;
		/// <summary>
		/// Player shared by playback start, fade-in, snooze and close.
		/// </summary>
		private SoundPlayer SndPlayer = new SoundPlayer();
		private IntPtr WavStateHandle = IntPtr.Zero;
		/// <summary>
		/// Index 0 to 3 of the correct maths button; -1 until the first question.
		/// </summary>
		private int RightMath = -1;
		private Ball myBall = new Ball();
		private ArrayList BallPositions = new ArrayList();
		private ArrayList MazeImages = new ArrayList();
		private ArrayList TextureImages = new ArrayList();
		/// <summary>
		/// Index into the three maze lists; -1 until NextMaze runs.
		/// </summary>
		private int CurrentMaze = -1;
		private int FadeInDurationEvery = 1;
		private int FadeInSteps = 1;
		/// <summary>
		/// Raised by 0.5 per quiz in NextQuiz before the question is asked.
		/// </summary>
		private double MathDifficulty = 0.5;
		/// <summary>
		/// Last orientation seen; FaceDown by default, overwritten in the constructor when the
		/// G-sensor and face-down muting are both on.
		/// </summary>
		private Sensors.ScreenOrientation ScrOrient = Sensors.ScreenOrientation.FaceDown;
		/// <summary>
		/// Consumed by the first clock tick to start playback.
		/// </summary>
		private bool TimerPlay = true;

		private void mnuSnooze5_Click(object sender, System.EventArgs e)
		{
			SnoozeForMinutes(5);
		}

		private void mnuSnooze10_Click(object sender, System.EventArgs e)
		{
			SnoozeForMinutes(10);
		}
		
		private void mnuSnooze15_Click(object sender, System.EventArgs e)
		{
			SnoozeForMinutes(15);
		}

		private void mnuSnooze20_Click(object sender, System.EventArgs e)
		{
			SnoozeForMinutes(20);
		}

		private void mnuSnooze30_Click(object sender, System.EventArgs e)
		{
			SnoozeForMinutes(30);
		}

		private void mnuSnooze45_Click(object sender, System.EventArgs e)
		{
			SnoozeForMinutes(45);
		}
		private void mnuSnooze60_Click(object sender, System.EventArgs e)
		{
			SnoozeForMinutes(60);
		}

		/// <summary>
		/// Fires when the snooze button is held: disarms itself first so the simulated release
		/// restores the image without snoozing, then shows the snooze-length menu.
		/// </summary>
		private void tmrContextMenu_Tick(object sender, System.EventArgs e)
		{
			this.tmrContextMenu.Enabled = false;
			this.pictSnooze_MouseUp(new object(), new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 1, 1, 1 ,(int)0));
			cntSnooze.Show(this.pictSnooze, SnoozePoint);
		}

		/// <summary>
		/// One-shot: ends the window in which sensor gestures are ignored.
		/// </summary>
		private void tmrSensorDisabled_Tick(object sender, System.EventArgs e)
		{
			this.tmrSensorDisabled.Enabled = false;
		}

		/// <summary>
		/// One-shot delay before the next quiz queued by EndLabyrinth.
		/// </summary>
		private void tmrShowNextMaze_Tick(object sender, System.EventArgs e)
		{
			this.tmrShowNextMaze.Enabled = false;
			NextQuiz();
		}

		/// <summary>
		/// A release on the button whose index matches RightMath ends the quiz; any release redraws
		/// the normal image with the same number.
		/// </summary>
		private void pictMath1_MouseUp(object sender, MouseEventArgs e)
		{
			if(RightMath == 0)
				EndLabyrinth();

			pictMath1.Image.Dispose();
			pictMath1.Image = MathImage(imgMath1, MathErg[0]);
		}

		private void pictMath2_MouseUp(object sender, MouseEventArgs e)
		{
			if(RightMath == 1)
				EndLabyrinth();

			pictMath2.Image.Dispose();
			pictMath2.Image = MathImage(imgMath2, MathErg[1]);
		}

		private void pictMath3_MouseUp(object sender, MouseEventArgs e)
		{
			if(RightMath == 2)
				EndLabyrinth();

			pictMath3.Image.Dispose();
			pictMath3.Image = MathImage(imgMath3, MathErg[2]);
		}

		private void pictMath4_MouseUp(object sender, MouseEventArgs e)
		{
			if(RightMath == 3)
				EndLabyrinth();

			pictMath4.Image.Dispose();
			pictMath4.Image = MathImage(imgMath4, MathErg[3]);
		}

		/// <summary>
		/// Pressing swaps in the pressed image with the same answer drawn on it.
		/// </summary>
		private void pictMath1_MouseDown(object sender, MouseEventArgs e)
		{
			pictMath1.Image.Dispose();
			pictMath1.Image = MathImage(imgMath1P, MathErg[0]);
		}

		private void pictMath2_MouseDown(object sender, MouseEventArgs e)
		{
			pictMath2.Image.Dispose();
			pictMath2.Image = MathImage(imgMath2P, MathErg[1]);
		}

		private void pictMath3_MouseDown(object sender, MouseEventArgs e)
		{
			pictMath3.Image.Dispose();
			pictMath3.Image = MathImage(imgMath3P, MathErg[2]);
		}

		private void pictMath4_MouseDown(object sender, MouseEventArgs e)
		{
			pictMath4.Image.Dispose();
			pictMath4.Image = MathImage(imgMath4P, MathErg[3]);
		}

		/// <summary>
		/// Mutable value type; copies made by assignment are independent.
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
		/// Value type: assigning myBall to a local makes a copy, which is why results are written
		/// back to myBall. Position is the centre, since OnPaint draws from Position - Radius with
		/// size 2 * Radius.
		/// </summary>
		private struct Ball
		{
			public int Radius;
			public Vector2D Position;
			public Vector2D Velocity;
		}
	}
}
