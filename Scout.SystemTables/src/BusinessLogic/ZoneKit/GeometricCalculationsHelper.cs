/*
 * Plane-geometry helpers for zone shapes: slope-intercept lines over LatLon (Lat as x, Lon as y)
 * and over PointF, normals, lengths, rotated offsets and degree conversion. AreaTool's tunnel test
 * uses the LatLon line and normal methods. Slopes divide by the x difference, so callers handle
 * vertical lines separately.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Scout.SystemTables.BusinessLogic.TunnelZoneBussinessObjects;

namespace Scout.SystemTables.BusinessLogic.ZoneKit
{
	public class GeometricCalculationsHelper
	{
		public static double GetPxLength(int x1, int x2, int y1, int y2)
		{
			var p = new PointF { X = x1, Y = y1 };
			var pp = new PointF { X = x2, Y = y2 };
			return GetLength(p, pp);
		}
		/// <summary>
		/// Rotates p2−p1 by 90 degrees. For p1 (0,0) and p2 (Lat 1, Lon 2), the normal is (Lat −2,
		/// Lon 1), whose dot product with (1, 2) is zero.
		/// </summary>
		public static LatLon GetNormalVector(LatLon p1, LatLon p2)
		{
			return new LatLon(){ Lat = p1.Lon - p2.Lon, Lon = p2.Lat - p1.Lat };
		}

		private static double GetLength(PointF p1, PointF p2)
		{
			return Math.Sqrt(Math.Pow(p2.Y - p1.Y, 2) + Math.Pow(p2.X - p1.X, 2));
		}

		private static double GetLength(LatLon p1, LatLon p2)
		{
			return Math.Sqrt(Math.Pow(p2.Lon - p1.Lon, 2) + Math.Pow(p2.Lat - p1.Lat, 2));
		}

		/// <summary>
		/// Rotates the vector from previousCenter to nextCenter by angle degrees, scales it to
		/// tunnelWidth and adds it to previousCenter. With centres (0,0) and (10,0), angle 90 and
		/// width 2: dy ≈ 0 and dx = −10, so the result is (0, −2). Identical centres make inner
		/// zero and the coordinates NaN.
		/// </summary>
		public static PointF GetCoordinates(int angle, TunnelPoint previousCenter, TunnelPoint nextCenter, double tunnelWidth)
		{
			var fi = ConvertAngle(angle);
			var center = previousCenter.Location;
			var cp = nextCenter.Location;
			var dy = (float)((cp.X - center.X) * Math.Cos(fi) + (cp.Y - center.Y) * Math.Sin(fi));
			var dx = (float)(-(cp.X - center.X) * Math.Sin(fi) + (cp.Y - center.Y) * Math.Cos(fi));
			var inner = Math.Sqrt(dy * dy + dx * dx);
			var cosy = (float)(dx * tunnelWidth / inner + previousCenter.Location.Y);
			var cosx = (float)(dy * tunnelWidth / inner + previousCenter.Location.X);
			return new PointF { X = cosx, Y = cosy };
		}

		/// <summary>
		/// Intersects the line through the first two points with the line through the next two, so
		/// the list needs at least four points. When one line is vertical, x comes from that line
		/// and y from the other. A horizontal first line takes y directly from aP1.
		/// </summary>
		public static PointF GetAverageInternalPoint(List<PointF> linesPoints)
		{
			var aP1 = linesPoints[0];
			var aP2 = linesPoints[1];
			var bP1 = linesPoints[2];
			var bP2 = linesPoints[3];

			var x = 0.0f;
			var y = 0.0f;
			var aDx = aP2.X - aP1.X;
			var aDy = aP2.Y - aP1.Y;
			var bDx = bP2.X - bP1.X;
			var kB = GetCoefficientK(bP1, bP2);
			var bB = GetConstantB(bP2, kB);
			var kA = GetCoefficientK(aP1, aP2);
			var bA = GetConstantB(aP2, kA);
			if (aDx == 0)
			{
				x = aP1.X;
				y = kB * x + bB;
			}
			else if (bDx == 0)
			{
				x = bP1.X;
				y = kA * x + bA;
			}
			else if (aDy == 0)
			{
				x = (bB - bA) / (kA - kB);
				y = aP1.Y;
			}
			else
			{
				x = (bB - bA) / (kA - kB);
				y = kA * x + bA;
			}
			return new PointF { X = x, Y = y };
		}

		public static double GetConstantB(LatLon p, double k)
		{
			return p.Lon - k * p.Lat;
		}

		public static double GetCoefficientK(LatLon p1, LatLon p2)
		{
			return (p2.Lon - p1.Lon) / (p2.Lat - p1.Lat);
		}

		public static float GetConstantB(PointF p, float k)
		{
			return p.Y - k * p.X;
		}

		public static float GetCoefficientK(PointF p1, PointF p2)
		{
			return (p2.Y - p1.Y) / (p2.X - p1.X);
		}

		/// <summary>
		/// Position 0 returns the origin. Otherwise the method rotates rightTop−center by half the
		/// angle between the two corner vectors, and position 1 rotates by π minus that half angle.
		/// The result is relative to center.
		/// </summary>
		public static PointF GetAverageExternalPointCoordinate(PointF leftTop, PointF rightTop, PointF center, int position)
		{
			var resultPoint = new PointF();
			if (position == 0) { return resultPoint; }
			var aP1 = new PointF { X = leftTop.X - center.X, Y = leftTop.Y - center.Y };
			var aP2 = new PointF { X = rightTop.X - center.X, Y = rightTop.Y - center.Y };
			var fi = AngleBetween(aP1, aP2) / 2;

			var pnx = 0.0;
			var x = rightTop.X - center.X;
			var y = rightTop.Y - center.Y;

			if (position == 1)
				pnx = -Math.Cos(fi);
			else
				pnx = Math.Cos(fi);
			var pny = Math.Sin(fi);

			var xx = x * pnx - y * pny;
			var yy = x * pny + y * pnx;
			resultPoint = new PointF { X = (float)xx, Y = (float)yy };
			return resultPoint;
		}

		/// <summary>
		/// Returns the arc cosine of the normalised dot product, in radians from 0 to π. A
		/// zero-length vector makes it NaN.
		/// </summary>
		public static double AngleBetween(PointF vector1, PointF vector2)
		{
			return Math.Acos((vector1.X * vector2.X + vector1.Y * vector2.Y) / (Math.Sqrt(Math.Pow(vector1.X, 2) + Math.Pow(vector1.Y, 2)) * Math.Sqrt(Math.Pow(vector2.X, 2) + Math.Pow(vector2.Y, 2))));
		}

		/// <summary>
		/// Converts degrees to radians; 180 gives π.
		/// </summary>
		public static double ConvertAngle(int angle)
		{
			return (angle * Math.PI) / 180;
		}

		/// <summary>
		/// Returns the sign of the 2-D cross product: 1 when testPoint is left of the directed line
		/// (with y up), −1 when it is right, and 0 when collinear.
		/// </summary>
		public static int PointNearLine(PointF line_point1, PointF line_point2, PointF testPoint)
		{
			int result = 0;
			float oprd = (line_point2.X - line_point1.X) * (testPoint.Y - line_point1.Y) - (line_point2.Y - line_point1.Y) * (testPoint.X - line_point1.X);
			if (oprd > 0)
				result = 1;
			if (oprd < 0)
				result = -1;
			return result;
		}
	}
}
