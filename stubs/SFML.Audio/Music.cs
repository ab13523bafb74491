// Stand-in for SFML.Net's SFML.Audio.Music: SFML.Net is not served by NuGet, so this small binding
// hands the work to Debian's CSFML 2.5 audio library (libcsfml-audio2.5) through DllImport.
// It holds only the members that the program's AudioManager calls.
using System;
using System.Runtime.InteropServices;

namespace SFML.Audio
{
	/// <summary>
	/// The state of a music stream, as CSFML's sfSoundStatus.
	/// </summary>
	public enum SoundStatus
	{
		Stopped,
		Paused,
		Playing
	}

	/// <summary>
	/// A music streamed from an audio file (WAV, OGG, FLAC).
	/// </summary>
	public class Music : IDisposable
	{
		private const string CONST_STR_LIBRARY = "csfml-audio";
		private IntPtr ptrMusic;

		/// <summary>
		/// Opens the music of the given file.
		/// </summary>
		/// <exception cref="System.IO.IOException">The file can not be opened or decoded.</exception>
		public Music(string _strFilename)
		{
			ptrMusic = sfMusic_createFromFile(_strFilename);
			if (ptrMusic == IntPtr.Zero)
			{
				throw new System.IO.IOException("Failed to open music from file " + _strFilename);
			}
		}

		public void Play()
		{
			sfMusic_play(ptrMusic);
		}

		public void Pause()
		{
			sfMusic_pause(ptrMusic);
		}

		public void Stop()
		{
			sfMusic_stop(ptrMusic);
		}

		public SoundStatus Status
		{
			get { return (SoundStatus)sfMusic_getStatus(ptrMusic); }
		}

		public TimeSpan Duration
		{
			get { return TimeSpan.FromTicks(sfMusic_getDuration(ptrMusic) * 10); }
		}

		public TimeSpan PlayingOffset
		{
			get { return TimeSpan.FromTicks(sfMusic_getPlayingOffset(ptrMusic) * 10); }
			set { sfMusic_setPlayingOffset(ptrMusic, value.Ticks / 10); }
		}

		/// <summary>
		/// Volume from 0 to 100.
		/// </summary>
		public float Volume
		{
			set { sfMusic_setVolume(ptrMusic, value); }
		}

		public float Pitch
		{
			set { sfMusic_setPitch(ptrMusic, value); }
		}

		public void Dispose()
		{
			if (ptrMusic != IntPtr.Zero)
			{
				sfMusic_destroy(ptrMusic);
				ptrMusic = IntPtr.Zero;
			}
		}

		// sfTime is a struct holding one 64 bit count of microseconds, passed and returned as that integer.
		[DllImport(CONST_STR_LIBRARY)]
		private static extern IntPtr sfMusic_createFromFile(string filename);
		[DllImport(CONST_STR_LIBRARY)]
		private static extern void sfMusic_destroy(IntPtr music);
		[DllImport(CONST_STR_LIBRARY)]
		private static extern void sfMusic_play(IntPtr music);
		[DllImport(CONST_STR_LIBRARY)]
		private static extern void sfMusic_pause(IntPtr music);
		[DllImport(CONST_STR_LIBRARY)]
		private static extern void sfMusic_stop(IntPtr music);
		[DllImport(CONST_STR_LIBRARY)]
		private static extern int sfMusic_getStatus(IntPtr music);
		[DllImport(CONST_STR_LIBRARY)]
		private static extern long sfMusic_getDuration(IntPtr music);
		[DllImport(CONST_STR_LIBRARY)]
		private static extern long sfMusic_getPlayingOffset(IntPtr music);
		[DllImport(CONST_STR_LIBRARY)]
		private static extern void sfMusic_setPlayingOffset(IntPtr music, long timeOffset);
		[DllImport(CONST_STR_LIBRARY)]
		private static extern void sfMusic_setVolume(IntPtr music, float volume);
		[DllImport(CONST_STR_LIBRARY)]
		private static extern void sfMusic_setPitch(IntPtr music, float pitch);
	}
}
