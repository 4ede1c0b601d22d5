/*
 * Holds the colours, fonts and spacing for drawing gaze text-entry windows and their buttons as
 * public fields that callers may change directly. It starts with a light scheme, and SetDarkColors
 * switches it to a dark one.
 */
using System.Drawing;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class GazeTextEntryAppsSettings
    {
        public Color WindowBackgroundColor = SystemColors.Control;
        public Color WindowForegroundColor = SystemColors.ControlText;

        public Font Font = new Font(SystemFonts.DefaultFont.FontFamily, 30);
        public Font SmallFont = new Font(SystemFonts.DefaultFont.FontFamily, 25);

        public int OuterMargin = 20;
        public int InnerMargin = 10;
        public int BorderWidth = 1;

        public Color DefaultButtonBackgroundColor = Color.White;
        public Color DefaultButtonForegroundColor = Color.Black;
        public Color ActivatedButtonBackgroundColor = Color.White;
        public Color ActivatedButtonForegroundColor = Color.Navy;
        public Color InactiveButtonBackgroundColor = Color.White;
        public Color InactiveButtonForegroundColor = Color.Gray;
        public Color ActivationProgressBarColor = Color.Blue;
        
        
        /// <summary>
        /// These are not stored separately: they return the default button colours on every access,
        /// so SetDarkColors or any change to those fields moves them too.
        /// </summary>
        public Color ControlsBackgroundColor
        {
            get { return DefaultButtonBackgroundColor; }
        }
        public Color ControlsForegroundColor
        {
            get { return DefaultButtonForegroundColor; }
        }

        public static GazeTextEntryAppsSettings Default
        {
            // Returns a new instance on each call, so changing one result leaves later ones with
            // the light scheme.
            get { return new GazeTextEntryAppsSettings(); }
        }

        /// <summary>
        /// Changes only colour fields; fonts and margins stay as they were.
        /// </summary>
        public void SetDarkColors()
        {
            WindowBackgroundColor = Color.Black;
            WindowForegroundColor = Color.Lime;

            DefaultButtonBackgroundColor = Color.FromArgb(255, 15, 15, 15);
            DefaultButtonForegroundColor = Color.Lime;

            ActivatedButtonBackgroundColor = Color.FromArgb(255, 15, 15, 15);
            ActivatedButtonForegroundColor = Color.Yellow;

            InactiveButtonBackgroundColor = Color.FromArgb(255, 15, 15, 15);
            InactiveButtonForegroundColor = Color.Gray;

            ActivationProgressBarColor = Color.White;
        }
    }
}
