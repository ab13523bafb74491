/*
 * Tests the track list through the main window's actions and the track edit dialog. AddTrackAction
 * gives tracks positions in order, each beginning at the previous end, and duplicate and delete
 * act on the selected track. checkCuesheet marks overlaps and bad positions as warnings with an
 * icon. The dialog tests type into entries and call their focus-out handlers by reflection. The
 * last two tests use a Track with no cuesheet to check flags text and length.
 */
using System;
using Xunit;

using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.GUI;

namespace AudioCuesheetEditor.Tests
{
	[Collection("Program")]
	public class TrackListTests
	{
		/// <summary>
		/// AddTrackAction selects the new track, which is how the helper gets hold of it.
		/// </summary>
		private static Track addTrackThroughMainWindow(TimeSpan _tsEnd)
		{
			ProgramFixture.activate("AddTrackAction");
			Track tAdded = Program.getInstance().getObjMainWindow().getSelectedTrack();
			tAdded.setTsEnd(_tsEnd);
			return tAdded;
		}

		[Fact]
		public void TrackListJobAddsDuplicatesAndDeletesTracksWithBeginsFollowingEnds()
		{
			Program objProgram = ProgramFixture.start();
			ProgramFixture.widget<Gtk.Entry>(objProgram.getObjMainWindow(), "entCDArtist").Text = "CD Artist";
			// Entry text goes straight into the cuesheet, as the asserts after adding the tracks
			// show.
			ProgramFixture.widget<Gtk.Entry>(objProgram.getObjMainWindow(), "entCatalog").Text = "1234567890123";
			Track t1 = addTrackThroughMainWindow(TimeSpan.FromSeconds(10));
			Track t2 = addTrackThroughMainWindow(TimeSpan.FromSeconds(20));
			Track t3 = addTrackThroughMainWindow(TimeSpan.FromSeconds(30));
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			Assert.Equal("CD Artist", objCuesheet.getStrCDArtist());
			Assert.Equal("1234567890123", objCuesheet.CatalogUPC_EAN);
			Assert.Equal(3, objCuesheet.getTrackCount());
			Assert.Equal(new int[] { 1, 2, 3 }, new int[] { t1.getIntPosition(), t2.getIntPosition(), t3.getIntPosition() });
			Assert.Equal(TimeSpan.FromSeconds(10), t2.getTsBegin());
			Assert.Equal(TimeSpan.FromSeconds(20), t3.getTsBegin());

			Program.getInstance().getObjMainWindow().selectTrack(t2);
			ProgramFixture.activate("DuplicateTrackAction");
			Assert.Equal(4, objCuesheet.getTrackCount());
			// The copy sits right after t2, at array index 2, and carries t2's begin.
			Track tCopy = objCuesheet.getTrackAtArrayPosition(2);
			Assert.NotSame(t2, tCopy);
			Assert.Equal(t2.getTsBegin(), tCopy.getTsBegin());

			Program.getInstance().getObjMainWindow().selectTrack(tCopy);
			ProgramFixture.activate("DeleteTrackAction");
			Assert.Equal(3, objCuesheet.getTrackCount());
			Assert.DoesNotContain(tCopy, new Track[] { objCuesheet.getTrackAtArrayPosition(0), objCuesheet.getTrackAtArrayPosition(1), objCuesheet.getTrackAtArrayPosition(2) });
		}

		[Fact]
		public void OverlappingTracksAndWrongPositionsGetWarningsAndTheIcon()
		{
			Program objProgram = ProgramFixture.start();
			Track t1 = addTrackThroughMainWindow(TimeSpan.FromSeconds(30));
			Track t2 = addTrackThroughMainWindow(TimeSpan.FromSeconds(40));
			// A begin of 20 s lies before t1's end of 30 s, so the tracks overlap and both get the
			// warning.
			t2.setTsBegin(TimeSpan.FromSeconds(20));
			Assert.False(objProgram.getObjCuesheet().checkCuesheet());
			Assert.Contains(WarningType.TracksOverlapping, t1.getWarnings());
			Assert.Contains(WarningType.TracksOverlapping, t2.getWarnings());
			Assert.NotNull(t2.getPixIcon());

			// A begin of 30 s ends the overlap, but position 3 skips 2, so only t2 warns and t1
			// loses its warnings and icon.
			t2.setTsBegin(TimeSpan.FromSeconds(30));
			t2.setIntPosition(3);
			Assert.False(objProgram.getObjCuesheet().checkCuesheet());
			Assert.Equal(new WarningType[] { WarningType.InvalidTrackPosition }, t2.getWarnings());
			Assert.Empty(t1.getWarnings());
			Assert.Null(t1.getPixIcon());

			// Two tracks at position 1 mark both as invalid.
			t2.setIntPosition(1);
			objProgram.getObjCuesheet().checkCuesheet();
			Assert.Contains(WarningType.InvalidTrackPosition, t1.getWarnings());
			Assert.Contains(WarningType.InvalidTrackPosition, t2.getWarnings());
			Assert.Equal("The position is used twice or doesn't follow the previous one.", MainWindow.getWarningText(WarningType.InvalidTrackPosition));
		}

		/// <summary>
		/// Types a text into an entry of the dialog and leaves it, as the user does.
		/// </summary>
		private static Gtk.Entry enter(TrackEditDialog _tedEdit, string _strEntry, string _strText)
		{
			Gtk.Entry entEntry = ProgramFixture.widget<Gtk.Entry>(_tedEdit, _strEntry);
			entEntry.Text = _strText;
			// Setting Text does not raise focus-out, so the handler named after the entry, such as
			// entTrackBeginFocusOut, is invoked directly with a null second argument.
			typeof(TrackEditDialog).GetMethod(_strEntry + "FocusOut", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(_tedEdit, new object[] { entEntry, null });
			return entEntry;
		}

		[Fact]
		public void TrackEditDialogChecksTheEnteredTimesAndWritesThemToTheTrack()
		{
			ProgramFixture.start();
			Track tTrack = addTrackThroughMainWindow(TimeSpan.FromMinutes(3));
			TrackEditDialog tedEdit = new TrackEditDialog(tTrack);
			try
			{
				enter(tedEdit, "entTrackEnd", "00:05:00");
				// A begin of 4:00 before an end of 5:00 is valid and gets no tooltip, while an end
				// of 3:00 before that begin gets one.
				Assert.Null(enter(tedEdit, "entTrackBegin", "00:04:00").TooltipText);
				Assert.NotNull(enter(tedEdit, "entTrackEnd", "00:03:00").TooltipText);
				Gtk.Entry entISRC = ProgramFixture.widget<Gtk.Entry>(tedEdit, "entTrackISRC");
				// An ISRC of this form is kept as typed with no tooltip.
				entISRC.Text = "DEA1B2345678";
				Assert.Equal("DEA1B2345678", entISRC.Text);
				Assert.Null(entISRC.TooltipText);
			}
			finally
			{
				tedEdit.Destroy();
			}

			// a length with no end yet gives the end after the begin
			tTrack.setTsBegin(TimeSpan.FromMinutes(1));
			// With the end at zero, a length of 2:00 from a begin of 1:00 puts the end at 3:00
			// once OK writes the dialog to the track.
			tTrack.setTsEnd(TimeSpan.Zero);
			tedEdit = new TrackEditDialog(tTrack);
			try
			{
				enter(tedEdit, "entTrackLength", "00:02:00");
				ProgramFixture.widget<Gtk.Button>(tedEdit, "buttonOk").Click();
				Assert.Equal(TimeSpan.FromMinutes(1), tTrack.getTsBegin());
				Assert.Equal(TimeSpan.FromMinutes(3), tTrack.getTsEnd());
			}
			finally
			{
				tedEdit.Destroy();
			}
		}

		[Fact]
		public void FlagsTextSetsTheFourFlagsAndIsBuiltFromThem()
		{
			// With a null cuesheet, Flags works on the track alone.
			Track tTrack = new Track(null);
			tTrack.Flags = "PRE DCP";
			Assert.True(tTrack.FlagDCP && tTrack.FlagPRE);
			Assert.False(tTrack.Flag4CH || tTrack.FlagSCMS);
			// The order of words in the input does not matter: the text is rebuilt in the fixed
			// order 4CH, DCP, PRE, SCMS.
			Assert.Equal("DCP PRE", tTrack.Flags);
			tTrack.Flag4CH = true;
			tTrack.FlagSCMS = true;
			Assert.Equal("4CH DCP PRE SCMS", tTrack.Flags);
			tTrack.Flags = "";
			Assert.Equal("", tTrack.Flags);
		}

		[Fact]
		public void LengthIsEndMinusBeginAndSettingItMovesTheEnd()
		{
			Track tTrack = new Track(null);
			tTrack.setStrBegin("00:01:00");
			tTrack.setStrEnd("00:03:30");
			// 3:30 minus 1:00 gives 150 s; setting a length of 60 s keeps the begin and moves the
			// end to 2:00.
			Assert.Equal(TimeSpan.FromSeconds(150), tTrack.getTsLength());
			tTrack.setTsLength(TimeSpan.FromSeconds(60));
			Assert.Equal(TimeSpan.FromMinutes(1), tTrack.getTsBegin());
			Assert.Equal(TimeSpan.FromMinutes(2), tTrack.getTsEnd());
		}
	}
}
