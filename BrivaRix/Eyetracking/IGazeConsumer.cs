using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// A region manager fed by a GazePoller
	/// </summary>
	internal interface IGazeConsumer
	{
		/// <summary>
		/// No gaze is passed on while false
		/// </summary>
		bool Enabled { get; }

		/// <summary>
		/// The (smoothed) gaze in screen pixels, on the UI thread
		/// </summary>
		void OnGaze(PointF gaze);
	}
}
