/*
 * Holds word entries keyed by word, merges counts when a word arrives again, and ranks entries
 * against a typed pattern. getOrderedEntrySuggestions selects entries by prefix, substring, edit
 * distance or pair codes and orders them by rating. GetSuggestions turns them into case-matched
 * words plus likely next letters weighted by rating. Load and Save go through VocabularyEntry
 * record lines, one per entry, and repeated words in a file are merged on load.
 */
using System;
using System.Linq;

namespace QuariLix.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    public class Vocabulary : IEnumerable<VocabularyEntry>
    {
        #region Private Fields

        /// <summary>
        /// Keys are the words and stay sorted, so Words, Entries, enumeration and Save all run in
        /// key order.
        /// </summary>
        private SortedDictionary<string, VocabularyEntry> items = new SortedDictionary<string, VocabularyEntry>();

        #endregion

        #region Constructor

        /// <summary>
        /// Entries pass through Add, so repeated words in collection merge their counts.
        /// </summary>
        public Vocabulary(IEnumerable<VocabularyEntry> collection = null)
        {
            if (collection != null)
            {
                AddRange(collection);
            }
        }

        #endregion

        #region Properties

        public int Count { get { return items.Count; } }
        /// <summary>
        /// Each call builds new arrays; the entries in Entries are the same objects the dictionary
        /// holds.
        /// </summary>
        public string[] Words { get { return items.Keys.ToArray(); } }
        public VocabularyEntry[] Entries { get { return items.Values.ToArray(); } }

        #endregion

        #region public Methods

        /// <summary>
        /// A new word stores the passed object itself, so later changes to that object show in the
        /// vocabulary. For a known word both counts are added to the stored entry and the passed
        /// object is not kept. Example: stored (3; 1) plus (2; 0) gives (5; 1).
        /// </summary>
        public void Add(VocabularyEntry entry)
        {
            if (!items.Keys.Contains(entry.Word))
            {
                items.Add(entry.Word, entry);
            }
            else
            {
                var updatingEntry = items[entry.Word];
                updatingEntry.Frequency += entry.Frequency;
                updatingEntry.FrequencyUser += entry.FrequencyUser;
            }
        }

        /// <summary>
        /// A new word starts at Frequency 1 and FrequencyUser 0 whatever byUser says; byUser
        /// chooses which count grows only for a known word.
        /// </summary>
        public void Add(string word, bool byUser = false)
        {
            if (!items.Keys.Contains(word))
            {
                items.Add(word, new VocabularyEntry(word) { Frequency = 1, FrequencyUser = 0 });
            }
            else
            {
                var updatingEntry = items[word];
                if (!byUser)
                {
                    updatingEntry.Frequency++;
                }
                else
                {
                    updatingEntry.FrequencyUser++;
                }
            }
        }

        public void AddRange(IEnumerable<VocabularyEntry> entries)
        {
            foreach (var entry in entries)
            {
                Add(entry);
            }
        }

        public void AddFromVocabulary(Vocabulary vocabulary)
        {
            AddRange(vocabulary.Entries);
        }

        /// <summary>
        /// Unlike Add(string, bool), a new word written by the user starts at FrequencyUser 1 and
        /// Frequency 0.
        /// </summary>
        public void AddWord(string word, bool writtenByUser)
        {
            Add(new VocabularyEntry(word) { Frequency = writtenByUser ? 0 : 1, FrequencyUser = writtenByUser ? 1 : 0 });
        }

        public void AddWords(IEnumerable<string> words, bool writtenByUser)
        {
            foreach (var word in words)
            {
                AddWord(word, writtenByUser);
            }
        }

        public bool Remove(string word)
        {
            // False when the word was not present.
            return items.Remove(word);
        }

        public static Vocabulary CreateFromText(string text, int minimalWordLength = 0)
        {
            return VocabularyGenerateHelper.CreateFromText(text, minimalWordLength);
        }

        /// <summary>
        /// Counts from the text are added on top of the current counts, not substituted for them.
        /// </summary>
        public void UpdateUsingText(string text, int minimalWordLength = 0)
        {
            Vocabulary newVocabulary = CreateFromText(text, minimalWordLength);
            AddFromVocabulary(newVocabulary);
        }

        public static Vocabulary CreateFromFilenames(string folderPath, bool toLowerCase)
        {
            return VocabularyGenerateHelper.CreateFromFilenames(folderPath, toLowerCase);
        }

        #endregion

       #region Suggestions

        /// <summary>
        /// Empty builds a new instance on each read, so one caller changing its arrays does not
        /// affect another.
        /// </summary>
        public class Suggestions
        {
            public string[] Words;
            public char[] Letters;

            public static Suggestions Empty { get { return new Suggestions() { Words = new string[0], Letters = new char[0] }; } }
        }

        /// <summary>
        /// Scans every entry in key order and keeps that order; the stable descending sort by
        /// rating later preserves it for equal ratings.
        /// </summary>
        private List<VocabularyEntry> findWordsStartingWith(string pattern, bool usingSupervowel)
        {
            return usingSupervowel ? 
                this.items.Where((System.Collections.Generic.KeyValuePair<string, VocabularyEntry> pair) => pair.Key.StartsWithUsingSupervowel(pattern)).Select((System.Collections.Generic.KeyValuePair<string, VocabularyEntry> pair) => pair.Value).ToList() :
                this.items.Where((System.Collections.Generic.KeyValuePair<string, VocabularyEntry> pair) => pair.Key.StartsWith(pattern)).Select((System.Collections.Generic.KeyValuePair<string, VocabularyEntry> pair) => pair.Value).ToList();
        }

        private List<VocabularyEntry> findWordsContaining(string pattern, bool usingSupervowel)
        {
            return usingSupervowel ? 
                this.items.Where((System.Collections.Generic.KeyValuePair<string, VocabularyEntry> pair) => pair.Key.ContainsUsingSupervowel(pattern)).Select((System.Collections.Generic.KeyValuePair<string, VocabularyEntry> pair) => pair.Value).ToList() :
                this.items.Where((System.Collections.Generic.KeyValuePair<string, VocabularyEntry> pair) => pair.Key.Contains(pattern)).Select((System.Collections.Generic.KeyValuePair<string, VocabularyEntry> pair) => pair.Value).ToList();
        }

        public class LevenshteinSearchingSettings
        {
            /// <summary>
            /// Each read gives a fresh object, so changing it affects only that caller.
            /// </summary>
            public static LevenshteinSearchingSettings Default { get { return new LevenshteinSearchingSettings(); } }

            public double WeightOfLevensteinDistance = 5;
            /// <summary>
            /// Candidates must start with this many leading characters of the pattern; zero or less
            /// compares against every entry.
            /// </summary>
            public int NumberOfFixedLetters = 1;
            /// <summary>
            /// Below zero means no limit; otherwise only distances strictly below it are kept, so 2
            /// keeps distances 0 and 1.
            /// </summary>
            public int ThresholdLevensteinDistance = -1;
            public delegate double RatingAlgorithmHandler(double generalRating, int levensteinDistance);
            /// <summary>
            /// Turns a stored rating and a distance into the search rating. The default gives
            /// rating 2 at distance 1 a score of 2, and at distance 2 a score of 1. An exact match
            /// has distance 0, so a positive rating becomes positive infinity and sorts first.
            /// </summary>
            [NonSerialized]
            public RatingAlgorithmHandler RatingAlgorithm = (double generalRating, int levensteinDistance) =>
                {
                    return generalRating / levensteinDistance;
                };
        }

        private delegate int CalculateDistance(string a, string b); 

        /// <summary>
        /// Returns each candidate paired with its distance, unordered. The pattern must be at least
        /// NumberOfFixedLetters long, or Substring throws ArgumentOutOfRangeException.
        /// </summary>
        private ListKeyValue<VocabularyEntry, int> getEntriesByLevensteinDistance(string pattern, bool usingSupervowel, LevenshteinSearchingSettings settings)
        {
            CalculateDistance calculateDistance = usingSupervowel? new CalculateDistance(TextHelper.CalculateLevenshteinDistanceUsingSupervowel) :  TextHelper.CalculateLevenshteinDistance;

            List<VocabularyEntry> reducedListOfEntries = null;
            if (settings.NumberOfFixedLetters > 0)
            {
                // With one fixed letter, "cot" is compared only with words starting with "c".
                string prefix = pattern.Substring(0, settings.NumberOfFixedLetters);
                reducedListOfEntries = this.findWordsStartingWith(prefix, usingSupervowel);
            }
            else
            {
                reducedListOfEntries = this.items.Values.ToList();
            }

            ListKeyValue<VocabularyEntry, int> distanceWordsList = new ListKeyValue<VocabularyEntry, int>(UniquenessMode.ValuesAndKeys);
            int minimalDistance = int.MaxValue;
            foreach (var entry in reducedListOfEntries)
            {
                int distance = calculateDistance(pattern, entry.Word);

                if (distance < minimalDistance)
                {
                    minimalDistance = distance;
                }

                if (settings.ThresholdLevensteinDistance < 0 || distance < settings.ThresholdLevensteinDistance)
                {
                    distanceWordsList.Add(entry, distance);
                }
            }

            return distanceWordsList;
                
        }    

        private ListKeyValue<VocabularyEntry, int> findLevenstein(string pattern, bool usingSupervowel, LevenshteinSearchingSettings settings)
        {
            return getEntriesByLevensteinDistance(pattern, usingSupervowel, settings);
        }

        /// <summary>
        /// Returns null for a blank pattern. Results are in descending rating order.
        /// </summary>
        private IVocabularyEntry[] getOrderedEntrySuggestions(string pattern, SearchMethod searchMethod = SearchMethod.StartsWith, bool usingSupervowel = false, LevenshteinSearchingSettings levensteinSettings = null)
        {
            if (string.IsNullOrWhiteSpace(pattern))
            {
                return null;
            }

            // Filling in defaults here means the distance branch always has settings to read.
            if (levensteinSettings == null)
            {
                levensteinSettings = LevenshteinSearchingSettings.Default;
            }

            if (searchMethod == SearchMethod.LevensteinDistance)
            {
                // A caller's settings may carry a null RatingAlgorithm, which the distance branch
                // below would call.
                if (levensteinSettings == null || levensteinSettings.RatingAlgorithm == null)
                {
                    throw new Exception("Settings for Levenstein algorithm was not fully provided");
                }
            }

            // Lower-casing happens here, so GetSuggestions still detects capitalisation on the
            // caller's original pattern.
            pattern = pattern.ToLower();

            IEnumerable<IVocabularyEntry> orderedEntries = null;
            switch (searchMethod)
            {
                case SearchMethod.StartsWith:
                default:
                    orderedEntries = findWordsStartingWith(pattern, usingSupervowel).OrderByDescending((entry)=> entry.Rating);
                    break;
                case SearchMethod.Contains:
                    orderedEntries = findWordsContaining(pattern, usingSupervowel).OrderByDescending((entry) => entry.Rating);
                    break;
                case SearchMethod.LevensteinDistance:
                    // The computed rating goes into new DTOs, so stored entries and their ratings
                    // stay unchanged.
                    orderedEntries = from pair in findLevenstein(pattern, usingSupervowel, levensteinSettings)
                                     select new VocabularyEntryDTO()
                                     {
                                         Word = pair.Key.Word,
                                         Rating = levensteinSettings.RatingAlgorithm(pair.Key.Rating, pair.Value)
                                     } into levensteinEntry
                                     orderby levensteinEntry.Rating descending
                                     select levensteinEntry;
                    break;
                case SearchMethod.BCM:
                    // Each BCM search builds a new pair-code index over all keys. BcmWordFinder
                    // lower-cases what it learns, so a returned word is kept only if that
                    // lower-case form is itself a key.
                    orderedEntries = new BcmWordFinder(this.items.Keys).Find(pattern).Where(this.items.ContainsKey).Select(word => this.items[word]).OrderByDescending((entry) => entry.Rating);
                    break;
            }

            // Materialised once, so GetSuggestions can read the result twice without running the
            // search again.
            return orderedEntries.ToArray();
        }

        /// <summary>
        /// Sums entry ratings per character at letterIndex, using a space for an entry no longer
        /// than letterIndex, and returns the characters by total, highest first. Example: after
        /// "ca", entries "cat" (2), "car" (1) and "ca" (3) give ' ', 't', 'r'. For substring and
        /// distance searches the index is still the pattern length, not where the pattern was
        /// found.
        /// </summary>
        private char[] getLettersSuggestions(IEnumerable<IVocabularyEntry> entries, int letterIndex)
        {
            var lettersDictionary = new Dictionary<char, double>();

            foreach (var entry in entries)
            {
                char ch = ' ';
                if (entry.Word.Length > letterIndex)
                {
                    ch = entry.Word[letterIndex];
                }

                if (!lettersDictionary.Keys.Contains(ch))
                {
                    lettersDictionary.Add(ch, entry.Rating);
                }
                else
                {
                    lettersDictionary[ch] += entry.Rating;
                }

            }
            var orderedLetters = from entry in (from entry in lettersDictionary orderby entry.Value descending select entry) select entry.Key;
            return orderedLetters.ToArray();
        }

        /// <summary>
        /// A blank pattern gives Suggestions.Empty. A pattern with only its first letter upper-case
        /// capitalises each word's first letter, an all upper-case pattern upper-cases the words,
        /// and any other pattern leaves words as stored.
        /// </summary>
        public Suggestions GetSuggestions(string pattern, SearchMethod searchMethod = SearchMethod.StartsWith, bool useCapitalisation = true, bool usingSupervowel = false, LevenshteinSearchingSettings levensteinSettings = null)
        {
            var entries = getOrderedEntrySuggestions(pattern, searchMethod, usingSupervowel, levensteinSettings);

            if (entries == null)
            {
                return Suggestions.Empty;
            }

            string[] words = entries.Select((entry) => entry.Word).ToArray();

            if (useCapitalisation)
            {
                TextHelper.Capitalisation pathernCapitalisation = TextHelper.DetectCapitalisation(pattern);
                if (pathernCapitalisation == TextHelper.Capitalisation.OnlyFirstUpper || pathernCapitalisation == TextHelper.Capitalisation.UpperCase)
                {                    
                    for (int i = 0; i < words.Length; i++)
                    {
                        switch (pathernCapitalisation)
                        {
                            case TextHelper.Capitalisation.OnlyFirstUpper:
                                words[i] = words[i].ToFirstUpper();
                                break;
                            case TextHelper.Capitalisation.UpperCase:
                                words[i] = words[i].ToUpper();
                                break;
                        } 
                    }
                }
            }

            // The position just after the typed text.
            int letterIndex = pattern.Length;
            // Letters come from the entries, not the re-cased words, so they keep the stored case.
            var letters = getLettersSuggestions(entries, letterIndex);

            return new Suggestions()
            {
                Words = words,
                Letters = letters
            };
        }
       #endregion

        #region Enumerable

        public IEnumerator<VocabularyEntry> GetEnumerator()
        {
            // Enumerates the live values in key order.
            return items.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Enumerates a snapshot array, so changes during this enumeration do not reach it.
            return this.Entries.GetEnumerator();
        }

        #endregion

        #region Load/Save

        /// <summary>
        /// Every line must parse: an empty line, a line without a tab or a non-numeric count makes
        /// the whole load throw. Lines with the same word merge their counts.
        /// </summary>
        public static Vocabulary Load(string filePath, Encoding encoding)
        {
            string[] recordLines = File.ReadAllLines(filePath, encoding);

            return new Vocabulary(from recordLine in recordLines
                                  select VocabularyEntry.ParseRecordLine(recordLine));
        }

        /// <summary>
        /// Overwrites the file with one line per entry in key order, in the form ParseRecordLine
        /// reads back.
        /// </summary>
        public void Save(string filePath, Encoding encoding)
        {
            var entries = this.Entries;

            var recordLines = (from entry in entries
                               select entry.ToRecordLine()).ToArray<string>();

            File.WriteAllLines(filePath, recordLines, encoding);
        }

        #endregion

        public enum SearchMethod
        {
            StartsWith,
            Contains,
            LevensteinDistance,
            BCM // http: stackoverflow.com/questions/21548411/backwards-character-matching-bcm
        }
    }
}
