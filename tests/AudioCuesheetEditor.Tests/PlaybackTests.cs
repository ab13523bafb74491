/*
 * Checks the audio manager against a cuesheet. The first test builds three tracks over a generated
 * 30-second WAV, then goes through play, seek by track, pause, seek by number and stop. The second
 * test expects a missing file, or a WAV copied under an .mp3 name, to leave the player not ready,
 * and play to do nothing. Both begin with ProgramFixture.start, which rebuilds the program's
 * singleton. Being in the shared "Program" collection, they run one after another over the same
 * GTK instance.
 */
using System;
using System.Threading;
using Xunit;

using AudioCuesheetEditor.AudioBackend;
using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.Tests
{
	[Collection("Program")]
	public class PlaybackTests
	{
		[Fact]
		public void PlayerPlaysTheAudioFileOfTheCuesheetAndSeeksToTracks()
		{
			Program objProgram = ProgramFixture.start();
			Cuesheet objCuesheet = objProgram.getObjCuesheet();
			// Ends are i*10+10 for i = 0..2, that is 10, 20 and 30 seconds, so the last track ends
			// where the 30-second file does.
			for (int i = 0; i < 3; i++)
			{
				Track tTrack = new Track(objCuesheet);
				tTrack.setTsEnd(TimeSpan.FromSeconds(i * 10 + 10));
				objCuesheet.addTrack(tTrack);
			}
			objCuesheet.Audiofile = new Audiofile(ProgramFixture.writeWav("thirty.wav", 30));
			AudioManager amPlayer = objProgram.getAudioManager();
			// The player is expected to be ready only once the cuesheet holds a playable audio
			// file.
			Assert.True(amPlayer.isReadyToPlay());
			Assert.Equal(TimeSpan.FromSeconds(30), objCuesheet.getTrackAtPosition(3).getTsEnd());
			try
			{
				amPlayer.play();
				// Playback runs on its own, so the test waits 700 ms and asks for more than 200 ms
				// of progress, leaving slack for a slow start while still inside track 1.
				Thread.Sleep(700);
				Assert.Equal(PlayState.Playing, amPlayer.PlayStatus);
				Assert.True(amPlayer.Position > TimeSpan.FromMilliseconds(200));
				Assert.Same(objCuesheet.getTrackAtPosition(1), amPlayer.getCurrentlyPlayingTrack());

				amPlayer.seek(objCuesheet.getTrackAtPosition(2));
				Assert.Same(objCuesheet.getTrackAtPosition(2), amPlayer.getCurrentlyPlayingTrack());
				amPlayer.pause();
				TimeSpan tsPaused = amPlayer.Position;
				Thread.Sleep(300);
				Assert.Equal(tsPaused, amPlayer.Position);
				// A numeric seek of 75.0 is expected to land inside track 3, the last one.
				amPlayer.seek(75.0);
				Assert.Same(objCuesheet.getTrackAtPosition(3), amPlayer.getCurrentlyPlayingTrack());
				amPlayer.stop();
				Assert.Equal(PlayState.Stopped, amPlayer.PlayStatus);
				// Unlike pause, stop puts the position back to zero.
				Assert.Equal(TimeSpan.Zero, amPlayer.Position);
			}
			finally
			{
				// Runs even when an assertion fails, so the next test in the collection does not
				// inherit a playing stream.
				amPlayer.reset();
			}
		}

		[Fact]
		public void PlayerIsNotReadyForAMissingFileOrAnMP3()
		{
			Program objProgram = ProgramFixture.start();
			objProgram.getObjCuesheet().Audiofile = new Audiofile(ProgramFixture.tempFile("missing.wav"));
			Assert.False(objProgram.getAudioManager().isReadyToPlay());
			// The content is a valid WAV, so the expected refusal rests on the .mp3 name alone.
			System.IO.File.Copy(ProgramFixture.writeWav("song.wav", 1), ProgramFixture.tempFile("song.mp3"), true);
			objProgram.getObjCuesheet().Audiofile = new Audiofile(ProgramFixture.tempFile("song.mp3"));
			Assert.False(objProgram.getAudioManager().isReadyToPlay());
			// Play on a player that is not ready is expected to leave it Stopped rather than
			// throw.
			objProgram.getAudioManager().play();
			Assert.Equal(PlayState.Stopped, objProgram.getAudioManager().PlayStatus);
		}
	}
}
