using System;

namespace BrivaRix.Geometry
{
    /// <summary>
    /// Point or vector with floating-point coordinates
    /// </summary>
    public struct PointF
    {
        public float X;
        public float Y;

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Euclidean length of the vector
        /// </summary>
        public float Length
        {
            get { return (float)Math.Sqrt(X * X + Y * Y); }
        }

        /// <summary>
        /// Rounds to the nearest integer point
        /// </summary>
        public Point ToPoint()
        {
            return new Point((int)Math.Round(X), (int)Math.Round(Y));
        }

        public static PointF operator -(PointF a, PointF b)
        {
            return new PointF(a.X - b.X, a.Y - b.Y);
        }

        public static PointF operator *(PointF a, float factor)
        {
            return new PointF(a.X * factor, a.Y * factor);
        }

        public override string ToString()
        {
            return "(" + X + "," + Y + ")";
        }
    }
}
