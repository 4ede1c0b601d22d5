namespace BrivaRix.Eyetracking.GazeRuntimeAnalysis
{
	/// <summary>
	/// Method of finding fixations in the gaze data
	/// </summary>
	public enum GazeEventsAnalysisMethod
	{
		/// <summary>
		/// Position-dispersion method: a fixation is at least a minimal number of samples whose
		/// positions spread no more than the maximal dispersion in X and in Y
		/// </summary>
		PDM
	}

	/// <summary>
	/// Settings of the runtime fixation analysis
	/// </summary>
	public class GazeEventsRuntimeAnalysisSettings
	{
		public GazeEventsAnalysisMethod EventsAnalysisMethod = GazeEventsAnalysisMethod.PDM;
		public double PDM_MaximalDispersionX = 50;
		public double PDM_MaximalDispersionY = 50;
		public int PDM_MinimalFixationNumberOfSamples = 5;

		/// <summary>
		/// A new instance each time
		/// </summary>
		public static GazeEventsRuntimeAnalysisSettings Default
		{
			get { return new GazeEventsRuntimeAnalysisSettings(); }
		}
	}
}
