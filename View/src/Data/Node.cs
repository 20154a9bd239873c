// ReSharper disable once CheckNamespace
namespace Data
{
    /// <summary>
    /// A map point, or a difference of two points, as latitude and longitude.
    /// </summary>
    public class Node
    {
        public Node(Lat lat, Lon lon)
        {
            Lat = lat;
            Lon = lon;
        }

        public Lat Lat { get; set; }

        public Lon Lon { get; set; }

        public static Node operator +(Node a, Node b)
        {
            return new Node(new Lat((double)a.Lat + (double)b.Lat), new Lon((double)a.Lon + (double)b.Lon));
        }

        public static Node operator -(Node a, Node b)
        {
            return new Node(new Lat((double)a.Lat - (double)b.Lat), new Lon((double)a.Lon - (double)b.Lon));
        }
    }
}
