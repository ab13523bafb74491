/*
 * Declares the contract for an audio playback backend: start, pause, stop and reset playback, seek
 * by track or by percentage, change playback speed, set volume, and read back the play status,
 * duration, position and currently playing track.
 */
using AudioCuesheetEditor.CuesheetLogic;
using System;

namespace AudioCuesheetEditor.AudioBackend
{
    public interface AudioManager
    {
        void play();

        void play(Track trackToPlay);

        void pause();

        void stop();

        void seek(Track trackToJumpTo);

        void seek(double percent);

        //Getter properties
        PlayState PlayStatus { get; }

        Track getCurrentlyPlayingTrack();

        TimeSpan Duration { get; }

        TimeSpan Position { get; }

        float Volume { get; set; }

        void reset();

        void fastForward();

        void fastReverse();

        void normalPlaybackSpeed();

        void initAudio();

        bool isReadyToPlay();

    }
}
