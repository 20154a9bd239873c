/*
 * A named trip along a route, held as an ordered list of points, one per map zone, each with a
 * begin time and an end time. Begin, End and Duration are derived from the first and last points
 * and are left out of XML. FindPoint looks a point up by time of day. Clone copies each point,
 * unlike the shallow Clone of the point collection.
 */
using System;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Routes;
using System.Xml.Serialization;

namespace ZalbeNex.Data.Routes
{
    public class RouteTrip : ICloneable
    {
        private string name = "";
        RouteTripPointCollection points = new RouteTripPointCollection();

        public RouteTrip()
        {
        }

        public RouteTrip(string set_name, MapZoneCollection zones)
        {
            name = set_name;

            // ZoneIndex is the zone's position in the collection, so the points follow zone order.
            // An empty collection gives a trip with no points.
            for (int i = 0; i < zones.Count; i++)
            {
                // Every point starts with begin and end equal to this same date, so its Duration
                // is zero until times are set.
                DateTime nullDate = new DateTime(2007,1,1,0,0,0);

                ZalbeNex.Routes.RouteTripPoint p = 
                    new ZalbeNex.Routes.RouteTripPoint(i, zones[i].Name, 
                    nullDate, nullDate);
                
                points.Add(p);
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public RouteTripPointCollection Points
        {
            get
            {
                return points;
            }
            set
            {
                points = value;
            }
        }

        /// <summary>
        /// Derived from the first point, so it is not serialized. An empty trip gives
        /// DateTime.MinValue.
        /// </summary>
        [XmlIgnore]
        public DateTime BeginDateTime
        {
            get
            {
                if (points.Count > 0)
                {
                    return points[0].BeginDateTime;
                }
                else
                    return DateTime.MinValue;
            }
        }

        [XmlIgnore]
        public DateTime EndDateTime
        {
            get
            {
                if (points.Count > 0)
                {
                    return points[points.Count-1].EndDateTime;
                }
                else
                    return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Runs from the first point's begin to the last point's end. For example, 08:00 to 09:30
        /// gives 1 h 30 min. A trip with no points gives zero.
        /// </summary>
        [XmlIgnore]
        public TimeSpan Duration
        {
            get
            {
                if (points.Count > 0)
                {
                    return points[points.Count-1].EndDateTime - points[0].BeginDateTime;
                }
                else
                    return new TimeSpan(0, 0, 0);
            }
        }

        /// <summary>
        /// Compares only times of day, ignoring dates. It returns the first point whose
        /// begin-to-end range includes the time, with both ends inclusive, or null if none does.
        /// For example, 10:15 matches a point from 10:00 to 10:30. A point with begin 23:00 and end
        /// 01:00 never matches.
        /// </summary>
        public RouteTripPoint FindPoint(TimeSpan time)
        {
            RouteTripPoint point = null;
            
            for (int i = 0; i < points.Count; i++)
            {
                if (time >= points[i].BeginDateTime.TimeOfDay)
                {
                    if (time <= points[i].EndDateTime.TimeOfDay)
                    {
                        point = points[i];
                        break;
                    }
                }
            }

            return point;
        }

        #region ICloneable Members

        /// <summary>
        /// Each point is cloned memberwise, so changes to the clone's points do not reach the
        /// original.
        /// </summary>
        public object Clone()
        {
            RouteTrip clone = new RouteTrip();

            clone.Name = name;

            foreach (ZalbeNex.Routes.RouteTripPoint point in points)
            {
                clone.points.Add(point.Clone());
            }

            return clone;
        }

        #endregion
    }
}
