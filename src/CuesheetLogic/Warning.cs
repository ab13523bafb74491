/*
 * Names the kinds of cuesheet track problems that can be reported, such as invalid times, an
 * invalid ISRC or overlapping tracks.
 */
namespace AudioCuesheetEditor.CuesheetLogic
{
    public enum WarningType
    {
        InvalidTrackPosition,
        InvalidStartTime,
        InvalidEndTime,
        InvalidStartOrEndTime,
        InvalidISRC,
        TracksOverlapping
    }
}
