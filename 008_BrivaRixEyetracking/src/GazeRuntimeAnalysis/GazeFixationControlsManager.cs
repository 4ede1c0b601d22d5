using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.GazeRuntimeAnalysis
{
    /// <summary>
    /// Fixation gaze regions: a region reacts when a fixation is found inside it and returns to
    /// normal when a fixation lands elsewhere. Callbacks run on the UI thread.
    /// </summary>
    public class GazeFixationControlsManager : IDisposable
    {
        /// <param name="settings">Null means GazeEventsRuntimeAnalysisSettings.Default</param>
        public GazeFixationControlsManager(IEyetracker et, GazeEventsRuntimeAnalysisSettings settings, EyeSide eyeSide, double timerIntervalMiliseconds, TimeSpan initialInactivityTime)
        {
            throw new NotImplementedException();
        }

        /// <param name="region">The region in screen coordinates</param>
        public int AddRegion(System.Drawing.Rectangle region, Action<int, RegionStateChangedEventArgs> reaction, Action<int, RegionStateChangedEventArgs> returnToNormal) { throw new NotImplementedException(); }

        /// <param name="region">The region in screen coordinates, or null for the control's bounds on screen</param>
        public int AddRegion(Control control, System.Drawing.Rectangle? region, Action<int, RegionStateChangedEventArgs> reaction, Action<int, RegionStateChangedEventArgs> returnToNormal) { throw new NotImplementedException(); }

        public Control GetControl(int regionId) { throw new NotImplementedException(); }
        public void DrawRegions(Graphics g, Pen pen) { throw new NotImplementedException(); }
        public bool Enabled { get; set; }
        public void Dispose() { throw new NotImplementedException(); }
    }
}
