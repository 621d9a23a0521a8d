/*
 * Builds the basic options page: a logo and version line, a wallpaper picker, G-sensor options,
 * registration fields, a URL label and a button for advanced options. Load creates the controls
 * once per instance, guarded by sBasicOptions.Loaded. Each later call refreshes their values from
 * Variables and probes for a sensor again. Position must run after Load, because it places
 * controls top to bottom. It shows the sensor rows only when a sensor was found, and the
 * sub-options only when chkGSensor is checked. It hides the registration fields in Marketplace
 * builds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.IO;
using GAlarm;
using Sensors;

namespace GAlarm {
    class pBasicOptions : APage {
        public ACheckbox chkGSensor;
        public ACheckbox chkFaceDown;
        public ACheckbox chkShake;
        public ADropDown cmbFaceDown;
        public ADropDown cmbShake;
        public ATextbox txtRegFor;
        public ATextbox txtRegKey;

        private ASubPage sBasicOptions           = new ASubPage();
        private ASeparator sepGSensor, sepReg, sepAdvanced;
        private AImage imgLogo;
        private ALabel lblVersion;
        private AIconButton btnWallpaper;        
        private ALabel lblRegFor, lblRegKey, lblUrl;
        private AIconButton btnAdvanced;
        private CSpacer Spacer;
        /// <summary>
        /// Load sets this from the sensor probe, and Position reads it to decide whether the sensor
        /// rows appear.
        /// </summary>
        private bool FoundGSensor = false;
        /// <summary>
        /// Holds the chosen wallpaper path. Load seeds it from Variables.Wallpaper and
        /// WallpaperDelegate replaces it, while this page never writes Variables.Wallpaper itself.
        /// </summary>
        public string strWallpaper = "";

        public pBasicOptions() {
            this.Name = "pBasicOptions";
            sBasicOptions.Name = "sBasicOptions";
            this.SubPages.Add(sBasicOptions);
        }

        public override void Load() {
            // The controls are built only on the first Load; later calls jump straight to
            // refreshing values.
            if (!sBasicOptions.Loaded) {
                imgLogo = new AImage();
                imgLogo.Image = ABitmap.Bmp(ASkin.IPNGFromEmbedded("GAlarm.Gfx.logo_transp.png"), AScale.Scale(108), AScale.Scale(41));

                lblVersion = new ALabel();
                lblVersion.Font = new Font("Tahoma", 8F, FontStyle.Regular);
                lblVersion.Text = "G-Alarm v" + Variables.Version;
                lblVersion.HAlign = TextHAlignment.Right;

                btnWallpaper = new AIconButton();
                btnWallpaper.FirstLine = Variables.Languages[136];
                btnWallpaper.SecondLine = Variables.Languages[257];
                btnWallpaper.Icon = ASkin.IPNGFromFile("frmOptions\\wallpaper");
                btnWallpaper.MouseUp += new MouseUpHandler(btnWallpaper_MouseUp);

                sepGSensor = new ASeparator("");
                chkGSensor = new ACheckbox();
                chkGSensor.Text = Variables.Languages[70];
                chkGSensor.CheckedChanged += new CheckedChangedHandler(chkGSensor_CheckedChanged);

                chkFaceDown = new ACheckbox();
                chkFaceDown.Text = Variables.Languages[120];
                cmbFaceDown = new ADropDown();
                // Languages[119] is expected to hold two labels separated by "|". With fewer
                // parts, the second Add throws and the empty catch leaves the list with one item
                // or none.
                string[] temp1 = Variables.Languages[119].Split('|');
                try {
                    cmbFaceDown.Items.Add(new ADropDown.CDropDownItem("0", temp1[0]));
                    cmbFaceDown.Items.Add(new ADropDown.CDropDownItem("1", temp1[1]));
                } catch { }

                chkShake = new ACheckbox();
                chkShake.Text = Variables.Languages[121];
                cmbShake = new ADropDown();
                string[] temp2 = Variables.Languages[119].Split('|');
                try {
                    cmbShake.Items.Add(new ADropDown.CDropDownItem("0", temp2[0]));
                    cmbShake.Items.Add(new ADropDown.CDropDownItem("1", temp2[1]));
                } catch { }

                sepReg = new ASeparator("");
                lblRegFor = new ALabel();
                lblRegFor.Text = Variables.Languages[226];
                txtRegFor = new ATextbox();
                lblRegKey = new ALabel();
                lblRegKey.Text = Variables.Languages[191];
                txtRegKey = new ATextbox();
                txtRegKey.PasswortChar = "*";
                lblUrl = new ALabel();
                lblUrl.HAlign = TextHAlignment.Center;
                lblUrl.Text = "www.alarmvendor.example";

                sepAdvanced = new ASeparator("");
                btnAdvanced = new AIconButton();
                btnAdvanced.FirstLine = Variables.Languages[252];
                btnAdvanced.Icon = ASkin.IPNGFromFile("frmAddAlarm\\icon_advanced");
                // The handler lives on Owner, so Owner must be set before the first Load.
                btnAdvanced.MouseUp += new MouseUpHandler(Owner.btnOptionsAdvanced_MouseUp);

                Spacer = new CSpacer();

                sBasicOptions.Loaded = true;
            }

            // The handler is unhooked while the saved value is applied, so loading does not run
            // Owner's handler or a relayout, and then it is hooked again.
            chkGSensor.CheckedChanged -= new CheckedChangedHandler(chkGSensor_CheckedChanged);
            chkGSensor.Checked = Variables.GSensor;
            chkGSensor.CheckedChanged += new CheckedChangedHandler(chkGSensor_CheckedChanged);
            chkFaceDown.Checked = Variables.FaceDownMuting;
            // The saved mode is used directly as an index into the two items, "0" and "1".
            cmbFaceDown.SelectedIndex = Variables.FaceDownMode;
            chkShake.Checked = Variables.ShakeMuting;
            cmbShake.SelectedIndex = Variables.ShakeMode;

            #region rest of Load
            // Probes for a sensor on every Load without keeping the object. A null result or any
            // exception counts as no sensor, and then all three sensor checkboxes are forced off.
            IGSensor nsv;
            try {
                nsv = GSensorFactory.CreateGSensor();

                FoundGSensor = (nsv != null);
            } catch {
                FoundGSensor = false;
            }
            if (!FoundGSensor) {
                chkGSensor.Checked = false;
                chkFaceDown.Checked = false;
                chkShake.Checked = false;
            }

            txtRegFor.Text = Functions.GetOwner().Trim();
            txtRegKey.Text = Variables.RegKey;
            strWallpaper = Variables.Wallpaper;
            #endregion
        }

        /// <summary>
        /// Owner's handler runs first. Then Position runs, because checking or unchecking adds or
        /// removes the face-down and shake rows, and finally the page is redrawn.
        /// </summary>
        private void chkGSensor_CheckedChanged(object sender) {
            Owner.chkGSensor_CheckedChanged(sender);
            Position();
            Owner.DoInvalidate();
        }

        private void btnWallpaper_MouseUp(object sender, MouseEventArgs e, bool Movable) {
            // The browser starts from the skin's alarmscreen.jpg if it exists, otherwise from
            // as.dat in the startup folder.
            string StartupFolder = Functions.StartupPath + "\\skins\\" + Variables.Skin + "\\alarmscreen.jpg";
            if (!File.Exists(StartupFolder)) {
                StartupFolder = Functions.StartupPath + "\\as.dat";
            }

            Filebrowser.Show(new pFilebrowser.Delegate(WallpaperDelegate), new String[] { "jpg", "png", "bmp" }, false, true, false, StartupFolder);
        }

        private void WallpaperDelegate(string[] Files) {
            // An empty selection or a path that no longer exists keeps the previous wallpaper. In
            // either case the owner shows this page again, looked up by its ID.
            if ((Files.Length > 0) && (File.Exists(Files[0]))) {
                strWallpaper = Files[0];
            }

            Owner.ShowPage(frmStart.frmM.PageID("pBasicOptions"));
        }

        /// <summary>
        /// Clears and rebuilds the sticky and movable lists on every call. Items are added in
        /// top-to-bottom order, and most take their Y from GetNextMovableY after the previous Add,
        /// so reordering the Add calls changes the vertical layout.
        /// </summary>
        public override void Position() {
            sBasicOptions.MouseMoveTopLeft = new Point(0, 0);
            sBasicOptions.Movable.Clear();
            sBasicOptions.Sticky.Clear();
            // The movable area stops 40 pixels short of the full height.
            sBasicOptions.MovableRect = new Rectangle(0, 0, AScale.FullWidth, AScale.FullHeight-40);

            #region Stickys
            // The sticky items are the owner's shared OK, Cancel and spacer controls, not controls
            // of this page.
            sBasicOptions.Sticky.Add(Owner.btnOK);
            sBasicOptions.Sticky.Add(Owner.btnCancel);
            sBasicOptions.Sticky.Add(Owner.btnCommonSpacer);
            #endregion

            #region Movables
            // The 108-wide logo is centred; for example, a FullWidth of 240 puts it at x = 66.
            imgLogo.Rectangle = new Rectangle(AScale.FullWidth/2-54, 7, 108, 41);
            sBasicOptions.Movable.Add(imgLogo);

            lblVersion.Rectangle = new Rectangle(7, sBasicOptions.GetNextMovableY-3, AScale.FullWidth-14, 25);
            sBasicOptions.Movable.Add(lblVersion);

            btnWallpaper.Rectangle = new Rectangle(AScale.FullWidth / 2 - 120, sBasicOptions.GetNextMovableY, 240, 50);
            sBasicOptions.Movable.Add(btnWallpaper);

            if (FoundGSensor) {
                sepGSensor.Rectangle = new Rectangle(0, sBasicOptions.GetNextMovableY+7, AScale.FullWidth, 14);
                sBasicOptions.Movable.Add(sepGSensor);
                chkGSensor.Rectangle = new Rectangle(0, sBasicOptions.GetNextMovableY, AScale.FullWidth-7, 44);
                sBasicOptions.Movable.Add(chkGSensor);
                // The face-down and shake rows appear only while the main sensor box is checked,
                // which is why chkGSensor_CheckedChanged calls Position.
                if (chkGSensor.Checked) {
                    chkFaceDown.Rectangle = new Rectangle(7, sBasicOptions.GetNextMovableY, AScale.FullWidth-14, 44);
                    sBasicOptions.Movable.Add(chkFaceDown);
                    cmbFaceDown.Rectangle = new Rectangle(28, sBasicOptions.GetNextMovableY, AScale.FullWidth-35, 30);
                    sBasicOptions.Movable.Add(cmbFaceDown);
                    chkShake.Rectangle = new Rectangle(7, sBasicOptions.GetNextMovableY, AScale.FullWidth-14, 44);
                    sBasicOptions.Movable.Add(chkShake);
                    cmbShake.Rectangle = new Rectangle(28, sBasicOptions.GetNextMovableY, AScale.FullWidth-35, 30);
                    sBasicOptions.Movable.Add(cmbShake);
                }
            }

            

            sepReg.Rectangle = new Rectangle(0, sBasicOptions.GetNextMovableY, AScale.FullWidth, 14);
            sBasicOptions.Movable.Add(sepReg);
            // Registration fields are hidden in Marketplace builds, and the URL label grows from
            // 35 to 55 pixels to take up the space.
            if (!Marketplace.MarketPlace.Marketplace) {
                lblRegFor.Rectangle = new Rectangle(7, sBasicOptions.GetNextMovableY+7, AScale.FullWidth-14, 30);
                sBasicOptions.Movable.Add(lblRegFor);
                txtRegFor.Rectangle = new Rectangle(14, sBasicOptions.GetNextMovableY, AScale.FullWidth-28, 30);
                sBasicOptions.Movable.Add(txtRegFor);
                lblRegKey.Rectangle = new Rectangle(7, sBasicOptions.GetNextMovableY+5, AScale.FullWidth-14, 25);
                sBasicOptions.Movable.Add(lblRegKey);
                txtRegKey.Rectangle = new Rectangle(14, sBasicOptions.GetNextMovableY, AScale.FullWidth-28, 30);
                sBasicOptions.Movable.Add(txtRegKey);
            }
            int height = 35;
            if (Marketplace.MarketPlace.Marketplace) {
                height = 55;
            }
            lblUrl.Rectangle = new Rectangle(0, sBasicOptions.GetNextMovableY + 7, AScale.FullWidth,  height);
            sBasicOptions.Movable.Add(lblUrl);

            sepAdvanced.Rectangle = new Rectangle(0, sBasicOptions.GetNextMovableY, AScale.FullWidth, 14);
            sBasicOptions.Movable.Add(sepAdvanced);
            btnAdvanced.Rectangle = new Rectangle(AScale.FullWidth/2-120, sBasicOptions.GetNextMovableY+7, 240, 50);
            sBasicOptions.Movable.Add(btnAdvanced);

            // The spacer goes last, at the bottom of everything placed above it.
            Spacer.Top = sBasicOptions.GetNextMovableY;
            sBasicOptions.Movable.Add(Spacer);
            #endregion
        }
    }
}
