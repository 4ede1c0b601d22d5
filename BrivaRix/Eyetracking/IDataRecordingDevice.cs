namespace BrivaRix.Eyetracking
{
	/// <summary>
	/// A device that records gaze data itself and takes markers, e.g. a tracker's server
	/// </summary>
	public interface IDataRecordingDevice
	{
		bool BeginDataRecording(ref string message);

		bool EndDataRecording(ref string message);

		bool SetMarker(string markerText, ref string message);

		bool SaveData(string filePath, string subjectName, string description, ref string message);
	}
}
