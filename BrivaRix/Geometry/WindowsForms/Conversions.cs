/*
 * Extension methods that copy coordinates and sizes field by field between BrivaRix.Geometry and
 * System.Drawing, so shapes can be drawn with Windows Forms and control positions read back, with
 * no scaling or rounding.
 */
namespace BrivaRix.Geometry.WindowsForms
{
    /// <summary>
    /// Conversions between BrivaRix.Geometry and System.Drawing types
    /// </summary>
    public static class Conversions
    {
        public static Point ToBrivaRixPoint(this System.Drawing.Point point)
        {
            return new Point(point.X, point.Y);
        }

        public static Size ToBrivaRixSize(this System.Drawing.Size size)
        {
            return new Size(size.Width, size.Height);
        }

        public static Rectangle ToBrivaRixRectangle(this System.Drawing.Rectangle rectangle)
        {
            return new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        public static System.Drawing.Point ToSystemDrawingPoint(this Point point)
        {
            return new System.Drawing.Point(point.X, point.Y);
        }

        /// <summary>
        /// With ToBrivaRixRectangle this round-trips a rectangle unchanged; both types treat x to
        /// x+width as half-open.
        /// </summary>
        public static System.Drawing.Rectangle ToSystemDrawingRectangle(this Rectangle rectangle)
        {
            return new System.Drawing.Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }
    }
}
