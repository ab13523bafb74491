/*
 * Reads and writes cue sheet text files for a Cuesheet object. saveToDisk walks the sheet's tracks
 * by position and writes header lines, then a TRACK block per track with times in
 * minutes:seconds:frames at 75 frames per second. The static Load scans the file twice: once for
 * header values up to the first TRACK line, then from that line on, building a Track each time
 * enough fields have been gathered. On load, each INDEX 01 time also becomes the end time of the
 * previous track. Relative audio and CD-Text paths are resolved against the cue file's folder.
 */
using AudioCuesheetEditor.CuesheetLogic;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using SFML.Audio;
using AudioCuesheetEditor;
using Gtk;

namespace AudioCuesheetEditor.FileAccess
{
    /// <summary>
    /// Implements methods for saving and loading Cuesheets.
    /// </summary>
    [Serializable]
    public class Cuesheetfile
    {
        /// <summary>
        /// Logger keyed to this class's type, shared by the instance save path and the static Load.
        /// </summary>
        private static readonly Logfile log = Logfile.getLogfile(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Used for automatically adding the file extension for Cuesheets.
        /// </summary>
        public const string CONST_STR_CUESHEET_EXTENSION = ".cue";
        /// <summary>
        /// The sheet that saveToDisk writes; set only by the constructor, which rejects null, so it
        /// is never null here. Load does not use it.
        /// </summary>
        private Cuesheet objCuesheet;

        /// <summary>
        /// Constructor for the Cuesheetfile class.
        /// </summary>
        /// <param name="_objCuesheet">The Cuesheet to save or load.</param>
        public Cuesheetfile(Cuesheet _objCuesheet)
        {
            // Failing early here lets saveToDisk dereference the sheet without its own null check.
            if (_objCuesheet == null)
                throw new Exception("Error! You need to provide a Cuesheet class object");
            else
            {
                objCuesheet = _objCuesheet;
            }
        }

        /// <summary>
        /// Writes the cuesheet to the given path, adding the cuesheet extension if it is missing.
        /// </summary>
        public bool saveToDisk(string _strSavePath)
        {
            // Stays false when the path is null, when no audio file is set, or when any exception
            // is caught below.
            bool bRV = false;
            // Kept outside the try so the finally block can close it even when writing throws part
            // way.
            FileStream fsSaveCuesheet = null;
            try
            {
                if (_strSavePath != null)
                {
                    // A cue sheet needs a FILE line, so a blank audio path shows a message to the
                    // user instead of writing.
                    if (objCuesheet.Audiofile.FilePath.Trim() != "")
                    {
                        // Example: "album" becomes "album.cue", while "album.cue" is left as it
                        // is. The check is case-sensitive.
                        if (!_strSavePath.EndsWith(CONST_STR_CUESHEET_EXTENSION))
                        {
                            _strSavePath += (CONST_STR_CUESHEET_EXTENSION);
                        }
                        // FileMode.Create truncates an existing file, so a save fully replaces the
                        // earlier contents.
                        fsSaveCuesheet = new FileStream(_strSavePath, FileMode.Create);
                        TextWriter twCuesheetWriter = new StreamWriter(fsSaveCuesheet, Encoding.UTF8);

                        //cuesheet header
                        twCuesheetWriter.WriteLine("PERFORMER " + "\"" + objCuesheet.getStrCDArtist() + "\"");
                        twCuesheetWriter.WriteLine("TITLE " + "\"" + objCuesheet.getStrCDTitle() + "\"");
                        // CATALOG and CDTEXTFILE are optional and written only when non-empty.
                        // Unlike the other header values, the catalog is written without quotes.
                        if (objCuesheet.CatalogUPC_EAN != null && !objCuesheet.CatalogUPC_EAN.Equals(""))
                            twCuesheetWriter.WriteLine("CATALOG " + objCuesheet.CatalogUPC_EAN);
                        if (objCuesheet.CDTextfile != null && !objCuesheet.CDTextfile.Equals(""))
                            twCuesheetWriter.WriteLine("CDTEXTFILE " + "\"" + objCuesheet.CDTextfile + "\"");
                        string strAudioFilePath = null;
                        // A user option chooses between the full audio path and just its file
                        // name. Load turns a bare name back into a path beside the cue file.
                        if (Program.getInstance().getObjOption().getBSaveAudioFilenameAbsoluteInCuesheet())
                            strAudioFilePath = objCuesheet.Audiofile.FilePath;
                        else
                            strAudioFilePath = objCuesheet.Audiofile.FileName;
                        // The WAV type is written as "WAVE" and every other type by its enum name,
                        // e.g. FILE "song.wav" WAVE.
                        twCuesheetWriter.WriteLine(new StringBuilder("FILE ").Append('"').Append(strAudioFilePath)
                            .Append('"').Append(" ").Append(objCuesheet.Audiofile.AudioFileType == AudioFileType.WAV ? "WAVE" : objCuesheet.Audiofile.AudioFileType.ToString()).ToString());
                        // Positions run from 1 to the track count inclusive. A position with no
                        // track is skipped, so its number is left out of the file.
                        for (int intTrackPos = 1; intTrackPos < objCuesheet.getTrackCount() + 1; intTrackPos++)
                        {
                            double dblMilliseconds = 0;
                            double dblSeconds = 0;
                            double dblMinutes = 0;
                            string strCuesheetMinutes = "";
                            string strCuesheetSeconds = "";
                            string strCuesheetFrames = "";
                            TimeSpan tsmpTimeStamp;
                            // getTrackAtPosition is called repeatedly below; the result is not
                            // cached.
                            if (objCuesheet.getTrackAtPosition(intTrackPos) != null)
                            {
                                //add track header
                                string strCuesheetTrack = "\tTRACK "; 
                                // Track numbers below 10 get a leading zero, e.g. 3 becomes "TRACK
                                // 03 AUDIO", matching the two-digit form Load parses.
                                if (intTrackPos < 10)
                                {
                                    strCuesheetTrack += ("0" + intTrackPos);
                                } else
                                {
                                    strCuesheetTrack += intTrackPos;
                                }
                                strCuesheetTrack += " AUDIO";
                                twCuesheetWriter.WriteLine(strCuesheetTrack);
                                twCuesheetWriter.WriteLine("\t\t" + "TITLE " + "\"" + objCuesheet.getTrackAtPosition(intTrackPos).Title + "\"");
                                twCuesheetWriter.WriteLine("\t\t" + "PERFORMER " + "\"" + objCuesheet.getTrackAtPosition(intTrackPos).Artist + "\"");
                                // ISRC and FLAGS lines are written only when non-empty.
                                if (objCuesheet.getTrackAtPosition(intTrackPos).ISRC != "")
                                    twCuesheetWriter.WriteLine("\t\t" + "ISRC " + "\"" + objCuesheet.getTrackAtPosition(intTrackPos).ISRC + "\"");
                                if (objCuesheet.getTrackAtPosition(intTrackPos).Flags != "")
                                    twCuesheetWriter.WriteLine("\t\t" + "FLAGS " + objCuesheet.getTrackAtPosition(intTrackPos).Flags);
                                // A zero pregap writes no PREGAP line, and Load then leaves the
                                // pregap at TimeSpan.Zero.
                                if (!objCuesheet.getTrackAtPosition(intTrackPos).Pregap.Equals(TimeSpan.Zero))
                                {
                                    dblMilliseconds = objCuesheet.getTrackAtPosition(intTrackPos).Pregap.TotalMilliseconds;
                                    dblSeconds = 0;
                                    dblMinutes = 0;
                                    if (dblMilliseconds >= 60000)
                                    {
                                        // The cast applies to the milliseconds before dividing, so
                                        // this is integer division, e.g. 125000 ms gives 2
                                        // minutes.
                                        dblMinutes = (int)dblMilliseconds / (60 * 1000);
                                    }
                                    // Remaining whole seconds within the minute, e.g. 125000 %
                                    // 60000 = 5000, giving 5.
                                    dblSeconds = (int)(dblMilliseconds % (60 * 1000)) / 1000;
                                    dblMilliseconds = dblMilliseconds % 1000;
                                    strCuesheetMinutes = (dblMinutes.ToString().Length == 1 ? "0" + dblMinutes : dblMinutes + "");
                                    strCuesheetSeconds = (dblSeconds.ToString().Length == 1 ? "0" + dblSeconds : dblSeconds + "");
                                    // Leftover milliseconds become CD frames at 75 per second,
                                    // truncated, e.g. 500 ms gives 37.5, written as "37". Values
                                    // below 10 are padded to two digits.
                                    strCuesheetFrames = ((int)(dblMilliseconds * 75 / 1000)).ToString().Length == 1 ? "0" + ((int)(dblMilliseconds * 75 / 1000)) : "" + ((int)(dblMilliseconds * 75 / 1000));
                                    twCuesheetWriter.WriteLine("\t\tPREGAP " + strCuesheetMinutes + ":" + strCuesheetSeconds + ":" + strCuesheetFrames);
                                }
                                // The track's begin time becomes INDEX 01. The same split into
                                // minutes, seconds and frames is repeated here.
                                tsmpTimeStamp = objCuesheet.getTrackAtPosition(intTrackPos).getTsBegin();
                                dblMilliseconds = tsmpTimeStamp.TotalMilliseconds;
                                dblSeconds = 0;
                                dblMinutes = 0;
                                // Under one second, minutes and seconds stay 0 and only frames are
                                // set. Example: 1500 ms gives 0, 1 and 37 frames, written
                                // "00:01:37".
                                if (dblMilliseconds >= 1000)
                                {
                                    if (dblMilliseconds >= 60000)
                                    {
                                        dblMinutes = (int)dblMilliseconds / (60 * 1000);
                                    }
                                    dblSeconds = (int)(dblMilliseconds % (60 * 1000)) / 1000;
                                }
                                dblMilliseconds = dblMilliseconds % 1000;
                                // Minutes are padded only to two digits, so 100 minutes or more
                                // writes three digits.
                                strCuesheetMinutes = (dblMinutes.ToString().Length == 1 ? "0" + dblMinutes : dblMinutes + "");
                                strCuesheetSeconds = (dblSeconds.ToString().Length == 1 ? "0" + dblSeconds : dblSeconds + "");
                                strCuesheetFrames = ((int)(dblMilliseconds * 75 / 1000)).ToString().Length == 1 ? "0" + ((int)(dblMilliseconds * 75 / 1000)) : "" + ((int)(dblMilliseconds * 75 / 1000));
                                twCuesheetWriter.WriteLine("\t\tINDEX 01 " + strCuesheetMinutes + ":" + strCuesheetSeconds + ":" + strCuesheetFrames);
                            }
                        }
                        // Closing the writer flushes the buffered UTF-8 text. The finally block
                        // closes the underlying stream again.
                        twCuesheetWriter.Close();
                        bRV = true;
                    }
                    else
                        Program.getInstance().getObjMainWindow().displayInvalidInputMessage(Mono.Unix.Catalog.GetString("error no audiofile set"));
                }
            } catch (Exception e)
            {
                bRV = false;
                // Failures are logged, not rethrown; callers learn of them only from the false
                // return.
                log.error(e.ToString());
            } finally
            {
                if (fsSaveCuesheet != null)
                    fsSaveCuesheet.Close();
            }
            return bRV;
        }


        /// <summary>
        /// Loads a cuesheet file from a given location.
        /// </summary>
        /// <param name="_strFilePath">The path of the file to load.</param>
        /// <param name="_pObject">The referenz to the Program class object controlling this application.</param>
        /// <returns>The cuesheet loaded from the file.</returns>
        public static Cuesheet Load(string _strFilePath, Program _pObject)
        {
            // Stays null, and is returned as null, unless the path and program are non-null and
            // the extension is exactly ".cue".
            Cuesheet Cuesheet = null;
            log.debug("Load of Cuesheetfile called with " + _strFilePath + " and " + _pObject);
            if (_strFilePath != null && _pObject != null && System.IO.Path.GetExtension(_strFilePath) == CONST_STR_CUESHEET_EXTENSION)
            {
                log.debug("Trying to load cuesheet...");
                //if valid cuesheet file
                string[] strlCuesheetInput = File.ReadAllLines(_strFilePath);
                //load cuesheet header
                string strPerformer = "";
                string strTitle = "";
                string strAudioFile = "";
                string strCatalog = "";
                string strCdTextFilename = "";
                // Defaults to the line count so the track loop runs zero times when the file has
                // no TRACK line.
                int intFirstTrackLine = strlCuesheetInput.Length;

                for (int intLineNo = 0; intLineNo < strlCuesheetInput.Length; intLineNo++)
                {
                    //read cuesheet data
                    if (strlCuesheetInput[intLineNo].Contains("PERFORMER"))
                    {
                        // Matching uses Contains on the whole line, so a keyword anywhere in it
                        // counts. Quotes are stripped, leaving the bare value.
                        strPerformer = strlCuesheetInput[intLineNo].Replace("PERFORMER ", "").Replace("\"", "");
                    }
                    if (strlCuesheetInput[intLineNo].Contains("TITLE"))
                    {
                        strTitle = strlCuesheetInput[intLineNo].Replace("TITLE ", "").Replace("\"", "");
                    }
                    if (strlCuesheetInput[intLineNo].Contains("CATALOG"))
                    {
                        strCatalog = strlCuesheetInput[intLineNo].Replace("CATALOG", "").Trim();
                    }
                    if (strlCuesheetInput[intLineNo].Contains("CDTEXTFILE"))
                    {
                        strCdTextFilename = strlCuesheetInput[intLineNo].Replace("CDTEXTFILE", "");
                        // Example: the line CDTEXTFILE "x.cdt" becomes ' "x.cdt"'; the start is 2,
                        // the length 7 - 2 = 5, giving x.cdt.
                        strCdTextFilename = strCdTextFilename.Substring(strCdTextFilename.IndexOf('\"') + 1, strCdTextFilename.LastIndexOf('\"')-2);
                    }
                    if (strlCuesheetInput[intLineNo].Contains("FILE") && !strlCuesheetInput[intLineNo].Contains("CDTEXTFILE"))
                    {
                        strAudioFile = (strlCuesheetInput[intLineNo]).Replace("FILE ", "");
                        // Example: FILE "song.wav" WAVE becomes '"song.wav" WAVE'; the start is 1,
                        // the length 9 - 1 = 8, giving song.wav.
                        strAudioFile = strAudioFile.Substring(strAudioFile.IndexOf('\"') + 1, strAudioFile.LastIndexOf('\"') - 1);
                    }
                    if (strlCuesheetInput[intLineNo].Contains("TRACK"))
                    {
                        intFirstTrackLine = intLineNo;
                        // Sets the loop index to the end so the header scan stops at the first
                        // TRACK line, which the track loop starts from.
                        intLineNo = strlCuesheetInput.Length;
                    }
                }
                //turn audio file path and cd text file path from relative into absolute
                if (Path.GetFullPath(strAudioFile) != strAudioFile)
                    strAudioFile = Path.GetDirectoryName(_strFilePath) + Path.DirectorySeparatorChar + strAudioFile;
                // A path that GetFullPath leaves unchanged is treated as absolute. Otherwise, e.g.
                // song.wav with a cue file in /music, it becomes /music/song.wav.
                if (strCdTextFilename != "" && Path.GetFullPath(strCdTextFilename) != strCdTextFilename)
                    strCdTextFilename = Path.GetDirectoryName(_strFilePath) + Path.DirectorySeparatorChar + strCdTextFilename;


                Cuesheet = new Cuesheet();
                Cuesheet.setStrCDArtist(strPerformer);
                Cuesheet.setStrCDTitle(strTitle);
                Cuesheet.Audiofile = new Audiofile(strAudioFile);
                Cuesheet.CatalogUPC_EAN = strCatalog;
                Cuesheet.CDTextfile = strCdTextFilename;

                //load track data
                int intTrackIdx = -1;
                string strArtist = "";
                string strTitle2 = "";
                string strIndex = "";
                string strIsrc = "";
                TimeSpan tsPregap = TimeSpan.Zero;
                TimeSpan tsIndex = TimeSpan.Zero;
                string strFlags = "";
                Track track;
                string strTmp;
                for (int intLineNo = intFirstTrackLine; intLineNo < strlCuesheetInput.Length; intLineNo++)
                {
                    if (strlCuesheetInput[intLineNo].Contains("TRACK"))
                    {
                        // Example: "\tTRACK 01 AUDIO" leaves "\t01", which int.Parse accepts
                        // because leading white space is allowed.
                        intTrackIdx = int.Parse(strlCuesheetInput[intLineNo].Replace("TRACK ", "").Replace(" AUDIO", ""));
                    }
                    if (strlCuesheetInput[intLineNo].Contains("PERFORMER"))
                    {
                        // Taking the substring from the keyword drops the indentation before the
                        // value is stripped of quotes.
                        strArtist = strlCuesheetInput[intLineNo].Substring(strlCuesheetInput[intLineNo].IndexOf("PERFORMER")).Replace("PERFORMER ", "").Replace("\"", "");
                    }
                    if (strlCuesheetInput[intLineNo].Contains("TITLE"))
                    {
                        strTitle2 = strlCuesheetInput[intLineNo].Substring(strlCuesheetInput[intLineNo].IndexOf("TITLE")).Replace("TITLE ", "").Replace("\"", "");
                    }
                    if (strlCuesheetInput[intLineNo].Contains("ISRC"))
                    {
                        strIsrc = strlCuesheetInput[intLineNo].Substring(strlCuesheetInput[intLineNo].IndexOf("ISRC")).Replace("ISRC", "").Replace("\"", "").Trim();
                    }
                    if (strlCuesheetInput[intLineNo].Contains("PREGAP"))
                    {
                        strTmp = strlCuesheetInput[intLineNo].Substring(strlCuesheetInput[intLineNo].IndexOf("PREGAP")).Replace("PREGAP ", "");
                        tsPregap = TimeSpan.FromMinutes(double.Parse(strTmp.Substring(0, strTmp.IndexOf(':'))));
                        tsPregap += TimeSpan.FromSeconds(double.Parse(strTmp.Substring(strTmp.IndexOf(':') + 1, 2)));
                        // Frames become ticks with ceiling division: (frames × TicksPerSecond +
                        // 74) / 75. Example: 37 frames gives 4933334 ticks, about 493 ms, which
                        // saveToDisk writes back as 37 frames.
                        tsPregap += TimeSpan.FromTicks((long.Parse(strTmp.Substring(strTmp.LastIndexOf(':') + 1, 2)) * TimeSpan.TicksPerSecond + 74) / 75);
                    }
                    if (strlCuesheetInput[intLineNo].Contains("FLAGS"))
                    {
                        strFlags = strlCuesheetInput[intLineNo].Substring(strlCuesheetInput[intLineNo].IndexOf("FLAGS")).Replace("FLAGS ", "");
                    }
                    if (strlCuesheetInput[intLineNo].Contains("INDEX 01"))
                    {
                        strIndex = strlCuesheetInput[intLineNo].Substring(strlCuesheetInput[intLineNo].IndexOf("INDEX 01")).Replace("INDEX 01 ", "");
                        // Expects mm:ss:ff with two-digit seconds and frames after the colons. The
                        // minutes may have any number of digits.
                        tsIndex = TimeSpan.FromMinutes(double.Parse(strIndex.Substring(0, strIndex.IndexOf(':'))));
                        tsIndex += TimeSpan.FromSeconds(double.Parse(strIndex.Substring(strIndex.IndexOf(':') + 1, 2)));
                        tsIndex += TimeSpan.FromTicks((long.Parse(strIndex.Substring(strIndex.LastIndexOf(':') + 1, 2)) * TimeSpan.TicksPerSecond + 74) / 75);
                        // The INDEX 01 of this track also ends the track at position one lower, so
                        // each earlier track's end is this track's start.
                        if ((Cuesheet.getTrackCount() > 0) && (intTrackIdx >=0)) 
                        {
                            track = Cuesheet.getTrackAtPosition(intTrackIdx - 1);
                            track.setTsEnd(tsIndex);
                        }
                    }
                    //if all track data loaded
                    if (intTrackIdx >= 0 && strArtist != "" && strTitle2 != "" && strIndex != "")
                    {
                        track = new Track(Cuesheet);
                        track.setIntPosition(intTrackIdx);
                        track.Artist = strArtist;
                        track.Title = strTitle2;
                        track.setTsBegin(tsIndex);
                        track.ISRC = strIsrc;
                        track.Pregap = tsPregap;
                        //set audio flags
                        if (strFlags.Contains("4CH"))
                            track.Flag4CH = true;
                        if (strFlags.Contains("DCP"))
                            track.FlagDCP = true;
                        if (strFlags.Contains("PRE"))
                            track.FlagPRE = true;
                        if (strFlags.Contains("SCMS"))
                            track.FlagSCMS = true;

                        //add track to cuesheet
                        Cuesheet.addTrack(track);
                        //reset input variables
                        intTrackIdx = -1;
                        strArtist = "";
                        strTitle2 = "";
                        strIndex = "";
                        strIsrc = "";
                        strFlags = "";
                        tsIndex = TimeSpan.Zero;
                        tsPregap = TimeSpan.Zero;
                    }
                }
            }
            return Cuesheet;
        }
    }
}
