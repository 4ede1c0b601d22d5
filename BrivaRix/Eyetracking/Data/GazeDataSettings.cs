using System.Globalization;

namespace BrivaRix.Eyetracking.Data
{
    /// <summary>
    /// manages all configurable settings connected to gaze data files and data
    /// </summary>
    public static class GazeDataSettings
    {
        /// <summary>
        /// Marker indicating that row is a comment
        /// </summary>
        public const string CommentMarker = "##";
        /// <summary>
        /// Field separator - tabulator
        /// </summary>
        public const char Separator = '\t';

        private static CultureInfo defaultCultureInfo;
        private static CultureInfo getDefaultCultureInfo()
        {
            // Built from the invariant culture, then changed, so files look the same on every
            // machine.
            var ret = new CultureInfo(string.Empty);
            ret.NumberFormat.NumberDecimalSeparator = ".";
            ret.NumberFormat.NumberDecimalDigits = 2;
            ret.NumberFormat.NumberGroupSeparator = "";
            return ret;
        }

        public static CultureInfo DefaultCultureInfo
        {
            get
            {
                // Lazy and not locked; two threads may each build one, which gives equal settings
                // either way.
                if (defaultCultureInfo == null)
                {
                    defaultCultureInfo = getDefaultCultureInfo();
                }
                return defaultCultureInfo;
            }
        }
    }
}
