/*
 * Holds one track of a cuesheet: position, times, text fields, pregap, four CD flags and a list of
 * warnings. Tracks are built empty or parsed from one text line with the input scheme of the
 * options. The Flags string and the four bool properties read and write the same fields, so either
 * view can be used. clone gives an independent warnings list while sharing the owning cuesheet and
 * icon.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Gdk;

using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.CuesheetLogic
{
	/// <summary>
	/// A track of a cuesheet: position, artist, title, times, ISRC, pregap and flags.
	/// </summary>
	[Serializable]
	public class Track
	{
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		public const string CONST_STR_FLAG_4CH = "4CH";
		public const string CONST_STR_FLAG_DCP = "DCP";
		public const string CONST_STR_FLAG_PRE = "PRE";
		public const string CONST_STR_FLAG_SCMS = "SCMS";

		/// <summary>
		/// The owning cuesheet, held by reference; clones share it.
		/// </summary>
		private Cuesheet objCuesheet;
		private int intPosition;
		private TimeSpan tsBegin;
		private TimeSpan tsEnd;
		private string strArtist;
		private string strTitle;
		private string strISRC;
		private TimeSpan tsPregap;
		private bool bFlag4CH;
		private bool bFlagDCP;
		private bool bFlagPRE;
		private bool bFlagSCMS;
		private List<WarningType> lWarnings;
		/// <summary>
		/// The icon is not serialized, so a deserialized track has a null icon until setPixIcon.
		/// </summary>
		[NonSerialized]
		private Pixbuf pixIcon;

		/// <summary>
		/// Initializes a new empty track of the cuesheet.
		/// </summary>
		public Track(Cuesheet _objCuesheet)
		{
			objCuesheet = _objCuesheet;
			// Text fields start as "" and the setters map null to "", so getters and ToString
			// never meet null.
			strArtist = "";
			strTitle = "";
			strISRC = "";
			lWarnings = new List<WarningType>();
		}

		/// <summary>
		/// Initializes a new track from one line of text, read with the input scheme of the options.
		/// </summary>
		public Track(Cuesheet _objCuesheet, string _strLine) : this(_objCuesheet)
		{
			log.debug("Track called with " + _strLine);
			// The line becomes a one-line TextInputfile with no path, so analyseFile has nothing
			// to reread. The scheme must be analysed before analyseFile, which matches with the
			// regex built from it. A line that doesn't match yields "", -1 and zero times.
			TextInputfile tiLine = new TextInputfile(new string[] { _strLine });
			tiLine.analyseInputScheme(Program.getInstance().getObjOption().getStrInputfileScheme());
			tiLine.analyseFile();
			intPosition = tiLine.getIntPositionForLine(0);
			strArtist = tiLine.getStrArtistForLine(0);
			strTitle = tiLine.getStrTitleForLine(0);
			strISRC = tiLine.getISRCForLine(0);
			// Goes through the Flags setter so the flag text is split into the four bools.
			Flags = tiLine.getFlagsForLine(0);
			tsPregap = tiLine.getTsPregapForLine(0);
			tsBegin = tiLine.getTsBeginForLine(0);
			tsEnd = tiLine.getTsEndForLine(0);
			// Length is applied after begin and end, so it overrides the parsed end: begin 1:00
			// and length 2:30 give end 3:30. A zero length keeps the parsed end.
			if (tiLine.getTsLengthForLine(0) > TimeSpan.Zero)
			{
				setTsLength(tiLine.getTsLengthForLine(0));
			}
		}

		public Cuesheet getObjCuesheet()
		{
			return objCuesheet;
		}

		public int getIntPosition()
		{
			return intPosition;
		}

		public void setIntPosition(int _intPosition)
		{
			log.debug("setIntPosition called with " + _intPosition);
			intPosition = _intPosition;
		}

		public TimeSpan getTsBegin()
		{
			return tsBegin;
		}

		public void setTsBegin(TimeSpan _tsBegin)
		{
			tsBegin = _tsBegin;
		}

		public TimeSpan getTsEnd()
		{
			return tsEnd;
		}

		public void setTsEnd(TimeSpan _tsEnd)
		{
			tsEnd = _tsEnd;
		}

		/// <summary>
		/// Gets the length (end - begin).
		/// </summary>
		public TimeSpan getTsLength()
		{
			// End before begin gives a negative length: begin 5:00 and end 3:00 give -2:00.
			return tsEnd - tsBegin;
		}

		/// <summary>
		/// Sets the length by moving the end.
		/// </summary>
		public void setTsLength(TimeSpan _tsLength)
		{
			// Only the end moves; a later setTsBegin doesn't carry the end along, so the length
			// changes then.
			tsEnd = tsBegin + _tsLength;
		}

		public string getBegin()
		{
			// TimeSpan's default text, e.g. 3 min 25.5 s gives "00:03:25.5000000".
			return tsBegin.ToString();
		}

		public string getEnd()
		{
			return tsEnd.ToString();
		}

		public string getLength()
		{
			return getTsLength().ToString();
		}

		public void setStrBegin(string _strBegin)
		{
			TimeSpan tsValue;
			// Unparsable text leaves the begin unchanged. TryParse reads "1:30" as 1 h 30 min, not
			// 1 min 30 s.
			if (TimeSpan.TryParse(_strBegin, out tsValue))
			{
				tsBegin = tsValue;
			}
		}

		public void setStrEnd(string _strEnd)
		{
			TimeSpan tsValue;
			if (TimeSpan.TryParse(_strEnd, out tsValue))
			{
				tsEnd = tsValue;
			}
		}

		public string Artist
		{
			get { return strArtist; }
			set { strArtist = value ?? ""; }
		}

		public string Title
		{
			get { return strTitle; }
			set { strTitle = value ?? ""; }
		}

		public string ISRC
		{
			get { return strISRC; }
			set { strISRC = value ?? ""; }
		}

		public TimeSpan Pregap
		{
			get { return tsPregap; }
			set { tsPregap = value; }
		}

		public bool Flag4CH
		{
			get { return bFlag4CH; }
			set { bFlag4CH = value; }
		}

		public bool FlagDCP
		{
			get { return bFlagDCP; }
			set { bFlagDCP = value; }
		}

		public bool FlagPRE
		{
			get { return bFlagPRE; }
			set { bFlagPRE = value; }
		}

		public bool FlagSCMS
		{
			get { return bFlagSCMS; }
			set { bFlagSCMS = value; }
		}

		/// <summary>
		/// Gets or sets the set flags as the text of a cuesheet FLAGS line, e.g. "DCP PRE".
		/// </summary>
		public string Flags
		{
			get
			{
				// Flags come out in fixed order 4CH DCP PRE SCMS whatever order they were set in,
				// and "" when none is set.
				List<string> lFlags = new List<string>();
				if (bFlag4CH) lFlags.Add(CONST_STR_FLAG_4CH);
				if (bFlagDCP) lFlags.Add(CONST_STR_FLAG_DCP);
				if (bFlagPRE) lFlags.Add(CONST_STR_FLAG_PRE);
				if (bFlagSCMS) lFlags.Add(CONST_STR_FLAG_SCMS);
				return String.Join(" ", lFlags.ToArray());
			}
			set
			{
				// Splitting on spaces ignores repeated blanks. Matching is exact and
				// case-sensitive, so "pre DCP DCP x" sets only DCP and clears the other three.
				List<string> lFlags = new List<string>((value ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
				bFlag4CH = lFlags.Contains(CONST_STR_FLAG_4CH);
				bFlagDCP = lFlags.Contains(CONST_STR_FLAG_DCP);
				bFlagPRE = lFlags.Contains(CONST_STR_FLAG_PRE);
				bFlagSCMS = lFlags.Contains(CONST_STR_FLAG_SCMS);
			}
		}

		/// <summary>
		/// Returns a copy of this track with all its values.
		/// </summary>
		public Track clone()
		{
			log.debug("clone called");
			// MemberwiseClone copies every field; strings and TimeSpans are immutable, but the
			// warnings list is replaced so warnings on the copy don't reach the original.
			Track tCopy = (Track)MemberwiseClone();
			tCopy.lWarnings = new List<WarningType>(lWarnings);
			return tCopy;
		}

		public void AddWarning(WarningType _wtWarning)
		{
			// A warning is stored at most once.
			if (!lWarnings.Contains(_wtWarning))
			{
				lWarnings.Add(_wtWarning);
			}
		}

		public void RemoveAllWarnings()
		{
			lWarnings.Clear();
		}

		public WarningType[] getWarnings()
		{
			// Callers get an array, so changing it doesn't alter the track.
			return lWarnings.ToArray();
		}

		public Pixbuf getPixIcon()
		{
			return pixIcon;
		}

		public void setPixIcon(Pixbuf _pixIcon)
		{
			pixIcon = _pixIcon;
		}

		public override string ToString()
		{
			return "Track " + intPosition + " (" + strArtist + " - " + strTitle + ", " + tsBegin + " - " + tsEnd + ")";
		}
	}
}
