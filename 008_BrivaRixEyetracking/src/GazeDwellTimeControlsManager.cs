using System;
using System.Drawing;
using System.Windows.Forms;
using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
    /// <summary>
    /// Dwell-time gaze regions: a region is activated when the gaze settles on it, reacts when the
    /// gaze stays for the dwell time and returns to normal when the gaze leaves. Regions are in
    /// screen coordinates. Callbacks run on the UI thread.
    /// </summary>
    public class GazeDwellTimeControlsManager : IDisposable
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

        public GazeDwellTimeControlsManager(IEyetracker et, GazeSmoothingFilter filter, TimeSpan dwellTime, TimeSpan activationTime, EyeSide eyeSide, TimeSpan initialInactivityTime, ManagerControlType managerControlType = ManagerControlType.Eyetracker, Control container = null)
        {
            throw new NotImplementedException();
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
            throw new NotImplementedException();
        }

        /// <param name="region">The region in screen coordinates, or null for the control's bounds on screen</param>
        public int AddRegion(Control control, IShape region, bool eventHandlingForControlExit, Action<int, RegionStateChangedEventArgs> actionOnControlExit, Action<int, RegionStateChangedEventArgs> actionOnGazeEnter, Action<int, RegionStateChangedEventArgs> actionOnGazeLeave, Action<int, RegionActivationProgressEventArgs> actionOnProgress)
        {
            throw new NotImplementedException();
        }

        public void UpdateRegion(int regionId, IShape region) { throw new NotImplementedException(); }
        public void UpdateRegion(Control control, IShape region) { throw new NotImplementedException(); }
        public void RemoveAllRegions() { throw new NotImplementedException(); }
        public void AllRegionsToNormalState() { throw new NotImplementedException(); }
        public Control GetControl(int regionId) { throw new NotImplementedException(); }
        public IShape GetRegionShape(int regionId) { throw new NotImplementedException(); }
        public ControlGazeState GetRegionState(int regionId) { throw new NotImplementedException(); }
        public void SuspendRegionGazeInteraction(int regionId) { throw new NotImplementedException(); }
        public void ResumeRegionGazeInteraction(int regionId) { throw new NotImplementedException(); }
        public void SuspendRegionGazeInteraction(Control control, bool hideControl) { throw new NotImplementedException(); }
        public void ResumeRegionGazeInteraction(Control control, bool showControl) { throw new NotImplementedException(); }

        /// <summary>
        /// Draws the outlines of the regions, converted to the client coordinates of the container
        /// </summary>
        public void DrawRegions(Graphics g, Pen pen, bool drawDebugInformation = false, Control container = null) { throw new NotImplementedException(); }

        public bool Enabled { get; set; }
        public int Count { get { throw new NotImplementedException(); } }

        /// <summary>
        /// True during the initial inactivity time
        /// </summary>
        public bool IsInitiallyInactive { get { throw new NotImplementedException(); } }

        public void Dispose() { throw new NotImplementedException(); }
    }
}
