using System;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Settings of the enter-and-leave regions: one action fires when the gaze passes through a
	/// region within the time limits and leaves in the direction it entered
	/// </summary>
	public class GazeEnterAndLeaveSettings
	{
		public AngleCalculatingAlgorithm AngleCalculatingAlgorithm { get; set; } = AngleCalculatingAlgorithm.CombinedMovingAverage;
		public double AngleThresholdDeg { get; set; } = 60;
		public TimeSpan MinimalTimeThreshold { get; set; } = TimeSpan.Zero;
		public TimeSpan MaximalTimeThreshold { get; set; } = TimeSpan.FromMilliseconds(1000);

		public static GazeEnterAndLeaveSettings Default
		{
			get { return new GazeEnterAndLeaveSettings(); }
		}
	}
}
