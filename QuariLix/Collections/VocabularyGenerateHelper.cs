/*
 * Builds Vocabulary objects either from free text or from the names of the files in a folder. Both
 * paths first produce a plain string array, which one shared private helper adds to a new
 * Vocabulary through AddWords.
 */
namespace QuariLix.Collections; 

using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// A helper methods to generated vocabularies.
/// </summary>
internal class VocabularyGenerateHelper
{
    private static bool containsOnlyLetters(string s)
    {
        return Regex.IsMatch(s, "^[a-zA-Z]+$");
    }

    public static string[] SplitTextToWords(string text, int minimalWordLength)
    {
        string[] parts = text.Split(new char[] { ' ', '\t', '\n' });
        List<string> words = new List<string>();
        for (int i = 0; i < parts.Length; i++)
        {
            // Lower-casing before the trim means "(Hello)." becomes "hello", and the '\r' left on
            // a token by a "\r\n" line ending is removed.
            string s = parts[i].ToLower().Trim(new char[] { '\r', ' ', '.', ',', ';', '-', '(', ')', '[', ']' });
            // Tokens with inner punctuation, digits or non-ASCII letters, such as "don't" or
            // "abc1", fail the letters-only check and are dropped, and so are empty tokens.
            if (containsOnlyLetters(s) && s.Length >= minimalWordLength)
            {
                words.Add(s);
            }
        }
        return words.ToArray();
    }

    private static Vocabulary createFromWordList(string[] words)
    {
        Vocabulary vocabulary = new Vocabulary(null);
        vocabulary.AddWords(words, false);
        return vocabulary;
    }

    /// <summary>
    /// With the default length of 0, every non-empty all-letter token is kept.
    /// </summary>
    public static Vocabulary CreateFromText(string text, int minimalWordLength = 0)
    {
        return createFromWordList(SplitTextToWords(text, minimalWordLength));
    }

    private static string[] createStringListFromFilenames(string folderPath, bool toLowerCase)
    {
        // Only files directly in the folder are listed; each full path is cut to its name,
        // extension included.
        string[] fileNames = Directory.GetFiles(folderPath);
        for (int i = 0; i < fileNames.Length; i++)
        {
            fileNames[i] = Path.GetFileName(fileNames[i]);
            if (toLowerCase)
            {
                fileNames[i] = fileNames[i].ToLower();
            }
        }
        return fileNames;
    }

    public static Vocabulary CreateFromFilenames(string folderPath, bool toLowerCase = true)
    {
        return createFromWordList(createStringListFromFilenames(folderPath, toLowerCase));
    }
}
