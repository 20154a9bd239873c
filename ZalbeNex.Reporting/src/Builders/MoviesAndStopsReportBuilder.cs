/*
 * Builds a report of movement and stop periods for each selected vehicle over a time range, and
 * shows the matching track on the map when a report cell is clicked. MakeReport(object) loads each
 * vehicle's track, can cut it to a shift, and runs the Route processing steps. It then hands the
 * route to the private MakeReport(Route, ...), which fills stop addresses, computes percentages,
 * groups periods and totals, hides or filters move and stop rows, and numbers the rows.
 * ReportClick reads a semicolon-separated message from the clicked cell and rebuilds either a
 * whole day or a single period for the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Data.Routes.Validation;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Отчет об остановках и съездах за период
    /// </summary>
    public class MoviesAndStopsReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Drops the millisecond component of a span so totals show whole seconds, e.g.
        /// 00:05:12.750 becomes 00:05:12; a span already at zero milliseconds is returned
        /// unchanged.
        /// </summary>
        private readonly Func<TimeSpan, TimeSpan> SubtractMilliseconds = t => t.Milliseconds == 0 ? t : t.Subtract(TimeSpan.FromMilliseconds(t.Milliseconds));

        public MoviesAndStopsReportBuilder()
        {
            Name = ZalbeNex.Reporting.Properties.Resources.MoviesAndStopsReportBuilder_Name;
            Description = ZalbeNex.Reporting.Properties.Resources.MoviesAndStopsReportBuilder_Description;
            // ReportName is a fixed key, unlike Name and Description, which come from localized
            // resources.
            ReportName = "MoviesAndStops";
        }

        protected override ReportBaseObject MakeReport(object reportParams)
        {
            UpdateProgress(0, ZalbeNex.Reporting.Properties.Resources.Reports_LoadingData);

            MoviesAndStopsReportParams options = (MoviesAndStopsReportParams)reportParams;

            UpdateProgress(0, ZalbeNex.Reporting.Properties.Resources.Reports_LoadingData);

            // ShowDayTotals is tied to ShowMoves, so day totals are shown only when move rows are
            // requested.
            MoviesAndStopsReportObject report = new MoviesAndStopsReportObject
                                                    {
                                                        Name = Name,
                                                        BeginDateTime = options.BeginDateTime,
                                                        EndDateTime = options.EndDateTime,
                                                        TabText = Name,
                                                        ShowDayTotals = options.ShowMoves
                                                    };

            // A single-element list is built because SplitRouteByShifts takes a collection of
            // shifts; when no shift is selected this list holds null but is never used.
            List<Shift> shifts = new List<Shift>()
                                     {
                                         options.Shift
                                     };

            foreach (Vehicle vehicle in options.Vehicles)
            {
                Terminal terminal = vehicle.Terminal;

                List<RoutePoint> points = LoadDataTrack(terminal, options.BeginDateTime, options.EndDateTime);
                // Cancellation is checked right after each track load; returning null gives no
                // partial report.
                if (CancellationPending) return null;

                // Vehicles with no points in the range are skipped without adding an entry.
                if (points.Count == 0)
                    continue;

                UpdateProgress(10, ZalbeNex.Reporting.Properties.Resources.MoviesAndStopsReportBuilder_Build_Progress);

                if (options.Shift != null)
                {
                    report.IsShowShift = true;

                    //Разделение маршрута по сменам
                    Dictionary<TimeInterval, List<RoutePoint>> dic = points.SplitRouteByShifts(shifts);
                    // The split segments are joined back in the dictionary's enumeration order, so
                    // later steps see one list of points that came through the shift split.
                    points = dic.ElementAt(0).Value;
                    for (int i = 1; i < dic.Count(); i++)
                    {
                        points.AddRange(dic.ElementAt(i).Value);
                    }
                }
                else
                    report.IsShowShift = false;

                FilterParams filterParams = vehicle.Params.FilterOptions;
                // With a shift selected, the Route is built through the overload with the extra
                // true argument; otherwise the plain constructor is used.
                Route route = options.Shift == null ? new Route(terminal, options.BeginDateTime, options.EndDateTime, points) : new Route(terminal, options.BeginDateTime, options.EndDateTime, points, true);

                // The Calc steps run here before MakeReport(route, options), which reads StopTime,
                // MoveTime, AvgSpeed, BreakTime and the motor times from the route when it builds
                // the totals.
                route.ProcessDataByDays(filterParams);
                route.EnumerateStopPoints();
                route.CalcMoveTime();
                route.CalcStopTime();
                route.CalcAvgSpeed();
                route.CalcBreakTime();
                route.ObjectName = vehicle.GosNumber;

                VehicleReportObject vehicleReportObject = MakeReport(route, options);

                // A vehicle is left out only when none of its groups has periods.
                if (vehicleReportObject != null && vehicleReportObject.GroupedPeriods.GroupList.Any(g => g.Periods.Count() != 0))
                {
                    if (vehicleReportObject != null)
                        vehicleReportObject.GroupedPeriods.GroupList.ForEach(i =>
                        {
                            // Track points are cleared from every period of a kept vehicle, so the
                            // report keeps the period rows and totals but not the points behind
                            // them.
                            i.Periods.ForEach(j => j.Points.Clear());
                        });

                    report.VehicleReportObjects.Add(vehicleReportObject);
                }
            }

            // Null is returned when no vehicle produced periods, rather than an empty report
            // object.
            return report.VehicleReportObjects.Count == 0 ? null : report;
        }

        private static void MergeDublicatePeriods(VehicleReportObject vehicleReportObject)
        {
            foreach (PeriodGroup periodGroup in vehicleReportObject.GroupedPeriods.GroupList)
            {
                List<RoutePeriodBase> periods = new List<RoutePeriodBase>();
                RoutePeriodBase mergedPeriod = null;

                int count = periodGroup.Periods.Count - 1;
                for (int i = 0; i <= count; i++)
                {
                    if (periodGroup.Periods[i].PeriodType == RoutePeriodType.Break ||
				        periodGroup.Periods[i].PeriodType == RoutePeriodType.NoGps)
                    {
                        if (i + 1 == periodGroup.Periods.Count)
                        {
                            RoutePeriodBase mergedPeriod1 = (periods.Count > 0 ? periods[periods.Count - 1] : null);
                            if (mergedPeriod1 == null
                               || mergedPeriod1.PeriodType != RoutePeriodType.Break
                               && mergedPeriod1.PeriodType != RoutePeriodType.NoGps)
                            {
                                continue;
                            }
                            periods[periods.Count - 1].EndDateTime = periodGroup.Periods[i].EndDateTime;
                            break;
                        }

                        if (periodGroup.Periods[i + 1].PeriodType == RoutePeriodType.Break
                           || periodGroup.Periods[i + 1].PeriodType == RoutePeriodType.NoGps)
                        {
                            mergedPeriod = periodGroup.Periods[i];
                            mergedPeriod.PeriodType = RoutePeriodType.Break;

                            mergedPeriod.EndDateTime = periodGroup.Periods[i + 1].EndDateTime;
                            mergedPeriod.Points.AddRange(periodGroup.Periods[i + 1].Points);
                            i++;
                            periods.Add(mergedPeriod);
                        }
                        else
                        {
                            periods.Add(periodGroup.Periods[i]);
                        }
                    }
                    else
                    {
                        periods.Add(periodGroup.Periods[i]);
                    }
                }

                if (periods.Count() > 0)
                {
                    if (periodGroup.Periods.LastOrDefault().PeriodType == RoutePeriodType.NoGps
                        || periodGroup.Periods.LastOrDefault().PeriodType == RoutePeriodType.Break)
                        if (periods.LastOrDefault().PeriodType != RoutePeriodType.Break
                            && periods.LastOrDefault().PeriodType != RoutePeriodType.NoGps)
                            periods.Add(periodGroup.Periods.LastOrDefault());
                }

                periodGroup.Periods = periods;
            }
        }

        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            // Temperature display is switched off and earlier report routes are cleared before the
            // message is checked, so even a click without a message clears the map routes.
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.ReportRoutes.Clear();

            if (e.Message == null)
                return;

            // The message fields are: [0] cell index, [1] vehicle id, [2] the date for a date
            // cell, and [3] and [4] the period begin and end for other cells; int.Parse and
            // DateTime.Parse throw if a field is malformed.
            string[] parameters = e.Message.Split(';');

            int cellIndex = int.Parse(parameters[0]);
            int vehicleId = int.Parse(parameters[1]);

            IReportView view = GetView(cellIndex);

            Route reportRoute = view.ReportRoute;
            // The route's terminal is replaced by the terminal of the clicked vehicle id, and the
            // vehicle is then found again by that terminal's serial number.
            reportRoute.Terminal =
                ReportManager.Vehicles.Where(v => v.Id == vehicleId).Select(v => v.Terminal).FirstOrDefault();

            Vehicle vehicle =
                ReportManager.Vehicles.Where(v => v.Terminal.SerialNo.Equals(reportRoute.Terminal.SerialNo)).
                    FirstOrDefault();

            if (vehicle == null)
                return;

            // A click on the date column shows the whole calendar day, from midnight to the next
            // midnight, instead of one period.
            if (e.AttributeName.Equals("Дата"))
            {
                DateTime date = DateTime.Parse(parameters[2]);
                reportRoute.Periods.Clear();
                reportRoute.Periods.AddRange(CreateRoute(vehicle, date.Date, date.Date.AddDays(1), true).Periods);
                reportRoute.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                ReportManager.Host.ScaleMap(reportRoute);

                // Обновление точек остановок на карте в случае пересечения границы масштабирования.
                ReportManager.RouteBuilded(reportRoute);
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();
            }
            else
            {
                DateTime begin = DateTime.Parse(parameters[3]);
                DateTime end = DateTime.Parse(parameters[4]);

                // The route is rebuilt over the exact period bounds, and the period is looked up
                // by equal begin and end times; if none matches exactly, the map gets an empty
                // route.
                Route route = CreateRoute(vehicle, begin, end, true);
                route.EnumerateStopPoints();

                reportRoute.Periods.Clear();
                RoutePeriodBase period =
                    route.Periods.Where(p => p.BeginDateTime == begin && p.EndDateTime == end).FirstOrDefault();

                if (period != null)
                {
                    reportRoute.Periods.Add(period);
                }

                reportRoute.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                ReportManager.Host.ScaleMap(reportRoute);

                // Обновление точек остановок на карте в случае пересечения границы масштабирования.
                ReportManager.RouteBuilded(reportRoute);
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// Формирование отчета по ТС
        /// </summary>
        /// <param name="route">Маршрут</param>
        /// <param name="options">Параметры построения отчета</param>
        /// <returns>Отчет по ТС</returns>
        private VehicleReportObject MakeReport(Route route, MoviesAndStopsReportParams options)
        {
            // A route without periods gives null, and the caller then skips the vehicle.
            if (route.Periods.Count == 0)
                return null;

            VehicleReportObject reportObject = new VehicleReportObject();

            reportObject.VehicleId = route.Terminal.Vehicle.Id;
            reportObject.BeginDateTime = route.BeginDateTime;
            reportObject.EndDateTime = route.EndDateTime;
            reportObject.ObjectName = route.ObjectName;
            reportObject.TabText = string.Format("{0} ({1})", Name, route.ObjectName);

            // The loop advances progress from 10 to 90; with 4 periods the step is 20 and progress
            // goes 30, 50, 70, 90.
            double step = route.Periods.Count != 0 ? 80d / route.Periods.Count : 0;

            int count = route.Periods.Count;

            for (int i = 0; i < count; i++)
            {
                if (CancellationPending)
                    return null;

                RoutePeriodBase basePeriod = route.Periods[i];

                // Only stop periods get an address, looked up from their coordinates through
                // ReportManager.
                if (basePeriod is RouteStopPeriod)
                {
                    RouteStopPeriod stopPeriod = basePeriod as RouteStopPeriod;
                    stopPeriod.Address = ReportManager.GetPointAddress(stopPeriod.Lat, stopPeriod.Lon);
                }

                UpdateProgress(10 + step * (i + 1), ZalbeNex.Reporting.Properties.Resources.Reports_DataProcess);
            }

            route.OverallTime = route.Duration.TimeRoundToSecond();

            // Percentages are shares of the whole route duration, e.g. a 2 h route with 30 min of
            // stops gives 25; a zero duration gives 0 and avoids a division by zero.
            route.StopTimePers = route.Duration.TotalSeconds > 0 ? route.StopTime.TotalSeconds * 100 / route.Duration.TotalSeconds : 0;

            route.MoveTimePers = route.Duration.TotalSeconds > 0 ? route.MoveTime.TotalSeconds * 100 / route.Duration.TotalSeconds : 0;

     
            route.MaxSpeed = route.GetMaxSpeed();

            route.CalcEstimatedFuelSpent(ReportManager);

            // Periods are grouped after the route-level values above are set; the shift is passed
            // so grouping can follow it.
            reportObject.ResolvePeriods(route, options.Shift);

            var additionalFuelSensor = route.Terminal.Profile.Sensors.GetSensor<AdditionalFuelSensor>();

            var gpsValidator = ValidatorFactory.CreateGpsValidator
                (
                    route.Terminal.Vehicle.Params.FilterOptions.ValidSatelliteCount,
                    route.Terminal.Vehicle.Params.FilterOptions.IsFilterFixPoint
                );

            // Points are filtered by the vehicle's satellite-count and fix-point settings, and
            // only these valid points are used for the additional fuel sensor's extra working
            // time.
            var validPoints = gpsValidator.ValidateTrack(route.AllPoints);

            // Without an additional fuel sensor, extra working time is zero and its display flag
            // stays false.
            var extraWorkingTimeInfo = additionalFuelSensor == null
                                        ? TimeSpan.Zero
                                        : additionalFuelSensor.FilterRoute(route.Terminal.Profile.DigitalSensors, validPoints);

            var overallExtraWorkingTime = additionalFuelSensor == null
                                            ? TimeSpan.Zero
                                            : extraWorkingTimeInfo.TimeRoundToSecond();

            reportObject.GroupedPeriods.IsExtraWorkingTimeInfo = additionalFuelSensor != null;

            // Суммируем данные
            CalcTotals(route, reportObject.GroupedPeriods, overallExtraWorkingTime);

            // Удаление/настройка отображения группы "Движение"
            if (!options.ShowMoves)
            {
                // Totals were already computed above, so they still include move and stop periods
                // that are removed or filtered out here.
                RemovePeriods(reportObject.GroupedPeriods, RoutePeriodType.Move);
            }
            else
            {
                FilterPeriods(reportObject.GroupedPeriods, RoutePeriodType.Move, options.MovesFilter);
            }

            // Удаление/настройка отображения группы "Остановка"
            if (!options.ShowStops)
            {
                RemovePeriods(reportObject.GroupedPeriods, RoutePeriodType.Stop);
            }
            else
            {
                FilterPeriods(reportObject.GroupedPeriods, RoutePeriodType.Stop, options.StopsFilter);
            }

            // Нумерация периодов
            EnumeratePeriods(reportObject);

            return reportObject;
        }

        /// <summary>
        /// Numbers run through all groups in order from 0, e.g. groups of 3 and 2 periods get 0 to
        /// 2 and 3 to 4; this runs after filtering, so the numbers have no gaps.
        /// </summary>
        private void EnumeratePeriods(VehicleReportObject reportObject)
        {
            int num = 0;
            foreach (PeriodGroup group in reportObject.GroupedPeriods.GroupList)
            {
                foreach (RoutePeriodBase period in group.Periods)
                {
                    period.NumberThrough = num;
                    num++;
                }
            }
        }

        /// <summary>
        /// Copies the route totals into the grouped view and then recomputes each group's move
        /// distance, move and stop times, span and average speed from the periods it still holds.
        /// </summary>
        private void CalcTotals(Route route, GroupedPeriods groupedPeriods, TimeSpan extraWorkingTimeInfo)
        {
            if (groupedPeriods == null) 
                return;

            // Motor, break and extra working times are stored as strings formatted with
            // MotoHoursFormat, while stop and move times stay TimeSpan values.
            var timeFormat = MotoHoursFormat;

            groupedPeriods.OverallTime = route.OverallTime;
            groupedPeriods.StopTime = SubtractMilliseconds(route.StopTime);
            groupedPeriods.StopTimePers = route.StopTimePers;
            groupedPeriods.MoveTime = SubtractMilliseconds(route.MoveTime);
            groupedPeriods.MoveTimePers = route.MoveTimePers;
            groupedPeriods.MotorIdleTime = route.MotorIdleTime.ToString(timeFormat);
            groupedPeriods.MotorIdleTimePers = route.MotorIdleTimePers;
            groupedPeriods.MotorWorkTime = route.MotorWorkTime.ToString(timeFormat);
            groupedPeriods.FuelSpent = route.FuelSpent;
            groupedPeriods.Distance = route.Distance;
            groupedPeriods.DistanceInBreak = Math.Round(route.DistanceInBreak, 1);
            groupedPeriods.BreakTime = route.BreakTime.ToString(timeFormat);
            groupedPeriods.AvgSpeed = route.AvgSpeed;
            groupedPeriods.MaxSpeed = route.MaxSpeed;
            groupedPeriods.FuelSpentLabel = route.FuelSpentLabel;

            // Сколько времени заведен двигатель
            groupedPeriods.ShowMotorTime = (route.MotorIdleTime + route.MotorWorkTime) != TimeSpan.Zero;
            groupedPeriods.ExtraWorkingTimeInfo = extraWorkingTimeInfo.ToString(MotoHoursFormat);
            groupedPeriods.ShowMotorExtraWorkingTime = extraWorkingTimeInfo != TimeSpan.Zero;

            foreach (PeriodGroup peerGroup in groupedPeriods.GroupList)
            {
                // Group fields are reset first because this method writes into group objects that
                // already exist.
                peerGroup.BeginMovesDateTime = DateTime.MinValue;
                peerGroup.SumDistance = 0;
                peerGroup.MoveTime = TimeSpan.Zero;
                peerGroup.StopTime = TimeSpan.Zero;

                foreach (RoutePeriodBase period in peerGroup.Periods)
                {
                    switch (period.PeriodType)
                    {
                        case RoutePeriodType.Move:
                            // MinValue marks that no move has been seen yet, so the first move
                            // sets the begin time and each later move pushes the end time forward.
                            if (peerGroup.BeginMovesDateTime == DateTime.MinValue)
                            {
                                peerGroup.BeginMovesDateTime = period.BeginDateTime;
                            }
                            peerGroup.EndMovesDateTime = period.EndDateTime;
                            // The cast assumes every period of type Move is a RouteMovePeriod.
                            peerGroup.SumDistance += (period as RouteMovePeriod).Distance;
                            peerGroup.MoveTime += SubtractMilliseconds(period.Duration);
                            break;

                        case RoutePeriodType.Stop:
                            peerGroup.StopTime += SubtractMilliseconds(period.Duration);
                            break;

                        case RoutePeriodType.None:
                        case RoutePeriodType.Data:
                        case RoutePeriodType.Break:
                        case RoutePeriodType.NoGps:
                            break;

                        default:
                            // Any period type not listed above throws, so a new RoutePeriodType
                            // value must be added to this switch.
                            throw new ArgumentOutOfRangeException();
                    }
                }

                // Group duration spans from the first move's start to the last move's end, so
                // stops between moves count toward it.
                peerGroup.Duration = SubtractMilliseconds(peerGroup.EndMovesDateTime - peerGroup.BeginMovesDateTime);

                if (peerGroup.MoveTime.TotalHours != 0)
                {
                    // Average speed is distance per hour of movement, e.g. 45 over 1.5 h gives 30;
                    // with no move time it is 0.
                    peerGroup.AvgSpeed = peerGroup.SumDistance / peerGroup.MoveTime.TotalHours;
                }
                else
                {
                    peerGroup.AvgSpeed = 0;
                }
            }
        }

        /// <summary>
        /// Keeps every period whose type differs from periodType, building a fresh list per group
        /// in the original order while the group objects themselves are reused.
        /// </summary>
        private void RemovePeriods(GroupedPeriods periods, RoutePeriodType periodType)
        {
            List<PeriodGroup> removePeriodsGroups = new List<PeriodGroup>();
            List<RoutePeriodBase> removePeriods = new List<RoutePeriodBase>();

            foreach (PeriodGroup group in periods.GroupList)
            {
                removePeriods.AddRange(group.Periods.Where(period => period.PeriodType != periodType));
                group.Periods = removePeriods;
                removePeriodsGroups.Add(group);
                removePeriods = new List<RoutePeriodBase>();
            }

            periods.GroupList = removePeriodsGroups;
        }

        /// <summary>
        /// A filter of 0 minutes keeps everything; otherwise periods of periodType are kept only
        /// when strictly longer than the filter, e.g. with 5 a stop of exactly 5:00 is dropped and
        /// one of 5:01 is kept.
        /// </summary>
        private void FilterPeriods(GroupedPeriods periods, RoutePeriodType periodType, int filter)
        {
            if (filter == 0)
                return;

            List<PeriodGroup> filterPeriodsGroups = new List<PeriodGroup>();
            List<RoutePeriodBase> filterPeriods = new List<RoutePeriodBase>();

            foreach (PeriodGroup group in periods.GroupList)
            {
                filterPeriods
                    .AddRange(group.Periods.Where(period => period.PeriodType != periodType ||
                                                            period.Duration > TimeSpan.FromMinutes(filter)));
                group.Periods = filterPeriods;
                filterPeriodsGroups.Add(group);
                // A new list is made for each group so that groups do not share one list.
                filterPeriods = new List<RoutePeriodBase>();
            }

            periods.GroupList = filterPeriodsGroups;
        }
    }
}
