using System;
using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
    /// <summary>
    /// Eye tracker imitated with the mouse: the gaze is the mouse pointer in screen pixels; an eye
    /// counts as not detected while its mouse button (left, right) is held
    /// </summary>
    public class ImitationEyetracker : IEyetracker
    {
        public ImitationEyetracker(bool mouseButtonsCloseEyes, bool reserved)
        {
            throw new NotImplementedException();
        }

        public string Name { get { throw new NotImplementedException(); } }
        public bool Connect(EyetrackerConnectionSettings connectionSettings, ref string message) { throw new NotImplementedException(); }
        public bool Disconnect(ref string message) { throw new NotImplementedException(); }
        public EyeDataSample LeftEyeData { get { throw new NotImplementedException(); } }
        public EyeDataSample RightEyeData { get { throw new NotImplementedException(); } }
        public EyeDataSample AveragedEyeData { get { throw new NotImplementedException(); } }
        public event EyeDataUpdatedEventHandler AveragedEyeDataUpdated;
        public bool LeftEyeDetected { get { throw new NotImplementedException(); } }
        public bool RightEyeDetected { get { throw new NotImplementedException(); } }
        public PointF LeftEyeOffset { get; set; }
        public PointF RightEyeOffset { get; set; }
        public PointF AveragedEyeOffset { get; set; }
    }
}
