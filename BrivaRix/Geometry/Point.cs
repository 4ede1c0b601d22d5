namespace BrivaRix.Geometry
{
    /// <summary>
    /// Point with integer coordinates, e.g. a gaze position in screen pixels
    /// </summary>
    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return "(" + X + "," + Y + ")";
        }
    }
}
