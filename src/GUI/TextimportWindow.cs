/*
 * Runs a modal dialog that previews how a text file would be split into track rows under a
 * user-editable import scheme made of %name% identifiers. Build creates the widgets and connects
 * the handlers. The constructor then prepares a nine-column preview store, fills the encoding
 * combo box, and sets the initial scheme and encoding. Any change to the file path, the scheme or
 * the encoding ends in readOutTextInputFile, which reparses through the shared objTextInputFile
 * and refills the store that the render callbacks read by column index. The path can be typed,
 * chosen in a file dialog or dropped from another application, and the chosen encoding is stored
 * statically on TextInputfile rather than on this dialog.
 */
using System;
using AudioCuesheetEditor.FileAccess;
using AudioCuesheetEditor.GUI;
using Gdk;
using Gtk;
using Key = Gdk.Key;

namespace AudioCuesheetEditor.GUI
{
/// <summary>
/// Dialog that imports track data from a text file.
/// </summary>
public class TextImportWindow : Dialog
{
	/// <summary>
	/// Backing store of the preview with nine columns: 0 position (int), 1 artist, 2 title, 3 ISRC
	/// and 4 flags (strings), then 5 begin, 6 end, 7 length and 8 pregap (TimeSpan). Each render
	/// method and the AppendValues call in readOutTextInputFile rely on this exact index order, so
	/// a column added or moved here must be changed in all of them.
	/// </summary>
	private ListStore lsImportData;
	/// <summary>
	/// Parser for the currently entered file. It stays null until a non-blank path is entered, and
	/// while it is null readOutTextInputFile leaves the preview untouched.
	/// </summary>
	private TextInputfile objTextInputFile = null;
	private VBox vbox3;
	private HBox hbox2;
	private Label lblTextFilePath;
	private Entry eTextFilePath;
	private Button btnTextFilePathSearch;
	private HBox hbox3;
	private Label lblTextImportScheme;
	private Entry eTextImportScheme;
	private Button btnTextImportScheme;
	private Label lblFileEncoding;
	private ComboBox cbFileEncoding;
	private HSeparator hseparator1;
	private ScrolledWindow GtkScrolledWindow;
	private TreeView trvImported;
	private Button buttonCancel;
	private Button buttonOk;
	/// <summary>
	/// One logger for the class, keyed by the declaring type that reflection finds for this static
	/// initialiser.
	/// </summary>
	private static readonly Logfile log = Logfile.getLogfile (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
	
	/// <summary>
	/// Creates a new TextImportWindow
	/// </summary>
	public TextImportWindow (string _strImportScheme) :
		base ()
	{
		log.debug ("Constructor of TextImportWindow called");
		// Build must run first, since every later step uses widgets it creates. It also connects
		// the Changed handlers that the assignments further down will fire.
		this.Build ();
		// The store and its columns are created before the scheme text is set below, because that
		// assignment fires eTextImportSchemeChanged, which goes on to readOutTextInputFile.
		prepareTreeviewImported ();
		
		// additional iniziatisation
		addTooltips ();
		
		// Entries come from the keys of TextInputfile's encoding dictionary. They must exist
		// before setSelectedEncodingInComboBox searches the combo model for the current encoding
		// name.
		addEncodingsToComboBox ();
		
		// set the import scheme
		this.eTextImportScheme.Text = _strImportScheme;
		// set the combobox
		setSelectedEncodingInComboBox (TextInputfile.getCurrentEncoding ());
		
		// prepare for drag and drop
		TargetEntry[] target_table = new TargetEntry[]{
				new TargetEntry("STRING", TargetFlags.OtherApp, 0),
				new TargetEntry("text/uri-list", TargetFlags.OtherApp, 0) };

		// DestDefaults.All lets GTK handle highlighting and accepting the drop itself. The targets
		// are plain strings and URI lists, and OtherApp limits drops to data coming from other
		// applications. The dropped data then arrives in textImportWindowDragDataReceived.
		Gtk.Drag.DestSet (this, DestDefaults.All, target_table, DragAction.Default|DragAction.Copy|DragAction.Move|DragAction.Link);
		
	}//TextImportWindow

	/// <summary>
	/// this method adds tooltips to the hard coded GUI elements
	/// </summary>
	public void addTooltips(){
		// Only the scheme entry gets a tooltip; its text is looked up in the translation catalog
		// by key.
		this.eTextImportScheme.TooltipText = Mono.Unix.Catalog.GetString ("optionWindowBtnInputfileschemeTooltip");
		}
	
	/// <summary>
	/// this method adds all encodings know to this program to its combobox
	/// encodings are taken from this.textInputfile
	/// </summary>
	public void addEncodingsToComboBox()
	{
		log.debug ("addEncodingsToComboBox called");
		var i = 0;
		// Inserting at a running index keeps the combo order equal to the dictionary's enumeration
		// order; for example, the third key goes to index 2.
		foreach (System.Collections.Generic.KeyValuePair <string ,System.Text.Encoding> kvp in TextInputfile.CONST_DIC_AVAILABLE_ENCODINGS) {
			cbFileEncoding.InsertText(i,kvp.Key);
			i = i + 1;
		}
	}//addEncodingsToComboBox
	
	/// <summary>
	/// this method selects the supplied encoding in combobox
	/// </summary>
	/// <param name="_strEncoding">
	/// a <see cref="System.String"/>
	/// </param>
	public void setSelectedEncodingInComboBox(string _strEncoding)
	{
		log.debug ("setSelectedEncodingInComboBox called with " + _strEncoding);
		try {
			// Detaching the handler keeps a programmatic selection from running
			// cbFileEncodingChanged, which would store the encoding again and reparse the file.
			// The handler is attached in Build, so this removal already matters when the
			// constructor calls this method.
			cbFileEncoding.Changed -= new System.EventHandler(cbFileEncodingChanged);
			// With null the current selection is kept, and the handler is only detached and
			// reattached.
			if (_strEncoding != null) {
				// select the matching encoding
				TreeIter tiIter;
				// The do-while reads the first row before any IterNext call, so the model is
				// expected to hold the entries added by addEncodingsToComboBox.
				cbFileEncoding.Model.GetIterFirst (out tiIter);
				// Walks the combo rows from the first one, comparing the column 0 text with the
				// requested name case-sensitively. The first match becomes active and ends the
				// loop; if nothing matches, the active row stays as it was.
				do {
					GLib.Value gvName = new GLib.Value ();
					cbFileEncoding.Model.GetValue (tiIter, 0, ref gvName);
					if (((string)gvName.Val).Equals(_strEncoding)) {
						cbFileEncoding.SetActiveIter (tiIter);
						break;
					}
				} while(cbFileEncoding.Model.IterNext (ref tiIter));
			}
			// Reattached on both the found and the not-found path, so later user choices in the
			// combo trigger a reparse again.
			cbFileEncoding.Changed += new System.EventHandler(cbFileEncodingChanged);
		} catch (System.Exception e){
			// Any failure during the search is only logged, and the dialog continues with whatever
			// selection the combo already has.
			log.error (e.ToString ());
		}
	}//setSelectedEncodingInComboBox
	
	/// <summary>
	/// this method returns the current textInputfileObject
	/// </summary>
	/// <returns>
	/// A <see cref="TextInputfile"/>
	/// </returns>
	public TextInputfile getObjTextInputFile()
	{// if this method should ever be changed to supply a new instance
	 // this <see cref="TextImportWindow.cbFileEncodingChanged(object sender, EventArgs e)"/> should be changed 
		return objTextInputFile;
	}//getObjTextInputFile
	
	/// <summary>
	/// this method sets the textfile path
	/// </summary>
	/// <param name="_strTextFilePath">
	/// A <see cref="System.String"/>
	/// </param>
	public void setTextFilePath (string _strTextFilePath)
	{
		log.debug ("setTextFilePath called with " + _strTextFilePath);
		// A null path leaves the entry as it is. Otherwise, setting Text fires
		// eTextFilePathChanged, which loads and previews the file.
		if (_strTextFilePath != null) {
			eTextFilePath.Text = _strTextFilePath;
		}//if
	}//setTextFilePath
	
	/// <summary>
	/// this method prepares to treeview of this dialog
	/// </summary>
	public void prepareTreeviewImported ()
	{
		log.debug ("prepareTreeViewMainCuesheet of TextImportWindow called");
		
		// Any exception while creating the store or the columns is logged and not rethrown, so the
		// dialog still opens.
		try {
			// prepare ListStore 
			this.lsImportData = new Gtk.ListStore (typeof(int),
			                                       typeof(string),
			                                       typeof(string),
			                                       typeof(string),
			                                       typeof(string),
			                                       typeof(TimeSpan),
			                                       typeof(TimeSpan),
			                                       typeof(TimeSpan),
			                                       typeof(TimeSpan)
			);
			
			// prepare columns
			
			TreeViewColumn tvcTrackNumber = new TreeViewColumn ();
			TreeViewColumn tvcArtist = new TreeViewColumn ();
			TreeViewColumn tvcTitle = new TreeViewColumn ();
			TreeViewColumn tvcIsrc = new TreeViewColumn ();
			TreeViewColumn tvcFlags = new TreeViewColumn ();
			TreeViewColumn tvcBegin = new TreeViewColumn ();
			TreeViewColumn tvcEnd = new TreeViewColumn ();
			TreeViewColumn tvcLength = new TreeViewColumn ();
			TreeViewColumn tvcPregap = new TreeViewColumn ();
			
			// Titles come from the translation catalog. Each column gets one text renderer filled
			// by its own render callback rather than a fixed attribute mapping.
			tvcTrackNumber.Title = Mono.Unix.Catalog.GetString ("mainWindowTrackNumber");
			tvcArtist.Title = Mono.Unix.Catalog.GetString ("mainWindowArtist");
			tvcTitle.Title = Mono.Unix.Catalog.GetString ("mainWindowTitle");
			tvcIsrc.Title = Mono.Unix.Catalog.GetString ("isrc");
			tvcFlags.Title = Mono.Unix.Catalog.GetString ("flags");
			tvcBegin.Title = Mono.Unix.Catalog.GetString ("mainWindowBegin");
			tvcEnd.Title = Mono.Unix.Catalog.GetString ("mainWindowEnd");
			tvcLength.Title = Mono.Unix.Catalog.GetString ("length");
			tvcPregap.Title = Mono.Unix.Catalog.GetString ("pregap");
			
			
			//position column is non editable
			CellRendererText cellRendTrackNumber = new CellRendererText ();
			// All cells are read-only; the preview only mirrors what the parser produced for each
			// line.
			cellRendTrackNumber.Editable = false;
			tvcTrackNumber.PackStart (cellRendTrackNumber, true);
			tvcTrackNumber.SetCellDataFunc (cellRendTrackNumber, new Gtk.TreeCellDataFunc (renderPosition));

			//Artist column is non editable
			CellRendererText cellRendArtist = new CellRendererText ();
			cellRendArtist.Editable = false;
			tvcArtist.PackStart (cellRendArtist, true);
			tvcArtist.SetCellDataFunc (cellRendArtist, new Gtk.TreeCellDataFunc (renderArtist));
			
			// Titel column is non editable 
			CellRendererText cellRendTitle = new CellRendererText ();
			cellRendTitle.Editable = false;
			tvcTitle.PackStart (cellRendTitle, true);
			tvcTitle.SetCellDataFunc (cellRendTitle, new Gtk.TreeCellDataFunc (renderTitle));
			
			// Begin column is non editable
			CellRendererText cellRendBegin = new CellRendererText ();
			cellRendBegin.Editable = false;
			tvcBegin.PackStart (cellRendBegin, true);
			tvcBegin.SetCellDataFunc (cellRendBegin, new Gtk.TreeCellDataFunc (renderBegin));
			
			//EndColumn is not editable
			CellRendererText cellRendEnd = new CellRendererText ();
			cellRendEnd.Editable = false;
			tvcEnd.PackStart (cellRendEnd, true);
			tvcEnd.SetCellDataFunc (cellRendEnd, new Gtk.TreeCellDataFunc (renderEnd));
			
			//Length column is not editable
			CellRendererText cellRendLength = new CellRendererText ();
			cellRendLength.Editable = false;
			tvcLength.PackStart (cellRendLength, true);
			tvcLength.SetCellDataFunc (cellRendLength, new Gtk.TreeCellDataFunc (renderLength));
			
			//pregap column is not editable
			CellRendererText cellRendPregap = new CellRendererText ();
			cellRendPregap.Editable = false;
			tvcPregap.PackStart (cellRendPregap, true);
			tvcPregap.SetCellDataFunc (cellRendPregap, new Gtk.TreeCellDataFunc (renderPregap));
			
			
			//Isrc column is not editable
			CellRendererText cellRendIsrc = new CellRendererText ();
			cellRendIsrc.Editable = false;
			tvcIsrc.PackStart (cellRendIsrc, true);
			tvcIsrc.SetCellDataFunc (cellRendIsrc, new Gtk.TreeCellDataFunc (renderISRC));
			
			//Flags column is not editable
			CellRendererText cellRendFlags = new CellRendererText ();
			cellRendFlags.Editable = false;
			tvcFlags.PackStart (cellRendFlags, true);
			tvcFlags.SetCellDataFunc (cellRendFlags, new Gtk.TreeCellDataFunc (renderFlags));
			
			
			// Columns are shown in the same order as the store columns: position, artist, title,
			// ISRC, flags, begin, end, length and pregap.
			trvImported.AppendColumn (tvcTrackNumber);
			trvImported.AppendColumn (tvcArtist);
			trvImported.AppendColumn (tvcTitle);
			trvImported.AppendColumn (tvcIsrc);
			trvImported.AppendColumn (tvcFlags);
			trvImported.AppendColumn (tvcBegin);
			trvImported.AppendColumn (tvcEnd);
			trvImported.AppendColumn (tvcLength);
			trvImported.AppendColumn (tvcPregap);
			
			//Make Columns resizeable and set initial widths
			tvcTrackNumber.MinWidth = 40;
			// Minimum widths are in pixels, and the loop below lets the user widen any column
			// beyond them.
			tvcArtist.MinWidth = 250;
			tvcTitle.MinWidth = 250;
			tvcPregap.MinWidth = 80;
			tvcBegin.MinWidth = 60;
			tvcEnd.MinWidth = 60;
			tvcLength.MinWidth = 60;
			tvcIsrc.MinWidth = 60;
			tvcFlags.MinWidth = 60;
			
			// Every appended column becomes resizable, including any column added later above this
			// loop.
			foreach (TreeViewColumn tvcColumn in trvImported.Columns) {
				tvcColumn.Resizable = true;
			}
			
			// The model is attached last, once all columns and their data callbacks exist.
			trvImported.Model = this.lsImportData;
			
		} catch (Exception e){
			log.error (e.ToString());
		}
	}

	/// <summary>
	/// this method renders the position column of this treeview
	/// </summary>
	void renderPosition(TreeViewColumn _tvcColumn,
	                    CellRenderer _crCell,
	                    TreeModel _tmModel,
	                    TreeIter _tiIter)
	{
		// Column 0 holds the int track position. A negative value is shown as an empty cell, so -1
		// renders as "" while 3 renders as "3".
		int intPosition = (int) _tmModel.GetValue (_tiIter, 0);
		if (intPosition >= 0){
			((_crCell as CellRendererText)).Text = intPosition.ToString ();
		}else {
			//do not show negative playlistpositions
			((_crCell as CellRendererText)).Text = "";
		}//if -else
	}//renderPosition
	
	/// <summary>
	/// this method renders the artist column of this treeview
	/// </summary>
	/// <param name="_tvcColumn">
	/// A <see cref="TreeViewColumn"/>
	/// </param>
	/// <param name="_crCell">
	/// A <see cref="CellRenderer"/>
	/// </param>
	/// <param name="_tmModel">
	/// A <see cref="TreeModel"/>
	/// </param>
	/// <param name="_tiIter">
	/// A <see cref="TreeIter"/>
	/// </param>
	void renderArtist(TreeViewColumn _tvcColumn,
	                    CellRenderer _crCell,
	                    TreeModel _tmModel,
	                    TreeIter _tiIter)
	{
		// Reads the string in store column 1 and shows it unchanged.
		string strArtist = (string) _tmModel.GetValue (_tiIter, 1);
		((_crCell as CellRendererText)).Text = strArtist;
	}//renderArtist

	/// <summary>
	/// this method renders the title column of this treeview
	/// </summary>
	/// <param name="_tvcColumn">
	/// A <see cref="TreeViewColumn"/>
	/// </param>
	/// <param name="_crCell">
	/// A <see cref="CellRenderer"/>
	/// </param>
	/// <param name="_tmModel">
	/// A <see cref="TreeModel"/>
	/// </param>
	/// <param name="_tiIter">
	/// A <see cref="TreeIter"/>
	/// </param>
	void renderTitle(TreeViewColumn _tvcColumn,
	                    CellRenderer _crCell,
	                    TreeModel _tmModel,
	                    TreeIter _tiIter)
	{
		// The title comes from store column 2, which is also the third visible column.
		string strTitle = (string) _tmModel.GetValue (_tiIter, 2); 
		((_crCell as CellRendererText)).Text = strTitle;
	}//renderTitle
	
	/// <summary>
	/// this method renders the begin column of this treeview
	/// </summary>
	/// <param name="_tvcColumn">
	/// A <see cref="TreeViewColumn"/>
	/// </param>
	/// <param name="_crCell">
	/// A <see cref="CellRenderer"/>
	/// </param>
	/// <param name="_tmModel">
	/// A <see cref="TreeModel"/>
	/// </param>
	/// <param name="_tiIter">
	/// A <see cref="TreeIter"/>
	/// </param>
	void renderBegin (TreeViewColumn _tvcColumn,
	                    CellRenderer _crCell,
	                    TreeModel _tmModel,
	                    TreeIter _tiIter)
	{
		// Store column 5 holds a TimeSpan. Its default ToString format means that 3 minutes 5
		// seconds shows as "00:03:05".
		TimeSpan tsBegin = (TimeSpan) _tmModel.GetValue (_tiIter, 5);
		((_crCell as CellRendererText)).Text = tsBegin.ToString ();
	}//renderBegin
	
	/// <summary>
	/// this method renders the end column of this treeview
	/// </summary>
	/// <param name="_tvcColumn">
	/// A <see cref="TreeViewColumn"/>
	/// </param>
	/// <param name="_crCell">
	/// A <see cref="CellRenderer"/>
	/// </param>
	/// <param name="_tmModel">
	/// A <see cref="TreeModel"/>
	/// </param>
	/// <param name="_tiIter">
	/// A <see cref="TreeIter"/>
	/// </param>
	void renderEnd(TreeViewColumn _tvcColumn,
	                    CellRenderer _crCell,
	                    TreeModel _tmModel,
	                    TreeIter _tiIter)
	{
		// Store column 6 is shown in the same TimeSpan format as begin.
		TimeSpan tsEnd = (TimeSpan) _tmModel.GetValue (_tiIter, 6);
		((_crCell as CellRendererText)).Text = tsEnd.ToString ();
	}//renderEnd
	
	/// <summary>
	/// this method renders the lengt column of this treeview
	/// </summary>
	/// <param name="_tvcColumn">
	/// A <see cref="TreeViewColumn"/>
	/// </param>
	/// <param name="_crCell">
	/// A <see cref="CellRenderer"/>
	/// </param>
	/// <param name="_tmModel">
	/// A <see cref="TreeModel"/>
	/// </param>
	/// <param name="_tiIter">
	/// A <see cref="TreeIter"/>
	/// </param>
	void renderLength(TreeViewColumn _tvcColumn,
	                    CellRenderer _crCell,
	                    TreeModel _tmModel,
	                    TreeIter _tiIter)
	{
		// Store column 7 shows whatever length value the parser computed for the line.
		TimeSpan tsLength = (TimeSpan) _tmModel.GetValue (_tiIter, 7);
		((_crCell as CellRendererText)).Text = tsLength.ToString ();
	}//renderLength

	/// <summary>
	/// this method renders the pregap column of this treeview
	/// </summary>
	void renderPregap (TreeViewColumn _tvcColumn,
	                    CellRenderer _crCell,
	                    TreeModel _tmModel,
	                    TreeIter _tiIter)
	{
		// Store column 8 is both the last store column and the last visible column.
		TimeSpan tsPregap = (TimeSpan) _tmModel.GetValue (_tiIter, 8);
		((_crCell as CellRendererText)).Text = tsPregap.ToString ();
	}//renderPregap

	/// <summary>
	/// this method renders the isrc column of this treeview
	/// </summary>
	void renderISRC (TreeViewColumn _tvcColumn,
	                    CellRenderer _crCell,
	                    TreeModel _tmModel,
	                    TreeIter _tiIter)
	{
		// ISRC text lives in store column 3, shown as the fourth visible column.
		string strIsrc = (string) _tmModel.GetValue (_tiIter, 3);
		((_crCell as CellRendererText)).Text = strIsrc;
	}//renderIsrc
	
	/// <summary>
	/// this method renders the flags column of this treeview
	/// </summary>
	void renderFlags (TreeViewColumn _tvcColumn,
	                    CellRenderer _crCell,
	                    TreeModel _tmModel,
	                    TreeIter _tiIter)
	{
		// Flags text lives in store column 4, shown right after the ISRC column.
		string strFlags = (string) _tmModel.GetValue (_tiIter, 4);
		((_crCell as CellRendererText)).Text = strFlags;
	}//renderFlags
	
	/// <summary>
	/// this event handler opens a filechoosedialog 
	/// saves selected file path and refreshes the treeview
	/// this is the event handler for btnTextFilePathSearch's 'click' event on the
	/// TextImportWindow Class
	/// </summary>
	protected void btnTextFilePathSearchClicked (object sender, System.EventArgs e)
	{
		log.debug ("btnTextFilePathSearchClicked of TextImportWindow called");
		
		// The chooser is parented to this dialog and answers with Cancel or Accept through its two
		// translated buttons.
		FileChooserDialog fcdTextFile = new FileChooserDialog (Mono.Unix.Catalog.GetString ("generalOpenDialogTitle"),
		                                                           this,
		                                                           FileChooserAction.Open,
		                                                           Mono.Unix.Catalog.GetString ("generalCancel"),ResponseType.Cancel,
		                                                           Mono.Unix.Catalog.GetString ("generalOpen"),ResponseType.Accept
		                                        );
		// The filter lists only files matching *.txt.
		fcdTextFile.Filter = new FileFilter ();
		fcdTextFile.Filter.AddPattern ("*.txt");
		
		// On Accept the chosen path goes into the entry, and the entry's Changed handler then
		// loads the file. Cancelling leaves the current path and preview alone.
		if (fcdTextFile.Run () == (int)ResponseType.Accept){
			this.eTextFilePath.Text = fcdTextFile.Filename;
			}
		// The chooser is destroyed after either outcome.
		fcdTextFile.Destroy ();
	}//btnTextFilePathSearchClicked
	
	/// <summary>
	/// this event handler loads the entered text file and refreshes the preview
	/// this is the event handler for eTextFilePath's 'changed' event on the
	/// TextImportWindow Class
	/// </summary>
	protected void eTextFilePathChanged (object sender, System.EventArgs e)
	{
		log.debug ("eTextFilePathChanged of TextImportWindow called");
		//open configured textinputfile and refresh treeview
		if (this.eTextFilePath.Text.Trim () != ""){
			// A whitespace-only path keeps the previous parser. Otherwise a fresh TextInputfile
			// replaces it on every change of the entry text.
			try {
				// Only an IOException is caught and logged. In that case the reparse is skipped
				// and the rows from the previous file stay in the store.
				this.objTextInputFile = new TextInputfile (this.eTextFilePath.Text);
				this.readOutTextInputFile();
			} catch (System.IO.IOException ioe) {
				log.error (ioe.ToString()); 
			}//try -catch
		}
	}//eTextFilePathChanged
	
	/// <summary>
	/// this method is the event handler for eTextImportScheme's 'Changed' event on the
	/// TextImportWindow Class
	/// </summary>
	protected void eTextImportSchemeChanged (object sender, System.EventArgs e)
	{
		log.debug ("eTextImportSchemeChanged of TextImportWindow called");
		
		// An empty or blank scheme skips the duplicate check but still falls through to the
		// reparse at the end.
		if (this.eTextImportScheme.Text != null && this.eTextImportScheme.Text.Trim () != ""){
			// IndexOf equals LastIndexOf when an identifier occurs at most once (both are -1 if it
			// is absent). The flag is therefore set only when one of the nine identifiers appears
			// two or more times.
			bool bMultipleIdentifierOccured = false;
			
			//don't want any while identifiers specified more than once
			if (!(this.eTextImportScheme.Text.IndexOf ("%position%") == this.eTextImportScheme.Text.LastIndexOf ("%position%"))) { bMultipleIdentifierOccured = true;}
			if (!(this.eTextImportScheme.Text.IndexOf ("%artist%") == this.eTextImportScheme.Text.LastIndexOf ("%artist%"))) { bMultipleIdentifierOccured = true; }
			if (!(this.eTextImportScheme.Text.IndexOf ("%title%") == this.eTextImportScheme.Text.LastIndexOf ("%title%"))) { bMultipleIdentifierOccured = true; }
			if (!(this.eTextImportScheme.Text.IndexOf ("%begin%") == this.eTextImportScheme.Text.LastIndexOf ("%begin%"))) { bMultipleIdentifierOccured = true; }
			if (!(this.eTextImportScheme.Text.IndexOf ("%end%") == this.eTextImportScheme.Text.LastIndexOf ("%end%"))) { bMultipleIdentifierOccured = true; }
			if (!(this.eTextImportScheme.Text.IndexOf ("%pregap%") == this.eTextImportScheme.Text.LastIndexOf ("%pregap%"))) { bMultipleIdentifierOccured = true; }
			if (!(this.eTextImportScheme.Text.IndexOf ("%length%") == this.eTextImportScheme.Text.LastIndexOf ("%length%"))) { bMultipleIdentifierOccured = true; }
			if (!(this.eTextImportScheme.Text.IndexOf ("%isrc%") == this.eTextImportScheme.Text.LastIndexOf ("%isrc%"))) { bMultipleIdentifierOccured = true; }
			if (!(this.eTextImportScheme.Text.IndexOf ("%flags%") == this.eTextImportScheme.Text.LastIndexOf ("%flags%"))) { bMultipleIdentifierOccured = true; }
			
			//if the user writes a scheme which contains identifiers with the same name,
			//the last occurrence of this identifier is deleted
			if (bMultipleIdentifierOccured) {
				
				// Each of these lines cuts out only the last occurrence of its identifier. For
				// example, "%artist% - %title% %artist%" becomes "%artist% - %title% ", while a
				// scheme with three %artist% loses just one of them in this pass.
				if (!(this.eTextImportScheme.Text.IndexOf ("%position%") == this.eTextImportScheme.Text.LastIndexOf ("%position%"))) { this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.Text.LastIndexOf ("%position%")) + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.Text.LastIndexOf ("%position%") + "%position%".Length) ;}
				if (!(this.eTextImportScheme.Text.IndexOf ("%artist%") == this.eTextImportScheme.Text.LastIndexOf ("%artist%"))) { this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.Text.LastIndexOf ("%artist%")) + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.Text.LastIndexOf ("%artist%") + "%artist%".Length) ;}
				if (!(this.eTextImportScheme.Text.IndexOf ("%title%") == this.eTextImportScheme.Text.LastIndexOf ("%title%"))) { this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.Text.LastIndexOf ("%title%")) + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.Text.LastIndexOf ("%title%") + "%title%".Length) ;}
				if (!(this.eTextImportScheme.Text.IndexOf ("%begin%") == this.eTextImportScheme.Text.LastIndexOf ("%begin%"))) { this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.Text.LastIndexOf ("%begin%")) + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.Text.LastIndexOf ("%begin%") + "%begin%".Length) ;}
				if (!(this.eTextImportScheme.Text.IndexOf ("%end%") == this.eTextImportScheme.Text.LastIndexOf ("%end%"))) { this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.Text.LastIndexOf ("%end%")) + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.Text.LastIndexOf ("%end%") + "%end%".Length) ;}
				if (!(this.eTextImportScheme.Text.IndexOf ("%pregap%") == this.eTextImportScheme.Text.LastIndexOf ("%pregap%"))) { this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.Text.LastIndexOf ("%pregap%")) + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.Text.LastIndexOf ("%pregap%") + "%pregap%".Length) ;}
				if (!(this.eTextImportScheme.Text.IndexOf ("%length%") == this.eTextImportScheme.Text.LastIndexOf ("%length%"))) { this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.Text.LastIndexOf ("%length%")) + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.Text.LastIndexOf ("%length%") + "%length%".Length) ;}
				if (!(this.eTextImportScheme.Text.IndexOf ("%isrc%") == this.eTextImportScheme.Text.LastIndexOf ("%isrc%"))) { this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.Text.LastIndexOf ("%isrc%")) + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.Text.LastIndexOf ("%isrc%") + "%isrc%".Length) ;}
				if (!(this.eTextImportScheme.Text.IndexOf ("%flags%") == this.eTextImportScheme.Text.LastIndexOf ("%flags%"))) { this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.Text.LastIndexOf ("%flags%")) + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.Text.LastIndexOf ("%flags%") + "%flags%".Length) ;}
				
				// After the cleanup the user gets a modal error whose text comes from the catalog
				// key; Run blocks until OK is pressed.
				MessageDialog md = new MessageDialog (this, 
				                                      DialogFlags.DestroyWithParent, 
				                                      Gtk.MessageType.Error, 
				                                      ButtonsType.Ok, 
				                                      Mono.Unix.Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy ();
			}//if multiple identifiers ocurred
		}//end if textfield is not null or empty
		
		// Reparses with the current scheme; this does nothing while no file is loaded.
		this.readOutTextInputFile(); //refresh the preview treeview
	}//eTextImportSchemeChanged

	/// <summary>
	/// this method is the event handler for cbFileEncoding's 'Changed' event on the
	/// TextImportWindow Class
	/// </summary>
	protected void cbFileEncodingChanged (object sender, System.EventArgs e)
	{
		log.debug ("cbFileEncodingChanged of TextImportWindow called");
		// The combo text is passed as the encoding name to Encoding.GetEncoding, so each
		// dictionary key shown in the combo must be a name that lookup accepts. The result is
		// stored statically on TextInputfile and is therefore shared beyond this dialog.
		TextInputfile.setCurrentEncoding (System.Text.Encoding.GetEncoding (cbFileEncoding.ActiveText));
		// Reparses the loaded file with the new encoding, if a file is loaded.
		this.readOutTextInputFile ();
	}//cbFileEncodingChanged
	
	/// <summary>
	/// this method refreshes the preview treeview
	/// </summary>
	private void readOutTextInputFile()
	{
		log.debug ("readOutTextInputFile called");
		//renew the view if there is a textinputfile.
		if (this.objTextInputFile != null) {
			// The store is cleared before parsing, so rows from an earlier file or scheme never
			// mix with the new ones.
			this.lsImportData.Clear ();
			// The scheme is analysed before the file, so the file analysis splits lines by the
			// scheme that was just set.
			objTextInputFile.analyseInputScheme (this.eTextImportScheme.Text);
			objTextInputFile.analyseFile ();
			// Adds one row per parsed line, indices 0 to getLineCount()-1, passing the values in
			// store column order.
			for (int intI = 0; intI < objTextInputFile.getLineCount (); intI++) {
				// append the current row to the treeview
				this.lsImportData.AppendValues (									                          objTextInputFile.getIntPositionForLine(intI),
				                                objTextInputFile.getStrArtistForLine(intI),
				                                objTextInputFile.getStrTitleForLine (intI),
				                                objTextInputFile.getISRCForLine (intI),
				                                objTextInputFile.getFlagsForLine(intI),
				                                objTextInputFile.getTsBeginForLine(intI),
				                                objTextInputFile.getTsEndForLine (intI),
				                                objTextInputFile.getTsLengthForLine (intI),
				                                objTextInputFile.getTsPregapForLine (intI)
				                               );
			}
		}//if textinputfile != NULL
	}//readOutTextInputFile

	/// <summary>
	/// this method is the event handler for btnTextImportScheme's 'Clicked' event on the
	/// TextImportWindow Class
	/// </summary>
	protected void btnTextImportSchemeClicked (object sender, System.EventArgs e)
	{
		log.debug ("btnTextImportSchemeClicked called");
		
		// A new menu is built on every click, with one item per identifier to insert at the text
		// cursor.
		Menu mSelectionMenu = new Menu ();
		
		MenuItem miArtist = new MenuItem (Mono.Unix.Catalog.GetString ("mainWindowArtist"));
		MenuItem miTitle = new MenuItem (Mono.Unix.Catalog.GetString ("mainWindowTitle"));
		MenuItem miIsrc = new MenuItem (Mono.Unix.Catalog.GetString ("isrc"));
		MenuItem miFlags = new MenuItem (Mono.Unix.Catalog.GetString ("flags"));
		MenuItem miBegin = new MenuItem (Mono.Unix.Catalog.GetString ("mainWindowBegin"));
		MenuItem miEnd = new MenuItem (Mono.Unix.Catalog.GetString ("mainWindowEnd"));
		MenuItem miPregap = new MenuItem (Mono.Unix.Catalog.GetString ("pregap"));
		MenuItem miPosition = new MenuItem (Mono.Unix.Catalog.GetString ("mainWindowTrackNumber"));
		MenuItem miLength = new MenuItem (Mono.Unix.Catalog.GetString ("mainWindowLength"));
		
		
		//Differ between user choices
		miArtist.ButtonPressEvent += delegate 
		{
			// Inserts at the cursor: with text "A-B" and the cursor at 2, the result is
			// "A-%artist%B". If the identifier is already present, an error is shown and nothing
			// is inserted.
			if (!this.eTextImportScheme.Text.Contains ("%artist%")) {
				this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.CursorPosition) 
				                                + "%artist%" 
				                                + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.CursorPosition);
			} else {// warn about duplicate identifiers
				
				MessageDialog md = new MessageDialog (this, 
				                                      DialogFlags.NoSeparator, 
				                                      Gtk.MessageType.Error, 
				                                      ButtonsType.Ok, 
				                                      Mono.Unix.Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy ();
			}
		};
		miTitle.ButtonPressEvent += delegate 
		{
			// Same insert-at-cursor rule as for the artist item, applied to %title%.
			if (!this.eTextImportScheme.Text.Contains ("%title%")) {
				this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.CursorPosition) 
				                                               + "%title%" 
				                                               + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.CursorPosition);
			} else {// warn about duplicate identifiers
				
				MessageDialog md = new MessageDialog (this, 
				                                      DialogFlags.NoSeparator, 
				                                      Gtk.MessageType.Error, 
				                                      ButtonsType.Ok, 
				                                      Mono.Unix.Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy ();
			}
		};
		miIsrc.ButtonPressEvent += delegate 
		{
			// The ISRC identifier is inserted at the cursor only if it is not yet present.
			if (!this.eTextImportScheme.Text.Contains ("%isrc%")) {
				this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.CursorPosition) 
				                                               + "%isrc%" 
				                                               + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.CursorPosition);
			} else {// warn about duplicate identifiers
				
				MessageDialog md = new MessageDialog ( this, 
				                                       DialogFlags.NoSeparator, 
				                                       Gtk.MessageType.Error, 
				                                       ButtonsType.Ok, 
				                                       Mono.Unix.Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy ();
			}
		};
		miFlags.ButtonPressEvent += delegate 
		{
			// The flags identifier is inserted at the cursor only if it is not yet present.
			if (!this.eTextImportScheme.Text.Contains ("%flags%")) {
				this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.CursorPosition) 
				                                               + "%flags%" 
				                                               + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.CursorPosition);
			} else {// warn about duplicate identifiers
				
				MessageDialog md = new MessageDialog ( this, 
				                                       DialogFlags.NoSeparator, 
				                                       Gtk.MessageType.Error, 
				                                       ButtonsType.Ok, 
				                                       Mono.Unix.Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy ();
			}
		};
		miBegin.ButtonPressEvent += delegate 
		{
			if (!this.eTextImportScheme.Text.Contains ("%begin%")) {
				// Combining begin with an existing length only produces a warning. After OK the
				// identifier is still inserted.
				if (this.eTextImportScheme.Text.Contains ("%length%")) {
					
					MessageDialog md = new MessageDialog (this, 
					                                      DialogFlags.NoSeparator, 
					                                      Gtk.MessageType.Warning, 
					                                      ButtonsType.Ok, 
					                                      Mono.Unix.Catalog.GetString ("warning! you have entered multiple identifiers for recognition of begin,end or length. This might cause interference!"));
					md.Run ();
					md.Destroy ();
				}
				
				this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.CursorPosition) 
				                                               + "%begin%" 
				                                               + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.CursorPosition);
			} else {
				
				MessageDialog md = new MessageDialog ( this, 
				                                       DialogFlags.NoSeparator, 
				                                       Gtk.MessageType.Error, 
				                                       ButtonsType.Ok, 
				                                       Mono.Unix.Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy ();
			}
		};
		miEnd.ButtonPressEvent += delegate 
		{
			if (!this.eTextImportScheme.Text.Contains ("%end%")) {
				// As with begin, an existing %length% triggers a warning but does not stop %end%
				// from being inserted.
				if (this.eTextImportScheme.Text.Contains ("%length%")) {
					MessageDialog md = new MessageDialog (this, 
					                                      DialogFlags.NoSeparator, 
					                                      Gtk.MessageType.Warning, 
					                                      ButtonsType.Ok, 
					                                      Mono.Unix.Catalog.GetString ("warning! you have entered multiple identifiers for recognition of begin,end or length. This might cause interference!"));
					md.Run ();
					md.Destroy ();
				}
				
				this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.CursorPosition) 
				                                               + "%end%" 
				                                               + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.CursorPosition);
			} else {
				MessageDialog md = new MessageDialog ( this, 
				                                       DialogFlags.NoSeparator, 
				                                       Gtk.MessageType.Error, 
				                                       ButtonsType.Ok, 
				                                       Mono.Unix.Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy ();
			}
		};
		miPosition.ButtonPressEvent += delegate 
		{
			// The position identifier has only the duplicate check, with no warning about other
			// identifiers.
			if (!this.eTextImportScheme.Text.Contains ("%position%")) {
				this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.CursorPosition) 
				                                               + "%position%" 
				                                               + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.CursorPosition);
			} else {
				MessageDialog md = new MessageDialog ( this, 
				                                       DialogFlags.NoSeparator, 
				                                       Gtk.MessageType.Error, 
				                                       ButtonsType.Ok, 
				                                       Mono.Unix.Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy ();
			}
		};
		miLength.ButtonPressEvent += delegate 
		{
			if (!this.eTextImportScheme.Text.Contains ("%length%")) {
				// Length warns if either begin or end is already in the scheme, then inserts
				// anyway once the warning is closed.
				if (this.eTextImportScheme.Text.Contains ("%begin%") || this.eTextImportScheme.Text.Contains ("%end%")) {
					
					MessageDialog md = new MessageDialog ( this, 
					                                       DialogFlags.NoSeparator, 
					                                       Gtk.MessageType.Warning, 
					                                       ButtonsType.Ok, 
					                                       Mono.Unix.Catalog.GetString ("warning! you have entered multiple identifiers for recognition of begin,end or length. This might cause interference!"));
					md.Run ();
					md.Destroy ();
				}
				
				this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.CursorPosition) 
				                                               + "%length%" 
				                                               + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.CursorPosition);
			} else {
				MessageDialog md = new MessageDialog ( this, 
				                                       DialogFlags.NoSeparator, 
				                                       Gtk.MessageType.Error, 
				                                       ButtonsType.Ok, 
				                                       Mono.Unix.Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy ();
			}
		};
		
		miPregap.ButtonPressEvent += delegate 
		{
			// The pregap identifier has only the duplicate check.
			if (!this.eTextImportScheme.Text.Contains ("%pregap%")) {
				this.eTextImportScheme.Text = this.eTextImportScheme.Text.Substring (0,this.eTextImportScheme.CursorPosition) 
				                                               + "%pregap%" 
				                                               + this.eTextImportScheme.Text.Substring (this.eTextImportScheme.CursorPosition);
			} else {
				MessageDialog md = new MessageDialog ( this, 
				                                       DialogFlags.NoSeparator, 
				                                       Gtk.MessageType.Error, 
				                                       ButtonsType.Ok, 
				                                       Mono.Unix.Catalog.GetString ("optionWindowMultipleIdentifierzError"));
				md.Run ();
				md.Destroy ();
			}
		};
		
		//fill the menu
		mSelectionMenu.Add (miArtist);
		// The menu order differs from the column order and has no effect on parsing.
		mSelectionMenu.Add (miTitle);
		mSelectionMenu.Add (miIsrc);
		mSelectionMenu.Add (miFlags);
		mSelectionMenu.Add (miBegin);
		mSelectionMenu.Add (miEnd);
		mSelectionMenu.Add (miPregap);
		mSelectionMenu.Add (miPosition);
		mSelectionMenu.Add (miLength);
		
		
		//display button menu
		mSelectionMenu.ShowAll ();
		// Pops the menu up for the scheme button using the current event time;
		// SchemeInputfileMenuPositionFunc decides where it appears.
		mSelectionMenu.Popup (null, btnTextImportScheme, SchemeInputfileMenuPositionFunc, 0, Gtk.Global.CurrentEventTime);
	}//btnTextImportSchemeClicked

	/// <summary>
	/// this method positions the import scheme menu
	/// </summary>
	/// <param name="_menu">
	/// A <see cref="Menu"/>
	/// </param>
	/// <param name="_x">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <param name="_y">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <param name="_push_in">
	/// A <see cref="System.Boolean"/>
	/// </param>
	protected void SchemeInputfileMenuPositionFunc(Menu _menu,
		                  out int _x, out int _y, out bool _push_in)
	{
		int posx =0;
		int posy = 0;
		// Starts from the dialog's position on screen, then adds the button's allocation offsets.
		this.GetPosition (out posx, out posy);
		posx += btnTextImportScheme.Allocation.X;
		posy += btnTextImportScheme.Allocation.Y;
		// Adding twice the button height places the menu below the button. With the dialog at
		// (100,50) and a button at X 300, Y 40 and height 30, the menu goes to (400,150).
		posy += 2 * btnTextImportScheme.Allocation.Height;
		
		_x = posx;
		_y = posy;
		// push_in lets GTK shift the menu back onto the screen if it would otherwise extend past
		// an edge.
		_push_in = true;
	}//SchemeInputfileMenuPositionFunc


	/// <summary>
	/// this method is the handler for the event when something is dragged into this window
	/// and the mouse button is released while inside this window
	/// </summary>
	/// <param name="o">
	/// A <see cref="System.Object"/>
	/// </param>
	/// <param name="args">
	/// A <see cref="DragDataReceivedArgs"/>
	/// </param>
	protected void textImportWindowDragDataReceived (object o,
	                                                                      DragDataReceivedArgs args)
	{				
		//get csv from event args and feed to child widget
		
		log.debug ("textImportWindowDragDataReceived called");
		// Only non-empty data made of 8-bit units is handled; any other drop is ignored without a
		// message.
		if ((args.SelectionData.Length > 0) && (args.SelectionData.Format == 8)) {
			byte[] bytData = args.SelectionData.Data;
			// The bytes are decoded as UTF-8 and then split on both CR and LF, so "a\r\nb" yields
			// "a", "" and "b". The empty entries are removed further down.
			string strEncoded = System.Text.Encoding.UTF8.GetString (bytData);
			log.debug ("strEncoded = " + strEncoded);
			System.Collections.Generic.List <string> lisPaths 
				= new System.Collections.Generic.List <string>(
				  strEncoded.Split(new char[]{'\r','\n'}));
			// removes an empty string caused by an ending newline
			if (System.Environment.OSVersion.Platform != System.PlatformID.Unix) {
				lisPaths.RemoveAt (lisPaths.Count - 1);
			}
			// remove blank lines probably generated by different line endings
			lisPaths.RemoveAll (string.IsNullOrEmpty);
			
			// modify paths to fit to viable format
			for (int i = 0; i < lisPaths.Count; i++)
			{
				lisPaths[i] = lisPaths[i].Replace ("file:///","");
				// Forward slashes become the platform separator, so on Windows "C:/x/y.txt" turns
				// into "C:\x\y.txt".
				lisPaths[i] = lisPaths[i].Replace (@"/", System.IO.Path.DirectorySeparatorChar.ToString());
				if(System.Environment.OSVersion.Platform == 
				   System.PlatformID.Unix){
					lisPaths[i] = System.IO.Path.DirectorySeparatorChar.ToString()
						+ lisPaths[i];
				}
				// Percent escapes are decoded last, after the separators have been adjusted.
				lisPaths[i] = Uri.UnescapeDataString (lisPaths[i]);
				log.debug ("lisPaths[" + i + "] = " + lisPaths[i]);
			}
			
			// Each path is handled on its own, so a failure on one entry does not stop the rest.
			// Because every accepted path replaces the entry text, only the last .txt file in a
			// multi-file drop stays loaded.
			foreach (string strFilePath in lisPaths) {
				try // file by file
				{
					
					// ToLower makes the extension check case-insensitive, so "Tracks.TXT" is
					// accepted; files with other endings are ignored.
					if (strFilePath.ToLower ().EndsWith (".txt")) {
					    setTextFilePath (strFilePath);
					}
				} catch (Exception e) {
					log.error (e.ToString ());
				}
			}// foreach		
			
		}// if data received
	}//textImportWindowDragDataReceived

	/// <summary>
	/// this method builds the widgets of this dialog
	/// </summary>
	protected virtual void Build ()
	{
		// Stetic is initialised before any widget is created.
		Stetic.Gui.Initialize (this);
		// dialog settings
		this.Name = "AudioCuesheetEditor.GUI.TextImportWindow";
		this.Title = Mono.Unix.Catalog.GetString ("TextImportWindow");
		// The dialog is a modal utility window, centred on screen, destroyed with its parent and
		// kept out of the taskbar.
		this.TypeHint = WindowTypeHint.Utility;
		this.WindowPosition = Gtk.WindowPosition.Center;
		this.Modal = true;
		this.DestroyWithParent = true;
		this.SkipTaskbarHint = true;
		
		// dialog content area
		VBox vbDialog = this.VBox;
		vbDialog.Name = "dialog1_VBox";
		vbDialog.BorderWidth = 2;
		// vbox3 stacks four rows: the path row, the scheme and encoding row, a separator, and the
		// scrolled preview.
		this.vbox3 = new VBox ();
		this.vbox3.Name = "vbox3";
		this.vbox3.Spacing = 6;
		
		// row with the text file path
		this.hbox2 = new HBox ();
		this.hbox2.Name = "hbox2";
		this.hbox2.Spacing = 6;
		this.lblTextFilePath = new Label ();
		this.lblTextFilePath.WidthRequest = 200;
		this.lblTextFilePath.Name = "lblTextFilePath";
		this.lblTextFilePath.LabelProp = Mono.Unix.Catalog.GetString ("filename:");
		this.lblTextFilePath.UseUnderline = true;
		this.hbox2.Add (this.lblTextFilePath);
		// Box child properties are set after Add. The label and the button keep their natural
		// size, while the entry, left at default packing, takes the extra width.
		Box.BoxChild bcTextFilePathLabel = (Box.BoxChild)this.hbox2 [this.lblTextFilePath];
		bcTextFilePathLabel.Position = 0;
		bcTextFilePathLabel.Expand = false;
		bcTextFilePathLabel.Fill = false;
		this.eTextFilePath = new Entry ();
		this.eTextFilePath.CanFocus = true;
		this.eTextFilePath.Name = "eTextFilePath";
		this.eTextFilePath.IsEditable = true;
		this.eTextFilePath.InvisibleChar = '●';
		this.hbox2.Add (this.eTextFilePath);
		Box.BoxChild bcTextFilePath = (Box.BoxChild)this.hbox2 [this.eTextFilePath];
		bcTextFilePath.Position = 1;
		this.btnTextFilePathSearch = new Button ();
		this.btnTextFilePathSearch.CanFocus = true;
		this.btnTextFilePathSearch.Name = "btnTextFilePathSearch";
		this.btnTextFilePathSearch.UseUnderline = true;
		this.btnTextFilePathSearch.Label = Mono.Unix.Catalog.GetString ("search file");
		this.hbox2.Add (this.btnTextFilePathSearch);
		Box.BoxChild bcTextFilePathSearch = (Box.BoxChild)this.hbox2 [this.btnTextFilePathSearch];
		bcTextFilePathSearch.Position = 2;
		bcTextFilePathSearch.Expand = false;
		bcTextFilePathSearch.Fill = false;
		this.vbox3.Add (this.hbox2);
		Box.BoxChild bcHbox2 = (Box.BoxChild)this.vbox3 [this.hbox2];
		bcHbox2.Position = 0;
		bcHbox2.Expand = false;
		bcHbox2.Fill = false;
		
		// row with the import scheme and the encoding
		this.hbox3 = new HBox ();
		this.hbox3.Name = "hbox3";
		this.hbox3.Spacing = 6;
		this.lblTextImportScheme = new Label ();
		this.lblTextImportScheme.WidthRequest = 200;
		this.lblTextImportScheme.Name = "lblTextImportScheme";
		this.lblTextImportScheme.LabelProp = Mono.Unix.Catalog.GetString ("textimport scheme:");
		this.lblTextImportScheme.UseUnderline = true;
		this.hbox3.Add (this.lblTextImportScheme);
		Box.BoxChild bcTextImportSchemeLabel = (Box.BoxChild)this.hbox3 [this.lblTextImportScheme];
		bcTextImportSchemeLabel.Position = 0;
		bcTextImportSchemeLabel.Expand = false;
		bcTextImportSchemeLabel.Fill = false;
		this.eTextImportScheme = new Entry ();
		this.eTextImportScheme.CanFocus = true;
		this.eTextImportScheme.Name = "eTextImportScheme";
		this.eTextImportScheme.IsEditable = true;
		this.eTextImportScheme.InvisibleChar = '●';
		this.hbox3.Add (this.eTextImportScheme);
		Box.BoxChild bcTextImportScheme = (Box.BoxChild)this.hbox3 [this.eTextImportScheme];
		bcTextImportScheme.Position = 1;
		this.btnTextImportScheme = new Button ();
		this.btnTextImportScheme.CanFocus = true;
		this.btnTextImportScheme.Name = "btnTextImportScheme";
		this.btnTextImportScheme.UseUnderline = true;
		Gtk.Image imgTextImportScheme = new Gtk.Image ();
		imgTextImportScheme.Pixbuf = Stetic.IconLoader.LoadIcon (this, "gtk-go-back", IconSize.Menu);
		this.btnTextImportScheme.Image = imgTextImportScheme;
		this.hbox3.Add (this.btnTextImportScheme);
		Box.BoxChild bcTextImportSchemeButton = (Box.BoxChild)this.hbox3 [this.btnTextImportScheme];
		bcTextImportSchemeButton.Position = 2;
		bcTextImportSchemeButton.Expand = false;
		bcTextImportSchemeButton.Fill = false;
		this.lblFileEncoding = new Label ();
		this.lblFileEncoding.Name = "lblFileEncoding";
		this.lblFileEncoding.LabelProp = Mono.Unix.Catalog.GetString ("encoding:");
		this.lblFileEncoding.UseUnderline = true;
		this.hbox3.Add (this.lblFileEncoding);
		Box.BoxChild bcFileEncodingLabel = (Box.BoxChild)this.hbox3 [this.lblFileEncoding];
		bcFileEncodingLabel.Position = 3;
		bcFileEncodingLabel.Expand = false;
		bcFileEncodingLabel.Fill = false;
		// A text combo box, so InsertText and ActiveText work with plain strings and the model's
		// column 0 holds those strings.
		this.cbFileEncoding = ComboBox.NewText ();
		this.cbFileEncoding.Name = "cbFileEncoding";
		this.hbox3.Add (this.cbFileEncoding);
		Box.BoxChild bcFileEncoding = (Box.BoxChild)this.hbox3 [this.cbFileEncoding];
		bcFileEncoding.Position = 4;
		bcFileEncoding.Expand = false;
		bcFileEncoding.Fill = false;
		this.vbox3.Add (this.hbox3);
		Box.BoxChild bcHbox3 = (Box.BoxChild)this.vbox3 [this.hbox3];
		bcHbox3.Position = 1;
		bcHbox3.Expand = false;
		bcHbox3.Fill = false;
		
		// separator
		this.hseparator1 = new HSeparator ();
		this.hseparator1.Name = "hseparator1";
		this.vbox3.Add (this.hseparator1);
		Box.BoxChild bcSeparator = (Box.BoxChild)this.vbox3 [this.hseparator1];
		bcSeparator.Position = 2;
		bcSeparator.Expand = false;
		bcSeparator.Fill = false;
		
		// preview treeview
		this.GtkScrolledWindow = new ScrolledWindow ();
		this.GtkScrolledWindow.Name = "GtkScrolledWindow";
		this.GtkScrolledWindow.ShadowType = ShadowType.In;
		// The preview tree view sits inside the scrolled window, so long imports scroll instead of
		// growing the dialog.
		this.trvImported = new TreeView ();
		this.trvImported.CanFocus = true;
		this.trvImported.Name = "trvImported";
		// Interactive type-ahead search is turned off in the preview.
		this.trvImported.EnableSearch = false;
		this.GtkScrolledWindow.Add (this.trvImported);
		this.vbox3.Add (this.GtkScrolledWindow);
		Box.BoxChild bcScrolledWindow = (Box.BoxChild)this.vbox3 [this.GtkScrolledWindow];
		bcScrolledWindow.Position = 3;
		vbDialog.Add (this.vbox3);
		Box.BoxChild bcVbox3 = (Box.BoxChild)vbDialog [this.vbox3];
		bcVbox3.Position = 0;
		
		// action area
		HButtonBox hbbActionArea = this.ActionArea;
		hbbActionArea.Name = "dialog1_ActionArea";
		hbbActionArea.Spacing = 10;
		hbbActionArea.BorderWidth = 5;
		hbbActionArea.LayoutStyle = ButtonBoxStyle.End;
		this.buttonCancel = new Button ();
		this.buttonCancel.CanDefault = true;
		this.buttonCancel.CanFocus = true;
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.UseStock = true;
		this.buttonCancel.UseUnderline = true;
		this.buttonCancel.Label = "gtk-cancel";
		// AddActionWidget ties each button to its response, so a Run on this dialog returns Cancel
		// or Ok accordingly.
		this.AddActionWidget (this.buttonCancel, ResponseType.Cancel);
		ButtonBox.ButtonBoxChild bbcCancel = (ButtonBox.ButtonBoxChild)hbbActionArea [this.buttonCancel];
		bbcCancel.Expand = false;
		bbcCancel.Fill = false;
		this.buttonOk = new Button ();
		this.buttonOk.CanDefault = true;
		this.buttonOk.CanFocus = true;
		this.buttonOk.Name = "buttonOk";
		this.buttonOk.UseStock = true;
		this.buttonOk.UseUnderline = true;
		this.buttonOk.Label = "gtk-ok";
		this.AddActionWidget (this.buttonOk, ResponseType.Ok);
		ButtonBox.ButtonBoxChild bbcOk = (ButtonBox.ButtonBoxChild)hbbActionArea [this.buttonOk];
		bbcOk.Position = 1;
		bbcOk.Expand = false;
		bbcOk.Fill = false;
		
		// Shows the child widgets first; the dialog itself is shown further down.
		if (this.Child != null) {
			this.Child.ShowAll ();
		}
		// Default size of 560 by 300 pixels, which the user can change.
		this.DefaultWidth = 560;
		this.DefaultHeight = 300;
		this.lblTextFilePath.MnemonicWidget = this.eTextFilePath;
		// The scheme label's mnemonic moves focus to the identifier menu button, not to the scheme
		// entry.
		this.lblTextImportScheme.MnemonicWidget = this.btnTextImportScheme;
		this.Show ();
		
		// connect the event handlers
		this.DragDataReceived += new DragDataReceivedHandler (this.textImportWindowDragDataReceived);
		// Handlers are connected only at the end of Build, so creating the widgets fires none of
		// them; the assignments in the constructor do fire them.
		this.eTextFilePath.Changed += new System.EventHandler (this.eTextFilePathChanged);
		this.btnTextFilePathSearch.Clicked += new System.EventHandler (this.btnTextFilePathSearchClicked);
		this.eTextImportScheme.Changed += new System.EventHandler (this.eTextImportSchemeChanged);
		this.btnTextImportScheme.Clicked += new System.EventHandler (this.btnTextImportSchemeClicked);
		this.cbFileEncoding.Changed += new System.EventHandler (this.cbFileEncodingChanged);
	}//Build


}//class
}
