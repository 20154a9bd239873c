/*
 * One stop of a route trip: the index and name of its map zone, and the times the trip is there.
 * Clone is memberwise. Because the fields are an int, a string and two DateTime values, the copy
 * shares nothing that can be changed.
 */
using System;

namespace ZalbeNex.Routes
{
    public class RouteTripPoint : ICloneable
    {
        private int zoneIndex;
        private string name = "";
        private DateTime beginDateTime;
        private DateTime endDateTime;

        public RouteTripPoint()
        {
        }

        public RouteTripPoint(int set_index, string set_name, DateTime begin, DateTime end)
        {
            zoneIndex = set_index;
            name = set_name;
            beginDateTime = begin;
            endDateTime = end;
        }

        public int ZoneIndex
        {
            get
            {
                return zoneIndex;
            }
            set
            {
                zoneIndex = value;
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
        public DateTime BeginDateTime
        {
            get
            {
                return beginDateTime;
            }
            set
            {
                beginDateTime = value;
            }
        }
        public DateTime EndDateTime
        {
            get
            {
                return endDateTime;
            }
            set
            {
                endDateTime = value;
            }
        }

        /// <summary>
        /// Uses full dates, unlike RouteTrip.FindPoint, which uses only times of day. For example,
        /// begin 10:00 and end 10:20 give 20 minutes, and an end before the begin gives a negative
        /// span.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                return endDateTime - beginDateTime;
            }
        }

        #region ICloneable Members

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
