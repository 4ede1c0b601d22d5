/*
 * Fires a region's action when the gaze passes through it. Each sample first gets a movement
 * direction from the gaze's recent history. A region records the time and direction when the gaze
 * enters, and on leaving the action fires only if the time inside falls within the settings'
 * limits and the exit direction lies within the angle threshold of the entry direction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrivaRix.Geometry;
using PointF = BrivaRix.Geometry.PointF;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Enter-and-leave gaze regions (screen coordinates): an action fires when the gaze passes
	/// through a region. Callbacks run on the UI thread.
	/// </summary>
	public class GazeEnterAndLeaveControlManager : IDisposable, IGazeConsumer
	{
		private class PassRegion : GazeRegion
		{
			public Action<int, RegionStateChangedEventArgs> Action;
			public DateTime? EnterTime;
			public PointF EntryDirection;

			/// <summary>
			/// No control and no container, so the region is in screen coordinates.
			/// </summary>
			public PassRegion(IShape shape) : base(null, shape, null) { }
		}

		private const int pollingIntervalMiliseconds = 25;
		/// <summary>
		/// Number of the previous gaze positions whose average the movement direction starts from
		/// </summary>
		private const int movingAverageSamples = 5;

		private readonly GazeEnterAndLeaveSettings settings;
		private readonly GazePoller poller;
		/// <summary>
		/// Replaced as a whole by AddRegion, so a running loop keeps iterating its own copy.
		/// </summary>
		private volatile PassRegion[] regions = new PassRegion[0];
		private readonly Queue<PointF> recentGaze = new Queue<PointF>();

		public GazeEnterAndLeaveControlManager(IEyetracker et, GazeSmoothingFilter filter, EyeSide eyeSide, TimeSpan initialInactivityTime, GazeEnterAndLeaveSettings settings)
		{
			// A null settings argument means the defaults.
			this.settings = settings ?? GazeEnterAndLeaveSettings.Default;
			poller = new GazePoller(this, et, filter, eyeSide, initialInactivityTime, pollingIntervalMiliseconds);
		}

		public int AddRegion(IShape region, Action<int, RegionStateChangedEventArgs> action)
		{
			PassRegion[] table = regions;
			int id = GazeRegion.Append(ref table, new PassRegion(region) { Action = action });
			regions = table;
			return id;
		}

		public Control GetControl(int regionId) { return regions[regionId].Control; }
		public void SuspendRegionGazeInteraction(int regionId) { regions[regionId].Suspended = true; }
		public void ResumeRegionGazeInteraction(int regionId) { regions[regionId].Suspended = false; }

		public void DrawRegions(Graphics g, Pen pen, bool drawDebugInformation = false, Control container = null)
		{
			GazeRegion.DrawAll(regions, g, pen, drawDebugInformation, container);
		}

		/// <summary>
		/// Checked before each region, so an action that disables the manager stops the rest of the
		/// pass.
		/// </summary>
		public bool Enabled { get; set; } = true;

		public void Dispose()
		{
			Enabled = false;
			poller.Dispose();
		}

		void IGazeConsumer.OnGaze(PointF gaze)
		{
			// Computed once per sample, before the regions, so every region sees the same
			// direction and the history grows by exactly one position.
			PointF direction = movementDirection(gaze);
			DateTime now = DateTime.Now;
			var locator = new GazeLocator(gaze);
			foreach (PassRegion r in regions)
			{
				if (!Enabled)
					return;
				System.Drawing.Point position = locator.In(r);
				bool inside = !r.Suspended && r.Contains(position);
				// Unchanged state: still outside, or still inside after entering.
				if (inside == (r.EnterTime != null))
					continue;
				if (inside)
				{
					r.EnterTime = now;
					r.EntryDirection = direction;
					continue;
				}

				// Leaving: suspending a region while the gaze is inside also lands here, clearing
				// the entry without firing.
				TimeSpan timeInside = now - r.EnterTime.Value;
				r.EnterTime = null;
				// Example: entry (10,0), exit (8,6): cos = 80 / (10 × 10) = 0.8, about 36.9
				// degrees, which is within the default 60.
				if (!r.Suspended && r.Action != null
					&& timeInside >= settings.MinimalTimeThreshold && timeInside <= settings.MaximalTimeThreshold
					&& angleDeg(r.EntryDirection, direction) <= settings.AngleThresholdDeg)
					r.Action(r.Id, r.Args(position));
			}
		}

		/// <summary>
		/// Combined moving average: the movement from the average of the previous positions to the gaze
		/// </summary>
		private PointF movementDirection(PointF gaze)
		{
			float x = 0, y = 0;
			int count = recentGaze.Count;
			foreach (PointF p in recentGaze)
			{
				// Dividing each term by count sums straight to the mean of the previous positions,
				// e.g. (0,0) and (10,0) give (5,0), and a gaze at (20,0) yields (15,0).
				x += p.X / count;
				y += p.Y / count;
			}
			// The current gaze is added after averaging, so it never counts in its own direction.
			recentGaze.Enqueue(gaze);
			if (recentGaze.Count > movingAverageSamples)
				recentGaze.Dequeue();
			// With no history the direction is zero, and angleDeg then returns 180.
			return count == 0 ? new PointF() : gaze - new PointF(x, y);
		}

		/// <summary>
		/// The angle between two directions; 180 when either is not a movement
		/// </summary>
		private static double angleDeg(PointF a, PointF b)
		{
			double lengths = a.Length * b.Length;
			// A zero-length direction gives 180, so that pass fires only with a threshold of at
			// least 180.
			if (lengths == 0)
				return 180;
			double cos = (a.X * b.X + a.Y * b.Y) / lengths;
			// Rounding can push cos slightly beyond ±1, where Math.Acos would return NaN; the
			// clamp keeps the angle defined.
			return Math.Acos(Math.Max(-1, Math.Min(1, cos))) * 180 / Math.PI;
		}
	}
}
