/*
 * Adapts the recorder to the recording-device interface: capture starts off, BeginDataRecording
 * turns it on, EndDataRecording closes the open stimulus and turns it off, and SaveData reports
 * failure as false.
 */
using System;

namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// Data recording device that records gaze data with a simple gaze data recorder.
	/// </summary>
	public class SimpleGazeDataRecordingDevice : SimpleGazeDataRecorder, IDataRecordingDevice
	{		
		// Constructors ----------------------------------------------------------------------------------------------

		public SimpleGazeDataRecordingDevice()
		{
			// Until BeginDataRecording runs, AddSample and AddStimuli return without storing
			// anything.
			DataRecordingEnabled = false;
		}

		public bool Connected
		{
			get { return true; }
		}

		public bool IsDataRecordingPossible
		{
			get { return true; }
		}

		public bool BeginDataRecording(ref string message)
		{
			DataRecordingEnabled = true;
			return true;
		}

		public bool EndDataRecording(ref string message)
		{
			// Gives the last stimulus a real end time instead of leaving -1 in saved data.
			EndLastStimuli();

			DataRecordingEnabled = false;
			return true;
		}

		public bool SaveData(string filePath, string subjectName, string description, ref string message)
		{
			try
			{
				// Resolves to the base three-argument overload, which throws on failure.
				SaveData(filePath, subjectName, description);
				return true;
			}
			catch (Exception) { return false; }
		}

		public bool SetMarker(string markerText, ref string message)
		{
			return true;
		}
	}
}
