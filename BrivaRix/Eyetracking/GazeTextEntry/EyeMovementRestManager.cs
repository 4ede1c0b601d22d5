/*
 * Declares an internal class that has no fields, properties or methods.
 */
using BrivaRix.Eyetracking.GazeTextEntry;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    class EyeMovementRestManager
    {
    }
}
