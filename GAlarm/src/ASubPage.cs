/*
 * Keeps a subpage's controls in three lists: sticky ones that follow only horizontal scrolling,
 * movable ones offset by MouseMoveTopLeft and confined to MovableRect, and TopMost. Each layer has
 * a device-context pass and a Graphics-only pass. Both movable passes jump ahead to the first item
 * likely to be visible. They stop at a null entry or at the first visible control that lies below
 * the clip. Names starting with D give unscaled values passed through AScale.Scale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GAlarm
{
  public class ASubPage : IDisposable
  {
    public string Name = "";
    /// <summary>
    /// Scroll offset for the controls; sticky controls use only its X.
    /// </summary>
    public Point MouseMoveTopLeft = new Point(0, 0);
    public MyArrayList Movable = new MyArrayList();
    public MyArrayList Sticky = new MyArrayList();
    public MyArrayList TopMost = new MyArrayList();
    public Rectangle MovableRect = new Rectangle(0,0,0,0);
    public Rectangle DMovableRect
    {
      get { return new Rectangle(AScale.Scale(MovableRect.Left),
        AScale.Scale(MovableRect.Top),AScale.Scale(MovableRect.Width),
        AScale.Scale(MovableRect.Height)); }
    }
    /// <summary>
    /// Unscaled row height used to guess the first visible movable item; zero turns that skip off.
    /// </summary>
    public int ItemHeight;
    public bool Loaded;
    public bool Positioned;
    public virtual void DrawSticky(Graphics Gfx, IntPtr hdc, Rectangle ClipRectangle)
    {
      if (Sticky.Count > 0)
      {
        for (int i = 0; i < Sticky.Count; i++)
        {
          AControl ac = Sticky.List[i];
          if (ac == null)
            return;
          if (ac.Visible)
          {
            if (ac.DRectangle.IntersectsWith(ClipRectangle)) {
              // Buttons and APages stay fixed; other sticky controls follow the horizontal scroll.
              if (ac is AButton || ac is APages) {
                ac.Draw(Gfx, hdc, new Point(0, 0));
              } else {
                ac.Draw(Gfx, hdc, new Point(MouseMoveTopLeft.X, 0));
              }
            }
          }
        }
      }
    }

    public virtual void DrawMovable(Graphics Gfx, IntPtr hdc, Rectangle ClipRectangle)
    {
      if (Movable.Count > 0 && ClipRectangle.IntersectsWith(DMovableRect))
      {
        int i0 = 0;
        if (ItemHeight > 0 && MouseMoveTopLeft.Y < 0)
        {
          // Start index is the number of rows scrolled past, minus two as a margin, clamped to the
          // list: offset -250 with ItemHeight 50 gives 5 - 2 = 3.
          i0 = MouseMoveTopLeft.Y / ItemHeight * -1 - 2;
          if (i0 < 0) i0 = 0;
          if (i0 > Movable.List.Length - 1) i0 = Movable.List.Length - 1;
        }
        for (int i = i0; i < Movable.List.Length; i++)
        {
          AControl ac = Movable.List[i];
          if (ac == null)
            return;
          if (ac.Visible) {
            // Controls outside the movable area are not drawn, and the first one below the clip
            // ends the loop, which relies on the list running top to bottom.
            if (ac.IsInRect) {
              ac.Draw(Gfx, hdc, MouseMoveTopLeft);
            } else {
              if(ac.DTop + MouseMoveTopLeft.Y > ClipRectangle.Bottom)
                return;
            }
          }
        }
      }
    }

    public virtual void DrawSticky(Graphics Gfx, Rectangle ClipRectangle)
    {
      if (Sticky.Count > 0)
      {
        for (int i = 0; i < Sticky.Count; i++)
        {
          AControl ac = Sticky.List[i];
          if (ac == null)
            return;
          if (ac.Visible)
          {
            if (ac.DRectangle.IntersectsWith(ClipRectangle)) {
              if (ac is AButton || ac is APages) {
                ac.DrawText(Gfx, new Point(0, 0));
              } else {
                ac.DrawText(Gfx, new Point(MouseMoveTopLeft.X, 0));
              }
            }
          }
        }
      }
    }

    public virtual void DrawMovable(Graphics Gfx, Rectangle ClipRectangle)
    {
      if (Movable.Count > 0 && ClipRectangle.IntersectsWith(DMovableRect))
      {
        int i0 = 0;
        if (ItemHeight > 0 && MouseMoveTopLeft.Y < 0)
        {
          // Unlike the HDC pass, this adds the movable area's top before dividing: offset -250,
          // top 50, ItemHeight 50 gives 4 - 2 = 2.
          i0 = (MouseMoveTopLeft.Y + DMovableRect.Top) / ItemHeight * -1 - 2;
          if (i0 < 0) i0 = 0;
          if (i0 > Movable.List.Length - 1) i0 = Movable.List.Length - 1;
        }
        for (int i = i0; i < Movable.List.Length; i++)
        {
          AControl ac = Movable.List[i];
          if (ac == null)
            return;
          if (ac.Visible) {
            // A control is drawn only if it ends below the clip's top and its scrolled rectangle
            // meets both the clip and the movable area.
            if (ac.DBottom + MouseMoveTopLeft.Y > ClipRectangle.Top) {
              Rectangle rect = ac.SRectangle(MouseMoveTopLeft);
              if (rect.IntersectsWith(ClipRectangle)) {
                if (ac.SRectangle(MouseMoveTopLeft).IntersectsWith(DMovableRect)) {
                  ac.DrawText(Gfx, MouseMoveTopLeft);
                  continue;
                }
              }
            }
            if (ac.DTop + MouseMoveTopLeft.Y > ClipRectangle.Bottom) {
              return;
            }
          }
        }
      }
    }

    public virtual void Dispose()
    {
      // Movable is walked over its whole backing array, Sticky only up to Count; both stop at the
      // first null.
      for (int i = 0; i < Movable.List.Length; i++)
      {
        AControl ac = Movable.List[i];
        if (ac == null)
          break;
        ac.Dispose();
      }
      Movable.Clear(true);
      for (int i = 0; i < Sticky.Count; i++)
      {
        AControl ac = Sticky.List[i];
        if (ac == null)
          break;
        ac.Dispose();
      }
      Sticky.Clear(true);
    }

    /// <summary>
    /// Reports whether any sticky or movable control is an AIButton, an ADropDown fill rectangle,
    /// an ASlider or an AStartItem, which makes the form run the device-context pass.
    /// </summary>
    public bool ContainsHDC()
    {
      for (int i = 0; i < Sticky.Count; i++)
      {
        AControl ac = Sticky.List[i];
        if (ac == null) break;
        if (ac is AIButton || ac is ADropDown.CFillRect 
          || ac is ASlider
          || ac is AStartItem )
          return true;
      }
      for (int i = 0; i < Movable.Count; i++)
      {
        AControl ac = Movable.List[i];
        if (ac == null) break;
        if (ac is AIButton || ac is ADropDown.CFillRect
          || ac is ASlider
          || ac is AStartItem )
          return true;
      }
      return false;
    }

    /// <summary>
    /// Unscaled bottom of the lowest visible movable control, or the movable area's top if there is
    /// none, for placing the next control.
    /// </summary>
    public int GetNextMovableY{
      get{
        int h = this.MovableRect.Top;
        for (int i = 0; i < this.Movable.List.Length; i++)
        {
          AControl ctrl = (AControl)this.Movable.List[i];
          if (ctrl == null)
            break;
          if (ctrl.Bottom > h && ctrl.Visible)
            h = ctrl.Bottom;
        }
        return h;
      }
    }

    public int DGetNextMovableY
    {
      get
      {
        int h = this.MovableRect.Top;
        for (int i = 0; i < this.Movable.List.Length; i++)
        {
          AControl ctrl = (AControl)this.Movable.List[i];
          if (ctrl == null)
            break;
          if (ctrl.Bottom > h && ctrl.Visible)
            h = ctrl.Bottom;
        }
        // Same scan, but the result is given in scaled pixels.
        return AScale.Scale(h);
      }
    }

    public int DGetNextMovableY2
    {
      get
      {
        int h = this.MovableRect.Top;
        for (int i = 0; i < this.Movable.List.Length; i++) {
          AControl ctrl = (AControl)this.Movable.List[i];
          // Stops one entry early, so the last control before the first null is left out of the
          // maximum.
          if (ctrl == null || this.Movable.List[i + 1] == null)
            break;
          if (ctrl.Bottom > h && ctrl.Visible)
            h = ctrl.Bottom;
        }
        return AScale.Scale(h);
      }
    }
  }
}
