/*
 * Builds the main window's widget tree and wires its events. Build makes one action group whose
 * actions carry translated labels, stock icons and key accelerators, and lets the UIManager turn
 * an XML description into the menubar and toolbar. It then stacks the menubar, the toolbar, a
 * five-row table of cuesheet fields, a scrolled track list, a player bar and a status bar in a
 * vertical box. Three helpers hold the steps that repeat for actions, player buttons and table
 * rows. Every widget and action field stays null until Build has run, and Build ends by attaching
 * the On... handlers to the events.
 */
namespace AudioCuesheetEditor.GUI
{
	public partial class MainWindow
	{
		/// <summary>
		/// Holds the single action group and builds the menubar and toolbar from the UI string;
		/// Build adds its accel group to the window so that the accelerators given to the actions
		/// take effect.
		/// </summary>
		private global::Gtk.UIManager UIManager;
		/// <summary>
		/// FileAction, EditAction, TracksAction and PlayerAction are made with no stock icon and no
		/// accelerator and only label the four menus; the actions after each of them are that
		/// menu's items.
		/// </summary>
		private global::Gtk.Action FileAction;
		private global::Gtk.Action NewAction;
		private global::Gtk.Action OpenProjectAction;
		private global::Gtk.Action SaveProjectAction;
		private global::Gtk.Action SaveProjectAsAction;
		private global::Gtk.Action LastProjectsAction;
		private global::Gtk.Action OpenCuesheetAction;
		private global::Gtk.Action SaveCuesheetAction;
		private global::Gtk.Action ImportTextfileAction;
		private global::Gtk.Action ExportAction;
		private global::Gtk.Action QuitAction;
		private global::Gtk.Action EditAction;
		private global::Gtk.Action UndoAction;
		private global::Gtk.Action RedoAction;
		private global::Gtk.Action PasteAction;
		private global::Gtk.Action FindAction;
		private global::Gtk.Action ReplaceAction;
		private global::Gtk.Action OptionsAction;
		private global::Gtk.Action TracksAction;
		private global::Gtk.Action AddTrackAction;
		private global::Gtk.Action DuplicateTrackAction;
		private global::Gtk.Action DeleteTrackAction;
		private global::Gtk.Action EditTrackAction;
		private global::Gtk.Action PlayerAction;
		private global::Gtk.Action PlayAction;
		private global::Gtk.Action PauseAction;
		private global::Gtk.Action StopAction;
		private global::Gtk.Action PreviousTrackAction;
		private global::Gtk.Action NextTrackAction;
		/// <summary>
		/// Build fills each widget field below, in the order they are stacked inside vbox1 from top
		/// to bottom.
		/// </summary>
		private global::Gtk.VBox vbox1;
		private global::Gtk.MenuBar menubar1;
		private global::Gtk.Toolbar toolbar1;
		private global::Gtk.Table tblCuesheetData;
		private global::Gtk.Label lblCDArtist;
		private global::Gtk.Entry entCDArtist;
		private global::Gtk.Label lblCDTitle;
		private global::Gtk.Entry entCDTitle;
		private global::Gtk.Label lblAudiofile;
		private global::Gtk.HBox hboxAudiofile;
		private global::Gtk.Entry entAudiofile;
		private global::Gtk.Button btnAudiofile;
		private global::Gtk.Label lblCatalog;
		private global::Gtk.Entry entCatalog;
		private global::Gtk.Label lblCDTextfile;
		private global::Gtk.Entry entCDTextfile;
		private global::Gtk.ScrolledWindow GtkScrolledWindow;
		private global::Gtk.TreeView trvTracks;
		private global::Gtk.HBox hboxPlayer;
		private global::Gtk.Button btnPreviousTrack;
		private global::Gtk.Button btnFastReverse;
		private global::Gtk.Button btnPlay;
		private global::Gtk.Button btnPause;
		private global::Gtk.Button btnStop;
		private global::Gtk.Button btnFastForward;
		private global::Gtk.Button btnNextTrack;
		private global::Gtk.HScale hsPosition;
		private global::Gtk.Label lblPosition;
		private global::Gtk.Label lblVolume;
		private global::Gtk.HScale hsVolume;
		private global::Gtk.Statusbar statusbar1;

		/// <summary>
		/// Creates an action with no tooltip, gives it a ShortLabel equal to its label, and adds it
		/// to the group together with its accelerator string. The name must match an action='...'
		/// attribute in the UI string, because the UIManager finds actions by that name; an action
		/// whose name appears there but was never added would leave its menu item unbuilt.
		/// </summary>
		private global::Gtk.Action addAction(global::Gtk.ActionGroup _agGroup, string _strName, string _strLabel, string _strStockId, string _strAccelerator)
		{
			global::Gtk.Action aAction = new global::Gtk.Action(_strName, _strLabel, null, _strStockId);
			aAction.ShortLabel = _strLabel;
			_agGroup.Add(aAction, _strAccelerator);
			return aAction;
		}

		/// <summary>
		/// Makes a flat, focusable player button showing the stock icon at button size and packs it
		/// at the end of hboxPlayer without expanding. Buttons therefore appear left to right in
		/// the order of the calls, and hboxPlayer must already exist. The tooltip drops every
		/// underscore, so a mnemonic label such as "_Play" shows as "Play".
		/// </summary>
		private global::Gtk.Button addPlayerButton(string _strName, string _strStockId, string _strTooltip)
		{
			global::Gtk.Button btnPlayer = new global::Gtk.Button();
			btnPlayer.CanFocus = true;
			btnPlayer.Name = _strName;
			btnPlayer.Relief = global::Gtk.ReliefStyle.None;
			btnPlayer.TooltipText = _strTooltip.Replace("_", "");
			btnPlayer.Image = new global::Gtk.Image(global::Stetic.IconLoader.LoadIcon(this, _strStockId, global::Gtk.IconSize.Button));
			this.hboxPlayer.PackStart(btnPlayer, false, false, 0);
			return btnPlayer;
		}

		/// <summary>
		/// Attaches a left-aligned label in column 0 of the given row (spanning _uintRow to
		/// _uintRow + 1, filling but not expanding) and returns a new entry that is not yet
		/// attached. The caller places the entry itself, which lets the audio file row wrap its
		/// entry in a box with a button. The label is returned through out because Build stores it
		/// in a field. With UseUnderline set and MnemonicWidget pointing at the entry, the label's
		/// mnemonic key moves focus to the entry.
		/// </summary>
		private global::Gtk.Entry addCuesheetDataRow(uint _uintRow, out global::Gtk.Label _lblLabel, string _strLabel, string _strName)
		{
			_lblLabel = new global::Gtk.Label(_strLabel);
			_lblLabel.UseUnderline = true;
			_lblLabel.Xalign = 0F;
			this.tblCuesheetData.Attach(_lblLabel, 0, 1, _uintRow, _uintRow + 1, global::Gtk.AttachOptions.Fill, global::Gtk.AttachOptions.Fill, 0, 0);
			global::Gtk.Entry entEntry = new global::Gtk.Entry();
			entEntry.CanFocus = true;
			entEntry.Name = _strName;
			_lblLabel.MnemonicWidget = entEntry;
			return entEntry;
		}

		/// <summary>
		/// The order of steps matters: the UIManager needs its action group before it parses the UI
		/// string, the string before the menubar and toolbar can be fetched, and every container
		/// before its helpers pack children into it. Event handlers are attached last, once every
		/// widget exists.
		/// </summary>
		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			// Widget AudioCuesheetEditor.GUI.MainWindow
			this.UIManager = new global::Gtk.UIManager();
			// All actions go into this one group, which becomes the UIManager's first group at
			// position 0.
			global::Gtk.ActionGroup w1 = new global::Gtk.ActionGroup("Default");
			this.FileAction = this.addAction(w1, "FileAction", global::Mono.Unix.Catalog.GetString("mainWindowMenuFile"), null, null);
			this.NewAction = this.addAction(w1, "NewAction", global::Mono.Unix.Catalog.GetString("mainWindowNew"), "gtk-new", "<Control>n");
			this.OpenProjectAction = this.addAction(w1, "OpenProjectAction", global::Mono.Unix.Catalog.GetString("mainWindowOpenProject"), "gtk-open", "<Control>o");
			this.SaveProjectAction = this.addAction(w1, "SaveProjectAction", global::Mono.Unix.Catalog.GetString("mainWindowSaveProject"), "gtk-save", "<Control>s");
			this.SaveProjectAsAction = this.addAction(w1, "SaveProjectAsAction", global::Mono.Unix.Catalog.GetString("mainWindowSaveProjectAs"), "gtk-save-as", "<Control><Shift>s");
			this.LastProjectsAction = this.addAction(w1, "LastProjectsAction", global::Mono.Unix.Catalog.GetString("mainWindowLastProjects"), null, null);
			this.OpenCuesheetAction = this.addAction(w1, "OpenCuesheetAction", global::Mono.Unix.Catalog.GetString("mainWindowOpenCuesheet"), null, "<Control><Shift>o");
			this.SaveCuesheetAction = this.addAction(w1, "SaveCuesheetAction", global::Mono.Unix.Catalog.GetString("mainWindowSaveCuesheet"), null, "<Control>e");
			this.ImportTextfileAction = this.addAction(w1, "ImportTextfileAction", global::Mono.Unix.Catalog.GetString("mainWindowImportTextfile"), null, "<Control>i");
			this.ExportAction = this.addAction(w1, "ExportAction", global::Mono.Unix.Catalog.GetString("mainWindowExport"), null, "<Control><Shift>e");
			this.QuitAction = this.addAction(w1, "QuitAction", global::Mono.Unix.Catalog.GetString("mainWindowQuit"), "gtk-quit", "<Control>q");
			this.EditAction = this.addAction(w1, "EditAction", global::Mono.Unix.Catalog.GetString("mainWindowMenuEdit"), null, null);
			this.UndoAction = this.addAction(w1, "UndoAction", global::Mono.Unix.Catalog.GetString("mainWindowUndo"), "gtk-undo", "<Control>z");
			this.RedoAction = this.addAction(w1, "RedoAction", global::Mono.Unix.Catalog.GetString("mainWindowRedo"), "gtk-redo", "<Control>y");
			this.PasteAction = this.addAction(w1, "PasteAction", global::Mono.Unix.Catalog.GetString("mainWindowPaste"), "gtk-paste", "<Control>v");
			this.FindAction = this.addAction(w1, "FindAction", global::Mono.Unix.Catalog.GetString("mainWindowFind"), "gtk-find", "<Control>f");
			this.ReplaceAction = this.addAction(w1, "ReplaceAction", global::Mono.Unix.Catalog.GetString("mainWindowReplace"), "gtk-find-and-replace", "<Control>h");
			this.OptionsAction = this.addAction(w1, "OptionsAction", global::Mono.Unix.Catalog.GetString("mainWindowOptions"), "gtk-preferences", null);
			this.TracksAction = this.addAction(w1, "TracksAction", global::Mono.Unix.Catalog.GetString("mainWindowMenuTracks"), null, null);
			this.AddTrackAction = this.addAction(w1, "AddTrackAction", global::Mono.Unix.Catalog.GetString("mainWindowAddTrack"), "gtk-add", "<Control>t");
			this.DuplicateTrackAction = this.addAction(w1, "DuplicateTrackAction", global::Mono.Unix.Catalog.GetString("mainWindowDuplicateTrack"), "gtk-copy", "<Control>d");
			this.DeleteTrackAction = this.addAction(w1, "DeleteTrackAction", global::Mono.Unix.Catalog.GetString("mainWindowDeleteTrack"), "gtk-remove", "<Control>Delete");
			this.EditTrackAction = this.addAction(w1, "EditTrackAction", global::Mono.Unix.Catalog.GetString("mainWindowEditTrack"), "gtk-edit", "<Control>Return");
			this.PlayerAction = this.addAction(w1, "PlayerAction", global::Mono.Unix.Catalog.GetString("mainWindowMenuPlayer"), null, null);
			this.PlayAction = this.addAction(w1, "PlayAction", global::Mono.Unix.Catalog.GetString("mainWindowPlay"), "gtk-media-play", "<Control>space");
			this.PauseAction = this.addAction(w1, "PauseAction", global::Mono.Unix.Catalog.GetString("mainWindowPause"), "gtk-media-pause", "<Control>p");
			this.StopAction = this.addAction(w1, "StopAction", global::Mono.Unix.Catalog.GetString("mainWindowStop"), "gtk-media-stop", "<Control>period");
			this.PreviousTrackAction = this.addAction(w1, "PreviousTrackAction", global::Mono.Unix.Catalog.GetString("mainWindowPreviousTrack"), "gtk-media-previous", "<Control>Page_Up");
			this.NextTrackAction = this.addAction(w1, "NextTrackAction", global::Mono.Unix.Catalog.GetString("mainWindowNextTrack"), "gtk-media-next", "<Control>Page_Down");
			this.UIManager.InsertActionGroup(w1, 0);
			// Without this accel group on the window, the accelerators such as <Control>s would
			// not reach the actions.
			this.AddAccelGroup(this.UIManager.AccelGroup);
			this.Name = "AudioCuesheetEditor.GUI.MainWindow";
			this.Title = "AudioCuesheetEditor";
			this.WindowPosition = global::Gtk.WindowPosition.Center;
			// Container child AudioCuesheetEditor.GUI.MainWindow.Gtk.Container+ContainerChild
			this.vbox1 = new global::Gtk.VBox();
			this.vbox1.Name = "vbox1";
			this.vbox1.Spacing = 6;
			// Container child vbox1.Gtk.Box+BoxChild
			this.UIManager.AddUiFromString("<ui><menubar name='menubar1'>" +
				"<menu name='FileAction' action='FileAction'><menuitem name='NewAction' action='NewAction'/><menuitem name='OpenProjectAction' action='OpenProjectAction'/>" +
				"<menuitem name='SaveProjectAction' action='SaveProjectAction'/><menuitem name='SaveProjectAsAction' action='SaveProjectAsAction'/>" +
				"<menu name='LastProjectsAction' action='LastProjectsAction'/><separator/>" +
				"<menuitem name='OpenCuesheetAction' action='OpenCuesheetAction'/><menuitem name='SaveCuesheetAction' action='SaveCuesheetAction'/>" +
				"<menuitem name='ImportTextfileAction' action='ImportTextfileAction'/><menuitem name='ExportAction' action='ExportAction'/><separator/>" +
				"<menuitem name='QuitAction' action='QuitAction'/></menu>" +
				"<menu name='EditAction' action='EditAction'><menuitem name='UndoAction' action='UndoAction'/><menuitem name='RedoAction' action='RedoAction'/><separator/>" +
				"<menuitem name='PasteAction' action='PasteAction'/><menuitem name='FindAction' action='FindAction'/><menuitem name='ReplaceAction' action='ReplaceAction'/><separator/>" +
				"<menuitem name='OptionsAction' action='OptionsAction'/></menu>" +
				"<menu name='TracksAction' action='TracksAction'><menuitem name='AddTrackAction' action='AddTrackAction'/><menuitem name='DuplicateTrackAction' action='DuplicateTrackAction'/>" +
				"<menuitem name='DeleteTrackAction' action='DeleteTrackAction'/><menuitem name='EditTrackAction' action='EditTrackAction'/></menu>" +
				"<menu name='PlayerAction' action='PlayerAction'><menuitem name='PlayAction' action='PlayAction'/><menuitem name='PauseAction' action='PauseAction'/>" +
				"<menuitem name='StopAction' action='StopAction'/><menuitem name='PreviousTrackAction' action='PreviousTrackAction'/><menuitem name='NextTrackAction' action='NextTrackAction'/></menu>" +
				"</menubar>" +
				"<toolbar name='toolbar1'><toolitem name='NewAction' action='NewAction'/><toolitem name='OpenProjectAction' action='OpenProjectAction'/>" +
				"<toolitem name='SaveProjectAction' action='SaveProjectAction'/><separator/><toolitem name='AddTrackAction' action='AddTrackAction'/>" +
				"<toolitem name='DeleteTrackAction' action='DeleteTrackAction'/><separator/><toolitem name='UndoAction' action='UndoAction'/><toolitem name='RedoAction' action='RedoAction'/></toolbar></ui>");
			// The path /menubar1 and the later /toolbar1 resolve only after AddUiFromString has
			// run and must match the name attributes in the string. LastProjectsAction is an empty
			// submenu there, so this menu has no items of its own.
			this.menubar1 = ((global::Gtk.MenuBar)(this.UIManager.GetWidget("/menubar1")));
			this.menubar1.Name = "menubar1";
			this.vbox1.PackStart(this.menubar1, false, false, 0);
			this.toolbar1 = ((global::Gtk.Toolbar)(this.UIManager.GetWidget("/toolbar1")));
			this.toolbar1.Name = "toolbar1";
			// With the overflow arrow off, the toolbar asks for room for all of its items instead
			// of hiding those that do not fit.
			this.toolbar1.ShowArrow = false;
			this.vbox1.PackStart(this.toolbar1, false, false, 0);
			// Container child vbox1.Gtk.Box+BoxChild
			this.tblCuesheetData = new global::Gtk.Table(5, 2, false);
			this.tblCuesheetData.Name = "tblCuesheetData";
			this.tblCuesheetData.RowSpacing = 6;
			this.tblCuesheetData.ColumnSpacing = 6;
			this.tblCuesheetData.BorderWidth = 6;
			this.entCDArtist = this.addCuesheetDataRow(0, out this.lblCDArtist, global::Mono.Unix.Catalog.GetString("mainWindowCDArtist"), "entCDArtist");
			// Attached with the default options, so the entry expands and fills horizontally in
			// column 1 of row 0.
			this.tblCuesheetData.Attach(this.entCDArtist, 1, 2, 0, 1);
			this.entCDTitle = this.addCuesheetDataRow(1, out this.lblCDTitle, global::Mono.Unix.Catalog.GetString("mainWindowCDTitle"), "entCDTitle");
			this.tblCuesheetData.Attach(this.entCDTitle, 1, 2, 1, 2);
			this.entAudiofile = this.addCuesheetDataRow(2, out this.lblAudiofile, global::Mono.Unix.Catalog.GetString("mainWindowAudiofile"), "entAudiofile");
			// In the audio file row the entry shares column 1 with a browse button, so this box
			// rather than the entry itself is attached to the table below.
			this.hboxAudiofile = new global::Gtk.HBox();
			this.hboxAudiofile.Name = "hboxAudiofile";
			this.hboxAudiofile.Spacing = 6;
			// The entry expands and fills while the button keeps its natural width at the right.
			this.hboxAudiofile.PackStart(this.entAudiofile, true, true, 0);
			this.btnAudiofile = new global::Gtk.Button();
			this.btnAudiofile.CanFocus = true;
			this.btnAudiofile.Name = "btnAudiofile";
			this.btnAudiofile.TooltipText = global::Mono.Unix.Catalog.GetString("search file");
			this.btnAudiofile.Image = new global::Gtk.Image(global::Stetic.IconLoader.LoadIcon(this, "gtk-open", global::Gtk.IconSize.Menu));
			this.hboxAudiofile.PackStart(this.btnAudiofile, false, false, 0);
			this.tblCuesheetData.Attach(this.hboxAudiofile, 1, 2, 2, 3);
			this.entCatalog = this.addCuesheetDataRow(3, out this.lblCatalog, global::Mono.Unix.Catalog.GetString("mainWindowCatalog"), "entCatalog");
			// Limits typing in the catalog entry to 13 characters.
			this.entCatalog.MaxLength = 13;
			this.tblCuesheetData.Attach(this.entCatalog, 1, 2, 3, 4);
			this.entCDTextfile = this.addCuesheetDataRow(4, out this.lblCDTextfile, global::Mono.Unix.Catalog.GetString("mainWindowCDTextfile"), "entCDTextfile");
			this.tblCuesheetData.Attach(this.entCDTextfile, 1, 2, 4, 5);
			// Packed without expanding, like the menubar, toolbar, player bar and status bar, so
			// only the track list's scrolled window receives extra height when the window grows.
			this.vbox1.PackStart(this.tblCuesheetData, false, false, 0);
			// Container child vbox1.Gtk.Box+BoxChild
			this.GtkScrolledWindow = new global::Gtk.ScrolledWindow();
			this.GtkScrolledWindow.Name = "GtkScrolledWindow";
			this.GtkScrolledWindow.ShadowType = global::Gtk.ShadowType.In;
			this.trvTracks = new global::Gtk.TreeView();
			this.trvTracks.CanFocus = true;
			this.trvTracks.Name = "trvTracks";
			// A tree view emits QueryTooltip only while HasTooltip is true, so
			// OnTrvTracksQueryTooltip would never run without this line.
			this.trvTracks.HasTooltip = true;
			this.GtkScrolledWindow.Add(this.trvTracks);
			this.vbox1.PackStart(this.GtkScrolledWindow, true, true, 0);
			// Container child vbox1.Gtk.Box+BoxChild
			this.hboxPlayer = new global::Gtk.HBox();
			this.hboxPlayer.Name = "hboxPlayer";
			this.hboxPlayer.Spacing = 2;
			this.hboxPlayer.BorderWidth = 2;
			this.btnPreviousTrack = this.addPlayerButton("btnPreviousTrack", "gtk-media-previous", global::Mono.Unix.Catalog.GetString("mainWindowPreviousTrack"));
			this.btnFastReverse = this.addPlayerButton("btnFastReverse", "gtk-media-rewind", global::Mono.Unix.Catalog.GetString("mainWindowFastReverse"));
			this.btnPlay = this.addPlayerButton("btnPlay", "gtk-media-play", global::Mono.Unix.Catalog.GetString("mainWindowPlay"));
			this.btnPause = this.addPlayerButton("btnPause", "gtk-media-pause", global::Mono.Unix.Catalog.GetString("mainWindowPause"));
			this.btnStop = this.addPlayerButton("btnStop", "gtk-media-stop", global::Mono.Unix.Catalog.GetString("mainWindowStop"));
			this.btnFastForward = this.addPlayerButton("btnFastForward", "gtk-media-forward", global::Mono.Unix.Catalog.GetString("mainWindowFastForward"));
			this.btnNextTrack = this.addPlayerButton("btnNextTrack", "gtk-media-next", global::Mono.Unix.Catalog.GetString("mainWindowNextTrack"));
			// Range 0 to 100 with a step of 0.1; DrawValue is off, so the scale shows no number
			// and lblPosition beside it carries the text.
			this.hsPosition = new global::Gtk.HScale(0D, 100D, 0.1D);
			this.hsPosition.Name = "hsPosition";
			this.hsPosition.DrawValue = false;
			this.hboxPlayer.PackStart(this.hsPosition, true, true, 0);
			// Starting text with both times at zero, in hours:minutes:seconds form.
			this.lblPosition = new global::Gtk.Label("00:00:00 / 00:00:00");
			this.lblPosition.Name = "lblPosition";
			this.hboxPlayer.PackStart(this.lblPosition, false, false, 0);
			this.lblVolume = new global::Gtk.Label(global::Mono.Unix.Catalog.GetString("mainWindowVolume"));
			this.lblVolume.Name = "lblVolume";
			this.hboxPlayer.PackStart(this.lblVolume, false, false, 0);
			// Volume range 0 to 100 in steps of 1; Digits 0 and ValuePos Right show a whole number
			// to the right of the fixed 100-pixel-wide slider.
			this.hsVolume = new global::Gtk.HScale(0D, 100D, 1D);
			this.hsVolume.Name = "hsVolume";
			this.hsVolume.WidthRequest = 100;
			this.hsVolume.Digits = 0;
			this.hsVolume.ValuePos = global::Gtk.PositionType.Right;
			this.hboxPlayer.PackStart(this.hsVolume, false, false, 0);
			this.vbox1.PackStart(this.hboxPlayer, false, false, 0);
			// Container child vbox1.Gtk.Box+BoxChild
			this.statusbar1 = new global::Gtk.Statusbar();
			this.statusbar1.Name = "statusbar1";
			this.vbox1.PackStart(this.statusbar1, false, false, 0);
			this.Add(this.vbox1);
			// ShowAll is called on the child tree only, so the window itself is not made visible
			// by Build.
			if ((this.Child != null)) {
				this.Child.ShowAll();
			}
			// Default size of 800 by 600 pixels for the first display.
			this.DefaultWidth = 800;
			this.DefaultHeight = 600;
			// Closing the window, changes of its state and key presses are routed to the window's
			// handlers; the action handlers follow.
			this.DeleteEvent += new global::Gtk.DeleteEventHandler(this.OnDeleteEvent);
			this.WindowStateEvent += new global::Gtk.WindowStateEventHandler(this.OnWindowStateEvent);
			this.KeyPressEvent += new global::Gtk.KeyPressEventHandler(this.OnKeyPressEvent);
			this.NewAction.Activated += new global::System.EventHandler(this.OnNewActionActivated);
			this.OpenProjectAction.Activated += new global::System.EventHandler(this.OnOpenProjectActionActivated);
			this.SaveProjectAction.Activated += new global::System.EventHandler(this.OnSaveProjectActionActivated);
			this.SaveProjectAsAction.Activated += new global::System.EventHandler(this.OnSaveProjectAsActionActivated);
			this.OpenCuesheetAction.Activated += new global::System.EventHandler(this.OnOpenCuesheetActionActivated);
			this.SaveCuesheetAction.Activated += new global::System.EventHandler(this.OnSaveCuesheetActionActivated);
			this.ImportTextfileAction.Activated += new global::System.EventHandler(this.OnImportTextfileActionActivated);
			this.ExportAction.Activated += new global::System.EventHandler(this.OnExportActionActivated);
			this.QuitAction.Activated += new global::System.EventHandler(this.OnQuitActionActivated);
			this.UndoAction.Activated += new global::System.EventHandler(this.OnUndoActionActivated);
			this.RedoAction.Activated += new global::System.EventHandler(this.OnRedoActionActivated);
			this.PasteAction.Activated += new global::System.EventHandler(this.OnPasteActionActivated);
			this.FindAction.Activated += new global::System.EventHandler(this.OnFindActionActivated);
			this.ReplaceAction.Activated += new global::System.EventHandler(this.OnReplaceActionActivated);
			this.OptionsAction.Activated += new global::System.EventHandler(this.OnOptionsActionActivated);
			this.AddTrackAction.Activated += new global::System.EventHandler(this.OnAddTrackActionActivated);
			this.DuplicateTrackAction.Activated += new global::System.EventHandler(this.OnDuplicateTrackActionActivated);
			this.DeleteTrackAction.Activated += new global::System.EventHandler(this.OnDeleteTrackActionActivated);
			this.EditTrackAction.Activated += new global::System.EventHandler(this.OnEditTrackActionActivated);
			this.PlayAction.Activated += new global::System.EventHandler(this.OnPlayActionActivated);
			this.PauseAction.Activated += new global::System.EventHandler(this.OnPauseActionActivated);
			this.StopAction.Activated += new global::System.EventHandler(this.OnStopActionActivated);
			this.PreviousTrackAction.Activated += new global::System.EventHandler(this.OnPreviousTrackActionActivated);
			this.NextTrackAction.Activated += new global::System.EventHandler(this.OnNextTrackActionActivated);
			// The browse button beside the audio file entry has its own handler, separate from the
			// actions.
			this.btnAudiofile.Clicked += new global::System.EventHandler(this.OnBtnAudiofileClicked);
			// Activating a row (double click or Enter) and hovering over it go to separate
			// handlers.
			this.trvTracks.RowActivated += new global::Gtk.RowActivatedHandler(this.OnTrvTracksRowActivated);
			this.trvTracks.QueryTooltip += new global::Gtk.QueryTooltipHandler(this.OnTrvTracksQueryTooltip);
			// The player buttons share the handlers of the matching Player actions, so a click,
			// the menu item and its accelerator run the same code; fast reverse and fast forward
			// have no action.
			this.btnPreviousTrack.Clicked += new global::System.EventHandler(this.OnPreviousTrackActionActivated);
			this.btnPlay.Clicked += new global::System.EventHandler(this.OnPlayActionActivated);
			this.btnPause.Clicked += new global::System.EventHandler(this.OnPauseActionActivated);
			this.btnStop.Clicked += new global::System.EventHandler(this.OnStopActionActivated);
			this.btnNextTrack.Clicked += new global::System.EventHandler(this.OnNextTrackActionActivated);
			// The fast buttons react to Pressed and Released instead of Clicked, so the effect
			// lasts while the button is held; both releases share OnBtnFastReleased.
			this.btnFastReverse.Pressed += new global::System.EventHandler(this.OnBtnFastReversePressed);
			this.btnFastReverse.Released += new global::System.EventHandler(this.OnBtnFastReleased);
			this.btnFastForward.Pressed += new global::System.EventHandler(this.OnBtnFastForwardPressed);
			this.btnFastForward.Released += new global::System.EventHandler(this.OnBtnFastReleased);
			// ChangeValue is raised by user interaction with the scale, not by assigning Value
			// from code, so moving the position scale from code does not call this handler; the
			// volume scale uses ValueChanged, which fires for both.
			this.hsPosition.ChangeValue += new global::Gtk.ChangeValueHandler(this.OnHsPositionChangeValue);
			this.hsVolume.ValueChanged += new global::System.EventHandler(this.OnHsVolumeValueChanged);
		}
	}
}
