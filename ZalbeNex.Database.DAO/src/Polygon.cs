/*
 * Tests whether a point lies inside a polygon given as a list of geo points. It walks every edge,
 * including the closing edge, with one Edge object. A point that lies on an edge or vertex returns
 * true at once. Otherwise each edge that a ray from the point toward larger longitude crosses
 * flips the result, so an odd number of crossings means inside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Database.DAO.Entities
{
    public static class Polygon
    {
        /// <summary>
        /// A lightweight latitude/longitude pair whose + and - operators give component-wise sums
        /// and differences, used for edge vectors.
        /// </summary>
        class LatLon
        {
            public double Lat { get; set; }
            public double Lon { get; set; }

            public static LatLon operator +(LatLon p1, LatLon p2)
            {
                return new LatLon()
                {
                    Lat = p1.Lat + p2.Lat,
                    Lon = p1.Lon + p2.Lon
                };
            }

            public static LatLon operator -(LatLon p1, LatLon p2)
            {
                return new LatLon()
                {
                    Lat = p1.Lat - p2.Lat,
                    Lon = p1.Lon - p2.Lon
                };
            }
        }

        class Edge
        {
            /// <summary>
            /// Touching: the point lies on the edge. Crossing: the ray crosses the edge.
            /// Inessential: neither.
            /// </summary>
            public enum EdgePos
            {
                Touching,
                Crossing,
                Inessential
            }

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

            LatLon _startPoint;
            LatLon _endPoint;

            public Edge(LatLon point1, LatLon point2)
            {
                _startPoint = point1;
                _endPoint = point2;
            }

            /// <summary>
            /// Moves the edge forward one vertex so that its old end becomes its new start.
            /// </summary>
            public void SwitchToNext(LatLon nextPoint)
            {
                _startPoint = _endPoint;
                _endPoint = nextPoint;
            }

            public EdgePos Type(double x, double y)
            {
                Orient or = Classify(x, y);
                switch (or)
                {
                    case Orient.Left:
                        // The point is left of an upward edge, so the ray to its right crosses it.
                        // The half-open test (start < y ≤ end) counts a ray through a shared
                        // vertex only once.
                        if (_startPoint.Lat < y && y <= _endPoint.Lat)
                            return EdgePos.Crossing;
                        return EdgePos.Inessential;
                    case Orient.Right:
                        // The point is right of a downward edge; the mirrored half-open range
                        // keeps the same once-per-vertex rule.
                        if (_endPoint.Lat < y && y <= _startPoint.Lat)
                            return EdgePos.Crossing;
                        return EdgePos.Inessential;
                    case Orient.Between:
                    // The point lies on the segment or on one of its ends, which counts as inside.
                    case Orient.Origin:
                    case Orient.Destination:
                        return EdgePos.Touching;
                    default:
                        return EdgePos.Inessential;
                }
            }

            /// <summary>
            /// Works out where (x = lon, y = lat) lies relative to the directed edge from the sign
            /// of the 2D cross product. For collinear points it then checks whether the point is
            /// before the start, past the end, or between them.
            /// </summary>
            Orient Classify(double x, double y)
            {
                if (_startPoint.Lon == x && _startPoint.Lat == y)
                    return Orient.Origin;
                if (_endPoint.Lon == x && _endPoint.Lat == y)
                    return Orient.Destination;

                LatLon edge = _endPoint - _startPoint;
                LatLon vertical = new LatLon() {Lon = x, Lat = y} - _startPoint;

                // Example: edge (2,0)→(2,2) in (lon,lat) and point (1,1) give edge (0,2) and
                // vector (-1,1), so cross = 0*1 - (-1)*2 = 2 > 0, which is Left.
                double crossProduct = edge.Lon*vertical.Lat - vertical.Lon*edge.Lat;
                if (crossProduct > 0)
                    return Orient.Left;
                if (crossProduct < 0)
                    return Orient.Right;
                // A collinear point pointing opposite to the edge in either axis is behind the
                // start.
                if (edge.Lon*vertical.Lon < 0 || edge.Lat*vertical.Lat < 0)
                    return Orient.Behind;
                // A collinear point farther away than the edge length in either axis is past the
                // end.
                if (Math.Abs(edge.Lon) < Math.Abs(vertical.Lon) || Math.Abs(edge.Lat) < Math.Abs(vertical.Lat))
                    return Orient.Beyond;

                return Orient.Between;
            }
        }

        public static bool CheckPointInZone(IList<GeoPoint> points, double x, double y)
        {
            bool retValue = false;

            // A null or empty list is treated as containing no point and returns false.
            if (points != null && points.Count != 0)
            {
                List<LatLon> latLonList =
                    points.Select(p => new LatLon {Lat = p.Lat, Lon = p.Lon}).ToList();

                LatLon lastPoint = latLonList[latLonList.Count - 1];

                // The edge starts degenerate at the last vertex, so the first SwitchToNext makes
                // the closing edge from the last vertex to the first. Example: square
                // (0,0),(2,0),(2,2),(0,2) with point (1,1): only edge (2,0)→(2,2) crosses, once,
                // so the result is true.
                Edge edge = new Edge(lastPoint, lastPoint);

                foreach (LatLon p in latLonList)
                {
                    edge.SwitchToNext(p);
                    switch (edge.Type(x, y))
                    {
                        case Edge.EdgePos.Touching:
                            return true;
                        case Edge.EdgePos.Crossing:
                            retValue = !retValue;
                            break;
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Same algorithm for the Scout business-object point list.
        /// </summary>
        public static bool CheckPointInZone(IList<Scout.SystemTables.BusinessObjects.GeoPoint> points, double x, double y)
        {
            bool retValue = false;

            if (points != null && points.Count != 0)
            {
                List<LatLon> latLonList =
                    points.Select(p => new LatLon { Lat = p.Lat, Lon = p.Lon }).ToList();

                LatLon lastPoint = latLonList[latLonList.Count - 1];

                Edge edge = new Edge(lastPoint, lastPoint);

                foreach (LatLon p in latLonList)
                {
                    edge.SwitchToNext(p);
                    switch (edge.Type(x, y))
                    {
                        case Edge.EdgePos.Touching:
                            return true;
                        case Edge.EdgePos.Crossing:
                            retValue = !retValue;
                            break;
                    }
                }
            }

            return retValue;
        }
    }
}
