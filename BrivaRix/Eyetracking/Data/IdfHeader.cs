using System;
using System.Collections.Generic;
using System.Linq;

namespace BrivaRix.Eyetracking.Data
{
    /// <summary>
    /// IDF file has a header telling about data and some important info on provided data set
    /// </summary>
    public class IdfHeader
    {
        private const string numberOfSamplesText = "Number of Samples:";
        private const string calibrationAreaText = "Calibration Area:";

        /// <summary>
        /// Comment line describing ALL lines in the header
        /// </summary>
        public List<string> Lines { get; private set; }

        long numberOfSamples = -1;
        int calibrationAreaX = -1;
        int calibrationAreaY = -1;

        /// <summary>
        /// Constructor
        /// </summary>
        public IdfHeader()
        {
            this.Lines = new List<string>();
        }

        /// <summary>
        /// Adds new line to header. Line does not have to have an comment identifier in the beginning.
        /// </summary>
        /// <param name="line"></param>
        public void AddLine(string line)
        {
            if (line != null)
            {
                // The comment marker is stripped and the text trimmed, so Analyze can match the
                // key text at the line start.
                string content = line.StartsWith(GazeDataSettings.CommentMarker) ? line.Substring(GazeDataSettings.CommentMarker.Length) : line;
                Lines.Add(content.Trim());
            }
        }

        public IdfHeader Clone()
        {
            IdfHeader ih = new IdfHeader()
            {
                Lines = this.Lines.ToList<string>(),
            };
            // Analyze must run again, because the parsed fields are not copied, only Lines.
            ih.Analyze();
            return ih;
        }


        /// <summary>
        /// Constructors constructs valid Idf header
        /// </summary>
        /// <param name="numberOfSamples"></param>
        /// <param name="calibrationAreaX"></param>
        /// <param name="calibrationAreaY"></param>
        public IdfHeader(long numberOfSamples, int calibrationAreaX, int calibrationAreaY)
            : this()
        {
            AddLine("##Number of Samples:\t" + numberOfSamples.ToString(GazeDataSettings.DefaultCultureInfo));
            AddLine("##Calibration Area:\t" + calibrationAreaX.ToString(GazeDataSettings.DefaultCultureInfo) + "\t" + calibrationAreaY.ToString(GazeDataSettings.DefaultCultureInfo));
            this.Analyze();
        }


        /// <summary>
        /// Finds important lines in the header and save their values in memory
        /// </summary>
        public void Analyze()
        {
            foreach (string l in this.Lines)
            {
                if (l.StartsWith(numberOfSamplesText))
                {
                    // A value that fails to parse sets the field to 0, not back to -1; the last
                    // matching line wins.
                    long.TryParse(l.Substring(numberOfSamplesText.Length).Trim(), out this.numberOfSamples);
                }
                if (l.StartsWith(calibrationAreaText))
                {
                    // Splitting on tab or space copes with both separators; two spaces in a row
                    // give an empty entry, which TryParse turns into 0.
                    var nums = l.Substring(calibrationAreaText.Length).Trim().Split(new char[] { ' ', '\t' });
                    string x = nums[0].Trim();
                    // Throws IndexOutOfRangeException when the line has only one value.
                    string y = nums[1].Trim();
                    int.TryParse(x, out this.calibrationAreaX);
                    int.TryParse(y, out this.calibrationAreaY);
                }
            }
        }

        /// <summary>
        /// Number of Samples: X - informing how many sample rows are there
        /// </summary>
        public long NumberOfSamples { get { return numberOfSamples; } }
        /// <summary>
        /// Calibration Area: X/Y - informing that in the left-down corner of the screen
        /// between coordinates (0,0) and coordinates given in this line were the coordinates
        /// calibrated (and approximately valid)
        /// </summary>
        public int CalibrationAreaX { get { return calibrationAreaX; } }
        /// <summary>
        /// Calibration Area: X/Y - informing that in the left-down corner of the screen
        /// between coordinates (0,0) and coordinates given in this line were the coordinates
        /// calibrated (and approximately valid)
        /// </summary>
        public int CalibrationAreaY { get { return calibrationAreaY; } }
    }
}
