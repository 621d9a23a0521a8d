/*
 * A touch time picker: four corner buttons step the hour and minute, an area left of the lower
 * right button toggles AM/PM, and the time is drawn in a large font between the button images. A
 * press changes the value once right away and starts a timer that keeps repeating the same step
 * faster and faster until release. The mouse handlers set the pressed-button flags, which the
 * timer and DrawText both read. The button bitmaps are static, so every instance shares them, and
 * the first constructor loads them. The hour is kept as 0–23 in _Hour and shown in 12-hour form
 * when the UI culture uses AM/PM.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Globalization;

namespace GAlarm
{
	public class AClock : AControl
	{
		public bool IsBig;
		/// <summary>
		/// A bitmap that failed to load stays null and is then skipped when drawing.
		/// </summary>
		private static Bitmap ClockBG, Lup, LupP, Rup, RupP, Ldo, LdoP, Rdo, RdoP;
		private bool bLup, bRup, bLdo, bRdo, bAMPM;
		System.Windows.Forms.Timer tmrUpDown = new System.Windows.Forms.Timer();

		public AClock()
		{
			this.MouseDown += new MouseDownHandler(AClock_MouseDown);
			this.MouseUp += new MouseUpHandler(AClock_MouseUp);
			// 600 ms is the delay before the first repeat.
			tmrUpDown.Interval = 600;
			tmrUpDown.Tick += new EventHandler(tmrUpDown_Tick);
			if (ClockBG == null)
				ClockBG = ASkin.PNGFromFile("common\\time_bg", AScale.Scale(118), AScale.Scale(90));
			if (Lup == null)
				Lup = ASkin.PNGFromFile("common\\time_lup", AScale.Scale(40), AScale.Scale(45));
			if (LupP == null)
				LupP = ASkin.PNGFromFile("common\\time_lup_p", AScale.Scale(40), AScale.Scale(45));
			if (Rup == null)
				Rup = ASkin.PNGFromFile("common\\time_rup", AScale.Scale(40), AScale.Scale(45));
			if (RupP == null)
				RupP = ASkin.PNGFromFile("common\\time_rup_p", AScale.Scale(40), AScale.Scale(45));
			if (Ldo == null)
				Ldo = ASkin.PNGFromFile("common\\time_ldo", AScale.Scale(40), AScale.Scale(45));
			if (LdoP == null)
				LdoP = ASkin.PNGFromFile("common\\time_ldo_p", AScale.Scale(40), AScale.Scale(45));
			if (Rdo == null)
				Rdo = ASkin.PNGFromFile("common\\time_rdo", AScale.Scale(40), AScale.Scale(45));
			if (RdoP == null)
				RdoP = ASkin.PNGFromFile("common\\time_rdo_p", AScale.Scale(40), AScale.Scale(45));
			this.Width = 198;
			this.Height = 90;
		}

		private void tmrUpDown_Tick(object sender, EventArgs e)
		{
			// Speeds up repeats: 600-7 becomes 593, clamped to 100; later ticks give 93, 86 … 23,
			// then 16 clamps to 20 ms.
			tmrUpDown.Interval -= 7;
			if (tmrUpDown.Interval < 20) tmrUpDown.Interval = 20;
			if (tmrUpDown.Interval > 100) tmrUpDown.Interval = 100;
			if (bRdo) Minute -= 1;
			else if (bRup) Minute += 1;
			else if (bLdo) Hour = _Hour - 1;
			else if (bLup) Hour = _Hour + 1;
			AControl.Owner.Invalidate(SRectangle(frmStart.frmM.CurrentSubpage.MouseMoveTopLeft));
			// && binds tighter than ||, so repeats stop when no step button is held or the control
			// is no longer pressed.
			if (!bRdo && !bRup && !bLdo && !bLup || !Pressed) tmrUpDown.Enabled = false;
		}

		void AClock_MouseDown(object sender, MouseEventArgs e, bool Movable)
		{
			tmrUpDown.Enabled = false;
			// Only the first matching area gets a flag, checked in the order left up, left down,
			// right up, right down, AM/PM.
			bRup = bRdo = bLdo = bLup = bAMPM = false;
			Rectangle r = new Rectangle(e.X, e.Y, 1, 1);
			if (r.IntersectsWith(new Rectangle(0, 0, AScale.Scale(40), AScale.Scale(45))))
				bLup = true;
			else if (r.IntersectsWith(new Rectangle(0, AScale.Scale(45), AScale.Scale(40), AScale.Scale(45))))
				bLdo = true;
			else if (r.IntersectsWith(new Rectangle(DWidth - AScale.Scale(40), 0, AScale.Scale(40), AScale.Scale(45))))
				bRup = true;
			else if (r.IntersectsWith(new Rectangle(DWidth - AScale.Scale(40), AScale.Scale(45), AScale.Scale(40), AScale.Scale(45))))
				bRdo = true;
			else if (r.IntersectsWith(new Rectangle(DWidth - AScale.Scale(80), AScale.Scale(45), AScale.Scale(40), AScale.Scale(45))))
				bAMPM = true;
			if (bRdo) Minute -= 1;
			else if (bRup) Minute += 1;
			else if (bLdo) Hour = _Hour - 1;
			else if (bLup) Hour = _Hour + 1;
			tmrUpDown.Interval = 600;
			// Also starts after an AM/PM press or a miss, but the first tick then finds no step
			// flag and stops.
			tmrUpDown.Enabled = true;
		}

		void AClock_MouseUp(object sender, MouseEventArgs e, bool Movable)
		{
			tmrUpDown.Enabled = false;
			// bAMPM is not cleared, so it is read below to require that the press began on the
			// AM/PM area and that the release lands there too.
			bRup = bRdo = bLdo = bLup = false;
			Rectangle r = new Rectangle(e.X, e.Y, 1, 1);
			if (IsAMPM && bAMPM && r.IntersectsWith(new Rectangle(DWidth - AScale.Scale(80), AScale.Scale(45), AScale.Scale(40), AScale.Scale(45))))
			{
				// Moves 12 hours to flip the half of the day: 15 becomes 3 and 3 becomes 15.
				if (_Hour >= 12) _Hour -= 12; else _Hour += 12;
			}
		}

		/// <summary>
		/// A "t" in the long time pattern marks a 12-hour clock.
		/// </summary>
		private bool IsAMPM { get { string f = CultureInfo.CurrentUICulture.DateTimeFormat.LongTimePattern; return f.Replace("t", "") != f; } }
		public int Hour
		{
			// In 12-hour form 0 shows 12, 13 shows 1 and 12 stays 12.
			get { if (IsAMPM) { if (_Hour > 12) return _Hour - 12; else if (_Hour == 0) return 12; else return _Hour; } else return _Hour; }
			// Wraps through a second set: -1 becomes 23 and 24 becomes 0. Callers step from _Hour,
			// not Hour, because the getter may return the 12-hour value.
			set { _Hour = value; if (_Hour < 0) Hour = 23; if (_Hour > 23) Hour = 0; }
		}

		/// <summary>
		/// The date is fixed and only gives the current hour and minute to format the culture's
		/// designator.
		/// </summary>
		public string AMPM { get { DateTime dt = new DateTime(2009, 10, 23, _Hour, Minute, 0); return dt.ToString("tt"); } }
		public int _Hour = 8;

		private int _Minute;
		/// <summary>
		/// Wraps on its own: 60 becomes 0 and -1 becomes 59, with no carry into the hour.
		/// </summary>
		public int Minute { get { return _Minute; } set { _Minute = value; if (_Minute < 0) Minute = 59; if (_Minute > 59) Minute = 0; } }

		private static Font smlFont = new Font("Tahoma", 12, FontStyle.Regular);
		private static Font bigFont = new Font("Tahoma", 34, FontStyle.Regular);
		private static Brush txtBigColor = ASkin.ForeColor;


		public override void DrawText(Graphics Gfx, Point TopLeft)
		{
			// Once the control is released, the normal button images are drawn.
			if (!Pressed) bRup = bRdo = bLdo = bLup = false;
			Rectangle d = SRectangle(TopLeft);
			if (ClockBG != null) Gfx.DrawImage(ClockBG, d.Left + AScale.Scale(40), d.Top);
			if (bLup && LupP != null) Gfx.DrawImage(LupP, d.Left, d.Top);
			else if (Lup != null) Gfx.DrawImage(Lup, d.Left, d.Top);
			if (bLdo && LdoP != null) Gfx.DrawImage(LdoP, d.Left, d.Top + AScale.Scale(45));
			else if (Ldo != null) Gfx.DrawImage(Ldo, d.Left, d.Top + AScale.Scale(45));
			if (bRup && RupP != null) Gfx.DrawImage(RupP, d.Right - AScale.Scale(40), d.Top);
			else if (Rup != null) Gfx.DrawImage(Rup, d.Right - AScale.Scale(40), d.Top);
			if (bRdo && RdoP != null) Gfx.DrawImage(RdoP, d.Right - AScale.Scale(40), d.Top + AScale.Scale(45));
			else if (Rdo != null) Gfx.DrawImage(Rdo, d.Right - AScale.Scale(40), d.Top + AScale.Scale(45));
			StringFormat LFormat = new StringFormat();
			LFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			LFormat.LineAlignment = StringAlignment.Center;
			LFormat.Alignment = StringAlignment.Far;
			// The hour is right-aligned in a box left of the center and the minute is left-aligned
			// right of it.
			d = new Rectangle(DLeft + TopLeft.X + DWidth / 2 - AScale.Scale(59),
				DTop + TopLeft.Y + DHeight / 2 - AScale.Scale(44), AScale.Scale(49), AScale.Scale(80));
			Gfx.DrawString(Hour.ToString(), bigFont, txtBigColor, d, LFormat);
			d = new Rectangle(DLeft + TopLeft.X + DWidth / 2 + AScale.Scale(9),
				DTop + TopLeft.Y + DHeight / 2 - AScale.Scale(44), AScale.Scale(49), AScale.Scale(80));
			LFormat.Alignment = StringAlignment.Near;
			Gfx.DrawString(Minute.ToString("00"), bigFont, txtBigColor, d, LFormat);

			if (IsAMPM)
			{
				// The AM/PM text is drawn in the minute box, at its lower right corner.
				d.Height += AScale.Scale(2);
				LFormat.Alignment = StringAlignment.Far;
				LFormat.LineAlignment = StringAlignment.Far;
				Gfx.DrawString(AMPM, smlFont, txtBigColor, d, LFormat);
			}
			LFormat.Dispose();
		}

		public override void Dispose() { }

		public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
		{
		}
		public void ClickUp() { bLup = bRup = bLdo = bRdo = false; }
		/// <summary>
		/// Steps once like a timer tick but checks the left flags first; MouseDown sets at most one
		/// flag, so the order then makes no difference.
		/// </summary>
		public void ChangeValue()
		{
			if (bLup) Hour = _Hour + 1;
			else if (bLdo) Hour = _Hour - 1;
			else if (bRup) Minute += 1;
			else if (bRdo) Minute -= 1;
		}
	}
}
