/*
 * Browses the device's folders in a tree and lists the audio files of the selected folder with
 * checkboxes. Ticked files are collected as full paths in Checked, across folder changes, and
 * handed to the frmAddAlarm given to MyMother when the form closes without Cancel. A short timer
 * builds the tree after the form appears, and Scan loads subfolders one level ahead so expand
 * markers show. ScanDir refills the file list and re-ticks files already chosen. On OK the
 * selected folder is saved and reopened the next time.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace GAlarm
{
	public class frmOpen : System.Windows.Forms.Form
	{
		/// <summary>
		/// Root whose subfolders become the top-level tree nodes.
		/// </summary>
		string path = "\\";
		frmAddAlarm StartMother;
		/// <summary>
		/// Defaults to false, so any close not made through mnuCancel returns the selection.
		/// </summary>
		bool Cancel;

		/// <summary>
		/// Full paths of ticked files, with no duplicates, kept while the user moves between
		/// folders.
		/// </summary>
		ArrayList Checked = new ArrayList();
		private System.ComponentModel.IContainer components;

		#region Windows Forms Designer generated code

		public frmOpen()
		{
			InitializeComponent();
			// Each non-empty entry of Variables.Languages replaces a designer caption; a null or
			// empty entry keeps the default text.
			if(Variables.Languages[59] != null)
			{
				if(Variables.Languages[59].Length > 0)
				{
					mnuCancel.Text = Variables.Languages[59];
				}
			}
			if(Variables.Languages[60] != null)
			{
				if(Variables.Languages[60].Length > 0)
				{
					mnuOK.Text = Variables.Languages[60];
				}
			}
			if(Variables.Languages[83] != null)
			{
				if(Variables.Languages[83].Length > 0)
				{
					clmFileName.Text = Variables.Languages[83];
				}
			}
			if(Variables.Languages[84] != null)
			{
				if(Variables.Languages[84].Length > 0)
				{
					clmSize.Text = Variables.Languages[84];
				}
			}
		}
		/// <summary>
		/// Must be called before the timer fires: tmrStart_Tick expects this placeholder at index 0
		/// and removes it.
		/// </summary>
		public void MyMother(frmAddAlarm Mother)
		{
			StartMother = Mother;
			trvDir.Enabled = false;
			trvDir.Nodes.Clear();
			trvDir.Nodes.Add("Loading directory structure...");
		}

		private System.Windows.Forms.MainMenu mnuMenu;
		private System.Windows.Forms.ListView lstFiles;
		private System.Windows.Forms.ColumnHeader clmFileName;
		private System.Windows.Forms.ColumnHeader clmSize;
		private System.Windows.Forms.TreeView trvDir;
		private System.Windows.Forms.Timer tmrStart;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.MenuItem mnuCancel;
		private System.Windows.Forms.MenuItem mnuOK;
		#endregion

		/// <summary>
		/// The parentless "\\" root only lists root files; any other node gets its children loaded,
		/// has its expansion toggled and has its files listed.
		/// </summary>
		private void trvDir_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(e.Node.Text != "\\" || e.Node.Parent != null)
			{
				Scan(e.Node);
				if(e.Node.IsExpanded == true)
				{
					e.Node.Collapse();
				}
				else
				{
					e.Node.Expand();
				}
				ScanDir(e.Node.FullPath);
			}
			else
			{
				ScanDir("\\");
			}
		}

		private void trvDir_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(e.Node.Text != "\\" || e.Node.Parent != null)
			{
				Scan(e.Node);
			}
		}

		/// <summary>
		/// Fills t's children if it has none, then fills each child's children, so the next level
		/// already shows expand markers. Nodes that already have children are not rescanned. An
		/// error, such as a folder that can't be read, silently ends the scan. Example: top node
		/// "\\Storage Card" gains child "Music", whose FullPath is "\\Storage Card\\Music".
		/// </summary>
		void Scan(System.Windows.Forms.TreeNode t)
		{
			if(t.Text == "Loading directory structure...")
			{
				return;
			}
			try
			{
				if(t.Nodes.Count < 1)
				{
					string[] Dirs = Functions.DevicePaths(t.FullPath, Directory.GetDirectories(t.FullPath));
					foreach(string Dir in Dirs)
					{
						t.Nodes.Add(Dir.Replace(t.FullPath + "\\", ""));
					}
				}
				for(int i = 0; i < t.Nodes.Count; i++)
				{
					System.Windows.Forms.TreeNode tn = t.Nodes[i];
					if(tn.Nodes.Count < 1)
					{
						string[] Dirs = Functions.DevicePaths(tn.FullPath, Directory.GetDirectories(tn.FullPath));
						foreach(string Dir in Dirs)
						{
							tn.Nodes.Add(Dir.Replace(tn.FullPath + "\\", ""));
						}
					}
				}
			}
			catch(Exception e)
			{
			}
		}

		void ScanDir(string p)
		{
			lstFiles.Items.Clear();
			try
			{
				string[] Files = Functions.DevicePaths(p, Directory.GetFiles(p));
				foreach(string File in Files)
				{
					// The extension is taken from the last '.', so "\\Music\\Song.MP3" gives
					// ".mp3".
					string Ext = File.LastIndexOf(".") >= 0 ? File.Substring(File.LastIndexOf("."), File.Length - File.LastIndexOf(".")).ToLower() : "";
					if(Ext == ".mp3" || Ext == ".wma" || Ext == ".wav" || Ext == ".ogg" || Ext == ".m4a" || Ext == ".aac" || Ext == ".mp4")
					{
						string Name;
						// The display name drops the folder prefix; at the root only the backslash
						// goes, so "\\a.mp3" becomes "a.mp3".
						if(p != "\\")
						{
							Name = File.Replace(p + "\\", "");
						}
						else
						{
							Name = File.Replace("\\", "");
						}
						System.Windows.Forms.ListViewItem l = new ListViewItem(Name);
						FileInfo f = new FileInfo(File);
						l.SubItems.Add(Functions.ToByteString(f.Length));
						// The full path in Tag is what ItemCheck stores and what is returned.
						l.Tag = File;
						foreach(string Check in Checked)
						{
							if(Check == File)
							{
								l.Checked = true;
							}
						}
						lstFiles.Items.Add(l);
					}
				}
			}
			catch(Exception e)
			{
			}
		}

		private void tmrStart_Tick(object sender, System.EventArgs e)
		{
			tmrStart.Enabled = false;
			// A temporary root "\\" follows the placeholder. Top-level folders use their full path
			// as text, such as "\\Storage Card".
			trvDir.Nodes.Add("\\");

			try
			{
				string[] Dirs = Functions.DevicePaths(path, Directory.GetDirectories(path));
				foreach(string Dir in Dirs)
				{
					trvDir.Nodes.Add(Dir);
				}
				for(int i = 0; i < trvDir.Nodes.Count; i++)
				{
					// "\\windows" is not pre-scanned, but it is still listed and is scanned when
					// opened.
					if(trvDir.Nodes[i].Text.ToLower() != "\\windows")
					{
						if(trvDir.Nodes[i].Text != "\\" || trvDir.Nodes[i].Parent != null)
						{
							Scan(trvDir.Nodes[i]);
						}
					}
				}
			}
			catch(Exception ex)
			{
			}
			// Selecting the "\\" root lists the root files, and then the placeholder at index 0 is
			// removed.
			trvDir.SelectedNode = trvDir.Nodes[1];
			trvDir.Nodes[0].Remove();

			// Walks LastFolder one segment at a time. For example, "\\Storage Card\\Music" splits
			// into "", "Storage Card" and "Music". Step 1 searches the top nodes for "\\Storage
			// Card"; selecting it loads its children through AfterSelect. Step 2 then finds
			// "\\Storage Card\\Music". If a segment is not found, the selection stays where it is.
			if(Variables.LastFolder != "\\")
			{
				TreeNodeCollection tnc = null;
				string[] Split = Variables.LastFolder.Split('\\');
				string Folder = "";
				for(int i = 1; i < Split.Length; i++)
				{
					if(trvDir.SelectedNode == null || (trvDir.SelectedNode != null && trvDir.SelectedNode.FullPath == "\\"))
					{
						tnc = trvDir.Nodes;
					}
					else
					{
						tnc = trvDir.SelectedNode.Nodes;
					}
					for(int j = 0; j < tnc.Count; j++)
					{
						if(tnc[j].FullPath == (Folder + "\\" + Split[i]))
						{
							trvDir.SelectedNode = tnc[j];
						}
					}
					Folder = Folder + "\\" + Split[i];
				}
			}

			// The tree stays disabled until it is fully built.
			trvDir.Enabled = true;
		}

		private void lstFiles_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// CurrentValue is the state before the change: Unchecked means the item is being
			// ticked, so its path is added if absent; Checked means it is being unticked, so its
			// path is removed.
			string p = lstFiles.Items[e.Index].Tag as string;
			if(e.CurrentValue == CheckState.Unchecked)
			{
				bool Found = false;
				foreach(string Check in Checked)
				{
					if(Check == p)
					{
						Found = true;
					}
				}
				if(Found == false)
				{
					Checked.Add(p);
				}
			}
			else if(e.CurrentValue == CheckState.Checked)
			{
				Checked.Remove(p);
			}
		}

		private void frmOpen_Closed(object sender, System.EventArgs e)
		{
			// Cancel skips saving the folder and sends nothing back.
			if(Cancel == false)
			{
				if(trvDir.SelectedNode != null && trvDir.SelectedNode.Text != "Loading directory structure...")
				{
					Variables.LastFolder = trvDir.SelectedNode.FullPath;
				}
				Functions.SaveOptions();
				StartMother.OpenReturn(Checked);
			}
			this.Dispose();
		}

		private void mnuCancel_Click(object sender, System.EventArgs e)
		{
			Cancel = true;
			Close();
		}

		private void mnuOK_Click(object sender, System.EventArgs e)
		{
			Cancel = false;
			Close();
		}

		/// <summary>
		/// Tapping an item toggles its tick, which goes through ItemCheck and updates Checked.
		/// </summary>
		private void lstFiles_ItemActivate(object sender, System.EventArgs e)
		{
			if(lstFiles.FocusedItem != null)
			{
				if(lstFiles.FocusedItem.Checked == true)
				{
					lstFiles.FocusedItem.Checked = false;
				}
				else
				{
					lstFiles.FocusedItem.Checked = true;
				}
			}
		}

		/// <summary>
		/// Ticking a folder selects and opens it, then sets every listed file, in that folder only
		/// and not its subfolders, to the folder's state; ItemCheck records each change.
		/// </summary>
		private void trvDir_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(trvDir.SelectedNode != e.Node)
			{
				trvDir.SelectedNode = e.Node;
			}
			else if(e.Node.Text != "\\" || e.Node.Parent != null)
			{
				Scan(e.Node);
				if(e.Node.IsExpanded == true)
				{
					e.Node.Collapse();
				}
				else
				{
					e.Node.Expand();
				}
				ScanDir(e.Node.FullPath);
			}
			else
			{
				ScanDir("\\");
			}
			for(int i = 0; i < lstFiles.Items.Count; i++)
			{
				if(e.Node.Checked == true)
				{
					lstFiles.Items[i].Checked = true;
				}
				else
				{
					lstFiles.Items[i].Checked = false;
				}
			}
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
			this.mnuMenu = new System.Windows.Forms.MainMenu();
			this.mnuCancel = new System.Windows.Forms.MenuItem();
			this.mnuOK = new System.Windows.Forms.MenuItem();
			this.lstFiles = new System.Windows.Forms.ListView();
			this.clmFileName = new System.Windows.Forms.ColumnHeader();
			this.clmSize = new System.Windows.Forms.ColumnHeader();
			this.trvDir = new System.Windows.Forms.TreeView();
			this.tmrStart = new System.Windows.Forms.Timer();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.SuspendLayout();
			// 
			// mnuMenu
			// 
			this.mnuMenu.MenuItems.Add(this.mnuCancel);
			this.mnuMenu.MenuItems.Add(this.mnuOK);
			// 
			// mnuCancel
			// 
			this.mnuCancel.Text = "Cancel";
			this.mnuCancel.Click += new System.EventHandler(this.mnuCancel_Click);
			// 
			// mnuOK
			// 
			this.mnuOK.Text = "OK";
			this.mnuOK.Click += new System.EventHandler(this.mnuOK_Click);
			// 
			// lstFiles
			// 
			this.lstFiles.CheckBoxes = true;
			this.lstFiles.Columns.Add(this.clmFileName);
			this.lstFiles.Columns.Add(this.clmSize);
			this.lstFiles.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lstFiles.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.lstFiles.FullRowSelect = true;
			this.lstFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lstFiles.Location = new System.Drawing.Point(0, 142);
			this.lstFiles.Name = "lstFiles";
			this.lstFiles.Size = new System.Drawing.Size(240, 126);
			this.lstFiles.TabIndex = 0;
			this.lstFiles.View = System.Windows.Forms.View.Details;
			this.lstFiles.ItemActivate += new System.EventHandler(this.lstFiles_ItemActivate);
			this.lstFiles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstFiles_ItemCheck);
			// 
			// clmFileName
			// 
			this.clmFileName.Text = "Filename";
			this.clmFileName.Width = 170;
			// 
			// clmSize
			// 
			this.clmSize.Text = "Size";
			this.clmSize.Width = 60;
			// 
			// trvDir
			// 
			this.trvDir.CheckBoxes = true;
			this.trvDir.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvDir.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.trvDir.Location = new System.Drawing.Point(0, 0);
			this.trvDir.Name = "trvDir";
			this.trvDir.Size = new System.Drawing.Size(240, 142);
			this.trvDir.TabIndex = 1;
			this.trvDir.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvDir_AfterCheck);
			this.trvDir.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvDir_AfterSelect);
			this.trvDir.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.trvDir_AfterExpand);
			// 
			// tmrStart
			// 
			this.tmrStart.Enabled = true;
			this.tmrStart.Interval = 10;
			this.tmrStart.Tick += new System.EventHandler(this.tmrStart_Tick);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 138);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(240, 4);
			// 
			// frmOpen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.trvDir);
			this.Controls.Add(this.lstFiles);
			this.Menu = this.mnuMenu;
			this.MinimizeBox = false;
			this.Name = "frmOpen";
			this.Text = "Open Files";
			this.Closed += new System.EventHandler(this.frmOpen_Closed);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
