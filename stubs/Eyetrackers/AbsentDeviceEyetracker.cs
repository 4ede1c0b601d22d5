// Stand-in: the base of the stand-ins for the eye-tracking devices (SMI, OpenEyeGaze, The Eye Tribe,
// Tobii), whose Windows SDKs and servers cannot be had here. It connects to nothing and gives no samples.
using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
    /// <summary>
    /// An eye tracker whose device is not present
    /// </summary>
    public abstract class AbsentDeviceEyetracker : IEyetracker
    {
        public abstract string Name { get; }

        public bool Connect(EyetrackerConnectionSettings connectionSettings, ref string message)
        {
            message = "Eye tracker " + Name + " is not present on this machine";
            return false;
        }

        public bool Disconnect(ref string message)
        {
            return true;
        }

        public EyeDataSample LeftEyeData { get { return null; } }
        public EyeDataSample RightEyeData { get { return null; } }
        public EyeDataSample AveragedEyeData { get { return null; } }
        public event EyeDataUpdatedEventHandler AveragedEyeDataUpdated { add { } remove { } }
        public bool LeftEyeDetected { get { return false; } }
        public bool RightEyeDetected { get { return false; } }
        public PointF LeftEyeOffset { get; set; }
        public PointF RightEyeOffset { get; set; }
        public PointF AveragedEyeOffset { get; set; }
    }
}
