using System;
using System.IO;

namespace AudioCuesheetEditor.FileAccess
{
	/// <summary>
	/// Writes the log of the program into a file beside the configuration, each line with time, level and class.
	/// </summary>
	public class Logfile
	{
		public const string CONST_STR_LOGFILE_NAME = "AudioCuesheetEditor.log";
		private static readonly object objLock = new object();
		private static StreamWriter swLogfile;
		private string strClassName;

		private Logfile(Type _type)
		{
			strClassName = _type.FullName;
		}

		/// <summary>
		/// Gets the logfile for a class.
		/// </summary>
		public static Logfile getLogfile(Type _type)
		{
			return new Logfile(_type);
		}

		public void debug(string _strMessage)
		{
			write("DEBUG", _strMessage);
		}

		public void info(string _strMessage)
		{
			write("INFO", _strMessage);
		}

		public void warning(string _strMessage)
		{
			write("WARNING", _strMessage);
		}

		public void error(string _strMessage)
		{
			write("ERROR", _strMessage);
		}

		private void write(string _strLevel, string _strMessage)
		{
			lock (objLock)
			{
				try
				{
					if (swLogfile == null)
					{
						string strPath = Optionfile.getStrPathBesideConfiguration(CONST_STR_LOGFILE_NAME);
						Directory.CreateDirectory(Path.GetDirectoryName(strPath));
						swLogfile = new StreamWriter(strPath, true);
						swLogfile.AutoFlush = true;
					}
					swLogfile.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + _strLevel + " " + strClassName + " - " + _strMessage);
				}
				catch (Exception)
				{
					// the program runs on without its log
				}
			}
		}
	}
}
