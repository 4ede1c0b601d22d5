using BrivaRix.Eyetracking.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Helper class that records eye tracking data, accepts commands about stimulus visualizations and saves the 
	/// recorded data to an eye tracking data file.
	/// </summary>
	public class SimpleGazeDataRecorder
	{
		// Variables -------------------------------------------------------------------------------------------------

		private List<SimpleGazePositionSample> gazeHistory = new List<SimpleGazePositionSample>();
		private List<GazeStimulus> stimuli = new List<GazeStimulus>();
		public bool DataRecordingEnabled { get; protected set; } = true;
		private int stimuliCounter;

		// Constant variables --------------------------------------------------------------------------------------------

		/// <summary>
		/// Number of ticks in one microsecond.
		/// </summary>
		const long ticksPerMicrosecond = 10;

		// Private methods -------------------------------------------------------------------------------------------

		/// <summary>
		/// Calculates and returns current time in microseconds.
		/// </summary>
		/// <returns>Current time in microseconds.</returns>
		private long getMicroseconds()
		{
			// DateTime ticks are 100 ns, so dividing by 10 gives microseconds; for example 25,000
			// ticks become 2,500 µs. Local time can jump when the clock changes.
			return DateTime.Now.Ticks / ticksPerMicrosecond;
		}

		// Public methods --------------------------------------------------------------------------------------------

		/// <summary>
		/// Add sample of gaze data to gazeHistory list.
		/// </summary>
		/// <param name="eyeData">Eyetracking data sample from the eye tracker.</param>
		public void AddSample(EyeDataSample eyeData)
		{
			// While recording is disabled, samples are dropped rather than buffered.
			if (!DataRecordingEnabled)
				return;

			SimpleGazePositionSample gazeSample = new SimpleGazePositionSample(
				getMicroseconds(),
				stimuliCounter,
				new GazePositionCoordinates(eyeData.PositionF.X, eyeData.PositionF.Y)
			);
			gazeHistory.Add(gazeSample);
		}

		/// <summary>
		/// Creates and adds a new stimuli to stimuli list.
		/// </summary>
		/// <param name="stimuliName"></param>
		/// <param name="stimuliFilePath"></param>
		public void AddStimuli(string stimuliName, string stimuliFilePath)
		{
			if (!DataRecordingEnabled)
				return;

			// Closing the previous stimulus first keeps stimuli from overlapping: its end time is
			// taken just before the new start time.
			EndLastStimuli();

			stimuli.Add(new GazeStimulus()
			{
				Name = stimuliName,
				StartTimeMicroseconds = getMicroseconds(),
				EndTimeMicroseconds = -1,
				Trial = stimuliCounter + 1,
				AbsoluteFilePath = Path.GetFullPath(stimuliFilePath)
			});
			// The counter is raised after the stimulus is added, so samples recorded while this
			// stimulus is shown carry its Trial number; samples before the first stimulus carry 0.
			stimuliCounter++;
		}

		/// <summary>
		/// Ends the last stimuli and sets its time to the current time.
		/// </summary>
		public void EndLastStimuli()
		{
			// EndTimeMicroseconds of -1 marks a stimulus still being shown, so only an open last
			// stimulus is closed and an already ended one keeps its first end time.
			if (stimuli.Count > 0 && stimuli.Last().EndTimeMicroseconds == -1)
			{
				stimuli.Last().EndTimeMicroseconds = getMicroseconds();
			}
		}

		/// <summary>
		/// Saves collected data into a file.
		/// </summary>
		/// <param name="filePath">Path to where the etTribute file should be saved.</param>
		/// <param name="subjectName">Name of the subject that data was collected from.</param>
		/// <param name="description">Additional information about the session, trial.</param>
		public void SaveData(String filePath, string subjectName, string description)
		{
			try
			{
				new SimpleGazePositionsSheet(gazeHistory, stimuli).Save(filePath, '\t', subjectName, description, true, null, -1, -1);
			}
			catch (Exception e)
			{
				// Wraps any save failure so the caller gets one exception type whose message names
				// the gaze data, with the cause kept as the inner exception.
				throw new Exception("Error while saving the gaze data: " + e.Message, e);
			}
		}
		
	}
}
