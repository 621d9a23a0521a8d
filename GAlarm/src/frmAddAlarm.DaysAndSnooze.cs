/*
 * Drives part of the add-alarm form: image buttons that swap between normal, pressed and disabled
 * pictures, three day-group checkboxes that fill the seven weekday boxes, and press-and-hold
 * stepping of numeric and date-time controls. A MouseDown handler shows the pressed image, applies
 * one step at once, sets that button's direction flag and enables tmrUpDown. Each tick repeats the
 * step for every flag that is set. MouseUp restores the image, stops the timer, clears the flag
 * and resets the interval to tIv. When Variable.ShowSIP is set, focus handlers open the soft
 * keyboard and scroll the owning tab to the focused box.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Variable = GAlarm.Variables;


namespace GAlarm
{
    public partial class frmAddAlarm : System.Windows.Forms.Form 
    {
		/// <summary>
		/// Restores the image from Variable.OK when the press ends.
		/// </summary>
		void pictOK_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictOK, Variable.OK);
		}

		/// <summary>
		/// Shows the image that Functions.SetPress returns for this button until MouseUp reloads
		/// Add.
		/// </summary>
		void pictAdd_MouseDown(object sender, MouseEventArgs e)
		{
			pictAdd.Image = Functions.SetPress(pictAdd);
		}

		void pictAdd_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictAdd, Add);
		}

		void pictRemove_MouseDown(object sender, MouseEventArgs e)
		{
			pictRemove.Image = Functions.SetPress(pictRemove);
		}

		/// <summary>
		/// Reloads the normal image first. If the button has become disabled, it then swaps in the
		/// disabled look, so a release never leaves the enabled picture on a disabled button.
		/// </summary>
		void pictRemove_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictRemove, Remove);
			if (!pictRemove.Enabled)
				pictRemove.Image = Functions.SetDisable(pictRemove);
		}

		void pictUp_MouseDown(object sender, MouseEventArgs e)
		{
			pictUp.Image = Functions.SetPress(pictUp);
		}

		/// <summary>
		/// Uses the same reload-then-disable order as pictRemove_MouseUp.
		/// </summary>
		void pictUp_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictUp, Up);
			if (!pictUp.Enabled)
				pictUp.Image = Functions.SetDisable(pictUp);
		}

		void pictDown_MouseDown(object sender, MouseEventArgs e)
		{
			pictDown.Image = Functions.SetPress(pictDown);
		}

		/// <summary>
		/// Uses the same reload-then-disable order as pictRemove_MouseUp.
		/// </summary>
		void pictDown_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictDown, Down);
			if (!pictDown.Enabled)
				pictDown.Image = Functions.SetDisable(pictDown);
		}

		/// <summary>
		/// Keeps the picture in step with Enabled: the Variable.Down image when enabled, and the
		/// image Functions.SetDisable returns when not.
		/// </summary>
		void pictVolDown_EnabledChanged(object sender, EventArgs e)
		{
			if (pictVolDown.Enabled)
				Functions.LoadImage(ref pictVolDown, Variable.Down);
			else
				pictVolDown.Image = Functions.SetDisable(pictVolDown);
		}

		void pictVolUp_EnabledChanged(object sender, EventArgs e)
		{
			if (pictVolUp.Enabled)
				Functions.LoadImage(ref pictVolUp, Variable.Up);
			else
				pictVolUp.Image = Functions.SetDisable(pictVolUp);
		}

		/// <summary>
		/// Uses the form's own Remove image, not one from Variable.
		/// </summary>
		void pictRemove_EnabledChanged(object sender, EventArgs e)
		{
			if (pictRemove.Enabled)
				Functions.LoadImage(ref pictRemove, Remove);
			else
				pictRemove.Image = Functions.SetDisable(pictRemove);
		}

		void pictDown_EnabledChanged(object sender, EventArgs e)
		{
			if (pictDown.Enabled)
				Functions.LoadImage(ref pictDown, Down);
			else
				pictDown.Image = Functions.SetDisable(pictDown);
		}

		void pictUp_EnabledChanged(object sender, EventArgs e)
		{
			if (pictUp.Enabled)
				Functions.LoadImage(ref pictUp, Up);
			else
				pictUp.Image = Functions.SetDisable(pictUp);
		}

		/// <summary>
		/// The three group boxes exclude one another. Checking one clears the other two, whose own
		/// handlers then run and also call CheckDays.
		/// </summary>
		void chkAlldays_CheckStateChanged(object sender, EventArgs e)
		{
			if (chkAlldays.Checked)
			{
				pictAllDaysFalse.Visible = false;
				pictAllDaysTrue.Visible = true;
				// Trace with Work days checked when All days is ticked: clearing chkWorkDays fires
				// its handler, which shows its False picture and calls CheckDays. chkAlldays is
				// already checked, so all seven days are set, and the call below sets them again.
				// chkWeekend was already clear, so no event fires for it.
				chkWorkDays.Checked = false;
				chkWeekend.Checked = false;
			}
			else
			{
				pictAllDaysFalse.Visible = true;
				pictAllDaysTrue.Visible = false;
			}
			// Runs after the pictures are swapped, so the weekday boxes follow the group state
			// just set.
			CheckDays();
		}

		/// <summary>
		/// Applies the same exclusive-group rule as chkAlldays_CheckStateChanged, for the weekend
		/// group.
		/// </summary>
		void chkWeekend_CheckStateChanged(object sender, EventArgs e)
		{
			if (chkWeekend.Checked)
			{
				pictWeekendFalse.Visible = false;
				pictWeekendTrue.Visible = true;
				chkWorkDays.Checked = false;
				chkAlldays.Checked = false;
			}
			else
			{
				pictWeekendFalse.Visible = true;
				pictWeekendTrue.Visible = false;
			}
			CheckDays();
		}

		void chkWorkDays_CheckStateChanged(object sender, EventArgs e)
		{
			if (chkWorkDays.Checked)
			{
				pictWorkdaysFalse.Visible = false;
				pictWorkdaysTrue.Visible = true;
				chkWeekend.Checked = false;
				chkAlldays.Checked = false;
			}
			else
			{
				pictWorkdaysFalse.Visible = true;
				pictWorkdaysTrue.Visible = false;
			}
			CheckDays();
		}

		/// <summary>
		/// Rewrites all seven day boxes from the group boxes, tested in the order all days,
		/// weekend, work days. When none is checked, every day is cleared, so unticking a group
		/// also discards days set by hand.
		/// </summary>
		void CheckDays()
		{
			if (chkAlldays.Checked)
			{
				chkMo.Checked = true;
				chkTu.Checked = true;
				chkWe.Checked = true;
				chkTh.Checked = true;
				chkFr.Checked = true;
				chkSa.Checked = true;
				chkSu.Checked = true;
			}
			else if (chkWeekend.Checked)
			{
				// Weekend takes precedence over work days here only because it is tested first.
				// The exclusive handlers keep just one group checked.
				chkMo.Checked = false;
				chkTu.Checked = false;
				chkWe.Checked = false;
				chkTh.Checked = false;
				chkFr.Checked = false;
				chkSa.Checked = true;
				chkSu.Checked = true;
			}
			else if (chkWorkDays.Checked)
			{
				chkMo.Checked = true;
				chkTu.Checked = true;
				chkWe.Checked = true;
				chkTh.Checked = true;
				chkFr.Checked = true;
				chkSa.Checked = false;
				chkSu.Checked = false;
			}
			else
			{
				chkMo.Checked = false;
				chkTu.Checked = false;
				chkWe.Checked = false;
				chkTh.Checked = false;
				chkFr.Checked = false;
				chkSa.Checked = false;
				chkSu.Checked = false;
			}
		}

		/// <summary>
		/// Toggles the box, and its CheckStateChanged handler then updates the pictures and
		/// weekdays.
		/// </summary>
		void CheckAlldays()
		{
			if (chkAlldays.Checked)
			{
				chkAlldays.Checked = false;
			}
			else
			{
				chkAlldays.Checked = true;
			}
		}

		/// <summary>
		/// Uses the same toggle for the work-days box.
		/// </summary>
		void CheckWorkdays()
		{
			if (chkWorkDays.Checked)
			{
				chkWorkDays.Checked = false;
			}
			else
			{
				chkWorkDays.Checked = true;
			}
		}

		void CheckWeekend()
		{
			if (chkWeekend.Checked)
			{
				chkWeekend.Checked = false;
			}
			else
			{
				chkWeekend.Checked = true;
			}
		}

		/// <summary>
		/// The False picture, the True picture and the label all toggle the same box, so a tap on
		/// any of the three flips All days.
		/// </summary>
		void pictAllDaysFalse_Click(object sender, EventArgs e)
		{
			CheckAlldays();
		}

		void pictAllDaysTrue_Click(object sender, EventArgs e)
		{
			CheckAlldays();
		}

		void lblAlldays_Click(object sender, EventArgs e)
		{
			CheckAlldays();
		}

		void pictWorkdaysFalse_Click(object sender, EventArgs e)
		{
			CheckWorkdays();
		}

		void pictWorkdaysTrue_Click(object sender, EventArgs e)
		{
			CheckWorkdays();
		}

		void lblWorkdays_Click(object sender, EventArgs e)
		{
			CheckWorkdays();
		}

		void pictWeekendFalse_Click(object sender, EventArgs e)
		{
			CheckWeekend();
		}

		void pictWeekendTrue_Click(object sender, EventArgs e)
		{
			CheckWeekend();
		}

		void lblWeekend_Click(object sender, EventArgs e)
		{
			CheckWeekend();
		}

        /// <summary>
        /// Repeats steps for held buttons. Every flag that is set gets one step per tick, so if two
        /// flags are set at once, both values advance.
        /// </summary>
        void tmrUpDown_Tick(object sender, EventArgs e)
        {
            // After the first tick the interval becomes tIv, so the interval the timer was enabled
            // with governs only the wait before the first repeat.
            tmrUpDown.Interval = tIv;
            if (SnoozeD)
            {
                // Steps by 5 but clamps at the bound. With Minimum 0, a value of 7 goes to 2; on
                // the next tick 2 is not above 4, so it lands on 0 instead of -3.
                if (nmrSnoozeTime.Value > nmrSnoozeTime.Minimum + 4)
                    nmrSnoozeTime.Value -= 5;
                else
                    nmrSnoozeTime.Value = nmrSnoozeTime.Minimum;
            }
            if (SnoozeU)
            {
                // Clamps the same way upward. With Maximum 60, 55 passes 55 < 56 and becomes 60,
                // while 57 fails the test and is set straight to 60.
                if (nmrSnoozeTime.Value < nmrSnoozeTime.Maximum - 4)
                    nmrSnoozeTime.Value += 5;
                else
                    nmrSnoozeTime.Value = nmrSnoozeTime.Maximum;
            }
            // Hour, minute and second steps move cmbTime's whole DateTime, so crossing midnight
            // also changes its date part: 23:30 plus one hour gives 00:30 of the next day.
            if (HourD)
            {
                cmbTime.Value = cmbTime.Value.Subtract(new TimeSpan(1, 0, 0));
            }
            if (MinuteD)
            {
                cmbTime.Value = cmbTime.Value.Subtract(new TimeSpan(0, 1, 0));
            }
            if (SecondD)
            {
                cmbTime.Value = cmbTime.Value.Subtract(new TimeSpan(0, 0, 1));
            }
            if (HourU)
            {
                cmbTime.Value = cmbTime.Value.AddHours(1);
            }
            if (MinuteU)
            {
                cmbTime.Value = cmbTime.Value.AddMinutes(1);
            }
            if (SecondU)
            {
                cmbTime.Value = cmbTime.Value.AddSeconds(1);
            }
            // AddMonths clamps to the last day of the month. Holding month-up on January 31 gives
            // February 28 in a non-leap year, and stepping back then lands on January 28.
            if (YearD)
            {
                cmbOneTime.Value = cmbOneTime.Value.AddYears(-1);
            }
            if (MonthD)
            {
                cmbOneTime.Value = cmbOneTime.Value.AddMonths(-1);
            }
            if (DayD)
            {
                cmbOneTime.Value = cmbOneTime.Value.AddDays(-1);
            }
            if (DayU)
            {
                cmbOneTime.Value = cmbOneTime.Value.AddDays(1);
            }
            if (MonthU)
            {
                cmbOneTime.Value = cmbOneTime.Value.AddMonths(1);
            }
            if (YearU)
            {
                cmbOneTime.Value = cmbOneTime.Value.AddYears(1);
            }
            // Volume steps by 5, with the same clamping as the snooze time.
            if (VolD)
            {
                if (nmrMaxVolume.Value > nmrMaxVolume.Minimum + 4)
                    nmrMaxVolume.Value -= 5;
                else
                    nmrMaxVolume.Value = nmrMaxVolume.Minimum;
            }
            if (VolU)
            {
                if (nmrMaxVolume.Value < nmrMaxVolume.Maximum - 4)
                    nmrMaxVolume.Value += 5;
                else
                    nmrMaxVolume.Value = nmrMaxVolume.Maximum;
            }
            // Repeat count, repeat minutes and pattern move by 1 and stop at their bounds.
            if (RRepD)
            {
                if (nmrRepeatTimes.Value > nmrRepeatTimes.Minimum)
                    nmrRepeatTimes.Value--;
            }
            if (RRepU)
            {
                if (nmrRepeatTimes.Value < nmrRepeatTimes.Maximum)
                    nmrRepeatTimes.Value++;
            }
            if (RMinU)
            {
                if (nmrRepeatMinutes.Value < nmrRepeatMinutes.Maximum)
                    nmrRepeatMinutes.Value++;
            }
            if (RMinD)
            {
                if (nmrRepeatMinutes.Value > nmrRepeatMinutes.Minimum)
                    nmrRepeatMinutes.Value--;
            }
            if (PatternU)
            {
                if (nmrPattern.Value < nmrPattern.Maximum)
                    nmrPattern.Value++;
            }
            if (PatternD)
            {
                if (nmrPattern.Value > nmrPattern.Minimum)
                    nmrPattern.Value--;
            }
            if (ASnoozeU)
            {
                if (nmrAutoSnooze.Value < nmrAutoSnooze.Maximum - 4)
                    nmrAutoSnooze.Value += 5;
                else
                    nmrAutoSnooze.Value = nmrAutoSnooze.Maximum;
            }
            if (ASnoozeD)
            {
                if (nmrAutoSnooze.Value > nmrAutoSnooze.Minimum + 4)
                    nmrAutoSnooze.Value -= 5;
                else
                    nmrAutoSnooze.Value = nmrAutoSnooze.Minimum;
            }
            // Fade-in moves by 2 with the same kind of clamp: with Minimum 0, 3 becomes 1 and then
            // 0.
            if (FadeInD)
            {
                if (nmrFadeInDuration.Value > nmrFadeInDuration.Minimum + 1)
                    nmrFadeInDuration.Value -= 2;
                else
                    nmrFadeInDuration.Value = nmrFadeInDuration.Minimum;
            }
            if (FadeInU)
            {
                if (nmrFadeInDuration.Value < nmrFadeInDuration.Maximum - 1)
                    nmrFadeInDuration.Value += 2;
                else
                    nmrFadeInDuration.Value = nmrFadeInDuration.Maximum;
            }
            if (SnoozeRMinD)
            {
                if (nmrSnoozeRandomMin.Value > nmrSnoozeRandomMin.Minimum + 4)
                    nmrSnoozeRandomMin.Value -= 5;
                else
                    nmrSnoozeRandomMin.Value = nmrSnoozeRandomMin.Minimum;
            }
            if (SnoozeRMinU)
            {
                if (nmrSnoozeRandomMin.Value < nmrSnoozeRandomMin.Maximum - 4)
                    nmrSnoozeRandomMin.Value += 5;
                else
                    nmrSnoozeRandomMin.Value = nmrSnoozeRandomMin.Maximum;
            }
            if (SnoozePD)
            {
                if (nmrSnoozeDecrease.Value > nmrSnoozeDecrease.Minimum + 4)
                    nmrSnoozeDecrease.Value -= 5;
                else
                    nmrSnoozeDecrease.Value = nmrSnoozeDecrease.Minimum;
            }
            if (SnoozePU)
            {
                if (nmrSnoozeDecrease.Value < nmrSnoozeDecrease.Maximum - 4)
                    nmrSnoozeDecrease.Value += 5;
                else
                    nmrSnoozeDecrease.Value = nmrSnoozeDecrease.Maximum;
            }
            // Maze count moves by 1, and at a bound the value stays at that bound.
            if (MazesD)
            {
                if (nmrMazesNumber.Value > nmrMazesNumber.Minimum)
                    nmrMazesNumber.Value--;
                else
                    nmrMazesNumber.Value = nmrMazesNumber.Minimum;
            }
            if (MazesU)
            {
                if (nmrMazesNumber.Value < nmrMazesNumber.Maximum)
                    nmrMazesNumber.Value++;
                else
                    nmrMazesNumber.Value = nmrMazesNumber.Maximum;
            }
        }

		/// <summary>
		/// Pattern down: one step at once on press, then PatternD keeps tmrUpDown repeating it
		/// until release.
		/// </summary>
		void pictPatternDown_MouseDown(object sender, MouseEventArgs e)
		{
			pictPatternDown.Image = Functions.SetPress(pictPatternDown);
            if (nmrPattern.Value > nmrPattern.Minimum)
                nmrPattern.Value--;
            PatternD = true;
            tmrUpDown.Enabled = true;
		}

		void pictPatternDown_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictPatternDown, Variable.Down);
            // Stopping the timer and clearing the flag ends the hold. Resetting Interval to tIv
            // makes the next hold wait tIv before its first repeat.
            tmrUpDown.Enabled = false;
            PatternD = false;
            tmrUpDown.Interval = tIv;
		}

		/// <summary>
		/// Pattern up: the first step stays within Maximum, then PatternU hands the repeating to
		/// the tick.
		/// </summary>
		void pictPatternUp_MouseDown(object sender, MouseEventArgs e)
		{
			pictPatternUp.Image = Functions.SetPress(pictPatternUp);
            if (nmrPattern.Value < nmrPattern.Maximum)
                nmrPattern.Value++;
            PatternU = true;
            tmrUpDown.Enabled = true;
		}

		void pictPatternUp_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictPatternUp, Variable.Up);
            tmrUpDown.Enabled = false;
            PatternU = false;
            tmrUpDown.Interval = tIv;
		}

		/// <summary>
		/// The first step uses the same clamp-by-5 rule as the tick, so a single tap and a hold
		/// give matching values.
		/// </summary>
		void pictAutoSnoozeDown_MouseDown(object sender, MouseEventArgs e)
		{
			pictAutoSnoozeDown.Image = Functions.SetPress(pictAutoSnoozeDown);
            if (nmrAutoSnooze.Value > nmrAutoSnooze.Minimum + 4)
                nmrAutoSnooze.Value -= 5;
            else
                nmrAutoSnooze.Value = nmrAutoSnooze.Minimum;
            ASnoozeD = true;
            tmrUpDown.Enabled = true;
		}

		void pictAutoSnoozeDown_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictAutoSnoozeDown, Variable.Down);
            tmrUpDown.Enabled = false;
            ASnoozeD = false;
            tmrUpDown.Interval = tIv;
		}

		/// <summary>
		/// Auto-snooze up: one clamped step of 5, then ASnoozeU keeps it repeating.
		/// </summary>
		void pictAutoSnoozeUp_MouseDown(object sender, MouseEventArgs e)
		{
			pictAutoSnoozeUp.Image = Functions.SetPress(pictAutoSnoozeUp);
            if (nmrAutoSnooze.Value < nmrAutoSnooze.Maximum - 4)
                nmrAutoSnooze.Value += 5;
            else
                nmrAutoSnooze.Value = nmrAutoSnooze.Maximum;
            ASnoozeU = true;
            tmrUpDown.Enabled = true;
		}

		void pictAutoSnoozeUp_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictAutoSnoozeUp, Variable.Up);
            tmrUpDown.Enabled = false;
            ASnoozeU = false;
            tmrUpDown.Interval = tIv;
		}

		/// <summary>
		/// Removes every node from the playlist tree in one call.
		/// </summary>
		void mnuClearPlaylist_Click(object sender, EventArgs e)
		{
            lstPlaylist.Nodes.Clear();
        }

        /// <summary>
        /// With ShowSIP on, opens the soft keyboard and scrolls the Repeat tab so the box's Top
        /// edge is at the top of the view.
        /// </summary>
        void nmrAutoSnooze_GotFocus(object sender, EventArgs e)
        {
            if (Variable.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                tabRepeat.AutoScrollPosition = new Point(0, nmrAutoSnooze.Top);
            }
        }

        /// <summary>
        /// Closes the keyboard whatever ShowSIP is set to.
        /// </summary>
        void nmrAutoSnooze_LostFocus(object sender, EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

		/// <summary>
		/// Fade-in down: one step of 2 at once with the tick's clamp, then FadeInD keeps it
		/// repeating while held.
		/// </summary>
		void pictFadeInDurationDown_MouseDown(object sender, MouseEventArgs e)
		{
			pictFadeInDurationDown.Image = Functions.SetPress(pictFadeInDurationDown);
            if (nmrFadeInDuration.Value > nmrFadeInDuration.Minimum + 1)
                nmrFadeInDuration.Value -= 2;
            else
                nmrFadeInDuration.Value = nmrFadeInDuration.Minimum;
            FadeInD = true;
            tmrUpDown.Enabled = true;
		}

		void pictFadeInDurationDown_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictFadeInDurationDown, Variable.Down);
            tmrUpDown.Enabled = false;
            FadeInD = false;
            tmrUpDown.Interval = tIv;
		}

        /// <summary>
        /// Scrolls tabOptions to the fade-in box when the soft keyboard is shown.
        /// </summary>
        void nmrFadeInDuration_GotFocus(object sender, EventArgs e)
        {
            if (Variable.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                tabOptions.AutoScrollPosition = new Point(0, nmrFadeInDuration.Top);
            }
        }

        void nmrFadeInDuration_LostFocus(object sender, EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

		void pictFadeInDurationUp_MouseDown(object sender, MouseEventArgs e)
		{
			pictFadeInDurationUp.Image = Functions.SetPress(pictFadeInDurationUp);
            if (nmrFadeInDuration.Value < nmrFadeInDuration.Maximum - 1)
                nmrFadeInDuration.Value += 2;
            else
                nmrFadeInDuration.Value = nmrFadeInDuration.Maximum;
            FadeInU = true;
            tmrUpDown.Enabled = true;
		}

		void pictFadeInDurationUp_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictFadeInDurationUp, Variable.Up);
            tmrUpDown.Enabled = false;
            FadeInU = false;
            tmrUpDown.Interval = tIv;
		}

		/// <summary>
		/// Copies the snooze time into the random maximum and the decreasing-mode maximum. If the
		/// value changes, the first copy fires nmrSnoozeRandomMax_ValueChanged, which may pull the
		/// random minimum down.
		/// </summary>
		void nmrSnoozeTime_ValueChanged(object sender, EventArgs e)
		{
            nmrSnoozeRandomMax.Value = nmrSnoozeTime.Value;
            nmrSnoozeDecMaxTime.Value = nmrSnoozeTime.Value;
        }

		/// <summary>
		/// Keeps the minimum below the maximum: lowering the maximum to 10 while the minimum is 10
		/// sets the minimum to 9.
		/// </summary>
		void nmrSnoozeRandomMax_ValueChanged(object sender, EventArgs e)
		{
            if (nmrSnoozeRandomMin.Value >= nmrSnoozeRandomMax.Value)
                nmrSnoozeRandomMin.Value = nmrSnoozeRandomMax.Value - 1;
        }

		/// <summary>
		/// Works the other way round: raising the minimum to 15 while the maximum is 15 sets the
		/// maximum to 16. The maximum's own handler then finds 15 below 16 and changes nothing.
		/// </summary>
		void nmrSnoozeRandomMin_ValueChanged(object sender, EventArgs e)
		{
            if (nmrSnoozeRandomMax.Value <= nmrSnoozeRandomMin.Value)
                nmrSnoozeRandomMax.Value = nmrSnoozeRandomMin.Value + 1;
        }

		/// <summary>
		/// Index 0 shows the normal panel, 1 the random panel and 2 the decreasing panel. Any other
		/// index, such as -1 with nothing selected, leaves the panels as they were.
		/// </summary>
		void cmbSnoozeMode_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (cmbSnoozeMode.SelectedIndex == 0)
            {
                pnlSnoozeDecrease.Visible = false;
                pnlSnoozeNormal.Visible = true;
                pnlSnoozeRandom.Visible = false;
            }
            else if (cmbSnoozeMode.SelectedIndex == 1)
            {
                pnlSnoozeDecrease.Visible = false;
                pnlSnoozeNormal.Visible = false;
                pnlSnoozeRandom.Visible = true;
            }
            else if (cmbSnoozeMode.SelectedIndex == 2)
            {
                pnlSnoozeDecrease.Visible = true;
                pnlSnoozeNormal.Visible = false;
                pnlSnoozeRandom.Visible = false;
            }
        }

		/// <summary>
		/// This button steps nmrSnoozeTime, not nmrSnoozeRandomMax directly; the new value reaches
		/// the maximum through nmrSnoozeTime_ValueChanged, and SnoozeD keeps the tick repeating the
		/// step.
		/// </summary>
		void pictSnoozeRandomMaxDown_MouseDown(object sender, MouseEventArgs e)
		{
			pictSnoozeRandomMaxDown.Image = Functions.SetPress(pictSnoozeRandomMaxDown);
            if (nmrSnoozeTime.Value > nmrSnoozeTime.Minimum + 4)
                nmrSnoozeTime.Value -= 5;
            else
                nmrSnoozeTime.Value = nmrSnoozeTime.Minimum;
            SnoozeD = true;
            tmrUpDown.Enabled = true;
		}

		void pictSnoozeRandomMaxDown_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictSnoozeRandomMaxDown, Variable.Down);
            tmrUpDown.Enabled = false;
            SnoozeD = false;
            tmrUpDown.Interval = tIv;
		}

		/// <summary>
		/// Ends the hold on the snooze-time up button by clearing SnoozeU.
		/// </summary>
		void pictSnoozeRandomMaxUp_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictSnoozeRandomMaxUp, Variable.Up);
            tmrUpDown.Enabled = false;
            SnoozeU = false;
            tmrUpDown.Interval = tIv;
		}

		/// <summary>
		/// Up counterpart: steps nmrSnoozeTime by 5 with the upper clamp, and sets SnoozeU for the
		/// tick.
		/// </summary>
		void pictSnoozeRandomMaxUp_MouseDown(object sender, MouseEventArgs e)
		{
			pictSnoozeRandomMaxUp.Image = Functions.SetPress(pictSnoozeRandomMaxUp);
            if (nmrSnoozeTime.Value < nmrSnoozeTime.Maximum - 4)
                nmrSnoozeTime.Value += 5;
            else
                nmrSnoozeTime.Value = nmrSnoozeTime.Maximum;
            SnoozeU = true;
            tmrUpDown.Enabled = true;
		}

		/// <summary>
		/// Steps the random minimum. nmrSnoozeRandomMin_ValueChanged then raises the maximum if the
		/// two meet.
		/// </summary>
		void pictSnoozeRandomMinDown_MouseDown(object sender, MouseEventArgs e)
		{
			pictSnoozeRandomMinDown.Image = Functions.SetPress(pictSnoozeRandomMinDown);
            if (nmrSnoozeRandomMin.Value > nmrSnoozeRandomMin.Minimum + 4)
                nmrSnoozeRandomMin.Value -= 5;
            else
                nmrSnoozeRandomMin.Value = nmrSnoozeRandomMin.Minimum;
            SnoozeRMinD = true;
            tmrUpDown.Enabled = true;
		}

		void pictSnoozeRandomMinUp_MouseDown(object sender, MouseEventArgs e)
		{
			pictSnoozeRandomMinUp.Image = Functions.SetPress(pictSnoozeRandomMinUp);
            if (nmrSnoozeRandomMin.Value < nmrSnoozeRandomMin.Maximum - 4)
                nmrSnoozeRandomMin.Value += 5;
            else
                nmrSnoozeRandomMin.Value = nmrSnoozeRandomMin.Maximum;
            SnoozeRMinU = true;
            tmrUpDown.Enabled = true;
		}

		void pictSnoozeRandomMinUp_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictSnoozeRandomMinUp, Variable.Up);
            tmrUpDown.Enabled = false;
            SnoozeRMinU = false;
            tmrUpDown.Interval = tIv;
		}

		void pictSnoozeRandomMinDown_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictSnoozeRandomMinDown, Variable.Down);
            tmrUpDown.Enabled = false;
            SnoozeRMinD = false;
            tmrUpDown.Interval = tIv;
		}
        
		/// <summary>
		/// Steps the decrease amount by 5, and sets SnoozePD so the tick repeats it.
		/// </summary>
		void pictSnoozeDecreaseDown_MouseDown(object sender, MouseEventArgs e)
		{
			pictSnoozeDecreaseDown.Image = Functions.SetPress(pictSnoozeDecreaseDown);
            if (nmrSnoozeDecrease.Value > nmrSnoozeDecrease.Minimum + 4)
                nmrSnoozeDecrease.Value -= 5;
            else
                nmrSnoozeDecrease.Value = nmrSnoozeDecrease.Minimum;
            SnoozePD = true;
            tmrUpDown.Enabled = true;
		}

		void pictSnoozeDecreaseUp_MouseDown(object sender, MouseEventArgs e)
		{
			pictSnoozeDecreaseUp.Image = Functions.SetPress(pictSnoozeDecreaseUp);
            if (nmrSnoozeDecrease.Value < nmrSnoozeDecrease.Maximum - 4)
                nmrSnoozeDecrease.Value += 5;
            else
                nmrSnoozeDecrease.Value = nmrSnoozeDecrease.Maximum;
            SnoozePU = true;
            tmrUpDown.Enabled = true;
		}

		void pictSnoozeDecreaseUp_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictSnoozeDecreaseUp, Variable.Up);
            tmrUpDown.Enabled = false;
            SnoozePU = false;
            tmrUpDown.Interval = tIv;
		}

		void pictSnoozeDecreaseDown_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictSnoozeDecreaseDown, Variable.Down);
            tmrUpDown.Enabled = false;
            SnoozePD = false;
            tmrUpDown.Interval = tIv;
		}

        void nmrSnoozeDecrease_GotFocus(object sender, EventArgs e)
        {
            if (Variable.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                // The scroll target is the box's Top plus pnlSnoozeNormal.Top, the same panel
                // offset used for each snooze box in tabSettings.
                tabSettings.AutoScrollPosition = new Point(0, nmrSnoozeDecrease.Top + pnlSnoozeNormal.Top);
            }
        }

        void nmrSnoozeDecrease_LostFocus(object sender, EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

        void nmrSnoozeRandomMin_GotFocus(object sender, EventArgs e)
        {
            if (Variable.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                tabSettings.AutoScrollPosition = new Point(0, nmrSnoozeRandomMin.Top + pnlSnoozeNormal.Top);
            }
        }

        void nmrSnoozeRandomMin_LostFocus(object sender, EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

        void nmrSnoozeRandomMax_GotFocus(object sender, EventArgs e)
        {
            if (Variable.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                tabSettings.AutoScrollPosition = new Point(0, nmrSnoozeRandomMax.Top + pnlSnoozeNormal.Top);
            }
        }

        void nmrSnoozeRandomMax_LostFocus(object sender, EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

		/// <summary>
		/// Maze count down: one step at press, then MazesD repeats it through the tick.
		/// </summary>
		void pictMazesNumberDown_MouseDown(object sender, MouseEventArgs e)
		{
			pictMazesNumberDown.Image = Functions.SetPress(pictMazesNumberDown);
            if (nmrMazesNumber.Value > nmrMazesNumber.Minimum)
                nmrMazesNumber.Value--;
            else
                nmrMazesNumber.Value = nmrMazesNumber.Minimum;
            MazesD = true;
            tmrUpDown.Enabled = true;
		}

		void pictMazesNumberUp_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictMazesNumberUp, Variable.Up);
            tmrUpDown.Enabled = false;
            MazesU = false;
            tmrUpDown.Interval = tIv;
		}

		void pictMazesNumberDown_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictMazesNumberDown, Variable.Down);
            tmrUpDown.Enabled = false;
            MazesD = false;
            tmrUpDown.Interval = tIv;
		}

        /// <summary>
        /// Scrolls the Maze tab to the count box when the soft keyboard is shown.
        /// </summary>
        void nmrMazesNumber_GotFocus(object sender, EventArgs e)
        {
            if (Variable.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                tabMaze.AutoScrollPosition = new Point(0, nmrMazesNumber.Top);
            }
        }

        void nmrMazesNumber_LostFocus(object sender, EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

		/// <summary>
		/// Maze count up: one step at press, and pictMazesNumberUp_MouseUp clears MazesU.
		/// </summary>
		void pictMazesNumberUp_MouseDown(object sender, MouseEventArgs e)
		{
			pictMazesNumberUp.Image = Functions.SetPress(pictMazesNumberUp);
            if (nmrMazesNumber.Value < nmrMazesNumber.Maximum)
                nmrMazesNumber.Value++;
            else
                nmrMazesNumber.Value = nmrMazesNumber.Maximum;
            MazesU = true;
            tmrUpDown.Enabled = true;
		}

        /// <summary>
        /// Scrolls tabSettings to the decreasing-mode maximum with the same pnlSnoozeNormal offset
        /// as the other snooze boxes.
        /// </summary>
        void nmrSnoozeDecMaxTime_GotFocus(object sender, EventArgs e)
        {
            if (Variable.ShowSIP)
            {
                sipKeyboard.Enabled = true;
                tabSettings.AutoScrollPosition = new Point(0, nmrSnoozeDecMaxTime.Top + pnlSnoozeNormal.Top);
            }
        }
        
        void nmrSnoozeDecMaxTime_LostFocus(object sender, EventArgs e)
        {
            sipKeyboard.Enabled = false;
        }

		// the designer's handlers that follow their twins (chkVibrate, pictVolUp, pictSnoozeRandomMax)
		private void chkMaths_CheckStateChanged(object sender, EventArgs e)
		{
			// The True and False pictures always show opposite states, following the box.
			pictMathsTrue.Visible = chkMaths.Checked;
			pictMathsFalse.Visible = !chkMaths.Checked;
		}

		/// <summary>
		/// Tapping the label flips the box, which in turn swaps the pictures.
		/// </summary>
		private void lblMaths_Click(object sender, EventArgs e)
		{
			chkMaths.Checked = !chkMaths.Checked;
		}

		/// <summary>
		/// Applies the same enabled/disabled picture swap as the other arrows, for the fade-in
		/// buttons.
		/// </summary>
		void pictFadeInDurationDown_EnabledChanged(object sender, EventArgs e)
		{
			if (pictFadeInDurationDown.Enabled)
				Functions.LoadImage(ref pictFadeInDurationDown, Variable.Down);
			else
				pictFadeInDurationDown.Image = Functions.SetDisable(pictFadeInDurationDown);
		}

		void pictFadeInDurationUp_EnabledChanged(object sender, EventArgs e)
		{
			if (pictFadeInDurationUp.Enabled)
				Functions.LoadImage(ref pictFadeInDurationUp, Variable.Up);
			else
				pictFadeInDurationUp.Image = Functions.SetDisable(pictFadeInDurationUp);
		}

		/// <summary>
		/// Takes one step per press only: no flag is set and tmrUpDown is not started, so holding
		/// this button does not repeat.
		/// </summary>
		void pictSnoozeDecMaxTimeDown_MouseDown(object sender, MouseEventArgs e)
		{
			pictSnoozeDecMaxTimeDown.Image = Functions.SetPress(pictSnoozeDecMaxTimeDown);
			if (nmrSnoozeDecMaxTime.Value > nmrSnoozeDecMaxTime.Minimum + 4)
				nmrSnoozeDecMaxTime.Value -= 5;
			else
				nmrSnoozeDecMaxTime.Value = nmrSnoozeDecMaxTime.Minimum;
		}

		/// <summary>
		/// Only restores the image, since the press started no timer.
		/// </summary>
		void pictSnoozeDecMaxTimeDown_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictSnoozeDecMaxTimeDown, Variable.Down);
		}

		/// <summary>
		/// Applies the same single-step rule upward, clamped to Maximum.
		/// </summary>
		void pictSnoozeDecMaxTimeUp_MouseDown(object sender, MouseEventArgs e)
		{
			pictSnoozeDecMaxTimeUp.Image = Functions.SetPress(pictSnoozeDecMaxTimeUp);
			if (nmrSnoozeDecMaxTime.Value < nmrSnoozeDecMaxTime.Maximum - 4)
				nmrSnoozeDecMaxTime.Value += 5;
			else
				nmrSnoozeDecMaxTime.Value = nmrSnoozeDecMaxTime.Maximum;
		}

		void pictSnoozeDecMaxTimeUp_MouseUp(object sender, MouseEventArgs e)
		{
			Functions.LoadImage(ref pictSnoozeDecMaxTimeUp, Variable.Up);
		}
	}

}
