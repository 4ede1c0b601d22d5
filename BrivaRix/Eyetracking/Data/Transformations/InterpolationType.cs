/*
 * Ways the keyed TransformGazePositions picks or blends matrices between keyed records, by index
 * or by time.
 */
namespace BrivaRix.Eyetracking.Data.Transformations
{
    public enum InterpolationType
    {
        EndOfInterval,
        NearestIndex,
        LinearIndex,
        NearestTime,
        LinearTime
    }
}
