/*
 * Implements a slide-up menu pinned to the bottom of the screen. It has a 35-pixel bar with a
 * show/hide toggle, and above the bar eight image buttons sit on a grid of 80-pixel cells. The
 * grid has three columns in portrait, five in wide landscape and four in other landscape. The
 * constructor builds the bar images, creates the buttons and wires each one to a handler on the
 * static owner form, so AControl.Owner must already be set. MouseDown records which button a press
 * lands on, and MouseUp either toggles the menu from the bar or collapses it and passes the
 * release to that button. LoadButtons must run before any button appears, since a button draws
 * nothing until its normal image exists.
 */
using Microsoft.WindowsCE.Forms;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using IImage = GAlarm.Skin.IImage;

namespace GAlarm
{
    public class AMenu : AControl
    {
        /// <summary>
        /// Per-instance images: the bar, the one-pixel top line, and the toggle images shown while
        /// the menu is hidden (imgShow) or open (imgHide).
        /// </summary>
        private Bitmap imgBar, imgHide, imgShow, imgTop;

        private AMenuButton btnAdd, btnQuick, btnExe, btnEdit, btnTest, btnDel, btnOptions, btnExit;
        /// <summary>
        /// Static, so it is created by the first constructor and shared with AMenuButton for
        /// captions; Dispose does not release it.
        /// </summary>
        private static StringFormat sf;
        /// <summary>
        /// White is used for button captions, and the dark grey fills the open menu's background.
        /// </summary>
        private static Brush Color = new SolidBrush(System.Drawing.Color.White),
                             BGColor = new SolidBrush(System.Drawing.Color.FromArgb(40, 40, 40));
        /// <summary>
        /// Caption font shared with AMenuButton, which measures and draws with it.
        /// </summary>
        private static Font Font = new Font("Tahoma", 8F, FontStyle.Regular);

        /// <summary>
        /// True while the menu is collapsed to its bar; the constructor starts it collapsed.
        /// </summary>
        public bool Hidden;
        /// <summary>
        /// OldHeight and Speed are written in MouseUp (the current scaled height, and 14 scaled
        /// pixels); nothing in this class reads them.
        /// </summary>
        public int OldHeight;
        public double Speed;
        /// <summary>
        /// Open height in unscaled units: 276 in portrait is three 80-pixel rows plus the 1-pixel
        /// top line and the 35-pixel bar, and 196 in landscape is two rows plus the same.
        /// </summary>
        public int FullHeight;

        public AMenu()
        {
            Hidden = true;
            FullHeight = 276 ;

            if (sf == null)
            {
                sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;
            }


            // The portrait value assigned above is replaced here according to orientation.
            if (AScale.IsLandscape)
            {
                FullHeight = 196 ;
            }
            else
            {
                FullHeight = 276 ;
            }

            if (imgBar == null)
            {
                // The bar and the top line are stretched to the full scaled screen width; the bar
                // is 35 scaled pixels high.
                imgBar = ASkin.PNGFromFile(@"frmStart\nav_bottom", AScale.DFullWidth, AScale.Scale(35));
            }

            if (imgTop == null)
            {
                imgTop = ASkin.PNGFromFile(@"frmStart\nav_top", AScale.DFullWidth, AScale.Scale(1));
            }

            if (imgShow == null)
            {
                // The toggle image is composed by clearing to black and drawing the left 40-by-35
                // slice of the bar as background. The icon is then drawn on top through an HDC,
                // which is released before the Graphics is disposed.
                IImage im;
                im = ASkin.IPNGFromFile(@"frmStart\nav_show");
                imgShow = ABitmap.Bmp(AScale.Scale(40), AScale.Scale(35));

                using (Graphics Gfx = Graphics.FromImage(imgShow))
                {
                    Gfx.Clear(System.Drawing.Color.Black);

                    if (imgBar != null)
                    {
                        Gfx.DrawImage(imgBar, 0, 0);
                    }

                    IntPtr hdc;
                    hdc = Gfx.GetHdc();
                    Rectangle r = new Rectangle(0, 0, imgShow.Width, imgShow.Height);
                    im.Draw(hdc, ref r, null);
                    Gfx.ReleaseHdc(hdc);
                }
            }
            // Same composition as imgShow, using the hide icon.
            if (imgHide == null)
            {
                IImage im;
                im = ASkin.IPNGFromFile(@"frmStart\nav_hide");
                imgHide = ABitmap.Bmp(AScale.Scale(40), AScale.Scale(35));

                using (Graphics Gfx = Graphics.FromImage(imgHide))
                {

                    Gfx.Clear(System.Drawing.Color.Black);

                    if (imgBar != null)
                    {
                        Gfx.DrawImage(imgBar, 0, 0);
                    }

                    IntPtr hdc;
                    hdc = Gfx.GetHdc();
                    Rectangle r = new Rectangle(0, 0, imgHide.Width, imgHide.Height);
                    im.Draw(hdc, ref r, null);
                    Gfx.ReleaseHdc(hdc);
                }
            }
            if (btnAdd == null)
            {
                // Captions come from entries 235 to 242 of Variables.Languages. The handlers live
                // on the owner form, so AControl.Owner must be non-null here.
                btnAdd = new AMenuButton(this, @"frmStart\button_add", @"frmStart\button_add_p", Variables.Languages[235]);
                btnAdd.MouseUp+=new MouseUpHandler(AControl.Owner.btnAddAdd_MouseUp);
            }
            // Positions are in unscaled grid units: columns start at 0, 80, 160, 240 and 320, and
            // rows start at 1, 81 and 161. The extra 1 leaves room for the top line.
            btnAdd.Top = AScale.Scale(1);
            btnAdd.Left = AScale.Scale(0);
            if (btnQuick == null)
            {
                btnQuick = new AMenuButton(this, @"frmStart\button_quick", @"frmStart\button_quick_p", Variables.Languages[236]);
                btnQuick.MouseUp+=new MouseUpHandler(AControl.Owner.btnAddQuick_MouseUp);
            }
            btnQuick.Top = AScale.Scale(1);
            btnQuick.Left = AScale.Scale(80);
            if (btnExe == null)
            {
                btnExe = new AMenuButton(this, @"frmStart\button_exe", @"frmStart\button_exe_p", Variables.Languages[237]);
                btnExe.MouseUp+=new MouseUpHandler(AControl.Owner.btnAddProg_MouseUp);
            }
            btnExe.Top = AScale.Scale(1);
            btnExe.Left = AScale.Scale(160);
            if (btnEdit == null)
            {
                btnEdit = new AMenuButton(this, @"frmStart\button_edit", @"frmStart\button_edit_p", Variables.Languages[238]);
                btnEdit.MouseUp+=new MouseUpHandler(AControl.Owner.btnEditEdit_MouseUp);
            }
            // Edit is the fourth button, so in portrait it starts the second row and in landscape
            // it takes the fourth column of the first row.
            if (!AScale.IsLandscape)
            {
                btnEdit.Top = AScale.Scale(81);
                btnEdit.Left = AScale.Scale(0);
            }
            else
            {
                btnEdit.Top = AScale.Scale(1);
                btnEdit.Left = AScale.Scale(240);
            }
            if (btnTest == null)
            {
                btnTest = new AMenuButton(this, @"frmStart\button_test", @"frmStart\button_test_p", Variables.Languages[239]);
                btnTest.MouseUp+=new MouseUpHandler(AControl.Owner.btnEditPlay_MouseUp);            
            }
            // Non-wide landscape fits only four columns, so Test wraps to the start of the second
            // row.
            if (!AScale.IsLandscape)
            {
                btnTest.Top = AScale.Scale(81);
                btnTest.Left = AScale.Scale(80);
            }
            else if (AScale.IsWideScreen)
            {
                btnTest.Top = AScale.Scale(1);
                btnTest.Left = AScale.Scale(320);
            }
            else
            {
                btnTest.Top = AScale.Scale(81);
                btnTest.Left = AScale.Scale(0);
            }
            if (btnDel == null)
            {
                btnDel = new AMenuButton(this, @"frmStart\button_del", @"frmStart\button_del_p", Variables.Languages[240]);
                btnDel.MouseUp+=new MouseUpHandler(AControl.Owner.btnEditDel_MouseUp);               
            }
            if (!AScale.IsLandscape)
            {
                btnDel.Top = AScale.Scale(81);
                btnDel.Left = AScale.Scale(160);
            }
            else if (AScale.IsWideScreen)
            {
                btnDel.Top = AScale.Scale(81);
                btnDel.Left = AScale.Scale(0);
            }
            else
            {
                btnDel.Top = AScale.Scale(81);
                btnDel.Left = AScale.Scale(80);
            }
            if (btnOptions == null)
            {
                btnOptions = new AMenuButton(this, @"frmStart\button_options", @"frmStart\button_options_p", Variables.Languages[241]);
                btnOptions.MouseUp += new MouseUpHandler(AControl.Owner.btnOptions_MouseUp);
            }
            if (!AScale.IsLandscape)
            {
                btnOptions.Top = AScale.Scale(161);
                btnOptions.Left = AScale.Scale(0);
            }
            else if (AScale.IsWideScreen)
            {
                btnOptions.Top = AScale.Scale(81);
                btnOptions.Left = AScale.Scale(80);
            }
            else
            {
                btnOptions.Top = AScale.Scale(81);
                btnOptions.Left = AScale.Scale(160);
            }
            if (btnExit == null)
            {
                btnExit = new AMenuButton(this, @"frmStart\button_exit", @"frmStart\button_exit_p", Variables.Languages[242]);
                btnExit.MouseUp+=new MouseUpHandler(AControl.Owner.btnExit_MouseUp);
            }
            if (!AScale.IsLandscape)
            {
                btnExit.Top = AScale.Scale(161);
                btnExit.Left = AScale.Scale(80);
            }
            else if (AScale.IsWideScreen)
            {
                btnExit.Top = AScale.Scale(81);
                btnExit.Left = AScale.Scale(160);
            }
            else
            {
                btnExit.Top = AScale.Scale(81);
                btnExit.Left = AScale.Scale(240);
            }


            MouseDown += new MouseDownHandler(AMenu_MouseDown);
            MouseUp += new MouseUpHandler(AMenu_MouseUp);
        }

        /// <summary>
        /// The button under the finger at MouseDown. It is null when the press hit the bar, a
        /// hidden menu or an empty cell, and MouseUp acts only on this button.
        /// </summary>
        AMenuButton MoDoCtrl;

        /// <summary>
        /// Only marks the pressed state and repaints; any button action happens in AMenu_MouseUp.
        /// </summary>
        void AMenu_MouseDown(object sender, MouseEventArgs e, bool Movable)
        {
            //If pressed outside of buttons, and he presses on panel press it down
            MoDoCtrl = null;
            // e.Y is compared with DHeight, so it is measured from the menu's top, and the bottom
            // 35 scaled pixels are the bar. Any press while hidden, or on the bar, marks the menu
            // itself as pressed and skips the grid.
            if (Hidden || e.Y >= this.DHeight-AScale.Scale(35))
            {
                Pressed = true;
                return;
            }
            else
            {
                Pressed = false;
            }
            // This hit test mirrors the constructor's layout; cells with no button, such as the
            // third column of the portrait third row, leave MoDoCtrl null.
            if (!AScale.IsLandscape)
            {
                if (e.Y <= AScale.Scale(81))
                {
                    if (e.X <= AScale.Scale(80))
                    {
                        MoDoCtrl = btnAdd;
                        btnAdd.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(160))
                    {
                        MoDoCtrl = btnQuick;
                        btnQuick.Pressed = true;
                    }
                    else
                    {
                        MoDoCtrl = btnExe;
                        btnExe.Pressed = true;
                    }
                }
                else if (e.Y <= AScale.Scale(161))
                {
                    if (e.X <= AScale.Scale(80))
                    {
                        MoDoCtrl = btnEdit;
                        btnEdit.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(160))
                    {
                        MoDoCtrl = btnTest;
                        btnTest.Pressed = true;
                    }
                    else
                    {
                        MoDoCtrl = btnDel;
                        btnDel.Pressed = true;
                    }
                }
                else if (e.Y <= AScale.Scale(241))
                {
                    if (e.X <= AScale.Scale(80))
                    {
                        MoDoCtrl = btnOptions;
                        btnOptions.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(160))
                    {
                        MoDoCtrl = btnExit;
                        btnExit.Pressed = true;
                    }
                }
            }
            else if (AScale.IsWideScreen)
            {
                if (e.Y <= AScale.Scale(81))
                {
                    if (e.X <= AScale.Scale(80))
                    {
                        MoDoCtrl = btnAdd;
                        btnAdd.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(160))
                    {
                        MoDoCtrl = btnQuick;
                        btnQuick.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(240))
                    {
                        MoDoCtrl = btnExe;
                        btnExe.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(320))
                    {
                        MoDoCtrl = btnEdit;
                        btnEdit.Pressed = true;
                    }
                    else
                    {
                        MoDoCtrl = btnTest;
                        btnTest.Pressed = true;
                    }
                }
                else if (e.Y <= AScale.Scale(161))
                {
                    if (e.X <= AScale.Scale(80))
                    {
                        MoDoCtrl = btnDel;
                        btnDel.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(160))
                    {
                        MoDoCtrl = btnOptions;
                        btnOptions.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(240))
                    {
                        MoDoCtrl = btnExit;
                        btnExit.Pressed = true;
                    }
                }
            }
            else
            {
                if (e.Y <= AScale.Scale(81))
                {
                    if (e.X <= AScale.Scale(80))
                    {
                        MoDoCtrl = btnAdd;
                        btnAdd.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(160))
                    {
                        MoDoCtrl = btnQuick;
                        btnQuick.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(240))
                    {
                        MoDoCtrl = btnExe;
                        btnExe.Pressed = true;
                    }
                    else
                    {
                        MoDoCtrl = btnEdit;
                        btnEdit.Pressed = true;
                    }
                }
                else if (e.Y <= AScale.Scale(161))
                {
                    if (e.X <= AScale.Scale(80))
                    {
                        MoDoCtrl = btnTest;
                        btnTest.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(160))
                    {
                        MoDoCtrl = btnDel;
                        btnDel.Pressed = true;
                    }
                    else if (e.X <= AScale.Scale(240))
                    {
                        MoDoCtrl = btnOptions;
                        btnOptions.Pressed = true;
                    }
                    else
                    {
                        MoDoCtrl = btnExit;
                        btnExit.Pressed = true;
                    }
                }
            }
            // Repaints only the menu, to show the highlighted button.
            AControl.Owner.DoInvalidateMenu();
        }

        /// <summary>
        /// Every pressed flag is cleared first, so no button stays highlighted whichever branch
        /// follows.
        /// </summary>
        void AMenu_MouseUp(object sender, MouseEventArgs e, bool Movable)
        {
            Pressed = false;
            btnAdd.Pressed = false;
            btnQuick.Pressed = false;
            btnExe.Pressed = false;
            btnEdit.Pressed = false;
            btnTest.Pressed = false;
            btnDel.Pressed = false;
            btnOptions.Pressed = false;
            btnExit.Pressed = false;

            OldHeight = DHeight;

            // The menu toggles only when no button was recorded at MouseDown. A press that began
            // on a button and was released on the bar leaves the menu as it is.
            if (Hidden || e.Y >= this.DHeight-AScale.Scale(35))
            {
                if (MoDoCtrl == null)
                {
                    Speed = AScale.Scale(14);
                    Hidden = !Hidden;
                    if (Hidden==true)
                    {

                        // Collapsing shrinks the menu to the bar at the bottom of the screen. It
                        // gives the current subpage the area between the top strip (40 when flight
                        // mode is shown, else 25) and the bar as its movable region.
                        this.Height = 35 ;
                        this.Top = AScale.FullHeight - 35;
                        if (Variables.ShowFlightMode == true)
					    {
                            frmStart.frmM.CurrentSubpage.MovableRect = new Rectangle(0, 40, AScale.FullWidth, AScale.FullHeight - 40 - 35);
                        }
                        else
                        {
                            frmStart.frmM.CurrentSubpage.MovableRect = new Rectangle(0, 25, AScale.FullWidth, AScale.FullHeight - 25 - 35);
                        }
                        // Also resets the subpage's drag offset.
                        frmStart.frmM.CurrentSubpage.MouseMoveTopLeft = new Point(0,0) ;
                        AControl.Owner.DoInvalidate();
                    }
                    else
                    {
                        // Opening only repaints the menu; Height is not changed in this method.
                        AControl.Owner.DoInvalidateMenu();
                    }
                }               
            }
            else
            {
                // A release inside the open grid always collapses the menu first. The full repaint
                // plus Application.DoEvents paints the collapsed screen before the chosen button's
                // handler runs.
                Hidden = true;
                this.Height = 35;
                this.Top = AScale.FullHeight - 35;
                if (Variables.ShowFlightMode == true)
                {
                    frmStart.frmM.CurrentSubpage.MovableRect = new Rectangle(0, 40, AScale.FullWidth, AScale.FullHeight - 40 - 35);
                }
                else
                {
                    frmStart.frmM.CurrentSubpage.MovableRect = new Rectangle(0, 25, AScale.FullWidth, AScale.FullHeight - 25 - 35);
                }
                AControl.Owner.DoInvalidate();
                Application.DoEvents();
                if (!AScale.IsLandscape)
                {
                    // A button fires only if it was the one pressed and the release is in the same
                    // row, not to the right of its column. Each column test is an upper bound
                    // tried in order, and the last column has no X test. After pressing Quick, a
                    // release at scaled X 40 or 120 fires it, but at 200 nothing fires.
                    if (e.Y <= AScale.Scale(81))
                    {
                        if (e.X <= AScale.Scale(80) && MoDoCtrl == btnAdd)
                        {
                            btnAdd.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(160) && MoDoCtrl == btnQuick)
                        {
                            btnQuick.OnMouseUp(e, false);
                            return;
                        }
                        else if (MoDoCtrl == btnExe)
                        {
                            btnExe.OnMouseUp(e, false);
                            return;
                        }
                    }
                    else if (e.Y <= AScale.Scale(161))
                    {
                        if (e.X <= AScale.Scale(80) && MoDoCtrl == btnEdit)
                        {
                            btnEdit.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(160) && MoDoCtrl == btnTest)
                        {
                            btnTest.OnMouseUp(e, false);
                            return;
                        }
                        else if (MoDoCtrl == btnDel)
                        {
                            btnDel.OnMouseUp(e, false);
                            return;
                        }
                    }
                    else if (e.Y <= AScale.Scale(241))
                    {
                        if (e.X <= AScale.Scale(80) && MoDoCtrl == btnOptions)
                        {
                            btnOptions.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(160) && MoDoCtrl == btnExit)
                        {
                            btnExit.OnMouseUp(e, false);
                            return;
                        }
                    }
                }
                else if (AScale.IsWideScreen)
                {
                    // Wide landscape: five buttons in the first row and three in the second,
                    // matching the layout and hit test.
                    if (e.Y <= AScale.Scale(81))
                    {
                        if (e.X <= AScale.Scale(80) && MoDoCtrl == btnAdd)
                        {
                            btnAdd.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(160) && MoDoCtrl == btnQuick)
                        {
                            btnQuick.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(240) && MoDoCtrl == btnExe)
                        {
                            btnExe.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(320) && MoDoCtrl == btnEdit)
                        {
                            btnEdit.OnMouseUp(e, false);
                            return;
                        }
                        else if (MoDoCtrl == btnTest)
                        {
                            btnTest.OnMouseUp(e, false);
                            return;
                        }
                    }
                    else if (e.Y <= AScale.Scale(161))
                    {
                        if (e.X <= AScale.Scale(80) && MoDoCtrl == btnDel)
                        {
                            btnDel.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(160) && MoDoCtrl == btnOptions)
                        {
                            btnOptions.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(240) && MoDoCtrl == btnExit)
                        {
                            btnExit.OnMouseUp(e, false);
                            return;
                        }
                    }
                }
                else
                {
                    // Other landscape: four buttons in each of two rows.
                    if (e.Y <= AScale.Scale(81))
                    {
                        if (e.X <= AScale.Scale(80) && MoDoCtrl == btnAdd)
                        {
                            btnAdd.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(160) && MoDoCtrl == btnQuick)
                        {
                            btnQuick.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(240) && MoDoCtrl == btnExe)
                        {
                            btnExe.OnMouseUp(e, false);
                            return;
                        }
                        else if (MoDoCtrl == btnEdit)
                        {
                            btnEdit.OnMouseUp(e, false);
                            return;
                        }
                    }
                    else if (e.Y <= AScale.Scale(161))
                    {
                        if (e.X <= AScale.Scale(80) && MoDoCtrl == btnTest)
                        {
                            btnTest.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(160) && MoDoCtrl == btnDel)
                        {
                            btnDel.OnMouseUp(e, false);
                            return;
                        }
                        else if (e.X <= AScale.Scale(240) && MoDoCtrl == btnOptions)
                        {
                            btnOptions.OnMouseUp(e, false);
                            return;
                        }
                        else if (MoDoCtrl == btnExit)
                        {
                            btnExit.OnMouseUp(e, false);
                            return;
                        }
                    }
                }
            }
        }
        
        public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
        {

        }

        /// <summary>
        /// Height here is in unscaled units; the background and buttons are drawn only when the
        /// menu is taller than its bar.
        /// </summary>
        public override void DrawText(Graphics Gfx, Point TopLeft)
        {
            if (this.Height > 35)
            {
                Gfx.FillRectangle(BGColor, new Rectangle(0, this.DTop, this.DWidth, this.DHeight));

                if (imgTop != null)
                {
                    Gfx.DrawImage(imgTop, 0, this.DTop);
                }

                // Rows appear as the height passes each one: the first above 36, the second above
                // 116 (35 + 1 + 80) and the third above 196. So a partly grown menu shows only the
                // rows that fit.
                if (!AScale.IsLandscape)
                {
                    if (this.Height > 36)
                    {
                        btnAdd.DrawText(Gfx, TopLeft);
                        btnQuick.DrawText(Gfx, TopLeft);
                        btnExe.DrawText(Gfx, TopLeft);
                        if (this.Height > 116)
                        {
                            btnEdit.DrawText(Gfx, TopLeft);
                            btnTest.DrawText(Gfx, TopLeft);
                            btnDel.DrawText(Gfx, TopLeft);
                            if (this.Height > 196)
                            {
                                btnOptions.DrawText(Gfx, TopLeft);
                                btnExit.DrawText(Gfx, TopLeft);
                            }
                        }
                    }
                }
                else if (AScale.IsWideScreen)
                {
                    // Landscape layouts have two rows, so every button is shown once the height
                    // passes 116.
                    if (this.Height > 36)
                    {
                        btnAdd.DrawText(Gfx, TopLeft);
                        btnQuick.DrawText(Gfx, TopLeft);
                        btnExe.DrawText(Gfx, TopLeft);
                        btnEdit.DrawText(Gfx, TopLeft);
                        btnTest.DrawText(Gfx, TopLeft);
                        if (this.Height > 116)
                        {
                            btnDel.DrawText(Gfx, TopLeft);
                            btnOptions.DrawText(Gfx, TopLeft);
                            btnExit.DrawText(Gfx, TopLeft);
                        }
                    }
                }
                else
                {
                    if (this.Height > 36)
                    {
                        btnAdd.DrawText(Gfx, TopLeft);
                        btnQuick.DrawText(Gfx, TopLeft);
                        btnExe.DrawText(Gfx, TopLeft);
                        btnEdit.DrawText(Gfx, TopLeft);
                        if (this.Height > 116)
                        {
                            btnTest.DrawText(Gfx, TopLeft);
                            btnDel.DrawText(Gfx, TopLeft);
                            btnOptions.DrawText(Gfx, TopLeft);
                            btnExit.DrawText(Gfx, TopLeft);
                        }
                    }
                }
            }

            // The bar is anchored to DBottom, so it stays at the bottom edge whatever the current
            // height.
            if (imgBar != null)
            {
                Gfx.DrawImage(imgBar, 0, this.DBottom - imgBar.Height);
            }

            // The toggle is centred horizontally over the bar; Hidden decides which image is
            // drawn.
            if (Hidden == true && imgShow != null)
            {
                Gfx.DrawImage(imgShow, AScale.DFullWidth / 2 - imgShow.Width / 2, this.DBottom - imgShow.Height);
            }
            else if (Hidden == false && imgHide != null)
            {
                Gfx.DrawImage(imgHide, AScale.DFullWidth / 2 - imgHide.Width / 2, this.DBottom - imgHide.Height);
            }
        }

        /// <summary>
        /// Releases the instance bitmaps and each button's images; the static font, brushes and
        /// StringFormat remain for other instances.
        /// </summary>
        public override void Dispose()
        {
            if (imgBar != null)
            {
                imgBar.Dispose();
                imgBar = null;
            }

            if (imgTop != null)
            {
                imgTop.Dispose();
                imgTop = null;
            }

            btnAdd.Dispose();
            btnQuick.Dispose();
            btnExe.Dispose();
            btnEdit.Dispose();
            btnTest.Dispose();
            btnDel.Dispose();
            btnOptions.Dispose();
            btnExit.Dispose();

            if (imgShow != null)
            {
                imgShow.Dispose();
                imgShow = null;
            }


            if (imgHide != null)
            {
                imgHide.Dispose();
                imgHide = null;
            }


        }

        /// <summary>
        /// Normal images are built on the calling thread and the owner is repainted, so the menu
        /// can show at once. Pressed images follow on a below-normal-priority thread.
        /// </summary>
        public void LoadButtons()
        {
            btnAdd.DoLoad();
            btnQuick.DoLoad();
            btnExe.DoLoad();
            btnEdit.DoLoad();
            btnTest.DoLoad();
            btnDel.DoLoad();
            btnOptions.DoLoad();
            btnExit.DoLoad();

            AControl.Owner.DoInvalidate();

            // Until a button's pressed image exists, pressing it draws its normal image.
            Thread t = new Thread(LoadPressed);
            t.Priority = ThreadPriority.BelowNormal;
            t.Start();
        }

        /// <summary>
        /// Runs on the background thread started by LoadButtons.
        /// </summary>
        void LoadPressed()
        {
            btnAdd.DoLoadPressed();
            btnQuick.DoLoadPressed();
            btnExe.DoLoadPressed();
            btnEdit.DoLoadPressed();
            btnTest.DoLoadPressed();
            btnDel.DoLoadPressed();
            btnOptions.DoLoadPressed();
            btnExit.DoLoadPressed();
        }

        /// <summary>
        /// One grid button whose caption is drawn into its bitmap when the image is loaded, so
        /// drawing it is a single image copy.
        /// </summary>
        internal class AMenuButton : AControl
        {
            private static Thread LoadThread;



            private Bitmap Image, Image_p;

            private string sImage, sImage_p, Text;

            /// <summary>
            /// Refers to the containing menu and hides the static AControl.Owner form inside this
            /// class, which the methods therefore reach by its full name.
            /// </summary>
            private AMenu Owner;


            /// <summary>
            /// Only stores the image paths and the caption; no bitmap is loaded until DoLoad or
            /// DoLoadPressed.
            /// </summary>
            public AMenuButton(AMenu Parent, string File, string FilePressed, string Name)
            {
                this.Owner = Parent;
                this.sImage = File;
                this.sImage_p = FilePressed;
                this.Text = Name;
                this.Width = 160;
                this.Height = 160;
            }

            private static bool IsLoadThread = false;

            public void DoLoad()
            {
                // Loads nothing once the owner form is closing.
                if (AControl.Owner.IsClosing == true)
                {
                    return;
                }

                // Loads only once; later calls keep the existing bitmap.
                if (this.Image == null)
                {

                    Image = ASkin.PNGFromFile(sImage, AScale.Scale(80), AScale.Scale(80));

                    if (Image != null)
                    {
                        using (Graphics Gfx = Graphics.FromImage(Image))
                        {
                            try
                            {
                                // The caption is measured at 72 scaled pixels wide, placed 4
                                // pixels from the left and centred vertically on y = 65. With H =
                                // 20 it spans 55 to 75, across the lower part of the 80-pixel
                                // image.
                                int H = ACtrlsFunctions.GetTextHeight(AControl.Owner.CreateGraphics(), Text, AMenu.Font, AScale.Scale(72), true);

                                Gfx.DrawString(Text, AMenu.Font, AMenu.Color, new Rectangle(AScale.Scale(4), AScale.Scale(65) - H / 2, AScale.Scale(72), H), AMenu.sf);
                            }
                            catch
                            {
                                // If measuring or drawing throws, Image is already assigned, so
                                // the button keeps an image without a caption.
                                return;
                            }
                        }

                    }
                }
                IsLoadThread = false;
            }

            public void DoLoadPressed()
            {
                if (AControl.Owner.IsClosing == true)
                {
                    return;
                }

                if (Image_p == null)
                {
                    // The bitmap is built in a local and stored in Image_p only after its caption
                    // is drawn, so DrawText on the UI thread sees either null or a finished image.
                    Bitmap bmp = ASkin.PNGFromFile(sImage_p, AScale.Scale(80), AScale.Scale(80));

                    if (bmp != null)
                    {
                        using (Graphics Gfx = Graphics.FromImage(bmp))
                        {
                            try
                            {
                                int H = ACtrlsFunctions.GetTextHeight(AControl.Owner.CreateGraphics(), Text, AMenu.Font, AScale.Scale(72), true);

                                Gfx.DrawString(Text, AMenu.Font, AMenu.Color, new Rectangle(AScale.Scale(4), AScale.Scale(65) - H / 2, AScale.Scale(72), H), AMenu.sf);
                            }
                            catch
                            {
                                // On failure Image_p stays null, so the pressed state uses the
                                // normal image.
                                return;
                            }
                        }

                    }
                    Image_p = bmp;
                }
                IsLoadThread = false;
            }

            public override void DrawText(Graphics Gfx, Point TopLeft)
            {
                // Nothing is drawn until DoLoad has produced the normal image.
                if (Image == null)
                {
                    return;
                }

                if (Pressed == true && Image_p != null)
                {
                    // Button coordinates are relative to the menu, so the menu's own DLeft and
                    // DTop are added.
                    Gfx.DrawImage(Image_p, this.Owner.DLeft + this.DLeft, this.Owner.DTop + this.DTop);
                    return;
                }
                if (Image != null)
                {
                    Gfx.DrawImage(Image, this.Owner.DLeft + this.DLeft, this.Owner.DTop + this.DTop);
                }
            }

            /// <summary>
            /// Both images are set back to null, so a disposed button draws nothing.
            /// </summary>
            public override void Dispose()
            {
                if (Image != null)
                {
                    Image.Dispose();
                    Image = null;
                }

                if (Image_p != null)
                {
                    Image_p.Dispose();
                    Image_p = null;
                }
            }

            public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
            {

            }
        }
    }
}
