/*
 * Names the audio file formats that are told apart, with UNKOWN for any other format.
 */
namespace AudioCuesheetEditor.FileAccess
{
    public enum AudioFileType
    {
        WAV,
        MP3,
        OGG,
        FLAC,
        UNKOWN
    }
}
