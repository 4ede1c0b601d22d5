namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Kind of eye tracker; the numbers are saved in the settings
	/// </summary>
	public enum EyetrackerType
	{
		Mouse = 0,
		SMI = 1,
		OpenEyeGaze = 2,
		TheEyeTribe = 3,
		TobiiEyeX = 4
	}
}
