// Stand-in for the Tobii EyeX eye tracker (a device with a Windows SDK): it connects to nothing and gives no samples.
namespace BrivaRix.Eyetracking
{
    public class TobiiEyeXEyetracker : TobiiEyetracker
    {
        public TobiiEyeXEyetracker(bool useLightlyFilteredGaze)
        {
        }

        public override string Name { get { return "Tobii EyeX"; } }
    }
}
