/*
 * Covers importing track lists from text. analyseInputScheme parses a scheme of %placeholders%,
 * analyseFile reads each line against it, and a Cuesheet built from the TextInputfile turns the
 * lines into tracks. The tests go through the import window, every placeholder, lengths turned
 * into begins and ends, rereading in another encoding, and pasting tracks from the clipboard.
 * Several tests start the program for its options, such as automaticallyCalculateTimes, which the
 * later Cuesheet reads.
 */
using System;
using System.IO;
using System.Text;
using Gtk;
using Xunit;

using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.FileAccess;
using AudioCuesheetEditor.GUI;

namespace AudioCuesheetEditor.Tests
{
	[Collection("Program")]
	public class TextImportTests
	{
		/// <summary>
		/// The file is written first because the constructor only gets its path, and the scheme is
		/// analysed before the file because each line is matched against it.
		/// </summary>
		private static TextInputfile analyse(string _strName, string _strText, string _strScheme)
		{
			File.WriteAllText(ProgramFixture.tempFile(_strName), _strText);
			TextInputfile tiInput = new TextInputfile(ProgramFixture.tempFile(_strName));
			tiInput.analyseInputScheme(_strScheme);
			tiInput.analyseFile();
			return tiInput;
		}

		[Fact]
		public void ImportedTextFileBecomesTheTracksOfTheProgramsCuesheet()
		{
			Program objProgram = ProgramFixture.start();
			string strPath = ProgramFixture.tempFile("tracklist.txt");
			File.WriteAllText(strPath, "Artist 1 - Title 1\t00:03:00\nArtist 2 - Title 2\t00:05:30\nArtist 3 - Title 3\t00:09:00\n");
			// the user chooses the file in the import window and presses OK
			GLib.Timeout.Add(50, delegate {
				foreach (Window wWindow in Window.ListToplevels())
				{
					TextImportWindow tiwImport = wWindow as TextImportWindow;
					if (tiwImport != null && tiwImport.Visible)
					{
						tiwImport.setTextFilePath(strPath);
						tiwImport.Respond(ResponseType.Ok);
						return false;
					}
				}
				return true;
			});
			ProgramFixture.activate("ImportTextfileAction");
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			Assert.Equal(3, objCuesheet.getTrackCount());
			Track t2 = objCuesheet.getTrackAtPosition(2);
			Assert.Equal("Artist 2", t2.Artist);
			Assert.Equal("Title 2", t2.Title);
			// Each line gives only an end, so track 2 begins at track 1's end of 3:00.
			Assert.Equal(TimeSpan.FromMinutes(3), t2.getTsBegin());
			Assert.Equal(TimeSpan.FromMinutes(5.5), t2.getTsEnd());
			// An import is expected to leave nothing to undo.
			Assert.False(UndoManager.getInstance().isUndoAvailable());
		}

		[Fact]
		public void SchemeReadsEveryPlaceholderAndALineThatDoesNotMatchGivesEmptyFields()
		{
			ProgramFixture.start();
			TextInputfile tiInput = analyse("all.txt", "3. Artist - Title DEA123456789 DCP PRE 00:01:00 00:04:00 00:00:02\nnothing to read\n",
				"%position%. %artist% - %title% %isrc% %flags% %begin% %end% %pregap%");
			Assert.Equal(2, tiInput.getLineCount());
			Assert.Equal(3, tiInput.getIntPositionForLine(0));
			Assert.Equal("Artist", tiInput.getStrArtistForLine(0));
			Assert.Equal("Title", tiInput.getStrTitleForLine(0));
			Assert.Equal("DEA123456789", tiInput.getISRCForLine(0));
			// The flags field keeps both words, "DCP PRE", as one text.
			Assert.Equal("DCP PRE", tiInput.getFlagsForLine(0));
			Assert.Equal(TimeSpan.FromMinutes(1), tiInput.getTsBeginForLine(0));
			Assert.Equal(TimeSpan.FromMinutes(4), tiInput.getTsEndForLine(0));
			Assert.Equal(TimeSpan.FromSeconds(2), tiInput.getTsPregapForLine(0));
			// With no %length% in the scheme the length reads as zero, not as end minus begin.
			Assert.Equal(TimeSpan.Zero, tiInput.getTsLengthForLine(0));
			// A line that matches nothing gives position -1 and empty text, yet still becomes a
			// track below, hence the count of 2.
			Assert.Equal(-1, tiInput.getIntPositionForLine(1));
			Assert.Equal("", tiInput.getStrArtistForLine(1));

			Cuesheet objCuesheet = new Cuesheet(tiInput);
			Assert.Equal(2, objCuesheet.getTrackCount());
			// The track is found at position 3, the number read from its line, not at its place in
			// the file.
			Assert.Equal("DCP PRE", objCuesheet.getTrackAtPosition(3).Flags);
		}

		[Fact]
		public void LengthsGiveBeginsAndEnds()
		{
			ProgramFixture.start();
			// Lengths of 3:00 and 2:00 add up: track 1 spans 0:00–3:00 and track 2 spans
			// 3:00–5:00.
			Cuesheet objCuesheet = new Cuesheet(analyse("lengths.txt", "A - T\t00:03:00\nB - U\t00:02:00\n", "%artist% - %title%\t%length%"));
			Assert.Equal(TimeSpan.FromMinutes(3), objCuesheet.getTrackAtPosition(1).getTsEnd());
			Assert.Equal(TimeSpan.FromMinutes(3), objCuesheet.getTrackAtPosition(2).getTsBegin());
			Assert.Equal(TimeSpan.FromMinutes(5), objCuesheet.getTrackAtPosition(2).getTsEnd());

			// without the automatic calculation, a length still follows the track before
			ProgramFixture.start("<automaticallyCalculateTimes>False</automaticallyCalculateTimes>");
			// The restart writes a fresh config.xml with the option off, which this Cuesheet then
			// reads.
			objCuesheet = new Cuesheet(analyse("lengths.txt", "A - T\t00:03:00\nB - U\t00:02:00\n", "%artist% - %title%\t%length%"));
			Assert.Equal(TimeSpan.FromMinutes(3), objCuesheet.getTrackAtPosition(2).getTsBegin());
			Assert.Equal(TimeSpan.FromMinutes(5), objCuesheet.getTrackAtPosition(2).getTsEnd());

			// a file without lines gives no tracks
			Assert.Equal(0, new Cuesheet(analyse("empty.txt", "", "%artist% - %title%\t%length%")).getTrackCount());
		}

		[Fact]
		public void FileIsReadAgainInTheChosenEncoding()
		{
			ProgramFixture.start();
			string strPath = ProgramFixture.tempFile("latin1.txt");
			// Written as ISO-8859-1, the umlaut is not valid UTF-8, so the first read in the
			// default encoding spoils the artist.
			File.WriteAllText(strPath, "Die Ärzte - Schrei nach Liebe\t00:04:00\n", Encoding.GetEncoding("iso-8859-1"));
			TextInputfile tiInput = new TextInputfile(strPath);
			tiInput.analyseInputScheme(Option.CONST_STR_DEFAULT_INPUTFILE_SCHEME);
			tiInput.analyseFile();
			Assert.NotEqual("Die Ärzte", tiInput.getStrArtistForLine(0));
			try
			{
				// The encoding is static and shared by every TextInputfile, so finally sets UTF-8
				// back for other tests; analyseFile runs again to reread the file with it.
				TextInputfile.setCurrentEncoding(Encoding.GetEncoding(TextInputfile.CONST_DIC_AVAILABLE_ENCODINGS["iso-8859-1"].WebName));
				tiInput.analyseFile();
				Assert.Equal("Die Ärzte", tiInput.getStrArtistForLine(0));
			}
			finally
			{
				TextInputfile.setCurrentEncoding(Encoding.UTF8);
			}
		}

		[Fact]
		public void TracksPastedAfterTheFirstTrackBecomeTracksTwoAndThree()
		{
			Program objProgram = ProgramFixture.start();
			Track[] arrTracks = new Track[3];
			for (int i = 0; i < 3; i++)
			{
				ProgramFixture.activate("AddTrackAction");
				arrTracks[i] = objProgram.getObjMainWindow().getSelectedTrack();
				// The three added tracks end at 2, 4 and 6 minutes.
				arrTracks[i].setTsEnd(TimeSpan.FromMinutes(2 * i + 2));
			}
			objProgram.getObjMainWindow().selectTrack(arrTracks[0]);
			Clipboard.Get(Gdk.Selection.Clipboard).Text = "Pasted 1 - Song 1\t00:05:00\nPasted 2 - Song 2\t00:08:00\n";
			// The track list gets focus first so that PasteAction inserts the clipboard lines as
			// tracks after the selected first track.
			ProgramFixture.widget<TreeView>(objProgram.getObjMainWindow(), "trvTracks").GrabFocus();
			ProgramFixture.activate("PasteAction");
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			Assert.Equal(5, objCuesheet.getTrackCount());
			Assert.Same(arrTracks[0], objCuesheet.getTrackAtArrayPosition(0));
			Assert.Equal("Pasted 1", objCuesheet.getTrackAtArrayPosition(1).Artist);
			Assert.Equal("Pasted 2", objCuesheet.getTrackAtArrayPosition(2).Artist);
			Assert.Same(arrTracks[1], objCuesheet.getTrackAtArrayPosition(3));
			Assert.Same(arrTracks[2], objCuesheet.getTrackAtArrayPosition(4));
			// Positions are renumbered 1 to 5 around the insert. The first pasted track begins at
			// track 1's end of 2:00. The second begins at the first's 5:00 and ends at 8:00.
			Assert.Equal(new int[] { 1, 2, 3, 4, 5 }, objCuesheet.getUsedPositions());
			Assert.Equal(TimeSpan.FromMinutes(2), objCuesheet.getTrackAtPosition(2).getTsBegin());
			Assert.Equal(TimeSpan.FromMinutes(5), objCuesheet.getTrackAtPosition(3).getTsBegin());
			Assert.Equal(TimeSpan.FromMinutes(8), objCuesheet.getTrackAtPosition(3).getTsEnd());

			ProgramFixture.activate("UndoAction");
			// One undo removes both pasted tracks and restores positions 1 to 3 for the original
			// track objects.
			Assert.Equal(arrTracks, new Track[] { objCuesheet.getTrackAtPosition(1), objCuesheet.getTrackAtPosition(2), objCuesheet.getTrackAtPosition(3) });
			Assert.Equal(new int[] { 1, 2, 3 }, objCuesheet.getUsedPositions());
		}
	}
}
