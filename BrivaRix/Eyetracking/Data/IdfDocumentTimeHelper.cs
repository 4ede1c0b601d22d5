using System;

namespace BrivaRix.Eyetracking.Data
{
	/// <summary>
	/// Converts IDF microsecond times into .NET ticks, which are 100 ns each.
	/// </summary>
	public static class IdfDocumentTimeHelper
	{
		/// <summary>
		/// Converts SMI ticks value to C# Datatime ticks which are the same as Objet Lab ticks
		/// </summary>
		/// <remarks>
		/// SMI ticks are microseconds while Objet Lab ticks are one tenth of microsecond
		/// </remarks>
		private const long smiTicksToDateTimeTicksCoefficient = 10;

		/// <summary>
		/// Transforms microseconds to .NET DateTime ticks
		/// </summary>
		/// <param name="microseconds"></param>
		/// <returns></returns>
		public static long MicrosecondsToDateTimeTicks(long microseconds)
		{
			// Example: 1500 µs gives 15000 ticks. There is no overflow check.
			return microseconds * smiTicksToDateTimeTicksCoefficient;
		}

        /// <summary>
        /// Converts time in microseconds to TimeSpan
        /// </summary>
        /// <param name="microseconds"></param>
        /// <returns></returns>
        public static TimeSpan TimeSpanFromMicroseconds(long microseconds)
        {
            return TimeSpan.FromTicks(MicrosecondsToDateTimeTicks(microseconds));
        }

        /// <summary>
        /// Converts time in microseconds to DateTime
        /// </summary>
        /// <param name="microseconds"></param>
        /// <returns></returns>
        public static DateTime DateTimeFromMicroseconds(long microseconds)
        {
            // Counts from DateTime.MinValue, so Time carries only the elapsed span and not a real
            // date. Negative input throws.
            return new DateTime(MicrosecondsToDateTimeTicks(microseconds));
        }
	}
}
