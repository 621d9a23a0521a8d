/*
 * Shows a full-screen picture loaded from an embedded JPEG resource and closes when it is tapped.
 * Dispose frees the bitmap and its source stream together with the designer components.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

namespace GAlarm
{
	public class frmEasterEgg : System.Windows.Forms.Form
	{
		public frmEasterEgg()
		{
			InitializeComponent();

			// Load out easter egg graphic
			Assembly asm = Assembly.GetExecutingAssembly();
			// Returns null if the resource name does not match, and the Bitmap constructor then
			// throws.
			easterEggStream = asm.GetManifestResourceStream("GAlarm.Gfx.easter.jpg");
			pictEasterEgg.Image = new Bitmap(easterEggStream);
		}

		/// <summary>
		/// Kept as a field so Dispose can close it after the image built from it.
		/// </summary>
		private System.IO.Stream easterEggStream;

		private void pictEasterEgg_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			// The image is disposed before the stream it was read from.
			if (disposing && pictEasterEgg != null && pictEasterEgg.Image != null) {
				pictEasterEgg.Image.Dispose();
				pictEasterEgg.Image = null;
			}
			if (disposing && easterEggStream != null) {
				easterEggStream.Dispose();
				easterEggStream = null;
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.pictEasterEgg = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pictEasterEgg
            // 
            this.pictEasterEgg.Location = new System.Drawing.Point(0, 0);
            this.pictEasterEgg.Name = "pictEasterEgg";
            this.pictEasterEgg.Size = new System.Drawing.Size(240, 320);
            this.pictEasterEgg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictEasterEgg.Click += new System.EventHandler(this.pictEasterEgg_Click);
            // 
            // frmEasterEgg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.pictEasterEgg);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "frmEasterEgg";
            this.Text = "G-Alarm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

		}

		private System.Windows.Forms.PictureBox pictEasterEgg;
	}
}
