/*
 * Two permanence kinds for a stimulus: Global or Interval.
 */
namespace BrivaRix.Eyetracking.Data
{
    public enum StimulusPermanence
    {
        Global,
        Interval
    }
}
