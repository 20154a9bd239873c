/*
 * Holds the detailed movements report for one object as data for rendering and XML output. The
 * report holds a list of periods, column settings, a totals block and an optional map image. Each
 * period keeps its source route period internally and builds its event label from its period type.
 * For stop periods it also adds the stop number. The constructor fills in every collection and
 * settings object, so a new report is never partly null.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Common;
using ZalbeNex.Data.Routes;
using ZalbeNex.GIS;
using ZalbeNex.Reporting.Options.Columns;
using ZalbeNex.Reporting.ReportHelpers;
using NLog;

namespace ZalbeNex.Reporting.Objects
{
    public class DetailedMovesReportObject : Base.ReportBaseObject, IMapElement
    {
        /// <summary>
        /// Имя объекта (номер ТС)
        /// </summary>
        public string ObjectName { get; set; }

        /// <summary>
        /// Список периодов
        /// </summary>
        public List<DetailedMovesPeriod> ReportPeriods { get; set; }

        /// <summary>
        /// Показывать ли на отчете карту?
        /// </summary>
        public bool ShowMap       { get; set; }

        /// <summary>
        /// Отображаемые колонки
        /// </summary>
        public DetailedMovesReportColumns ReportColumns { get; set; }

        /// <summary>
        /// Данные за период
        /// </summary>
        public DetailedMovesReportTotals Totals { get; set; }

        /// <summary>
        /// Карта 
        /// </summary>
        public Image MapView { get; set; }

        /// <summary>
        /// Ширина карты
        /// </summary>
        [XmlIgnore]
        public int MapWidth { get; private set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public DetailedMovesReportObject() : base()
        {
            ReportPeriods = new List<DetailedMovesPeriod>();
            ReportColumns = new DetailedMovesReportColumns();
            Totals = new DetailedMovesReportTotals();
            // MapWidth has a private setter, so this constructor value of 750 is the only one the
            // shown code assigns.
            MapWidth = 750;
        }
    }

    public class DetailedMovesPeriod
    {
        /// <summary>
        /// Indexed by the integer value of PeriodType, so the array order must match the enum's
        /// numeric order; a value outside 0..2 throws IndexOutOfRangeException.
        /// </summary>
        private static readonly string[] PeriodNames = new [] { "Движение", "Стоянка", "Разрыв" };

        /// <summary>
        /// Internal and so not written by XmlSerializer; Event casts it to RouteStopPeriod for stop
        /// periods, so it must hold a stop period whenever PeriodType is Stop.
        /// </summary>
        internal RoutePeriodBase BasePeriod { get; set; }

        public string Event
        {
            get
            {
                var result = "";

                // For a stop, StopNumber 3 yields "Стоянка №3"; a StopNumber of 0 or less adds
                // nothing. If BasePeriod is not a RouteStopPeriod, the cast throws
                // InvalidCastException.
                if (PeriodType == DetailedMovesPeriodType.Stop)
                {
                    var period = (RouteStopPeriod) BasePeriod;

                    if (period.StopNumber > 0)
                        result = " №" + period.StopNumber;
                }

                return PeriodNames[(int) PeriodType] + result;
            }
        }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public string InPeriodTime { get; set; }

        public TimeSpan Duration { get; set; }

        public string DurationInfo { get; set; }

        public string Stage { get; set; }

        public string StageCounter { get; set; }

        public string AvgSpeed { get; set; }

        public string AddressInfo { get; set; }

        public bool AtControlPoint { get; set; }

        /// <summary>
        /// Internal, so XmlSerializer skips it; PeriodTypeCode exposes the same value publicly as
        /// an int.
        /// </summary>
        internal DetailedMovesPeriodType PeriodType { get; set; }

        public int PeriodTypeCode
        {
            get { return (int) PeriodType; }
        }
    }


    /// <summary>
    /// Report-wide totals; some times are held as TimeSpan and others as preformatted strings.
    /// </summary>
    public class DetailedMovesReportTotals
    {
        public TimeSpan OverallTime { get; set; }

        public TimeSpan StopTime { get; set; }

        public TimeSpan MoveTime { get; set; }

        public string EngineWorkTime { get; set; }

        public string IdleTime { get; set; }

        public double Stage { get; set; }

        public double AvgSpeed { get; set; }

        public double MaxSpeed { get; set; }

        public string FuelSpent { get; set; }
    }
}
