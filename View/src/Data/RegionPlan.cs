using System;

// ReSharper disable once CheckNamespace
namespace Data
{
    /// <summary>
    /// A flat plan of the map's region in metres: latitude and longitude are measured from the
    /// region's centre, a degree of longitude as long as it is at the centre's latitude.
    /// </summary>
    public class RegionPlan : IRegionPlanReadonly
    {
        /// <summary>
        /// Metres in a degree of a great circle of the Earth (radius 6371 km).
        /// </summary>
        private const double MetresPerDegree = 6371000 * Math.PI / 180;

        public RegionPlan(Borders borders)
        {
            Borders = borders;
            Center = borders.Centre;
            Extent = new Node(new Lat((double)borders.LatMax - (double)borders.LatMin), new Lon((double)borders.LonMax - (double)borders.LonMin));
            MPerLat = MetresPerDegree;
            MPerLon = MetresPerDegree * Math.Cos((double)Center.Lat * Math.PI / 180);
        }

        public double LatToM(Lat lat)
        {
            return ((double)lat - (double)Center.Lat) * MPerLat;
        }

        public double LonToM(Lon lon)
        {
            return ((double)lon - (double)Center.Lon) * MPerLon;
        }

        public Lat MToLat(double met)
        {
            return new Lat(met / MPerLat + (double)Center.Lat);
        }

        public Lon MToLon(double met)
        {
            return new Lon(met / MPerLon + (double)Center.Lon);
        }

        public Borders Borders { get; private set; }

        /// <summary>
        /// The region's box in metres; the data preparator sets it from the borders.
        /// </summary>
        public BoundingBox BoundingBox { get; set; }

        public Node Center { get; private set; }

        public Node Extent { get; private set; }

        public double MPerLat { get; private set; }

        public double MPerLon { get; private set; }
    }
}
