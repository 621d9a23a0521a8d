/*
 * Lets the user choose the interface language from the language files in the lang folder, and
 * optionally delete the other language files and the AAC plugin. The constructor loads the stored
 * options before filling the combo box, so the saved language can be preselected. Nothing is
 * applied until the form closes. The Closing handler then deletes files as the two checkboxes say,
 * stores the chosen language key and saves the options.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace GAlarm
{
	public class frmInstall : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Languages holds file names without ".txt" in the same order as cmbLanguage items, so a
		/// combo index maps straight to a key; Translators follows that same order, holding the
		/// Creator text or "-none-".
		/// </summary>
		ArrayList Languages = new ArrayList();
		ArrayList Translators = new ArrayList();
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbLanguage;
		private System.Windows.Forms.CheckBox chkDel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkAAC;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnFinish;

		public frmInstall()
		{
			InitializeComponent();
			Functions.LoadOptions();
			LoadLanguages();
		}

		private void frmInstall_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// When the plugin box is unticked, mp4.dll is removed from the startup folder; any
			// failure is ignored.
			if(chkAAC.Checked == false)
			{
				try
				{
					File.Delete(Functions.StartupPath + "\\mp4.dll");
				}
				catch
				{}
			}
			// The stored value is the file key, so "Deutsch.txt" gives "Deutsch" and not the local
			// display name.
			if(cmbLanguage.SelectedIndex >= 0)
			{
				Variables.Language = (string)Languages[cmbLanguage.SelectedIndex];
			}
			if(chkDel.Checked == true)
			{
				for(int i = 0; i < Languages.Count; i++)
				{
					// The chosen file and any file named english, in any letter case, are always
					// kept.
					if((string)Languages[i] != Variables.Language && ((string)Languages[i]).ToLower() != "english")
					{
						if(File.Exists(Functions.StartupPath + "\\lang\\" + (string)Languages[i] + ".txt") == true)
						{
							try
							{
								File.Delete(Functions.StartupPath + "\\lang\\" + (string)Languages[i] + ".txt");
							}
							catch
							{}
						}
					}
				}
			}
			// Saving comes last so the new language is what gets recorded.
			Functions.SaveOptions();
		}
		
		private void LoadLanguages()
		{
			cmbLanguage.Items.Clear();
			string[] Files = Directory.GetFiles(Functions.StartupPath + "\\lang\\");
			string CurLang = "";
			string Creator = "";
			string RawFile;
			string[] Split;
			string[] Split2;
			StreamReader sr;
			string Line;
			foreach (string File in Files)
			{
				CurLang = "";
				Creator = "";
				// The bare file name is split on '.', and only a second part of exactly "txt" is
				// read, so "de.txt" counts but "de.txt.bak" and "de.bak" do not.
				RawFile = File.Replace(Functions.StartupPath + "\\lang\\", "");
				Split = RawFile.Split('.');
				if(Split.Length == 2 && Split[1] == "txt")
				{
					sr = new StreamReader(File, System.Text.Encoding.Default);
					Line = "";
					// Reads key=value lines; a Creator value has its literal \r\n sequences turned
					// into real line breaks, and for repeated keys the last line wins.
					while((Line = sr.ReadLine()) != null)
					{
						if(Line.Length > 0)
						{
							Split2 = Line.Split('=');
							if(Split2[0] == "Creator")
							{
								Creator = Split2[1].Replace("\\r\\n", "\r\n");
							}
							if(Split2[0] == "LanguageLocalName")
							{
								CurLang = (string)Split2[1];
							}
						}
					}
					sr.Close();
					// A file without LanguageLocalName goes into neither list, which keeps the
					// lists aligned with the combo box.
					if(CurLang.Length > 0)
					{
						cmbLanguage.Items.Add(CurLang);
						Languages.Add(RawFile.Replace(".txt", ""));
						if(Creator.Length > 0)
						{
							Translators.Add(Creator);
						}
						else
						{
							Translators.Add("-none-");
						}
					}
				}
			}
			// If no key matches the saved language, the combo box is left with no selection.
			for(int i = 0; i < Languages.Count; i++)
			{
				if((string)Languages[i] == Variables.Language)
				{
					cmbLanguage.SelectedIndex = i;
					break;
				}
			}
		}

		private void btnFinish_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Dispose of the resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
				
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cmbLanguage = new System.Windows.Forms.ComboBox();
			this.chkDel = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.chkAAC = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnFinish = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(3, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(234, 17);
			this.label1.Text = "Language:";
			// 
			// cmbLanguage
			// 
			this.cmbLanguage.Location = new System.Drawing.Point(29, 37);
			this.cmbLanguage.Name = "cmbLanguage";
			this.cmbLanguage.Size = new System.Drawing.Size(183, 22);
			this.cmbLanguage.TabIndex = 10;
			// 
			// chkDel
			// 
			this.chkDel.Checked = true;
			this.chkDel.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkDel.Location = new System.Drawing.Point(29, 65);
			this.chkDel.Name = "chkDel";
			this.chkDel.Size = new System.Drawing.Size(183, 23);
			this.chkDel.TabIndex = 11;
			this.chkDel.Text = "Delete other language files";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(3, 119);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(209, 20);
			this.label2.Text = "Plugins:";
			// 
			// chkAAC
			// 
			this.chkAAC.Checked = true;
			this.chkAAC.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAAC.Location = new System.Drawing.Point(29, 142);
			this.chkAAC.Name = "chkAAC";
			this.chkAAC.Size = new System.Drawing.Size(190, 19);
			this.chkAAC.TabIndex = 13;
			this.chkAAC.Text = "Install AAC/M4A/MP4 plugin";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(112, 164);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.Text = "(~ 221 Kb)";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// btnFinish
			// 
			this.btnFinish.Location = new System.Drawing.Point(29, 201);
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.Size = new System.Drawing.Size(183, 32);
			this.btnFinish.TabIndex = 16;
			this.btnFinish.Text = "Finish installation";
			this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
			// 
			// frmInstall
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.btnFinish);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.chkAAC);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.chkDel);
			this.Controls.Add(this.cmbLanguage);
			this.Controls.Add(this.label1);
			this.MinimizeBox = false;
			this.Name = "frmInstall";
			this.Text = "G-Alarm Installation";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmInstall_Closing);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
