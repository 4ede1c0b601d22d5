using System;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Progress of a dwell on a gaze region
	/// </summary>
	public class RegionActivationProgressEventArgs : EventArgs
	{
		public RegionActivationProgressEventArgs(double percent)
		{
			Percent = percent;
		}

		/// <summary>
		/// The elapsed part of the dwell time, a fraction from 0 to 1
		/// </summary>
		public double Percent { get; private set; }
	}
}
