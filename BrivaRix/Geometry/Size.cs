namespace BrivaRix.Geometry
{
    /// <summary>
    /// Size with integer width and height
    /// </summary>
    public struct Size
    {
        public int Width;
        public int Height;

        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
