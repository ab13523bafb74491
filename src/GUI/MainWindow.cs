/*
 * Builds the main window over the program's current cuesheet and keeps the two in step.
 * readCuesheetObject copies the cuesheet into the entries and the track list, and the entries'
 * change handlers, menu actions and dialogs write back into it, with most edits first handed to
 * the undo manager. The track list stores the Track objects themselves, and its column functions
 * compute every cell at draw time, so a QueueDraw shows changed track fields without rebuilding
 * the list. Project, cuesheet and text imports all go through setNewCuesheet, which also resets
 * audio and undo. A GLib timer drives the player display, and on quit the window geometry and
 * column widths go back into the options.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Gtk;
using Mono.Unix;

using AudioCuesheetEditor.AudioBackend;
using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.GUI
{
	/// <summary>
	/// The main window: the CD data, the track list, the player and the menus.
	/// </summary>
	public partial class MainWindow : Gtk.Window
	{
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Interval in milliseconds between two runs of refreshPlayer, as GLib.Timeout.Add takes
		/// it.
		/// </summary>
		private const uint CONST_UINT_PLAYER_REFRESH_INTERVAL = 200;
		// the media keys' X keysyms (XF86AudioPlay, ...), which Gdk.Key doesn't name
		private const uint CONST_UINT_KEY_AUDIO_PLAY = 0x1008FF14;
		private const uint CONST_UINT_KEY_AUDIO_STOP = 0x1008FF15;
		private const uint CONST_UINT_KEY_AUDIO_PREV = 0x1008FF16;
		private const uint CONST_UINT_KEY_AUDIO_NEXT = 0x1008FF17;
		private const uint CONST_UINT_KEY_AUDIO_PAUSE = 0x1008FF31;

		/// <summary>
		/// The program whose cuesheet, options, project file and audio manager this window reads
		/// and changes.
		/// </summary>
		private Program objProgram;
		/// <summary>
		/// Model of the track list, with a single column 0 that holds Track references; the cell
		/// functions render from them.
		/// </summary>
		private ListStore lsTracks;
		/// <summary>
		/// Columns by key ("playing", "number", "artist", "title", "begin", "end", "length",
		/// "icon"); refresh, the tooltip handler and saveWindowOptions look them up here.
		/// </summary>
		private Dictionary<string, TreeViewColumn> dColumns = new Dictionary<string, TreeViewColumn>();
		/// <summary>
		/// Kept up to date by OnWindowStateEvent so that saveWindowOptions knows whether the
		/// current size is a maximized one.
		/// </summary>
		private bool bWindowMaximized;
		/// <summary>
		/// Track of the last replacement by findNextResult, together with the offsets after the
		/// text that was put in; the next replacement in that same track searches from these
		/// offsets.
		/// </summary>
		private Track tLastReplaced;
		private int intArtistReplacedTo;
		private int intTitleReplacedTo;

		public MainWindow(Program _objProgram) : base(Gtk.WindowType.Toplevel)
		{
			log.debug("MainWindow called with " + _objProgram);
			objProgram = _objProgram;
			// Build creates the widgets first, and prepareTrvTracks must run before refresh,
			// because refresh indexes dColumns["begin"], ["end"] and ["length"] and would fail on
			// an empty dictionary.
			this.Build();
			this.prepareTrvTracks();
			this.hsVolume.Value = objProgram.getAudioManager().Volume;
			this.Resize(objProgram.getObjOption().getIntWindowWidth(), objProgram.getObjOption().getIntWindowHeight());
			// A negative stored coordinate skips Move and leaves the placement to the window
			// manager.
			if (objProgram.getObjOption().getIntWindowX() >= 0 && objProgram.getObjOption().getIntWindowY() >= 0)
			{
				this.Move(objProgram.getObjOption().getIntWindowX(), objProgram.getObjOption().getIntWindowY());
			}
			if (objProgram.getObjOption().getBWindowMaximized())
			{
				this.Maximize();
			}
			this.Show();
			this.addTooltips();
			this.refresh();
			this.readCuesheetObject();
			this.checkUndoRedoAvailable();
			// refreshPlayer returns true, so the timeout keeps firing until its source is removed;
			// removing it on Destroyed stops it from touching widgets that are gone.
			uint uintPlayerTimer = GLib.Timeout.Add(CONST_UINT_PLAYER_REFRESH_INTERVAL, new GLib.TimeoutHandler(this.refreshPlayer));
			this.Destroyed += delegate { GLib.Source.Remove(uintPlayerTimer); };
		}

		public Program getObjProgram()
		{
			return objProgram;
		}

		/// <summary>
		/// Shows an error message box.
		/// </summary>
		public void displayInvalidInputMessage(string _strMessage)
		{
			log.debug("displayInvalidInputMessage called with " + _strMessage);
			// The text is escaped so that characters like < or & in the message show as they are
			// and are not read as markup.
			MessageDialog mdError = new MessageDialog(this, DialogFlags.Modal, MessageType.Error, ButtonsType.Ok, GLib.Markup.EscapeText(_strMessage));
			mdError.Run();
			mdError.Destroy();
		}

		private void setStatus(string _strMessage)
		{
			// Popping before pushing on context 0 keeps at most one message on that context's
			// stack.
			this.statusbar1.Pop(0);
			this.statusbar1.Push(0, _strMessage);
		}

		public void addTooltips()
		{
			log.debug("addTooltips called");
			this.entCatalog.TooltipText = Catalog.GetString("mainWindowCatalogTooltip");
			this.entCDTextfile.TooltipText = Catalog.GetString("mainWindowCDTextfileTooltip");
		}

		/// <summary>
		/// Applies the display options again.
		/// </summary>
		public void refresh()
		{
			log.debug("refresh called");
			Option objOption = objProgram.getObjOption();
			this.toolbar1.Visible = objOption.getBToolbarVisible();
			this.statusbar1.Visible = objOption.getBShowStatusbar();
			foreach (KeyValuePair<string, TreeViewColumn> kvpColumn in dColumns)
			{
				int intWidth;
				// A stored width counts only when it is above zero; other columns keep the width
				// they have.
				if (objOption.ColumnWidths.TryGetValue(kvpColumn.Key, out intWidth) && intWidth > 0)
				{
					kvpColumn.Value.FixedWidth = intWidth;
				}
			}
			int intTimeWidth;
			int intTimeHeight;
			// The time columns get at least the pixel width of a zero time in the current format
			// and font, plus 6 pixels of margin, so a time is never cut off.
			this.CreatePangoLayout(formatTimeSpan(TimeSpan.Zero)).GetPixelSize(out intTimeWidth, out intTimeHeight);
			foreach (string strKey in new string[] { "begin", "end", "length" })
			{
				dColumns[strKey].MinWidth = intTimeWidth + 6;
			}
			this.refreshLastProjects();
			this.trvTracks.QueueDraw();
		}

		#region track list

		private TreeViewColumn addColumn(string _strKey, string _strTitle, CellRenderer _crCell, TreeCellDataFunc _tcdfRender)
		{
			// Fixed sizing uses FixedWidth, which refresh sets from the stored widths, and keeps
			// GTK from measuring every row.
			TreeViewColumn tvcColumn = new TreeViewColumn();
			tvcColumn.Title = _strTitle;
			tvcColumn.Resizable = true;
			tvcColumn.Sizing = TreeViewColumnSizing.Fixed;
			tvcColumn.PackStart(_crCell, true);
			tvcColumn.SetCellDataFunc(_crCell, _tcdfRender);
			this.trvTracks.AppendColumn(tvcColumn);
			dColumns[_strKey] = tvcColumn;
			return tvcColumn;
		}

		private void prepareTrvTracks()
		{
			log.debug("prepareTrvTracks called");
			this.lsTracks = new ListStore(typeof(Track));
			this.trvTracks.Model = this.lsTracks;
			this.addColumn("playing", "", new CellRendererPixbuf(), delegate(TreeViewColumn c, CellRenderer r, TreeModel m, TreeIter i) {
				// Shows the play icon only in the row whose Track is the very object the player
				// reports as current, and only while the player is not stopped.
				AudioManager amPlayer = objProgram.getAudioManager();
				bool bPlaying = amPlayer.PlayStatus != PlayState.Stopped && object.ReferenceEquals(amPlayer.getCurrentlyPlayingTrack(), m.GetValue(i, 0));
				((CellRendererPixbuf)r).StockId = bPlaying ? Gtk.Stock.MediaPlay : null;
			});
			this.addColumn("number", Catalog.GetString("mainWindowTrackNumber"), new CellRendererText(), delegate(TreeViewColumn c, CellRenderer r, TreeModel m, TreeIter i) {
				((CellRendererText)r).Text = ((Track)m.GetValue(i, 0)).getIntPosition().ToString();
			});
			this.addColumn("artist", Catalog.GetString("mainWindowArtist"), new CellRendererText(), delegate(TreeViewColumn c, CellRenderer r, TreeModel m, TreeIter i) {
				((CellRendererText)r).Text = ((Track)m.GetValue(i, 0)).Artist;
			});
			this.addColumn("title", Catalog.GetString("mainWindowTitle"), new CellRendererText(), delegate(TreeViewColumn c, CellRenderer r, TreeModel m, TreeIter i) {
				((CellRendererText)r).Text = ((Track)m.GetValue(i, 0)).Title;
			});
			this.addColumn("begin", Catalog.GetString("mainWindowBegin"), new CellRendererText(), delegate(TreeViewColumn c, CellRenderer r, TreeModel m, TreeIter i) {
				((CellRendererText)r).Text = formatTimeSpan(((Track)m.GetValue(i, 0)).getTsBegin());
			});
			this.addColumn("end", Catalog.GetString("mainWindowEnd"), new CellRendererText(), delegate(TreeViewColumn c, CellRenderer r, TreeModel m, TreeIter i) {
				((CellRendererText)r).Text = formatTimeSpan(((Track)m.GetValue(i, 0)).getTsEnd());
			});
			this.addColumn("length", Catalog.GetString("mainWindowLength"), new CellRendererText(), delegate(TreeViewColumn c, CellRenderer r, TreeModel m, TreeIter i) {
				((CellRendererText)r).Text = formatTimeSpan(((Track)m.GetValue(i, 0)).getTsLength());
			});
			this.addColumn("icon", "", new CellRendererPixbuf(), delegate(TreeViewColumn c, CellRenderer r, TreeModel m, TreeIter i) {
				((CellRendererPixbuf)r).Pixbuf = ((Track)m.GetValue(i, 0)).getPixIcon();
			});
		}

		/// <summary>
		/// Formats a time as cuesheet time (mm:ss:ff) or as hh:mm:ss, as the display options say.
		/// </summary>
		public string formatTimeSpan(TimeSpan _tsTime)
		{
			// The sign is taken off first and put back in front, because the formats below work on
			// the absolute value from Duration().
			string strSign = _tsTime < TimeSpan.Zero ? "-" : "";
			_tsTime = _tsTime.Duration();
			if (objProgram.getObjOption().getBShowTimeSpansInCuesheetStyle())
			{
				// a frame read from a cuesheet is rounded up to the next tick: one tick more keeps a difference of two on its frame
				long lngFrames = (_tsTime.Ticks + 1) * 75 / TimeSpan.TicksPerSecond;
				return String.Format("{0}{1:00}:{2:00}:{3:00}", strSign, lngFrames / (60 * 75), lngFrames / 75 % 60, lngFrames % 75);
			}
			// TotalHours is not wrapped at 24, so 25 h 3 min 4 s gives 25:03:04.
			return String.Format("{0}{1:00}:{2:00}:{3:00}", strSign, (int)_tsTime.TotalHours, _tsTime.Minutes, _tsTime.Seconds);
		}

		/// <summary>
		/// Gets the selected track, null when none is selected.
		/// </summary>
		public Track getSelectedTrack()
		{
			TreeIter tiSelected;
			if (this.trvTracks.Selection.GetSelected(out tiSelected))
			{
				return (Track)this.lsTracks.GetValue(tiSelected, 0);
			}
			return null;
		}

		/// <summary>
		/// Selects the track and scrolls to it.
		/// </summary>
		public void selectTrack(Track _tTrack)
		{
			TreeIter tiTrack;
			// A null track, an empty list or a track not in the list leaves the selection as it
			// is.
			if (_tTrack != null && this.lsTracks.GetIterFirst(out tiTrack))
			{
				do
				{
					// Compares by reference, so a duplicate with equal fields is never taken for
					// the original.
					if (object.ReferenceEquals(this.lsTracks.GetValue(tiTrack, 0), _tTrack))
					{
						this.trvTracks.Selection.SelectIter(tiTrack);
						this.trvTracks.ScrollToCell(this.lsTracks.GetPath(tiTrack), null, false, 0, 0);
						return;
					}
				} while (this.lsTracks.IterNext(ref tiTrack));
			}
		}

		private void OnTrvTracksQueryTooltip(object o, QueryTooltipArgs args)
		{
			log.debug("OnTrvTracksQueryTooltip called");
			TreePath tpPath;
			TreeViewColumn tvcColumn;
			int intX;
			int intY;
			// GetPathAtPos expects bin window coordinates, which differ from the widget's by the
			// column header, so the pointer position is converted first.
			this.trvTracks.ConvertWidgetToBinWindowCoords(args.X, args.Y, out intX, out intY);
			if (this.trvTracks.GetPathAtPos(intX, intY, out tpPath, out tvcColumn) && tvcColumn == dColumns["icon"])
			{
				TreeIter tiTrack;
				this.lsTracks.GetIter(out tiTrack, tpPath);
				List<string> lWarnings = new List<string>();
				foreach (WarningType wtWarning in ((Track)this.lsTracks.GetValue(tiTrack, 0)).getWarnings())
				{
					lWarnings.Add(getWarningText(wtWarning));
				}
				// RetVal stays false when the track has no warnings, so no tooltip appears over
				// the icon column.
				if (lWarnings.Count > 0)
				{
					args.Tooltip.Text = String.Join("\n", lWarnings.ToArray());
					args.RetVal = true;
				}
			}
		}

		/// <summary>
		/// Gets the translated text of a warning.
		/// </summary>
		public static string getWarningText(WarningType _wtWarning)
		{
			switch (_wtWarning)
			{
				case WarningType.InvalidTrackPosition:
					return Catalog.GetString("warningInvalidTrackPosition");
				case WarningType.InvalidStartTime:
					return Catalog.GetString("warningInvalidStartTime");
				case WarningType.InvalidEndTime:
					return Catalog.GetString("warningInvalidEndTime");
				case WarningType.InvalidStartOrEndTime:
					return Catalog.GetString("warningInvalidStartOrEndTime");
				case WarningType.InvalidISRC:
					return Catalog.GetString("warningInvalidISRC");
				// Every value not listed above, including any added later to WarningType, gets the
				// overlapping text.
				default:
					return Catalog.GetString("warningTracksOverlapping");
			}
		}

		protected void OnAddTrackActionActivated(object sender, EventArgs e)
		{
			log.debug("OnAddTrackActionActivated called");
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			Track tNew = new Track(objCuesheet);
			// The undo snapshot is taken before the change, so undo brings back the cuesheet
			// without the new track.
			UndoManager.getInstance().traceEdit(objCuesheet);
			// With a selected track the new one is added relative to it; without one the plain
			// addTrack overload is used.
			if (getSelectedTrack() != null)
			{
				objCuesheet.addTrack(tNew, getSelectedTrack());
			}
			else
			{
				objCuesheet.addTrack(tNew);
			}
			// The list is rebuilt so the new row exists before selectTrack looks for it.
			this.readCuesheetObject();
			this.selectTrack(tNew);
		}

		protected void OnDuplicateTrackActionActivated(object sender, EventArgs e)
		{
			log.debug("OnDuplicateTrackActionActivated called");
			if (getSelectedTrack() != null)
			{
				UndoManager.getInstance().traceEdit(objProgram.getObjCuesheet());
				Track tCopy = objProgram.getObjCuesheet().duplicateTrack(getSelectedTrack());
				this.readCuesheetObject();
				this.selectTrack(tCopy);
			}
		}

		protected void OnDeleteTrackActionActivated(object sender, EventArgs e)
		{
			log.debug("OnDeleteTrackActionActivated called");
			if (getSelectedTrack() != null)
			{
				UndoManager.getInstance().traceEdit(objProgram.getObjCuesheet());
				objProgram.getObjCuesheet().removeTrack(getSelectedTrack());
			}
		}

		protected void OnEditTrackActionActivated(object sender, EventArgs e)
		{
			log.debug("OnEditTrackActionActivated called");
			Track tSelected = getSelectedTrack();
			if (tSelected != null)
			{
				TrackEditDialog tedEdit = new TrackEditDialog(tSelected);
				tedEdit.TransientFor = this;
				tedEdit.Run();
				// Only when the dialog reports an edit are the cuesheet's checks run again and the
				// list rebuilt; the track is selected again because the rebuild clears the
				// selection.
				if (tedEdit.UserEditedTrack)
				{
					objProgram.getObjCuesheet().checkCuesheet();
					this.readCuesheetObject();
					this.selectTrack(tSelected);
				}
				tedEdit.Destroy();
			}
		}

		protected void OnTrvTracksRowActivated(object o, RowActivatedArgs args)
		{
			log.debug("OnTrvTracksRowActivated called");
			this.OnEditTrackActionActivated(o, args);
		}

		#endregion

		#region cuesheet data

		/// <summary>
		/// Fills the window from the program's cuesheet.
		/// </summary>
		public void readCuesheetObject()
		{
			log.debug("readCuesheetObject called");
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			// The change handlers are detached while the entries are filled, so that setting Text
			// records no undo step, marks nothing as unsaved and, for the audio file entry, does
			// not start readCuesheetObject again from inside itself.
			this.activateChangeRecognitionOfArtist(false);
			this.activateChangeRecognitionOfTitle(false);
			this.activateChangeRecognitionOfAudioFile(false);
			this.activateChangeRecognitionOfCatalog(false);
			this.activateChangeRecognitionOfCDTextfile(false);
			this.entCDArtist.Text = objCuesheet.getStrCDArtist();
			this.entCDTitle.Text = objCuesheet.getStrCDTitle();
			this.entAudiofile.Text = objCuesheet.Audiofile == null ? "" : objCuesheet.Audiofile.FilePath;
			this.entCatalog.Text = objCuesheet.CatalogUPC_EAN;
			this.entCDTextfile.Text = objCuesheet.CDTextfile ?? "";
			// The selected Track is kept across Clear and selected again by reference; if it is no
			// longer in the cuesheet, nothing is selected.
			Track tSelected = getSelectedTrack();
			this.lsTracks.Clear();
			objCuesheet.addTracksToTreeViewModel(this.lsTracks);
			this.selectTrack(tSelected);
			this.activateChangeRecognitionOfArtist(true);
			this.activateChangeRecognitionOfTitle(true);
			this.activateChangeRecognitionOfAudioFile(true);
			this.activateChangeRecognitionOfCatalog(true);
			this.activateChangeRecognitionOfCDTextfile(true);
		}

		public void activateChangeRecognitionOfArtist(bool _bActivate)
		{
			// Removing before adding keeps the handler attached at most once, however often this
			// is called with true; removing a handler that is not attached does nothing.
			this.entCDArtist.Changed -= new EventHandler(this.OnEntCDArtistChanged);
			if (_bActivate)
			{
				this.entCDArtist.Changed += new EventHandler(this.OnEntCDArtistChanged);
			}
		}

		public void activateChangeRecognitionOfTitle(bool _bActivate)
		{
			this.entCDTitle.Changed -= new EventHandler(this.OnEntCDTitleChanged);
			if (_bActivate)
			{
				this.entCDTitle.Changed += new EventHandler(this.OnEntCDTitleChanged);
			}
		}

		public void activateChangeRecognitionOfAudioFile(bool _bActivate)
		{
			this.entAudiofile.Changed -= new EventHandler(this.OnEntAudiofileChanged);
			if (_bActivate)
			{
				this.entAudiofile.Changed += new EventHandler(this.OnEntAudiofileChanged);
			}
		}

		public void activateChangeRecognitionOfCatalog(bool _bActivate)
		{
			this.entCatalog.Changed -= new EventHandler(this.OnEntCatalogChanged);
			if (_bActivate)
			{
				this.entCatalog.Changed += new EventHandler(this.OnEntCatalogChanged);
			}
		}

		public void activateChangeRecognitionOfCDTextfile(bool _bActivate)
		{
			this.entCDTextfile.Changed -= new EventHandler(this.OnEntCDTextfileChanged);
			if (_bActivate)
			{
				this.entCDTextfile.Changed += new EventHandler(this.OnEntCDTextfileChanged);
			}
		}

		protected void OnEntCDArtistChanged(object sender, EventArgs e)
		{
			log.debug("OnEntCDArtistChanged called");
			UndoManager.getInstance().traceEdit(objProgram.getObjCuesheet());
			objProgram.getObjCuesheet().setStrCDArtist(this.entCDArtist.Text);
		}

		protected void OnEntCDTitleChanged(object sender, EventArgs e)
		{
			log.debug("OnEntCDTitleChanged called");
			UndoManager.getInstance().traceEdit(objProgram.getObjCuesheet());
			objProgram.getObjCuesheet().setStrCDTitle(this.entCDTitle.Text);
		}

		protected void OnEntAudiofileChanged(object sender, EventArgs e)
		{
			log.debug("OnEntAudiofileChanged called");
			UndoManager.getInstance().traceEdit(objProgram.getObjCuesheet());
			// Every change of the entry text, each keystroke included, sets a new Audiofile
			// object; the Audiofile constructor turns a null path into "".
			objProgram.getObjCuesheet().Audiofile = new Audiofile(this.entAudiofile.Text);
			objProgram.getObjProjectfile().setBSavedSinceLastChange(false);
			// The window is filled again from the cuesheet right after the audio file is set on
			// it.
			this.readCuesheetObject();
		}

		protected void OnEntCatalogChanged(object sender, EventArgs e)
		{
			log.debug("OnEntCatalogChanged called");
			UndoManager.getInstance().traceEdit(objProgram.getObjCuesheet());
			objProgram.getObjCuesheet().CatalogUPC_EAN = this.entCatalog.Text;
			objProgram.getObjProjectfile().setBSavedSinceLastChange(false);
		}

		protected void OnEntCDTextfileChanged(object sender, EventArgs e)
		{
			log.debug("OnEntCDTextfileChanged called");
			UndoManager.getInstance().traceEdit(objProgram.getObjCuesheet());
			objProgram.getObjCuesheet().CDTextfile = this.entCDTextfile.Text;
			objProgram.getObjProjectfile().setBSavedSinceLastChange(false);
		}

		protected void OnBtnAudiofileClicked(object sender, EventArgs e)
		{
			log.debug("OnBtnAudiofileClicked called");
			string strPath = chooseFile(FileChooserAction.Open, "*.wav *.mp3 *.ogg *.flac");
			if (strPath != null)
			{
				this.entAudiofile.Text = strPath;
			}
		}

		/// <summary>
		/// Asks the user for a file, null when cancelled.
		/// </summary>
		public string chooseFile(FileChooserAction _fcaAction, string _strPatterns)
		{
			bool bOpen = _fcaAction == FileChooserAction.Open;
			FileChooserDialog fcdChooser = new FileChooserDialog(Catalog.GetString(bOpen ? "generalOpenDialogTitle" : "generalSaveAsTitle"), this, _fcaAction,
				Catalog.GetString("generalCancel"), ResponseType.Cancel, Catalog.GetString(bOpen ? "generalOpen" : "generalSave"), ResponseType.Accept);
			// In save mode the user is asked before an existing file is replaced.
			fcdChooser.DoOverwriteConfirmation = true;
			fcdChooser.Filter = new FileFilter();
			// The patterns are split on spaces, and each is added in upper case too, so that e.g.
			// *.wav also lists files ending in .WAV.
			foreach (string strPattern in _strPatterns.Split(' '))
			{
				fcdChooser.Filter.AddPattern(strPattern);
				fcdChooser.Filter.AddPattern(strPattern.ToUpper());
			}
			string strPath = null;
			// Cancel, or closing the dialog, returns null.
			if (fcdChooser.Run() == (int)ResponseType.Accept)
			{
				strPath = fcdChooser.Filename;
			}
			fcdChooser.Destroy();
			return strPath;
		}

		#endregion

		#region files and projects

		/// <summary>
		/// Makes a new, opened or imported cuesheet the program's: the audio is initialised again, undo reset, the window shows it.
		/// </summary>
		public void setNewCuesheet(Cuesheet _objCuesheet)
		{
			log.debug("setNewCuesheet called with " + _objCuesheet);
			// The cuesheet is set first because initAudio and readCuesheetObject both work on the
			// program's cuesheet; undo is reset so that no step can bring back a state of the
			// previous cuesheet.
			objProgram.setObjCuesheet(_objCuesheet);
			objProgram.getAudioManager().initAudio();
			UndoManager.getInstance().resetUndoRedo();
			this.checkUndoRedoAvailable();
			this.readCuesheetObject();
		}

		/// <summary>
		/// Asks whether to save the project when it has changes not saved.
		/// </summary>
		/// <returns><c>true</c>, if the action may go on, <c>false</c> if the user cancelled.</returns>
		private bool askToSaveProject()
		{
			if (objProgram.getObjProjectfile().getBSavedSinceLastChange())
			{
				return true;
			}
			MessageDialog mdQuestion = new MessageDialog(this, DialogFlags.Modal, MessageType.Question, ButtonsType.None, Catalog.GetString("mainWindowSaveProjectQuestion"));
			mdQuestion.AddButton(Catalog.GetString("generalNo"), ResponseType.No);
			mdQuestion.AddButton(Catalog.GetString("generalCancel"), ResponseType.Cancel);
			mdQuestion.AddButton(Catalog.GetString("generalYes"), ResponseType.Yes);
			int intResponse = mdQuestion.Run();
			mdQuestion.Destroy();
			// Yes goes on only when Save succeeds, so a cancelled file dialog or a failed write
			// stops the action; No goes on, while Cancel or any other response, such as closing
			// the dialog, stops it.
			if (intResponse == (int)ResponseType.Yes)
			{
				return objProgram.getObjProjectfile().Save(false);
			}
			return intResponse == (int)ResponseType.No;
		}

		protected void OnNewActionActivated(object sender, EventArgs e)
		{
			log.debug("OnNewActionActivated called");
			if (askToSaveProject())
			{
				// Clearing the path makes the next Save ask for a file instead of writing over the
				// previous project.
				objProgram.getObjProjectfile().setStrFilePath(null);
				this.setNewCuesheet(new Cuesheet());
			}
		}

		/// <summary>
		/// Opens a project file into the program.
		/// </summary>
		public void openProject(string _strFilePath)
		{
			log.debug("openProject called with " + _strFilePath);
			// Open returns null on any failure and only then is the error message shown.
			Cuesheet objCuesheet = objProgram.getObjProjectfile().Open(_strFilePath);
			if (objCuesheet != null)
			{
				// the warning icons are not serialized: the checks set them again
				objCuesheet.checkCuesheet();
				this.setNewCuesheet(objCuesheet);
			}
			else
			{
				this.displayInvalidInputMessage(Catalog.GetString("mainWindowErrorOpening"));
			}
			// Runs in both cases; on success Open has put the path at the head of the last
			// projects list.
			this.refreshLastProjects();
		}

		protected void OnOpenProjectActionActivated(object sender, EventArgs e)
		{
			log.debug("OnOpenProjectActionActivated called");
			if (askToSaveProject())
			{
				string strPath = chooseFile(FileChooserAction.Open, "*" + Projectfile.CONST_STR_PROJECT_EXTENSION);
				if (strPath != null)
				{
					this.openProject(strPath);
				}
			}
		}

		protected void OnSaveProjectActionActivated(object sender, EventArgs e)
		{
			log.debug("OnSaveProjectActionActivated called");
			if (objProgram.getObjProjectfile().Save(false))
			{
				this.setStatus(Catalog.GetString("mainWindowProjectSaved"));
			}
			this.refreshLastProjects();
		}

		protected void OnSaveProjectAsActionActivated(object sender, EventArgs e)
		{
			log.debug("OnSaveProjectAsActionActivated called");
			string strOldPath = objProgram.getObjProjectfile().getStrFilePath(false);
			// With the path cleared, Save(false) asks for a new one; if the user cancels, the path
			// stays null and the old one is put back, while a chosen path whose write failed is
			// kept.
			objProgram.getObjProjectfile().setStrFilePath(null);
			if (objProgram.getObjProjectfile().Save(false))
			{
				this.setStatus(Catalog.GetString("mainWindowProjectSaved"));
			}
			else if (objProgram.getObjProjectfile().getStrFilePath(false) == null)
			{
				objProgram.getObjProjectfile().setStrFilePath(strOldPath);
			}
			this.refreshLastProjects();
		}

		/// <summary>
		/// Fills the last projects submenu.
		/// </summary>
		private void refreshLastProjects()
		{
			Menu mLastProjects = new Menu();
			foreach (string strProject in objProgram.getObjProjectfile().getArrStrLastProjects())
			{
				// A MenuItem label reads "_" as the mnemonic marker, so each underscore is doubled
				// to show as itself.
				MenuItem miProject = new MenuItem(strProject.Replace("_", "__"));
				// Each menu item's handler captures its own path.
				string strPath = strProject;
				miProject.Activated += delegate {
					if (askToSaveProject())
					{
						this.openProject(strPath);
					}
				};
				mLastProjects.Append(miProject);
			}
			mLastProjects.ShowAll();
			((MenuItem)this.UIManager.GetWidget("/menubar1/FileAction/LastProjectsAction")).Submenu = mLastProjects;
			// With no last projects the menu entry is greyed out.
			this.LastProjectsAction.Sensitive = mLastProjects.Children.Length > 0;
		}

		protected void OnOpenCuesheetActionActivated(object sender, EventArgs e)
		{
			log.debug("OnOpenCuesheetActionActivated called");
			string strPath = chooseFile(FileChooserAction.Open, "*" + Cuesheetfile.CONST_STR_CUESHEET_EXTENSION);
			if (strPath != null)
			{
				Cuesheet objCuesheet = null;
				try
				{
					// Any exception from Load is logged and handled like a null result: the error
					// message is shown and the current cuesheet stays.
					objCuesheet = Cuesheetfile.Load(strPath, objProgram);
				}
				catch (Exception ex)
				{
					log.error(ex.ToString());
				}
				if (objCuesheet != null)
				{
					// setNewCuesheet runs first, so initAudio has already run for the new cuesheet
					// when the end of the last track is set.
					this.setNewCuesheet(objCuesheet);
					// a cuesheet holds no end of its last track: the audio file's length is taken
					objCuesheet.SetEndOfLastTrackToAudiofileLength();
				}
				else
				{
					this.displayInvalidInputMessage(Catalog.GetString("mainWindowErrorOpening"));
				}
			}
		}

		protected void OnSaveCuesheetActionActivated(object sender, EventArgs e)
		{
			log.debug("OnSaveCuesheetActionActivated called");
			if (objProgram.getObjCuesheet().checkIfExportable())
			{
				string strPath = chooseFile(FileChooserAction.Save, "*" + Cuesheetfile.CONST_STR_CUESHEET_EXTENSION);
				// Export only starts when the cuesheet's check passes and a file was chosen; the
				// status only changes when exportCuesheet reports success.
				if (strPath != null && objProgram.getObjCuesheet().exportCuesheet(strPath))
				{
					this.setStatus(Catalog.GetString("mainWindowCuesheetSaved"));
				}
			}
			// The window is refilled whether or not the export happened.
			this.readCuesheetObject();
		}

		protected void OnImportTextfileActionActivated(object sender, EventArgs e)
		{
			log.debug("OnImportTextfileActionActivated called");
			TextImportWindow tiwImport = new TextImportWindow(objProgram.getObjOption().getStrInputfileScheme());
			tiwImport.TransientFor = this;
			if (tiwImport.Run() == (int)ResponseType.Ok)
			{
				TextInputfile tiInput = tiwImport.getObjTextInputFile();
				// An import that was not analysed or matched no line leaves the current cuesheet
				// as it is.
				if (tiInput != null && tiInput.isAlreadyAnalysed() && tiInput.getLineCount() > 0)
				{
					this.setNewCuesheet(new Cuesheet(tiInput));
				}
			}
			tiwImport.Destroy();
		}

		protected void OnExportActionActivated(object sender, EventArgs e)
		{
			log.debug("OnExportActionActivated called");
			ExportWindow ewExport = new ExportWindow(this);
			ewExport.TransientFor = this;
		}

		#endregion

		#region edit

		public void checkUndoRedoAvailable()
		{
			this.UndoAction.Sensitive = UndoManager.getInstance().isUndoAvailable();
			this.RedoAction.Sensitive = UndoManager.getInstance().isRedoAvailable();
		}

		protected void OnUndoActionActivated(object sender, EventArgs e)
		{
			log.debug("OnUndoActionActivated called");
			UndoManager.getInstance().undoEdit();
			this.checkUndoRedoAvailable();
		}

		protected void OnRedoActionActivated(object sender, EventArgs e)
		{
			log.debug("OnRedoActionActivated called");
			UndoManager.getInstance().redoEdit();
			this.checkUndoRedoAvailable();
		}

		protected void OnPasteActionActivated(object sender, EventArgs e)
		{
			log.debug("OnPasteActionActivated called");
			// When a text entry has the focus, the clipboard goes into it as text; only otherwise
			// is the clipboard read as track lines.
			if (this.Focus is Editable)
			{
				((Editable)this.Focus).PasteClipboard();
				return;
			}
			string strText = Clipboard.Get(Gdk.Selection.Clipboard).WaitForText();
			if (strText != null && strText.Trim() != "")
			{
				UndoManager.getInstance().traceEdit(objProgram.getObjCuesheet());
				// Carriage returns are removed so Windows line endings leave no "\r" on the lines;
				// the tracks are added relative to the selected track, which may be null.
				objProgram.getObjCuesheet().AddTracks(strText.Replace("\r", ""), getSelectedTrack());
				this.readCuesheetObject();
			}
		}

		protected void OnFindActionActivated(object sender, EventArgs e)
		{
			log.debug("OnFindActionActivated called");
			new SearchDialog(this, false);
		}

		protected void OnReplaceActionActivated(object sender, EventArgs e)
		{
			log.debug("OnReplaceActionActivated called");
			new SearchDialog(this, true);
		}

		protected void OnOptionsActionActivated(object sender, EventArgs e)
		{
			log.debug("OnOptionsActionActivated called");
			OptionWindow owOptions = new OptionWindow(objProgram.getObjOption());
			owOptions.TransientFor = this;
			owOptions.refreshAllDisplayedValues();
		}

		private int indexOf(string _strText, string _strSearch, int _intStart, bool _bCaseSensitive)
		{
			// String.IndexOf throws when the start lies past the end, so such a start yields -1;
			// findNextResult uses this with an artist offset of Artist.Length + 1 to skip the
			// artist.
			return _intStart > _strText.Length ? -1 : _strText.IndexOf(_strSearch, _intStart, _bCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// From the selected track, in the given direction, finds the next track whose artist or title holds the text,
		/// selects it and, with a replace text, replaces that occurrence.
		/// </summary>
		public void findNextResult(string _strSearch, string _strReplace, bool _bCaseSensitive, bool _bForward)
		{
			log.debug("findNextResult called with " + _strSearch + ", " + _strReplace + ", " + _bCaseSensitive + ", " + _bForward);
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			if (String.IsNullOrEmpty(_strSearch) || objCuesheet.getTrackCount() == 0)
			{
				return;
			}
			int intStep = _bForward ? 1 : -1;
			int intIndex = _bForward ? 0 : objCuesheet.getTrackCount() - 1;
			Track tSelected = getSelectedTrack();
			// Finds the array index of the selected track; without a selection a forward search
			// starts at the first track and a backward one at the last.
			for (int i = 0; tSelected != null && i < objCuesheet.getTrackCount(); i++)
			{
				if (object.ReferenceEquals(objCuesheet.getTrackAtArrayPosition(i), tSelected))
				{
					// a replacement starts at the selected track, a search after it
					intIndex = _strReplace == null ? i + intStep : i;
				}
			}
			// The search stops at either end of the list and does not wrap around.
			for (; intIndex >= 0 && intIndex < objCuesheet.getTrackCount(); intIndex += intStep)
			{
				Track tTrack = objCuesheet.getTrackAtArrayPosition(intIndex);
				// in the track of the last replacement, a replacement goes on after the text that it put in
				bool bGoesOn = _strReplace != null && object.ReferenceEquals(tTrack, tLastReplaced);
				// E.g. search "a", replace "bb", artist "aXa": the first call gives "bbXa" with
				// offset 2, the next one finds index 3 and gives "bbXbb" with offset 5, and a
				// third finds nothing from 5 and goes on to the title from 0.
				int intArtist = indexOf(tTrack.Artist, _strSearch, bGoesOn ? intArtistReplacedTo : 0, _bCaseSensitive);
				int intTitle = indexOf(tTrack.Title, _strSearch, bGoesOn ? intTitleReplacedTo : 0, _bCaseSensitive);
				if (intArtist >= 0 || intTitle >= 0)
				{
					if (_strReplace != null)
					{
						UndoManager.getInstance().traceEdit(tTrack);
						if (intArtist >= 0)
						{
							tTrack.Artist = tTrack.Artist.Substring(0, intArtist) + _strReplace + tTrack.Artist.Substring(intArtist + _strSearch.Length);
							intArtistReplacedTo = intArtist + _strReplace.Length;
							// After an artist replacement the title of the same track is searched
							// again from its start.
							intTitleReplacedTo = 0;
						}
						else
						{
							tTrack.Title = tTrack.Title.Substring(0, intTitle) + _strReplace + tTrack.Title.Substring(intTitle + _strSearch.Length);
							// After a title replacement the artist offset lies past its end, so
							// indexOf skips the artist and only the rest of the title is searched.
							intArtistReplacedTo = tTrack.Artist.Length + 1;
							intTitleReplacedTo = intTitle + _strReplace.Length;
						}
						tLastReplaced = tTrack;
						objProgram.getObjProjectfile().setBSavedSinceLastChange(false);
						this.trvTracks.QueueDraw();
					}
					this.selectTrack(tTrack);
					// The status shows the track's position number, not its index in the list.
					this.setStatus(String.Format(Catalog.GetString("mainWindowFoundInTrack {0}"), tTrack.getIntPosition()));
					return;
				}
			}
			this.setStatus(Catalog.GetString("mainWindowNothingFound"));
		}

		/// <summary>
		/// Replaces every occurrence in the tracks' artists and titles.
		/// </summary>
		/// <returns>The count of replaced occurrences.</returns>
		public int ReplaceAll(string _strSearch, string _strReplace, bool _bCaseSensitive)
		{
			log.debug("ReplaceAll called with " + _strSearch + ", " + _strReplace + ", " + _bCaseSensitive);
			int intCount = 0;
			if (String.IsNullOrEmpty(_strSearch))
			{
				return intCount;
			}
			// Regex.Escape makes the search text literal, so characters such as "." or "(" match
			// only themselves.
			Regex rgxSearch = new Regex(Regex.Escape(_strSearch), _bCaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			for (int i = 0; i < objCuesheet.getTrackCount(); i++)
			{
				Track tTrack = objCuesheet.getTrackAtArrayPosition(i);
				// The matches are counted before replacing; e.g. search "ab" in artist "abab" and
				// title "ab" counts 3 for that track.
				int intTrackCount = rgxSearch.Matches(tTrack.Artist).Count + rgxSearch.Matches(tTrack.Title).Count;
				if (intTrackCount > 0)
				{
					// The undo step is recorded only for tracks that hold a match, each before it
					// changes.
					UndoManager.getInstance().traceEdit(tTrack);
					// Each "$" is doubled because Regex.Replace reads "$" as the start of a
					// substitution; a null replacement removes the matches.
					tTrack.Artist = rgxSearch.Replace(tTrack.Artist, (_strReplace ?? "").Replace("$", "$$"));
					tTrack.Title = rgxSearch.Replace(tTrack.Title, (_strReplace ?? "").Replace("$", "$$"));
					objProgram.getObjProjectfile().setBSavedSinceLastChange(false);
					intCount += intTrackCount;
				}
			}
			this.trvTracks.QueueDraw();
			return intCount;
		}

		#endregion

		#region player

		protected void OnPlayActionActivated(object sender, EventArgs e)
		{
			log.debug("OnPlayActionActivated called");
			AudioManager amPlayer = objProgram.getAudioManager();
			// When paused, play() without a track resumes; otherwise the selected track is played,
			// and with no selection play() is called without a track.
			if (amPlayer.PlayStatus != PlayState.Paused && getSelectedTrack() != null)
			{
				amPlayer.play(getSelectedTrack());
			}
			else
			{
				amPlayer.play();
			}
		}

		protected void OnPauseActionActivated(object sender, EventArgs e)
		{
			log.debug("OnPauseActionActivated called");
			objProgram.getAudioManager().pause();
		}

		protected void OnStopActionActivated(object sender, EventArgs e)
		{
			log.debug("OnStopActionActivated called");
			objProgram.getAudioManager().stop();
		}

		/// <summary>
		/// Jumps to the track that is the given count of positions away from the currently playing one.
		/// </summary>
		private void jumpTracks(int _intOffset)
		{
			AudioManager amPlayer = objProgram.getAudioManager();
			// The jump counts from the playing track, or else from the selected one; with neither
			// it goes to the lowest used position and the offset is not applied.
			Track tCurrent = amPlayer.getCurrentlyPlayingTrack() ?? getSelectedTrack();
			int intPosition = tCurrent == null ? objProgram.getObjCuesheet().getLowestUsedPosition() : tCurrent.getIntPosition() + _intOffset;
			// The target is looked up by track position number, not list index; e.g. from position
			// 3 with offset 1 it looks for position 4, and when no track has that number nothing
			// happens.
			Track tTarget = objProgram.getObjCuesheet().getTrackAtPosition(intPosition);
			if (tTarget != null)
			{
				amPlayer.seek(tTarget);
			}
		}

		protected void OnPreviousTrackActionActivated(object sender, EventArgs e)
		{
			log.debug("OnPreviousTrackActionActivated called");
			this.jumpTracks(-1);
		}

		protected void OnNextTrackActionActivated(object sender, EventArgs e)
		{
			log.debug("OnNextTrackActionActivated called");
			this.jumpTracks(1);
		}

		protected void OnBtnFastReversePressed(object sender, EventArgs e)
		{
			log.debug("OnBtnFastReversePressed called");
			objProgram.getAudioManager().fastReverse();
		}

		protected void OnBtnFastForwardPressed(object sender, EventArgs e)
		{
			log.debug("OnBtnFastForwardPressed called");
			objProgram.getAudioManager().fastForward();
		}

		/// <summary>
		/// Fast reverse and forward last as long as the button is held; the release sets the speed
		/// back to normal.
		/// </summary>
		protected void OnBtnFastReleased(object sender, EventArgs e)
		{
			log.debug("OnBtnFastReleased called");
			objProgram.getAudioManager().normalPlaybackSpeed();
		}

		protected void OnHsPositionChangeValue(object o, ChangeValueArgs args)
		{
			log.debug("OnHsPositionChangeValue called");
			// The slider holds a percentage from 0 to 100, which is what is handed to seek; this
			// handler runs on the user's moves, while refreshPlayer setting Value does not start a
			// seek.
			objProgram.getAudioManager().seek(this.hsPosition.Value);
		}

		protected void OnHsVolumeValueChanged(object sender, EventArgs e)
		{
			log.debug("OnHsVolumeValueChanged called");
			objProgram.getAudioManager().Volume = (float)this.hsVolume.Value;
		}

		/// <summary>
		/// Updates the position slider, the time and the playing column.
		/// </summary>
		private bool refreshPlayer()
		{
			AudioManager amPlayer = objProgram.getAudioManager();
			// While the player is not ready, its controls are greyed out.
			this.hboxPlayer.Sensitive = amPlayer.isReadyToPlay();
			TimeSpan tsDuration = amPlayer.Duration;
			// E.g. position 30 s of 120 s gives 25; a zero duration gives 0 instead of a division
			// by zero, and Math.Min keeps the value at most 100.
			this.hsPosition.Value = tsDuration > TimeSpan.Zero ? Math.Min(100, amPlayer.Position.TotalMilliseconds * 100 / tsDuration.TotalMilliseconds) : 0;
			this.lblPosition.Text = formatTimeSpan(amPlayer.Position) + " / " + formatTimeSpan(tsDuration);
			// Redraws the list so the play icon follows the current track on every tick.
			this.trvTracks.QueueDraw();
			// Returning true keeps the GLib timeout running.
			return true;
		}

		/// <summary>
		/// ConnectBefore lets this handler see the key before the window's default handling hands
		/// it to the focused widget.
		/// </summary>
		[GLib.ConnectBefore]
		protected void OnKeyPressEvent(object o, KeyPressEventArgs args)
		{
			log.debug("OnKeyPressEvent called");
			if (objProgram.getObjOption().getBMediakeyboardHotkeyRecognition())
			{
				switch (args.Event.KeyValue)
				{
					case CONST_UINT_KEY_AUDIO_PLAY:
						// The play key toggles: it pauses while playing and otherwise acts like
						// the play action.
						if (objProgram.getAudioManager().PlayStatus == PlayState.Playing)
						{
							this.OnPauseActionActivated(o, args);
						}
						else
						{
							this.OnPlayActionActivated(o, args);
						}
						// RetVal true marks the key as handled so it goes no further; keys not
						// listed here pass on unchanged.
						args.RetVal = true;
						break;
					case CONST_UINT_KEY_AUDIO_PAUSE:
						this.OnPauseActionActivated(o, args);
						args.RetVal = true;
						break;
					case CONST_UINT_KEY_AUDIO_STOP:
						this.OnStopActionActivated(o, args);
						args.RetVal = true;
						break;
					case CONST_UINT_KEY_AUDIO_NEXT:
						this.OnNextTrackActionActivated(o, args);
						args.RetVal = true;
						break;
					case CONST_UINT_KEY_AUDIO_PREV:
						this.OnPreviousTrackActionActivated(o, args);
						args.RetVal = true;
						break;
				}
			}
		}

		#endregion

		#region window

		protected void OnWindowStateEvent(object o, WindowStateEventArgs args)
		{
			log.debug("OnWindowStateEvent called");
			bWindowMaximized = (args.Event.NewWindowState & Gdk.WindowState.Maximized) != 0;
		}

		/// <summary>
		/// Stores the window geometry and the column widths in the options and writes config.xml.
		/// </summary>
		public void saveWindowOptions()
		{
			log.debug("saveWindowOptions called");
			Option objOption = objProgram.getObjOption();
			objOption.setBWindowMaximized(bWindowMaximized);
			// While maximized, the size and position are not stored, so the options keep the last
			// unmaximized geometry for the next start.
			if (!bWindowMaximized)
			{
				int intWidth;
				int intHeight;
				int intX;
				int intY;
				this.GetSize(out intWidth, out intHeight);
				this.GetPosition(out intX, out intY);
				objOption.setIntWindowWidth(intWidth);
				objOption.setIntWindowHeight(intHeight);
				objOption.setIntWindowX(intX);
				objOption.setIntWindowY(intY);
			}
			if (objOption.SaveColumnWidthInsideOptions)
			{
				foreach (KeyValuePair<string, TreeViewColumn> kvpColumn in dColumns)
				{
					// The column's current rendered width is stored, the value refresh puts back
					// into FixedWidth.
					objOption.ColumnWidths[kvpColumn.Key] = kvpColumn.Value.Width;
				}
			}
			objOption.getObjOptionfile().save();
		}

		/// <summary>
		/// Quits the program after asking to save the project.
		/// </summary>
		/// <returns><c>false</c>, if the user cancelled.</returns>
		public bool quit()
		{
			log.debug("quit called");
			// The order matters: a cancel in the save question returns before any option is
			// written or the audio is reset.
			if (!askToSaveProject())
			{
				return false;
			}
			this.saveWindowOptions();
			objProgram.getAudioManager().reset();
			Application.Quit();
			return true;
		}

		protected void OnDeleteEvent(object sender, DeleteEventArgs a)
		{
			log.debug("OnDeleteEvent called");
			// RetVal true stops the window from closing, which happens when quit reports that the
			// user cancelled.
			a.RetVal = !this.quit();
		}

		protected void OnQuitActionActivated(object sender, EventArgs e)
		{
			log.debug("OnQuitActionActivated called");
			// The result is not needed here: on cancel the program simply goes on.
			this.quit();
		}

		#endregion
	}
}
