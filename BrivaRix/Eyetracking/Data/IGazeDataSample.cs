using System;
using QuariLix;

namespace BrivaRix.Eyetracking.Data
{
    public interface IGazeDataSample
    {
        /// <summary>
        /// Time in microseconds.
        /// </summary>
        long Microseconds { get; }
        DateTime Time { get; }
        int Trial { get; }
        /// <summary>
        /// Columns indexed by the sheet's ColumnIndexOf... properties; the transform helpers write
        /// gaze values back into this array.
        /// </summary>
        StringDouble[] Data { get; }

        /// <summary>
        /// Deep copy.
        /// </summary>
        IGazeDataSample Clone();
    }
}
