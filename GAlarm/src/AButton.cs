/*
 * Draws a skinned push button: one of three bitmaps chosen by the Disabled and Pressed state,
 * stretched to the control's scrolled bounds, with optional text on top. A StringFormat shared by
 * the alignment setters and DrawText controls where the text sits. All painting happens in
 * DrawText, and Dispose frees the owned bitmaps.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GAlarm
{
	public class AButton : AControl
	{
		#region Public Data
		public Bitmap Image;
		public Bitmap Image_p;
		public Bitmap Image_d;

		public string Text = "";
		public Brush Color = ASkin.ForeColor;
		public Font Font = new Font("Tahoma", 10, FontStyle.Regular);
		#endregion

		#region Private Data
		/// <summary>
		/// The constructor centres it on both axes, so text stays centred unless VAlign or HAlign
		/// is assigned.
		/// </summary>
		private StringFormat sf = new StringFormat();
		#endregion

		/// <summary>
		/// Write-only; each of the three cases maps to a LineAlignment, and any other value leaves
		/// the format unchanged.
		/// </summary>
		public TextVAlignment VAlign
		{
			set
			{
				switch (value)
				{
					case TextVAlignment.Top:
						{
							sf.LineAlignment = StringAlignment.Near;
							break;
						}
					case TextVAlignment.Middle:
						{
							sf.LineAlignment = StringAlignment.Center;
							break;
						}
					case TextVAlignment.Bottom:
						{
							sf.LineAlignment = StringAlignment.Far;
							break;
						}
				}//end switch
			}
		}
		public TextHAlignment HAlign
		{
			set
			{
				switch (value)
				{
					case TextHAlignment.Left:
						{
							sf.Alignment = StringAlignment.Near;
							break;
						}
					case TextHAlignment.Center:
						{
							sf.Alignment = StringAlignment.Center;
							break;
						}
					case TextHAlignment.Right:
						{
							sf.Alignment = StringAlignment.Far;
							break;
						}
				}//end switch
			}
		}

		public AButton()
		{
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
		}


		#region Paint
		/// <summary>
		/// Empty: this control paints everything in DrawText.
		/// </summary>
		public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
		{
		}
		public override void DrawText(Graphics Gfx, Point TopLeft)
		{
			// Disabled wins over pressed, and a missing state bitmap falls back to Image; the
			// chosen bitmap is stretched from its full size onto the scrolled bounds.
			if (Disabled && Image_d != null)
				Gfx.DrawImage(Image_d, SRectangle(TopLeft), new Rectangle(0, 0, Image_d.Width, Image_d.Height), GraphicsUnit.Pixel);
			else if (Pressed && Image_p != null)
				Gfx.DrawImage(Image_p, SRectangle(TopLeft), new Rectangle(0, 0, Image_p.Width, Image_p.Height), GraphicsUnit.Pixel);
			else if (Image != null)
				Gfx.DrawImage(Image, SRectangle(TopLeft), new Rectangle(0, 0, Image.Width, Image.Height), GraphicsUnit.Pixel);

			if (Text != null && Text.Length > 0)
			{
				Rectangle r = SRectangle(TopLeft);
				// Inset by 7 scaled units on each side: X moves right by 7 and the width shrinks
				// by 14.
				r.X += AScale.Scale(7);
				r.Width -= AScale.Scale(14);
				Gfx.DrawString(Text, Font, Color, r, sf);
			}
		}
		/// <summary>
		/// Bitmaps are nulled after disposal, so a later DrawText simply skips the image.
		/// </summary>
		public override void Dispose()
		{
			if (Image != null)
			{
				Image.Dispose();
				Image = null;
			}
			if (Image_p != null)
			{
				Image_p.Dispose();
				Image_p = null;
			}
			if (Image_d != null)
			{
				Image_d.Dispose();
				Image_d = null;
			}
		}
		#endregion
	}
}
