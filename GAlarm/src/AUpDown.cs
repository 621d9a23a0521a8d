/*
 * A numeric spinner with down and up buttons that raises ValueChanged with -Step or +Step and
 * repeats while a button is held. A press fires once at once and starts a 600 ms timer. Each tick
 * shortens the interval, so the repeat speeds up until mouse-up or Pressed = false stops the
 * timer. DownRect and UpRect are set in DrawText, so they are empty until the control has been
 * drawn. The four button images are static and loaded once for all instances.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GAlarm
{
  public class AUpDown : AControl
  {
    #region declarations
    int minValue = 0;
    public delegate void GotFocusHandler(object sender);
    public delegate void LostFocusHandler(object sender);
    int ivalue;
    public int Step = 1;
    int maxValue = 100;
    public event UpDownChangedHandler ValueChanged;
    public bool focused = false;
    public bool PressedDown = false;
    public bool PressedUp = false;
    bool pressed = false;
    Timer tmrUpDown = new Timer();
    Rectangle DownRect;
    Rectangle UpRect;
    public static Bitmap ImgDown = null;
    public static Bitmap ImgDown_p = null;
    public static Bitmap ImgUp = null;
    public static Bitmap ImgUp_p = null;
    bool movable;

    #endregion
    /// <summary>
    /// True while either button is held. Setting it writes all three press flags and, when false,
    /// stops the repeat timer.
    /// </summary>
    public bool Pressed
    {
      get
      {
        if (PressedDown || PressedUp)
          return true;
        return false;
      }
      set {
        PressedDown = value;
        PressedUp = value;
        pressed = value;
        if(!value)
          tmrUpDown.Enabled = false;
      }
    }
    public event GotFocusHandler GotFocus;
    public event LostFocusHandler LostFocus;

    #region constructor / destructor

    public AUpDown()
    {
      if (ImgDown == null)
        ImgDown = ASkin.PNGFromFile("common\\down", AScale.Scale(43), AScale.Scale(36));
      if (ImgDown_p == null)
        ImgDown_p = ASkin.PNGFromFile("common\\down_p", AScale.Scale(43), AScale.Scale(36));
      if(ImgUp == null)
        ImgUp = ASkin.PNGFromFile("common\\up", AScale.Scale(43), AScale.Scale(36));
      if(ImgUp_p == null)
        ImgUp_p = ASkin.PNGFromFile("common\\up_p", AScale.Scale(43), AScale.Scale(36));
      this.MouseDown += new MouseDownHandler(this.CNumeric_MouseDown);
      this.MouseUp += new MouseUpHandler(this.CNumeric_MouseUp);
      tmrUpDown.Interval = 600;
      tmrUpDown.Tick += new EventHandler(this.tmrUpDown_Tick);
      this.Width = 94;
      this.Height = 44;
    }

    private void tmrUpDown_Tick(object sender, EventArgs e)
    {
      // First tick: 600 - 7 = 593, capped to 100. Later ticks run at 93, 86, and so on, down to
      // the 20 ms floor.
      tmrUpDown.Interval -= 7;
      if (tmrUpDown.Interval < 20)
        tmrUpDown.Interval = 20;
      if (tmrUpDown.Interval > 100)
        tmrUpDown.Interval = 100;
      if (this.PressedUp && this.ValueChanged != null)
        this.ValueChanged(this, Step);
      else if (this.PressedDown && this.ValueChanged != null)
        this.ValueChanged(this, Step * -1);
      // Stops the timer once neither button is held.
      if (!PressedDown && !PressedUp)
        tmrUpDown.Enabled = false;
    }
    #endregion
    #region events
    void CNumeric_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      movable = Movable;
      PressedUp = false;
      PressedDown = false;
      tmrUpDown.Enabled = false;
      AControl.Owner.Invalidate();
    }

    void CNumeric_MouseDown(object sender, MouseEventArgs e, bool Movable)
    {
      movable = Movable;
      // A 1x1 rectangle at the pointer, used to hit-test the press against the button rectangles.
      Rectangle ptR = new Rectangle(e.X, e.Y, 1, 1);
      if (ptR.IntersectsWith(DownRect))
      {
        if (this.ValueChanged != null)
          this.ValueChanged(this, Step * -1);
        PressedDown = true;
      }
      else if (ptR.IntersectsWith(UpRect))
      {
        PressedUp = true;
        if (this.ValueChanged != null)
          this.ValueChanged(this, Step);
      }
      // The timer starts even if no button was hit; its first tick then finds nothing held and
      // stops itself.
      tmrUpDown.Interval = 600;
      tmrUpDown.Enabled = true;
    }
    #endregion

    #region drawing
    public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
    {

    }

    public override void DrawText(Graphics Gfx, Point TopLeft)
    {
      // Hit rectangles are relative to the control: down sits at the left, up 47 scaled pixels in
      // from the right edge, each 43 by 36.
      DownRect = new Rectangle(AScale.Scale(4), AScale.Scale(1), AScale.Scale(43), AScale.Scale(36));
      UpRect = new Rectangle(DWidth - AScale.Scale(47), AScale.Scale(1), AScale.Scale(43), AScale.Scale(36));

      // The pressed image is used only while held and loaded; otherwise the normal one is drawn.
      if (!PressedDown || ImgDown_p == null) {
        Gfx.DrawImage(ImgDown,
          DLeft + DownRect.Left + TopLeft.X, DTop + DownRect.Top + TopLeft.Y);
      } else if (PressedDown && ImgDown_p != null) {
        Gfx.DrawImage(ImgDown_p,
          DLeft + DownRect.Left + TopLeft.X, DTop + DownRect.Top + TopLeft.Y);
      }

      if (!PressedUp || ImgUp_p == null) {
        Gfx.DrawImage(ImgUp,
          DLeft + UpRect.Left + TopLeft.X, DTop + UpRect.Top + TopLeft.Y);
      }else if (PressedUp && ImgUp_p != null) {
        Gfx.DrawImage(ImgUp_p,
          DLeft + UpRect.Left + TopLeft.X, DTop + UpRect.Top + TopLeft.Y);
      }
      return;
    }

    public override void Dispose()
    {
      // Only stops the timer; the shared static images stay loaded.
      tmrUpDown.Enabled = false;
    }
    #endregion
  }
}
