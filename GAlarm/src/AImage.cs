/*
 * Paints one owned bitmap at the control's scrolled position and frees it on Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GAlarm
{
	public class AImage : AControl
	{
		#region Public Data
		public Bitmap Image;
		#endregion

		#region Paint
		public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
		{
		}

		public override void DrawText(Graphics Gfx, Point TopLeft)
		{
			// A bitmap whose size differs from the device-pixel bounds is stretched to fit; one
			// that matches is drawn at its own size.
			if (Image != null)
				if (Image.Width != DWidth || Image.Height != DHeight)
					Gfx.DrawImage(Image, SRectangle(TopLeft), new Rectangle(0, 0, Image.Width, Image.Height), GraphicsUnit.Pixel);
				else
					Gfx.DrawImage(Image, DLeft + TopLeft.X, DTop + TopLeft.Y);
		}
		public override void Dispose()
		{
			if (Image != null)
			{
				Image.Dispose();
				Image = null;
			}
		}
		#endregion
	}
}
