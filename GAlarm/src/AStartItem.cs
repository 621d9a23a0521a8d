/*
 * Builds the alarm list page. pStart.Position rebuilds its single sub-page from Owner.AlarmsList,
 * with the title and the menu as sticky controls and one AStartItem row per alarm in the scrolling
 * area. Each row reads its two text lines once, when it is built, and draws only text and a
 * checkbox. A tap stores the row in the static Selected, which all rows share, and redraws the
 * owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GAlarm
{
  // A row of the alarm list: description and time, days (or date) below, and whether it is
  // active. A tap selects it for the menu's Edit, Test and Del.
  public class AStartItem : AControl
  {
    public static AStartItem Selected;
    public Alarm Alarm;
    // the time and the days (or date) that AlarmWriter stored for the alarm
    private string[] Lines;

    private static Font Big = new Font("Tahoma", 10, FontStyle.Bold);
    private static Font Small = new Font("Tahoma", 8, FontStyle.Regular);
    private static Brush Inactive = new SolidBrush(System.Drawing.Color.FromArgb(100, 100, 100));
    private static Brush SelectedColor = new SolidBrush(System.Drawing.Color.FromArgb(200, 200, 200));
    private static Bitmap ChkTrue, ChkFalse;

    public AStartItem(Alarm alarm)
    {
      Alarm = alarm;
      Lines = new string[] { Functions.GetAlReg(alarm.ID, "PluginAlarmLine", ""), Functions.GetAlReg(alarm.ID, "PluginSecondLine", "") };
      Height = 50;
      // The first row built loads the checkbox images, and every row then shares them. Row Dispose
      // leaves them alone, so rebuilding the list keeps them.
      if (ChkTrue == null)
      {
        ChkTrue = ASkin.PNGFromFile(@"common\checkbox_true", AScale.Scale(20), AScale.Scale(20));
        ChkFalse = ASkin.PNGFromFile(@"common\checkbox_false", AScale.Scale(20), AScale.Scale(20));
      }
      MouseUp += new MouseUpHandler(AStartItem_MouseUp);
    }

    void AStartItem_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      Selected = this;
      Owner.DoInvalidate();
    }

    public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
    {
    }

    public override void DrawText(Graphics Gfx, Point TopLeft)
    {
      Rectangle r = SRectangle(TopLeft);
      // The highlight is filled before the text so the text draws over it.
      if (Selected == this)
        Gfx.FillRectangle(SelectedColor, r);
      Brush b = Alarm.Active ? ASkin.ForeColor : Inactive;
      StringFormat right = new StringFormat();
      right.Alignment = StringAlignment.Far;
      // On a 240-wide grid, the description spans 7 to 157, the right-aligned time 157 to 207, and
      // the checkbox starts at 213.
      Gfx.DrawString(Alarm.Description, Big, b, new Rectangle(r.X + AScale.Scale(7), r.Y + AScale.Scale(5), r.Width - AScale.Scale(90), AScale.Scale(20)));
      Gfx.DrawString(Lines[0], Big, b, new Rectangle(r.Right - AScale.Scale(83), r.Y + AScale.Scale(5), AScale.Scale(50), AScale.Scale(20)), right);
      right.Dispose();
      Gfx.DrawString(Lines[1], Small, b, new Rectangle(r.X + AScale.Scale(7), r.Y + AScale.Scale(27), r.Width - AScale.Scale(40), AScale.Scale(18)));
      Bitmap chk = Alarm.Active ? ChkTrue : ChkFalse;
      if (chk != null)
        Gfx.DrawImage(chk, r.Right - AScale.Scale(27), r.Y + AScale.Scale(15));
    }

    public override void Dispose()
    {
      if (Selected == this)
        Selected = null;
    }
  }

  // The alarm list, under a title and above the menu.
  class pStart : APage
  {
    ASubPage sStart = new ASubPage();
    ALabel lblTitle = new ALabel();

    public pStart()
    {
      Name = "pStart";
      sStart.Name = "sStart";
      SubPages.Add(sStart);
      lblTitle.Text = "G-Alarm";
      lblTitle.HAlign = TextHAlignment.Center;
    }

    public override void Position()
    {
      // The old rows are disposed before clearing, so a selected row resets Selected and does not
      // outlive the list.
      for (int i = 0; i < sStart.Movable.Count; i++)
        sStart.Movable.List[i].Dispose();
      sStart.Movable.Clear();
      sStart.Sticky.Clear();
      // The scrolling area starts under the title and leaves 35 units for the menu. For example,
      // with a height of 320 and top at 25, it is 260 high.
      int top = Variables.ShowFlightMode ? 40 : 25;
      sStart.MovableRect = new Rectangle(0, top, AScale.FullWidth, AScale.FullHeight - top - 35);
      sStart.ItemHeight = AScale.Scale(50);
      lblTitle.Rectangle = new Rectangle(0, 0, AScale.FullWidth, top);
      sStart.Sticky.Add(lblTitle);
      foreach (Alarm al in Owner.AlarmsList)
      {
        AStartItem item = new AStartItem(al);
        item.Rectangle = new Rectangle(0, sStart.GetNextMovableY, AScale.FullWidth, 50);
        sStart.Movable.Add(item);
      }
      // The menu is pinned to the bottom edge by its own height.
      Owner.mnuMenu.Rectangle = new Rectangle(0, AScale.FullHeight - Owner.mnuMenu.Height, AScale.FullWidth, Owner.mnuMenu.Height);
      sStart.Sticky.Add(Owner.mnuMenu);
    }
  }
}
