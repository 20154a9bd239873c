/*
 * A time interval on a route that holds its points and a period type, and the type decides whether
 * the period counts distance. Periods order and compare equal by begin time alone, and they sum
 * distance across their points with GisHelper. A period can be cut to a narrower window: the base
 * class validates and clamps the window, and each subclass builds the new instance in
 * TruncateWithoutValidation.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ZalbeNex.Common;
using ZalbeNex.Data.Helpers;

#endregion

namespace ZalbeNex.Data.Routes
{
    public abstract class RoutePeriodBase : IComparable, ICloneable
    {
        [XmlAttribute]
        public DateTime BeginDateTime
        {
            get { return _beginDateTime; }
            set { _beginDateTime = value; }
        }

        [XmlAttribute]
        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set { _endDateTime = value; }
        }

        [XmlIgnoreAttribute]
        public List<RoutePoint> Points
        {
            get { return _points; }
            set { _points = value; }
        }

        /// <summary>
        /// Computed from the bounds on every read; with both bounds left at their DateTime.MinValue
        /// defaults it is zero.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                _duration = _endDateTime - _beginDateTime;
                return _duration;
            }
        }

        private DateTime _beginDateTime = DateTime.MinValue;
        private DateTime _endDateTime = DateTime.MinValue;

        [XmlIgnore]
        public List<PointFormular> Formulars = new List<PointFormular>();

        private List<RoutePoint> _points = new List<RoutePoint>();
        private TimeSpan _duration = TimeSpan.Zero;

        protected RoutePeriodBase() { }

        /// <summary>
        /// Returns the points from RoutePointHelper's begin index to its end index inclusive, in a
        /// new list holding the same point objects; if either index is -1 the list is empty.
        /// </summary>
        public List<RoutePoint> PointsByTime(DateTime beginDt, DateTime endDt)
        {
            var pointsByTime = new List<RoutePoint>();

            int beginIndex = RoutePointHelper.FindBeginIndex(_points, beginDt, endDt);
            int endIndex = RoutePointHelper.FindEndIndex(_points, beginDt, endDt);

            if (beginIndex == -1 || endIndex == -1)
            {
                return pointsByTime;
            }

            for (int i = beginIndex; i <= endIndex; i++)
            {
                pointsByTime.Add(_points[i]);
            }

            return pointsByTime;
        }

        public override string ToString()
        {
            return $"с {_beginDateTime} по {_endDateTime} ({Duration})";
        }

        #region IComparable Members

        /// <summary>
        /// Anything that is not a RoutePeriodBase, null included, compares as smaller than this
        /// period.
        /// </summary>
        public int CompareTo(object obj)
        {
            var periodOther = obj as RoutePeriodBase;

            if (periodOther != null)
            {
                return CompareTo(periodOther);
            }

            return 1;
        }

        public int CompareTo(RoutePeriodBase other)
        {
            return BeginDateTime.CompareTo(other.BeginDateTime);
        }

        /// <summary>
        /// Equality follows CompareTo, so two periods with the same begin time are equal whatever
        /// their end or type; GetHashCode hashes the same field to stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            return CompareTo(obj) == 0;
        }

        public override int GetHashCode()
        {
            return BeginDateTime.GetHashCode();
        }

        #endregion

        public virtual RoutePeriodType PeriodType { get; set; }
        public int NumberThrough { get; set; }

        public double CalcStage()
        {
            return CalcStage(0, Points.Count - 1);
        }

        /// <summary>
        /// Unlike the index overload, this ignores PeriodType and always drops points that are
        /// unfixed or have invalid coordinates or time. Distance then bridges the skipped points:
        /// valid A, invalid B, valid C gives CalcStage(A, C).
        /// </summary>
        public double CalcStage(List<RoutePoint> route)
        {
            double result = 0;
            var temp = new List<RoutePoint>();
            route.ForEach(pt =>
            {
                if (pt.Fixed && pt.IsValidCoordinate && pt.IsValidDateTime)
                {
                    temp.Add(pt);
                }
            });

            for (int i = 0; i <= temp.Count - 2; i++)
            {
                var p1 = temp[i];
                var p2 = temp[i + 1];
                result = result + GisHelper.CalcStage(p1, p2);
            }

            return result;
        }

        /// <summary>
        /// Stop and no-GPS periods always measure 0. A begin past the last point gives 0, an end
        /// past it is clamped to the last index, and with isFilterFixPoints false every point in
        /// range is kept.
        /// </summary>
        public double CalcStage(int begin, int end, bool isFilterFixPoints = true)
        {
            if (PeriodType == RoutePeriodType.Stop || PeriodType == RoutePeriodType.NoGps)
            {
                return 0;
            }

            double result = 0;
            var temp = new List<RoutePoint>();

            if (begin >= Points.Count)
            {
                return 0;
            }

            if (end >= Points.Count)
            {
                end = Points.Count - 1;
            }

            for (int i = begin; i <= end; i++)
            {
                if (isFilterFixPoints && (!Points[i].Fixed || !Points[i].IsValidCoordinate ||
                                          !Points[i].IsValidDateTime)) {}
                else
                {
                    temp.Add(Points[i]);
                }
            }

            // Fewer than two kept points leave the sum at 0.
            for (int i = 0; i <= temp.Count - 2; i++)
            {
                var p1 = temp[i];
                var p2 = temp[i + 1];
                result = result + GisHelper.CalcStage(p1, p2);
            }

            return result;
        }

        public RoutePeriodBase TruncateLeft(DateTime beginDateTime)
        {
            return Truncate(beginDateTime, EndDateTime);
        }

        public RoutePeriodBase TruncateRight(DateTime endDateTime)
        {
            return Truncate(BeginDateTime, endDateTime);
        }

        /// <summary>
        /// Returns this same instance when the window covers the whole period, null when the window
        /// lies wholly outside it, and otherwise a new subclass period over the overlap. Example:
        /// period 10:00–11:00 with window 10:30–12:00 is clamped to 10:30–11:00. A window touching
        /// only the end gives a zero-length period.
        /// </summary>
        public RoutePeriodBase Truncate(DateTime beginDateTime, DateTime endDateTime)
        {
            if (beginDateTime <= BeginDateTime && endDateTime >= EndDateTime)
            {
                return this;
            }

            if (beginDateTime > EndDateTime)
            {
                return null;
            }

            if (endDateTime < BeginDateTime)
            {
                return null;
            }

            if (beginDateTime < BeginDateTime)
            {
                beginDateTime = BeginDateTime;
            }

            if (endDateTime > EndDateTime)
            {
                endDateTime = EndDateTime;
            }

            return TruncateWithoutValidation(beginDateTime, endDateTime);
        }

        /// <summary>
        /// Receives bounds already clamped inside this period.
        /// </summary>
        protected abstract RoutePeriodBase TruncateWithoutValidation(DateTime beginDateTime, DateTime endDateTime);

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone would share the points list, so the list is swapped for one built by
        /// Cloneable; the Formulars list stays shared with the original.
        /// </summary>
        public object Clone()
        {
            var clone = (RoutePeriodBase)MemberwiseClone();
            clone.Points = Cloneable<RoutePoint>.CloneList(clone.Points).ToList();
            return clone;
        }

        #endregion
    }

    /// <summary>
    /// Период без GPS - в этот период не было пакетов (последовательного трека) только дублирования
    /// </summary>
    public class RouteNoGpsPeriod : RoutePeriodBase
    {
        /// <summary>
        /// Setting the type here makes CalcStage report 0 for this period.
        /// </summary>
        public RouteNoGpsPeriod()
        {
            PeriodType = RoutePeriodType.NoGps;
        }

        protected override RoutePeriodBase TruncateWithoutValidation(DateTime beginDateTime, DateTime endDateTime)
        {
            // The truncated period gets only the new bounds; its Points and Formulars start as the
            // empty lists from the field initializers.
            return new RouteNoGpsPeriod { BeginDateTime = beginDateTime, EndDateTime = endDateTime };
        }
    }
}
