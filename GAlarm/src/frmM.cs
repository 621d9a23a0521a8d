/*
 * Provides a touch-driven number stepper, an empty spacer for custom-drawn pages, and a dialog
 * that saves the owner name and registration key. ANumeric changes its value on a tap and keeps
 * repeating, faster over time, while a button is held. A tap steps the value once and starts a
 * timer, each tick steps again and repaints, and releasing the button stops it. DrawText
 * recomputes the button rectangles that the tap handler tests, so a tap only registers after the
 * control has been painted once. frmRegKey writes to the registry from its Closing handler, so
 * every way of closing saves unless Cancel was pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Threading;
using Microsoft.Win32;

namespace GAlarm
{
    /// <summary>
    /// Takes up a 1 by 15 slot in the page layout and paints nothing, so it only adds a gap between
    /// its neighbours.
    /// </summary>
    internal class CSpacer : AControl
    {
        public CSpacer()
        {
            Width = 1;
            Height = 15;
        }
        public override void Dispose()
        {
            
        }
        public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
        {

        }
        public override void DrawText(Graphics Gfx, Point TopLeft)
        {

        }

    }
    public class ANumeric : AControl
    {
        int minValue = 0;
        int maxValue = 100;
        /// <summary>
        /// Kept within minValue..maxValue by the Value setter.
        /// </summary>
        int ivalue = 0;
        public int Step = 1;
        public bool focused = false;
        /// <summary>
        /// Display string, rebuilt only by the Value setter.
        /// </summary>
        string text = "0";
        Font fnt;
        Font origFnt;
        public bool PressedDown = false;
        public bool PressedUp = false;
        public Color BackgroundColor = Color.White;
        public Brush ForegroundColor = ASkin.ForeColor;
        public Color FocusedColor = Color.LightSteelBlue;
        bool pressed = false;
        Rectangle DownRect;
        Rectangle UpRect;
        Rectangle TextRect;
        /// <summary>
        /// Shared by every instance and loaded only by the first constructor that finds them null.
        /// </summary>
        public static Bitmap ImgDown;
        public static Bitmap ImgDown_p;
        public static Bitmap ImgUp;
        public static Bitmap ImgUp_p;
        public static Bitmap ImgTop;
        public static Bitmap ImgBottom;
        bool movable = false;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so Tick can change Value and invalidate
        /// without marshaling.
        /// </summary>
        System.Windows.Forms.Timer tmrUpDown = new System.Windows.Forms.Timer();



        public event ValueChangedHandler ValueChanged;
        public int Value
        {
            get { return ivalue; }
            // Clamps, then reformats, and always raises ValueChanged, even when the value is
            // unchanged or was clamped; with range 0..100, setting 130 stores 100 and shows "100".
            set
            {
                ivalue = value;
                if (ivalue < minValue) { ivalue = minValue; }
                else if (ivalue > maxValue) { ivalue = maxValue; }
                text = ivalue.ToString();
                // A plus sign appears only when the range allows negatives, so a range of -12..12
                // shows "+5" and "-5" but a range of 0..12 shows "5".
                if (minValue < 0  && ivalue > 0)
                { text = "+" + text; }
                if (ValueChanged != null) { ValueChanged(this); }
            }
        }
        public int MinValue
        {
            get { return minValue; }
            // Raises the value if it now falls below the minimum and pushes the maximum up to keep
            // it above the minimum; with range 0..100 and value 5, setting 10 moves the value to
            // 10.
            set
            {
                minValue = value;
                if (ivalue < minValue) { Value = minValue; }
                if (maxValue <= minValue) { MaxValue = minValue + 1;  }
            }
        }
        public int MaxValue
        {
            get { return maxValue; }
            // Mirrors MinValue: lowers the value if it now exceeds the maximum and pulls the
            // minimum down to keep it below the maximum.
            set
            {
                maxValue = value;
                if (ivalue > maxValue) { Value = maxValue; }
                if (minValue >= maxValue) { MinValue = maxValue - 1; }
            }
        }
        public string Text
        {
            get { return text; }
            set
            {
                // Text that is not a number, or does not fit an int, throws inside
                // Convert.ToInt32, and the value then falls back to MinValue.
                string s = value;
                try { Value = Convert.ToInt32(s); }
                catch { s = MinValue.ToString(); Value = MinValue; }
            }
        }
        public bool Pressed
        {
            get
            {
                if (PressedDown || PressedUp) { return true; }
                else { return false; }
            }
            // Setting false also stops the repeat timer, so a held button cannot keep stepping
            // after the caller releases it.
            set
            {
                PressedDown = value; PressedUp = value; pressed = value;

                if (!value) { tmrUpDown.Enabled = false; }
            }
        }

        public ANumeric()
        {
            fnt = new Font("Tahoma", 9, FontStyle.Regular);
            origFnt = (Font)fnt.Clone();
            if (ImgDown == null) { ImgDown = ASkin.PNGFromFile("controls\\down", AScale.Scale(43), AScale.Scale(39)); }
            if (ImgDown_p == null) { ImgDown_p = ASkin.PNGFromFile("controls\\down_p", AScale.Scale(43), AScale.Scale(39)); }
            if (ImgUp == null) { ImgUp = ASkin.PNGFromFile("controls\\up", AScale.Scale(43), AScale.Scale(39)); }
            if (ImgUp_p == null) { ImgUp_p = ASkin.PNGFromFile("controls\\up_p", AScale.Scale(43), AScale.Scale(39)); }
            if (ImgTop == null) { ImgTop = ASkin.PNGFromFile("controls\\updown_top", AScale.Scale(33), AScale.Scale(7)); }
            if (ImgBottom == null) { ImgBottom = ASkin.PNGFromFile("controls\\updown_bottom", AScale.Scale(33), AScale.Scale(7)); }
            MouseDown += new MouseDownHandler(CNumeric_MouseDown);
            MouseUp += new MouseUpHandler(CNumeric_MouseUp);

            // Delay before the first repeat; MouseDown sets it back to this on every tap.
            tmrUpDown.Interval = 600;
            tmrUpDown.Tick += new EventHandler(tmrUpDown_Tick);
        }

        void tmrUpDown_Tick(object sender, EventArgs e)
        {
            // Shortens the delay by 7 ms per tick and clamps it to 20..100. After the first 600 ms
            // wait the interval becomes 593, clamped to 100, then 93, 86 and so on down to 23,
            // then 16, clamped to 20.
            tmrUpDown.Interval -= 7;
            if (tmrUpDown.Interval < 20) { tmrUpDown.Interval = 20; }
            if (tmrUpDown.Interval > 100) { tmrUpDown.Interval = 100; }
            if (PressedUp) { Value += Step; }
            else if (PressedDown) { Value -= Step; }
            // Repaints only this control's rectangle at the current subpage's scroll offset.
            AControl.Owner.Invalidate(SRectangle(frmStart.frmM.CurrentSubpage.MouseMoveTopLeft));

            // Stops the timer when no button is held, for example when the tap landed between the
            // buttons.
            if (!PressedDown && !PressedUp) { tmrUpDown.Enabled = false; }
        }

        void CNumeric_MouseUp(object sender, MouseEventArgs e, bool Movable)
        {
            movable = Movable;
            PressedUp = false;
            PressedDown = false;
            tmrUpDown.Enabled = false;
            AControl.Owner.Invalidate(SRectangle(frmStart.frmM.CurrentSubpage.MouseMoveTopLeft));
        }

        void CNumeric_MouseDown(object sender, MouseEventArgs e, bool Movable)
        {
            movable = Movable;
            // Tests a 12 by 12 touch box that reaches 3 units left of and above the touch point
            // and 9 units right of and below it. It is compared with the control-local button
            // rectangles set by DrawText, and before the first paint those rectangles are empty
            // and never intersect.
            Rectangle r = new Rectangle(e.X - AScale.Scale(3), e.Y - AScale.Scale(3), AScale.Scale(12), AScale.Scale(12));
            if (r.IntersectsWith(DownRect))
            {
                Value -= Step;
                PressedDown = true;

            }
            else if (r.IntersectsWith(UpRect))
            {
                PressedUp = true;
                Value += Step;


            }

            // The timer starts even on a miss, and its first tick then turns it off.
            tmrUpDown.Interval = 600;
            tmrUpDown.Enabled = true;


            AControl.Owner.Invalidate(SRectangle(frmStart.frmM.CurrentSubpage.MouseMoveTopLeft));
        }

        public override void Draw(Graphics Gfx, IntPtr hdc, Point TopLeft)
        {
            
        }
        public override void DrawText(Graphics Gfx, Point TopLeft)
        {
            // Both rectangles are control-local, without DLeft or TopLeft, because MouseDown tests
            // them against touch coordinates.
            DownRect = new Rectangle(AScale.Scale(4), AScale.Scale(1), AScale.Scale(43), AScale.Scale(39));
            // The 47-unit offset is the 43-unit button width plus a 4-unit margin, mirroring the
            // down button's left margin.
            UpRect = new Rectangle(DWidth - AScale.Scale(47), AScale.Scale(1), AScale.Scale(43), AScale.Scale(39));
            // The top and bottom strips fill the gap between the buttons; the bottom strip starts
            // 7 units above the button's lower edge so that it ends flush with it.
            if (ImgBottom != null)
            { Gfx.DrawImage(ImgBottom , DLeft + DownRect.Left + DownRect.Width + TopLeft.X, DTop + DownRect.Top + DownRect.Height + TopLeft.Y - AScale.Scale(7)); }
            if (ImgTop != null)
            { Gfx.DrawImage(ImgTop, DLeft + DownRect.Left + DownRect.Width + TopLeft.X, DTop + DownRect.Top + TopLeft.Y); }
            // The pressed image is shown only while the button is held and the image is loaded;
            // otherwise the normal image is drawn.
            if (!PressedDown || ImgDown_p == null)
            { Gfx.DrawImage(ImgDown, DLeft + DownRect.Left + TopLeft.X, DTop + DownRect.Top + TopLeft.Y); }
            else if (PressedDown && ImgDown_p != null)
            { Gfx.DrawImage(ImgDown_p, DLeft + DownRect.Left + TopLeft.X, DTop + DownRect.Top + TopLeft.Y); }
            if (!PressedUp || ImgUp_p == null)
            { Gfx.DrawImage(ImgUp, DLeft + UpRect.Left + TopLeft.X, DTop + UpRect.Top + TopLeft.Y); }
            else if (PressedUp && ImgUp_p != null)
            { Gfx.DrawImage(ImgUp_p, DLeft + UpRect.Left + TopLeft.X, DTop + UpRect.Top + TopLeft.Y); }

            // The text box spans exactly the gap between the buttons and is inset 7 units top and
            // bottom to sit between the strips, giving a height of 39 - 14 = 25 scaled units.
            TextRect = new Rectangle(DLeft + DownRect.Left + DownRect.Width + TopLeft.X, DTop + TopLeft.Y + DownRect.Top + AScale.Scale(7), UpRect.Left - DownRect.Left - DownRect.Width, DownRect.Height - AScale.Scale(14));
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            // Filling the box first erases the previous digits before the new text is drawn.
            using (SolidBrush bgBrush = new SolidBrush(BackgroundColor))
            { Gfx.FillRectangle(bgBrush, TextRect); }
            Gfx.DrawString(text, fnt, ForegroundColor, TextRect, sf);
            sf.Dispose();
        }
        public override void Dispose()
        {
            tmrUpDown.Enabled = false;
            tmrUpDown.Dispose();
            fnt.Dispose();
            origFnt.Dispose();
        }
        public delegate void GotFocusHandler(object sender);
        public event GotFocusHandler GotFocus;
        public delegate void LostFocusHandler(object sender);
        public event LostFocusHandler LostFocus;
    }
    public class frmRegKey : Form
    {
        /// <summary>
        /// Set only by the Cancel button; any other way of closing saves.
        /// </summary>
        bool Cancel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtRegKey;
        private System.Windows.Forms.Label lblRegKey;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        string OldOwner = "";
        /// <summary>
        /// Fills the fields from the current registration key and owner name.
        /// </summary>
        public frmRegKey()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            lblRegKey.Text = Variables.Languages[191];
            txtRegKey.Text = Variables.RegKey;
            textBox1.Text = Functions.GetOwner();
            OldOwner = textBox1.Text;
        }
        void frmRegKey_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {


            // Saving happens here rather than in the OK handler, so that closing the form by any
            // route also saves.
            if (!Cancel)
            {
                // When the Owner key is missing, it is created under ControlPanel and reopened,
                // because the handle CreateSubKey returns is not kept.
                RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("ControlPanel\\Owner", true);
                if (registryKey == null)
                {

                    registryKey = Registry.CurrentUser.OpenSubKey("ControlPanel", true);
                    registryKey.CreateSubKey("Owner");
                    registryKey.Flush();
                    registryKey.Close();
                    registryKey = Registry.CurrentUser.OpenSubKey("ControlPanel\\Owner", true);
                }
                // The false argument means a missing value is not an error.
                registryKey.DeleteValue("Name", false);
                registryKey.DeleteValue("Owner", false);
                String Data = textBox1.Text.Trim();
                // Pads the name with NUL characters to 320, so that UTF-16 encoding fills exactly
                // 640 bytes; "Ann" becomes 3 characters plus 317 NULs.
                while (Data.Length < 320) { Data = Data + "\0"; }

                Byte[] byteArray = new Byte[2 * 320]; 
                System.Text.Encoding.Unicode.GetBytes(Data, 0, Data.Length, byteArray, 0);
                registryKey.SetValue("Owner", byteArray, RegistryValueKind.Binary);

                // The same trimmed name is also stored as a plain string value.
                registryKey.SetValue("Name", textBox1.Text.Trim());

                registryKey.Flush();
                registryKey.Close();

                // The in-memory key is updated before the registry write, so the running app sees
                // it even if the write is skipped.
                Variables.RegKey = txtRegKey.Text.Trim() ;
                // Builds the chain Software, then the vendor key, then the application key,
                // reopening each level writable after creating it, because CreateSubKey's result
                // is discarded.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\syvarel\\G-Alarm", true);
                if (regKey == null)
                {

                    regKey = Registry.CurrentUser.OpenSubKey("Software\\syvarel", true);
                    
                    if (regKey == null)
                    {
                        regKey = Registry.CurrentUser.OpenSubKey("Software", true);
                        regKey.CreateSubKey("syvarel");
                        regKey.Flush();
                        regKey.Close();
                        regKey = Registry.CurrentUser.OpenSubKey("Software\\syvarel", true);
                    }
                    regKey.CreateSubKey("G-Alarm");
                    regKey.Flush();
                    regKey.Close();
                    regKey = Registry.CurrentUser.OpenSubKey("Software\\syvarel\\G-Alarm", true);
                }
                if (regKey != null)
                {

                    regKey.SetValue("RegKey", Variables.RegKey);
                    regKey.Flush();
                    regKey.Close();

                }
                // The confirmation is shown only after a save, never on cancel.
                MessageBox.Show(Variables.Languages[211], "G-Alarm");
            }
        }
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Closing raises Closing, which does the saving.
            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Cancel = true;
            Close();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtRegKey = new System.Windows.Forms.TextBox();
            this.lblRegKey = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(7, 129);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 32);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(142, 129);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(91, 32);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtRegKey
            // 
            this.txtRegKey.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.txtRegKey.Location = new System.Drawing.Point(7, 91);
            this.txtRegKey.Name = "txtRegKey";
            this.txtRegKey.Size = new System.Drawing.Size(226, 23);
            this.txtRegKey.TabIndex = 4;
            // 
            // lblRegKey
            // 
            this.lblRegKey.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblRegKey.Location = new System.Drawing.Point(7, 68);
            this.lblRegKey.Name = "lblRegKey";
            this.lblRegKey.Size = new System.Drawing.Size(226, 20);
            this.lblRegKey.Text = "Registration key";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(7, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(226, 20);
            this.label1.Text = "Owner name";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.textBox1.Location = new System.Drawing.Point(7, 33);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(226, 23);
            this.textBox1.TabIndex = 4;
            // 
            // frmRegKey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.txtRegKey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblRegKey);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "frmRegKey";
            this.Text = "Registration key";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRegKey_Closing);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
