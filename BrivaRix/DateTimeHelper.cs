using System;

namespace BrivaRix
{
    /// <summary>
    /// Date and time helpers
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// The current date and time as text that is safe in a file name, e.g. "2024-03-07 09-05-02 123"
        /// </summary>
        public static string CurrentDateTimePathString
        {
            get { return DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss fff", System.Globalization.CultureInfo.InvariantCulture); }
        }
    }
}
