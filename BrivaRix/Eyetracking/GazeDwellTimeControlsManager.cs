using System;
using System.Drawing;
using System.Windows.Forms;
using BrivaRix.Geometry;
using PointF = BrivaRix.Geometry.PointF;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Dwell-time gaze regions: a region is activated when the gaze settles on it, reacts when the
	/// gaze stays for the dwell time and returns to normal when the gaze leaves. Regions are in
	/// screen coordinates, or in the container's client coordinates when a container is given.
	/// Callbacks run on the UI thread.
	/// </summary>
	public class GazeDwellTimeControlsManager : IDisposable, IGazeConsumer
	{
		public enum ManagerControlType
		{
			Eyetracker,
			Mouse,
			Control,
			RingControl,
			SwitchReactions,
			RegionsOnlyNotCallibrator
		}

		public enum ControlGazeState
		{
			Normal,
			Activated,
			Reaction
		}

		private class DwellRegion : GazeRegion
		{
			public bool RepeatWhileGazeStays;
			public Action<int, RegionStateChangedEventArgs> Reaction, Activation, ReturnToNormal;
			public Action<int, RegionActivationProgressEventArgs> Progress;
			public ControlGazeState State;
			public DateTime? EnterTime;
			public System.Drawing.Point Gaze;
			public bool Removed;

			public DwellRegion(Control control, IShape shape, Control container) : base(control, shape, container) { }
		}

		private const int pollingIntervalMiliseconds = 25;

		private readonly TimeSpan dwellTime;
		private readonly TimeSpan activationTime;
		private readonly Control container;
		private readonly GazePoller poller;
		/// <summary>
		/// Indexed by region id; replaced on every change (on the UI thread), read from any thread
		/// </summary>
		private volatile DwellRegion[] regions = new DwellRegion[0];
		private volatile bool enabled = true;

		public GazeDwellTimeControlsManager(IEyetracker et, GazeSmoothingFilter filter, TimeSpan dwellTime, TimeSpan activationTime, EyeSide eyeSide, TimeSpan initialInactivityTime, ManagerControlType managerControlType = ManagerControlType.Eyetracker, Control container = null)
		{
			this.dwellTime = dwellTime;
			this.activationTime = activationTime;
			this.container = container;
			poller = new GazePoller(this, et, filter, eyeSide, initialInactivityTime, pollingIntervalMiliseconds);
		}

		public GazeDwellTimeControlsManager(GazeDwellTimeControlsManagerSettings settings)
			: this(settings.Eyetracker, settings.Filter, settings.DwellTime, settings.ActivationTime, settings.EyeSide, settings.InitialInactivityTime, settings.ManagerControlType, settings.Container)
		{
		}

		/// <param name="eventHandlingForControlExit">True: the region returns to normal after its reaction, so a gaze that stays fires it again</param>
		/// <param name="actionOnControlExit">The reaction, when the dwell time has passed</param>
		/// <param name="actionOnGazeEnter">The activation, when the gaze has settled on the region</param>
		/// <param name="actionOnGazeLeave">The return to normal, when the gaze leaves</param>
		/// <param name="actionOnProgress">Dwell progress, a fraction from 0 to 1</param>
		public int AddRegion(IShape region, bool eventHandlingForControlExit = true, Action<int, RegionStateChangedEventArgs> actionOnControlExit = null, Action<int, RegionStateChangedEventArgs> actionOnGazeEnter = null, Action<int, RegionStateChangedEventArgs> actionOnGazeLeave = null, Action<int, RegionActivationProgressEventArgs> actionOnProgress = null)
		{
			return add(new DwellRegion(null, region, container), eventHandlingForControlExit, actionOnControlExit, actionOnGazeEnter, actionOnGazeLeave, actionOnProgress);
		}

		/// <param name="region">The region in the client coordinates of the control's parent, or null for the control's bounds</param>
		public int AddRegion(Control control, IShape region, bool eventHandlingForControlExit, Action<int, RegionStateChangedEventArgs> actionOnControlExit, Action<int, RegionStateChangedEventArgs> actionOnGazeEnter, Action<int, RegionStateChangedEventArgs> actionOnGazeLeave, Action<int, RegionActivationProgressEventArgs> actionOnProgress)
		{
			return add(new DwellRegion(control, region, container), eventHandlingForControlExit, actionOnControlExit, actionOnGazeEnter, actionOnGazeLeave, actionOnProgress);
		}

		private int add(DwellRegion region, bool repeat, Action<int, RegionStateChangedEventArgs> reaction, Action<int, RegionStateChangedEventArgs> activation, Action<int, RegionStateChangedEventArgs> returnToNormal, Action<int, RegionActivationProgressEventArgs> progress)
		{
			region.RepeatWhileGazeStays = repeat;
			region.Reaction = reaction;
			region.Activation = activation;
			region.ReturnToNormal = returnToNormal;
			region.Progress = progress;
			DwellRegion[] table = regions;
			int id = GazeRegion.Append(ref table, region);
			regions = table;
			return id;
		}

		public void UpdateRegion(int regionId, IShape region)
		{
			regions[regionId].Shape = region;
		}

		/// <param name="region">The region in the client coordinates of the control's parent</param>
		public void UpdateRegion(Control control, IShape region)
		{
			foreach (DwellRegion r in regions)
				if (r.Control == control)
					r.Shape = region;
		}

		/// <summary>
		/// Removes the regions; the ids of new regions start from 0 again
		/// </summary>
		public void RemoveAllRegions()
		{
			foreach (DwellRegion r in regions)
				r.Removed = true;
			regions = new DwellRegion[0];
		}

		public void AllRegionsToNormalState()
		{
			foreach (DwellRegion r in regions)
			{
				r.EnterTime = null;
				toNormal(r);
			}
		}

		public Control GetControl(int regionId) { return regions[regionId].Control; }
		public IShape GetRegionShape(int regionId) { return regions[regionId].CurrentShape; }
		public ControlGazeState GetRegionState(int regionId) { return regions[regionId].State; }
		public void SuspendRegionGazeInteraction(int regionId) { regions[regionId].Suspended = true; }
		public void ResumeRegionGazeInteraction(int regionId) { regions[regionId].Suspended = false; }

		/// <summary>
		/// Suspends the control's regions; may be called from any thread (the control is hidden on its UI thread)
		/// </summary>
		public void SuspendRegionGazeInteraction(Control control, bool hideControl) { setSuspended(control, true, hideControl); }

		public void ResumeRegionGazeInteraction(Control control, bool showControl) { setSuspended(control, false, showControl); }

		private void setSuspended(Control control, bool suspended, bool changeVisibility)
		{
			foreach (DwellRegion r in regions)
				if (r.Control == control)
					r.Suspended = suspended;

			if (!changeVisibility)
				return;
			Action setVisible = () => control.Visible = !suspended;
			if (control.InvokeRequired)
				control.BeginInvoke(setVisible);
			else
				setVisible();
		}

		/// <summary>
		/// Draws the outlines of the regions, converted to the client coordinates of the container
		/// </summary>
		public void DrawRegions(Graphics g, Pen pen, bool drawDebugInformation = false, Control container = null)
		{
			GazeRegion.DrawAll(regions, g, pen, drawDebugInformation, container ?? this.container);
		}

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				// A dwell does not carry over a disabled time.
				foreach (DwellRegion r in regions)
					r.EnterTime = null;
			}
		}

		public int Count { get { return regions.Length; } }

		/// <summary>
		/// True during the initial inactivity time
		/// </summary>
		public bool IsInitiallyInactive { get { return poller.IsInitiallyInactive; } }

		public void Dispose()
		{
			enabled = false;
			poller.Dispose();
		}

		void IGazeConsumer.OnGaze(PointF gaze)
		{
			DateTime now = DateTime.Now;
			var locator = new GazeLocator(gaze);
			foreach (DwellRegion r in regions)
			{
				// A callback may disable or dispose the manager or remove the regions.
				if (!enabled)
					return;
				if (r.Removed)
					continue;

				r.Gaze = locator.In(r);
				bool inside = !r.Suspended && r.Contains(r.Gaze);
				if (!inside || (r.State == ControlGazeState.Reaction && r.RepeatWhileGazeStays))
				{
					// Leaving, or restarting a repeating region after its reaction.
					r.EnterTime = inside ? now : (DateTime?)null;
					toNormal(r);
					continue;
				}
				if (r.State == ControlGazeState.Reaction)
					continue;

				if (r.EnterTime == null)
					r.EnterTime = now;
				TimeSpan elapsed = now - r.EnterTime.Value;
				if (r.State == ControlGazeState.Normal)
				{
					if (elapsed < activationTime)
						continue;
					r.State = ControlGazeState.Activated;
					raise(r.Activation, r);
					if (r.State != ControlGazeState.Activated)
						continue;
				}

				if (r.Progress != null)
					r.Progress(r.Id, new RegionActivationProgressEventArgs(dwellTime <= TimeSpan.Zero ? 1 : Math.Min(1, elapsed.TotalMilliseconds / dwellTime.TotalMilliseconds)));
				if (elapsed >= dwellTime && r.State == ControlGazeState.Activated)
				{
					r.State = ControlGazeState.Reaction;
					raise(r.Reaction, r);
				}
			}
		}

		private void toNormal(DwellRegion r)
		{
			if (r.State == ControlGazeState.Normal)
				return;
			r.State = ControlGazeState.Normal;
			raise(r.ReturnToNormal, r);
		}

		private static void raise(Action<int, RegionStateChangedEventArgs> action, DwellRegion r)
		{
			if (action != null)
				action(r.Id, r.Args(r.Gaze));
		}
	}
}
