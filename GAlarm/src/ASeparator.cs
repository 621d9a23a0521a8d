/*
 * Draws a horizontal separator line from a skin image shared by all instances. When it has text,
 * it paints a background-coloured gap in the line where a label can sit. The text width is
 * measured once in the constructor through the owner's Graphics, so AControl.Owner must be set
 * before an instance is created.
 */
using System;
using System.Drawing;

namespace GAlarm
{
  public class ASeparator : AControl
  {
    private static Font Font = new Font("Tahoma", 10, FontStyle.Regular);
    private static Bitmap Image = null;
    private int TextLength;
    private string Text = "";

    public ASeparator(string _Text)
    {
      Text = _Text;
      if (Text.Length > 0) {
        using (Graphics g = AControl.Owner.CreateGraphics()) {
          TextLength = (int)g.MeasureString(Text, Font).Width;
        }
      }
      // Loaded by the first instance and reused by later ones.
      if (Image == null)
        Image = ASkin.PNGFromFile("controls\\separator", AScale.DFullWidth, 2);
    }

    public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
    {
    }

    public override void DrawText(Graphics Gfx, Point TopLeft)
    {
      if (Image == null) return;
      Gfx.DrawImage(Image,
        new Rectangle(DLeft + TopLeft.X,
                      DTop + TopLeft.Y + DHeight/2 - AScale.Scale(2),
                      DWidth, 2),
        new Rectangle(0, 0, Image.Width, Image.Height),
        GraphicsUnit.Pixel);

      if (TextLength > 0) {
        // The gap starts 7 scaled pixels in and is one pixel wider than the text on each side.
        using (SolidBrush Brush = new SolidBrush(ASkin.BGColor)) {
          Gfx.FillRectangle(Brush,
            new Rectangle(DLeft + TopLeft.X + AScale.Scale(7) - 1,
                        DTop + TopLeft.Y + DHeight / 2 - AScale.Scale(2),
                        TextLength + 2, 2));
        }
      }
      
    }

    public override void Dispose()
    {
    }
  }
}
