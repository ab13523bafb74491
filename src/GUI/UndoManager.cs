/*
 * Keeps one shared undo and redo history for edits to a cuesheet or to one of its tracks.
 * traceEdit records the current values of a Cuesheet or Track in a Hashtable snapshot and pushes
 * it onto the undo stack. It then drops any redo history, refreshes the main window's undo/redo
 * state and autosaves a project file that has a path. undoEdit and redoEdit each pop a snapshot
 * from one stack, record the object's present values into a fresh snapshot, write the popped
 * values back and push the fresh snapshot onto the other stack. They then reload the main window
 * with its change recognitions switched off. An empty stack is kept as null.
 */
using System;
using System.Collections;
using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.GUI
{
	public class UndoManager
	{
        #region constants
        /// <summary>
        /// Keys of the snapshot Hashtables built by traceEdit, undoEdit and redoEdit. Which keys
        /// are filled depends on whether the snapshot's object is a Cuesheet or a Track. POSITION
        /// holds an int[] for a Cuesheet but a single int for a Track, so the casts on restore must
        /// match the object kind.
        /// </summary>
        private const string CONST_STR_OBJECT = "object";
        private const string CONST_STR_CDARTIST = "CDARTIST";
        private const string CONST_STR_CDTITLE = "CDTITLE";
        private const string CONST_STR_CATALOG = "CATALOG";
        private const string CONST_STR_CDTEXTFILE = "CDTEXTFILE";
        private const string CONST_STR_AUDIOFILE = "AUDIOFILE";
        private const string CONST_STR_TRACKS = "TRACKS";
        private const string CONST_STR_POSITION = "POSITION";
        private const string CONST_STR_ARTIST = "ARTIST";
        private const string CONST_STR_TITLE = "TITLE";
        private const string CONST_STR_BEGIN = "BEGIN";
        private const string CONST_STR_END = "END";
        private const string CONST_STR_PREGAP = "PREGAP";
        private const string CONST_STR_FLAG4CH = "4CH";
        private const string CONST_STR_FLAGDCP = "DCP";
        private const string CONST_STR_FLAGPRE = "PRE";
        private const string CONST_STR_FLAGSCMS = "SCMS";
        #endregion

        #region logging support
        private static Logfile log = Logfile.getLogfile(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// The single instance, created lazily by getInstance; with the constructor private, every
        /// caller shares this one history.
        /// </summary>
        private static UndoManager umInstance;
        /// <summary>
        /// Window told to refresh its undo and redo controls and reloaded after undo or redo; while
        /// it is null, all of those UI updates are skipped.
        /// </summary>
        private MainWindow mwMain;
        /// <summary>
        /// Snapshots to apply on undo, newest on top. Null stands for empty: traceEdit and redoEdit
        /// create the stack on demand, and undoEdit and deleteLastTraceEdit set it back to null
        /// once the last entry is popped.
        /// </summary>
        private Stack sUndo;
        /// <summary>
        /// Snapshots to apply on redo, filled only by undoEdit; traceEdit sets it to null, so any
        /// new traced edit ends the chance to redo.
        /// </summary>
        private Stack sRedo;

        private UndoManager()
		{
		}

        /// <summary>
        /// Returns the shared instance, creating it on the first call only.
        /// </summary>
        public static UndoManager getInstance()
        {
            log.debug("getInstance of UndoManager called");
            if (umInstance == null)
            {
                umInstance = new UndoManager();
            }

            return umInstance;
        }

        public void setMainWindow(MainWindow _mwMain)
        {
            log.debug("setMainWindow of UndoManager called with " + _mwMain);
            // A null argument is ignored, so a window that was already set is kept.
            if (_mwMain != null)
            {
                this.mwMain = _mwMain;
            }
        }

        /// <summary>
        /// Records the values a Cuesheet or Track holds at this moment so undoEdit can write them
        /// back. An object of any other type is stored with only its object key, and undoing it
        /// restores nothing.
        /// </summary>
        public void traceEdit(object _objToEdit)
        {
            log.debug("traceEdit of UndoManager called with " + _objToEdit);
            if (this.sUndo == null)
            {
                this.sUndo = new Stack();
            }

            // After this, isRedoAvailable returns false until the next undoEdit.
            this.sRedo = null;
            
            Hashtable hEditState = new Hashtable();
            hEditState[CONST_STR_OBJECT] = _objToEdit;
            if (_objToEdit is Cuesheet)
            {
                Cuesheet cs = (Cuesheet)_objToEdit;
                // Sized from the track count at this moment; with zero tracks the array stays
                // empty, and restoring it leaves the cuesheet without tracks.
                Track[] trInArray = new Track[cs.getTrackCount()];

                hEditState[CONST_STR_CDARTIST] = cs.getStrCDArtist();
                hEditState[CONST_STR_CDTITLE] = cs.getStrCDTitle();
                hEditState[CONST_STR_CATALOG] = cs.CatalogUPC_EAN;
                hEditState[CONST_STR_CDTEXTFILE] = cs.CDTextfile;

                if (cs.getTrackCount() > 0)
                {
                    for (int i = 0; i < cs.getTrackCount(); i++)
                    {
                        trInArray[i] = cs.getTrackAtArrayPosition(i);
                    }
                }

                hEditState[CONST_STR_TRACKS] = trInArray;
                // Tracks and positions are kept as parallel arrays: on restore the track at index
                // i gets the position at index i. For tracks A and B with positions {1, 2}, A is
                // set back to 1 and B to 2. This relies on both arrays having the same order and
                // length. The tracks' own fields such as artist or times are not recorded in a
                // cuesheet snapshot.
                hEditState[CONST_STR_POSITION] = cs.getUsedPositions();

                if (cs.Audiofile != null)
                {
                    // Only the path is kept; on restore it is compared with the current audio
                    // file's path to decide whether a new Audiofile is built.
                    hEditState[CONST_STR_AUDIOFILE] = cs.Audiofile.FilePath;
                }
                else
                {
                    hEditState[CONST_STR_AUDIOFILE] = null;
                }
            }

            if (_objToEdit is Track)
            {
                Track tr = (Track)_objToEdit;

                // A track snapshot records its position as a single int, its artist and title, its
                // begin, end and pregap times and its four flags.
                hEditState[CONST_STR_POSITION] = tr.getIntPosition();
                hEditState[CONST_STR_ARTIST] = tr.Artist;
                hEditState[CONST_STR_TITLE] = tr.Title;
                hEditState[CONST_STR_BEGIN] = tr.getTsBegin();
                hEditState[CONST_STR_END] = tr.getTsEnd();
                hEditState[CONST_STR_PREGAP] = tr.Pregap;
                hEditState[CONST_STR_FLAG4CH] = tr.Flag4CH;
                hEditState[CONST_STR_FLAGDCP] = tr.FlagDCP;
                hEditState[CONST_STR_FLAGPRE] = tr.FlagPRE;
                hEditState[CONST_STR_FLAGSCMS] = tr.FlagSCMS;
            }

            this.sUndo.Push(hEditState);

            if (this.mwMain != null)
            {
                this.mwMain.checkUndoRedoAvailable();
            }

            // The project file is saved on each traced edit only when it exists and its path is
            // not null.
            if (Program.getInstance().getObjProjectfile() != null && Program.getInstance().getObjProjectfile().getStrFilePath(false) != null)
            {
                Program.getInstance().getObjProjectfile().Save(true);
            }
        }

        /// <summary>
        /// Throws away the newest snapshot without writing any of its values back.
        /// </summary>
        public void deleteLastTraceEdit()
        {
            log.debug("deleteLastTraceEdit of UndoManager called");
            if (this.sUndo != null)
            {
                this.sUndo.Pop();
            }

            // Setting the stack to null once it is empty keeps the null-means-empty rule that
            // undoEdit and isUndoAvailable depend on.
            if (this.sUndo.Count == 0)
            {
                this.sUndo = null;
            }

            if (this.mwMain != null)
            {
                this.mwMain.checkUndoRedoAvailable();
            }
        }

        /// <summary>
        /// Does nothing when there is no undo history. Otherwise it records the current values for
        /// redo before it writes the popped snapshot back. In the reverse order, the redo stack
        /// would receive the restored values rather than the ones being undone.
        /// </summary>
        public void undoEdit()
        {
            log.debug("undoEdit of UndoManager called");
            if (this.sUndo != null)
            {
                Hashtable hEditState = new Hashtable();
                Hashtable hOldEditState = (Hashtable)this.sUndo.Pop();
                log.info("hEditState[object] = " + hOldEditState[CONST_STR_OBJECT]);

                if (this.sRedo == null)
                {
                    this.sRedo = new Stack();
                }

                hEditState[CONST_STR_OBJECT] = hOldEditState[CONST_STR_OBJECT];

                if (hOldEditState[CONST_STR_OBJECT] is Cuesheet)
                {
                    Cuesheet cs = (Cuesheet)hOldEditState[CONST_STR_OBJECT];
                    // Captures the cuesheet as it is now, in the same shape traceEdit uses, so
                    // redoEdit can apply this snapshot with the same code.
                    Track[] trInArray = new Track[cs.getTrackCount()];

                    hEditState[CONST_STR_CDARTIST] = cs.getStrCDArtist();
                    hEditState[CONST_STR_CDTITLE] = cs.getStrCDTitle();
                    hEditState[CONST_STR_CATALOG] = cs.CatalogUPC_EAN;
                    hEditState[CONST_STR_CDTEXTFILE] = cs.CDTextfile;

                    if (cs.getTrackCount() > 0)
                    {
                        for (int i = 0; i < cs.getTrackCount(); i++)
                        {
                            trInArray[i] = cs.getTrackAtArrayPosition(i);
                        }
                    }

                    hEditState[CONST_STR_TRACKS] = trInArray;
                    hEditState[CONST_STR_POSITION] = cs.getUsedPositions();

                    if (cs.Audiofile != null)
                    {
                        hEditState[CONST_STR_AUDIOFILE] = cs.Audiofile.FilePath;
                    }
                    else
                    {
                        hEditState[CONST_STR_AUDIOFILE] = null;
                    }
                }

                if (hOldEditState[CONST_STR_OBJECT] is Cuesheet)
                {
                    Cuesheet cs = (Cuesheet)hOldEditState[CONST_STR_OBJECT];
                    cs.setStrCDArtist((string)hOldEditState[CONST_STR_CDARTIST]);
                    cs.setStrCDTitle((string)hOldEditState[CONST_STR_CDTITLE]);
                    cs.CatalogUPC_EAN = (string)hOldEditState[CONST_STR_CATALOG];
                    cs.CDTextfile = (string)hOldEditState[CONST_STR_CDTEXTFILE];
                    // The track list is cleared and rebuilt from the recorded tracks, each given
                    // its recorded position before addTrack is called.
                    cs.removeAllTracks();

                    Track[] trInNewArray = (Track[])hOldEditState[CONST_STR_TRACKS];

                    if (trInNewArray != null)
                    {
                        for (int i = 0; i < trInNewArray.Length; i++)
                        {
                            trInNewArray[i].setIntPosition(((int[])hOldEditState[CONST_STR_POSITION])[i]);
                            cs.addTrack(trInNewArray[i]);
                        }
                    }

                    // An empty or missing path clears the audio file. A recorded path equal to the
                    // current file's path keeps the existing Audiofile, so nothing is reloaded.
                    // Any other path gets a new Audiofile.
                    if (String.IsNullOrEmpty((string)hOldEditState[CONST_STR_AUDIOFILE]))
                    {
                        cs.Audiofile = null;
                    }
                    else
                    {
                        if (cs.Audiofile == null || (string)hOldEditState[CONST_STR_AUDIOFILE] != cs.Audiofile.FilePath)
                        {
                            cs.Audiofile = new Audiofile((string)hOldEditState[CONST_STR_AUDIOFILE]);
                        }
                    }
                }


                if (hOldEditState[CONST_STR_OBJECT] is Track)
                {
                    Track tr = (Track)hOldEditState[CONST_STR_OBJECT];

                    // Present track values, recorded for redo under the same keys as traceEdit's
                    // track snapshot.
                    hEditState[CONST_STR_POSITION] = tr.getIntPosition();
                    hEditState[CONST_STR_ARTIST] = tr.Artist;
                    hEditState[CONST_STR_TITLE] = tr.Title;
                    hEditState[CONST_STR_BEGIN] = tr.getTsBegin();
                    hEditState[CONST_STR_END] = tr.getTsEnd();
                    hEditState[CONST_STR_PREGAP] = tr.Pregap;
                    hEditState[CONST_STR_FLAG4CH] = tr.Flag4CH;
                    hEditState[CONST_STR_FLAGDCP] = tr.FlagDCP;
                    hEditState[CONST_STR_FLAGPRE] = tr.FlagPRE;
                    hEditState[CONST_STR_FLAGSCMS] = tr.FlagSCMS;
                }// if (hOldEditState[CONST_STR_OBJECT] is Track)

                if (hOldEditState[CONST_STR_OBJECT] is Track)
                {
                    Track tr = (Track)hOldEditState[CONST_STR_OBJECT];
                    tr.setIntPosition((int)hOldEditState[CONST_STR_POSITION]);
                    tr.Artist = (string)hOldEditState[CONST_STR_ARTIST];
                    tr.Title = (string)hOldEditState[CONST_STR_TITLE];
                    tr.setTsBegin((TimeSpan)hOldEditState[CONST_STR_BEGIN]);
                    tr.setTsEnd((TimeSpan)hOldEditState[CONST_STR_END]);
                    tr.Pregap = (TimeSpan)hOldEditState[CONST_STR_PREGAP];
                    tr.Flag4CH = (bool)hOldEditState[CONST_STR_FLAG4CH];
                    tr.FlagDCP = (bool)hOldEditState[CONST_STR_FLAGDCP];
                    tr.FlagPRE = (bool)hOldEditState[CONST_STR_FLAGPRE];
                    tr.FlagSCMS = (bool)hOldEditState[CONST_STR_FLAGSCMS];

                    // Runs only after every field has been written, so checkCuesheet sees the
                    // fully restored track rather than a half-restored one.
                    tr.getObjCuesheet().checkCuesheet();
                }

                // The redo stack receives the values the object had just before this undo.
                this.sRedo.Push(hEditState);

                // An emptied undo stack goes back to null, so isUndoAvailable reports false.
                if (this.sUndo.Count == 0)
                {
                    this.sUndo = null;
                }

                if (this.mwMain != null)
                {
                    // Every recognition is switched back on only after readCuesheetObject returns.
                    // If the reload traced edits, traceEdit would push new snapshots and set the
                    // redo stack just filled by this undo to null.
                    log.info("mwMain != null, so deactive all recognitions");
                    // deactivate change recognitions, so that readCuesheetObject won't trace edit
                    mwMain.activateChangeRecognitionOfAudioFile(false);
                    mwMain.activateChangeRecognitionOfTitle(false);
                    mwMain.activateChangeRecognitionOfArtist(false);
                    mwMain.activateChangeRecognitionOfCatalog(false);
                    mwMain.activateChangeRecognitionOfCDTextfile(false);
                    mwMain.readCuesheetObject();

                    log.info("readout of cuesheet was called, so activate all recognitions again");
                    // activate all change recognitions again
                    mwMain.activateChangeRecognitionOfArtist(true);
                    mwMain.activateChangeRecognitionOfAudioFile(true);
                    mwMain.activateChangeRecognitionOfTitle(true);
                    mwMain.activateChangeRecognitionOfCatalog(true);
                    mwMain.activateChangeRecognitionOfCDTextfile(true);

                    // Called last, once both stacks are final, so the window's undo and redo
                    // controls match them.
                    this.mwMain.checkUndoRedoAvailable();
                }
            }
        }

        /// <summary>
        /// Mirror image of undoEdit: it pops from the redo stack, records the current values for
        /// undo and writes the popped values back. Unlike traceEdit, it pushes onto the undo stack
        /// without touching the remaining redo history. After three undos, three redos therefore
        /// step forward again in turn.
        /// </summary>
        public void redoEdit()
        {
            log.debug("redoEdit of UndoManager called");
            if (this.sRedo != null)
            {
                Hashtable hEditState = new Hashtable();
                Hashtable hOldEditState = (Hashtable)this.sRedo.Pop();
                log.info("hEditState[object] = " + hOldEditState[CONST_STR_OBJECT]);

                hEditState[CONST_STR_OBJECT] = hOldEditState[CONST_STR_OBJECT];

                if (hOldEditState[CONST_STR_OBJECT] is Cuesheet)
                {
                    Cuesheet cs = (Cuesheet)hOldEditState[CONST_STR_OBJECT];
                    Track[] trInArray = new Track[cs.getTrackCount()];

                    hEditState[CONST_STR_CDARTIST] = cs.getStrCDArtist();
                    hEditState[CONST_STR_CDTITLE] = cs.getStrCDTitle();
                    hEditState[CONST_STR_CATALOG] = cs.CatalogUPC_EAN;
                    hEditState[CONST_STR_CDTEXTFILE] = cs.CDTextfile;

                    if (cs.getTrackCount() > 0)
                    {
                        for (int i = 0; i < cs.getTrackCount(); i++)
                        {
                            trInArray[i] = cs.getTrackAtArrayPosition(i);
                        }
                    }

                    hEditState[CONST_STR_TRACKS] = trInArray;
                    hEditState[CONST_STR_POSITION] = cs.getUsedPositions();

                    // As in traceEdit, a missing audio file is recorded as a null path.
                    hEditState[CONST_STR_AUDIOFILE] = cs.Audiofile == null ? null : cs.Audiofile.FilePath;

                }// if (hOldEditState[CONST_STR_OBJECT] is Cuesheet)

                if (hOldEditState[CONST_STR_OBJECT] is Cuesheet)
                {
                    Cuesheet cs = (Cuesheet)hOldEditState[CONST_STR_OBJECT];
                    cs.setStrCDArtist((string)hOldEditState[CONST_STR_CDARTIST]);
                    cs.setStrCDTitle((string)hOldEditState[CONST_STR_CDTITLE]);
                    cs.CatalogUPC_EAN = (string)hOldEditState[CONST_STR_CATALOG];
                    cs.CDTextfile = (string)hOldEditState[CONST_STR_CDTEXTFILE];
                    cs.removeAllTracks();

                    Track[] trInNewArray = (Track[])hOldEditState[CONST_STR_TRACKS];
                    // Each recorded track gets its recorded position before it is added back, as
                    // in undoEdit.
                    for (int i = 0; i < trInNewArray.Length; i++)
                    {
                        trInNewArray[i].setIntPosition(((int[])hOldEditState[CONST_STR_POSITION])[i]);
                        cs.addTrack(trInNewArray[i]);
                    }

                    if (String.IsNullOrEmpty((string)hOldEditState[CONST_STR_AUDIOFILE]))
                    {
                        cs.Audiofile = null;
                    }
                    else if (cs.Audiofile == null || (string)hOldEditState[CONST_STR_AUDIOFILE] != cs.Audiofile.FilePath)
                    {
                        cs.Audiofile = new Audiofile((string)hOldEditState[CONST_STR_AUDIOFILE]);
                    }

                }//if (hOldEditState[CONST_STR_OBJECT] is Cuesheet)


                if (hOldEditState[CONST_STR_OBJECT] is Track)
                {
                    Track tr = (Track)hOldEditState[CONST_STR_OBJECT];

                    hEditState[CONST_STR_POSITION] = tr.getIntPosition();
                    hEditState[CONST_STR_ARTIST] = tr.Artist;
                    hEditState[CONST_STR_TITLE] = tr.Title;
                    hEditState[CONST_STR_BEGIN] = tr.getTsBegin();
                    hEditState[CONST_STR_END] = tr.getTsEnd();
                    hEditState[CONST_STR_PREGAP] = tr.Pregap;
                    hEditState[CONST_STR_FLAG4CH] = tr.Flag4CH;
                    hEditState[CONST_STR_FLAGDCP] = tr.FlagDCP;
                    hEditState[CONST_STR_FLAGPRE] = tr.FlagPRE;
                    hEditState[CONST_STR_FLAGSCMS] = tr.FlagSCMS;
                }// if (hOldEditState[CONST_STR_OBJECT] is Track)

                if (hOldEditState[CONST_STR_OBJECT] is Track)
                {
                    Track tr = (Track)hOldEditState[CONST_STR_OBJECT];
                    tr.setIntPosition((int)hOldEditState[CONST_STR_POSITION]);
                    tr.Artist = (string)hOldEditState[CONST_STR_ARTIST];
                    tr.Title = (string)hOldEditState[CONST_STR_TITLE];
                    tr.setTsBegin((TimeSpan)hOldEditState[CONST_STR_BEGIN]);
                    tr.setTsEnd((TimeSpan)hOldEditState[CONST_STR_END]);
                    tr.Pregap = (TimeSpan)hOldEditState[CONST_STR_PREGAP];
                    tr.Flag4CH = (bool)hOldEditState[CONST_STR_FLAG4CH];
                    tr.FlagDCP = (bool)hOldEditState[CONST_STR_FLAGDCP];
                    tr.FlagPRE = (bool)hOldEditState[CONST_STR_FLAGPRE];
                    tr.FlagSCMS = (bool)hOldEditState[CONST_STR_FLAGSCMS];

                    tr.getObjCuesheet().checkCuesheet();
                }

                // Created on demand, since undoEdit sets the undo stack to null when it empties.
                if (this.sUndo == null)
                {
                    this.sUndo = new Stack();
                }
                this.sUndo.Push(hEditState);

                // Once the last redo snapshot is used, the stack goes back to null and
                // isRedoAvailable reports false.
                if (this.sRedo.Count == 0)
                {
                    this.sRedo = null;
                }

                if (this.mwMain != null)
                {
                    // deactivate change recognitions, so that readCuesheetObject won't trace edit
                    mwMain.activateChangeRecognitionOfAudioFile(false);
                    mwMain.activateChangeRecognitionOfTitle(false);
                    mwMain.activateChangeRecognitionOfArtist(false);
                    mwMain.activateChangeRecognitionOfCatalog(false);
                    mwMain.activateChangeRecognitionOfCDTextfile(false);
                    mwMain.readCuesheetObject();

                    log.info("readout of cuesheet was called, so activate all recognitions again");
                    // activate all change recognitions again
                    mwMain.activateChangeRecognitionOfArtist(true);
                    mwMain.activateChangeRecognitionOfAudioFile(true);
                    mwMain.activateChangeRecognitionOfTitle(true);
                    mwMain.activateChangeRecognitionOfCatalog(true);
                    mwMain.activateChangeRecognitionOfCDTextfile(true);

                    this.mwMain.checkUndoRedoAvailable();
                }
            }
        }

        /// <summary>
        /// True only when the undo stack exists and holds at least one snapshot; null counts as
        /// empty.
        /// </summary>
        public bool isUndoAvailable()
        {
            log.debug("isUndoAvailable called from UndoManager");
            bool bRet = false;

            if (this.sUndo != null)
            {
                if (this.sUndo.Count > 0)
                {
                    bRet = true;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Same rule as isUndoAvailable, applied to the redo stack.
        /// </summary>
        public bool isRedoAvailable()
        {
            log.debug("isRedoAvailable called from UndoManager");
            bool bRet = false;

            if (this.sRedo != null)
            {
                if (this.sRedo.Count > 0)
                {
                    bRet = true;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Drops both histories at once. Unlike the other methods it does not call
        /// checkUndoRedoAvailable, so the window's controls refresh only when the caller does that.
        /// </summary>
        public void resetUndoRedo()
        {
            log.debug("resetUndoRedo called from Undomanager");
            this.sRedo = null;
            this.sUndo = null;
        }
	}
}
