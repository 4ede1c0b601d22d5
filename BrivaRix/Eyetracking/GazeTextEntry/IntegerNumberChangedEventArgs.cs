/*
 * Passes the new integer to NumberChanged handlers through a public field.
 */
using System;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class IntegerNumberChangedEventArgs : EventArgs
    {
        public int Number;
    }
}
