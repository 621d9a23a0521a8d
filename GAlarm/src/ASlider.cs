/*
 * Horizontal slider: Value is clamped to Min..Max, MouseMove maps a pointer x onto it in Step
 * increments, and Draw paints an empty track, a filled part proportional to Value/Max, and a
 * thumb. The three skin images are static, loaded once by the first constructor and shared by all
 * sliders.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IImage = GAlarm.Skin.IImage;

namespace GAlarm
{
	public class ASlider : AControl
	{
		#region Events
		public event ValueChangedHandler ValueChanged;
		#endregion

		#region Public Data
		public int Min = 0;
		public int Max = 100;
		public int Step = 1;
		public bool ShowPercent = true;
		#endregion



		#region Data
		private int _Value;
		#endregion
		public int Value
		{
			get
			{
				return _Value;
			}
			// Out-of-range values are clamped rather than rejected, and ValueChanged fires on
			// every assignment, even when the value is unchanged.
			set
			{
				_Value = value;
				if (_Value > Max)
					_Value = Max;
				if (_Value < Min)
					_Value = Min;

				if (ValueChanged != null)
					ValueChanged(this);
			}
		}
		/// <summary>
		/// Usable track in pixels: 9 scaled units are kept free at each end for the thumb.
		/// </summary>
		private int SlideWidth
		{
			get
			{
				return DWidth - AScale.Scale(18);// 14 + 4;
			}
		}
		private int SlideLeft
		{
			get
			{
				return DLeft + AScale.Scale(9);
			}
		}

		#region Static
		private static Bitmap Slide1;
		private static Bitmap Slide2;
		private static IImage Slide3;
		#endregion
		#region Constructor
		public ASlider()
		{
			if (Slide1 == null)
				Slide1 = ASkin.PNGFromFile("controls\\slide1", AScale.Scale(167), AScale.Scale(15));
			if (Slide2 == null)
				Slide2 = ASkin.PNGFromFile("controls\\slide2", AScale.Scale(167), AScale.Scale(15));
			if (Slide3 == null)
				Slide3 = ASkin.IPNGFromFile("controls\\slide3");

			Width = 167;
			Height = 31;
		}
		#endregion
		#region Interaction
		public void MouseMove(MouseEventArgs e)
		{
			int x = e.X - SlideLeft;
			if (x >= SlideWidth)
			{
				Value = Max;
				return;
			}
			if (x <= 0)
			{
				Value = Min;
				return;
			}
			// Scales x against the track and rounds down to a Step multiple: with Max 100,
			// SlideWidth 149 and x 75 this gives 50.3, and Step 5 makes it 50.
			double val = (double)x * (double)Max / (double)(SlideWidth);
			Value = (int)((int)(val / Step) * Step);
		}
		#endregion


		#region Paint
		public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
		{
			if (Slide1 == null || Slide2 == null || Slide3 == null)
				return;

			// At Max the filled image covers the whole track, so the empty one is skipped.
			if (Value < Max)
			{
				Gfx.DrawImage(Slide1, new Rectangle(DLeft + TopLeft.X, DTop + TopLeft.Y + AScale.Scale(8), AScale.Scale(167), AScale.Scale(15)), new Rectangle(0, 0, Slide1.Width, Slide1.Height), GraphicsUnit.Pixel);
			}
			if (Value > Min)
			{
				// Crops the fill to the same fraction of the source as of the control: Value 50 of
				// 100 takes the left half of Slide2 and stretches it over half of DWidth.
				Rectangle src = new Rectangle(0, 0, (int)((double)Value / (double)Max * Slide2.Width + 0.5), Slide2.Height);
				Gfx.DrawImage(Slide2, new Rectangle(DLeft + TopLeft.X, DTop + TopLeft.Y + AScale.Scale(8), (int)((double)Value / (double)Max * DWidth + 0.5), AScale.Scale(15)), src, GraphicsUnit.Pixel);
			}


			// The thumb is centred on the track position, reaching 10 units left and 11 right of
			// it; the third and fourth fields hold the right and bottom edges for IImage.Draw.
			Rectangle dst = new Rectangle(SlideLeft + (int)((double)Value / (double)Max * SlideWidth + 0.5) - AScale.Scale(10) + TopLeft.X, DTop + TopLeft.Y + AScale.Scale(6), SlideLeft + (int)((double)Value / (double)Max * SlideWidth + 0.5) + AScale.Scale(11) + TopLeft.X, DTop + TopLeft.Y + DHeight - AScale.Scale(4));
			Slide3.Draw(hdc, ref dst, null);
		}

		public override void DrawText(Graphics Gfx, Point TopLeft)
		{

		}
		public override void Dispose()
		{
		}
		#endregion

	}
}
