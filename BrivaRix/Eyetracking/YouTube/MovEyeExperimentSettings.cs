namespace BrivaRix.Eyetracking.YouTube
{
    /// <summary>
    /// Options of the experiment mode (MovEye): the action log with screenshots and the gaze data storing
    /// </summary>
    public class MovEyeExperimentSettings
    {
        /// <summary>
        /// New settings with the experiment mode off
        /// </summary>
        public static MovEyeExperimentSettings Default
        {
            get { return new MovEyeExperimentSettings(); }
        }

        public bool Enabled { get; set; }

        /// <summary>
        /// The display brightness is set to its middle level when the player starts
        /// </summary>
        public bool SetBrightnessTo50Percent { get; set; }

        /// <summary>
        /// Part of the names of the log, screenshot and gaze data files
        /// </summary>
        public string SubjectName { get; set; }

        /// <summary>
        /// Folder on the eyetracker's server where a tracker that records data itself saves it
        /// </summary>
        public string RemoteGazeDataStoringFolder { get; set; }

        /// <summary>
        /// The gaze data are also recorded by the program and saved in the working directory
        /// </summary>
        public bool EnabledLocalGazeDataStoring { get; set; }
    }
}
