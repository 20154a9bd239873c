/*
 * Wraps CollectionBase as a list of RouteTrackPoint. It draws each point's marker in list order
 * and answers two position lookups. The lookups use a box of 0.001 in both latitude and longitude
 * around the given position. Clone copies each point with that point's own memberwise Clone, so
 * the copies share their SubPoints with the originals.
 */
using System;
using System.Collections;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Routes
{
    public class RouteTrackPointCollection : CollectionBase, ICloneable
    {
        public RouteTrackPointCollection()
        {
        }

        public RouteTrackPoint this[int index]
        {
            // The getter reads InnerList directly, while the setter goes through List, which runs
            // CollectionBase's change hooks.
            get { return (RouteTrackPoint)InnerList[index]; }
            set { List[index] = value; }
        }


        public void Insert(int index, RouteTrackPoint value)
        {
            List.Insert(index, value);
        }

        public void Draw(System.Drawing.Graphics g, IMapControl mapControl)
        {
            // Markers are drawn in list order, so a later point's marker covers an earlier one
            // where they overlap.
            foreach (RouteTrackPoint track in this)
            {
                track.Draw(g, mapControl);
            }
        }

        public void Add(RouteTrackPoint routeTrackPoint)
        {
            List.Add(routeTrackPoint);
        }

        public void Remove(RouteTrackPoint point)
        {
            List.Remove(point);
        }

        public int IndexOf(RouteTrackPoint point)
        {
            return List.IndexOf(point);
        }

        public bool CheckPointInZone(double lat, double lon)
        {
            bool isInsideZone = false;
            for (int i = 0; i < this.Count; i++)
            {
                var routePoint = this[i];
                // This is a square test, not a distance. For example, a point 0.0005 off in both
                // latitude and longitude matches, but one 0.002 off in latitude does not.
                if ((Math.Abs(routePoint.Lat - lat) < 0.001)
                    && (Math.Abs(routePoint.Lon - lon) < 0.001))
                {
                    isInsideZone = true;
                    break;
                }
            }
            return isInsideZone;
        }

        /// <summary>
        /// Uses the same 0.001 square test and returns the first match in list order, not the
        /// closest one. It returns null when nothing falls in the square.
        /// </summary>
        public RouteTrackPoint GetFirstNearestPoint(double lat, double lon)
        {
            RouteTrackPoint pointInZone = null;
            for (int i = 0; i < this.Count; i++)
            {
                var p = this[i];
                if ((Math.Abs(p.Lat - lat) < 0.001)
                    && (Math.Abs(p.Lon - lon) < 0.001))
                {
                    pointInZone = p;
                    break;
                }
            }
            return pointInZone;
        }

        #region ICloneable Members

        public object Clone()
        {
            var newCollection = new RouteTrackPointCollection();
            foreach (RouteTrackPoint track in this)
            {
                // The new collection holds new point objects, but each point's SubPoints
                // collection is shared with the original.
                newCollection.Add(track.Clone() as RouteTrackPoint);
            }
            return newCollection;
        }

        #endregion
    }
}
