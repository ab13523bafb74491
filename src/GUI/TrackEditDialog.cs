/*
 * Runs a modal form for editing one Track. The constructor copies the track's position, ISRC,
 * artist, title, pregap, begin, end, length and four flags into widgets. Handlers then check input
 * as it is typed or when focus leaves a field, and tint bad fields orange with a tooltip that
 * explains the problem. Begin, end and length stay linked: leaving begin or end recomputes the
 * length, and leaving the length recomputes begin or end. Nothing reaches the track until OK,
 * which compares every widget with the track, records an undo step if anything differs, and then
 * copies all values over.
 */
using Gtk;
using System;
using System.Text;
using System.Text.RegularExpressions;
using AudioCuesheetEditor.FileAccess;
using System.Reflection;
using AudioCuesheetEditor.CuesheetLogic;

namespace AudioCuesheetEditor.GUI
{
	public partial class TrackEditDialog : Dialog
	{
		/// <summary>
		/// One logger shared by all instances, keyed to the declaring type that reflection finds.
		/// </summary>
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Set once in the constructor. Handlers read it for comparisons, and only buttonOkClicked
		/// writes to it.
		/// </summary>
		private Track tTrackToEdit = null;
		/// <summary>
		/// Stays false until buttonOkClicked finds a difference and is never reset, so after Cancel
		/// it reads false.
		/// </summary>
		private bool bUserEditedTrack = false;
		
		/// <summary>
		/// The null check comes after Build, so the widgets are already created and the window is
		/// already shown when the exception is thrown.
		/// </summary>
		public TrackEditDialog (Track _trackToEdit)
		{
			log.debug ("Constructor called with " + _trackToEdit);
			// Build creates the widgets and connects the handlers, so the assignments below
			// already raise Changed for the ISRC and pregap entries, and their warnings appear as
			// soon as the dialog shows.
			this.Build ();
			
			//Check if a track was given
			if (_trackToEdit == null)
			{
				throw new NotSupportedException ("TrackToEdit may not be null for this window!");
			}
			
			// Must come after Build and before the fields below, because the later handlers and
			// buttonOkClicked read it.
			tTrackToEdit = _trackToEdit;
			
			//Display given track data
			spTrackPosition.Value = tTrackToEdit.getIntPosition ();
			entTrackISRC.Text = tTrackToEdit.ISRC;
			// Runs the ISRC check directly on the loaded value, so the entry is marked even when
			// the assignment above raised no Changed event.
			entTrackISRCChanged (entTrackISRC, null);
			entTrackArtist.Text = tTrackToEdit.Artist;
			entTrackTitle.Text = tTrackToEdit.Title;
			entTrackPregap.Text = tTrackToEdit.Pregap.ToString ();
			entTrackBegin.Text = tTrackToEdit.getBegin ();
			entTrackEnd.Text = tTrackToEdit.getEnd ();
			entTrackLength.Text = tTrackToEdit.getLength ();
			cbTrackFlag4CH.Active = tTrackToEdit.Flag4CH;
			cbTrackFlagDCP.Active = tTrackToEdit.FlagDCP;
			cbTrackFlagPRE.Active = tTrackToEdit.FlagPRE;
			cbTrackFlagSCMS.Active = tTrackToEdit.FlagSCMS;
		}
		
		/// <summary>
		/// The caller reads this after the dialog closes to learn whether the track changed. Only
		/// the OK path can make it true.
		/// </summary>
		public bool UserEditedTrack
		{
			get { return bUserEditedTrack; }
		}
		
		
		/// <summary>
		/// Cancel destroys the dialog and leaves the track untouched, whereas OK only hides it.
		/// </summary>
		protected void buttonCancelClicked (object sender, EventArgs e)
		{
			Destroy ();
		}
		
		
		/// <summary>
		/// TimeSpan.TryParse accepts forms such as 00:01:30, and a bare number such as 5 is read as
		/// five days. Begin is marked only when it parses, end parses too, and begin is later than
		/// end. A missing or unparseable end never marks it. Only begin's marking changes here, not
		/// end's.
		/// </summary>
		protected void entTrackBeginFocusOut (object sender, FocusOutEventArgs args)
		{
			TimeSpan tsTrackTimeIn = TimeSpan.Zero;
			Gdk.Color orange = new Gdk.Color ();
			if (!Gdk.Color.Parse ("Orange", ref orange))
			{
				log.warning ("Parsing of color failed!");
			}
			
			//Check is user input for begin is valid
			if (TimeSpan.TryParse (((Entry)sender).Text, out tsTrackTimeIn))
			{
				//Check if begin is lower than the entered end
				TimeSpan tsTrackTimeInEnd = TimeSpan.Zero;
				// Equal begin and end pass this test, which gives a length of 00:00:00.
				if (TimeSpan.TryParse (entTrackEnd.Text, out tsTrackTimeInEnd) && tsTrackTimeIn > tsTrackTimeInEnd)
				{
					entTrackBegin.ModifyBase (StateType.Normal, orange);
					entTrackBegin.TooltipText = Mono.Unix.Catalog.GetString ("Invalid start or end! Please enter a valid start less than end.");
				}
				else
				{
					// Clearing here also removes an earlier "format not recognized" mark from this
					// entry.
					entTrackBegin.ModifyBase (StateType.Normal);
					entTrackBegin.TooltipText = null;
				}
				
				//Calculate and display Length
				CalculateLengthAndDisplay ();
			}
			else
			{
				((Entry)sender).ModifyBase (StateType.Normal, orange);
				((Entry)sender).TooltipText = Mono.Unix.Catalog.GetString ("Input format not recognized! Please enter a valid time format.");
			}
		}
		
		
		/// <summary>
		/// Mirrors entTrackBeginFocusOut for the end entry. End is marked only when both entries
		/// parse and end is earlier than begin; the length is then recomputed.
		/// </summary>
		protected void entTrackEndFocusOut (object sender, FocusOutEventArgs args)
		{
			TimeSpan tsTrackTimeIn = TimeSpan.Zero;
			Gdk.Color orange = new Gdk.Color ();
			if (!Gdk.Color.Parse ("Orange", ref orange))
			{
				log.warning ("Parsing of color failed!");
			}
			
			//Check is user input for end is valid
			if (TimeSpan.TryParse (((Entry)sender).Text, out tsTrackTimeIn))
			{
				//Check if end is higher than the entered begin
				TimeSpan tsTrackTimeInBegin = TimeSpan.Zero;
				if (TimeSpan.TryParse (entTrackBegin.Text, out tsTrackTimeInBegin) && tsTrackTimeIn < tsTrackTimeInBegin)
				{
					entTrackEnd.ModifyBase (StateType.Normal, orange);
					entTrackEnd.TooltipText = Mono.Unix.Catalog.GetString ("Invalid start or end! Please enter a valid start less than end.");
				}
				else
				{
					entTrackEnd.ModifyBase (StateType.Normal);
					entTrackEnd.TooltipText = null;
				}
				
				//Calculate and display Length
				CalculateLengthAndDisplay ();
			}
			else
			{
				((Entry)sender).ModifyBase (StateType.Normal, orange);
				((Entry)sender).TooltipText = Mono.Unix.Catalog.GetString ("Input format not recognized! Please enter a valid time format.");
			}
		}
		
		
		/// <summary>
		/// Wired to FocusOutEvent; the EventArgs parameter accepts the FocusOutEventArgs it
		/// receives. An edited length is turned into a new begin or end, but only when both entries
		/// already parse.
		/// </summary>
		protected void entTrackLengthFocusOut (object sender, EventArgs e)
		{
			TimeSpan tsTrackTimeIn = TimeSpan.Zero;
			TimeSpan tsTrackTimeInBegin = TimeSpan.Zero;
			TimeSpan tsTrackTimeInEnd = TimeSpan.Zero;
			
			Gdk.Color orange = new Gdk.Color ();
			if (!Gdk.Color.Parse ("Orange", ref orange))
			{
				log.warning ("Parsing of color failed!");
			}
			
			//Check is user input for Length is valid
			if (TimeSpan.TryParse (((Entry)sender).Text, out tsTrackTimeIn))
			{
				// A negative length is marked and leaves begin and end untouched. Zero is
				// accepted.
				if (tsTrackTimeIn < TimeSpan.Zero)
				{
					((Entry)sender).ModifyBase (StateType.Normal, orange);
					((Entry)sender).TooltipText = Mono.Unix.Catalog.GetString ("Invalid length! Please enter a valid length greater than 00:00:00.");
				}
				else
				{
					((Entry)sender).ModifyBase ( StateType.Normal);
					((Entry)sender).TooltipText = null;
					
					//Update 'Begin' and 'End' time
					//Calculate new Begin or End depending on which value already exists
					if (TimeSpan.TryParse (entTrackBegin.Text, out tsTrackTimeInBegin) && TimeSpan.TryParse (entTrackEnd.Text, out tsTrackTimeInEnd))
					{
						// The value that moves depends on the track's stored begin and end, not on
						// the entries. If the stored begin is zero or less, end becomes begin plus
						// length; for example, begin 00:01:00 with length 00:03:00 gives end
						// 00:04:00.
						if (tTrackToEdit.getTsBegin () <= TimeSpan.Zero)
						{
							tsTrackTimeInEnd = tsTrackTimeInBegin + tsTrackTimeIn;
							entTrackEnd.Text = tsTrackTimeInEnd.ToString ();
						}
						else
						{
							// With a stored begin but no stored end, end is again derived from
							// begin.
							if (tTrackToEdit.getTsEnd () <= TimeSpan.Zero)
							{
								tsTrackTimeInEnd = tsTrackTimeInBegin + tsTrackTimeIn;
								entTrackEnd.Text = tsTrackTimeInEnd.ToString ();
							}
							else
							{
								// With both stored, begin moves instead: end 00:04:00 minus length
								// 00:02:00 gives begin 00:02:00. A length larger than end yields a
								// negative begin.
								tsTrackTimeInBegin = tsTrackTimeInEnd - tsTrackTimeIn;
							}
							// Runs in both inner cases. When end was derived, this rewrites begin
							// in TimeSpan's standard form, so "1:30" becomes 01:30:00.
							entTrackBegin.Text = tsTrackTimeInBegin.ToString ();
						}
					}
					
					//Remove warning colors from begin and end if times are correct now
					if (TimeSpan.TryParse (entTrackBegin.Text, out tsTrackTimeInBegin))
					{
						// Marks are cleared only for non-negative values, so a negative begin
						// keeps any earlier mark.
						if (tsTrackTimeInBegin >= TimeSpan.Zero)
						{
							entTrackBegin.ModifyBase (StateType.Normal);
							entTrackBegin.TooltipText = null;
						}
					}
					if (TimeSpan.TryParse (entTrackEnd.Text, out tsTrackTimeInEnd))
					{
						if (tsTrackTimeInEnd >= TimeSpan.Zero)
						{
							entTrackEnd.ModifyBase (StateType.Normal);
							entTrackEnd.TooltipText = null;
						}
					}
				}
			}
			else
			{
				((Entry)sender).ModifyBase (StateType.Normal, orange);
				((Entry)sender).TooltipText = Mono.Unix.Catalog.GetString ("Input format not recognized! Please enter a valid time format.");
			}
		}
		
		
		/// <summary>
		/// Compares each widget with the track to decide UserEditedTrack, then writes every field
		/// back whether or not anything changed.
		/// </summary>
		protected void buttonOkClicked (object sender, EventArgs e)
		{
			TimeSpan tsPregap  = TimeSpan.Zero;
			
			//Check if user edited a value and write to track
			
			if (tTrackToEdit.getIntPosition () != spTrackPosition.ValueAsInt)
			{
				bUserEditedTrack = true;
			}
			if (tTrackToEdit.Artist !=  entTrackArtist.Text)
			{
				bUserEditedTrack = true;
			}
			if (tTrackToEdit.Title !=  entTrackTitle.Text)
			{
				bUserEditedTrack = true;
			}
			
			// An empty pregap fails to parse and leaves tsPregap at zero, so it is saved as zero.
			// Non-empty text that does not parse keeps the track's current pregap, which matches
			// the warning in entTrackPregapChanged.
			if (!TimeSpan.TryParse (entTrackPregap.Text, out tsPregap) && entTrackPregap.Text.Trim () != "")
			{
				tsPregap = tTrackToEdit.Pregap;
			}
			if (tTrackToEdit.Pregap != tsPregap)
			{
				bUserEditedTrack = true;
			}
			
			// Begin and end are compared as text, so retyping the same time in another form, such
			// as 0:01:00 for 00:01:00, counts as an edit.
			if (tTrackToEdit.getBegin () !=  entTrackBegin.Text)
			{
				bUserEditedTrack = true;
			}
			
			if (tTrackToEdit.getEnd () != entTrackEnd.Text)
			{
				bUserEditedTrack = true;
			}
			
			if (tTrackToEdit.ISRC !=  entTrackISRC.Text)
			{
				bUserEditedTrack = true;
			}
			
			if (tTrackToEdit.Flag4CH != cbTrackFlag4CH.Active)
			{
				bUserEditedTrack = true;
			}
			if (tTrackToEdit.FlagDCP != cbTrackFlagDCP.Active)
			{
				bUserEditedTrack = true;
			}
			if (tTrackToEdit.FlagPRE != cbTrackFlagPRE.Active)
			{
				bUserEditedTrack = true;
			}
			if (tTrackToEdit.FlagSCMS != cbTrackFlagSCMS.Active)
			{
				bUserEditedTrack = true;
			}
			
			//Record undo step if user edited
			if (UserEditedTrack)
			{
				// Called before the assignments below, so the undo manager receives the track
				// while it still holds its old values.
				UndoManager.getInstance ().traceEdit (tTrackToEdit);
			}
			
			//Save Values to current Track in Edit Track Dialog
			tTrackToEdit.Flag4CH = cbTrackFlag4CH.Active;
			tTrackToEdit.FlagDCP = cbTrackFlagDCP.Active;
			tTrackToEdit.FlagPRE = cbTrackFlagPRE.Active;
			tTrackToEdit.FlagSCMS = cbTrackFlagSCMS.Active;
			// The spin button shows no decimals, so its value prints as a whole number that
			// int.Parse accepts, for example 3.
			tTrackToEdit.setIntPosition (int.Parse (spTrackPosition.Value.ToString ()));
			tTrackToEdit.Artist = entTrackArtist.Text;
			tTrackToEdit.Title = entTrackTitle.Text;
			tTrackToEdit.Pregap = tsPregap;
			// Begin and end are passed as the raw entry text, not as parsed TimeSpan values.
			tTrackToEdit.setStrBegin (entTrackBegin.Text);
			tTrackToEdit.setStrEnd (entTrackEnd.Text);
			tTrackToEdit.ISRC = entTrackISRC.Text;
			
			// Hiding rather than destroying keeps the dialog object alive so the caller can read
			// UserEditedTrack.
			Hide ();
		}
		
		
		/// <summary>
		/// Enter in the position spin button or in any entry below emits Clicked on OK, which runs
		/// buttonOkClicked with the current widget values.
		/// </summary>
		protected void spTrackPositionActivated (object sender, EventArgs e)
		{
			buttonOk.Click ();
		}
		
		protected void entTrackArtistActivated (object sender, EventArgs e)
		{
			buttonOk.Click ();
		}
		
		protected void entTrackTitleActivated (object sender, EventArgs e)
		{
			buttonOk.Click ();
		}
		
		protected void entTrackPregapActivated(object sender, EventArgs e)
		{
			buttonOk.Click ();
		}
		
		protected void entTrackBeginActivated (object sender, EventArgs e)
		{
			buttonOk.Click ();
		}
		
		protected void entTrackEndActivated (object sender, EventArgs e)
		{
			buttonOk.Click ();
		}
		
		protected void entTrackLengthActivated(object sender, EventArgs e)
		{
			buttonOk.Click ();
		}
		
		/// <summary>
		/// When both entries parse, fills the length with end minus begin; for example, 00:04:00
		/// minus 00:01:30 gives 00:02:30. If either fails to parse, the length entry keeps its text
		/// and marking.
		/// </summary>
		private void CalculateLengthAndDisplay ()
		{
			TimeSpan tsTrackTimeInBegin = TimeSpan.Zero;
			TimeSpan tsTrackTimeInEnd = TimeSpan.Zero;
			
			if (TimeSpan.TryParse (entTrackBegin.Text, out tsTrackTimeInBegin) && TimeSpan.TryParse (entTrackEnd.Text, out tsTrackTimeInEnd))
			{
				entTrackLength.Text = (tsTrackTimeInEnd - tsTrackTimeInBegin).ToString();
				// A negative result, such as -00:01:00, is still displayed. It is tinted only if
				// the color parse succeeded.
				if ((tsTrackTimeInEnd - tsTrackTimeInBegin) < TimeSpan.Zero)
				{
					Gdk.Color orange = new Gdk.Color ();
					if (Gdk.Color.Parse ("Orange", ref orange))
					{
						entTrackLength.ModifyBase (StateType.Normal, orange);
						entTrackLength.TooltipText = Mono.Unix.Catalog.GetString ("Invalid length! Please enter a valid length greater than 00:00:00.");
					}
				}
				else
				{
					entTrackLength.ModifyBase (StateType.Normal);
					entTrackLength.TooltipText = null;
				}
			}
			
		}
		
		
		/// <summary>
		/// Limits the ISRC entry to at most 12 characters in this pattern: two letters, then three
		/// letters or digits, then seven digits. The entry stays marked while it is not exactly 12
		/// characters long.
		/// </summary>
		protected void entTrackISRCChanged (object sender, EventArgs e)
		{
			// Setting Text below raises Changed again. Detaching first keeps this handler from
			// re-entering itself.
			entTrackISRC.Changed -= new System.EventHandler (entTrackISRCChanged);
			
			// Cuts typed or pasted text to 12 characters before the per-character check.
			if (((Entry)sender).Text.Length > 12)
			{
				((Entry)sender).Text = ((Entry)sender).Text.Substring (0,12);
			}
			
			string strInput = ((Entry)sender).Text;
			// Cuts the text before the first character that breaks the pattern. For example,
			// "DEAB1X2345678" is first cut to "DEAB1X234567"; at index 5, 'X' is not a digit,
			// which leaves "DEAB1".
			for (int i = 0; i < strInput.Length; i++)
			{
				//Check if Letter
				if (i < 2)
				{
					// Each test is given exactly one character, so the pattern checks only the
					// character class at index i.
					if (!Regex.IsMatch (strInput.Substring (i,1), "[A-Za-z]{1}"))
					{
						((Entry)sender).Text = strInput.Substring (0,i);
						break;
					}
				}
				
				//Check if digit, the registrant code may hold letters too
				if (i >= 2)
				{
					// Indexes 2 to 4 allow letters or digits; from index 5 on, only digits are
					// allowed.
					if (!Regex.IsMatch (strInput.Substring (i,1), i < 5 ? "[A-Za-z0-9]{1}" : "[0-9]{1}"))
					{
						((Entry)sender).Text = strInput.Substring (0,i);
						break;
					}
				}
			}
			
			
			//Check if in Format
			if (((Entry)sender).Text.Length != 12)
			{
				// The warning covers both short input and input that the loop above cut short.
				Gdk.Color orange = new Gdk.Color ();
				if (!Gdk.Color.Parse ("Orange", ref orange))
				{
					log.warning ("Parsing of color failed!");
				}
				((Entry)sender).ModifyBase (StateType.Normal, orange);
				((Entry)sender).TooltipText = Mono.Unix.Catalog.GetString ("isrc code is not in correct format! The format should be 2 letter country code, 3 letters or digits label code, 2 digits and 5 digits running order.");
			}
			else
			{
				((Entry)sender).ModifyBase (StateType.Normal);
				((Entry)sender).TooltipText = null;
			}
			
			// Reattached on every path, because nothing between the detach and this line returns
			// early.
			entTrackISRC.Changed += new System.EventHandler (entTrackISRCChanged);
		}
		
		
		//Checks given pregap
		protected void entTrackPregapChanged (object sender, EventArgs e)
		{
			// Runs on every keystroke. Empty, unparseable and negative values each get their own
			// tooltip, and only a parseable value of zero or more clears the mark.
			log.debug ("entTrackPregapChanged");
			
			Gdk.Color orange = new Gdk.Color ();
			if (!Gdk.Color.Parse ("Orange", ref orange))
			{
				log.warning ("Parsing of color failed!");
			}
			
			//Check if value is empty
			if (((Entry)sender).Text == null || ((Entry)sender).Text.Trim () == "")
			{
				((Entry)sender).ModifyBase (StateType.Normal, orange);
				((Entry)sender).TooltipText = Mono.Unix.Catalog.GetString ("Warning! No pregap defined.");
			}
			else
			{
				TimeSpan tsTrackTimeIn = TimeSpan.Zero;
				if (TimeSpan.TryParse (((Entry)sender).Text, out tsTrackTimeIn))
				{
					//Check if pregap is >= 0
					if (tsTrackTimeIn >= TimeSpan.Zero)
					{
						((Entry)sender).ModifyBase (StateType.Normal);
						((Entry)sender).TooltipText = null;
					}
					else
					{
						((Entry)sender).ModifyBase (StateType.Normal, orange);
						((Entry)sender).TooltipText = Mono.Unix.Catalog.GetString ("Warning! Pregap must be equal or more than zero!");
					}
				}
				else
				{
					((Entry)sender).ModifyBase (StateType.Normal, orange);
					((Entry)sender).TooltipText = Mono.Unix.Catalog.GetString ("Warning! Pregap format not recognized, the value will not be saved! (Format is hh:mm:ss)");
				}
			}
			
		}
	}
}
