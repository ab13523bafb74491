/*
 * Edits a list of export profiles and exports the main window's cuesheet with the selected one.
 * The constructor loads the profile collection and fills a one-column list store whose rows hold
 * profile objects. From then on the handlers keep the editor fields and the selected profile in
 * step: a cursor change reads the profile into the fields, and edits to the filename, the three
 * syntax views or the name cell write back into the profile and save the whole collection. Save,
 * removal and export failures are reported in message dialogs. The OK button saves, exports and
 * can open the exported file.
 */
using System;
using AudioCuesheetEditor.Export;
using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.GUI {
	
	public partial class ExportWindow : Gtk.Dialog {
		
		/// <summary>
		/// Shared logger for the class; each handler logs its entry at debug level.
		/// </summary>
		private static readonly Logfile log = Logfile.getLogfile(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Owner window; the OK handler reaches the cuesheet to export through it.
		/// </summary>
		private MainWindow mwParent;
		
		/// <summary>
		/// Model of the profile list: one column whose rows hold ExportProfile objects rather than
		/// text, so every handler casts column 0 back to a profile.
		/// </summary>
		private Gtk.ListStore lsProfileData;
		
		/// <summary>
		/// Profile collection that is loaded, changed, saved and reset; the list store is filled
		/// from it.
		/// </summary>
		private ExportProfileFile epfAvailableProfiles;
		
		/// <summary>
		/// Profile seen at the last cursor change, compared by reference to tell a move to another
		/// row from a cursor move on the same row.
		/// </summary>
		private ExportProfile epCurrentlySelected;
		
		/// <summary>
		/// Build runs first so every widget field exists before the later steps use it. Profiles
		/// are loaded before the list is prepared because fillProfileList reads them.
		/// readExportProfile then runs with no row selected and leaves the fields empty and
		/// disabled. The buffer listeners are attached last, after the fields hold their first
		/// values.
		/// </summary>
		public ExportWindow(MainWindow _objMainWindow) {
			log.debug("Constructor of ExportWindow called");
			this.Build();
			if (_objMainWindow == null) {
				throw new Exception("MainWindow object must be provided!");
			}
			this.epfAvailableProfiles = new ExportProfileFile();
			this.epfAvailableProfiles.loadProfiles();
			this.mwParent = _objMainWindow;
			this.addTooltips();
			this.prepareTvExportProfiles();
			this.readExportProfile();
			this.addTextViewChangeListeners();
		}
		
		/// <summary>
		/// Each of the three buffers writes its whole text into the matching part of the selected
		/// profile on every change and then saves the collection, so every keystroke causes a save.
		/// With no row selected the change stays only in the view. Setting Buffer.Text in code also
		/// fires these handlers, as readExportProfile and the syntax menu items do.
		/// </summary>
		public void addTextViewChangeListeners() {
			log.debug("addTextViewChangeListeners of ExportWindow called");
			this.tvProfileHeaderSyntax.Buffer.Changed += (sender, e) => {
				log.debug("tvProfileHeaderSyntax.Buffer.Changed called");
				Gtk.TreeIter tiSelection;
				if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
					ExportProfile epCurrentProfile = (ExportProfile)this.lsProfileData.GetValue(tiSelection, 0);
					log.info("epCurrentProfile = " + epCurrentProfile);
					epCurrentProfile.setStrSyntaxHeader(this.tvProfileHeaderSyntax.Buffer.Text);
					if (this.epfAvailableProfiles != null) {
						this.saveProfilesWithErrorMessage();
					}
				}
			};
			this.tvProfileTracksSyntax.Buffer.Changed += (sender, e) => {
				log.debug("tvProfileTracksSyntax.Buffer.Changed called");
				Gtk.TreeIter tiSelection;
				if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
					ExportProfile epCurrentProfile = (ExportProfile)this.lsProfileData.GetValue(tiSelection, 0);
					log.info("epCurrentProfile = " + epCurrentProfile);
					epCurrentProfile.setStrSyntaxTracks(this.tvProfileTracksSyntax.Buffer.Text);
					if (this.epfAvailableProfiles != null) {
						this.saveProfilesWithErrorMessage();
					}
				}
			};
			this.tvProfileFooterSyntax.Buffer.Changed += (sender, e) => {
				log.debug("tvProfileFooterSyntax.Buffer.Changed called");
				Gtk.TreeIter tiSelection;
				if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
					ExportProfile epCurrentProfile = (ExportProfile)this.lsProfileData.GetValue(tiSelection, 0);
					log.info("epCurrentProfile = " + epCurrentProfile);
					epCurrentProfile.setStrSyntaxFooter(this.tvProfileFooterSyntax.Buffer.Text);
					if (this.epfAvailableProfiles != null) {
						this.saveProfilesWithErrorMessage();
					}
				}
			};
		}
		
		/// <summary>
		/// Each tooltip text is a catalog key that is looked up through the translation catalog.
		/// </summary>
		public void addTooltips() {
			log.debug("addTooltips of ExportWindow called");
			this.entProfileFilename.TooltipText = Mono.Unix.Catalog.GetString("please enter filename absolute");
			this.btnProfileTracksSyntax.TooltipText = Mono.Unix.Catalog.GetString("exportprofile tracks add syntax tooltip");
			this.tvProfileHeaderSyntax.TooltipText = Mono.Unix.Catalog.GetString("exportprofile header syntax tooltip");
			this.tvProfileTracksSyntax.TooltipText = Mono.Unix.Catalog.GetString("exportprofile tracks syntax tooltip");
			this.tvProfileFooterSyntax.TooltipText = Mono.Unix.Catalog.GetString("exportprofile bottom syntax tooltip");
		}
		
		/// <summary>
		/// Sets up a single text column whose renderer reads the name from the profile object
		/// through renderProfileName rather than from a string column. The cell is editable, and a
		/// finished edit goes to profileNameCell_Edited. The list is filled last, once the model
		/// and the column exist.
		/// </summary>
		public void prepareTvExportProfiles() {
			log.debug("prepareTvExportProfiles of ExportWindow called");
			this.lsProfileData = new Gtk.ListStore(typeof(ExportProfile));
			this.tvExportProfiles.Model = this.lsProfileData;
			Gtk.TreeViewColumn tvcProfileName = new Gtk.TreeViewColumn();
			Gtk.CellRendererText crtProfileName = new Gtk.CellRendererText();
			crtProfileName.Editable = true;
			crtProfileName.Edited += new Gtk.EditedHandler(this.profileNameCell_Edited);
			tvcProfileName.PackStart(crtProfileName, true);
			tvcProfileName.SetCellDataFunc(crtProfileName, new Gtk.TreeCellDataFunc(this.renderProfileName));
			this.tvExportProfiles.AppendColumn(tvcProfileName);
			this.fillProfileList();
		}
		
		/// <summary>
		/// Appends one row per profile ID, in the order getProfileIDs returns them; a null array
		/// leaves the list empty.
		/// </summary>
		private void fillProfileList() {
			int[] arrProfileIDs = this.epfAvailableProfiles.getProfileIDs();
			if (arrProfileIDs != null) {
				foreach (int iProfileID in arrProfileIDs) {
					this.lsProfileData.AppendValues(this.epfAvailableProfiles.getProfileByID(iProfileID));
				}
			}
		}
		
		/// <summary>
		/// Copies the selected profile's filename and three syntax texts into the editor and
		/// enables it. With no row selected it empties and disables the fields and the insert
		/// buttons. Each assignment fires that widget's change handler, which writes the same value
		/// back into the selected profile and saves, so one reload can trigger several saves.
		/// </summary>
		public void readExportProfile() {
			log.debug("readExportProfile of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				ExportProfile epCurrentProfile = (ExportProfile)this.lsProfileData.GetValue(tiSelection, 0);
				this.entProfileFilename.IsEditable = true;
				this.tvProfileHeaderSyntax.Editable = true;
				this.tvProfileTracksSyntax.Editable = true;
				this.tvProfileFooterSyntax.Editable = true;
				this.btnProfileFilenameSarch.Sensitive = true;
				log.debug("epCurrentProfile.getStrFilename() = " + epCurrentProfile.getStrFilename());
				this.entProfileFilename.Text = epCurrentProfile.getStrFilename();
				log.debug("epCurrentProfile.getStrSyntaxHeader() = " + epCurrentProfile.getStrSyntaxHeader());
				this.tvProfileHeaderSyntax.Buffer.Text = epCurrentProfile.getStrSyntaxHeader();
				log.debug("epCurrentProfile.getStrSyntaxTracks() = " + epCurrentProfile.getStrSyntaxTracks());
				this.tvProfileTracksSyntax.Buffer.Text = epCurrentProfile.getStrSyntaxTracks();
				log.debug("epCurrentProfile.getStrSyntaxFooter() = " + epCurrentProfile.getStrSyntaxFooter());
				this.tvProfileFooterSyntax.Buffer.Text = epCurrentProfile.getStrSyntaxFooter();
				this.btnProfileHeaderSyntax.Sensitive = true;
				this.btnProfileTracksSyntax.Sensitive = true;
				this.btnProfileBottomSyntax.Sensitive = true;
			} else {
				this.entProfileFilename.IsEditable = false;
				this.tvProfileHeaderSyntax.Editable = false;
				this.tvProfileTracksSyntax.Editable = false;
				this.tvProfileFooterSyntax.Editable = false;
				this.btnProfileFilenameSarch.Sensitive = false;
				this.entProfileFilename.Text = "";
				this.tvProfileHeaderSyntax.Buffer.Text = "";
				this.tvProfileTracksSyntax.Buffer.Text = "";
				this.tvProfileFooterSyntax.Buffer.Text = "";
				this.btnProfileHeaderSyntax.Sensitive = false;
				this.btnProfileTracksSyntax.Sensitive = false;
				this.btnProfileBottomSyntax.Sensitive = false;
			}
		}
		
		/// <summary>
		/// Cell data function called for each visible row; it shows the profile's current name, so
		/// a changed name appears on the next redraw of that row.
		/// </summary>
		private void renderProfileName(Gtk.TreeViewColumn _tvcColumn, Gtk.CellRenderer _crCell, Gtk.TreeModel _tmModel, Gtk.TreeIter _tiIter) {
			ExportProfile epProfile = (ExportProfile)_tmModel.GetValue(_tiIter, 0);
			(_crCell as Gtk.CellRendererText).Text = epProfile.getStrName();
		}
		
		/// <summary>
		/// The edited cell reports its row as a path string, which is turned into an iterator here.
		/// Storing the same object back with SetValue marks the row changed so the view redraws the
		/// new name. Any exception is only logged, and the dialog stays open.
		/// </summary>
		private void profileNameCell_Edited(object o, Gtk.EditedArgs args) {
			try {
				Gtk.TreeIter tiEdited;
				this.lsProfileData.GetIter(out tiEdited, new Gtk.TreePath(args.Path));
				ExportProfile epProfile = (ExportProfile)this.lsProfileData.GetValue(tiEdited, 0);
				epProfile.setStrName(args.NewText);
				this.lsProfileData.SetValue(tiEdited, 0, epProfile);
				this.saveProfilesWithErrorMessage();
			} catch (Exception ex) {
				log.error(ex.ToString());
			}
		}
		
		/// <summary>
		/// Runs a message dialog with a single OK button, blocking until it is dismissed, then
		/// destroys it.
		/// </summary>
		private void showMessage(Gtk.DialogFlags _dfFlags, Gtk.MessageType _mtType, string _strMessage) {
			Gtk.MessageDialog mdMessage = new Gtk.MessageDialog(this, _dfFlags, _mtType, Gtk.ButtonsType.Ok, _strMessage);
			mdMessage.Run();
			mdMessage.Destroy();
		}
		
		/// <summary>
		/// Saves every profile in the collection. On failure it shows an error dialog and returns
		/// false, which the OK handler uses to stop before exporting.
		/// </summary>
		private bool saveProfilesWithErrorMessage() {
			if (!this.epfAvailableProfiles.saveProfiles()) {
				this.showMessage(Gtk.DialogFlags.DestroyWithParent, Gtk.MessageType.Error, Mono.Unix.Catalog.GetString("exportWindowErrorSavingProfiles"));
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Asks for confirmation first, and only a Yes answer resets. After a successful reset the
		/// collection is reloaded, the list is rebuilt from it and the editor is refreshed. The
		/// cleared list has no selected row, so the fields end up empty and disabled.
		/// </summary>
		protected void btnResetClicked(object sender, EventArgs e) {
			log.debug("btnResetClicked");
			Gtk.MessageDialog mdQuestion = new Gtk.MessageDialog(this, Gtk.DialogFlags.Modal, Gtk.MessageType.Question, Gtk.ButtonsType.YesNo, Mono.Unix.Catalog.GetString("Warning! Resetting the export profiles causes all export profiles to be deleted. There is no way to restore them. Do you really want to continue?"));
			int iResult = mdQuestion.Run();
			mdQuestion.Destroy();
			if (iResult == (int)Gtk.ResponseType.Yes) {
				if (!this.epfAvailableProfiles.resetProfiles()) {
					this.showMessage(Gtk.DialogFlags.Modal, Gtk.MessageType.Error, Mono.Unix.Catalog.GetString("Error! Resetting of export profiles failed. Please restart the application!"));
				} else {
					this.epfAvailableProfiles.loadProfiles();
					this.lsProfileData.Clear();
					this.fillProfileList();
					this.readExportProfile();
				}
			}
		}
		
		/// <summary>
		/// Destroys the dialog without a further save; edits made so far were already saved as they
		/// happened.
		/// </summary>
		protected void buttonCancelClicked(object sender, EventArgs e) {
			log.debug("buttonCancelClicked of ExportWindow called");
			this.Destroy();
		}
		
		/// <summary>
		/// Copies the three syntax views into the selected profile once more, saves, checks that
		/// the profile can be exported and exports the main window's cuesheet with it. The dialog
		/// closes only after a successful export. A failed save, check or export leaves it open
		/// with a message.
		/// </summary>
		protected void buttonOkClicked(object sender, EventArgs e) {
			log.debug("buttonOkClicked of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				ExportProfile epCurrentProfile = (ExportProfile)this.lsProfileData.GetValue(tiSelection, 0);
				epCurrentProfile.setStrSyntaxHeader(this.tvProfileHeaderSyntax.Buffer.Text);
				epCurrentProfile.setStrSyntaxTracks(this.tvProfileTracksSyntax.Buffer.Text);
				epCurrentProfile.setStrSyntaxFooter(this.tvProfileFooterSyntax.Buffer.Text);
				if (this.epfAvailableProfiles != null) {
					if (this.saveProfilesWithErrorMessage()) {
						if (epCurrentProfile.checkIfExportable()) {
							if (!epCurrentProfile.export(this.mwParent.getObjProgram().getObjCuesheet())) {
								this.showMessage(Gtk.DialogFlags.DestroyWithParent, Gtk.MessageType.Error, Mono.Unix.Catalog.GetString("exportWindowExportError"));
							} else {
								Gtk.MessageDialog mdOpenExport = new Gtk.MessageDialog(this, Gtk.DialogFlags.Modal, Gtk.MessageType.Question, Gtk.ButtonsType.YesNo, Mono.Unix.Catalog.GetString("exportWindowOpenExport"));
								int iResult = mdOpenExport.Run();
								if (iResult == (int)Gtk.ResponseType.Yes) {
									// A null filename becomes empty so the quoting below works on
									// a string.
									string strFilename = epCurrentProfile.getStrFilename() ?? "";
									try {
										// On Unix the file goes to xdg-open with its name wrapped
										// in double quotes and any embedded quotes escaped, so a
										// name with spaces stays one argument: /tmp/my list.txt is
										// passed as "/tmp/my list.txt". On other platforms the
										// filename itself goes to Process.Start, which opens it
										// with its associated program.
										if (Environment.OSVersion.Platform == PlatformID.Unix) {
											log.info("Found OSVersion.Platform = PlatformID.Unix");
											System.Diagnostics.Process.Start("xdg-open", "\"" + strFilename.Replace("\"", "\\\"") + "\"");
										} else {
											log.info("Found OSVersion.Platform != PlatformID.Unix");
											System.Diagnostics.Process.Start(strFilename);
										}
									} catch (System.ComponentModel.Win32Exception ex) {
										log.error(ex.ToString());
									}
								}
								mdOpenExport.Destroy();
								this.Destroy();
							}
						} else {
							this.showMessage(Gtk.DialogFlags.DestroyWithParent, Gtk.MessageType.Error, Mono.Unix.Catalog.GetString("exportWindowExportNotPossible"));
						}
					}
				}
			} else {
				this.showMessage(Gtk.DialogFlags.DestroyWithParent, Gtk.MessageType.Info, Mono.Unix.Catalog.GetString("exportWindowNoProfileSelected"));
			}
		}
		
		/// <summary>
		/// Appends the collection's new profile as a row and saves. The new row is not selected, so
		/// the editor keeps showing the current selection.
		/// </summary>
		protected void btnNewProfileClicked(object sender, EventArgs e) {
			log.debug("btnNewProfileClicked of ExportWindow called");
			if (this.epfAvailableProfiles != null) {
				this.lsProfileData.AppendValues(this.epfAvailableProfiles.addNewExportProfile());
				this.saveProfilesWithErrorMessage();
			}
		}
		
		/// <summary>
		/// Puts the name cell of the selected row into edit mode. The new name is stored and saved
		/// in profileNameCell_Edited when editing ends.
		/// </summary>
		protected void btnRenameProfileClicked(object sender, EventArgs e) {
			log.debug("btnRenameProfileClicked of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				// With a single selection GetSelectedRows yields the one selected path, so index 0
				// is that row.
				Gtk.TreePath[] arrSelectedRows = this.tvExportProfiles.Selection.GetSelectedRows();
				this.tvExportProfiles.SetCursor(arrSelectedRows[0], this.tvExportProfiles.Columns[0], true);
				this.saveProfilesWithErrorMessage();
			} else {
				this.showMessage(Gtk.DialogFlags.DestroyWithParent, Gtk.MessageType.Info, Mono.Unix.Catalog.GetString("exportWindowNoProfileSelected"));
			}
		}
		
		/// <summary>
		/// The row leaves the list only after the collection has removed the profile by its ID, so
		/// a failed removal changes neither. The editor is refreshed in either case to match
		/// whatever row is still selected.
		/// </summary>
		protected void btnDeleteProfileClicked(object sender, EventArgs e) {
			log.debug("btnDeleteProfileClicked of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				Gtk.MessageDialog mdQuestion = new Gtk.MessageDialog(this, Gtk.DialogFlags.Modal, Gtk.MessageType.Question, Gtk.ButtonsType.YesNo, Mono.Unix.Catalog.GetString("generalReallyDelete"));
				int iResult = mdQuestion.Run();
				mdQuestion.Destroy();
				if (iResult == (int)Gtk.ResponseType.Yes) {
					ExportProfile epProfile = (ExportProfile)this.lsProfileData.GetValue(tiSelection, 0);
					if (!this.epfAvailableProfiles.removeProfileByID(epProfile.getIntID())) {
						this.showMessage(Gtk.DialogFlags.DestroyWithParent, Gtk.MessageType.Error, Mono.Unix.Catalog.GetString("exportWindowRemovalError"));
					} else {
						this.lsProfileData.Remove(ref tiSelection);
						this.saveProfilesWithErrorMessage();
					}
					this.readExportProfile();
				}
			}
		}
		
		/// <summary>
		/// Choosing a file stores its name in the profile and shows it in the entry. Setting the
		/// entry's text fires entProfileFilenameChanged, which saves the collection. Cancel leaves
		/// both unchanged.
		/// </summary>
		protected void btnProfileFilenameSarchClicked(object sender, EventArgs e) {
			log.debug("btnProfileFilenameSarchClicked of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				ExportProfile epCurrentProfile = (ExportProfile)this.lsProfileData.GetValue(tiSelection, 0);
				Gtk.FileChooserDialog fcdSaveAs = new Gtk.FileChooserDialog(Mono.Unix.Catalog.GetString("generalSaveAsTitle"), this, Gtk.FileChooserAction.Save, Mono.Unix.Catalog.GetString("generalCancel"), Gtk.ResponseType.Cancel, Mono.Unix.Catalog.GetString("generalSave"), Gtk.ResponseType.Ok);
				int iResult = fcdSaveAs.Run();
				if (iResult == (int)Gtk.ResponseType.Ok) {
					epCurrentProfile.setStrFilename(fcdSaveAs.Filename);
					this.entProfileFilename.Text = fcdSaveAs.Filename;
				}
				fcdSaveAs.Destroy();
			}
		}
		
		/// <summary>
		/// Adds a menu item that inserts the placeholder at the text view's cursor by rebuilding
		/// the whole text. With the text "ab" and the cursor at offset 1, choosing "%title%" gives
		/// "a%title%b". Replacing the text fires the buffer's change handler, which stores and
		/// saves it.
		/// </summary>
		private void addSyntaxMenuItem(Gtk.Menu _mMenu, string _strLabel, Gtk.TextView _tvTarget, string _strPlaceholder) {
			Gtk.MenuItem miItem = new Gtk.MenuItem(_strLabel);
			miItem.Activated += (o, args) => {
				_tvTarget.Buffer.Text = _tvTarget.Buffer.Text.Substring(0, _tvTarget.Buffer.CursorPosition) + _strPlaceholder + _tvTarget.Buffer.Text.Substring(_tvTarget.Buffer.CursorPosition);
			};
			_mMenu.Add(miItem);
		}
		
		/// <summary>
		/// Offers the two disc placeholders for the header and pops the menu up under the button at
		/// the current event time. With no row selected it does nothing.
		/// </summary>
		protected void btnProfileHeaderSyntaxClicked(object sender, EventArgs e) {
			log.debug("btnProfileHeaderSyntaxClicked of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				Gtk.Menu mSyntax = new Gtk.Menu();
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("generalCDArtist"), this.tvProfileHeaderSyntax, "%cdartist%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("generalCDTitle"), this.tvProfileHeaderSyntax, "%cdtitle%");
				mSyntax.ShowAll();
				mSyntax.Popup(null, this.btnProfileHeaderSyntax, new Gtk.MenuPositionFunc(this.headerSyntaxMenuPositionFunc), 0u, Gtk.Global.CurrentEventTime);
			}
		}
		
		/// <summary>
		/// The track syntax gets the two disc placeholders plus per-track ones: position, artist,
		/// title, begin, end, length, pregap, ISRC and flags.
		/// </summary>
		protected void btnProfileTracksSyntaxClicked(object sender, EventArgs e) {
			log.debug("btnProfileTracksSyntaxClicked of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				Gtk.Menu mSyntax = new Gtk.Menu();
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("generalCDArtist"), this.tvProfileTracksSyntax, "%cdartist%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("generalCDTitle"), this.tvProfileTracksSyntax, "%cdtitle%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("mainWindowTrackNumber"), this.tvProfileTracksSyntax, "%position%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("mainWindowArtist"), this.tvProfileTracksSyntax, "%artist%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("mainWindowTitle"), this.tvProfileTracksSyntax, "%title%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("mainWindowBegin"), this.tvProfileTracksSyntax, "%begin%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("mainWindowEnd"), this.tvProfileTracksSyntax, "%end%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("mainWindowLength"), this.tvProfileTracksSyntax, "%length%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("pregap"), this.tvProfileTracksSyntax, "%pregap%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("isrc"), this.tvProfileTracksSyntax, "%isrc%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("flags"), this.tvProfileTracksSyntax, "%flags%");
				mSyntax.ShowAll();
				mSyntax.Popup(null, this.btnProfileTracksSyntax, new Gtk.MenuPositionFunc(this.trackSyntaxMenuPositionFunc), 0u, Gtk.Global.CurrentEventTime);
			}
		}
		
		/// <summary>
		/// The footer gets the same two disc placeholders as the header.
		/// </summary>
		protected void btnProfileBottomSyntaxClicked(object sender, EventArgs e) {
			log.debug("btnProfileBottomSyntaxClicked of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				Gtk.Menu mSyntax = new Gtk.Menu();
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("generalCDArtist"), this.tvProfileFooterSyntax, "%cdartist%");
				this.addSyntaxMenuItem(mSyntax, Mono.Unix.Catalog.GetString("generalCDTitle"), this.tvProfileFooterSyntax, "%cdtitle%");
				mSyntax.ShowAll();
				mSyntax.Popup(null, this.btnProfileBottomSyntax, new Gtk.MenuPositionFunc(this.bottomSyntaxMenuPositionFunc), 0u, Gtk.Global.CurrentEventTime);
			}
		}
		
		/// <summary>
		/// Places the menu's top-left corner under the header insert button. It adds the button's
		/// allocation offset and height to the dialog's position. With the dialog at (100, 50) and
		/// the button at X 600, Y 80 with height 30, the menu goes to (700, 160). Push-in lets GTK
		/// move the menu back onto the screen.
		/// </summary>
		private void headerSyntaxMenuPositionFunc(Gtk.Menu _menu, out int _x, out int _y, out bool _push_in) {
			int iX;
			int iY;
			this.GetPosition(out iX, out iY);
			iX += this.btnProfileHeaderSyntax.Allocation.X;
			iY += this.btnProfileHeaderSyntax.Allocation.Y;
			iY += this.btnProfileHeaderSyntax.Allocation.Height;
			_x = iX;
			_y = iY;
			_push_in = true;
		}
		
		/// <summary>
		/// Same placement, measured from the track insert button.
		/// </summary>
		private void trackSyntaxMenuPositionFunc(Gtk.Menu _menu, out int _x, out int _y, out bool _push_in) {
			int iX;
			int iY;
			this.GetPosition(out iX, out iY);
			iX += this.btnProfileTracksSyntax.Allocation.X;
			iY += this.btnProfileTracksSyntax.Allocation.Y;
			iY += this.btnProfileTracksSyntax.Allocation.Height;
			_x = iX;
			_y = iY;
			_push_in = true;
		}
		
		/// <summary>
		/// Same placement, measured from the footer insert button.
		/// </summary>
		private void bottomSyntaxMenuPositionFunc(Gtk.Menu _menu, out int _x, out int _y, out bool _push_in) {
			int iX;
			int iY;
			this.GetPosition(out iX, out iY);
			iX += this.btnProfileBottomSyntax.Allocation.X;
			iY += this.btnProfileBottomSyntax.Allocation.Y;
			iY += this.btnProfileBottomSyntax.Allocation.Height;
			_x = iX;
			_y = iY;
			_push_in = true;
		}
		
		/// <summary>
		/// Reloads the editor only when the selected row holds a different profile object than last
		/// time. Moving the cursor within the same row leaves the fields as they are. With no row
		/// selected nothing changes, including the remembered profile.
		/// </summary>
		protected void tvExportProfilesCursorChanged(object sender, EventArgs e) {
			log.debug("tvExportProfilesCursorChanged of ExportWindow called");
			Gtk.TreeIter tiCurrentSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiCurrentSelection)) {
				log.debug("this.tvExportProfiles.Selection.GetSelected(out tiCurrentSelection) == true");
				ExportProfile epCurrentSelection = (ExportProfile)this.lsProfileData.GetValue(tiCurrentSelection, 0);
				log.info("epCurrentSelection = " + epCurrentSelection);
				log.info("this.epCurrentlySelected = " + this.epCurrentlySelected);
				if (!object.ReferenceEquals(epCurrentSelection, this.epCurrentlySelected)) {
					log.info("Selection changed, so lets reload the export profile.");
					this.readExportProfile();
				}
				this.epCurrentlySelected = epCurrentSelection;
			}
		}
		
		/// <summary>
		/// Every change to the entry, typed or set in code, stores the text as the selected
		/// profile's filename and saves the collection.
		/// </summary>
		protected void entProfileFilenameChanged(object sender, EventArgs e) {
			log.debug("entProfileFileExtensionChanged of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				((ExportProfile)this.lsProfileData.GetValue(tiSelection, 0)).setStrFilename(((Gtk.Entry)sender).Text);
				this.saveProfilesWithErrorMessage();
			}
		}
		
		/// <summary>
		/// Stores the sending buffer's whole text as the header syntax of the selected profile and
		/// saves; the sender must be a TextBuffer for the cast to succeed.
		/// </summary>
		protected void profileHeaderSyntaxChanged(object sender, EventArgs e) {
			log.debug("profileHeaderSyntaxChanged of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				((ExportProfile)this.lsProfileData.GetValue(tiSelection, 0)).setStrSyntaxHeader(((Gtk.TextBuffer)sender).Text);
				this.saveProfilesWithErrorMessage();
			}
		}
		
		/// <summary>
		/// Same as the header handler, for the track syntax.
		/// </summary>
		protected void profileTracksSyntaxChanged(object sender, EventArgs e) {
			log.debug("profileTracksSyntaxChanged of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				((ExportProfile)this.lsProfileData.GetValue(tiSelection, 0)).setStrSyntaxTracks(((Gtk.TextBuffer)sender).Text);
				this.saveProfilesWithErrorMessage();
			}
		}
		
		/// <summary>
		/// Same as the header handler, for the footer syntax.
		/// </summary>
		protected void profileBottomSyntaxChanged(object sender, EventArgs e) {
			log.debug("profileBottomSyntaxChanged of ExportWindow called");
			Gtk.TreeIter tiSelection;
			if (this.tvExportProfiles.Selection.GetSelected(out tiSelection)) {
				((ExportProfile)this.lsProfileData.GetValue(tiSelection, 0)).setStrSyntaxFooter(((Gtk.TextBuffer)sender).Text);
				this.saveProfilesWithErrorMessage();
			}
		}
	}
}
