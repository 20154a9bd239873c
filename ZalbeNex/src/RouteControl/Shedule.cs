/*
 * Holds a name and a begin and end date-time, read and set through properties with no checks, so
 * an end before the begin is kept as given.
 */
using System;

namespace ZalbeNex.RouteControl
{
    public class Shedule
    {
        private string _name;
        private DateTime _beginDateTime;
        private DateTime _endDateTime;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public DateTime BeginDateTime
        {
            get { return _beginDateTime; }
            set { _beginDateTime = value; }
        }

        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set { _endDateTime = value; }
        }
    }
}
