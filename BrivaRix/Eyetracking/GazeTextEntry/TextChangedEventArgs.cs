/*
 * Passes a text snapshot, taken when the event is raised, to TextChanged handlers; BaseTextEntry
 * supplies its current Text.
 */
using System;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class TextChangedEventArgs: EventArgs
    {
        public string Text;
        public TextChangedEventArgs(string text)
        {
            Text = text;
        }
    }
}
