/*
 * Builds the bitmaps the skinned UI draws: a cropped wallpaper, button and checkbox images for
 * their states, text over the wallpaper and a page indicator row. Image files are looked up under
 * the current skin folder and then under the default one, decoded through the imaging COM factory,
 * and drawn onto a back buffer that already holds the matching wallpaper region or the background
 * colour. CreateBitmap either draws an image straight in or, below 100 percent, blends it in with
 * AlphaBlend. InitWallpaper must run before the calls that read Wallpaper.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace GAlarm
{
    /// <summary>
    /// Checkbox state held as a value; SetChk picks one of four images from the Checked and Enabled
    /// pair.
    /// </summary>
    public struct ChkBox
    {
        public bool Checked;
        public bool Enabled;
        /// <summary>
        /// A checkbox built this way starts enabled, while the default struct value has Enabled
        /// false.
        /// </summary>
        public ChkBox(bool chk)
        {
            Checked = chk;
            Enabled = true;
        }
    };

    /// <summary>
    /// Numeric value kept within Minimum and Maximum, clamped on construction and on every set.
    /// </summary>
    public struct NmrBox
    {
        public int Minimum;
        public int Maximum;
        private int val;
        public NmrBox(int mi, int ma, int va)
        {
            Minimum = mi;
            Maximum = ma;
            // With Minimum 0 and Maximum 10, a value of 15 is stored as 10 and -3 as 0.
            if (va > Maximum) { va = Maximum; } else if (va < Minimum) { va = Minimum; }
            val = va;
        }
        public int Value
        {
            get { return val; }
            set
            {
                // Changing the public Minimum or Maximum later does not re-clamp the stored value;
                // only the next set does.
                if (value > Maximum) { value = Maximum; } else if (value < Minimum) { value = Minimum; }
                val = value;
            }
        }
    }

    public struct SkinBmp
    {
        public Bitmap Normal;
        public Bitmap Pressed;
        public Bitmap Disabled;
        /// <summary>
        /// Because this is a struct, Dispose clears only the copy it runs on, so callers pass the
        /// stored field by ref, as LoadImage does, for the nulls to remain.
        /// </summary>
        public void Dispose()
        {
            if (Normal != null) Normal.Dispose();
            if (Pressed != null) Pressed.Dispose();
            if (Disabled != null) Disabled.Dispose();
            Normal = null;
            Pressed = null;
            Disabled = null;
        }
    }

    /// <summary>
    /// Checkbox images for each Checked and Enabled combination; Dispose follows the same by-ref
    /// rule as SkinBmp.
    /// </summary>
    public struct SkinChkBox
    {
        public Bitmap True;
        public Bitmap False;
        public Bitmap True_Disabled;
        public Bitmap False_Disabled;
        public void Dispose()
        {
            if (True != null) True.Dispose();
            if (False != null) False.Dispose();
            if (True_Disabled != null) True_Disabled.Dispose();
            if (False_Disabled != null) False_Disabled.Dispose();
            True = null;
            False = null;
            True_Disabled = null;
            False_Disabled = null;
        }
    }

    partial class Skin
    {
        public class PlatformAPIs
        {
            /// <summary>
            /// Native alpha blend between two device contexts; BlendFunction is passed by value as
            /// its four packed bytes.
            /// </summary>
            [DllImport("coredll.dll")]
            public extern static int AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int cxDest, int cyDest, IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, Skin.BlendFunction blendFunction);

        }

        public static double RatioX = 1.0;
        public static double RatioY = 1.0;

        public enum InterpolationHint
        {
            InterpolationHintDefault = 0,
            InterpolationHintNearestNeighbor,
            InterpolationHintBilinear,
            InterpolationHintAveraging,
            InterpolationHintBicubic
        }

        /// <summary>
        /// Each format packs an index in the low byte and bits per pixel in the next byte, plus
        /// flag bits; 24bppRGB is 8 | 0x1800 | 0x20000 = 0x21808.
        /// </summary>
        public enum PixelFormatID
        {
            PixelFormatIndexed = 0x00010000,
            PixelFormatGDI = 0x00020000,
            PixelFormatAlpha = 0x00040000,
            PixelFormatPAlpha = 0x00080000,
            PixelFormatExtended = 0x00100000,
            PixelFormatCanonical = 0x00200000,
            PixelFormatUndefined = 0,
            PixelFormatDontCare = 0,
            PixelFormat1bppIndexed = (1 | (1 << 8) | PixelFormatIndexed | PixelFormatGDI),
            PixelFormat4bppIndexed = (2 | (4 << 8) | PixelFormatIndexed | PixelFormatGDI),
            PixelFormat8bppIndexed = (3 | (8 << 8) | PixelFormatIndexed | PixelFormatGDI),
            PixelFormat16bppRGB555 = (5 | (16 << 8) | PixelFormatGDI),
            PixelFormat16bppRGB565 = (6 | (16 << 8) | PixelFormatGDI),
            PixelFormat16bppARGB1555 = (7 | (16 << 8) | PixelFormatAlpha | PixelFormatGDI),
            PixelFormat24bppRGB = (8 | (24 << 8) | PixelFormatGDI),
            PixelFormat32bppRGB = (9 | (32 << 8) | PixelFormatGDI),
            PixelFormat32bppARGB = (10 | (32 << 8) | PixelFormatAlpha | PixelFormatGDI | PixelFormatCanonical),
            PixelFormat32bppPARGB = (11 | (32 << 8) | PixelFormatAlpha | PixelFormatPAlpha | PixelFormatGDI),
            PixelFormat48bppRGB = (12 | (48 << 8) | PixelFormatExtended),
            PixelFormat64bppARGB = (13 | (64 << 8) | PixelFormatAlpha | PixelFormatCanonical | PixelFormatExtended),
            PixelFormat64bppPARGB = (14 | (64 << 8) | PixelFormatAlpha | PixelFormatPAlpha | PixelFormatExtended),
            PixelFormatMax = 15
        }

        public enum BufferDisposalFlag
        {
            BufferDisposalFlagNone,
            BufferDisposalFlagGlobalFree,
            BufferDisposalFlagCoTaskMemFree,
            BufferDisposalFlagUnmapView
        }

        public enum BlendOperation : byte
        {
            AC_SRC_OVER = 0
        }

        public enum BlendFlags : byte
        {
            Zero = 0
        }

        public enum SourceConstantAlpha : byte
        {
            Transparent = 0,
            Opaque = 255
        }

        public enum AlphaFormat : byte
        {
            AC_SRC_ALPHA = 1
        }

        /// <summary>
        /// Field order matches the native four-byte blend descriptor: operation, flags, constant
        /// alpha, alpha format.
        /// </summary>
        public struct BlendFunction
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        /// <summary>
        /// IImage interface used for representing metadata images. Used to obtain 
        /// information about the original image as well as create thumbnail images.
        /// </summary>
        [ComImport]
        [Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [ComVisible(true)]
        public interface IImage
        {
            UInt32 GetPhysicalDimension([Out()] out Size size);
            UInt32 GetImageInfo([Out()] out ImageInfo info);
            UInt32 SetImageFlags(UInt32 flags);
            /// <summary>
            /// Callers here pass null for srcRect and draw the image into dstRect on the given
            /// device context.
            /// </summary>
            UInt32 Draw(IntPtr hdc, ref Rectangle dstRect, [MarshalAs(UnmanagedType.LPArray)] int[] srcRect);
            UInt32 PushIntoSink();
            UInt32 GetThumbnail(UInt32 thumbWidth, UInt32 thumbHeight, [Out()] out IImage thumbImage);
        }

        /// <summary>
        /// IImagingFactory interface used to create metadata images from a file, 
        /// buffer of bytes or stream representing the image.
        /// </summary>
        [ComImport]
        [Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [ComVisible(true)]
        public interface IImagingFactory
        {
            /// <summary>
            /// COM interop binds these methods by position, so every slot is declared in order; the
            /// parameterless ones keep later slots aligned, and only CreateImageFromFile and
            /// CreateImageFromBuffer are called in this file.
            /// </summary>
            UInt32 CreateImageFromStream();
            UInt32 CreateImageFromFile(String filename, [Out()] out IImage image);
            UInt32 CreateImageFromBuffer([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, UInt32 size, BufferDisposalFlag disposalFlag, [Out()] out IImage image);
            UInt32 CreateNewBitmap();
            UInt32 CreateBitmapFromImage();
            UInt32 CreateBitmapFromBuffer();
            UInt32 CreateImageDecoder();
            UInt32 CreateImageEncoderToStream();
            UInt32 CreateImageEncoderToFile();
            UInt32 GetInstalledDecoders();
            UInt32 GetInstalledEncoders();
            UInt32 InstallImageCodec();
            UInt32 UninstallImageCodec();
        }

        #region "Images"
        /// <summary>
        /// Set by InitWallpaper to a working-area-sized background; GetWallpaper, DrawText and the
        /// four-argument LoadImage read it.
        /// </summary>
        public static Bitmap Wallpaper = null;
        /// <summary>
        /// Full-screen background set by InitAlarmWallpaper.
        /// </summary>
        public static Bitmap AlarmWallpaper = null;

        /// <summary>
        /// Filled by the checkbox LoadImage and read by SetChk.
        /// </summary>
        public static SkinChkBox SChkBox;
        /// <summary>
        /// Shared button images, each filled by LoadImage by ref so the old bitmaps are disposed
        /// before reloading.
        /// </summary>
        public static SkinBmp Up;
        public static SkinBmp Down;
        public static SkinBmp Left;
        public static SkinBmp Right;
        public static SkinBmp Cancel;
        public static SkinBmp OK;

        public static SkinBmp Left_s;
        public static SkinBmp Right_s;

        public static SkinBmp QuickOK;
        public static SkinBmp QuickCancel;
        public static SkinBmp Add;
        public static SkinBmp Remove;
        public static SkinBmp Up_w;
        public static SkinBmp Down_w;
        public static SkinBmp RemoveOne;
        public static SkinBmp RemoveAll;
        public static SkinBmp RemoveHolder;
        public static SkinBmp RemoveBack;
        #endregion

        #region "Load and process images"

        public static void InitWallpaper(string fn)
        {
            // The image is first scaled to the full screen, including the area outside
            // WorkingArea.
            Bitmap bmp1 = Resize(fn, new Rectangle(0,0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height));
            double proport = ((double)bmp1.Height) / ((double)Screen.PrimaryScreen.Bounds.Height);
            // verdr is the number of image rows lying over the screen area outside the working
            // area. Resize returns a bitmap of screen height, so proport is 1; on a 320-pixel
            // screen with a 294-pixel working area, 26 + 0.5 truncates to 26.
            int verdr = (int) (proport * ((double)(Screen.PrimaryScreen.Bounds.Height-Screen.PrimaryScreen.WorkingArea.Height)) + 0.5);

            Rectangle bgRect = Screen.PrimaryScreen.WorkingArea;
            Wallpaper = new Bitmap(bgRect.Width, Screen.PrimaryScreen.WorkingArea.Height);
            using (Graphics g = Graphics.FromImage(Wallpaper))
            {
                IntPtr g_Hdc = g.GetHdc();
                // In that example rows 26 onward, 294 of them, fill the working-area-sized
                // Wallpaper, so the top strip of the picture is dropped.
                g.DrawImage(bmp1, new Rectangle(0, 0, Wallpaper.Width, Wallpaper.Height), new Rectangle(0, verdr, bmp1.Width, bmp1.Height - verdr), GraphicsUnit.Pixel);
                g.ReleaseHdc(g_Hdc);
            }
            bmp1.Dispose();
        }

        public static void InitAlarmWallpaper(string fn)
        {
            Bitmap bmp1 = Resize(fn, new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height));
            // Unlike Wallpaper, nothing is cropped: the scaled picture fills the whole screen
            // bounds.
            Rectangle bgRect = Screen.PrimaryScreen.Bounds;
            AlarmWallpaper = new Bitmap(bgRect.Width, Screen.PrimaryScreen.Bounds.Height);
            using (Graphics bg = Graphics.FromImage(AlarmWallpaper))
            {
                IntPtr bg_Hdc = bg.GetHdc();
                bg.DrawImage(bmp1, new Rectangle(0, 0, AlarmWallpaper.Width, AlarmWallpaper.Height), new Rectangle(0, 0, bmp1.Width, bmp1.Height), GraphicsUnit.Pixel);
                bg.ReleaseHdc(bg_Hdc);
            }
            bmp1.Dispose();
        }

        /// <summary>
        /// When the size already matches, the shared Wallpaper itself is returned, so a caller must
        /// not dispose that result; any other size yields a new scaled bitmap that the caller owns.
        /// </summary>
        public static Bitmap GetWallpaper(int width, int height)
        {

            if (Wallpaper.Width == width && Wallpaper.Height == height)
            {
                return Wallpaper;
            }
            else
            {
                Bitmap ret = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(ret))
                {

                    IntPtr g_Hdc = g.GetHdc();
                    g.DrawImage(Wallpaper, new Rectangle(0,0,width,height), new Rectangle(0,0,Wallpaper.Width,Wallpaper.Height), GraphicsUnit.Pixel);
                    g.ReleaseHdc(g_Hdc);
                }
                return ret;
            }
        }

        /// <summary>
        /// rect picks the wallpaper region copied as background and sets the result's size;
        /// TextRect is in the result's own coordinates. Any exception is swallowed and the bitmap
        /// is returned as drawn so far.
        /// </summary>
        public static Bitmap DrawText(string text, Rectangle rect, Rectangle TextRect, Color col)
        {
            Bitmap ret = new Bitmap(rect.Width, rect.Height);
            try
            {
                using (Graphics g = Graphics.FromImage(ret))
                {
                    IntPtr g_Hdc = g.GetHdc();

                    g.DrawImage(Wallpaper, new Rectangle(0,0,rect.Width,rect.Height), new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height), GraphicsUnit.Pixel);

                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Near;
                    // Text is left-aligned and centred vertically within TextRect, in a 9-point
                    // sans-serif font.
                    stringFormat.LineAlignment = StringAlignment.Center;
                    using (Font font = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular))
                    using (SolidBrush brush = new SolidBrush(col))
                    {
                        g.DrawString(text, font, brush, TextRect, stringFormat);
                    }

                    g.ReleaseHdc(g_Hdc);
                }
            }
            catch { }
            return ret;
        }

        /// <summary>
        /// Loads the four checkbox images over the plain background colour. If the true image is in
        /// neither folder it returns null with all four fields null; a later missing file ends
        /// loading early, leaving that and the following fields null, and returns True.
        /// </summary>
        public static Bitmap LoadImage(ref SkinChkBox bmp, int Width, int Height, int Transparenz)
        {
            bmp.Dispose();
            String sub = "common\\checkbox";
            String fn;
            // The current skin folder is tried first and the default skin folder is the fallback,
            // the same lookup used for every image below.
            fn = Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\" + sub + "_true.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + "\\skins\\default\\" + sub + "_true.png";
                if (!File.Exists(fn)) return null;
            }
            bmp.True = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);

            fn = Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\" + sub + "_false.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + "\\skins\\default\\" + sub + "_false.png";
                if (!File.Exists(fn)) return bmp.True;
            }
            bmp.False = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);

            fn = Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\" + sub + "_true_d.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + "\\skins\\default\\" + sub + "_true_d.png";
                if (!File.Exists(fn)) return bmp.True;
            }
            bmp.True_Disabled = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);

            fn = Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\" + sub + "_false_d.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + "\\skins\\default\\" + sub + "_false_d.png";
                if (!File.Exists(fn)) return bmp.True;
            }
            bmp.False_Disabled = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);

            return bmp.True;
        }

        /// <summary>
        /// Loads button images over the current Wallpaper.
        /// </summary>
        public static void LoadImage(ref SkinBmp bmp, Rectangle rect, string fnO, int transp)
        {
            LoadImage(ref bmp, rect, fnO, transp, Wallpaper);
        }

        /// <summary>
        /// Loads Normal, Pressed and Disabled from fnO.png, fnO_p.png and fnO_d.png, each over the
        /// WP region at rect so the button matches what lies behind it. Loading stops at the first
        /// file missing from both folders, leaving that and later states null.
        /// </summary>
        public static void LoadImage(ref SkinBmp bmp, Rectangle rect, string fnO, int transp, Bitmap WP)
        {
            bmp.Dispose();
            String fn;
            fn = Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\" + fnO + ".png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + "\\skins\\default\\" + fnO + ".png";
                if (!File.Exists(fn)) return;
            }
            bmp.Normal = DrawFromFile(fn, WP, new Rectangle(0, 0, rect.Width, rect.Height), new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height), transp);

            fn = Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\" + fnO + "_p.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + "\\skins\\default\\" + fnO + "_p.png";
                if (!File.Exists(fn)) return;
            }
            bmp.Pressed = DrawFromFile(fn, WP, new Rectangle(0, 0, rect.Width, rect.Height), new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height), transp);

            fn = Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\" + fnO + "_d.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + "\\skins\\default\\" + fnO + "_d.png";
                if (!File.Exists(fn)) return;
            }
            bmp.Disabled = DrawFromFile(fn, WP, new Rectangle(0, 0, rect.Width, rect.Height), new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height), transp);
        }

        /// <summary>
        /// Only assigns when a different bitmap is shown, so repeating a call with the same image
        /// leaves the PictureBox untouched.
        /// </summary>
        public static void SetGraphic(ref PictureBox pb, Bitmap bmp)
        {
            if (pb.Image != bmp)
            {
                pb.Image = bmp;
            }
        }

        /// <summary>
        /// Exactly one of the four branches matches any Checked and Enabled pair.
        /// </summary>
        public static void SetChk(ref PictureBox pb, ChkBox chk)
        {
            if (chk.Checked && chk.Enabled)
            {
                SetGraphic(ref pb, SChkBox.True);
            }
            else if (chk.Checked && !chk.Enabled)
            {
                SetGraphic(ref pb, SChkBox.True_Disabled);
            }
            else if (!chk.Checked && chk.Enabled)
            {
                SetGraphic(ref pb, SChkBox.False);
            }
            else if (!chk.Checked && !chk.Enabled)
            {
                SetGraphic(ref pb, SChkBox.False_Disabled);
            }
        }

        /// <summary>
        /// Returns the decoded image, or null when the file is in neither skin folder.
        /// </summary>
        public static IImage PNGFromFile(string File)
        {
            string fn;
            fn = Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\" + File + ".png";
            if (!System.IO.File.Exists(fn))
            {
                fn = Functions.StartupPath + "\\skins\\default\\" + File + ".png";
                if (!System.IO.File.Exists(fn)) return null;
            }
            // Class id of the imaging factory, which is created anew on each call.
            Guid CLSID_ImagingFactory = new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E");
            IImagingFactory imgFactory = (IImagingFactory)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_ImagingFactory));
            IImage imgIn;
            imgFactory.CreateImageFromFile(fn, out imgIn);
            return imgIn;
        }

        /// <summary>
        /// File is a full path here, with no skin lookup. dstRect gives both the new bitmap's size
        /// and the area the image is stretched into; any failure yields a blank bitmap of that
        /// size.
        /// </summary>
        public static Bitmap Resize(string File, Rectangle dstRect)
        {
            try
            {
                Guid CLSID_ImagingFactory = new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E");
                IImagingFactory imgFactory = (IImagingFactory)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_ImagingFactory));
                IImage imgIn;
                imgFactory.CreateImageFromFile(File, out imgIn);
                return CreateBitmap(imgIn, new Bitmap(dstRect.Width, dstRect.Height), dstRect, 100);
            }
            catch
            {
                return new Bitmap(dstRect.Width, dstRect.Height);
            }
        }

        /// <summary>
        /// bgRect picks the area of Background copied to the top left of the new buffer and sets
        /// its size; with no Background the buffer is filled with Variables.BGColor. The image is
        /// then drawn into dstRect at Transp percent.
        /// </summary>
        public static Bitmap DrawFromFile(string File, Bitmap Background, Rectangle dstRect, Rectangle bgRect, int Transp)
        {
            Bitmap backBuffer = new Bitmap(bgRect.Width, bgRect.Height);

            using (Graphics g = Graphics.FromImage(backBuffer))
            {
                IntPtr g_Hdc = g.GetHdc();
                if (Background != null)
                    g.DrawImage(Background, 0, 0, bgRect, System.Drawing.GraphicsUnit.Pixel);
                else
                {
                    g.Clear(Variables.BGColor);
                }
                g.ReleaseHdc(g_Hdc);
            }
            Guid CLSID_ImagingFactory = new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E");
            IImagingFactory imgFactory = (IImagingFactory)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_ImagingFactory));
            IImage imgIn;
            imgFactory.CreateImageFromFile(File, out imgIn);
            return CreateBitmap(imgIn, backBuffer, dstRect, Transp);
        }

        /// <summary>
        /// Works like DrawFromFile but reads the image from a manifest resource, with dstRect
        /// giving both the background area and the drawing area, always at 100 percent.
        /// </summary>
        public static Bitmap DrawFromEmbedded(String Resource, Bitmap Background, Rectangle dstRect)
        {
            Bitmap backBuffer = new Bitmap(dstRect.Width, dstRect.Height);

            using (Graphics g = Graphics.FromImage(backBuffer))
            {
                IntPtr g_Hdc = g.GetHdc();
                if (Background != null)
                    g.DrawImage(Background, 0, 0, dstRect, System.Drawing.GraphicsUnit.Pixel);
                else
                {
                    g.Clear(Variables.BGColor);
                }
                g.ReleaseHdc(g_Hdc);
            }

            Guid CLSID_ImagingFactory = new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E");
            IImagingFactory imgFactory = (IImagingFactory)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_ImagingFactory));
            Assembly asm = Assembly.GetExecutingAssembly();

            // The resource stream is cast to MemoryStream so its backing array can be handed
            // straight to the factory.
            MemoryStream st = (MemoryStream)asm.GetManifestResourceStream(Resource);
            byte[] buffer = st.GetBuffer();
            // GetBuffer can return an array longer than the data, so the size comes from the
            // stream length.
            uint size = (uint)st.Length;
            IImage imgIn;
            // BufferDisposalFlagNone tells the factory not to free the managed array it is given.
            imgFactory.CreateImageFromBuffer(buffer, size, BufferDisposalFlag.BufferDisposalFlagNone, out imgIn);

            return CreateBitmap(imgIn, backBuffer, dstRect, 100);
        }

        /// <summary>
        /// Draws Img into backBuffer and returns that same bitmap. Transp is a percentage: 100 or
        /// more draws straight onto the buffer; below 100 the image goes onto a copy that already
        /// holds the background, and the copy is blended back at the matching constant alpha, so
        /// lower values let more background show.
        /// </summary>
        private static Bitmap CreateBitmap(IImage Img, Bitmap backBuffer, Rectangle dstRect, int Transp)
        {
            Bitmap tmpBmp = new Bitmap(backBuffer);
            using (Graphics g = Graphics.FromImage(backBuffer))
            {
                if (Transp < 100)
                {
                    IntPtr g_Hdc = g.GetHdc();
                    Graphics tmpg = Graphics.FromImage(tmpBmp);
                    IntPtr tmpg_Hdc = tmpg.GetHdc();

                    Img.Draw(tmpg_Hdc, ref dstRect, null);

                    
                    BlendFunction blendFunction;
                    blendFunction = new BlendFunction();
                    blendFunction.BlendOp = (byte)BlendOperation.AC_SRC_OVER; 
                    blendFunction.BlendFlags = 0;

                    // The blend covers the area from the origin with dstRect's width and height,
                    // which lines up with the drawn image when dstRect starts at (0, 0), as the
                    // LoadImage paths pass it.
                    double dTransp = ((double)Transp)/100;
                    // Percent to byte alpha, rounded: Transp 60 gives 0.6 × 255 + 0.5 = 153.5,
                    // stored as 153; 0 gives 0 and leaves the background unchanged.
                    Transp = (int)(dTransp * 255 + 0.5);

                    blendFunction.SourceConstantAlpha = (byte)Transp;	// 0=>Transparent   255=>Opaque 
                    // An AlphaFormat of 0 ignores per-pixel alpha in the copy and applies only the
                    // constant alpha.
                    blendFunction.AlphaFormat = 0; 

                    // Perform Alpha Blending.
                    //-----------------------------------------------------------
                    Skin.PlatformAPIs.AlphaBlend(g_Hdc,
                                                        0, // dest X
                                                        0, // dest Y
                                                        dstRect.Width, // dest width
                                                        dstRect.Height, // dest height
                                                        tmpg_Hdc,
                                                        0,
                                                        0,
                                                        dstRect.Width,
                                                        dstRect.Height,
                                                        blendFunction);
                    tmpg.ReleaseHdc(tmpg_Hdc);
                    tmpg.Dispose();
                    g.ReleaseHdc(g_Hdc);
                }
                else
                {
                    IntPtr g_Hdc = g.GetHdc();
                    Img.Draw(g_Hdc, ref dstRect, null);
                    g.ReleaseHdc(g_Hdc);
                }
            }
            // The copy is disposed only after the blend has read from it.
            tmpBmp.Dispose();
            return backBuffer;
        }

        #endregion

        #region "Draw an image"
        /// <summary>
        /// Draws NumPages indicators in a centred row along the bottom edge over Variables.BGColor,
        /// using page_s for SelPage, counted from 1, and page for the rest.
        /// </summary>
        public static Bitmap PageImage(int NumPages, int SelPage, int Width, int Height)
        {
            Bitmap backBuffer = new Bitmap(Width, Height);

            using (Graphics g = Graphics.FromImage(backBuffer))
            {
                g.Clear(Variables.BGColor);
                IntPtr g_Hdc = g.GetHdc();
                // Centres a row NumPages × 15 scaled pixels wide: with Width 240, 3 pages and
                // ScX(1) of 1, startX is 120 − (int)(22.5 + 0.5) = 97.
                int startX = Width / 2 - (int)((Convert.ToDouble(NumPages) * 15 * Convert.ToDouble(Functions.ScX(1))) / 2 + 0.5);
                IImage imgIn = Skin.PNGFromFile("common\\page_s");
                IImage imgOut = Skin.PNGFromFile("common\\page");
                for (int i = 1; i <= NumPages; i++)
                {
                    // Indicator i starts ScX(15) further right than indicator i − 1, at ScY(15)
                    // above the bottom edge.
                    Rectangle dstRect = new Rectangle(startX + ((i-1) * Functions.ScX(15)), Height - Functions.ScY(15), startX + i * Functions.ScX(15), Height);
                    if (i == SelPage)
                    {
                        imgIn.Draw(g_Hdc, ref dstRect, null);
                    }
                    else
                    {
                        imgOut.Draw(g_Hdc, ref dstRect, null);
                    }
                }
                g.ReleaseHdc(g_Hdc);
            }
            return backBuffer;
        }
        #endregion
    }
}
