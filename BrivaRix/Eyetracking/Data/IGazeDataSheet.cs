/*
 * Defines the contract for a table of gaze samples. Samples are indexed 0 to SampleCount - 1 and
 * carry microsecond timestamps, alongside the column layout, the stimuli, and per-record gaze and
 * pupil accessors. The transformation helpers read positions with GetGazePosition and write them
 * back with UpdateGazePosition, or write directly into each sample's Data through the eye column
 * indices, guarded by the left and right presence flags.
 */
using System;
using System.Collections.Generic;
using QuariLix;

namespace BrivaRix.Eyetracking.Data
{
    public interface IGazeDataSheet
    {
        int SampleCount { get; }
        int? CalibrationAreaX { get; }
        int? CalibrationAreaY { get; }
        List<IGazeDataSample> Samples { get; }
        long StartTimeMicroseconds { get; }
        long EndTimeMicroseconds { get; }
        List<GazeStimulus> Stimuli { get; }
        GazeStimulus GetStimulus(long timeMicroseconds);

        int ColumnCount { get; }
        string[] ColumnNames { get; }
        int SampleDataColumnOffset { get; }        
        bool IsLeftEyeGazePositionPresent { get; }
        bool IsRightEyeGazePositionPresent { get; }
        /// <summary>
        /// GazeTransformationsHelper uses these four values as direct indices into
        /// IGazeDataSample.Data.
        /// </summary>
        int ColumnIndexOfLeftEyeGazePositionXCoordinate { get; }
        int ColumnIndexOfLeftEyeGazePositionYCoordinate { get; }
        int ColumnIndexOfRightEyeGazePositionXCoordinate { get; }
        int ColumnIndexOfRightEyeGazePositionYCoordinate { get; }
        
        void GetGazePosition(int recordIndex, out DateTime time, out GazePositionCoordinates leftEyeCoordinates, out GazePositionCoordinates rightEyeCoordinates);
        /// <summary>
        /// Looks a position up by time in seconds rather than by record index and returns the
        /// chosen record through recordIndex; smoothing defaults to None with a zero range.
        /// </summary>
        void GetGazePosition(double seconds, out int recordIndex, out GazePositionCoordinates leftEyeCoordinates, out GazePositionCoordinates rightEyeCoordinates, SmoothingType smoothingType = SmoothingType.None, double smoothingRangeInSeconds = 0.0);
        void UpdateGazePosition(int recordIndex, GazePositionCoordinates newLeftEyeCoordinates, GazePositionCoordinates newRightEyeCoordinates);
        
        void GetPupilDiameter(int recordIndex, out double leftPupilDiameterX, out double leftPupilDiameterY, out double rightPupilDiameterX, out double rightPupilDiameterY);
    }
}
