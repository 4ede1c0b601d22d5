using System;

namespace BrivaRix.Eyetracking.Data
{
	/// <summary>
	/// Stores a single message in an IDF file
	/// </summary>
	/// <remarks>
	/// Examples of a few messages from IDF files:
	/// 5761000	MSG	0	!CAL VALIDATION HV9 GOOD LX 1.002 RX 0.271 LY 0.923 RY 0.052 
	/// 8181125	MSG	2	Wait for timer to start
	/// </remarks>
	public class IdfMessage : IdfRaw
	{
        /// <summary>
        /// Message text
        /// </summary>
        public string Message { get; private set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="microseconds"></param>
		/// <param name="trial"></param>
		/// <param name="message"></param>
		public IdfMessage(long microseconds, int trial, string message) : base(microseconds, trial)
		{
            this.Message = message;
		}

        /// <summary>
        /// Returns a string representation in the format used in the SMI IDF format file
        /// </summary>
        /// <returns></returns>
        public string ToString(IFormatProvider formatProvider)
        {
            // The message is written unchanged; a tab inside it would split it into extra fields.
            return this.Microseconds.ToString(formatProvider) + "\tMSG\t" + this.Trial.ToString(formatProvider) + "\t" + this.Message;
        }
        public override string ToString()
        {
            return ToString(GazeDataSettings.DefaultCultureInfo);
        }
	}
}
