// Stand-in for GMap.NET (GMap.NET.Core): a point in pixels.
namespace GMap.NET
{
    public struct Point
    {
        public Point(int x, int y) : this()
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }
        public int Y { get; set; }
    }
}
