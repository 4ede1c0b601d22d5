using System;
using QuariLix;

namespace BrivaRix.Eyetracking.Data
{
	/// <summary>
	/// Stores one gaze position per sample, which the sheet reports as left-eye data; there is no
	/// right-eye value.
	/// </summary>
	public class SimpleGazePositionSample : IGazeDataSample
	{
		public long Microseconds
        {
            get; private set; }

        /// <summary>
        /// trial number for given sample
        /// </summary>
        public int Trial
        {
            get; private set;
        }

        /// <summary>
        /// Gaze position for a given sample
        /// </summary>
        public GazePositionCoordinates GazePosition { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="microseconds"></param>
        /// <param name="trial"></param>
        /// <param name="gazePosition"></param>
        public SimpleGazePositionSample(long microseconds, int trial, GazePositionCoordinates gazePosition)
        {
            this.Microseconds = microseconds;
            // Time is computed once from Microseconds here; since both setters are private, the
            // two stay in step.
            this.Time = IdfDocumentTimeHelper.DateTimeFromMicroseconds(Microseconds);
            this.Trial = trial;
            this.GazePosition = gazePosition;
        }

        /// <summary>
        /// string representation of sample data
        /// </summary>
        public StringDouble[] Data
        {
            get
            {
                // Index 0 is X and index 1 is Y, matching the left-eye column indices the sheet
                // reports.
                return new StringDouble[] { this.GazePosition.X, this.GazePosition.Y };
            }
        }

        /// <summary>
        /// time for a given sample
        /// </summary>
        public DateTime Time
        {
            get; private set;
        }

        public IGazeDataSample Clone()
        {
            // GazePositionCoordinates is a struct, so the position is copied by value into the
            // clone.
            return new SimpleGazePositionSample(this.Microseconds, this.Trial, this.GazePosition);
        }
    }
}
