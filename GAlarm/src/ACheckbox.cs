/*
 * Implements a touch checkbox that draws a checked or unchecked image on the left with a caption
 * beside it. The two images are static, so every instance shares them, and the constructor loads
 * them only while they are still null. A mouse-up toggles Checked, which raises CheckedChanged
 * only when the value really changes. Setting Text fits the font to the caption area and, when the
 * caption is taller than one line, turns spaces into line breaks between words. DrawText then
 * splits the caption on those breaks and paints each line in an equal share of the height.
 * ASmallChkBox reuses the same state and images, with the image on top and a centred caption
 * below.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;


namespace GAlarm
{
    public class ACheckbox : AControl
    {
        /// <summary>
        /// Shared by every instance and by ASmallChkBox. Each image is 36 by 36 after scaling.
        /// </summary>
        public static Bitmap ImgChecked = null, ImgNChecked = null;
        private static Brush Color = ASkin.ForeColor;
        /// <summary>
        /// Writing this field directly changes the state without raising CheckedChanged; only the
        /// Checked property notifies.
        /// </summary>
        public bool IsChecked;
        public Font fnt;

        /// <summary>
        /// Unfitted copy of the starting font, so every Text assignment fits from the same base
        /// size rather than from the last shrunk result.
        /// </summary>
        private Font origFnt;

        public event CheckedChangedHandler CheckedChanged;
        public bool Checked
        {
            get { return IsChecked; }
            set
            {

                // Assigning the current value again does nothing, so handlers run once per real
                // change.
                if (IsChecked != value)
                {
                    IsChecked = value;
                    if (CheckedChanged != null)
                    {
                        CheckedChanged(this);
                    }
                }
            }
        }

        public bool IsEnabled = true;
        private string text = "Checkbox";
        public ACheckbox()
        {
            fnt = new Font("Tahoma", 10F, FontStyle.Regular);
            origFnt = (Font)fnt.Clone();

            Width = AScale.FullWidth;
            Height = 44;
            Left = 0;

            if (ImgChecked == null)
            {
                ImgChecked = ASkin.PNGFromFile(@"common\checkbox_true", AScale.Scale(36), AScale.Scale(36));
            }
            if (ImgNChecked == null)
            {
                ImgNChecked = ASkin.PNGFromFile(@"common\checkbox_false", AScale.Scale(36), AScale.Scale(36));
            }


            MouseUp += new MouseUpHandler(CCheckbox_MouseUp);
        }

        void CCheckbox_MouseUp(object sender, MouseEventArgs e, bool Movable)
        {
            // A disabled box ignores taps but still draws its current state.
            if (IsEnabled == false)
            {
                return;
            }

            if (Checked == true)
            {
                Checked = false;
            }
            else
            {
                Checked = true;
            }

        }

        /// <summary>
        /// Turns earlier line breaks back into spaces and assigns Text twice, so the setter fits
        /// the font and wraps the caption again for the new size.
        /// </summary>
        private void AChkBox_SizeChanged(object sender)
        {
            string T = Text.Replace("\n", " ");
            Text = "";
            Text = T;
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                // Without an owner form there is nothing to measure with, so the text is stored
                // unwrapped and fnt keeps its previous value.
                if (AControl.Owner == null) return;

                // The fit area leaves 44 scaled pixels on the left for the image and 4 at top and
                // bottom, matching the rectangle DrawText uses.
                fnt = ACtrlsFunctions.GetFontSize(new Size(DWidth - AScale.Scale(44), DHeight - AScale.Scale(8)), text, origFnt);

                // Height of one line in the fitted font; any candidate line taller than this
                // counts as wrapped.
                int h = ACtrlsFunctions.GetTextHeight(AControl.Owner.CreateGraphics(), "Lg", fnt, DWidth);

                if (ACtrlsFunctions.GetTextHeight(AControl.Owner.CreateGraphics(), text, fnt, DWidth - AScale.Scale(44)) > h)
                {
                    // Greedy word wrap: words are added to the current line until the line would
                    // grow past one line, and then the space before that word becomes a newline.
                    string[] strGood = text.Split(' ');

                    string sNow = "";
                    int pos = 0;
                    for (int i = 0; i < strGood.Length; i++)
                    {
                        string sL;
                        if (i > 0)
                        {
                            sL = sNow + string.Format(" {0}", strGood[i]);
                        }
                        else
                        {
                            sL = strGood[i];
                        }
                        if (ACtrlsFunctions.GetTextHeight(AControl.Owner.CreateGraphics(), sL, fnt, DWidth - AScale.Scale(44)) > h)
                        {
                            // pos - 1 is the index of the space before word i, and swapping it for
                            // a newline keeps the length the same, so pos stays valid. For "Wake
                            // me up", if "Wake me" is too tall, then at i = 1 pos is 5 and text
                            // becomes "Wake\nme up". A first word too long on its own is never
                            // broken.
                            if (i > 0) text = text.Substring(0, pos - 1) + "\n" + text.Substring(pos);
                            sNow = strGood[i];
                        }
                        else
                        {
                            sNow = sL;
                        }
                        // Moves past the word and the single space after it.
                        pos += strGood[i].Length + 1;
                    }
                }
            }
        }

        /// <summary>
        /// All painting for this control is done in DrawText.
        /// </summary>
        public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
        {

        }

        public override void DrawText(Graphics Gfx, Point TopLeft)
        {
            // The image sits 4 scaled pixels in from the control's top-left corner.
            if (IsChecked == true && ImgChecked != null)
            {
                Gfx.DrawImage(ImgChecked, this.DLeft + AScale.Scale(4) + TopLeft.X, this.DTop + AScale.Scale(4) + TopLeft.Y);
            }
            else if (IsChecked == false && ImgNChecked != null)
            {
                Gfx.DrawImage(ImgNChecked, this.DLeft + AScale.Scale(4) + TopLeft.X, this.DTop + AScale.Scale(4) + TopLeft.Y);
            }

            if(text == null) return;
            Rectangle R = new Rectangle(DLeft + AScale.Scale(44) + TopLeft.X, DTop + AScale.Scale(4) + TopLeft.Y, DWidth - AScale.Scale(40) - AScale.Scale(4), DHeight - AScale.Scale(8));
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            string[] strGood = text.Split('\n');

            // Each line gets an equal band and is centred vertically within it; with a 36-pixel
            // area and two lines, each band is 18 high.
            R.Height /= strGood.Length;
            int h;

            h = R.Height;

            for (int i = 0; i < strGood.Length; i++)
            {
                if (i > 0)
                {
                    R.Y += h;
                }

                Gfx.DrawString(strGood[i], fnt, Color, R, sf);
            }
            sf.Dispose();

        }

        public override void Dispose()
        {
        }

    }

    /// <summary>
    /// Compact variant, 34 by 52, with the box image at the top and the caption centred in the
    /// space below it.
    /// </summary>
    public class ASmallChkBox : ACheckbox
    {
        public ASmallChkBox()
            : base()
        {
            Width = 34;
            Height = 52;
        }

        public override void Dispose()
        {
            
        }

        public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
        {
        }

        public override void DrawText(Graphics Gfx, Point TopLeft)
        {
            // Drawn one scaled pixel left of the control's edge.
            int dLeft = this.DLeft + TopLeft.X - AScale.Scale(1);
            int dTop = this.DTop + TopLeft.Y;

            if (IsChecked == true && ImgChecked != null)
            {
                Gfx.DrawImage(ImgChecked, dLeft, dTop);
            }
            else if (ImgNChecked != null)
            {
                Gfx.DrawImage(ImgNChecked, dLeft, dTop);
            }

            // The caption area starts 36 scaled pixels down, below the image, and spans the full
            // width.
            Rectangle R = new Rectangle(DLeft + TopLeft.X, DTop + AScale.Scale(36) + TopLeft.Y, DWidth, DHeight - AScale.Scale(36));
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            Gfx.DrawString(this.Text, this.fnt, ASkin.ForeColor, R, sf);
            sf.Dispose();
        }
    }
}
