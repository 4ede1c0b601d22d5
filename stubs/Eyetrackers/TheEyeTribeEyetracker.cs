// Stand-in for the The Eye Tribe eye tracker (a device with a Windows SDK): it connects to nothing and gives no samples.
namespace BrivaRix.Eyetracking
{
    public class TheEyeTribeEyetracker : AbsentDeviceEyetracker
    {
        public TheEyeTribeEyetracker()
        {
        }

        public override string Name { get { return "The Eye Tribe"; } }
    }
}
