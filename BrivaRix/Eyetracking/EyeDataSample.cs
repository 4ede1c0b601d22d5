using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Handler of the eye data events
	/// </summary>
	public delegate void EyeDataUpdatedEventHandler(EyeDataSample sample);

	/// <summary>
	/// One gaze sample of one eye (or the averaged eyes), in screen pixels
	/// </summary>
	public class EyeDataSample
	{
		public EyeDataSample(PointF positionF, EyeSide eyeSide)
		{
			PositionF = positionF;
			EyeSide = eyeSide;
		}

		public PointF PositionF { get; private set; }

		/// <summary>
		/// The position rounded to whole pixels
		/// </summary>
		public Point Position
		{
			get { return PositionF.ToPoint(); }
		}

		public EyeSide EyeSide { get; private set; }
	}
}
