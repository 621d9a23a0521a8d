/*
 * Plays a list of audio files one after another, in order or shuffled, through native functions
 * imported from mfp.dll. AddSong fills two lists: OrigList keeps every song, and PlayList is the
 * working copy that shuffle mode drains and CheckPlaylist refills. NextSong stops and
 * uninitialises the player, then picks a path with NextIndex and calls Init, SetVolume and Play in
 * that order. A 500 ms WinForms timer runs only after a successful Play; it reapplies Volume and
 * calls NextSong once playback ends.
 */
#region using statements

using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

#endregion

namespace GAlarm
{
    class SoundPlayer: IDisposable
    {
        [DllImport("mfp.dll", SetLastError = true)]
        static extern Boolean Play(string file);

        [DllImport("mfp.dll", SetLastError = true)]
        static extern void Stop();

        [DllImport("mfp.dll", SetLastError = true)]
        static extern void UnInit();

        [DllImport("mfp.dll", SetLastError = true)]
        static extern Boolean IsPlaying();

        [DllImport("mfp.dll", SetLastError = true)]
        static extern int GetVolume();

        [DllImport("mfp.dll", SetLastError = true)]
        static extern void SetVolume(int i);
        
        [DllImport("mfp.dll", SetLastError = true)]
        static extern int GetSystemVolume();

        [DllImport("mfp.dll", SetLastError = true)]
        static extern void SetSystemVolume(int i);

        [DllImport("mfp.dll", SetLastError = true)]
        static extern bool Init();

        private ArrayList PlayList = new ArrayList();
        private ArrayList OrigList = new ArrayList();
        /// <summary>
        /// -1 means nothing has been picked yet, so NextIndex takes its first-pick branch.
        /// </summary>
        private int Index = -1;
        private Timer CheckSong;
        public bool RandomPlay;
        /// <summary>
        /// This is 0 until NewVolume sets it, and NextSong and each timer tick push this value to
        /// the player.
        /// </summary>
        private int Volume;
        /// <summary>
        /// Chooses which volume NewVolume writes: the system-wide one when true, the player's own
        /// when false.
        /// </summary>
        bool SystemVolume = true;

        public SoundPlayer()
        {
            CheckSong = new Timer();
            CheckSong.Tick += new EventHandler(CheckSong_Tick);
            CheckSong.Interval = 500;
            CheckSong.Enabled = false;
        }

        ~SoundPlayer()
        {
            Dispose();
        }

        public void Dispose()
        {
            StopPlayback();
            CheckSong.Enabled = false;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// While enabled, each tick reapplies Volume if the player reports another value, then
        /// advances once IsPlaying turns false.
        /// </summary>
        private void CheckSong_Tick(object sender, EventArgs e)
        {
            if (GetVolume() != this.Volume)
            {
                SetVolume(Volume);
            }
            if (IsPlaying() == false)
            {
                NextSong();
            }

        }

        public void AddSong(string Song)
        {
            PlayList.Add(Song);
            OrigList.Add(Song);
        }

        public void NextSong()
        {
            NextSong(0);
        }

        private void NextSong(int Tries)
        {
            // Stopping first turns the timer off and calls UnInit, so each song starts from a
            // fresh Init and no tick fires during the switch.
            StopPlayback();

            string Next = "";
            Next = NextIndex();
            if (Next != "")
            {
                if (!Init())
                {
                    // Retry limit: with 3 songs, attempts run at Tries 0, 1 and 2, and at Tries 2
                    // the test 3 < 3 fails, so at most OrigList.Count songs are tried before it
                    // gives up with the timer off.
                    if (Tries + 1 < OrigList.Count)
                        NextSong(Tries + 1);
                    return;
                }
                SetVolume(this.Volume);
                if (!Play(Next))
                {
                    if (Tries + 1 < OrigList.Count)
                        NextSong(Tries + 1);
                    return;
                }
                Functions.DisplayTrack(Next);
                CheckSong.Enabled = true;
            }
        }

        public void StopPlayback()
        {
            CheckSong.Enabled = false;
            Stop();
            UnInit();

        }
        public void CheckPlaylist()
        {
            if (PlayList.Count < 1)
                PlayList = new ArrayList(OrigList);
        }

        /// <summary>
        /// Returns the next path and moves Index. At least one song must have been added, because
        /// both branches index into PlayList.
        /// </summary>
        public string NextIndex()
        {
            CheckPlaylist();
            string song = "";

            if (Index == -1)
            {
                if (RandomPlay)
                {
                    Random r = new Random();
                    this.Index = r.Next(0, PlayList.Count);
                    string song2 = PlayList[this.Index].ToString();
                    // Remove drops the first entry equal to the chosen path. Each shuffle round
                    // therefore draws every entry once, until PlayList empties and CheckPlaylist
                    // refills it from OrigList.
                    PlayList.Remove(song2);
                    CheckPlaylist();
                    return song2;
                }
                else
                {
                    this.Index = 0;
                    return PlayList[this.Index].ToString();
                }
            }

            if (RandomPlay == false)
            {
                // Wraps after the last entry: with 3 songs, Index 2 goes back to 0.
                if (this.Index != PlayList.Count - 1)
                {
                    this.Index++;
                    song = PlayList[this.Index].ToString();
                }
                else
                {
                    this.Index = 0;
                    song = PlayList[0].ToString();
                }

            }
            else
            {
                Random r = new Random();
                this.Index = r.Next(0, PlayList.Count);
                song = PlayList[this.Index].ToString();
                PlayList.Remove(song);
                CheckPlaylist();
            }
            return song;
        }

        public bool Playing()
        {
            return IsPlaying();
        }

        /// <summary>
        /// Stores i for the timer to reapply, and writes it only when the current reading differs.
        /// </summary>
        public void NewVolume(int i)
        {
            this.Volume = i;
            if (!SystemVolume)
            {
                if (GetVolume() != this.Volume)
                    SetVolume(i);
            }
            else
            {
                if (GetSystemVolume() != this.Volume)
                    SetSystemVolume(i);
            }
        }

    }
}
