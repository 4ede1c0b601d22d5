using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrivaRix.Geometry.WindowsForms;
using PointF = BrivaRix.Geometry.PointF;

namespace BrivaRix.Eyetracking.GazeRuntimeAnalysis
{
	/// <summary>
	/// Fixation gaze regions: a region reacts when a fixation is found inside it and returns to
	/// normal when a fixation lands elsewhere. Callbacks run on the UI thread.
	/// </summary>
	public class GazeFixationControlsManager : IDisposable, IGazeConsumer
	{
		private class FixationRegion : GazeRegion
		{
			public Action<int, RegionStateChangedEventArgs> Reaction, ReturnToNormal;
			public bool Reacted;

			public FixationRegion(Control control, System.Drawing.Rectangle? region) : base(control, region.HasValue ? region.Value.ToBrivaRixRectangle() : null, null) { }
		}

		private readonly GazeEventsRuntimeAnalysisSettings settings;
		private readonly GazePoller poller;
		private FixationRegion[] regions = new FixationRegion[0];
		/// <summary>
		/// The last gaze samples, as many as a fixation needs
		/// </summary>
		private readonly Queue<PointF> samples = new Queue<PointF>();

		/// <param name="settings">Null means GazeEventsRuntimeAnalysisSettings.Default</param>
		/// <param name="timerIntervalMiliseconds">The gaze sampling interval</param>
		public GazeFixationControlsManager(IEyetracker et, GazeEventsRuntimeAnalysisSettings settings, EyeSide eyeSide, double timerIntervalMiliseconds, TimeSpan initialInactivityTime)
		{
			this.settings = settings ?? GazeEventsRuntimeAnalysisSettings.Default;
			poller = new GazePoller(this, et, null, eyeSide, initialInactivityTime, (int)timerIntervalMiliseconds);
		}

		/// <param name="region">The region in screen coordinates</param>
		public int AddRegion(System.Drawing.Rectangle region, Action<int, RegionStateChangedEventArgs> reaction, Action<int, RegionStateChangedEventArgs> returnToNormal)
		{
			return add(new FixationRegion(null, region), reaction, returnToNormal);
		}

		/// <param name="region">The region in the client coordinates of the control's parent, or null for the control's bounds</param>
		public int AddRegion(Control control, System.Drawing.Rectangle? region, Action<int, RegionStateChangedEventArgs> reaction, Action<int, RegionStateChangedEventArgs> returnToNormal)
		{
			return add(new FixationRegion(control, region), reaction, returnToNormal);
		}

		private int add(FixationRegion region, Action<int, RegionStateChangedEventArgs> reaction, Action<int, RegionStateChangedEventArgs> returnToNormal)
		{
			region.Reaction = reaction;
			region.ReturnToNormal = returnToNormal;
			return GazeRegion.Append(ref regions, region);
		}

		public Control GetControl(int regionId) { return regions[regionId].Control; }

		public void DrawRegions(Graphics g, Pen pen)
		{
			GazeRegion.DrawAll(regions, g, pen, false, null);
		}

		public bool Enabled { get; set; } = true;

		public void Dispose()
		{
			Enabled = false;
			poller.Dispose();
		}

		void IGazeConsumer.OnGaze(PointF gaze)
		{
			samples.Enqueue(gaze);
			while (samples.Count > Math.Max(1, settings.PDM_MinimalFixationNumberOfSamples))
				samples.Dequeue();

			PointF fixation;
			if (!findFixation(out fixation))
				return;
			var locator = new GazeLocator(fixation);
			foreach (FixationRegion r in regions)
			{
				if (!Enabled)
					return;
				System.Drawing.Point position = locator.In(r);
				bool inside = r.Contains(position);
				if (inside == r.Reacted)
					continue;
				r.Reacted = inside;
				var action = inside ? r.Reaction : r.ReturnToNormal;
				if (action != null)
					action(r.Id, r.Args(position));
			}
		}

		/// <summary>
		/// Position-dispersion method: the last samples, enough of them, spread no more than the maximal dispersions
		/// </summary>
		private bool findFixation(out PointF centre)
		{
			centre = new PointF(samples.Average(p => p.X), samples.Average(p => p.Y));
			return samples.Count >= settings.PDM_MinimalFixationNumberOfSamples
				&& samples.Max(p => p.X) - samples.Min(p => p.X) <= settings.PDM_MaximalDispersionX
				&& samples.Max(p => p.Y) - samples.Min(p => p.Y) <= settings.PDM_MaximalDispersionY;
		}
	}
}
