using System;
using System.Globalization;

namespace BrivaRix.Eyetracking.Data
{
    /// <summary>
    /// Structure defining gaze position
    /// </summary>
    public struct GazePositionCoordinates
    {
        /// <summary>
        /// Empty carries a flag besides (-1,-1) so it is not equal to a real point at (-1,-1);
        /// default(GazePositionCoordinates) is not Empty but equals Zero.
        /// </summary>
        public static readonly GazePositionCoordinates Empty = new GazePositionCoordinates(-1, -1) { isEmpty = true };
        public static readonly GazePositionCoordinates Zero = new GazePositionCoordinates(0, 0);

        public double X;
        public double Y;

        private bool isEmpty;

        /// <summary>
        /// Positions built with this constructor are never empty.
        /// </summary>
        public GazePositionCoordinates(double x, double y)
        {
            this.X = x;
            this.Y = y;
            this.isEmpty = false;
        }

        /// <summary>
        /// Compute linear combiantion between two gaze positions: gazePosition1 and gazePosition2
        /// coeff = 0 - result = gazePosition1, coeff = 1 - result = gazePosition2
        /// </summary>
        /// <param name="coeff"></param>
        /// <param name="gazePosition1"></param>
        /// <param name="gazePosition2"></param>
        /// <returns></returns>
        public static GazePositionCoordinates Lerp(double coeff, GazePositionCoordinates gazePosition1, GazePositionCoordinates gazePosition2)
        {
            // Interpolating with Empty would treat its (-1,-1) placeholder as real coordinates, so
            // it is rejected.
            if (gazePosition1.isEmpty || gazePosition2.isEmpty)
            {
                throw new Exception("Linear interpolation needs non-empty gaze coordinates");
            }

            // Example: coeff 0.25 between (0,0) and (4,8) gives (1,2); coeff outside 0..1
            // extrapolates.
            double x = (1 - coeff) * gazePosition1.X + coeff * gazePosition2.X;
            double y = (1 - coeff) * gazePosition1.Y + coeff * gazePosition2.Y;

            return new GazePositionCoordinates(x, y);
        }

        /// <summary>
        /// Computes a distance between two points
        /// </summary>
        /// <param name="gpc1"></param>
        /// <param name="gpc2"></param>
        /// <returns></returns>
        /// <remarks>
        /// Warning! this method computes distance in 2D without taking into account time
        /// </remarks>
        public static double Distance(GazePositionCoordinates gpc1, GazePositionCoordinates gpc2)
        {
            double difX = gpc1.X - gpc2.X;
            double difY = gpc1.Y - gpc2.Y;

            // Any empty flag is ignored, so Empty counts as the point (-1,-1) here.
            return Math.Sqrt(difX * difX + difY * difY);
        }

        public override string ToString()
        {
            IFormatProvider ifp = CultureInfo.InvariantCulture;
            if (isEmpty)
            {
                return "(--, --)";
            }
            return "(" + X.ToString(ifp) + ", " + Y.ToString(ifp) + ")";
        }

        public static bool operator ==(GazePositionCoordinates gpc1, GazePositionCoordinates gpc2)
        {
            // Exact floating-point comparison; NaN coordinates never compare equal.
            return ((gpc1.X == gpc2.X) && (gpc1.Y == gpc2.Y) && (gpc1.isEmpty == gpc2.isEmpty));
        }

        public static bool operator !=(GazePositionCoordinates gpc1, GazePositionCoordinates gpc2)
        {
            return !(gpc1 == gpc2);
        }

        public override bool Equals(Object obj)
        {
            // Check for null values and compare run-time types.
            if (obj == null || GetType() != obj.GetType())
                return false;

            GazePositionCoordinates p = (GazePositionCoordinates)obj;
            return (this == p);
        }
        public override int GetHashCode()
        {
            // XOR means swapped coordinates such as (1,2) and (2,1) give the same hash; this is
            // allowed because equal values still hash alike.
            return X.GetHashCode() ^ Y.GetHashCode() ^ isEmpty.GetHashCode();
        }

        public static GazePositionCoordinates operator +(GazePositionCoordinates gpc1, GazePositionCoordinates gpc2)
        {
            // The result is never empty, even when an operand is Empty.
            return new GazePositionCoordinates(gpc1.X + gpc2.X, gpc1.Y + gpc2.Y);
        }

        public static GazePositionCoordinates operator *(double coeff, GazePositionCoordinates gpc)
        {
            return new GazePositionCoordinates(coeff * gpc.X, coeff * gpc.Y);
        }
        public static GazePositionCoordinates operator /(GazePositionCoordinates gpc, float divisor)
        {
            // Dividing by zero gives infinity or NaN rather than throwing, as in double
            // arithmetic.
            return new GazePositionCoordinates(gpc.X / divisor, gpc.Y / divisor);
        }
        /// <summary>
        /// Finds minimum distance from point to the array of points
        /// </summary>
        /// <param name="positions"></param>
        /// <returns></returns>
        public double FindDistanceToNearestPoint(GazePositionCoordinates[] positions)
        {
            // An empty array returns double.MaxValue.
            double min = double.MaxValue;
            for (int i = 0; i < positions.Length; i++)
            {
                double d = Distance(this, positions[i]);
                if (d < min)
                {
                    min = d;
                }
            }
            return min;
        }
        /// <summary>
        /// Computes Mannan distance (suitable for comparing two sets of point with different number of elements)
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double MannanDistance(GazePositionCoordinates[] a, GazePositionCoordinates[] b)
        {
            int aCount = a.Length;
            double sum = 0.0;
            for (int i = 0; i < aCount; i++)
            {
                // The mean of squared nearest distances is taken in both directions, so the sets
                // may differ in size. Example: a={(0,0)}, b={(3,4),(0,0)} gives (0+25+0)/3 ≈ 8.33.
                double d = a[i].FindDistanceToNearestPoint(b);
                sum = sum + d * d;
            }
            int bCount = b.Length;
            double sum2 = 0.0;
            for (int i = 0; i < bCount; i++)
            {
                double d = b[i].FindDistanceToNearestPoint(a);
                sum2 = sum2 + d * d;
            }
            // Two empty arrays give 0.0/0, which is NaN. A single empty array makes the other sums
            // double.MaxValue squared, which overflows to infinity.
            return (sum + sum2) / (aCount + bCount);
        }
    }
}
