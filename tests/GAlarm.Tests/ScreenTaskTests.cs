/*
 * Checks the alarm screen's wake-up tasks (maze and maths), its close and snooze confirmations,
 * sensor muting, program alarms and leaving flight mode. Each test first calls Ring to store one
 * alarm in the registry. It then starts a ScreenRun and drives the form by calling its event
 * handlers by name, reading private fields back by name. Sensor values reach the program through
 * text files in Suite.Bin, which Reading writes and finally blocks delete, so a reading never
 * outlives its test. The xUnit "programs" collection keeps these tests from running in parallel
 * with other classes in that collection, since they share the registry, files and processes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GAlarm.Tests
{
    [Collection("programs")]
    public class ScreenTaskTests
    {
        /// <summary>
        /// A single left click at (1, 1), passed to handlers that take MouseEventArgs.
        /// </summary>
        static readonly MouseEventArgs Tap = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);

        /// <summary>
        /// Clears all stored settings and writes alarm id with a shared set of defaults. The test's
        /// own name/value pairs are written second, so a name given in both places ends up with the
        /// test's value.
        /// </summary>
        static void Ring(long id, params object[] values)
        {
            Suite.Clear();
            Suite.Set(id, "Description", "Task", "AlarmType", 2, "StartTime", "08:00:00", "Weekdays", "MoTuWeThFrSaSu", "ForceVolume", false, "Vibrate", false, "FadeIn", false, "Playlist", Suite.Wav("task", 30));
            Suite.Set(id, values);
        }

        /// <summary>
        /// Writes value to the named file in Suite.Bin, or deletes the file when value is null.
        /// File.Delete does not throw when the file is already gone. The path is returned so a test
        /// can later check whether the program removed the file.
        /// </summary>
        static string Reading(string file, string value)
        {
            string path = Path.Combine(Suite.Bin, file);
            if (value == null) File.Delete(path); else File.WriteAllText(path, value);
            return path;
        }

        /// <summary>
        /// Returns { x, y, radius } of the maze ball, read from the form's myBall field and its
        /// Position; the int radius is widened to double to fit the array.
        /// </summary>
        static double[] Ball(ScreenRun run)
        {
            object ball = run.Get("myBall"), position = ScreenRun.Get(ball, "Position");
            return new[] { (double)ScreenRun.Get(position, "X"), (double)ScreenRun.Get(position, "Y"), (int)ScreenRun.Get(ball, "Radius") };
        }

        /// <summary>
        /// Presses key, waits up to 10 s for until to hold, then releases it. If the wait fails,
        /// the assert throws before KeyUp, so the key is never released.
        /// </summary>
        static void Hold(ScreenRun run, Keys key, Func<bool> until)
        {
            run.Call("frmAlarm_KeyDown", run.Form, new KeyEventArgs(key));
            Assert.True(Suite.WaitFor(until, 10000));
            run.Call("frmAlarm_KeyUp", run.Form, new KeyEventArgs(key));
        }

        /// <summary>
        /// RightMath is the zero-based index of the correct picture and is read on the form's
        /// thread. Pictures are named pictMath1 to pictMath4. A wrong answer taps the next picture,
        /// wrapping around. For r = 3, a right answer taps pictMath4 and a wrong one taps
        /// pictMath1, since (3 + 1) % 4 + 1 = 1.
        /// </summary>
        static void Answer(ScreenRun run, bool right)
        {
            int r = (int)ProgramRun.On(run.Form, new Func<object>(() => run.Get("RightMath")));
            run.Call("pictMath" + ((right ? r : (r + 1) % 4) + 1) + "_MouseUp", run.Form, Tap);
        }

        [Fact]
        public void MazeBallMovesByKeysAndDragStopsAtWallsAndEndsAtTheGoal()
        {
            // MazesNumber 2 makes the task two mazes long, which the MazesShown check below relies
            // on.
            Ring(1, "Labyrinth", true, "MazesNumber", 2);
            Suite.Sensors();
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                Assert.True((bool)run.Get("IsLabyrinth"));
                // to the left wall, which holds the ball
                double x = 0;
                // Keeps holding Left until two polls 300 ms apart see the same x, meaning the ball
                // has stopped. x starts at 0, so the first poll counts as still only if the ball
                // is already at 0.
                Hold(run, Keys.Left, () => { double nx = Ball(run)[0]; bool still = nx == x; x = nx; System.Threading.Thread.Sleep(300); return still; });
                // The ball stopped more than two pixels beyond its own radius from the left edge,
                // so a wall held it and not the form's border.
                Assert.True(Ball(run)[0] > Ball(run)[2] + 2);
                // up to the green goal: the next maze
                Hold(run, Keys.Up, () => (int)run.Get("MazesShown") == 2);
                // The second maze is loaded after a short delay, so the test waits for IsLabyrinth
                // to be set again.
                Assert.True(Suite.WaitFor(() => (bool)run.Get("IsLabyrinth"), 5000));
                // a finger drag to the goal ends the second
                double[] b = Ball(run);
                // A press on the ball followed by a move to y = 20 at the same x drags it straight
                // up. The handlers are called one after the other, and the maze is already
                // finished when the move handler returns.
                run.Call("frmAlarm_MouseDown", run.Form, new MouseEventArgs(MouseButtons.Left, 1, (int)b[0], (int)b[1], 0));
                run.Call("frmAlarm_MouseMove", run.Form, new MouseEventArgs(MouseButtons.Left, 1, (int)b[0], 20, 0));
                Assert.False((bool)run.Get("IsLabyrinth"));
                // Once the task is done, the alarm's background panel is shown again.
                Assert.True(((Panel)run.Get("pnlAlBackground")).Visible);
            }
        }

        [Fact]
        public void MazeBallRollsWithTheGSensor()
        {
            Ring(1, "Labyrinth", true);
            Suite.Sensors("GSensor");
            // A steady gravity reading along one axis is the only input here, so the maze must end
            // by tilt alone within 15 s.
            Reading("gsensor.txt", "0 -9.8 0");
            try
            {
                using (ScreenRun run = new ScreenRun("1", "test"))
                    Assert.True(Suite.WaitFor(() => !(bool)run.Get("IsLabyrinth"), 15000));
            }
            finally { Reading("gsensor.txt", null); }
        }

        [Fact]
        public void MathsWrongAnswerShowsRedAndAHarderTaskRightAnswerEnds()
        {
            Ring(1, "Maths", true);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                Assert.True(((Panel)run.Get("pnlMath")).Visible);
                // Recorded before the wrong answer; one wrong answer must raise it by exactly 0.5.
                double difficulty = (double)run.Get("MathDifficulty");
                Answer(run, false);
                // Assert.Same compares references, so the picture must be the form's own
                // imgWrongMaths image and not a copy.
                Assert.Same(run.Get("imgWrongMaths"), ((PictureBox)run.Get("pictMathWP")).Image);
                Assert.True(Suite.WaitFor(() => (double)run.Get("MathDifficulty") == difficulty + 0.5, 5000));
                Answer(run, true);
                Assert.False(((Panel)run.Get("pnlMath")).Visible);
                // A right answer hides the task, but the screen must still be running half a
                // second later.
                Assert.False(run.Ended(500));
            }
        }

        [Fact]
        public void NoMazeAfterSnoozeRingsAgainWithoutTheTask()
        {
            // With NoMazeAfterSnooze set, the maths task shown at the start must not come back
            // when the snooze ends and the alarm rings again.
            Ring(1, "Maths", true, "NoMazeAfterSnooze", true, "Snooze", 2, "SnoozeMode", 0);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                Answer(run, true);
                run.Press("pictSnooze");
                Assert.True(Suite.WaitFor(() => (bool)run.Get("TimerSnooze"), 5000));
                // The snooze is two long, so it both starts and ends within the waits.
                Assert.True(Suite.WaitFor(() => !(bool)run.Get("TimerSnooze"), 10000));
                Assert.False(((Panel)run.Get("pnlMath")).Visible);
            }
        }

        [Fact]
        public void ConfirmCloseNeedsTheTaskOrAYes()
        {
            // ConfirmCloseMode 2 puts a maths task in front of closing.
            Ring(1, "ConfirmClose", true, "ConfirmCloseMode", 2);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                run.Call("pictClose_Click", run.Form, EventArgs.Empty);
                Assert.True(((Panel)run.Get("pnlMath")).Visible);
                // back: ringing again, and a later task can't be skipped
                run.Call("pictMathTime_MouseDown", run.Form, Tap);
                Assert.False(((Panel)run.Get("pnlMath")).Visible);
                run.Call("NextQuiz");
                // After NextQuiz, the next close press shows a task that must be answered, not
                // just confirmed.
                Assert.False((bool)run.Get("IsConfirmation"));
                run.Call("pictClose_Click", run.Form, EventArgs.Empty);
                Answer(run, true);
                Assert.True(run.Ended(15000));
            }
            // ConfirmCloseMode 3 asks with a message box instead of a task.
            Ring(1, "ConfirmClose", true, "ConfirmCloseMode", 3);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                Form box = null;
                foreach (DialogResult answer in new[] { DialogResult.No, DialogResult.Yes })
                {
                    // The message box blocks the form's thread, so the click is posted with
                    // BeginInvoke. This leaves the test thread free to find and answer the box.
                    run.Form.BeginInvoke(new Action(() => run.Call("pictClose_Click", run.Form, EventArgs.Empty)));
                    // The box from the previous round may still be listed, so the second round
                    // waits for a different visible MessageBoxForm.
                    Form last = box;
                    Assert.True(Suite.WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f != last && f.Visible)) != null, 10000));
                    // The wording is searched in the child controls' texts, the caption and the
                    // box's msgbox_text field together.
                    Assert.Contains("close", box.Controls.Cast<Control>().Select(c => c.Text).Concat(new[] { box.Text }).Aggregate("", (a, t) => a + t) + ScreenRun.Get(box, "msgbox_text"));
                    ProgramRun.On(box, new Action(() => box.DialogResult = answer));
                    // No must leave the alarm running; Yes must end it within 5 s.
                    Assert.Equal(answer == DialogResult.Yes, run.Ended(5000));
                }
            }
        }

        [Fact]
        public void ConfirmSnoozeSnoozesOnlyAfterTheMaze()
        {
            // ConfirmSnoozeMode 1 puts a maze in front of snoozing; Snooze 60 keeps the snooze
            // active while it is checked.
            Ring(1, "ConfirmSnooze", true, "ConfirmSnoozeMode", 1, "Snooze", 60);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                run.Press("pictSnooze");
                Assert.True((bool)run.Get("IsLabyrinth"));
                Assert.False((bool)run.Get("TimerSnooze"));
                // Holding Up alone solves the maze, as the maze test also relies on.
                Hold(run, Keys.Up, () => !(bool)run.Get("IsLabyrinth"));
                Assert.True(Suite.WaitFor(() => (bool)run.Get("TimerSnooze"), 5000));
            }
        }

        [Fact]
        public void TurningFaceDownSnoozesAndShakingCloses()
        {
            Ring(1, "Snooze", 60);
            Suite.Sensors("GSensor", "FaceDownMuting");
            // FaceDownMode is stored as the string "0" at the root key.
            Registry.SetValue("HKEY_CURRENT_USER\\" + Suite.Key, "FaceDownMode", "0");
            Reading("gsensor.txt", "0 0 -9.8");
            try
            {
                using (ScreenRun run = new ScreenRun("1", "test"))
                {
                    // the sensors wait 5 s after the start
                    System.Threading.Thread.Sleep(6000);
                    Assert.False((bool)run.Get("TimerSnooze"));
                    // Flipping the sign of the third axis turns the device over, which must start
                    // the snooze.
                    Reading("gsensor.txt", "0 0 9.8");
                    Assert.True(Suite.WaitFor(() => (bool)run.Get("TimerSnooze"), 5000));
                }
                Ring(1, "Snooze", 60);
                Suite.Sensors("GSensor", "ShakeMuting");
                // ShakeMode "1" makes a shake close the alarm instead of snoozing it.
                Registry.SetValue("HKEY_CURRENT_USER\\" + Suite.Key, "ShakeMode", "1");
                using (ScreenRun run = new ScreenRun("1", "test"))
                {
                    // A reading of 20 on one axis is far above gravity and counts as a shake.
                    Reading("gsensor.txt", "20 0 0");
                    Assert.True(run.Ended(10000));
                }
            }
            finally { Reading("gsensor.txt", null); }
        }

        [Fact]
        public void LightTurnedOnSnoozesAndNoSensorLeavesItRinging()
        {
            Ring(1, "Snooze", 60);
            // All sensors are enabled but no reading files exist, so the alarm must play without
            // snoozing.
            Suite.Sensors("GSensor", "FaceDownMuting", "ShakeMuting", "LightOnMuting");
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                Assert.True(Suite.WaitFor(() => run.Log.Contains("mfp: play"), 10000));
                Assert.False((bool)run.Get("TimerSnooze"));
            }
            Suite.Sensors("LightOnMuting");
            Registry.SetValue("HKEY_CURRENT_USER\\" + Suite.Key, "LightOnMode", "0");
            // Starts dark ("0") and turns bright ("500") after the 5 s start delay; LightOnMode
            // "0" makes that snooze.
            Reading("lightsensor.txt", "0");
            try
            {
                using (ScreenRun run = new ScreenRun("1", "test"))
                {
                    System.Threading.Thread.Sleep(6000);
                    Assert.False((bool)run.Get("TimerSnooze"));
                    Reading("lightsensor.txt", "500");
                    Assert.True(Suite.WaitFor(() => (bool)run.Get("TimerSnooze"), 6000));
                }
            }
            finally { Reading("lightsensor.txt", null); }
        }

        [Fact]
        public void ProgramAlarmStartsTheProgramWithoutRinging()
        {
            string made = Path.Combine(Path.GetTempPath(), "galarm-program");
            // Deleted first so that the file existing afterwards proves the alarm ran the program.
            File.Delete(made);
            // touch with the temp path as its argument creates that file.
            Ring(1, "Program", true, "ProgramPath", "/usr/bin/touch", "ProgramArg", made);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                Assert.True(run.Ended(10000));
                Assert.Null(run.Error);
                // A program alarm runs its program and ends without playing any sound.
                Assert.DoesNotContain("mfp: play", run.Log);
            }
            Assert.True(Suite.WaitFor(() => File.Exists(made), 5000));
        }

        [Fact]
        public void FlightModeIsLeftAndTheSimUnlockedAfterTheAlarm()
        {
            Ring(1);
            Registry.SetValue("HKEY_CURRENT_USER\\" + Suite.Key, "FlightMode", "True");
            // The PIN is encrypted with the program's own Crypto.encrypt3des, called by
            // reflection, so the screen can decrypt it and log "SimUnlockPhone 4711".
            string pin = (string)ScreenRun.Program.GetType("GAlarm.Crypto").GetMethod("encrypt3des").Invoke(null, new object[] { "4711", "" });
            Registry.SetValue("HKEY_CURRENT_USER\\" + Suite.Key, "PIN", pin);
            // An existing flightmode.txt marks the radio as off; the screen must remove it after
            // the alarm.
            string radioOff = Reading("flightmode.txt", "");
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                run.Call("pictClose_Click", run.Form, EventArgs.Empty);
                Assert.True(run.Ended(15000));
                Assert.True(Suite.WaitFor(() => run.Log.Contains("SimUnlockPhone 4711"), 5000), run.Log);
            }
            Assert.False(File.Exists(radioOff));
            // The stored FlightMode value must go back to "False".
            Assert.Equal("False", Registry.GetValue("HKEY_CURRENT_USER\\" + Suite.Key, "FlightMode", ""));
        }
    }
}
