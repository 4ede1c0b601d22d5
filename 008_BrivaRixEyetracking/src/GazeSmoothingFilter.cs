using System;
using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
    /// <summary>
    /// Moving average of gaze positions. One filter may be shared by several consumers that read the same tracker.
    /// </summary>
    public class GazeSmoothingFilter
    {
        public GazeSmoothingFilter(SmoothingType smoothingType, int numberOfSamples)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The smoothed position for the sample (the sample's own position when smoothing is None)
        /// </summary>
        public PointF Filter(EyeDataSample sample)
        {
            throw new NotImplementedException();
        }
    }
}
