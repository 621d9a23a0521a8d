/*
 * Holds the application's shared settings and state as public static fields that other classes
 * read and write directly. The values here are only starting defaults. frmAlarm takes from them
 * the colours, transparency, sensor modes, backlight timing, emergency sound path and translated
 * strings. It also stores here the backlight power handle it holds. Wallpaper is built from
 * Functions.StartupPath when the type is first initialised.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GAlarm {
	public class Variables {
		public enum AlarmType { SameDay = 0, Once = 1, Weekly = 2, OnceEvery = 3 }

		public static string Version = "1.5.1";
		public static bool Debug = true;
		public static long ID = 0;
		public static bool Thread = false;
		public static bool ImagesLoaded = false;

		/// <summary>
		/// Handle of the held backlight power requirement. IntPtr.Zero means none is held: frmAlarm
		/// checks for it before requesting one and writes it back after releasing.
		/// </summary>
		public static System.IntPtr BKLPower = new System.IntPtr(0);

		/// <summary>
		/// Divisor applied to the accelerometer vector in frmAlarm.ApplyDevicePhysics. A larger
		/// value makes the maze ball accelerate more slowly.
		/// </summary>
		public static double myArbitraryFeelGoodConstant = 150.0;
		public static double RatX = 1.0;
		public static double RatY = 1.0;
		public static double RatRat = 1.0;
		public static string TimeFormat = "";
		/// <summary>
		/// Translated strings stored at fixed indexes. frmAlarm uses an entry only when it is
		/// non-null and non-empty, and otherwise falls back to built-in English, for example slot
		/// 138 for the close question.
		/// </summary>
		public static string[] Languages = new string[258];
		public static string Language = "english";
		public static string LangCreator = "syvarel\r\ninfo@syvarel.example\r\nwww.syvarel.example";

		/// <summary>
		/// Calibration offsets that frmAlarm subtracts from every accelerometer reading, both for
		/// face-down detection and for maze physics.
		/// </summary>
		public static double CalX = 0.0;
		public static double CalY = 0.0;
		public static double CalZ = 0.0;

		public static string CurrentSong = "";

		public static int Transparenz = 85;
		public static int DefaultTransparenz = 85;
		public static bool FixAlarmBug = true;
		public static string Skin = "default";

		public static string LastFolder = "\\";

		public static bool GSensor = false;
		public static int TwoLines = 1;
		public static bool IntS2U2 = false;
		public static bool IntTF3D = false;
		public static int BacklightOffSec = 20;
		public static bool FaceDownMuting = false;
		public static bool LightOnMuting = false;
		public static bool ShakeMuting = false;
		public static int FaceDownMode = 0;
		public static int LightOnMode = 0;
		public static int ShakeMode = 0;
		public static int LightSensorSensitivity = 2;
		public static bool ShowSIP = true;
		public static bool MidnightWakeUp = true;
		public static string EmergencySound = "\\Windows\\Alarm4.wma";
		public static long QuickAlarm = 28800;

		public static string Wallpaper = Functions.StartupPath + "\\skins\\default\\wallpaper.jpg";

		public static bool SnoozeBacklight = true;
		public static bool AlarmBacklight = true;
		public static bool ShowFlightMode = true;
		public static bool OverSpeaker = true;

		public static string CacheDir = "";
		public static bool Cache = true;
		public static string PIN = "-1";
		public static string RegKey = "";
		public static string[] Numbers;

		// the older settings forms' pictures and options
		public static Bitmap CheckFalse = null;
		public static Bitmap CheckTrue = null;
		public static Bitmap Up = null;
		public static Bitmap Down = null;
		public static Bitmap Left = null;
		public static Bitmap Right = null;
		public static Bitmap Cancel = null;
		public static Bitmap OK = null;
		public static Bitmap Left_s = null;
		public static Bitmap Right_s = null;
		public static bool ForceForeground = false;
		public static bool SnoozePowerSave = true;
		public static bool S2U2Exception = false;
		public static int OneButton = 1;

		//Colors
		public static Color BGColor;
		public static Color FGColor;
		public static Color SGColor;
		public static Color DefaultBGColor;
		public static Color DefaultFGColor;
		public static Color DefaultSGColor;
	}
}
