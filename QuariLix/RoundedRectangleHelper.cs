/*
 * Defines which corners to round as bit flags and adds Graphics extension methods that stroke or
 * fill a rounded rectangle. Every overload ends in DrawPath or FillPath on a path built by
 * RoundedRectangle. The overloads taking a Rectangle or coordinates build a temporary
 * RoundedRectangle and dispose its path after use, while the overloads taking a RoundedRectangle
 * leave its path to the caller. The float overloads only convert to int and forward to the integer
 * ones.
 */
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace QuariLix
{
    /// <summary>
    /// Each corner is its own bit so they combine with |, for example TopLeft | BottomRight is 9;
    /// All is 15 and None rounds no corner.
    /// </summary>
    public enum RectangleCorners
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        All = TopLeft | TopRight | BottomRight | BottomLeft
    }

    public static class RoundedRectangleHelper
    {
        /// <summary>
        /// The path belongs to the passed struct and is not disposed here, so it can be drawn
        /// again.
        /// </summary>
        public static void DrawRoundedRectangle(this Graphics g, Pen pen, RoundedRectangle roundedRectangle)
        {
            g.DrawPath(pen, roundedRectangle.Path);
        }

        public static void FillRoundedRectangle(this Graphics g, Brush brush, RoundedRectangle roundedRectangle)
        {
            g.FillPath(brush, roundedRectangle.Path);
        }

        public static void DrawRoundedRectangle(this Graphics g, Pen pen, Rectangle rectangle,
            int radius = 10, RectangleCorners corners = RectangleCorners.All)
        {
            // The RoundedRectangle exists only for this call, so its path is disposed as soon as
            // it has been drawn.
            using (var path = new RoundedRectangle(rectangle, radius, corners).Path) g.DrawPath(pen, path);
        }

        public static void FillRoundedRectangle(this Graphics g, Brush brush, Rectangle rectangle,
            int radius = 10, RectangleCorners corners = RectangleCorners.All)
        {
            using (var path = new RoundedRectangle(rectangle, radius, corners).Path) g.FillPath(brush, path);
        }


        public static void DrawRoundedRectangle(this Graphics g, Pen pen,
            int x, int y, int width, int height, int radius = 10, RectangleCorners corners = RectangleCorners.All)
        {
            using (var path = new RoundedRectangle(x, y, width, height, radius, corners).Path) g.DrawPath(pen, path);
        }

        public static void FillRoundedRectangle(this Graphics g, Brush brush,
            int x, int y, int width, int height, int radius = 10, RectangleCorners corners = RectangleCorners.All)
        {
            using (var path = new RoundedRectangle(x, y, width, height, radius, corners).Path) g.FillPath(brush, path);
        }

        public static void DrawRoundedRectangle(this Graphics g, Pen pen,
            float x, float y, float width, float height, int radius = 10, RectangleCorners corners = RectangleCorners.All)
        {
            // Casting truncates toward zero, so 10.7 becomes 10 and -0.5 becomes 0 before the
            // integer overload builds the path.
            g.DrawRoundedRectangle(pen, (int)x, (int)y, (int)width, (int)height, radius, corners);
        }

        public static void FillRoundedRectangle(this Graphics g, Brush brush,
            float x, float y, float width, float height, int radius = 10, RectangleCorners corners = RectangleCorners.All)
        {
            // Uses the same truncation as the draw overload, so a fill and a stroke from the same
            // floats cover the same integer rectangle.
            g.FillRoundedRectangle(brush, (int)x, (int)y, (int)width, (int)height, radius, corners);
        }
    }
}
