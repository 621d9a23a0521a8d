/*
 * Static helpers for skinning: text and background colours, loading PNG images through the imaging
 * factory from embedded resources or from files, and resizing and cropping a wallpaper to the
 * display. Icon extraction reads shortcut files, resolves associations in the registry, and
 * extracts native icons. The static Skin field is shared state: every file lookup tries
 * StartupPath\skins\<Skin> before StartupPath\skins\default.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using IImage = GAlarm.Skin.IImage;
using IImagingFactory = GAlarm.Skin.IImagingFactory;
using BufferDisposalFlag = GAlarm.Skin.BufferDisposalFlag;

namespace GAlarm {
    public class ASkin {
        [DllImport("coredll.dll", EntryPoint = "ExtractIconEx")]
        private static extern int ExtractIconEx(string szFileName, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

        [DllImport("coredll.dll", SetLastError = true, EntryPoint = "DestroyIcon")]
        private static extern int DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// This is the directory of the executing assembly, and it is the root for the skins
        /// folders.
        /// </summary>
        public static string StartupPath {
            get {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }

        /// <summary>
        /// Names the skin subfolder that is searched before the default folder.
        /// </summary>
        public static string Skin = "default";

        private static Brush _ForeColor = new SolidBrush(Color.FromArgb(40,40,40));
        public static Brush ForeColor {
            get {
                return _ForeColor;
            }
            set {
                _ForeColor = value;
            }
        }

        private static Brush _ForeColor2 = new SolidBrush(Color.FromArgb(255,255,255));
        public static Brush ForeColor2 {
            get {
                return _ForeColor2;
            }
            set {
                _ForeColor2 = value;
            }
        }

        private static Color _BGColor = Color.FromArgb(231, 231, 231);
        public static Color BGColor {
            get {
                return _BGColor;
            }
            set {
                _BGColor = value;
            }
        }

        private static Color BG8Color = Color.Magenta;

        /// <summary>
        /// Expects decimal "R,G,B" text, and any component after the third is ignored. For example,
        /// "40,40,40" gives RGB 40,40,40. If the text is null, has fewer than three parts, has a
        /// part that is not a number, or has a value outside 0–255, the method returns Black.
        /// </summary>
        public static Color ColorFromSetting(string s) {
            Color Ret;

            try{
                string[] RGB = s.Split(',');

                Ret = Color.FromArgb(Convert.ToInt32(RGB[0]), Convert.ToInt32(RGB[1]), Convert.ToInt32(RGB[2]));
            }catch{
                Ret = Color.Black;
            }
            return Ret;
        }

        #region Icon stuff
        /// <summary>
        /// Copies the named manifest resource into a memory stream and has the factory decode the
        /// bytes. An unknown resource name makes GetManifestResourceStream return null, so CopyTo
        /// throws; that exception, like any other here, ends in a null result.
        /// </summary>
        public static IImage IPNGFromEmbedded(string Resource) {

            try {

                IImagingFactory factory = new ImagingFactory();

                MemoryStream s = new MemoryStream();
                Assembly.GetExecutingAssembly().GetManifestResourceStream(Resource).CopyTo(s);
                // GetBuffer can return an array longer than the data, so the real length is passed
                // separately as t.
                byte[] b = s.GetBuffer();
                uint t = (uint)s.Length;

                // Create the image
                IImage image;
                factory.CreateImageFromBuffer(b, t, BufferDisposalFlag.BufferDisposalFlagNone, out image);

                s.Close();

                return image;

            } catch (Exception ex) {
                String err = ex.InnerException + "|" + ex.Message;
                err += " ";

                return null;
            }
        }

        /// <summary>
        /// Resolves the path in a fixed order: the argument as a literal path, then
        /// skins\&lt;Skin&gt;\&lt;File&gt;.png, then skins\default\&lt;File&gt;.png. For example,
        /// "frmOptions\wallpaper" with Skin "dark" becomes
        /// StartupPath\skins\dark\frmOptions\wallpaper.png. The result is null when no candidate
        /// exists or loading throws.
        /// </summary>
        public static IImage IPNGFromFile(string File) {
            string FilePath;
            try {
                FilePath = "";
                if (System.IO.File.Exists(File)) {
                    FilePath = File;
                }else if (System.IO.File.Exists(StartupPath + @"\skins\" + Skin + @"\" + File + ".png")) {
                    FilePath = StartupPath + @"\skins\" + Skin + @"\" + File + ".png";
                }else if (System.IO.File.Exists(StartupPath + @"\skins\default\" + File + ".png")) {
                    FilePath = StartupPath + @"\skins\default\" + File + ".png";
                }else
                    return null;

                IImagingFactory factory = new ImagingFactory();

                IImage image;
                factory.CreateImageFromFile(FilePath, out image);
                return image;
            } catch {
                return null;
            }
        }

        public static Bitmap PNGFromFile(string File) {
            return PNGFromFile(File, 0, 0);
        }

        /// <summary>
        /// Uses the same three-step lookup as IPNGFromFile and then converts the image with
        /// ABitmap.Bmp at the requested size. The one-argument overload passes 0,0. The lookup sits
        /// outside the try, but the decoding failures are caught and return null.
        /// </summary>
        public static Bitmap PNGFromFile(string File, int Width, int Height) {
            string FilePath = "";
            if (System.IO.File.Exists(File)) {
                FilePath = File;
            }else if (System.IO.File.Exists(StartupPath + @"\skins\" + Skin + @"\" + File + ".png")) {
                FilePath = StartupPath + @"\skins\" + Skin + @"\" + File + ".png";
            }else if (System.IO.File.Exists(StartupPath + @"\skins\default\" + File + ".png")) {
                FilePath = StartupPath + @"\skins\default\" + File + ".png";
            }else
                return null;

            try {
                IImagingFactory factory = new ImagingFactory();

                IImage image;
                factory.CreateImageFromFile(FilePath, out image);

                Bitmap ret = ABitmap.Bmp(image, Width, Height);

                return ret;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Paints the image from the file, scaled into dstRect, onto a new bitmap of dstRect's
        /// width and height. The X and Y of dstRect also offset the drawing inside that bitmap. On
        /// any failure it returns a blank bitmap of that size instead of null.
        /// </summary>
        public static Bitmap IResize(string File, System.Drawing.Rectangle dstRect) {
            try {
                IImagingFactory factory = new ImagingFactory();

                IImage image;
                factory.CreateImageFromFile(File, out image);

                Bitmap bmp = ABitmap.Bmp(dstRect.Width, dstRect.Height);
                using (Graphics gr = Graphics.FromImage(bmp)) {
                    // The device context is held only while IImage.Draw paints, and it is released
                    // before the Graphics is disposed.
                    IntPtr hdc = gr.GetHdc();

                    image.Draw(hdc, ref dstRect, null);

                    gr.ReleaseHdc(hdc);
                }

                return bmp;
            }
            catch {
                return ABitmap.Bmp(dstRect.Width, dstRect.Height);
            }
        }
        #endregion

        #region Icon extraction
        /// <summary>
        /// Loads the wallpaper at full width and full physical screen height, then drops the top
        /// y_offset rows so the rest fills DFullWidth × DFullHeight. Any exception returns null.
        /// </summary>
        public static Bitmap IInitWallpaper(string fn, bool FullScreen) {
            try {
                Bitmap OrigBmp = IResize(fn, new Rectangle(0, 0, AScale.DFullWidth, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height));

                // IResize returns a bitmap of the screen height, even on failure, so factor is
                // normally 1.
                double factor = Convert.ToDouble(OrigBmp.Height) / Convert.ToDouble(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);

                // For example, with a screen height of 320 and DFullHeight of 294, the offset is
                // (int)(1 × 26.5) = 26.
                int y_offset = (int)(factor * Convert.ToDouble((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - AScale.DFullHeight) + 0.5));

                int NewHeight = AScale.DFullHeight;


                Bitmap ret = ABitmap.Bmp(AScale.DFullWidth, NewHeight);
                using (Graphics gr = Graphics.FromImage(ret)) {
                    IntPtr hdc = gr.GetHdc();
                    // In that example, source rows 26 to 320 are stretched into the 294 rows of
                    // the result.
                    gr.DrawImage(OrigBmp, new Rectangle(0, 0, ret.Width, ret.Height), new Rectangle(0, y_offset, OrigBmp.Width, OrigBmp.Height - y_offset), GraphicsUnit.Pixel);
                    gr.ReleaseHdc(hdc);
                }
                OrigBmp.Dispose();

                return ret;
            }catch {
                return null;
            }
        }

        public static int TaskbarHeight = 26;

        /// <summary>
        /// Turns an association name, such as ".txt" or ":name", into an icon file path, and cuts
        /// everything from the first space onward. It looks first in HKLM
        /// Software\Microsoft\Shell\Rai\&lt;s&gt; for value "1". If that key is missing, it reads
        /// the default value of HKCR &lt;s without colons&gt;\DefaultIcon. When neither key exists,
        /// the result is an empty string.
        /// </summary>
        private static string FindAssoc(string s) {
            string st = "";
            if (s.Replace(" ", "") != s) {
                s = s.Substring(0, s.IndexOf(" "));
            }
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Shell\Rai\" + s, false);
            if (rk != null) {
                st = (string)rk.GetValue("1", "");
                rk.Close();
            }else {
                rk = Registry.ClassesRoot.OpenSubKey(s.Replace(":", "") + @"\DefaultIcon", false);
                if (rk != null) {
                    st = (string)rk.GetValue(null, "");
                    rk.Close();
                }
            }
            // A value that starts with a colon is itself an association, so it is resolved again
            // by recursion.
            if (st.StartsWith(":")) {
                st = FindAssoc(st);
            }
            // A relative result is anchored under \Windows\. For example, "app.exe -x" becomes
            // "\Windows\app.exe -x", and the next step trims it to "\Windows\app.exe".
            if ((st.Length > 1) && (!st.StartsWith(@"\"))) {
                st = @"\Windows\" + st;
            }
            // Arguments after a space are dropped unless the value ends with a quote. A ",index"
            // suffix without spaces survives, and ExtractIconFromExe splits it apart later.
            if ((st.Length > 1) && (!st.EndsWith(@"""")) && (st.Replace(" ", "") != st)) {
                string[] ErrStr = st.Split(' ');
                st = ErrStr[0];
            }
            return st;
        }

        private static Icon ExtractIconFromExe(string file, bool large) {
            return ExtractIconFromExe(file, large, 0);
        }

        /// <summary>
        /// A .lnk file is parsed first to find the real icon source and index. Then ExtractIconEx
        /// pulls one large or small icon. The method returns null if the file is missing or nothing
        /// could be extracted. If the shortcut text resolves to nothing usable, file is left as the
        /// .lnk itself.
        /// </summary>
        private static Icon ExtractIconFromExe(string file, bool large, int IconIndex) {
            if (!File.Exists(file)) {
                return null;
            }
            
            if (file.ToLower().EndsWith(".lnk")) {
                System.IO.StreamReader sr = new StreamReader(file, Encoding.Default);
                string line;
                try {
                    line = sr.ReadLine();
                    // Skips blank lines and lines starting with a semicolon, then uses the first
                    // remaining line.
                    while ((line != null) && ((line.Length < 1) || line.StartsWith(";")))
                        line = sr.ReadLine();
                } finally {
                    sr.Close();
                }

                if (line == null)
                    return null;

                // The target text follows the first "#"; when there is no "#", IndexOf gives -1
                // and the whole line is kept.
                line = line.Substring(line.IndexOf("#") + 1);

                // For a quoted absolute path, the text between the first character and the last
                // quote is kept, so "\"\\Dir\\a.exe\" -x" becomes "\Dir\a.exe".
                if (line.StartsWith(@"""\")) {
                    string file2 = line.Substring(1, line.LastIndexOf(@"""") - 1);
                    if (File.Exists(file2)) {
                        file = file2;
                    }
                }else if (line.StartsWith(":")) {
                    // The form "target?iconspec" has a "?" separating the target from its icon
                    // specification.
                    if (line.Replace("?", "") != line) {
                        string[] lines = line.Split('?');
                        // When the icon part is itself an association, that is tried first, with
                        // the target's association as the fallback.
                        if (lines[1].StartsWith(":")) {
                            string DefAssoc = FindAssoc(lines[1]);
                            if (File.Exists(DefAssoc)) {
                                file = DefAssoc;
                            }else {
                                DefAssoc = FindAssoc(lines[0]);
                                if (File.Exists(DefAssoc)) {
                                    file = DefAssoc;
                                }
                            }
                        }else if (lines[1].LastIndexOf(",") >= 0) {
                            string ix = lines[1].Substring(lines[1].LastIndexOf(",") + 1);
                            // Convert.ToInt32 throws on an index that is not a number, and this
                            // parsing is outside the try below, so the exception reaches the
                            // caller.
                            IconIndex = Convert.ToInt32(ix);
                            string fs = lines[1].Substring(0, lines[1].LastIndexOf(","));
                            if (fs.StartsWith(@"\")) {
                                file = fs;
                            }else {
                                file = @"\Windows\" + fs;
                            }
                            Icon retI = ExtractIconFromExe(file, large, IconIndex);
                            if (retI == null) {
                                if (lines[0].StartsWith(":")) {
                                    lines[0] = FindAssoc(lines[0]);
                                }
                                if (File.Exists(lines[0])) {
                                    return ExtractIconFromExe(lines[0], large, IconIndex);
                                }
                            }else {
                                return retI;
                            }
                        }
                    }else {
                        string assoc = FindAssoc(line);
                        if (File.Exists(assoc)) {
                            file = assoc;
                        }
                    }
                }else if (line.Replace("?", "") != line) {
                    string[] lines = line.Split('?');
                    if (lines[1].StartsWith(":")) {
                        string assoc = FindAssoc(lines[1]);
                        if (File.Exists(assoc)) {
                            file = assoc;
                        } else if (assoc.Replace(",", "") != assoc) {
                            string[] args = assoc.Split(',');
                            if (File.Exists(args[0])) {
                                return ExtractIconFromExe(args[0], large, Convert.ToInt32(args[1]));
                            }
                        }else {
                            // For an unquoted target, arguments after the first space are dropped
                            // before the existence check.
                            if ((lines[0].Replace(" ", "") != lines[0]) && (!lines[0].StartsWith(@""""))) {
                                lines[0] = lines[0].Substring(0, lines[0].IndexOf(" "));
                            }
                            if (File.Exists(lines[0])) {
                                file = lines[0];
                            }
                        }
                    }else if (lines[1].LastIndexOf(",") >= 0) {
                        string ix = lines[1].Substring(lines[1].LastIndexOf(",") + 1);
                        IconIndex = Convert.ToInt32(ix);
                        string fs = lines[1].Substring(0, lines[1].LastIndexOf(","));
                        if (fs.StartsWith(@"\")) {
                            file = fs;
                        }else {
                            file = @"\Windows\" + fs;
                        }
                        Icon retI = ExtractIconFromExe(file, large, IconIndex);
                        if (retI == null) {
                            if (lines[0].StartsWith(":")) {
                                lines[0] = FindAssoc(lines[0]);
                            }else if (!lines[0].StartsWith(@"\")) {
                                lines[0] = @"\Windows\" + lines[0];
                            }

                            if (File.Exists(lines[0])) {
                                return ExtractIconFromExe(lines[0], large, IconIndex);
                            }
                        } else {
                            return retI;
                        }
                    }
                } else if (line.StartsWith(@"\")) {
                    if (line.Replace(" ", "") != line) {
                        line = line.Substring(0, line.IndexOf(" "));
                    }
                    if (File.Exists(line)) {
                        file = line;
                    }
                } else {
                    string file2 = @"\Windows\" + line;
                    if (File.Exists(file2)) {
                        file = file2;
                    }
                }
            }

            int h = 0;
            // Each array has one slot. The requested size goes into hIconEx and the other size
            // into hDummy, and the finally block destroys both handles.
            IntPtr[] hDummy = new IntPtr[] { IntPtr.Zero };
            IntPtr[] hIconEx = new IntPtr[] { IntPtr.Zero };

            try {
                if (large)
                    h = ExtractIconEx(file, IconIndex, hIconEx, hDummy, 1);
                else
                    h = ExtractIconEx(file, IconIndex, hDummy, hIconEx, 1);

                // The result of ExtractIconEx is the number of icons extracted; zero or less means
                // nothing was found.
                if (h > 0) {
                    if (hIconEx[0] != IntPtr.Zero) {
                        // A clone is returned because the native handle is destroyed in the
                        // finally block.
                        Icon ico = (Icon)System.Drawing.Icon.FromHandle(hIconEx[0]).Clone();
                        return ico;
                    }
                }
                return null;
            }catch (Exception){
            }finally {
                foreach (IntPtr ptr in hIconEx) {
                    if (ptr != IntPtr.Zero) {
                        DestroyIcon(ptr);
                    }
                }

                foreach (IntPtr ptr in hDummy) {
                    if (ptr != IntPtr.Zero) {
                        DestroyIcon(ptr);
                    }
                }
            }

            // An exception from the extraction is swallowed and the method ends here with null.
            return null;
        }

        #endregion
    }
}
