using System;
using System.Collections.Generic;
using System.IO;

namespace BrivaRix.Eyetracking.Data
{
    public class SimpleGazePositionsSheet : IGazeDataSheet
    {
        public List<IGazeDataSample> Samples
        {
            get; private set;
        }

        /// <summary>
        /// information about stimuli used in the experiment
        /// may be null if experiment was run without stimuli
        /// </summary>
        public List<GazeStimulus> Stimuli
        {
            get;
            set;
        }

        /// <summary>
        /// Gets stimulus for the given time
        /// </summary>
        /// <param name="timeMicroseconds">Time in microseconds</param>
        /// <returns>Null if stimulus for this time doesn't exist</returns>
        public GazeStimulus GetStimulus(long timeMicroseconds)
        {
            if (this.Stimuli == null || this.Stimuli.Count == 0)
            {
                return null;
            }
            foreach (GazeStimulus s in this.Stimuli)
            {
                if (s.IsTimeInRange(timeMicroseconds))
                {
                    return s;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates an instance based on the enumeration of the samples with gaze data
        /// </summary>
        /// <param name="data"></param>
        public SimpleGazePositionsSheet(List<SimpleGazePositionSample> data, List<GazeStimulus> stimuli = null)
        {
            // The list is copied, but the sample objects are shared with the caller's list.
            this.Samples = new List<IGazeDataSample>(data);
            if (stimuli != null)
            {
                // The stimulus list is copied so that later changes to the caller's list do not
                // affect this sheet; the GazeStimulus objects themselves are shared.
                Stimuli = new List<GazeStimulus>();
                Stimuli.AddRange(stimuli);
            }
            else
            {
                Stimuli = null;
            }
        }
        /// <summary>
        /// Creates an instance based on the enumeration of the samples with gaze data
        /// </summary>
        /// <param name="data"></param>
        /// <param name="calibrationAreaX"></param>
        /// <param name="calibrationAreaY"></param>
        public SimpleGazePositionsSheet(List<SimpleGazePositionSample> data, int calibrationAreaX, int calibrationAreaY, List<GazeStimulus> stimuli = null)
            : this(data, stimuli)
        {
            // Clone passes the area only when it is known, so Save writes a known area into the
            // header.
            this.CalibrationAreaX = calibrationAreaX;
            this.CalibrationAreaY = calibrationAreaY;
        }

        /// <summary>
        /// Gets time of the first sample in microseconds
        /// </summary>
        public long StartTimeMicroseconds
        {
            get
            {
                // Throws when there are no samples; this assumes the samples are in time order.
                return this.Samples[0].Microseconds;
            }
        }

        /// <summary>
        /// Gets time of the last sample in microseconds
        /// </summary>
        public long EndTimeMicroseconds
        {
            get
            {
                return this.Samples[this.Samples.Count - 1].Microseconds;
            }
        }

        /// <summary>
        /// Gets the total count of samples
        /// </summary>
        public int SampleCount
        {
            get
            {
                return Samples.Count;
            }
        }

        /// <summary>
        /// Gets the size of X dimension of the area where calibration and validation took place left by SimpleGazePositionSample
        /// (null if not known)
        /// </summary>
        public int? CalibrationAreaX { get; private set; }
        /// <summary>
        /// Gets the size of Y dimension of the area where calibration and validation took place left by SimpleGazePositionSamples
        /// (null if not known)
        /// </summary>
        public int? CalibrationAreaY { get; private set; }

        /// <summary>
        /// Total number of columns grouping Time, Trial, Gaze Pos X, Gaze Pos Y
        /// </summary>
        public int ColumnCount
        {
            get { return 4; }
        }
        /// <summary>
        /// Names of the columns grouping Time, Trial, Gaze Pos X, Gaze Pos Y
        /// </summary>
        public string[] ColumnNames
        {
            get { return new string[] { "Time", "Trial", "X", "Y"}; }
        }
        /// <summary>
        /// Column offset before start of data: time [us], sample type, trial
        /// </summary>
        public int SampleDataColumnOffset
        {
            // The two columns are time and trial.
            get { return 2; }
        }

        /// <summary>
        /// Gets whether left eye data are stored in this data sheet
        /// </summary>
        public bool IsLeftEyeGazePositionPresent
        {
            get { return true; }
        }
        /// <summary>
        /// Gets whether right eye data are stored in this data sheet
        /// </summary>
        public bool IsRightEyeGazePositionPresent
        {
            get { return false; }
        }

        /// <summary>
        /// gets index of a column with x coordinate of left eye gaze position
        /// </summary>
        int IGazeDataSheet.ColumnIndexOfLeftEyeGazePositionXCoordinate
        {
            get { return 0; }
        }

        /// <summary>
        /// gets index of a column with y coordinate of left eye gaze position
        /// </summary>
        int IGazeDataSheet.ColumnIndexOfLeftEyeGazePositionYCoordinate
        {
            get { return 1; }
        }

        /// <summary>
        /// gets index of a column with x coordinate of right eye gaze position
        /// </summary>
        int IGazeDataSheet.ColumnIndexOfRightEyeGazePositionXCoordinate
        {
            get { return -1; }
        }

        /// <summary>
        /// gets index of a column with y coordinate of right eye gaze position
        /// </summary>
        int IGazeDataSheet.ColumnIndexOfRightEyeGazePositionYCoordinate
        {
            get { return -1; }
        }

        /// <summary>
        /// Gets the gaze position in coordinates
        /// </summary>
        /// <param name="recordIndex"></param>
        /// <param name="time"></param>
        /// <param name="leftEyeCoordinates"></param>
        /// <param name="rightEyeCoordinates"></param>
        public void GetGazePosition(int recordIndex, out DateTime time, out GazePositionCoordinates leftEyeCoordinates, out GazePositionCoordinates rightEyeCoordinates)
        {
            // Throws a NullReferenceException if the sample at this index is not a
            // SimpleGazePositionSample.
            SimpleGazePositionSample s = this.Samples[recordIndex] as SimpleGazePositionSample;
            time = s.Time;
            leftEyeCoordinates = s.GazePosition;
            // This sheet never holds right-eye data, so Empty is always returned for it.
            rightEyeCoordinates = GazePositionCoordinates.Empty;
        }

        /// <summary>
        /// Throws exception as this data sheet does not support searching gaze position by time
        /// </summary>
        /// <param name="seconds"></param>
        /// <param name="recordIndex"></param>
        /// <param name="leftEyeCoordinates"></param>
        /// <param name="rightEyeCoordinates"></param>
        void IGazeDataSheet.GetGazePosition(double seconds, out int recordIndex, out GazePositionCoordinates leftEyeCoordinates, out GazePositionCoordinates rightEyeCoordinates, SmoothingType smoothingType, double smoothingRangeInSeconds)
        {
            throw new NotSupportedException("Searching gaze position by time is not supported");
        }

        /// <summary>
        /// Updates the gaze position
        /// </summary>
        /// <param name="recordIndex"></param>
        /// <param name="newLeftEyeCoordinates"></param>
        /// <param name="newRightEyeCoordinates"></param>
        public void UpdateGazePosition(int recordIndex, GazePositionCoordinates newLeftEyeCoordinates, GazePositionCoordinates newRightEyeCoordinates)
        {
            var s = this.Samples[recordIndex] as SimpleGazePositionSample;
            // The right-eye value is ignored because this sheet stores only one eye.
            s.GazePosition = newLeftEyeCoordinates;
        }

        /// <summary>
        /// Throws exception as this data sheet does not store this info
        /// </summary>
        /// <param name="recordIndex"></param>
        /// <param name="leftPupilDiameterX"></param>
        /// <param name="leftPupilDiameterY"></param>
        /// <param name="rightPupilDiameterX"></param>
        /// <param name="rightPupilDiameterY"></param>
        void IGazeDataSheet.GetPupilDiameter(int recordIndex, out double leftPupilDiameterX, out double leftPupilDiameterY, out double rightPupilDiameterX, out double rightPupilDiameterY)
        {
            throw new Exception("No data on pupil diameter stored");
        }

        /// <summary>
        /// Saves gaze data to IDF format file
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="separator"></param>
        /// <param name="subjectName">Name of a subject (pupil)</param>
        /// <param name="description">Description of an experiment</param>
        /// <param name="overrideFile">Specifies whether existing file should be overridden</param>
        /// <param name="formatProvider"></param>
        /// <param name="microsecondsStart">Time of the first sample in microseconds [us] from which we want to save data</param>
        /// <param name="microsecondsEnd">Time of the last sample in microseconds [us] after which data are omitted</param>
        public void Save(string filename, char separator = '\t', string subjectName = null, string description = null, bool overrideFile = false, IFormatProvider formatProvider = null, long microsecondsStart = -1, long microsecondsEnd = -1)
        {
            // The range filter applies only when both limits are non-negative; a single limit
            // given alone is ignored.
            bool timeLimitations = (microsecondsStart >= 0) && (microsecondsEnd >= 0);
            if (timeLimitations && microsecondsEnd <= microsecondsStart)
            {
                throw new ArgumentException("Value of microsecondsEnd is less or equal to value of microsecondsStart");
            }

            Func<long, bool> isTimeInRange =
                delegate(long microseconds)
                {
                    // Both limits are inclusive.
                    return ((!timeLimitations) || ((microseconds >= microsecondsStart) && (microseconds <= microsecondsEnd)));
                };


            if ((!overrideFile) && File.Exists(filename))
            {
                throw new Exception("File already exists '" + filename + "'");
            }

            if (formatProvider == null)
            {
                // The default culture writes numbers with a "." decimal separator and no grouping,
                // whatever the machine culture is.
                formatProvider = GazeDataSettings.DefaultCultureInfo;
            }

            // Capacity covers the samples only; the header lines grow the list beyond it.
            List<string> lines = new List<string>(this.SampleCount + 1);
            // DateTime.Now is formatted with the current culture, not with formatProvider.
            lines.Add("## Date:\t" + DateTime.Now.ToString());
            if (this.Stimuli != null)
            {
                lines.Add("## Trial Count:\t" + this.Stimuli.Count);
            }
            else
            {
                lines.Add("## Trial Count:\t" + "---");
            }
            lines.Add("## Number of Samples:\t" + this.SampleCount);
            if ((CalibrationAreaX != null) && (CalibrationAreaY != null))
            {
                // Header lines always use a tab, whatever separator is passed, so
                // IdfHeader.Analyze can split them on tab or space.
                lines.Add("## Calibration Area:\t" + CalibrationAreaX + "\t" + CalibrationAreaY);
            }
            if (!String.IsNullOrWhiteSpace(subjectName))
            {
                lines.Add("## Subject:\t" + subjectName);
            }
            if (!String.IsNullOrWhiteSpace(description))
            {
                lines.Add("## Description:\t" + description);
            }

            GazeDataColumnNames cn = GazeDataColumnNames.IdfDefault;
            // The stimulus names below follow after one separator, as in the data rows.
            string columnNames = cn.ColumnNameOfTimeTicks + separator + cn.ColumnNameOfRecordType + separator + cn.ColumnNameOfTrialNumber + separator + cn.ColumnNameOfLeftEyeGazePositionXCoordinate + separator + cn.ColumnNameOfLeftEyeGazePositionYCoordinate;
            if (this.Stimuli != null)
            {
                columnNames = columnNames + separator +
                    "Stimuli name" + separator +
                    "Stimuli filepath";
            }

            lines.Add("#" + columnNames);
            IGazeDataSample[] samples = this.Samples.ToArray();
            for (int i = 0; i < this.SampleCount; i++)
            {
                SimpleGazePositionSample d = samples[i] as SimpleGazePositionSample;
                long microseconds = d.Microseconds;
                if (isTimeInRange(microseconds))
                {
                    // Every row is written with the record type "SMP", as in IDF sample lines.
                    string line = microseconds.ToString(formatProvider) + separator + "SMP" + separator + d.Trial.ToString(formatProvider) + separator + d.GazePosition.X.ToString(formatProvider) + separator + d.GazePosition.Y.ToString(formatProvider);
                    // Takes the first stimulus whose range contains this time, so with overlapping
                    // stimuli the earlier one in the list wins.
                    GazeStimulus s = this.GetStimulus(microseconds);
                    if (s != null)
                    {
                        line = line + separator + s.Name + separator + s.AbsoluteFilePath;
                    }
                    else
                    {
                        // Adds two empty fields when no stimulus matches, so rows keep the same
                        // field count as rows with a stimulus.
                        line += separator.ToString() + separator;
                    }
                    lines.Add(line);
                }
            }
            // Writes everything at once, so the file is not touched until all lines are built.
            File.WriteAllLines(filename, lines);
        }

        /// <summary>
        /// Clones an instance of this object
        /// </summary>
        /// <returns></returns>
        public IGazeDataSheet Clone(GazePositionAbsenceHandling gazePositionAbsenceHandling = GazePositionAbsenceHandling.IgnoreGazePositionAbsence)
        {
            List<SimpleGazePositionSample> newSamples = new List<SimpleGazePositionSample>(this.SampleCount);
            foreach (SimpleGazePositionSample s in this.Samples)
            {
                // Each sample is cloned, but Stimuli is passed along and copied into a new list
                // while the GazeStimulus objects stay shared.
                newSamples.Add(s.Clone() as SimpleGazePositionSample);
            }
            // A missing calibration area stays unknown in the new sheet.
            int x = this.CalibrationAreaX == null ? -1 : this.CalibrationAreaX.Value;
            int y = this.CalibrationAreaY == null ? -1 : this.CalibrationAreaY.Value;
            return this.CalibrationAreaX == null ? new SimpleGazePositionsSheet(newSamples, this.Stimuli) : new SimpleGazePositionsSheet(newSamples, x, y, this.Stimuli);
        }
    }
}
