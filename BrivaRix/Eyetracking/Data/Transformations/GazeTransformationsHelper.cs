/*
 * Maps a sheet's gaze positions through GazeTransformMatrix projective transforms. One overload
 * rewrites every sample's eye columns in place with a single matrix, and another transforms a
 * time-based lookup without changing the sheet. TransformRecordGazePositions reads one record,
 * transforms each eye with its own matrix and writes the result back; it is the step the keyed
 * overload and GazeCorrectionHelper repeat per record. The keyed overload picks or blends a matrix
 * for the samples between consecutive keys, then applies the last matrix to the samples after the
 * last key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuariLix;

namespace BrivaRix.Eyetracking.Data.Transformations
{
    public static class GazeTransformationsHelper
    {
        /// <summary>
        /// Writes results straight into each sample's Data without going through
        /// UpdateGazePosition; an eye whose presence flag is false is left untouched. The X and Y
        /// assignments rely on an implicit conversion from double to StringDouble.
        /// </summary>
        public static void TransformGazePositions(this IGazeDataSheet gazeDataSheet, GazeTransformMatrix transformMatrix) {
            foreach (var gazeRecord in gazeDataSheet.Samples) {
                if (gazeDataSheet.IsLeftEyeGazePositionPresent) {
                    GazePositionCoordinates leftEyeCoordinates = new GazePositionCoordinates() {
                        X = gazeRecord.Data[gazeDataSheet.ColumnIndexOfLeftEyeGazePositionXCoordinate].ToDouble(),
                        Y = gazeRecord.Data[gazeDataSheet.ColumnIndexOfLeftEyeGazePositionYCoordinate].ToDouble()
                    };
                    // Transform divides by the third-row result w, so an affine matrix (last row 0
                    // 0 1) keeps w at 1 and the result is the plain linear map plus translation.
                    GazePositionCoordinates transformedLeftEyeCoordinates = transformMatrix.Transform(leftEyeCoordinates);
                    gazeRecord.Data[gazeDataSheet.ColumnIndexOfLeftEyeGazePositionXCoordinate] = transformedLeftEyeCoordinates.X;
                    gazeRecord.Data[gazeDataSheet.ColumnIndexOfLeftEyeGazePositionYCoordinate] = transformedLeftEyeCoordinates.Y;
                }
                if (gazeDataSheet.IsRightEyeGazePositionPresent) {
                    GazePositionCoordinates rightEyeCoordinates = new GazePositionCoordinates() {
                        X = gazeRecord.Data[gazeDataSheet.ColumnIndexOfRightEyeGazePositionXCoordinate].ToDouble(),
                        Y = gazeRecord.Data[gazeDataSheet.ColumnIndexOfRightEyeGazePositionYCoordinate].ToDouble()
                    };
                    GazePositionCoordinates transformedRightEyeCoordinates = transformMatrix.Transform(rightEyeCoordinates);
                    gazeRecord.Data[gazeDataSheet.ColumnIndexOfRightEyeGazePositionXCoordinate] = transformedRightEyeCoordinates.X;
                    gazeRecord.Data[gazeDataSheet.ColumnIndexOfRightEyeGazePositionYCoordinate] = transformedRightEyeCoordinates.Y;
                }
            }
        }

        /// <summary>
        /// Leaves the sheet unchanged: it looks up the position at a time through GetGazePosition,
        /// using the given smoothing, and returns transformed copies. An eye without a gaze
        /// position gets GazePositionCoordinates.Empty instead.
        /// </summary>
        public static void GetTransformedGazePosition(this IGazeDataSheet gazeDataSheet, double seconds, out int recordIndex, GazeTransformMatrix transformMatrix, out GazePositionCoordinates transformedLeftEyeCoordinates, out GazePositionCoordinates transformedRightEyeCoordinates, SmoothingType smoothingType = SmoothingType.None, double smoothingRangeInSeconds = 0.0) {
            GazePositionCoordinates leftEyeCoordinates, rightEyeCoordinates;
            gazeDataSheet.GetGazePosition(seconds, out recordIndex, out leftEyeCoordinates, out rightEyeCoordinates, smoothingType, smoothingRangeInSeconds);
            if (gazeDataSheet.IsLeftEyeGazePositionPresent) {
                transformedLeftEyeCoordinates = transformMatrix.Transform(leftEyeCoordinates);
            } else {
                transformedLeftEyeCoordinates = GazePositionCoordinates.Empty;
            }
            if (gazeDataSheet.IsRightEyeGazePositionPresent) {
                transformedRightEyeCoordinates = transformMatrix.Transform(rightEyeCoordinates);
            } else {
                transformedRightEyeCoordinates = GazePositionCoordinates.Empty;
            }
        }

        /// <summary>
        /// Transforms and writes back both eyes regardless of the presence flags; callers applying
        /// one matrix to both eyes pass it twice.
        /// </summary>
        public static void TransformRecordGazePositions(this IGazeDataSheet gazeDataSheet, int recordIndex, GazeTransformMatrix leftEyeTransformMatrix, GazeTransformMatrix rightEyeTransformMatrix) {
            DateTime recordTime;
            GazePositionCoordinates leftEyeCoordinates, rightEyeCoordinates;
            gazeDataSheet.GetGazePosition(recordIndex, out recordTime, out leftEyeCoordinates, out rightEyeCoordinates);

            GazePositionCoordinates transformedLeftEyeCoordinates, transformedRightEyeCoordinates;
            transformedLeftEyeCoordinates = leftEyeTransformMatrix.Transform(leftEyeCoordinates);
            transformedRightEyeCoordinates = rightEyeTransformMatrix.Transform(rightEyeCoordinates);
            gazeDataSheet.UpdateGazePosition(recordIndex, transformedLeftEyeCoordinates, transformedRightEyeCoordinates);
        }

        /// <summary>
        /// Keys are record indices taken in the dictionary's enumeration order through ElementAt,
        /// so they must ascend. Each entry owns the interval from the previous key + 1 up to its
        /// own key (the first one starts at record 0), clamped to the last sample. Before the first
        /// key, m1 is the identity matrix from the parameterless constructor.
        /// </summary>
        public static void TransformGazePositions(this IGazeDataSheet gazeDataSheet, IDictionary<int, GazeTransformMatrix> tranformMatricies, InterpolationType interpolationType = InterpolationType.EndOfInterval) {
            for (int i = 0; i < tranformMatricies.Count; i++) {
                int indexBegin = 0;
                if (i > 0) {
                    indexBegin = tranformMatricies.ElementAt(i - 1).Key + 1;
                }
                int indexEnd = tranformMatricies.ElementAt(i).Key;
                if (indexEnd >= gazeDataSheet.SampleCount) {
                    indexEnd = gazeDataSheet.SampleCount - 1;
                }
                // Reached by descending keys, by an empty sheet (indexEnd becomes -1), or by a key
                // starting past a previous key already clamped to the last sample.
                if (indexBegin > indexEnd) {
                    throw new Exception("Indicies are not ordered properly in the matricies list");
                }
                GazeTransformMatrix m1 = new GazeTransformMatrix();
                if (i > 0) {
                    m1 = tranformMatricies.ElementAt(i - 1).Value;
                }
                GazeTransformMatrix m2 = tranformMatricies.ElementAt(i).Value;
                GazeTransformMatrix tempTransformMatrix;
                switch (interpolationType) {
                    case InterpolationType.EndOfInterval:
                        // The key's matrix covers its whole interval, so records before a key use
                        // that key's matrix, not the previous one.
                        tempTransformMatrix = m2;
                        for (int j = indexBegin; j <= indexEnd; j++) {
                            TransformRecordGazePositions(gazeDataSheet, j, tempTransformMatrix, tempTransformMatrix);
                        }
                        break;
                    case InterpolationType.NearestIndex:
                        for (int j = indexBegin; j <= indexEnd; j++) {
                            // Example for interval [1,4]: fractions are 0, 1/3, 2/3 and 1, so
                            // records 1 and 2 take m1 and records 3 and 4 take m2; the exact
                            // midpoint goes to m1. A one-sample interval divides 0 by 0, and the
                            // resulting NaN fails the test, picking m2.
                            if ((double)(j - indexBegin) / (double)(indexEnd - indexBegin) <= 0.5) {
                                tempTransformMatrix = m1;
                            } else {
                                tempTransformMatrix = m2;
                            }
                            TransformRecordGazePositions(gazeDataSheet, j, tempTransformMatrix, tempTransformMatrix);
                        }
                        break;
                    case InterpolationType.LinearIndex:
                        // The factor runs from 0 at indexBegin to 1 at indexEnd, and Lerp blends
                        // all nine elements. With keys 0 and 4, record 2 has factor (2-1)/3, one
                        // third of the way from m1 to m2.
                        for (int j = indexBegin; j <= indexEnd; j++) {
                            // A one-sample interval takes the matrix of its key.
                            tempTransformMatrix = GazeTransformMatrix.Lerp(indexEnd > indexBegin ? (double)(j - indexBegin) / (double)(indexEnd - indexBegin) : 1.0, m1, m2);
                            TransformRecordGazePositions(gazeDataSheet, j, tempTransformMatrix, tempTransformMatrix);
                        }
                        break;
                    case InterpolationType.NearestTime:
                        // Declared here and reused by LinearTime, since all switch sections share
                        // one scope.
                        long timeBegin = gazeDataSheet.Samples[indexBegin].Microseconds;
                        long timeEnd = gazeDataSheet.Samples[indexEnd].Microseconds;
                        for (int j = indexBegin; j <= indexEnd; j++) {
                            // Same split as NearestIndex but by timestamp. With times of 100, 150
                            // and 400 µs, the fractions are 0, 1/6 and 1, so the first two records
                            // take m1. Equal begin and end timestamps give 0/0 = NaN, which sends
                            // every record to m2.
                            if ((double)(gazeDataSheet.Samples[j].Microseconds - timeBegin) / (double)(timeEnd - timeBegin) <= 0.5) {
                                tempTransformMatrix = m1;
                            } else {
                                tempTransformMatrix = m2;
                            }
                            TransformRecordGazePositions(gazeDataSheet, j, tempTransformMatrix, tempTransformMatrix);
                        }
                        break;
                    case InterpolationType.LinearTime:
                        timeBegin = gazeDataSheet.Samples[indexBegin].Microseconds;
                        timeEnd = gazeDataSheet.Samples[indexEnd].Microseconds;
                        for (int j = indexBegin; j <= indexEnd; j++) {
                            // Equal begin and end timestamps take the matrix of the key, as in the
                            // index case.
                            tempTransformMatrix = GazeTransformMatrix.Lerp(timeEnd > timeBegin ? (double)(gazeDataSheet.Samples[j].Microseconds - timeBegin) / (double)(timeEnd - timeBegin) : 1.0, m1, m2);
                            TransformRecordGazePositions(gazeDataSheet, j, tempTransformMatrix, tempTransformMatrix);
                        }
                        break;
                }
            }
            //fills the rest of transorms if it is necessary
            int lastMatrixTranformIndex = tranformMatricies.Last().Key;
            // Records after the last key keep the last matrix. An empty dictionary skips the loop
            // and makes Last() throw InvalidOperationException.
            if (lastMatrixTranformIndex < gazeDataSheet.SampleCount - 1) {
                GazeTransformMatrix m = tranformMatricies.Last().Value;
                for (int j = lastMatrixTranformIndex + 1; j < gazeDataSheet.SampleCount; j++) {
                    TransformRecordGazePositions(gazeDataSheet, j, m, m);
                }
            }
        }
    }
}
