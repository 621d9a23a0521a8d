/*
 * Checks a typed licence key against the device owner's name and works out the trial days left
 * from a marker file. For the key, a sum taken from the owner's name picks one key position that
 * must match the major version and two more positions that are ignored. The other nine characters
 * must equal nine characters taken from an MD5 digest of the shuffled name after ChangeChar has
 * remapped them. For the trial, the marker file's path comes from hashed OS and runtime version
 * strings, and its first line is compared with per-day tokens from ScriptKiddie. Every derivation
 * here is deterministic, so the same device, owner and day always give the same result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms;

namespace GAlarm
{
    
    class ReadAlarms
    { 
        /// <summary>
        /// Windows CE shell call that fills the buffer with the path of the special folder given by
        /// nFolder.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern int SHGetSpecialFolderPath(IntPtr hwndOwner, System.Text.StringBuilder lpszPath, int nFolder, int fCreate);

        /// <summary>
        /// Of these, only CSIDL_WINDOWS is passed to GetSpecialFolder; CSIDL_FONTS also serves as
        /// the day argument of the cut-off date in SaveFrau.
        /// </summary>
        private const int CSIDL_DESKTOP = 0;
        private const int CSIDL_PROGRAMS = 2;
        private const int CSIDL_PERSONAL = 5;
        private const int CSIDL_FAVORITES = 6;
        private const int CSIDL_STARTUP = 7;
        private const int CSIDL_PROGRAM_FILES = 38;
        private const int CSIDL_WINDOWS = 36;
        private const int CSIDL_FONTS = 20;

        /// <summary>
        /// Date format string assembled from Variables.Numbers entries when the type initialises,
        /// so that table must already hold at least 25 entries; ScriptKiddie formats dates with it.
        /// </summary>
        private static string DF = "" + Variables.Numbers[12].ToUpper() + "" + Variables.Numbers[12].ToUpper()
            + "" + Variables.Numbers[3] + "" + Variables.Numbers[3]
            + "" + Variables.Numbers[24] + "" + Variables.Numbers[24] + "" + Variables.Numbers[24] + "" + Variables.Numbers[24] + "" + Variables.Numbers[24]
            + "" + Variables.Numbers[3] + "" + Variables.Numbers[3]
            + "" + Variables.Numbers[24] + "" + Variables.Numbers[24] + "" + Variables.Numbers[24] + "" + Variables.Numbers[24]
            + "" + Variables.Numbers[12].ToUpper() + "" + Variables.Numbers[12].ToUpper();

        /// <summary>
        /// Shuffles characters in place: for each i, the character at i is removed and reinserted
        /// at (i * its char code) % length, so the length is kept and later steps see earlier
        /// moves. Example "abc": i=1 moves 'b' (98 % 3 = 2) giving "acb"; i=2 moves 'b' (196 % 3 =
        /// 1) giving "abc" again. An empty string comes back empty.
        /// </summary>
        public static string Boring(string st)
        {
            unchecked
            {
                int g;
                char ch;
                for (int i = 0; i < st.Length; i++)
                {
                    g = i * System.Convert.ToUInt16(st[i]);
                    g %= st.Length;
                    ch = st[i];
                    st = st.Remove(i, 1);
                    st = st.Insert(g, ch.ToString());
                }
                return st;
            }
        }

        /// <summary>
        /// Reverses each block of MoveBase characters, with a minimum block of 2, and the last
        /// block takes whatever remains. Example "abcdef" with base 2 gives "badcfe".
        /// </summary>
        public static string InverseByBase(string st, int MoveBase)
        {
            if (MoveBase < 2) { MoveBase = 2; }
            System.Text.StringBuilder a = new System.Text.StringBuilder();
            int b;
            for (int i = 0; i < st.Length; i += MoveBase)
            {
                if ((i + MoveBase) > (st.Length - 1)) { b = st.Length - i; }
                else { b = MoveBase; }
                a.Append(InverseString(st.Substring(i, b)));
            }
            return a.ToString();
        }
        public static string InverseString(string st)
        {
            System.Text.StringBuilder a = new System.Text.StringBuilder();
            for (int i = st.Length-1; i >= 0; i-=1)
            {
                 a.Append(st[i]);
            }
            return a.ToString();
        }

        /// <summary>
        /// Returns the MD5 digest of the string's ASCII bytes as 32 lowercase hex digits; under
        /// ASCII encoding, characters outside ASCII become '?' before hashing.
        /// </summary>
        public static string JD84(string st)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] md5hash = md5.ComputeHash(Encoding.ASCII.GetBytes(st));
            return BitConverter.ToString(md5hash).Replace("-", "").ToLower();
        }
        /// <summary>
        /// Digit sum of i, so 1234 gives 10; a '-' fails conversion and is skipped.
        /// </summary>
        public static int QuerSumme(int i)
        {
            int y = 0;
            string a = i.ToString();
            for (int u = 0; u < a.Length; u++)
            {
                string par = a.Substring(u, 1);

                try
                {
                    int o = System.Convert.ToInt32(par);
                    y += o;
                }
                catch { }
            }
            // The floor of 1 keeps the divisions by this result further down from being divisions
            // by zero.
            if (y < 1) { y = 1; }
            return y;
        }
        /// <summary>
        /// Upper-cases ch, then shifts A–H up by 2*EnCode[0], I–P down by EnCode[2] and Q–Z down by
        /// EnCode[1], and swaps digits 0–4 with 5–9. Any other character becomes '0'. Example with
        /// {3,5,7}: 'a' gives 'G' and '3' gives '8'.
        /// </summary>
        private static char ChangeChar(char ch, int[] EnCode)
        {
            ch = System.Char.ToUpper(ch);
            if (ch >= 'A' && ch <= 'H') { return System.Convert.ToChar(System.Convert.ToInt16(ch) + (2 * EnCode[0])); }
            else if (ch >= 'I' && ch <= 'P') { return System.Convert.ToChar(System.Convert.ToInt16(ch) - (EnCode[2])); }
            else if (ch >= 'Q' && ch <= 'Z') { return System.Convert.ToChar(System.Convert.ToInt16(ch) - (EnCode[1])); }
            else if (ch >= '0' && ch <= '4') { return System.Convert.ToChar(System.Convert.ToInt16(ch) + (5)); }
            else if (ch >= '5' && ch <= '9') { return System.Convert.ToChar(System.Convert.ToInt16(ch) - (5)); }
            else return '0';
        }
        /// <summary>
        /// Marker file path in the Windows folder: version text shuffled three times, hashed,
        /// block-reversed twice with sizes taken from build-number digit sums, then the first 8
        /// characters plus "25.dll". If a digit sum halves to 0 or 1, InverseByBase raises the
        /// block size to 2.
        /// </summary>
        public static string JD84i()
        {
            string A = Environment.OSVersion.Version.ToString() + Environment.OSVersion.Platform.ToString() + Environment.Version.ToString();
            A = Boring(A);
            A = Boring(A);
            A = Boring(A);
            return GetSpecialFolder(CSIDL_WINDOWS) + "\\" + InverseByBase(InverseByBase(JD84(A), QuerSumme(Environment.OSVersion.Version.Build) / 2), QuerSumme(Environment.Version.Build) / 2).Substring(0, 8).ToLower() + "25.dll";
        }
        /// <summary>
        /// Variant path inside a Windows subfolder whose name comes from Variables.Numbers; the
        /// hash is remapped with fixed shifts {3,5,7}.
        /// </summary>
        public static string JD84r()
        {
            string A = "" + Environment.OSVersion.Platform.ToString() + Environment.OSVersion.Version.ToString() + Environment.Version.ToString();
            A = "" + Boring(A);
            A ="" + JD84(A);
            System.Text.StringBuilder B = new System.Text.StringBuilder();
            foreach (char ch in A)
            {
                B.Append(ChangeChar(ch, new int[] { 3, 5, 7 }));
            }
            A = "" + B.ToString();
            return GetSpecialFolder(CSIDL_WINDOWS) + "\\" + Variables.Numbers[18] + "" + Variables.Numbers[24] + "" + Variables.Numbers[18] + "" + Variables.Numbers[19] + "" + Variables.Numbers[4] + "" + Variables.Numbers[12] + "\\" + "" + A.Substring(0, 8).ToLower() + "25.dll";
        }
        /// <summary>
        /// Same steps as JD84i but with other block divisors, so it gives a different file name.
        /// </summary>
        public static string JD84d()
        {
            string A = Environment.OSVersion.Version.ToString() + Environment.OSVersion.Platform.ToString() + Environment.Version.ToString();
            A = Boring(A);
            A = Boring(A);
            A = Boring(A);
            return GetSpecialFolder(CSIDL_WINDOWS) + "\\" + InverseByBase(InverseByBase(JD84(A), QuerSumme(Environment.Version.Build) / 3), QuerSumme(Environment.OSVersion.Version.Build) / 4).Substring(0, 8).ToLower() + "25.dll";
        }
        /// <summary>
        /// The 255-character buffer is filled by the shell call without creating the folder, and
        /// the call's return value is not checked.
        /// </summary>
        private static string GetSpecialFolder(int folderCSIDL)
        {
            System.Text.StringBuilder stb = new System.Text.StringBuilder(255);
            SHGetSpecialFolderPath((IntPtr)0, stb, folderCSIDL, 0);
            return stb.ToString();
        }
        /// <summary>
        /// Returns 1 for an empty key, 3 when the version character does not match, 4 for an
        /// invalid key and 5 for success. Spaces and dashes are ignored and the key is compared in
        /// lowercase.
        /// </summary>
        public static int SaveMann(string Teil)
        {
            Teil = Teil.Replace(" ", "").Replace("-", "").Trim().ToLower();
            if (Teil.Length < 1) { return 1; } // Bitte Key angeben !
            // A 5-character key leaves at most five characters for testit, which can never equal
            // the nine-character UB, so such a key can only succeed through the catch branch.
            if (Teil.Length != 12 && Teil.Length != 5) { return 4; } // Key ungültig!
            string BG = Functions.GetOwner(); // Eigentümer
            int Sum;
            try
            {
                // Sum is 3 plus the Variables.Numbers index of each owner-name character, matched
                // case-sensitively; characters missing from the table add nothing.
                Sum = 3;
                for (int i = 0; i < BG.Length; i++)
                {
                    for (int n = 0; n < Variables.Numbers.Length; n++)
                    {
                        if (BG.Substring(i, 1) == Variables.Numbers[n])
                        {
                            Sum = Sum + n;
                            break;
                        }
                    }
                }
                // Sum divided by its digit sum, rounded. Example: Sum 50 has digit sum 5, so
                // Stelle is 10; Sum 100 has digit sum 1, giving 100, which the next lines wrap to
                // 100 % 12 = 4.
                int Stelle = (int)((double)Sum / (double)QuerSumme(Sum) + .5);
                if (Stelle < 1) { Stelle = Sum; }
                if (Stelle > 12) { Stelle = Stelle % 12; }
                if (Stelle < 1) { Stelle = 1; }
                // Stelle is 1-based; this is the version character.
                string hwstr = Teil.Substring(Stelle - 1, 1);
                string[] ver = Variables.Version.Split('.');
                int ver0 = System.Convert.ToInt32(ver[0]);
                // The version character must be the major version digit when Stelle is a multiple
                // of 3. Otherwise it must be the table entry at ver0-1 for even positions or at
                // Length-1-ver0 for odd ones.
                if (!((Stelle % 3 == 0 && hwstr == ver[0]) || (Stelle % 2 == 0 && hwstr == Variables.Numbers[ver0 - 1]) || (Stelle % 2 != 0 && hwstr == Variables.Numbers[Variables.Numbers.Length - 1 - ver0]))) { return 3; } // Keyversion passt nicht!
                
                // Two 0-based filler positions taken from the name length and Sum, each moved on
                // by one to stay clear of Stelle-1 and of each other. Example: length 7, Sum 50
                // and Stelle 10 give 7, 2 and 9, with no clash.
                int[] walter = new int[2];
                walter[0] = BG.Length % 12;
                if (walter[0] == Stelle - 1)
                {
                    walter[0]++;
                    if (walter[0] > 11) { walter[0] = 0; }
                }
                walter[1] = Sum % 12;
                if (walter[1] == Stelle - 1)
                {
                    walter[1]++;
                    if (walter[1] > 11) { walter[1] = 0; }
                    if (walter[1] == walter[0]) { walter[1] += 1; }
                }
                else
                    if (walter[1] == walter[0])
                    {
                        walter[1]++;
                        if (walter[1] > 11) { walter[1] = 0; }
                        if (walter[1] == Stelle - 1) { walter[1] += 1; }
                    }
                string testit = "";
                for (int i = 0; i < Teil.Length; i++)
                {
                    if (i != walter[0] && i != walter[1] && i != Stelle - 1)
                    {
                        testit += "" + Teil.Substring(i, 1);
                    }
                }
                // Reversing twice restores the name before the block step. An empty owner name
                // makes Sum % 0 throw, which sends control to the catch branch.
                string UB = InverseString(BG);
                UB = InverseByBase(InverseString(UB), Sum % UB.Length);
                UB = JD84(UB);
                UB = InverseByBase(InverseString(UB), ver0);

                // UB is always 32 hex characters at this point, so wrtr[1] is (32 / digit sum) %
                // 10.
                int[] wrtr = new int[3];
                wrtr[0] = (Sum * UB.Length) % 9;
                wrtr[1] = (UB.Length / QuerSumme(Sum)) % 10;
                wrtr[2] = (QuerSumme(Sum)) % 8;
                System.Text.StringBuilder A = new System.Text.StringBuilder();
                foreach (char ch in UB)
                {
                    A.Append(ChangeChar(ch, wrtr));
                }
                Functions.LoadOptions();
                // Nine expected characters from offsets 0–2, 5–7 and 9–11 of the remapped digest.
                UB = A.ToString().Substring(0, 3) + A.ToString().Substring(5, 3) + A.ToString().Substring(9, 3);
                // '0' and 'o' count as the same character; testit is already lowercase.
                if (UB.ToLower().Replace("0", "o") == testit.Replace("0", "o")) { return 5; } // Registrierung erfolgreich!
                else { return 4; } // Key ungültig!
            }
            catch
            {
                Functions.LoadOptions();
                // Any exception in the positional check falls back to comparing the key with
                // Key.Get for the owner name.
                if (Teil == Key.Get(BG.Trim(), "G-Alarm Key v2")) { return 5; } // Registrierung erfolgreich!
                else return 4; // Key ungültig!
            }
        }
        /// <summary>
        /// Daily token: the date is formatted with DF, shuffled, reversed, hashed and
        /// block-reversed with a size from the combined build numbers, so a given date on a given
        /// device always yields the same token.
        /// </summary>
        public static string ScriptKiddie(DateTime Today)
        {
            string testit = Today.ToString(DF);
            testit = Boring(testit);
            testit = InverseString(testit);
            testit = JD84(testit);
            testit = InverseByBase(testit, QuerSumme(Environment.Version.Build + Environment.OSVersion.Version.Build) / 2);
            return testit;
        }

        /// <summary>
        /// Returns 1 if the marker file is missing; otherwise the number of trial days left, or 999
        /// while the cut-off is more than three days away.
        /// </summary>
        public static int SaveFrau()
        {
            Functions.LoadOptions();
            if (File.Exists(JD84i()))
            {
                StreamReader a = new StreamReader(JD84i(), System.Text.Encoding.Default);
                string b = a.ReadLine();
                a.Close();
                // An empty file gives null from ReadLine and is treated as an empty line, which no
                // token matches.
                if (b == null) { b = ""; }

                // Starts one day ahead and steps back before each test, so l=1 tests today. A
                // token from k days ago returns 12-k, so today gives 12 and ten days ago gives 2.
                DateTime live = Functions.Now().AddDays(1);
                string maier = "";
                for (int l = 1; l <= 11; l++)
                {
                    live = live.AddDays(-1);
                    maier = ScriptKiddie(live);
                    if (maier == b)
                    {
                        if (l == 1) { return 12; }
                        if (l == 2) { return 11; }
                        if (l == 3) { return 10; }
                        if (l == 4) { return 9; }
                        if (l == 5) { return 8; }
                        if (l == 6) { return 7; }
                        if (l == 7) { return 6; }
                        if (l == 8) { return 5; }
                        if (l == 9) { return 4; }
                        if (l == 10) { return 3; }
                        if (l == 11) { return 2; }
                    }
                }
                // With no matching token, the fixed cut-off decides: 2, 3 or 4 when it is within
                // one, two or three days, and 0 once it has passed or is reached exactly.
                if (Functions.Now() <= new DateTime(2009, 9, CSIDL_FONTS, 23, 59, 59))
                {
                    TimeSpan giveup = new DateTime(2009, 9, CSIDL_FONTS, 23, 59, 59) - Functions.Now();
                    if (giveup.TotalMinutes <= 0) { return 0; }
                    if (giveup.TotalMinutes <= 1440) { return 2; }
                    if (giveup.TotalMinutes <= 2880) { return 3; }
                    if (giveup.TotalMinutes <= 4320) { return 4; }
                    return 999;
                }
                else { return 0; }
            }
            else { return 1; }
        }
    }
}
