/*
 * Handles the add-or-edit alarm form's user input. Each on/off option is a check box shown as a
 * pair of stacked true and false pictures. Tapping a picture or its label calls a Check* toggle
 * that flips the box. The box's CheckStateChanged handler then swaps which picture is visible.
 * Arrow pictures change a numeric or date value once on MouseDown, set a direction flag and start
 * tmrUpDown; the matching MouseUp restores the image, clears that flag, stops the timer and resets
 * its Interval to tIv. Playlist nodes keep the full path in Tag and show only the file name.
 */
namespace GAlarm
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;
    using Microsoft.WindowsCE.Forms;

    public partial class frmAddAlarm : System.Windows.Forms.Form
    {
        #region Private methods

        /// <summary>
        /// Day pictures and day labels all call CheckDays with a day number. Both the true and the
        /// false picture of a day pass the same number, so whichever one is visible works as the
        /// toggle for that day.
        /// </summary>
        private void pictSaTrue_Click(object sender, System.EventArgs e)
        {
            this.CheckDays(6);
        }

        private void pictSuFalse_Click(object sender, System.EventArgs e)
        {
            this.CheckDays(7);
        }

        private void pictSuTrue_Click(object sender, System.EventArgs e)
        {
            this.CheckDays(7);
        }

        /// <summary>
        /// The day labels use the same numbers as the pictures, running from 1 for lblMo to 7 for
        /// lblSu, so tapping a day's name has the same effect as tapping its picture.
        /// </summary>
        private void lblMo_Click(object sender, System.EventArgs e)
        {
            this.CheckDays(1);
        }

        private void lblTu_Click(object sender, System.EventArgs e)
        {
            this.CheckDays(2);
        }

        private void lblWe_Click(object sender, System.EventArgs e)
        {
            this.CheckDays(3);
        }
        private void lblTh_Click(object sender, System.EventArgs e)
        {
            this.CheckDays(4);
        }
        private void lblFr_Click(object sender, System.EventArgs e)
        {
            this.CheckDays(5);
        }
        private void lblSa_Click(object sender, System.EventArgs e)
        {
            this.CheckDays(6);
        }
        private void lblSu_Click(object sender, System.EventArgs e)
        {
            this.CheckDays(7);
        }

        /// <summary>
        /// The true and false pictures sit in the same place, and this keeps exactly one of them
        /// visible to match Checked. It runs on CheckStateChanged, so any assignment to
        /// chkMo.Checked, from a tap or from other code, updates the picture without an extra call.
        /// </summary>
        private void chkMo_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkMo.Checked == true)
            {
                this.pictMoFalse.Visible = false;
                this.pictMoTrue.Visible = true;
            }
            else
            {
                this.pictMoFalse.Visible = true;
                this.pictMoTrue.Visible = false;
            }
        }
        /// <summary>
        /// Same picture swap as chkMo, driven by chkTu.
        /// </summary>
        private void chkTu_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkTu.Checked == true)
            {
                this.pictTuFalse.Visible = false;
                this.pictTuTrue.Visible = true;
            }
            else
            {
                this.pictTuFalse.Visible = true;
                this.pictTuTrue.Visible = false;
            }
        }

        private void chkWe_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkWe.Checked == true)
            {
                this.pictWeFalse.Visible = false;
                this.pictWeTrue.Visible = true;
            }
            else
            {
                this.pictWeFalse.Visible = true;
                this.pictWeTrue.Visible = false;
            }
        }
        private void chkTh_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkTh.Checked == true)
            {
                this.pictThFalse.Visible = false;
                this.pictThTrue.Visible = true;
            }
            else
            {
                this.pictThFalse.Visible = true;
                this.pictThTrue.Visible = false;
            }
        }
        private void chkFr_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkFr.Checked == true)
            {
                this.pictFrFalse.Visible = false;
                this.pictFrTrue.Visible = true;
            }
            else
            {
                this.pictFrFalse.Visible = true;
                this.pictFrTrue.Visible = false;
            }
        }
        /// <summary>
        /// Same picture swap for Saturday; pictSaTrue_Click and lblSa_Click both reach it through
        /// CheckDays(6).
        /// </summary>
        private void chkSa_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkSa.Checked == true)
            {
                this.pictSaFalse.Visible = false;
                this.pictSaTrue.Visible = true;
            }
            else
            {
                this.pictSaFalse.Visible = true;
                this.pictSaTrue.Visible = false;
            }
        }
        /// <summary>
        /// Same picture swap for Sunday, the day numbered 7 by its handlers.
        /// </summary>
        private void chkSu_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkSu.Checked == true)
            {
                this.pictSuFalse.Visible = false;
                this.pictSuTrue.Visible = true;
            }
            else
            {
                this.pictSuFalse.Visible = true;
                this.pictSuTrue.Visible = false;
            }
        }

        /// <summary>
        /// Same true/false picture swap, for the random playback option.
        /// </summary>
        private void chkRandom_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkRandom.Checked == true)
            {
                this.pictChkRandomFalse.Visible = false;
                this.pictChkRandomTrue.Visible = true;
            }
            else
            {
                this.pictChkRandomFalse.Visible = true;
                this.pictChkRandomTrue.Visible = false;
            }
        }

        /// <summary>
        /// Flips chkRandom. The assignment raises CheckStateChanged, which swaps the pictures, so
        /// the toggle never touches the images itself. Calling it twice returns the option to where
        /// it started.
        /// </summary>
        private void CheckRandom()
        {
            if (chkRandom.Checked)
            {
                chkRandom.Checked = false;
            }
            else
            {
                chkRandom.Checked = true;
            }
        }

        /// <summary>
        /// Only one of the two pictures is visible at a time, so the one the user can tap always
        /// toggles the option.
        /// </summary>
        private void pictChkRandomFalse_Click(object sender, System.EventArgs e)
        {
            CheckRandom();
        }

        private void pictChkRandomTrue_Click(object sender, System.EventArgs e)
        {
            CheckRandom();
        }

        /// <summary>
        /// Opens the sound picker. MyMother hands it this form before it is shown. Show does not
        /// block, so this handler returns at once while frmOpen stays open beside this form.
        /// </summary>
        private void pictAdd_Click(object sender, System.EventArgs e)
        {
            frmOpen fOpen = new frmOpen();
            fOpen.MyMother(this);
            fOpen.Show();
        }

        #endregion

        /// <summary>
        /// Moves the selected playlist entry up one place. It copies every node's full path from
        /// Tag into an array, clears the tree, swaps two array slots and rebuilds all nodes.
        /// Example with entries A, B, C and C selected (index 2): nextIndex is 1 and stayInPlace is
        /// 2, so the swap gives A, C, B. Index 1 is then selected, so the selection follows C.
        /// </summary>
        private void pictUp_Click(object sender, System.EventArgs e)
        {
            if (lstPlaylist.SelectedNode != null)
            {
                string[] items = new string[lstPlaylist.Nodes.Count];
                int nextIndex = (lstPlaylist.SelectedNode.Index) - 1;
                int stayInPlace = nextIndex + 1;
                for (int i = 0; i < lstPlaylist.Nodes.Count; i++)
                {
                    // Tag holds the full path while Text holds only the file name, so the copy is
                    // taken from Tag to keep the complete path for the rebuild.
                    items[i] = lstPlaylist.Nodes[i].Tag as string;
                }
                // After Clear, only the items array holds the playlist, so the loop below must add
                // back every entry or it is lost.
                lstPlaylist.Nodes.Clear();
                string nextItem = items[stayInPlace];
                string currentItem = items[nextIndex];
                items[stayInPlace] = currentItem;
                items[nextIndex] = nextItem;
                for (int i = 0; i < items.Length; i++)
                {
                    // The node text is everything after the last backslash. Example: a Tag of
                    // \Storage\ring.wav shows ring.wav. A path with no backslash gives LastIndexOf
                    // -1, so Substring(0) shows the whole string.
                    TreeNode tn = new TreeNode(items[i].Substring(items[i].LastIndexOf("\\") + 1));
                    tn.Tag = items[i];
                    lstPlaylist.Nodes.Add(tn);
                }
                // The old selection went away with Clear, so all three playlist buttons start
                // disabled. The moved entry is selected again just after.
                pictRemove.Enabled = false;
                pictDown.Enabled = false;
                pictUp.Enabled = false;
                if (lstPlaylist.Nodes[nextIndex] != null)
                {
                    lstPlaylist.SelectedNode = lstPlaylist.Nodes[nextIndex];
                }

          }
        }

        /// <summary>
        /// Mirror of pictUp_Click, with nextIndex one below the selection. Example with A, B, C and
        /// A selected: nextIndex is 1 and stayInPlace is 0. The swap gives B, A, C, and index 1 is
        /// selected again, which is A.
        /// </summary>
        private void pictDown_Click(object sender, System.EventArgs e)
        {
            if (lstPlaylist.SelectedNode != null)
            {
                string[] items = new string[lstPlaylist.Nodes.Count];
                int nextIndex = (lstPlaylist.SelectedNode.Index) + 1;
                int stayInPlace = nextIndex - 1;
                for (int i = 0; i < lstPlaylist.Nodes.Count; i++)
                {
                    items[i] = lstPlaylist.Nodes[i].Tag as string;
                }
                // As in pictUp_Click, the tree is emptied here and rebuilt from the swapped items
                // array.
                lstPlaylist.Nodes.Clear();
                string nextItem = items[stayInPlace];
                string currentItem = items[nextIndex];
                items[stayInPlace] = currentItem;
                items[nextIndex] = nextItem;
                for (int i = 0; i < items.Length; i++)
                {
                    TreeNode tn = new TreeNode(items[i].Substring(items[i].LastIndexOf("\\") + 1));
                    tn.Tag = items[i];
                    lstPlaylist.Nodes.Add(tn);
                }
                // Same button reset as in pictUp_Click, done before the moved entry is selected
                // again.
                pictRemove.Enabled = false;
                pictDown.Enabled = false;
                pictUp.Enabled = false;
                if (lstPlaylist.Nodes[nextIndex] != null)
                {
                    lstPlaylist.SelectedNode = lstPlaylist.Nodes[nextIndex];
                }
            }
        }

        /// <summary>
        /// Removes the selected playlist entry. It does nothing without a selection. An entry whose
        /// Tag is an empty string is kept, and a message is shown instead.
        /// </summary>
        private void pictRemove_Click(object sender, System.EventArgs e)
        {
            if (lstPlaylist.SelectedNode != null)
            {
                if (lstPlaylist.Nodes.Count > 0 && lstPlaylist.SelectedNode.Tag as string != "")
                {
                    lstPlaylist.SelectedNode.Remove();
                    // SelectedNode is read again after Remove, so DisplayButtons receives the
                    // tree's current selection rather than the node just removed.
                    DisplayButtons(lstPlaylist.SelectedNode);
                }
                else
                {
                    MessageBox.Show("Please select an entry!");
                }
            }
        }

        /// <summary>
        /// The label toggles the same random option as the two pictures.
        /// </summary>
        private void lblRandom_Click(object sender, System.EventArgs e)
        {
            CheckRandom();
        }

        /// <summary>
        /// Besides the picture swap, this turns the fade-in duration field and its two arrows on
        /// only while fade-in is checked. The duration therefore cannot be edited while fade-in is
        /// off.
        /// </summary>
        private void chkFadeIn_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkFadeIn.Checked == true)
            {
                pictFadeInFalse.Visible = false;
                pictFadeInTrue.Visible = true;
                pictFadeInDurationDown.Enabled = true;
                pictFadeInDurationUp.Enabled = true;
                nmrFadeInDuration.Enabled = true;
            }
            else
            {
                pictFadeInFalse.Visible = true;
                pictFadeInTrue.Visible = false;
                pictFadeInDurationDown.Enabled = false;
                pictFadeInDurationUp.Enabled = false;
                nmrFadeInDuration.Enabled = false;
            }
        }

        /// <summary>
        /// Same picture swap, for the maze option held in chkLabyrinth.
        /// </summary>
        private void chkLabyrinth_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkLabyrinth.Checked == true)
            {
                pictMazeFalse.Visible = false;
                pictMazeTrue.Visible = true;
            }
            else
            {
                pictMazeFalse.Visible = true;
                pictMazeTrue.Visible = false;
            }
        }
        /// <summary>
        /// Same picture swap, for the confirmation option.
        /// </summary>
        private void chkConfirm_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkConfirm.Checked == true)
            {
                pictConfirmFalse.Visible = false;
                pictConfirmTrue.Visible = true;
            }
            else
            {
                pictConfirmFalse.Visible = true;
                pictConfirmTrue.Visible = false;
            }
        }

        /// <summary>
        /// The force-volume, fade-in, maze and confirm toggles below all flip their check box. They
        /// leave the picture swap and, for fade-in, the duration enabling to that box's
        /// CheckStateChanged handler.
        /// </summary>
        private void CheckForceVolume()
        {
            if (chkForceVolume.Checked)
            {
                chkForceVolume.Checked = false;
            }
            else
            {
                chkForceVolume.Checked = true;
            }
        }

        private void CheckFadeIn()
        {
            if (chkFadeIn.Checked)
            {
                chkFadeIn.Checked = false;
            }
            else
            {
                chkFadeIn.Checked = true;
            }
        }

        private void CheckMaze()
        {
            if (chkLabyrinth.Checked)
            {
                chkLabyrinth.Checked = false;
            }
            else
            {
                chkLabyrinth.Checked = true;
            }
        }

        private void CheckConfirm()
        {
            if (chkConfirm.Checked)
            {
                chkConfirm.Checked = false;
            }
            else
            {
                chkConfirm.Checked = true;
            }
        }

        /// <summary>
        /// Each option has three tap targets, its true picture, its false picture and its label,
        /// and all three call the same toggle.
        /// </summary>
        private void pictForceVolumeTrue_Click(object sender, System.EventArgs e)
        {
            CheckForceVolume();
        }

        private void pictForceVolumeFalse_Click(object sender, System.EventArgs e)
        {
            CheckForceVolume();
        }

        private void pictFadeInTrue_Click(object sender, System.EventArgs e)
        {
            CheckFadeIn();
        }

        private void pictFadeInFalse_Click(object sender, System.EventArgs e)
        {
            CheckFadeIn();
        }

        private void pictConfirmTrue_Click(object sender, System.EventArgs e)
        {
            CheckConfirm();
        }

        private void pictConfirmFalse_Click(object sender, System.EventArgs e)
        {
            CheckConfirm();
        }

        private void lblForceVolume_Click(object sender, System.EventArgs e)
        {
            CheckForceVolume();
        }

        private void lblFadeIn_Click(object sender, System.EventArgs e)
        {
            CheckFadeIn();
        }

        /// <summary>
        /// Steps the maximum volume down by 5 once per press, clamped at Minimum. The test Value
        /// &gt; Minimum + 4 lets the full step through only when the result stays at or above
        /// Minimum. Example with Minimum 0: 20 becomes 15, while 3 fails the test and becomes 0.
        /// VolD and tmrUpDown then stay on until pictVolDown_MouseUp turns them off.
        /// </summary>
        private void pictVolDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // SetPress supplies the pressed look, and the matching MouseUp puts the normal image
            // back through Functions.LoadImage.
            pictVolDown.Image = Functions.SetPress(pictVolDown);
            if (nmrMaxVolume.Value > nmrMaxVolume.Minimum + 4)
            {
                this.nmrMaxVolume.Value = this.nmrMaxVolume.Value - 5;
            }
            else
            {
                this.nmrMaxVolume.Value = this.nmrMaxVolume.Minimum;
            }
            VolD = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// Up counterpart with the same 5-step rule. Value &lt; Maximum - 4 allows the +5. Example
        /// with Maximum 100: 90 becomes 95, while 97 fails the test and becomes 100.
        /// </summary>
        private void pictVolUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictVolUp.Image = Functions.SetPress(pictVolUp);
            if (nmrMaxVolume.Value < nmrMaxVolume.Maximum - 4)
            {
                this.nmrMaxVolume.Value = this.nmrMaxVolume.Value + 5;
            }
            else
            {
                this.nmrMaxVolume.Value = this.nmrMaxVolume.Maximum;
            }
            VolU = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// Same picture swap, with the true picture set first; the end state matches the other
        /// handlers.
        /// </summary>
        private void chkVibrate_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkVibrate.Checked == true)
            {
                pictVibrateTrue.Visible = true;
                pictVibrateFalse.Visible = false;
            }
            else
            {
                pictVibrateTrue.Visible = false;
                pictVibrateFalse.Visible = true;
            }
        }

        /// <summary>
        /// Flips chkVibrate; its CheckStateChanged handler then updates the pictures.
        /// </summary>
        private void CheckVibrate()
        {
            if (chkVibrate.Checked)
            {
                chkVibrate.Checked = false;
            }
            else
            {
                chkVibrate.Checked = true;
            }
        }

        private void lblVibrate_Click(object sender, System.EventArgs e)
        {
            CheckVibrate();
        }

        private void pictVibrateFalse_Click(object sender, System.EventArgs e)
        {
            CheckVibrate();
        }

        private void pictVibrateTrue_Click(object sender, System.EventArgs e)
        {
            CheckVibrate();
        }

        /// <summary>
        /// Snooze time uses the same 5-unit step and clamping as the volume arrows, with SnoozeU
        /// marking the held arrow. Example with Maximum 60: 50 becomes 55, while 57 becomes 60.
        /// </summary>
        private void pictSnoozeUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictSnoozeUp.Image = Functions.SetPress(pictSnoozeUp);
            if (nmrSnoozeTime.Value < nmrSnoozeTime.Maximum - 4)
            {
                this.nmrSnoozeTime.Value = this.nmrSnoozeTime.Value + 5;
            }
            else
            {
                this.nmrSnoozeTime.Value = this.nmrSnoozeTime.Maximum;
            }
            SnoozeU = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// Down counterpart; any value below Minimum + 5 snaps to Minimum.
        /// </summary>
        private void pictSnoozeDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictSnoozeDown.Image = Functions.SetPress(pictSnoozeDown);
            if (nmrSnoozeTime.Value > nmrSnoozeTime.Minimum + 4)
            {
                this.nmrSnoozeTime.Value = this.nmrSnoozeTime.Value - 5;
            }
            else
            {
                this.nmrSnoozeTime.Value = this.nmrSnoozeTime.Minimum;
            }
            SnoozeD = true;
            tmrUpDown.Enabled = true;
        }

        private void lblConfirm_Click(object sender, System.EventArgs e)
        {
            CheckConfirm();
        }

        private void pictMazeTrue_Click(object sender, System.EventArgs e)
        {
            CheckMaze();
        }

        private void pictMazeFalse_Click(object sender, System.EventArgs e)
        {
            CheckMaze();
        }

        private void lblMaze_Click(object sender, System.EventArgs e)
        {
            CheckMaze();
        }

        /// <summary>
        /// Sets Cancel to false before Close, so code that runs while the form closes already sees
        /// the flag. A wait cursor is shown first.
        /// </summary>
        private void pictOK_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Cancel = false;
            Close();
        }

        /// <summary>
        /// Sets Cancel to true before Close. Both buttons leave through Close, and only this flag
        /// tells the two exits apart.
        /// </summary>
        private void pictCancel_Click(object sender, System.EventArgs e)
        {
            Cancel = true;
            Close();
        }

        /// <summary>
        /// Moves to the next tab and wraps to the first after the last. Example with 5 tabs and
        /// index 4 selected: nextTab is 5, which is not below the count, so it becomes 0. The
        /// keyboard is turned off first, so sipKeyboard_EnabledChanged restores the tab height and
        /// button position before the new page shows.
        /// </summary>
        private void pictRight_Click(object sender, System.EventArgs e)
        {
            if (sipKeyboard.Enabled)
            {
                sipKeyboard.Enabled = false;
            }
            int nextTab = (tabPages.SelectedIndex) + 1;
            if (nextTab >= tabPages.TabPages.Count)
            {
                nextTab = 0;
            }
            // DateSeen is set only when the arrows land on tabDate, and it is set before the page
            // is selected.
            if (tabPages.TabPages[nextTab] == tabDate)
            {
                DateSeen = true;
            }
            tabPages.SelectedIndex = nextTab;
        }

        /// <summary>
        /// Moves to the previous tab. From index 0, nextTab is -1 and wraps to Count - 1, the last
        /// page.
        /// </summary>
        private void pictLeft_Click(object sender, System.EventArgs e)
        {
            if (sipKeyboard.Enabled)
            {
                sipKeyboard.Enabled = false;
            }
            int nextTab = (tabPages.SelectedIndex) - 1;
            if (nextTab < 0)
            {
                nextTab = tabPages.TabPages.Count - 1;
            }
            if (tabPages.TabPages[nextTab] == tabDate)
            {
                DateSeen = true;
            }
            tabPages.SelectedIndex = nextTab;
        }

        private void pictRepTimesUp_Click(object sender, System.EventArgs e)
        {

        }

        private void pictRepTimesDown_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Same picture swap, for the no-maze-after-snooze option.
        /// </summary>
        private void chkNoMazeAfterSnooze_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkNoMazeAfterSnooze.Checked == true)
            {
                pictNoMazeAfterSnoozeFalse.Visible = false;
                pictNoMazeAfterSnoozeTrue.Visible = true;
            }
            else
            {
                pictNoMazeAfterSnoozeFalse.Visible = true;
                pictNoMazeAfterSnoozeTrue.Visible = false;
            }
        }

        /// <summary>
        /// Flips chkNoMazeAfterSnooze; the picture swap follows from its CheckStateChanged handler.
        /// </summary>
        private void CheckNoMazeAfterSnooze()
        {
            if (chkNoMazeAfterSnooze.Checked)
            {
                chkNoMazeAfterSnooze.Checked = false;
            }
            else
            {
                chkNoMazeAfterSnooze.Checked = true;
            }
        }

        private void lblNoMazeAfterSnooze_Click(object sender, System.EventArgs e)
        {
            CheckNoMazeAfterSnooze();
        }

        private void pictNoMazeAfterSnoozeFalse_Click(object sender, System.EventArgs e)
        {
            CheckNoMazeAfterSnooze();
        }

        private void pictNoMazeAfterSnoozeTrue_Click(object sender, System.EventArgs e)
        {
            CheckNoMazeAfterSnooze();
        }

        /// <summary>
        /// Each of the four pattern choices shows exactly one panel and hides the other three: 0
        /// shows weekdays, 1 shows the single date, 2 shows workdays and 3 shows the pattern. Any
        /// other index, such as -1 with nothing selected, leaves the panels as they were.
        /// </summary>
        private void cmbDatePattern_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cmbDatePattern.SelectedIndex == 0)
            {
                pnlWeekdays.Visible = true;
                pnlDateOnce.Visible = false;
                pnlWorkdays.Visible = false;
                pnlPattern.Visible = false;
            }
            else if (cmbDatePattern.SelectedIndex == 1)
            {
                pnlWeekdays.Visible = false;
                pnlDateOnce.Visible = true;
                pnlWorkdays.Visible = false;
                pnlPattern.Visible = false;
            }
            else if (cmbDatePattern.SelectedIndex == 2)
            {
                pnlWeekdays.Visible = false;
                pnlDateOnce.Visible = false;
                pnlWorkdays.Visible = true;
                pnlPattern.Visible = false;
            }
            else if (cmbDatePattern.SelectedIndex == 3)
            {
                pnlPattern.Visible = true;
                pnlWeekdays.Visible = false;
                pnlDateOnce.Visible = false;
                pnlWorkdays.Visible = false;
            }
        }

        /// <summary>
        /// Same picture swap, for the delete-after option.
        /// </summary>
        private void chkDeleteAfter_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkDeleteAfter.Checked == true)
            {
                pictDeleteAfterFalse.Visible = false;
                pictDeleteAfterTrue.Visible = true;
            }
            else
            {
                pictDeleteAfterFalse.Visible = true;
                pictDeleteAfterTrue.Visible = false;
            }

        }

        /// <summary>
        /// Flips chkDeleteAfter; all three of its tap targets below call this.
        /// </summary>
        private void CheckDeleteAfter()
        {
            if (chkDeleteAfter.Checked)
            {
                chkDeleteAfter.Checked = false;
            }
            else
            {
                chkDeleteAfter.Checked = true;
            }
        }

        private void pictDeleteAfterTrue_Click(object sender, System.EventArgs e)
        {
            CheckDeleteAfter();
        }
        private void pictDeleteAfterFalse_Click(object sender, System.EventArgs e)
        {
            CheckDeleteAfter();
        }
        private void lblDeleteAfter_Click(object sender, System.EventArgs e)
        {
            CheckDeleteAfter();
        }

        /// <summary>
        /// Rebuilds every date label from cmbOneTime.Value, so the date arrows only need to set
        /// Value. The label prefix comes from Variables.Languages[73], and the literal "Date:" is
        /// used when that entry is null or empty.
        /// </summary>
        private void cmbOneTime_ValueChanged(object sender, System.EventArgs e)
        {
            string sDatePatternDate = "Date:";
            if (Variables.Languages[73] != null && Variables.Languages[73].Length > 0)
            {
                sDatePatternDate = Variables.Languages[73];
            }
            lblOneTime.Text = sDatePatternDate + " " + cmbOneTime.Value.ToShortDateString();
            // D2 pads to at least two digits, so day 5 shows as 05 and month 12 stays 12. A
            // four-digit year keeps all four digits.
            lblEveryDay.Text = cmbOneTime.Value.Day.ToString("D2");
            lblEveryMonth.Text = cmbOneTime.Value.Month.ToString("D2");
            lblEveryYear.Text = cmbOneTime.Value.Year.ToString("D2");
            // The "dddd" format gives the full weekday name in the current culture.
            lblEveryWeekDay.Text = cmbOneTime.Value.ToString("dddd");
        }

        /// <summary>
        /// Each date arrow assigns cmbOneTime.Value, which raises cmbOneTime_ValueChanged and
        /// refreshes all the labels. AddYears moves February 29 to February 28 when the target year
        /// is not a leap year.
        /// </summary>
        private void pictYearDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictYearDown.Image = Functions.SetPress(pictYearDown);
            cmbOneTime.Value = cmbOneTime.Value.AddYears(-1);
            YearD = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// AddMonths keeps the day when the target month has it and otherwise uses that month's
        /// last day, so the 31st minus one month in a 30-day month gives the 30th.
        /// </summary>
        private void pictMonthDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictMonthDown.Image = Functions.SetPress(pictMonthDown);
            cmbOneTime.Value = cmbOneTime.Value.AddMonths(-1);
            MonthD = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// AddDays crosses month and year boundaries, so stepping back from the 1st reaches the
        /// last day of the previous month.
        /// </summary>
        private void pictDayDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictDayDown.Image = Functions.SetPress(pictDayDown);
            cmbOneTime.Value = cmbOneTime.Value.AddDays(-1);
            DayD = true;
            tmrUpDown.Enabled = true;
        }

        private void pictDayUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictDayUp.Image = Functions.SetPress(pictDayUp);
            cmbOneTime.Value = cmbOneTime.Value.AddDays(1);
            DayU = true;
            tmrUpDown.Enabled = true;
        }

        private void pictMonthUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictMonthUp.Image = Functions.SetPress(pictMonthUp);
            cmbOneTime.Value = cmbOneTime.Value.AddMonths(1);
            MonthU = true;
            tmrUpDown.Enabled = true;
        }

        private void pictYearUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictYearUp.Image = Functions.SetPress(pictYearUp);
            cmbOneTime.Value = cmbOneTime.Value.AddYears(1);
            YearU = true;
            tmrUpDown.Enabled = true;
        }

        /// <summary>
        /// The on-screen keyboard opens only when Variables.ShowSIP is set. LostFocus turns it off
        /// whatever that setting is.
        /// </summary>
        private void txtTitle_GotFocus(object sender, System.EventArgs e)
        {
            if (Variables.ShowSIP)
            {
                sipKeyboard.Enabled = true;
            }
        }

        private void txtTitle_LostFocus(object sender, System.EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

        /// <summary>
        /// Lays the form out around the on-screen keyboard. When the keyboard goes off, the saved
        /// OrigTabHeight and OrigButtonsTop return and focus moves to tabPages. When it comes on,
        /// the button panel sits just above the keyboard, and the tab control extends 46 scaled
        /// pixels past the panel's top. Example with VisibleDesktop height 200, PictCancelHeight 40
        /// and Ratio 1: pnlButtons.Top is 160 and tabPages.Height is 206.
        /// </summary>
        private void sipKeyboard_EnabledChanged(object sender, System.EventArgs e)
        {


            if (sipKeyboard.Enabled == false)
            {
                
                tabPages.Height = OrigTabHeight;
                pnlButtons.Top = OrigButtonsTop;
                tabPages.Focus();

            }
            else
            {
                tabPages.Height = (sipKeyboard.VisibleDesktop.Height - PictCancelHeight) + (int)(46 * Ratio);
                pnlButtons.Top = sipKeyboard.VisibleDesktop.Height - PictCancelHeight;
            }
        }

        /// <summary>
        /// Moves the time back 12 hours, which flips AM and PM. Value is a DateTime, so the date
        /// can change too: 08:00 minus 12 hours gives 20:00 on the previous day. These arrows step
        /// once per press and start no timer.
        /// </summary>
        private void pictAMPMDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictAMPMDown.Image = Functions.SetPress(pictAMPMDown);
            cmbTime.Value = cmbTime.Value.Subtract(new TimeSpan(12, 0, 0));
        }

        private void pictAMPMUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictAMPMUp.Image = Functions.SetPress(pictAMPMUp);
            cmbTime.Value = cmbTime.Value.AddHours(12);
        }

        /// <summary>
        /// When the keyboard opens, the settings page scrolls to the snooze field. The field sits
        /// inside pnlSnoozeNormal, so the panel's Top is added to turn the field's Top into a
        /// position within the page.
        /// </summary>
        private void nmrSnoozeTime_GotFocus(object sender, System.EventArgs e)
        {
            if (Variables.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                tabSettings.AutoScrollPosition = new System.Drawing.Point(0, this.nmrSnoozeTime.Top + pnlSnoozeNormal.Top);
            }
        }

        private void nmrSnoozeTime_LostFocus(object sender, System.EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

        /// <summary>
        /// Scrolls the repeat page to the field's own Top, with no panel offset added.
        /// </summary>
        private void nmrRepeatTimes_GotFocus(object sender, System.EventArgs e)
        {
            if (Variables.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                tabRepeat.AutoScrollPosition = new System.Drawing.Point(0, this.nmrRepeatTimes.Top);
            }
        }

        private void nmrRepeatTimes_LostFocus(object sender, System.EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

        private void nmrRepeatMinutes_GotFocus(object sender, System.EventArgs e)
        {
            if (Variables.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                tabRepeat.AutoScrollPosition = new System.Drawing.Point(0, this.nmrRepeatMinutes.Top);
            }
        }

        private void nmrRepeatMinutes_LostFocus(object sender, System.EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

        /// <summary>
        /// Any numeric field losing focus hides the keyboard, and sipKeyboard_EnabledChanged then
        /// restores the layout.
        /// </summary>
        private void nmrMaxVolume_LostFocus(object sender, System.EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

        private void nmrMaxVolume_GotFocus(object sender, System.EventArgs e)
        {
            if (Variables.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                tabOptions.AutoScrollPosition = new System.Drawing.Point(0, this.nmrMaxVolume.Top);
            }
        }

        /// <summary>
        /// Releases a held snooze arrow: restores the normal image, stops the timer, clears the
        /// flag and resets Interval to tIv. The Interval reset makes the next press start at tIv
        /// even if the interval changed while the arrow was held.
        /// </summary>
        private void pictSnoozeDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictSnoozeDown, Variables.Down);
            tmrUpDown.Enabled = false;
            SnoozeD = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictSnoozeUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictSnoozeUp, Variables.Up);
            tmrUpDown.Enabled = false;
            SnoozeU = false;
            tmrUpDown.Interval = tIv;
        }

        /// <summary>
        /// Same release steps, clearing HourD for the hour arrow.
        /// </summary>
        private void pictHourDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictHourDown, Variables.Down);
            tmrUpDown.Enabled = false;
            HourD = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictHourUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictHourUp, Variables.Up);
            tmrUpDown.Enabled = false;
            HourU = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictMinUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictMinUp, Variables.Up);
            tmrUpDown.Enabled = false;
            MinuteU = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictMinDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictMinDown, Variables.Down);
            tmrUpDown.Enabled = false;
            MinuteD = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictSecDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictSecDown, Variables.Down);
            tmrUpDown.Enabled = false;
            SecondD = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictSecUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictSecUp, Variables.Up);
            tmrUpDown.Enabled = false;
            SecondU = false;
            tmrUpDown.Interval = tIv;
        }

        /// <summary>
        /// The AM/PM arrows started no timer and set no flag, so their release only restores the
        /// image.
        /// </summary>
        private void pictAMPMDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictAMPMDown, Variables.Down);
        }

        private void pictAMPMUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictAMPMUp, Variables.Up);
        }

        /// <summary>
        /// Same release steps for the day arrow, clearing DayD.
        /// </summary>
        private void pictDayDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictDayDown, Variables.Down);
            tmrUpDown.Enabled = false;
            DayD = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictDayUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictDayUp, Variables.Up);
            tmrUpDown.Enabled = false;
            DayU = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictMonthDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictMonthDown, Variables.Down);
            tmrUpDown.Enabled = false;
            MonthD = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictMonthUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictMonthUp, Variables.Up);
            tmrUpDown.Enabled = false;
            MonthU = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictYearDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictYearDown, Variables.Down);
            tmrUpDown.Enabled = false;
            YearD = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictYearUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictYearUp, Variables.Up);
            tmrUpDown.Enabled = false;
            YearU = false;
            tmrUpDown.Interval = tIv;
        }

        /// <summary>
        /// Same release steps for the volume arrow, clearing VolU.
        /// </summary>
        private void pictVolUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictVolUp, Variables.Up);
            tmrUpDown.Enabled = false;
            VolU = false;
            tmrUpDown.Interval = tIv;
        }

        private void pictVolDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictVolDown, Variables.Down);
            tmrUpDown.Enabled = false;
            VolD = false;
            tmrUpDown.Interval = tIv;
        }

        /// <summary>
        /// Repeat minutes step by 1 per press, and only while below Maximum, so the value stops at
        /// Maximum instead of going past it. RMinU marks the arrow as held until its MouseUp.
        /// </summary>
        private void pictRepMinUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictRepMinUp.Image = Functions.SetPress(pictRepMinUp);
            if (nmrRepeatMinutes.Value < nmrRepeatMinutes.Maximum)
            {
                this.nmrRepeatMinutes.Value++;
            }
            RMinU = true;
            tmrUpDown.Enabled = true;
        }

        private void pictRepMinUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictRepMinUp, Variables.Up);
            tmrUpDown.Enabled = false;
            RMinU = false;
            tmrUpDown.Interval = tIv;
        }

        /// <summary>
        /// Down counterpart; the value stops at Minimum.
        /// </summary>
        private void pictRepMinDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictRepMinDown.Image = Functions.SetPress(pictRepMinDown);
            if (nmrRepeatMinutes.Value > nmrRepeatMinutes.Minimum)
            {
                this.nmrRepeatMinutes.Value--;
            }
            RMinD = true;
            tmrUpDown.Enabled = true;
        }

        private void pictRepMinDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictRepMinDown, Variables.Down);
            tmrUpDown.Enabled = false;
            RMinD = false;
            tmrUpDown.Interval = tIv;
        }

        /// <summary>
        /// Repeat count uses the same one-step rule as repeat minutes, with RRepU as its held flag.
        /// </summary>
        private void pictRepTimesUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictRepTimesUp.Image = Functions.SetPress(pictRepTimesUp);
            if (nmrRepeatTimes.Value < nmrRepeatTimes.Maximum)
            {
                this.nmrRepeatTimes.Value++;
            }
            RRepU = true;
            tmrUpDown.Enabled = true;
        }

        private void pictRepTimesUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictRepTimesUp, Variables.Up);
            tmrUpDown.Enabled = false;
            RRepU = false;
            tmrUpDown.Interval = tIv;
        }

        /// <summary>
        /// Down counterpart; the count stops at Minimum.
        /// </summary>
        private void pictRepTimesDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictRepTimesDown.Image = Functions.SetPress(pictRepTimesDown);
            if (nmrRepeatTimes.Value > nmrRepeatTimes.Minimum)
            {
                this.nmrRepeatTimes.Value--;
            }
            RRepD = true;
            tmrUpDown.Enabled = true;
        }

        private void pictRepTimesDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictRepTimesDown, Variables.Down);
            tmrUpDown.Enabled = false;
            RRepD = false;
            tmrUpDown.Interval = tIv;
        }

        /// <summary>
        /// The tab arrows, OK and Cancel only change their image on press and release; their
        /// actions run in the Click handlers above.
        /// </summary>
        private void pictRight_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictRight.Image = Functions.SetPress(pictRight);
        }

        private void pictRight_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictRight, Variables.Right);
        }

        private void pictLeft_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictLeft.Image = Functions.SetPress(pictLeft);
        }

        private void pictLeft_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictLeft, Variables.Left);
        }

        private void pictCancel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictCancel.Image = Functions.SetPress(pictCancel);
        }

        private void pictCancel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Functions.LoadImage(ref pictCancel, Variables.Cancel);
        }

        /// <summary>
        /// Shows OK's pressed image; pictOK_Click does the closing.
        /// </summary>
        private void pictOK_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictOK.Image = Functions.SetPress(pictOK);
        }
    }
}
