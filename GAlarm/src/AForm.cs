/*
 * Holds the list of pages, tracks the current one, and paints it in layers: sticky controls first,
 * then movable controls, then the strips above and below the movable area are put back. Draw runs
 * each page's device-context pass before its Graphics pass and holds the HDC only around the
 * former. Changing CurPage unloads the old page before caching the new one. Dispose disposes pages
 * in list order up to the first null slot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GAlarm
{
  public class AForm : IDisposable
  {
    public PArrayList Pages = new PArrayList();
    public int LastPage;
    /// <summary>
    /// Index into Pages.List. CurrentPage caches the page at this index in _CurrentPage, so the two
    /// must change together.
    /// </summary>
    int _CurPage;
    public int CurPage
    {
      get { return _CurPage; }
      set
      {
        // Assigning the same index is ignored, so the current page is not unloaded for nothing.
        // The old page is unloaded through the cached reference before the index moves.
        if (value != _CurPage)
        {
          this.CurrentPage.UnloadPage();
          _CurPage = value;
          _CurrentPage = Pages.List[value];
        }
      }
    }

    public ASubPage CurrentSubpage
    {
      get { return _CurrentPage.CurrentSubpage; }
      set 
      {
        // Writes the subpage into the current page's subpage slot and into the page's own property
        // so both agree.
        APage page = Pages.List[CurPage];
        page.SubPages.List[page.CurSPage] = value;
        _CurrentPage.CurrentSubpage = value;
      }
    }
    APage _CurrentPage;
    public APage CurrentPage
    {
      get { 
        // The page is looked up lazily on first access while nothing is cached yet.
        if(_CurrentPage == null)
          _CurrentPage = Pages.List[CurPage];
        return _CurrentPage;
      }
    }

    public int PageID(string Name) {
      for (int i = 0; i < Pages.Count; i++) {
        APage page = Pages.List[i];
        // A null entry is taken as the end of the list.
        if (page == null)
          break;
        if (page.Name == Name)
          return i;
      }
      // -1 means no page has that name.
      return -1;
    }

    public bool Contains(string nm)
    {
      for (int i = 0; i < Pages.Count; i++) {
        APage page = Pages.List[i];
        if (page == null)
          break;
        if (page.Name == nm)
          return true;
      }
      return false;
    }

    public void Draw(Graphics Gfx, Bitmap GfxBmp, Rectangle ClipRectangle)
    {
      // On the start page, movable content is skipped while the menu is shown and either still
      // growing toward its full height or the repaint is exactly the menu's height.
      bool dontshowmovable = false;
      if (CurrentPage.Name == "pStart") {
        if (AControl.Owner.mnuMenu != null && !AControl.Owner.mnuMenu.Hidden) {
          if (AControl.Owner.mnuMenu.Height < AControl.Owner.mnuMenu.FullHeight || 
            ClipRectangle.Height == AControl.Owner.mnuMenu.DHeight)
            dontshowmovable = true;
        }
      }

      // The device-context pass runs only when the clip spans the full width or the subpage is not
      // the drop-down, movable content is shown, and the page holds a control type that needs an
      // HDC.
      bool showNonTop = (ClipRectangle.Width == AScale.DFullWidth ||
        CurrentSubpage.Name != "sDropDown") && !dontshowmovable
        && CurrentPage.ContainsHDC();
      Bitmap topImg = null;
      Bitmap bottomImg = null;
      // Sticky controls are repainted only when the clip reaches outside the movable area, and
      // always for the drop-down subpage.
      if (ClipRectangle.Top < CurrentSubpage.DMovableRect.Top 
        || ClipRectangle.Left < CurrentSubpage.DMovableRect.Left
        || ClipRectangle.Bottom > CurrentSubpage.DMovableRect.Bottom
        || ClipRectangle.Right > CurrentSubpage.DMovableRect.Right
        || CurrentSubpage.Name == "sDropDown") {
        if (showNonTop) {
          IntPtr hdc = Gfx.GetHdc();
          CurrentPage.DrawSticky(Gfx, hdc, ClipRectangle);
          Gfx.ReleaseHdc(hdc);
        }
        CurrentPage.DrawSticky(Gfx, ClipRectangle);

        if (!dontshowmovable) {
          if (CurrentSubpage.MovableRect.Top > 0) {
            if (ClipRectangle.Top < CurrentSubpage.DMovableRect.Top
              && CurrentPage.Name != "pAddAlarm") {
              // Saves the freshly drawn strip above the movable area so scrolled items drawn next
              // cannot cover it. The add-alarm page skips this.
              topImg = ABitmap.Bmp(AScale.DFullWidth, CurrentSubpage.DMovableRect.Top);
              Graphics g = Graphics.FromImage(topImg);
              try {
                g.DrawImage(GfxBmp, 0, 0);
              }
              finally {
                if (g != null)
                  g.Dispose();
              }
            }
          }
          if (CurrentSubpage.MovableRect.Bottom < AScale.FullHeight) {
            if (ClipRectangle.Bottom > CurrentSubpage.DMovableRect.Bottom) {
              // Same for the strip below: with a scaled full height of 640 and a movable bottom of
              // 560, an 80-pixel strip is copied from y 560.
              bottomImg = ABitmap.Bmp(AScale.DFullWidth, AScale.DFullHeight - CurrentSubpage.DMovableRect.Bottom);
              Graphics g = Graphics.FromImage(bottomImg);
              try {
                g.DrawImage(GfxBmp, new Rectangle(0, 0, bottomImg.Width, bottomImg.Height),
                  new Rectangle(0, CurrentSubpage.DMovableRect.Bottom,
                    bottomImg.Width, bottomImg.Height), GraphicsUnit.Pixel);
              }
              finally {
                if (g != null)
                  g.Dispose();
              }
            }
          }
        }
      }
      if (!dontshowmovable) {
        if (showNonTop) {
          IntPtr hdc = Gfx.GetHdc();
          CurrentPage.DrawMovable(Gfx, hdc, ClipRectangle);
          Gfx.ReleaseHdc(hdc);
        }
        CurrentPage.DrawMovable(Gfx, ClipRectangle);
        // Pasting the saved strips back after the movable pass clips scrolled items to the movable
        // area.
        if (topImg != null) {
          Gfx.DrawImage(topImg, 0, 0);
          topImg.Dispose();
        }
        if (bottomImg != null) {
          Gfx.DrawImage(bottomImg, 0, CurrentSubpage.DMovableRect.Bottom);
          bottomImg.Dispose();
        }
      }
    }

    public virtual void Dispose()
    {
      for (int i = 0; i < Pages.Count; i++)
      {
        APage page = Pages.List[i];
        if (page == null)
          break;
        page.Dispose();
      }
      Pages.Clear();
    }
}
}
