using System;
using System.IO;
using System.Reflection;

namespace AudioCuesheetEditor.FileAccess
{
	/// <summary>
	/// The audio file of a cuesheet.
	/// </summary>
	[Serializable]
	public class Audiofile : IDisposable
	{
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		private string strFilePath;

		public Audiofile(string _strFilePath)
		{
			log.debug("Audiofile called with " + _strFilePath);
			strFilePath = _strFilePath ?? "";
		}

		/// <summary>
		/// Gets the path of the file as it was given.
		/// </summary>
		public string FilePath
		{
			get { return strFilePath; }
		}

		/// <summary>
		/// Gets the name of the file without the folder.
		/// </summary>
		public string FileName
		{
			get { return Path.GetFileName(strFilePath); }
		}

		/// <summary>
		/// Gets the type of the file from its extension.
		/// </summary>
		public AudioFileType AudioFileType
		{
			get
			{
				switch (Path.GetExtension(strFilePath).ToLower())
				{
					case ".wav":
						return AudioFileType.WAV;
					case ".mp3":
						return AudioFileType.MP3;
					case ".ogg":
						return AudioFileType.OGG;
					case ".flac":
						return AudioFileType.FLAC;
					default:
						return AudioFileType.UNKOWN;
				}
			}
		}

		/// <summary>
		/// Called when the audio file of the cuesheet is replaced; the player releases the stream it opened from it.
		/// </summary>
		public void Dispose()
		{
			log.debug("Dispose called for " + strFilePath);
		}
	}
}
