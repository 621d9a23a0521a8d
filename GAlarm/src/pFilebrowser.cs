/*
 * A full-screen file picker page lists the folders and files of one directory as rows on a
 * scrolling sub-page and returns the chosen full paths through a callback. The caller sets the
 * mode with SetOptions before Load. Load builds the fixed controls, Position lays them out, and a
 * background thread then calls ScanDir on the last used folder. ScanDir rebuilds the rows. A tap
 * on a row either opens a folder, toggles a file in the shared Checked list, or in multi mode adds
 * a whole folder tree through AddDir. OK saves the folder and hands Checked to the delegate, while
 * Cancel hands it an empty array; in preview mode a second thread swaps file icons for thumbnails.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;

namespace GAlarm
{
	/// <summary>
	/// Owns the selection state (Checked, CheckedFolders, CurrentDir), and every row handler reads
	/// or rewrites it.
	/// </summary>
	public class pFilebrowser: APage
    {

       

        /// <summary>
        /// One row of the list, drawn entirely in DrawText. The icon images are static, so they are
        /// loaded once and shared by every row, and Multiple is a static copy of the page's Multi
        /// mode.
        /// </summary>
        internal class AOpenItem : AControl
        {
            public static Color ForegroundColor = Color.White;
            public static Color BackgroundColor = Color.Magenta;
            public static Color ForegroundColorPressed = Color.White;
            /// <summary>
            /// Fill behind a row while it is pressed; it is used only when the row is not a checked
            /// file.
            /// </summary>
            public static Color BackgroundColorPressed = Color.FromArgb(84, 89, 84);
            /// <summary>
            /// Fill behind a checked file row; checked folders show their state through the
            /// checkbox image instead.
            /// </summary>
            public static Color BackgroundColorSelected = Color.FromArgb(54, 116, 139);
            public Bitmap Image;
            public bool Directory;
            /// <summary>
            /// For a file, the row is in the selection; for a folder in multi mode, the whole
            /// folder tree has been added.
            /// </summary>
            public bool Checked;
            public bool Playing;
            /// <summary>
            /// Set only inside DrawText, when the extension is a sound type and the play icon
            /// loaded; aoFile_MouseUp reads it, so a row that was never drawn still counts as a
            /// non-sound file.
            /// </summary>
            public bool IsSound;
            /// <summary>
            /// Shared by every row for the name text.
            /// </summary>
            public static Font fnt = new Font("Tahoma", 9, FontStyle.Bold);
            public string Text = "Item";
            public static Bitmap iImageFolder = null;
            public static Bitmap iImageFile = null;
            public static Bitmap iImagePic = null;
            public static Bitmap iImageSoundPlay = null;
            public static Bitmap iImageSelAll = null;
            public static Bitmap iImageSelNone = null;
            /// <summary>
            /// Mirrors pFilebrowser.Multi and is written by SetOptions; being static, it applies to
            /// every row at once.
            /// </summary>
            public static bool Multiple = false;
            



            

            /// <summary>
            /// Loads each shared icon only while its static field is still null, so later rows
            /// reuse the first bitmaps. The two checkbox images load only if Multiple is already
            /// true when a row is built. Any load failure is swallowed and leaves a field null, and
            /// DrawText checks every field before using it.
            /// </summary>
            public AOpenItem()
            {

                this.Height = 36;
                this.Width = AScale.FullWidth;
                try
                {
                    if (iImageFolder == null)
                        iImageFolder = ASkin.PNGFromFile("browser\\folder", AScale.Scale(32), AScale.Scale(32));
                    if (iImageFile == null)
                        iImageFile = ASkin.PNGFromFile("browser\\file", AScale.Scale(32), AScale.Scale(32));
                    if (iImagePic == null)
                        iImagePic = ASkin.PNGFromFile("browser\\image", AScale.Scale(32), AScale.Scale(32));
                    if (iImageSoundPlay == null)
                        iImageSoundPlay = ASkin.PNGFromFile("browser\\play", AScale.Scale(32), AScale.Scale(32));
                    if (pFilebrowser.AOpenItem.Multiple == true && iImageSelAll == null)
                        iImageSelAll = ASkin.PNGFromFile("browser\\selectall", AScale.Scale(32), AScale.Scale(32));
                    if (pFilebrowser.AOpenItem.Multiple == true && iImageSelNone == null)
                        iImageSelNone = ASkin.PNGFromFile("browser\\selectempty", AScale.Scale(32), AScale.Scale(32));


                                                                              
                }
                catch
                {
                }
            }
           
            /// <summary>
            /// Paints the icon onto a bitmap cleared to magenta, the same colour as
            /// BackgroundColor, then saves it as BMP into a stream and builds Image from that
            /// stream. The result is not tied to newBmp, which the using block disposes. Any
            /// failure leaves Image as it was, and DrawText then falls back to the type icons.
            /// </summary>
            public void TransformIcon(Icon ico)
            {
                try
                {
                    using (Bitmap newBmp = ABitmap.Bmp(ico.Width, ico.Height))
                    {
                        using (Graphics Gfx2 = Graphics.FromImage(newBmp))
                        {
                            Gfx2.Clear(Color.Magenta);
                            Gfx2.DrawIcon(ico, 0, 0);
                        }
                        MemoryStream ms = new MemoryStream();
                        newBmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                        this.Image = new Bitmap(ms);
                        ms.Close();
                    }
                }
                catch
                {
                }
            }

            public override void Dispose()
            {
            }

            /// <summary>
            /// Left empty; all row painting happens in DrawText.
            /// </summary>
            public override void Draw(System.Drawing.Graphics Gfx, IntPtr hdc, System.Drawing.Point TopLeft)
            {
            }

            /// <summary>
            /// Paints in a fixed order: background, icon, folder checkbox, name. The icon is picked
            /// in priority order: Image (an extracted icon or thumbnail) first, then the folder
            /// icon, then an icon chosen by file extension.
            /// </summary>
            public override void DrawText(System.Drawing.Graphics Gfx, System.Drawing.Point TopLeft)
            {
                Rectangle recImage = new Rectangle(DLeft + AScale.Scale(2)+TopLeft.X, TopLeft.Y + DTop + AScale.Scale(2), AScale.Scale(32), AScale.Scale(32));
                // The text box starts 2 scaled pixels right of the 32-pixel icon and runs to the
                // full screen width.
                Rectangle recText = new Rectangle(recImage.Left + recImage.Width + AScale.Scale(2), TopLeft.Y + DTop, AScale.DFullWidth - (recImage.Left + recImage.Width + AScale.Scale(2)), DHeight);
                // The highlight starts at 35 scaled pixels, so the icon column is never filled.
                Rectangle recBack = new Rectangle(DLeft + AScale.Scale(35), DTop + TopLeft.Y, DWidth - AScale.Scale(35), DHeight);
                // Leaves the checkbox strip on the right unhighlighted for folder rows in multi
                // mode; the ".." row has no checkbox, so it is excluded.
                if (pFilebrowser.AOpenItem.Multiple == true && this.Directory == true && this.Text != "..")
                    recBack.Width -= AScale.Scale(35);
                if (this.Checked && this.Directory == false)
                    using (SolidBrush back = new SolidBrush(AOpenItem.BackgroundColorSelected)) Gfx.FillRectangle(back, recBack);
                else if (this.Pressed)
                    using (SolidBrush back = new SolidBrush(AOpenItem.BackgroundColorPressed)) Gfx.FillRectangle(back, recBack);

                try
                {
                    if (this.Image != null)
                        Gfx.DrawImage(this.Image, DLeft + AScale.Scale(2)+TopLeft.X, TopLeft.Y + DTop + AScale.Scale(2));
                    else if (this.Directory==true && iImageFolder!=null)
                        Gfx.DrawImage(iImageFolder, DLeft + AScale.Scale(2)+TopLeft.X, TopLeft.Y + DTop + AScale.Scale(2));
                    else if (this.Directory==false) {
                        // The extension is the lowercased text after the last dot. For "Song.MP3",
                        // LastIndexOf gives 4, so Substring(5) gives "mp3". A name with no dot
                        // gives -1 + 1 = 0, which yields the whole name.
                        string Ext = this.Text.ToLower().Substring(this.Text.LastIndexOf(".")+1);
                        if ((Ext == "jpg" || Ext=="jpeg" || Ext=="png" || Ext=="bmp" || Ext=="gif") && iImagePic!=null)
                            Gfx.DrawImage(iImagePic, DLeft + AScale.Scale(2) + TopLeft.X, TopLeft.Y + DTop + AScale.Scale(2));
                        else if ((Ext == "wav" || Ext == "mp3" || Ext == "wma" || Ext == "mid" || Ext == "midi") && iImageSoundPlay != null)
                        {
                            // Set here, when the row is first drawn, so that tap handling can tell
                            // sound rows apart later.
                            this.IsSound = true;
                            Gfx.DrawImage(iImageSoundPlay, DLeft + AScale.Scale(2) + TopLeft.X, TopLeft.Y + DTop + AScale.Scale(2));

                        }
                        else if (iImageFile!=null)
                        Gfx.DrawImage(iImageFile, DLeft + AScale.Scale(2) + TopLeft.X, TopLeft.Y + DTop + AScale.Scale(2));

                    }
                    // The checkbox is drawn 34 scaled pixels from the right edge. The filled image
                    // means the folder is checked, and both images must be loaded before either is
                    // drawn.
                    if (pFilebrowser.AOpenItem.Multiple == true && this.Directory == true && iImageSelAll != null && iImageSelNone != null && this.Text != "..")
                    {
                        if (this.Checked == true)
                            Gfx.DrawImage(iImageSelAll, DRight - AScale.Scale(34), recImage.Top);
                        else
                            Gfx.DrawImage(iImageSelNone, DRight - AScale.Scale(34), recImage.Top);
                    }


                }
                catch
                {
                }

                // Narrows the name box so it does not run under the checkbox; this also applies to
                // the ".." row.
                if (this.Directory == true && pFilebrowser.AOpenItem.Multiple == true)
                    recText.Width -= AScale.Scale(40);

                try
                {
                    // Left-aligned and vertically centred in the row; disposed right after the
                    // draw.
                    StringFormat ff = new StringFormat();
                    ff.Alignment = StringAlignment.Near;
                    ff.LineAlignment = StringAlignment.Center;
                    Gfx.DrawString(this.Text, fnt, ASkin.ForeColor, recText, ff);
                    ff.Dispose();
    
                }
                catch
                {
                }

            }

            
        }

        /// <summary>
        /// Callback that receives the selected full paths; Cancel sends an empty array.
        /// </summary>
        public delegate void Delegate(string[] Files);

        private AButton btnCancel;
        private AButton btnOK;
        private AButton btnCommonSpacer;
        private ALabel lblSelected = null;
        private ALabel lblDefault;
        private ALabel lblCurrent;
        private AButton btnSelectAll;
        private AButton btnSelectNone;
        private AButton btnDefault;

        /// <summary>
        /// Full paths of the selected files, which may span several folders. It survives ScanDir,
        /// so moving between folders keeps the selection, and each rescan re-checks rows whose path
        /// matches an entry exactly.
        /// </summary>
        private ArrayList Checked = new ArrayList();
        /// <summary>
        /// Paths of folders whose whole tree was added; ScanDir uses it to show those folders'
        /// checkboxes as checked again.
        /// </summary>
        private ArrayList CheckedFolders = new ArrayList();
        /// <summary>
        /// "\" stands for the root. It is updated by ScanDir after listing, and handlers turn it
        /// into "" before building paths.
        /// </summary>
        private string CurrentDir = "";
        /// <summary>
        /// Extensions without the dot, compared against lowercased paths. A "*" in the first slot
        /// accepts every file, and slot 0 is always read, so the array needs at least one element.
        /// </summary>
        private string[] FileTypes = new string[] { "*" };
        private bool Multi = true;
        /// <summary>
        /// A non-empty value adds the default-file button and label, and picking either one returns
        /// this path.
        /// </summary>
        private string Default = "";

        private Bitmap EmptyBmp = ABitmap.Bmp(AScale.Scale(32),AScale.Scale(32));

        /// <summary>
        /// The scrolling list: Movable holds the rows in display order, and Sticky holds the fixed
        /// header and footer controls.
        /// </summary>
        private ASubPage sFilebrowser = new ASubPage();

        pFilebrowser.Delegate _fDelegate;

        /// <summary>
        /// When true, thumbnails are loaded on a thread instead of extracting each file's embedded
        /// icon.
        /// </summary>
        bool Preview;
        /// <summary>
        /// When true, files are not listed and OK returns the current folder.
        /// </summary>
        bool DirOnly;

        /// <summary>
        /// Thumbnail thread; ScanDir aborts a running one before rebuilding the rows it reads.
        /// </summary>
        Thread thr;

        /// <summary>
        /// Windows CE shell import used to pull an icon resource out of a file.
        /// </summary>
        [DllImport("coredll.dll")]
        static extern int ExtractIconEx(string szFileName, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

        [DllImport("coredll.dll", SetLastError = true)]
        static extern int DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Asks for icon index 0 in the large or the small slot, depending on the flag. It returns
        /// a clone so the managed Icon outlives the native handles, which the finally block
        /// destroys whether extraction worked or failed. It returns null when nothing was extracted
        /// or when a call threw.
        /// </summary>
        public static Icon ExtractIconFromExe(string file, bool large)
        {
            int read = 0;
            IntPtr[] hDummy = new IntPtr[1] { IntPtr.Zero };
            IntPtr[] hIconEx = new IntPtr[1] { IntPtr.Zero };

            try
            {
                if (large)
                    read = ExtractIconEx(file, 0, hIconEx, hDummy, 1);
                else
                    read = ExtractIconEx(file, 0, hDummy, hIconEx, 1);
  
                if (read > 0 && hIconEx[0] != IntPtr.Zero)
                {
                    Icon ico = (Icon)Icon.FromHandle(hIconEx[0]).Clone();
                    return ico;
                }

                return null;
            }
            catch
            {
                return null;
            }
            finally
            {
                foreach (IntPtr ptr in hIconEx)
                    if (ptr != IntPtr.Zero)
                        DestroyIcon(ptr);

                foreach (IntPtr ptr in hDummy)
                    if (ptr != IntPtr.Zero)
                        DestroyIcon(ptr);
            }


        }
  
        

        /// <summary>
        /// Registers the list sub-page only once, even if the page's SubPages already holds it.
        /// </summary>
        public pFilebrowser()
        {
            this.Name = "pFilebrowser";
            sFilebrowser.Name = "sFilebrowser";
            sFilebrowser.ItemHeight = AScale.Scale(36);
            if (this.SubPages.Contains(sFilebrowser)==false)
                this.SubPages.Add(sFilebrowser);
        }

        /// <summary>
        /// Creates each control only if it is still null, so repeated loads reuse the controls and
        /// do not attach a second MouseUp handler. The Sticky.Add calls made here are thrown away
        /// when Position clears and rebuilds Sticky. The listing itself runs on a new thread so
        /// Load returns right away.
        /// </summary>
        public override void Load()
        {
            if (lblCurrent == null)
            {
                lblCurrent = new ALabel();
                lblCurrent.Name = "lblCurrent";
                lblCurrent.Font = new Font("Tahoma", 9, FontStyle.Regular);
                lblCurrent.Text = @"\";
            }
            if (lblSelected == null)
            {
                lblSelected = new ALabel();
            }
            // Multi mode shows a selected-count label, built from the language string at index 255
            // plus the count, and a select-all/none toggle at the top right.
            if (this.Multi == true)
            {
                lblSelected.Rectangle = new Rectangle(0, 20, AScale.FullWidth - 40, 15);
                lblSelected.Font = new Font("Tahoma", 9, FontStyle.Regular);
                lblSelected.Text = Variables.Languages[255] + " 0";
                this.sFilebrowser.Sticky.Add(lblSelected);

                if (this.btnSelectAll == null)
                {
                    this.btnSelectAll = new AButton();
                    this.btnSelectAll.Image = ASkin.PNGFromFile("browser\\selectempty");
                    this.btnSelectAll.Image_p = ASkin.PNGFromFile("browser\\selectempty_p");
                    this.btnSelectAll.MouseUp += new MouseUpHandler(this.btnSelectAll_MouseUp);
                }
                this.btnSelectAll.Rectangle = new Rectangle(AScale.FullWidth - 36, 4, 32, 32);
                this.sFilebrowser.Sticky.Add(this.btnSelectAll);

                if (this.btnSelectNone == null)
                {
                    this.btnSelectNone = new AButton();
                    // Starts hidden because nothing is selected yet; the two buttons share one
                    // spot and swap visibility.
                    this.btnSelectNone.Visible = false;
                    this.btnSelectNone.Image = ASkin.PNGFromFile("browser\\selectall");
                    this.btnSelectNone.Image_p = ASkin.PNGFromFile("browser\\selectall_p");
                    this.btnSelectNone.MouseUp += new MouseUpHandler(this.btnSelectNone_MouseUp);
                }
                this.btnSelectNone.Rectangle = new Rectangle(AScale.FullWidth - 36, 4, 32, 32);
                this.sFilebrowser.Sticky.Add(this.btnSelectNone);

            }
            if (this.Default.Length > 0)
            {
                if (this.btnDefault == null)
                {
                    this.btnDefault = new AButton();
                    this.btnDefault.Image = ASkin.PNGFromFile("browser\\default");
                    this.btnDefault.Image_p = ASkin.PNGFromFile("browser\\default_p");
                    this.btnDefault.MouseUp += new MouseUpHandler(this.btnDefault_MouseUp);
                }
                this.btnDefault.Rectangle = new Rectangle(4, 4, 32, 32);
                this.sFilebrowser.Sticky.Add(this.btnDefault);
                if (this.lblDefault == null)
                {
                    this.lblDefault = new ALabel();
                    this.lblDefault.VAlign = TextVAlignment.Middle;
                    // Tapping the label does the same thing as tapping the default button.
                    this.lblDefault.Text = "Default file";
                    this.lblDefault.MouseUp += new MouseUpHandler(this.btnDefault_MouseUp);
                }
                this.lblDefault.Rectangle = new Rectangle(40, 4, AScale.FullWidth - 44, 32);
                this.sFilebrowser.Sticky.Add(this.lblDefault);
            }
            if (this.btnCancel == null)
            {
                this.btnCancel = new AButton();
                this.btnCancel.Image = ASkin.PNGFromFile("browser\\cancel");
                this.btnCancel.Image_p = ASkin.PNGFromFile("browser\\cancel_p");
                this.btnCancel.MouseUp += new MouseUpHandler(this.btnCancel_MouseUp);
            }
            if (this.btnOK == null)
            {
                this.btnOK = new AButton();
                this.btnOK.Image = ASkin.PNGFromFile("browser\\ok");
                this.btnOK.Image_p = ASkin.PNGFromFile("browser\\ok_p");
                this.btnOK.MouseUp += new MouseUpHandler(this.btnOK_MouseUp);
            }
            if (this.btnCommonSpacer == null)
            {
                this.btnCommonSpacer = new AButton();
                this.btnCommonSpacer.Image = ASkin.PNGFromFile("common\\spacer");
            }
            this.Position();
            Thread thr = new Thread(new ThreadStart(tmrStart));
            thr.Start();
        }

        /// <summary>
        /// Returns early until Load has created lblCurrent. It clears Sticky and re-adds the
        /// controls for the current mode. The list area leaves 40 pixels at the bottom for
        /// Cancel/OK, and its top depends on the mode: 40 in multi mode (path and count rows), 60
        /// with a default file (default row, then the path at 40), otherwise 20.
        /// </summary>
        public override void Position()
        {

            if (this.lblCurrent == null)
                return;
            this.sFilebrowser.Sticky.Clear();
            if (this.Multi == true)
                this.sFilebrowser.MovableRect = new Rectangle(0, 40, AScale.FullWidth, AScale.FullHeight-80);
            else if (this.Default.Length > 0)
                this.sFilebrowser.MovableRect = new Rectangle(0, 60, AScale.FullWidth, AScale.FullHeight - 100);
            else
                this.sFilebrowser.MovableRect = new Rectangle(0, 20,AScale.FullWidth, AScale.FullHeight-60);

            if (this.Multi == true)
                this.lblCurrent.Rectangle = new Rectangle(0, 0, AScale.FullWidth - 40, 15);
            else if (this.Default.Length > 0)
                this.lblCurrent.Rectangle = new Rectangle(0, 40, AScale.FullWidth, 15);
            else
                this.lblCurrent.Rectangle = new Rectangle(0, 0, AScale.FullWidth, 15);

            this.sFilebrowser.Sticky.Add(this.lblCurrent);
            if (this.Multi == true)
            {
                this.lblSelected.Rectangle = new Rectangle(0, 20, AScale.FullWidth - 40, 15);
                this.sFilebrowser.Sticky.Add(this.lblSelected);
                this.btnSelectAll.Rectangle = new Rectangle(AScale.FullWidth - 36, 4, 32, 32);
                this.sFilebrowser.Sticky.Add(this.btnSelectAll);
                this.btnSelectNone.Rectangle = new Rectangle(AScale.FullWidth - 36, 4, 32, 32);
                this.sFilebrowser.Sticky.Add(this.btnSelectNone);
            }
            if (this.Default.Length > 0)
            {
                this.btnDefault.Rectangle = new Rectangle(4, 4, 32, 32);
                this.sFilebrowser.Sticky.Add(this.btnDefault);
                this.lblDefault.Rectangle = new Rectangle(40, 4, AScale.FullWidth - 44, 32);
                this.sFilebrowser.Sticky.Add(this.lblDefault);

            }
            this.btnCancel.Rectangle = new Rectangle(0, AScale.FullHeight - 40, 120, 40);
            this.sFilebrowser.Sticky.Add(this.btnCancel);
            this.btnOK.Rectangle = new Rectangle(AScale.FullWidth - 120, AScale.FullHeight - 40, 120, 40);
            this.sFilebrowser.Sticky.Add(this.btnOK);

            this.btnCommonSpacer.Rectangle = new Rectangle((this.btnCancel.Left + this.btnCancel.Width) / AScale.Ratio, (int)AScale.FullHeight - 40, (int)AScale.FullWidth - 240, 40);
            // The spacer is added only if a gap is left between Cancel and OK; a screen 240 wide
            // is fully covered by the two 120-wide buttons.
            if (this.btnCancel.Left + this.btnCancel.Width < this.btnOK.Left)
            {
                this.sFilebrowser.Sticky.Add(this.btnCommonSpacer);
            }
 

            
        }

        /// <summary>
        /// Looks only at file rows and stops at the first null entry. It is true only if at least
        /// one file row exists and every file row is checked. For example, rows "..", "Music" and a
        /// checked "a.wav" give true, while a folder-only listing gives false.
        /// </summary>
        bool IsAllSelected()
        {
            int count = 0;
            for (int i = 0; i < this.sFilebrowser.Movable.Count; i++)
            {
                AOpenItem ao = (AOpenItem)sFilebrowser.Movable.List[i];
                if (ao == null)
                    break;
                if (ao.Directory == false)
                {
                    count++;
                    if (ao.Checked == false)
                        return false;
                }
            }
            if (count < 1)
                return false;
            return true;
        }

        /// <summary>
        /// Unchecks every checked file row in the current listing by replaying a tap at X = Width -
        /// 5. That point lies outside the 40-pixel play zone, so sound files are toggled rather
        /// than played. Files selected in other folders stay in Checked.
        /// </summary>
        private void btnSelectNone_MouseUp(object sender, MouseEventArgs e, bool Movable)
        {
            if (this.sFilebrowser.Movable.Count < 1)
                return;
            for (int i = 0; i < this.sFilebrowser.Movable.Count; i++)
            {
                AOpenItem ao = (AOpenItem)sFilebrowser.Movable.List[i];
                if (ao == null)
                    break;
                if (ao.Directory == false && ao.Checked == true)
                {
                    this.aoFile_MouseUp(ao, new MouseEventArgs(MouseButtons.Left, 1, ao.Width - 5, 5, 0), true);
                }
            }
            AControl.Owner.DoInvalidate();
            btnSelectNone.Visible = false;
            btnSelectAll.Visible = true;
            AControl.Owner.DoInvalidate();
            
        }
        /// <summary>
        /// Replaces the whole selection with the default path and confirms at once through the OK
        /// handler. In DirOnly mode, OK then swaps it for the current folder.
        /// </summary>
        void btnDefault_MouseUp(object sender, MouseEventArgs e, bool Movable)
        {
            this.Checked.Clear();
            this.Checked.Add(this.Default);
            this.btnOK_MouseUp(sender, e, false);
        }

        /// <summary>
        /// The count is the size of Checked, so it includes files added from other folders and
        /// whole folder trees.
        /// </summary>
        private void UpdateSelected()
        {
            if (this.lblSelected != null)
                this.lblSelected.Text = Variables.Languages[255] + " " + this.Checked.Count;

        }
        /// <summary>
        /// Checks only the unchecked file rows of the current listing, each through the same
        /// synthetic right-side tap; subfolders are not touched.
        /// </summary>
        private void btnSelectAll_MouseUp(object sender, MouseEventArgs e, bool Movable)
        {
            if (this.sFilebrowser.Movable.Count < 1)
                return;
            for (int i = 0; i < this.sFilebrowser.Movable.Count; i++) {
                AOpenItem ao = (AOpenItem)sFilebrowser.Movable.List[i];
                if (ao == null)
                    break;
                if (ao.Directory == false && ao.Checked==false)
                {
                    this.aoFile_MouseUp(ao, new MouseEventArgs(MouseButtons.Left, 1, ao.Width-5, 5, 0), true);
                }
            }
            AControl.Owner.DoInvalidate();
            btnSelectNone.Visible = true;
            btnSelectAll.Visible = false;
            AControl.Owner.DoInvalidate();
 
        }

        /// <summary>
        /// Stores the current folder in Variables and in the registry so the next Load starts
        /// there, then copies Checked into an array in the order the paths were added.
        /// </summary>
        void btnOK_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e, bool Movable)
        {
            if (this.DirOnly == true)
            {
                this.Checked.Clear();
                this.Checked.Add(this.CurrentDir);
            }
            Variables.LastFolder = this.CurrentDir;
            Functions.SetReg("LastFolder", Variables.LastFolder);
            string[] fItems = new string[this.Checked.Count];
            int i = 0;
            foreach (string fItem in this.Checked) {
                fItems[i] = fItem;
                i++;
            }
            if (this._fDelegate != null)
                this._fDelegate(fItems);
        }
        /// <summary>
        /// An empty array means nothing was chosen; unlike OK, Cancel does not save the folder.
        /// </summary>
        void btnCancel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e, bool Movable)
        {
            if (this._fDelegate != null)
                this._fDelegate(new string[0]);
        }

        /// <summary>
        /// Must run before Load, which reads Multi and Default to decide which controls to build.
        /// AOpenItem.Multiple is static, so this mode reaches every row, including rows that are
        /// already built.
        /// </summary>
        public void SetOptions(Delegate fDelegate, string[] fileTypes, bool multiple, bool preview, bool dironly, string def)
        {
            _fDelegate = fDelegate;
            Multi = multiple;
            Preview = preview;
            DirOnly = dironly;
            Default = def;
            AOpenItem.Multiple = this.Multi;
            FileTypes = fileTypes;
        }

        /// <summary>
        /// Rebuilds the list for CurDir: the ".." row unless at the root, then sorted subfolders,
        /// then sorted files that pass the filter. Any exception while listing is swallowed,
        /// leaving a partial list, but CurrentDir and the label are still set to CurDir. Afterwards
        /// it scrolls to the top, syncs the select buttons and, in preview mode, starts the
        /// thumbnail thread.
        /// </summary>
        private void ScanDir(string CurDir)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (thr != null)
            {
                // The old thread walks Movable, so it is stopped before the list is cleared;
                // clearing thr lets the preview start below.
                thr.Abort();
                thr = null;
            }

            this.sFilebrowser.Movable.Clear();

       
            if (CurDir != @"\")
            {
                AOpenItem ao = new AOpenItem();
                ao.Top = this.sFilebrowser.GetNextMovableY;
                ao.Text = "..";
                ao.Directory = true;
                ao.MouseUp += new MouseUpHandler(this.ao_MouseUp);
                this.sFilebrowser.Movable.Add(ao);
            }

            try
            {
                // Folder paths come from Directory.GetDirectories and are passed through
                // Functions.DevicePaths together with CurDir.
                string[] dirs = Functions.DevicePaths(CurDir, System.IO.Directory.GetDirectories(CurDir));
                dirs = pFilebrowser.SortArray(dirs);
                foreach (string dir in dirs)
                {
                    AOpenItem ao = new AOpenItem();
                    ao.Directory = true;
                    ao.Top = this.sFilebrowser.GetNextMovableY;
                    // The shown name is the path with CurDir and every backslash removed. For
                    // example, CurDir "\SD" and dir "\SD\Music" give "Music".
                    ao.Text = dir.Replace(CurDir, "").Replace("\\", "");
                    ao.MouseUp += new MouseUpHandler(this.ao_MouseUp);
                    // Shows the checkbox as checked when this folder's tree was added earlier.
                    if (this.CheckedFolders.Contains(dir) == true)
                        ao.Checked = true;
                    this.sFilebrowser.Movable.Add(ao);

                }
                if (this.DirOnly == false)
                {
                    string[] files = Functions.DevicePaths(CurDir, System.IO.Directory.GetFiles(CurDir));
                    files = pFilebrowser.SortArray(files);
                    foreach (string file in files)
                    {
                        bool ok = false;
                        // The match is on "." plus the type at the end of the lowercased path.
                        // With types {"mp3","wav"}, "\My\Song.MP3" becomes "\my\song.mp3", which
                        // ends in ".mp3" and is accepted. Types must therefore be given in
                        // lowercase.
                        if (this.FileTypes[0] == "*")
                            ok = true;
                        else
                        {
                            for (int i = 0; i < FileTypes.Length; i++)
                            {
                                if (file.ToLower().EndsWith("." + FileTypes[i]) == true)
                                {
                                    ok = true;
                                    break;
                                }
                            }
                        }
                        if (ok == true)
                        {
                            AOpenItem ao = new AOpenItem();
                            ao.Top = this.sFilebrowser.GetNextMovableY;
                            ao.Text = file.Replace(CurDir, "").Replace("\\", "");
                            ao.MouseUp += new MouseUpHandler(this.aoFile_MouseUp);

                            // Without preview, the row gets the file's own first icon, if it has
                            // one; otherwise Image stays null and DrawText picks a type icon.
                            if (Preview == false)
                            {
                                Icon ico = ExtractIconFromExe(file, true);
                                if (ico != null)
                                {
                                    ao.TransformIcon(ico);
                                }
                            }
                            // Rechecks rows whose full listed path equals an entry in Checked, so
                            // selections made before leaving the folder reappear.
                            foreach (string ch in this.Checked) {
                                if (ch == file)
                                    ao.Checked = true;
                            }
                            this.sFilebrowser.Movable.Add(ao);

                        }

                    }
                }


            }
            catch
            {
            }
            this.CurrentDir = CurDir;
            this.lblCurrent.Text = CurDir;

            // Scrolls the new listing back to the top.
            sFilebrowser.MouseMoveTopLeft = new Point(0, 0);

            if (this.Multi == true)
            {
                // Shows "select none" only when every file in this folder is already checked.
                bool b = IsAllSelected();
                this.btnSelectAll.Visible = !b;
                this.btnSelectNone.Visible = b;
            }
            if (Preview == true && thr == null)
            {

                thr = new Thread(new ThreadStart(this.LoadThumbs));
                thr.Start();
            }
            AControl.Owner.DoInvalidate();
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// On a sound row, a tap within the left 40 scaled pixels opens the file through the shell
        /// and leaves the selection alone. Any other tap toggles the file in Checked. In single
        /// mode everything is cleared first, so the tapped file always ends up as the only one
        /// selected, even if it was selected before.
        /// </summary>
        void aoFile_MouseUp(object sender, MouseEventArgs e, bool Movable)
        {
            string CurDir = CurrentDir;
            // The root becomes "" so the path is built as "\name"; the double-backslash replace
            // below also collapses "\\" when CurDir already ends with a backslash.
            if (CurDir == @"\")
                CurDir = "";
            AOpenItem ao = (AOpenItem)sender;
            if (ao.IsSound == true && e.X <= AScale.Scale(40))
            {
                for (int i = 0; i < this.sFilebrowser.Movable.Count; i++)
                {
                    AOpenItem ao2 = (AOpenItem)sFilebrowser.Movable.List[i];
                    if (ao2 == null)
                        break;
                    ao2.Playing = false;
                }
                System.Diagnostics.Process.Start(String.Format("{0}\\{1}", CurDir, ao.Text).Replace("\\\\", "\\"), "");
            }
            else
            {
                if (this.Multi == false)
                {
                    this.Checked.Clear();
                    this.UpdateSelected();
                    for (int i = 0; i < this.sFilebrowser.Movable.Count; i++) {
                        AOpenItem ao2 = (AOpenItem)sFilebrowser.Movable.List[i];
                        if (ao2 == null)
                            break;
                        ao2.Checked = false;
                    }
                }

                if (ao.Checked == true)
                {
                    // Removal needs the exact same string that was added, built the same way as
                    // below.
                    this.Checked.Remove(String.Format("{0}\\{1}", CurDir, ao.Text).Replace("\\\\", "\\"));

                    this.UpdateSelected();
                    ao.Checked = false;
                }
                else
                {
                    this.Checked.Add(String.Format("{0}\\{1}", CurDir, ao.Text).Replace("\\\\", "\\"));

                    this.UpdateSelected();
                    ao.Checked = true;
                    
                }
                AControl.Owner.DoInvalidate();
            }
        }

        /// <summary>
        /// Adds every matching file under Dir to Checked, skipping paths already present. It
        /// handles files first, then recurses depth-first into sorted subfolders. A path that is
        /// not a folder is ignored. Here the type string is matched at the end of the lowercased
        /// path without a leading dot.
        /// </summary>
        private void AddDir(string Dir)
        {
            if (Directory.Exists(Dir) == false)
                return;
            string[] files = Functions.DevicePaths(Dir, System.IO.Directory.GetFiles(Dir));
            files = pFilebrowser.SortArray(files);
            foreach (string file in files)
            {
                bool ok = false;
                if (this.FileTypes[0] == "*")
                    ok = true;
                else
                {
                    for (int i = 0; i < FileTypes.Length; i++)
                    {
                        if (file.ToLower().EndsWith(FileTypes[i]) == true)
                        {
                            ok = true;
                            break;
                        }
                    }
                }
                if (ok == true)
                {
                    if (this.Checked.Contains(file) == false)
                    {
                        this.Checked.Add(file);
                        this.UpdateSelected();
                    }
                }
            }

            string[] dirs = Functions.DevicePaths(Dir, System.IO.Directory.GetDirectories(Dir));
            dirs = pFilebrowser.SortArray(dirs);
            foreach (string dir in dirs)
            {
                this.AddDir(dir);
            }

        }

        /// <summary>
        /// In multi mode, a tap in the right 40 scaled pixels of a folder row toggles the whole
        /// folder. Any other tap opens the folder, or moves up a level for "..".
        /// </summary>
        private void ao_MouseUp(object sender, MouseEventArgs e, bool Movable)
        {
            AOpenItem ao = (AOpenItem)sender;
            string CurDir = this.CurrentDir;
            if (CurDir == @"\")
                CurDir = "";
            if (this.Multi == true && ao.Text != "..") {

                if (e.X >= ((AOpenItem)sender).DWidth - AScale.Scale(40))
                {
                    if (ao.Checked == true)
                    {
                        // Unchecking keeps only the paths that do not start with "CurDir\folder"
                        // and rebuilds Checked from them. For example, with folder "\SD\Tones",
                        // "\SD\Tones\a.wav" is dropped and "\SD\b.wav" is kept.
                        ArrayList remove = new ArrayList();
                        foreach (string s in this.Checked) {
                            if (s.StartsWith(String.Format("{0}\\{1}", CurDir, ao.Text)) == false)
                                remove.Add(s);
                        }
                        this.Checked.Clear();
                        foreach (string s in remove) {
                            this.Checked.Add(s);
                        }
                        this.UpdateSelected();

                        this.CheckedFolders.Remove(String.Format("{0}\\{1}", CurDir, ao.Text));
                        ao.Checked = false;
                        AControl.Owner.DoInvalidate();
                        return;
                    }
                    // Walking a large tree can take a while, so the wait cursor is shown for the
                    // duration.
                    Cursor.Current = Cursors.WaitCursor;
                    this.AddDir(String.Format("{0}\\{1}", CurDir, ao.Text));
                    Cursor.Current = Cursors.Default;
                    ao.Checked = true;
                    this.CheckedFolders.Add(String.Format("{0}\\{1}", CurDir, ao.Text));
                    AControl.Owner.DoInvalidate();
                    return;
                }

            }
            if (ao.Text != "..")
            {
                this.ScanDir(String.Format("{0}\\{1}", CurDir, ao.Text));
                return;
            }

            // The parent path joins every non-empty segment except the last. For example,
            // "\SD\Music" splits to "", "SD", "Music", giving "\SD"; "\Music" leaves nothing, so
            // it becomes "\".
            string AddDir = "";
            string CountTxt = CurDir;
            string[] Paths = CountTxt.Split('\\');
            for (int i = 0; i < Paths.Length - 1; i++)
            {
                if (Paths[i].Trim().Length > 0)
                    AddDir = String.Format("{0}\\{1}", AddDir, Paths[i]);

            }
            if (AddDir.Trim().Length < 1)
                AddDir = "\\";
            this.ScanDir(AddDir);
        }

        /// <summary>
        /// Sorts a copy with Array.Sort and leaves the caller's array untouched.
        /// </summary>
        public static string[] SortArray(string[] array)
        {
            string[] ar = (string[])array.Clone();
                        Array.Sort(ar);
                        return ar;
        }


        /// <summary>
        /// Runs on the thread started by Load. It waits 100 ms, then lists the last used folder, so
        /// ScanDir runs on this thread.
        /// </summary>
        private void tmrStart()
        {
            Thread.Sleep(100);
            ScanDir(Variables.LastFolder);
        }

        /// <summary>
        /// Signature for handing a finished thumbnail to the row at Index.
        /// </summary>
        public delegate void StatusEventHandler(Bitmap bmp, int Index);

        /// <summary>
        /// Walks the rows as they stood at start, using a snapshot of CurrentDir. Each file row's
        /// image is resized to a scaled 32-pixel square and set straight onto the row, with a 10 ms
        /// pause between files. One repaint is requested at the end.
        /// </summary>
        private void LoadThumbs()
        {

            Application.DoEvents();
            pFilebrowser.StatusEventHandler ShowStatus = new pFilebrowser.StatusEventHandler(this.UpdateStatus);
            int size = AScale.Scale(32);
            string CurDir = this.CurrentDir;
            if (CurDir == @"\")
                CurDir = "";
            for (int i = 0; i < this.sFilebrowser.Movable.Count; i++) {

                AOpenItem ao = (AOpenItem)sFilebrowser.Movable.List[i];
                if (ao == null)
                    break;
                if (ao.Directory == false)
                {
                    ao.Image = ASkin.IResize(CurDir + "\\" + ao.Text, new Rectangle(0, 0, size, size));

                        Thread.Sleep(10);

                }
            }
            Thread.Sleep(50);
            AControl.Owner.DoInvalidate();
        }


        /// <summary>
        /// Sets the image of the row at position Index and stops at the first null entry; any
        /// exception is swallowed.
        /// </summary>
        private void UpdateStatus(Bitmap bmp, int Index)
        {
            try
            {
            for (int i = 0; i < this.sFilebrowser.Movable.Count; i++) {
                AOpenItem ao = (AOpenItem)sFilebrowser.Movable.List[i];
                if (ao == null)
                    break;
                if (i == Index) {
                    ao.Image = bmp;
                    return;
                }
            }

            }
            catch
            {
            }
        }
    }
}
