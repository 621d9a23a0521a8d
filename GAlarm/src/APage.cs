using System;
using System.Drawing;

namespace GAlarm
{
  // A page of the main window: its sub-pages, the one shown, and the drawing handed on to it.
  public class APage : IDisposable
  {
    public string Name = "";
    public AList<ASubPage> SubPages = new AList<ASubPage>();
    public int CurSPage;

    public frmStart Owner
    {
      get { return AControl.Owner; }
    }

    public ASubPage CurrentSubpage
    {
      get { return SubPages.List[CurSPage]; }
      set { SubPages.List[CurSPage] = value; }
    }

    // creates the page's controls and fills them
    public virtual void Load()
    {
    }

    // lays the controls out on the sub-pages
    public virtual void Position()
    {
    }

    // leaving the page closes a drop-down left open on it
    public void UnloadPage()
    {
      for (int i = 0; i < SubPages.Count; i++)
        if (SubPages.List[i].Name == "sDropDown" && Owner.OpenDropDown != null)
          SubPages.List[i] = Owner.OpenDropDown.SubTemp;
      Owner.OpenDropDown = null;
    }

    public void DrawSticky(Graphics Gfx, IntPtr hdc, Rectangle ClipRectangle)
    {
      CurrentSubpage.DrawSticky(Gfx, hdc, ClipRectangle);
    }

    public void DrawMovable(Graphics Gfx, IntPtr hdc, Rectangle ClipRectangle)
    {
      CurrentSubpage.DrawMovable(Gfx, hdc, ClipRectangle);
    }

    public void DrawSticky(Graphics Gfx, Rectangle ClipRectangle)
    {
      CurrentSubpage.DrawSticky(Gfx, ClipRectangle);
    }

    public void DrawMovable(Graphics Gfx, Rectangle ClipRectangle)
    {
      CurrentSubpage.DrawMovable(Gfx, ClipRectangle);
    }

    public bool ContainsHDC()
    {
      return CurrentSubpage.ContainsHDC();
    }

    public virtual void Dispose()
    {
      for (int i = 0; i < SubPages.Count; i++)
        SubPages.List[i].Dispose();
    }
  }
}
