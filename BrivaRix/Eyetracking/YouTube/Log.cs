/*
 * Collects timestamped action and error lines in memory and writes them out as a
 * semicolon-separated file. The static constructor calls Reset, which records the start time and
 * adds two header lines prefixed with '#'. Add and AddError then append one line each, whose first
 * field is the milliseconds elapsed since that start. Save writes all buffered lines to the
 * working directory, under a name built from the optional subject name and a date-time string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;

namespace BrivaRix.Eyetracking.YouTube
{
    public static class Log
    {
        public enum AcionType
        {
            None,
            Play,
            Pause,
            Rewind,
            FastForward,
            SetPlaybackTime,
            SetVolume,
            VolumeUp,
            VolumeDown,
            SetBrightness,
            BrightnessUp,
            BrightnessDown,
            RelativePanelUp,
            RelativePanelDown,
            RelativePanel1,
            RelativePanel2,
            RelativePanel3,
            RelativePanel4,
            Close,
            KeyPress
        }

        public enum ActionStage
        {
            Start,
            End
        }

        /// <summary>
        /// Null means the file name gets no subject part, and passing null to SetSubjectName
        /// restores that.
        /// </summary>
        static string subjectName = null;

        public static void SetSubjectName(string subjectName)
        {
            Log.subjectName = subjectName;
        }

        static List<string> log = null;
        static DateTime startTime;
        static IFormatProvider fp;

        static Log()
        {
            fp = System.Globalization.CultureInfo.InvariantCulture;
            Reset();
        }


        public static void Reset()
        {
            // Elapsed times in Add and AddError are measured from this moment, so calling Reset
            // restarts them at zero and discards any unsaved lines.
            startTime = DateTime.Now;
            log = new List<string>();
            log.Add("#Data początku zapisu: " + getTimeString(startTime));
            log.Add("#Nazwa komputera: " + Environment.MachineName);
        }

        private static string getTimeString(DateTime dt)
        {
            // Pads values below 10 with one leading zero, so 7 becomes "07".
            Func<int, string> f = (value) =>
            {
                string s = "";
                if (value < 10)
                {
                    s += "0";
                }

                s += value.ToString(fp);
                return s;
            };

            // Minutes, seconds and milliseconds are zero-padded; the hour is not, so
            // 9:05:03.007 and 14:05:03.120 have different widths.
            return dt.Hour + ":" + f(dt.Minute) + ":" + f(dt.Second) + "." + dt.Millisecond.ToString("000");
        }

        public static void Add(AcionType action, double value, ActionStage stage, string stateDescription)
        {
            DateTime now = DateTime.Now;
            string sep = "; ";

            string v = (now - startTime).TotalMilliseconds.ToString(fp) + sep +
                getTimeString(now) +
                sep + action.ToString() + sep +
                value.ToString() + sep +
                stage.ToString();


            // A null or whitespace-only description adds no trailing field, giving lines like
            // "1500.5; 9:05:03.007; Play; 1; Start".
            if (!String.IsNullOrWhiteSpace(stateDescription))
                v += sep + stateDescription;

            log.Add(v);
        }


        public static void AddError(Exception exc)
        {
            DateTime now = DateTime.Now;
            string sep = "; ";

            string v = (now - startTime).TotalMilliseconds.ToString(fp) + sep +
                getTimeString(now) +
                sep + "Error" + sep +
                exc.Message;

            // Only one level of inner exception is recorded.
            if (exc.InnerException != null)
                v += sep + exc.InnerException.Message;

            log.Add(v);
        }

        public static void Save()
        {
            string fileName = "GazeYouTubePlayer ";
            if (subjectName != null)
            {
                fileName += subjectName + " ";
            }
            fileName += DateTimeHelper.CurrentDateTimePathString;
            fileName += ".csv";
            // Existing files with the same name are overwritten, and the buffer is kept, so a
            // second Save writes the earlier lines again.
            File.WriteAllLines(fileName, log.ToArray());
        }
    }
}
