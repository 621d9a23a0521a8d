/*
 * Draws a skinned drop-down box that shows the selected item's text, and builds the list page for
 * choosing an item. CreateSubpage places the CDropDownItem rows as movable entries over a
 * CFillRect panel and an optional full-screen CBackground. SelectedIndex wraps the index, raises
 * SelectedIndexChanged and refits the font to the new text. The skin bitmaps are static and loaded
 * by the first constructor, so every dropdown shares them.
 */
namespace GAlarm
{
    using System;
    using System.Collections;
    using System.Drawing;

    public class ADropDown : AControl
    {
        /// <summary>
        /// These are the shared skin pieces: the right-hand arrow, its pressed form, the stretched
        /// middle and the left cap. Each is loaded once, when its field is still null, and all
        /// instances reuse it.
        /// </summary>
        private static Bitmap ImgRight = null;
        private static Bitmap ImgRight_p = null;
        private static Brush Color = ASkin.ForeColor;
        public static int MemMMT = 0;
        private static Bitmap Mitten = null;
        private static Bitmap Links = null;
        private static System.Drawing.Font origFnt = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Regular);
        /// <summary>
        /// This margin is in unscaled pixels and is kept free above and below the list in
        /// CreateSubpage. CDropDownItem also uses it, scaled, to hide separators near the top and
        /// bottom of the screen.
        /// </summary>
        public static int ObenUnten = 40;
        /// <summary>
        /// A value of -1 means nothing is selected, and DrawText then shows no text.
        /// </summary>
        private int selIndex = -1;
        /// <summary>
        /// This optional full-screen image is put behind the opened list, and Dispose frees it.
        /// </summary>
        public Bitmap Background;
        /// <summary>
        /// This font starts as a clone of origFnt and is later replaced by the fitted font from
        /// SelectedIndex. The shared origFnt itself is never disposed by this class.
        /// </summary>
        private System.Drawing.Font fnt;
        public ArrayList Items = new ArrayList();
        public ASubPage SubTemp;
        private static CBackground bckBlack;
        public event SelectedIndexChangedHandler SelectedIndexChanged;

        public ADropDown()
        {
            this.Width = AScale.FullWidth;
            this.Height = 30;
            this.fnt = (System.Drawing.Font)origFnt.Clone();
            if (ImgRight == null)
            {
                ImgRight = ASkin.PNGFromFile(@"controls\dropdown", AScale.Scale(20), AScale.Scale(0x1c));
            }
            if (ImgRight_p == null)
            {
                ImgRight_p = ASkin.PNGFromFile(@"controls\dropdown_r", AScale.Scale(20), AScale.Scale(0x1c));
            }
            if (Mitten == null)
            {
                Mitten = ASkin.PNGFromFile(@"controls\dropdown_m", AScale.DFullWidth, AScale.Scale(0x1c));
            }
            if (Links == null)
            {
                Links = ASkin.PNGFromFile(@"controls\dropdown_l", AScale.Scale(10), AScale.Scale(0x1c));
            }
            // Taps are passed to AControl.Owner.CDropDown_MouseUp; the dropdown does not handle
            // them itself.
            this.MouseUp += new MouseUpHandler(AControl.Owner.CDropDown_MouseUp);
        }

        public override void Dispose()
        {
            if (bckBlack != null)
            {
                bckBlack.Dispose();
            }
            if (this.Background != null)
            {
                this.Background.Dispose();
                this.Background = null;
            }
            // The font is freed only when it is not the shared origFnt, which other dropdowns
            // still use.
            if ((this.fnt != null) && (this.fnt != origFnt))
            {
                this.fnt.Dispose();
                this.fnt = null;
            }
            // Items are only removed from the list here, not disposed.
            this.Items.Clear();
        }

        /// <summary>
        /// A fresh page is built on each call, but the item objects are reused, so their First,
        /// Selected and Rectangle values are overwritten every time.
        /// </summary>
        public ASubPage CreateSubpage()
        {
            ASubPage subPage = new ASubPage();
            subPage.Name = "sDropDown";
            subPage.ItemHeight = AScale.Scale(30);
            // The panel is at most FullHeight - 2*ObenUnten tall, starting at ObenUnten/2. A
            // shorter list shrinks to 30 px per item and is centred vertically. For example, with
            // FullHeight 320 and 5 items the limit is 240 and the list needs 150, so height is 150
            // and top is 160 - 75 = 85.
            int top = ObenUnten / 2;
            int height = (AScale.FullHeight - ObenUnten) - ObenUnten;
            if ((this.Items.Count * 30) < height)
            {
                height = this.Items.Count * 30;
                top = (AScale.FullHeight / 2) - (height / 2);
            }
            // The list is 200 px wide and centred horizontally; the fill panel and the item rows
            // use the same left edge and width.
            subPage.MovableRect = new System.Drawing.Rectangle((AScale.FullWidth / 2) - 100, top, 200, height);
            // The background goes into Sticky before the fill panel, so it comes first in that
            // list.
            if (this.Background != null)
            {
                CBackground background = new CBackground();
                background.Image = this.Background;
                background.Rectangle = new System.Drawing.Rectangle(0, 0, AScale.FullWidth, AScale.FullHeight);
                subPage.Sticky.Add(background);
            }
            // Any earlier shared bckBlack is released and cleared before the new panel is made.
            if (bckBlack != null)
            {
                bckBlack.Dispose();
                bckBlack = null;
            }
            // CFillRect reloads its shared middle image at this height, so the panel matches the
            // list.
            CFillRect fillRect = new CFillRect(height);
            fillRect.Rectangle = new System.Drawing.Rectangle((AScale.FullWidth / 2) - 100, top, 200, height);
            subPage.Sticky.Add(fillRect);
            int index = 0;
            foreach (CDropDownItem dropDownItem in this.Items)
            {
                // Only the first row is marked First, and that suppresses its top separator in
                // CDropDownItem.DrawText.
                if (index == 0)
                {
                    dropDownItem.First = true;
                }
                else
                {
                    dropDownItem.First = false;
                }
                // Highlights from an earlier opening are cleared, and rows are stacked using the
                // page's GetNextMovableY.
                dropDownItem.Selected = false;
                dropDownItem.Rectangle = new System.Drawing.Rectangle((AScale.FullWidth / 2) - 100, subPage.GetNextMovableY, 200, 30);
                subPage.Movable.Add(dropDownItem);
                index++;
            }
            return subPage;
        }

        /// <summary>
        /// Nothing is painted here; the whole control is drawn in DrawText.
        /// </summary>
        public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
        {
        }

        public override void DrawText(Graphics Gfx, Point TopLeft)
        {
            if (this.Visible)
            {
                if (((Mitten != null) && (ImgRight != null)) && (Links != null))
                {
                    // The frame area sits 4 scaled px below the top and is 8 scaled px shorter
                    // than the control. The caps are drawn 3 scaled px above it.
                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(this.DLeft + TopLeft.X, this.DTop + AScale.Scale(4) + TopLeft.Y, this.DWidth, this.DHeight - AScale.Scale(8));
                    if (Links != null)
                    {
                        Gfx.DrawImage(Links, rect.Left - AScale.Scale(10), rect.Top - AScale.Scale(3));
                    }
                    // The middle strip is loaded at the full display width and reloaded when
                    // DFullWidth changes. It is then stretched from its whole source image to
                    // DWidth.
                    if ((Mitten != null) && (Mitten.Width != AScale.DFullWidth))
                    {
                        Mitten.Dispose();
                        Mitten = null;
                        Mitten = ASkin.PNGFromFile(@"controls\dropdown_m", AScale.DFullWidth, AScale.Scale(0x1c));
                    }
                    if (Mitten != null)
                    {
                        Gfx.DrawImage(Mitten, new System.Drawing.Rectangle(rect.Left, rect.Top - AScale.Scale(3), this.DWidth, Mitten.Height), new System.Drawing.Rectangle(0, 0, Mitten.Width, Mitten.Height), GraphicsUnit.Pixel);
                    }
                    // The pressed arrow is used while the control is held, and the normal arrow is
                    // used when the pressed one is not loaded.
                    if (this.Pressed && (ImgRight_p != null))
                    {
                        Gfx.DrawImage(ImgRight_p, rect.Right - AScale.Scale(20), rect.Top - AScale.Scale(3));
                    }
                    else if (ImgRight != null)
                    {
                        Gfx.DrawImage(ImgRight, rect.Right - AScale.Scale(20), rect.Top - AScale.Scale(3));
                    }
                }
                // The text area leaves 32 scaled px free at the right for the arrow and is centred
                // vertically.
                System.Drawing.Rectangle layoutRectangle = new System.Drawing.Rectangle(((this.DLeft + AScale.Scale(2)) + TopLeft.X), this.DTop + TopLeft.Y, this.DWidth - AScale.Scale(0x20), this.DHeight);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                // Text is drawn only for an existing selection whose item and DText are not null.
                if (((this.Items.Count > 0) && (this.selIndex > -1)) && ((this.Items[this.selIndex] != null) && (((CDropDownItem)this.Items[this.selIndex]).DText != null)))
                {
                    Gfx.DrawString(((CDropDownItem)this.Items[this.selIndex]).DText, this.fnt, Color, layoutRectangle, format);
                }
                format.Dispose();
            }
        }

        public int SelectedIndex
        {
            get
            {
                return this.selIndex;
            }
            set
            {
                // Assignments are ignored while the list is empty, so selIndex keeps its old
                // value.
                if (this.Items.Count >= 1)
                {
                    this.selIndex = value;
                    // Out-of-range values wrap around, so stepping by one cycles: with 3 items, -1
                    // becomes 2 and 3 becomes 0. Larger jumps are not reduced modulo, so 7 also
                    // becomes 0.
                    if (this.selIndex < 0)
                    {
                        this.selIndex = this.Items.Count - 1;
                    }
                    else if (this.selIndex > (this.Items.Count - 1))
                    {
                        this.selIndex = 0;
                    }
                    // The event is raised on every assignment, even when the index is unchanged,
                    // and before the font below is refitted.
                    if (this.SelectedIndexChanged != null)
                    {
                        this.SelectedIndexChanged(this);
                    }
                    // One line of origFnt is measured using "Lg". GetFontSize is then asked for a
                    // font that fits the selected text into DWidth by that height.
                    int textHeight = ACtrlsFunctions.GetTextHeight(AControl.Owner.CreateGraphics(), "Lg", origFnt, this.DWidth);
                    System.Drawing.Font oldFnt = this.fnt;
                    this.fnt = ACtrlsFunctions.GetFontSize(new Size(this.DWidth, textHeight), ((CDropDownItem)this.Items[this.selIndex]).DText, origFnt);
                    // The old font is released unless it is the shared origFnt or was returned
                    // again.
                    if ((oldFnt != null) && (oldFnt != this.fnt) && (oldFnt != origFnt))
                    {
                        oldFnt.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected item's DName, or "" when the lookup throws, as it does with no
        /// selection (index -1).
        /// </summary>
        public string SelectedItem
        {
            get
            {
                try
                {
                    return ((CDropDownItem)this.Items[this.SelectedIndex]).DName;
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Uses the same lookup for the displayed DText and returns "" on failure.
        /// </summary>
        public string SelectedItemText
        {
            get
            {
                try
                {
                    return ((CDropDownItem)this.Items[this.SelectedIndex]).DText;
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// This is the full-screen image layer behind the opened list page.
        /// </summary>
        public class CBackground : AControl
        {
            public Bitmap Image;
            public uint Transparency = 0xff;

            /// <summary>
            /// Empty because Image is the dropdown's Background, which ADropDown.Dispose frees.
            /// </summary>
            public override void Dispose()
            {
            }

            public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
            {
            }

            // drawn with the texts, as Mono draws nothing while the hdc is held
            public override void DrawText(Graphics Gfx, Point TopLeft)
            {
                // The image is drawn at the origin and TopLeft is ignored.
                if (this.Image != null)
                {
                    Gfx.DrawImage(this.Image, 0, 0);
                }
            }
        }

        /// <summary>
        /// One row of the opened list. DName is the value reported by SelectedItem, and DText is
        /// the label shown both in the row and in the closed dropdown.
        /// </summary>
        public class CDropDownItem : AControl
        {
            private static System.Drawing.Font origFnt = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Regular);
            private static Brush Color = ASkin.ForeColor;
            private static Brush ColorPressed = ASkin.ForeColor2;
            public string DName = "";
            public string DText = "";
            /// <summary>
            /// CreateSubpage sets this only on the first row, and such a row gets no separator
            /// above it.
            /// </summary>
            public bool First;
            private System.Drawing.Font fnt;
            /// <summary>
            /// CreateSubpage resets this. While it or Pressed is set, the row draws the highlight
            /// image and uses the ColorPressed brush.
            /// </summary>
            public bool Selected;
            private static Bitmap PressedBG = null;
            private static Bitmap Sep = null;

            public CDropDownItem(string name, string text)
            {
                this.DName = name;
                this.DText = text;
                this.fnt = (System.Drawing.Font)origFnt.Clone();
            }

            public override void Dispose()
            {
                if (this.fnt != null)
                {
                    this.fnt.Dispose();
                    this.fnt = null;
                }
            }

            public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
            {
            }

            public override void DrawText(Graphics Gfx, Point TopLeft)
            {
                // These images are loaded on first draw at 195 scaled px wide and are shared by
                // all rows.
                if (PressedBG == null)
                {
                    PressedBG = ASkin.PNGFromFile(@"controls\dropdown_p", AScale.Scale(0xc3), AScale.Scale(30));
                }
                if (Sep == null)
                {
                    Sep = ASkin.PNGFromFile(@"controls\dropdown_sep", AScale.Scale(0xc3), 2);
                }
                if (this.Selected || this.Pressed)
                {
                    // The highlight is centred on the row's horizontal midpoint.
                    Gfx.DrawImage(PressedBG, (this.DLeft + (this.DWidth / 2)) - (PressedBG.Width / 2), this.DTop + TopLeft.Y);
                }
                if (!this.First)
                {
                    int y = this.DTop + TopLeft.Y;
                    // Separators are skipped when the row's top lies within the scaled ObenUnten
                    // margin at the top or bottom of the screen.
                    if ((y > AScale.Scale(ADropDown.ObenUnten)) && (y < AScale.Scale(AScale.FullHeight - ADropDown.ObenUnten)))
                    {
                        Gfx.DrawImage(Sep, (this.DLeft + (this.DWidth / 2)) - (Sep.Width / 2), y);
                    }
                }
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Center;
                Brush brush = Color;
                if (this.Selected || this.Pressed)
                {
                    brush = ColorPressed;
                }
                // The label starts 16 scaled px in and keeps 10 scaled px free at the right. Only
                // the vertical offset TopLeft.Y is applied.
                Gfx.DrawString(this.DText, this.fnt, brush, new System.Drawing.Rectangle(this.DLeft + AScale.Scale(0x10), this.DTop + TopLeft.Y, this.DWidth - AScale.Scale(0x1a), this.DHeight), format);
                format.Dispose();
            }
        }

        /// <summary>
        /// This is the background panel behind the rows: a top cap, a middle image loaded at the
        /// list's height, and a bottom cap.
        /// </summary>
        public class CFillRect : AControl
        {
            public System.Drawing.Color col = System.Drawing.Color.White;
            /// <summary>
            /// These are static, so all panels share them. Each new CFillRect replaces iMid at its
            /// own height, which also changes what any earlier panel draws.
            /// </summary>
            private static Bitmap iTop;
            private static Bitmap iBottom;
            private static Bitmap iMid;

            /// <summary>
            /// H is in unscaled pixels; the middle image is loaded at its scaled height.
            /// </summary>
            public CFillRect(int H)
            {
                if (iMid != null)
                {
                    iMid.Dispose();
                    iMid = null;
                }
                iMid = ASkin.PNGFromFile(@"controls\dropdown_mid", AScale.Scale(200), AScale.Scale(H));
                if (iTop == null)
                {
                    iTop = ASkin.PNGFromFile(@"controls\dropdown_top", AScale.Scale(200), AScale.Scale(8));
                }
                if (iBottom == null)
                {
                    iBottom = ASkin.PNGFromFile(@"controls\dropdown_bottom", AScale.Scale(200), AScale.Scale(8));
                }
            }

            /// <summary>
            /// Frees only the height-specific middle image; the caps stay loaded for the next
            /// panel.
            /// </summary>
            public override void Dispose()
            {
                if (iMid != null)
                {
                    iMid.Dispose();
                    iMid = null;
                }
            }

            public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
            {
            }

            public override void DrawText(Graphics Gfx, Point TopLeft)
            {
                if (iMid != null)
                {
                    // The middle fills the rectangle, the top cap sits 8 scaled px above DTop and
                    // the bottom cap starts at DBottom. The caps therefore reach outside the
                    // rectangle, and TopLeft is not applied.
                    Gfx.DrawImage(iMid, this.DLeft, this.DTop);
                }
                if (iTop != null)
                {
                    Gfx.DrawImage(iTop, this.DLeft, this.DTop - AScale.Scale(8));
                }
                if (iBottom != null)
                {
                    Gfx.DrawImage(iBottom, this.DLeft, this.DBottom);
                }
            }
        }

        /// <summary>
        /// The sender is the dropdown whose SelectedIndex was assigned.
        /// </summary>
        public delegate void SelectedIndexChangedHandler(object sender);
    }
}
