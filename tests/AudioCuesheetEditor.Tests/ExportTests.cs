/*
 * Tests export profiles. One test fills a profile with a header syntax and a per-track syntax,
 * saves and reloads the profile file, and exports a two-track cuesheet to a text file. The other
 * removes profiles by ID and resets them, checking what survives a reload.
 */
using System;
using System.IO;
using Xunit;

using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.Export;

namespace AudioCuesheetEditor.Tests
{
	[Collection("Program")]
	public class ExportTests
	{
		[Fact]
		public void ExportProfileWritesHeaderAndOneLinePerTrackAndIsKeptAcrossAReload()
		{
			Program objProgram = ProgramFixture.start();
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			objCuesheet.setStrCDArtist("CD Artist");
			objCuesheet.setStrCDTitle("CD Title");
			foreach (string strTitle in new string[] { "First", "Second" })
			{
				Track tTrack = new Track(objCuesheet);
				tTrack.Artist = "Artist";
				tTrack.Title = strTitle;
				// getTrackCount is 0 and then 1 before each add, so the tracks end at 3 and 6
				// minutes; the second track is expected to begin where the first ends, at
				// 00:03:00.
				tTrack.setTsEnd(TimeSpan.FromMinutes(objCuesheet.getTrackCount() * 3 + 3));
				objCuesheet.addTrack(tTrack);
			}
			ExportProfileFile epfProfiles = new ExportProfileFile();
			epfProfiles.loadProfiles();
			ExportProfile epFirst = epfProfiles.addNewExportProfile();
			ExportProfile epSecond = epfProfiles.addNewExportProfile();
			// Each new profile gets its own ID, and the reload below finds the profile by that ID.
			Assert.NotEqual(epFirst.getIntID(), epSecond.getIntID());
			epFirst.setStrName("Playlist");
			epFirst.setStrFilename(ProgramFixture.tempFile("playlist.txt"));
			epFirst.setStrSyntaxHeader("%cdartist% - %cdtitle%");
			epFirst.setStrSyntaxTracks("%position%. %artist% - %title% (%begin%)");
			Assert.True(epfProfiles.saveProfiles());

			ExportProfileFile epfReloaded = new ExportProfileFile();
			epfReloaded.loadProfiles();
			// The second profile was never filled in, yet it is still saved, so the reload holds
			// two.
			Assert.Equal(2, epfReloaded.getProfileIDs().Length);
			ExportProfile epReloaded = epfReloaded.getProfileByID(epFirst.getIntID());
			Assert.Equal("Playlist", epReloaded.getStrName());
			Assert.True(epReloaded.checkIfExportable());
			Assert.True(epReloaded.export(objCuesheet));
			// The header line comes first, then one line per track, with %position% counting from
			// 1 and %begin% shown as a time.
			Assert.Equal(new string[] { "CD Artist - CD Title", "1. Artist - First (00:00:00)", "2. Artist - Second (00:03:00)" }, File.ReadAllLines(ProgramFixture.tempFile("playlist.txt")));
		}

		[Fact]
		public void ProfilesAreRemovedOneByOneOrAllByReset()
		{
			ProgramFixture.start();
			ExportProfileFile epfProfiles = new ExportProfileFile();
			ExportProfile epFirst = epfProfiles.addNewExportProfile();
			epfProfiles.addNewExportProfile();
			// A profile with nothing set does not pass the export check.
			Assert.False(epFirst.checkIfExportable());
			Assert.True(epfProfiles.removeProfileByID(epFirst.getIntID()));
			// Removing an ID that is already gone returns false rather than throwing.
			Assert.False(epfProfiles.removeProfileByID(epFirst.getIntID()));
			Assert.True(epfProfiles.saveProfiles());
			ExportProfileFile epfReloaded = new ExportProfileFile();
			epfReloaded.loadProfiles();
			Assert.Single(epfReloaded.getProfileIDs());

			// resetProfiles empties the list, and its effect lasts, as the reload after it still
			// finds none.
			Assert.True(epfReloaded.resetProfiles());
			Assert.Empty(epfReloaded.getProfileIDs());
			epfReloaded.loadProfiles();
			Assert.Empty(epfReloaded.getProfileIDs());
		}
	}
}
