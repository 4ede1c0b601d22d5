/*
 * Closed polygon region: the centre is the mean of the vertices, the box spans their extreme
 * coordinates, and containment counts how many edges a rightward ray from the point crosses,
 * inside when odd.
 */
using System.Linq;

namespace BrivaRix.Geometry
{
    /// <summary>
    /// Polygon given by its vertices
    /// </summary>
    public class Polygon : IShape
    {
        public Point[] Vertices { get; private set; }

        public Polygon(Point[] vertices)
        {
            Vertices = vertices;
        }

        /// <summary>
        /// Mean of the vertices
        /// </summary>
        public PointF Center
        {
            get { return new PointF((float)Vertices.Average(v => v.X), (float)Vertices.Average(v => v.Y)); }
        }

        public Rectangle AxisAlignedBoundingBox
        {
            get
            {
                int minX = Vertices.Min(v => v.X), minY = Vertices.Min(v => v.Y);
                return new Rectangle(minX, minY, Vertices.Max(v => v.X) - minX, Vertices.Max(v => v.Y) - minY);
            }
        }

        /// <summary>
        /// Even-odd ray casting test
        /// </summary>
        public bool Contains(Point point)
        {
            bool inside = false;
            // j trails i, starting at the last vertex, so the closing edge is tested too; for the
            // square (0,0),(10,0),(10,10),(0,10) and the point (5,5), only the edge at x=10
            // crosses, so inside ends true.
            for (int i = 0, j = Vertices.Length - 1; i < Vertices.Length; j = i++)
            {
                Point a = Vertices[i], b = Vertices[j];
                // The first test makes a.Y and b.Y differ, so the division never meets zero.
                if ((a.Y > point.Y) != (b.Y > point.Y)
                    && point.X < (double)(b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
