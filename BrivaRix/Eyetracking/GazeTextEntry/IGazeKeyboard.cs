/*
 * Contract for a gaze-driven keyboard that is also a text entry: it exposes its settings and
 * visibility, draws itself into a given rectangle, takes forwarded mouse clicks, and raises events
 * asking the host to redraw, to react to enabling changes, or to close.
 */
using System;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public interface IGazeKeyboard : ITextEntry
    {
        GazeKeyboardSettings Settings { get; }
        bool KeyboardVisible { get; set; }
        /// <summary>
        /// Write-only; listeners learn of changes through EnabledChanged.
        /// </summary>
        bool Enabled { set; }

        bool FullScreenOnly { get; }

        void DrawKeyboard(System.Drawing.Graphics g, System.Drawing.Rectangle area);
        event EventHandler RedrawRequired;
        event EventHandler EnabledChanged;
        event EventHandler ClosingRequired;
        void MouseClicked(System.Drawing.Point cursorLocation);
    }
}
