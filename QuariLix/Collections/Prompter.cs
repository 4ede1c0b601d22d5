/*
 * Wraps a Vocabulary loaded from vocabulary.voc together with fixed search options. Setting
 * SearchPattern runs a search and refreshes SuggestedWords and SuggestedLetters. WordWasUsedByUser
 * counts a typed word in memory, and SaveChanges writes all counts back to the same file.
 */
using System;
using System.Linq;
using System.Text;

namespace QuariLix.Collections
{
    public class Prompter
    {
        #region Fields

        /// <summary>
        /// Search options fixed at construction and applied to every search.
        /// </summary>
        private Vocabulary.SearchMethod searchMethod;
        private bool usingSupervowel;
        private Vocabulary.LevenshteinSearchingSettings levenshteinSettings;
        /// <summary>
        /// A relative path, resolved against the process's current directory for both loading and
        /// saving.
        /// </summary>
        private string vocabularyFilePath = "vocabulary.voc";
        private Vocabulary vocabulary;
        private string searchPattern = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Throws when the file is missing or holds no entries, so a constructed Prompter starts
        /// with a non-empty vocabulary.
        /// </summary>
        public Prompter(      
            Vocabulary.SearchMethod searchMethod = Vocabulary.SearchMethod.StartsWith,
            bool usingSupervowel = false,
            Vocabulary.LevenshteinSearchingSettings levenshteinSettings = null)
        {
            this.searchMethod = searchMethod;
            this.usingSupervowel = usingSupervowel;
            // A null value is replaced by default settings inside each search.
            this.levenshteinSettings = levenshteinSettings;

            if (!System.IO.File.Exists(vocabularyFilePath))
            {
                throw new Exception("Vocabulary file does not exist");
            }

            this.vocabulary = Vocabulary.Load(vocabularyFilePath, Encoding.UTF8);
            if(this.vocabulary.Count == 0)
            {
                throw new Exception("Vocabulary file is empty");
            }
        }

        #endregion

        #region Properties

        public Vocabulary Vocabulary { get { return this.vocabulary; } }

        public string SearchPattern 
        {
            get
            {
                return this.searchPattern;
            }
            // Each assignment searches the whole vocabulary with capitalisation matching on; a
            // blank pattern gives empty arrays, not null.
            set
            {
                this.searchPattern = value;
                var suggestions = this.vocabulary.GetSuggestions(this.searchPattern, searchMethod, true, usingSupervowel, levenshteinSettings);
                this.SuggestedWords = suggestions.Words;
                this.SuggestedLetters = suggestions.Letters;
            }
        }
        /// <summary>
        /// Both stay null until SearchPattern is first assigned.
        /// </summary>
        public string[] SuggestedWords { get; private set; }
        public char[] SuggestedLetters { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Adds one to the word's user count, or creates the entry with a user count of 1. The
        /// change stays in memory until SaveChanges.
        /// </summary>
        public void WordWasUsedByUser(string word)
        {
            if(word.Contains(TextHelper.SupervowelSymbol))
            {
                throw new Exception("Attempt to add word with supervowel to vocabulary");
            }

            this.vocabulary.AddWord(word, true);
        }

        /// <summary>
        /// Overwrites the file with every entry in key order, one tab-separated line each.
        /// </summary>
        public void SaveChanges()
        {
            this.vocabulary.Save(this.vocabularyFilePath, Encoding.UTF8);
        }

        #endregion
    }
}
