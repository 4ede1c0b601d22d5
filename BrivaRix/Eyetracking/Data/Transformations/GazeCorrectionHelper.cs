/*
 * Applies per-record gaze corrections. For every sample index it fetches separate left- and
 * right-eye matrices from the correction data and hands them to TransformRecordGazePositions,
 * which reads, transforms and writes back that one record.
 */
namespace BrivaRix.Eyetracking.Data.Transformations
{
    public static class GazeCorrectionHelper
    {
        public static void ApplyGazeCorrection(this IGazeDataSheet gazeDataSheet, SmiGazeCorrectionData gazeCorrectionData) {
            for (int i = 0; i < gazeDataSheet.SampleCount; i++) {
                var leftEyeMatrix = gazeCorrectionData.GetLeftEyeGazeCorrectionsMatrix(i);
                var rightEyeMatrix = gazeCorrectionData.GetRightEyeGazeCorrectionsMatrix(i);
                GazeTransformationsHelper.TransformRecordGazePositions(gazeDataSheet, i, leftEyeMatrix, rightEyeMatrix);
            }
        }
    }
}
