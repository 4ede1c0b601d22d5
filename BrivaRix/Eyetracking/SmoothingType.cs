namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Smoothing of gaze positions; every kind other than None is a moving average
	/// </summary>
	public enum SmoothingType
	{
		None,
		Average,
		ArithmeticMeanMovingWindow,
		SimpleMoving
	}
}
