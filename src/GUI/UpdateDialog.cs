/*
 * Shows a message dialog with a read-only, scrollable changelog below the message. The constructor
 * hands the message format and its arguments to the base MessageDialog. Build then adds a label, a
 * text view inside a scrolled window and a download button to the dialog, and the constructor
 * fills the text view and sets the window title. The download button is built and registered as a
 * response but left hidden.
 */
using System;
using AudioCuesheetEditor.FileAccess;
using AudioCuesheetEditor.CuesheetLogic;
using Gtk;
using Mono.Unix;
using Stetic;
using Mono.Unix.Native;
using Gdk;
using SFML.Audio;

using AudioCuesheetEditor;
using AudioCuesheetEditor.Update;

namespace AudioCuesheetEditor.GUI
{
	public class UpdateDialog : Gtk.MessageDialog
	{
        #region logging support
        private static Logfile log = Logfile.getLogfile(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        private Gtk.HBox hbox1;
        private Gtk.Label lblChangelog;
        private Gtk.ScrolledWindow GtkScrolledWindow;
        private Gtk.TextView tvChangeLog;
        private Gtk.Button btnDownload;

        public UpdateDialog(Gtk.Window parent_window, 
            Gtk.DialogFlags flags, 
            Gtk.MessageType type, 
            Gtk.ButtonsType bt, 
            string format, 
            string title, 
            string changelog, 
            params object[] args)
            : base(parent_window, flags, type, bt, format, args)
        {
            log.debug("UpdateDialog called with " + parent_window + ", "
                + flags + ", "
                + type + ", "
                + bt + ", "
                + format + ", "
                + title + ", "
                + changelog + ", "
                + args);

            // Must come before the next line, because Build is what creates tvChangeLog.
            this.Build();
            this.tvChangeLog.Buffer.Text = changelog;
            this.Title = title;
        }

        protected virtual void Build()
        {
            Stetic.Gui.Initialize(this);
            // Widget AudioCuesheetEditor.GUI.UpdateDialog
            this.Name = "AudioCuesheetEditor.GUI.UpdateDialog";
            this.WindowPosition = Gtk.WindowPosition.CenterOnParent;
            // Internal child AudioCuesheetEditor.GUI.UpdateDialog.VBox
            Gtk.VBox w1 = this.VBox;
            w1.Name = "dialog1_VBox";
            w1.BorderWidth = ((uint)(2));
            // Container child dialog1_VBox.Gtk.Box+BoxChild
            this.hbox1 = new Gtk.HBox();
            this.hbox1.Name = "hbox1";
            this.hbox1.Spacing = 6;
            // Container child hbox1.Gtk.Box+BoxChild
            this.lblChangelog = new Gtk.Label();
            this.lblChangelog.Name = "lblChangelog";
            // The label text goes through Mono.Unix.Catalog.GetString, so it can be shown
            // translated.
            this.lblChangelog.LabelProp = Mono.Unix.Catalog.GetString("Changelog:");
            this.hbox1.Add(this.lblChangelog);
            Gtk.Box.BoxChild w2 = ((Gtk.Box.BoxChild)(this.hbox1[this.lblChangelog]));
            w2.Position = 0;
            w2.Expand = false;
            w2.Fill = false;
            w1.Add(this.hbox1);
            // The label row neither expands nor fills, so extra height goes to the changelog area
            // added below it at position 1.
            Gtk.Box.BoxChild w3 = ((Gtk.Box.BoxChild)(w1[this.hbox1]));
            w3.Position = 0;
            w3.Expand = false;
            w3.Fill = false;
            // Container child dialog1_VBox.Gtk.Box+BoxChild
            this.GtkScrolledWindow = new Gtk.ScrolledWindow();
            this.GtkScrolledWindow.Name = "GtkScrolledWindow";
            this.GtkScrolledWindow.ShadowType = Gtk.ShadowType.In;
            // Container child GtkScrolledWindow.Gtk.Container+ContainerChild
            this.tvChangeLog = new Gtk.TextView();
            // Requests 700 by 500 pixels for the text. The dialog's default size of 723 by 580,
            // set at the end, is 23 pixels wider and 80 taller, which is what the border, label
            // row and buttons share.
            this.tvChangeLog.WidthRequest = 700;
            this.tvChangeLog.HeightRequest = 500;
            this.tvChangeLog.CanFocus = true;
            this.tvChangeLog.Name = "tvChangeLog";
            // Not editable and without a visible cursor, so the changelog can be read and scrolled
            // but not changed.
            this.tvChangeLog.Editable = false;
            this.tvChangeLog.CursorVisible = false;
            this.GtkScrolledWindow.Add(this.tvChangeLog);
            w1.Add(this.GtkScrolledWindow);
            Gtk.Box.BoxChild w5 = ((Gtk.Box.BoxChild)(w1[this.GtkScrolledWindow]));
            w5.Position = 1;
            // Internal child AudioCuesheetEditor.GUI.UpdateDialog.ActionArea
            Gtk.HButtonBox w7 = this.ActionArea;
            w7.Name = "__gtksharp_98_Stetic_TopLevelDialog_ActionArea";
            // Container child __gtksharp_98_Stetic_TopLevelDialog_ActionArea.Gtk.ButtonBox+ButtonBoxChild
            this.btnDownload = new Gtk.Button();
            this.btnDownload.CanFocus = true;
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.UseUnderline = true;
            this.btnDownload.Label = "GtkButton";
            // Registered with response id 0, so clicking it makes the dialog emit that response.
            this.AddActionWidget(this.btnDownload, 0);
            Gtk.ButtonBox.ButtonBoxChild w8 = ((Gtk.ButtonBox.ButtonBoxChild)(w7[this.btnDownload]));
            w8.Expand = false;
            w8.Fill = false;
            // ShowAll makes every widget built above visible, including the download button.
            if ((this.Child != null))
            {
                this.Child.ShowAll();
            }
            this.DefaultWidth = 723;
            this.DefaultHeight = 580;
            // Must follow ShowAll, which would otherwise show the button again; it stays built but
            // out of view.
            this.btnDownload.Hide();
            this.Show();
        }
    }
}
