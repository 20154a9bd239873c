/*
 * Tests whether a point lies inside a polygon given by latitude and longitude vertices, by
 * counting how often a ray from the point toward growing longitude crosses the polygon's edges. A
 * point on any edge or vertex counts as inside.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.Data.MapZones {


	/// <summary>
	/// Фнукции для фильтра зоны.
	/// </summary>
	public class PolygonZone {

        /// <summary>
        /// Координаты точек на карте.
        /// </summary>
        public List<LatLon> Coordinates
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnore]
        public LatLon SelectedPoint { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public PolygonZone() {
            this.Coordinates = new List<LatLon>();
        }



        /// <summary>
        /// Vertices are kept in the order added; the polygon closes itself from the last vertex
        /// back to the first.
        /// </summary>
        public void AddPoint(LatLon p) {
            this.Coordinates.Add(p);
        }

        /// <summary>
        /// x is compared with Lon and y with Lat, and an empty or null vertex list gives false.
        /// Each crossing flips isInside (the even-odd rule). Example: the square (0,0), (1,0),
        /// (1,1), (0,1) as (Lon, Lat) with point (0.5, 0.5): only the edge (1,0)→(1,1) crosses, so
        /// the result is true; for (2, 0.5) no edge crosses and the result is false.
        /// </summary>
        public bool CheckPointInZone(double x, double y) {
            bool isInside = false;

            if (Coordinates != null && Coordinates.Count > 0) {

                // Starting with a zero-length edge at the last vertex makes the first SwitchToNext
                // produce the closing edge last→first, so n vertices give exactly n edges.
                Edge polygonEdge = new Edge(Coordinates[Coordinates.Count - 1], Coordinates[Coordinates.Count - 1]);

                foreach (LatLon point in Coordinates) {
                    polygonEdge.SwitchToNext(point);

                    switch (polygonEdge.Type(x, y)) {
                        case Edge.EdgePos.Touching:
                            // A boundary hit returns at once, without checking the remaining
                            // edges.
                            return true;
                        case Edge.EdgePos.Inessential:
                            break;
                        case Edge.EdgePos.Crossing:
                            isInside = !isInside;
                            break;
                    }
                }
            }

            return isInside;
        }

        private class Edge {

            LatLon _startPoint;
            LatLon _endPoint;

            public Edge(LatLon point1, LatLon point2) {
                this._startPoint = point1;
                this._endPoint = point2;
            }

            public void SwitchToNext(LatLon nextPoint) {
                this._startPoint = this._endPoint;
                this._endPoint = nextPoint;
            }

            private enum Orient {
                Left, Right, Beyond, Behind,
                Between, Origin, Destination
            }

            public enum EdgePos {
                Touching, Crossing, Inessential
            }

            /// <summary>
            /// Uses exact floating equality for the vertex cases. sa is the cross product of the
            /// edge vector and the start-to-point vector: positive means the point lies left of the
            /// edge's direction, negative means right, and zero means collinear; a collinear point
            /// is then placed behind the start, beyond the end, or between the two.
            /// </summary>
            private Orient Classify(double x, double y) {
                if (this._startPoint.Lon == x && this._startPoint.Lat == y)
                    return Orient.Origin;

                if (this._endPoint.Lon == x && this._endPoint.Lat == y)
                    return Orient.Destination;

                LatLon a = this._endPoint - this._startPoint;
                LatLon b = new LatLon() { Lon = x, Lat = y } - this._startPoint;

                double sa = a.Lon * b.Lat - b.Lon * a.Lat;

                if (sa > 0.0)
                    return Orient.Left;
                if (sa < 0.0)
                    return Orient.Right;

                if (a.Lon * b.Lon < 0.0 || a.Lat * b.Lat < 0.0)
                    return Orient.Behind;

                if (Math.Abs(a.Lon) < Math.Abs(b.Lon) || Math.Abs(a.Lat) < Math.Abs(b.Lat))
                    return Orient.Beyond;

                return Orient.Between;
            }

            public EdgePos Type(double x, double y) {
                switch (this.Classify(x, y)) {
                    case Orient.Left:
                        // A point left of an edge that goes up in latitude has the edge on its
                        // growing-longitude side, so the ray crosses it; the half-open range
                        // (start, end] counts a vertex the ray passes through only once.
                        if (this._startPoint.Lat < y && y <= this._endPoint.Lat)
                            return EdgePos.Crossing;
                        else
                            return EdgePos.Inessential;
                    case Orient.Right:
                        // The mirror case, for edges that go down in latitude.
                        if (this._endPoint.Lat < y && y <= this._startPoint.Lat)
                            return EdgePos.Crossing;
                        else
                            return EdgePos.Inessential;
                    // The point lies on the segment or at a vertex, so it is on the boundary.
                    case Orient.Between:
                    case Orient.Origin:
                    case Orient.Destination:
                        return EdgePos.Touching;
                    default:
                        return EdgePos.Inessential;
                }
            }
        }
    }
}
