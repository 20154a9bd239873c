using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

namespace ZalbeNex.Data.Routes
{
    /// <summary>
    /// A work schedule with its breaks and shifts. Table is excluded from XML.
    /// </summary>
    public class Issue
    {
        private List<IssueBreak> _breaks = new List<IssueBreak>();
        private List<IssueShift> _shifts = new List<IssueShift>();

        [XmlIgnore]
        public DataTable Table
        {
            get; set; }

        public int Number
        {
            get; set; }

        public string Name
        {
            get; set; }

        public string Comment
        {
            get; set; }

        public bool NonWorkDay
        {
            get; set; }

        public List<IssueBreak> Breaks
        {
            get { return _breaks; }
            set { _breaks = value; }
        }

        public List<IssueShift> Shifts
        {
            get { return _shifts; }
            set { _shifts = value; }
        }

        public Issue()
        {
        }

        public Issue(string name, bool nonWorkDay)
        {
            Name = name;
            NonWorkDay = nonWorkDay;
        }

        #region The route control's day

        /// <summary>
        /// Today's departure: the first planned visit of the issue (the route control sets it).
        /// </summary>
        [XmlIgnore]
        public System.DateTime? DepartureDateTime { get; set; }

        /// <summary>
        /// Today's return: the last planned visit of the issue.
        /// </summary>
        [XmlIgnore]
        public System.DateTime? ReturningDateTime { get; set; }

        /// <summary>
        /// The time the vehicle needs to turn out before its departure, where it is known.
        /// </summary>
        [XmlIgnore]
        public System.TimeSpan? CarTurnoutTime { get; set; }

        /// <summary>
        /// When the vehicle went to its break, and came back from it, where it is known.
        /// </summary>
        [XmlIgnore]
        public System.DateTime? BreakDateTime { get; set; }

        [XmlIgnore]
        public System.DateTime? GoBreakDateTime { get; set; }

        /// <summary>
        /// The planned progress on the route and the performance index it is measured by, where they are
        /// known.
        /// </summary>
        [XmlIgnore]
        public double? GeneralIndicator { get; set; }

        [XmlIgnore]
        public double? PeformanceIndex { get; set; }

        /// <summary>
        /// What happened on the issue today (1: departure, 2: break).
        /// </summary>
        [XmlIgnore]
        public IssueEventCollection Events
        {
            get { return _events; }
        }

        private readonly IssueEventCollection _events = new IssueEventCollection();

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region Nested classes (2)

        public class IssueBreak
        {
            private System.TimeSpan begin = new System.TimeSpan(0, 0, 0);
            private System.TimeSpan end = new System.TimeSpan(0, 0, 0);

            [XmlIgnore]
            public System.TimeSpan Begin
            {
                get { return begin; }
                set { begin = value; }
            }

            /// <summary>
            /// TimeSpan is not written by XmlSerializer as a usable value, so Begin is ignored and
            /// saved through its tick count instead.
            /// </summary>
            public long BeginTicks
            {
                get { return begin.Ticks; }
                set { begin = System.TimeSpan.FromTicks(value); }
            }

            [XmlIgnore]
            public System.TimeSpan End
            {
                get { return end; }
                set { end = value; }
            }

            public long EndTicks
            {
                get { return end.Ticks; }
                set { end = System.TimeSpan.FromTicks(value); }
            }

            public IssueBreak(System.TimeSpan begin, System.TimeSpan end)
            {
                Begin = begin;
                End = end;
            }

            public IssueBreak()
            {

            }

            /// <summary>
            /// Both ends count as inside. A break that passes midnight, with End before Begin,
            /// never contains any time.
            /// </summary>
            public bool ContainsTime(System.TimeSpan time)
            {
                if (time >= Begin && time <= End)
                    return true;
                else return false;
            }
        }

        public class IssueShift
        {
            private System.TimeSpan begin = new System.TimeSpan(0, 0, 0);
            private System.TimeSpan end = new System.TimeSpan(0, 0, 0);

            [XmlIgnore]
            public System.TimeSpan Begin
            {
                get { return begin; }
                set { begin = value; }
            }

            /// <summary>
            /// Saved as ticks for the same reason as the break times.
            /// </summary>
            public long BeginTicks
            {
                get { return begin.Ticks; }
                set { begin = System.TimeSpan.FromTicks(value); }
            }

            [XmlIgnore]
            public System.TimeSpan End
            {
                get { return end; }
                set { end = value; }
            }

            public long EndTicks
            {
                get { return end.Ticks; }
                set { end = System.TimeSpan.FromTicks(value); }
            }

            public IssueShift(System.TimeSpan begin, System.TimeSpan end)
            {
                Begin = begin;
                End = end;
            }

            public IssueShift()
            {

            }

            /// <summary>
            /// Inclusive at both ends. A shift with End earlier than Begin, such as one running
            /// past midnight, contains no time.
            /// </summary>
            public bool ContainsTime(System.TimeSpan time)
            {
                if (time >= Begin && time <= End)
                    return true;
                else return false;
            }
        }

        #endregion Nested classes
    }

    /// <summary>
    /// An event of an issue's day: its code and time.
    /// </summary>
    public class IssueEvent
    {
        public int Code { get; set; }

        public System.DateTime Time { get; set; }
    }

    /// <summary>
    /// The events of an issue's day; each code is kept once, with its first time.
    /// </summary>
    public class IssueEventCollection : List<IssueEvent>
    {
        public void AddEvent(int code, System.DateTime time)
        {
            if (!Exists(e => e.Code == code))
            {
                Add(new IssueEvent { Code = code, Time = time });
            }
        }
    }
}
