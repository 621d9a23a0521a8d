// Stand-in for the device's imaging COM factory (CLSID 327ABDA8-...), which does not exist under
// Mono: images are loaded and drawn with System.Drawing. IImage.Draw takes its destination as a
// Win32 RECT (Width = right, Height = bottom) and draws on the hdc through Graphics.FromHdc. It
// serves the interfaces nested in Skin.
using System;
using System.Drawing;
using System.IO;

namespace GAlarm
{
    class ImagingFactory : Skin.IImagingFactory
    {
        const uint S_OK = 0, E_NOTIMPL = 0x80004001, E_FAIL = 0x80004005;

        class Image : Skin.IImage
        {
            Bitmap bmp;

            public Image(Stream stream)
            {
                bmp = new Bitmap(stream);
            }

            public uint GetPhysicalDimension(out Size size)
            {
                size = bmp.Size;
                return S_OK;
            }

            public uint GetImageInfo(out ImageInfo info)
            {
                info.Width = (uint)bmp.Width;
                info.Height = (uint)bmp.Height;
                return S_OK;
            }

            public uint SetImageFlags(uint flags) { return E_NOTIMPL; }

            /// <summary>
            /// This stub ignores srcRect and always draws the whole bitmap; the device's
            /// IImage::Draw draws only the part that a non-null srcRect selects.
            /// </summary>
            public uint Draw(IntPtr hdc, ref Rectangle dstRect, Rectangle[] srcRect)
            {
                using (Graphics g = Graphics.FromHdc(hdc))
                    g.DrawImage(bmp, Rectangle.FromLTRB(dstRect.X, dstRect.Y, dstRect.Width, dstRect.Height));
                return S_OK;
            }

            public uint PushIntoSink() { return E_NOTIMPL; }

            public uint GetThumbnail(uint thumbWidth, uint thumbHeight, out Skin.IImage thumbImage)
            {
                thumbImage = null;
                return E_NOTIMPL;
            }

        }

        public uint CreateImageFromFile(string filename, out Skin.IImage image)
        {
            image = null;
            try
            {
                using (FileStream fs = File.OpenRead(filename))
                    image = new Image(fs);
                return S_OK;
            }
            catch (Exception)
            {
                return E_FAIL;
            }
        }

        /// <summary>
        /// The disposal flag is ignored here, and the bytes are read straight from the caller's
        /// array.
        /// </summary>
        public uint CreateImageFromBuffer(byte[] buffer, uint size, Skin.BufferDisposalFlag disposalFlag, out Skin.IImage image)
        {
            image = new Image(new MemoryStream(buffer, 0, (int)size));
            return S_OK;
        }

        public uint CreateImageFromStream() { return E_NOTIMPL; }
        public uint CreateNewBitmap() { return E_NOTIMPL; }
        public uint CreateBitmapFromImage() { return E_NOTIMPL; }
        public uint CreateBitmapFromBuffer() { return E_NOTIMPL; }
        public uint CreateImageDecoder() { return E_NOTIMPL; }
        public uint CreateImageEncoderToStream() { return E_NOTIMPL; }
        public uint CreateImageEncoderToFile() { return E_NOTIMPL; }
        public uint GetInstalledDecoders() { return E_NOTIMPL; }
        public uint GetInstalledEncoders() { return E_NOTIMPL; }
        public uint InstallImageCodec() { return E_NOTIMPL; }
        public uint UninstallImageCodec() { return E_NOTIMPL; }
    }
}
