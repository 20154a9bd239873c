/*
 * A tunnel point's kind and planar location. Create copies a point's location under a new type,
 * and ToString yields the type's enum name.
 */
using System.Drawing;

namespace Scout.SystemTables.BusinessLogic.TunnelZoneBussinessObjects
{
	public class TunnelPoint
	{
		public PointType Type { get; set; }

		public PointF Location { get; set; }

		public static TunnelPoint Create(TunnelPoint point, PointType type)
		{
			var newPoint = new TunnelPoint
			{
				Type = type,
				Location = point.Location
			};

			return newPoint;
		}

		public override string ToString()
		{
			return $@"{System.Enum.GetName(typeof(PointType), Type)}";
		}
	}
}
