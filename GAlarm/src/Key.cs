/*
 * Derives date-dependent and machine-dependent strings and uses them to check a trial period.
 * ConvertDate turns a date into a token: it reorders the short date text with ShakeIt, reverses
 * it, hashes it with MD5, then reverses blocks with InverseByBase, sized from digit sums of the
 * runtime and OS build numbers. InstallDate builds a file path in the CSIDL_WINDOWS folder by
 * scrambling version strings and the to argument in a similar way. TrialValid reads that file's
 * first line and compares it with tokens for today and the previous fourteen days. Get separately
 * reduces two strings to a five-digit code.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace GAlarm
{
    class Key
    {

        #region Special Folder
        [DllImport("coredll.dll")]
        private static extern int SHGetSpecialFolderPath(IntPtr hwndOwner,
                                                          StringBuilder lpszPath, int nFolder, int fCreate);

        private const int CSIDL_DESKTOP = 0x0000;       // <desktop>
        private const int CSIDL_PROGRAMS = 0x0002;        // Start Menu\Programs
        private const int CSIDL_PERSONAL = 0x0005;        // My Documents
        private const int CSIDL_FAVORITES = 0x0006;       // <user name>\Favorites
        private const int CSIDL_STARTUP = 0x0007;        // Start Menu\Programs\Startup
        private const int CSIDL_FONTS = 0x0014;       // windows\fonts
        private const int CSIDL_WINDOWS = 0x0024;     // GetWindowsDirectory()
        private const int CSIDL_PROGRAM_FILES = 0x0026;
        /// <summary>
        /// Has SHGetSpecialFolderPath fill a 255-character buffer, passing fCreate as 0, and
        /// returns the buffer's text.
        /// </summary>
        static private string GetSpecialFolder(int folderCSIDL)
        {
            StringBuilder s = new StringBuilder(255);
            SHGetSpecialFolderPath(IntPtr.Zero, s, folderCSIDL, 0);
            return s.ToString();
        }

        #endregion

        #region Shake

        /// <summary>
        /// Each pass moves the character at i to position (i times its char code) mod length, so
        /// later passes work on the string already changed. Example "ab": i=0 leaves "ab"; i=1
        /// moves 'b' to 98 mod 2 = 0, giving "ba".
        /// </summary>
        public static string ShakeIt(string st)
        {
            int x;
            char c;
            for (int i = 0; i <= (st.Length - 1); i++)
            {
                x = i * Convert.ToUInt16(st[i]);
                x = x % st.Length;
                c = st[i];
                st = st.Remove(i,1);
                st = st.Insert(x,c.ToString());
            }
            return st;
        }
        /// <summary>
        /// Encoding.ASCII maps non-ASCII characters before hashing; the result is 32 lowercase hex
        /// digits with BitConverter's dashes removed.
        /// </summary>
        public static string MD5(string st)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] data = Encoding.ASCII.GetBytes(st);
            byte[] result = md5.ComputeHash(data);

            return BitConverter.ToString(result).Replace("-", "").ToLower();
        }
        /// <summary>
        /// The token depends on the current culture's short date format and on the runtime and OS
        /// build numbers, so the same date can give a different token on a differently configured
        /// machine.
        /// </summary>
        public static string ConvertDate(DateTime Today)
        {
            string st = Today.ToShortDateString();
            st = Key.ShakeIt(st);
            st = Key.InverseString(st);
            st = MD5(st);
            st = InverseByBase(st, QuerSumme(Environment.Version.Build + 
                              Environment.OSVersion.Version.Build) / 2);
            return st;
        }
        /// <summary>
        /// Adds the decimal digits of i, so 1234 gives 10. A minus sign fails conversion and is
        /// skipped, and any sum below 1 becomes 1.
        /// </summary>
        public static int QuerSumme(int i)
        {
            int q = 0;
            string st = i.ToString();
            for (int k = 0; k <= st.Length - 1; k++)
            {
                string ch = st.Substring(k, 1);
                try
                {
                    int d = Convert.ToInt32(ch);
                    q = q + d;
                }
                catch { }
            }
            if (q < 1) { q = 1; }
            return q;
        }
        /// <summary>
        /// Reverses consecutive blocks of MoveBase characters, with a shorter last block if the
        /// length doesn't divide evenly; a base below 2 becomes 2. Example: "abcdefg" with base 3
        /// gives "cba" + "fed" + "g".
        /// </summary>
        public static string InverseByBase(string st, int MoveBase)
        {
            if (MoveBase < 2) { MoveBase = 2; }
            StringBuilder s = new StringBuilder();
            int n;
            for (int i = 0; i <= st.Length - 1; i += MoveBase)
            {
                if (i + MoveBase > (st.Length - 1))
                {
                    n = st.Length - i;
                }
                else
                {
                    n = MoveBase;
                }
                s.Append(Key.InverseString(st.Substring(i, n)));
            }
            return s.ToString();
        }
        public static string InstallDate(string to)
        {
            string st = Environment.OSVersion.Version.ToString()+
                Environment.OSVersion.Platform.ToString() + to + Environment.Version.ToString();
            st = ShakeIt(st);
            st = ShakeIt(st);
            st = ShakeIt(st);
            // The file name is the first eight characters of the hash after two block reversals,
            // followed by "25.dll".
            return GetSpecialFolder(CSIDL_WINDOWS) + "\\" +
                InverseByBase(InverseByBase(MD5(st), QuerSumme(Environment.OSVersion.Version.Build) / 2),
                QuerSumme(Environment.Version.Build) / 2).Substring(0, 8).ToLower() + "25.dll";

        }
        public static string InverseString(string st)
        {
            StringBuilder s = new StringBuilder();
            for (int i = st.Length - 1; i >= 0; i--)
            {
                s.Append(st[i]);
            }
            return s.ToString();
        }

        #endregion

        #region Get

        /// <summary>
        /// Sums the char codes of the Base64 form of o's UTF-16 bytes and multiplies by the sum of
        /// to's char codes. It returns the remainder mod 65535, a value from 0 to 65534, padded to
        /// five digits.
        /// </summary>
        public static string Get(string o, string to)
        {

            var encoder = Encoding.Unicode;
            byte[] bytearray = encoder.GetBytes(o);

            string str = Convert.ToBase64String(bytearray); 
            long g = 0;
            for (int i =0; i <= str.Length -1; i++)
            {
                g = (int)str[i] + g;
            }
            long k = 0;
            for (int t = 0; t <= to.Length - 1; t++)
            {
                k = (int)to[t] + k;
            }
            g = g * k;
            return (g % 65535).ToString("00000");
        }

        #endregion

        #region TrialValid

        /// <summary>
        /// Returns 1 when the file is missing. Returns 0 when its first line matches no token from
        /// the last 15 days. Otherwise returns 17 minus the matching day index: 16 for today, down
        /// to 2 for fourteen days ago.
        /// </summary>
        public static int TrialValid(string to)
        {
            if (File.Exists(InstallDate(to)))
            {
                StreamReader r = new StreamReader(InstallDate(to), Encoding.Default);
                string st = r.ReadLine();
                r.Close();
                if (st == null) { st = ""; }
                // Starts one day ahead because the loop subtracts a day before each comparison, so
                // i=1 checks today.
                DateTime d = DateTime.Now.AddDays(1);
                string dst;
                for (int i = 1; i <= 15; i++)
                {
                    d = d.AddDays(-1);
                    dst = Key.ConvertDate(d);
                    if (dst == st) 
                    {
                        if (i == 1) { return 16; }
                        if (i == 2) { return 15; }
                        if (i == 3) { return 14; }
                        if (i == 4) { return 13; }
                        if (i == 5) { return 12; }
                        if (i == 6) { return 11; }
                        if (i == 7) { return 10; }
                        if (i == 8) { return 9; }
                        if (i == 9) { return 8; }
                        if (i == 10) { return 7; }
                        if (i == 11) { return 6; }
                        if (i == 12) { return 5; }
                        if (i == 13) { return 4; }
                        if (i == 14) { return 3; }
                        if (i == 15) { return 2; }
                    } 
                
                }
                return 0;

            }
            return 1;
        }
        #endregion

    }
}
