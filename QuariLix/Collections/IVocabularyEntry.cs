namespace QuariLix.Collections; 


/// <summary>
/// One entry in the vocabulary.
/// </summary>
public interface IVocabularyEntry
{
    /// <summary>
    /// The text the entry stands for.
    /// </summary>
    string Word { get; }

    /// <summary>
    /// Score attached to the word.
    /// </summary>
    double Rating { get; }
}
