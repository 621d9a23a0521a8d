/*
 * Loads skin artwork for the alarm screens and renders it into bitmaps sized for the display. Each
 * image name is looked up first under skins\ plus the current skin folder and then under
 * skins\default, both beneath the startup path. Files are decoded through the native imaging COM
 * factory and drawn with IImage.Draw into a device context taken from a Graphics. When partial
 * transparency is asked for, the result is alpha-blended with AlphaBlend. InitWallpaper fills the
 * shared Wallpaper, which the shorter LoadImage overload uses as the backdrop that button images
 * are composited over, and the static button and checkbox fields hold the loaded state images that
 * SetGraphic and SetChk hand to PictureBoxes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GAlarm
{
    partial class Skin
    {
        public static double RatioX = 1;
        public static double RatioY = 1;

        /// <summary>
        /// Working-area-sized backdrop built by InitWallpaper; it must be set before GetWallpaper
        /// or the LoadImage overload that defaults to it is called.
        /// </summary>
        public static Bitmap Wallpaper = null;
        /// <summary>
        /// Full-screen-sized image built by InitAlarmWallpaper, or a 10x10 placeholder if loading
        /// it threw.
        /// </summary>
        public static Bitmap AlarmWallpaper = null;

        /// <summary>
        /// Holds the four checked/unchecked and enabled/disabled images that SetChk picks from;
        /// filled by the SkinChkBox overload of LoadImage.
        /// </summary>
        public static SkinChkBox SChkBox = null;

        // Buttons
        public static SkinBmp Up = null;
        public static SkinBmp Down = null;
        public static SkinBmp Left = null;
        public static SkinBmp Right = null;
        public static SkinBmp Cancel = null;
        public static SkinBmp OK = null;
        public static SkinBmp Left_s = null;
        public static SkinBmp Right_s = null;
        public static SkinBmp QuickOK = null;
        public static SkinBmp QuickCancel = null;
        public static SkinBmp Add = null;
        public static SkinBmp Remove = null;
        public static SkinBmp Up_w = null;
        public static SkinBmp Down_w = null;
        public static SkinBmp RemoveOne = null;
        public static SkinBmp RemoveAll = null;
        public static SkinBmp RemoveHolder = null;
        public static SkinBmp RemoveBack = null;

        /// <summary>
        /// Fits the image to the whole screen, then removes the strip the working area does not
        /// cover, so the wallpaper lines up with the usable client area.
        /// </summary>
        public static void InitWallpaper(String fn)
        {
            // Instead of doing all this funky stuff, just find out where to crop the bitmap.
            // Tabs, to make sure the header really fits, should be NumTabs*15 + 1 pixels?
            // Vertical, the screen is effectively (and easily) reduced by the size of the
            // header and top tabs, again, by something like NumTabs*15+1

            Bitmap Bmp = Resize(fn, new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width,
                Screen.PrimaryScreen.Bounds.Height));

            // Resize returns a bitmap of the requested screen size, so this ratio is normally 1;
            // it scales the cropped strip if the bitmap height differs from the screen height.
            double Division = Convert.ToDouble(Bmp.Height) /
                                Convert.ToDouble(Screen.PrimaryScreen.Bounds.Height);
            // The non-working strip is measured from the top and rounded by adding 0.5 before
            // truncating; for example, a screen 320 high with a working area 294 high gives (26 *
            // 1) + 0.5, which truncates to 26.
            int VertOffset = (int)((Convert.ToDouble(Screen.PrimaryScreen.Bounds.Height -
                                Screen.PrimaryScreen.WorkingArea.Height) *
                                Division) + 0.5);

            Wallpaper = ABitmap.Bmp(Screen.PrimaryScreen.WorkingArea.Width,
                                Screen.PrimaryScreen.WorkingArea.Height);
            using (Graphics g = Graphics.FromImage(Wallpaper))
            {
                IntPtr hDC = g.GetHdc();
                // Stretches the rows below the offset (0, 26, W, H-26 in the example) onto the
                // whole working-area bitmap.
                g.DrawImage(Bmp, new Rectangle(0, 0, Wallpaper.Width, Wallpaper.Height),
                                new Rectangle(0, VertOffset, Bmp.Width, Bmp.Height - VertOffset),
                                GraphicsUnit.Pixel);
                g.ReleaseHdc(hDC);
            }
            Bmp.Dispose();
        }

        /// <summary>
        /// Unlike InitWallpaper, this keeps the full screen height with no crop, and any exception
        /// leaves a small blank bitmap so AlarmWallpaper is never left null by this method.
        /// </summary>
        public static void InitAlarmWallpaper(String fn)
        {
            try
            {
                Bitmap Bmp = Resize(fn, new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width,
                    Screen.PrimaryScreen.Bounds.Height));

                AlarmWallpaper = ABitmap.Bmp(Screen.PrimaryScreen.Bounds.Width,
                                    Screen.PrimaryScreen.Bounds.Height);
                using (Graphics g = Graphics.FromImage(AlarmWallpaper))
                {
                    IntPtr hDC = g.GetHdc();
                    g.DrawImage(Bmp, new Rectangle(0, 0, AlarmWallpaper.Width, AlarmWallpaper.Height),
                                new Rectangle(0, 0, Bmp.Width, Bmp.Height),
                                GraphicsUnit.Pixel);
                    g.ReleaseHdc(hDC);
                }
                Bmp.Dispose();
            }
            catch
            {
                AlarmWallpaper = ABitmap.Bmp(10, 10);
            }
        }

        /// <summary>
        /// When the size already matches, the shared Wallpaper instance itself is returned, so the
        /// caller must not dispose it; for any other size a new stretched copy is returned, and the
        /// caller owns it.
        /// </summary>
        public static System.Drawing.Bitmap GetWallpaper(int width, int height)
        {
            if (Wallpaper.Width == width && Wallpaper.Height == height)
                return Wallpaper;

            System.Drawing.Bitmap  backBuffer = ABitmap.Bmp(width, height);

            using (System.Drawing.Graphics g = Graphics.FromImage(backBuffer)) 
            {
                IntPtr hDC = g.GetHdc() ;
                g.DrawImage(Wallpaper, 
                    new Rectangle(0, 0, width, height),
                    new Rectangle(0, 0, Wallpaper.Width, Wallpaper.Height),
                    GraphicsUnit.Pixel) ;
                g.ReleaseHdc(hDC) ;
            }
            return backBuffer;
        }

        /// <summary>
        /// Fills every state of the checkbox image set, preferring the current skin and falling
        /// back to the default skin for each file separately. It returns null when no _true image
        /// exists in either folder. If a later state file is missing in both folders, it returns
        /// the True image early and loads none of the states after it.
        /// </summary>
        public static Bitmap LoadImage(ref SkinChkBox bmp, int Width, int Height, int Transparenz)
        {
            bmp.Dispose();

            String fn;
            String tmp = @"common\" + "checkbox";
            fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + tmp + "_true.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + @"\skins\default\" + tmp + "_true.png";
                if (!File.Exists(fn))
                    return null;
            }
            // Width and Height form both the destination and the bitmap size, and the null
            // background means the bitmap is cleared to Variables.BGColor under the image.
            bmp.True = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);

            fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + tmp + "_false.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + @"\skins\default\" + tmp + "_false.png";
                if (!File.Exists(fn))
                    return bmp.True;
            }
            bmp.False = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);

            fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + tmp + "_true_d.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + @"\skins\default\" + tmp + "_true_d.png";
                if (!File.Exists(fn))
                    return bmp.True;
            }
            bmp.True_Disabled = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);

            fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + tmp + "_false_d.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + @"\skins\default\" + tmp + "_false_d.png";
                if (!File.Exists(fn))
                    return bmp.True;
            }
            bmp.False_Disabled = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);

            return bmp.True;
        }

        /// <summary>
        /// Composites the button over the region of the shared Wallpaper at rect's position.
        /// </summary>
        public static void LoadImage(ref SkinBmp bmp, Rectangle rect, String fnO, int transp)
        {
            LoadImage(ref bmp, rect, fnO, transp, Wallpaper);
        }

        /// <summary>
        /// Loads the Normal, Pressed (_p) and Disabled (_d) images for one button. A missing Normal
        /// file in both folders returns before anything else is loaded. A missing _p file is
        /// skipped while loading continues, and a missing _d file simply ends the method. WP
        /// supplies the backdrop taken from rect's position on screen; null means BGColor.
        /// </summary>
        public static void LoadImage(ref SkinBmp bmp, Rectangle rect, String fnO, int transp, Bitmap WP)
        {
            bmp.Dispose();
            String fn;
            bool BTPressed = true;

            fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + fnO + ".png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + @"\skins\default\" + fnO + ".png";
                if (!File.Exists(fn))
                    return;
            }
            // The image fills a bitmap of rect's size, and bgRect copies the part of WP under the
            // button, so transparent image pixels show the real backdrop at that spot.
            bmp.Normal = DrawFromFile(fn, WP, new Rectangle(0, 0, rect.Width, rect.Height), new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height), transp);

            fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + fnO + "_p.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + @"\skins\default\" + fnO + "_p.png";
                if (!File.Exists(fn))
                    BTPressed = false;
            }

            if (BTPressed)
                bmp.Pressed = DrawFromFile(fn, WP, new Rectangle(0, 0, rect.Width, rect.Height), new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height), transp);

            fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + fnO + "_d.png";
            if (!File.Exists(fn))
            {
                fn = Functions.StartupPath + @"\skins\default\" + fnO + "_d.png";
                if (!File.Exists(fn))
                    return;
            }
            bmp.Disabled = DrawFromFile(fn, WP, new Rectangle(0, 0, rect.Width, rect.Height), new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height), transp);
        }

        /// <summary>
        /// Skips the assignment when the same bitmap is already shown, because setting
        /// PictureBox.Image invalidates and repaints the control.
        /// </summary>
        public static void SetGraphic(ref PictureBox pb, Bitmap bmp)
        {
            if (pb.Image == bmp)
                return;
            pb.Image = bmp;
        }

        /// <summary>
        /// Maps the four Checked/Enabled combinations one-to-one onto the four SChkBox images.
        /// </summary>
        public static void SetChk(ref PictureBox pb, ChkBox chk)
        {
            if ((chk.Checked == true) && (chk.Enabled == true))
                SetGraphic(ref pb, SChkBox.True);
            else if ((chk.Checked == true) && (chk.Enabled == false))
                SetGraphic(ref pb, SChkBox.True_Disabled);
            else if ((chk.Checked == false) && (chk.Enabled == true))
                SetGraphic(ref pb, SChkBox.False);
            else if ((chk.Checked == false) && (chk.Enabled == false))
                SetGraphic(ref pb, SChkBox.False_Disabled);
        }

        /// <summary>
        /// COM interop binds methods by vtable slot, so the declaration order must match the native
        /// interface. The parameterless entries exist only to hold their slots and must not be
        /// called.
        /// </summary>
        [ComImport, Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E"),
         InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
        public interface IImagingFactory
        {
            // declaration of unused functions omitted
            uint CreateImageFromStream();

            uint CreateImageFromFile(String filename, out IImage image);

            uint CreateImageFromBuffer([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, uint size,
                BufferDisposalFlag disposalFlag, out IImage image);

            uint CreateNewBitmap();

            uint CreateBitmapFromImage();

            uint CreateBitmapFromBuffer();

            uint CreateImageDecoder();

            uint CreateImageEncoderToStream();

            uint CreateImageEncoderToFile();

            uint GetInstalledDecoders();

            uint GetInstalledEncoders();

            uint InstallImageCodec();

            uint UninstallImageCodec();
        }

        /// <summary>
        /// Same slot-order rule as IImagingFactory. Draw's rectangles reach the native side as
        /// RECTs, so a Rectangle's third and fourth fields are read as right and bottom edges, not
        /// as width and height.
        /// </summary>
        [ComImport, ComVisible(true), Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E"),
         InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IImage
        {
            uint GetPhysicalDimension(out Size size);

            uint GetImageInfo(out ImageInfo info);

            uint SetImageFlags(uint flags);

            uint Draw(IntPtr hdc, ref Rectangle dstRect,
                [MarshalAs(UnmanagedType.LPArray)] Rectangle[] srcRect);

            uint PushIntoSink();

            uint GetThumbnail(uint thumbWidth, uint thumbHeight,
                out IImage thumbImage);
        }

        /// <summary>
        /// AlphaBlend is imported from coredll.dll, the Windows CE system library, rather than from
        /// the desktop GDI libraries.
        /// </summary>
        public class PlatformAPIs
        {
            [DllImport("coredll.dll", EntryPoint = "AlphaBlend")]
            public static extern int AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int cxDest, int cyDest,
                IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, BlendFunction blendFunction);
        }

        /// <summary>
        /// Its four byte fields mirror the native BLENDFUNCTION layout in order;
        /// CreateBlendFunction-style callers fill it in CreateBitmap.
        /// </summary>
        public struct BlendFunction
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        public enum BufferDisposalFlag
        {
            BufferDisposalFlagNone = 0,
            BufferDisposalFlagGlobalFree = 1,
            BufferDisposalFlagCoTaskMemFree = 2,
            BufferDisposalFlagUnmapView = 3,
        }

        public enum InterpolationHint
        {
            InterpolationHintDefault = 0,
            InterpolationHintNearestNeighbor = 1,
            InterpolationHintBilinear = 2,
            InterpolationHintAveraging = 3,
            InterpolationHintBicubic = 4,
        }

        public enum BlendOperation : byte { AC_SRC_OVER = (byte)0x00 }
        public enum BlendFlags : byte { Zero = (byte)0x00 }
        public enum SourceConstantAlpha : byte { Transparent = (byte)0x00, Opaque = (byte)0xFF }
        public enum AlphaFormat : byte { AC_SRC_ALPHA = (byte)0x01 }

        /// <summary>
        /// Each format packs an index in bits 0-7, the bits per pixel in bits 8-15, and flag bits
        /// above them. For example, PixelFormat24bppRGB = 8 | (24 &lt;&lt; 8) | 0x20000 = 0x21808.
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

        /// <summary>
        /// Returns the decoded image for a skin name, trying the current skin and then the default
        /// skin; it returns null when neither file exists.
        /// </summary>
        public static IImage PNGFromFile(String File)
        {
            String fn;
            fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + File + ".png";
            if (!System.IO.File.Exists(fn))
            {
                fn = Functions.StartupPath + @"\skins\default\" + File + ".png";
                if (!System.IO.File.Exists(fn))
                    return null;
            }

            IImagingFactory FactoryObject = (IImagingFactory)
                    Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")));
            
            IImage TheActualImage;
            FactoryObject.CreateImageFromFile(fn, out TheActualImage);

            return TheActualImage;
        }

        /// <summary>
        /// Decodes File and draws it stretched to dstRect in a new bitmap of dstRect's size. Any
        /// exception yields a blank bitmap of that size instead, so callers always get a bitmap
        /// back.
        /// </summary>
        public static Bitmap Resize(String File, Rectangle dstRect)
        {
            try
            {
                IImagingFactory FactoryObject = (IImagingFactory)
                    Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")));

                IImage TheActualImage;
                FactoryObject.CreateImageFromFile(File, out TheActualImage);

                return CreateBitmap(TheActualImage, ABitmap.Bmp(dstRect.Width, dstRect.Height), dstRect, 100);
            }
            catch { return ABitmap.Bmp(dstRect.Width, dstRect.Height); }
        }


        /// <summary>
        /// Builds a bitmap of bgRect's size, fills it with the bgRect region of Background (or
        /// BGColor when Background is null), then draws the file into dstRect over it at Transp
        /// percent opacity.
        /// </summary>
        public static Bitmap DrawFromFile(String File, Bitmap Background, Rectangle dstRect, Rectangle bgRect, int Transp)
        {
            Bitmap backBuffer = ABitmap.Bmp(bgRect.Width, bgRect.Height);

            using (System.Drawing.Graphics g = Graphics.FromImage(backBuffer))
            {
                IntPtr hDC = g.GetHdc();
                if (Background != null)
                    g.DrawImage(Background, 0, 0, bgRect, GraphicsUnit.Pixel);
                else
                    g.Clear(Variables.BGColor);
                g.ReleaseHdc(hDC);
            }

            IImagingFactory FactoryObject = (IImagingFactory)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")));
            IImage TheActualImage;
            FactoryObject.CreateImageFromFile(File, out TheActualImage);
            return CreateBitmap(TheActualImage, backBuffer, dstRect, Transp);
        }

        /// <summary>
        /// Works like DrawFromFile but decodes a manifest resource of this assembly, and it always
        /// draws fully opaque.
        /// </summary>
        public static Bitmap DrawFromEmbedded(String Resource, Bitmap Background, Rectangle dstRect)
        {
            Bitmap backBuffer = ABitmap.Bmp(dstRect.Width, dstRect.Height);

            using (System.Drawing.Graphics g = Graphics.FromImage(backBuffer))
            {
                IntPtr hDC = g.GetHdc();
                if (Background != null)
                    g.DrawImage(Background, 0, 0, dstRect, GraphicsUnit.Pixel);
                else
                    g.Clear(Variables.BGColor);
                g.ReleaseHdc(hDC);
            }

            String path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            
            IImagingFactory FactoryObject = (IImagingFactory)
                    Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")));
            // The cast assumes the resource stream is a MemoryStream. GetBuffer can return an
            // array longer than the data, so the true length is passed separately as the size.
            System.IO.MemoryStream resourceStream = (System.IO.MemoryStream)Assembly.GetExecutingAssembly().GetManifestResourceStream(Resource);
            byte[] pixels = resourceStream.GetBuffer();
            uint cbBuffer = (uint)resourceStream.Length;

            IImage TheActualImage;
            // BufferDisposalFlagNone tells the native decoder not to free the managed array it is
            // given.
            FactoryObject.CreateImageFromBuffer(pixels, cbBuffer, BufferDisposalFlag.BufferDisposalFlagNone, out TheActualImage);
            return CreateBitmap(TheActualImage, backBuffer, dstRect, 100);
        }

        /// <summary>
        /// Draws Img into dstRect on the given backBuffer and returns that same bitmap, so the
        /// caller's buffer is modified in place.
        /// </summary>
        private static Bitmap CreateBitmap(IImage Img, Bitmap backBuffer, Rectangle dstRect, int Transp)
        {
            // b is a scratch bitmap built from backBuffer by ABitmap.Bmp; it is used only on the
            // translucent path and is disposed before returning.
            Bitmap b = ABitmap.Bmp(backBuffer);
                        
            using (System.Drawing.Graphics g = Graphics.FromImage(backBuffer))
            {
                // Below 100 the image goes to the scratch bitmap first and is then blended onto
                // backBuffer with one constant alpha. At 100 or above, it is drawn straight onto
                // backBuffer.
                if (Transp < 100)
                {
                    IntPtr hDC = g.GetHdc();
                    using (System.Drawing.Graphics gImg = Graphics.FromImage(b))
                    {
                        IntPtr imgDC = gImg.GetHdc();
                        Img.Draw(imgDC, ref dstRect, null);
                        BlendFunction blend = new BlendFunction();
                        blend.BlendOp = (byte)BlendOperation.AC_SRC_OVER;
                        blend.BlendFlags = 0;
                        double a = Convert.ToDouble(Transp)/100.0;
                        // Converts percent to 0-255 with rounding; for example, 60 gives 0.6 * 255
                        // + 0.5 = 153.5, which truncates to 153.
                        Transp = (int)(a * 255.0 + 0.5);
                        blend.SourceConstantAlpha = (byte)Transp; ;
                        // An AlphaFormat of 0 makes AlphaBlend apply only the constant alpha and
                        // ignore any per-pixel alpha in the source.
                        blend.AlphaFormat = (byte)0;
                        // Blends the area from (0,0) to the dstRect width and height, so dstRect
                        // is expected to start at the origin.
                        PlatformAPIs.AlphaBlend(hDC, 0, 0, dstRect.Width, dstRect.Height, imgDC, 0, 0, dstRect.Width, dstRect.Height, blend);
                        gImg.ReleaseHdc(imgDC);
                    }
                    g.ReleaseHdc(hDC);
                }
                else
                {
                    IntPtr hDC = g.GetHdc();
                    Img.Draw(hDC, ref dstRect, null);
                    g.ReleaseHdc(hDC);
                }
            }

            b.Dispose();
            return backBuffer;
        }

        /// <summary>
        /// Draws a centred row of page dots, each 15 scaled pixels wide, along the bottom of a
        /// BGColor bitmap, using page_s for SelPage and page for the others.
        /// </summary>
        public static Bitmap PageImage(int NumPages, int SelPage, int Width, int Height)
        {
            Bitmap bmp = ABitmap.Bmp(Width, Height);
            using (System.Drawing.Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Variables.BGColor);
                IntPtr hDC = g.GetHdc();

                // Centres the whole row; for example, with Width 240, 4 pages and ScX(1) = 1, the
                // result is 120 - (60 / 2 + 0.5 truncated) = 90.
                int Center = (Width / 2) - (int)((Convert.ToDouble(NumPages) * 15.0 * Convert.ToDouble(Functions.ScX(1))) / 2.0 + 0.5);

                IImage imgSel = PNGFromFile(@"common\page_s");
                IImage imgUns = PNGFromFile(@"common\page");
                
                for (int t = 1; t <= NumPages; t++)
                {
                    // The third and fourth values are end coordinates, not a size, because Draw
                    // reads them as the RECT's right and bottom; dot t spans x = Center+(t-1)*15
                    // to Center+t*15 and the bottom 15 rows.
                    Rectangle Rect = new Rectangle(Center + ((t-1)*Functions.ScX(15)), Height-Functions.ScY(15), Center + (t * Functions.ScX(15)), Height);

                    if (t == SelPage)
                        imgSel.Draw(hDC, ref Rect, null);
                    else
                        imgUns.Draw(hDC, ref Rect, null);
                }
                g.ReleaseHdc(hDC);
            }
            return bmp;
        }
    }
}
