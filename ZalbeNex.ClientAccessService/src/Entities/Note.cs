using System;

namespace ScoutServer.Core.Entities.Directory
{
    /// <summary>
    /// A dispatcher's note on a unit, as the Scout 4 REST service keeps it; its time is in UTC.
    /// </summary>
    public class Note
    {
        public DateTime DateTimeUTC { get; set; }

        public string DispatcherName { get; set; }

        public string LongNote { get; set; }

        public string ShortNote { get; set; }

        public Unit Unit { get; set; }
    }
}
