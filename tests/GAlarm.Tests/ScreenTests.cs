/*
 * Checks how the alarm screen rings and ends. It covers playlist order and shuffling, fade-in and
 * vibration, snooze modes and the long-press snooze menu, closing with its recorded execution,
 * repeat limits, the media panel, and fallbacks when a sound can't be played. The player's actions
 * are read from log lines starting with "mfp: "; Plays counts the play entries and Playing returns
 * the last song played. Each test stores one alarm with Ring, then starts a ScreenRun and calls
 * form handlers or presses pictures by name.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GAlarm.Tests
{
    [Collection("programs")]
    public class ScreenTests
    {
        static int Plays(string log)
        {
            // Counts every "mfp: play " entry in the log, one for each song started.
            return Regex.Matches(log, "mfp: play ").Count;
        }

        static string Playing(string log)
        {
            // Returns the path after the last "mfp: play". Last throws InvalidOperationException
            // when nothing has been played yet.
            return Regex.Matches(log, "mfp: play (\\S+)").Cast<Match>().Last().Groups[1].Value;
        }

        static void Ring(long id, params object[] values)
        {
            Suite.Clear();
            // No playlist is set here, so each test passes its own.
            Suite.Set(id, "Description", "Wake up", "AlarmType", 2, "StartTime", "08:00:00", "Weekdays", "MoTuWeThFrSaSu", "ForceVolume", false, "Vibrate", false, "FadeIn", false);
            Suite.Set(id, values);
        }

        [Fact]
        public void RingsPlaylistInOrderFadingInAndVibrates()
        {
            string a = Suite.Wav("a", 0.6), b = Suite.Wav("b", 0.6);
            // Fade-in lasts 2 and vibration waits 1. Random false keeps the songs in list order, a
            // then b.
            Ring(1, "Playlist", a + "|" + b, "Random", false, "FadeIn", true, "FadeInDuration", 2, "Vibrate", true, "VibrateDelay", 1);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                // The form's location is read on its own thread and must be the top-left corner.
                Assert.Equal(System.Drawing.Point.Empty, ProgramRun.On(run.Form, new Func<object>(() => run.Form.Location)));
                Assert.True(Suite.WaitFor(() => run.Log.Contains("play " + b) && run.Log.Contains("volume 100") && run.Log.Contains("vibration on"), 15000), run.Log);
                Assert.True(run.Log.IndexOf("play " + a) < run.Log.IndexOf("play " + b));
                // Volume 50 must be logged before volume 100, so the sound rises through a middle
                // step and does not start at full volume.
                Assert.True(run.Log.IndexOf("volume 50") < run.Log.IndexOf("volume 100"));
                Assert.Equal("Wake up", ScreenRun.Get(run.Get("nAlarm"), "Description"));
                Assert.NotNull(((PictureBox)run.Get("pictAlarmTime")).Image);
            }
        }

        [Fact]
        public void ShuffledPlaylistPlaysEverySongOncePerRound()
        {
            string[] songs = { Suite.Wav("s1", 0.3), Suite.Wav("s2", 0.3), Suite.Wav("s3", 0.3) };
            Ring(1, "Playlist", string.Join("|", songs), "Random", true);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                // Waits for three plays, one full round of the three songs.
                Assert.True(Suite.WaitFor(() => Plays(run.Log) >= 3, 15000), run.Log);
                string[] played = Regex.Matches(run.Log, "mfp: play (\\S+)").Cast<Match>().Take(3).Select(m => m.Groups[1].Value).ToArray();
                // Both lists are sorted before comparing, so the first round must play each song
                // exactly once in any order.
                Assert.Equal(songs.OrderBy(s => s), played.OrderBy(s => s));
            }
        }

        [Fact]
        public void ReturnSnoozesRegistersWakeupAndRingsAgain()
        {
            // A long song keeps the first play running, and Snooze 3 makes the second play come
            // within the wait.
            Ring(1, "Playlist", Suite.Wav("long", 30), "Snooze", 3, "SnoozeMode", 0);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                Assert.True(Suite.WaitFor(() => Plays(run.Log) == 1, 10000), run.Log);
                // Return on the form snoozes just like the snooze button.
                run.Call("frmAlarm_KeyDown", run.Form, new KeyEventArgs(Keys.Return));
                Assert.True((bool)run.Get("TimerSnooze"));
                Assert.True(Suite.WaitFor(() => run.Log.Contains("mfp: pause"), 5000));
                // A notification with "snooze" in its fifth field is the wakeup that makes the
                // alarm ring again.
                Assert.Contains(Suite.Notifications(), n => n[4] == "snooze");
                Assert.True(Suite.WaitFor(() => Plays(run.Log) == 2, 10000), run.Log);
            }
        }

        [Fact]
        public void SnoozeTimeFollowsSnoozeMode()
        {
            // SnoozeMode 2 with SnoozeDecrease 50 shortens each snooze by half. AutoSnooze 1
            // snoozes without any input.
            Ring(1, "Playlist", Suite.Wav("long", 30), "Snooze", 100, "SnoozeMode", 2, "SnoozeDecrease", 50, "AutoSnooze", 1);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                // AutoSnooze snoozes by itself; a second snooze is half as long
                Assert.True(Suite.WaitFor(() => (bool)run.Get("TimerSnooze"), 10000));
                // The range allows one less than the set 100 seconds.
                Assert.InRange((long)run.Get("SnoozeTime"), 99, 100);
                run.Press("pictSnooze");
                // The second snooze is 100 × 50 / 100 = 50.
                Assert.Equal(50L, (long)run.Get("SnoozeTime"));
            }
            // random between RandomMinSnooze and Snooze, also when the minimum is the larger
            Ring(1, "Playlist", Suite.Wav("long", 30), "Snooze", 40, "SnoozeMode", 1, "SnoozeRandom", 90);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                run.Press("pictSnooze");
                Assert.Equal(40L, (long)run.Get("SnoozeTime"));
            }
        }

        [Fact]
        public void LongPressOffersSnoozeMinutes()
        {
            Ring(1, "Playlist", Suite.Wav("long", 30), "Snooze", 60);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                // A mouse down starts tmrContextMenu. Its timer being disabled shows the long
                // press has been handled and the menu opened.
                run.Call("pictSnooze_MouseDown", run.Form, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Assert.True(Suite.WaitFor(() => !((Timer)run.Get("tmrContextMenu")).Enabled, 5000));
                // The long press only opens the menu; it must not snooze.
                Assert.False((bool)run.Get("TimerSnooze"));
                // a tap on "5 min." closes the menu (on the form's thread, in the menu's own loop),
                // then clicks the item
                ProgramRun.On(run.Form, new Action(() =>
                {
                    object tracker = ScreenRun.Get(run.Get("cntSnooze"), "tracker");
                    tracker.GetType().GetMethod("Deactivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tracker, null);
                    ((MenuItem)run.Get("mnuSnooze5")).PerformClick();
                }));
                // The five-minute item gives 5 × 60 = 300 seconds, with one second allowed for
                // counting down.
                Assert.InRange((long)run.Get("SnoozeTime"), 299, 300);
            }
        }

        [Fact]
        public void CloseEndsAlarmRecordsExecutionAndReschedules()
        {
            Ring(1, "Playlist", Suite.Wav("long", 30));
            // Started without "test", this run records its execution, which the second run below
            // depends on.
            using (ScreenRun run = new ScreenRun("1"))
            {
                Assert.True(Suite.WaitFor(() => Plays(run.Log) == 1, 10000), run.Log);
                run.Call("pictClose_Click", run.Form, EventArgs.Empty);
                Assert.True(run.Ended(15000));
                Assert.True(Suite.WaitFor(() => run.Log.Contains("mfp: stop"), 5000));
            }
            // LastExecution is today's date as yyyyMMdd under the alarm's own key.
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), Registry.GetValue("HKEY_CURRENT_USER\\" + Suite.Key + "\\1", "LastExecution", ""));
            // After closing, a "midnight" notification is registered.
            Assert.True(Suite.WaitFor(() => Suite.Notifications().Any(n => n[4] == "midnight"), 15000));

            // the same alarm the same day: exits at once
            using (ScreenRun run = new ScreenRun("1"))
            {
                // The same alarm started again that day creates no form and ends within a second.
                Assert.Null(run.Form);
                Assert.True(run.Ended(1000));
            }
        }

        [Fact]
        public void RepeatLimitsCloseTheAlarm()
        {
            // RepeatTimes 1 lets the alarm ring once; the first snooze ends it instead of
            // snoozing.
            Ring(1, "Playlist", Suite.Wav("long", 30), "RepeatTimes", 1);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                run.Press("pictSnooze");
                Assert.True(run.Ended(15000));
            }
            Ring(1, "Playlist", Suite.Wav("long", 30), "RepeatMinutes", 1);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                // With RepeatMinutes 1 the alarm keeps running at first.
                Assert.False(run.Ended(1500));
                // Moves the private RunStart field two minutes back, on the form's thread, to push
                // the run past its one-minute limit without waiting.
                ProgramRun.On(run.Form, new Action(() => run.Form.GetType().GetField("RunStart", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(run.Form, DateTime.Now.AddMinutes(-2))));
                Assert.True(run.Ended(15000));
            }
        }

        [Fact]
        public void MediaPanelSwitchesSongsPausesAndSetsVolume()
        {
            string a = Suite.Wav("ma", 30), b = Suite.Wav("mb", 30);
            Ring(1, "Playlist", a + "|" + b, "Random", false);
            using (ScreenRun run = new ScreenRun("1", "test"))
            {
                Assert.True(Suite.WaitFor(() => Plays(run.Log) == 1, 10000), run.Log);
                // Opens the media panel, which holds the next, previous, play/pause and volume
                // pictures used below.
                run.Call("pictMediaUp_Click", run.Form, EventArgs.Empty);
                Assert.True(((Panel)run.Get("pnlMedia")).Visible);
                run.Call("pictNext_Click", run.Form, EventArgs.Empty);
                Assert.True(Suite.WaitFor(() => Playing(run.Log) == b, 5000));
                // The shared Variables.CurrentSong field follows the song switch.
                Assert.Equal("galarm-mb", ScreenRun.Static("GAlarm.Variables", "CurrentSong"));
                run.Call("pictPrev_Click", run.Form, EventArgs.Empty);
                Assert.True(Suite.WaitFor(() => Playing(run.Log) == a, 5000));
                run.Call("pictPlayPause_Click", run.Form, EventArgs.Empty);
                // Play/pause while playing must leave pause as the last log entry.
                Assert.True(Suite.WaitFor(() => run.Log.Trim().EndsWith("mfp: pause"), 5000));
                int volume = (int)run.Get("VolumeControl");
                run.Press("pictVolDown");
                run.Press("pictVolDown");
                // Each volume press moves VolumeControl by one step, and the new value is sent to
                // the player's log.
                Assert.Equal(volume - 2, (int)run.Get("VolumeControl"));
                run.Press("pictVolUp");
                Assert.Equal(volume - 1, (int)run.Get("VolumeControl"));
                Assert.True(Suite.WaitFor(() => run.Log.Contains("mfp: volume " + (volume - 1)), 5000));
            }
        }

        [Fact]
        public void MissingPlaylistFallsBackToEmergencySoundThenVibration()
        {
            string emergency = Suite.Wav("emergency", 30);
            // The playlist file doesn't exist, so the alarm must play EmergencySound from the root
            // key instead.
            Ring(1, "Playlist", "/nonexistent/song.wav");
            Registry.SetValue("HKEY_CURRENT_USER\\" + Suite.Key, "EmergencySound", emergency);
            using (ScreenRun run = new ScreenRun("1", "test"))
                Assert.True(Suite.WaitFor(() => run.Log.Contains("play " + emergency), 10000), run.Log);

            // an emergency sound that can't be played: vibration
            Ring(1, "Playlist", "/nonexistent/song.wav");
            // The test assembly's own DLL is no sound file, so both sounds fail and vibration is
            // the last fallback.
            Registry.SetValue("HKEY_CURRENT_USER\\" + Suite.Key, "EmergencySound", typeof(ScreenTests).Assembly.Location);
            using (ScreenRun run = new ScreenRun("1", "test"))
                Assert.True(Suite.WaitFor(() => run.Log.Contains("vibration on"), 10000), run.Log);
        }
    }
}
