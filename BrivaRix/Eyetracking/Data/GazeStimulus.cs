namespace BrivaRix.Eyetracking.Data
{
	/// <summary>
	/// Defines behaviour of a single stimulus
	/// </summary>
	/// <remarks>
	/// Two equal instances point to the same image file with the same time behaviour
	/// Two different instances may point to the same image file (!) with different time behaviour (e.g. one eternal at the beggining, second ten seconds before the end)
	/// </remarks>
	public class GazeStimulus
	{
		/// <summary>
		/// Name of this stimulus
		/// </summary>
		public string Name;
		/// <summary>
		/// Order number of a stimulus
		/// </summary>
		public int Trial;
		/// <summary>
		/// Path to image file
		/// </summary>
		public string AbsoluteFilePath;
		/// <summary>
		/// Stimulus permanence according to the GazeStimulus configuration
		/// </summary>
		public StimulusPermanence Permanence;
		/// <summary>
		/// Start time of this stimulus in microseconds [us]
		/// </summary>
		public long StartTimeMicroseconds;
		/// <summary>
		/// Finish time of this stimulus in microseconds [us]
		/// </summary>
		public long EndTimeMicroseconds;

		/// <summary>
		/// Returns time of dwell time of this stimulus
		/// </summary>
		/// <returns></returns>
		public long DwellTime
		{
			get
			{
				// Can be negative when the end time is set before the start time; no check is made
				// here.
				return (this.EndTimeMicroseconds - this.StartTimeMicroseconds);
			}
		}

		/// <summary>
		/// Returns true if the expected time is between start and end times of this stimulus
		/// </summary>
		/// <param name="timeMicroseconds"></param>
		/// <returns></returns>
		public bool IsTimeInRange(long timeMicroseconds)
		{
			// Both ends are inclusive, so a time equal to the end of one stimulus and the start of
			// the next matches both.
			return ((timeMicroseconds >= StartTimeMicroseconds) && (timeMicroseconds <= EndTimeMicroseconds));
		}
		public override string ToString()
		{
			// Times are printed as raw microseconds, not converted to seconds.
			return this.Name + " (" + StartTimeMicroseconds + " - " + EndTimeMicroseconds + ")";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public GazeStimulus()
		{
		}

	}
}
