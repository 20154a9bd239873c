/*
 * Builds a grouped distance report. For each selected vehicle it loads the terminal's track for
 * the requested period, optionally trims and rebuilds it around a work shift, and turns it into
 * one Record per day or shift period. Each record holds distance, move and stop times, motor hours
 * and estimated fuel use. MakeReport(object) drives the vehicle loop, the private MakeReport cuts
 * the period into slices, and CalcRouteParams computes each slice using fuel norms kept in a field
 * for the current vehicle. CalcTotals then folds the records into one total row per terminal.
 * ReportClick opens the moves-and-stops report for a clicked row, using the Begin and End kept by
 * the last MakeReport run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Routes.Validation;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Objects;

namespace ZalbeNex.Reporting.Builders
{
    public class DistanceReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Placeholder text written into the string columns when a value is zero, absent or not
        /// applicable.
        /// </summary>
        private const string EmptyString = "---";

        /// <summary>
        /// Fuel norms of the vehicle currently being processed; MakeReport(object) replaces it for
        /// each vehicle before CalcRouteParams reads it, so CalcRouteParams must only run inside
        /// that loop.
        /// </summary>
        private ReportHelpers.FuelSpentNorms norms;

        //
        // Summary:
        //     Получает или задает время начала интервала, за который идет выборка данных.
        private DateTime Begin { get; set;}


        //
        // Summary:
        //     Получает или задает время окончания интервала, за который идет выборка данных.
        private DateTime End { get; set;}

        //
        // Summary:
        //     Инициализирует новый экземпляр класса ZalbeNex.Reporting.Builders.DistanceReportBuilder.
        public DistanceReportBuilder()
        {
            Name = Resources.DistanceReportBuilder_Name;
            Description = Resources.DistanceReportBuilder_Description;
            ReportName = "Distance";
        }

        /// <summary>
        /// Returns null when cancelled or when no vehicle produced any record, otherwise a report
        /// object with per-period records, the date list and per-terminal totals.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            var parameters = (DistanceReportParams)reportParams;

            // Kept on the instance because ReportClick later rebuilds the drill-down shift from
            // the hour and minute of these two values.
            Begin = parameters.BeginDateTime;
            End = parameters.EndDateTime;

            var vehicles = parameters.Vehicles;
            var beginTime = parameters.BeginDateTime;
            var endTime = parameters.EndDateTime;

            UpdateProgress(0, Resources.Reports_LoadingData);

            var result = new DistanceReportObject
            {
                Name = Name,
                BeginDateTime = beginTime,
                EndDateTime = endTime,
                TabText = string.Format("Групповой {0}", Name.ToLower()),
                ReportColumns = parameters.ReportColumns
            };

            // The list only matters when a shift is set, since it is read only in the shift branch
            // below.
            var shifts = new List<Shift>();
            shifts.Add(parameters.Shift);
            result.IsShowShift = parameters.Shift != null;

            // The first half of the progress bar is shared evenly among vehicles: with 4 vehicles
            // each step is 12.5, so the last one reaches 50. With no vehicles the loop never runs.
            double progress = vehicles.Count != 0 ? 50.0 / vehicles.Count : 50.0;

            for (int index = 0, count = vehicles.Count; index < count; index++)
            {
                if (CancellationPending)
                {
                    return null;
                }

                // Set before the terminal and track checks, so the field also changes for vehicles
                // that are skipped.
                norms = new FuelSpentNorms(vehicles[index],ReportManager.Config);

                UpdateProgress(progress * (index + 1),"Загрузка данных...");

                var vehicle = vehicles[index];

                if (vehicle.Terminal == null)
                    continue;

                var terminal = vehicle.Terminal;

                var routePoints = LoadDataTrack(terminal, beginTime, endTime);

                // Vehicles without a terminal or without any track points in the period add no
                // rows at all.
                if(routePoints.Count == 0)
                    continue;
                UpdateProgress(progress * (index + 1), "Обработка стоянок и движений...");
                if (parameters.Shift != null && routePoints.Count > 0)
                {
                    result.IsShowShift = true;

                    // The splitter's groups are flattened back into one list in enumeration order.
                    // The first group's list is reused and extended in place, and at least one
                    // group must come back, because ElementAt(0) throws on an empty result.
                    var splittablePoints = routePoints.SplitRouteByShifts(shifts);
                    routePoints = splittablePoints.ElementAt(0).Value;
                    for (int i = 1; i < splittablePoints.Count(); i++)
                    {
                        routePoints.AddRange(splittablePoints.ElementAt(i).Value);
                    }
                }

                // The extra true argument is passed only when a shift is set; the route is built
                // from the same full period either way.
                var route = parameters.Shift != null
                    ? new Route(terminal, parameters.BeginDateTime, parameters.EndDateTime, routePoints, true)
                    : new Route(terminal, parameters.BeginDateTime, parameters.EndDateTime, routePoints);

                var settingsOption = vehicle.Params.FilterOptions;
                // Daily processing with the vehicle's filter options must happen before move time
                // is calculated and before the route is sliced by CalcRouteParams.
                route.ProcessDataByDays(settingsOption);
                route.CalcMoveTime();
                route.ObjectName = terminal.Vehicle.GosNumber;
                route.GarageNumber = terminal.Vehicle.RegNumber;

                //Для фильтрации переопределим параметры фильтрации с учетом смены
                var routeForCalcDistance = new Route();
                // Only in shift mode is a second track loaded for BeginTime..EndTime; without a
                // shift this stays a default route, and per-record DistanceTotal is then 0.
                if (parameters.Shift != null)
                {
                    var routePointsForCalcDist = LoadDataTrack(terminal, parameters.BeginTime, parameters.EndTime);
                    routeForCalcDistance = new Route(terminal, parameters.BeginTime, parameters.EndTime, routePointsForCalcDist);
                    routeForCalcDistance.ProcessDataByDays(settingsOption);
                }

                //Рассчитаем данные отработанные за указанный интервал
                var reportData = MakeReport(route, routeForCalcDistance, parameters);

                // A null here means the slice loop was cancelled; the next pass of the outer loop
                // then sees the same cancellation and returns null.
                if (reportData != null)
                {
                    result.ReportData.AddRange(reportData);
                }
            }

            // The date list steps the same way as the private MakeReport: without a shift to the
            // next midnight, with a shift by exactly 24 hours. That keeps one date per record
            // column.
            if (result.ReportData != null && result.ReportData.Count > 0)
            {
                //Построим список дат отчета
                for (var i = parameters.BeginDateTime; i <= parameters.EndDateTime; i = parameters.Shift == null ? i.Date.AddHours(24) : i.AddHours(24))
                {
                    result.DateList.Add(i);
                }

                // The second argument is true only for a shift whose start hour is later than the
                // end hour, i.e. one crossing midnight, such as 20:00 to 08:00.
                result.TotalData = CalcTotals(result.ReportData, parameters.Shift != null && parameters.BeginDateTime.Hour > parameters.EndDateTime.Hour);

            }
            else
            {
                return null;
            }
            return result;
        }

        //
        // Summary:
        //     Рассчитывает данные о пробеге. 
        //
        // Parameters:
        //   route:
        //     Маршрут из которого будет рассчитан пробег.
        //

        private IEnumerable<Record> MakeReport(Route route, Route routeForCalcDistance, DistanceReportParams options)
        {
            // Produces one record per slice of the report period, or null if cancelled part way.
            var list = new List<Record>();

            // Shift length in whole hours: 08:00 to 20:00 gives 20 - 8 = 12; 20:00 to 08:00 gives
            // 24 - 20 + 8 = 12. Equal hours fall into the second branch and give 24.
            int shiftHours = 0;
            
            if (options.Shift != null)
                shiftHours = options.Shift.End.Hours > options.Shift.Begin.Hours
                    ? options.Shift.End.Hours - options.Shift.Begin.Hours
                    : 24 - options.Shift.Begin.Hours + options.Shift.End.Hours;

            // Minute part of the shift length, taken as the difference of the two minute parts in
            // whichever order makes it non-negative: 08:15 to 20:45 gives 30, and 08:45 to 20:15
            // also gives 30.
            var shiftMinutes = 0;
            if (options.Shift != null)
                shiftMinutes = options.Shift.End.Minutes > options.Shift.Begin.Minutes
                    ? options.Shift.End.Minutes - options.Shift.Begin.Minutes
                    : options.Shift.Begin.Minutes - options.Shift.End.Minutes;

            // Without a shift the first slice starts at BeginDateTime and each later one at the
            // next midnight. With a shift every slice starts exactly 24 hours after the previous
            // one, keeping the shift's clock time.
            for (var dt = options.BeginDateTime; dt <= options.EndDateTime; dt = options.Shift != null ? dt.AddHours(24) : dt.Date.AddHours(24))
            {
                var begin = dt;
                // Without a shift a slice ends at 23:59:59 of its day; with a shift it ends after
                // the computed shift length. Either way it is clipped to EndDateTime below.
                var end = options.Shift == null ? dt.Date.AddHours(24).Subtract(new TimeSpan(0, 0, 0, 1)) : dt.AddHours(shiftHours).AddMinutes(shiftMinutes);

                if (end > options.EndDateTime)
                {
                    end = options.EndDateTime;
                }

                // On the day of BeginTime the window starts at BeginTime's clock time, on any
                // other day at midnight of dt's day.
                var beginInter = dt.Year != options.BeginTime.Year
                                     || dt.Month != options.BeginTime.Month
                                     || dt.Day != options.BeginTime.Day
                                     ? new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0)
                                     : new DateTime(dt.Year, dt.Month, dt.Day, options.BeginTime.Hour, options.BeginTime.Minute, options.BeginTime.Second);

                // If the slice end falls on EndTime's day, the window ends at EndTime's clock
                // time, otherwise at 23:59:59; the date part is always taken from dt.
                var endInter = end.Year != options.EndTime.Year
                                   || end.Month != options.EndTime.Month
                                   || end.Day != options.EndTime.Day
                               ? new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59)
                               : new DateTime(dt.Year, dt.Month, dt.Day, options.EndTime.Hour, options.EndTime.Minute, options.EndTime.Second);

                //Если отчет остановлен таймаутом или пользователем
                if (CancellationPending)
                {
                    return null;
                }

                // The slice bounds go into CalcRouteParams's beginInterval/endInterval and the day
                // window into its begin/end parameters.
                var record = CalcRouteParams(route, routeForCalcDistance, begin, end, beginInter, endInter, options.Shift != null);
                // The serial number is the key CalcTotals groups by.
                record.TerminalSerialNumber = route.Terminal.SerialNo;
                list.Add(record);
            }

            return list;
        }

        /// <summary>
        /// beginInterval/endInterval are the slice bounds and begin/end the day window from the
        /// caller. Move times are measured on the slice, and the shift-mode DistanceTotal on the
        /// window of the second route.
        /// </summary>
        private Record CalcRouteParams(Route route, Route routeForCalcDistance, DateTime beginInterval, DateTime endInterval, DateTime begin, DateTime end, bool isShift)
        {
            // In shift mode distance comes from the slice of the route; without a shift it comes
            // from the day window.
            var routeBetweenTime = isShift ? route.GetRouteByDateTime(beginInterval, endInterval) : route.GetRouteByDateTime(begin, end);

            var record = new Record
                             {
                                 Date = beginInterval,
                                 Distance = routeBetweenTime.Distance,
                                 DistanceTotal = isShift ? routeForCalcDistance.GetRouteByDateTime(begin, end).Distance : 0,
                                 DistanceAll = routeForCalcDistance.Distance,
                                 MoveTime = route.CalcMoveTime(beginInterval, endInterval).TimeRoundToSecond(),
                                 MoveBegin = route.CalcBeginMoveTime(beginInterval, endInterval),
                                 MoveEnd = route.CalcEndMoveTime(beginInterval, endInterval),
                                 ObjectName = route.ObjectName,
                                 GarageNumber = route.GarageNumber
                             };
            record.MoveTimeInfo = TimeFormatter.ToString(record.MoveTime, MotoHoursFormat);
            // Work interval spans first to last movement in the slice, whether or not the vehicle
            // stood in between.
            record.TrackWorkInterval = (record.MoveEnd - record.MoveBegin).TimeRoundToSecond();

            TimeSpan interval = endInterval - beginInterval;
            // Non-work interval is the rest of the slice: a 24 h slice with moves from 08:00 to
            // 17:00 gives 24 - 9 = 15 h. A slice with no points gets zero rather than the whole
            // slice.
            record.TrackNonWorkInterval = routeBetweenTime.AllPoints.Count != 0 ? (interval - record.TrackWorkInterval).TimeRoundToSecond() : TimeSpan.Zero;

            // Stop time is counted only between the first and last movement, so idle time before
            // and after it is excluded.
            record.StopTime = route.CalcStopTime(record.MoveBegin, record.MoveEnd).TimeRoundToSecond();
            record.StopTimeInfo = TimeFormatter.ToString(record.StopTime, MotoHoursFormat);

            if (record.MoveTime.TotalHours > 0)
                record.AvgSpeed = record.MoveTime.TotalHours > 0 ? Math.Round(record.Distance / record.MoveTime.TotalHours, 1) : 0;
             
            // The moving norm is applied per 100 distance units: 150 with a norm of 30 gives 45.
            // Idle, work and extra usage are added below.
            record.FuelRate = record.Distance * norms.MoveNorm / 100;

            var sensor = route.Terminal.Profile.Sensors.GetSensor<MotorSensor>();
            var isMotorSensor = sensor != null;
            var sensor2 = route.Terminal.Profile.Sensors.GetSensor<AdditionalFuelSensor>();
            // Periods are built with a zero minimum duration; the motor sensor may be null here,
            // and the statistics below are used only when it exists.
            var periods = routeBetweenTime.Periods.ProcessPeriods(route.Terminal, sensor, TimeSpan.FromMinutes(0), ReportManager);

            if (isMotorSensor)
            {
                var stats = SpecialEquipmentStatsBuilder.CalculateStats(periods);
            
                record.IdlingTime = stats.IdleHours;
                record.WorkingTime = stats.MotoHours;
                // Idle share of motor hours, computed on ticks: 1 h idle out of 4 h motor gives
                // 25; zero motor hours gives 0.
                record.IdlingTimePers = stats.MotoHours.Ticks > 0 ? ((double)stats.IdleHours.Ticks) / stats.MotoHours.Ticks * 100 : 0;
                record.IdlingTimeInfo = record.IdlingTime != TimeSpan.Zero
                                            ? TimeFormatter.ToString(record.IdlingTime, MotoHoursFormat)
                                            : EmptyString;
                record.WorkingTimeInfo = record.WorkingTime != TimeSpan.Zero
                                             ? TimeFormatter.ToString(record.WorkingTime, MotoHoursFormat)
                                             : EmptyString;
            
                record.FuelRate += stats.IdleHours.TotalHours * norms.IdleNorm;

                // Work-hour fuel is added only when the sensor's work mode can be determined.
                if (sensor.WorkModeType != MotorSensorWorkMode.NoDetermine)
                {
                    record.FuelRate += stats.WorkHours.TotalHours * norms.WorkNorm;
                }

                record.ObjectName = route.ObjectName;
                record.GarageNumber = route.GarageNumber;
            }
            else
            {
                record.IdlingTimeInfo = EmptyString;
                record.WorkingTimeInfo = EmptyString;
                record.ExtraWorkingTimeInfo = EmptyString;
            }
            if (sensor2 != null)
            {
                // Only points that pass the vehicle's satellite-count and fix filters are given to
                // the additional sensor to measure extra working time.
                var gpsValidator = ValidatorFactory.CreateGpsValidator(
                    route.Terminal.Vehicle.Params.FilterOptions.ValidSatelliteCount,
                    route.Terminal.Vehicle.Params.FilterOptions.IsFilterFixPoint);
                var pts = new List<RoutePoint>();
                pts = gpsValidator.ValidateTrack(routeBetweenTime.AllPoints);
                record.ExtraWorkingTime = sensor2.FilterRoute(route.Terminal.Profile.DigitalSensors, pts);

                // Each hour of extra working time adds the AddUsage norm to the fuel estimate.
                record.FuelRate += record.ExtraWorkingTime.TotalHours * norms.AddUsage;
            }
            record.ExtraWorkingTimeInfo = sensor2 == null || record.ExtraWorkingTime == TimeSpan.Zero
                                              ? EmptyString
                                              : TimeFormatter.ToString(record.ExtraWorkingTime.TimeRoundToSecond(), MotoHoursFormat);

            // Move and stop shares are taken of their sum, not of the slice length: 3 h moving and
            // 1 h stopped give 75 and 25. A zero sum gives 0 for both instead of dividing by zero.
            var procent = record.StopTime.TotalSeconds + record.MoveTime.TotalSeconds;

            if (procent == 0)
            {
                record.MoveTimePers = 0;
                record.StopTimePers = 0;
            }
            else
            {
                record.MoveTimePers = record.MoveTime.TotalSeconds * 100 / procent;
                record.StopTimePers = record.StopTime.TotalSeconds * 100 / procent;
            }
            // Fuel is shown rounded to one decimal in the current culture's format, or as the
            // placeholder when exactly zero.
            record.FuelRateString = record.FuelRate == 0 ? EmptyString : Math.Round(record.FuelRate, 1).ToString();
            return record;
        }

        /// <summary>
        /// The renderer's temperature view is switched off and the config saved on every click,
        /// before the message is checked.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.Config.Save();

            if (e.Message == null)
            {
                return;
            }

            // The message for a row cell is "serial;date;isShift". Date and bool are parsed with
            // the current culture and throw on malformed text, and First() throws if no vehicle
            // has that serial.
            if (e.AttributeName.Equals("VehicleData"))
            {
                string[] split = e.Message.Split(';');
                string terminalSerialNumber = split[0];
                DateTime date = DateTime.Parse(split[1]);
                bool isShift = bool.Parse(split[2]);

                var movesAndStopsReportBuilder = ReportManager.Reports.Find(reportBuilder => reportBuilder is MoviesAndStopsReportBuilder) as MoviesAndStopsReportBuilder;

                if (movesAndStopsReportBuilder != null)
                {
                    // Drill-down covers the whole clicked day, showing moves with filter 0 and
                    // stops with filter 3.
                    var movesAndStopsReportParams = new MoviesAndStopsReportParams
                    {
                        Vehicles = new List<Vehicle> { movesAndStopsReportBuilder.ReportManager.Vehicles.Where(o => o.Terminal.SerialNo == terminalSerialNumber).First() },
                        BeginDateTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0),
                        EndDateTime = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59),
                        MovesFilter = 0,
                        ShowMoves = true,
                        ShowStops = true,
                        StopsFilter = 3
                    };

                    if (isShift)
                    {
                        // The shift and the day's bounds are rebuilt from the hour and minute of
                        // Begin and End kept by the last MakeReport, so seconds are dropped.
                        movesAndStopsReportParams.Shift = new Shift
                        {
                            Begin = TimeSpan.FromHours(Begin.Hour).Add(TimeSpan.FromMinutes(Begin.Minute)),
                            End = TimeSpan.FromHours(End.Hour).Add(TimeSpan.FromMinutes(End.Minute))
                        };
                        movesAndStopsReportParams.BeginDateTime = new DateTime(date.Year, date.Month, date.Day, Begin.Hour, Begin.Minute, 0);
                        movesAndStopsReportParams.EndDateTime = new DateTime(date.Year, date.Month, date.Day, End.Hour, End.Minute, 0);
                    }

                    ReportManager.BuildReportWithoutValidation(movesAndStopsReportBuilder, movesAndStopsReportParams);
                }
            }
            else if (e.AttributeName.Equals("ReportTotalData"))
            {
                // The message for a total row is "gosNumber;begin;end"; the vehicle is found by
                // its registration number and the range is used as given.
                string[] split = e.Message.Split(';');
                string gosNumber = split[0];
                DateTime begin = DateTime.Parse(split[1]);
                DateTime end = DateTime.Parse(split[2]);

                var movesAndStopsReportBuilder = ReportManager.Reports.Find(reportBuilder => reportBuilder is MoviesAndStopsReportBuilder) as MoviesAndStopsReportBuilder;

                if (movesAndStopsReportBuilder != null)
                {
                    var movesAndStopsReportParams = new MoviesAndStopsReportParams
                    {
                        Vehicles = new List<Vehicle> { movesAndStopsReportBuilder.ReportManager.Vehicles.Where(o => o.GosNumber == gosNumber).First() },
                        BeginDateTime = begin,
                        EndDateTime = end,
                        MovesFilter = 0,
                        ShowMoves = true,
                        ShowStops = true,
                        StopsFilter = 3
                    };

                    ReportManager.BuildReportWithoutValidation(movesAndStopsReportBuilder, movesAndStopsReportParams);
                }
            }
        }

        /// <summary>
        /// Merges all records of each terminal into one total row. Sums are added up and the
        /// percentages, speed and display strings are recomputed from those sums rather than
        /// averaged.
        /// </summary>
        private List<Record> CalcTotals(IEnumerable<Record> list, bool isShift)
        {
            var totalList = new List<Record>();
            // DistanceAll is taken from the first record only, since every record of a terminal
            // carries the same whole-route value.
            foreach (var record in list
                .GroupBy(i => i.TerminalSerialNumber)
                .Select(item => new Record
                {
                    ObjectName = item.First().ObjectName,
                    GarageNumber = item.First().GarageNumber,
                    Distance = item.Sum(i => i.Distance),
                    DistanceTotal = item.Sum(i => i.DistanceTotal),
                    DistanceAll = item.First().DistanceAll,
                    MoveTime = new TimeSpan(item.Sum(i => i.MoveTime.Ticks)),
                    StopTime = new TimeSpan(item.Sum(i => i.StopTime.Ticks)),
                    FuelRate = item.Sum(i => i.FuelRate),
                    WorkingTime = new TimeSpan(item.Sum(i => i.WorkingTime.Ticks)),
                    ExtraWorkingTime = new TimeSpan(item.Sum(i => i.ExtraWorkingTime.Ticks)),
                    StimExtraWorkingTime = new TimeSpan(item.Sum(i => i.ExtraWorkingTime.Ticks))  == TimeSpan.Zero ? EmptyString : TimeFormatter.ToString((new TimeSpan(item.Sum(i => i.ExtraWorkingTime.Ticks))).TimeRoundToSecond(), MotoHoursFormat),
                    IdlingTime = new TimeSpan(item.Sum(i => i.IdlingTime.Ticks)),
                    TrackWorkInterval = new TimeSpan(item.Sum(i => i.TrackWorkInterval.Ticks)),
                    TrackNonWorkInterval = new TimeSpan(item.Sum(i => i.TrackNonWorkInterval.Ticks))
                }))
            {
                if (isShift)
                {
                    // For a shift crossing midnight the total uses the whole second-route distance
                    // instead of the sum of the per-slice DistanceTotal values.
                    record.DistanceTotal = record.DistanceAll;
                }
                // With no move time, speed and motor idle share keep the Record defaults instead
                // of dividing by zero.
                record.AvgSpeed = record.MoveTime.TotalHours > 0 ? Math.Round(record.Distance / record.MoveTime.TotalHours, 1) : record.AvgSpeed;
                record.MotorIdlingTimePers = record.WorkingTime.TotalSeconds != 0 ? record.IdlingTime.TotalSeconds / record.WorkingTime.TotalSeconds * 100 : record.MotorIdlingTimePers;
                // Shares again come from the summed times: 30 h moving and 10 h stopped over
                // several days give 75 and 25.
                record.MoveTimePers =
                    record.StopTime.TotalSeconds + record.MoveTime.TotalSeconds != 0
                        ? record.MoveTime.TotalSeconds * 100 / (record.StopTime.TotalSeconds + record.MoveTime.TotalSeconds)
                        : 0;
                record.StopTimePers =
                    record.StopTime.TotalSeconds + record.MoveTime.TotalSeconds != 0
                        ? record.StopTime.TotalSeconds * 100 / (record.StopTime.TotalSeconds + record.MoveTime.TotalSeconds)
                        : 0;
                record.MotoWorkTimeInfo = record.WorkingTime != TimeSpan.Zero
                    ? TimeFormatter.ToString(record.WorkingTime, MotoHoursFormat)
                    : EmptyString;
                record.MotoIdleTimeInfo = record.IdlingTime != TimeSpan.Zero
                    ? TimeFormatter.ToString(record.IdlingTime, MotoHoursFormat)
                    : EmptyString;
                record.MoveTimeInfo = TimeFormatter.ToString(record.MoveTime, MotoHoursFormat);
                record.StopTimeInfo = TimeFormatter.ToString(record.StopTime, MotoHoursFormat);
                record.TrackNoWorkInterval = record.TrackNonWorkInterval != TimeSpan.Zero
                    ? TimeFormatter.ToString(record.TrackNonWorkInterval, MotoHoursFormat)
                    : EmptyString;
                record.FuelRateString = record.FuelRate != 0 ? Math.Round(record.FuelRate, 1).ToString() : EmptyString;
                totalList.Add(record);
            }
            return totalList;
        }

    }
}
