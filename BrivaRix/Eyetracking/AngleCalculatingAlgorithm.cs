namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// How the direction of the gaze entering and leaving a region is calculated
	/// </summary>
	public enum AngleCalculatingAlgorithm
	{
		CombinedMovingAverage
	}
}
