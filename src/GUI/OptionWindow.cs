/*
 * Shows a modal options dialog that mirrors an Option object in Gtk widgets and writes the values
 * back when the user confirms. Build lays out five notebook pages and hooks up most signals. The
 * constructor then fills the language and update-check combos and records the last two pages as
 * expert-only pages. refreshAllDisplayedValues copies the Option's values into the widgets and
 * attaches the language and update-URL change handlers; btnOkClicked copies them back, saves the
 * option file and refreshes the main window, while btnResetClicked resets and saves instead. Two
 * combos are keyed by row index, so the order in which their rows are inserted must match what
 * Option expects. Other handlers keep the input file scheme free of duplicate placeholders, check
 * the update URL when the entry loses focus, and enable the proxy fields that fit the chosen proxy
 * mode.
 */
using System.Collections.Generic;
using AudioCuesheetEditor.FileAccess;
using Gtk;
using Gdk;
using Mono.Unix;
using Logfile=AudioCuesheetEditor.FileAccess.Logfile;

namespace AudioCuesheetEditor.GUI
{
	/* Der OptionWindow dient der Anzeige und Manipulation der Optionendatei.
	 * Wichtige Abhaendigkeiten:
	 * 1.Programm genau eine OptionWindow.
	 * 2.OptionWindow hat genau eine Optionsdatei
	 * 3.Programm hat genau eine Optionsdatei. (wegen Abhaendigkeit OptionWindow has Datei)
	 */
	public class OptionWindow : Gtk.Dialog
	{
		/// <summary>
		/// One logger shared by all instances, obtained for the declaring type found through
		/// reflection, so every line it writes is tagged with this class.
		/// </summary>
		private static readonly  Logfile log= Logfile.getLogfile(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// The Option being edited. refreshAllDisplayedValues reads the widgets' values from it,
		/// btnOkClicked and btnResetClicked write to it, and its option file is what gets saved.
		/// </summary>
		private Option objOption;
		/// <summary>
		/// Text the update URL entry held when it gained focus. It is put back when the user
		/// rejects an invalid URL on focus-out.
		/// </summary>
		private string strUpdateXMLUrl="";
		/// <summary>
		/// Set by the update URL entry's Changed handler and cleared on focus-out, so the URL is
		/// checked only when the text was edited since the last check.
		/// </summary>
		private bool bUpdateURLChanged;
		
		/// <summary>
		/// Maps each expert-only notebook page to its tab label text, filled once in the
		/// constructor. The text is kept because a page removed from the notebook needs its label
		/// set again when it is re-added.
		/// </summary>
		private Dictionary<Widget,string> dPagesExpertOptions;
		
		/// <summary>
		/// The widget fields below are created, configured and packed in Build; the other methods
		/// read and set their state directly.
		/// </summary>
		private Gtk.CheckButton cbExpertOptions;
		private Gtk.Notebook nbOptions;
		private Gtk.VBox vbox2;
		private Gtk.Frame frame1;
		private Gtk.Alignment GtkAlignment3;
		private Gtk.VBox vbox6;
		private Gtk.HBox hbox9;
		private Gtk.Label lblSelectedLanguage;
		private Gtk.ComboBox cbSelectedLanguage;
		private Gtk.HBox hbox10;
		private Gtk.CheckButton cbShowStatusbar;
		private Gtk.CheckButton cbToolbarVisible;
		private Gtk.CheckButton cbShowTimeSpansInCuesheetStyle;
		private Gtk.HBox hbox16;
		private Gtk.CheckButton cbSaveColumnWidth;
		private Gtk.Label lblVisibleOptions;
		private Gtk.Frame frame2;
		private Gtk.Alignment GtkAlignment4;
		private Gtk.VBox vbox7;
		private Gtk.HBox hbox11;
		private Gtk.Label lblLastProjectCount;
		private Gtk.SpinButton sbLastProjectCount;
		private Gtk.HBox hbox12;
		private Gtk.Label lblAutomaticSave;
		private Gtk.SpinButton sbAutomaticSave;
		private Gtk.HBox hbox8;
		private Gtk.Label lblUpdateCheck;
		private Gtk.ComboBox cbUpdateCheck;
		private Gtk.HBox hbox13;
		private Gtk.Label lblUserOptions;
		private Gtk.Label nbLblPageGeneral;
		private Gtk.VBox vbox3;
		private Gtk.Frame frame3;
		private Gtk.Alignment GtkAlignment5;
		private Gtk.VBox vbox8;
		private Gtk.HBox hbox3;
		private Gtk.CheckButton cbAbsolutePathInCuesheet;
		private Gtk.CheckButton cbCheckForExistingAudiofile;
		private Gtk.HBox hbox1;
		private Gtk.CheckButton cbAutomaticallyCalculateTimespans;
		private Gtk.Label GtkLabel10;
		private Gtk.Label nbLblPageCuesheetOptions;
		private Gtk.VBox vbox4;
		private Gtk.HBox hbox6;
		private Gtk.Label lblInputfileScheme;
		private Gtk.Entry entInputfileScheme;
		private Gtk.Button btnInputfileScheme;
		private Gtk.Label nbLblPageImportOptions;
		private Gtk.Frame frame4;
		private Gtk.Alignment GtkAlignment6;
		private Gtk.VBox vbox9;
		private Gtk.RadioButton rbNoProxy;
		private Gtk.RadioButton rbUseSystemProxy;
		private Gtk.RadioButton rbManualProxy;
		private Gtk.HBox hbox4;
		private Gtk.Label lblProxyAdress;
		private Gtk.Entry entProxyAddress;
		private Gtk.Label lblProxyPort;
		private Gtk.SpinButton sbProxyPort;
		private Gtk.HBox hbox5;
		private Gtk.Label lblNoProxyFor;
		private Gtk.VBox vbox11;
		private Gtk.ScrolledWindow GtkScrolledWindow;
		private Gtk.TextView tvNoProxyFor;
		private Gtk.Label label5;
		private Gtk.HBox hbox14;
		private Gtk.CheckButton cbProxyNeedsAuthentication;
		private Gtk.HBox hbox15;
		private Gtk.Label lblProxyUsername;
		private Gtk.Entry entProxyUsername;
		private Gtk.Label lblProxyPassword;
		private Gtk.Entry entProxyPassword;
		private Gtk.Label lblProxyDomain;
		private Gtk.Entry entProxyDomain;
		private Gtk.Label GtkLabel13;
		private Gtk.Label nbLblNetworkOptions;
		private Gtk.VBox vbox5;
		private Gtk.HBox hbox7;
		private Gtk.Label lblUpdateXMLUrl;
		private Gtk.Entry entUpdateXMLUrl;
		private Gtk.HBox hbox2;
		private Gtk.CheckButton cbEnableMediakeyboardHotkeys;
		private Gtk.Label nbLblAdvancedOptions;
		private Gtk.Button btnOk;
		private Gtk.Button btnCancel;
		private Gtk.Button btnReset;
		
		/// <summary>
		/// Takes the Option to edit and builds the dialog around it. The combos exist only after
		/// Build, so Build must run before they are filled. Values are not loaded here;
		/// refreshAllDisplayedValues does that and also attaches the language and URL change
		/// handlers.
		/// </summary>
		public OptionWindow (Option _objOption):base()
		{
			log.debug("OptionWindow constructor called with "+_objOption.ToString());
			if(_objOption == null){
				throw new System.Exception("Error! You need to provide a Option class object!");
			}
			// The Option is stored and this window is registered with it before any widget is
			// built.
			this.objOption=_objOption;
			this.objOption.setObjOptionswindow(this);
			this.Build();
			this.addLanguagesToCbSelectedLanguage ();
			this.addUpdatesToCbUpdateCheck ();
			this.addTooltips();
			// Replaces the 0 to 100 range given in Build with the upper bound defined by Option.
			this.sbLastProjectCount.SetRange(0,Option.CONST_INT_MAX_LAST_PROJECT_COUNT);
			// Masks the proxy password with the invisible character set in Build.
			entProxyPassword.Visibility=false;
			
			// After Build the pages are general, cuesheet, import, network and advanced, so
			// NPages-2 and NPages-1 pick the network and advanced pages. This must run before
			// SwitchExpertOptionsView first removes them; otherwise other pages would be captured
			// as the expert pages.
			this.dPagesExpertOptions = new Dictionary<Widget,string>();
			this.dPagesExpertOptions.Add(this.nbOptions.GetNthPage(this.nbOptions.NPages-2),this.nbOptions.GetTabLabelText(this.nbOptions.GetNthPage(this.nbOptions.NPages-2)));
			this.dPagesExpertOptions.Add(this.nbOptions.GetNthPage(this.nbOptions.NPages-1),this.nbOptions.GetTabLabelText(this.nbOptions.GetNthPage(this.nbOptions.NPages-1)));
		}
		
		// Setzt die Optionendatei
		public void setObjOption(Option _objOption){
			// Replaces the edited Option only when the argument is non-null; null keeps the
			// current one. The widgets are not reloaded, so refreshAllDisplayedValues has to
			// follow for them to show the new values.
			try{
			if(_objOption != null){
				this.objOption=_objOption;
			}
			}catch(System.Exception e){
				log.error(e.ToString());
			}
		}
		
		/// <summary>
		/// Returns the Option this dialog edits: the one passed to the constructor, or the one last
		/// given to setObjOption.
		/// </summary>
		public Option getObjOption(){
			return this.objOption;
		}
		
		/** Refreshed die angezeigten Werte im Optionwindow mit dem Inhalt der
		 * Optionendatei, die im Optionenwindow enthalten ist.
		 ***/
		public void refreshAllDisplayedValues(){
			// The language handler is detached first so that selecting the stored language from
			// code does not pop up the restart notice; it is attached again further down. Build
			// never attaches this handler, so the notice can appear only after this method has run
			// once.
			this.cbSelectedLanguage.Changed-=cbSelectedLanguageChanged;
			this.setSelectedLanguageInCbSelectedLanguage(this.objOption.getSelectedLanguage());
			this.setCbAbsolutePathInCuesheetChecked(this.objOption.getBSaveAudioFilenameAbsoluteInCuesheet());
			this.entInputfileScheme.Text= this.objOption.getStrInputfileScheme();
			this.entUpdateXMLUrl.Text=this.objOption.getStrVersionXmlURL();
			this.cbAutomaticallyCalculateTimespans.Active=this.objOption.getBAutomaticallyCalculateTimeSpans();
			// The URL Changed handler is attached only after the entry text is filled. Loading the
			// stored URL therefore does not mark it as edited and does not cause a check on the
			// next focus-out.
			this.entUpdateXMLUrl.Changed +=entUpdateXMLURLChanged;
			this.cbCheckForExistingAudiofile.Active=this.objOption.getBCheckForExistingAudiofile();
			// The spin button is loaded through its text, matching btnOkClicked, which reads it
			// back with int.Parse.
			this.sbLastProjectCount.Text=this.objOption.getIntLastProjectCount().ToString();
			this.setSelectedUpdateInCbUpdateCheck(this.objOption.getStrUpdateCheck());
			this.cbShowStatusbar.Active=this.objOption.getBShowStatusbar();
			this.sbAutomaticSave.Value=this.objOption.getIntAutosaveTime();
			this.cbToolbarVisible.Active=this.objOption.getBToolbarVisible();
			this.cbSelectedLanguage.Changed +=cbSelectedLanguageChanged;
			this.cbShowTimeSpansInCuesheetStyle.Active = this.objOption.getBShowTimeSpansInCuesheetStyle();
			this.cbEnableMediakeyboardHotkeys.Active=this.objOption.getBMediakeyboardHotkeyRecognition();
			
			// In GTK, setting Active on a toggle or radio button emits its clicked signal when the
			// state changes, so the proxy sensitivity handlers also run here. In the manual case
			// the authentication box is set after the radio, and its own clicked handler then
			// corrects the credential fields that rbManualProxyClicked had set from the box's
			// earlier state.
			switch(this.objOption.getProxySetting()){
				case ProxySetting.MANUAL_PROXY:
				this.rbManualProxy.Active=true;
				this.cbProxyNeedsAuthentication.Active=this.objOption.getBProxyNeedsAuthentication();
				break;
				case ProxySetting.NO_PROXY:
				this.rbNoProxy.Active=true;
				break;
				case ProxySetting.SYSTEM_DEFAULT_PROXY:
				this.rbUseSystemProxy.Active=true;
				break;
			}
			// The proxy details are loaded whatever mode is selected, so switching to manual later
			// shows the stored values.
			this.entProxyAddress.Text=this.objOption.getStrProxyAddress();
			this.sbProxyPort.Value=this.objOption.getIntProxyPort();
			this.tvNoProxyFor.Buffer.Text=this.objOption.getStrProxyByPass();
			this.entProxyUsername.Text=this.objOption.getStrProxyUser();
			this.entProxyPassword.Text=this.objOption.getStrProxyPassword();
			this.entProxyDomain.Text=this.objOption.getStrProxyDomain();
			this.cbSaveColumnWidth.Active = this.objOption.SaveColumnWidthInsideOptions;
			// SwitchExpertOptionsView is also called directly because Toggled fires only when
			// Active actually changes. Without this call the notebook pages would not match the
			// stored setting whenever it equals the checkbox's current state.
			this.cbExpertOptions.Active= this.objOption.ExpertOptionsEnabled;
			this.SwitchExpertOptionsView();
			
		}
		
		/** Adds Tooltips to the GUI-Components in this Window
		 * */
		public void addTooltips(){
			// Only these three widgets get tooltips. The strings go through Catalog, so they
			// follow the active translation.
			this.btnInputfileScheme.TooltipText= Catalog.GetString("textinputfile scheme tooltip");
			this.cbCheckForExistingAudiofile.TooltipText=Catalog.GetString("check for existing audiofile tooltip");
			this.sbAutomaticSave.TooltipText=Catalog.GetString("automatic save tooltip");
			
		}
		/* Fuegt die Sprachen zur Sprachauswahlcheckbox.
		 */
		public void addLanguagesToCbSelectedLanguage(){
			// Each language is inserted at index 0, so the combo lists them in the reverse of the
			// array order. System is inserted last, also at index 0, and becomes the first row.
			// For languages {A, B} the rows are System, B, A.
			// setSelectedLanguageInCbSelectedLanguage selects by this row index.
			log.debug("addLanguagesToCbSelectedLanguage");
			string[] strLanguages=this.objOption.getAvailableLanguages();
			foreach (string strLanguage in strLanguages) {
				this.cbSelectedLanguage.InsertText(0,strLanguage);
			}
			
			this.cbSelectedLanguage.InsertText(0,Catalog.GetString("System"));
			
		}
		/** fuegt updateOptions von Option zur cbUpdateCheck hinzu
		 */
		public void addUpdatesToCbUpdateCheck(){
			// Rows are added in a fixed order at indices 0 to 5. btnOkClicked passes the active
			// index to setUpdateCheck, so this order must match what Option expects for each
			// index. The rows hold translated text, which is why setSelectedUpdateInCbUpdateCheck
			// also compares against the translation.
			log.debug("addUpdatesToCbUpdateCheck of OptionWindow called");
			this.cbUpdateCheck.InsertText(0,Catalog.GetString ("EVERY_START"));
			this.cbUpdateCheck.InsertText(1,Catalog.GetString ("EVERY_DAY"));
			this.cbUpdateCheck.InsertText(2,Catalog.GetString ("EVERY_WEEK"));
			this.cbUpdateCheck.InsertText(3,Catalog.GetString ("EVERY_MONTH"));
			this.cbUpdateCheck.InsertText(4,Catalog.GetString ("EVERY_YEAR"));
			this.cbUpdateCheck.InsertText(5,Catalog.GetString ("NEVER"));
		}
		
		/** setzt die Sprache in cbSelectedLanguage
		 */
		public void setSelectedLanguageInCbSelectedLanguage(int _languageCode){
			// The argument is used directly as a row index of the language combo, where row 0 is
			// System. A negative value leaves the selection unchanged.
			log.debug("setSelectedLanguageInCbSelectedLanguage called with "+_languageCode);
			if(_languageCode>=0){
				this.cbSelectedLanguage.Active=_languageCode;
			}
		}
		
		/// <summary>
		/// Walks the combo's model from the first row and selects the first row whose text equals
		/// the argument, either as given or after translation. The rows hold translated text while
		/// the stored value may be the untranslated key. With no match, or with a null argument,
		/// the selection stays as it was; any exception is logged instead of being passed on.
		/// </summary>
		public void setSelectedUpdateInCbUpdateCheck(string _strUpdateCheck){
			log.debug("setSelectedUpdateInCbUpdateCheck of OptionWindow called with "+_strUpdateCheck);
			try{
			if(_strUpdateCheck!= null){
				TreeIter iter;
				// GetIterFirst points iter at the first row. The do-while checks that row before
				// IterNext moves on, and the loop ends after the last row.
				this.cbUpdateCheck.Model.GetIterFirst(out iter);
				do{
					GLib.Value v = new GLib.Value();
					this.cbUpdateCheck.Model.GetValue(iter,0,ref v);
					// The row text comes from column 0 through an as-cast; both comparisons are
					// exact and case-sensitive.
					if((v.Val as string).Equals(_strUpdateCheck) || (v.Val as string).Equals(Catalog.GetString(_strUpdateCheck))){
						this.cbUpdateCheck.SetActiveIter(iter);
						break;
					}
				}while(cbUpdateCheck.Model.IterNext(ref iter));
			}
			}catch(System.Exception e){
				log.error(e.ToString());
			}
		}
		
		/** markiert die Checkbox mit absoluten Pfad fuer die Audiodatei im Cuesheet
		 */
		public void setCbAbsolutePathInCuesheetChecked(bool _bChecked){
			// Sets the checkbox; any exception is logged and not passed on.
			try{
				this.cbAbsolutePathInCuesheet.Active=_bChecked;
			}catch(System.Exception e){
				log.error(e.ToString());
			}
		}
		
		
		/// <summary>
		/// Closes the dialog without writing anything to the Option; the values entered in the
		/// widgets are dropped.
		/// </summary>
		protected virtual void btnCancelClicked (object sender, System.EventArgs e)
		{
			// The widgets' values were never copied into the Option, so there is nothing to undo.
			this.Destroy();
		}

		/// <summary>
		/// Copies each widget's value into the Option, then tries to save the option file. On
		/// success the dialog is destroyed; on failure an error is shown and the dialog stays open
		/// with the user's values. In both cases the main window is refreshed and automatic saving
		/// is restarted, so the in-memory values take effect even when saving failed.
		/// </summary>
		protected virtual void btnOkClicked (object sender, System.EventArgs e)
		{
			log.debug("btnOkClicked called from OptionWindow");
			
			objOption.setBSaveAudioFilenameAbsoluteInCuesheet(this.cbAbsolutePathInCuesheet.Active);
			objOption.setStrInputfileScheme(this.entInputfileScheme.Text);
			objOption.setStrVersionXmlURL(this.entUpdateXMLUrl.Text);
			objOption.setBAutomaticallyCalculateTimeSpans(this.cbAutomaticallyCalculateTimespans.Active);
			objOption.setBCheckForExistingAudiofile(this.cbCheckForExistingAudiofile.Active);
			
			// The count is parsed from the spin button's text, the same form
			// refreshAllDisplayedValues uses to fill it.
			objOption.setIntLastProjectCount(int.Parse(this.sbLastProjectCount.Text));
			objOption.setIntAutosaveTime(((int) this.sbAutomaticSave.Value));
						
			objOption.setBToolbarVisible(this.cbToolbarVisible.Active);
			
			// The update interval is stored as the row index built in addUpdatesToCbUpdateCheck,
			// while the language below is stored as its displayed text.
			objOption.setUpdateCheck(this.cbUpdateCheck.Active);
			// ActiveText is the displayed row: System or a language name as inserted by
			// addLanguagesToCbSelectedLanguage.
			objOption.setSelectedLanguage(this.cbSelectedLanguage.ActiveText);
			this.objOption.setBShowStatusbar(this.cbShowStatusbar.Active);
		this.objOption.setBShowTimeSpansInCuesheetStyle(this.cbShowTimeSpansInCuesheetStyle.Active);
		this.objOption.setBMediakeyboardHotkeyRecognition(this.cbEnableMediakeyboardHotkeys.Active);
		
		// The three radios share one group, so exactly one is active and exactly one of these
		// branches sets the proxy mode.
		if(rbNoProxy.Active){
			objOption.setProxySetting(ProxySetting.NO_PROXY);
		}
		if(rbUseSystemProxy.Active){
			objOption.setProxySetting(ProxySetting.SYSTEM_DEFAULT_PROXY);
		}
		if(rbManualProxy.Active){
			objOption.setProxySetting(ProxySetting.MANUAL_PROXY);
		}
		// The proxy details are saved whatever the mode, so they are kept for a later switch to
		// manual.
		objOption.setStrProxyAddress(this.entProxyAddress.Text);
		objOption.setIntProxyPort(this.sbProxyPort.ValueAsInt);
		objOption.setStrProxyByPass(this.tvNoProxyFor.Buffer.Text);
		objOption.setStrProxyUser(this.entProxyUsername.Text);
		objOption.setStrProxyPassword(this.entProxyPassword.Text);
		objOption.setStrProxyDomain(this.entProxyDomain.Text);
		objOption.setBProxyNeedsAuthentication(this.cbProxyNeedsAuthentication.Active);
		this.objOption.SaveColumnWidthInsideOptions = this.cbSaveColumnWidth.Active;
		// The expert flag is stored so that refreshAllDisplayedValues can restore which pages are
		// shown the next time.
		this.objOption.ExpertOptionsEnabled= this.cbExpertOptions.Active;
		
		
		// versuche die Optionendatei zu schreiben
		if(this.objOption.getObjOptionfile().save()){
			// Schreiben war erfolgreich: schliesse Fenster
			this.Destroy();
		}else{
			// Schreiben war nicht erfolgreich.
			MessageDialog md = new MessageDialog(this, DialogFlags.Modal,
                                        MessageType.Error, 
                                        ButtonsType.Ok, Catalog.GetString ("optionWindowErrorSavingOptions"));
        	md.Run ();
        	md.Destroy();									
		}
		// Runs after both outcomes of the save. After a successful save the dialog is already
		// destroyed, but the main window still picks up the new values.
		Program.getInstance().getObjMainWindow().refresh(); // Refreshed the mainWindow, so that the changes in the options will take effect.
		// starts the after start saving
		Program.getInstance().startAutomaticSave();
	}

	/// <summary>
	/// Asks for confirmation first. On Yes the Option is reset and saved; the dialog is destroyed
	/// if saving succeeds, or an error is shown and the dialog stays open if it fails. The main
	/// window then reloads its tooltips and values, and automatic saving restarts. On No only the
	/// question is closed and nothing changes.
	/// </summary>
	protected void btnResetClicked(object sender, System.EventArgs e) {
		log.debug("btnResetClicked called");
		// DestroyWithParent ties the question's lifetime to this dialog.
		MessageDialog md = new MessageDialog(this, DialogFlags.DestroyWithParent,
                                        MessageType.Question, 
                                        ButtonsType.YesNo, Catalog.GetString ("optionWindowResetQuestion"));
        // The question dialog is destroyed in each branch right after Run returns, before any
        // further dialog can open.
        if(md.Run() == (int)ResponseType.Yes){// Benutzer will die Optionen auf den alten Stand wieder herstellen.
        	md.Destroy();
        	
        	// Reset options
         	this.objOption.resetOptions();
        	
        	// versuche die Optionendatei zu schreiben
			if(this.objOption.getObjOptionfile().save()){
				// Schreiben war erfolgreich: schliesse Fenster
				this.Destroy();
		}else{
			// Schreiben war nicht erfolgreich.
			MessageDialog md2 = new MessageDialog(this, DialogFlags.Modal,
                                        MessageType.Error, 
                                        ButtonsType.Ok, Catalog.GetString ("optionWindowErrorSavingOptions"));
        	md2.Run ();
        	md2.Destroy();									
		}
		// Unlike btnOkClicked, the reset path also makes the main window reload its tooltips
		// before refreshing.
		Program.getInstance().getObjMainWindow().addTooltips();
		Program.getInstance().getObjMainWindow().refresh(); // Refreshed the mainWindow, so that the changes in the options will take effect.
		// starts the after start saving
		Program.getInstance().startAutomaticSave();
		}else{ // Benutzer will Optionen nicht zuruecksetzen.
        	md.Destroy();
		}
	}

	/// <summary>
	/// Runs on each change of the language selection once refreshAllDisplayedValues has attached
	/// it. The new language is stored only when OK is pressed.
	/// </summary>
	protected void cbSelectedLanguageChanged(object sender, System.EventArgs e)
	{
		// The notice only informs the user; it neither reverts nor stores the selection.
		MessageDialog md = new MessageDialog(this, DialogFlags.DestroyWithParent,
                                        MessageType.Info, 
                                        ButtonsType.Ok, Catalog.GetString ("information! please restart if you changed the language in order to take effect"));
        md.Run ();
        md.Destroy();									
	}

	/// <summary>
	/// Builds a new popup menu on every click, with one item per placeholder. Each item appends its
	/// placeholder to the end of the scheme text if it is absent, or shows an error if it is
	/// already there, so the menu never adds a placeholder twice. Begin and end warn when length is
	/// present, and length warns when begin or end is present, but the placeholder is still
	/// appended after the warning. Appending changes the entry text, so entInputfileSchemeChanged
	/// runs as well.
	/// </summary>
	protected void btnInputfileSchemeClicked (object sender, System.EventArgs e)
	{
		Menu popupMenu = new Menu ();
		// The item numbers do not follow the menu order; the Add calls below set that order.
		MenuItem item1 = new MenuItem (Catalog.GetString ("mainWindowArtist"));
		MenuItem item2 = new MenuItem (Catalog.GetString ("mainWindowTitle"));
		MenuItem item3 = new MenuItem (Catalog.GetString ("mainWindowBegin"));
		MenuItem item4 = new MenuItem (Catalog.GetString ("mainWindowEnd"));
		// This item is labelled track number but inserts %position%.
		MenuItem item5 = new MenuItem (Catalog.GetString ("mainWindowTrackNumber"));
		MenuItem item6 = new MenuItem (Catalog.GetString ("mainWindowLength"));
		MenuItem item7 = new MenuItem (Catalog.GetString ("pregap"));
		MenuItem item8 = new MenuItem (Catalog.GetString ("isrc"));
		MenuItem item9 = new MenuItem (Catalog.GetString ("flags"));
		// With the scheme '%artist% - ', choosing title gives '%artist% - %title%'. Choosing
		// artist again leaves the text as it is and shows the error.
		item1.ButtonPressEvent += delegate {
			if (!(this.entInputfileScheme.Text.Contains("%artist%"))) {
				this.entInputfileScheme.Text += "%artist%";
			} else { // Inputfile scheme should only contain Artist once.
				MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Error, 
			                                        ButtonsType.Ok, Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy();
        	}
		};
		item2.ButtonPressEvent += delegate {
			if(!(this.entInputfileScheme.Text.Contains("%title%"))) {
				this.entInputfileScheme.Text += "%title%";
			} else { // Inputfile scheme should only contain Title once.
				MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Error, 
			                                        ButtonsType.Ok, Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy();
        	}
		};
		// Begin may be combined with end. When length is present a warning is shown first, because
		// both describe the track timing, and begin is then appended anyway.
		item3.ButtonPressEvent += delegate {
			if(!(this.entInputfileScheme.Text.Contains("%begin%"))) {
				if(this.entInputfileScheme.Text.Contains("%length%")){
					MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Warning, 
			                                        ButtonsType.Ok, Catalog.GetString ("warning! you have entered multiple identifiers for recognition of begin,end or length. This might cause interference!"));
					md.Run ();
					md.Destroy();
				}
				this.entInputfileScheme.Text += "%begin%";
			} else { // Inputfile scheme should only contain Begin once.
				MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Error, 
			                                        ButtonsType.Ok, Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy();
        	}
		};
		// End follows the same rule as begin: it warns only when length is already present.
		item4.ButtonPressEvent += delegate {
			if(!(this.entInputfileScheme.Text.Contains("%end%"))) {
				if(this.entInputfileScheme.Text.Contains("%length%")){
					MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Warning, 
			                                        ButtonsType.Ok, Catalog.GetString ("warning! you have entered multiple identifiers for recognition of begin,end or length. This might cause interference!"));
					md.Run ();
					md.Destroy();
				}
				this.entInputfileScheme.Text += "%end%";
			} else { // Inputfile scheme should only contain End once.
				MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Error, 
			                                        ButtonsType.Ok, Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy();
        	}
		};
		item5.ButtonPressEvent += delegate {
			if(!(this.entInputfileScheme.Text.Contains("%position%"))) {
				this.entInputfileScheme.Text += "%position%";
			} else { // Inputfile scheme should only contain Position once.
				MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Error, 
			                                        ButtonsType.Ok, Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy();
        	}
		};
		// A single begin or end already present is enough to trigger the warning for length.
		item6.ButtonPressEvent += delegate {
			if(!(this.entInputfileScheme.Text.Contains("%length%"))) {
				if(this.entInputfileScheme.Text.Contains("%begin%") || this.entInputfileScheme.Text.Contains("%end%")){
					MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Warning, 
			                                        ButtonsType.Ok, Catalog.GetString ("warning! you have entered multiple identifiers for recognition of begin,end or length. This might cause interference!"));
					md.Run ();
					md.Destroy();
				}
				this.entInputfileScheme.Text += "%length%";
			} else { // Inputfile scheme should only contain Length once.
				MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Error, 
			                                        ButtonsType.Ok, Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy();
        	}
		};
		item7.ButtonPressEvent += delegate {
			if (!(this.entInputfileScheme.Text.Contains("%pregap%"))) {
				this.entInputfileScheme.Text += "%pregap%";
			} else { // Inputfile scheme should only contain Pregap once.
				MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Error, 
			                                        ButtonsType.Ok, Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy();
        	}
		};
		item8.ButtonPressEvent += delegate {
			if (!(this.entInputfileScheme.Text.Contains("%isrc%"))) {
				this.entInputfileScheme.Text += "%isrc%";
			} else { // Inputfile scheme should only contain ISRC once.
				MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Error, 
			                                        ButtonsType.Ok, Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy();
        	}
		};
		item9.ButtonPressEvent += delegate {
			if (!(this.entInputfileScheme.Text.Contains("%flags%"))) {
				this.entInputfileScheme.Text += "%flags%";
			} else { // Inputfile scheme should only contain Flags once.
				MessageDialog md = new MessageDialog(this, DialogFlags.NoSeparator,
			                                        MessageType.Error, 
			                                        ButtonsType.Ok, Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy();
        	}
		};
		// The menu shows artist, title, isrc, flags, begin, end, pregap, track number and length,
		// in that order.
		popupMenu.Add (item1);
		popupMenu.Add (item2);
		popupMenu.Add (item8);
		popupMenu.Add (item9);
		popupMenu.Add (item3);
		popupMenu.Add (item4);
		popupMenu.Add (item7);
		popupMenu.Add (item5);
		popupMenu.Add (item6);
		// ShowAll is needed because newly created menu items stay hidden until shown. The popup is
		// placed by SchemeInputfileMenuPositionFunc and uses the current event time.
		popupMenu.ShowAll();
		popupMenu.Popup (null, this.btnInputfileScheme, new Gtk.MenuPositionFunc (this.SchemeInputfileMenuPositionFunc), 0, Gtk.Global.CurrentEventTime);
	}
	
	/// <summary>
	/// Places the popup relative to the scheme button. The dialog's screen position plus the
	/// button's allocation gives the button's top-left corner, and the menu is then moved down by
	/// twice the button's height. For a dialog at (100, 200) and a button at (600, 40) with height
	/// 30, the menu opens at (700, 300). push_in lets GTK move the menu back inside the screen if
	/// it would not fit.
	/// </summary>
	public void SchemeInputfileMenuPositionFunc (Gtk.Menu _menu, out int _x, out int _y, out bool _push_in) {
		int window_x;
		int window_y;
		int x;
		int y;
		
		/* convert the location of the tool to absolute */
		this.GetPosition (out window_x, out window_y);
		// The allocation is relative to the dialog, so the dialog's position is added to get
		// screen coordinates.
		x = btnInputfileScheme.Allocation.X + window_x;
		y = btnInputfileScheme.Allocation.Y + window_y;
		
		/* show it next to the tool */
		y += 2 * btnInputfileScheme.Allocation.Height;
		
		_x = x;
		_y = y;
		_push_in = true;
	}
	
	/// <summary>
	/// Checks the URL only when the text changed since focus-in. If checkVersionXmlURL rejects it,
	/// the user is asked: No restores the text saved on focus-in, and any other answer keeps the
	/// new text. The flag is cleared after the text is put back, because putting it back fires
	/// Changed again and would otherwise leave the flag set.
	/// </summary>
	protected void entUpdateXMLUrlFocusOutEvent (object o, Gtk.FocusOutEventArgs args){
		if(this.bUpdateURLChanged){
			// Option's checkVersionXmlURL decides whether the URL is valid; this handler only acts
			// on the boolean it returns.
			if(!this.objOption.checkVersionXmlURL(this.entUpdateXMLUrl.Text)){
				MessageDialog md = new MessageDialog(this, DialogFlags.DestroyWithParent,
			                                        MessageType.Warning, 
			                                        ButtonsType.YesNo, Catalog.GetString ("optionWindowUpdateURLError"));
				if(md.Run() == (int)ResponseType.No){
					this.entUpdateXMLUrl.Text= this.strUpdateXMLUrl; 
				}
				md.Destroy();
			}
			// Clearing the flag here means the next focus-out checks again only after another
			// edit.
			this.bUpdateURLChanged=false;
		}
	}
	
	/// <summary>
	/// Attached in refreshAllDisplayedValues, not in Build. Any change marks the URL for checking,
	/// including a change made from code.
	/// </summary>
	protected void entUpdateXMLURLChanged (object sender, System.EventArgs e)
	{
		this.bUpdateURLChanged = true;
	}
	
	/// <summary>
	/// Remembers the entry's text when it gains focus; this is the value restored when the user
	/// rejects an invalid URL.
	/// </summary>
	protected void entUpdateXMLUrlFocusInEvent (object o, Gtk.FocusInEventArgs args){
		this.strUpdateXMLUrl = this.entUpdateXMLUrl.Text;
	}

	/// <summary>
	/// Runs on every change to the scheme text, whether typed or added through the menu. Empty or
	/// whitespace-only text is skipped. For each placeholder, IndexOf differs from LastIndexOf only
	/// when it occurs at least twice: an absent placeholder gives -1 for both, and a single
	/// occurrence gives the same index for both. If any placeholder is duplicated, the last
	/// occurrence of each duplicated one is cut out and an error is shown.
	/// </summary>
	protected void entInputfileSchemeChanged (object sender, System.EventArgs e){
		log.debug("entInputfileSchemeChanged called");
		if(this.entInputfileScheme.Text != null && this.entInputfileScheme.Text.Trim() != ""){
			bool show = false;
			// Check that every identifier appears only once
			if(!(this.entInputfileScheme.Text.IndexOf("%position%") == this.entInputfileScheme.Text.LastIndexOf("%position%"))) {
				show = true;
			}
			if(!(this.entInputfileScheme.Text.IndexOf("%artist%") == this.entInputfileScheme.Text.LastIndexOf("%artist%"))) {
				show = true;
			}
			if(!(this.entInputfileScheme.Text.IndexOf("%title%") == this.entInputfileScheme.Text.LastIndexOf("%title%"))) {
				show = true;
			}
			if(!(this.entInputfileScheme.Text.IndexOf("%begin%") == this.entInputfileScheme.Text.LastIndexOf("%begin%"))) {
				show = true;
			}
			if(!(this.entInputfileScheme.Text.IndexOf("%end%") == this.entInputfileScheme.Text.LastIndexOf("%end%"))) {
				show = true;
			}
			if(!(this.entInputfileScheme.Text.IndexOf("%pregap%") == this.entInputfileScheme.Text.LastIndexOf("%pregap%"))) {
				show = true;
			}
			if(!(this.entInputfileScheme.Text.IndexOf("%length%") == this.entInputfileScheme.Text.LastIndexOf("%length%"))) {
				show = true;
			}
			if(!(this.entInputfileScheme.Text.IndexOf("%isrc%") == this.entInputfileScheme.Text.LastIndexOf("%isrc%"))) {
				show = true;
			}
			if(!(this.entInputfileScheme.Text.IndexOf("%flags%") == this.entInputfileScheme.Text.LastIndexOf("%flags%"))) {
				show = true;
			}
				// Cutting joins the text before LastIndexOf with the text after the placeholder.
				// For '%title% %title%', LastIndexOf is 8 and the placeholder is 7 characters
				// long, so Substring(0, 8) gives '%title% ' and Substring(15) gives '', leaving
				// '%title% '.
				if (show == true) {
					// Each assignment to Text fires Changed, so this handler runs again on the
					// shortened text before the next placeholder is examined.
					if(!(this.entInputfileScheme.Text.IndexOf("%position%") == this.entInputfileScheme.Text.LastIndexOf("%position%"))) { // remove last occurence of %position%
						this.entInputfileScheme.Text = this.entInputfileScheme.Text.Substring(0, this.entInputfileScheme.Text.LastIndexOf("%position%")) + this.entInputfileScheme.Text.Substring(this.entInputfileScheme.Text.LastIndexOf("%position%")+("%position%").Length);
					}
					if(!(this.entInputfileScheme.Text.IndexOf("%artist%") == this.entInputfileScheme.Text.LastIndexOf("%artist%"))) { // remove last occurence of %artist%
						this.entInputfileScheme.Text = this.entInputfileScheme.Text.Substring(0, this.entInputfileScheme.Text.LastIndexOf("%artist%")) + this.entInputfileScheme.Text.Substring(this.entInputfileScheme.Text.LastIndexOf("%artist%")+("%artist%").Length);
					}
					if(!(this.entInputfileScheme.Text.IndexOf("%title%") == this.entInputfileScheme.Text.LastIndexOf("%title%"))) { // remove last occurence of %title%
						this.entInputfileScheme.Text = this.entInputfileScheme.Text.Substring(0, this.entInputfileScheme.Text.LastIndexOf("%title%")) + this.entInputfileScheme.Text.Substring(this.entInputfileScheme.Text.LastIndexOf("%title%")+("%title%").Length);
					}
					if(!(this.entInputfileScheme.Text.IndexOf("%begin%") == this.entInputfileScheme.Text.LastIndexOf("%begin%"))) {
						this.entInputfileScheme.Text = this.entInputfileScheme.Text.Substring(0, this.entInputfileScheme.Text.LastIndexOf("%begin%")) + this.entInputfileScheme.Text.Substring(this.entInputfileScheme.Text.LastIndexOf("%begin%")+("%begin%").Length);
					}
					if(!(this.entInputfileScheme.Text.IndexOf("%end%") == this.entInputfileScheme.Text.LastIndexOf("%end%"))) {
						this.entInputfileScheme.Text = this.entInputfileScheme.Text.Substring(0, this.entInputfileScheme.Text.LastIndexOf("%end%")) + this.entInputfileScheme.Text.Substring(this.entInputfileScheme.Text.LastIndexOf("%end%")+("%end%").Length);
					}
					if(!(this.entInputfileScheme.Text.IndexOf("%pregap%") == this.entInputfileScheme.Text.LastIndexOf("%pregap%"))) {
						this.entInputfileScheme.Text = this.entInputfileScheme.Text.Substring(0, this.entInputfileScheme.Text.LastIndexOf("%pregap%")) + this.entInputfileScheme.Text.Substring(this.entInputfileScheme.Text.LastIndexOf("%pregap%")+("%pregap%").Length);
					}
					if(!(this.entInputfileScheme.Text.IndexOf("%length%") == this.entInputfileScheme.Text.LastIndexOf("%length%"))) {
						this.entInputfileScheme.Text = this.entInputfileScheme.Text.Substring(0, this.entInputfileScheme.Text.LastIndexOf("%length%")) + this.entInputfileScheme.Text.Substring(this.entInputfileScheme.Text.LastIndexOf("%length%")+("%length%").Length);
					}
					if(!(this.entInputfileScheme.Text.IndexOf("%isrc%") == this.entInputfileScheme.Text.LastIndexOf("%isrc%"))) {
						this.entInputfileScheme.Text = this.entInputfileScheme.Text.Substring(0, this.entInputfileScheme.Text.LastIndexOf("%isrc%")) + this.entInputfileScheme.Text.Substring(this.entInputfileScheme.Text.LastIndexOf("%isrc%")+("%isrc%").Length);
					}
					if(!(this.entInputfileScheme.Text.IndexOf("%flags%") == this.entInputfileScheme.Text.LastIndexOf("%flags%"))) {
						this.entInputfileScheme.Text = this.entInputfileScheme.Text.Substring(0, this.entInputfileScheme.Text.LastIndexOf("%flags%")) + this.entInputfileScheme.Text.Substring(this.entInputfileScheme.Text.LastIndexOf("%flags%")+("%flags%").Length);
					}
				// Display the message
				MessageDialog md = new MessageDialog(this, DialogFlags.DestroyWithParent,
				                                        MessageType.Error, 
				                                        ButtonsType.Ok, Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				// The error is shown after all duplicates have been cut, so the user sees the
				// already shortened text.
				md.Run ();
				md.Destroy ();
			}
		}
	}

	/// <summary>
	/// Manual mode enables the address, port, bypass list and authentication box. The credential
	/// fields follow the authentication box, so they stay disabled until it is ticked.
	/// </summary>
	protected void rbManualProxyClicked (object sender, System.EventArgs e)
	{
		log.debug("rbManualProxyClicked called");
		this.entProxyAddress.Sensitive=true;
		this.sbProxyPort.Sensitive=true;
		this.tvNoProxyFor.Sensitive=true;
		this.cbProxyNeedsAuthentication.Sensitive=true;
		this.entProxyUsername.Sensitive=this.cbProxyNeedsAuthentication.Active;
		this.entProxyPassword.Sensitive=this.cbProxyNeedsAuthentication.Active;
		this.entProxyDomain.Sensitive=this.cbProxyNeedsAuthentication.Active;
	}

	/// <summary>
	/// System proxy mode disables all proxy input, including the credentials. The values stay in
	/// the widgets and are still saved on OK.
	/// </summary>
	protected void rbUseSystemProxyClicked (object sender, System.EventArgs e)
	{
		log.debug("rbUseSystemProxyClicked called");
		this.entProxyAddress.Sensitive=false;
		this.sbProxyPort.Sensitive=false;
		this.tvNoProxyFor.Sensitive=false;
		this.cbProxyNeedsAuthentication.Sensitive=false;
		this.entProxyUsername.Sensitive=false;
		this.entProxyPassword.Sensitive=false;
		this.entProxyDomain.Sensitive=false;
	}

	/// <summary>
	/// No-proxy mode disables the same widgets as system proxy mode.
	/// </summary>
	protected void rbNoProxyClicked (object sender, System.EventArgs e)
	{
		log.debug("rbNoProxyClicked called");
		this.entProxyAddress.Sensitive=false;
		this.sbProxyPort.Sensitive=false;
		this.tvNoProxyFor.Sensitive=false;
		this.cbProxyNeedsAuthentication.Sensitive=false;
		this.entProxyUsername.Sensitive=false;
		this.entProxyPassword.Sensitive=false;
		this.entProxyDomain.Sensitive=false;
	}

	/// <summary>
	/// Enables the user name, password and domain entries exactly when the box is ticked. The box
	/// can be clicked only in manual mode, since it is insensitive otherwise; setting Active from
	/// code in refreshAllDisplayedValues also runs this handler.
	/// </summary>
	protected void cbProxyNeedsAuthenticationClicked (object sender, System.EventArgs e)
	{
		log.debug("cbProxyNeedsAuthenticationActivated called");
		if(cbProxyNeedsAuthentication.Active){
			this.entProxyUsername.Sensitive=true;
			this.entProxyPassword.Sensitive=true;
			this.entProxyDomain.Sensitive=true;
		}else{
			this.entProxyUsername.Sensitive=false;
			this.entProxyPassword.Sensitive=false;
			this.entProxyDomain.Sensitive=false;
		}
	}
	
	/// <summary>
	/// When the checkbox is unticked, each expert page is removed from the notebook. When it is
	/// ticked, each expert page not currently in the notebook (PageNum below 0) is appended at the
	/// end and given its stored tab label text again, since removal drops the tab label. Pages
	/// already present are left alone, so running this twice while ticked adds no duplicate pages.
	/// </summary>
	private void SwitchExpertOptionsView(){
		foreach(KeyValuePair<Widget,string> kpPagesExpertOptions in this.dPagesExpertOptions){
				// The checkbox is read for each page inside the loop, so both pages are handled
				// the same way.
				if(!this.cbExpertOptions.Active){ //Remove expert options-Pages
					this.nbOptions.Remove(kpPagesExpertOptions.Key);
				}else if(this.nbOptions.PageNum(kpPagesExpertOptions.Key) < 0){ // Add  the Expert options to the NoteBook in the right corder and rename tab label
					this.nbOptions.Add(kpPagesExpertOptions.Key);
					this.nbOptions.SetTabLabelText(kpPagesExpertOptions.Key,kpPagesExpertOptions.Value);
				}
			}
	}
	
	/// <summary>
	/// Attached to Toggled in Build, so the pages follow the checkbox at once. The choice itself is
	/// stored only in btnOkClicked.
	/// </summary>
	protected void cbExpertOptionsToggled(object sender, System.EventArgs e)
	{
		this.SwitchExpertOptionsView();
	}
	
	/// <summary>
	/// Creates every widget and packs it into the dialog: the expert checkbox above a five-page
	/// notebook, then OK, Cancel and Reset in the action area. Initial state such as sensitivity
	/// and spin ranges is set before the signal handlers are attached at the end, so building does
	/// not run them. The language combo's and update URL's Changed handlers are not attached here
	/// but in refreshAllDisplayedValues.
	/// </summary>
	protected virtual void Build()
	{
		// Stetic is initialised for this widget before any child widget is created.
		Stetic.Gui.Initialize(this);
		Box.BoxChild child;
		Notebook.NotebookChild page;
		ButtonBox.ButtonBoxChild actionChild;
		Gtk.Image icon;
		// Widget AudioCuesheetEditor.GUI.OptionWindow
		this.WidthRequest = 750;
		this.HeightRequest = 400;
		this.Name = "AudioCuesheetEditor.GUI.OptionWindow";
		this.Title = Catalog.GetString("Options");
		this.TypeHint = Gdk.WindowTypeHint.Utility;
		this.WindowPosition = Gtk.WindowPosition.Center;
		this.Modal = true;
		this.Resizable = false;
		this.AllowGrow = false;
		// Internal child AudioCuesheetEditor.GUI.OptionWindow.VBox
		VBox dialogVBox = this.VBox;
		dialogVBox.Name = "dialog1_VBox";
		dialogVBox.BorderWidth = 2;
		// Container child dialog1_VBox
		this.cbExpertOptions = new CheckButton();
		this.cbExpertOptions.CanFocus = true;
		this.cbExpertOptions.Name = "cbExpertOptions";
		this.cbExpertOptions.Label = Catalog.GetString("_expert options enabled");
		this.cbExpertOptions.DrawIndicator = true;
		this.cbExpertOptions.UseUnderline = true;
		dialogVBox.Add(this.cbExpertOptions);
		child = (Box.BoxChild)dialogVBox[this.cbExpertOptions];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.nbOptions = new Notebook();
		this.nbOptions.HeightRequest = 300;
		this.nbOptions.CanFocus = true;
		this.nbOptions.Name = "nbOptions";
		this.nbOptions.CurrentPage = 3;
		this.nbOptions.ShowBorder = false;
		// Page: general options
		this.vbox2 = new VBox();
		this.vbox2.Name = "vbox2";
		this.vbox2.Spacing = 6;
		this.frame1 = new Frame();
		this.frame1.Name = "frame1";
		this.frame1.ShadowType = ShadowType.Out;
		this.frame1.LabelYalign = 0F;
		this.frame1.BorderWidth = 1;
		// Alignment (0, 0, 1, 1) lets the child fill the frame, and LeftPadding of 12 indents it.
		this.GtkAlignment3 = new Alignment(0F, 0F, 1F, 1F);
		this.GtkAlignment3.Name = "GtkAlignment3";
		this.GtkAlignment3.LeftPadding = 12;
		this.vbox6 = new VBox();
		this.vbox6.Name = "vbox6";
		this.vbox6.Spacing = 6;
		this.hbox9 = new HBox();
		this.hbox9.Name = "hbox9";
		this.hbox9.Spacing = 6;
		this.lblSelectedLanguage = new Label();
		this.lblSelectedLanguage.Name = "lblSelectedLanguage";
		this.lblSelectedLanguage.LabelProp = Catalog.GetString("selected language");
		this.lblSelectedLanguage.UseUnderline = true;
		this.hbox9.Add(this.lblSelectedLanguage);
		child = (Box.BoxChild)this.hbox9[this.lblSelectedLanguage];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		// ComboBox.NewText creates a text-only combo, the kind that InsertText, ActiveText and the
		// string column read in setSelectedUpdateInCbUpdateCheck work with.
		this.cbSelectedLanguage = ComboBox.NewText();
		this.cbSelectedLanguage.Name = "cbSelectedLanguage";
		this.hbox9.Add(this.cbSelectedLanguage);
		child = (Box.BoxChild)this.hbox9[this.cbSelectedLanguage];
		child.Position = 1;
		child.Expand = false;
		child.Fill = false;
		this.vbox6.Add(this.hbox9);
		child = (Box.BoxChild)this.vbox6[this.hbox9];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.hbox10 = new HBox();
		this.hbox10.Name = "hbox10";
		this.hbox10.Spacing = 6;
		this.cbShowStatusbar = new CheckButton();
		this.cbShowStatusbar.CanFocus = true;
		this.cbShowStatusbar.Name = "cbShowStatusbar";
		this.cbShowStatusbar.Label = Catalog.GetString("show statusbar");
		this.cbShowStatusbar.DrawIndicator = true;
		this.cbShowStatusbar.UseUnderline = true;
		this.hbox10.Add(this.cbShowStatusbar);
		child = (Box.BoxChild)this.hbox10[this.cbShowStatusbar];
		child.Position = 0;
		this.cbToolbarVisible = new CheckButton();
		this.cbToolbarVisible.CanFocus = true;
		this.cbToolbarVisible.Name = "cbToolbarVisible";
		this.cbToolbarVisible.Label = Catalog.GetString("show toolbar");
		this.cbToolbarVisible.DrawIndicator = true;
		this.cbToolbarVisible.UseUnderline = true;
		this.hbox10.Add(this.cbToolbarVisible);
		child = (Box.BoxChild)this.hbox10[this.cbToolbarVisible];
		child.Position = 1;
		this.cbShowTimeSpansInCuesheetStyle = new CheckButton();
		this.cbShowTimeSpansInCuesheetStyle.CanFocus = true;
		this.cbShowTimeSpansInCuesheetStyle.Name = "cbShowTimeSpansInCuesheetStyle";
		this.cbShowTimeSpansInCuesheetStyle.Label = Catalog.GetString("show timespans in cuesheet style");
		this.cbShowTimeSpansInCuesheetStyle.DrawIndicator = true;
		this.cbShowTimeSpansInCuesheetStyle.UseUnderline = true;
		this.hbox10.Add(this.cbShowTimeSpansInCuesheetStyle);
		child = (Box.BoxChild)this.hbox10[this.cbShowTimeSpansInCuesheetStyle];
		child.Position = 2;
		this.vbox6.Add(this.hbox10);
		child = (Box.BoxChild)this.vbox6[this.hbox10];
		child.Position = 1;
		child.Expand = false;
		child.Fill = false;
		this.hbox16 = new HBox();
		this.hbox16.Name = "hbox16";
		this.hbox16.Spacing = 6;
		this.cbSaveColumnWidth = new CheckButton();
		this.cbSaveColumnWidth.CanFocus = true;
		this.cbSaveColumnWidth.Name = "cbSaveColumnWidth";
		this.cbSaveColumnWidth.Label = Catalog.GetString("save column_width");
		this.cbSaveColumnWidth.DrawIndicator = true;
		this.cbSaveColumnWidth.UseUnderline = true;
		this.hbox16.Add(this.cbSaveColumnWidth);
		child = (Box.BoxChild)this.hbox16[this.cbSaveColumnWidth];
		child.Position = 0;
		this.vbox6.Add(this.hbox16);
		child = (Box.BoxChild)this.vbox6[this.hbox16];
		child.Position = 2;
		child.Expand = false;
		child.Fill = false;
		this.GtkAlignment3.Add(this.vbox6);
		this.frame1.Add(this.GtkAlignment3);
		this.lblVisibleOptions = new Label();
		this.lblVisibleOptions.WidthRequest = 159;
		this.lblVisibleOptions.HeightRequest = 58;
		this.lblVisibleOptions.Name = "lblVisibleOptions";
		this.lblVisibleOptions.LabelProp = Catalog.GetString("<b>display options</b>");
		this.lblVisibleOptions.UseMarkup = true;
		// Frame titles use Pango markup, hence UseMarkup together with the <b> tags inside the
		// translated string.
		this.frame1.LabelWidget = this.lblVisibleOptions;
		this.vbox2.Add(this.frame1);
		child = (Box.BoxChild)this.vbox2[this.frame1];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.frame2 = new Frame();
		this.frame2.Name = "frame2";
		this.frame2.ShadowType = ShadowType.Out;
		this.frame2.LabelYalign = 0F;
		this.frame2.BorderWidth = 1;
		this.GtkAlignment4 = new Alignment(0F, 0F, 1F, 1F);
		this.GtkAlignment4.Name = "GtkAlignment4";
		this.GtkAlignment4.LeftPadding = 12;
		this.vbox7 = new VBox();
		this.vbox7.Name = "vbox7";
		this.vbox7.Spacing = 6;
		this.hbox11 = new HBox();
		this.hbox11.Name = "hbox11";
		this.hbox11.Spacing = 6;
		this.lblLastProjectCount = new Label();
		this.lblLastProjectCount.Name = "lblLastProjectCount";
		this.lblLastProjectCount.LabelProp = Catalog.GetString("last project count");
		this.lblLastProjectCount.UseUnderline = true;
		this.hbox11.Add(this.lblLastProjectCount);
		child = (Box.BoxChild)this.hbox11[this.lblLastProjectCount];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		// Initial range 0 to 100 in steps of 1; the constructor replaces the upper bound.
		this.sbLastProjectCount = new SpinButton(0D, 100D, 1D);
		this.sbLastProjectCount.CanFocus = true;
		this.sbLastProjectCount.Name = "sbLastProjectCount";
		this.sbLastProjectCount.Adjustment.PageIncrement = 10D;
		this.sbLastProjectCount.ClimbRate = 1D;
		this.sbLastProjectCount.Numeric = true;
		this.hbox11.Add(this.sbLastProjectCount);
		child = (Box.BoxChild)this.hbox11[this.sbLastProjectCount];
		child.Position = 1;
		child.Expand = false;
		child.Fill = false;
		this.vbox7.Add(this.hbox11);
		child = (Box.BoxChild)this.vbox7[this.hbox11];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.hbox12 = new HBox();
		this.hbox12.Name = "hbox12";
		this.hbox12.Spacing = 6;
		this.lblAutomaticSave = new Label();
		this.lblAutomaticSave.Name = "lblAutomaticSave";
		this.lblAutomaticSave.LabelProp = Catalog.GetString("automatic save");
		this.lblAutomaticSave.UseUnderline = true;
		this.hbox12.Add(this.lblAutomaticSave);
		child = (Box.BoxChild)this.hbox12[this.lblAutomaticSave];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		// Autosave range 0 to 60 in steps of 1; btnOkClicked passes the value to Option as an int.
		this.sbAutomaticSave = new SpinButton(0D, 60D, 1D);
		this.sbAutomaticSave.CanFocus = true;
		this.sbAutomaticSave.Name = "sbAutomaticSave";
		this.sbAutomaticSave.Adjustment.PageIncrement = 10D;
		this.sbAutomaticSave.ClimbRate = 1D;
		this.sbAutomaticSave.Numeric = true;
		this.hbox12.Add(this.sbAutomaticSave);
		child = (Box.BoxChild)this.hbox12[this.sbAutomaticSave];
		child.Position = 1;
		child.Expand = false;
		child.Fill = false;
		this.vbox7.Add(this.hbox12);
		child = (Box.BoxChild)this.vbox7[this.hbox12];
		child.Position = 1;
		child.Expand = false;
		child.Fill = false;
		this.hbox8 = new HBox();
		this.hbox8.Name = "hbox8";
		this.hbox8.Spacing = 6;
		this.lblUpdateCheck = new Label();
		this.lblUpdateCheck.Name = "lblUpdateCheck";
		this.lblUpdateCheck.LabelProp = Catalog.GetString("update check");
		this.lblUpdateCheck.UseUnderline = true;
		this.hbox8.Add(this.lblUpdateCheck);
		child = (Box.BoxChild)this.hbox8[this.lblUpdateCheck];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.cbUpdateCheck = ComboBox.NewText();
		this.cbUpdateCheck.Name = "cbUpdateCheck";
		this.hbox8.Add(this.cbUpdateCheck);
		child = (Box.BoxChild)this.hbox8[this.cbUpdateCheck];
		child.Position = 1;
		child.Expand = false;
		child.Fill = false;
		this.vbox7.Add(this.hbox8);
		child = (Box.BoxChild)this.vbox7[this.hbox8];
		child.Position = 2;
		child.Expand = false;
		child.Fill = false;
		this.hbox13 = new HBox();
		this.hbox13.Name = "hbox13";
		this.hbox13.Spacing = 6;
		this.vbox7.Add(this.hbox13);
		child = (Box.BoxChild)this.vbox7[this.hbox13];
		child.Position = 3;
		this.GtkAlignment4.Add(this.vbox7);
		this.frame2.Add(this.GtkAlignment4);
		this.lblUserOptions = new Label();
		this.lblUserOptions.WidthRequest = 144;
		this.lblUserOptions.HeightRequest = 58;
		this.lblUserOptions.Name = "lblUserOptions";
		this.lblUserOptions.LabelProp = Catalog.GetString("<b>user options</b>");
		this.lblUserOptions.UseMarkup = true;
		this.frame2.LabelWidget = this.lblUserOptions;
		this.vbox2.Add(this.frame2);
		child = (Box.BoxChild)this.vbox2[this.frame2];
		child.Position = 1;
		// Added first and without an explicit position, so this becomes page 0.
		this.nbOptions.Add(this.vbox2);
		this.nbLblPageGeneral = new Label();
		this.nbLblPageGeneral.Name = "nbLblPageGeneral";
		this.nbLblPageGeneral.LabelProp = Catalog.GetString("general options");
		this.nbLblPageGeneral.UseUnderline = true;
		this.nbOptions.SetTabLabel(this.vbox2, this.nbLblPageGeneral);
		this.nbLblPageGeneral.ShowAll();
		// Page: cuesheet options
		this.vbox3 = new VBox();
		this.vbox3.Name = "vbox3";
		this.vbox3.Spacing = 6;
		this.frame3 = new Frame();
		this.frame3.Name = "frame3";
		this.frame3.ShadowType = ShadowType.Out;
		this.frame3.LabelYalign = 0F;
		this.frame3.BorderWidth = 1;
		this.GtkAlignment5 = new Alignment(0F, 0F, 1F, 1F);
		this.GtkAlignment5.Name = "GtkAlignment5";
		this.GtkAlignment5.LeftPadding = 12;
		this.vbox8 = new VBox();
		this.vbox8.Name = "vbox8";
		this.vbox8.Spacing = 6;
		this.hbox3 = new HBox();
		this.hbox3.Name = "hbox3";
		this.hbox3.Spacing = 6;
		this.cbAbsolutePathInCuesheet = new CheckButton();
		this.cbAbsolutePathInCuesheet.CanFocus = true;
		this.cbAbsolutePathInCuesheet.Name = "cbAbsolutePathInCuesheet";
		this.cbAbsolutePathInCuesheet.Label = Catalog.GetString("save absolute path in cuesheet");
		this.cbAbsolutePathInCuesheet.DrawIndicator = true;
		this.cbAbsolutePathInCuesheet.UseUnderline = true;
		this.hbox3.Add(this.cbAbsolutePathInCuesheet);
		child = (Box.BoxChild)this.hbox3[this.cbAbsolutePathInCuesheet];
		child.Position = 0;
		child.Padding = 5;
		this.cbCheckForExistingAudiofile = new CheckButton();
		this.cbCheckForExistingAudiofile.CanFocus = true;
		this.cbCheckForExistingAudiofile.Name = "cbCheckForExistingAudiofile";
		this.cbCheckForExistingAudiofile.Label = Catalog.GetString("check for existing audiofile");
		this.cbCheckForExistingAudiofile.DrawIndicator = true;
		this.cbCheckForExistingAudiofile.UseUnderline = true;
		this.hbox3.Add(this.cbCheckForExistingAudiofile);
		child = (Box.BoxChild)this.hbox3[this.cbCheckForExistingAudiofile];
		child.Position = 1;
		this.vbox8.Add(this.hbox3);
		child = (Box.BoxChild)this.vbox8[this.hbox3];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.hbox1 = new HBox();
		this.hbox1.Name = "hbox1";
		this.hbox1.Spacing = 6;
		this.cbAutomaticallyCalculateTimespans = new CheckButton();
		this.cbAutomaticallyCalculateTimespans.CanFocus = true;
		this.cbAutomaticallyCalculateTimespans.Name = "cbAutomaticallyCalculateTimespans";
		this.cbAutomaticallyCalculateTimespans.Label = Catalog.GetString("automatically calculate timespans");
		this.cbAutomaticallyCalculateTimespans.DrawIndicator = true;
		this.cbAutomaticallyCalculateTimespans.UseUnderline = true;
		this.hbox1.Add(this.cbAutomaticallyCalculateTimespans);
		child = (Box.BoxChild)this.hbox1[this.cbAutomaticallyCalculateTimespans];
		child.Position = 0;
		child.Padding = 5;
		this.vbox8.Add(this.hbox1);
		child = (Box.BoxChild)this.vbox8[this.hbox1];
		child.Position = 1;
		child.Expand = false;
		child.Fill = false;
		this.GtkAlignment5.Add(this.vbox8);
		this.frame3.Add(this.GtkAlignment5);
		this.GtkLabel10 = new Label();
		this.GtkLabel10.Name = "GtkLabel10";
		this.GtkLabel10.LabelProp = Catalog.GetString("<b>cuesheet options</b>");
		this.GtkLabel10.UseMarkup = true;
		this.frame3.LabelWidget = this.GtkLabel10;
		this.vbox3.Add(this.frame3);
		child = (Box.BoxChild)this.vbox3[this.frame3];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		// Position 1 fixes the page order. The constructor relies on the network and advanced
		// pages being the last two.
		this.nbOptions.Add(this.vbox3);
		page = (Notebook.NotebookChild)this.nbOptions[this.vbox3];
		page.Position = 1;
		this.nbLblPageCuesheetOptions = new Label();
		this.nbLblPageCuesheetOptions.Name = "nbLblPageCuesheetOptions";
		this.nbLblPageCuesheetOptions.LabelProp = Catalog.GetString("cuesheet options");
		this.nbLblPageCuesheetOptions.UseUnderline = true;
		this.nbOptions.SetTabLabel(this.vbox3, this.nbLblPageCuesheetOptions);
		this.nbLblPageCuesheetOptions.ShowAll();
		// Page: import options
		this.vbox4 = new VBox();
		this.vbox4.Name = "vbox4";
		this.vbox4.Spacing = 6;
		this.hbox6 = new HBox();
		this.hbox6.Name = "hbox6";
		this.hbox6.Spacing = 6;
		this.lblInputfileScheme = new Label();
		this.lblInputfileScheme.Name = "lblInputfileScheme";
		this.lblInputfileScheme.LabelProp = Catalog.GetString("textinputfile scheme:");
		this.lblInputfileScheme.UseUnderline = true;
		this.hbox6.Add(this.lblInputfileScheme);
		child = (Box.BoxChild)this.hbox6[this.lblInputfileScheme];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		child.Padding = 5;
		this.entInputfileScheme = new Entry();
		this.entInputfileScheme.CanFocus = true;
		this.entInputfileScheme.Name = "entInputfileScheme";
		this.entInputfileScheme.IsEditable = true;
		this.entInputfileScheme.InvisibleChar = '●';
		this.hbox6.Add(this.entInputfileScheme);
		child = (Box.BoxChild)this.hbox6[this.entInputfileScheme];
		child.Position = 1;
		// The scheme button shows only an icon; its tooltip comes from addTooltips.
		this.btnInputfileScheme = new Button();
		this.btnInputfileScheme.CanFocus = true;
		this.btnInputfileScheme.Name = "btnInputfileScheme";
		this.btnInputfileScheme.UseUnderline = true;
		icon = new Gtk.Image();
		icon.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-go-back", IconSize.Menu);
		this.btnInputfileScheme.Image = icon;
		this.hbox6.Add(this.btnInputfileScheme);
		child = (Box.BoxChild)this.hbox6[this.btnInputfileScheme];
		child.Position = 2;
		child.Expand = false;
		child.Fill = false;
		child.Padding = 5;
		this.vbox4.Add(this.hbox6);
		child = (Box.BoxChild)this.vbox4[this.hbox6];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.nbOptions.Add(this.vbox4);
		page = (Notebook.NotebookChild)this.nbOptions[this.vbox4];
		page.Position = 2;
		this.nbLblPageImportOptions = new Label();
		this.nbLblPageImportOptions.Name = "nbLblPageImportOptions";
		this.nbLblPageImportOptions.LabelProp = Catalog.GetString("import options");
		this.nbLblPageImportOptions.UseUnderline = true;
		this.nbOptions.SetTabLabel(this.vbox4, this.nbLblPageImportOptions);
		this.nbLblPageImportOptions.ShowAll();
		// Page: network options
		this.frame4 = new Frame();
		this.frame4.Name = "frame4";
		this.frame4.ShadowType = ShadowType.None;
		this.GtkAlignment6 = new Alignment(0F, 0F, 1F, 1F);
		this.GtkAlignment6.Name = "GtkAlignment6";
		this.GtkAlignment6.LeftPadding = 12;
		this.vbox9 = new VBox();
		this.vbox9.Name = "vbox9";
		this.vbox9.Spacing = 6;
		// The radio label is translated, and UseUnderline turns an underscore in the translation
		// into a mnemonic.
		this.rbNoProxy = new RadioButton(Catalog.GetString("no proxy"));
		this.rbNoProxy.CanFocus = true;
		this.rbNoProxy.Name = "rbNoProxy";
		this.rbNoProxy.DrawIndicator = true;
		this.rbNoProxy.UseUnderline = true;
		// A new group from an empty list starts the radio group; the other two radios join it
		// below, so exactly one of the three is active at a time.
		this.rbNoProxy.Group = new GLib.SList(System.IntPtr.Zero);
		this.vbox9.Add(this.rbNoProxy);
		child = (Box.BoxChild)this.vbox9[this.rbNoProxy];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.rbUseSystemProxy = new RadioButton(Catalog.GetString("use system proxy"));
		this.rbUseSystemProxy.CanFocus = true;
		this.rbUseSystemProxy.Name = "rbUseSystemProxy";
		this.rbUseSystemProxy.DrawIndicator = true;
		this.rbUseSystemProxy.UseUnderline = true;
		this.rbUseSystemProxy.Group = this.rbNoProxy.Group;
		this.vbox9.Add(this.rbUseSystemProxy);
		child = (Box.BoxChild)this.vbox9[this.rbUseSystemProxy];
		child.Position = 1;
		child.Expand = false;
		child.Fill = false;
		this.rbManualProxy = new RadioButton(Catalog.GetString("use manual proxy"));
		this.rbManualProxy.CanFocus = true;
		this.rbManualProxy.Name = "rbManualProxy";
		this.rbManualProxy.DrawIndicator = true;
		this.rbManualProxy.UseUnderline = true;
		this.rbManualProxy.Group = this.rbNoProxy.Group;
		this.vbox9.Add(this.rbManualProxy);
		child = (Box.BoxChild)this.vbox9[this.rbManualProxy];
		child.Position = 2;
		child.Expand = false;
		child.Fill = false;
		this.hbox4 = new HBox();
		this.hbox4.Name = "hbox4";
		this.hbox4.Spacing = 6;
		this.lblProxyAdress = new Label();
		this.lblProxyAdress.WidthRequest = 150;
		this.lblProxyAdress.Name = "lblProxyAdress";
		this.lblProxyAdress.LabelProp = Catalog.GetString("proxy address:");
		this.lblProxyAdress.UseUnderline = true;
		this.hbox4.Add(this.lblProxyAdress);
		child = (Box.BoxChild)this.hbox4[this.lblProxyAdress];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.entProxyAddress = new Entry();
		// The proxy inputs start insensitive; the proxy radio handlers enable them for manual
		// mode.
		this.entProxyAddress.Sensitive = false;
		this.entProxyAddress.CanFocus = true;
		this.entProxyAddress.Name = "entProxyAddress";
		this.entProxyAddress.IsEditable = true;
		this.entProxyAddress.InvisibleChar = '●';
		this.hbox4.Add(this.entProxyAddress);
		child = (Box.BoxChild)this.hbox4[this.entProxyAddress];
		child.Position = 1;
		this.lblProxyPort = new Label();
		this.lblProxyPort.Name = "lblProxyPort";
		this.lblProxyPort.LabelProp = Catalog.GetString("proxy port:");
		this.lblProxyPort.UseUnderline = true;
		this.hbox4.Add(this.lblProxyPort);
		child = (Box.BoxChild)this.hbox4[this.lblProxyPort];
		child.Position = 2;
		child.Expand = false;
		child.Fill = false;
		// Port range 0 to 10000 in steps of 1; btnOkClicked reads it through ValueAsInt.
		this.sbProxyPort = new SpinButton(0D, 10000D, 1D);
		this.sbProxyPort.Sensitive = false;
		this.sbProxyPort.CanFocus = true;
		this.sbProxyPort.Name = "sbProxyPort";
		this.sbProxyPort.Adjustment.PageIncrement = 10D;
		this.sbProxyPort.ClimbRate = 1D;
		this.sbProxyPort.Numeric = true;
		this.hbox4.Add(this.sbProxyPort);
		child = (Box.BoxChild)this.hbox4[this.sbProxyPort];
		child.Position = 3;
		child.Expand = false;
		child.Fill = false;
		this.vbox9.Add(this.hbox4);
		child = (Box.BoxChild)this.vbox9[this.hbox4];
		child.Position = 3;
		child.Expand = false;
		child.Fill = false;
		this.hbox5 = new HBox();
		this.hbox5.Name = "hbox5";
		this.hbox5.Spacing = 6;
		this.lblNoProxyFor = new Label();
		this.lblNoProxyFor.WidthRequest = 150;
		this.lblNoProxyFor.Name = "lblNoProxyFor";
		this.lblNoProxyFor.LabelProp = Catalog.GetString("no proxy for:");
		this.lblNoProxyFor.UseUnderline = true;
		this.hbox5.Add(this.lblNoProxyFor);
		child = (Box.BoxChild)this.hbox5[this.lblNoProxyFor];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.vbox11 = new VBox();
		this.vbox11.Name = "vbox11";
		this.vbox11.Spacing = 6;
		this.GtkScrolledWindow = new ScrolledWindow();
		this.GtkScrolledWindow.Name = "GtkScrolledWindow";
		this.GtkScrolledWindow.ShadowType = ShadowType.In;
		// The bypass list is a multi-line TextView inside a scrolled window; its whole buffer is
		// stored as one string.
		this.tvNoProxyFor = new TextView();
		this.tvNoProxyFor.Sensitive = false;
		this.tvNoProxyFor.CanFocus = true;
		this.tvNoProxyFor.Name = "tvNoProxyFor";
		this.tvNoProxyFor.AcceptsTab = false;
		this.GtkScrolledWindow.Add(this.tvNoProxyFor);
		this.vbox11.Add(this.GtkScrolledWindow);
		child = (Box.BoxChild)this.vbox11[this.GtkScrolledWindow];
		child.Position = 0;
		// Shown below the bypass list as a format hint: comma-separated host names, with a leading
		// wildcard allowed.
		this.label5 = new Label();
		this.label5.Name = "label5";
		this.label5.LabelProp = Catalog.GetString("example: *.sourceforge.net,localhost");
		this.vbox11.Add(this.label5);
		child = (Box.BoxChild)this.vbox11[this.label5];
		child.Position = 1;
		child.Expand = false;
		child.Fill = false;
		this.hbox5.Add(this.vbox11);
		child = (Box.BoxChild)this.hbox5[this.vbox11];
		child.Position = 1;
		this.vbox9.Add(this.hbox5);
		child = (Box.BoxChild)this.vbox9[this.hbox5];
		child.Position = 4;
		child.Expand = false;
		child.Fill = false;
		this.hbox14 = new HBox();
		this.hbox14.Name = "hbox14";
		this.hbox14.Spacing = 6;
		this.cbProxyNeedsAuthentication = new CheckButton();
		this.cbProxyNeedsAuthentication.Sensitive = false;
		this.cbProxyNeedsAuthentication.CanFocus = true;
		this.cbProxyNeedsAuthentication.Name = "cbProxyNeedsAuthentication";
		this.cbProxyNeedsAuthentication.Label = Catalog.GetString("proxy needs authentication");
		this.cbProxyNeedsAuthentication.DrawIndicator = true;
		this.cbProxyNeedsAuthentication.UseUnderline = true;
		this.hbox14.Add(this.cbProxyNeedsAuthentication);
		child = (Box.BoxChild)this.hbox14[this.cbProxyNeedsAuthentication];
		child.Position = 0;
		this.vbox9.Add(this.hbox14);
		child = (Box.BoxChild)this.vbox9[this.hbox14];
		child.Position = 5;
		child.Expand = false;
		child.Fill = false;
		this.hbox15 = new HBox();
		this.hbox15.Name = "hbox15";
		this.hbox15.Spacing = 6;
		this.lblProxyUsername = new Label();
		this.lblProxyUsername.Name = "lblProxyUsername";
		this.lblProxyUsername.LabelProp = Catalog.GetString("username:");
		this.lblProxyUsername.UseUnderline = true;
		this.hbox15.Add(this.lblProxyUsername);
		child = (Box.BoxChild)this.hbox15[this.lblProxyUsername];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.entProxyUsername = new Entry();
		this.entProxyUsername.Sensitive = false;
		this.entProxyUsername.CanFocus = true;
		this.entProxyUsername.Name = "entProxyUsername";
		this.entProxyUsername.IsEditable = true;
		this.entProxyUsername.InvisibleChar = '●';
		this.hbox15.Add(this.entProxyUsername);
		child = (Box.BoxChild)this.hbox15[this.entProxyUsername];
		child.Position = 1;
		this.lblProxyPassword = new Label();
		this.lblProxyPassword.Name = "lblProxyPassword";
		this.lblProxyPassword.LabelProp = Catalog.GetString("password:");
		this.lblProxyPassword.UseUnderline = true;
		this.hbox15.Add(this.lblProxyPassword);
		child = (Box.BoxChild)this.hbox15[this.lblProxyPassword];
		child.Position = 2;
		child.Expand = false;
		child.Fill = false;
		// The password entry is masked in the constructor by turning off its visibility.
		this.entProxyPassword = new Entry();
		this.entProxyPassword.Sensitive = false;
		this.entProxyPassword.CanFocus = true;
		this.entProxyPassword.Name = "entProxyPassword";
		this.entProxyPassword.IsEditable = true;
		this.entProxyPassword.InvisibleChar = '●';
		this.hbox15.Add(this.entProxyPassword);
		child = (Box.BoxChild)this.hbox15[this.entProxyPassword];
		child.Position = 3;
		this.lblProxyDomain = new Label();
		this.lblProxyDomain.Name = "lblProxyDomain";
		this.lblProxyDomain.LabelProp = Catalog.GetString("domain:");
		this.lblProxyDomain.UseUnderline = true;
		this.hbox15.Add(this.lblProxyDomain);
		child = (Box.BoxChild)this.hbox15[this.lblProxyDomain];
		child.Position = 4;
		child.Expand = false;
		child.Fill = false;
		this.entProxyDomain = new Entry();
		this.entProxyDomain.Sensitive = false;
		this.entProxyDomain.CanFocus = true;
		this.entProxyDomain.Name = "entProxyDomain";
		this.entProxyDomain.IsEditable = true;
		this.entProxyDomain.InvisibleChar = '●';
		this.hbox15.Add(this.entProxyDomain);
		child = (Box.BoxChild)this.hbox15[this.entProxyDomain];
		child.Position = 5;
		this.vbox9.Add(this.hbox15);
		child = (Box.BoxChild)this.vbox9[this.hbox15];
		child.Position = 6;
		child.Expand = false;
		child.Fill = false;
		this.GtkAlignment6.Add(this.vbox9);
		this.frame4.Add(this.GtkAlignment6);
		this.GtkLabel13 = new Label();
		this.GtkLabel13.Name = "GtkLabel13";
		this.GtkLabel13.LabelProp = Catalog.GetString("<b>global network proxy settings</b>");
		this.GtkLabel13.UseMarkup = true;
		this.frame4.LabelWidget = this.GtkLabel13;
		this.nbOptions.Add(this.frame4);
		page = (Notebook.NotebookChild)this.nbOptions[this.frame4];
		// Position 3. Together with the advanced page at 4, this is one of the two pages the
		// constructor captures as expert pages.
		page.Position = 3;
		this.nbLblNetworkOptions = new Label();
		this.nbLblNetworkOptions.Name = "nbLblNetworkOptions";
		this.nbLblNetworkOptions.LabelProp = Catalog.GetString("network options");
		this.nbLblNetworkOptions.UseUnderline = true;
		this.nbOptions.SetTabLabel(this.frame4, this.nbLblNetworkOptions);
		this.nbLblNetworkOptions.ShowAll();
		// Page: advanced options
		this.vbox5 = new VBox();
		this.vbox5.Name = "vbox5";
		this.vbox5.Spacing = 6;
		this.hbox7 = new HBox();
		this.hbox7.Name = "hbox7";
		this.hbox7.Spacing = 6;
		this.lblUpdateXMLUrl = new Label();
		this.lblUpdateXMLUrl.Name = "lblUpdateXMLUrl";
		this.lblUpdateXMLUrl.LabelProp = Catalog.GetString("update url location:");
		this.lblUpdateXMLUrl.UseUnderline = true;
		this.hbox7.Add(this.lblUpdateXMLUrl);
		child = (Box.BoxChild)this.hbox7[this.lblUpdateXMLUrl];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		child.Padding = 5;
		this.entUpdateXMLUrl = new Entry();
		this.entUpdateXMLUrl.CanFocus = true;
		this.entUpdateXMLUrl.Name = "entUpdateXMLUrl";
		this.entUpdateXMLUrl.IsEditable = true;
		this.entUpdateXMLUrl.InvisibleChar = '●';
		this.hbox7.Add(this.entUpdateXMLUrl);
		child = (Box.BoxChild)this.hbox7[this.entUpdateXMLUrl];
		child.Position = 1;
		child.Padding = 5;
		this.vbox5.Add(this.hbox7);
		child = (Box.BoxChild)this.vbox5[this.hbox7];
		child.Position = 0;
		child.Expand = false;
		child.Fill = false;
		this.hbox2 = new HBox();
		this.hbox2.Name = "hbox2";
		this.hbox2.Spacing = 6;
		this.cbEnableMediakeyboardHotkeys = new CheckButton();
		this.cbEnableMediakeyboardHotkeys.CanFocus = true;
		this.cbEnableMediakeyboardHotkeys.Name = "cbEnableMediakeyboardHotkeys";
		this.cbEnableMediakeyboardHotkeys.Label = Catalog.GetString("enable mediakeyboard hotkey recognition");
		this.cbEnableMediakeyboardHotkeys.DrawIndicator = true;
		this.cbEnableMediakeyboardHotkeys.UseUnderline = true;
		this.hbox2.Add(this.cbEnableMediakeyboardHotkeys);
		child = (Box.BoxChild)this.hbox2[this.cbEnableMediakeyboardHotkeys];
		child.Position = 0;
		this.vbox5.Add(this.hbox2);
		child = (Box.BoxChild)this.vbox5[this.hbox2];
		child.Position = 1;
		child.Expand = false;
		child.Fill = false;
		this.nbOptions.Add(this.vbox5);
		page = (Notebook.NotebookChild)this.nbOptions[this.vbox5];
		page.Position = 4;
		this.nbLblAdvancedOptions = new Label();
		this.nbLblAdvancedOptions.Name = "nbLblAdvancedOptions";
		this.nbLblAdvancedOptions.LabelProp = Catalog.GetString("advanced options");
		this.nbLblAdvancedOptions.UseUnderline = true;
		this.nbOptions.SetTabLabel(this.vbox5, this.nbLblAdvancedOptions);
		this.nbLblAdvancedOptions.ShowAll();
		dialogVBox.Add(this.nbOptions);
		child = (Box.BoxChild)dialogVBox[this.nbOptions];
		child.Position = 1;
		// Internal child AudioCuesheetEditor.GUI.OptionWindow.ActionArea
		HButtonBox actionArea = this.ActionArea;
		actionArea.Name = "dialog1_ActionArea";
		actionArea.Spacing = 10;
		actionArea.BorderWidth = 5;
		actionArea.LayoutStyle = ButtonBoxStyle.End;
		this.btnOk = new Button();
		this.btnOk.CanFocus = true;
		this.btnOk.Name = "btnOk";
		this.btnOk.UseUnderline = true;
		this.btnOk.Label = Catalog.GetString("ok");
		icon = new Gtk.Image();
		icon.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-ok", IconSize.Menu);
		this.btnOk.Image = icon;
		// OK and Reset are added with response 0 and Cancel with Cancel. The work is done by the
		// Clicked handlers attached at the end, not by the response values.
		this.AddActionWidget(this.btnOk, 0);
		actionChild = (ButtonBox.ButtonBoxChild)actionArea[this.btnOk];
		actionChild.Expand = false;
		actionChild.Fill = false;
		this.btnCancel = new Button();
		// Cancel is the only action button allowed to become the default.
		this.btnCancel.CanDefault = true;
		this.btnCancel.CanFocus = true;
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.UseUnderline = true;
		this.btnCancel.Label = Catalog.GetString("_Cancel");
		icon = new Gtk.Image();
		icon.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-cancel", IconSize.Menu);
		this.btnCancel.Image = icon;
		this.AddActionWidget(this.btnCancel, ResponseType.Cancel);
		actionChild = (ButtonBox.ButtonBoxChild)actionArea[this.btnCancel];
		actionChild.Position = 1;
		actionChild.Expand = false;
		actionChild.Fill = false;
		this.btnReset = new Button();
		this.btnReset.CanFocus = true;
		this.btnReset.Name = "btnReset";
		this.btnReset.UseUnderline = true;
		this.btnReset.Label = Catalog.GetString("reset");
		this.AddActionWidget(this.btnReset, 0);
		actionChild = (ButtonBox.ButtonBoxChild)actionArea[this.btnReset];
		actionChild.Position = 2;
		actionChild.Expand = false;
		actionChild.Fill = false;
		// ShowAll on the content makes the packed widgets visible. The popup menu and message
		// dialogs are shown separately when they are created.
		if (this.Child != null) {
			this.Child.ShowAll();
		}
		// The default height is 50 pixels taller than the height request set at the start.
		this.DefaultWidth = 750;
		this.DefaultHeight = 450;
		// Mnemonic widgets let a label's underlined key move focus to the widget beside it.
		this.lblSelectedLanguage.MnemonicWidget = this.cbSelectedLanguage;
		this.lblAutomaticSave.MnemonicWidget = this.sbAutomaticSave;
		this.lblUpdateCheck.MnemonicWidget = this.cbUpdateCheck;
		this.lblInputfileScheme.MnemonicWidget = this.entInputfileScheme;
		this.lblProxyAdress.MnemonicWidget = this.entProxyAddress;
		this.lblProxyPort.MnemonicWidget = this.sbProxyPort;
		this.lblNoProxyFor.MnemonicWidget = this.tvNoProxyFor;
		this.lblProxyUsername.MnemonicWidget = this.entProxyUsername;
		this.lblProxyPassword.MnemonicWidget = this.entProxyPassword;
		this.lblProxyDomain.MnemonicWidget = this.entProxyDomain;
		this.lblUpdateXMLUrl.MnemonicWidget = this.entUpdateXMLUrl;
		// The handlers are attached after Show and after all initial values are set, so none of
		// them runs during construction.
		this.Show();
		this.cbExpertOptions.Toggled += new System.EventHandler(this.cbExpertOptionsToggled);
		this.entInputfileScheme.Changed += new System.EventHandler(this.entInputfileSchemeChanged);
		this.btnInputfileScheme.Clicked += new System.EventHandler(this.btnInputfileSchemeClicked);
		this.rbNoProxy.Clicked += new System.EventHandler(this.rbNoProxyClicked);
		this.rbUseSystemProxy.Clicked += new System.EventHandler(this.rbUseSystemProxyClicked);
		this.rbManualProxy.Clicked += new System.EventHandler(this.rbManualProxyClicked);
		this.cbProxyNeedsAuthentication.Clicked += new System.EventHandler(this.cbProxyNeedsAuthenticationClicked);
		this.entUpdateXMLUrl.FocusOutEvent += new FocusOutEventHandler(this.entUpdateXMLUrlFocusOutEvent);
		this.entUpdateXMLUrl.FocusInEvent += new FocusInEventHandler(this.entUpdateXMLUrlFocusInEvent);
		this.btnOk.Clicked += new System.EventHandler(this.btnOkClicked);
		this.btnCancel.Clicked += new System.EventHandler(this.btnCancelClicked);
		this.btnReset.Clicked += new System.EventHandler(this.btnResetClicked);
	}
		
	}
}
