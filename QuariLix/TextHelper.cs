using System;
using System.Linq;

namespace QuariLix
{
    /// <summary>
    /// Provides set of static method working with Polish language text.
    /// </summary>
	public static class TextHelper
	{
        /// <summary>
        /// The supervowel symbol. It could be put in the text to symbolize unknown vowel.
        /// </summary>
        public const char SupervowelSymbol = '◊';

        /// <summary>
        /// Determines whether the specified char is vowel.
        /// </summary>
        /// <param name="letter">The letter.</param>
        /// <returns>true if letter is a vowel, false otherwise</returns>
        public static bool IsVowel(this char letter)
        {
            // The supervowel is in the list so that a word already transformed still reports its
            // vowel positions. Lowering uses the current culture.
            string vowels = "aeiouyąęóäöü" + SupervowelSymbol;
            return vowels.IndexOf(char.ToLower(letter)) >= 0;
        }

        /// <summary>
        /// Transforms the specified word to supervowel word 
        /// (so it does not contain any vowel but only SupervowelSymbol).
        /// </summary>
        /// <param name="word">The word.</param>
        /// <returns>Supervowel word</returns>
        public static string TransformToSuperVowelWord(string word)
        {
            var wordChar = word.ToCharArray();
            for (int i = 0; i < wordChar.Length; i++)
            {
                // The length is unchanged, so positions in the result line up with the input.
                if (wordChar[i].IsVowel()) wordChar[i] = SupervowelSymbol;
            }
            return new string(wordChar);
        }

        /// <summary>
        /// Calculates the levenshtein distance.
        /// </summary>
        /// <param name="a">The first word.</param>
        /// <param name="b">The second word.</param>
        /// <returns>Levenshtein distance</returns>
        public static int CalculateLevenshteinDistance(string a, string b)
        {
            // A null or empty argument on either side gives the length of the other word.
            if (String.IsNullOrEmpty(a) || String.IsNullOrEmpty(b)) return (a ?? "").Length + (b ?? "").Length;

            var lengthA = a.Length;
            var lengthB = b.Length;
            var distances = new int[lengthA + 1, lengthB + 1];
            // The first column is the cost of deleting i letters of a, and the first row is the
            // cost of inserting j letters of b.
            for (var i = 0; i <= lengthA; distances[i, 0] = i++) ;
            for (var j = 0; j <= lengthB; distances[0, j] = j++) ;

            for (var i = 1; i <= lengthA; i++)
                for (var j = 1; j <= lengthB; j++)
                {
                    var cost = b[j - 1] == a[i - 1] ? 0 : 1;

                    // Each cell takes the cheapest of a deletion, an insertion, or a substitution
                    // that is free on a match. For example, "kot" and "kit" gives 1.
                    distances[i, j] = Math.Min
                        (
                            Math.Min(distances[i - 1, j] + 1, distances[i, j - 1] + 1),
                            distances[i - 1, j - 1] + cost
                        );
                }
            return distances[lengthA, lengthB];
        }

        /// <summary>
        /// Compares two given letters. 
        /// If the first letter is SupervowelSymbol it checks if the second is a vowel.
        /// </summary>
        /// <param name="a">The first letter/symbol.</param>
        /// <param name="b">The second letter/symbol.</param>
        /// <returns>True if letters are the same or one is SupervowelSymbol and the second one is a vowel</returns>
        public static bool CompareLettersWithSupevowel(char a, char b)
        {
            // Only the first argument is read as a wildcard, so the argument order matters: a
            // supervowel in b is compared literally and matches only another supervowel in a.
            if (a == SupervowelSymbol) return IsVowel(b);
            return (a == b);
        }

        /// <summary>
        /// Determines whether the specified word without supervowels is equal to the word containing supervowels.
        /// </summary>
        /// <param name="textWithoutSupervowels">The text without supervowels.</param>
        /// <param name="textWithSupervowels">The text with supervowels.</param>
        /// <returns>True if text are the same</returns>
        public static bool EqualsUsingSupervowel(this string textWithoutSupervowels, string textWithSupervowels)
        {
            int length = textWithoutSupervowels.Length;
            // Comparison is position by position, so texts of different lengths never match.
            if (length != textWithSupervowels.Length) return false;
            for (int i = 0; i < length; i++)
            {
                // The supervowel side is passed first because only the first argument of
                // CompareLettersWithSupevowel is treated as a wildcard.
                if (!CompareLettersWithSupevowel(textWithSupervowels[i], textWithoutSupervowels[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// Check if string receiver starts with the value but recognizing SuperVowel symbol.
        /// </summary>
        /// <param name="s">The string receiver</param>
        /// <param name="value">The value the receiver should start.</param>
        /// <returns>True if given parameter starts with the the given value.</returns>
        public static bool StartsWithUsingSupervowel(this string s, string value)
        {
            // This guard keeps Substring in range. An empty value always matches.
            if (value.Length > s.Length) return false;
            return EqualsUsingSupervowel(s.Substring(0, value.Length), value);
        }

        /// <summary>
        /// Check if string receiver contains the value but recognizing SuperVowel symbol.
        /// </summary>
        /// <param name="s">The string receiver</param>
        /// <param name="value">The value the receiver should contain.</param>
        /// <returns>True if string receiver in given parameter contains the the given value.</returns>
        public static bool ContainsUsingSupervowel(this string s, string value)
        {
            // An empty value is contained in every string, as with string.Contains.
            if (value.Length == 0) return true;
            if (value.Length > s.Length) return false;
            for (int i = 0; i < s.Length; i++)
            {
                // The first character acts as a quick filter, and the full window is compared only
                // where it matches.
                if (CompareLettersWithSupevowel(value[0], s[i]))
                {
                    // Every later start position leaves even less room, so the search can stop
                    // here instead of running on.
                    if (s.Length - i < value.Length) return false;
                    if (EqualsUsingSupervowel(s.Substring(i, value.Length), value)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Calculates the levenshtein distance but which recognize supervowel as unknown vowel.
        /// </summary>
        /// <param name="a">The first word.</param>
        /// <param name="b">The second word.</param>
        /// <returns>Levenshtein distance</returns>
        public static int CalculateLevenshteinDistanceUsingSupervowel(string a, string b)
        {
            if (String.IsNullOrEmpty(a) || String.IsNullOrEmpty(b)) return (a ?? "").Length + (b ?? "").Length;

            var lengthA = a.Length;
            var lengthB = b.Length;
            var distances = new int[lengthA + 1, lengthB + 1];
            for (var i = 0; i <= lengthA; distances[i, 0] = i++) ;
            for (var j = 0; j <= lengthB; distances[0, j] = j++) ;

            for (var i = 1; i <= lengthA; i++)
                for (var j = 1; j <= lengthB; j++)
                {
                    // A supervowel counts as a match only when it is in a. For example, a = "k◊t"
                    // and b = "kot" gives 0, while a = "kot" and b = "k◊t" gives 1.
                    var cost = CompareLettersWithSupevowel(a[i-1], b[j-1]) ? 0 : 1;

                    distances[i, j] = Math.Min
                        (
                            Math.Min(distances[i - 1, j] + 1, distances[i, j - 1] + 1),
                            distances[i - 1, j - 1] + cost
                        );
                }
            return distances[lengthA, lengthB];
        }
        #region char and string extension

        /// <summary>
        /// Returns the word with the first letter in upper case.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>Copy of the original word but with the first letter in upper case</returns>
        public static string ToFirstUpper(this string word, System.Globalization.CultureInfo cultureInfo = null)
        {
            if (cultureInfo == null) cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
            // word[0] throws on an empty string. The rest of the word is lowered with the current
            // culture, not with cultureInfo.
            return char.ToUpper(word[0], cultureInfo) + word.Substring(1).ToLower();
        }

        /// <summary>
        /// Kind of word capitalisation
        /// </summary>
        public enum Capitalisation
        {
            /// <summary>
            /// The lower case word.
            /// </summary>
            LowerCase,
            /// <summary>
            /// The only first upper case word (common in Polish names)
            /// </summary>
            OnlyFirstUpper,
            /// <summary>
            /// The UPPER CASE word
            /// </summary>
            UpperCase,
            /// <summary>
            /// The not regular capitalisation.
            /// </summary>
            NotRegular,
        }

        /// <summary>
        /// Detects the capitalisation in the given word.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>Kind of capitalisation</returns>
        public static Capitalisation DetectCapitalisation(this string word, System.Globalization.CultureInfo cultureInfo = null)
        {
            if (cultureInfo == null) cultureInfo = System.Globalization.CultureInfo.CurrentCulture;

            // Upper case is tested first, so a single capital like "A" and an empty string are
            // reported as UpperCase. The empty string also never reaches ToFirstUpper, which would
            // throw on it.
            if (word.Equals(word.ToUpper(cultureInfo))) return Capitalisation.UpperCase;
            if (word.Equals(word.ToFirstUpper(cultureInfo))) return Capitalisation.OnlyFirstUpper;
            if (word.Equals(word.ToLower(cultureInfo))) return Capitalisation.LowerCase;
            return Capitalisation.NotRegular;
        }

        /// <summary>
        /// Text punctuation marks.
        /// </summary>
        public static char[] PunctuationMarks = { '.', ',', '!', ';', ':', '?' };
        /// <summary>
        /// Text punctuation marks with space char.
        /// </summary>
        public static char[] PunctuationMarksWithSpace = { '.', ',', '!', ';', ':', '?', ' ' };

        /// <summary>
        /// Gets the last word from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>empty string if text is empty. Full text if the text does not contain any word.</returns>
        public static string GetLastWord(this string text)
        {
            // Only punctuation is trimmed here, and spaces are not. For example, "Ala ma kota."
            // gives "kota".
            string new_text = text.TrimEnd(PunctuationMarks);
            if (new_text.Length == 0) return "";

            int index = new_text.LastIndexOfAny(PunctuationMarksWithSpace);
            // With no separator, the untrimmed text is returned, so "kot!" gives "kot!".
            if (index < 0) return text;

            return new_text.Substring(index + 1);
        }

        /// <summary>
        /// Removes the last word from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>if text is empty - empty string. If the text doesn't contain any word - empty string.</returns>
        public static string RemoveLastWord(this string text)
        {
            // Trailing spaces are trimmed as well, so "Ala ma kota. " becomes "Ala ma kota", the
            // space at 6 is found, and the result is "Ala ma".
            string new_text = text.TrimEnd(PunctuationMarksWithSpace);
            if (new_text.Length == 0) return "";

            int index = new_text.LastIndexOfAny(PunctuationMarksWithSpace);
            // A single word with no separator leaves nothing to keep.
            if (index < 0) return "";
            return new_text.Substring(0, index);
        }

        private static char[] charsEndingSentences = { '.', '?', '!' };

        /// <summary>
        /// Determines whether char ends sentence
        /// </summary>
        /// <param name="c">The character.</param>
        /// <returns>True if the character ends a sentence</returns>
        public static bool IsCharEndingSentence(this char c)
        {
            return charsEndingSentences.Contains(c);
        }

        /// <summary>
        /// Gets the last sentence from the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The last sentence</returns>
        public static string GetLastSentence(this string text)
        {
            string new_text = text.TrimEnd(new char[]{' '});
            new_text = new_text.TrimEnd(charsEndingSentences);
            // When no sentence mark is found, -1 + 1 gives 0, so the whole text is one sentence.
            // For example, "Ala ma kota. Ty?" is trimmed to "Ala ma kota. Ty", the '.' sits at 11,
            // and the index becomes 12.
            int index = new_text.Substring(0, new_text.Length).LastIndexOfAny(charsEndingSentences) + 1;
            if (index < 0) index = 0;
            // The cut is taken from the untrimmed text, so the trailing marks stay. An empty char
            // array trims white space, so " Ty?" becomes "Ty?".
            return text.Substring(index).TrimStart(new char[] { });
        }

        /// <summary>
        /// Counts the words in text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The count of words</returns>
        public static int CountWords(this string text)
        {
            string t = text.Trim();
            if (t.Length == 0) return 0;

            int count = 0;
            for (int i = 0; i < t.Length; i++)
			{
                // Each run of consecutive spaces is counted once, at its first space.
                bool previus_is_space = (i > 0) && (t[i - 1] == ' ');
			    if (t[i] == ' ' && !previus_is_space) count++;
			}

            // After Trim there are no leading or trailing spaces, so the word count is the number
            // of gaps plus one. For example, "a  b c" has two gaps and gives 3. Only ' ' separates
            // words, so tabs and newlines do not.
            return count+1;

        }

        #endregion
    }
}
