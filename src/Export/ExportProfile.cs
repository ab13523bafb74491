/*
 * Turns a cuesheet into a text file from three templates: header, one line per track and footer.
 * CD artist and title placeholders are filled in all three sections, and the scheme placeholders
 * of Option are filled in the track template. Each part that comes out empty is left out. The
 * whole text is built in memory and written in one call; any failure is logged and reported as
 * false.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.Export
{
	/// <summary>
	/// An export profile: a file and the syntax of its header, of each track and of its footer.
	/// </summary>
	public class ExportProfile
	{
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		public const string CONST_STR_CDARTIST = "%cdartist%";
		public const string CONST_STR_CDTITLE = "%cdtitle%";

		/// <summary>
		/// Fixed at construction; ExportProfileFile uses it as the key.
		/// </summary>
		private int intID;
		private string strName;
		private string strFilename;
		private string strSyntaxHeader;
		private string strSyntaxTracks;
		private string strSyntaxFooter;

		public ExportProfile(int _intID, string _strName)
		{
			intID = _intID;
			strName = _strName;
			strFilename = "";
			strSyntaxHeader = "";
			strSyntaxTracks = "";
			strSyntaxFooter = "";
		}

		public int getIntID()
		{
			return intID;
		}

		public string getStrName()
		{
			return strName;
		}

		public void setStrName(string _strName)
		{
			strName = _strName ?? "";
		}

		public string getStrFilename()
		{
			return strFilename;
		}

		public void setStrFilename(string _strFilename)
		{
			strFilename = _strFilename ?? "";
		}

		public string getStrSyntaxHeader()
		{
			return strSyntaxHeader;
		}

		public void setStrSyntaxHeader(string _strSyntaxHeader)
		{
			strSyntaxHeader = _strSyntaxHeader ?? "";
		}

		public string getStrSyntaxTracks()
		{
			return strSyntaxTracks;
		}

		public void setStrSyntaxTracks(string _strSyntaxTracks)
		{
			strSyntaxTracks = _strSyntaxTracks ?? "";
		}

		public string getStrSyntaxFooter()
		{
			return strSyntaxFooter;
		}

		public void setStrSyntaxFooter(string _strSyntaxFooter)
		{
			strSyntaxFooter = _strSyntaxFooter ?? "";
		}

		/// <summary>
		/// Checks that the profile can write: it has a file name in an existing folder.
		/// </summary>
		public bool checkIfExportable()
		{
			log.debug("checkIfExportable called for " + strFilename);
			// GetFullPath resolves a relative name against the current directory, so "out.txt"
			// checks the current folder.
			return strFilename.Trim() != "" && Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(strFilename)));
		}

		/// <summary>
		/// Writes the header, each track in position order and the footer with their placeholders replaced.
		/// </summary>
		/// <returns><c>true</c>, if the file was written, <c>false</c> otherwise.</returns>
		public bool export(Cuesheet _objCuesheet)
		{
			log.debug("export called for " + strFilename);
			try
			{
				StringBuilder sbExport = new StringBuilder();
				appendLine(sbExport, replaceCDPlaceholders(strSyntaxHeader, _objCuesheet));
				// Positions run from lowest to highest used, and gaps are skipped: positions 1, 2
				// and 4 give three lines. A negative lowest position ends the loop before any
				// track.
				for (int intPosition = _objCuesheet.getLowestUsedPosition(); intPosition >= 0 && intPosition <= _objCuesheet.getHighestUsedPosition(); intPosition++)
				{
					Track tTrack = _objCuesheet.getTrackAtPosition(intPosition);
					if (tTrack != null)
					{
						// CD placeholders are filled first and the track fields next, each Replace
						// acting on every occurrence in the line.
						appendLine(sbExport, replaceCDPlaceholders(strSyntaxTracks, _objCuesheet)
							.Replace(Option.CONST_STR_SCHEME_POSITION, tTrack.getIntPosition().ToString())
							.Replace(Option.CONST_STR_SCHEME_ARTIST, tTrack.Artist)
							.Replace(Option.CONST_STR_SCHEME_TITLE, tTrack.Title)
							.Replace(Option.CONST_STR_SCHEME_BEGIN, tTrack.getBegin())
							.Replace(Option.CONST_STR_SCHEME_END, tTrack.getEnd())
							.Replace(Option.CONST_STR_SCHEME_LENGTH, tTrack.getLength())
							.Replace(Option.CONST_STR_SCHEME_PREGAP, tTrack.Pregap.ToString())
							.Replace(Option.CONST_STR_SCHEME_ISRC, tTrack.ISRC)
							.Replace(Option.CONST_STR_SCHEME_FLAGS, tTrack.Flags));
					}
				}
				appendLine(sbExport, replaceCDPlaceholders(strSyntaxFooter, _objCuesheet));
				// Overwrites the file; Encoding.UTF8 writes a byte order mark first.
				File.WriteAllText(strFilename, sbExport.ToString(), Encoding.UTF8);
				return true;
			}
			catch (Exception e)
			{
				log.error(e.ToString());
				// Any exception, from the cuesheet or the disk, ends in false with nothing
				// written, since writing is the last step.
				return false;
			}
		}

		private static string replaceCDPlaceholders(string _strSyntax, Cuesheet _objCuesheet)
		{
			return _strSyntax.Replace(CONST_STR_CDARTIST, _objCuesheet.getStrCDArtist()).Replace(CONST_STR_CDTITLE, _objCuesheet.getStrCDTitle());
		}

		private static void appendLine(StringBuilder _sbExport, string _strText)
		{
			// Sections that end up empty add no blank line, e.g. an empty header, or a footer
			// "%cdartist%" with no CD artist.
			if (_strText != "")
			{
				_sbExport.AppendLine(_strText);
			}
		}

		public override string ToString()
		{
			return "ExportProfile " + intID + " " + strName;
		}
	}
}
