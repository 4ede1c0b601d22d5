using System;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// The gaze keyboard window, painted by GazeKeyboardManager. It is borderless and maximized on
    /// the screen its Left and Top point at, so its client coordinates are screen coordinates for
    /// the gaze regions, and double-buffered against flicker.
    /// </summary>
    public class DrawingForm : Form
    {
        public DrawingForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            DoubleBuffered = true;
        }

        /// <summary>
        /// Covers its screen also where maximizing needs a window manager (X11 without one).
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Bounds = Screen.FromControl(this).Bounds;
            base.OnLoad(e);
        }
    }
}
