using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// An eye tracker giving gaze positions in screen pixels
	/// </summary>
	public interface IEyetracker
	{
		string Name { get; }

		bool Connect(EyetrackerConnectionSettings connectionSettings, ref string message);

		bool Disconnect(ref string message);

		/// <summary>
		/// The newest sample of the left eye (null before the first one)
		/// </summary>
		EyeDataSample LeftEyeData { get; }

		EyeDataSample RightEyeData { get; }

		EyeDataSample AveragedEyeData { get; }

		/// <summary>
		/// Raised for every new averaged sample, possibly outside the UI thread
		/// </summary>
		event EyeDataUpdatedEventHandler AveragedEyeDataUpdated;

		/// <summary>
		/// False while the eye is not detected, e.g. closed
		/// </summary>
		bool LeftEyeDetected { get; }

		bool RightEyeDetected { get; }

		/// <summary>
		/// Added to every left-eye position
		/// </summary>
		PointF LeftEyeOffset { get; set; }

		PointF RightEyeOffset { get; set; }

		PointF AveragedEyeOffset { get; set; }
	}
}
