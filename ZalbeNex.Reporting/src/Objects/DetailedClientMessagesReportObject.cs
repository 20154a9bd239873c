/*
 * Models a detailed report for one object, made of route periods with event fields, column
 * settings, totals and an optional map image. Each period keeps its underlying route period
 * internally and derives its displayed event name from its period type, adding the stop number for
 * numbered stops. The current task text is set only through SetCurrentTask, which formats the task
 * details or gives a fallback message when there is no task.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Columns;
using Scout.Common.Helpers;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Objects
{
    public class DetailedClientMessagesReportObject : ReportBaseObject, IMapElement
    {
        public string ObjectName { get; set; }

        public List<DetailedClientMessagesPeriod> ReportPeriods { get; set; }

        public DetailedClientMessagesReportColumns ReportColumns { get; set; }

        public DetailedClientMessagesReportTotals Totals { get; set; }

        public System.Drawing.Image MapView { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int MapWidth { get; private set; }

        public bool ShowMap { get; set; }

        public DetailedClientMessagesReportObject()
        {
            ReportPeriods = new List<DetailedClientMessagesPeriod>();
            ReportColumns = new DetailedClientMessagesReportColumns();
            Totals = new DetailedClientMessagesReportTotals();
            // MapWidth is set only here and has a private setter, so it stays at 750 after
            // construction; XmlIgnore keeps it out of serialized output.
            MapWidth = 750;
        }
    }

    public class DetailedClientMessagesPeriod
    {
        /// <summary>
        /// Event indexes this array by the integer value of PeriodType, so the enum's values must
        /// be 0 to 2 in the same order as these names (move, stop, gap); any other value throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static readonly string[] PeriodNames = new[] { "Движение", "Стоянка", "Разрыв" };

        internal RoutePeriodBase BasePeriod { get; set; }

        public string Event
        {
            get
            {
                string stopNumber = string.Empty;
                if( PeriodType == DetailedMovesPeriodType.Stop )
                {
                    // The cast requires every Stop-type period to wrap a RouteStopPeriod; any
                    // other BasePeriod throws InvalidCastException here.
                    var stop = (RouteStopPeriod) BasePeriod;
                    // A stop with StopNumber 3 gets the suffix " №3" after the stop name; a number
                    // of 0 or less leaves the name bare.
                    if( stop.StopNumber > 0 )
                    {
                        stopNumber = " №" + stop.StopNumber;
                    }
                }

                return PeriodNames[ (int) PeriodType ] + stopNumber;
            }
        }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public string InPeriodTime { get; set; }

        public TimeSpan Duration { get; set; }

        public string DurationInfo { get; set; }

        public string AddressInfo { get; set; }

        public string EventType { get; set; }

        public string EventText { get; set; }

        public string CurrentTask
        {
            get;
            private set;
        }

        public bool AtControlPoint { get; set; }

        internal DetailedMovesPeriodType PeriodType { get; set; }
        
        /// <summary>
        /// Public integer form of the internal PeriodType, the same value Event uses to index
        /// PeriodNames.
        /// </summary>
        public int PeriodTypeCode
        {
            get
            {
                return (int)PeriodType;
            }
        }

        #region Methods

        public void SetCurrentTask( TaskViewInfo task )
        {
            // A null task gives the fixed "no tasks in work" text; otherwise the text holds the
            // task Id, the creation date as dd.MM.yy, the address in parentheses and, after a
            // newline and a space, the task comment.
            CurrentTask = ( task == null ) ?
                "Нет задач в работе" :
                string.Format( "Задача {0} от {1:dd.MM.yy} ({2})\n {3}", task.Id, task.CreateDate, task.Address, task.TaskComment );
        }

        #endregion
    }

    public class DetailedClientMessagesReportTotals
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

        public int TasksSended { get; set; }

        public int TasksApplied { get; set; }

        public int TasksPerformed { get; set; }
    }
}
