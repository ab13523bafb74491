/*
 * Provides a find-and-replace dialog that collects a search text, an optional replacement, a
 * direction and a case flag, and hands each request to the owning MainWindow through
 * findNextResult or ReplaceAll. Both combo boxes offer earlier entries, which are kept in the
 * program options and reread into fresh list models whenever a new text is recorded. Each button
 * first records the texts in that history and then forwards the request, so the history changes
 * even when the search finds nothing. The dialog stays above other windows while focused and drops
 * behind, half transparent, when focus moves elsewhere.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using Gtk;
using Gdk;
using GLib;
using System.Timers;
using System.Text;
using Key=Gdk.Key;
using AudioCuesheetEditor.FileAccess;
using Mono.Unix;
using System.Diagnostics;
using ProcessStartInfo=System.Diagnostics.ProcessStartInfo;
using Process=System.Diagnostics.Process;
using AudioCuesheetEditor.GUI;

using Stetic;

namespace AudioCuesheetEditor.GUI {
	public class SearchDialog : Gtk.Dialog {

		/// <summary>
		/// Logger keyed to the declaring type; each handler writes a debug line on entry.
		/// </summary>
		private static Logfile log = Logfile.getLogfile(System.Reflection.MethodBase.GetCurrentMethod().
			DeclaringType);
		
		// Instances:
		private MainWindow objMainWindow;
		
		private global::Gtk.HBox hbox1;
		private global::Gtk.Label lblSearchFor;
		private global::Gtk.ComboBoxEntry cbeSearch;
		private global::Gtk.Button btnFind;
		private global::Gtk.HBox hbox3;
		private global::Gtk.Label lblReplaceWith;
		private global::Gtk.ComboBoxEntry cbeReplaceWith;
		private global::Gtk.Button btnReplace;
		private global::Gtk.Button btnReplaceAll;
		private global::Gtk.Frame frame1;
		private global::Gtk.Alignment GtkAlignment2;
		private global::Gtk.VBox vbox2;
		private global::Gtk.RadioButton rbSearchForward;
		private global::Gtk.RadioButton rbSearchBackward;
		private global::Gtk.Label GtkLabel5;
		private global::Gtk.Frame frame2;
		private global::Gtk.Alignment GtkAlignment3;
		private global::Gtk.VBox vbox3;
		private global::Gtk.HBox hbox2;
		private global::Gtk.CheckButton cbSearchCaseSensitive;
		private global::Gtk.Label GtkLabel7;
		private global::Gtk.Statusbar statusbar1;
		private global::Gtk.Label lblStatusbarText;
		private global::Gtk.Button btnClose;
		
		/// <summary>
		/// With _bDisplayReplace false the dialog acts as a plain find box: the replace row and the
		/// status bar that reports replace-all counts are hidden.
		/// </summary>
		public SearchDialog(MainWindow _objMainWindow, bool _bDisplayReplace)
		{
			this.Build();
			// The main window must be stored before reloadLatestSearch and reloadLatestReplace run
			// below, since both read the history through it; Build does not use it.
			this.objMainWindow = _objMainWindow;
			
			this.KeepAbove = true;
			
			// Pressing Enter in the search entry acts like clicking Find, and Enter in the
			// replacement entry acts like clicking Replace.
			this.cbeSearch.Entry.Activated += delegate(object sender, EventArgs e) {
				log.debug("this.cbeSearch.Entry.Activated called");
				this.btnFind.Click();
			};
			this.cbeReplaceWith.Entry.Activated += delegate(object sender, EventArgs e) {
				log.debug("this.cbeReplaceWith.Entry.Activated called");
				this.btnReplace.Click();
			};
			
			// Hiding happens here rather than in Build because Build calls ShowAll on the dialog's
			// content, which makes every row visible.
			if(!_bDisplayReplace){
				this.hbox3.Visible = false;
				this.statusbar1.Visible = false;
			}
			
			this.reloadLatestSearch();
			this.reloadLatestReplace();
			
		}
		
		protected void btnCloseClicked (object sender, EventArgs e){
			log.debug("btnCloseClicked called");
			this.Destroy();
		}

		/// <summary>
		/// Records the search text in the history, then asks the main window for the next match;
		/// null as the replacement means nothing is replaced, and the forward radio button's state
		/// picks the direction.
		/// </summary>
		protected void btnFindClicked (object sender, EventArgs e){
			log.debug("btnFindClicked called");
			this.addStringToCbeSearch(this.cbeSearch.Entry.Text);
			this.objMainWindow.findNextResult(this.cbeSearch.Entry.Text, null, this.cbSearchCaseSensitive.Active, this.rbSearchForward.Active);
		}
		
		/// <summary>
		/// When another window takes focus the dialog moves below other windows and becomes half
		/// transparent; focusInEvent reverses both settings and restores full opacity.
		/// </summary>
		protected void focusOutEvent(object o, Gtk.FocusOutEventArgs args){
			log.debug("focusOutEvent called");
			this.KeepAbove = false;
			this.KeepBelow = true;
			this.Opacity = 0.5;
		}
		
		protected void focusInEvent(object o, Gtk.FocusInEventArgs args){
			log.debug("focusInEvent called");
			this.KeepAbove = true;
			this.KeepBelow = false;
			this.Opacity = 1;
		}

		/// <summary>
		/// An empty replacement is passed as null, which makes Replace call findNextResult exactly
		/// as Find does. addStringToCbeReplace records both the search and the replacement text.
		/// </summary>
		protected void btnReplaceClicked (object sender, EventArgs e){
			log.debug("btnReplaceClicked called");
			this.addStringToCbeReplace(this.cbeReplaceWith.Entry.Text);
			if(this.cbeReplaceWith.Entry.Text != ""){
				this.objMainWindow.findNextResult(this.cbeSearch.Entry.Text, this.cbeReplaceWith.Entry.Text, this.cbSearchCaseSensitive.Active, this.rbSearchForward.Active);
			}else{
				this.objMainWindow.findNextResult(this.cbeSearch.Entry.Text, null, this.cbSearchCaseSensitive.Active, this.rbSearchForward.Active);
			}
		}

		/// <summary>
		/// Replaces every match in one call without reading the direction buttons, and writes the
		/// count returned by ReplaceAll into the status bar; as with Replace, an empty replacement
		/// is sent as null.
		/// </summary>
		protected void btnReplaceAllClicked (object sender, EventArgs e){
			log.debug("btnReplaceAllClicked called");
			int count = 0;
			this.addStringToCbeReplace(this.cbeReplaceWith.Entry.Text);
			if(this.cbeReplaceWith.Entry.Text != ""){
				count = this.objMainWindow.ReplaceAll(this.cbeSearch.Entry.Text, this.cbeReplaceWith.Entry.Text, this.cbSearchCaseSensitive.Active);
			}else{
				count = this.objMainWindow.ReplaceAll(this.cbeSearch.Entry.Text, null, this.cbSearchCaseSensitive.Active);
			}
			// Catalog.GetString looks up a translation of the format string before the count is
			// inserted into it.
			this.lblStatusbarText.Text = String.Format(Catalog.GetString("Replace all: {0} occurences was replaced"), count);
		}

		/// <summary>
		/// Builds a new one-column list model on each call, discarding the old rows, then prepends
		/// every stored entry in array order, so the last array element ends on top; a stored array
		/// of a, b, c reads c, b, a in the list. When the options return null the list stays empty.
		/// </summary>
		private void reloadLatestSearch(){
			log.debug("reloadLatestSearch called");
			ListStore store = new ListStore (typeof (string));
			this.cbeSearch.Model = store;
			if(this.objMainWindow.getObjProgram().getObjOption().getArrStrLastSearch() != null){
				String[] arrStrLastSearch = this.objMainWindow.getObjProgram().getObjOption().getArrStrLastSearch();
				foreach(String strLastSearch in arrStrLastSearch){
					this.cbeSearch.PrependText(strLastSearch);
				}
			}
		}
		
		/// <summary>
		/// Same rebuild as reloadLatestSearch, applied to the replacement combo and the stored
		/// replace history.
		/// </summary>
		private void reloadLatestReplace(){
			log.debug("reloadLatestReplace called");
			ListStore store = new ListStore (typeof (string));
			this.cbeReplaceWith.Model = store;
			if(this.objMainWindow.getObjProgram().getObjOption().getArrStrLastReplace() != null){
				String[] arrStrLastReplace = this.objMainWindow.getObjProgram().getObjOption().getArrStrLastReplace();
				foreach(String strLastReplace in arrStrLastReplace){
					this.cbeReplaceWith.PrependText(strLastReplace);
				}
			}
		}	
		
		/// <summary>
		/// Adds a search text to the stored history unless some row of the combo already holds it.
		/// bFound starts true and is cleared by any matching row, and the scan still walks every
		/// row. An empty model makes GetIterFirst return false, so the text is added.
		/// </summary>
		private void addStringToCbeSearch(String _strToAdd){
			bool bFound = true;
			
			TreeIter it = TreeIter.Zero; // iter for search box
			if(this.cbeSearch.Model.GetIterFirst(out it)){
				do{
					if (this.cbeSearch.Model.GetValue (it, 0).ToString() == _strToAdd) {
						bFound = false;
					}
				}while(this.cbeSearch.Model.IterNext(ref it));
			}
	
			if(bFound){
				// The text stored is read from the entry rather than from _strToAdd; every caller
				// here passes that same entry text. Reloading rebuilds the list from the options
				// instead of inserting one row, so the combo mirrors the stored history.
				this.objMainWindow.getObjProgram().getObjOption().addArrStrLastSearch(this.cbeSearch.Entry.Text);	
				this.reloadLatestSearch();
			}
		}
		
		/// <summary>
		/// Records the current search text first, so Replace and Replace all add both texts to
		/// their histories, then checks the replacement combo the same way addStringToCbeSearch
		/// checks the search combo.
		/// </summary>
		private void addStringToCbeReplace(String _strToAdd){
			
			this.addStringToCbeSearch(this.cbeSearch.Entry.Text);
			
			bool bFound = true;
			
			TreeIter it = TreeIter.Zero; // iter for replace box
			if(this.cbeReplaceWith.Model.GetIterFirst(out it)){
				do{
					if (this.cbeReplaceWith.Model.GetValue (it, 0).ToString() == _strToAdd) {
						bFound = false;
					}
				}while(this.cbeReplaceWith.Model.IterNext(ref it));
			}
	
			if(bFound){
				this.objMainWindow.getObjProgram().getObjOption().addArrStrLastReplace(this.cbeReplaceWith.Entry.Text);	
				this.reloadLatestReplace();
			}
		}
		
		/// <summary>
		/// Creates and lays out all widgets, shows the dialog, and only then connects the focus and
		/// button handlers, so events raised while the dialog is first shown do not reach them. The
		/// dialog body stacks the search row, the replace row, the direction frame, the options
		/// frame and, packed at the end, the status bar; Close sits in the action area.
		/// </summary>
		protected virtual void Build() {
			global::Stetic.Gui.Initialize(this);
			this.Name = "AudioCuesheetEditor.GUI.SearchDialog";
			this.Title = global::Mono.Unix.Catalog.GetString("Find");
			this.TypeHint = global::Gdk.WindowTypeHint.Utility;
			this.WindowPosition = global::Gtk.WindowPosition.Center;
			this.Resizable = false;
			this.AllowGrow = false;
			global::Gtk.VBox w1 = this.VBox;
			w1.Name = "dialog1_VBox";
			w1.BorderWidth = ((uint)(2));
			this.hbox1 = new global::Gtk.HBox();
			this.hbox1.Name = "hbox1";
			this.hbox1.Spacing = 6;
			this.lblSearchFor = new global::Gtk.Label();
			this.lblSearchFor.WidthRequest = 70;
			this.lblSearchFor.Name = "lblSearchFor";
			this.lblSearchFor.LabelProp = global::Mono.Unix.Catalog.GetString("_search for:");
			this.lblSearchFor.UseUnderline = true;
			this.hbox1.Add(this.lblSearchFor);
			global::Gtk.Box.BoxChild w2 = ((global::Gtk.Box.BoxChild)(this.hbox1[this.lblSearchFor]));
			w2.Position = 0;
			w2.Expand = false;
			w2.Fill = false;
			// NewText creates a combo backed by a one-column string model, which PrependText
			// relies on; reloadLatestSearch later swaps in an equivalent ListStore.
			this.cbeSearch = global::Gtk.ComboBoxEntry.NewText();
			this.cbeSearch.Name = "cbeSearch";
			this.hbox1.Add(this.cbeSearch);
			global::Gtk.Box.BoxChild w3 = ((global::Gtk.Box.BoxChild)(this.hbox1[this.cbeSearch]));
			w3.Position = 1;
			w3.Expand = false;
			w3.Fill = false;
			this.btnFind = new global::Gtk.Button();
			this.btnFind.CanFocus = true;
			this.btnFind.Name = "btnFind";
			this.btnFind.UseUnderline = true;
			this.btnFind.Label = global::Mono.Unix.Catalog.GetString("Fi_nd");
			global::Gtk.Image w4 = new global::Gtk.Image();
			w4.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-find", global::Gtk.IconSize.Menu);
			this.btnFind.Image = w4;
			this.hbox1.Add(this.btnFind);
			global::Gtk.Box.BoxChild w5 = ((global::Gtk.Box.BoxChild)(this.hbox1[this.btnFind]));
			w5.PackType = global::Gtk.PackType.End;
			w5.Position = 2;
			w5.Expand = false;
			w5.Fill = false;
			w1.Add(this.hbox1);
			global::Gtk.Box.BoxChild w6 = ((global::Gtk.Box.BoxChild)(w1[this.hbox1]));
			w6.Position = 0;
			w6.Expand = false;
			w6.Fill = false;
			this.hbox3 = new global::Gtk.HBox();
			this.hbox3.Name = "hbox3";
			this.hbox3.Spacing = 6;
			this.lblReplaceWith = new global::Gtk.Label();
			this.lblReplaceWith.WidthRequest = 70;
			this.lblReplaceWith.Name = "lblReplaceWith";
			this.lblReplaceWith.LabelProp = global::Mono.Unix.Catalog.GetString("replace with:");
			this.lblReplaceWith.UseUnderline = true;
			this.hbox3.Add(this.lblReplaceWith);
			global::Gtk.Box.BoxChild w7 = ((global::Gtk.Box.BoxChild)(this.hbox3[this.lblReplaceWith]));
			w7.Position = 0;
			w7.Expand = false;
			w7.Fill = false;
			this.cbeReplaceWith = global::Gtk.ComboBoxEntry.NewText();
			this.cbeReplaceWith.Name = "cbeReplaceWith";
			this.hbox3.Add(this.cbeReplaceWith);
			global::Gtk.Box.BoxChild w8 = ((global::Gtk.Box.BoxChild)(this.hbox3[this.cbeReplaceWith]));
			w8.Position = 1;
			w8.Expand = false;
			w8.Fill = false;
			this.btnReplace = new global::Gtk.Button();
			this.btnReplace.CanFocus = true;
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.UseUnderline = true;
			this.btnReplace.Label = global::Mono.Unix.Catalog.GetString("_replace");
			global::Gtk.Image w9 = new global::Gtk.Image();
			w9.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-find-and-replace", global::Gtk.IconSize.Menu);
			this.btnReplace.Image = w9;
			this.hbox3.Add(this.btnReplace);
			global::Gtk.Box.BoxChild w10 = ((global::Gtk.Box.BoxChild)(this.hbox3[this.btnReplace]));
			w10.Position = 2;
			w10.Expand = false;
			w10.Fill = false;
			this.btnReplaceAll = new global::Gtk.Button();
			this.btnReplaceAll.CanFocus = true;
			this.btnReplaceAll.Name = "btnReplaceAll";
			this.btnReplaceAll.UseUnderline = true;
			this.btnReplaceAll.Label = global::Mono.Unix.Catalog.GetString("replace all");
			this.hbox3.Add(this.btnReplaceAll);
			global::Gtk.Box.BoxChild w11 = ((global::Gtk.Box.BoxChild)(this.hbox3[this.btnReplaceAll]));
			w11.Position = 3;
			w11.Expand = false;
			w11.Fill = false;
			w1.Add(this.hbox3);
			global::Gtk.Box.BoxChild w12 = ((global::Gtk.Box.BoxChild)(w1[this.hbox3]));
			w12.Position = 1;
			w12.Expand = false;
			w12.Fill = false;
			this.frame1 = new global::Gtk.Frame();
			this.frame1.Name = "frame1";
			this.frame1.ShadowType = global::Gtk.ShadowType.None;
			this.GtkAlignment2 = new global::Gtk.Alignment(0F, 0F, 1F, 1F);
			this.GtkAlignment2.Name = "GtkAlignment2";
			this.GtkAlignment2.LeftPadding = ((uint)(12));
			this.vbox2 = new global::Gtk.VBox();
			this.vbox2.Name = "vbox2";
			this.vbox2.Spacing = 6;
			this.rbSearchForward = new global::Gtk.RadioButton(global::Mono.Unix.Catalog.GetString("F_orward"));
			this.rbSearchForward.CanFocus = true;
			this.rbSearchForward.Name = "rbSearchForward";
			this.rbSearchForward.Active = true;
			this.rbSearchForward.DrawIndicator = true;
			this.rbSearchForward.UseUnderline = true;
			// The forward button starts a new radio group from an empty list and the backward
			// button joins that group below, so only one of the two can be active; forward starts
			// active.
			this.rbSearchForward.Group = new global::GLib.SList(global::System.IntPtr.Zero);
			this.vbox2.Add(this.rbSearchForward);
			global::Gtk.Box.BoxChild w13 = ((global::Gtk.Box.BoxChild)(this.vbox2[this.rbSearchForward]));
			w13.Position = 0;
			w13.Expand = false;
			w13.Fill = false;
			this.rbSearchBackward = new global::Gtk.RadioButton(global::Mono.Unix.Catalog.GetString("_Backward"));
			this.rbSearchBackward.CanFocus = true;
			this.rbSearchBackward.Name = "rbSearchBackward";
			this.rbSearchBackward.DrawIndicator = true;
			this.rbSearchBackward.UseUnderline = true;
			this.rbSearchBackward.Group = this.rbSearchForward.Group;
			this.vbox2.Add(this.rbSearchBackward);
			global::Gtk.Box.BoxChild w14 = ((global::Gtk.Box.BoxChild)(this.vbox2[this.rbSearchBackward]));
			w14.Position = 1;
			w14.Expand = false;
			w14.Fill = false;
			this.GtkAlignment2.Add(this.vbox2);
			this.frame1.Add(this.GtkAlignment2);
			this.GtkLabel5 = new global::Gtk.Label();
			this.GtkLabel5.Name = "GtkLabel5";
			this.GtkLabel5.LabelProp = global::Mono.Unix.Catalog.GetString("<b>Direction</b>");
			this.GtkLabel5.UseMarkup = true;
			this.frame1.LabelWidget = this.GtkLabel5;
			w1.Add(this.frame1);
			global::Gtk.Box.BoxChild w15 = ((global::Gtk.Box.BoxChild)(w1[this.frame1]));
			w15.Position = 2;
			w15.Expand = false;
			w15.Fill = false;
			this.frame2 = new global::Gtk.Frame();
			this.frame2.Name = "frame2";
			this.frame2.ShadowType = global::Gtk.ShadowType.None;
			this.GtkAlignment3 = new global::Gtk.Alignment(0F, 0F, 1F, 1F);
			this.GtkAlignment3.Name = "GtkAlignment3";
			this.GtkAlignment3.LeftPadding = ((uint)(12));
			this.vbox3 = new global::Gtk.VBox();
			this.vbox3.Name = "vbox3";
			this.vbox3.Spacing = 6;
			this.hbox2 = new global::Gtk.HBox();
			this.hbox2.Name = "hbox2";
			this.hbox2.Spacing = 6;
			this.cbSearchCaseSensitive = new global::Gtk.CheckButton();
			this.cbSearchCaseSensitive.CanFocus = true;
			this.cbSearchCaseSensitive.Name = "cbSearchCaseSensitive";
			this.cbSearchCaseSensitive.Label = global::Mono.Unix.Catalog.GetString("_Case sensitive");
			this.cbSearchCaseSensitive.DrawIndicator = true;
			this.cbSearchCaseSensitive.UseUnderline = true;
			this.hbox2.Add(this.cbSearchCaseSensitive);
			global::Gtk.Box.BoxChild w16 = ((global::Gtk.Box.BoxChild)(this.hbox2[this.cbSearchCaseSensitive]));
			w16.Position = 0;
			this.vbox3.Add(this.hbox2);
			global::Gtk.Box.BoxChild w17 = ((global::Gtk.Box.BoxChild)(this.vbox3[this.hbox2]));
			w17.Position = 0;
			w17.Expand = false;
			w17.Fill = false;
			this.GtkAlignment3.Add(this.vbox3);
			this.frame2.Add(this.GtkAlignment3);
			this.GtkLabel7 = new global::Gtk.Label();
			this.GtkLabel7.Name = "GtkLabel7";
			this.GtkLabel7.LabelProp = global::Mono.Unix.Catalog.GetString("<b>Search options</b>");
			this.GtkLabel7.UseMarkup = true;
			this.frame2.LabelWidget = this.GtkLabel7;
			w1.Add(this.frame2);
			global::Gtk.Box.BoxChild w18 = ((global::Gtk.Box.BoxChild)(w1[this.frame2]));
			w18.Position = 3;
			w18.Expand = false;
			w18.Fill = false;
			this.statusbar1 = new global::Gtk.Statusbar();
			this.statusbar1.Name = "statusbar1";
			this.statusbar1.Spacing = 6;
			this.statusbar1.HasResizeGrip = false;
			this.lblStatusbarText = new global::Gtk.Label();
			this.lblStatusbarText.Name = "lblStatusbarText";
			this.statusbar1.Add(this.lblStatusbarText);
			global::Gtk.Box.BoxChild w19 = ((global::Gtk.Box.BoxChild)(this.statusbar1[this.lblStatusbarText]));
			w19.Position = 2;
			w19.Expand = false;
			w19.Fill = false;
			w1.Add(this.statusbar1);
			global::Gtk.Box.BoxChild w20 = ((global::Gtk.Box.BoxChild)(w1[this.statusbar1]));
			w20.PackType = global::Gtk.PackType.End;
			w20.Position = 4;
			w20.Expand = false;
			w20.Fill = false;
			global::Gtk.HButtonBox w21 = this.ActionArea;
			w21.Name = "dialog1_ActionArea";
			w21.Spacing = 10;
			w21.BorderWidth = ((uint)(5));
			w21.LayoutStyle = global::Gtk.ButtonBoxStyle.End;
			this.btnClose = new global::Gtk.Button();
			this.btnClose.CanFocus = true;
			this.btnClose.Name = "btnClose";
			this.btnClose.UseUnderline = true;
			this.btnClose.Label = global::Mono.Unix.Catalog.GetString("_Close");
			// The Close button is registered with response id 0 and also has its own Clicked
			// handler that destroys the dialog.
			this.AddActionWidget(this.btnClose, 0);
			global::Gtk.ButtonBox.ButtonBoxChild w22 = ((global::Gtk.ButtonBox.ButtonBoxChild)(w21[this.btnClose]));
			w22.Expand = false;
			w22.Fill = false;
			if ((this.Child != null)) {
				this.Child.ShowAll();
			}
			this.DefaultWidth = 457;
			this.DefaultHeight = 300;
			// Ties each label's mnemonic to its combo, so a label with an underlined letter moves
			// focus into that combo.
			this.lblSearchFor.MnemonicWidget = this.cbeSearch;
			this.lblReplaceWith.MnemonicWidget = this.cbeReplaceWith;
			this.Show();
			this.FocusOutEvent += new global::Gtk.FocusOutEventHandler(this.focusOutEvent);
			this.FocusInEvent += new global::Gtk.FocusInEventHandler(this.focusInEvent);
			this.btnFind.Clicked += new global::System.EventHandler(this.btnFindClicked);
			this.btnReplace.Clicked += new global::System.EventHandler(this.btnReplaceClicked);
			this.btnReplaceAll.Clicked += new global::System.EventHandler(this.btnReplaceAllClicked);
			this.btnClose.Clicked += new global::System.EventHandler(this.btnCloseClicked);
		}
	}
}
