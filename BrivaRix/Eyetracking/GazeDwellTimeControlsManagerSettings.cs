/*
 * Holds every constructor argument of GazeDwellTimeControlsManager in public fields with defaults,
 * so a caller sets only what differs.
 */
using System;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Everything a GazeDwellTimeControlsManager is created with
	/// </summary>
	public class GazeDwellTimeControlsManagerSettings
	{
		public IEyetracker Eyetracker;
		public GazeSmoothingFilter Filter;
		public TimeSpan DwellTime = TimeSpan.FromMilliseconds(1000);
		/// <summary>
		/// Zero activates a region on its first sample inside, since an elapsed time of 0 is not
		/// below it.
		/// </summary>
		public TimeSpan ActivationTime = TimeSpan.Zero;
		public EyeSide EyeSide = EyeSide.Averaged;
		public TimeSpan InitialInactivityTime = TimeSpan.Zero;
		public GazeDwellTimeControlsManager.ManagerControlType ManagerControlType = GazeDwellTimeControlsManager.ManagerControlType.Eyetracker;
		public Control Container;

		public static GazeDwellTimeControlsManagerSettings Default
		{
			// A new object on each read, so changing one copy leaves later defaults untouched.
			get { return new GazeDwellTimeControlsManagerSettings(); }
		}
	}
}
