/*
 * Lays out the export dialog's widgets and connects their events to the handlers of the same
 * class. The content area holds one row with two columns. The left column has the profile list
 * with its new, rename and delete buttons. The right column has the editor: a filename row and
 * three syntax rows, each made of a label, a scrolled text view and an insert button. The action
 * area holds Reset, Cancel and OK. Build must run before any handler touches these fields, and it
 * shows the dialog before it subscribes the handlers.
 */
namespace AudioCuesheetEditor.GUI {
	
	public partial class ExportWindow {
		
		/// <summary>
		/// Top row of the content area, holding the list column and the editor column side by side.
		/// </summary>
		private Gtk.HBox hbox1;
		
		/// <summary>
		/// Left column: heading, scrolled profile list and the row of profile buttons.
		/// </summary>
		private Gtk.VBox vbox2;
		
		private Gtk.Label lblExportProfiles;
		
		private Gtk.ScrolledWindow GtkScrolledWindow;
		
		/// <summary>
		/// Profile list; its model and its name column are set up by prepareTvExportProfiles, not
		/// here.
		/// </summary>
		private Gtk.TreeView tvExportProfiles;
		
		/// <summary>
		/// Button row under the list for creating, renaming and deleting profiles.
		/// </summary>
		private Gtk.HBox hbox6;
		
		private Gtk.Button btnNewProfile;
		
		private Gtk.Button btnRenameProfile;
		
		private Gtk.Button btnDeleteProfile;
		
		/// <summary>
		/// Right column: heading above the editor rows.
		/// </summary>
		private Gtk.VBox vbox3;
		
		private Gtk.Label lblProfileConfiguration;
		
		/// <summary>
		/// Editor rows from top to bottom: filename, header syntax, track syntax, footer syntax.
		/// </summary>
		private Gtk.VBox vbox4;
		
		private Gtk.HBox hbox2;
		
		private Gtk.Label lblProfileFilename;
		
		/// <summary>
		/// Filename of the selected profile; its Changed event saves the collection on every edit.
		/// </summary>
		private Gtk.Entry entProfileFilename;
		
		/// <summary>
		/// Opens a save dialog to pick the filename of the selected profile.
		/// </summary>
		private Gtk.Button btnProfileFilenameSarch;
		
		private Gtk.HBox hbox3;
		
		private Gtk.Label lblProfileHeaderSyntax;
		
		private Gtk.ScrolledWindow GtkScrolledWindow1;
		
		/// <summary>
		/// Header syntax text; the button beside it inserts placeholders at its cursor.
		/// </summary>
		private Gtk.TextView tvProfileHeaderSyntax;
		
		private Gtk.Button btnProfileHeaderSyntax;
		
		private Gtk.HBox hbox4;
		
		private Gtk.Label lblProfileTracksSyntax;
		
		private Gtk.ScrolledWindow GtkScrolledWindow3;
		
		/// <summary>
		/// Track syntax text; its insert button offers the per-track placeholders as well as the
		/// disc ones.
		/// </summary>
		private Gtk.TextView tvProfileTracksSyntax;
		
		private Gtk.Button btnProfileTracksSyntax;
		
		private Gtk.HBox hbox5;
		
		private Gtk.Label lblProfileBottomSyntax;
		
		private Gtk.ScrolledWindow GtkScrolledWindow2;
		
		/// <summary>
		/// Footer syntax text; the label and the button of its row use the name Bottom instead.
		/// </summary>
		private Gtk.TextView tvProfileFooterSyntax;
		
		private Gtk.Button btnProfileBottomSyntax;
		
		/// <summary>
		/// Action area button that asks before deleting all profiles and restoring the collection.
		/// </summary>
		private Gtk.Button btnReset;
		
		private Gtk.Button buttonCancel;
		
		private Gtk.Button buttonOk;
		
		protected virtual void Build() {
			Stetic.Gui.Initialize(this);
			// Widget AudioCuesheetEditor.GUI.ExportWindow
			this.Name = "AudioCuesheetEditor.GUI.ExportWindow";
			this.Title = global::Mono.Unix.Catalog.GetString("ExportWindow");
			// Utility type hint, centred, modal and fixed in size, so while it is open the dialog
			// blocks input to the application's other windows.
			this.TypeHint = global::Gdk.WindowTypeHint.Utility;
			this.WindowPosition = global::Gtk.WindowPosition.Center;
			this.Modal = true;
			this.Resizable = false;
			this.AllowGrow = false;
			// Internal child AudioCuesheetEditor.GUI.ExportWindow.VBox
			global::Gtk.VBox w1 = this.VBox;
			w1.Name = "dialog1_VBox";
			w1.BorderWidth = ((uint)(2));
			// Container child dialog1_VBox.Gtk.Box+BoxChild
			this.hbox1 = new global::Gtk.HBox();
			this.hbox1.Name = "hbox1";
			this.hbox1.Spacing = 6;
			// Container child hbox1.Gtk.Box+BoxChild
			this.vbox2 = new global::Gtk.VBox();
			this.vbox2.Name = "vbox2";
			this.vbox2.Spacing = 6;
			// Container child vbox2.Gtk.Box+BoxChild
			this.lblExportProfiles = new global::Gtk.Label();
			this.lblExportProfiles.Name = "lblExportProfiles";
			this.lblExportProfiles.LabelProp = global::Mono.Unix.Catalog.GetString("available exportprofiles");
			this.lblExportProfiles.UseUnderline = true;
			this.vbox2.Add(this.lblExportProfiles);
			// Each child's packing is read back through the box's indexer. Expand and Fill set to
			// false keep the heading at its natural height instead of sharing spare space.
			global::Gtk.Box.BoxChild w2 = ((global::Gtk.Box.BoxChild)(this.vbox2[this.lblExportProfiles]));
			w2.Position = 0;
			w2.Expand = false;
			w2.Fill = false;
			// Container child vbox2.Gtk.Box+BoxChild
			this.GtkScrolledWindow = new global::Gtk.ScrolledWindow();
			// The 200 by 200 request gives the list a minimum area. Its scrolled window is the
			// only child of the left column that keeps default packing, so it takes the column's
			// spare height.
			this.GtkScrolledWindow.WidthRequest = 200;
			this.GtkScrolledWindow.HeightRequest = 200;
			this.GtkScrolledWindow.Name = "GtkScrolledWindow";
			this.GtkScrolledWindow.ShadowType = global::Gtk.ShadowType.In;
			// Container child GtkScrolledWindow.Gtk.Container+ContainerChild
			this.tvExportProfiles = new global::Gtk.TreeView();
			this.tvExportProfiles.CanFocus = true;
			this.tvExportProfiles.Name = "tvExportProfiles";
			// No search-as-you-type and no column header, since the list has a single unnamed
			// column.
			this.tvExportProfiles.EnableSearch = false;
			this.tvExportProfiles.HeadersVisible = false;
			this.GtkScrolledWindow.Add(this.tvExportProfiles);
			this.vbox2.Add(this.GtkScrolledWindow);
			global::Gtk.Box.BoxChild w4 = ((global::Gtk.Box.BoxChild)(this.vbox2[this.GtkScrolledWindow]));
			w4.Position = 1;
			// Container child vbox2.Gtk.Box+BoxChild
			this.hbox6 = new global::Gtk.HBox();
			this.hbox6.Name = "hbox6";
			this.hbox6.Spacing = 6;
			// Container child hbox6.Gtk.Box+BoxChild
			this.btnNewProfile = new global::Gtk.Button();
			this.btnNewProfile.CanFocus = true;
			this.btnNewProfile.Name = "btnNewProfile";
			this.btnNewProfile.UseUnderline = true;
			this.btnNewProfile.Label = global::Mono.Unix.Catalog.GetString("new profile");
			this.hbox6.Add(this.btnNewProfile);
			// The three profile buttons keep their natural width and are packed left to right at
			// positions 0, 1 and 2.
			global::Gtk.Box.BoxChild w5 = ((global::Gtk.Box.BoxChild)(this.hbox6[this.btnNewProfile]));
			w5.Position = 0;
			w5.Expand = false;
			w5.Fill = false;
			// Container child hbox6.Gtk.Box+BoxChild
			this.btnRenameProfile = new global::Gtk.Button();
			this.btnRenameProfile.CanFocus = true;
			this.btnRenameProfile.Name = "btnRenameProfile";
			this.btnRenameProfile.UseUnderline = true;
			this.btnRenameProfile.Label = global::Mono.Unix.Catalog.GetString("rename profile");
			this.hbox6.Add(this.btnRenameProfile);
			global::Gtk.Box.BoxChild w6 = ((global::Gtk.Box.BoxChild)(this.hbox6[this.btnRenameProfile]));
			w6.Position = 1;
			w6.Expand = false;
			w6.Fill = false;
			// Container child hbox6.Gtk.Box+BoxChild
			this.btnDeleteProfile = new global::Gtk.Button();
			this.btnDeleteProfile.CanFocus = true;
			this.btnDeleteProfile.Name = "btnDeleteProfile";
			this.btnDeleteProfile.UseUnderline = true;
			this.btnDeleteProfile.Label = global::Mono.Unix.Catalog.GetString("delete profile");
			this.hbox6.Add(this.btnDeleteProfile);
			global::Gtk.Box.BoxChild w7 = ((global::Gtk.Box.BoxChild)(this.hbox6[this.btnDeleteProfile]));
			w7.Position = 2;
			w7.Expand = false;
			w7.Fill = false;
			this.vbox2.Add(this.hbox6);
			global::Gtk.Box.BoxChild w8 = ((global::Gtk.Box.BoxChild)(this.vbox2[this.hbox6]));
			w8.Position = 2;
			w8.Expand = false;
			w8.Fill = false;
			// Both columns are packed without expanding, so each keeps its requested width.
			this.hbox1.Add(this.vbox2);
			global::Gtk.Box.BoxChild w9 = ((global::Gtk.Box.BoxChild)(this.hbox1[this.vbox2]));
			w9.Position = 0;
			w9.Expand = false;
			w9.Fill = false;
			// Container child hbox1.Gtk.Box+BoxChild
			this.vbox3 = new global::Gtk.VBox();
			this.vbox3.Name = "vbox3";
			this.vbox3.Spacing = 6;
			// Container child vbox3.Gtk.Box+BoxChild
			this.lblProfileConfiguration = new global::Gtk.Label();
			this.lblProfileConfiguration.Name = "lblProfileConfiguration";
			this.lblProfileConfiguration.LabelProp = global::Mono.Unix.Catalog.GetString("exportprofile configuration");
			this.lblProfileConfiguration.UseUnderline = true;
			this.vbox3.Add(this.lblProfileConfiguration);
			global::Gtk.Box.BoxChild w10 = ((global::Gtk.Box.BoxChild)(this.vbox3[this.lblProfileConfiguration]));
			w10.Position = 0;
			w10.Expand = false;
			w10.Fill = false;
			// Container child vbox3.Gtk.Box+BoxChild
			this.vbox4 = new global::Gtk.VBox();
			this.vbox4.Name = "vbox4";
			this.vbox4.Spacing = 6;
			// Container child vbox4.Gtk.Box+BoxChild
			this.hbox2 = new global::Gtk.HBox();
			this.hbox2.Name = "hbox2";
			this.hbox2.Spacing = 6;
			// Container child hbox2.Gtk.Box+BoxChild
			this.lblProfileFilename = new global::Gtk.Label();
			// The 150-pixel width request is shared by all four editor labels so the fields after
			// them line up.
			this.lblProfileFilename.WidthRequest = 150;
			this.lblProfileFilename.Name = "lblProfileFilename";
			this.lblProfileFilename.LabelProp = global::Mono.Unix.Catalog.GetString("filename:");
			this.lblProfileFilename.UseUnderline = true;
			this.hbox2.Add(this.lblProfileFilename);
			global::Gtk.Box.BoxChild w11 = ((global::Gtk.Box.BoxChild)(this.hbox2[this.lblProfileFilename]));
			w11.Position = 0;
			w11.Expand = false;
			w11.Fill = false;
			// Container child hbox2.Gtk.Box+BoxChild
			this.entProfileFilename = new global::Gtk.Entry();
			this.entProfileFilename.WidthRequest = 200;
			this.entProfileFilename.CanFocus = true;
			this.entProfileFilename.Name = "entProfileFilename";
			// Starts editable, but readExportProfile switches this on and off with the selection.
			this.entProfileFilename.IsEditable = true;
			this.entProfileFilename.InvisibleChar = '●';
			this.hbox2.Add(this.entProfileFilename);
			global::Gtk.Box.BoxChild w12 = ((global::Gtk.Box.BoxChild)(this.hbox2[this.entProfileFilename]));
			// Only the entry keeps default packing in its row, so it takes the row's spare width
			// between label and button.
			w12.Position = 1;
			// Container child hbox2.Gtk.Box+BoxChild
			this.btnProfileFilenameSarch = new global::Gtk.Button();
			this.btnProfileFilenameSarch.CanFocus = true;
			this.btnProfileFilenameSarch.Name = "btnProfileFilenameSarch";
			this.btnProfileFilenameSarch.UseUnderline = true;
			this.btnProfileFilenameSarch.Label = global::Mono.Unix.Catalog.GetString("search file");
			this.hbox2.Add(this.btnProfileFilenameSarch);
			global::Gtk.Box.BoxChild w13 = ((global::Gtk.Box.BoxChild)(this.hbox2[this.btnProfileFilenameSarch]));
			w13.Position = 2;
			w13.Expand = false;
			w13.Fill = false;
			this.vbox4.Add(this.hbox2);
			global::Gtk.Box.BoxChild w14 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hbox2]));
			w14.Position = 0;
			w14.Expand = false;
			w14.Fill = false;
			// Container child vbox4.Gtk.Box+BoxChild
			this.hbox3 = new global::Gtk.HBox();
			this.hbox3.Name = "hbox3";
			this.hbox3.Spacing = 6;
			// Container child hbox3.Gtk.Box+BoxChild
			this.lblProfileHeaderSyntax = new global::Gtk.Label();
			this.lblProfileHeaderSyntax.WidthRequest = 150;
			this.lblProfileHeaderSyntax.Name = "lblProfileHeaderSyntax";
			this.lblProfileHeaderSyntax.LabelProp = global::Mono.Unix.Catalog.GetString("exportprofile header syntax:");
			this.lblProfileHeaderSyntax.UseUnderline = true;
			this.hbox3.Add(this.lblProfileHeaderSyntax);
			global::Gtk.Box.BoxChild w15 = ((global::Gtk.Box.BoxChild)(this.hbox3[this.lblProfileHeaderSyntax]));
			w15.Position = 0;
			w15.Expand = false;
			w15.Fill = false;
			// Container child hbox3.Gtk.Box+BoxChild
			this.GtkScrolledWindow1 = new global::Gtk.ScrolledWindow();
			this.GtkScrolledWindow1.Name = "GtkScrolledWindow1";
			this.GtkScrolledWindow1.ShadowType = global::Gtk.ShadowType.In;
			// Container child GtkScrolledWindow1.Gtk.Container+ContainerChild
			this.tvProfileHeaderSyntax = new global::Gtk.TextView();
			// Each syntax view requests 200 by 50 pixels, and the scrolled window around it
			// scrolls longer texts.
			this.tvProfileHeaderSyntax.WidthRequest = 200;
			this.tvProfileHeaderSyntax.HeightRequest = 50;
			this.tvProfileHeaderSyntax.CanFocus = true;
			this.tvProfileHeaderSyntax.Name = "tvProfileHeaderSyntax";
			this.GtkScrolledWindow1.Add(this.tvProfileHeaderSyntax);
			this.hbox3.Add(this.GtkScrolledWindow1);
			// The scrolled window takes the row's spare width, while the label and the button stay
			// at their natural size.
			global::Gtk.Box.BoxChild w17 = ((global::Gtk.Box.BoxChild)(this.hbox3[this.GtkScrolledWindow1]));
			w17.Position = 1;
			// Container child hbox3.Gtk.Box+BoxChild
			this.btnProfileHeaderSyntax = new global::Gtk.Button();
			this.btnProfileHeaderSyntax.CanFocus = true;
			this.btnProfileHeaderSyntax.Name = "btnProfileHeaderSyntax";
			this.btnProfileHeaderSyntax.UseUnderline = true;
			global::Gtk.Image w18 = new global::Gtk.Image();
			// Each insert button shows only a stock icon at menu size and has no text label.
			w18.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-go-back", global::Gtk.IconSize.Menu);
			this.btnProfileHeaderSyntax.Image = w18;
			this.hbox3.Add(this.btnProfileHeaderSyntax);
			global::Gtk.Box.BoxChild w19 = ((global::Gtk.Box.BoxChild)(this.hbox3[this.btnProfileHeaderSyntax]));
			w19.Position = 2;
			w19.Expand = false;
			w19.Fill = false;
			this.vbox4.Add(this.hbox3);
			global::Gtk.Box.BoxChild w20 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hbox3]));
			w20.Position = 1;
			w20.Expand = false;
			w20.Fill = false;
			// Container child vbox4.Gtk.Box+BoxChild
			this.hbox4 = new global::Gtk.HBox();
			this.hbox4.Name = "hbox4";
			this.hbox4.Spacing = 6;
			// Container child hbox4.Gtk.Box+BoxChild
			this.lblProfileTracksSyntax = new global::Gtk.Label();
			this.lblProfileTracksSyntax.WidthRequest = 150;
			this.lblProfileTracksSyntax.Name = "lblProfileTracksSyntax";
			this.lblProfileTracksSyntax.LabelProp = global::Mono.Unix.Catalog.GetString("exportprofile track syntax:");
			this.lblProfileTracksSyntax.UseUnderline = true;
			this.hbox4.Add(this.lblProfileTracksSyntax);
			global::Gtk.Box.BoxChild w21 = ((global::Gtk.Box.BoxChild)(this.hbox4[this.lblProfileTracksSyntax]));
			w21.Position = 0;
			w21.Expand = false;
			w21.Fill = false;
			// Container child hbox4.Gtk.Box+BoxChild
			this.GtkScrolledWindow3 = new global::Gtk.ScrolledWindow();
			this.GtkScrolledWindow3.Name = "GtkScrolledWindow3";
			this.GtkScrolledWindow3.ShadowType = global::Gtk.ShadowType.In;
			// Container child GtkScrolledWindow3.Gtk.Container+ContainerChild
			this.tvProfileTracksSyntax = new global::Gtk.TextView();
			// Same size request as the header view, so the three syntax rows line up.
			this.tvProfileTracksSyntax.WidthRequest = 200;
			this.tvProfileTracksSyntax.HeightRequest = 50;
			this.tvProfileTracksSyntax.CanFocus = true;
			this.tvProfileTracksSyntax.Name = "tvProfileTracksSyntax";
			this.GtkScrolledWindow3.Add(this.tvProfileTracksSyntax);
			this.hbox4.Add(this.GtkScrolledWindow3);
			global::Gtk.Box.BoxChild w23 = ((global::Gtk.Box.BoxChild)(this.hbox4[this.GtkScrolledWindow3]));
			w23.Position = 1;
			// Container child hbox4.Gtk.Box+BoxChild
			this.btnProfileTracksSyntax = new global::Gtk.Button();
			this.btnProfileTracksSyntax.CanFocus = true;
			this.btnProfileTracksSyntax.Name = "btnProfileTracksSyntax";
			this.btnProfileTracksSyntax.UseUnderline = true;
			global::Gtk.Image w24 = new global::Gtk.Image();
			w24.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-go-back", global::Gtk.IconSize.Menu);
			this.btnProfileTracksSyntax.Image = w24;
			this.hbox4.Add(this.btnProfileTracksSyntax);
			// The track insert button is packed at its natural size at the end of its row, like
			// the other two insert buttons.
			global::Gtk.Box.BoxChild w25 = ((global::Gtk.Box.BoxChild)(this.hbox4[this.btnProfileTracksSyntax]));
			w25.Position = 2;
			w25.Expand = false;
			w25.Fill = false;
			this.vbox4.Add(this.hbox4);
			global::Gtk.Box.BoxChild w26 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hbox4]));
			w26.Position = 2;
			w26.Expand = false;
			w26.Fill = false;
			// Container child vbox4.Gtk.Box+BoxChild
			this.hbox5 = new global::Gtk.HBox();
			this.hbox5.Name = "hbox5";
			this.hbox5.Spacing = 6;
			// Container child hbox5.Gtk.Box+BoxChild
			this.lblProfileBottomSyntax = new global::Gtk.Label();
			this.lblProfileBottomSyntax.WidthRequest = 150;
			this.lblProfileBottomSyntax.Name = "lblProfileBottomSyntax";
			this.lblProfileBottomSyntax.LabelProp = global::Mono.Unix.Catalog.GetString("exportprofile bottom syntax:");
			this.lblProfileBottomSyntax.UseUnderline = true;
			this.hbox5.Add(this.lblProfileBottomSyntax);
			global::Gtk.Box.BoxChild w27 = ((global::Gtk.Box.BoxChild)(this.hbox5[this.lblProfileBottomSyntax]));
			w27.Position = 0;
			w27.Expand = false;
			w27.Fill = false;
			// Container child hbox5.Gtk.Box+BoxChild
			this.GtkScrolledWindow2 = new global::Gtk.ScrolledWindow();
			this.GtkScrolledWindow2.Name = "GtkScrolledWindow2";
			this.GtkScrolledWindow2.ShadowType = global::Gtk.ShadowType.In;
			// Container child GtkScrolledWindow2.Gtk.Container+ContainerChild
			this.tvProfileFooterSyntax = new global::Gtk.TextView();
			// Same size request as the other two syntax views.
			this.tvProfileFooterSyntax.WidthRequest = 200;
			this.tvProfileFooterSyntax.HeightRequest = 50;
			this.tvProfileFooterSyntax.CanFocus = true;
			this.tvProfileFooterSyntax.Name = "tvProfileFooterSyntax";
			this.GtkScrolledWindow2.Add(this.tvProfileFooterSyntax);
			this.hbox5.Add(this.GtkScrolledWindow2);
			global::Gtk.Box.BoxChild w29 = ((global::Gtk.Box.BoxChild)(this.hbox5[this.GtkScrolledWindow2]));
			w29.Position = 1;
			// Container child hbox5.Gtk.Box+BoxChild
			this.btnProfileBottomSyntax = new global::Gtk.Button();
			this.btnProfileBottomSyntax.CanFocus = true;
			this.btnProfileBottomSyntax.Name = "btnProfileBottomSyntax";
			this.btnProfileBottomSyntax.UseUnderline = true;
			global::Gtk.Image w30 = new global::Gtk.Image();
			w30.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-go-back", global::Gtk.IconSize.Menu);
			this.btnProfileBottomSyntax.Image = w30;
			this.hbox5.Add(this.btnProfileBottomSyntax);
			global::Gtk.Box.BoxChild w31 = ((global::Gtk.Box.BoxChild)(this.hbox5[this.btnProfileBottomSyntax]));
			w31.Position = 2;
			w31.Expand = false;
			w31.Fill = false;
			this.vbox4.Add(this.hbox5);
			global::Gtk.Box.BoxChild w32 = ((global::Gtk.Box.BoxChild)(this.vbox4[this.hbox5]));
			w32.Position = 3;
			w32.Expand = false;
			w32.Fill = false;
			// The filled editor rows go into the right column under its heading.
			this.vbox3.Add(this.vbox4);
			global::Gtk.Box.BoxChild w33 = ((global::Gtk.Box.BoxChild)(this.vbox3[this.vbox4]));
			w33.Position = 1;
			w33.Expand = false;
			w33.Fill = false;
			this.hbox1.Add(this.vbox3);
			global::Gtk.Box.BoxChild w34 = ((global::Gtk.Box.BoxChild)(this.hbox1[this.vbox3]));
			w34.Position = 1;
			w34.Expand = false;
			w34.Fill = false;
			// The two-column row is added to the dialog's content box without expanding.
			w1.Add(this.hbox1);
			global::Gtk.Box.BoxChild w35 = ((global::Gtk.Box.BoxChild)(w1[this.hbox1]));
			w35.Position = 0;
			w35.Expand = false;
			w35.Fill = false;
			// Internal child AudioCuesheetEditor.GUI.ExportWindow.ActionArea
			global::Gtk.HButtonBox w36 = this.ActionArea;
			w36.Name = "dialog1_ActionArea";
			w36.Spacing = 10;
			w36.BorderWidth = ((uint)(5));
			w36.LayoutStyle = global::Gtk.ButtonBoxStyle.End;
			// Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
			this.btnReset = new global::Gtk.Button();
			this.btnReset.CanFocus = true;
			this.btnReset.Name = "btnReset";
			this.btnReset.UseUnderline = true;
			this.btnReset.Label = global::Mono.Unix.Catalog.GetString("_Reset");
			// Response id 0 is not one of GTK's predefined responses; the button does its work
			// through the Clicked handler wired at the end.
			this.AddActionWidget(this.btnReset, 0);
			global::Gtk.ButtonBox.ButtonBoxChild w37 = ((global::Gtk.ButtonBox.ButtonBoxChild)(w36[this.btnReset]));
			w37.Expand = false;
			w37.Fill = false;
			// Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
			this.buttonCancel = new global::Gtk.Button();
			// CanDefault lets Cancel, like OK, become the dialog's default button.
			this.buttonCancel.CanDefault = true;
			this.buttonCancel.CanFocus = true;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseStock = true;
			this.buttonCancel.UseUnderline = true;
			this.buttonCancel.Label = "gtk-cancel";
			// Response id -6 is GTK's Cancel response; the actual closing is done by
			// buttonCancelClicked.
			this.AddActionWidget(this.buttonCancel, -6);
			global::Gtk.ButtonBox.ButtonBoxChild w38 = ((global::Gtk.ButtonBox.ButtonBoxChild)(w36[this.buttonCancel]));
			w38.Position = 1;
			w38.Expand = false;
			w38.Fill = false;
			// Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
			this.buttonOk = new global::Gtk.Button();
			this.buttonOk.CanDefault = true;
			this.buttonOk.CanFocus = true;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseStock = true;
			this.buttonOk.UseUnderline = true;
			this.buttonOk.Label = "gtk-ok";
			// Response id -5 is GTK's OK response; saving and exporting are done by
			// buttonOkClicked.
			this.AddActionWidget(this.buttonOk, -5);
			global::Gtk.ButtonBox.ButtonBoxChild w39 = ((global::Gtk.ButtonBox.ButtonBoxChild)(w36[this.buttonOk]));
			w39.Position = 2;
			w39.Expand = false;
			w39.Fill = false;
			// Shows the whole widget tree inside the dialog; the dialog itself is shown a few
			// lines further down.
			if ((this.Child != null)) {
				this.Child.ShowAll();
			}
			// Initial size in pixels for the first showing.
			this.DefaultWidth = 1037;
			this.DefaultHeight = 372;
			// Each syntax label's underlined mnemonic moves keyboard focus to its text view.
			this.lblProfileHeaderSyntax.MnemonicWidget = this.tvProfileHeaderSyntax;
			this.lblProfileTracksSyntax.MnemonicWidget = this.tvProfileTracksSyntax;
			this.lblProfileBottomSyntax.MnemonicWidget = this.tvProfileFooterSyntax;
			// The dialog becomes visible here, inside Build, before the constructor has loaded any
			// profiles.
			this.Show();
			// Handlers are connected only after showing. The cursor handler loads the chosen
			// profile into the editor, and OK, Cancel and Reset act through their Clicked events.
			this.tvExportProfiles.CursorChanged += new global::System.EventHandler(this.tvExportProfilesCursorChanged);
			this.btnNewProfile.Clicked += new global::System.EventHandler(this.btnNewProfileClicked);
			this.btnRenameProfile.Clicked += new global::System.EventHandler(this.btnRenameProfileClicked);
			this.btnDeleteProfile.Clicked += new global::System.EventHandler(this.btnDeleteProfileClicked);
			// The filename entry's Changed event saves on every edit, including text set in code
			// by readExportProfile and the file chooser.
			this.entProfileFilename.Changed += new global::System.EventHandler(this.entProfileFilenameChanged);
			this.btnProfileFilenameSarch.Clicked += new global::System.EventHandler(this.btnProfileFilenameSarchClicked);
			this.btnProfileHeaderSyntax.Clicked += new global::System.EventHandler(this.btnProfileHeaderSyntaxClicked);
			this.btnProfileTracksSyntax.Clicked += new global::System.EventHandler(this.btnProfileTracksSyntaxClicked);
			this.btnProfileBottomSyntax.Clicked += new global::System.EventHandler(this.btnProfileBottomSyntaxClicked);
			this.btnReset.Clicked += new global::System.EventHandler(this.btnResetClicked);
			this.buttonCancel.Clicked += new global::System.EventHandler(this.buttonCancelClicked);
			this.buttonOk.Clicked += new global::System.EventHandler(this.buttonOkClicked);
		}
	}
}
