/*
 * Paints a single IImage into the control's device-pixel bounds through a device-context handle,
 * with no text or pressed visuals.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IImage = GAlarm.Skin.IImage;

namespace GAlarm
{
	public class AIButton : AControl
	{
		#region Public Data
		public IImage IImage;
		#endregion

		#region Paint
		public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
		{
			// The third and fourth fields hold the right and bottom edges rather than width and
			// height, as passed to IImage.Draw.
			Rectangle Bounds = new Rectangle(TopLeft.X + DLeft, TopLeft.Y + DTop, TopLeft.X + DRight, TopLeft.Y + DBottom);
			if (IImage != null)
				IImage.Draw(hdc, ref Bounds, null);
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
