/*
 * Holds an integer rectangle, a corner radius and a set of corners to round, and keeps a
 * GraphicsPath outline of it ready for drawing or filling. Both constructors and every property
 * setter rebuild that path through createPath, so after construction Path matches the current
 * fields. Because the path is a reference held in a struct, copies of the value share one path
 * object until a setter on one copy replaces its own.
 */
using System.Linq;
using System.Drawing.Drawing2D;

namespace QuariLix
{
    public struct RoundedRectangle
    {
        int x;
        int y;
        int width;
        int height;
        int radius;
        RectangleCorners corners;
        /// <summary>
        /// Built from the six fields above, and stays null for default(RoundedRectangle) because no
        /// constructor runs then.
        /// </summary>
        GraphicsPath path;

        /// <summary>
        /// Radius defaults to 10 and all four corners are rounded unless told otherwise; the path
        /// is built once here from the stored values.
        /// </summary>
        public RoundedRectangle(int x, int y, int width, int height, int radius = 10,
            RectangleCorners corners = RectangleCorners.All)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.radius = radius;
            this.corners = corners;

            this.path = createPath(this.x, this.y, this.width, this.height, this.radius, this.corners);
        }

        public RoundedRectangle(System.Drawing.Rectangle rectangle, int radius,
            RectangleCorners corners = RectangleCorners.All) :
            this(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, radius, corners)
        { }

        /// <summary>
        /// Each setter stores the value and then builds a fresh path, so changing several
        /// properties builds one path per change.
        /// </summary>
        public int X { get { return x; } set { x = value; updatePath(); } }
        public int Y { get { return y; } set { y = value; updatePath(); } }
        public int Width { get { return width; } set { width = value; updatePath(); } }
        public int Height { get { return height; } set { height = value; updatePath(); } }
        public int Radius { get { return radius; } set { radius = value; updatePath(); } }
        public RectangleCorners Corners { get { return corners; } set { corners = value; updatePath(); } }

        /// <summary>
        /// Computed on each read as origin plus size, the same sums createPath uses for its right
        /// and bottom edges.
        /// </summary>
        public int Right { get { return x + width; } }
        public int Bottom { get { return y + height; } }

        public GraphicsPath Path { get { return path; } }

        /// <summary>
        /// Traces the outline clockwise as one figure: top-left corner, top edge, top-right, right
        /// edge, bottom-right, bottom edge, bottom-left, left edge. For x=0, y=0, width=100,
        /// height=50, radius=10 this gives diameter 20, xLeft 10, xRight 90, yTop 10, yBottom 40,
        /// circleRight 80 and circleBottom 30.
        /// </summary>
        static GraphicsPath createPath(int x, int y, int width, int height, int radius,
            RectangleCorners corners)
        {
            int right = x + width;
            int bottom = y + height;

            int xRight = right - radius;
            int yBottom = bottom - radius;

            int xLeft = x + radius;
            int yTop = y + radius;

            // Each arc is drawn inside a diameter-sized square in its corner, so circleRight and
            // circleBottom are where the right and bottom squares start.
            int diameter = radius * 2;
            int circleRight = right - diameter;
            int circleBottom = bottom - diameter;

            GraphicsPath path = new GraphicsPath();
            path.StartFigure();

            // GDI+ measures angles clockwise from the positive x-axis, so this arc starts at 180
            // (the left side, point x, yTop) and sweeps 90 to end at (xLeft, y), where the top
            // edge begins.
            if ((corners & RectangleCorners.TopLeft) == RectangleCorners.TopLeft)
                path.AddArc(x, y, diameter, diameter, 180, 90);
            else
            {
                // A square corner is two lines through the corner point that start and end where
                // the arc would, so the straight edge that follows joins either way.
                path.AddLine(x, yTop, x, y);
                path.AddLine(x, y, xLeft, y);
            }
            path.AddLine(xLeft, y, xRight, y);

            if ((corners & RectangleCorners.TopRight) == RectangleCorners.TopRight)
                path.AddArc(circleRight, y, diameter, diameter, 270, 90);
            else
            {
                path.AddLine(xRight, y, right, y);
                path.AddLine(right, y, right, yTop);
            }
            path.AddLine(right, yTop, right, yBottom);

            if ((corners & RectangleCorners.BottomRight) == RectangleCorners.BottomRight)
                path.AddArc(circleRight, circleBottom, diameter, diameter, 0, 90);
            else
            {
                path.AddLine(right, yBottom, right, bottom);
                path.AddLine(right, bottom, xRight, bottom);
            }
            path.AddLine(xRight, bottom, xLeft, bottom);

            if ((corners & RectangleCorners.BottomLeft) == RectangleCorners.BottomLeft)
                path.AddArc(x, circleBottom, diameter, diameter, 90, 90);
            else
            {
                path.AddLine(xLeft, bottom, x, bottom);
                path.AddLine(x, bottom, x, yBottom);
            }
            path.AddLine(x, yBottom, x, yTop);

            // The last line ends at (x, yTop), which is also where the first corner starts, so
            // closing adds no visible segment.
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Replaces the path reference and does nothing with the previous path object.
        /// </summary>
        void updatePath()
        {
            path = createPath(x, y, width, height, radius, corners);
        }
    }
}
