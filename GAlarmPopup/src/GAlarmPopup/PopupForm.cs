/*
 * Shows one alarm, looked up by id, in a small skinned window with its description, two plugin
 * text lines, an Active checkbox and OK/Cancel picture buttons. The constructor first loads
 * options, language, cache directory, scale ratio and time format into the shared Variables,
 * because the label, scaling and skin calls after it read them. Toggling the checkbox changes only
 * local state. OK writes the change through AlarmWriter and triggers a reload only if it differs
 * from the stored value, while Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace GAlarm
{
  // The popup of one alarm: its description, time and days, an Active checkbox, OK and Cancel.
  class PopupForm : Form
  {
    private Alarm nAlarm;
    private ChkBox chkActive;
    private PictureBox pictActive = new PictureBox();
    private PictureBox pictOK = new PictureBox();
    private PictureBox pictCancel = new PictureBox();

    public PopupForm(long id)
    {
      Functions.LoadOptions();
      Functions.LoadLanguage();
      Functions.GetCacheDir();
      Variables.RatRat = Functions.RationalRatio();
      // Removes the seconds part from the culture's long time pattern, for example turning
      // "HH:mm:ss" into "HH:mm".
      Variables.TimeFormat = CultureInfo.CurrentUICulture.DateTimeFormat.LongTimePattern.Replace(":ss", string.Empty).Replace(".ss", string.Empty);
      nAlarm = Functions.GetAlarm(id);
      chkActive = new ChkBox(nAlarm.Active);

      Text = "G-Alarm";
      BackColor = Variables.BGColor;
      ForeColor = Variables.FGColor;
      ClientSize = new Size(Functions.ScX(240), Functions.ScY(200));
      StartPosition = FormStartPosition.Manual;

      AddLabel(nAlarm.Description, 10, 9);
      AddLabel(Functions.GetAlReg(id, "PluginAlarmLine", ""), 40, 20);
      AddLabel(Functions.GetAlReg(id, "PluginSecondLine", ""), 80, 9);
      // Moves the label right, past the 24-wide checkbox image that starts at x = 10.
      AddLabel("Active", 115, 9).Left = Functions.ScX(40);

      Skin.LoadImage(ref Skin.SChkBox, Functions.ScX(24), Functions.ScY(24), 100);
      AddPicture(pictActive, new Rectangle(10, 115, 24, 24));
      Skin.SetChk(ref pictActive, chkActive);
      pictActive.Click += delegate { chkActive.Checked = !chkActive.Checked; Skin.SetChk(ref pictActive, chkActive); };

      // AddPicture returns the scaled on-screen bounds, so the button images are rendered at their
      // displayed size; the null backdrop makes them sit on BGColor.
      Skin.LoadImage(ref Skin.OK, AddPicture(pictOK, new Rectangle(10, 160, 105, 30)), "browser\\ok", 100, null);
      Skin.SetGraphic(ref pictOK, Skin.OK.Normal);
      pictOK.Click += delegate
      {
        if (chkActive.Checked != nAlarm.Active)
        {
          // ActivateDeactivate is called without the new value, so it is called only when the
          // checkbox differs from the stored state.
          AlarmWriter.ActivateDeactivate(id);
          Functions.ProcReload();
        }
        Close();
      };

      Skin.LoadImage(ref Skin.Cancel, AddPicture(pictCancel, new Rectangle(125, 160, 105, 30)), "browser\\cancel", 100, null);
      Skin.SetGraphic(ref pictCancel, Skin.Cancel.Normal);
      pictCancel.Click += delegate { Close(); };
    }

    private Label AddLabel(string text, int top, float size)
    {
      Label l = new Label();
      l.Text = text;
      l.Font = new Font(FontFamily.GenericSansSerif, size, FontStyle.Regular);
      l.TextAlign = ContentAlignment.MiddleLeft;
      // Positions are logical units scaled by ScX/ScY. Fonts larger than 10 points get a 36-high
      // box and the rest get 24, so the 10-point description gets 24.
      l.Bounds = new Rectangle(Functions.ScX(10), Functions.ScY(top), Functions.ScX(220), Functions.ScY(size > 10 ? 36 : 24));
      Controls.Add(l);
      return l;
    }

    private Rectangle AddPicture(PictureBox p, Rectangle logical)
    {
      // Scales the logical rectangle to screen pixels and stretches images to fit it.
      p.Bounds = new Rectangle(Functions.ScX(logical.X), Functions.ScY(logical.Y), Functions.ScX(logical.Width), Functions.ScY(logical.Height));
      p.SizeMode = PictureBoxSizeMode.StretchImage;
      Controls.Add(p);
      return p.Bounds;
    }
  }
}
