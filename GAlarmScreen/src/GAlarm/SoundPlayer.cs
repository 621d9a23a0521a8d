/*
 * Plays a list of audio file paths one after another through native calls into mfp.dll, either in
 * order or shuffled. NextSong and PrevSong stop and release the native player, choose a path, then
 * initialize it, set volume and preamp, and start playback. From then on a 50 ms timer takes over.
 * Each tick restores the volume and, once a track has ended while not paused, starts the next one,
 * optionally after a gap. PlayedIndex keeps the history of played positions, so PrevSong can walk
 * back and NextIndex can replay forward before drawing new tracks.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GAlarm
{
	class SoundPlayer : IDisposable
	{
        /// <summary>
        /// Song file paths in insertion order; NextIndex indexes into it directly, so it must hold
        /// at least one entry before playback starts, or the lookup throws.
        /// </summary>
        ArrayList PlayList = new ArrayList();
        public bool RandomPlay;
        /// <summary>
        /// Position in PlayList of the current pick; -1 means nothing has been chosen yet, which
        /// makes NextIndex start fresh.
        /// </summary>
        int Index = -1;
        int PreAmp = 31;
        /// <summary>
        /// Every PlayList position played so far, in order; CurPrevIndex is a cursor into it that
        /// starts at -1, so the first pick lands on entry 0.
        /// </summary>
        ArrayList PlayedIndex = new ArrayList();
        /// <summary>
        /// Positions already drawn in the current shuffle round, so each song is drawn once per
        /// round.
        /// </summary>
        ArrayList CurPlayedIndex = new ArrayList();
        int CurPrevIndex = -1;
        /// <summary>
        /// Gap in milliseconds between the end of one track and the start of the next, measured
        /// with Environment.TickCount; 0 or less advances at once.
        /// </summary>
        public int DoPause;
        System.Windows.Forms.Timer CheckSong;
        int Volume;
        bool SystemVolume;
        bool IsPaused;
        bool IsStopped;
        public bool DoSleep;
        int SleepTick;

        [DllImport("mfp.dll", SetLastError = true)]
        static extern bool Play(string file);

        [DllImport("mfp.dll", SetLastError = true)]
        static extern void Pause();

        //Stop the currently playing video or image.
        [DllImport("mfp.dll", SetLastError = true)]
        static extern void Stop();

        //Denitialize MFP. This routine must be called when the application has completed the playing of media. It releases the system resources.
        [DllImport("mfp.dll", SetLastError = true)]
        static extern void UnInit();

        //Check media is playing.
        [DllImport("mfp.dll", SetLastError = true)]
        static extern bool IsPlaying();

        //Get the current volume.
        [DllImport("mfp.dll", SetLastError = true)]
        static extern int GetVolume();

        //Set the new volume.
        [DllImport("mfp.dll", SetLastError = true)]
        static extern void SetVolume(int i);

        //Get the system volume.
        [DllImport("mfp.dll", SetLastError = true)]
        static extern int GetSystemVolume();

        //Set the system volume.
        [DllImport("mfp.dll", SetLastError = true)]
        static extern void SetSystemVolume(int i);

        [DllImport("mfp.dll", SetLastError = true)]
        static extern void SetPreamp(int i);
        
        [DllImport("mfp.dll", SetLastError = true)]
        static extern bool Init();

        [DllImport("mfp.dll", SetLastError = true)]
        static extern int GetCurrent();

        [DllImport("mfp.dll", SetLastError = true)]
        static extern int GetDuration();

        public SoundPlayer()
        {
            Debug.W("Snd", "init");

            CheckSong = new System.Windows.Forms.Timer();
            CheckSong.Tick += new EventHandler(CheckSong_Tick);
            CheckSong.Interval = 50;
            CheckSong.Enabled = false;
        }

        ~SoundPlayer()
        {
            Dispose();
        }

        public void Dispose()
        {
            Debug.W("Snd", "uninit");
            StopPlayback();
            CheckSong.Enabled = false;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Example: with DoPause 2000, the first idle tick records the time, and the next song
        /// starts on the first tick more than 2000 ms later.
        /// </summary>
        void CheckSong_Tick(object sender, EventArgs e)
        {
            // Re-applies the stored volume on every tick, so a change made to the player volume
            // elsewhere is undone within about 50 ms.
            if (GetVolume() != Volume)
            {
                SetVolume(Volume);
            }
            
            // IsPaused keeps a paused track from being taken for a finished one and skipped.
            if (!IsPlaying() && !IsPaused)
            {
                if (DoPause > 0)
                {
                    if (!DoSleep)
                    {
                        DoSleep = true;
                        SleepTick = Environment.TickCount;
                    }
                    else
                    {
                        if ((Environment.TickCount - SleepTick) > DoPause)
                        {
                            NextSong();
                            DoSleep = false;
                        }
                    }
                }
                else
                {
                    NextSong();
                }
            }
        }

        public void AddSong(string Song)
        {
            PlayList.Add(Song);
        }

        public int RemoveSong(string Song)
        {
            PlayList.Remove(Song);
            PlayedIndex.Clear();
            CurPlayedIndex.Clear();
            CurPrevIndex = -1;
            return PlayList.Count;
        }

        public void ClearList()
        {
            PlayList.Clear();
            PlayedIndex.Clear();
            CurPlayedIndex.Clear();
            CurPrevIndex = -1;
        }

        /// <summary>
        /// Returns an empty string on success. It returns the chosen path when Init or Play fails,
        /// leaving the timer off, so a non-empty result marks a failed track.
        /// </summary>
        public string NextSong()
        {
            Debug.W("Snd","next");
            // StopPlayback also calls UnInit, which is why Init runs again below before every
            // play.
            StopPlayback();
            
            string s = "";
            s = NextIndex();
            if (s != "")
            {
                if (!Init())
                {
                    return s;
                }
                SetVolume(Volume);
                SetPreamp(PreAmp);
                if (!Play(s))
                {
                    return s;
                }
                Functions.DisplayTrack(s);
                IsPaused = false;
                IsStopped = false;
                CheckSong.Enabled = true;
            }
            return "";
        }

        /// <summary>
        /// Moves the history cursor back one step and replays that entry; at the start of the
        /// history it stays on entry 0. If the history is empty, the lookup throws and the method
        /// falls back to NextSong.
        /// </summary>
        public void PrevSong()
        {
            Debug.W("Snd","prev");
            StopPlayback();

            CurPrevIndex--;
            if (CurPrevIndex < 0)
            {
                CurPrevIndex = 0;
            }

            string s = "";
            try
            {
                s = (string)PlayList[(int)PlayedIndex[CurPrevIndex]];
            }
            catch
            {
                NextSong();
                return;
            }
            if (s != "")
            {
                if (!Init())
                {
                    // On a failed start it recurses, stepping the cursor back once more, down to the first entry.
                    if (CurPrevIndex > 0)
                    {
                        PrevSong();
                    }
                    return;
                }
                SetVolume(Volume);
                SetPreamp(PreAmp);
                if (!Play(s))
                {
                    if (CurPrevIndex > 0)
                    {
                        PrevSong();
                    }
                    return;
                }
                Functions.DisplayTrack(s);
                IsPaused = false;
                IsStopped = false;
                CheckSong.Enabled = true;
            }
        }

        /// <summary>
        /// The timer is switched off before the native stop, so a tick cannot see the stopped
        /// player as finished and start another track.
        /// </summary>
        public void StopPlayback()
        {
            Debug.W("Snd","stop");
            DoSleep = false;
            IsPaused = false;
            IsStopped = true;
            CheckSong.Enabled = false;
            Stop();
            UnInit();
        }

        /// <summary>
        /// Starts a new shuffle round once every position has been drawn, so the redraw loop in
        /// NextIndex always has a free position left.
        /// </summary>
        void CheckPlaylist()
        {
            if (CurPlayedIndex.Count >= PlayList.Count)
            {
                CurPlayedIndex.Clear();
            }
        }


        /// <summary>
        /// Example: the history is [4, 1, 7] and PrevSong has moved the cursor back to 1. Here
        /// CurPrevIndex + 1 is 2, below the count of 3, so the cursor moves to 2 and position 7 is
        /// replayed instead of a new one being drawn.
        /// </summary>
        public string NextIndex()
        {
            CheckPlaylist();

            string s = "";
            if (Index == -1)
            {
                if (RandomPlay)
                {
                    Random r = new Random();
                    Index = r.Next(0, PlayList.Count);
                    string Song = PlayList[Index].ToString();
                    CurPrevIndex++;
                    PlayedIndex.Add(Index);
                    CurPlayedIndex.Add(Index);
                    return Song;
                }
                else
                {
                    Index = 0;
                    CurPrevIndex++;
                    PlayedIndex.Add(Index);
                    return PlayList[Index].ToString();
                }
            }
            else
            {
                if (CurPrevIndex + 1 >= PlayedIndex.Count)
                {
                    if (!RandomPlay)
                    {
                        // Ordered mode wraps around: after the last position it returns to 0.
                        if (Index < PlayList.Count - 1)
                        {
                            Index++;
                            s = PlayList[Index].ToString();
                        }
                        else
                        {
                            Index = 0;
                            s = PlayList[0].ToString();
                        }
                    }
                    else
                    {
                        // Builds a string such as "|2||5|" from this round's draws and redraws
                        // while the candidate's "|n|" occurs in it, so with [2, 5] a draw of 5 is
                        // rejected and a draw of 3 is kept. The delimiters stop 1 from matching
                        // inside 12.
                        string cur = "";
                        for (int i = 0; i < CurPlayedIndex.Count; i++)
                        {
                            cur = cur + "|" + Convert.ToString((int)CurPlayedIndex[i]) + "|";
                        }

                        Random r = new Random();
                        Index = r.Next(0, PlayList.Count);
                        while (cur.Replace("|" + Convert.ToString(Index) + "|","") != cur)
                        {
                            r = new Random();
                            Index = r.Next(0, PlayList.Count);
                        }
                        s = PlayList[Index].ToString();
                        CurPlayedIndex.Add(Index);
                    }
                    CurPrevIndex++;
                    PlayedIndex.Add(Index);
                }
                else
                {
                    CurPrevIndex++;
                    s = (string)PlayList[(int)PlayedIndex[CurPrevIndex]];
                }
            }
            return s;
        }


        public bool Playing()
        {
            return IsPlaying();
        }


        /// <summary>
        /// Stores the level the tick handler keeps re-applying and sets it on the player, or on the
        /// system volume when SystemVolume is set.
        /// </summary>
        public void NewVolume(int i)
        {
            Volume = i;
            if (!SystemVolume)
            {
                SetVolume(i);
            }
            else
            {
                if (GetSystemVolume() != Volume)
                {
                    SetSystemVolume(i);
                }
            }
        }


        public int ReadVolume()
        {
            return GetVolume();
        }


        /// <summary>
        /// The value is stored negated before being passed to SetPreamp; for example,
        /// SetPreAmp(-32) stores 32.
        /// </summary>
        public void SetPreAmp(int i)
        {
            PreAmp = -1 * i;
        }


        /// <summary>
        /// When stopped, it starts the next track. Otherwise the same native Pause call both pauses
        /// and resumes, and IsPaused records which one happened.
        /// </summary>
        public void PlayPause()
        {
            if (IsStopped)
            {
                NextSong();
            }
            else
            {

                if (!IsPaused)
                {
                    IsPaused = true;
                    Pause();
                }
                else
                {
                    Pause();
                    IsPaused = false;
                }
            }
        }

        /// <summary>
        /// Treats the native position as milliseconds and formats it as m:ss; for example, 125500
        /// becomes 125 seconds, shown as 2:05. Minutes are not capped at 59.
        /// </summary>
        public string GetCurrentPosition()
        {
            int i = GetCurrent();
            i = i / 1000;
            int min = i / 60;
            int sec = i % 60;
            return min.ToString("0") + ":" + sec.ToString("00");
        }

        public string GetSongDuration()
        {
            int i = GetDuration();
            i = i / 1000;
            int min = i / 60;
            int sec = i % 60;
            return min.ToString("0") + ":" + sec.ToString("00");
        }

    }
}
