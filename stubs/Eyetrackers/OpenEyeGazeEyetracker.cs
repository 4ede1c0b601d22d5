// Stand-in for the Open Eye-Gaze eye tracker (a device with a Windows SDK): it connects to nothing and gives no samples.
namespace BrivaRix.Eyetracking
{
    public class OpenEyeGazeEyetracker : AbsentDeviceEyetracker
    {
        public OpenEyeGazeEyetracker(int screenWidth, int screenHeight, bool sendLeftEyeData, bool sendRightEyeData, bool sendAveragedEyeData, int connectionAttempts, int timeoutMiliseconds)
        {
        }

        public override string Name { get { return "Open Eye-Gaze"; } }
    }
}
