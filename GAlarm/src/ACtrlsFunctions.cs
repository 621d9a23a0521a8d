/*
 * Shrinks a font until word-wrapped text fits a label's height, using a helper that simulates word
 * wrapping with Graphics.MeasureString and adds one line height per wrapped line. GetFontSize
 * makes a new Graphics from AControl.Owner on each pass and passes it to GetTextHeight, which
 * disposes it by default.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace GAlarm
{
  public class ACtrlsFunctions
  {
    public static Font GetFontSize(Size lblSize, string lblText, Font font)
    {
      Font fnt = font;
      if (AControl.Owner != null)
      {
        float fsize = fnt.Size;
        int h = lblSize.Height * 2;
        // h starts at twice the height so the loop runs at least once. Each pass measures at the
        // current size and drops one point while the text is too tall, stopping at 4 points.
        // Intermediate fonts are disposed, but the caller's font is kept.
        while (h > lblSize.Height && fsize > 4)
        {
          Font prev = fnt;
          fnt = new Font(fnt.Name, fsize, fnt.Style);
          if (prev != font)
            prev.Dispose();
          h = GetTextHeight(AControl.Owner.CreateGraphics(), lblText, fnt, lblSize.Width);
          if (h > lblSize.Height)
            fsize--;
        }
      }
      return fnt;
    }

    public static int GetTextHeight(Graphics g, string text, Font font, int width)
    {
      return GetTextHeight(g, text, font, width, true);
    }

    public static int GetTextHeight(Graphics g, string text, Font font, int width, bool Dispose)
    {
      try {
        bool wasspace = true;
        int hh = (int)g.MeasureString("A", font).Height;
        int h = 0;
        string s = "";
        // Putting spaces around each CRLF makes it a token of its own, so the loop can treat it as
        // a forced line break.
        string[] S = text.Replace("\r\n", " \r\n ").Split(' ');
        for (int i = 0; i < S.Length; i++) {
          s += S[i] + " ";
          SizeF size = g.MeasureString(s.TrimEnd(new char[]{}), font);
          if (S[i] == "\r\n" || size.Width > width)
          {
            // A word that overflowed is retried on the new line unless it was already alone there,
            // so a word wider than width cannot loop forever.
            if (S[i] != "\r\n" && !wasspace)
              i--;
            s = string.Empty;
            wasspace = true;
            h += hh;
          } else {
            wasspace = false;
          }
        }
        // Adds the last, partly filled line: text that wraps twice gives three line heights.
        h += hh;
        return h;
      }
      catch
      {
        return 0;
      }
      finally {
        try {
          if (Dispose)
            g.Dispose();
        }
        catch { }
      }
    }
  }
}
