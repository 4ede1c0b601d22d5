/*
 * Keeps a sorted string list and answers prefix, substring, edit-distance and pair-code searches
 * over it. Add and AddRange keep the words unique and sorted. The first BCM search builds a
 * BcmWordFinder index, and after that each change rebuilds it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuariLix.Collections
{
    [Obsolete]
    public class SimpleVocabulary : IEnumerable<string>
    {
        #region Fields
        /// <summary>
        /// Re-sorted after every change; unique unless AddVocabulary brings in repeats.
        /// </summary>
        private List<string> words = new List<string>();
        /// <summary>
        /// Stays null until the first BCM search.
        /// </summary>
        private BcmWordFinder bcm;
        #endregion

        #region Constructor
        public SimpleVocabulary(IEnumerable<string> collection = null)
        {
            if (collection != null)
            {
                AddRange(collection);
            }
        }
        #endregion

        #region Methods

        private void sortWords()
        {
            this.words.Sort();
        }

        /// <summary>
        /// A repeated word changes nothing. A new word triggers a full re-sort and, if the index
        /// exists, a full rebuild, so adding many words one by one repeats that work each time.
        /// </summary>
        public void Add(string item)
        {
            if (!this.words.Contains(item))
            {
                this.words.Add(item);
                sortWords();
                updateBcmWords();
            }
        }

        public void AddRange(IEnumerable<string> collection)
        {
            this.words.AddRange(collection);

            //remove repeating words
            this.words = this.words.Distinct().ToList();

            sortWords();
            updateBcmWords();
        }

        /// <summary>
        /// Add the words from the another vocabulary but doesn't check repeating
        /// </summary>
        /// <param name="vocabulary"></param>
        public void AddVocabulary(SimpleVocabulary vocabulary)
        {
            this.words.AddRange(vocabulary.Words);
            sortWords();
            updateBcmWords();
        }

        private static bool containsOnlyLetters(string s)
        {
            return Regex.IsMatch(s, @"^[a-zA-Z]+$");
        }

        //from http://stackoverflow.com/a/6944531
        public static int CalculateLevenshteinDistance(string a, string b)
        {
            // A null or empty input gives the length of the other string.
            if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b))
            {
                return (a ?? "").Length + (b ?? "").Length;
            }

            // distances[i, j] holds the edits needed to turn the first i characters of a into the
            // first j characters of b; row 0 and column 0 count pure deletions or insertions.
            int lengthA = a.Length;
            int lengthB = b.Length;
            var distances = new int[lengthA + 1, lengthB + 1];
            for (int i = 0; i <= lengthA; distances[i, 0] = i++) ;
            for (int j = 0; j <= lengthB; distances[0, j] = j++) ;

            // Each cell takes the cheapest of a deletion, an insertion, or a substitution that
            // costs 0 when the characters match. Example: "cat" to "cut" differ only in the middle
            // letter, so the last cell is 1.
            for (int i = 1; i <= lengthA; i++)
                for (int j = 1; j <= lengthB; j++)
                {
                    int cost = b[j - 1] == a[i - 1] ? 0 : 1;
                    distances[i, j] = Math.Min
                        (
                            Math.Min(
                                distances[i - 1, j] + 1,
                                distances[i, j - 1] + 1
                            ),
                            distances[i - 1, j - 1] + cost
                        );
                }

            // The bottom-right cell compares the two whole strings.
            return distances[lengthA, lengthB];
        }

        #region FindMethods
        private List<string> findStartsWith(string pattern)
        {
            return words.FindAll((string s) => s.StartsWith(pattern));
        }

        private List<string> findContains(string pattern)
        {
            return words.FindAll((string s) => s.Contains(pattern));
        }

        /// <summary>
        /// Returns only the words at the smallest distance found over the whole list.
        /// thresholdDistance below zero means no limit; otherwise words at or above it are left
        /// out. The minimum still counts excluded words, so if the closest word is excluded the
        /// result is empty. Example: "cot" against "cat", "cut" and "dog" gives 1, 1 and 3, so the
        /// result is "cat" and "cut". The OrderBy sees only equal values.
        /// </summary>
        private List<string> getListOrderedByDistance(string pattern, Func<string, string, int> calculateDistance, int thresholdDistance = -1)
        {
            ListKeyValue<string, int> distanceWordsList = new ListKeyValue<string, int>(UniquenessMode.ValuesAndKeys);
            int minimalDistance = int.MaxValue;
            foreach (string word in this.words)
            {
                int distance = calculateDistance(pattern, word);

                if (distance < minimalDistance)
                {
                    minimalDistance = distance;
                }

                if (thresholdDistance < 0 || distance < thresholdDistance)
                {
                    distanceWordsList.Add(word, distance);
                }
            }

            return distanceWordsList.
                    Where((KeyValuePair<string, int> element) => element.Value == minimalDistance).
                    OrderBy((KeyValuePair<string, int> element) => element.Value).
                    Select((KeyValuePair<string, int> element) => element.Key).
                    ToList();
        }

        /// <summary>
        /// Among the closest words, longer ones come first.
        /// </summary>
        private List<string> findLevenstein(string pattern, int thresholdDistance = -1)
        {
            return getListOrderedByDistance(pattern, CalculateLevenshteinDistance, thresholdDistance).
                    OrderByDescending((string element) => element.Length).
                    ToList();
        }

        /// <summary>
        /// While bcm is null nothing is built; once a BCM search has created it, each change
        /// replaces it with a fresh index over the current list.
        /// </summary>
        private void updateBcmWords()
        {
            if (this.bcm == null)
            {
                return;
            }

            this.bcm = new BcmWordFinder(this.words);
        }

        /// <summary>
        /// BcmWordFinder lower-cases what it learns, so the words it returns are lower-case copies.
        /// </summary>
        private List<string> findBCM(string pattern)
        {
            if (this.bcm == null)
            {
                this.bcm = new BcmWordFinder(this.words);
            }

            return this.bcm.Find(pattern);
        }

        
        #endregion

        /// <summary>
        /// A null, empty or whitespace pattern gives a new empty list; an enum value not handled
        /// below falls back to prefix search.
        /// </summary>
        public List<string> Find(string pattern, Vocabulary.SearchMethod searchMethod = Vocabulary.SearchMethod.StartsWith)
        {
            if (string.IsNullOrWhiteSpace(pattern))
            {
                return new List<string>();
            }

            // Only the pattern is lower-cased, so stored words with capitals may not match a
            // prefix or substring search.
            pattern = pattern.ToLower();

            switch (searchMethod)
            {
                case Vocabulary.SearchMethod.StartsWith:
                    return findStartsWith(pattern);
                case Vocabulary.SearchMethod.Contains:
                    return findContains(pattern);
                case Vocabulary.SearchMethod.LevensteinDistance:
                    return findLevenstein(pattern);
                case Vocabulary.SearchMethod.BCM:
                    return findBCM(pattern);
            }

            return findStartsWith(pattern);
        }

        #endregion

        #region IEnumerable
        public IEnumerator<string> GetEnumerator()
        {
            // Enumerates the live list, so changing the vocabulary during enumeration makes the
            // enumerator throw.
            return words.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return words.GetEnumerator();
        }

        public int Length
        {
            get
            {
                return this.words.Count;
            }
        }

        /// <summary>
        /// Returns a copy each time; changing it does not touch the vocabulary.
        /// </summary>
        public string[] Words
        {
            get 
            {
                return this.words.ToArray();
            }
        }

        #endregion
    }
}
