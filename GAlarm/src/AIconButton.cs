/*
 * Draws a skinned 240 by 50 button with an icon at its left and one or two lines of text beside
 * it. The normal and pressed backgrounds are static bitmaps, loaded by the first constructor and
 * shared by every instance. Setting Icon bakes the icon over a patch of each background into
 * per-instance bitmaps, and DrawText picks between them by Pressed. Dispose releases only the
 * per-instance icon bitmaps.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GAlarm;
using IImage = GAlarm.Skin.IImage;

namespace GAlarm
{
	public class AIconButton : AControl
	{
		#region Static
		public static Brush Color = ASkin.ForeColor;

		private static Bitmap Image;
		private static Bitmap ImagePressed;
		#endregion

		#region Private data
		private Bitmap BIcon;
		private Bitmap BIconPressed;
		#endregion

		#region Public Data
		/// <summary>
		/// Write-only; it builds nothing unless a constructor has already loaded the backgrounds.
		/// Each assignment replaces the previous icon bitmaps.
		/// </summary>
		public IImage Icon
		{
			set
			{
				if (Image == null)
					return;

				if (BIcon != null)
				{
					BIcon.Dispose();
					BIcon = null;
				}
				// The icon area is 40 by 40 logical units, placed at offset 5,5 inside the button.
				int w = AScale.Scale(40);
				int h = AScale.Scale(40);

				BIcon = ABitmap.Bmp(w, h);
				if (BIcon != null)
				{
					using (Graphics Gfx = Graphics.FromImage(BIcon))
					{
						// The background patch under the icon is copied first, so the icon lands
						// on the button's own pixels rather than on an empty bitmap.
						Gfx.DrawImage(Image, new Rectangle(0, 0, w, h), new Rectangle(AScale.Scale(5), AScale.Scale(5), w, h), GraphicsUnit.Pixel);
						IntPtr hdc = Gfx.GetHdc();
						Rectangle src = new Rectangle(0, 0, w, h);
						value.Draw(hdc, ref src, null);
						// The handle is released before the using block disposes the Graphics.
						Gfx.ReleaseHdc(hdc);
					}
				}
				// Without a pressed background only the normal icon is built, and the pressed
				// state then draws no icon.
				if (ImagePressed == null)
					return;

				if (BIconPressed != null)
				{
					BIconPressed.Dispose();
					BIconPressed = null;
				}

				BIconPressed = ABitmap.Bmp(w, h);
				if (BIconPressed != null)
				{
					using (Graphics Gfx = Graphics.FromImage(BIconPressed))
					{
						Gfx.DrawImage(ImagePressed, new Rectangle(0, 0, w, h), new Rectangle(AScale.Scale(5), AScale.Scale(5), w, h), GraphicsUnit.Pixel);
						IntPtr hdc = Gfx.GetHdc();
						Rectangle src = new Rectangle(0, 0, w, h);
						value.Draw(hdc, ref src, null);
						Gfx.ReleaseHdc(hdc);
					}
				}
			}
		}
		public string FirstLine = "";
		public string SecondLine = "";
		public Font Font = new Font("Tahoma", 10, FontStyle.Regular);
		public Font SecondFont = new Font("Tahoma", 9, FontStyle.Regular);
		#endregion

		#region Constructor
		public AIconButton()
		{
			if (Image == null)
				Image = ASkin.PNGFromFile("common\\button", AScale.Scale(240), AScale.Scale(50));
			if (ImagePressed == null)
				ImagePressed = ASkin.PNGFromFile("common\\button_p", AScale.Scale(240), AScale.Scale(50));
			this.Width = 240;
			this.Height = 50;

		}
		#endregion
		#region Paint
		public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
		{
		}
		public override void DrawText(Graphics Gfx, Point TopLeft)
		{
			if (Pressed && ImagePressed != null)
				Gfx.DrawImage(ImagePressed, DLeft + TopLeft.X, DTop + TopLeft.Y);
			else if (!Pressed && Image != null)
				Gfx.DrawImage(Image, DLeft + TopLeft.X, DTop + TopLeft.Y);

			if (Pressed && BIconPressed != null)
				Gfx.DrawImage(BIconPressed, AScale.Scale(5) + DLeft + TopLeft.X, AScale.Scale(5) + DTop + TopLeft.Y);
			else if (!Pressed && BIcon != null)
				Gfx.DrawImage(BIcon, AScale.Scale(5) + DLeft + TopLeft.X, AScale.Scale(5) + DTop + TopLeft.Y);

			if (FirstLine != null && FirstLine.Length > 0)
			{
				Rectangle r = SRectangle(TopLeft);
				r.X += AScale.Scale(52);
				r.Y += AScale.Scale(8);
				// With no second line, the first line drops 10 more units to 18, placing it near
				// the middle of the 50-unit button.
				if (SecondLine == null || SecondLine.Length < 1)
					r.Y += AScale.Scale(10);
				// 52 units are taken on the left for the icon and 7 on the right.
				r.Width -= AScale.Scale(59);
				r.Height = AScale.Scale(20);
				Gfx.DrawString(FirstLine, Font, Color, r);
			}
			if (SecondLine != null && SecondLine.Length > 0)
			{
				Rectangle r = SRectangle(TopLeft);
				r.X += AScale.Scale(52);
				r.Width -= AScale.Scale(59);
				// Starts just below the vertical middle: on a 100-pixel-high button, 52 pixels
				// down.
				r.Y += r.Height / 2 + AScale.Scale(2);
				r.Height = AScale.Scale(16);
				Gfx.DrawString(SecondLine, SecondFont, Color, r);
			}
		}
		public override void Dispose()
		{
			if (BIcon != null)
			{
				BIcon.Dispose();
				BIcon = null;
			}
			if (BIconPressed != null)
			{
				BIconPressed.Dispose();
				BIconPressed = null;
			}
		}
		#endregion
	}
}
