namespace BrivaRix.Eyetracking.Data
{
	/// <summary>
	/// Defines a position of a gaze at the given time
	/// </summary>
	public struct GazeTimeAndPosition
	{
		/// <summary>
		/// Gets or sets the time in microseconds
		/// </summary>
		public long TimeMicroseconds;
		/// <summary>
		/// Gets or sets the position of a gaze
		/// </summary>
		public GazePositionCoordinates Position;

		/// <summary>
		/// Initialises the instance of the structure
		/// </summary>
		/// <param name="timeMicroseconds"></param>
		/// <param name="position"></param>
		public GazeTimeAndPosition(long timeMicroseconds, GazePositionCoordinates position)
		{
			TimeMicroseconds = timeMicroseconds;
			Position = position;
		}

		/// <summary>
		/// Rescales value of the gaze position
		/// </summary>
		/// <param name="scaleFactor"></param>
		public void RescalePosition(double scaleFactor)
		{
			// Produces a new value through operator *, which always returns a non-empty instance,
			// so an Empty position loses its empty flag after rescaling.
			this.Position = scaleFactor * this.Position;
		}
	}
}
