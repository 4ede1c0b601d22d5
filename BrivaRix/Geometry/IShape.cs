namespace BrivaRix.Geometry
{
    /// <summary>
    /// Shape of a region, e.g. a gaze region in screen coordinates
    /// </summary>
    public interface IShape
    {
        PointF Center { get; }

        Rectangle AxisAlignedBoundingBox { get; }

        bool Contains(Point point);
    }
}
