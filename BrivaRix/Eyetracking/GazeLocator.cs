using System.Windows.Forms;
using BrivaRix.Geometry;
using BrivaRix.Geometry.WindowsForms;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Converts one gaze position into the coordinates of the regions, once per reference control in a row
	/// </summary>
	internal class GazeLocator
	{
		private readonly System.Drawing.Point screen;
		private Control lastReference;
		private System.Drawing.Point lastPosition;

		public GazeLocator(PointF screenGaze)
		{
			lastPosition = screen = screenGaze.ToPoint().ToSystemDrawingPoint();
		}

		public System.Drawing.Point In(GazeRegion region)
		{
			Control reference = region.Reference;
			if (reference != lastReference)
			{
				lastReference = reference;
				lastPosition = reference == null || reference.IsDisposed ? screen : reference.PointToClient(screen);
			}
			return lastPosition;
		}
	}
}
