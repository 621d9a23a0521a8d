/*
 * Holds settings and run-time state for the whole program as public static fields of one class, so
 * any code reads and writes them directly, without creating an instance. Every field is set when
 * the type is first used.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace GAlarm
{
	public class Variables
	{
		public static IntPtr AlarmPower;
		public static long ID = 0;
		public static bool Thread = false;
		public static bool ImagesThread = false;
		public static bool AlarmTest = false;
		public static IntPtr FGWindow = IntPtr.Zero;
		public static string StartAction = "";
		public static long StartActionId = 0;

		/// <summary>
		/// Type initialisation creates two separate BacklightClass instances, so BLorig and BLnew
		/// start as distinct objects.
		/// </summary>
		public static BacklightClass BLorig = new BacklightClass();
		public static BacklightClass BLnew = new BacklightClass();
		
		public static double myArbitraryFeelGoodConstant = 150.0f;
		public static double ScreenRatioX = 1;
		public static double ScreenRatioY = 1;


		public static Color BGColor;
		public static Color FGColor;
		public static Color AlarmBGColor;
		public static Color AlarmFGColor;

		/// <summary>
		/// Has 255 slots, indexes 0 to 254, and each slot is null until assigned.
		/// </summary>
		public static string[] Languages = new string[255];
		public static string Language = "english";
		public static string LangCreator = "langauthor\r\ninfo@langauthor.example\r\nwww.langauthor.example";

		public static double CalX = 0.0f;
		public static double CalY = 0.0f;
		public static double CalZ = 0.0f;

		public static string CurrentSong = "";

		/// <summary>
		/// These six bitmaps start null, so readers must allow for null until they are loaded.
		/// </summary>
		public static Bitmap UpP = null;
		public static Bitmap DownP = null;
		public static Bitmap LeftP = null;
		public static Bitmap RightP = null;
		public static Bitmap CancelP = null;
		public static Bitmap OKP = null;
		public static string Skin = "default";

		/// <summary>
		/// Both arrays have 22 slots, indexes 0 to 21, and each slot is null until assigned.
		/// </summary>
		public static Bitmap[] PressedBmp = new Bitmap[22];
		public static Bitmap[] DisabledBmp = new Bitmap[22];

		public static bool FixAlarmBug = true;
		public static string LastFolder = @"\";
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
		public static string EmergencySound = @"\Windows\Alarm4.wma";

		public static long QuickAlarm = 28800;
	}
}
