/*
 * Lists the three playback states that an audio backend reports through PlayStatus.
 */
namespace AudioCuesheetEditor.AudioBackend
{
    public enum PlayState
    {
        Stopped,
        Paused,
        Playing
    }
}
