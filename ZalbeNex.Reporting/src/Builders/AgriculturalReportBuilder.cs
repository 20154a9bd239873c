/*
 * Builds an agricultural report that splits each vehicle's track over the requested interval into
 * daily work periods and adds up time and treated-area statistics. MakeReport(Object) runs the
 * per-vehicle MakeReport for each selected vehicle and keeps only non-null results. The
 * per-vehicle pass loads track points, turns them into route periods grouped by day, and asks the
 * motor and agriculture sensors to classify them. It then passes each day's periods through
 * FindUTurns for display and through CalculateStats for totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Сельскохозяйственный отчет
    /// </summary>
    internal class AgriculturalReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        public AgriculturalReportBuilder()
        {
            this.Name = Resources.AgriculturalReportBuilder_Name;
            this.Description = Resources.AgriculturalReportBuilder_Description;
            // Fixed identifier for the report, unlike Name and Description, which come from
            // localized resources.
            this.ReportName = "Agricultural";
        }

        #region ReportBaseBuilder implementation

        protected override ReportBaseObject MakeReport(Object reportParams)
        {
            // A params object of any other type makes this cast throw InvalidCastException.
            AgriculturalReportParams options = (AgriculturalReportParams)reportParams;
            if (options.Vehicles.Count == 0)
            {
                return null;
            }

            List<VehicleInfo> vehiclesInfo = new List<VehicleInfo>();
            // Runs the per-vehicle pass for each vehicle; a null result means no track, no
            // periods, or a cancelled build, and that vehicle is skipped.
            foreach (VehicleInfo vInfo in options.Vehicles.Select(v => this.MakeReport(v, options)))
            {
                if (vInfo != null)
                {
                    vehiclesInfo.Add(vInfo);
                }
            }

            // With vehicles selected but none producing data (or all cancelled), no report object
            // is returned at all.
            if (vehiclesInfo.Count == 0)
            {
                return null;
            }

            AgriculturalReportObject report = new AgriculturalReportObject
                {
                    BeginDateTime = options.BeginDateTime,
                    EndDateTime = options.EndDateTime,
                    Name = this.Name,
                    TabText = Resources.AgriculturalReportBuilder_Name,
                    VehiclesData = vehiclesInfo,
                };

            return report;
        }

        #endregion

        /// <summary>
        /// Returns null when there is nothing to show or the build is cancelled. Returns a
        /// VehicleInfo with an error title and empty stats when a required sensor is missing.
        /// Otherwise returns daily data plus totals over all days.
        /// </summary>
        private VehicleInfo MakeReport(Vehicle vehicle, AgriculturalReportParams options)
        {
            Terminal terminal = vehicle.Terminal;
            List<RoutePoint> points = LoadDataTrack(terminal, options.BeginDateTime, options.EndDateTime);
            Route route = new Route(terminal, options.BeginDateTime, options.EndDateTime, points);
            if (points == null || points.Count == 0)
            {
                return null;
            }

            FilterParams filter = vehicle.Params.FilterOptions;
            route.ProcessDataByDays(filter);
            if (route.Periods.Count == 0)
            {
                return null;
            }

            // Narrows the route bounds from the requested interval to the span actually covered by
            // the processed periods.
            route.BeginDateTime = route.Periods.First().BeginDateTime;
            route.EndDateTime = route.Periods.Last().EndDateTime;
            RouteDataProcessor.RoutePeriodsByDays(route);
            route.EnumerateStopPoints();
            route.CalcMoveTime();
            route.CalcStopTime();
            route.CalcAvgSpeed();
            // The route and each VehicleInfo are labelled with the vehicle's GosNumber.
            route.ObjectName = vehicle.GosNumber;
            // Collects the stats-oriented periods of every day so the vehicle's total stats can be
            // computed in one pass at the end.
            List<SpecialRoutePeriod> specialPeriods = new List<SpecialRoutePeriod>();
            DeviceProfile profile = vehicle.Terminal.Profile;
            SensorCollection sensors = profile.Sensors;
            MotorSensor motorSensor = sensors.GetSensor<MotorSensor>();
            AgricultureSensor agriSensor = sensors.GetSensor<AgricultureSensor>();

            List<AgriculturalDayInfo> daysInfo = new List<AgriculturalDayInfo>();
            // Both the motor and the agriculture sensor are needed to classify periods. If either
            // is missing, the vehicle still appears in the report, with a message instead of data.
            if (agriSensor == null || motorSensor == null)
            {
                // The message is assembled from resource pieces. With both sensors missing it is
                // NoEngineSensor + Engine + Or + equipment + "]"; with only the equipment sensor
                // missing the Or piece is left out.
                string errorString = Resources.AgriculturalReportBuilder_NoEngineSensor;
                if (motorSensor == null)
                {
                    errorString += Resources.AgriculturalReportBuilder_Engine;
                }
                if (agriSensor == null)
                {
                    if (motorSensor == null)
                    {
                        errorString += Resources.AgriculturalReportBuilder_Or;
                    }

                    errorString += Resources.AgriculturalReportBuilder_equipment;
                }

                errorString += "]";
                return new VehicleInfo(vehicle.GosNumber + errorString, daysInfo, AgriculturalStats.Empty);
            }

            // Periods are grouped by the calendar date of their start, so a period crossing
            // midnight is counted entirely in the day it began.
            IEnumerable<IGrouping<DateTime, RoutePeriodBase>> periodsGroupedByDay =
                route.Periods.GroupBy(o => o.BeginDateTime.Date);
            foreach (var group in periodsGroupedByDay)
            {
                // Checked once per day group; a cancelled build drops this vehicle's partial
                // result.
                if (CancellationPending)
                {
                    return null;
                }

                // Periods for display are processed with the user's FilterTime. A second pass with
                // a zero filter time feeds both the daily and the overall statistics.
                List<SpecialRoutePeriod> periodsForView = group.ProcessPeriods(route.Terminal, motorSensor, agriSensor, options.FilterTime, this.ReportManager);
                List<SpecialRoutePeriod> periodsForStats = group.ProcessPeriods(route.Terminal, motorSensor, agriSensor, TimeSpan.FromMinutes(0), this.ReportManager);
                specialPeriods.AddRange(periodsForStats);
                // Only the display periods go through U-turn detection, so Uturn time shows up in
                // the stats only if ProcessPeriods itself yields Uturn periods.
                daysInfo.Add(new AgriculturalDayInfo { Day = group.Key, DayPeriods = FindUTurns(periodsForView, agriSensor, profile), DayStats = CalculateStats(periodsForStats, agriSensor.ReaperWidth) });
            }

            return new VehicleInfo(vehicle.GosNumber, daysInfo, CalculateStats(specialPeriods, agriSensor.ReaperWidth));
        }

        /// <summary>
        /// Ищет развороты, переводя короткие периоды движения между периодами ActiveWork или WorkUnloading в UTurn
        /// </summary>
        /// <param name="periods">Список периодов</param>
        /// <param name="agriSensor">Сенсор СХ техники</param>
        /// <param name="profile">Профиль ТС</param>
        /// <returns>Список периодов, где периоды движения могут быть переведены в UTurn</returns>
        private static List<SpecialRoutePeriod> FindUTurns(List<SpecialRoutePeriod> periods, AgricultureSensor agriSensor, DeviceProfile profile)
        {
            // An empty list is returned as is. The first period is always kept unchanged because
            // the check needs a neighbour on each side.
            if (periods.Count == 0)
            {
                return periods;
            }

            // With reaper height reporting disabled, the height threshold drops to 0.
            double reaperHeightLimit = agriSensor.IsReaperHeightEnabled ? agriSensor.ReaperHeightLimit : 0;
            List<SpecialRoutePeriod> periodsWithUTurn = new List<SpecialRoutePeriod> { periods.First() };
            // Walks only the interior periods (indices 1 to Count-2), comparing each with its
            // neighbours.
            for (int i = 1, count = periods.Count() - 1; i < count; i++)
            {
                SpecialRoutePeriod previousPeriod = periods[i - 1];  // предыдущий период
                SpecialRoutePeriod nextPeriod = periods[i + 1]; // следующий период
                SpecialRoutePeriod currentPeriod = periods[i]; // текущий период
                PeriodType previousPeriodType = previousPeriod.SpecialPeriodType; // тип предыдущего периода

                // A period counts as a turn candidate only if it lasts strictly less than ten
                // minutes.
                TimeSpan timeLimit = TimeSpan.FromMinutes(10);
                // Both neighbours must share the same type, and that type must be ActiveWork or
                // WorkUnloading.
                if (previousPeriodType == nextPeriod.SpecialPeriodType)
                {
                    if (previousPeriodType == PeriodType.ActiveWork || previousPeriodType == PeriodType.WorkUnloading)
                    {
                        PeriodType currentPeriodType = currentPeriod.SpecialPeriodType;
                        if (currentPeriod.Duration < timeLimit)
                        {
                            if (currentPeriodType == PeriodType.Move
                                || currentPeriodType == PeriodType.MoveToUnloading
                                || currentPeriodType == PeriodType.MoveUnloading)
                            {
                                List<RoutePoint> currentPoints = currentPeriod.Points;
                                int highHeightPointsCount = currentPoints.Count(pt => agriSensor.ReaperHeightValue(pt) >= reaperHeightLimit);
                                int reaperOnPointsCount = currentPoints.Count(pt => agriSensor.IsReaperOn(pt, profile));
                                int pointsCount = currentPoints.Count;
                                // More than half of the points must have the reaper at or above
                                // the height limit and switched on. For example, 10 points with 6
                                // high and 7 on give ratios 1.67 and 1.43, so the period becomes
                                // Uturn. A count of zero makes the double division Infinity (or
                                // NaN for no points), and the test fails.
                                if ((double)pointsCount / highHeightPointsCount < 2.0 && (double)pointsCount / reaperOnPointsCount < 2.0)
                                {
                                    // Relabels the period object in place rather than copying it.
                                    currentPeriod.SpecialPeriodType = PeriodType.Uturn;
                                }
                            }
                        }
                    }
                }

                periodsWithUTurn.Add(currentPeriod);
            }

            // For one period the loop and this step add nothing, so the first period is not added
            // twice. For two, the first and last are both kept as is.
            if (periods.Count > 1)
            {
                periodsWithUTurn.Add(periods.Last());
            }

            return periodsWithUTurn;
        }

        /// <summary>
        /// Рассчитывает статистику для списка периодов
        /// </summary>
        /// <param name="periods">Список периодов для просчета</param>
        /// <param name="reaperWidth">Ширина пожатки</param>
        /// <returns>Статистика по периодам</returns>
        private static AgriculturalStats CalculateStats(IEnumerable<SpecialRoutePeriod> periods, double reaperWidth)
        {
            AgriculturalStats stats = new AgriculturalStats();

            TimeSpan timeMove = TimeSpan.Zero;
            TimeSpan timeStop = TimeSpan.Zero;
            TimeSpan timeStopIdle = TimeSpan.Zero;
            TimeSpan timeWork = TimeSpan.Zero;
            TimeSpan timeUturn = TimeSpan.Zero;
            TimeSpan timeTral = TimeSpan.Zero;
            TimeSpan timeUnloading = TimeSpan.Zero;
            TimeSpan timeMoveUnloading = TimeSpan.Zero;
            TimeSpan timeWaitForUnloading = TimeSpan.Zero;
            TimeSpan timeWorkUnloading = TimeSpan.Zero;
            TimeSpan timeMoveToUnloading = TimeSpan.Zero;
            TimeSpan timeTotal = TimeSpan.Zero;
            double treatedArea = 0.0;

            foreach (SpecialRoutePeriod period in periods)
            {
                TimeSpan duration = period.Duration;
                switch (period.SpecialPeriodType)
                {
                    case PeriodType.Move:
                        timeMove = timeMove.Add(duration);
                        break;
                    case PeriodType.Stop:
                        timeStop = timeStop.Add(duration);
                        break;
                    case PeriodType.StopIdle:
                        timeStopIdle = timeStopIdle.Add(duration);
                        break;
                    case PeriodType.ActiveWork:
                        timeWork = timeWork.Add(duration);
                        // Adds the value from CalcStage to the running total that is multiplied by
                        // reaper width below.
                        treatedArea += period.CalcStage();
                        break;
                    case PeriodType.Uturn:
                        timeUturn = timeUturn.Add(duration);
                        break;
                    case PeriodType.Tral:
                        timeTral = timeTral.Add(duration);
                        break;
                    case PeriodType.Unloading:
                        timeUnloading = timeUnloading.Add(duration);
                        break;
                    case PeriodType.MoveUnloading:
                        timeMoveUnloading = timeMoveUnloading.Add(duration);
                        break;
                    case PeriodType.WaitForUnloading:
                        timeWaitForUnloading = timeWaitForUnloading.Add(duration);
                        break;
                    case PeriodType.WorkUnloading:
                        timeWorkUnloading = timeWorkUnloading.Add(duration);
                        break;
                    case PeriodType.MoveToUnloading:
                        timeMoveToUnloading = timeMoveToUnloading.Add(duration);
                        break;
                }

                timeTotal = timeTotal.Add(duration);
            }

            // Scales the summed CalcStage value times reaper width by 0.001 × 100 = 0.1. For
            // example, 12.5 with width 6 gives 7.5, stored as 7.5 and shown as "7.5".
            double areaHa = treatedArea * reaperWidth * 0.001 * 100.0;
            stats.FieldTreatedAreaValue = areaHa;
            stats.FieldTreatedArea = areaHa.ToString("0.0");

            // Durations are converted to seconds so each bucket can be turned into a share of the
            // total.
            double tt = timeTotal.TotalSeconds;
            double tm = timeMove.TotalSeconds;
            double ts = timeStop.TotalSeconds;
            double tsi = timeStopIdle.TotalSeconds;
            double tw = timeWork.TotalSeconds;
            double tut = timeUturn.TotalSeconds;
            double tu = timeUnloading.TotalSeconds;
            double tmu = timeMoveUnloading.TotalSeconds;
            double twu = timeWaitForUnloading.TotalSeconds;
            double twlu = timeWorkUnloading.TotalSeconds;
            double tmlu = timeMoveToUnloading.TotalSeconds;

            // Each bucket gives an hours-and-minutes string and a percentage of total time. For
            // example, 30 minutes idle out of 2 hours total gives 25. With zero total time every
            // percentage is 0, which avoids division by zero.
            stats.IdleTime = TimeFormatter.ToString(timeStopIdle, TimeFormatType.HoursAndMinutes);
            stats.IdlePercent = tt > 0.0 ? 100.0 * tsi / tt : 0.0;

            stats.MoveAndUnloadingTime = TimeFormatter.ToString(timeMoveUnloading, TimeFormatType.HoursAndMinutes);
            stats.MoveAndUnloadingPercent = tt > 0.0 ? 100.0 * tmu / tt : 0.0;

            stats.MoveTime = TimeFormatter.ToString(timeMove, TimeFormatType.HoursAndMinutes);
            stats.MovePercent = tt > 0.0 ? 100.0 * tm / tt : 0.0;

            stats.MoveToUnloadingTime = TimeFormatter.ToString(timeMoveToUnloading, TimeFormatType.HoursAndMinutes);
            stats.MoveToUnloadingPercent = tt > 0.0 ? 100.0 * tmlu / tt : 0.0;

            stats.StopTime = TimeFormatter.ToString(timeStop, TimeFormatType.HoursAndMinutes);
            stats.StopPercent = tt > 0.0 ? 100.0 * ts / tt : 0.0;

            stats.UnloadingTime = TimeFormatter.ToString(timeUnloading, TimeFormatType.HoursAndMinutes);
            stats.UnloadingPercent = tt > 0.0 ? 100.0 * tu / tt : 0.0;

            stats.UturnTime = TimeFormatter.ToString(timeUturn, TimeFormatType.HoursAndMinutes);
            stats.UturnPercent = tt > 0.0 ? 100.0 * tut / tt : 0.0;

            stats.WaitForUnloadingTime = TimeFormatter.ToString(timeWaitForUnloading, TimeFormatType.HoursAndMinutes);
            stats.WaitForUnloadingPercent = tt > 0.0 ? 100.0 * twu / tt : 0.0;

            stats.WorkAndUnloadingTime = TimeFormatter.ToString(timeWorkUnloading, TimeFormatType.HoursAndMinutes);
            stats.WorkAndUnloadingPercent = tt > 0.0 ? 100.0 * twlu / tt : 0.0;

            // Work time covers only ActiveWork. WorkUnloading has its own bucket above.
            stats.WorkTime = TimeFormatter.ToString(timeWork, TimeFormatType.HoursAndMinutes);
            stats.WorkPercent = tt > 0.0 ? 100.0 * tw / tt : 0.0;

            return stats;
        }
    }
}
