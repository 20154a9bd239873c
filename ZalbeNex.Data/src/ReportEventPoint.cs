/*
 * Pairs a route point with a message, an event type and an optional Tag object, and keeps such
 * points in a typed list that can be checked for a given route point.
 */
#region

using ZalbeNex.Data.Routes;

#endregion

namespace ZalbeNex.Data
{
    public class ReportEventPoint
    {
        public RoutePoint Point;
        public string Message;
        public ReportEventPointType EventType;
        public object Tag;

        public ReportEventPoint(RoutePoint point, string message, ReportEventPointType eventType, object tag)
        {
            Point = point;
            Message = message;
            EventType = eventType;
            Tag = tag;
        }
    }

    public class ReportEventPointCollection : System.Collections.CollectionBase
    {
        public void Add(ReportEventPoint value)
        {
            List.Add(value);
        }

        public ReportEventPoint this[int index]
        {
            get { return ((ReportEventPoint) (List[index])); }
            set { List[index] = value; }
        }

        public bool Containts(RoutePoint p)
        {
            bool retVal = false;
            for (int i = 0; i < Count; i++)
            {
                // Uses == on RoutePoint and stops at the first item whose Point matches; an empty
                // collection returns false.
                if (this[i].Point == p)
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
    }
}
