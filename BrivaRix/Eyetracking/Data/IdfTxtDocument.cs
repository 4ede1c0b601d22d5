using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using QuariLix;

namespace BrivaRix.Eyetracking.Data
{
  /// <summary>
  /// Manages IDF document which can potentially have more than one eye gaze. 
  /// </summary>
  public class IdfTxtDocument : IGazeDataSheet
  {
    /// <summary>
    /// The column names of the important data.
    /// </summary>
    private GazeDataColumnNames gazeDataColumnNames;

    /// <summary>
    /// Stored as "not present" so a new instance without analysis reads as both eyes present; they
    /// are set in the constructor after the column indices are known.
    /// </summary>
    private bool isLeftEyeGazePositionNotPresent;
    private bool isRightEyeGazePositionNotPresent;

    /// <summary>
    /// Gets the IDF header.
    /// </summary>
    public IdfHeader Header { get; private set; }

    /// <summary>
    /// Gets the list of samples.
    /// </summary>
    public List<IGazeDataSample> Samples { get; private set; }
    /// <summary>
    /// Gets list of messages.
    /// </summary>
    public List<IdfMessage> Messages { get; private set; }
    /// <summary>
    /// Gets list of names of columns in sample data lines.
    /// </summary>
    public string[] ColumnNames { get; private set; }

    /// <summary>
    /// Gets the offset of the data columns (type and time) of sample data lines.
    /// </summary>
    public int SampleDataColumnOffset { get; private set; }

    /// <summary>
    /// Gets information about presented stimuli.
    /// </summary>
    /// <remarks><para>Could be empty or not, depending from the document.</para>
    /// <para>The list is ordered by timestamp.</para></remarks>
    public List<GazeStimulus> Stimuli { get; private set; }

    /// <summary>
    /// Gets information about stimulus presented in the samples.
    /// </summary>
    /// <param name="timeMicroseconds">The time of the sought sample in microseconds.</param>
    /// <returns>
    /// Information about stimlus or <c>null</c> if there is no stimulus defined for the sample.
    /// </returns>
    public GazeStimulus GetStimulus(long timeMicroseconds)
    {
      // Stimuli are scanned in list order, so if ranges touch, the first stimulus whose range
      // accepts the time wins.
      foreach (GazeStimulus stimulus in this.Stimuli)
      {
        if (stimulus.IsTimeInRange(timeMicroseconds))
        {
          return stimulus;
        }
      }

      return null;
    }

    /// <summary>
    /// Calibration area horizontal size.
    /// </summary>
    /// <remarks>
    /// <para>This is <see cref="IdfHeader.CalibrationAreaX"/> of the <see cref="Header"/>.</para>
    /// <para>It can be <c>null</c> if there is no calibration area provided in the header.</para>
    /// </remarks>

    public int? CalibrationAreaX
    {
      get
      {
        // A negative header value means no calibration area was given, so it is mapped to null
        // rather than passed on.
        if (this.Header.CalibrationAreaX >= 0)
        {
          return this.Header.CalibrationAreaX;
        }
        return null;
      }
    }

    /// <summary>
    /// Calibration area vertical size.
    /// </summary>
    /// <remarks>
    /// <para>This is <see cref="IdfHeader.CalibrationAreaY"/> of the <see cref="Header"/>.</para>
    /// <para>It can be <c>null</c> if there is no calibration area provided in the header.</para>
    /// </remarks>
    public int? CalibrationAreaY
    {
      get
      {
        if (this.Header.CalibrationAreaY >= 0)
        {
          return this.Header.CalibrationAreaY;
        }
        return null;
      }
    }

    /// <summary>
    /// Gets the number of samples.
    /// </summary>
    public int SampleCount
    {
      get
      {
        if (this.Samples == null)
        {
          return 0;
        }
        return this.Samples.Count;
      }
    }

    /// <summary>
    /// Gets the index of the column of the left eye gaze position data X coordinate in the <see cref="BrivaRix.Eyetracking.Data.IGazeDataSample"/>.
    /// </summary>
#pragma warning disable 1591
    public int ColumnIndexOfLeftEyeGazePositionXCoordinate { get; private set; }
    /// <summary>
    /// Gets the index of the column of the left eye gaze position data Y coordinate in the <see cref="BrivaRix.Eyetracking.Data.IGazeDataSample"/>.
    /// </summary>
    public int ColumnIndexOfLeftEyeGazePositionYCoordinate { get; private set; }
    /// <summary>
    /// Gets the index of the column of the right eye gaze position data X coordinate in the <see cref="BrivaRix.Eyetracking.Data.IGazeDataSample"/>.
    /// </summary>
    public int ColumnIndexOfRightEyeGazePositionXCoordinate { get; private set; }
    /// <summary>
    /// Gets the index of the column of the right eye gaze position data Y coordinate in the <see cref="BrivaRix.Eyetracking.Data.IGazeDataSample"/>.
    /// </summary>
    public int ColumnIndexOfRightEyeGazePositionYCoordinate { get; private set; }

    /// <summary>
    /// Gets the index of the column of the left eye pupil diameter X coordinate in the <see cref="BrivaRix.Eyetracking.Data.IGazeDataSample"/>.
    /// </summary>
    public int ColumnIndexOfLeftPupilDiameterX { get; private set; }
    /// <summary>
    /// Gets the index of the column of the left eye pupil diameter Y coordinate in the <see cref="BrivaRix.Eyetracking.Data.IGazeDataSample"/>.
    /// </summary>
    public int ColumnIndexOfLeftPupilDiameterY { get; private set; }
    /// <summary>
    /// Gets the index of the column of the right eye pupil diameter X coordinate in the <see cref="BrivaRix.Eyetracking.Data.IGazeDataSample"/>.
    /// </summary>
    public int ColumnIndexOfRightPupilDiameterX { get; private set; }
    /// <summary>
    /// Gets the index of the column of the right eye pupil diameter Y coordinate in the <see cref="BrivaRix.Eyetracking.Data.IGazeDataSample"/>.
    /// </summary>
    public int ColumnIndexOfRightPupilDiameterY { get; private set; }
#pragma warning restore 1591

    /// <summary>
    /// Gets the number of columns in the IDF sample data (with time and type columns)
    /// </summary>
    public int ColumnCount { get { return this.ColumnNames.Length; } }

    /// <summary>
    /// Determines whether the left eye gaze position if present in the loaded data.
    /// </summary>
    public bool IsLeftEyeGazePositionPresent { get { return !this.isLeftEyeGazePositionNotPresent; } }
    /// <summary>
    /// Determines whether the right eye gaze position if present in the loaded data.
    /// </summary>
    public bool IsRightEyeGazePositionPresent { get { return !this.isRightEyeGazePositionNotPresent; } }


    /// <summary>
    /// Gets the time of the first sample.
    /// </summary>
    public long StartTimeMicroseconds
    {
      get
      {
        // Throws if there are no samples; callers must check SampleCount first.
        return this.Samples[0].Microseconds;
      }
    }

    /// <summary>
    /// Gets the time of the last sample.
    /// </summary>
    public long EndTimeMicroseconds
    {
      get
      {
        return this.Samples[this.Samples.Count - 1].Microseconds;
      }
    }

    /// <summary>
    /// Parses messages.
    /// </summary>
    /// <param name="stimulusDirectoryName">Either <c>null/Nothing</c> (to ignore) or the name of the directory with the presented stimuli.</param>
    /// <exception cref="System.IO.DirectoryNotFoundException">Thrown if the specified stimulus directory does not exist.</exception>
    private void analyzeMessages(string stimulusDirectoryName = null)
    {
      // Only an explicit non-empty directory is checked; null or empty means names resolve against
      // the current directory.
      if (!String.IsNullOrEmpty(stimulusDirectoryName) && !Directory.Exists(stimulusDirectoryName))
      {
        throw new DirectoryNotFoundException(string.Concat("Directory '", stimulusDirectoryName, "' does not exisist"));
      }
      // Only messages with this prefix become stimuli; the rest of the message text, trimmed, is
      // taken as the stimulus name.
      const string messageStimulusPrefix = "# Message:";
      int messageStimulusPrefixLength = messageStimulusPrefix.Length;
      this.Stimuli = new List<GazeStimulus>();

      foreach (IdfMessage message in this.Messages)
      {
        if (message.Message.StartsWith(messageStimulusPrefix))
        {
          GazeStimulus stimulus = new GazeStimulus()
          {
            Name = message.Message.Substring(messageStimulusPrefixLength).Trim(),
            StartTimeMicroseconds = message.Microseconds,
            Trial = message.Trial,
          };

          string stimulusFileName;
          if (!string.IsNullOrWhiteSpace(stimulusDirectoryName))
          {
            stimulusFileName = Path.Combine(stimulusDirectoryName, stimulus.Name);
          }
          else
          {
            stimulusFileName = stimulus.Name;
          }
          // GetFullPath resolves relative names against the process working directory at load
          // time.
          stimulus.AbsoluteFilePath = Path.GetFullPath(stimulusFileName);

          this.Stimuli.Add(stimulus);
        }
      }

      // Each stimulus ends where the next one starts, and the last one ends at the last sample.
      // This assumes messages are in time order and that there is at least one sample whenever a
      // stimulus exists.
      for (int i = 0; i < this.Stimuli.Count; i++)
      {
        if (i < this.Stimuli.Count - 1)
        {
          this.Stimuli[i].EndTimeMicroseconds = this.Stimuli[i + 1].StartTimeMicroseconds;
        }
        else
        {
          this.Stimuli[i].EndTimeMicroseconds = this.Samples[SampleCount - 1].Microseconds;
        }
      }
    }

    /// <summary>
    /// Initializes the indices column names from <see cref="gazeDataColumnNames" />.
    /// </summary>
    private void analyzeDataColumnNames(GazeDataColumnNames gazeDataColumnNames)
    {
      // -1 marks a column as absent; presence checks and GetPupilDiameter rely on this value.
      this.ColumnIndexOfLeftEyeGazePositionXCoordinate = -1;
      this.ColumnIndexOfLeftEyeGazePositionYCoordinate = -1;
      this.ColumnIndexOfRightEyeGazePositionXCoordinate = -1;
      this.ColumnIndexOfRightEyeGazePositionYCoordinate = -1;

      this.ColumnIndexOfLeftPupilDiameterX = -1;
      this.ColumnIndexOfLeftPupilDiameterY = -1;
      this.ColumnIndexOfRightPupilDiameterX = -1;
      this.ColumnIndexOfRightPupilDiameterY = -1;

      //
      // searching for columns - first without recordtype column
      //
      this.SampleDataColumnOffset = 2;

      if (this.ColumnNames == null)
      {
        throw new Exception("No column names in ColumnNames property");
      }

      for (int nameIndex = 0; nameIndex < this.ColumnCount; nameIndex++)
      {
        string columnName = this.ColumnNames[nameIndex];
        // The offset is only increased when the type column is reached, so a wanted column placed
        // before it would get an index one too high.
        if (columnName == gazeDataColumnNames.ColumnNameOfRecordType)
        {
          this.SampleDataColumnOffset += 1;
        }

        if (columnName.Equals(gazeDataColumnNames.ColumnNameOfLeftEyeGazePositionXCoordinate))
        {
          this.ColumnIndexOfLeftEyeGazePositionXCoordinate = nameIndex - this.SampleDataColumnOffset;
        }
        if (columnName.Equals(gazeDataColumnNames.ColumnNameOfLeftEyeGazePositionYCoordinate))
        {
          this.ColumnIndexOfLeftEyeGazePositionYCoordinate = nameIndex - this.SampleDataColumnOffset;
        }
        if (columnName.Equals(gazeDataColumnNames.ColumnNameOfRightEyeGazePositionXCoordinate))
        {
          this.ColumnIndexOfRightEyeGazePositionXCoordinate = nameIndex - this.SampleDataColumnOffset;
        }
        if (columnName.Equals(gazeDataColumnNames.ColumnNameOfRightEyeGazePositionYCoordinate))
        {
          this.ColumnIndexOfRightEyeGazePositionYCoordinate = nameIndex - this.SampleDataColumnOffset;
        }

        if (columnName.Equals(gazeDataColumnNames.ColumnNameOfLeftEyePupilDiameterXCoordinate))
        {
          this.ColumnIndexOfLeftPupilDiameterX = nameIndex - this.SampleDataColumnOffset;
        }
        if (columnName.Equals(gazeDataColumnNames.ColumnNameOfLeftEyePupilDiameterYCoordinate))
        {
          this.ColumnIndexOfLeftPupilDiameterY = nameIndex - this.SampleDataColumnOffset;
        }
        if (columnName.Equals(gazeDataColumnNames.ColumnNameOfRightEyePupilDiameterXCoordinate))
        {
          this.ColumnIndexOfRightPupilDiameterX = nameIndex - this.SampleDataColumnOffset;
        }
        if (columnName.Equals(gazeDataColumnNames.ColumnNameOfRightEyePupilDiameterYCoordinate))
        {
          this.ColumnIndexOfRightPupilDiameterY = nameIndex - this.SampleDataColumnOffset;
        }
      }
    }

    /// <summary>
    /// Creates an instance of <see cref="BrivaRix.Eyetracking.Data.IdfTxtDocument"/>.
    /// </summary>
    public IdfTxtDocument(
      IdfHeader header,
      string[] columnNames,
      List<IGazeDataSample> data,
      List<IdfMessage> messages,
      GazeDataColumnNames gazeDataColumnNames,
      GazePositionAbsenceHandling gazePositionAbsenceHandling = GazePositionAbsenceHandling.IgnoreGazePositionAbsence)
    {
      // Column names, header, samples and message list are copied so the document does not share
      // mutable state with the caller.
      this.gazeDataColumnNames = gazeDataColumnNames.Clone();
      this.Header = header.Clone();
      this.ColumnNames = columnNames.ToArray();

      this.analyzeDataColumnNames(this.gazeDataColumnNames);

      this.Samples = new List<IGazeDataSample>(data.Count);
      for (int i = 0; i < data.Count; i++)
      {
        this.Samples.Add(data[i].Clone());
      }
      this.Messages = messages.ToList();

      // Called with no directory, so stimulus paths are resolved against the current directory.
      this.analyzeMessages();

      this.isLeftEyeGazePositionNotPresent = this.ColumnIndexOfLeftEyeGazePositionXCoordinate < 0 ||
        this.ColumnIndexOfLeftEyeGazePositionYCoordinate < 0;

      this.isRightEyeGazePositionNotPresent = this.ColumnIndexOfRightEyeGazePositionXCoordinate < 0 ||
        this.ColumnIndexOfRightEyeGazePositionYCoordinate < 0;

      // True when exactly one eye is missing. This is the only case the one-eye handling mode
      // rejects.
      bool leftOrRight = this.isLeftEyeGazePositionNotPresent ^ this.isRightEyeGazePositionNotPresent;

      if (gazePositionAbsenceHandling == GazePositionAbsenceHandling.RaiseExceptionIfOnlyOneEyeGazePositionIsPresent)
      {
        if (leftOrRight)
        {
          if (this.isLeftEyeGazePositionNotPresent)
          {
            throw new Exception("No left eye gaze position data in IDF(Txt) document");
          }
          else if (this.isRightEyeGazePositionNotPresent)
          {
            throw new Exception("No right eye gaze position data in IDF(Txt) document");
          }
        }
      }
      if (gazePositionAbsenceHandling == GazePositionAbsenceHandling.RaiseExceptionIfNoneEyeGazePositionIsPresent)
      {
        if (this.isLeftEyeGazePositionNotPresent && this.isRightEyeGazePositionNotPresent)
        {
          throw new Exception("No gaze position data in IDF(Txt) document");
        }
      }
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <param name="gazePositionAbsenceHandling">The gaze position absence handling.</param>
    /// <returns></returns>
    public IdfTxtDocument Clone(
      GazePositionAbsenceHandling gazePositionAbsenceHandling = GazePositionAbsenceHandling.IgnoreGazePositionAbsence)
    {
      // Passes the document's own data through the constructor, which makes the copies, so the
      // clone can be edited independently.
      return new IdfTxtDocument(this.Header, this.ColumnNames, this.Samples, this.Messages, this.gazeDataColumnNames, gazePositionAbsenceHandling);
    }

    /// <summary>
    /// Loads IDF file to the <see cref="BrivaRix.Eyetracking.Data.IdfTxtDocument"/> object.
    /// </summary>
    /// <param name="filename">Name of the IDF file.</param>
    /// <param name="gazePositionColumnNames">The reference to <see cref="BrivaRix.Eyetracking.Data.GazeDataColumnNames"/>.</param>
    /// <param name="gazePositionAbsenceHandling">Describes what to do in case of absence of some gaze data.</param>
    /// <param name="formatProvider"></param>
    /// <param name="trimEndLines"></param>
    /// <returns>Object with data</returns>
    public static IdfTxtDocument Load(
        string filename,
        GazeDataColumnNames gazePositionColumnNames,
        GazePositionAbsenceHandling gazePositionAbsenceHandling = GazePositionAbsenceHandling.IgnoreGazePositionAbsence,
        IFormatProvider formatProvider = null,
        bool trimEndLines = false /* this should be set to true when the ends of lines are empty */
      )
    {
      IdfHeader header = new IdfHeader();
      List<IGazeDataSample> samples = new List<IGazeDataSample>();
      List<IdfMessage> messages = new List<IdfMessage>();
      string[] columns = null;

      if (!File.Exists(filename))
      {
        throw new FileNotFoundException("File not found '" + filename + "'", filename);
      }

      // Numbers are parsed with the shared default culture unless a provider is given.
      if (formatProvider == null)
      {
        formatProvider = GazeDataSettings.DefaultCultureInfo;
      }

      using (StreamReader reader = new StreamReader(filename))
      {
        string line;
        while ((line = reader.ReadLine()) != null)
        {
          // Lines starting with "##" are header lines at any position; the first other line is
          // taken as the column-name row.
          if (line.StartsWith("##"))
          {
            header.AddLine(line);
          }
          else if (columns == null)
          {
            // A leading '#' is stripped from the column row so the first name matches the
            // configured name.
            columns = line.TrimEnd().TrimStart('#').Split('\t');
          }
          else
          {
            // reading time (StartsWith)
            int tabIndex = line.IndexOf('\t');
            // The time field must be followed by a tab; a line without one makes Substring throw.
            long time = long.Parse(line.Substring(0, tabIndex));

            // removing time
            line = line.Substring(tabIndex).TrimStart();

            if (trimEndLines)
            {
              line = line.TrimEnd();
            }

            // reading data raw type (StartsWith)
            tabIndex = line.IndexOf('\t');
            string dataTemp = line.Substring(0, tabIndex);

            DataRawType dataRawType;
            switch (dataTemp)
            {
            case "SMP":
              dataRawType = DataRawType.SMP;
              break;
            case "MSG":
              dataRawType = DataRawType.MSG;
              break;
            default:
              throw new ArgumentException("Not known data raw type");
            }

            // removing data raw type
            line = line.Substring(tabIndex).TrimStart();
            // Decimal commas become dots so values parse the same whatever format the file uses;
            // the change also affects message text.
            line = line.Replace(',', '.');

            // reading trial number (StartsWith)
            tabIndex = line.IndexOf('\t');
            int trialNumber = int.Parse(line.Substring(0, tabIndex));

            // removing trial number
            line = line.Substring(tabIndex).TrimStart();

            switch (dataRawType)
            {
            case DataRawType.SMP:
              samples.Add(IdfDataSample.ParseData(time, trialNumber, line, formatProvider));

              // indeed dataTemp == 'SMP'
              if (samples.Last().Data.Length + 3 != columns.Length)
              {
                throw new Exception("Invalid number of values in data sample (should be " + columns.Length.ToString() + ")");
              }
              break;

            case DataRawType.MSG:
              messages.Add(new IdfMessage(time, trialNumber, line));
              break;
            }
          }
        }
      }

      // The header is only analysed once all its lines have been collected.
      header.Analyze();

      return new IdfTxtDocument(
        header, columns, samples, messages,
        gazePositionColumnNames, gazePositionAbsenceHandling);
    }

    private enum DataRawType { SMP, MSG }

    private int findRecordIndex(double seconds)
    {
      DateTime time0 = this.Samples[0].Time;
      double seconds_All = (this.Samples.Last().Time - time0).TotalSeconds;
      if (seconds < 0 || seconds > seconds_All)
      {
        throw new ArgumentException("Given time exceeds the data range");
      }
      // The first guess assumes an even sampling rate. Example: 1000 samples over 4 s gives 250
      // per second, so 2.0 s gives index 500.
      double samplesPerSecond = this.Samples.Count / seconds_All;
      int recordIndex = (int)Math.Floor(seconds * samplesPerSecond); // rounded to int
      recordIndex = Math.Max(1, Math.Min(this.Samples.Count - 2, recordIndex)); // so that both neighbours below exist
      // the above value can be not exactly the one we are looking for as the samples may differ one to another in the frequency
      // thus we have to scan the surrounding samples, going left and right to see what are t values there

      double record1Seconds = (this.Samples[1].Time - time0).TotalSeconds;
      // The near-start and near-end cases are handled here so the search loop below can always
      // read a left and a right neighbour.
      if (seconds < 0.5 * record1Seconds)
      {
        return 0;
      }
      else if ((seconds <= record1Seconds) && (seconds >= 0.5 * record1Seconds))
      {
        return 1;
      }

      int lastSampleIndex = this.Samples.Count - 1;
      double recordBeforeLastSeconds = (this.Samples[lastSampleIndex - 1].Time - time0).TotalSeconds;
      double midpointOfLastTwoSeconds = 0.5 * (recordBeforeLastSeconds + seconds_All);
      // Past the second-to-last sample, the answer is whichever of the last two is nearer, split
      // at their midpoint.
      if (seconds > recordBeforeLastSeconds)
      {
        if (seconds < midpointOfLastTwoSeconds)
        {
          return lastSampleIndex - 1;
        }
        else
        {
          return lastSampleIndex;
        }
      }

      // going round:
      while (true)
      {
        double thisRecordDistanceFromSeconds = seconds - (this.Samples[recordIndex].Time - time0).TotalSeconds;
        double leftRecordDistanceFromSeconds = seconds - (this.Samples[recordIndex - 1].Time - time0).TotalSeconds;
        double rightRecordDistanceFromSeconds = seconds - (this.Samples[recordIndex + 1].Time - time0).TotalSeconds;
        // Walks toward the sample nearest to the requested time and stops when neither neighbour
        // is closer; a time midway between two samples gives the later one.
        if (thisRecordDistanceFromSeconds == 0)
        {
          break;
        }
        else if (thisRecordDistanceFromSeconds > 0)
        {
          if (
            Math.Abs(thisRecordDistanceFromSeconds) < Math.Abs(rightRecordDistanceFromSeconds))
          {
            break;
          }
          else
          {
            recordIndex++;
            if (recordIndex > this.Samples.Count - 1)
            {
              recordIndex = this.Samples.Count - 1;
              break;
            }
          }
        }
        else // thisRecordDistanceFromSeconds < 0
        {
          if (
            Math.Abs(thisRecordDistanceFromSeconds) <= Math.Abs(leftRecordDistanceFromSeconds))
          {
            break;
          }
          else
          {
            recordIndex--;
            if (recordIndex < 0)
            {
              recordIndex = 0;
              break;
            }
          }
        }
      }
      return recordIndex;
    }

    /// <summary>
    /// Returns gaze position from each eye (normalized or in pixels depending on the detector) at given position in the table
    /// and the timestamp using a particular internal counter of the detector.
    /// </summary>
    /// <param name="recordIndex">The record index in the table of data (rows).</param>
    /// <param name="time">The time of the requested data.</param>
    /// <param name="leftEyeCoordinates">Gaze position coordinates in the left eye.</param>
    /// <param name="rightEyeCoordinates">Gaze position coordinates in the right eye.</param>
    /// <exception cref="System.IndexOutOfRangeException">Thrown if the record index is out of range.</exception>
    public void GetGazePosition(int recordIndex, out DateTime time, out GazePositionCoordinates leftEyeCoordinates, out GazePositionCoordinates rightEyeCoordinates)
    {
      if (recordIndex < 0 || recordIndex >= this.SampleCount)
      {
        throw new IndexOutOfRangeException("Incorrext record index");
      }

      IGazeDataSample sample = this.Samples[recordIndex];
      time = sample.Time;
      if (this.IsLeftEyeGazePositionPresent)
      {
        leftEyeCoordinates = new GazePositionCoordinates(
          sample.Data[this.ColumnIndexOfLeftEyeGazePositionXCoordinate].ToDouble(),
          sample.Data[this.ColumnIndexOfLeftEyeGazePositionYCoordinate].ToDouble());
      }
      else
      {
        leftEyeCoordinates = GazePositionCoordinates.Empty;
      }
      if (this.IsRightEyeGazePositionPresent)
      {
        rightEyeCoordinates = new GazePositionCoordinates(
          sample.Data[this.ColumnIndexOfRightEyeGazePositionXCoordinate].ToDouble(),
          sample.Data[this.ColumnIndexOfRightEyeGazePositionYCoordinate].ToDouble());
      }
      else
      {
        rightEyeCoordinates = GazePositionCoordinates.Empty;
      }
    }

    /// <summary>
    /// Method allows to get gaze position at defined number of seconds from the beggining.
    /// </summary>
    /// <param name="seconds">The time from the beggining.</param>
    /// <param name="recordIndex">Determines the column (record) number in the table of data that corresponds to the time defined by the <paramref name="seconds" /> parameter.</param>
    /// <param name="leftEyeCoordinates">Gaze position coordinates in the left eye.</param>
    /// <param name="rightEyeCoordinates">Gaze position coordinates in the right eye.</param>
    /// <param name="smoothingType">Type of the smoothing to apply.</param>
    /// <param name="smoothingRangeInSeconds">How far in the past the smoothing should go.</param>
    public void GetGazePosition(double seconds, out int recordIndex, out GazePositionCoordinates leftEyeCoordinates, out GazePositionCoordinates rightEyeCoordinates, SmoothingType smoothingType = SmoothingType.None, double smoothingRangeInSeconds = 0)
    {
      if (smoothingType != SmoothingType.None && smoothingRangeInSeconds < 0)
      {
        throw new ArgumentException("Smoothing range cannot be less than zero");
      }
      recordIndex = this.findRecordIndex(seconds);
      if (smoothingType == SmoothingType.None || smoothingRangeInSeconds == 0)
      {
        DateTime time;
        this.GetGazePosition(recordIndex, out time, out leftEyeCoordinates, out rightEyeCoordinates);
      }
      else
      {
        // The smoothing window is clipped so it never reaches before the first sample.
        smoothingRangeInSeconds = Math.Min(seconds, smoothingRangeInSeconds);
        int firstSmoothedSampleIndex = this.findRecordIndex(seconds - smoothingRangeInSeconds);
        // The window covers the samples from the one found for the earlier time up to recordIndex
        // inclusive, ending at the current sample.
        double smoothedSamplesCount = Math.Min(recordIndex - firstSmoothedSampleIndex, recordIndex) + 1;

        leftEyeCoordinates = GazePositionCoordinates.Zero;
        rightEyeCoordinates = GazePositionCoordinates.Zero;
        double totalCoeficient = 0;
        // EMA weights fall geometrically by the factor 1 - 2/(n+1). Example: n = 3 gives weights
        // 1, 0.5 and 0.25 from newest to oldest.
        double expCoeficient = 1, expDecadeRate = 2.0 / (smoothedSamplesCount + 1);

        for (int i = 0; i < smoothedSamplesCount; i++)
        {
          double smoothingCoeficient = 0;
          switch (smoothingType)
          {
          case SmoothingType.SMA:
            smoothingCoeficient = 1.0;
            break;
          case SmoothingType.WMA:
            // WMA weights fall with i, which walks backwards in time, so newer samples count more.
            smoothingCoeficient = smoothedSamplesCount - i;
            break;
          case SmoothingType.EMA:
            smoothingCoeficient = expCoeficient;
            expCoeficient *= (1.0 - expDecadeRate);
            break;
          default:
            break;
          }
          totalCoeficient += smoothingCoeficient;
          IGazeDataSample sample = this.Samples[recordIndex - i];
          if (this.IsLeftEyeGazePositionPresent)
          {
            leftEyeCoordinates.X += smoothingCoeficient * sample.Data[this.ColumnIndexOfLeftEyeGazePositionXCoordinate].ToDouble();
            leftEyeCoordinates.Y += smoothingCoeficient * sample.Data[this.ColumnIndexOfLeftEyeGazePositionYCoordinate].ToDouble();
          }
          if (this.IsRightEyeGazePositionPresent)
          {
            rightEyeCoordinates.X += smoothingCoeficient * sample.Data[this.ColumnIndexOfRightEyeGazePositionXCoordinate].ToDouble();
            rightEyeCoordinates.Y += smoothingCoeficient * sample.Data[this.ColumnIndexOfRightEyeGazePositionYCoordinate].ToDouble();
          }
        }

        // Weighted sums are divided by the total weight. An absent eye's zero sum is replaced by
        // Empty afterwards.
        leftEyeCoordinates.X /= totalCoeficient;
        leftEyeCoordinates.Y /= totalCoeficient;
        rightEyeCoordinates.X /= totalCoeficient;
        rightEyeCoordinates.Y /= totalCoeficient;

        if (!this.IsLeftEyeGazePositionPresent)
        {
          leftEyeCoordinates = GazePositionCoordinates.Empty;
        }
        if (!this.IsRightEyeGazePositionPresent)
        {
          rightEyeCoordinates = GazePositionCoordinates.Empty;
        }
      }
    }

    /// <summary>
    /// Updates the gaze position data.
    /// </summary>
    /// <param name="recordIndex">Record index.</param>
    /// <param name="newLeftEyeCoordinates">New left eye coordinates.</param>
    /// <param name="newRightEyeCoordinates">New right eye coordinates.</param>
    public void UpdateGazePosition(int recordIndex, GazePositionCoordinates newLeftEyeCoordinates, GazePositionCoordinates newRightEyeCoordinates)
    {
      if (recordIndex < 0 || recordIndex >= this.SampleCount)
      {
        throw new IndexOutOfRangeException("Incorrext record index");
      }

      IGazeDataSample sample = this.Samples[recordIndex];
      // The columns are only written for an eye that is present.
      if (this.IsLeftEyeGazePositionPresent)
      {
        sample.Data[this.ColumnIndexOfLeftEyeGazePositionXCoordinate] = newLeftEyeCoordinates.X;
        sample.Data[this.ColumnIndexOfLeftEyeGazePositionYCoordinate] = newLeftEyeCoordinates.Y;
      }
      if (this.IsRightEyeGazePositionPresent)
      {
        sample.Data[this.ColumnIndexOfRightEyeGazePositionXCoordinate] = newRightEyeCoordinates.X;
        sample.Data[this.ColumnIndexOfRightEyeGazePositionYCoordinate] = newRightEyeCoordinates.Y;
      }
    }

    /// <summary>
    /// Saves the IDF document to the file.
    /// </summary>
    /// <param name="filename">Name of the file to save data.</param>
    /// <param name="overrideFile">Whether current file should be overriden if it already exists.</param>
    /// <param name="formatProvider">Type of format used to save data.</param>
    /// <param name="microsecondsStart">Beginning of the data to save - negative value means data will not be cut at the beginning.</param>
    /// <param name="microsecondsEnd">End of the data to save - negative value means data will not be cut at the end.</param>
    /// <exception cref="System.ArgumentException">Thrown if values of <paramref name="microsecondsStart"/> and <paramref name="microsecondsEnd"/> are invalid.</exception>
    public void Save(string filename, bool overrideFile = false, IFormatProvider formatProvider = null,
      long microsecondsStart = -1, long microsecondsEnd = -1)
    {
      // Trimming applies only when both bounds are non-negative; with one bound alone the whole
      // recording is saved.
      bool timeLimitations = microsecondsStart >= 0 && microsecondsEnd >= 0;

      if (timeLimitations && microsecondsEnd <= microsecondsStart)
      {
        throw new ArgumentException("Value of microsecondsEnd is less or equal to value of microsecondsStart");
      }

      Func<long, bool> checkIfValueIsInSelectedPeriod =
        (microseconds) =>
        {
          return !timeLimitations ||
          (microseconds >= microsecondsStart && microseconds <= microsecondsEnd);
        };

      if (!overrideFile && File.Exists(filename))
      {
        throw new Exception("File already exists '" + filename + "'");
      }

      if (formatProvider == null)
      {
        formatProvider = GazeDataSettings.DefaultCultureInfo;
      }

      using (StreamWriter writer = new StreamWriter(filename))
      {
        string buffer;

        foreach (string headerLine in this.Header.Lines)
        {
          // Header lines are written back with a "## " prefix to match the format Load recognises.
          writer.WriteLine("## " + headerLine);
        }

        // saving column names line
        buffer = "";
        foreach (string colName in this.ColumnNames)
        {
          buffer += colName + "\t";
        }
        // TrimEnd removes the trailing tab left by the loop.
        buffer = buffer.TrimEnd();
        writer.WriteLine(buffer);

        // saving samples/messages
        int messageIndex = 0;

        // Messages are merged into the sample stream by time, so each one is written before the
        // first later sample.
        foreach (IdfDataSample sample in this.Samples)
        {
          // saving messages until some of them goes after the start time of the current sample (if any)
          while (messageIndex < this.Messages.Count && sample.Microseconds > this.Messages[messageIndex].Microseconds)
          {
            if (checkIfValueIsInSelectedPeriod(this.Messages[messageIndex].Microseconds))
            {
              writer.WriteLine(this.Messages[messageIndex].ToString(formatProvider));
            }

            messageIndex++;
          }
          if (checkIfValueIsInSelectedPeriod(sample.Microseconds))
          {
            writer.WriteLine(sample.ToString(formatProvider));
          }
        }
        // saving outstanding messages (if they exist)
        while (messageIndex < this.Messages.Count)
        {
          if (checkIfValueIsInSelectedPeriod(this.Messages[messageIndex].Microseconds))
          {
            writer.WriteLine(this.Messages[messageIndex].ToString(formatProvider));
          }
          messageIndex++;
        }
      }
    }
    /// <summary>
    /// Gets pupil diameter at a give sample.
    /// </summary>
    /// <param name="recordIndex">The sample record index.</param>
    /// <param name="leftPupilDiameterX">The X point left pupil diameter in pixels.</param>
    /// <param name="leftPupilDiameterY">The Y point left pupil diameter in pixels.</param>
    /// <param name="rightPupilDiameterX">The X point right pupil diameter in pixels.</param>
    /// <param name="rightPupilDiameterY">The Y point right pupil diameter in pixels.</param>
    public void GetPupilDiameter(int recordIndex, out double leftPupilDiameterX, out double leftPupilDiameterY,
      out double rightPupilDiameterX, out double rightPupilDiameterY)
    {
      Func<int, IGazeDataSample, double> getValue =
        (columnIndex, dataSample) =>
        {
          // Missing columns (-1) and non-numeric cells both give NaN, so callers test with
          // double.IsNaN.
          return (columnIndex > -1 ? (dataSample.Data[columnIndex].HasDoubleValue ? dataSample.Data[columnIndex].ToDouble() : double.NaN) : double.NaN);
        };

      if (recordIndex < 0 || recordIndex >= this.SampleCount)
      {
        throw new IndexOutOfRangeException("Incorrext record index");
      }

      IGazeDataSample sample = this.Samples[recordIndex];

      leftPupilDiameterX = getValue(this.ColumnIndexOfLeftPupilDiameterX, sample);
      leftPupilDiameterY = getValue(this.ColumnIndexOfLeftPupilDiameterY, sample);

      rightPupilDiameterX = getValue(this.ColumnIndexOfRightPupilDiameterX, sample);
      rightPupilDiameterY = getValue(this.ColumnIndexOfRightPupilDiameterY, sample);
    }
  }
}
