using System;

namespace BrivaRix.Eyetracking.Data
{
	/// <summary>
	/// Abstract class representing a raw line in an IDF file
	/// </summary>
	public abstract class IdfRaw
	{
        /// <summary>
        /// Time of the event in microseconds
        /// </summary>
        public long Microseconds { get; private set; }
        /// <summary>
        /// Experiment trial in which the given event took place
        /// </summary>
        public int Trial { get; private set; }

		/// <summary>
		/// Computed on first read and cached; Microseconds cannot change after construction, so the
		/// cache never goes stale.
		/// </summary>
		private DateTime? time = null;
		/// <summary>
		/// Time of the event
		/// </summary>
		public DateTime Time
        {
            get
            {
                if (!time.HasValue)
                {
                    time = IdfDocumentTimeHelper.DateTimeFromMicroseconds(this.Microseconds);
                }
                return time.Value;
            }
        }

        /// <summary>
        /// constructor filling in required time and trial values
        /// </summary>
        /// <param name="microseconds"></param>
        /// <param name="trial"></param>
        public IdfRaw(long microseconds, int trial)
        {
            this.Microseconds = microseconds;
            this.Trial = trial;
        }

	}
}
