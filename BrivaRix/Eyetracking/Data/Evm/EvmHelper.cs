/*
 * Sets both eyes' gaze positions of every sample from sparse key points. Keys are record indices,
 * walked in the dictionary's enumeration order. The interval running from the previous key + 1 up
 * to each key is filled by linear interpolation over timestamps. Records after the last key then
 * take that key's point.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrivaRix.Eyetracking.Data.Evm
{
    public static class EvmHelper
    {
        public static void UpdateGazePositions(this IGazeDataSheet gazeDataSheet, IDictionary<int, GazePositionCoordinates> gazePositions) {
            for (int i = 0; i < gazePositions.Count; i++) {
                int indexBegin = 0;
                if (i > 0) {
                    indexBegin = gazePositions.ElementAt(i - 1).Key + 1;
                }
                int indexEnd = gazePositions.ElementAt(i).Key;
                if (indexEnd >= gazeDataSheet.SampleCount) {
                    indexEnd = gazeDataSheet.SampleCount - 1;
                }
                // Thrown for descending keys, for an empty sheet (indexEnd becomes -1), or for a
                // key that starts past a previous key already clamped to the last sample.
                if (indexBegin > indexEnd) {
                    throw new Exception("Indicies are not ordered properly in the gaze positions list");
                }
                GazePositionCoordinates m1 = new GazePositionCoordinates();
                // Before the first key, the start point is a default-constructed coordinate, so
                // records 0 up to the first key blend from it toward the first key's point.
                if (i > 0) {
                    m1 = gazePositions.ElementAt(i - 1).Value;
                }
                GazePositionCoordinates m2 = gazePositions.ElementAt(i).Value;
                GazePositionCoordinates tempGazePosition;
                // linear interpolation by time
                long timeBegin = gazeDataSheet.Samples[indexBegin].Microseconds;
                long timeEnd = gazeDataSheet.Samples[indexEnd].Microseconds;
                for (int j = indexBegin; j <= indexEnd; j++) {
                    // An interval whose begin and end samples share a timestamp takes the point of
                    // its key.
                    tempGazePosition = GazePositionCoordinates.Lerp(timeEnd > timeBegin ? (double)(gazeDataSheet.Samples[j].Microseconds - timeBegin) /
                        (double)(timeEnd - timeBegin) : 1.0, m1, m2);
                    // Example with keys 0 and 10: record 0 alone takes key 0's point. Records 1 to
                    // 10 run from factor 0 (key 0's point) to factor 1 (key 10's point). Left and
                    // right eyes are written with the same point.
                    gazeDataSheet.UpdateGazePosition(j, tempGazePosition, tempGazePosition);
                }
            }
            //fills the rest of transorms if it is necessary
            int lastGazePositionIndex = gazePositions.Last().Key;
            // An empty dictionary skips the loop and then makes Last() throw
            // InvalidOperationException.
            if (lastGazePositionIndex < gazeDataSheet.SampleCount - 1) {
                GazePositionCoordinates m = gazePositions.Last().Value;
                for (int j = lastGazePositionIndex + 1; j < gazeDataSheet.SampleCount; j++) {
                    gazeDataSheet.UpdateGazePosition(j, m, m);
                }
            }
        }
    }
}
