using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.YouTube
{
    /// <summary>
    /// Fits the player forms, designed for a 1366x768 screen, to the screen they are shown on
    /// </summary>
    public static class ControlsRescalingHelper
    {
        /// <summary>
        /// The size of a player designed at designPlayerWidth x designPlayerHeight for a designScreenWidth x
        /// designScreenHeight screen, scaled to the form's screen with its proportions kept
        /// </summary>
        public static Size FitPlayerToScreen(int designScreenHeight, int designScreenWidth, int designPlayerHeight, int designPlayerWidth, Form form)
        {
            Rectangle screen = Screen.FromControl(form).Bounds;
            float scale = Math.Min((float)screen.Width / designScreenWidth, (float)screen.Height / designScreenHeight);
            return new Size((int)(designPlayerWidth * scale), (int)(designPlayerHeight * scale));
        }

        /// <summary>
        /// Scales the positions and sizes of the form's controls from the size the form was designed at to its
        /// screen
        /// </summary>
        public static void FitFormToScreen(Form form, Size originalSize)
        {
            Rectangle screen = Screen.FromControl(form).Bounds;
            var factor = new SizeF((float)screen.Width / originalSize.Width, (float)screen.Height / originalSize.Height);
            foreach (Control control in form.Controls)
            {
                control.Scale(factor);
            }
        }
    }
}
