/*
 * Tests round trips of a cuesheet through its .cue file and the checks that guard saving, driving
 * a Program started by ProgramFixture. The first test builds a cuesheet with an audio file and
 * three tracks, exports it, reads the text back, loads it with Cuesheetfile.Load, hands it to the
 * main window and exports it again. The second test feeds checkIfExportable one bad audio file
 * after another and compares the error messages that were collected.
 */
using System;
using System.IO;
using Xunit;

using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.Tests
{
	/// <summary>
	/// Tests in the xUnit collection Program do not run in parallel with each other, which matters
	/// because they share ProgramFixture's static state, such as lMessages and the temp files.
	/// </summary>
	[Collection("Program")]
	public class CuesheetfileTests
	{
		/// <summary>
		/// Builds a track with the given artist, title and bounds and appends it to the cuesheet;
		/// the track is returned so a caller can set more fields on it after it is added.
		/// </summary>
		private static Track addTrack(Cuesheet _objCuesheet, string _strArtist, string _strTitle, TimeSpan _tsBegin, TimeSpan _tsEnd)
		{
			Track tTrack = new Track(_objCuesheet);
			tTrack.Artist = _strArtist;
			tTrack.Title = _strTitle;
			tTrack.setTsBegin(_tsBegin);
			tTrack.setTsEnd(_tsEnd);
			_objCuesheet.addTrack(tTrack);
			return tTrack;
		}

		[Fact]
		public void SavedCuesheetOpensWithTheSameDataAndFrames()
		{
			// The option XML turns on cuesheet style for shown times, so formatTimeSpan below is
			// expected to give minutes:seconds:frames.
			Program objProgram = ProgramFixture.start("<showTimeSpansInCuesheetStyle>True</showTimeSpansInCuesheetStyle>");
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			objCuesheet.setStrCDArtist("CD Artist");
			objCuesheet.setStrCDTitle("CD Title");
			objCuesheet.CatalogUPC_EAN = "1234567890123";
			objCuesheet.Audiofile = new Audiofile(ProgramFixture.writeWav("album.wav", 90));
			addTrack(objCuesheet, "A1", "T1", TimeSpan.Zero, TimeSpan.FromSeconds(60));
			Track t2 = addTrack(objCuesheet, "A2", "T2", TimeSpan.FromSeconds(60), TimeSpan.FromSeconds(62.5));
			t2.ISRC = "DEA123456789";
			t2.Flags = "DCP PRE";
			t2.Pregap = TimeSpan.FromSeconds(2.5);
			addTrack(objCuesheet, "A3", "T3", TimeSpan.FromSeconds(62.5), TimeSpan.FromSeconds(90));
			string strPath = ProgramFixture.tempFile("album");

			Assert.True(objCuesheet.checkIfExportable());
			Assert.True(objCuesheet.exportCuesheet(strPath));
			string strCue = File.ReadAllText(strPath + ".cue");
			Assert.Contains("PERFORMER \"CD Artist\"", strCue);
			Assert.Contains("CATALOG 1234567890123", strCue);
			Assert.Contains("FILE \"album.wav\" WAVE", strCue);
			Assert.Contains("\t\tISRC \"DEA123456789\"", strCue);
			Assert.Contains("\t\tFLAGS DCP PRE", strCue);
			// Cue times count 75 frames per second, so the 2.5 second pregap is 37.5 frames and is
			// written as 37, the whole frame below.
			Assert.Contains("\t\tPREGAP 00:02:37", strCue);
			Assert.Contains("\t\tINDEX 01 01:00:00", strCue);
			// Track 3 begins at 62.5 s, which is written as 1 minute, 2 seconds and 37 frames, the
			// same truncation as the pregap.
			Assert.Contains("\t\tINDEX 01 01:02:37", strCue);

			Cuesheet csLoaded = Cuesheetfile.Load(strPath + ".cue", objProgram);
			objProgram.getObjMainWindow().setNewCuesheet(csLoaded);
			Assert.Same(csLoaded, objProgram.getObjCuesheet());
			Assert.Equal("CD Title", csLoaded.getStrCDTitle());
			Assert.Equal("1234567890123", csLoaded.CatalogUPC_EAN);
			Assert.Equal(Path.GetFullPath(ProgramFixture.tempFile("album.wav")), Path.GetFullPath(csLoaded.Audiofile.FilePath));
			Assert.Equal(3, csLoaded.getTrackCount());
			Track tLoaded = csLoaded.getTrackAtPosition(2);
			Assert.Equal("A2", tLoaded.Artist);
			Assert.Equal("T2", tLoaded.Title);
			Assert.Equal("DEA123456789", tLoaded.ISRC);
			Assert.Equal("DCP PRE", tLoaded.Flags);
			Assert.Equal(TimeSpan.FromSeconds(60), tLoaded.getTsBegin());
			// After loading, 37 frames read back as 37/75 s, so 62 s plus 493.3 ms gives 62493 ms;
			// the half frame lost on saving stays lost, and the end of track 2 and its pregap
			// match it.
			Assert.Equal(62493, (int)csLoaded.getTrackAtPosition(3).getTsBegin().TotalMilliseconds);
			Assert.Equal(62493, (int)tLoaded.getTsEnd().TotalMilliseconds);
			Assert.Equal(2493, (int)tLoaded.Pregap.TotalMilliseconds);
			// as on opening: the last track ends with the audio file, its length shows the frames of the file
			csLoaded.SetEndOfLastTrackToAudiofileLength();
			// The last track now spans 62.4933 s to the end of the 90 s audio file, which is
			// 27.5067 s, or 27 seconds and 38 frames (0.5067 × 75 ≈ 38).
			Assert.Equal("00:27:38", objProgram.getObjMainWindow().formatTimeSpan(csLoaded.getTrackAtPosition(3).getTsLength()));

			// saved again, the times stay on their frames
			Assert.True(csLoaded.exportCuesheet(strPath));
			// Times already on whole frames are written back unchanged, so a second save does not
			// drift further.
			Assert.Contains("\t\tINDEX 01 01:02:37", File.ReadAllText(strPath + ".cue"));
		}

		[Fact]
		public void CheckIfExportableReportsNoMissingAndUnknownAudioFiles()
		{
			Program objProgram = ProgramFixture.start();
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			// A new cuesheet has no audio file; each step expects exactly one message, so
			// lMessages is cleared between the steps.
			Assert.False(objCuesheet.checkIfExportable());
			Assert.Equal(new string[] { "Error! No audio file is set." }, ProgramFixture.lMessages.ToArray());

			ProgramFixture.lMessages.Clear();
			objCuesheet.Audiofile = new Audiofile(ProgramFixture.tempFile("missing.wav"));
			Assert.False(objCuesheet.checkIfExportable());
			Assert.Equal(new string[] { "Error! The audio file does not exist." }, ProgramFixture.lMessages.ToArray());

			ProgramFixture.lMessages.Clear();
			string strUnknown = ProgramFixture.tempFile("album.xyz");
			File.WriteAllText(strUnknown, "");
			// The file exists but its extension is not accepted, so the third check fails for that
			// reason alone.
			objCuesheet.Audiofile = new Audiofile(strUnknown);
			// as the program saves: only a cuesheet that passes the checks is written
			Assert.False(objCuesheet.checkIfExportable() && objCuesheet.exportCuesheet(ProgramFixture.tempFile("unknown")));
			Assert.Equal(new string[] { "Error! The extension of the audio file is not allowed." }, ProgramFixture.lMessages.ToArray());
			// The && keeps exportCuesheet from running once the check fails, so no unknown.cue is
			// written.
			Assert.False(File.Exists(ProgramFixture.tempFile("unknown.cue")));
		}
	}
}
