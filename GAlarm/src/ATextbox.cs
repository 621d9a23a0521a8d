/*
 * Draws a skinned text field and keeps a borderless WinForms TextBox placed over it for editing.
 * The inner TextBox follows the control's bounds, or TextBoxRect when that is non-empty, on
 * resize, on move and on every draw. Text flows both ways: the Text setter pushes into the
 * TextBox, and the TextBox's own TextChanged copies back into _Text, each raising this control's
 * TextChanged. Focus changes go through the Focused property, which raises GotFocus and LostFocus
 * to handlers on AControl.Owner bound in the constructor.
 */
namespace GAlarm
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class ATextbox : AControl
    {
        private static System.Drawing.Color BackgroundColor = System.Drawing.Color.White;
        private static System.Drawing.Color ForegroundColor = System.Drawing.Color.Black;
        private static Brush Color = ASkin.ForeColor;
        private static Brush ColorUnselected = new SolidBrush(System.Drawing.Color.FromArgb(100, 100, 100));
        /// <summary>
        /// A value of -1 means no cursor position, and losing focus through Focused resets it to
        /// -1.
        /// </summary>
        public int CursorPos = -1;
        /// <summary>
        /// This is the backing field of Focused; assigning it directly skips the focus events.
        /// </summary>
        public bool focused;
        public System.Drawing.Font Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular);
        /// <summary>
        /// A blank or whitespace-only value shows the text as typed. Any other value is repeated
        /// once per character when the text is painted.
        /// </summary>
        public string PasswortChar = "";
        private bool _MultiLine;
        private bool movable;
        /// <summary>
        /// These frame pieces are shared by all text boxes. The top and bottom strips are loaded at
        /// the full display width, and the left and right caps at 4 by 26 scaled px.
        /// </summary>
        public static System.Drawing.Bitmap Oben;
        public static System.Drawing.Bitmap Links;
        public static System.Drawing.Bitmap Rechts;
        public static System.Drawing.Bitmap Unten;
        public System.Windows.Forms.TextBox TextBox;
        public string _Text = "";
        /// <summary>
        /// When this is empty (width or height below 1), the inner TextBox follows the control's
        /// own bounds instead.
        /// </summary>
        public System.Drawing.Rectangle TextBoxRect = new Rectangle();

        public event GotFocusHandler GotFocus;
        public event LostFocusHandler LostFocus;
        public event TextChangedHandler TextChanged;

        public ATextbox()
        {
            this.TextBox = new System.Windows.Forms.TextBox();
            this.TextBox.Font = this.Font;
            this.TextBox.Location = new Point(this.DLeft, this.DTop);
            this.TextBox.BorderStyle = BorderStyle.None;
            this.TextBox.Size = new Size(this.DWidth, this.DHeight);
            this.TextBox.BackColor = System.Drawing.Color.Magenta;
            this.TextBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
            this.MouseUp += new MouseUpHandler(this.CTextbox_MouseUp);
            if (Oben == null)
            {
                Oben = ASkin.PNGFromFile(@"controls\txt_t", AScale.DFullWidth, AScale.Scale(3));
            }
            if (Unten == null)
            {
                Unten = ASkin.PNGFromFile(@"controls\txt_b", AScale.DFullWidth, AScale.Scale(3));
            }
            if (Links == null)
            {
                Links = ASkin.PNGFromFile(@"controls\txt_l", AScale.Scale(4), AScale.Scale(0x1a));
            }
            if (Rechts == null)
            {
                Rechts = ASkin.PNGFromFile(@"controls\txt_r", AScale.Scale(4), AScale.Scale(0x1a));
            }
            // Focus and mouse-down go to handlers on AControl.Owner. Because these are always
            // subscribed here, the null checks in Focused normally pass.
            this.GotFocus += new GotFocusHandler(AControl.Owner.CTextbox_GotFocus);
            this.LostFocus += new LostFocusHandler(AControl.Owner.CTextbox_LostFocus);
            this.MouseDown += new MouseDownHandler(AControl.Owner.CTextbox_MouseDown);
            this.TextBox.BackColor = BackgroundColor;
            // Both size and position changes reposition the inner TextBox.
            this.SizeChanged += new SizeChangedHandler(this.CTextbox_Resized);
            this.PositionChanged += new PositionChangedHandler(this.CTextbox_Resized);
        }

        private void CTextbox_Resized(object sender)
        {
            if ((this.TextBoxRect.Width < 1) || (this.TextBoxRect.Height < 1))
            {
                // The inner box is centred vertically using its current height: DTop 100, DHeight
                // 30 and a 14 px TextBox give y = 100 + 15 - 7 = 108.
                this.TextBox.Location = new Point(this.DLeft, (this.DTop + (this.DHeight / 2)) - (this.TextBox.Height / 2));
                this.TextBox.Size = new Size(this.DWidth, this.DHeight);
            }
            else
            {
                this.TextBox.Location = new Point(this.TextBoxRect.Left, (this.TextBoxRect.Top + (this.TextBoxRect.Height / 2)) - (this.TextBox.Height / 2));
                this.TextBox.Size = new Size(this.TextBoxRect.Width, this.TextBoxRect.Height);
            }
        }

        /// <summary>
        /// A mouse-up anywhere on the control gives it focus and so raises GotFocus.
        /// </summary>
        public virtual void CTextbox_MouseUp(object sender, MouseEventArgs e, bool Movable)
        {
            this.movable = Movable;
            this.Focused = true;
        }

        public override void Dispose()
        {
        }

        public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
        {
        }

        public override void DrawText(Graphics Gfx, Point TopLeft)
        {
            // The TextBox is repositioned on every draw with the TopLeft offset added, so the
            // editor moves with the painted control. In the default case only its location
            // changes; with TextBoxRect its size is set again too.
            if ((this.TextBoxRect.Width < 1) || (this.TextBoxRect.Height < 1))
            {
                this.TextBox.Location = new Point(this.DLeft + TopLeft.X, ((this.DTop + TopLeft.Y) + (this.DHeight / 2)) - (this.TextBox.Height / 2));
            }
            else
            {
                this.TextBox.Location = new Point(this.TextBoxRect.Left + TopLeft.X, ((this.TextBoxRect.Top + TopLeft.Y) + (this.TextBoxRect.Height / 2)) - (this.TextBox.Height / 2));
                this.TextBox.Size = new Size(this.TextBoxRect.Width, this.TextBoxRect.Height);
            }
            if (((Oben != null) && (Unten != null)) && ((Rechts != null) && (Links != null)))
            {
                // The frame area is 4 scaled px down and 8 scaled px shorter than the control. It
                // is filled with the background colour before the caps and strips are drawn around
                // it.
                Rectangle rect = new Rectangle(this.DLeft + TopLeft.X, this.DTop + AScale.Scale(4) + TopLeft.Y, this.DWidth, this.DHeight - AScale.Scale(8));
                using (SolidBrush backBrush = new SolidBrush(BackgroundColor))
                {
                    Gfx.FillRectangle(backBrush, rect);
                }
                Gfx.DrawImage(Links, rect.Left - AScale.Scale(4), rect.Top - AScale.Scale(2));
                // The strips are reloaded when the display width changes, then stretched from
                // their full source image to the frame width.
                if (Oben.Width != AScale.DFullWidth)
                {
                    Oben.Dispose();
                    Oben = null;
                    Oben = ASkin.PNGFromFile(@"controls\txt_t", AScale.DFullWidth, AScale.Scale(3));
                }
                if (Oben != null)
                {
                    Gfx.DrawImage(Oben, new Rectangle(rect.Left, rect.Top - AScale.Scale(2), rect.Width, Oben.Height), new Rectangle(0, 0, Oben.Width, Oben.Height), GraphicsUnit.Pixel);
                }
                if (Unten.Width != AScale.DFullWidth)
                {
                    Unten.Dispose();
                    Unten = null;
                    Unten = ASkin.PNGFromFile(@"controls\txt_b", AScale.DFullWidth, AScale.Scale(3));
                }
                if (Unten != null)
                {
                    Gfx.DrawImage(Unten, new Rectangle(rect.Left, rect.Bottom - AScale.Scale(1), rect.Width, Unten.Height), new Rectangle(0, 0, Unten.Width, Unten.Height), GraphicsUnit.Pixel);
                }
                Gfx.DrawImage(Rechts, rect.Right, rect.Top - AScale.Scale(2));
            }
            // Text is painted here only while the control is not focused.
            if (!this.Focused)
            {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                // The text area is inset 2 scaled px at the left and 6 at the top and bottom.
                System.Drawing.Rectangle layoutRectangle = new System.Drawing.Rectangle(((this.DLeft + AScale.Scale(2)) + TopLeft.X), ((this.DTop + AScale.Scale(6)) + TopLeft.Y), ((this.DWidth - AScale.Scale(4))), ((this.DHeight - AScale.Scale(12))));
                Brush brush = ColorUnselected;
                if (this.focused)
                {
                    brush = Color;
                }
                if (this.PasswortChar.Trim().Length < 1)
                {
                    Gfx.DrawString(this._Text, this.Font, brush, layoutRectangle, format);
                }
                else
                {
                    // For example, text "abc" with PasswortChar "*" is drawn as "***"; a
                    // multi-character PasswortChar is repeated whole.
                    string masked = "";
                    for (int j = 0; j < this._Text.Length; j++)
                    {
                        masked = masked + this.PasswortChar;
                    }
                    Gfx.DrawString(masked, this.Font, brush, layoutRectangle, format);
                }
                format.Dispose();
                if (this.Focused)
                {
                    if ((this.CursorPos > this._Text.Length) || (this.CursorPos < 0))
                    {
                        this.CursorPos = this._Text.Length;
                    }
                    if (this.CursorPos == 0)
                    {
                        Gfx.DrawLine(new Pen(ForegroundColor), ((this.DLeft + AScale.Scale(2)) + TopLeft.X), ((this.DTop + AScale.Scale(7)) + TopLeft.Y), ((this.DLeft + AScale.Scale(2)) + TopLeft.X), ((((this.DTop + AScale.Scale(7)) + TopLeft.Y) + this.DHeight) - AScale.Scale(13)));
                    }
                    else
                    {
                        try
                        {
                            int k;
                            string beforeCursor = "";
                            if (this.PasswortChar.Trim().Length < 1)
                            {
                                beforeCursor = this._Text.Substring(0, this.CursorPos);
                            }
                            else
                            {
                                for (k = 0; k < this.CursorPos; k++)
                                {
                                    beforeCursor = beforeCursor + this.PasswortChar;
                                }
                            }
                            int x = (int)Gfx.MeasureString(beforeCursor, this.Font).Width;
                            Gfx.DrawLine(new Pen(ForegroundColor), ((this.DLeft + AScale.Scale(2)) + x) + TopLeft.X, ((this.DTop + AScale.Scale(7)) + TopLeft.Y), ((this.DLeft + AScale.Scale(2)) + x) + TopLeft.X, ((((this.DTop + AScale.Scale(7)) + TopLeft.Y) + this.DHeight) - AScale.Scale(13)));
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                // When the value differs, setting TextBox.Text also runs TextBox_TextChanged, so
                // TextChanged listeners can be called twice for one assignment.
                this._Text = value;
                if (this.TextBox != null)
                {
                    this.TextBox.Text = value;
                }
                if (this.TextChanged != null)
                {
                    this.TextChanged(this);
                }
            }
        }

        public bool Focused
        {
            get
            {
                return this.focused;
            }
            set
            {
                // Losing focus is handled only when LostFocus has listeners. Then LostFocus fires,
                // TextChanged fires once more and the cursor position is cleared.
                if ((this.focused && !value) && (this.LostFocus != null))
                {
                    this.LostFocus(this);
                    if (this.TextChanged != null)
                    {
                        this.TextChanged(this);
                    }
                    this.CursorPos = -1;
                }
                else if (value && (this.GotFocus != null))
                {
                    this.GotFocus(this);
                }
                // The field is updated last, so handlers still read the previous state through
                // Focused.
                this.focused = value;
            }
        }

        public bool MultiLine
        {
            get
            {
                return this._MultiLine;
            }
            set
            {
                this._MultiLine = value;
                // The inner TextBox is changed only when its Multiline value differs.
                if ((this.TextBox != null) && (this.TextBox.Multiline != this._MultiLine))
                {
                    this.TextBox.Multiline = this._MultiLine;
                }
            }
        }

        /// <summary>
        /// Keeps _Text in step with what is typed into the inner TextBox.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            this._Text = this.TextBox.Text;
            if (this.TextChanged != null)
            {
                this.TextChanged(this);
            }
        }
    }
}
