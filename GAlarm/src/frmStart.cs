/*
 * Runs the settings window: the constructor sizes it and calls LoadSkin, which builds the shared
 * page set in the static frmM and fills AlarmsList. Painting goes through a reused back buffer,
 * and mouse input flows from HitTest through ForControl into the controls, with vertical drags
 * scrolling the current subpage instead. Menu handlers move between pages and share state:
 * IsAlarmEditing, alAddAlarm, PlaylistSongs and ChosenProgram are set while navigating and read
 * together by SaveAlarm. After any save or delete, the handlers reload the list and start the
 * background rescheduling thread.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GAlarm
{
  // The settings program's main window: it holds the pages (frmM), draws the current one through
  // a back buffer, hands taps to its controls, scrolls by dragging and runs the bottom menu.
  public class frmStart : Form
  {
    /// <summary>
    /// Static so pages and older forms reach the same page set; LoadSkin replaces it with a new
    /// AForm each time it runs.
    /// </summary>
    public static AForm frmM;
    public AMenu mnuMenu;
    public AButton btnOK, btnCancel;
    public AControl btnCommonSpacer;
    /// <summary>
    /// Replaced as a whole by LoadAlarms, never edited in place here.
    /// </summary>
    public IList AlarmsList = new ArrayList();
    /// <summary>
    /// Decides in SaveAlarm whether the alarm keeps its ID or gets a new one, and is passed on as
    /// NewAlarm to the advanced form.
    /// </summary>
    public bool IsAlarmEditing;
    /// <summary>
    /// The alarm SaveAlarm writes into; Edit reloads it from storage by ID.
    /// </summary>
    public Alarm alAddAlarm = new Alarm();
    /// <summary>
    /// Joined with "|" into the alarm's Playlist when it is saved.
    /// </summary>
    public ArrayList PlaylistSongs = new ArrayList();
    // the program picked through Program, kept apart from alAddAlarm, which a template replaces
    private string ChosenProgram;
    public bool IsClosing;
    /// <summary>
    /// Non-null while a drop-down's item list stands in for the current subpage; the next mouse-up
    /// closes it.
    /// </summary>
    public ADropDown OpenDropDown;

    /// <summary>
    /// Kept between paints and only recreated when the client size changes.
    /// </summary>
    private Bitmap buffer;
    private AControl pressed;
    /// <summary>
    /// pressedMovable tells whether the pressed control's coordinates must be shifted by the scroll
    /// offset; dragging turns true once a move passes the threshold.
    /// </summary>
    private bool pressedMovable, dragging;
    /// <summary>
    /// Where the press began and the scroll offset at that moment; every drag step is measured from
    /// these two.
    /// </summary>
    private Point downPoint, scrollStart;
    private ATextbox focusedTextbox;
    private Timer tmrMenu = new Timer();

    public frmStart()
    {
      AControl.Owner = this;
      Text = "G-Alarm";
      FormBorderStyle = FormBorderStyle.None;
      StartPosition = FormStartPosition.Manual;
      Location = new Point(0, 0);
      ClientSize = new Size(AScale.DFullWidth, AScale.DFullHeight);
      // The menu grows one step each 20 ms tick.
      tmrMenu.Interval = 20;
      tmrMenu.Tick += new EventHandler(tmrMenu_Tick);
      LoadSkin();
    }

    // (Re)loads options, language and skin, and builds the pages anew.
    public void LoadSkin()
    {
      Functions.LoadOptions();
      Functions.LoadLanguage();
      // Drops the seconds from the culture's long time pattern, so "HH:mm:ss" becomes "HH:mm" and
      // "H.mm.ss" becomes "H.mm".
      Variables.TimeFormat = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.LongTimePattern.Replace(":ss", string.Empty).Replace(".ss", string.Empty);
      ASkin.Skin = Variables.Skin;
      // the older forms' pictures
      Functions.LoadImage(ref Variables.CheckTrue, "common\\checkbox_true.png");
      Functions.LoadImage(ref Variables.CheckFalse, "common\\checkbox_false.png");
      Functions.LoadImage(ref Variables.Up, "common\\up.png");
      Functions.LoadImage(ref Variables.Down, "common\\down.png");
      Functions.LoadImage(ref Variables.Left, "common\\left.png");
      Functions.LoadImage(ref Variables.Right, "common\\right.png");
      Functions.LoadImage(ref Variables.Left_s, "common\\left_s.png");
      Functions.LoadImage(ref Variables.Right_s, "common\\right_s.png");
      Functions.LoadImage(ref Variables.OK, "browser\\ok.png");
      Functions.LoadImage(ref Variables.Cancel, "browser\\cancel.png");
      BackColor = ASkin.BGColor;
      // the file browser page is made once (Filebrowser) and stays
      int browser = frmM == null ? -1 : frmM.PageID("pFilebrowser");
      AForm old = frmM;
      frmM = new AForm();
      mnuMenu = new AMenu();
      mnuMenu.Height = 35;
      // OK sits at x 120 and Cancel at x 0, both 120 by 40 in the bottom strip that the spacer
      // spans.
      btnOK = CommonButton("browser\\ok", 120, new MouseUpHandler(btnOK_MouseUp));
      btnCancel = CommonButton("browser\\cancel", 0, new MouseUpHandler(btnCancel_MouseUp));
      btnCommonSpacer = new CSpacer();
      btnCommonSpacer.Rectangle = new Rectangle(0, AScale.FullHeight - 40, AScale.FullWidth, 40);
      // The start page must stay at index 0: ShowPage(0) and the CurPage == 0 checks rely on it.
      frmM.Pages.Add(new pStart());
      frmM.Pages.Add(new pAATemplate());
      frmM.Pages.Add(new pBasicAlarm());
      frmM.Pages.Add(new pBasicOptions());
      if (browser >= 0)
        frmM.Pages.Add(old.Pages.List[browser]);
      // Alarms are loaded before the start page is shown, so it is laid out with the list.
      LoadAlarms();
      ShowPage(0);
      mnuMenu.LoadButtons();
    }

    private AButton CommonButton(string image, int left, MouseUpHandler handler)
    {
      AButton b = new AButton();
      // The pictures are scaled for the device while the rectangle stays in unscaled units.
      b.Image = ASkin.PNGFromFile(image, AScale.Scale(120), AScale.Scale(40));
      b.Image_p = ASkin.PNGFromFile(image + "_p", AScale.Scale(120), AScale.Scale(40));
      b.Rectangle = new Rectangle(left, AScale.FullHeight - 40, 120, 40);
      b.MouseUp += handler;
      return b;
    }

    // Reads the stored alarms (IDs, one subkey each), in the order of their descriptions.
    public void LoadAlarms()
    {
      ArrayList list = new ArrayList();
      // IDs is a comma list; empty entries are skipped, so "3,,5" loads alarms 3 and 5.
      string ids = Functions.GetReg("IDs", "");
      foreach (string id in ids.Split(','))
        if (id.Length > 0)
          list.Add(Functions.GetAlarm(Convert.ToInt64(id)));
      // Sort uses Alarm.CompareTo, which orders by Description.
      list.Sort();
      AlarmsList = list;
      // The old selection pointed into the replaced list, so it is cleared.
      AStartItem.Selected = null;
      // The start page is laid out again only while it is the one shown.
      if (frmM.CurPage == 0)
        frmM.CurrentPage.Position();
    }

    // Reschedules in the background, as GAlarmReload.exe does; Variables.Thread is true until
    // it is done.
    public void StartThread()
    {
      // Variables.Thread is set on the UI thread before the worker starts, so it already reads
      // true when this method returns.
      GAlarmReload.Reload.RetryCount = 0;
      Variables.Thread = true;
      new System.Threading.Thread(delegate()
      {
        // ReloadAlarms is retried at once until a call completes without throwing; there is no
        // pause between tries.
        for (bool done = false; !done; )
          try { GAlarmReload.Reload.ReloadAlarms(); done = true; } catch { }
        Variables.Thread = false;
      }).Start();
    }

    public void ShowPage(int page)
    {
      ShowPage(page, 0);
    }

    public void ShowPage(int page, int subpage)
    {
      frmM.CurPage = page;
      APage p = frmM.CurrentPage;
      // Selects the subpage, lays the page out and resets the scroll to the top before asking for
      // a repaint.
      p.CurSPage = subpage;
      p.Position();
      p.CurrentSubpage.MouseMoveTopLeft = new Point(0, 0);
      DoInvalidate();
    }

    #region Painting
    public void DoInvalidate()
    {
      // Callers on other threads are marshalled to the UI thread with BeginInvoke, and nothing
      // happens if the window has no handle yet or is disposed.
      if (InvokeRequired)
      {
        if (IsHandleCreated && !IsDisposed)
          BeginInvoke(new MethodInvoker(Invalidate));
      }
      else
        Invalidate();
    }

    // opens the menu step by step
    public void DoInvalidateMenu()
    {
      tmrMenu.Enabled = true;
    }

    void tmrMenu_Tick(object sender, EventArgs e)
    {
      // Each tick adds Speed / Ratio to the height, capped at FullHeight; for example, with height
      // 35, Speed 40 and Ratio 2 the next height is 55.
      int height = Math.Min(mnuMenu.FullHeight, mnuMenu.Height + (int)mnuMenu.Speed / AScale.Ratio);
      // The timer stops when the menu is hidden or full height is reached; the tick that reaches
      // full height still applies it.
      if (mnuMenu.Hidden || height >= mnuMenu.FullHeight)
        tmrMenu.Enabled = false;
      if (!mnuMenu.Hidden)
      {
        mnuMenu.Height = height;
        mnuMenu.Top = AScale.FullHeight - height;
      }
      Repaint();
    }

    // While the menu is open over the list, only the menu is drawn again.
    private void Repaint()
    {
      if (frmM.CurPage == 0 && !mnuMenu.Hidden)
        Invalidate(mnuMenu.DRectangle);
      else
        Invalidate();
    }

    /// <summary>
    /// Left empty so the background is not erased before OnPaint, which clears the buffer itself.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      if (buffer == null || buffer.Size != ClientSize)
        buffer = ABitmap.Bmp(ClientSize.Width, ClientSize.Height);
      using (Graphics g = Graphics.FromImage(buffer))
      {
        g.Clear(ASkin.BGColor);
        // The page draws into the buffer with the clip rectangle, and the whole buffer is then
        // copied to the screen.
        frmM.Draw(g, buffer, e.ClipRectangle);
      }
      e.Graphics.DrawImage(buffer, 0, 0);
    }
    #endregion

    #region Taps and drags
    // The control under the point: sticky ones first, then the scrolled ones inside the
    // scrolling area.
    private AControl HitTest(Point p, out bool movable)
    {
      ASubPage sub = frmM.CurrentSubpage;
      movable = false;
      // Sticky controls win over scrolled ones; drop-down backgrounds and fill rectangles are
      // skipped so taps reach what lies under them.
      for (int i = 0; i < sub.Sticky.Count; i++)
      {
        AControl ac = sub.Sticky.List[i];
        if (ac.Visible && !(ac is ADropDown.CBackground || ac is ADropDown.CFillRect) && ac.DRectangle.Contains(p))
          return ac;
      }
      // From here the result counts as movable, even when nothing is found.
      movable = true;
      if (!sub.DMovableRect.Contains(p))
        return null;
      for (int i = 0; i < sub.Movable.Count; i++)
      {
        AControl ac = sub.Movable.List[i];
        // Scrolled controls are tested at their shifted position, SRectangle offset by the current
        // scroll.
        if (ac.Visible && ac.SRectangle(sub.MouseMoveTopLeft).Contains(p))
          return ac;
      }
      return null;
    }

    private MouseEventArgs ForControl(MouseEventArgs e, bool movable)
    {
      // Shifts the point into content coordinates: a tap at y 200 with a scroll offset of -150
      // reaches a movable control as y 350.
      Point tl = movable ? frmM.CurrentSubpage.MouseMoveTopLeft : new Point(0, 0);
      return new MouseEventArgs(e.Button, e.Clicks, e.X - tl.X, e.Y - tl.Y, e.Delta);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      downPoint = e.Location;
      scrollStart = frmM.CurrentSubpage.MouseMoveTopLeft;
      dragging = false;
      pressed = HitTest(e.Location, out pressedMovable);
      // A press anywhere but the focused text box takes focus away from it.
      if (focusedTextbox != null && pressed != focusedTextbox)
        focusedTextbox.Focused = false;
      if (pressed != null)
        pressed.OnMouseDown(ForControl(e, pressedMovable), pressedMovable);
      Repaint();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      if (e.Button == MouseButtons.None)
        return;
      // Sliders take every move for themselves, so the page never scrolls while one is held.
      if (pressed is ASlider)
      {
        ((ASlider)pressed).MouseMove(ForControl(e, pressedMovable));
        Repaint();
        return;
      }
      // A drag starts only after the finger moves more than 5 scaled pixels vertically; after
      // that, every move scrolls.
      if (!dragging && Math.Abs(e.Y - downPoint.Y) <= AScale.Scale(5))
        return;
      ASubPage sub = frmM.CurrentSubpage;
      // Presses that began outside the scrolling area never scroll.
      if (!dragging && !sub.DMovableRect.Contains(downPoint))
        return;
      dragging = true;
      // The pressed control is released so the drag is not also taken as a tap.
      if (pressed != null)
        pressed.Pressed = false;
      // Clamps the offset between lowest and 0: with the area bottom at 400 and the content ending
      // at 700, lowest is -300, so a pull to -350 stops at -300; when content fits, lowest is 0.
      int lowest = Math.Min(0, sub.DMovableRect.Bottom - sub.DGetNextMovableY);
      sub.MouseMoveTopLeft = new Point(0, Math.Max(lowest, Math.Min(0, scrollStart.Y + e.Y - downPoint.Y)));
      Repaint();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
      AControl ac = pressed;
      pressed = null;
      if (OpenDropDown != null)
      {
        // While a drop-down is open, any release closes it, choosing an item only when an item was
        // tapped without dragging.
        CloseDropDown(dragging ? null : ac as ADropDown.CDropDownItem);
      }
      else if (ac != null && !dragging)
      {
        // Only an undragged press becomes a tap; after a drag the control just loses its pressed
        // look.
        ac.OnMouseUp(ForControl(e, pressedMovable), pressedMovable);
      }
      else if (ac != null)
      {
        ac.Pressed = false;
      }
      dragging = false;
      Repaint();
    }
    #endregion

    #region Drop-downs and text boxes
    public void CDropDown_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      ADropDown dd = (ADropDown)sender;
      // A copy of the current frame becomes the drop-down's background.
      dd.Background = ABitmap.Bmp(buffer);
      dd.SubTemp = frmM.CurrentSubpage;
      // The subpage and its scroll offset are saved so CloseDropDown can restore both.
      ADropDown.MemMMT = frmM.CurrentSubpage.MouseMoveTopLeft.Y;
      OpenDropDown = dd;
      frmM.CurrentSubpage = dd.CreateSubpage();
      DoInvalidate();
    }

    private void CloseDropDown(ADropDown.CDropDownItem item)
    {
      ADropDown dd = OpenDropDown;
      OpenDropDown = null;
      // The saved subpage comes back before the item is applied, so SelectedIndex is set on the
      // restored drop-down.
      frmM.CurrentSubpage = dd.SubTemp;
      frmM.CurrentSubpage.MouseMoveTopLeft = new Point(0, ADropDown.MemMMT);
      if (item != null)
        dd.SelectedIndex = dd.Items.IndexOf(item);
    }

    public void CTextbox_MouseDown(object sender, MouseEventArgs e, bool Movable)
    {
      ((ATextbox)sender).Focused = true;
    }

    public void CTextbox_GotFocus(object sender)
    {
      focusedTextbox = (ATextbox)sender;
      // The native TextBox is added as a real child control while focused so it receives keyboard
      // input.
      Controls.Add(focusedTextbox.TextBox);
      focusedTextbox.TextBox.Focus();
    }

    public void CTextbox_LostFocus(object sender)
    {
      ATextbox tb = (ATextbox)sender;
      // Its text is copied back before the native box is removed from the window.
      tb.Text = tb.TextBox.Text;
      Controls.Remove(tb.TextBox);
      focusedTextbox = null;
    }
    #endregion

    #region Menu
    public void btnExit_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      IsClosing = true;
      Close();
    }

    private APage Page(string name)
    {
      return frmM.Pages.List[frmM.PageID(name)];
    }

    // Shows the page, filled anew.
    private void ShowNew(string name)
    {
      // Load runs before the page is shown, so it appears filled anew.
      Page(name).Load();
      ShowPage(frmM.PageID(name));
    }

    private Alarm SelectedAlarm()
    {
      return AStartItem.Selected == null ? null : AStartItem.Selected.Alarm;
    }

    // Add: a template first, then the alarm page
    public void btnAddAdd_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      IsAlarmEditing = false;
      // A new alarm starts with no program picked.
      ChosenProgram = null;
      ShowNew("pAATemplate");
    }

    public void btnAddQuick_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      frmQuickAlarm f = new frmQuickAlarm();
      f.MyMother(this);
      f.ShowDialog();
    }

    // Program: an alarm that starts the program chosen in the file browser
    public void btnAddProg_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      Filebrowser.Show(new pFilebrowser.Delegate(ProgramChosen), new string[] { "exe" }, false, false, false, "");
    }

    void ProgramChosen(string[] Files)
    {
      // An empty choice leads back to the start page.
      if (Files.Length == 0)
      {
        ShowPage(0);
        return;
      }
      IsAlarmEditing = false;
      ShowNew("pBasicAlarm");
      // Set after ShowNew, so loading the page cannot clear it; SaveAlarm applies it.
      ChosenProgram = Files[0];
    }

    public void btnEditEdit_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      if (SelectedAlarm() == null)
        return;
      IsAlarmEditing = true;
      ChosenProgram = null;
      // The alarm is read again from storage, so editing starts from stored values.
      alAddAlarm = Functions.GetAlarm(SelectedAlarm().ID);
      ShowNew("pBasicAlarm");
    }

    // Test: rings the alarm in test mode
    public void btnEditPlay_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      // The screen executable in the startup folder gets the alarm's ID and "test" as arguments.
      if (SelectedAlarm() != null)
        Process.Start(System.IO.Path.Combine(Functions.StartupPath, "GAlarmScreen.exe"), SelectedAlarm().ID + " test");
    }

    public void btnEditDel_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      if (SelectedAlarm() == null)
        return;
      // Remove is true, so this deletes the stored alarm; the list is then reloaded and the alarms
      // rescheduled.
      AlarmWriter.AddAlarm(SelectedAlarm(), SelectedAlarm().ID, true);
      LoadAlarms();
      StartThread();
      DoInvalidate();
    }

    public void btnOptions_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      ShowNew("pBasicOptions");
    }

    public void btnOpenPlaylist_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      Filebrowser.Show(new pFilebrowser.Delegate(PlaylistChosen), new string[] { "mp3", "wma", "wav" }, true, false, false, "");
    }

    void PlaylistChosen(string[] Files)
    {
      pBasicAlarm page = (pBasicAlarm)Page("pBasicAlarm");
      // With no files chosen the old playlist stays; either way the alarm page is shown again.
      if (Files.Length > 0)
      {
        PlaylistSongs = new ArrayList(Files);
        // The button's second line shows a language string followed by the song count.
        page.btnPlaylist.SecondLine = Variables.Languages[185] + " " + PlaylistSongs.Count;
      }
      ShowPage(frmM.PageID("pBasicAlarm"));
    }

    // the older form with all of the alarm's settings, for the alarm on the alarm page
    public void btnAddAlarmAdvanced_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      frmAddAlarm f = new frmAddAlarm();
      f.NewAlarm = !IsAlarmEditing;
      // Variables.ID is set to the same ID for the older form.
      f.AlarmID = Variables.ID = alAddAlarm.ID;
      f.MyMother(this);
      f.ShowDialog();
      // The start page follows the dialog whatever was done there.
      ShowPage(0);
    }

    public void btnOptionsAdvanced_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      frmOptions f = new frmOptions();
      f.MyMother(this);
      f.ShowDialog();
      ShowPage(0);
    }

    // a G-sensor switched on is calibrated as the device lies now
    public void chkGSensor_CheckedChanged(object sender)
    {
      ACheckbox chk = (ACheckbox)sender;
      // Only switching the sensor on does anything here.
      if (!chk.Checked)
        return;
      Sensors.IGSensor gsensor = Sensors.GSensorFactory.CreateGSensor();
      // Without a sensor, the box is unchecked again.
      if (gsensor == null)
      {
        chk.Checked = false;
        return;
      }
      // The gravity vector read now becomes the calibration.
      Sensors.GVector gv = gsensor.GetGVector();
      Variables.CalX = gv.X;
      Variables.CalY = gv.Y;
      Variables.CalZ = gv.Z;
      gsensor.Dispose();
    }

    // The shared OK: on the template page it goes on to the alarm, on the alarm page it stores it.
    void btnOK_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      if (frmM.CurrentPage is pAATemplate)
      {
        // The template index chosen on the template page is carried to the alarm page's own combo.
        int template = ((pAATemplate)frmM.CurrentPage).cmbTemplate.SelectedIndex;
        ShowNew("pBasicAlarm");
        ((pBasicAlarm)frmM.CurrentPage).cmbTemplate.SelectedIndex = template;
      }
      else if (frmM.CurrentPage is pBasicAlarm)
      {
        // The list is reloaded and rescheduled only when the alarm was saved; on a refused save
        // the page stays open.
        if (SaveAlarm((pBasicAlarm)frmM.CurrentPage))
        {
          LoadAlarms();
          StartThread();
          ShowPage(0);
        }
      }
      else if (frmM.CurrentPage is pBasicOptions)
      {
        SaveOptions((pBasicOptions)frmM.CurrentPage);
        ShowPage(0);
      }
    }

    private void SaveOptions(pBasicOptions page)
    {
      Variables.Wallpaper = page.strWallpaper;
      Variables.GSensor = page.chkGSensor.Checked;
      Variables.FaceDownMuting = page.chkFaceDown.Checked;
      Variables.FaceDownMode = page.cmbFaceDown.SelectedIndex;
      Variables.ShakeMuting = page.chkShake.Checked;
      Variables.ShakeMode = page.cmbShake.SelectedIndex;
      Variables.RegKey = page.txtRegKey.Text.Trim();
      // The options are stored before the owner's name is written to the registry.
      Functions.SaveOptions();
      // the owner's name, as frmRegKey stores it
      string name = page.txtRegFor.Text.Trim();
      RegistryKey owner = Registry.CurrentUser.CreateSubKey("ControlPanel\\Owner");
      // The name is stored as Unicode bytes padded with NULs to 320 characters (640 bytes), plus
      // as a plain string under Name.
      owner.SetValue("Owner", System.Text.Encoding.Unicode.GetBytes(name.PadRight(320, '\0')), RegistryValueKind.Binary);
      owner.SetValue("Name", name);
      owner.Close();
    }

    private bool SaveAlarm(pBasicAlarm page)
    {
      Alarm al = alAddAlarm;
      // Days are concatenated in week order, so Monday, Wednesday and Friday give "MoWeFr".
      al.Weekdays = (page.chkMo.Checked ? "Mo" : "") + (page.chkTu.Checked ? "Tu" : "") + (page.chkWe.Checked ? "We" : "") + (page.chkTh.Checked ? "Th" : "") + (page.chkFr.Checked ? "Fr" : "") + (page.chkSa.Checked ? "Sa" : "") + (page.chkSu.Checked ? "Su" : "");
      // Types 0 and 2 need at least one day; the user is warned and nothing is saved.
      if ((al.AlarmType == 0 || al.AlarmType == 2) && al.Weekdays == "")
      {
        MessageBox.Show("You have to select at least one day!", "G-Alarm", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        return false;
      }
      al.Description = page.txtDescription.Text;
      // The time is stored as "HH:mm:00"; 7:05 becomes "07:05:00".
      al.StartTime = page.clkTime.Hour.ToString("00") + ":" + page.clkTime.Minute.ToString("00") + ":00";
      al.Playlist = string.Join("|", (string[])PlaylistSongs.ToArray(typeof(string)));
      // Minutes become seconds: 5 gives 300.
      al.Snooze = page.nmrSnooze.Value * 60;
      // With tasks off, both tasks are cleared; with tasks on but neither picked, Maths is
      // switched on.
      if (!page.chkTasks.Checked)
        al.Maths = al.Labyrinth = false;
      else if (!al.Maths && !al.Labyrinth)
        al.Maths = true;
      al.ForceVolume = page.chkVolume.Checked;
      al.Volume = page.nmrVolume.Value;
      // Only the Program menu path sets ChosenProgram, so other saves keep the alarm's program
      // settings as they are.
      if (ChosenProgram != null)
      {
        al.Program = true;
        al.ProgramPath = ChosenProgram;
      }
      // Passing -1 makes AddAlarm allocate a new ID.
      AlarmWriter.AddAlarm(al, IsAlarmEditing ? al.ID : -1, false);
      return true;
    }

    void btnCancel_MouseUp(object sender, MouseEventArgs e, bool Movable)
    {
      ShowPage(0);
    }
    #endregion
  }
}
