/*
 * Signature for TextChanged handlers, which receive the sender and the new text.
 */
namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
}
