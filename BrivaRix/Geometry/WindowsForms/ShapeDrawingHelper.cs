using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrivaRix.Geometry.WindowsForms
{
    /// <summary>
    /// Draws the outlines of shapes given in screen coordinates
    /// </summary>
    public static class ShapeDrawingHelper
    {
        /// <summary>
        /// Draws the outline of the shape (rectangle, ellipse or polygon)
        /// </summary>
        /// <param name="shape">The shape in screen coordinates, or in the coordinates of g when container is null</param>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="debugInformation">Text drawn at the shape's centre when not empty</param>
        /// <param name="container">When given, the shape is converted to the client coordinates of this control</param>
        public static void Draw(this IShape shape, Graphics g, Pen pen, string debugInformation = null, Control container = null)
        {
            System.Drawing.Point offset = container == null ? System.Drawing.Point.Empty : container.PointToClient(System.Drawing.Point.Empty);
            Rectangle box = shape.AxisAlignedBoundingBox;
            if (shape is Ellipse)
            {
                g.DrawEllipse(pen, box.X + offset.X, box.Y + offset.Y, box.Width, box.Height);
            }
            else if (shape is Polygon)
            {
                g.DrawPolygon(pen, ((Polygon)shape).Vertices.Select(v => new System.Drawing.Point(v.X + offset.X, v.Y + offset.Y)).ToArray());
            }
            else
            {
                g.DrawRectangle(pen, box.X + offset.X, box.Y + offset.Y, box.Width, box.Height);
            }
            if (!string.IsNullOrEmpty(debugInformation))
            {
                PointF center = shape.Center;
                g.DrawString(debugInformation, SystemFonts.DefaultFont, pen.Brush, center.X + offset.X, center.Y + offset.Y);
            }
        }
    }
}
