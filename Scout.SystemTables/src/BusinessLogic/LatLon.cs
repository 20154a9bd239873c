/*
 * A latitude/longitude pair with component-wise addition and subtraction, used as a 2-D vector in
 * the zone geometry.
 */
namespace Scout.SystemTables.BusinessLogic
{
	public struct LatLon
	{
		public double Lat { get; set; }

		public double Lon { get; set; }

		public static LatLon operator +(LatLon p1, LatLon p2)
		{
			return new LatLon { Lat = p1.Lat + p2.Lat, Lon = p1.Lon + p2.Lon };
		}

		public static LatLon operator -(LatLon p1, LatLon p2)
		{
			return new LatLon { Lat = p1.Lat - p2.Lat, Lon = p1.Lon - p2.Lon };
		}
	}
}
