/*
 * Shows a fixed-width modal utility window holding a single progress bar, which callers update
 * through setProgress with a percentage and a caption. The constructor runs Build first, so the
 * window is already shown and its delete handler wired before the caller's title and exit question
 * are stored. A close request then asks that question and lets the window close only on a Yes
 * answer.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

using Gtk;
using Gdk;
using GLib;
using System.Timers;
using Key=Gdk.Key;
using AudioCuesheetEditor.FileAccess;
using Mono.Unix;
using System.Diagnostics;
using ProcessStartInfo=System.Diagnostics.ProcessStartInfo;
using Process=System.Diagnostics.Process;
using AudioCuesheetEditor.GUI;

using Stetic;

namespace AudioCuesheetEditor.GUI {
	public class ProgressDialog : Gtk.Window {

		private static Logfile log = Logfile.getLogfile(System.Reflection.MethodBase.GetCurrentMethod().
			DeclaringType);
		
		private global::Gtk.VBox vbox2;
		private global::Gtk.ProgressBar progressbar;
		
		/// <summary>
		/// Text of the Yes/No question shown when the user tries to close the window; set once by
		/// the constructor.
		/// </summary>
		private string reallyExitQuestion = null;
		
		public ProgressDialog(string _title, string _reallyExitQuestion) : 
				base(Gtk.WindowType.Toplevel) {
			this.Build();
			this.Title = _title;
			this.reallyExitQuestion = _reallyExitQuestion;
		}
		
		public void setProgress(int percentage, String text) {
			log.debug("setProgress called with " + percentage + ", " + text);
			// Dividing by 100.0 keeps the division floating point, so 50 gives a fraction of 0.5;
			// an integer divisor would yield 0 for every value below 100.
			this.progressbar.Fraction = percentage / 100.0;
			this.progressbar.Text = text;
		}
		
		protected void OnDeleteEvent(object sender, DeleteEventArgs a) {
			log.debug("OnDeleteEvent called");
			bool _showConfirmationDialog = true;
			if (_showConfirmationDialog) {
				MessageDialog md = new MessageDialog(this, 
				                                     DialogFlags.Modal, MessageType.Question, 
				                                     ButtonsType.YesNo, reallyExitQuestion);
				int response = md.Run ();
				if (response != (int)ResponseType.Yes){
					_showConfirmationDialog = false;
				}
				md.Destroy();
			}
			// Setting RetVal to true marks the delete event as handled, which keeps GTK from
			// closing the window; this happens for any answer but Yes, including dismissing the
			// question box itself.
			if(!_showConfirmationDialog){
				a.RetVal = true;
			}		
		}
		
		protected virtual void Build() {
			global::Stetic.Gui.Initialize(this);
			this.WidthRequest = 400;
			this.Name = "AudioCuesheetEditor.GUI.ProgressDialog";
			this.Title = "ProgressDialog";
			this.TypeHint = global::Gdk.WindowTypeHint.Utility;
			this.WindowPosition = global::Gtk.WindowPosition.Center;
			this.Modal = true;
			this.Resizable = false;
			this.AllowGrow = false;
			this.Gravity = global::Gdk.Gravity.Center;
			this.vbox2 = new global::Gtk.VBox();
			this.vbox2.Name = "vbox2";
			this.vbox2.Spacing = 6;
			this.progressbar = new global::Gtk.ProgressBar();
			this.progressbar.Name = "progressbar";
			this.progressbar.Text = "";
			this.vbox2.Add(this.progressbar);
			global::Gtk.Box.BoxChild w1 = ((global::Gtk.Box.BoxChild)(this.vbox2[this.progressbar]));
			w1.Position = 0;
			w1.Expand = false;
			w1.Fill = false;
			this.Add(this.vbox2);
			if ((this.Child != null)) {
				this.Child.ShowAll();
			}
			this.DefaultWidth = 400;
			this.DefaultHeight = 63;
			this.Show();
			this.DeleteEvent += new global::Gtk.DeleteEventHandler(this.OnDeleteEvent);
		}
	}
}
