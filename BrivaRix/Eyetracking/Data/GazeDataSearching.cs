using System;
using System.Collections.Generic;
using System.Linq;
using QuariLix;

namespace BrivaRix.Eyetracking.Data
{
    /// <summary>
    /// Information about a piece of data found by the method FindPhraseWithinData 
    /// </summary>
    public class GazeDataFoundElementInformation
    {
        /// <summary>
        /// Index of a sample (IGazeDataSample) where the found piece of data was stored
        /// </summary>
        public int RowIndex;
        /// <summary>
        /// Index of a column (IGazeDataSample.Data) where the found piece of data was stored
        /// </summary>
        public int ColumnIndex;
        /// <summary>
        /// Name of a column where the found piece of data was stored
        /// </summary>
        public string ColumnName;
        /// <summary>
        /// Time of data sample (IGazeDataSample) where the found piece of data was stored
        /// </summary>
        public long Microseconds;
        /// <summary>
        /// Time of data sample (IGazeDataSample) where the found piece of data was stored
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// Value of a found piece of data
        /// </summary>
        public StringDouble Value;
    }

    /// <summary>
    /// Methods used for sequential search inside gaze data
    /// </summary>
    public static class GazeDataSearching
    {
        /// <summary>
        /// Searches the gaze data for a whole given phrase. Returns the enumerable list of locations in the data (representing the coordinates in the grid) where the phrase was found.
        /// </summary>
        /// <param name="gazeData"></param>
        /// <param name="phrase"></param>
        /// <returns></returns>
        public static List<GazeDataFoundElementInformation> FindPhraseWithinData(IGazeDataSheet gazeData, string phrase)
        {
            List<GazeDataFoundElementInformation> ret = new List<GazeDataFoundElementInformation>();

            for (int i = 0; i < gazeData.Samples.Count; i++)
            {
                IGazeDataSample s = gazeData.Samples[i];
                // Time and formatted Time are searched as pseudo-columns -2 and -1, ahead of the
                // data columns.
                if (s.Microseconds.ToString().IndexOf(phrase) >= 0)
                {
                    var item = new GazeDataFoundElementInformation()
                    {
                        RowIndex = i,
                        ColumnIndex = -2,
                        ColumnName = "Microseconds",
                        Microseconds = s.Microseconds,
                        Time = s.Time,
                        Value = s.Microseconds,
                    };
                    ret.Add(item);
                }
                // DateTime.ToString uses the current culture, so matches depend on the machine
                // settings.
                if (s.Time.ToString().IndexOf(phrase) >= 0)
                {
                    var item = new GazeDataFoundElementInformation()
                    {
                        RowIndex = i,
                        ColumnIndex = -1,
                        ColumnName = "Time",
                        Microseconds = s.Microseconds,
                        Time = s.Time,
                        Value = s.Time.ToString(),
                    };
                    ret.Add(item);
                }

                // Maps a Data index to a ColumnNames index; sheets with a Type column have three
                // leading columns before the data.
                int ignoreColumnsAtBeggining = 2;
                if (gazeData.ColumnNames.Contains("Type"))
                {
                    ignoreColumnsAtBeggining = 3;
                }

                for (int j = 0; j < s.Data.Count(); j++)
                {
                    string value = s.Data[j].ToString();
                    // The search is a substring match and is case- and culture-sensitive, so a
                    // phrase can match inside a longer number.
                    if (value.IndexOf(phrase) >= 0)
                    {
                        var item = new GazeDataFoundElementInformation()
                        {
                            RowIndex = i,
                            ColumnIndex = j,
                            ColumnName = gazeData.ColumnNames[j + ignoreColumnsAtBeggining],
                            Microseconds = s.Microseconds,
                            Time = s.Time,
                            Value = value,
                        };
                        ret.Add(item);
                    }
                }

            }

            return ret;
        }
    }
}
