/*
 * Names three policies for handling absent gaze positions of one or both eyes.
 */
namespace BrivaRix.Eyetracking.Data
{
    public enum GazePositionAbsenceHandling
    {
        IgnoreGazePositionAbsence,
        RaiseExceptionIfNoneEyeGazePositionIsPresent,
        RaiseExceptionIfOnlyOneEyeGazePositionIsPresent
    }
}
