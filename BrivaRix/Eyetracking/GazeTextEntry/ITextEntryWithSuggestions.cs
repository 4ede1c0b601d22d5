/*
 * Extends text entry with suggested letters, words and expressions, and an action that accepts the
 * best word.
 */
namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public interface ITextEntryWithSuggestions : ITextEntry
    {
        char[] SuggestedLetters { get; }
        string[] SuggestedWords { get; }
        string[] SuggestedExpressions { get; }

        void UseBestWordSuggestion();
    }
}
