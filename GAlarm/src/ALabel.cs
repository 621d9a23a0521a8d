/*
 * Draws one string with a chosen font, brush and alignment into the control's scrolled
 * device-pixel bounds. It owns no bitmaps, so Dispose does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GAlarm
{
	public class ALabel : AControl
	{
		#region Public Data
		public string Text = "";
		public Font Font = new Font("Tahoma", 10, FontStyle.Regular);
		public Brush Color = ASkin.ForeColor;
		#endregion

		#region Private data
		/// <summary>
		/// Left at StringFormat defaults until VAlign or HAlign is set, so text starts at the top
		/// left, unlike AButton, which centres it.
		/// </summary>
		private StringFormat sf = new StringFormat();
		#endregion

		#region Constructor
		public ALabel()
		{
		}
		#endregion
		#region Alignment
		/// <summary>
		/// Write-only; a value outside the three cases leaves LineAlignment unchanged.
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

		#endregion
		#region Paint
		public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
		{
		}
		/// <summary>
		/// Unlike AButton, this makes no empty-text check before drawing.
		/// </summary>
		public override void DrawText(Graphics Gfx, Point TopLeft)
		{
			Gfx.DrawString(Text, Font, Color, SRectangle(TopLeft), sf);
		}
		public override void Dispose()
		{
		}
		#endregion
	}
}
