/*
 * Carries the advice message and the suggested break length to handlers of a rest request.
 */
using System;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public delegate void RestNeededEventHandler(object sender, RestNeededEventArgs e);

    public class RestNeededEventArgs:EventArgs
    {
        public string Message;
        public TimeSpan BreakLength;

        public RestNeededEventArgs(string message, TimeSpan breakLength)
        {
            Message = message;
            BreakLength = breakLength;
        }
    }
}
