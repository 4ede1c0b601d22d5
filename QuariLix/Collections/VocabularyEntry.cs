/*
 * Defines a word entry with two usage counts and a rating that weights use by the user twice as
 * heavily, plus a plain DTO for ratings computed elsewhere. Entries convert to and from
 * tab-separated record lines.
 */
using System;

namespace QuariLix.Collections
{
    /// <summary>
    /// Carries a word with a rating computed outside an entry, as the edit-distance search
    /// produces.
    /// </summary>
    public class VocabularyEntryDTO : IVocabularyEntry
    {
        #region IVocabularyEntry
        public string Word { get; set; }
        public double Rating { get; set; }
        #endregion
    }

    public class VocabularyEntry : IVocabularyEntry
    {
        #region Constructors
        public VocabularyEntry(string word)
        {
            Word = word;
        }
       #endregion

        #region Fields

        public const double WeightOfGeneralFrequency = 1;
        public const double WeightOfUserFrequency = 2;
        public const double SumOfWeights = WeightOfGeneralFrequency + WeightOfUserFrequency;

        public int Frequency;
        public int FrequencyUser;
        private const char recordLineSeparator = '\t';

        #endregion

        #region IVocabularyEntry
        /// <summary>
        /// Set only by the constructor; Vocabulary uses it as the dictionary key.
        /// </summary>
        public string Word { get; private set; }

        /// <summary>
        /// Weighted mean of the two counts: Frequency 4 and FrequencyUser 1 give (4 + 2) / 3 = 2.
        /// </summary>
        public double Rating
        {
            get
            {
                return (WeightOfGeneralFrequency * Frequency + WeightOfUserFrequency * FrequencyUser) / SumOfWeights;
            }
        }

        public override string ToString()
        {
            return this.Word + " (" + Frequency + "; " + FrequencyUser + ")";
        }

        /// <summary>
        /// Word "cat" with counts 4 and 1 becomes "cat", tab, "4", tab, "1".
        /// </summary>
        public string ToRecordLine()
        {
            return Word + recordLineSeparator + Frequency + recordLineSeparator + FrequencyUser;
        }

        /// <summary>
        /// The word is cut at its first '/' unless that slash is the first character. The second
        /// field is required: a missing field or a non-numeric value throws. The third field is
        /// optional and defaults to 0. Example: "cat/x", tab, "7" gives word "cat", Frequency 7,
        /// FrequencyUser 0.
        /// </summary>
        public static VocabularyEntry ParseRecordLine(string recordLine)
        {
            string[] fields = recordLine.Split(recordLineSeparator);
            string word = fields[0];
            int slashIndex = word.IndexOf('/');
            if(slashIndex > 0)
            {
                word = word.Substring(0, slashIndex);
            }
            int frequency = int.Parse(fields[1]);

            int frequencyUser = 0;
            if(fields.Length > 2)
            {
                frequencyUser = int.Parse(fields[2]);
            }

            return new VocabularyEntry(word) { Frequency = frequency, FrequencyUser = frequencyUser };
        }
        #endregion
    }
}
