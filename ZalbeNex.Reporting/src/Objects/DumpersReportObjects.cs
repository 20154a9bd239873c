/*
 * Data types for the dumpers report and for the routes, shifts and zones it is built from.
 * DumpersReportObject carries per-day totals, each a DumpersDayTotals holding VoyagesStats rows,
 * plus overall totals and the column set. Shift stores its times as ticks so that XML can carry
 * TimeSpan values. Zone wraps an existing IMapZone, forwarding its identity, names and point
 * checks while adding area, zone type and cargo.
 */
using System.Collections.Generic;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;

using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Objects
{
    using System;
    using System.Xml.Serialization;

    using Base;


    public class DumpersReportObject: ReportBaseObject
    {
        public List<DumpersDayTotals> Totals { get; set; }

        public List<VoyagesStats> GeneralTotals { get; set; }

        public DumpersReportColumns ReportColumns { get; set; }
    }

    [Serializable]
    public class Shift: IComparable, IComparable<Shift>
    {
        /// <summary>
        /// The TimeSpan pair is hidden from XmlSerializer and written instead through BeginTicks
        /// and EndTicks as the Begin and End attributes.
        /// </summary>
        [XmlIgnore]
        public TimeSpan Begin { get; set; }
        [XmlIgnore]
        public TimeSpan End { get; set; }
        [XmlIgnore]
        public TimeSpan Duration
        {
            get
            {
                var e = End;
                var b = Begin;
                // When Begin is later than End the shift crosses midnight: Begin 22:00 and End
                // 06:00 give 30:00 minus 22:00, that is 8 hours. Equal times give zero, not 24
                // hours.
                if (b > e)
                {
                    e = e.Add(TimeSpan.FromHours(24));
                }
                return e - b;
            }
        }
        [XmlAttribute("Begin")]
        public long BeginTicks
        {
            get { return Begin.Ticks; }
            set { Begin = TimeSpan.FromTicks(value); }
        }
        [XmlAttribute("End")]
        public long EndTicks
        {
            get { return End.Ticks; }
            set { End = TimeSpan.FromTicks(value); }
        }

        public string Name { get; set; }

        #region IComparable<Shift> Members

        public int CompareTo(Object obj)
        {
            return CompareTo(obj as Shift);
        }

        public int CompareTo(Shift other)
        {
            // Orders by Begin only, so shifts with the same start compare equal whatever their
            // End; null, and any non-Shift passed to the object overload, sorts before every
            // shift.
            if (other == null) return 1;
            return Begin.CompareTo(other.Begin);
        }

        #endregion
    }

    public class Zone: IMapZone
    {
        /// <summary>
        /// The wrapped zone is shared, not copied: the IdZone, IdGroup, MinimalTimeInZone and
        /// GroupName setters change it for every holder, and a null inner zone makes those members
        /// throw.
        /// </summary>
        private readonly IMapZone _innerZone;

        public Zone(IMapZone innerZone)
        {
            _innerZone = innerZone;
        }

        /// <summary>
        /// Square, Type and CargoType live only on the wrapper and never reach the inner zone.
        /// </summary>
        public double Square { get; set; }

        public int IdZone
        {
            get { return _innerZone.IdZone; }
            set { _innerZone.IdZone = value; }
        }

        public int IdGroup
        {
            get { return _innerZone.IdGroup; }
            set { _innerZone.IdGroup = value; }
        }

        public IMapZone UnderlayingZone
        {
            get { return _innerZone; }
        }

        public ZoneType Type { get; set; }

        public Cargo CargoType { get; set; }

        public bool Equals(IMapZone other)
        {
            // Another Zone is unwrapped first, so two wrappers whose inner zones the inner Equals
            // accepts are equal even when their Square, Type or CargoType differ.
            var otherZone = other as Zone;
            return _innerZone.Equals(otherZone == null ? other : otherZone.UnderlayingZone);
        }

        public bool CheckPointInZone(RoutePoint point)
        {
            return _innerZone.CheckPointInZone(point);
        }

        public string ZoneName
        {
            get { return _innerZone.ZoneName; }
        }

        public TimeSpan MinimalTimeInZone
        {
            get => _innerZone.MinimalTimeInZone;
            set => _innerZone.MinimalTimeInZone = value;
        }


        public string GroupName
        {
            get => _innerZone.GroupName;

            set => _innerZone.GroupName = value;
        }
    }

    public class DayRoute: Route
    {
        public DayRoute() { }

        public DayRoute(Terminal terminal, DateTime begin, DateTime end, List<RoutePoint> points) :
            base(terminal, begin, end, points) { }

        public double FuelCalcSpent { get; set; }

        /// <summary>
        /// VisitedZones stays null until assigned; neither constructor creates it.
        /// </summary>
        public List<ZoneFormular> VisitedZones { get; set; }
    }

    public class VehicleRoutes
    {
        public Vehicle Vehicle { get; set; }
        public List<DayRoute> DayRoutes { get; set; }
        public Route FullRoute { get; set; }
    }

    public class WorkDay
    {
        public Shift Shift { get; set; }
    }

    public class DumpersVoyage
    {
        public Zone LoadingZone { get; set; }
        public Zone UnloadingZone { get; set; }
        public double Stage { get; set; }
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public List<RoutePeriodBase> Periods { get; set; }

        public bool IsDoubleVoyage { get; set; }
    }

    public class VoyagesStats
    {
        /// <summary>
        /// These fields and TerminalSerialNumber are not public, so a serializer that reads only
        /// public members, such as XmlSerializer, leaves them out.
        /// </summary>
        internal string dayHeader;
        internal TimeSpan stopTime;
        internal TimeSpan workTime;
        internal double fuelSpentCalc;
        internal double fuelSpentSensorsDifference;
        internal double fuelSpentDifference;
        internal double stage;

        internal string TerminalSerialNumber { get; set; }

        public string GosNumber { get; set; }

        public string LoadingZone { get; set; }

        public double TransportationDistance { get; set; }

        public string Cargo { get; set; }
        public int VoyagesCount { get; set; }
        public double TransportedVolume { get; set; }
        public double TransportedDistance { get; set; }
        public string StopTime { get; set; }
        public string WorkTime { get; set; }
        public double FuelSpentNorm { get; set; }
        public string FuelSpentLevel { get; set; }
        public string FuelSpentCalc { get; set; }
        public string FuelSpentSensorsDifference { get; set; }
        public string FuelSpentDifference { get; set; }
        public string Stage { get; set; }
        public double StageLoaded { get; set; }
        public double StageNorm { get; set; }
        public double StageDifference { get; set; }
        public double AverageSpeed { get; set; }

        public bool IsDoubleVoyage { get; set; }
    }

    public class DumpersDayResults
    {
        public Vehicle Vehicle { get; set; }
        public DayRoute Route { get; set; }
        public List<DumpersVoyage> Voyages { get; set; }
    }

    public class DumpersDayTotals
    {
        public DumpersDayTotals(string dayHeader)
        {
            DayHeader = dayHeader;
            // Stats starts empty so that rows can be appended straight away.
            Stats = new List<VoyagesStats>();
        }

        public string DayHeader { get; set; }
        public List<VoyagesStats> Stats { get; set; }
    }
}
