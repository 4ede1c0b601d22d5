/*
 * Axis-aligned rectangle with half-open containment: Rectangle(0,0,10,10) contains (9,9) but not
 * (10,10), and a zero or negative width contains no point.
 */
namespace BrivaRix.Geometry
{
    /// <summary>
    /// Axis-aligned rectangle; it contains the points with x &lt;= px &lt; x + width (and so for y)
    /// </summary>
    public class Rectangle : IShape
    {
        public int X { get; private set; }
        public int Y { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public Rectangle(Point location, Size size)
            : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        public PointF Center
        {
            // Float division keeps half-pixel centres: width 3 at x 0 gives 1.5.
            get { return new PointF(X + Width / 2f, Y + Height / 2f); }
        }

        public Rectangle AxisAlignedBoundingBox
        {
            // The instance itself is returned; its setters are private, so nothing outside can
            // change it through the box.
            get { return this; }
        }

        public bool Contains(Point point)
        {
            return point.X >= X && point.X < X + Width && point.Y >= Y && point.Y < Y + Height;
        }
    }
}
