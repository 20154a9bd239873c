/*
 * Vehicle report model. ResolvePeriods splits a route's periods into per-date PeriodGroup entries,
 * using either a shift window or a calendar-day window. GetRoutePeriods flattens the groups back
 * into one collection. The GroupedPeriods totals are plain stored values and are not computed in
 * this file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Objects
{
    public class VehicleReportObject : ReportBaseObject
    {
        [XmlAttribute]
        public int VehicleId { get; set; }

        [XmlAttribute]
        public string ObjectName { get; set; }

        public GroupedPeriods GroupedPeriods { get; set; }

        /// <summary>
        /// Each call appends to GroupList, so calling it twice duplicates the groups. Move periods
        /// are rounded in place, which changes the period objects inside the route itself.
        /// </summary>
        public void ResolvePeriods(Route route, Shift shift)
        {
            var periodByDates = new Dictionary<DateTime, List<RoutePeriodBase>>();
            var uniqDate = new List<DateTime>();
            // Where is evaluated lazily, so each check sees the dates already added. This keeps
            // only the first occurrence of each date, in route order.
            foreach (var period in route.Periods.Where(period => !uniqDate.Contains(period.BeginDateTime.Date)))
            {
                uniqDate.Add(period.BeginDateTime.Date);
            }
            foreach (var date in uniqDate)
            {
                if (shift != null)
                {
                    // The shift window starts on that date at the shift's hours and minutes and
                    // lasts shift.Duration, so it can cross midnight. For example, 22:00 plus 10 h
                    // ends at 08:00 the next day. A period is kept only if it lies entirely inside
                    // the window, so periods crossing an edge land in no group.
                    DateTime beginDt = new DateTime(date.Year, date.Month, date.Day, shift.Begin.Hours, shift.Begin.Minutes, 0);
                    DateTime endDt = beginDt + shift.Duration;
                    var periods = route.Periods.Where(p => p.BeginDateTime >= beginDt && p.EndDateTime <= endDt).ToList();
                    periodByDates.Add(date, periods);
                    continue;
                }
                var beginDtOnly = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                // The day window ends at the next midnight, so a period ending in the day's last
                // second fraction or exactly at midnight is kept.
                var endDtOnly = beginDtOnly.AddDays(1);
                var periodsOnly = route.Periods.Where(p => p.BeginDateTime >= beginDtOnly && p.EndDateTime <= endDtOnly).ToList();
                periodByDates.Add(date, periodsOnly);
            }
            foreach (var pair in periodByDates)
            {
                var group = new PeriodGroup { Date = pair.Key };
                foreach (var period in pair.Value)
                {
                    // The PeriodType check is followed by an as-cast. A period marked Move that is
                    // not a RouteMovePeriod is added without rounding. Math.Round rounds half to
                    // even, so 43.25 becomes 43.2 and 43.27 becomes 43.3.
                    if (period.PeriodType == RoutePeriodType.Move)
                    {
                        var movePeriod = period as RouteMovePeriod;
                        if (movePeriod != null) 
                            movePeriod.AvgSpeed = Math.Round(movePeriod.AvgSpeed, 1);
                    }
                    group.Periods.Add(period);
                }
                GroupedPeriods.GroupList.Add(group);
            }
        }

        public RoutePeriodCollection GetRoutePeriods()
        {
            var periodList = new RoutePeriodCollection();
            // Groups are flattened in order, and each group's periods in their own order. A period
            // found in two overlapping shift windows appears twice.
            GroupedPeriods.GroupList.ForEach(group => group.Periods.ForEach(periodList.Add));
            return periodList;
        }

        public VehicleReportObject()
        {
            // Created here so ResolvePeriods can append to GroupList without a null check.
            GroupedPeriods = new GroupedPeriods();
        }
    }

    public class GroupedPeriods
    {
        public TimeSpan OverallTime { get; set; }
        public TimeSpan StopTime { get; set; }
        public double StopTimePers { get; set; }
        public TimeSpan MoveTime { get; set; }
        public double MoveTimePers { get; set; }

        public string MotorIdleTime { get; set; }
        public double MotorIdleTimePers { get; set; }

        public string MotorWorkTime { get; set; }

        public string BreakTime { get; set; }

        public double FuelSpent { get; set; }
        public double Distance { get; set; }

        public double DistanceInBreak { get; set; }

        public double AvgSpeed { get; set; }
        public double MaxSpeed { get; set; }
        public string FuelSpentLabel { get; set; }
        public string ExtraWorkingTimeInfo { get; set; }
        public bool ShowMotorExtraWorkingTime { get; set; }

        public List<PeriodGroup> GroupList { get; set; }

        public bool ShowMotorTime { get; set; }
        public bool IsExtraWorkingTimeInfo { get; set; }

        public GroupedPeriods()
        {
            GroupList = new List<PeriodGroup>();
        }
    }

    public class PeriodGroup
    {
        public DateTime Date { get; set; }

        public DateTime BeginMovesDateTime { get; set; }
        
        public DateTime EndMovesDateTime { get; set; }
        
        public TimeSpan Duration { get; set; }
        
        public double SumDistance { get; set; }
        
        public TimeSpan StopTime { get; set; }
        
        public TimeSpan MoveTime { get; set; }
        
        public double AvgSpeed { get; set; }
        
        public List<RoutePeriodBase> Periods { get; set; }

        public PeriodGroup()
        {
            Periods = new List<RoutePeriodBase>();
        }
    }
}
