using System;
using System.Collections.Generic;
using BrivaRix.Geometry;
using QuariLix;

namespace BrivaRix.Eyetracking.Data
{
    /// <summary>
    /// Methods to help controls display gaze data information
    /// </summary>
    public static class GazeDataHelper
    {
        /// <summary>
        /// Translates time in miliseconds from double to long
        /// </summary>
        /// <param name="miliseconds"></param>
        /// <returns></returns>
        public static long MilisecondsToMicroseconds(double miliseconds)
        {
            // Example: 1.5 ms becomes 1500 µs; the cast truncates toward zero. The float literal
            // is promoted to double before multiplying.
            return (long)(miliseconds * 1000F);
        }
        /// <summary>
        /// Translates time in microseconds from long into double
        /// </summary>
        /// <param name="microseconds"></param>
        /// <returns></returns>
        public static double MicrosecondsToMiliseconds(long microseconds)
        {
            return (double)microseconds / 1000F;
        }

        /// <summary>
        /// Translates time in microseconds from long into seconds in double
        /// </summary>
        /// <param name="microseconds"></param>
        /// <returns></returns>
        public static double MicrosecondsToSecondsDouble(long microseconds)
        {
            return (double)microseconds / 1000000F;
        }
        /// <summary>
        /// Translates time in microseconds from long into seconds in long
        /// </summary>
        /// <param name="microseconds"></param>
        /// <returns></returns>
        public static long MicrosecondsToSeconds(long microseconds)
        {
            // Truncates toward zero, so 1,999,999 µs gives 1 s and -1,500,000 µs gives -1 s.
            return (long)MicrosecondsToSecondsDouble(microseconds);
        }

        /// <summary>
        /// Translates times in seconds from long into microseconds in long
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static long SecondsToMicroseconds(long seconds)
        {
            // Overflows, without a check, for values beyond about ±9.2e12 seconds.
            return seconds * 1000000;
        }

        /// <summary>
        /// Translates time in miliseconds from double to seconds in double
        /// </summary>
        /// <param name="miliseconds"></param>
        /// <returns></returns>
        public static double MilisecondsToSeconds(double miliseconds)
        {
            return miliseconds / 1000F;
        }

        /// <summary>
        /// Translates time in seconds from double to miliseconds in double
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static double SecondsToMiliseconds(double seconds)
        {
            return seconds * 1000F;
        }

        /// <summary>
        /// Returns two enumerables with positions of left and right eyes
        /// </summary>
        /// <param name="gazeData"></param>
        /// <param name="leftEyeData"></param>
        /// <param name="rightEyeData"></param>
        public static void ExtractEyePositionFromGazeData(IGazeDataSheet gazeData, out List<GazePositionCoordinates> leftEyeData, out List<GazePositionCoordinates> rightEyeData)
        {
            // A null sheet gives null lists rather than empty ones, so callers must check for
            // null.
            if (gazeData == null)
            {
                leftEyeData = null;
                rightEyeData = null;
                return;
            }

            // Capacity is the number of samples; a list stays empty when its eye is absent.
            leftEyeData = new List<GazePositionCoordinates>(gazeData.Samples.Count);
            rightEyeData = new List<GazePositionCoordinates>(gazeData.Samples.Count);

            foreach (IGazeDataSample g in gazeData.Samples)
            {
                // Left-eye values are read from columns indexed into Data, the per-sample values
                // that come after the time, type and trial columns.
                if (gazeData.IsLeftEyeGazePositionPresent)
                {
                    GazePositionCoordinates leftEye = new GazePositionCoordinates()
                    {
                        X = g.Data[gazeData.ColumnIndexOfLeftEyeGazePositionXCoordinate].ToDouble(),
                        Y = g.Data[gazeData.ColumnIndexOfLeftEyeGazePositionYCoordinate].ToDouble()
                    };
                    leftEyeData.Add(leftEye);
                }

                if (gazeData.IsRightEyeGazePositionPresent)
                {
                    GazePositionCoordinates rightEye = new GazePositionCoordinates()
                    {
                        X = g.Data[gazeData.ColumnIndexOfRightEyeGazePositionXCoordinate].ToDouble(),
                        Y = g.Data[gazeData.ColumnIndexOfRightEyeGazePositionYCoordinate].ToDouble()
                    };
                    rightEyeData.Add(rightEye);
                }

            }
        }

        /// <summary>
        /// Returns two enumerables with positions and time of left and right eyes, both offseted
        /// </summary>
        /// <param name="gazeData"></param>
        /// <param name="offset">Initial offset of gaze data, e.g. left-top argument of GazeVisualizationWindow.DataBounds</param>
        /// <param name="leftEyeData"></param>
        /// <param name="rightEyeData"></param>
        public static void ExtractTimeAndEyePositionFromGazeData(IGazeDataSheet gazeData, Point offset, out List<GazeTimeAndPosition> leftEyeData, out List<GazeTimeAndPosition> rightEyeData)
        {
            if (gazeData == null)
            {
                leftEyeData = null;
                rightEyeData = null;
                return;
            }

            leftEyeData = new List<GazeTimeAndPosition>(gazeData.Samples.Count);
            rightEyeData = new List<GazeTimeAndPosition>(gazeData.Samples.Count);
            // The offset is added to every position, so it moves the data into the caller's
            // coordinate frame.
            GazePositionCoordinates offsetPosition = new GazePositionCoordinates(offset.X, offset.Y);



            foreach (IGazeDataSample g in gazeData.Samples)
            {
                if (gazeData.IsLeftEyeGazePositionPresent)
                {
                    GazePositionCoordinates leftEye = new GazePositionCoordinates()
                    {
                        X = g.Data[gazeData.ColumnIndexOfLeftEyeGazePositionXCoordinate].ToDouble(),
                        Y = g.Data[gazeData.ColumnIndexOfLeftEyeGazePositionYCoordinate].ToDouble()
                    };

                    // Each entry keeps its sample time, so left-eye and right-eye entries can be
                    // matched by time.
                    GazeTimeAndPosition leftEyeGTP = new GazeTimeAndPosition(g.Microseconds, leftEye + offsetPosition);
                    leftEyeData.Add(leftEyeGTP);
                }

                if (gazeData.IsRightEyeGazePositionPresent)
                {
                    GazePositionCoordinates rightEye = new GazePositionCoordinates()
                    {
                        X = g.Data[gazeData.ColumnIndexOfRightEyeGazePositionXCoordinate].ToDouble(),
                        Y = g.Data[gazeData.ColumnIndexOfRightEyeGazePositionYCoordinate].ToDouble()
                    };

                    GazeTimeAndPosition rightEyeGTP = new GazeTimeAndPosition(g.Microseconds, rightEye + offsetPosition);
                    rightEyeData.Add(rightEyeGTP);
                }
            }
        }

        /// <summary>
        /// Checks if given position of a gaze is outside the area where
        /// the D-IAPS system was calibrated and validated for a partiuclar subject
        /// </summary>
        /// <param name="calibrationArea"></param>
        /// <param name="gazePosition"></param>
        /// <returns></returns>
        public static bool IsGazePositionOutsideCalibrationArea(Size? calibrationArea, GazePositionCoordinates gazePosition)
        {
            // Without a known calibration area no point is treated as outside it.
            if (!calibrationArea.HasValue)
            {
                return false;
            }
            // Zero is treated as outside, while the width and height themselves count as inside.
            // For a 1024x768 area, (0,10) is outside and (1024,768) is inside.
            return (gazePosition.X <= 0) || (gazePosition.Y <= 0) || (gazePosition.X > calibrationArea.Value.Width) || (gazePosition.Y > calibrationArea.Value.Height);
        }

        /// <summary>
        /// Finds MINIMUM and MAXIMUM values of the gaze points in the X and Y coordinates,
        /// of all points and of points INSIDE the area where the D-IAPS system was calibrated and validated for a paritcular subject
        /// </summary>
        /// <param name="leftEyeData"></param>
        /// <param name="rightEyeData"></param>
        /// <param name="calibrationArea"></param>
        /// <param name="minGaze"></param>
        /// <param name="maxGaze"></param>
        /// <param name="minGazeInsideCalibrationArea"></param>
        /// <param name="maxGazeInsideCalibrationArea"></param>
        public static void FindGazePointsRange(IEnumerable<GazeTimeAndPosition> leftEyeData,
            IEnumerable<GazeTimeAndPosition> rightEyeData,
            Size? calibrationArea,
            out GazePositionCoordinates minGaze,
            out GazePositionCoordinates maxGaze,
            out GazePositionCoordinates minGazeInsideCalibrationArea,
            out GazePositionCoordinates maxGazeInsideCalibrationArea)
        {
            // Empty marks that no point has been seen yet; if both inputs are empty, all four
            // results stay Empty.
            minGaze = GazePositionCoordinates.Empty;
            maxGaze = GazePositionCoordinates.Empty;
            minGazeInsideCalibrationArea = GazePositionCoordinates.Empty;
            maxGazeInsideCalibrationArea = GazePositionCoordinates.Empty;

            foreach (GazeTimeAndPosition gtp in leftEyeData)
            {
                // The first point seeds both min and max. A real point equal to Empty's values is
                // still not equal to Empty, because the empty flag is part of the comparison.
                if (minGaze == GazePositionCoordinates.Empty)
                {
                    minGaze = gtp.Position;
                }

                if (maxGaze == GazePositionCoordinates.Empty)
                {
                    maxGaze = gtp.Position;
                }

                if (gtp.Position.X < minGaze.X)
                {
                    // Fields are set on a local struct copy and so never turn it back into Empty.
                    minGaze.X = gtp.Position.X;
                }
                if (gtp.Position.Y < minGaze.Y)
                {
                    minGaze.Y = gtp.Position.Y;
                }

                if (gtp.Position.X > maxGaze.X)
                {
                    maxGaze.X = gtp.Position.X;
                }
                if (gtp.Position.Y > maxGaze.Y)
                {
                    maxGaze.Y = gtp.Position.Y;
                }

                // The inside-area bounds are tracked on their own and stay Empty if no point falls
                // inside.
                if (!GazeDataHelper.IsGazePositionOutsideCalibrationArea(calibrationArea, gtp.Position))
                {
                    if (minGazeInsideCalibrationArea == GazePositionCoordinates.Empty)
                    {
                        minGazeInsideCalibrationArea = gtp.Position;
                    }

                    if (maxGazeInsideCalibrationArea == GazePositionCoordinates.Empty)
                    {
                        maxGazeInsideCalibrationArea = gtp.Position;
                    }

                    if (gtp.Position.X < minGazeInsideCalibrationArea.X)
                    {
                        minGazeInsideCalibrationArea.X = gtp.Position.X;
                    }
                    if (gtp.Position.Y < minGazeInsideCalibrationArea.Y)
                    {
                        minGazeInsideCalibrationArea.Y = gtp.Position.Y;
                    }

                    if (gtp.Position.X > maxGazeInsideCalibrationArea.X)
                    {
                        maxGazeInsideCalibrationArea.X = gtp.Position.X;
                    }
                    if (gtp.Position.Y > maxGazeInsideCalibrationArea.Y)
                    {
                        maxGazeInsideCalibrationArea.Y = gtp.Position.Y;
                    }
                }
            }


            // Right-eye points extend the same bounds, so the results cover both eyes together.
            foreach (GazeTimeAndPosition gtp in rightEyeData)
            {
                if (minGaze == GazePositionCoordinates.Empty)
                {
                    minGaze = gtp.Position;
                }

                if (maxGaze == GazePositionCoordinates.Empty)
                {
                    maxGaze = gtp.Position;
                }

                if (gtp.Position.X < minGaze.X)
                {
                    minGaze.X = gtp.Position.X;
                }
                if (gtp.Position.Y < minGaze.Y)
                {
                    minGaze.Y = gtp.Position.Y;
                }

                if (gtp.Position.X > maxGaze.X)
                {
                    maxGaze.X = gtp.Position.X;
                }
                if (gtp.Position.Y > maxGaze.Y)
                {
                    maxGaze.Y = gtp.Position.Y;
                }

                if (!GazeDataHelper.IsGazePositionOutsideCalibrationArea(calibrationArea, gtp.Position))
                {
                    if (minGazeInsideCalibrationArea == GazePositionCoordinates.Empty)
                    {
                        minGazeInsideCalibrationArea = gtp.Position;
                    }

                    if (maxGazeInsideCalibrationArea == GazePositionCoordinates.Empty)
                    {
                        maxGazeInsideCalibrationArea = gtp.Position;
                    }

                    if (gtp.Position.X < minGazeInsideCalibrationArea.X)
                    {
                        minGazeInsideCalibrationArea.X = gtp.Position.X;
                    }
                    if (gtp.Position.Y < minGazeInsideCalibrationArea.Y)
                    {
                        minGazeInsideCalibrationArea.Y = gtp.Position.Y;
                    }

                    if (gtp.Position.X > maxGazeInsideCalibrationArea.X)
                    {
                        maxGazeInsideCalibrationArea.X = gtp.Position.X;
                    }
                    if (gtp.Position.Y > maxGazeInsideCalibrationArea.Y)
                    {
                        maxGazeInsideCalibrationArea.Y = gtp.Position.Y;
                    }
                }
            }
        }
    }
}
