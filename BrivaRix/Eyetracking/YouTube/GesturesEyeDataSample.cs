using System;

namespace BrivaRix.Eyetracking.YouTube
{
	/// <summary>
	/// One gaze sample with the eyes' state, for the analysis of blinks and gaze gestures
	/// </summary>
	public struct GesturesEyeDataSample
	{
		public BrivaRix.Geometry.PointF PositionF { get; set; }

		public DateTime Time { get; set; }

		public bool LeftEyeClosed { get; set; }

		public bool RightEyeClosed { get; set; }

		public bool BothEyesClosed
		{
			get { return LeftEyeClosed && RightEyeClosed; }
		}

		public bool BothEyesOpended
		{
			get { return !LeftEyeClosed && !RightEyeClosed; }
		}
	}
}
