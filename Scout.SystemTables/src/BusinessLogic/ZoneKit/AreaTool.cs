/*
 * Decides whether a latitude/longitude lies in a GeoZone, choosing the test by the zone's shape.
 * Rectangles and ellipses use the zone's bounding latitudes and longitudes. Polygons count ray
 * crossings over GeoPoints, with an Edge helper that classifies the point against each side.
 * Tunnels treat GeoPoints as a polyline and accept points within half the zone width of an
 * interior vertex or of a segment's perpendicular foot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.Common.Geo;
using Scout.Common.ScoutExceptions;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Enums;

namespace Scout.SystemTables.BusinessLogic.ZoneKit
{
	public static class AreaTool
	{
		public static bool CheckPointInZone(this GeoZone zone, LatLon location)
		{
			return CheckPointInZone(zone, location.Lat, location.Lon);
		}
		public static bool CheckPointInZone(this GeoZone zone, double lat, double lon)
		{
			var inZone = false;

			switch (zone.Shape)
			{
				case GeoZoneShapeType.Rectangle:
					{
						if (lat >= zone.SouthLat && lat <= zone.NorthLat && lon >= zone.WestLon && lon <= zone.EastLon)
						{
							inZone = true;
						}
						break;
					}
				case GeoZoneShapeType.Ellipse:
					{
						if (lat >= zone.SouthLat && lat <= zone.NorthLat && lon >= zone.WestLon && lon <= zone.EastLon)
						{
							// The semi-axes and the centre come from the bounding box. For lat
							// 10..14 and lon 20..28, ry = 2, rx = 4 and the centre is lat 12, lon
							// 24.
							var ry = (zone.NorthLat - zone.SouthLat) / 2;
							var rx = (zone.EastLon - zone.WestLon) / 2;
							var x0 = zone.WestLon + rx;
							var y0 = zone.SouthLat + ry;

							// Если радиус = 0, значит добавили только центр конкретной точкой. 
							// Находим попадениие точки в зону в случае, если есть size(радиус) зоны
							if (rx != 0 && ry != 0)
							{
								// This is the ellipse equation. With the box above, lon 26 and lat
								// 12 give 2²/16 + 0 = 0.25, which is inside, and points on the
								// boundary count because the test is <= 1.
								var temp = (lon - x0) * (lon - x0) / (rx * rx) + (lat - y0) * (lat - y0) / (ry * ry);
								if (temp <= 1)
								{
									inZone = true;
								}
							}
						}
						break;
					}
				case GeoZoneShapeType.Polygon:
					{
						// Longitude is passed as x and latitude as y, matching how Edge compares
						// Lon with x and Lat with y.
						inZone = Polygon.CheckPointInZone(zone.GeoPoints, lon, lat);
						break;
					}
				case GeoZoneShapeType.Tunnel:
					{
						inZone = InZone(zone, new LatLon { Lat = lat, Lon = lon });
						break;
					}
				default:
					new InvalidShapeTypeException();
					break;
			}

			return inZone;
		}

		private static readonly float ThousandMeters = 1000.0f;

		static class Polygon
		{
			/// <summary>
			/// Checks if a given point in inside the polygon
			/// </summary>
			public static bool CheckPointInZone(IList<GeoPoint> points, double x, double y)
			{
				var pointsIn = false;
				// A null or empty vertex list contains no point.
				if (points == null || points.Count == 0)
				{
					return pointsIn;
				}

				var latLonPoints = points.Select(p => new LatLon { Lat = p.Lat, Lon = p.Lon }).ToList();
				LatLon lastPoint = latLonPoints[latLonPoints.Count - 1];
				// The edge starts degenerate at the last vertex, so the first SwitchToNext yields
				// the closing side from the last vertex to the first.
				var edge = new Edge(lastPoint, lastPoint);

				foreach (LatLon q in latLonPoints)
				{
					edge.SwitchToNext(q);
					switch (edge.Type(x, y))
					{
						case Edge.EdgePos.Touching:
							return true;
						case Edge.EdgePos.Crossing:
							// Each proper crossing of the horizontal ray toggles the parity, and
							// an odd total means inside. A point on any side or vertex returns
							// true at once.
							pointsIn = !pointsIn;
							break;
					}
				}
				return pointsIn;
			}

			/// <summary>
			/// This class is used for calculating the points position
			/// </summary>
			private class Edge
			{
				public Edge(LatLon point1, LatLon point2)
				{
					_startPoint = point1;
					_endPoint = point2;
				}
				public void SwitchToNext(LatLon nextPoint)
				{
					_startPoint = _endPoint;
					_endPoint = nextPoint;
				}

				public EdgePos Type(double x, double y)
				{
					// The Left and Right cases use half-open latitude ranges, so a ray passing
					// exactly through a shared vertex is counted by only one of the adjacent
					// edges. Horizontal edges never cross, because both ranges are empty.
					switch (Classify(x, y))
					{
						case Orient.Left:
							if (_startPoint.Lat < y && y <= _endPoint.Lat)
							{
								return EdgePos.Crossing;
							}
							break;
						case Orient.Right:
							if (_endPoint.Lat < y && y <= _startPoint.Lat)
							{
								return EdgePos.Crossing;
							}
							break;
						case Orient.Between:
						case Orient.Origin:
						case Orient.Destination:
							return EdgePos.Touching;
					}
					return EdgePos.Inessential;
				}

				Orient Classify(double x, double y)
				{
					if (_startPoint.Lon == x && _startPoint.Lat == y)
					{
						return Orient.Origin;
					}
					if (_endPoint.Lon == x && _endPoint.Lat == y)
					{
						return Orient.Destination;
					}
					LatLon a = _endPoint - _startPoint;
					LatLon b = new LatLon(){ Lon = x, Lat = y } - _startPoint;

					// This is the cross product of the edge vector and the vector to the point:
					// positive means left, negative means right, and zero means on the edge's
					// line. For the edge (Lon 0, Lat 0) to (Lon 1, Lat 0) and the point (Lon 0.5,
					// Lat 1), l = 1·1 − 0.5·0 = 1, so the point is Left.
					double l = a.Lon * b.Lat - b.Lon * a.Lat;
					if (l > 0)
					{
						return Orient.Left;
					}
					if (l < 0)
					{
						return Orient.Right;
					}
					// For a point on the line, opposite signs in a component put it before the
					// start. A component longer than the edge's puts it past the end; otherwise it
					// lies between the endpoints.
					if (a.Lon * b.Lon < 0 || a.Lat * b.Lat < 0)
					{
						return Orient.Behind;
					}
					if (Math.Abs(a.Lon) < Math.Abs(b.Lon) || Math.Abs(a.Lat) < Math.Abs(b.Lat))
					{
						return Orient.Beyond;
					}
					return Orient.Between;
				}

				private LatLon _startPoint;
				private LatLon _endPoint;

				private enum Orient
				{
					Left,
					Right,
					Beyond,
					Behind,
					Between,
					Origin,
					Destination
				}
				public enum EdgePos
				{
					Touching,
					Crossing,
					Inessential
				}
			}
		}

		public static bool InZone(GeoZone zone, LatLon location)
		{
			var pointInside = false;
			// Width is divided by 1000 and halved, then compared with GeoHelper.CalcStage
			// distances; for example, Width 200 gives 0.1.
			var halfWidthKilometers = zone.Width / ThousandMeters * 0.5f;
			var linesPoints = zone.GeoPoints.Select(p => new LatLon { Lat = p.Lat, Lon = p.Lon }).ToList();
			var linesPointsCount = linesPoints.Count;
			for (var i = 1; i < linesPointsCount; i++)
			{
				// Only interior vertices are checked by direct distance. The first and last
				// vertices count only through their segments.
				if (i != linesPointsCount - 1)
				{
					var currentPoint = linesPoints[i];
					var cDist = GeoHelper.CalcStage(currentPoint.Lat, currentPoint.Lon, location.Lat, location.Lon);
					if (cDist < halfWidthKilometers)
					{
						pointInside = true;
						break;
					}
				}

				#region Temp var
				var p1 = linesPoints[i - 1];
				var p2 = linesPoints[i];

				// The segment's line is written as lon = k1·lat + b1, and the perpendicular
				// through the location as lon = k2·lat + b2. Their intersection, with x as the
				// latitude and y as the longitude, is the foot of the perpendicular.
				var k1 = GeometricCalculationsHelper.GetCoefficientK(p1, p2);
				var b1 = GeometricCalculationsHelper.GetConstantB(p2, k1);
				var nVector = GeometricCalculationsHelper.GetNormalVector(p1, p2);
				var k2 = nVector.Lon / nVector.Lat;
				var b2 = location.Lon - nVector.Lon * location.Lat / nVector.Lat;
				var x = (b2 - b1) / (k1 - k2);
				var y = b2 + k2 * x;
				// For a segment of constant longitude (normal Lat is 0), the foot keeps the
				// location's latitude and takes p1's longitude. For constant latitude it takes
				// p1's latitude and the location's longitude.
				if (nVector.Lat == 0)
				{
					y = p1.Lon;
					x = location.Lat;
				}
				else if (nVector.Lon == 0)
				{
					x = p1.Lat;
					y = location.Lon;
				}
				// dis is how far |foot−p1| + |foot−p2| exceeds |p2−p1| in degrees. It is near zero
				// only when the foot lies between the ends.
				var dis = Math.Abs(Math.Sqrt(Math.Pow(p1.Lat - x, 2.0) + Math.Pow(p1.Lon - y, 2.0)) + Math.Sqrt(Math.Pow(p2.Lat - x, 2.0) +
					Math.Pow(p2.Lon - y, 2.0)) - Math.Sqrt(Math.Pow(p2.Lat - p1.Lat, 2.0) + Math.Pow(p2.Lon - p1.Lon, 2.0)));

				#endregion
				// если основание перпендикуляра лежит на отрезке
				if (dis < 0.00001)
				{
					// длина перпендикуляра
					var perpendDist = GeoHelper.CalcStage(x, y, location.Lat, location.Lon);
					// The test is strict, as for vertices, so a point exactly at the half width is
					// outside.
					if (halfWidthKilometers > perpendDist)
					{
						pointInside = true;
						break;
					}
				}
			}

			return pointInside;
		}
	}
}
