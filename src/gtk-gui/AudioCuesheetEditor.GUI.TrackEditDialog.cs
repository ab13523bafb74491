/*
 * Builds the widget tree for the track edit dialog. It is a vertical stack of nine rows, each an
 * 80-pixel label beside its control: the position spin button, ISRC, four flag check buttons,
 * artist, title, pregap, begin, end and length. Cancel and OK sit in the action area below. Build
 * sets the window properties, creates and packs each row in order, shows the children and the
 * window, ties label mnemonics to controls, and only then connects the handlers that
 * TrackEditDialog implements. Because the handlers are connected last, none run while the widgets
 * are built, but any text assigned after Build returns does raise them.
 */
namespace AudioCuesheetEditor.GUI
{
	public partial class TrackEditDialog
	{
		/// <summary>
		/// Outer column that holds the nine rows. Each hboxN is one row, and the numbers do not
		/// follow the on-screen order: hbox8 is the second row and hbox2 the sixth.
		/// </summary>
		private global::Gtk.VBox vbox2;
		private global::Gtk.HBox hbox1;
		private global::Gtk.Label lblTrackPosition;
		/// <summary>
		/// Holds the track's position; Build sets its range to 1 through 9999.
		/// </summary>
		private global::Gtk.SpinButton spTrackPosition;
		private global::Gtk.HBox hbox8;
		private global::Gtk.Label lblTrackISRC;
		/// <summary>
		/// Its text is trimmed and checked by entTrackISRCChanged on every change.
		/// </summary>
		private global::Gtk.Entry entTrackISRC;
		private global::Gtk.HBox hbox9;
		private global::Gtk.Label lblTrackFlags;
		/// <summary>
		/// Column that stacks the four flag check buttons to the right of lblTrackFlags.
		/// </summary>
		private global::Gtk.VBox vbox3;
		/// <summary>
		/// The four flag boxes are read and written only by the constructor and buttonOkClicked. No
		/// handler reacts when they are toggled.
		/// </summary>
		private global::Gtk.CheckButton cbTrackFlag4CH;
		private global::Gtk.CheckButton cbTrackFlagDCP;
		private global::Gtk.CheckButton cbTrackFlagPRE;
		private global::Gtk.CheckButton cbTrackFlagSCMS;
		private global::Gtk.HBox hbox3;
		private global::Gtk.Label lblTrackArtist;
		private global::Gtk.Entry entTrackArtist;
		private global::Gtk.HBox hbox4;
		private global::Gtk.Label lblTrackTitle;
		private global::Gtk.Entry entTrackTitle;
		private global::Gtk.HBox hbox2;
		private global::Gtk.Label lblTrackPregap;
		/// <summary>
		/// Checked by entTrackPregapChanged on every change.
		/// </summary>
		private global::Gtk.Entry entTrackPregap;
		private global::Gtk.HBox hbox5;
		private global::Gtk.Label lblTrackBegin;
		/// <summary>
		/// Begin, end and length are kept consistent by their focus-out handlers.
		/// </summary>
		private global::Gtk.Entry entTrackBegin;
		private global::Gtk.HBox hbox6;
		private global::Gtk.Label lblTrackEnd;
		private global::Gtk.Entry entTrackEnd;
		private global::Gtk.HBox hbox7;
		private global::Gtk.Label lblTrackLength;
		private global::Gtk.Entry entTrackLength;
		/// <summary>
		/// Registered below as action widgets with GTK's Cancel and Ok response codes.
		/// </summary>
		private global::Gtk.Button buttonCancel;
		private global::Gtk.Button buttonOk;

		/// <summary>
		/// Must run before any widget field is used; the constructor calls it first.
		/// </summary>
		protected virtual void Build ()
		{
			// Called once, before any widget is created.
			global::Stetic.Gui.Initialize (this);
			// Widget AudioCuesheetEditor.GUI.TrackEditDialog
			this.Name = "AudioCuesheetEditor.GUI.TrackEditDialog";
			this.Title = global::Mono.Unix.Catalog.GetString ("Edit track");
			// A utility window, centered with center gravity, for this small auxiliary form.
			this.TypeHint = global::Gdk.WindowTypeHint.Utility;
			this.WindowPosition = global::Gtk.WindowPosition.Center;
			// While open, it blocks interaction with the application's other windows.
			// DestroyWithParent closes it together with its transient parent.
			this.Modal = true;
			// Together with AllowGrow false, this keeps the size fixed at the layout's natural
			// size.
			this.Resizable = false;
			this.AllowGrow = false;
			this.DestroyWithParent = true;
			this.Gravity = global::Gdk.Gravity.Center;
			// Internal child AudioCuesheetEditor.GUI.TrackEditDialog.VBox
			global::Gtk.VBox dialogVBox = this.VBox;
			dialogVBox.Name = "dialog1_VBox";
			dialogVBox.BorderWidth = ((uint)(2));
			// Container child dialog1_VBox.Gtk.Box+BoxChild
			this.vbox2 = new global::Gtk.VBox ();
			this.vbox2.Name = "vbox2";
			this.vbox2.Spacing = 6;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox1 = new global::Gtk.HBox ();
			this.hbox1.Name = "hbox1";
			this.hbox1.Spacing = 6;
			// Container child hbox1.Gtk.Box+BoxChild
			this.lblTrackPosition = new global::Gtk.Label ();
			// Every row label requests the same 80-pixel width, which lines the controls up in one
			// column.
			this.lblTrackPosition.WidthRequest = 80;
			this.lblTrackPosition.Name = "lblTrackPosition";
			// With UseUnderline, the underscore marks the next letter as an Alt mnemonic.
			this.lblTrackPosition.LabelProp = global::Mono.Unix.Catalog.GetString ("_position:");
			this.lblTrackPosition.UseUnderline = true;
			this.hbox1.Add (this.lblTrackPosition);
			// Indexing the box by a child returns its packing properties. Expand and Fill false
			// keep the label at its natural width.
			global::Gtk.Box.BoxChild lblTrackPositionChild = ((global::Gtk.Box.BoxChild)(this.hbox1 [this.lblTrackPosition]));
			lblTrackPositionChild.Position = 0;
			lblTrackPositionChild.Expand = false;
			lblTrackPositionChild.Fill = false;
			// Container child hbox1.Gtk.Box+BoxChild
			this.spTrackPosition = new global::Gtk.SpinButton (1D, 9999D, 1D);
			this.spTrackPosition.CanFocus = true;
			this.spTrackPosition.Name = "spTrackPosition";
			// Page Up and Page Down move the position by 10.
			this.spTrackPosition.Adjustment.PageIncrement = 10D;
			this.spTrackPosition.ClimbRate = 1D;
			// Numeric mode rejects non-digit characters typed into the field.
			this.spTrackPosition.Numeric = true;
			// Placeholder; the constructor replaces it with the track's position.
			this.spTrackPosition.Value = 1D;
			this.hbox1.Add (this.spTrackPosition);
			global::Gtk.Box.BoxChild spTrackPositionChild = ((global::Gtk.Box.BoxChild)(this.hbox1 [this.spTrackPosition]));
			spTrackPositionChild.Position = 1;
			spTrackPositionChild.Expand = false;
			spTrackPositionChild.Fill = false;
			this.vbox2.Add (this.hbox1);
			global::Gtk.Box.BoxChild hbox1Child = ((global::Gtk.Box.BoxChild)(this.vbox2 [this.hbox1]));
			// The position row is the first row of the stack.
			hbox1Child.Position = 0;
			hbox1Child.Expand = false;
			hbox1Child.Fill = false;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox8 = new global::Gtk.HBox ();
			this.hbox8.Name = "hbox8";
			this.hbox8.Spacing = 6;
			// Container child hbox8.Gtk.Box+BoxChild
			this.lblTrackISRC = new global::Gtk.Label ();
			this.lblTrackISRC.WidthRequest = 80;
			this.lblTrackISRC.Name = "lblTrackISRC";
			this.lblTrackISRC.LabelProp = global::Mono.Unix.Catalog.GetString ("_ISRC:");
			this.lblTrackISRC.UseUnderline = true;
			this.hbox8.Add (this.lblTrackISRC);
			global::Gtk.Box.BoxChild lblTrackISRCChild = ((global::Gtk.Box.BoxChild)(this.hbox8 [this.lblTrackISRC]));
			lblTrackISRCChild.Position = 0;
			lblTrackISRCChild.Expand = false;
			lblTrackISRCChild.Fill = false;
			// Container child hbox8.Gtk.Box+BoxChild
			this.entTrackISRC = new global::Gtk.Entry ();
			this.entTrackISRC.CanFocus = true;
			this.entTrackISRC.Name = "entTrackISRC";
			this.entTrackISRC.IsEditable = true;
			// Matters only if the entry hides its text, which no entry here is set to do.
			this.entTrackISRC.InvisibleChar = '●';
			this.hbox8.Add (this.entTrackISRC);
			global::Gtk.Box.BoxChild entTrackISRCChild = ((global::Gtk.Box.BoxChild)(this.hbox8 [this.entTrackISRC]));
			// Only Position is set, so the entry keeps the expand-and-fill packing that Box.Add
			// applies by default and stretches across the rest of the row.
			entTrackISRCChild.Position = 1;
			this.vbox2.Add (this.hbox8);
			global::Gtk.Box.BoxChild hbox8Child = ((global::Gtk.Box.BoxChild)(this.vbox2 [this.hbox8]));
			// The ISRC row is second.
			hbox8Child.Position = 1;
			hbox8Child.Expand = false;
			hbox8Child.Fill = false;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox9 = new global::Gtk.HBox ();
			this.hbox9.Name = "hbox9";
			this.hbox9.Spacing = 6;
			// Container child hbox9.Gtk.Box+BoxChild
			this.lblTrackFlags = new global::Gtk.Label ();
			this.lblTrackFlags.WidthRequest = 80;
			this.lblTrackFlags.Name = "lblTrackFlags";
			// Pins the flags label to the top of its row, level with the first check button rather
			// than the middle of the four.
			this.lblTrackFlags.Yalign = 0F;
			this.lblTrackFlags.LabelProp = global::Mono.Unix.Catalog.GetString ("_flags:");
			this.lblTrackFlags.UseUnderline = true;
			this.hbox9.Add (this.lblTrackFlags);
			global::Gtk.Box.BoxChild lblTrackFlagsChild = ((global::Gtk.Box.BoxChild)(this.hbox9 [this.lblTrackFlags]));
			lblTrackFlagsChild.Position = 0;
			lblTrackFlagsChild.Expand = false;
			lblTrackFlagsChild.Fill = false;
			// Container child hbox9.Gtk.Box+BoxChild
			this.vbox3 = new global::Gtk.VBox ();
			this.vbox3.Name = "vbox3";
			this.vbox3.Spacing = 6;
			// Container child vbox3.Gtk.Box+BoxChild
			this.cbTrackFlag4CH = new global::Gtk.CheckButton ();
			this.cbTrackFlag4CH.CanFocus = true;
			this.cbTrackFlag4CH.Name = "cbTrackFlag4CH";
			this.cbTrackFlag4CH.Label = global::Mono.Unix.Catalog.GetString ("_4CH");
			// Draws the check square beside each flag's text.
			this.cbTrackFlag4CH.DrawIndicator = true;
			this.cbTrackFlag4CH.UseUnderline = true;
			this.vbox3.Add (this.cbTrackFlag4CH);
			global::Gtk.Box.BoxChild cbTrackFlag4CHChild = ((global::Gtk.Box.BoxChild)(this.vbox3 [this.cbTrackFlag4CH]));
			// Flags stack top to bottom as 4CH, DCP, PRE, SCMS.
			cbTrackFlag4CHChild.Position = 0;
			cbTrackFlag4CHChild.Expand = false;
			cbTrackFlag4CHChild.Fill = false;
			// Container child vbox3.Gtk.Box+BoxChild
			this.cbTrackFlagDCP = new global::Gtk.CheckButton ();
			this.cbTrackFlagDCP.CanFocus = true;
			this.cbTrackFlagDCP.Name = "cbTrackFlagDCP";
			this.cbTrackFlagDCP.Label = global::Mono.Unix.Catalog.GetString ("_DCP");
			this.cbTrackFlagDCP.DrawIndicator = true;
			this.cbTrackFlagDCP.UseUnderline = true;
			this.vbox3.Add (this.cbTrackFlagDCP);
			global::Gtk.Box.BoxChild cbTrackFlagDCPChild = ((global::Gtk.Box.BoxChild)(this.vbox3 [this.cbTrackFlagDCP]));
			cbTrackFlagDCPChild.Position = 1;
			cbTrackFlagDCPChild.Expand = false;
			cbTrackFlagDCPChild.Fill = false;
			// Container child vbox3.Gtk.Box+BoxChild
			this.cbTrackFlagPRE = new global::Gtk.CheckButton ();
			this.cbTrackFlagPRE.CanFocus = true;
			this.cbTrackFlagPRE.Name = "cbTrackFlagPRE";
			this.cbTrackFlagPRE.Label = global::Mono.Unix.Catalog.GetString ("_PRE");
			this.cbTrackFlagPRE.DrawIndicator = true;
			this.cbTrackFlagPRE.UseUnderline = true;
			this.vbox3.Add (this.cbTrackFlagPRE);
			global::Gtk.Box.BoxChild cbTrackFlagPREChild = ((global::Gtk.Box.BoxChild)(this.vbox3 [this.cbTrackFlagPRE]));
			cbTrackFlagPREChild.Position = 2;
			cbTrackFlagPREChild.Expand = false;
			cbTrackFlagPREChild.Fill = false;
			// Container child vbox3.Gtk.Box+BoxChild
			this.cbTrackFlagSCMS = new global::Gtk.CheckButton ();
			this.cbTrackFlagSCMS.CanFocus = true;
			this.cbTrackFlagSCMS.Name = "cbTrackFlagSCMS";
			this.cbTrackFlagSCMS.Label = global::Mono.Unix.Catalog.GetString ("_SCMS");
			this.cbTrackFlagSCMS.DrawIndicator = true;
			this.cbTrackFlagSCMS.UseUnderline = true;
			this.vbox3.Add (this.cbTrackFlagSCMS);
			global::Gtk.Box.BoxChild cbTrackFlagSCMSChild = ((global::Gtk.Box.BoxChild)(this.vbox3 [this.cbTrackFlagSCMS]));
			cbTrackFlagSCMSChild.Position = 3;
			cbTrackFlagSCMSChild.Expand = false;
			cbTrackFlagSCMSChild.Fill = false;
			this.hbox9.Add (this.vbox3);
			global::Gtk.Box.BoxChild vbox3Child = ((global::Gtk.Box.BoxChild)(this.hbox9 [this.vbox3]));
			// vbox3 keeps the default expand packing, so the flags column takes the row's
			// remaining width.
			vbox3Child.Position = 1;
			this.vbox2.Add (this.hbox9);
			global::Gtk.Box.BoxChild hbox9Child = ((global::Gtk.Box.BoxChild)(this.vbox2 [this.hbox9]));
			// The flags row is third; artist, title, pregap, begin, end and length follow at
			// positions 3 to 8.
			hbox9Child.Position = 2;
			hbox9Child.Expand = false;
			hbox9Child.Fill = false;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox3 = new global::Gtk.HBox ();
			this.hbox3.Name = "hbox3";
			this.hbox3.Spacing = 6;
			// Container child hbox3.Gtk.Box+BoxChild
			this.lblTrackArtist = new global::Gtk.Label ();
			this.lblTrackArtist.WidthRequest = 80;
			this.lblTrackArtist.Name = "lblTrackArtist";
			this.lblTrackArtist.LabelProp = global::Mono.Unix.Catalog.GetString ("_artist:");
			this.lblTrackArtist.UseUnderline = true;
			this.hbox3.Add (this.lblTrackArtist);
			global::Gtk.Box.BoxChild lblTrackArtistChild = ((global::Gtk.Box.BoxChild)(this.hbox3 [this.lblTrackArtist]));
			lblTrackArtistChild.Position = 0;
			lblTrackArtistChild.Expand = false;
			lblTrackArtistChild.Fill = false;
			// Container child hbox3.Gtk.Box+BoxChild
			this.entTrackArtist = new global::Gtk.Entry ();
			this.entTrackArtist.CanFocus = true;
			this.entTrackArtist.Name = "entTrackArtist";
			this.entTrackArtist.IsEditable = true;
			this.entTrackArtist.InvisibleChar = '●';
			this.hbox3.Add (this.entTrackArtist);
			global::Gtk.Box.BoxChild entTrackArtistChild = ((global::Gtk.Box.BoxChild)(this.hbox3 [this.entTrackArtist]));
			entTrackArtistChild.Position = 1;
			this.vbox2.Add (this.hbox3);
			global::Gtk.Box.BoxChild hbox3Child = ((global::Gtk.Box.BoxChild)(this.vbox2 [this.hbox3]));
			// Artist row at position 3.
			hbox3Child.Position = 3;
			hbox3Child.Expand = false;
			hbox3Child.Fill = false;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox4 = new global::Gtk.HBox ();
			this.hbox4.Name = "hbox4";
			this.hbox4.Spacing = 6;
			// Container child hbox4.Gtk.Box+BoxChild
			this.lblTrackTitle = new global::Gtk.Label ();
			this.lblTrackTitle.WidthRequest = 80;
			this.lblTrackTitle.Name = "lblTrackTitle";
			this.lblTrackTitle.LabelProp = global::Mono.Unix.Catalog.GetString ("_title:");
			this.lblTrackTitle.UseUnderline = true;
			this.hbox4.Add (this.lblTrackTitle);
			global::Gtk.Box.BoxChild lblTrackTitleChild = ((global::Gtk.Box.BoxChild)(this.hbox4 [this.lblTrackTitle]));
			lblTrackTitleChild.Position = 0;
			lblTrackTitleChild.Expand = false;
			lblTrackTitleChild.Fill = false;
			// Container child hbox4.Gtk.Box+BoxChild
			this.entTrackTitle = new global::Gtk.Entry ();
			this.entTrackTitle.CanFocus = true;
			this.entTrackTitle.Name = "entTrackTitle";
			this.entTrackTitle.IsEditable = true;
			this.entTrackTitle.InvisibleChar = '●';
			this.hbox4.Add (this.entTrackTitle);
			global::Gtk.Box.BoxChild entTrackTitleChild = ((global::Gtk.Box.BoxChild)(this.hbox4 [this.entTrackTitle]));
			entTrackTitleChild.Position = 1;
			this.vbox2.Add (this.hbox4);
			global::Gtk.Box.BoxChild hbox4Child = ((global::Gtk.Box.BoxChild)(this.vbox2 [this.hbox4]));
			// Title row at position 4.
			hbox4Child.Position = 4;
			hbox4Child.Expand = false;
			hbox4Child.Fill = false;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox2 = new global::Gtk.HBox ();
			this.hbox2.Name = "hbox2";
			this.hbox2.Spacing = 6;
			// Container child hbox2.Gtk.Box+BoxChild
			this.lblTrackPregap = new global::Gtk.Label ();
			this.lblTrackPregap.WidthRequest = 80;
			this.lblTrackPregap.Name = "lblTrackPregap";
			this.lblTrackPregap.LabelProp = global::Mono.Unix.Catalog.GetString ("_pregap:");
			this.lblTrackPregap.UseUnderline = true;
			this.hbox2.Add (this.lblTrackPregap);
			global::Gtk.Box.BoxChild lblTrackPregapChild = ((global::Gtk.Box.BoxChild)(this.hbox2 [this.lblTrackPregap]));
			lblTrackPregapChild.Position = 0;
			lblTrackPregapChild.Expand = false;
			lblTrackPregapChild.Fill = false;
			// Container child hbox2.Gtk.Box+BoxChild
			this.entTrackPregap = new global::Gtk.Entry ();
			this.entTrackPregap.CanFocus = true;
			this.entTrackPregap.Name = "entTrackPregap";
			this.entTrackPregap.IsEditable = true;
			this.entTrackPregap.InvisibleChar = '●';
			this.hbox2.Add (this.entTrackPregap);
			global::Gtk.Box.BoxChild entTrackPregapChild = ((global::Gtk.Box.BoxChild)(this.hbox2 [this.entTrackPregap]));
			entTrackPregapChild.Position = 1;
			this.vbox2.Add (this.hbox2);
			global::Gtk.Box.BoxChild hbox2Child = ((global::Gtk.Box.BoxChild)(this.vbox2 [this.hbox2]));
			// Pregap row at position 5.
			hbox2Child.Position = 5;
			hbox2Child.Expand = false;
			hbox2Child.Fill = false;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox5 = new global::Gtk.HBox ();
			this.hbox5.Name = "hbox5";
			this.hbox5.Spacing = 6;
			// Container child hbox5.Gtk.Box+BoxChild
			this.lblTrackBegin = new global::Gtk.Label ();
			this.lblTrackBegin.WidthRequest = 80;
			this.lblTrackBegin.Name = "lblTrackBegin";
			this.lblTrackBegin.LabelProp = global::Mono.Unix.Catalog.GetString ("_begin:");
			this.lblTrackBegin.UseUnderline = true;
			this.hbox5.Add (this.lblTrackBegin);
			global::Gtk.Box.BoxChild lblTrackBeginChild = ((global::Gtk.Box.BoxChild)(this.hbox5 [this.lblTrackBegin]));
			lblTrackBeginChild.Position = 0;
			lblTrackBeginChild.Expand = false;
			lblTrackBeginChild.Fill = false;
			// Container child hbox5.Gtk.Box+BoxChild
			this.entTrackBegin = new global::Gtk.Entry ();
			this.entTrackBegin.CanFocus = true;
			this.entTrackBegin.Name = "entTrackBegin";
			this.entTrackBegin.IsEditable = true;
			this.entTrackBegin.InvisibleChar = '●';
			this.hbox5.Add (this.entTrackBegin);
			global::Gtk.Box.BoxChild entTrackBeginChild = ((global::Gtk.Box.BoxChild)(this.hbox5 [this.entTrackBegin]));
			entTrackBeginChild.Position = 1;
			this.vbox2.Add (this.hbox5);
			global::Gtk.Box.BoxChild hbox5Child = ((global::Gtk.Box.BoxChild)(this.vbox2 [this.hbox5]));
			// Begin row at position 6.
			hbox5Child.Position = 6;
			hbox5Child.Expand = false;
			hbox5Child.Fill = false;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox6 = new global::Gtk.HBox ();
			this.hbox6.Name = "hbox6";
			this.hbox6.Spacing = 6;
			// Container child hbox6.Gtk.Box+BoxChild
			this.lblTrackEnd = new global::Gtk.Label ();
			this.lblTrackEnd.WidthRequest = 80;
			this.lblTrackEnd.Name = "lblTrackEnd";
			this.lblTrackEnd.LabelProp = global::Mono.Unix.Catalog.GetString ("_end:");
			this.lblTrackEnd.UseUnderline = true;
			this.hbox6.Add (this.lblTrackEnd);
			global::Gtk.Box.BoxChild lblTrackEndChild = ((global::Gtk.Box.BoxChild)(this.hbox6 [this.lblTrackEnd]));
			lblTrackEndChild.Position = 0;
			lblTrackEndChild.Expand = false;
			lblTrackEndChild.Fill = false;
			// Container child hbox6.Gtk.Box+BoxChild
			this.entTrackEnd = new global::Gtk.Entry ();
			this.entTrackEnd.CanFocus = true;
			this.entTrackEnd.Name = "entTrackEnd";
			this.entTrackEnd.IsEditable = true;
			this.entTrackEnd.InvisibleChar = '●';
			this.hbox6.Add (this.entTrackEnd);
			global::Gtk.Box.BoxChild entTrackEndChild = ((global::Gtk.Box.BoxChild)(this.hbox6 [this.entTrackEnd]));
			entTrackEndChild.Position = 1;
			this.vbox2.Add (this.hbox6);
			global::Gtk.Box.BoxChild hbox6Child = ((global::Gtk.Box.BoxChild)(this.vbox2 [this.hbox6]));
			// End row at position 7.
			hbox6Child.Position = 7;
			hbox6Child.Expand = false;
			hbox6Child.Fill = false;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox7 = new global::Gtk.HBox ();
			this.hbox7.Name = "hbox7";
			this.hbox7.Spacing = 6;
			// Container child hbox7.Gtk.Box+BoxChild
			this.lblTrackLength = new global::Gtk.Label ();
			this.lblTrackLength.WidthRequest = 80;
			this.lblTrackLength.Name = "lblTrackLength";
			this.lblTrackLength.LabelProp = global::Mono.Unix.Catalog.GetString ("_length:");
			this.lblTrackLength.UseUnderline = true;
			this.hbox7.Add (this.lblTrackLength);
			global::Gtk.Box.BoxChild lblTrackLengthChild = ((global::Gtk.Box.BoxChild)(this.hbox7 [this.lblTrackLength]));
			lblTrackLengthChild.Position = 0;
			lblTrackLengthChild.Expand = false;
			lblTrackLengthChild.Fill = false;
			// Container child hbox7.Gtk.Box+BoxChild
			this.entTrackLength = new global::Gtk.Entry ();
			this.entTrackLength.CanFocus = true;
			this.entTrackLength.Name = "entTrackLength";
			this.entTrackLength.IsEditable = true;
			this.entTrackLength.InvisibleChar = '●';
			this.hbox7.Add (this.entTrackLength);
			global::Gtk.Box.BoxChild entTrackLengthChild = ((global::Gtk.Box.BoxChild)(this.hbox7 [this.entTrackLength]));
			entTrackLengthChild.Position = 1;
			this.vbox2.Add (this.hbox7);
			global::Gtk.Box.BoxChild hbox7Child = ((global::Gtk.Box.BoxChild)(this.vbox2 [this.hbox7]));
			// Length row, last at position 8.
			hbox7Child.Position = 8;
			hbox7Child.Expand = false;
			hbox7Child.Fill = false;
			// The whole stack keeps its natural height inside the content box.
			dialogVBox.Add (this.vbox2);
			global::Gtk.Box.BoxChild vbox2Child = ((global::Gtk.Box.BoxChild)(dialogVBox [this.vbox2]));
			vbox2Child.Position = 0;
			vbox2Child.Expand = false;
			vbox2Child.Fill = false;
			// Internal child AudioCuesheetEditor.GUI.TrackEditDialog.ActionArea
			global::Gtk.HButtonBox actionArea = this.ActionArea;
			actionArea.Name = "dialog1_ActionArea";
			actionArea.Spacing = 10;
			actionArea.BorderWidth = ((uint)(5));
			actionArea.LayoutStyle = global::Gtk.ButtonBoxStyle.End;
			// Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
			this.buttonCancel = new global::Gtk.Button ();
			// CanDefault lets the button become the default, but none is made default here.
			this.buttonCancel.CanDefault = true;
			this.buttonCancel.CanFocus = true;
			this.buttonCancel.Name = "buttonCancel";
			// With UseStock, a label such as gtk-cancel is treated as a stock id, and the button
			// shows that id's icon and translated text.
			this.buttonCancel.UseStock = true;
			this.buttonCancel.UseUnderline = true;
			this.buttonCancel.Label = "gtk-cancel";
			// In GTK, -6 is the Cancel response and -5 (used below) is Ok. Clicking either button
			// emits the dialog's Response signal as well as Clicked.
			this.AddActionWidget (this.buttonCancel, -6);
			global::Gtk.ButtonBox.ButtonBoxChild buttonCancelChild = ((global::Gtk.ButtonBox.ButtonBoxChild)(actionArea [this.buttonCancel]));
			buttonCancelChild.Expand = false;
			buttonCancelChild.Fill = false;
			// Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
			this.buttonOk = new global::Gtk.Button ();
			this.buttonOk.CanDefault = true;
			this.buttonOk.CanFocus = true;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseStock = true;
			this.buttonOk.UseUnderline = true;
			this.buttonOk.Label = "gtk-ok";
			this.AddActionWidget (this.buttonOk, -5);
			global::Gtk.ButtonBox.ButtonBoxChild buttonOkChild = ((global::Gtk.ButtonBox.ButtonBoxChild)(actionArea [this.buttonOk]));
			// OK sits after Cancel at the end of the button row.
			buttonOkChild.Position = 1;
			buttonOkChild.Expand = false;
			buttonOkChild.Fill = false;
			// Shows every child widget first, so the single Show call below displays the complete
			// form.
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			// Default size 400 by 422 is still requested even though resizing is off.
			this.DefaultWidth = 400;
			this.DefaultHeight = 422;
			// Alt with a label's underlined letter moves focus to the paired control.
			this.lblTrackPosition.MnemonicWidget = this.spTrackPosition;
			this.lblTrackArtist.MnemonicWidget = this.entTrackArtist;
			this.lblTrackTitle.MnemonicWidget = this.entTrackTitle;
			this.lblTrackPregap.MnemonicWidget = this.entTrackPregap;
			this.lblTrackBegin.MnemonicWidget = this.entTrackBegin;
			this.lblTrackEnd.MnemonicWidget = this.entTrackEnd;
			this.lblTrackLength.MnemonicWidget = this.entTrackLength;
			// The window becomes visible here, inside the constructor's call to Build and before
			// the track data is loaded.
			this.Show ();
			// Handlers are connected after Show. Activated fires on Enter, Changed on every text
			// change, and FocusOutEvent when focus leaves.
			this.spTrackPosition.Activated += new global::System.EventHandler (this.spTrackPositionActivated);
			// ISRC is the only entry with a Changed handler and no Activated handler, so Enter
			// there does not press OK.
			this.entTrackISRC.Changed += new global::System.EventHandler (this.entTrackISRCChanged);
			this.entTrackArtist.Activated += new global::System.EventHandler (this.entTrackArtistActivated);
			this.entTrackTitle.Activated += new global::System.EventHandler (this.entTrackTitleActivated);
			this.entTrackPregap.Activated += new global::System.EventHandler (this.entTrackPregapActivated);
			this.entTrackPregap.Changed += new global::System.EventHandler (this.entTrackPregapChanged);
			this.entTrackBegin.Activated += new global::System.EventHandler (this.entTrackBeginActivated);
			// These three focus-out handlers keep begin, end and length consistent with each
			// other.
			this.entTrackBegin.FocusOutEvent += new global::Gtk.FocusOutEventHandler (this.entTrackBeginFocusOut);
			this.entTrackEnd.Activated += new global::System.EventHandler (this.entTrackEndActivated);
			this.entTrackEnd.FocusOutEvent += new global::Gtk.FocusOutEventHandler (this.entTrackEndFocusOut);
			this.entTrackLength.Activated += new global::System.EventHandler (this.entTrackLengthActivated);
			this.entTrackLength.FocusOutEvent += new global::Gtk.FocusOutEventHandler (this.entTrackLengthFocusOut);
			this.buttonCancel.Clicked += new global::System.EventHandler (this.buttonCancelClicked);
			// buttonOkClicked is the only handler that writes to the track.
			this.buttonOk.Clicked += new global::System.EventHandler (this.buttonOkClicked);
		}
	}
}
