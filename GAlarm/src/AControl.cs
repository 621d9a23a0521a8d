/*
 * Base for the skinned controls: keeps each control's layout in logical units for portrait (Top,
 * Left, Width, Height) with optional landscape overrides (LTop and its siblings), and derives
 * device-pixel D* values from them according to AScale.IsLandscape. Setters raise PositionChanged,
 * SizeChanged or VisibilityChanged so subscribers can re-layout or repaint. Mouse input goes
 * through OnMouseDown and OnMouseUp, which track Pressed and hand control-relative coordinates to
 * subscribers. Subclasses paint in Draw, given a device-context handle, and DrawText, given a
 * Graphics; both receive a scroll offset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GAlarm
{
	public abstract class AControl : IDisposable
	{
		#region Events
		public event MouseDownHandler MouseDown;
		public event MouseUpHandler MouseUp;

		public event VisibilityHandler VisibilityChanged;
		public event SizeChangedHandler SizeChanged;
		public event PositionChangedHandler PositionChanged;
		#endregion

		#region Public Data
		public static frmStart Owner;
		public bool Disabled;
		public bool Pressed;
		#endregion

		#region Data
		private bool _Visible = true;
		private int _Top;
		private int _Left;
		private int _Width;
		private int _Height;

		/// <summary>
		/// Public backing fields for the landscape geometry; zero means not set, and the L* getters
		/// then fall back to the portrait value.
		/// </summary>
		public int _LTop;
		public int _LLeft;
		public int _LWidth;
		public int _LHeight;

		/// <summary>
		/// Cached portrait geometry in device pixels, refreshed only by the Top, Left, Width and
		/// Height setters as value times AScale.Ratio.
		/// </summary>
		private int _DTop;
		private int _DLeft;
		private int _DWidth;
		private int _DHeight;

		public string Name = "";
		public bool IsInRect = true;
		public int LangID = -1;
		public int[] LangIDs;
		#endregion

		#region Visible
		public bool Visible
		{
			get
			{
				return _Visible;
			}
			set
			{
				// Raised even when the value does not change.
				_Visible = value;
				if (VisibilityChanged != null)
					VisibilityChanged(this);
			}
		}
		#endregion

		#region Position
		public int Top
		{
			get
			{
				return _Top;
			}
			set
			{
				_Top = value;
				// Keeps the cached pixel value in step: with Ratio 2, Top = 10 stores _DTop = 20.
				_DTop = value * AScale.Ratio;
				if (PositionChanged != null)
					PositionChanged(this);
			}
		}
		public int Left
		{
			get
			{
				return _Left;
			}
			set
			{
				_Left = value;
				_DLeft = value * AScale.Ratio;
				if (PositionChanged != null)
					PositionChanged(this);
			}
		}
		#endregion

		#region Size
		public int Width
		{
			get
			{
				return _Width;
			}
			set
			{
				_Width = value;
				_DWidth = value * AScale.Ratio;
				if (SizeChanged != null)
					SizeChanged(this);
			}
		}
		public  int Height
		{
			get
			{
				return _Height;
			}
			set
			{
				_Height = value;
				_DHeight = value * AScale.Ratio;
				if (SizeChanged != null)
					SizeChanged(this);
			}
		}
		#endregion
		#region Landscape Position
		public int LTop
		{
			get
			{
				// A stored landscape top of 0 is treated as unset, so the portrait Top is returned
				// instead.
				if (_LTop != 0)
					return _LTop;
				return Top;
			}
			set
			{
				_LTop = value;
				if (PositionChanged != null)
					PositionChanged(this);
			}
		}
		public int LLeft
		{
			get
			{
				if (_LLeft != 0)
					return _LLeft;
				return Left;
			}
			set
			{
				_LLeft = value;
				if (PositionChanged != null)
					PositionChanged(this);
			}
		}
		#endregion
		#region Landscape Size
		public int LWidth
		{
			get
			{
				if (_LWidth != 0)
					return _LWidth;
				return Width;
			}
			set
			{
				_LWidth = value;
				if (SizeChanged != null)
					SizeChanged(this);
			}
		}
		public int LHeight
		{
			get
			{
				if (_LHeight != 0)
					return _LHeight;
				return Height;
			}
			set
			{
				_LHeight = value;
				if (SizeChanged != null)
					SizeChanged(this);
			}
		}
		#endregion
		/// <summary>
		/// Logical units, in whichever orientation is active.
		/// </summary>
		public int Bottom
		{
			get
			{
				if (!AScale.IsLandscape)
					return Top + Height;
				return LBottom;
			}
		}
		public int Right
		{
			get
			{
				if (!AScale.IsLandscape)
					return Left + Width;
				return LRight;
			}
		}
		public Rectangle Rectangle
		{
			get
			{
				return new Rectangle(Left, Top, Width, Height);
			}
			// Each of the four setters raises its own event, and SizeChanged fires once more here,
			// so subscribers get several notifications per assignment.
			set
			{
				Left = value.Left;
				Top = value.Top;
				Width = value.Width;
				Height = value.Height;
				if (SizeChanged != null)
					SizeChanged(this);
			}
		}

		public int LBottom
		{
			get
			{
				return LTop + LHeight;
			}
		}
		public int LRight
		{
			get
			{
				return LLeft + LWidth;
			}
		}
		public Rectangle LRectangle
		{
			get
			{
				return new Rectangle(LLeft, LTop, LWidth, LHeight);
			}
		}

		public int DTop
		{
			get
			{
				// Landscape values are scaled on every read; portrait uses the cached _DTop.
				if (AScale.IsLandscape)
				{
					return AScale.Scale(LTop);
				}
				else
				{
					return _DTop;
				}
			}
			// Pixels become logical units by integer division, which truncates: with Ratio 2, DTop
			// = 25 stores 12 and reads back as 24. PositionChanged fires twice, once from Top or
			// LTop and once here.
			set
			{
				if (AScale.IsLandscape)
				{
					LTop = value / AScale.Ratio;
				}
				else
				{
					Top = value / AScale.Ratio;
				}
				if (PositionChanged != null)
					PositionChanged(this);
			}
		}
		public int DLeft
		{
			get
			{
				if (AScale.IsLandscape)
				{
					return AScale.Scale(LLeft);
				}
				else
				{
					return _DLeft;
				}
			}
			set
			{
				if (AScale.IsLandscape)
				{
					LLeft = value / AScale.Ratio;
				}
				else
				{
					Left = value / AScale.Ratio;
				}
				if (PositionChanged != null)
					PositionChanged(this);
			}
		}
		public int DWidth
		{
			get
			{
				if (AScale.IsLandscape)
				{
					return AScale.Scale(LWidth);
				}
				else
				{
					return _DWidth;
				}
			}
			set
			{
				if (AScale.IsLandscape)
				{
					LWidth = value / AScale.Ratio;
				}
				else
				{
					Width = value / AScale.Ratio;
				}
				if (SizeChanged != null)
					SizeChanged(this);
			}
		}
		public int DHeight
		{
			get
			{
				if (AScale.IsLandscape)
				{
					return AScale.Scale(LHeight);
				}
				else
				{
					return _DHeight;
				}
			}
			set
			{
				if (AScale.IsLandscape)
				{
					LHeight = value / AScale.Ratio;
				}
				else
				{
					Height = value / AScale.Ratio;
				}
				if (SizeChanged != null)
					SizeChanged(this);
			}
		}
		/// <summary>
		/// In portrait this reads the cached fields directly instead of going through DLeft and
		/// DWidth.
		/// </summary>
		public int DRight
		{
			get
			{
				if (!AScale.IsLandscape)
					return _DLeft + _DWidth;
				return AScale.Scale(LRight);
			}
		}
		public int DBottom
		{
			get
			{
				if (!AScale.IsLandscape)
					return _DTop + _DHeight;
				return AScale.Scale(LBottom);
			}
		}
		public Rectangle DRectangle
		{
			get
			{
				return new Rectangle(DLeft, DTop, DWidth, DHeight);
			}
		}
		/// <summary>
		/// Device-pixel bounds shifted by the scroll point; the subclasses paint into this.
		/// </summary>
		public Rectangle SRectangle(Point ScrollPoint)
		{
			return new Rectangle(DLeft + ScrollPoint.X, DTop + ScrollPoint.Y, DWidth, DHeight);
		}

		/// <summary>
		/// Rebases the event position onto the control's own top-left by subtracting DLeft and
		/// DTop, keeps the button, and resets clicks to 1 and wheel delta to 0. Pressed is set
		/// before subscribers run, so they see the new state; Movable is passed through untouched.
		/// </summary>
		public virtual void OnMouseDown(MouseEventArgs e, bool Movable)
		{
			MouseEventArgs e2 = new MouseEventArgs(e.Button, 1, e.X - DLeft, e.Y - DTop, 0);
			this.Pressed = true;
			if (MouseDown != null)
				MouseDown(this, e2, Movable);
		}
		public virtual void OnMouseUp(MouseEventArgs e, bool Movable)
		{
			MouseEventArgs e2 = new MouseEventArgs(e.Button, 1, e.X - DLeft, e.Y - DTop, 0);
			this.Pressed = false;
			if (MouseUp != null)
				MouseUp(this, e2, Movable);
		}

		public abstract void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft);
		public abstract void DrawText(Graphics Gfx, Point TopLeft);
		public abstract void Dispose();

	}//end class
}//end namespace
