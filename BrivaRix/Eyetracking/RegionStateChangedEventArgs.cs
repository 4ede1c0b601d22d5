using System;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Arguments of a gaze region's state change
	/// </summary>
	public class RegionStateChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The region's id and centre, which the keyboards pass, are not kept: the reactions read only the control and the gaze.
		/// </summary>
		/// <param name="control">The region's control, or null for a region given by a shape only</param>
		/// <param name="gazePosition">The gaze position in the region's coordinates (screen pixels, or the client coordinates of the container or of the control's parent)</param>
		public RegionStateChangedEventArgs(int regionId, Control control, System.Drawing.Point gazePosition, System.Drawing.Point regionCenter)
		{
			Control = control;
			GazePosition = gazePosition;
		}

		public Control Control { get; private set; }
		public System.Drawing.Point GazePosition { get; private set; }
	}
}
