using System;
using System.IO;
using System.Reflection;
using Gtk;
using Gdk;
using Mono.Unix;

using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.CuesheetLogic {
	/// <summary>
	/// <para>
	/// 	The cuesheet object is the main object of the whole project.
	/// 	A cuesheet consists of one audiofile and muliple tracks (instances of Track).
	/// </para>
	/// <para>
	/// 	tracks => contains all tracks as a sorted array
	/// </para>
	/// </summary>
	[Serializable]
	public class Cuesheet {
		/// <summary>
		/// Static, so it is not part of the serialized project file.
		/// </summary>
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		private Track[] arrObjTrack;
		private Cuesheetfile objCuesheetfile;
		private Audiofile objAudiofile;
		private string strCDTitle;
		private string strCDArtist;
		private string strCatalog;
		private string strCDTextfile;

		/// <summary>
		/// Initializes a new instance of the <see cref="AudioCuesheetEditor.CuesheetLogic.Cuesheet"/> class.
		/// </summary>
		public Cuesheet() {
			objCuesheetfile = new Cuesheetfile(this);
			// A new cuesheet starts with no unsaved changes. The project file may not exist yet,
			// hence the check.
			if(Program.getInstance().getObjProjectfile() != null) {
				Program.getInstance().getObjProjectfile().setBSavedSinceLastChange(true);
			}
			strCDTitle = "";
			strCDArtist = "";
			strCatalog = "";
			strCDTextfile = "";
			// Also runs when the cuesheet is built from a text input file, before any tracks are
			// read.
			Program.getInstance().getAudioManager().reset();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AudioCuesheetEditor.CuesheetLogic.Cuesheet"/> class. The TextInputfile gets read out.
		/// </summary>
		/// <param name='_tiInput'>_ti input.</param>
		public Cuesheet(TextInputfile _tiInput) : this() {
			readOutTextinputfile(_tiInput);
		}
		
		/// <summary>
		/// Sets the title of the cd.
		/// </summary>
		/// <param name='_strCDTitle'>_str CD title.</param>
		public void setStrCDTitle(String _strCDTitle) {
			log.debug("setStrCDTitle called from class Cuesheet with: " + _strCDTitle);
			try {
				if(_strCDTitle != null) {
					// Marking the project changed comes before the assignment. If it throws, the
					// title keeps its old value. A null title is ignored.
					Program.getInstance().getObjProjectfile().setBSavedSinceLastChange(false);
					strCDTitle = _strCDTitle;
				}
			} catch(Exception e) {
				log.error(e.ToString());
			}
		}

		/// <summary>
		/// Gets the title of the cd.
		/// </summary>
		/// <returns>The title of the cd.</returns>
		public String getStrCDTitle() {
			return strCDTitle;
		}
		
		/// <summary>
		/// Sets the artist of the cd.
		/// </summary>
		/// <param name='_strCDArtist'>_str CD artist.</param>
		public void setStrCDArtist(String _strCDArtist) {
			try {
				if(_strCDArtist != null) {
					Program.getInstance().getObjProjectfile().setBSavedSinceLastChange(false);
					strCDArtist = _strCDArtist;
				}
			} catch(Exception e) {
				log.error(e.ToString());
			}
		}

		/// <summary>
		/// Gets the artist of the cd.
		/// </summary>
		/// <returns>The artist of the cd.</returns>
		public String getStrCDArtist() {
			return strCDArtist;
		}

		/// <summary>
		/// Gets or sets the audiofile.
		/// </summary>
		/// <value>The audiofile.</value>
		public Audiofile Audiofile {
			get {
				return objAudiofile;
			}
			set {
				if(objAudiofile != null) {
					objAudiofile.Dispose();
					objAudiofile = null;
				}
				
				// Order matters: the old file is disposed before the reset. initAudio runs only
				// once the new file is assigned, and the last track's end is taken only after
				// that, because it needs audio ready to play. Assigning null still goes through
				// these steps.
				Program.getInstance().getAudioManager().reset();

				objAudiofile = value;
				
				Program.getInstance().getAudioManager().initAudio();
				SetEndOfLastTrackToAudiofileLength();
			}
		}

		/// <summary>
		/// Adds a track.
		/// </summary>
		/// <returns><c>true</c>, if added, <c>false</c> otherwise.</returns>
		/// <param name="_objTrack">_obj track.</param>
		public bool addTrack(Track _objTrack) {
			bool bReturn = false;
			log.debug("Method addTrack from class Cuesheet called with " + _objTrack.ToString());
			try {
				if(_objTrack != null) {	
					if(_objTrack.getIntPosition() <= 0) {
						// Position 0 or below means "not set"; the track takes the first gap in
						// the used positions.
						_objTrack.setIntPosition(getLowestFreePosition());
					}
				}
				if(_objTrack != null) {
					// Let the circle from top to bottom running!
					Program.getInstance().getObjProjectfile().setBSavedSinceLastChange(false);
					if(arrObjTrack == null) {
						arrObjTrack = new Track[1];
						arrObjTrack[0] = _objTrack;
						bReturn = true;
					} else {
						int intArrayPosition = arrObjTrack.Length;
						Array.Resize(ref arrObjTrack, intArrayPosition + 1);
						
						if(Program.getInstance().getObjOption().getBAutomaticallyCalculateTimeSpans()) {
							if(_objTrack.getTsBegin() == TimeSpan.Zero) {
								if(intArrayPosition > 0) {
									// Takes the end of the last array element. After the sort in
									// checkCuesheet, that is the track with the highest position.
									// With a last end of 03:30, a zero begin becomes 03:30.
									_objTrack.setTsBegin(arrObjTrack[intArrayPosition-1].getTsEnd());
								}
							}
						}
						arrObjTrack[intArrayPosition] = _objTrack;
						bReturn = true;
					}
					checkCuesheet();
				}
			} catch(Exception e) {
				log.error(e.ToString());
				bReturn = false;
			}
			return bReturn;
		}

		public Track duplicateTrack(Track _objTrack) {
			Track trackReturn = null;
			log.debug("Method duplicateTrack from class Cuesheet called with " + _objTrack.ToString());

			try {
				// With no tracks yet, the original itself is added and null is returned.
				if(arrObjTrack == null) {
					addTrack(_objTrack);
				} else if(_objTrack != null) {
					Program.getInstance().getObjProjectfile().setBSavedSinceLastChange(false);
					trackReturn = _objTrack.clone();
					Array.Resize(ref arrObjTrack, arrObjTrack.Length + 1);
					for(int i=0; i < arrObjTrack.Length; i++) {
						if(arrObjTrack[i].Equals(_objTrack)) {
							// Bubbles the empty slot made by the resize down to index i+1, right
							// after the original. With [A,B,C], duplicating A gives [A,null,B,C]
							// and then [A,A',B,C]. Setting i to the length ends the search at the
							// first match.
							for(int j = arrObjTrack.Length-1; j > i+1; j--) {
								Track objTrackTmp = arrObjTrack[j-1];
								arrObjTrack[j-1] = arrObjTrack[j];
								arrObjTrack[j] = objTrackTmp;
							}
							arrObjTrack[i+1] = trackReturn;
							i = arrObjTrack.Length;
						}
					}
					checkCuesheet();
				}

			} catch(Exception e) {
				log.error(e.ToString());
			}
			return trackReturn;
		}

		/// <summary>
		/// Adds a track after _objAfterTrack.
		/// </summary>
		/// <returns><c>true</c>, if track was added, <c>false</c> otherwise.</returns>
		/// <param name="_objTrack">_obj track.</param>
		/// <param name="_objAfterTrack">_obj after track.</param>
		public bool addTrack(Track _objTrack, Track _objAfterTrack) {
			bool bReturn = false;
			log.debug("Method addTrack from class Cuesheet called with " + _objTrack + ", " + _objAfterTrack);
			try {
				if(_objTrack != null) {	
					// An unpositioned track takes the position after _objAfterTrack, and every
					// later track moves up by one. With _objAfterTrack at 2, tracks 3 and 4 become
					// 4 and 5, and the new track gets 3.
					if(_objTrack.getIntPosition() <= 0 && arrObjTrack != null && _objAfterTrack != null) {
						// the track takes the position after _objAfterTrack, the tracks after it move up by one
						foreach(Track objTrack in arrObjTrack) {
							if(objTrack.getIntPosition() > _objAfterTrack.getIntPosition()) {
								objTrack.setIntPosition(objTrack.getIntPosition() + 1);
							}
						}
						_objTrack.setIntPosition(_objAfterTrack.getIntPosition() + 1);
					}
					if(_objTrack.getIntPosition() <= 0) {
						_objTrack.setIntPosition(getLowestFreePosition());
					}
				}
				// With no tracks yet, or no _objAfterTrack, the track is simply appended.
				if(arrObjTrack == null) { // _objAfterTrack mustn't be null!
					bReturn = addTrack(_objTrack);
				} else if(_objTrack != null && _objAfterTrack != null) {
					Program.getInstance().getObjProjectfile().setBSavedSinceLastChange(false);
					Array.Resize(ref arrObjTrack, arrObjTrack.Length + 1);
					for(int i=0; i < arrObjTrack.Length; i++) {
						if(arrObjTrack[i].Equals(_objAfterTrack)) {
							// Same shift as in duplicateTrack: the new empty slot moves down to
							// i+1, just after _objAfterTrack.
							for(int j = arrObjTrack.Length-1; j > i+1; j--) {
								Track objTrackTmp = arrObjTrack[j-1];
								arrObjTrack[j-1] = arrObjTrack[j];
								arrObjTrack[j] = objTrackTmp;
							}
							if(Program.getInstance().getObjOption().getBAutomaticallyCalculateTimeSpans()) {
								if(_objTrack.getTsBegin() == TimeSpan.Zero) {				
									_objTrack.setTsBegin(_objAfterTrack.getTsEnd());
								}
							
								// Before the insert, the slot at i+2 held the element that
								// directly followed _objAfterTrack, so the new track ends where
								// that one begins.
								if(_objTrack.getTsEnd() == TimeSpan.Zero) {
									// check if array position (i+1) does not exceed array
									if(i+2 < arrObjTrack.Length) {
										if(arrObjTrack[i+2] != null) {
											_objTrack.setTsEnd(arrObjTrack[i+2].getTsBegin());
										}
									}
								}
							}
							arrObjTrack[i+1] = _objTrack;
							i = arrObjTrack.Length;
							bReturn = true;
						}
					}
					checkCuesheet();
				} else if(_objTrack != null) {
					// in case _objAfterTrack is null
					bReturn = addTrack(_objTrack);
				}
			} catch(Exception e) {
				bReturn = false;
				log.error(e.ToString());
			}
			return bReturn;
		}
		
		/// <summary>
		/// Adds a track.
		/// </summary>
		/// <returns><c>true</c> if track was added, <c>false</c> otherwise</returns>
		/// <param name="_intPosition">_int position.</param>
		/// <param name="_strArtist">_str artist.</param>
		/// <param name="_strTitle">_str title.</param>
		/// <param name="_strISRC">_str IS r.</param>
		/// <param name="_strFlags">_str flags.</param>
		/// <param name="_tsBegin">_ts begin.</param>
		/// <param name="_tsEnd">_ts end.</param>
		/// <param name="_tsLength">_ts length.</param>
		/// <param name="_tsPregap">_ts pregap.</param>
		private bool addTrack(int _intPosition, String _strArtist, String _strTitle, String _strISRC, String _strFlags, TimeSpan _tsBegin, TimeSpan _tsEnd, TimeSpan _tsLength, TimeSpan? _tsPregap = null) {
			bool bReturn = false;
			log.debug("addTrack from class Cuesheet called with " + _intPosition.ToString() + ", " + _strArtist + ", " + _strTitle + ", " + _strISRC + ", " + _strFlags + ", " + _tsBegin.ToString() + ", " + _tsEnd.ToString() + ", " + _tsLength.ToString() + ", " + _tsPregap.ToString());

			try {
				Program.getInstance().getObjProjectfile().setBSavedSinceLastChange(false);
				Track trackTmp = new Track(this);
				trackTmp.Artist = _strArtist;
				trackTmp.Title = _strTitle;
				trackTmp.Pregap = _tsPregap.Value;
				trackTmp.ISRC = _strISRC;
				trackTmp.Flags = _strFlags;
				if(_intPosition > 0) {
					trackTmp.setIntPosition(_intPosition);
				} else {
					trackTmp.setIntPosition(getLowestFreePosition());
				}
				if(arrObjTrack == null) {
					arrObjTrack = new Track[1];
					arrObjTrack[0] = trackTmp;
					bReturn = true;
					trackTmp.setTsBegin(_tsBegin);
					trackTmp.setTsEnd(_tsEnd);
					// Only the first track stores a bare length, and only when neither begin nor
					// end was given.
					if(_tsLength >= TimeSpan.Zero && _tsBegin == TimeSpan.Zero && _tsEnd == TimeSpan.Zero) {
						trackTmp.setTsLength(_tsLength);
					}
				} else {
					int intArrayPosition = arrObjTrack.Length;
					Array.Resize(ref arrObjTrack, intArrayPosition + 1);
					arrObjTrack[intArrayPosition] = trackTmp;
					bReturn = true;
					trackTmp.setTsBegin(_tsBegin);
					trackTmp.setTsEnd(_tsEnd);
					if(Program.getInstance().getObjOption().getBAutomaticallyCalculateTimeSpans()) {
						if(_tsBegin == TimeSpan.Zero) {
							if(intArrayPosition-1 >= 0) {
								trackTmp.setTsBegin(arrObjTrack[intArrayPosition-1].getTsEnd());
							}
						}
						// previous track end is 0, set it equal to current track begin
						if(intArrayPosition-1 >= 0) {
							if(arrObjTrack[intArrayPosition-1].getTsEnd() == TimeSpan.Zero) {
								arrObjTrack[intArrayPosition-1].setTsEnd(trackTmp.getTsBegin());
							}
						}
						// set end time if track is begining but has no end time, cause setting length = 0
						if(trackTmp.getTsLength() <= TimeSpan.Zero && trackTmp.getTsBegin() > TimeSpan.Zero) {
							trackTmp.setTsEnd(trackTmp.getTsBegin());	
						}
					}
					// This check uses the given begin and end, not the values set by the automatic
					// step. It holds whether or not the option is on. A previous end of 04:00 and
					// a length of 03:15 give begin 04:00 and end 07:15.
					if(_tsLength >= TimeSpan.Zero && _tsBegin == TimeSpan.Zero && _tsEnd == TimeSpan.Zero) {
						TimeSpan tsLastEnd = getTrackAtArrayPosition(intArrayPosition-1).getTsEnd();
						trackTmp.setTsBegin(tsLastEnd);
						trackTmp.setTsEnd(tsLastEnd + _tsLength);
					}
				}
				checkCuesheet();
			} catch(Exception e) {
				bReturn = false;
				log.error(e.ToString());
			}
			return bReturn;
		}

		public Track[] AddTracks(string _strClipboardText, Track _insertAfter = null) {
			log.debug("AddTracks called with " + _strClipboardText);
			Track[] arrTracks = null;
			if(_strClipboardText != null) {
				// One track per non-blank line. The result is null when nothing was added.
				string[] arrTrackLines = _strClipboardText.Split(new string[] { "\n" }, StringSplitOptions.None);
				foreach (string strTrackLine in arrTrackLines) {
					if(strTrackLine.Trim() != "") {
						Track t = new Track(Program.getInstance().getObjCuesheet(), strTrackLine);
						if(_insertAfter == null) {
							addTrack(t);
						} else {
							addTrack(t, _insertAfter);
							// Each new track becomes the anchor for the next, so pasted lines keep
							// their order: T, L1, L2.
							_insertAfter = t;
						}
						if(arrTracks == null) {
							arrTracks = new Track[1];
							arrTracks[0] = t;
						} else {
							int intArrayPosition = arrTracks.Length;
							Array.Resize(ref arrTracks, intArrayPosition + 1);
							arrTracks[intArrayPosition] = t;
						}
					}
				}
			}
			return arrTracks;
		}
		
		/// <summary>
		/// Removes the track.
		/// </summary>
		/// <param name="_objTrack">_obj track.</param>
		public void removeTrack(Track _objTrack) {
			log.debug("removeTrack from class Cuesheet called with: " + _objTrack.ToString());
			try {
				if(_objTrack != null && arrObjTrack != null) {
					for(int i = 0; i < arrObjTrack.Length; i++) {
						if(arrObjTrack[i].Equals(_objTrack)) {
							Program.getInstance().getObjProjectfile().setBSavedSinceLastChange(false);
							arrObjTrack[i] = null;
							// from here all track objects are position-1; p.e. object 3 has now position 2; position 5 ecc
							for(int j = i; j < arrObjTrack.Length-1; j++) {
								Track objTrackTmp = arrObjTrack[j+1];
								arrObjTrack[j+1] = arrObjTrack[j];
								arrObjTrack[j] = objTrackTmp;
							}
							i = arrObjTrack.Length;
						}
					}
					Array.Resize(ref arrObjTrack, arrObjTrack.Length - 1);
					checkCuesheet();
					Program.getInstance().getObjMainWindow().readCuesheetObject();
				}
			} catch(Exception e) {
				log.error(e.ToString());
			}
		}

		/// <summary>
		/// Removes all the tracks.
		/// </summary>
		public void removeAllTracks() {
			log.debug("removeAllTracks of Cuesheet called");
			// Only clears the array: no change mark, no checks.
			arrObjTrack = null;
		}

		/// <summary>
		/// <para>
		/// 	Perform all kind of checks: positions, timespans, ...	
		/// </para>
		/// </summary>
		/// <returns><c>true</c>, if cuesheet has no errors , <c>false</c> otherwise.</returns>
		public bool checkCuesheet() {
			log.debug("checkCuesheet called from class Cuesheet");
			bool bReturn = true;
			// With no tracks the cuesheet counts as valid. Old warnings and icons are cleared
			// first, so each run shows only the current state. Every check runs even after a
			// failure, so all tracks get their warnings; checkPositions also leaves the array
			// sorted by position.
			if(arrObjTrack != null) {
				removeTooltipAndIcon();
				if(!checkPositions()) {
					bReturn = false;
				}
				if(!checkBeginAndEndTimespan()) {
					bReturn = false;
				}
				if(!checkPositionsCorrespondingWithTimespans()) {
					bReturn = false;
				}
				if(!checkTracksOverlapping()) {
					bReturn = false;
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Removes the tooltip and icon.
		/// </summary>
		public void removeTooltipAndIcon() {
			// remove tooltips!
			if(arrObjTrack != null) {
				for(int i=0; i < arrObjTrack.Length; i++) {
					arrObjTrack[i].RemoveAllWarnings();
					arrObjTrack[i].setPixIcon(null);
				}
			}
		}
		
		/// <summary>
		/// Checks the positions.
		/// </summary>
		/// <returns><c>true</c>, if positions has no errors, <c>false</c> otherwise.</returns>
		public bool checkPositions() {
			log.debug("checkPositions from class Cuesheet called");
			bool bReturn = true;
			if(arrObjTrack != null) {
				Array.Sort(arrObjTrack, delegate(Track t1, Track t2) { return t1.getIntPosition().CompareTo(t2.getIntPosition()); });
				for(int i = 0; i < arrObjTrack.Length; i++) {
					if(arrObjTrack[i].getIntPosition() != i + 1) {
						arrObjTrack[i].AddWarning(WarningType.InvalidTrackPosition);
						Pixbuf pixIcon = Program.getInstance().getObjMainWindow().RenderIcon(Gtk.Stock.DialogWarning, IconSize.Menu, null);
						arrObjTrack[i].setPixIcon(pixIcon);
						bReturn = false;
					}
					for(int j = 0; j < arrObjTrack.Length; j++) {
						if(arrObjTrack[i].getIntPosition() == arrObjTrack[j].getIntPosition() && !arrObjTrack[i].Equals(arrObjTrack[j])) {
							arrObjTrack[i].AddWarning(WarningType.InvalidTrackPosition);
							arrObjTrack[j].AddWarning(WarningType.InvalidTrackPosition);
							Pixbuf pixIcon = Program.getInstance().getObjMainWindow().RenderIcon(Gtk.Stock.DialogWarning, IconSize.Menu, null);
							arrObjTrack[i].setPixIcon(pixIcon);
							arrObjTrack[j].setPixIcon(pixIcon);
							bReturn = false;
						}
					}
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Checks the begin and end timespan.
		/// </summary>
		/// <returns><c>true</c>, if begin and end timespan has no errors, <c>false</c> otherwise.</returns>
		public bool checkBeginAndEndTimespan() {
			log.debug("checkBeginAndEndTimespan from class Cuesheet called");
			bool bReturn = true;
			if(arrObjTrack != null) {
				Pixbuf pixIcon = Program.getInstance().getObjMainWindow().RenderIcon(Gtk.Stock.DialogWarning, IconSize.Menu, null);
				for(int i = 0; i < arrObjTrack.Length; i++) {
					// A zero begin is allowed only at position 1. A zero end is always flagged.
					// Begin equal to end passes.
					if(arrObjTrack[i].getTsBegin() == TimeSpan.Zero && arrObjTrack[i].getIntPosition() != 1) {
						arrObjTrack[i].AddWarning(WarningType.InvalidStartTime);
						arrObjTrack[i].setPixIcon(pixIcon);
						bReturn = false;
					}
					if(arrObjTrack[i].getTsEnd() == TimeSpan.Zero) {
						arrObjTrack[i].AddWarning(WarningType.InvalidEndTime);
						arrObjTrack[i].setPixIcon(pixIcon);
						bReturn = false;
					}
					if(arrObjTrack[i].getTsBegin() > arrObjTrack[i].getTsEnd()) {
						arrObjTrack[i].AddWarning(WarningType.InvalidEndTime);
						arrObjTrack[i].setPixIcon(pixIcon);
						bReturn = false;
					}
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Checks for tracks that have start timespan before start timespan of previos track.
		/// </summary>
		/// <returns><c>true</c>, if positions corresponding with timespans, <c>false</c> otherwise.</returns>
		public bool checkPositionsCorrespondingWithTimespans() {
			bool bReturn = true;
			log.debug("checkPositionsCorrespondingWithTimespans called from Cuesheet");
			if(arrObjTrack != null) {
				Pixbuf pixIcon = Program.getInstance().getObjMainWindow().RenderIcon(Gtk.Stock.DialogWarning, IconSize.Menu, null);
				Array.Sort(arrObjTrack, delegate(Track t1, Track t2) { return t1.getIntPosition().CompareTo(t2.getIntPosition()); });
				TimeSpan tsLastBegin = TimeSpan.Zero;
				for(int i = 0; i < arrObjTrack.Length; i++) {
					// A track that goes back is not taken as the new reference. With begins 0:00,
					// 5:00, 3:00, 4:00, both 3:00 and 4:00 are flagged.
					if(arrObjTrack[i].getTsBegin() < tsLastBegin) {
						arrObjTrack[i].AddWarning(WarningType.TracksOverlapping);
						arrObjTrack[i].setPixIcon(pixIcon);
						bReturn = false;
					} else {
						tsLastBegin = arrObjTrack[i].getTsBegin();
					}
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Checks if tracks are overlapping.
		/// </summary>
		/// <returns><c>true</c>, if no tracks are overlapping, <c>false</c> otherwise.</returns>
		public bool checkTracksOverlapping() {
			bool bReturn = true;
			log.debug("checkTracksOverlapping of Cuesheet called"); 
			Pixbuf pixIcon = Program.getInstance().getObjMainWindow().RenderIcon(Gtk.Stock.DialogWarning, IconSize.Menu, null);
			Array.Sort(arrObjTrack, delegate(Track t1, Track t2) { return t1.getIntPosition().CompareTo(t2.getIntPosition()); });
			TimeSpan tsLastEnd = TimeSpan.Zero;
			for(int i = 0; i < arrObjTrack.Length; i++) {
				// A begin equal to the previous end is allowed. On overlap both tracks are
				// flagged. Expects arrObjTrack to be set, as it always is when checkCuesheet calls
				// this.
				if(arrObjTrack[i].getTsBegin() < tsLastEnd) {
					arrObjTrack[i].AddWarning(WarningType.TracksOverlapping);
					if(i > 0) {
						arrObjTrack[i-1].AddWarning(WarningType.TracksOverlapping);
					}
					arrObjTrack[i].setPixIcon(pixIcon);
					if(i > 0) {
						arrObjTrack[i-1].setPixIcon(pixIcon);
					}
					bReturn = false;
				}
				tsLastEnd = arrObjTrack[i].getTsEnd();
			}
			return bReturn;
		}

		/// <summary>
		/// Adds the tracks to model object for tree view.
		/// </summary>
		/// <param name="_lsModel">_ls model.</param>
		public void addTracksToTreeViewModel(ListStore _lsModel) {
			try {
				if(arrObjTrack != null && _lsModel != null) {
					foreach (Track objTrack in arrObjTrack) {
						_lsModel.AppendValues(objTrack);
					}
				}
			} catch(Exception e) {
				log.error(e.ToString());
			}
		}
		
		/// <summary>
		/// Gets the positions that are already used.
		/// </summary>
		/// <returns>The used positions (int[]) or -1 if no tracks exist.</returns>
		public int[] getUsedPositions() {
			int[] intArrReturn = null;
			try {
				if(arrObjTrack != null) {
					intArrReturn = new int[arrObjTrack.Length];
					for(int i=0; i < arrObjTrack.Length; i++) {
						intArrReturn[i] = arrObjTrack[i].getIntPosition();
					}
				} else {
					intArrReturn = new int[1];
					intArrReturn[0] = -1;
				}
			} catch(Exception e) {
				log.error(e.ToString());
			}
			return intArrReturn;
		}

		/// <summary>
		/// Gets the lowest free track position.
		/// </summary>
		/// <returns>The lowest free position.</returns>
		public int getLowestFreePosition() {
			int intReturn = -1;
			try {
				if(arrObjTrack != null) {
					Array.Sort(arrObjTrack, delegate(Track t1, Track t2) { return t1.getIntPosition().CompareTo(t2.getIntPosition()); });
					intReturn = 1;
					// Works only on the ascending sort; counting up stops at the first gap.
					// Positions 1, 2, 4 give 3; positions 2, 3 give 1. With no tracks the result
					// is 1, and -1 only after an exception.
					for(int i=0; i < arrObjTrack.Length; i++) {
						if(intReturn == arrObjTrack[i].getIntPosition()) {
							intReturn++;
						}
					}
				} else {
					intReturn = 1;
				}
			} catch(Exception e) {
				log.error(e.ToString());
			}
			return intReturn;
		}

		/// <summary>
		/// Gets the lowest used track position.
		/// </summary>
		/// <returns>The lowest used track position.</returns>
		public int getLowestUsedPosition() {
			int intReturn = -1;
			if(arrObjTrack != null) {
				Array.Sort(arrObjTrack, delegate(Track t1, Track t2) { return t1.getIntPosition().CompareTo(t2.getIntPosition()); });
				// Returns -1 with no tracks and 1 for an empty array.
				intReturn = arrObjTrack.Length > 0 ? arrObjTrack[0].getIntPosition() : 1;
				for(int i=0; i < arrObjTrack.Length; i++) {
					if(intReturn > arrObjTrack[i].getIntPosition()) {
						intReturn = arrObjTrack[i].getIntPosition();
					}
				}
			}
			return intReturn;
		}

		/// <summary>
		/// Gets the highest used track position.
		/// </summary>
		/// <returns>The highest used track position.</returns>
		public int getHighestUsedPosition() {
			int intReturn = -1;
			if(arrObjTrack != null) {
				Array.Sort(arrObjTrack, delegate(Track t1, Track t2) { return t1.getIntPosition().CompareTo(t2.getIntPosition()); });
				// Starts at 1, so the result is never below 1 while tracks exist.
				intReturn = 1;
				for(int i=0; i < arrObjTrack.Length; i++) {
					if(intReturn < arrObjTrack[i].getIntPosition()) {
						intReturn = arrObjTrack[i].getIntPosition();
					}
				}
			}
			return intReturn;
		}
		
		/// <summary>
		/// <para>	
		/// 	Checks if the cuesheet can be exported and all the parameters are valid, e.g. 
		/// 	if an export path is set.
		/// </para>
		/// </summary>
		/// <returns><c>true</c>, if cuesheet can be exported, <c>false</c> otherwise.</returns>
		public bool checkIfExportable() {
			log.debug("checkIfExportable of Cuesheet called");
			bool bCanExport = true;
			try {
				if(!checkCuesheet()) {
					bCanExport = false;
					Program.getInstance().getObjMainWindow().displayInvalidInputMessage(Catalog.GetString("general error with cuesheet"));
				}
				if(objAudiofile == null) {
					bCanExport = false;
					Program.getInstance().getObjMainWindow().displayInvalidInputMessage(Catalog.GetString("error no audiofile set"));
				} else {
					if(objAudiofile.FilePath.Equals("")) {
						bCanExport = false;
						Program.getInstance().getObjMainWindow().displayInvalidInputMessage(Catalog.GetString("error no audiofile set"));
					} else if(Program.getInstance().getObjOption().getBCheckForExistingAudiofile()) {
						// Runs only when the option asks for it. A relative path resolves against
						// the current directory.
						if(!File.Exists(Path.GetFullPath(objAudiofile.FilePath))) {
							bCanExport = false;
							Program.getInstance().getObjMainWindow().displayInvalidInputMessage(Catalog.GetString("error! audiofile does not exist"));
						}
					}
					if(objAudiofile.AudioFileType == AudioFileType.UNKOWN) {
						// The extension message is shown only when no earlier check in this method
						// failed.
						if(bCanExport) {
							bCanExport = false;
							Program.getInstance().getObjMainWindow().displayInvalidInputMessage(Catalog.GetString("error! audiofile extension not allowed"));	
						}
					}
				}
			} catch(Exception e) {
				log.error(e.ToString());
				bCanExport = false;
			}
			return bCanExport;
		}

		/// <summary>
		/// Exports this cuesheet to path _strExportPath.
		/// </summary>
		/// <param name="_strExportPath">Cuesheetpath.</param>
		public bool exportCuesheet(String _strExportPath) {
			bool bSaved = false;
			try {
				if(_strExportPath != null) {	
					checkCuesheet();
					bSaved = objCuesheetfile.saveToDisk(_strExportPath);
					if(bSaved) {
						Program.getInstance().getObjProjectfile().setBSavedSinceLastChange(false);
					}
				} else {
					Program.getInstance().getObjMainWindow().displayInvalidInputMessage(Catalog.GetString("error! no export path is set"));	
				}
			} catch(Exception e) {
				log.error(e.ToString());
			}
			return bSaved;
		}		

		/// <summary>
		/// Gets the track count.
		/// </summary>
		/// <returns>The track count.</returns>
		public int getTrackCount() {
			int intTrackCount = 0;
			if(arrObjTrack != null) {
				intTrackCount = arrObjTrack.Length;
			}
			return intTrackCount;
		}
		
		/// <summary>
		/// Gets the track at track position (not array position).
		/// </summary>
		/// <returns>The track at position (not array position).</returns>
		/// <param name="_intPosition">Track position.</param>
		public Track getTrackAtPosition(int _intPosition) {
			Track objReturn = null;
			try {
				// Matches the track position, not the index; the first match wins. It sorts the
				// array as a side effect, which changes array indices.
				if(arrObjTrack != null && _intPosition >= 0) {
					Array.Sort(arrObjTrack, delegate(Track t1, Track t2) { return t1.getIntPosition().CompareTo(t2.getIntPosition()); });
					for(int i = 0; i < arrObjTrack.Length; i++) {
						if(arrObjTrack[i].getIntPosition() == _intPosition) {
							objReturn = arrObjTrack[i];
							i = arrObjTrack.Length;
						}
					}
				}
			} catch(Exception e) {
				log.error(e.ToString());
			}
			return objReturn;
		}
		
		/// <summary>
		/// Gets the track at _intArrayPosition (not track position).
		/// </summary>
		/// <returns>The track at array position.</returns>
		/// <param name="_intArrayPosition">Array position.</param>
		public Track getTrackAtArrayPosition(int _intArrayPosition) {
			log.debug("getTrackAtArrayPosition called with " + _intArrayPosition);
			Track objReturn = null;
			// An index out of range gives null instead of throwing.
			if(_intArrayPosition >= 0 && arrObjTrack != null) {
				if(arrObjTrack.Length > _intArrayPosition) {
					objReturn = arrObjTrack[_intArrayPosition];
				}
			}
			return objReturn;
		}

		/// <summary>
		/// Reads out text input file.
		/// </summary>
		/// <param name="_tiInput">_ti input.</param>
		/// <returns><c>true</c>, if out textinputfile was read, <c>false</c> otherwise.</returns>
		public bool readOutTextinputfile(TextInputfile _tiInput) {
			log.debug("readOutTextinputfile of Cuesheet called with " + _tiInput); 
			bool bLoaded = false;
			if(_tiInput != null) {
				// Does nothing and returns false for null or unanalysed input. The sort makes the
				// last array element the highest position before its end is set.
				if(_tiInput.isAlreadyAnalysed()) {
					for(int i = 0; i < _tiInput.getLineCount(); i++) {
						addTrack(
							_tiInput.getIntPositionForLine(i),
							_tiInput.getStrArtistForLine(i), 
							_tiInput.getStrTitleForLine(i), 
							_tiInput.getISRCForLine(i), 
							_tiInput.getFlagsForLine(i),							
							_tiInput.getTsBeginForLine(i),
							_tiInput.getTsEndForLine(i),
							_tiInput.getTsLengthForLine(i),
							_tiInput.getTsPregapForLine(i));
					}
					if(arrObjTrack != null) {
						Array.Sort(arrObjTrack, delegate(Track t1, Track t2) { return t1.getIntPosition().CompareTo(t2.getIntPosition()); });
					}
					SetEndOfLastTrackToAudiofileLength();
					bLoaded = true;
				}
			}
			return bLoaded;
		}

		/// <summary>
		/// Gets or sets the catalog UPC_EAN.
		/// </summary>
		/// <value>The catalog UPC_EAN.</value>
		public string CatalogUPC_EAN {
			get{ return strCatalog; }
			set {
				// Only exactly 13 digits are accepted; anything else keeps the old value. A blank
				// or whitespace-only value clears the catalog. For example, "1234567890123" is
				// accepted and "12345" is ignored.
				if (value.Length == 13) {
					int intDigit;
					bool isOK = true;
					for (int i=0; i<value.Length; i++) {
						if (!int.TryParse(value.Substring(i, 1), out intDigit)) {
							isOK = false;
						}
					}
					if (isOK) {
						strCatalog = value;
					}
				}
				if (value.Trim() == "") {
					strCatalog = "";
				}
			}
		}

		/// <summary>
		/// Gets or sets the CD textfile.
		/// </summary>
		/// <value>The CD textfile.</value>
		public string CDTextfile {
			get{ return strCDTextfile; }
			set{ strCDTextfile = value; }
		}
		
		// see http://www.goldwave.com/knowledge_base/operation/file_saving/cue.htm
		public void SetEndOfLastTrackToAudiofileLength() {
			// Needs audio ready to play, automatic time spans enabled and at least one track;
			// otherwise nothing changes.
			if (Program.getInstance().getAudioManager().isReadyToPlay() && Program.getInstance().getObjOption().getBAutomaticallyCalculateTimeSpans() && this.getTrackCount() > 0) {
				TimeSpan duration = Program.getInstance().getAudioManager().Duration;
				Track lastTrack = this.getTrackAtArrayPosition(this.getTrackCount()-1);
				// Whole seconds only: a duration of 01:02:03.9 sets the end to 01:02:03. Any
				// existing end of the last array element is overwritten.
				lastTrack.setTsEnd(new TimeSpan(duration.Days, duration.Hours, duration.Minutes, duration.Seconds));
				this.checkCuesheet();
			}
		}
	}
}
