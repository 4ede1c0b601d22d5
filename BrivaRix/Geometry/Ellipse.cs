namespace BrivaRix.Geometry
{
    /// <summary>
    /// Ellipse inscribed in the box given by x, y, width and height
    /// </summary>
    public class Ellipse : IShape
    {
        public int X { get; private set; }
        public int Y { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public Ellipse(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public Size Size
        {
            get { return new Size(Width, Height); }
        }

        public PointF Center
        {
            get { return new PointF(X + Width / 2f, Y + Height / 2f); }
        }

        public Rectangle AxisAlignedBoundingBox
        {
            get { return new Rectangle(X, Y, Width, Height); }
        }

        /// <summary>
        /// True when the normalised distance of the point from the centre is at most 1
        /// </summary>
        public bool Contains(Point point)
        {
            if (Width <= 0 || Height <= 0)
            {
                return false;
            }
            PointF c = Center;
            double dx = (point.X - c.X) / (Width / 2.0);
            double dy = (point.Y - c.Y) / (Height / 2.0);
            return dx * dx + dy * dy <= 1.0;
        }
    }
}
