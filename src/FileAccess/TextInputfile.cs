using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace AudioCuesheetEditor.FileAccess
{
	/// <summary>
	/// A text file with one track a line, read with an input scheme: a regular expression holding the placeholders
	/// %artist% %title% %begin% %end% %length% %position% %pregap% %isrc% %flags%.
	/// </summary>
	public class TextInputfile
	{
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The encodings a text file can be read with, by the names that Encoding.GetEncoding accepts.
		/// </summary>
		public static readonly Dictionary<string, Encoding> CONST_DIC_AVAILABLE_ENCODINGS = new Dictionary<string, Encoding>() {
			{ "utf-8", Encoding.UTF8 },
			{ "iso-8859-1", Encoding.GetEncoding("iso-8859-1") },
			{ "iso-8859-15", Encoding.GetEncoding("iso-8859-15") },
			{ "windows-1252", Encoding.GetEncoding("windows-1252") },
			{ "utf-16", Encoding.Unicode }
		};

		private static readonly Dictionary<string, string> dPlaceholderPatterns = new Dictionary<string, string>() {
			{ Option.CONST_STR_SCHEME_ARTIST, "(?<artist>.*?)" },
			{ Option.CONST_STR_SCHEME_TITLE, "(?<title>.*?)" },
			{ Option.CONST_STR_SCHEME_BEGIN, "(?<begin>[0-9:.,]+)" },
			{ Option.CONST_STR_SCHEME_END, "(?<end>[0-9:.,]+)" },
			{ Option.CONST_STR_SCHEME_LENGTH, "(?<length>[0-9:.,]+)" },
			{ Option.CONST_STR_SCHEME_POSITION, "(?<position>[0-9]+)" },
			{ Option.CONST_STR_SCHEME_PREGAP, "(?<pregap>[0-9:.,]+)" },
			{ Option.CONST_STR_SCHEME_ISRC, "(?<isrc>[A-Za-z0-9-]*)" },
			{ Option.CONST_STR_SCHEME_FLAGS, "(?<flags>[A-Za-z0-9 ]*?)" }
		};

		private static Encoding encCurrent = Encoding.UTF8;
		private string strFilePath;
		private string[] arrStrLines;
		private Regex rgxScheme;
		private Match[] arrMatches;

		/// <summary>
		/// Opens the text file and reads its lines in the current encoding.
		/// </summary>
		/// <exception cref="IOException">The file can not be read.</exception>
		public TextInputfile(string _strFilePath)
		{
			log.debug("TextInputfile called with " + _strFilePath);
			strFilePath = _strFilePath;
			readLines();
		}

		/// <summary>
		/// Holds the given lines instead of a file's, e.g. a track line from the clipboard.
		/// </summary>
		internal TextInputfile(string[] _arrStrLines)
		{
			arrStrLines = _arrStrLines;
		}

		public static string getCurrentEncoding()
		{
			return encCurrent.WebName;
		}

		public static void setCurrentEncoding(Encoding _encEncoding)
		{
			log.debug("setCurrentEncoding called with " + _encEncoding);
			if (_encEncoding != null)
			{
				encCurrent = _encEncoding;
			}
		}

		private void readLines()
		{
			if (strFilePath != null)
			{
				try
				{
					arrStrLines = Array.FindAll(File.ReadAllLines(strFilePath, encCurrent), strLine => strLine.Trim() != "");
				}
				catch (UnauthorizedAccessException e)
				{
					// e.g. a folder: reported like any file that can't be read
					throw new IOException(e.Message, e);
				}
			}
		}

		/// <summary>
		/// Turns the scheme into the regular expression that every line is matched with.
		/// </summary>
		public void analyseInputScheme(string _strScheme)
		{
			log.debug("analyseInputScheme called with " + _strScheme);
			arrMatches = null;
			string strPattern = _strScheme ?? "";
			foreach (KeyValuePair<string, string> kvpPlaceholder in dPlaceholderPatterns)
			{
				int intIndex = strPattern.IndexOf(kvpPlaceholder.Key);
				if (intIndex >= 0)
				{
					// a placeholder counts once, as in the scheme entries of the program
					strPattern = strPattern.Substring(0, intIndex) + kvpPlaceholder.Value + strPattern.Substring(intIndex + kvpPlaceholder.Key.Length).Replace(kvpPlaceholder.Key, "");
				}
			}
			try
			{
				rgxScheme = new Regex("^" + strPattern + "$");
			}
			catch (ArgumentException e)
			{
				log.warning("Scheme is no valid regular expression: " + e.Message);
				rgxScheme = null;
			}
		}

		/// <summary>
		/// Reads the file again in the current encoding and matches every line against the scheme.
		/// </summary>
		public void analyseFile()
		{
			log.debug("analyseFile called");
			try
			{
				readLines();
			}
			catch (IOException e)
			{
				log.error(e.ToString());
			}
			if (arrStrLines != null && rgxScheme != null)
			{
				arrMatches = new Match[arrStrLines.Length];
				for (int i = 0; i < arrStrLines.Length; i++)
				{
					arrMatches[i] = rgxScheme.Match(arrStrLines[i].TrimEnd('\r'));
					if (!arrMatches[i].Success)
					{
						log.info("Line " + i + " does not match the scheme: " + arrStrLines[i]);
					}
				}
			}
		}

		public bool isAlreadyAnalysed()
		{
			return arrMatches != null;
		}

		public int getLineCount()
		{
			return arrMatches == null ? 0 : arrMatches.Length;
		}

		/// <summary>
		/// Gets the text of a field of a line, "" when the line doesn't match or the scheme has no such field.
		/// </summary>
		private string getField(int _intLine, string _strField)
		{
			if (arrMatches != null && _intLine >= 0 && _intLine < arrMatches.Length && arrMatches[_intLine].Success)
			{
				return arrMatches[_intLine].Groups[_strField].Value.Trim();
			}
			return "";
		}

		private TimeSpan getTimeSpan(int _intLine, string _strField)
		{
			TimeSpan tsValue;
			if (!TimeSpan.TryParse(getField(_intLine, _strField), out tsValue))
			{
				tsValue = TimeSpan.Zero;
			}
			return tsValue;
		}

		/// <summary>
		/// Gets the position of a line, -1 when it has none.
		/// </summary>
		public int getIntPositionForLine(int _intLine)
		{
			int intPosition;
			if (!int.TryParse(getField(_intLine, "position"), out intPosition))
			{
				intPosition = -1;
			}
			return intPosition;
		}

		public string getStrArtistForLine(int _intLine)
		{
			return getField(_intLine, "artist");
		}

		public string getStrTitleForLine(int _intLine)
		{
			return getField(_intLine, "title");
		}

		public string getISRCForLine(int _intLine)
		{
			return getField(_intLine, "isrc");
		}

		public string getFlagsForLine(int _intLine)
		{
			return getField(_intLine, "flags");
		}

		public TimeSpan getTsBeginForLine(int _intLine)
		{
			return getTimeSpan(_intLine, "begin");
		}

		public TimeSpan getTsEndForLine(int _intLine)
		{
			return getTimeSpan(_intLine, "end");
		}

		public TimeSpan getTsLengthForLine(int _intLine)
		{
			return getTimeSpan(_intLine, "length");
		}

		public TimeSpan getTsPregapForLine(int _intLine)
		{
			return getTimeSpan(_intLine, "pregap");
		}
	}
}
