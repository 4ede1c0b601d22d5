using System;
using System.Windows.Forms;
using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Reads the gaze of one eye side from a tracker, through an optional filter, on a WinForms timer, so
	/// that the consumer runs on the UI thread. Nothing is read during the initial inactivity time. The
	/// timer holds its consumer only weakly: a consumer dropped without Dispose stops once it is collected.
	/// </summary>
	internal sealed class GazePoller : IDisposable
	{
		private readonly Timer timer;
		private readonly DateTime activeFrom;

		public GazePoller(IGazeConsumer consumer, IEyetracker et, GazeSmoothingFilter filter, EyeSide eyeSide, TimeSpan initialInactivityTime, int intervalMiliseconds)
		{
			activeFrom = DateTime.Now + initialInactivityTime;
			var weakConsumer = new WeakReference<IGazeConsumer>(consumer);
			timer = new Timer { Interval = Math.Max(1, intervalMiliseconds) };
			timer.Tick += (sender, e) =>
			{
				IGazeConsumer target;
				if (!weakConsumer.TryGetTarget(out target))
				{
					timer.Dispose();
					return;
				}
				if (et == null || !target.Enabled || IsInitiallyInactive)
					return;

				EyeDataSample sample = eyeSide == EyeSide.Left ? et.LeftEyeData : eyeSide == EyeSide.Right ? et.RightEyeData : et.AveragedEyeData;
				if (sample != null)
					target.OnGaze(filter == null ? sample.PositionF : filter.Filter(sample));
			};
			timer.Start();
		}

		public bool IsInitiallyInactive
		{
			get { return DateTime.Now < activeFrom; }
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
