/*
 * Signature for NumberChanged handlers, which receive the sender and the new number.
 */
namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public delegate void IntegerNumberChangedEventHandler(object sender, IntegerNumberChangedEventArgs e);
}
