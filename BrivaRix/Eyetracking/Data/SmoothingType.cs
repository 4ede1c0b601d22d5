/*
 * Smoothing choices for time-based gaze lookups; None is the default there.
 */
namespace BrivaRix.Eyetracking.Data
{
    public enum SmoothingType
    {
        None,
        SMA,
        WMA,
        EMA
    }
}
