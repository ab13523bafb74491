/*
 * Tests saving and reopening projects. A cuesheet with a title, an audio file and one flagged
 * track is saved, then opened back as a new cuesheet bound to the program. A file serialized from
 * another type must be refused with a single message before any of it is built. The
 * recent-projects list must keep only as many entries as the lastProjectCount option allows,
 * newest first.
 */
using System;
using Xunit;

using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.Tests
{
	[Collection("Program")]
	public class ProjectTests
	{
		[Fact]
		public void SavedProjectOpensIntoTheProgramWithItsCuesheet()
		{
			Program objProgram = ProgramFixture.start();
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			objCuesheet.setStrCDTitle("Album");
			objCuesheet.Audiofile = new Audiofile(ProgramFixture.writeWav("project.wav", 1));
			Track tTrack = new Track(objCuesheet);
			tTrack.Title = "Song";
			tTrack.Flags = "DCP";
			objCuesheet.addTrack(tTrack);
			Projectfile pfProject = objProgram.getObjProjectfile();
			// Adding a track counts as a change, so the project is unsaved before the first Save.
			Assert.False(pfProject.getBSavedSinceLastChange());
			pfProject.setStrFilePath(ProgramFixture.tempFile("album" + Projectfile.CONST_STR_PROJECT_EXTENSION));
			Assert.True(pfProject.Save(false));
			Assert.True(pfProject.getBSavedSinceLastChange());

			// Opening replaces the program's cuesheet, hence the NotSame check and the fresh read
			// through getObjCuesheet.
			objProgram.getObjMainWindow().openProject(ProgramFixture.tempFile("album" + Projectfile.CONST_STR_PROJECT_EXTENSION));
			Cuesheet csOpened = objProgram.getObjCuesheet();
			Assert.NotSame(objCuesheet, csOpened);
			Assert.Equal("Album", csOpened.getStrCDTitle());
			Assert.Equal(objCuesheet.Audiofile.FilePath, csOpened.Audiofile.FilePath);
			Assert.True(objProgram.getAudioManager().isReadyToPlay());
			Assert.Equal("Song", csOpened.getTrackAtPosition(1).Title);
			// Loaded tracks must point back at the loaded cuesheet, not at the one that was saved.
			Assert.Same(csOpened, csOpened.getTrackAtPosition(1).getObjCuesheet());
			Assert.Equal("DCP", csOpened.getTrackAtPosition(1).Flags);

			csOpened.setStrCDArtist("Edited");
			// The saved flag follows the opened cuesheet, so an edit to it marks the project
			// unsaved again.
			Assert.False(pfProject.getBSavedSinceLastChange());
		}

		/// <summary>
		/// Not a part of a project: notes when a project file brings it into being.
		/// </summary>
		[Serializable]
		public class ForeignObject
		{
			/// <summary>
			/// Static so the test can read it after the formatter has built and dropped an
			/// instance.
			/// </summary>
			public static bool bDeserialized;

			[System.Runtime.Serialization.OnDeserialized]
			private void onDeserialized(System.Runtime.Serialization.StreamingContext _scContext)
			{
				bDeserialized = true;
			}
		}

		[Fact]
		public void ProjectFileOfAnotherTypeIsNotOpenedNorBuilt()
		{
			Program objProgram = ProgramFixture.start();
			string strPath = ProgramFixture.tempFile("foreign" + Projectfile.CONST_STR_PROJECT_EXTENSION);
			using (System.IO.FileStream fsProject = System.IO.File.Create(strPath))
			{
				// BinaryFormatter records the type, so the file holds a ForeignObject instead of a
				// project.
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(fsProject, new ForeignObject());
			}
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			objProgram.getObjMainWindow().openProject(strPath);
			ProgramFixture.processEvents();
			// The OnDeserialized hook must never have run, meaning the file was rejected before
			// objects were built.
			Assert.False(ForeignObject.bDeserialized);
			Assert.Same(objCuesheet, objProgram.getObjCuesheet());
			// The message box handler in ProgramFixture answers and records the one error message.
			Assert.Single(ProgramFixture.lMessages);
		}

		[Fact]
		public void LastProjectsListIsCutAtTheLastProjectCount()
		{
			Program objProgram = ProgramFixture.start("<lastProjectCount>2</lastProjectCount>");
			Projectfile pfProject = objProgram.getObjProjectfile();
			foreach (string strName in new string[] { "one", "two", "three" })
			{
				pfProject.setStrFilePath(ProgramFixture.tempFile(strName + Projectfile.CONST_STR_PROJECT_EXTENSION));
				Assert.True(pfProject.Save(true));
			}
			// Three saves with a limit of 2 leave the two newest, last saved first; the literal
			// .ace names expect CONST_STR_PROJECT_EXTENSION to be .ace.
			Assert.Equal(new string[] { ProgramFixture.tempFile("three.ace"), ProgramFixture.tempFile("two.ace") }, pfProject.getArrStrLastProjects());
		}
	}
}
