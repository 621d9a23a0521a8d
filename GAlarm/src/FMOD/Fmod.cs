/*
 * Wraps the native FMOD library named in VERSION.DLL in static C# calls for initialization,
 * samples, channels, streams, module music and recording, plus a WAV writer for recorded samples.
 * Native objects travel as raw IntPtr values that callers release with the matching Free or Close,
 * and most native char or int replies are turned into bools by testing for nonzero. Each filename
 * overload goes through System.GetFileHandle, which pins a zero-terminated byte copy of the name
 * in a shared static list until ReleaseFileHandle or ReleaseAllFileHandles frees it. A recording
 * typically runs from Sample.Alloc through Recorder.StartRecording and StopRecording to SaveToPCM,
 * which reads the sample's mode, length and defaults and copies its bytes through
 * Sample.GetRawPCM.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;

namespace FMOD
{
	/// <summary>
	/// DLL names the native library that every DllImport in this file binds to.
	/// </summary>
	public class VERSION
	{
		public const int iNumber = 262915;
		public const string DLL  = "fmodce.dll";
	}

	/// <summary>
	/// GetError casts the native integer straight to this enum, so the members rely on their
	/// implicit values 0 through 19 in declaration order; inserting or reordering a member would
	/// misname every error after it.
	/// </summary>
	public enum FMOD_ERROR
	{
		FMOD_ERR_NONE,
		FMOD_ERR_BUSY,
		FMOD_ERR_UNINITIALIZED,
		FMOD_ERR_INIT,
		FMOD_ERR_ALLOCATED,
		FMOD_ERR_PLAY,
		FMOD_ERR_OUTPUT_FORMAT,
		FMOD_ERR_COOPERATIVELEVEL,
		FMOD_ERR_CREATEBUFFER,
		FMOD_ERR_FILE_NOTFOUND,
		FMOD_ERR_FILE_FORMAT,
		FMOD_ERR_FILE_BAD,
		FMOD_ERR_MEMORY,
		FMOD_ERR_VERSION,
		FMOD_ERR_INVALID_PARAM,
		FMOD_ERR_NO_EAX,
		FMOD_ERR_CHANNEL_ALLOC,
		FMOD_ERR_RECORD,
		FMOD_ERR_MEDIAPLAYER,
		FMOD_ERR_CDDEVICE,
	}; 


	/// <summary>
	/// This class shares its name with the System namespace, which is why code inside it reaches
	/// framework types through global::System.
	/// </summary>
	public class System
	{
		#region DllImport

		[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
		private static extern char FSOUND_Init(int mixrate, int maxsoftwarechannels, int flags);
		[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
		private static extern void FSOUND_Close();

		#endregion


		/// <summary>
		/// Passes 0 for the native flags argument and reports success when the native char reply is
		/// nonzero.
		/// </summary>
		public static bool Init(int iMixRate, int iMaxSoftwareChannels)
		{
			return (FSOUND_Init(iMixRate, iMaxSoftwareChannels, 0) != '\0');
		}
		public static void Close()
		{
			FSOUND_Close();
		}

		/// <summary>
		/// Holds every pinned filename buffer so it stays at a fixed address while native code may
		/// read it; entries leave only through ReleaseFileHandle or ReleaseAllFileHandles.
		/// </summary>
		private static ArrayList m_Handles = new ArrayList();

		/// <summary>
		/// Encodes the name with the system default code page plus a terminating zero byte, pins
		/// the array, records the pin in m_Handles and returns a raw pointer to the bytes. The
		/// filename overloads of Sample.Load, Stream.Open and Music.Load call this without
		/// returning the pointer, so their pins stay listed until ReleaseAllFileHandles runs.
		/// </summary>
		public static IntPtr GetFileHandle(string filename)
		{
			// filename must be null-terminated when using PInvokes.
			byte[] tmp = global::System.Text.Encoding.Default.GetBytes(filename + '\0');
			GCHandle handle = GCHandle.Alloc(tmp,GCHandleType.Pinned);
			m_Handles.Add(handle);
			if( Environment.Version.Major == 1 )
			{
				// CF 1.0 uses the end of the array.
				return new IntPtr(handle.AddrOfPinnedObject().ToInt32() + 4);
			}
			
			// CF 2.0 uses the beginning of the array.
			return handle.AddrOfPinnedObject();
		}
		
		/// <summary>
		/// Rebuilds each listed handle's address with the same runtime-dependent offset that
		/// GetFileHandle used, so a pointer returned earlier matches exactly; a pointer not in the
		/// list is ignored. The removal happens directly before break, so the foreach never
		/// advances over the changed list.
		/// </summary>
		public static void ReleaseFileHandle(IntPtr handle)
		{
			foreach( GCHandle gch in m_Handles )
			{
				IntPtr addr = ( Environment.Version.Major == 1 ) ? new IntPtr(gch.AddrOfPinnedObject().ToInt32() + 4) : gch.AddrOfPinnedObject();
				if( addr == handle )
				{
					gch.Free();
					m_Handles.Remove(gch);
					break;
				}
			}
		}

		/// <summary>
		/// After this, every pointer handed out by GetFileHandle points into an unpinned array that
		/// the garbage collector may move or reclaim, so call it only once native code no longer
		/// needs those names.
		/// </summary>
		public static void ReleaseAllFileHandles()
		{
			foreach( GCHandle gch in m_Handles )
			{
				gch.Free();
			}
			m_Handles.Clear();
		}
	}

	/// <summary>
	/// Groups samples, channels, streams and recording, and holds the mode flags and constants they
	/// share.
	/// </summary>
	public class Sound
	{
		public class Sample
		{
			#region DllImport
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern IntPtr FSOUND_Sample_Load(int iIndex, IntPtr pSample, uint uiInputMode, 
				int iOffset, int iLength);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern void FSOUND_Sample_Free(IntPtr pSample);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern IntPtr FSOUND_Sample_Alloc(int index, int length, uint mode, 
				int deffreq, int defvol, int defpan, int defpri);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern uint FSOUND_Sample_GetMode(IntPtr pSample);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern uint FSOUND_Sample_GetLength(IntPtr pSample);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_Sample_GetDefaults(IntPtr pSample, out int iDefFreq, 
				out int iDefVol, out int iDefPan, out int iDefPri);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_Sample_Lock(IntPtr pSample, int iOffset, int iLength,
				out IntPtr ptr1, out IntPtr ptr2, out uint uiLen1, out uint uiLen2);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_Sample_Unlock(IntPtr pSample,IntPtr ptr1, IntPtr ptr2,
				uint uiLen1, uint uiLen2);

			#endregion

			/// <summary>
			/// Offset and length are always passed as 0; this overload expects a pointer such as
			/// one from System.GetFileHandle.
			/// </summary>
			public static IntPtr Load(int iIndex, IntPtr pHandle, uint uiFlags)
			{
				return FSOUND_Sample_Load(iIndex, pHandle, uiFlags, 0, 0);
			}
			public static IntPtr Load(int iIndex, string szFileName, uint uiFlags)
			{
				return FSOUND_Sample_Load(iIndex, System.GetFileHandle(szFileName), uiFlags, 0, 0);
			}
			public static void Free(IntPtr pSample)
			{
				FSOUND_Sample_Free(pSample);
			}
			/// <summary>
			/// The native length is seconds times frequency, so 10 seconds at 8000 Hz allocates
			/// 80000 samples; pan 128 and priority 255 are always passed as fixed defaults.
			/// </summary>
			public static IntPtr Alloc(int iSamplePoolIndex, int iMaxLengthInSec, uint uiFlags, 
				int iFreq, int iVol)
			{
				return FSOUND_Sample_Alloc(iSamplePoolIndex, iMaxLengthInSec * iFreq, 
					uiFlags, iFreq, iVol, 128, 255);
			}
			public static uint GetLength(IntPtr pSample)
			{
				return FSOUND_Sample_GetLength(pSample);
			}

			/// <summary>
			/// Derives the size from the sample's own mode: 16 bits when FSOUND_16BIT is set, else
			/// 8, and two channels when FSOUND_STEREO is set, else one. For 80000 samples of 16-bit
			/// stereo this gives 80000 * 2 * 16 / 8 = 320000 bytes. Widening to long first keeps
			/// the product from overflowing int before the division.
			/// </summary>
			public static uint GetLengthInBytes(IntPtr pSample)
			{
				uint uiFlags = FSOUND_Sample_GetMode(pSample);
				
				int bits = ( (uiFlags & (uint)Sound.FSOUND_16BIT) != 0 ? 16 : 8 );
				int bytes = ( (uiFlags & (uint)Sound.FSOUND_STEREO) != 0 ? 2 : 1 );
				return (uint)((long)GetLength(pSample) * bytes * bits / 8);
			}

			public static uint GetMode(IntPtr pSample)
			{
				return FSOUND_Sample_GetMode(pSample);
			}
			public static bool GetDefaults(IntPtr pSample, out int iFrequency, out int iVolume, 
				out int iPan, out int iPriority)
			{
				return (FSOUND_Sample_GetDefaults(pSample, out iFrequency, 
					out iVolume, out iPan, out iPriority) != '\0');
			}
			/// <summary>
			/// Returns false with pData null for a zero pointer or a failed lock. Otherwise it
			/// locks the whole byte range, copies the first locked region into a new array sized by
			/// GetLengthInBytes, and unlocks with the same pointers and lengths the lock returned.
			/// </summary>
			public static bool GetRawPCM(IntPtr pSample, out byte[] pData)
			{
				pData = null;
				if ( pSample == IntPtr.Zero )
				{
					return false;
				}
				int iLength = (int)GetLengthInBytes(pSample);
				IntPtr p1, p2;
				uint l1 = 0, l2 = 0;
				if (FSOUND_Sample_Lock(pSample, 0, iLength, out p1, out p2, out l1, out l2) == '\0')
				{
					return false;
				}
				pData = new byte[iLength];
				Marshal.Copy(p1, pData, 0, (int)l1);
				FSOUND_Sample_Unlock(pSample, p1, p2, l1, l2);
				return true;
			}
		}

		/// <summary>
		/// Each method forwards its channel index unchanged; Play and GetFrequency return the
		/// native int as is.
		/// </summary>
		public class Channel
		{
			#region DllImport

			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern int FSOUND_PlaySound(int iChannel, IntPtr pSample);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern int FSOUND_StopSound(int iChannel);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern int FSOUND_SetPaused(int iChannel, char bPaused);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern int FSOUND_GetFrequency(int iChannel);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_SetFrequency(int iChannel, int iFrequency);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_SetLoopMode(int iChannel, uint uiMode);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_IsPlaying(int iChannel);

			#endregion


			public static int Play(int iChannel, IntPtr pSample)
			{
				return FSOUND_PlaySound(iChannel, pSample);
			}
			public static bool Stop(int iChannel)
			{
				// Any nonzero native reply counts as success.
				return !(FSOUND_StopSound(iChannel) == 0);
			}
			public static bool Pause(int iChannel, bool bPaused)
			{
				// The bool crosses as char 1 or 0, and a nonzero reply means success.
				return (FSOUND_SetPaused(iChannel, (char)(bPaused ? 1 : 0)) != 0);
			}
			public static int GetFrequency(int iChannel)
			{
				return FSOUND_GetFrequency(iChannel);
			}
			public static bool SetFrequency(int iChannel, int iFrequency)
			{
				return (FSOUND_SetFrequency(iChannel, iFrequency) != '\0');
			}
			public static bool SetLoopMode(int iChannel, uint uiMode)
			{
				return (FSOUND_SetLoopMode(iChannel, uiMode) != '\0');
			}
			public static bool IsPlaying(int iChannel)
			{
				return (FSOUND_IsPlaying(iChannel) != '\0');
			}
		}

		/// <summary>
		/// Streams are addressed by pointer rather than by channel; Play returns the native int
		/// unchanged, while the other calls map a nonzero char reply to true.
		/// </summary>
		public class Stream
		{
			#region DllImport

			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern IntPtr FSOUND_Stream_Open(IntPtr data, uint mode, int offset, int length);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_Stream_Close(IntPtr pStream);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern int FSOUND_Stream_Play(int channel, IntPtr fstream);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_Stream_Stop(IntPtr fstream);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_Stream_SetPosition(IntPtr fstream, uint position);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern uint FSOUND_Stream_GetPosition(IntPtr fstream);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern int FSOUND_Stream_GetLength(IntPtr fstream);

			#endregion


			public static IntPtr Open(IntPtr pHandle, uint uiFlags)
			{
				return FSOUND_Stream_Open(pHandle, uiFlags, 0, 0);
			}
			public static IntPtr Open(string szFileName, uint uiFlags)
			{
				return FSOUND_Stream_Open(System.GetFileHandle(szFileName), uiFlags, 0, 0);
			}
			public static bool Close(IntPtr pStream)
			{
				return (FSOUND_Stream_Close(pStream) != '\0');
			}
			public static int Play(int iChannel, IntPtr pStream)
			{
				return FSOUND_Stream_Play(iChannel, pStream);
			}
			public static bool Stop(IntPtr pStream)
			{
				return (FSOUND_Stream_Stop(pStream) != '\0');
			}
			public static bool SetPosition(IntPtr pStream, uint uiPosition)
			{
				return (FSOUND_Stream_SetPosition(pStream, uiPosition) != '\0');
			}
			public static uint GetPosition(IntPtr pStream)
			{
				return FSOUND_Stream_GetPosition(pStream);
			}
			public static int GetLength(IntPtr pStream)
			{
				return FSOUND_Stream_GetLength(pStream);
			}
		}

		/// <summary>
		/// Records into a sample prepared elsewhere, for example by Sample.Alloc, and can write
		/// that sample out as a WAV file.
		/// </summary>
		public class Recorder
		{
			#region DllImport

			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_Record_StartSample(IntPtr pSample, char bLoop);
			[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
			private static extern char FSOUND_Record_Stop();
			
			#endregion

			public static bool StartRecording(IntPtr pSample, bool bLoop)
			{
				// bLoop is sent as char 1 or 0.
				return (FSOUND_Record_StartSample(pSample, (char)(bLoop ? 1 : 0)) != '\0');
			}
			public static bool StopRecording()
			{
				return (FSOUND_Record_Stop() != '\0');
			}
			/// <summary>
			/// Builds the three WAV headers from the sample's mode, length and defaults, then
			/// fetches the PCM bytes, and only after that creates the file, so a failed GetRawPCM
			/// leaves no file behind. File.Create overwrites an existing file at szFileName.
			/// </summary>
			public static bool SaveToPCM(IntPtr pSample, string szFileName)
			{
				if ( pSample == IntPtr.Zero )
				{
					return false;
				}
				
				uint uiFlags = Sound.Sample.GetMode(pSample);

				int bits = ( (uiFlags & (uint)Sound.FSOUND_16BIT) != 0 ? 16 : 8 );
				int bytes = ( (uiFlags & (uint)Sound.FSOUND_STEREO) != 0 ? 2 : 1 );
				int iLength = (int)Sound.Sample.GetLengthInBytes(pSample);
				
				int iFrequency = 0;
				int iVolume;
				int iPan;
				int iPriority;

				// Only the frequency is used afterwards; it becomes the WAV sample rate.
				Sound.Sample.GetDefaults(pSample, out iFrequency, out iVolume, out iPan, out iPriority);

				int chunkSize			= sFmtChunk.SizeOf();
				int chunkRiffSize		= sRiffChunk.SizeOf();
				
				sFmtChunk formatChunk	= new sFmtChunk();
				formatChunk.chunk.id	= new char[]{ 'f','m','t',' ' };
				// 24 minus the 8-byte id and size header leaves 16, the byte count of the format
				// fields that follow the size.
				formatChunk.chunk.size	= (chunkSize - chunkRiffSize);// size of just format chunk
				formatChunk.wFormatTag		= 0x0001; // Standard PCM
				formatChunk.nChannels		= (ushort)bytes;
				formatChunk.nSamplesPerSec	= (uint)iFrequency;
				// For 8000 Hz 16-bit stereo: nAvgBytesPerSec = 8000 * 2 * 16 / 8 = 32000 and
				// nBlockAlign = 2 * 16 / 8 = 4.
				formatChunk.nAvgBytesPerSec	= (uint)(iFrequency *bytes *bits/8);
				formatChunk.nBlockAlign		= (ushort)(bytes * bits/8);
				formatChunk.wBitsPerSample	= (ushort)bits;

				sDataChunk dataChunk = new sDataChunk();
				dataChunk.chunk.id = new char[]{ 'd','a','t','a' };
				dataChunk.chunk.size = iLength;

				sWavHeader wavHeader	= new sWavHeader();
				wavHeader.chunk.id		= new char[]{ 'R','I','F','F' };
				// Counts everything after the RIFF size field: (12 - 8) + 24 + 8 + iLength, so
				// 320000 data bytes give 320036.
				wavHeader.chunk.size	= ((sWavHeader.SizeOf() - chunkRiffSize) + chunkSize + sDataChunk.SizeOf() + iLength);
				wavHeader.rifftype		= new char[]{ 'W','A','V','E' };

				byte[] data;
				if ( !Sound.Sample.GetRawPCM(pSample, out data) )
				{
					return false;
				}

				FileStream file = File.Create(szFileName);
				BinaryWriter writer = new BinaryWriter(file);
				// The order is fixed: RIFF header, format chunk, data chunk header, then the
				// samples, matching the sizes computed above.
				wavHeader.Write(writer);
				formatChunk.Write(writer);
				dataChunk.Write(writer);
				writer.Write(data);
				writer.Close();
				file.Close();

				return true;
			}


			/// <summary>
			/// Writes a four-char id and then a 32-bit little-endian size. BinaryWriter's default
			/// UTF-8 encoding turns each ASCII id char into one byte, which keeps SizeOf's 8 equal
			/// to the bytes written; id must hold at least four chars.
			/// </summary>
			struct sRiffChunk
			{
				public char[] id;
				public int size;
				public void Write(BinaryWriter writer)
				{
					writer.Write(id[0]);
					writer.Write(id[1]);
					writer.Write(id[2]);
					writer.Write(id[3]);
					writer.Write(size);
				}
				public static int SizeOf()
				{
					return 8;
				}
			}
			/// <summary>
			/// Write emits the 8-byte chunk header and then 2 + 2 + 4 + 4 + 2 + 2 = 16 bytes of
			/// fields, matching SizeOf's 24.
			/// </summary>
			struct sFmtChunk
			{
				public sRiffChunk chunk;
				public ushort wFormatTag;
				public ushort nChannels;
				public uint nSamplesPerSec;
				public uint nAvgBytesPerSec;
				public ushort nBlockAlign;
				public ushort wBitsPerSample;
				public void Write(BinaryWriter writer)
				{
					chunk.Write(writer);
					writer.Write(wFormatTag);
					writer.Write(nChannels);
					writer.Write(nSamplesPerSec);
					writer.Write(nAvgBytesPerSec);
					writer.Write(nBlockAlign);
					writer.Write(wBitsPerSample);
				}
				public static int SizeOf()
				{
					return 24;
				}
			}
			struct sDataChunk
			{
				public sRiffChunk chunk;
				public void Write(BinaryWriter writer)
				{
					chunk.Write(writer);
				}
				public static int SizeOf()
				{
					return 8;
				}
			}
			/// <summary>
			/// The 8-byte chunk header plus the four single-byte rifftype chars give SizeOf's 12.
			/// </summary>
			struct sWavHeader
			{
				public sRiffChunk chunk;
				public char[] rifftype;
				public void Write(BinaryWriter writer)
				{
					chunk.Write(writer);
					writer.Write(rifftype[0]);
					writer.Write(rifftype[1]);
					writer.Write(rifftype[2]);
					writer.Write(rifftype[3]);
				}
				public static int SizeOf()
				{
					return 12;
				}

			}
		}


		/// <summary>
		/// FSOUND_NORMAL equals FSOUND_16BIT | FSOUND_MONO | FSOUND_SIGNED (0x10 + 0x20 + 0x100 =
		/// 0x130); GetLengthInBytes and SaveToPCM read only the 16BIT and STEREO bits.
		/// </summary>
		public const uint FSOUND_16BIT		= 0x10;
		public const uint FSOUND_MONO		= 0x20;
		public const uint FSOUND_STEREO		= 0x40;
		public const uint FSOUND_SIGNED		= 0x100;
		public const uint FSOUND_NORMAL		= 0x130;

		public const int FSOUND_FREE		= -1;
		public const int FSOUND_UNMANAGED	= -2;
		public const int FSOUND_ALL			= -3;

		/// <summary>
		/// These are the mode values taken by Channel.SetLoopMode.
		/// </summary>
		public const uint FSOUND_LOOP_OFF		= 0x00001;
		public const uint FSOUND_LOOP_NORMAL	= 0x00002;

		#region DllImport

		[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
		private static extern int FSOUND_GetError();

		#endregion
		

		public static FMOD_ERROR GetError()
		{
			return (FMOD_ERROR)FSOUND_GetError();
		}
	}

	/// <summary>
	/// Songs are handled by pointer like streams; the filename Load pins its name through
	/// System.GetFileHandle, and every call other than Load turns a nonzero char reply into true,
	/// with Pause sending its bool as char 1 or 0.
	/// </summary>
	public class Music
	{
		#region DllImport
		[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
		private static extern IntPtr FMUSIC_LoadSong(IntPtr pSong);
		[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
		private static extern char FMUSIC_FreeSong(IntPtr pSong);
		[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
		private static extern char FMUSIC_PlaySong(IntPtr pSong);
		[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
		private static extern char FMUSIC_StopSong(IntPtr pSong);
		[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
		private static extern char FMUSIC_SetPaused(IntPtr pSong, char bPause);
		[DllImport(VERSION.DLL, CallingConvention=CallingConvention.Winapi, SetLastError=true)]
		private static extern char FMUSIC_IsPlaying(IntPtr pSong);
		#endregion


		public static IntPtr Load(IntPtr pSong)
		{
			return FMUSIC_LoadSong(pSong);
		}
		public static IntPtr Load(string szFileName)
		{
			return FMUSIC_LoadSong(System.GetFileHandle(szFileName));
		}
		public static bool Free(IntPtr pSong)
		{
			return (FMUSIC_FreeSong(pSong) != '\0');
		}
		public static bool Play(IntPtr pSong)
		{
			return (FMUSIC_PlaySong(pSong) != '\0');
		}
		public static bool Stop(IntPtr pSong)
		{
			return (FMUSIC_StopSong(pSong) != '\0');
		}
		public static bool Pause(IntPtr pSong, bool bPause)
		{
			return (FMUSIC_SetPaused(pSong, (char)(bPause ? 1 : 0)) != '\0');
		}
		public static bool IsPlaying(IntPtr pSong)
		{
			return (FMUSIC_IsPlaying(pSong) != '\0');
		}
	}
}
