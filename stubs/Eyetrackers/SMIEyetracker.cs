// Stand-in for the SMI iViewX eye tracker (a device with a Windows SDK): it connects to nothing and gives no samples.
namespace BrivaRix.Eyetracking
{
    public class SMIEyetracker : AbsentDeviceEyetracker
    {
        public SMIEyetracker()
        {
        }

        public override string Name { get { return "SMI iViewX"; } }
    }
}
