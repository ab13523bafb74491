/*
 * Plays the cuesheet's audio file through one SFML Music stream, which is null whenever nothing
 * could be opened, and every action then does nothing. initAudio first releases any earlier stream
 * through reset, then opens the file named by the program's cuesheet. Seeking, status, position
 * and track lookup all read that one stream. Fast reverse runs a GLib timer whose id is kept in
 * uintFastReverseTimer. normalPlaybackSpeed removes that timer and restores the pitch, and stop
 * and reset call it before they touch the stream.
 */
using System;
using System.IO;
using System.Reflection;
using SFML.Audio;

using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.AudioBackend
{
	/// <summary>
	/// Plays the audio file of the program's cuesheet with SFML.Audio.
	/// </summary>
	public class SFMLAudioManager : AudioManager
	{
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		private const float CONST_F_FAST_FORWARD_PITCH = 4f;
		/// <summary>
		/// The timer interval in milliseconds; each tick moves back CONST_TS_FAST_REVERSE_STEP, so
		/// 500 ms every 100 ms.
		/// </summary>
		private const uint CONST_UINT_FAST_REVERSE_INTERVAL = 100;
		private static readonly TimeSpan CONST_TS_FAST_REVERSE_STEP = TimeSpan.FromMilliseconds(500);

		private Music objMusic;
		/// <summary>
		/// The GLib source id of the fast reverse timer; 0 means no timer, which fastReverse and
		/// normalPlaybackSpeed both test.
		/// </summary>
		private uint uintFastReverseTimer;

		public SFMLAudioManager()
		{
			log.debug("SFMLAudioManager called");
		}

		/// <summary>
		/// Opens the audio file of the program's cuesheet; the player is not ready when it can't.
		/// </summary>
		public void initAudio()
		{
			log.debug("initAudio called");
			// Releasing first means a failed open below leaves no stream from an earlier file, so
			// isReadyToPlay turns false.
			reset();
			Cuesheet objCuesheet = Program.getInstance().getObjCuesheet();
			Audiofile objAudiofile = objCuesheet == null ? null : objCuesheet.Audiofile;
			if (objAudiofile == null || objAudiofile.FilePath.Trim() == "")
			{
				log.info("No audio file to play");
			}
			else if (!File.Exists(objAudiofile.FilePath))
			{
				log.warning("Audio file does not exist: " + objAudiofile.FilePath);
			}
			else if (objAudiofile.AudioFileType == AudioFileType.MP3 || objAudiofile.AudioFileType == AudioFileType.UNKOWN)
			{
				log.warning("Audio file type " + objAudiofile.AudioFileType + " can not be played: " + objAudiofile.FilePath);
			}
			else
			{
				try
				{
					objMusic = new Music(objAudiofile.FilePath);
					// The stored option volume is applied to each new stream, so a volume set
					// while no file was open still takes effect here.
					objMusic.Volume = Volume;
				}
				catch (Exception e)
				{
					log.warning("Audio file can not be opened: " + e.Message);
					objMusic = null;
				}
			}
		}

		public bool isReadyToPlay()
		{
			return objMusic != null;
		}

		/// <summary>
		/// Stops the playback and releases the audio file.
		/// </summary>
		public void reset()
		{
			log.debug("reset called");
			normalPlaybackSpeed();
			if (objMusic != null)
			{
				objMusic.Stop();
				objMusic.Dispose();
				objMusic = null;
			}
		}

		public void play()
		{
			log.debug("play called");
			if (objMusic != null)
			{
				objMusic.Play();
			}
		}

		public void play(Track trackToPlay)
		{
			log.debug("play called with " + trackToPlay);
			if (objMusic != null && trackToPlay != null)
			{
				objMusic.Play();
				// Play comes first, since a stopped stream would start again from its beginning.
				objMusic.PlayingOffset = trackToPlay.getTsBegin();
			}
		}

		public void pause()
		{
			log.debug("pause called");
			if (objMusic != null)
			{
				objMusic.Pause();
			}
		}

		public void stop()
		{
			log.debug("stop called");
			normalPlaybackSpeed();
			if (objMusic != null)
			{
				objMusic.Stop();
			}
		}

		public void seek(Track trackToJumpTo)
		{
			log.debug("seek called with " + trackToJumpTo);
			if (trackToJumpTo != null)
			{
				seekTo(trackToJumpTo.getTsBegin());
			}
		}

		public void seek(double percent)
		{
			log.debug("seek called with " + percent);
			if (objMusic != null)
			{
				// Percent is clamped to 0..100 of the duration; e.g. with 200 s, 25 gives 50 s and
				// 150 gives 200 s.
				seekTo(TimeSpan.FromTicks((long)(Duration.Ticks * Math.Max(0, Math.Min(100, percent)) / 100)));
			}
		}

		private void seekTo(TimeSpan _tsPosition)
		{
			if (objMusic != null)
			{
				if (objMusic.Status == SoundStatus.Stopped)
				{
					// a stopped stream starts from its beginning, so hold it paused at the new position
					objMusic.Play();
					objMusic.Pause();
				}
				objMusic.PlayingOffset = _tsPosition;
			}
		}

		public PlayState PlayStatus
		{
			get
			{
				if (objMusic == null)
				{
					return PlayState.Stopped;
				}
				switch (objMusic.Status)
				{
					case SoundStatus.Playing:
						return PlayState.Playing;
					case SoundStatus.Paused:
						return PlayState.Paused;
					default:
						return PlayState.Stopped;
				}
			}
		}

		/// <summary>
		/// Gets the track whose begin and end hold the position, null when there is none.
		/// </summary>
		public Track getCurrentlyPlayingTrack()
		{
			Cuesheet objCuesheet = Program.getInstance().getObjCuesheet();
			if (objMusic != null && objCuesheet != null)
			{
				TimeSpan tsPosition = Position;
				for (int i = 0; i < objCuesheet.getTrackCount(); i++)
				{
					Track tTrack = objCuesheet.getTrackAtArrayPosition(i);
					// Begin is inclusive and end exclusive: with tracks 0:00–3:00 and 3:00–5:00,
					// position 3:00 finds the second. In a gap the result is null, and overlaps
					// return the first in array order.
					if (tTrack.getTsBegin() <= tsPosition && tsPosition < tTrack.getTsEnd())
					{
						return tTrack;
					}
				}
			}
			return null;
		}

		public TimeSpan Duration
		{
			get { return objMusic == null ? TimeSpan.Zero : objMusic.Duration; }
		}

		public TimeSpan Position
		{
			get { return objMusic == null ? TimeSpan.Zero : objMusic.PlayingOffset; }
		}

		/// <summary>
		/// Gets or sets the volume (0 to 100), kept in the options.
		/// </summary>
		public float Volume
		{
			get { return Program.getInstance().getObjOption().AudioVolume; }
			set
			{
				// The option is written even with no stream open, so the next initAudio uses it.
				Program.getInstance().getObjOption().AudioVolume = value;
				if (objMusic != null)
				{
					objMusic.Volume = value;
				}
			}
		}

		public void fastForward()
		{
			log.debug("fastForward called");
			if (objMusic != null)
			{
				// In SFML a higher pitch also speeds up playback, here fourfold;
				// normalPlaybackSpeed sets it back to 1.
				objMusic.Pitch = CONST_F_FAST_FORWARD_PITCH;
			}
		}

		public void fastReverse()
		{
			log.debug("fastReverse called");
			// A running timer is not started twice.
			if (objMusic != null && uintFastReverseTimer == 0)
			{
				uintFastReverseTimer = GLib.Timeout.Add(CONST_UINT_FAST_REVERSE_INTERVAL, delegate {
					if (objMusic != null)
					{
						// The offset stops at zero instead of going negative: 2 s becomes 1.5 s,
						// but 0.3 s becomes 0.
						objMusic.PlayingOffset = Position > CONST_TS_FAST_REVERSE_STEP ? Position - CONST_TS_FAST_REVERSE_STEP : TimeSpan.Zero;
					}
					// Returning false ends the GLib timeout once the stream is gone.
					return objMusic != null;
				});
			}
		}

		public void normalPlaybackSpeed()
		{
			log.debug("normalPlaybackSpeed called");
			if (uintFastReverseTimer != 0)
			{
				GLib.Source.Remove(uintFastReverseTimer);
				uintFastReverseTimer = 0;
			}
			if (objMusic != null)
			{
				objMusic.Pitch = 1f;
			}
		}
	}
}
