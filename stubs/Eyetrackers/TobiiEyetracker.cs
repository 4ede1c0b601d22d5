// Stand-in for the base of the Tobii eye trackers (devices with a Windows SDK): it connects to nothing and gives no samples.
namespace BrivaRix.Eyetracking
{
    public abstract class TobiiEyetracker : AbsentDeviceEyetracker
    {
    }
}
