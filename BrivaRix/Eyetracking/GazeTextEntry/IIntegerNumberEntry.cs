/*
 * Contract for a source of an integer value that has a provider name, can be reset, and reports
 * changes.
 */
namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public interface IIntegerNumberEntry
    {
        string NumberProviderName { get; }
        int Number { get; }
        void Clear();
        event IntegerNumberChangedEventHandler NumberChanged;
    }
}
