using System;
using System.Drawing;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Look and timing of the gaze text editor: font, colours and the dwell time of its buttons.
    /// Default builds a fresh instance each time.
    /// </summary>
    public class GazeTextEditorSettings
    {
        public Font Font { get; set; } = new Font(SystemFonts.DefaultFont.FontFamily, 30);
        public Color BackgroundColor { get; set; } = Color.White;
        public Color TextColor { get; set; } = Color.Black;
        public TimeSpan DwellTime { get; set; } = TimeSpan.FromMilliseconds(1000);

        public static GazeTextEditorSettings Default
        {
            get { return new GazeTextEditorSettings(); }
        }
    }
}
