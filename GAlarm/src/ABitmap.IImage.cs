using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using IImage = GAlarm.Skin.IImage;

namespace GAlarm
{
    partial class ABitmap
    {
        /// <summary>
        /// A zero Width or Height replaces both with the image's own size: Width 0 and Height 100
        /// gives the image's native width and height, and the 100 is discarded. Otherwise the image
        /// is drawn into the requested size.
        /// </summary>
        public static Bitmap Bmp(IImage png, int Width, int Height)
        {
            ImageInfo ii;
            if (Width == 0 || Height == 0)
            {
                png.GetImageInfo(out ii);
                Width = (int)ii.Width;
                Height = (int)ii.Height;
            }
            Bitmap bmp = Bmp(Width, Height);
            if (bmp == null)
                return null;
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Random rnd = new Random();
                int R = rnd.Next(0, 255);
                int G = rnd.Next(128, 255);
                int B = rnd.Next(0, 128);

                // Cleared first so any area the image leaves undrawn or transparent shows the skin
                // colour instead of the new bitmap's initial contents.
                g.Clear(ASkin.BGColor);
                // Draw needs a native device context, which must be released before the Graphics
                // is disposed; the destination rectangle spans the whole bitmap.
                IntPtr ipHdc = g.GetHdc();
                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                png.Draw(ipHdc, ref rect, null);
                g.ReleaseHdc(ipHdc);
            }
            return bmp;
        }
    }
}
