/*
 * Drives the main window's search, replace and undo as the user would. A helper fills the cuesheet
 * with titled tracks and loads them into the window. The tests then follow the selection through
 * findNextResult, count what ReplaceAll changes and step undo and redo through the menu actions.
 * Undo is expected to cover edits made through the CD entries, through a traced track and through
 * the audio file entry.
 */
using System;
using Xunit;

using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.GUI;

namespace AudioCuesheetEditor.Tests
{
	[Collection("Program")]
	public class SearchUndoTests
	{
		/// <summary>
		/// Every track gets the artist "Artist", which the undo test later expects back;
		/// readCuesheetObject loads the added tracks into the window that search and selection work
		/// on.
		/// </summary>
		private static MainWindow startWithTracks(params string[] _arrStrTitles)
		{
			Program objProgram = ProgramFixture.start();
			foreach (string strTitle in _arrStrTitles)
			{
				Track tTrack = new Track(objProgram.getObjCuesheet());
				tTrack.Artist = "Artist";
				tTrack.Title = strTitle;
				objProgram.getObjCuesheet().addTrack(tTrack);
			}
			objProgram.getObjMainWindow().readCuesheetObject();
			return objProgram.getObjMainWindow();
		}

		private static string selectedTitle(MainWindow _mwMain)
		{
			// Null when nothing is selected, so assertions compare against null instead of
			// throwing.
			return _mwMain.getSelectedTrack() == null ? null : _mwMain.getSelectedTrack().Title;
		}

		[Fact]
		public void FindAndReplaceWorkOnTheTracksFromTheSelectedOne()
		{
			MainWindow mwMain = startWithTracks("Love me", "Nothing", "Endless LOVE", "love again");
			string strStatus = null;
			ProgramFixture.widget<Gtk.Statusbar>(mwMain, "statusbar1").TextPushed += delegate(object o, Gtk.TextPushedArgs args) { strStatus = args.Text; };
			// From no selection, the call with both trailing flags true selects the last match,
			// "love again". With both false, each call steps back one match regardless of case. At
			// the first match, the selection stays put and the status bar reports that nothing
			// more was found.
			mwMain.findNextResult("love", null, true, true);
			Assert.Equal("love again", selectedTitle(mwMain));
			mwMain.findNextResult("love", null, false, false);
			Assert.Equal("Endless LOVE", selectedTitle(mwMain));
			mwMain.findNextResult("love", null, false, false);
			Assert.Equal("Love me", selectedTitle(mwMain));
			mwMain.findNextResult("love", null, false, false);
			Assert.Equal("Love me", selectedTitle(mwMain));
			Assert.Equal("No more results found.", strStatus);

			// each Replace takes the next occurrence, never the text that it put in, then nothing is found
			Cuesheet objCuesheet = mwMain.getObjProgram().getObjCuesheet();
			// Replace works forward from the selection and skips "Nothing"; the fourth call finds
			// no further match, so the selection stays on "LOVE! again".
			string[] arrStrExpected = { "LOVE! me", "Endless LOVE!", "LOVE! again", "LOVE! again" };
			foreach (string strExpected in arrStrExpected)
			{
				mwMain.findNextResult("love", "LOVE!", false, true);
				Assert.Equal(strExpected, selectedTitle(mwMain));
			}
			Assert.Equal("No more results found.", strStatus);
			Assert.Equal("LOVE! me", objCuesheet.getTrackAtPosition(1).Title);
			Assert.Equal("Endless LOVE!", objCuesheet.getTrackAtPosition(3).Title);

			// Three titles hold "LOVE!", so three replacements are counted.
			Assert.Equal(3, mwMain.ReplaceAll("LOVE!", "Peace", false));
			Assert.Equal("Endless Peace", objCuesheet.getTrackAtPosition(3).Title);
			Assert.Equal("Peace again", objCuesheet.getTrackAtPosition(4).Title);
			// After the replacements no title holds "love" in any case, so this call changes
			// nothing and returns 0.
			Assert.Equal(0, mwMain.ReplaceAll("love", "x", true));

			// After two undos the ReplaceAll changes are gone, and one redo brings them back.
			ProgramFixture.activate("UndoAction");
			ProgramFixture.activate("UndoAction");
			Assert.Equal("LOVE! again", objCuesheet.getTrackAtPosition(4).Title);
			Assert.Equal("Endless LOVE!", objCuesheet.getTrackAtPosition(3).Title);
			ProgramFixture.activate("RedoAction");
			Assert.Equal("Endless Peace", objCuesheet.getTrackAtPosition(3).Title);
		}

		[Fact]
		public void UndoAndRedoOfACDDataEditAndOfATrackEdit()
		{
			MainWindow mwMain = startWithTracks("Song");
			Cuesheet objCuesheet = mwMain.getObjProgram().getObjCuesheet();
			Gtk.Entry entCDTitle = ProgramFixture.widget<Gtk.Entry>(mwMain, "entCDTitle");
			entCDTitle.Text = "Album";
			// Setting the entry's text alone updates the cuesheet, so no separate commit step is
			// needed.
			Assert.Equal("Album", objCuesheet.getStrCDTitle());
			ProgramFixture.activate("UndoAction");
			Assert.Equal("", objCuesheet.getStrCDTitle());
			Assert.Equal("", entCDTitle.Text);
			// Undoing the title must leave the audio file as it was, never set.
			Assert.Null(objCuesheet.Audiofile);
			ProgramFixture.activate("RedoAction");
			Assert.Equal("Album", objCuesheet.getStrCDTitle());
			Assert.Equal("Album", entCDTitle.Text);

			Track tTrack = objCuesheet.getTrackAtPosition(1);
			// Track fields set directly bypass the window, so the track is registered with
			// traceEdit first; the artist and end then undo and redo together in one step.
			UndoManager.getInstance().traceEdit(tTrack);
			tTrack.Artist = "Edited";
			tTrack.setTsEnd(TimeSpan.FromMinutes(4));
			ProgramFixture.activate("UndoAction");
			Assert.Equal("Artist", tTrack.Artist);
			Assert.Equal(TimeSpan.Zero, tTrack.getTsEnd());
			ProgramFixture.activate("RedoAction");
			Assert.Equal("Edited", tTrack.Artist);
			Assert.Equal(TimeSpan.FromMinutes(4), tTrack.getTsEnd());

			// the audio file goes and comes back with undo and redo
			string strWav = ProgramFixture.writeWav("undo.wav", 1);
			// Setting the path entry sets the cuesheet's Audiofile; undo removes it and redo
			// restores it with the same path.
			ProgramFixture.widget<Gtk.Entry>(mwMain, "entAudiofile").Text = strWav;
			ProgramFixture.activate("UndoAction");
			Assert.Null(objCuesheet.Audiofile);
			ProgramFixture.activate("RedoAction");
			Assert.Equal(strWav, objCuesheet.Audiofile.FilePath);
		}
	}
}
