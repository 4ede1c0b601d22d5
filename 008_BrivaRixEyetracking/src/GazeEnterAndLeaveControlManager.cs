using System;
using System.Drawing;
using System.Windows.Forms;
using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking
{
    /// <summary>
    /// Enter-and-leave gaze regions (screen coordinates): an action fires when the gaze passes
    /// through a region. Callbacks run on the UI thread.
    /// </summary>
    public class GazeEnterAndLeaveControlManager : IDisposable
    {
        public GazeEnterAndLeaveControlManager(IEyetracker et, GazeSmoothingFilter filter, EyeSide eyeSide, TimeSpan initialInactivityTime, GazeEnterAndLeaveSettings settings)
        {
            throw new NotImplementedException();
        }

        public int AddRegion(IShape region, Action<int, RegionStateChangedEventArgs> action) { throw new NotImplementedException(); }
        public Control GetControl(int regionId) { throw new NotImplementedException(); }
        public void SuspendRegionGazeInteraction(int regionId) { throw new NotImplementedException(); }
        public void ResumeRegionGazeInteraction(int regionId) { throw new NotImplementedException(); }
        public void DrawRegions(Graphics g, Pen pen, bool drawDebugInformation = false, Control container = null) { throw new NotImplementedException(); }
        public bool Enabled { get; set; }
        public void Dispose() { throw new NotImplementedException(); }
    }
}
