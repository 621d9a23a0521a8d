/*
 * Builds and caches the skin graphics for the alarm screen: wallpapers scaled to the screen, and
 * button and checkbox bitmaps drawn from skin PNG files over a background. Images are decoded
 * through the imaging COM interfaces declared here and drawn into GDI device contexts. Partial
 * opacity is done by drawing into a scratch bitmap and blending it back with AlphaBlend. The
 * button and checkbox loaders read Variables.CacheDir when caching is on, then the selected skin
 * folder, then the default skin, and save what they render back to the cache. InitWallpaper has to
 * run before GetWallpaper and the four-argument LoadImage, which read Wallpaper.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Reflection;

namespace GAlarm
{
	public partial class Skin
	{
		public static double RatioX = 1;
		public static double RatioY = 1;
		/// <summary>
		/// Set by InitWallpaper. GetWallpaper reads its size and the four-argument LoadImage passes
		/// it as the background without a null check, so InitWallpaper must run first.
		/// </summary>
		public static Bitmap Wallpaper = null;
        /// <summary>
        /// Full-screen alarm background. If building it fails, InitAlarmWallpaper falls back to a
        /// blank 10x10 bitmap.
        /// </summary>
        public static Bitmap AlarmWallpaper = null;

		#region IImage
		[System.Runtime.InteropServices.ComImport,
		System.Runtime.InteropServices.Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E"),
		System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown),
		System.Runtime.InteropServices.ComVisible(true)]
		public interface IImage
		{
			[System.Runtime.InteropServices.PreserveSig]
			uint GetPhysicalDimension(out Size size);
			[System.Runtime.InteropServices.PreserveSig]
			uint GetImageInfo(out ImageInfo info);
			[System.Runtime.InteropServices.PreserveSig]
			uint SetImageFlags(uint flags);
			[System.Runtime.InteropServices.PreserveSig]
			uint Draw(IntPtr hdc, ref Rectangle dstRect, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] Rectangle[] srcRect);
			[System.Runtime.InteropServices.PreserveSig]
			uint PushIntoSink();
			[System.Runtime.InteropServices.PreserveSig]
			uint GetThumbnail(uint thumbWidth, uint thumbHeight, out IImage thumbImage);
		}
		#endregion

		#region IImagingFactory

		[System.Runtime.InteropServices.ComImport,
		System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown),
		System.Runtime.InteropServices.Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E"),
		System.Runtime.InteropServices.ComVisible(true)]
		public interface IImagingFactory
		{
			[System.Runtime.InteropServices.PreserveSig]
			uint CreateImageFromStream();
			[System.Runtime.InteropServices.PreserveSig]
			uint CreateImageFromFile(string filename, out IImage image);
			[System.Runtime.InteropServices.PreserveSig]
			uint CreateImageFromBuffer([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] byte[] buffer, uint size, BufferDisposalFlag disposalFlag, out IImage image);
			[System.Runtime.InteropServices.PreserveSig]
			uint CreateNewBitmap();
			[System.Runtime.InteropServices.PreserveSig]
			uint CreateBitmapFromImage();
			[System.Runtime.InteropServices.PreserveSig]
			uint CreateBitmapFromBuffer();
			[System.Runtime.InteropServices.PreserveSig]
			uint CreateImageDecoder();
			[System.Runtime.InteropServices.PreserveSig]
			uint CreateImageEncoderToStream();
			[System.Runtime.InteropServices.PreserveSig]
			uint CreateImageEncoderToFile();
			[System.Runtime.InteropServices.PreserveSig]
			uint GetInstalledDecoders();
			[System.Runtime.InteropServices.PreserveSig]
			uint GetInstalledEncoders();
			[System.Runtime.InteropServices.PreserveSig]
			uint InstallImageCodec();
			[System.Runtime.InteropServices.PreserveSig]
			uint UninstallImageCodec();
		}

		public enum BufferDisposalFlag
		{
			BufferDisposalFlagNone = 0,
			BufferDisposalFlagGlobalFree = 1,
			BufferDisposalFlagCoTaskMemFree = 2,
			BufferDisposalFlagUnmapView = 3
		}
		#endregion

		#region PixelFormatID

		/// <summary>
		/// Each format ORs a format index with the bits per pixel shifted left 8 and the flag bits
		/// shown in the member comments. For example, 8bppIndexed is 3 + 2048 + 65536 + 131072 =
		/// 198659.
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
			PixelFormat1bppIndexed = 196865, // (1 | (1 << 8) | PixelFormatIndexed | PixelFormatGDI),
			PixelFormat4bppIndexed = 197634, // (2 | (4 << 8) | PixelFormatIndexed | PixelFormatGDI),
			PixelFormat8bppIndexed = 198659, // (3 | (8 << 8) | PixelFormatIndexed | PixelFormatGDI),
			PixelFormat16bppRGB555 = 135173, // (5 | (16 << 8) | PixelFormatGDI),
			PixelFormat16bppRGB565 = 135174, // (6 | (16 << 8) | PixelFormatGDI),
			PixelFormat16bppARGB1555 = 397319, //(7 | (16 << 8) | PixelFormatAlpha | PixelFormatGDI),
			PixelFormat24bppRGB = 137224, //(8 | (24 << 8) | PixelFormatGDI),
			PixelFormat32bppRGB = 139273, //(9 | (32 << 8) | PixelFormatGDI),
			PixelFormat32bppARGB = 2498570, //(10 | (32 << 8) | PixelFormatAlpha | PixelFormatGDI | PixelFormatCanonical),
			PixelFormat32bppPARGB = 925707, //(11 | (32 << 8) | PixelFormatAlpha | PixelFormatPAlpha | PixelFormatGDI),
			PixelFormat48bppRGB = 1060876, //(12 | (48 << 8) | PixelFormatExtended),
			PixelFormat64bppARGB = 3424269, //(13 | (64 << 8) | PixelFormatAlpha | PixelFormatCanonical | PixelFormatExtended),
			PixelFormat64bppPARGB = 1851406, //(14 | (64 << 8) | PixelFormatAlpha | PixelFormatPAlpha | PixelFormatExtended),
			PixelFormatMax = 15
		}
		#endregion

		#region SourceConstantAlpha

		public enum SourceConstantAlpha : byte
		{
			Transparent = 0x00,
			Opaque = 0xFF
		}
		#endregion

		#region BlendOperation

		public enum BlendOperation : byte
		{
			AC_SRC_OVER = 0x00
		}
		#endregion

		#region BlendFlags

		public enum BlendFlags : byte
		{
			Zero = 0x00
		}
		#endregion

		#region AlphaFormat

		public enum AlphaFormat : byte
		{
			AC_SRC_ALPHA = 0x01
		}
		#endregion

		#region InterpolationHint

		public enum InterpolationHint
		{
			InterpolationHintDefault = 0,
			InterpolationHintNearestNeighbor = 1,
			InterpolationHintBilinear = 2,
			InterpolationHintAveraging = 3,
			InterpolationHintBicubic = 4
		}
		#endregion
		#region BlendFunction

		/// <summary>
		/// The four bytes are in the order BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat,
		/// matching the native blend structure that AlphaBlend takes by value.
		/// </summary>
		public struct BlendFunction
		{
			public byte BlendOp;
			public byte BlendFlags;
			public byte SourceConstantAlpha;
			public byte AlphaFormat;
		}

		#endregion

		#region PlatformAPIs
		public class PlatformAPIs
		{
			[System.Runtime.InteropServices.DllImport("coredll.dll")]
			public static extern int AlphaBlend(IntPtr hdcDest, int xDest, int yDest,int cxDest, int cyDest, IntPtr hdcSrc, int xSrc,	int ySrc, int cxSrc, int cySrc, BlendFunction blendFunction);
		}
		#endregion

		/// <summary>
		/// Uses the cached wallpaper.jpg whenever it exists. fn is read only when that file is
		/// missing, so a different fn has no effect until the cache file is removed.
		/// </summary>
		public static void InitWallpaper(string fn)
		{
			
            if (File.Exists(Variables.CacheDir + @"\wallpaper.jpg"))
            {
                Wallpaper = ABitmap.Bmp(Variables.CacheDir + @"\wallpaper.jpg");
            }
            else
            {
                Bitmap b = Resize(fn, new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height));
                // r converts screen rows into image rows. For example, with b 640 rows high on a
                // 320-row screen, r is 2, and a 26-row taskbar gives an offset of 52.
                double r = Convert.ToDouble(b.Height) / Convert.ToDouble(Screen.PrimaryScreen.Bounds.Height);
                int offset = (int)(r * Convert.ToDouble(Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height) + 0.5);
                Wallpaper = ABitmap.Bmp(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                using (Graphics g = Graphics.FromImage(Wallpaper))
                {
                    // Drops the top offset rows of the image and stretches the rest over the
                    // working-area-sized bitmap.
                    g.DrawImage(b, new Rectangle(0, 0, Wallpaper.Width, Wallpaper.Height), new Rectangle(0, offset, b.Width, b.Height - offset), GraphicsUnit.Pixel);
                }
                b.Dispose();
                // Saved so later calls load it straight from the cache branch above.
                ABitmap.Save(Wallpaper, Variables.CacheDir, "wallpaper.jpg");
            }
		}

        public static void InitAlarmWallpaper(string fn)
        {
            if (File.Exists(Variables.CacheDir + @"\alarmwallpaper.jpg"))
            {
                AlarmWallpaper = ABitmap.Bmp(Variables.CacheDir + @"\alarmwallpaper.jpg");
            }
            else
            {
                // Unlike InitWallpaper, this path catches failures and keeps the full screen
                // height, with no rows cut off.
                try
                {
                    Bitmap b = Resize(fn, new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height));
                    AlarmWallpaper = ABitmap.Bmp(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                    using (Graphics g = Graphics.FromImage(AlarmWallpaper))
                    {
                        g.DrawImage(b, new Rectangle(0, 0, AlarmWallpaper.Width, AlarmWallpaper.Height), new Rectangle(0, 0, b.Width,b.Height), GraphicsUnit.Pixel);
                    }
                    b.Dispose();
                    ABitmap.Save(AlarmWallpaper, Variables.CacheDir, "alarmwallpaper.jpg");
                }
                catch
                {
                    AlarmWallpaper = ABitmap.Bmp(10, 10);
                }
            }
        }
		/// <summary>
		/// When the sizes match, the shared Wallpaper itself is returned and must not be disposed.
		/// Only in the other case does the caller get a new bitmap to own.
		/// </summary>
		public static Bitmap GetWallpaper(int width,int height)
		{
			if (Wallpaper.Width == width && Wallpaper.Height == height)
			{
				return Wallpaper;
			}
			else
			{
				Bitmap BMP = ABitmap.Bmp(width, height);
				using (Graphics g = Graphics.FromImage(BMP))
				{
					g.DrawImage(Wallpaper, new Rectangle(0, 0, width, height), new Rectangle(0, 0, Wallpaper.Width, Wallpaper.Height), GraphicsUnit.Pixel);
				}
				return BMP;
			}
		}

        /// <summary>
        /// Shared skin bitmaps, each filled by passing it by ref to a LoadImage overload, which
        /// first disposes whatever it held.
        /// </summary>
        public static SkinChkBox SChkBox;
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

        /// <summary>
        /// Fills all four checkbox states and returns the checked image. Width and Height set both
        /// the canvas and the draw area, and with no background the canvas is cleared to
        /// Variables.BGColor. If the true image is found nowhere, null is returned. If a later
        /// state is missing, the method returns bmp.True at that point and leaves that state and
        /// the ones after it unset.
        /// </summary>
        public static Bitmap LoadImage(ref SkinChkBox bmp, int Width, int Height, int Transparenz)
		{
			// Passing by ref lets the caller's struct, such as SChkBox, receive the new bitmaps. A
			// copy would be filled and then lost.
			bmp.Dispose();
			if (Variables.Cache)
			{
				if (File.Exists(Variables.CacheDir + @"\common\checkbox_true.png"))
				{
					bmp.True = ABitmap.Bmp(Variables.CacheDir + @"\common\checkbox_true.png");
				}
				if (File.Exists(Variables.CacheDir + @"\common\checkbox_false.png"))
				{
					bmp.False = ABitmap.Bmp(Variables.CacheDir + @"\common\checkbox_false.png");
				}
				if (File.Exists(Variables.CacheDir + @"\common\checkbox_true_d.png"))
				{
					bmp.True_Disabled = ABitmap.Bmp(Variables.CacheDir + @"\common\checkbox_true_d.png");
				}
				if (File.Exists(Variables.CacheDir + @"\common\checkbox_false_d.png"))
				{
					bmp.False_Disabled = ABitmap.Bmp(Variables.CacheDir + @"\common\checkbox_false_d.png");
				}
			}
			string fnO = @"common\checkbox";
			#region true
			if (bmp.True == null)
			{
				string fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + fnO + "_true" + @".png";
				if (!File.Exists(fn))
				{
					fn = Functions.StartupPath + @"\skins\default\" + fnO + "_true" + @".png";
					if (!File.Exists(fn))
					{
						//Error
						return null;
					}
				}
				bmp.True = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);
				// Saved under CacheDir\common even when Variables.Cache is false. The cache is
				// only read back when Cache is true.
				ABitmap.Save(bmp.True, string.Format(@"{0}\{1}", Variables.CacheDir, "common"), string.Format(@"checkbox_true.png"));
			}
			#endregion
			#region false
			if (bmp.False == null)
			{
				string fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + fnO + "_false" + @".png";
				if (!File.Exists(fn))
				{
					fn = Functions.StartupPath + @"\skins\default\" + fnO + "_false" + @".png";
					if (!File.Exists(fn))
					{
						//Error
						return bmp.True;
					}
				}
				bmp.False = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);
				ABitmap.Save(bmp.False, string.Format(@"{0}\{1}", Variables.CacheDir, "common"), string.Format(@"checkbox_false.png"));
			}
			#endregion
			#region true disabled
			if (bmp.True_Disabled == null)
			{
				string fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + fnO + "_true_d" + @".png";
				if (!File.Exists(fn))
				{
					fn = Functions.StartupPath + @"\skins\default\" + fnO + "_true_d" + @".png";
					if (!File.Exists(fn))
					{
						//Error
						return bmp.True;
					}
				}
				bmp.True_Disabled = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);
				ABitmap.Save(bmp.True_Disabled, string.Format(@"{0}\{1}", Variables.CacheDir, "common"), string.Format(@"checkbox_true_d.png"));
			}
			#endregion
			#region false disabled
			if (bmp.False_Disabled == null)
			{
				string fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + fnO + "_false_d" + @".png";
				if (!File.Exists(fn))
				{
					fn = Functions.StartupPath + @"\skins\default\" + fnO + "_false_d" + @".png";
					if (!File.Exists(fn))
					{
						//Error
						return bmp.True;
					}
				}
				bmp.False_Disabled = DrawFromFile(fn, null, new Rectangle(0, 0, Width, Height), new Rectangle(0, 0, Width, Height), Transparenz);
				ABitmap.Save(bmp.False_Disabled, string.Format(@"{0}\{1}", Variables.CacheDir, "common"), string.Format(@"checkbox_false_d.png"));
			}
			#endregion
			return bmp.True;
		}
		/// <summary>
		/// Draws the button over the part of the shared Wallpaper under rect, so it matches the
		/// background at its screen position.
		/// </summary>
		public static void LoadImage(ref SkinBmp bmp, Rectangle rect, string fnO, int transp)
		{
			LoadImage(ref bmp, rect, fnO, transp, Wallpaper);
		}
        /// <summary>
        /// Decodes the file with the imaging factory and draws it at full opacity into a new bitmap
        /// sized to dstRect. Any exception yields a blank bitmap of that size instead.
        /// </summary>
        public static Bitmap Resize(string File, Rectangle dstRect)
        {
            try
            {
                IImagingFactory imgFactory = new ImagingFactory();
                IImage img;
                imgFactory.CreateImageFromFile(File, out img);
                return (CreateBitmap(img, ABitmap.Bmp(dstRect.Width, dstRect.Height), dstRect, 100));
            }
            catch
            {
                return (ABitmap.Bmp(dstRect.Width, dstRect.Height));
            }
        }

		/// <summary>
		/// fnO is a skin-relative path without extension, such as common\page; the suffixes _p and
		/// _d select the pressed and disabled images. If Normal is found nowhere, the method
		/// returns before Pressed and Disabled are tried. A missing Pressed image is skipped, and a
		/// missing Disabled image simply ends the method.
		/// </summary>
		public static void LoadImage(ref SkinBmp bmp, Rectangle rect, string fnO, int transp,Bitmap WP)
		{
			bmp.Dispose();
			if (Variables.Cache)
			{
				if (File.Exists(Variables.CacheDir + @"\" + fnO + ".png"))
				{
					bmp.Normal = ABitmap.Bmp(Variables.CacheDir + @"\" + fnO + ".png");
				}
				if (File.Exists(Variables.CacheDir + @"\" + fnO + "_p.png"))
				{
					bmp.Pressed = ABitmap.Bmp(Variables.CacheDir + @"\" + fnO + "_p.png");
				}
				if (File.Exists(Variables.CacheDir + @"\" + fnO + "_d.png"))
				{
					bmp.Disabled = ABitmap.Bmp(Variables.CacheDir + @"\" + fnO + "_d.png");
				}
			}
			// Splits fnO at its last backslash, so common\page gives path common and name page,
			// and the cache copy becomes CacheDir\common\page.png. fnO needs a backslash, since
			// otherwise Substring gets a length of -1 and throws.
			string path = fnO.Substring(0, fnO.LastIndexOf(@"\"));
			string name = fnO.Replace(path, "");
			name = name.Replace(@"\", "");
			#region normal
			if (bmp.Normal == null)
			{
				string fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + fnO + @".png";
				if (!File.Exists(fn))
				{
					fn = Functions.StartupPath + @"\skins\default\" + fnO + @".png";
					if (!File.Exists(fn))
					{
						//Error
						return;
					}
				}
				// The canvas takes its size from rect and its background from WP's pixels under
				// rect. The PNG is then drawn at (0,0) of that canvas.
				bmp.Normal = DrawFromFile(fn, WP, new Rectangle(0, 0, rect.Width, rect.Height), new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height), transp);
				ABitmap.Save(bmp.Normal, string.Format(@"{0}\{1}", Variables.CacheDir, path), string.Format(@"{0}.png",name));
			}
			if (bmp.Pressed == null)
			{
				string fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + fnO + @"_p.png";
				// iDraw lets a missing pressed image be skipped without returning, so Disabled is
				// still loaded.
				bool iDraw = true;
				if (!File.Exists(fn))
				{
					fn = Functions.StartupPath + @"\skins\default\" + fnO + @"_p.png";
					if (!File.Exists(fn))
					{
						//Error
						iDraw = false;
					}
				}
				if (iDraw)
				{
					bmp.Pressed = DrawFromFile(fn, WP, new Rectangle(0, 0, rect.Width, rect.Height), new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height), transp);
					ABitmap.Save(bmp.Pressed, string.Format(@"{0}\{1}", Variables.CacheDir, path), string.Format(@"{0}_p.png",name));
				}
			}
			if (bmp.Disabled == null)
			{
				string fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + fnO + @"_d.png";
				if (!File.Exists(fn))
				{
					fn = Functions.StartupPath + @"\skins\default\" + fnO + @"_d.png";
					if (!File.Exists(fn))
					{
						//Error
						return;
					}
				}
				bmp.Disabled = DrawFromFile(fn, WP, new Rectangle(0, 0, rect.Width, rect.Height), new Rectangle(rect.Left, rect.Top, rect.Width, rect.Height), transp);
				ABitmap.Save(bmp.Disabled, string.Format(@"{0}\{1}", Variables.CacheDir, path), string.Format(@"{0}_d.png",name));

			}

			#endregion
		}

        /// <summary>
        /// Assigns the image only when it differs from the current one. The replaced image is not
        /// disposed, which keeps the shared SChkBox bitmaps passed by SetChk usable.
        /// </summary>
        public static void SetGraphic(ref PictureBox pb,Bitmap bmp)
        {
            if (pb.Image != bmp)
            {
                Image old = pb.Image;
                pb.Image = bmp;
            }
        }

        /// <summary>
        /// Picks one of the four SChkBox images from the Checked and Enabled pair. The four
        /// branches cover every combination.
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
        /// Resolves File against the selected skin, then the default skin. Returns the decoded
        /// image, or null when neither PNG exists.
        /// </summary>
        public static IImage PNGFromFile(string File)
        {
            string fn = Functions.StartupPath + @"\skins\" + Variables.Skin + @"\" + File + @".png";
            if (!System.IO.File.Exists(fn))
            {
                fn = Functions.StartupPath + @"\skins\default\" + File + @".png";
                if (!System.IO.File.Exists(fn))
                {
                    //Error
                    return null;
                }
            }
            IImagingFactory my_IImagingFactory = new ImagingFactory();
            IImage My_image;
            my_IImagingFactory.CreateImageFromFile(fn, out My_image);
            return My_image;
        }

        /// <summary>
        /// The canvas is sized by bgRect and filled from Background's bgRect area, or cleared to
        /// BGColor when there is no background. CreateBitmap then draws the PNG into dstRect at
        /// Transp percent opacity and returns the canvas itself.
        /// </summary>
        public static Bitmap DrawFromFile(string File,Bitmap Background,Rectangle dstRect,Rectangle bgRect,int Transp)
		{
			Bitmap BMP = ABitmap.Bmp(bgRect.Width, bgRect.Height);
			using (Graphics g = Graphics.FromImage(BMP))
			{
				if (Background != null)
				{
					g.DrawImage(Background, 0, 0, bgRect, GraphicsUnit.Pixel);
				}
				else
				{
					g.Clear(Variables.BGColor);
				}
			}
			IImagingFactory my_IImagingFactory =new ImagingFactory();
			IImage My_image;
			my_IImagingFactory.CreateImageFromFile(File, out My_image);
			return CreateBitmap(My_image,BMP,dstRect, Transp);
		}

		/// <summary>
		/// Works like DrawFromFile, but decodes a manifest resource. dstRect serves as the canvas
		/// size, the background crop and the draw target, and opacity is always 100.
		/// </summary>
		public static Bitmap DrawFromEmbedded(string Resource,Bitmap Background,Rectangle dstRect)
		{
			Bitmap BMP = ABitmap.Bmp(dstRect.Width, dstRect.Height);
			using (Graphics g = Graphics.FromImage(BMP))
			{
				if (Background != null)
				{
					g.DrawImage(Background, 0, 0, dstRect, GraphicsUnit.Pixel);
				}
				else
				{
					g.Clear(Variables.BGColor);
				}
			}
			string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
			IImagingFactory my_IImagingFactory = new ImagingFactory();
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(Resource).CopyTo(ms);
			// GetBuffer returns the stream's whole backing array, which can be longer than the
			// data, so the real length is passed separately as size.
			byte[] barray = ms.GetBuffer();
			uint size = (uint)ms.Length;
			IImage My_image;
			my_IImagingFactory.CreateImageFromBuffer(barray, size, BufferDisposalFlag.BufferDisposalFlagNone, out My_image);
			return CreateBitmap(My_image, BMP, dstRect,100);
		}

		/// <summary>
		/// Draws Img into backBuffer and returns that same bitmap. At 100 or more, the image goes
		/// straight onto backBuffer's DC. Below 100, it is drawn onto transbmp, a bitmap made from
		/// backBuffer, which is then alpha-blended back at the reduced opacity.
		/// </summary>
		private static Bitmap CreateBitmap(IImage Img, Bitmap backBuffer, Rectangle dstRect,int Transp)
		{
			Bitmap transbmp = ABitmap.Bmp(backBuffer);
			using (Graphics g = Graphics.FromImage(backBuffer))
			{
				if (Transp < 100)
				{
					IntPtr destHdc = g.GetHdc();

					using (Graphics g2 = Graphics.FromImage(transbmp))
					{
						IntPtr hdc = g2.GetHdc();
						Img.Draw(hdc, ref dstRect, null);
						Skin.BlendFunction blendFunc = new Skin.BlendFunction();
						blendFunc.BlendOp = (byte)Skin.BlendOperation.AC_SRC_OVER;
						blendFunc.BlendFlags = (byte)Skin.BlendFlags.Zero;
						// Converts the percent into a byte alpha with rounding. For example,
						// Transp 50 gives 0.5 * 255 + 0.5 = 128.
						double d1 = Convert.ToDouble(Transp) / 100;
						Transp = (int)(d1 * 255 +0.5);
						blendFunc.SourceConstantAlpha = (byte)Transp;
						// With AC_SRC_ALPHA, the per-pixel alpha of transbmp counts as well as the
						// constant alpha.
						blendFunc.AlphaFormat = (byte)Skin.AlphaFormat.AC_SRC_ALPHA;
						// Source and destination both start at (0,0) and span dstRect's width and
						// height.
						Skin.PlatformAPIs.AlphaBlend(destHdc, 0, 0, dstRect.Width, dstRect.Height, hdc, 0, 0, dstRect.Width, dstRect.Height, blendFunc);
						g2.ReleaseHdc(hdc);
					}
					g.ReleaseHdc(destHdc);
				}
				else
				{
					IntPtr hdc = g.GetHdc();
					Img.Draw(hdc, ref dstRect, null);
					g.ReleaseHdc(hdc);
				}
			}
			// Only the scratch bitmap is disposed. backBuffer now belongs to the caller.
			transbmp.Dispose();
			return backBuffer;
		}

		/// <summary>
		/// Draws a row of page markers along the bottom of a Width by Height bitmap, cleared to
		/// BGColor. The marker for SelPage uses page_s and the rest use page, each slot stepping
		/// ScX(15) to the right from orgx.
		/// </summary>
		public static Bitmap PageImage(int NumPages,int SelPage,int Width,int Height)
		{
			Bitmap BMP = ABitmap.Bmp(Width, Height);
			using (Graphics g = Graphics.FromImage(BMP))
			{
				g.Clear(Variables.BGColor);
				IntPtr hdc = g.GetHdc();
				// orgx centres the row. For example, Width 240, 4 pages and ScX(1) = 1 give 120
				// minus (int)(60 / 2 + 0.5), which is 120 - 30 = 90.
				int orgx = (Width / 2) - (int)((Convert.ToDouble(NumPages) * 15 * Convert.ToDouble(Functions.ScX(1))) / 2 + 0.5);
				IImage imgSelect = PNGFromFile(@"common\page_s");
				IImage imgUnselect = PNGFromFile(@"common\page");
				for (int i = 1; i <= NumPages; i++)
				{
					Rectangle r = new Rectangle(orgx + (i - 1) * Functions.ScX(15), Height - Functions.ScY(15),orgx + (i) * Functions.ScX(15),Height);
					if (i == SelPage)
					{
						imgSelect.Draw(hdc, ref r, null);
					}
					else
					{
						imgUnselect.Draw(hdc, ref r, null);
					}
				}
				g.ReleaseHdc(hdc);
			}
			return BMP;
		}
	}
}
