/*
 * Builds a fuel-tanker report: for each vehicle whose terminal profile has a fuel-counting sensor,
 * it loads the track, splits it into move, stop and other periods grouped by calendar day, and
 * detects dispensing ("shipping") events from the sensor's analog readings. The public MakeReport
 * drives the per-vehicle loop, and the private MakeReport runs the pipeline in a fixed order:
 * resolve stop addresses, group periods by date, detect shippings day by day, optionally drop
 * those inside moves, merge close ones, weave them into each day's rows, then compute totals. The
 * shared _numerationThrough counter numbers non-shipping rows across all vehicles of one build.
 * ReportClick later decodes a clicked row's message and redraws that period or shipping on the
 * map. A fuel/speed chart image can also be rendered per vehicle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Wintellect.PowerCollections;
using ZedGraph;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Builders
{
    class FuelTankerReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Share of the 0–100 progress range for one vehicle of the current group. MakeReport sets
        /// it per group and multiplies it by the running vehicle count.
        /// </summary>
        private double _progressPart;

        /// <summary>
        /// Running row number for non-shipping rows. It is shared by every vehicle in one build and
        /// is incremented in CalcTotals. Shipping rows copy the number of the stop row before them,
        /// so both get the same odd/even shading.
        /// </summary>
        private int _numerationThrough = 1;

        /// <summary>
        /// Period type used for shipping rows. It is stored in the same int field as the cast
        /// RoutePeriodType values, and ApplyOptions, Merge, CalcTotals and ReportClick use it to
        /// tell shipping rows from route rows.
        /// </summary>
        const int ShippingPeriodType = 6;

        // Отбросить миллисекунды.
        private Func<TimeSpan, TimeSpan> SubtractMilliseconds = t => (t.Milliseconds != 0) ? t.Subtract(TimeSpan.FromMilliseconds(t.Milliseconds)) : t;

        /// <summary>
        /// Takes the display name and description from resources and sets the "FuelTanker" report
        /// name.
        /// </summary>
        public FuelTankerReportBuilder()
        {
            Name = Resources.FuelTankerReportBuilder_Name;
            Description = Resources.FuelTankerReportBuilder_Description;
            ReportName = "FuelTanker";
        }

        /// <summary>
        /// Returns null when cancellation is requested or when no vehicle produced a row. Vehicles
        /// without a fuel-counting sensor are still listed, with IsFuelCalculateSensorPresent
        /// false. A vehicle that has the sensor but no track points in the range is left out, and
        /// so is one whose route has no periods.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            // The field outlives a single build, so it is reset here so that each report numbers
            // its rows from 1.
            _numerationThrough = 1;
            var options = (FuelTankerReportParams)reportParams;
            var summary = new FuelTankerReportObject
                              {
                                  BeginDateTime = options.BeginDateTime,
                                  EndDateTime = options.EndDateTime,
                                  Name = Name,
                                  TabText = String.Format("{0} (состояние на {1})", Name, options.CurrentDate),
                                  IsSummaryDataEnable = options.IsSummaryDataEnable
                              };
            // Counts the vehicles processed so far. Progress is this count times the per-vehicle
            // share.
            var count = 0;
            foreach (var group in options.VehiclesGroups)
            {
                // Example: a group of 4 vehicles gives 25 per vehicle, so the progress values are
                // 0, 25, 50 and 75. An empty group yields an infinite share, but its inner loop
                // never runs.
                _progressPart = 100.0 / group.Vehicles.Count;
                foreach (var vehicle in group.Vehicles)
                {
                    if (CancellationPending)
                    {
                        return null;
                    }
                    // Подготовка данных, обработка дат.
                    double progress = count * _progressPart;
                    UpdateProgress(progress, "Обработка данных для объекта " + vehicle.GosNumber);
                    count++;
                    var fuelTanker = new FuelTankerStateReportObject
                                         {
                                             Name = vehicle.GosNumber,
                                             TerminalNumber = vehicle.Terminal.SerialNo
                                         };
                    // Only the first FuelCountingSensor of the profile is used. Select(s => s)
                    // returns each item unchanged.
                    var fuelCountingSensor = vehicle.Terminal.Profile.Sensors.GetSensors<FuelCountingSensor>().Select(s => s).FirstOrDefault();
                    if (fuelCountingSensor != null)
                    {
                        // Every sensor reading is divided by K to get the shipped volume, so a
                        // zero K aborts the whole report with an exception rather than skipping
                        // this vehicle.
                        if (fuelCountingSensor.K == 0)
                        {
                            throw new Exception(Resources.FuelTankerReportBuilder_KException);
                        }
                        fuelTanker.IsFuelCalculateSensorPresent = true;
                        // The full range is loaded once here for the route and the chart. Shipping
                        // detection later reloads the same range one day slice at a time.
                        var points = LoadDataTrack(vehicle.Terminal, options.BeginDateTime, options.EndDateTime);
                        if (CancellationPending)
                        {
                            return null;
                        }
                        // When no points fall in the range, the vehicle is skipped without adding
                        // a row.
                        if (points.Count != 0)
                        {
                            // Формирование отчета, обработка данных.
                            UpdateProgress(10, Resources.MoviesAndStopsReportBuilder_Build_Progress);
                            // Заполнение коллекции static-функцией
                            var route = GetRoute(vehicle, options, points);
                            // The overload fills the same state object. It returns null only when
                            // cancellation was requested during period processing.
                            fuelTanker = MakeReport(route, options, fuelTanker, fuelCountingSensor, vehicle);
                            if (fuelTanker == null)
                            {
                                return null;
                            }
                            // Объекты отчета без остановок и движений, где ничего не происходит.
                            if (route.Periods.Count != 0)
                            {
                                // The object is added before its chart image is assigned. The list
                                // keeps the same reference, so the image set below still appears
                                // in the report.
                                summary.ReportData.Add(fuelTanker);
                            }
                            // A new chart control is created for every vehicle with points, even
                            // when graphics are disabled.
                            var graph = new ZedGraphControl();
                            // Построение графика.
                            if (options.IsGraphicsEnable)
                            {
                                fuelTanker.GraphImage = GetGraphImage(points, graph, fuelCountingSensor, vehicle);
                            }
                        }
                    }
                    else
                    {
                        fuelTanker.IsFuelCalculateSensorPresent = false;
                        summary.ReportData.Add(fuelTanker);
                    }
                }
            }
            // A null summary tells the caller there is nothing to show.
            if (summary.ReportData.Count == 0)
            {
                summary = null;
            }
            return summary;
        }

        /// <summary>
        /// Builds a Route over the full report range from the preloaded points, using the vehicle's
        /// filter options. It then fills the route's summary values (move and stop time, average
        /// and maximum speed, overall time rounded to the second), which CalcTotals later copies
        /// into the grouped periods.
        /// </summary>
        private static Route GetRoute(Vehicle vehicle, FuelTankerReportParams options, List<RoutePoint> points)
        {
            var route = new Route(vehicle.Terminal, options.BeginDateTime, options.EndDateTime, points);
            FilterParams filterOptions = vehicle.Params.FilterOptions;
            route.ProcessDataByDays(filterOptions);
            // Перебираем все остановки и добавляем их в координаты адреса
            route.EnumerateStopPoints();
            route.CalcMoveTime();
            route.CalcStopTime();
            route.CalcAvgSpeed();
            route.ObjectName = vehicle.GosNumber;
            route.OverallTime = TimeFormatter.TimeRoundToSecond(route.Duration);
            route.MaxSpeed = route.GetMaxSpeed();
            return route;
        }

        /// <summary>
        /// The order of the steps matters. Stop addresses must be set before
        /// GenerateFuelTankerCollection copies them into rows. ResolvePeriods must fill GroupList
        /// before ExcludeFuelVolume and GenerateFuelTankerCollection read it. The day rows must
        /// exist before shippings are woven into them, and the totals are computed last.
        /// </summary>
        private FuelTankerStateReportObject MakeReport(Route route, FuelTankerReportParams options, FuelTankerStateReportObject fuelTanker, FuelCountingSensor fuelCountingSensor, Vehicle vehicle)
        {
            // Spreads progress from 10 to 90 over the periods. Example: 4 periods give a step of
            // 20, so progress reports 30, 50, 70 and 90. With no periods the step is 0 and the
            // loop does not run.
            var step = route.Periods.Count != 0 ? 80.0 / route.Periods.Count : 0.0;
            for (var i = 0; i < route.Periods.Count; i++)
            {
                if (CancellationPending)
                {
                    return null;
                }
                var period = route.Periods[i];
                // Only stop periods get an address, looked up from their coordinates.
                if (period is RouteStopPeriod)
                {
                    var stopPeriod = period as RouteStopPeriod;
                    stopPeriod.Address = ReportManager.GetPointAddress(stopPeriod.Lat, stopPeriod.Lon);
                }
                UpdateProgress(10 + step * (i + 1), Resources.Reports_DataProcess);
            }
            UpdateProgress(90, "Расчет итоговых данных...");
            // A period that crosses midnight is placed in the group of the day it starts.
            ResolvePeriods(fuelTanker, route);
            // Shippings come from separate per-day point loads. They are matched to route rows
            // only by time, in AddShippingPeriodInPeriodsCollection.
            var fuelTankerPeriods = GenerateShippingsCollection(options, vehicle, fuelCountingSensor);
            // Если есть движение и "Устранять срабатывания, которые подаются во время движения", вырезаем отчет про перелив топлива движения во время, если он в отчете есть.
            if (fuelCountingSensor.IgnoreIfMove)
            {
                // This runs on the raw shippings before merging, so a shipping removed here can
                // never be joined to a neighbour by MergeFuelTankerPeriods.
                ExcludeFuelVolume(ref fuelTankerPeriods, fuelTanker.GroupedPeriods);
            }
            // Объединяем остановки и отчеты про перелив топлива.
            GenerateFuelTankerCollection(fuelTanker.GroupedPeriods);
            // The list from GenerateShippingsCollection contains only shipping-type rows, so here
            // it forms a single run that Merge joins by MinimalShipmentInterval.
            fuelTankerPeriods = MergeFuelTankerPeriods(fuelTankerPeriods, options);
            // Добавляем периоды отгрузки в коллекции движения, остановок, мигания.
            AddShippingPeriodInPeriodsCollection(fuelTankerPeriods, fuelTanker.GroupedPeriods, options, fuelCountingSensor.IgnoreIfMove);
            // Считаем итоговые значения для периодов.
            CalcTotals(route, fuelTanker.GroupedPeriods);
            // Считаем итоговые значения.
            CalcSomeTotalValues(fuelTanker.GroupedPeriods);
            // Reaching this point means the vehicle's data is complete. The caller treats any
            // non-null return as success.
            UpdateProgress(100, "Расчет итоговых данных...");
            return fuelTanker;
        }

        /// <summary>
        /// Вырезаем отчет про перелив топлива движения во время.
        /// </summary>
        private void ExcludeFuelVolume(ref BigList<FuelTankerPeriod> fuelTankerPeriods, FuelTankerGroupedPeriods fuelTankerGroupedPeriods)
        {
            // For the current move period, index and count describe the run of shippings to
            // remove. They are reset after each move period.
            var index = 0;
            var count = 0;
            var startCutting = false;
            foreach (var group in fuelTankerGroupedPeriods.GroupList)
            {
                foreach (var periodBase in group.Periods)
                {
                    if (periodBase.PeriodType == RoutePeriodType.Move)
                    {
                        for (var move = 0; move < fuelTankerPeriods.Count; move++)
                        {
                            // A shipping counts as inside a move only when it starts strictly
                            // after the move begins and ends no later than the move ends. A
                            // shipping that starts exactly at the move's begin is kept.
                            if (fuelTankerPeriods[move].FuelTankerPeriodBegin > periodBase.BeginDateTime && fuelTankerPeriods[move].FuelTankerPeriodEnd <= periodBase.EndDateTime)
                            {
                                if (!startCutting)
                                {
                                    index = move;
                                    startCutting = true;
                                    count = 1;
                                }
                                else
                                {
                                    count++;
                                }
                            }
                        }
                        // Removes count items starting at the first match. If no shipping matched,
                        // count is 0 and nothing is removed. Example: matches at positions 2 and 3
                        // give RemoveRange(2, 2).
                        fuelTankerPeriods.RemoveRange(index, count);
                        index = 0;
                        count = 0;
                        startCutting = false;
                    }
                }
            }
        }

        /// <summary>
        /// Changes the list only when movements and stops are turned off. In that case it keeps
        /// each shipping row plus the row directly before the first shipping of a run, and removes
        /// everything else. Example: [Stop, Shipping, Shipping, Stop, NoGps] becomes [Stop,
        /// Shipping, Shipping].
        /// </summary>
        private void ApplyOptions(List<FuelTankerPeriod> duplicateCollection, FuelTankerReportParams options)
        {
            if (!options.IsMovementsStopsEnable)
            {
                // Moves are removed first, so the row that gets flagged as "before a shipping" is
                // the nearest row that is not a move.
                duplicateCollection.RemoveAll(period => period.PeriodType == (int)RoutePeriodType.Move);
                for (var i = 0; i < duplicateCollection.Count; i++)
                {
                    // Only the first shipping of a consecutive run flags its predecessor. For a
                    // later shipping in the run, the previous row is itself a shipping.
                    if (i != 0 && duplicateCollection[i].PeriodType == ShippingPeriodType && duplicateCollection[i - 1].PeriodType != ShippingPeriodType)
                    {
                        duplicateCollection[i - 1].IsHaveShipping = true;
                    }
                    if (duplicateCollection[i].PeriodType == ShippingPeriodType)
                    {
                        duplicateCollection[i].IsHaveShipping = true;
                    }
                }
                // Rows whose IsHaveShipping is still false at this point are dropped.
                duplicateCollection.RemoveAll(period => period.IsHaveShipping == false);
            }
        }

        /// <summary>
        /// Appends one FuelTankerPeriodGroup per distinct start date. The list is not cleared
        /// first, so calling this twice on the same object duplicates the groups.
        /// </summary>
        public void ResolvePeriods(FuelTankerStateReportObject fuelTanker, Route route)
        {
            // GroupBy keeps the dates in the order they first appear in route.Periods, so the
            // groups follow the route order.
            var groupedDates = route.Periods.GroupBy(o => o.BeginDateTime.Date);
            foreach (var dateItem in groupedDates)
            {
                var periodGroup = new FuelTankerPeriodGroup
                                  {
                                      Date = dateItem.Key
                                  };
                foreach (var period in dateItem)
                {
                    periodGroup.Periods.Add(period);
                }

                // The Periods of each group keep their route order. ExcludeFuelVolume,
                // GenerateFuelTankerCollection and CalcSomeTotalValues all read them in that
                // order.
                fuelTanker.GroupedPeriods.GroupList.Add(periodGroup);
            }
        }

        /// <summary>
        /// Walks each day's rows and takes from fuelTankerPeriods every shipping whose times fall
        /// inside a row. Each affected row is replaced by a synthetic Stop row that carries the
        /// shipped volume, followed by the shipping rows. Matched shippings are removed from the
        /// shared list, so each one is placed at most once. A shipping that begins in one row and
        /// ends in a later one is tracked through shippingPeriod, which survives across rows and
        /// days.
        /// </summary>
        private void AddShippingPeriodInPeriodsCollection(BigList<FuelTankerPeriod> fuelTankerPeriods, FuelTankerGroupedPeriods fuelTankerGroupedPeriods, FuelTankerReportParams options, bool ignoreIfMove)
        {
            // Holds a shipping whose begin fell inside an earlier row but whose end has not been
            // reached yet. It is cleared once the end is matched.
            FuelTankerPeriod shippingPeriod = null;
            // Holds the shippings that lie wholly inside the current row. It is flushed into
            // tempCollection after each row.
            var shippingStack = new List<FuelTankerPeriod>();
            foreach (var group in fuelTankerGroupedPeriods.GroupList)
            {
                // Их временное хранилище
                var tempCollection = new List<FuelTankerPeriod>();
                foreach (var routePeriod in group.FuelTankerPeriods)
                {
                    // With ignoreIfMove, move rows are left out of the day's output entirely, not
                    // just kept free of shippings.
                    if (ignoreIfMove && routePeriod.PeriodType == (int)RoutePeriodType.Move)
                    {
                        continue;
                    }
                    // Для всех гуляющих периодов в отчете.
                    if (fuelTankerPeriods.Count != 0)
                    {
                        for (var shipping = 0; shipping < fuelTankerPeriods.Count; shipping++)
                        {
                            // Case 1: the shipping starts and ends within the row, inclusive at
                            // both ends. Example: a row from 10:00 to 10:30 and a shipping from
                            // 10:05 to 10:12 go to the stack.
                            if (routePeriod.FuelTankerPeriodBegin <= fuelTankerPeriods[shipping].FuelTankerPeriodBegin && fuelTankerPeriods[shipping].FuelTankerPeriodBegin <= routePeriod.FuelTankerPeriodEnd
                                && routePeriod.FuelTankerPeriodBegin <= fuelTankerPeriods[shipping].FuelTankerPeriodEnd && fuelTankerPeriods[shipping].FuelTankerPeriodEnd <= routePeriod.FuelTankerPeriodEnd)
                            {
                                shippingPeriod = new FuelTankerPeriod
                                                 {
                                                     FuelTankerPeriodBegin = fuelTankerPeriods[shipping].FuelTankerPeriodBegin,
                                                     FuelTankerPeriodEnd = fuelTankerPeriods[shipping].FuelTankerPeriodEnd,
                                                     FuelShippingSummary = fuelTankerPeriods[shipping].FuelShippingSummary,
                                                     Address = fuelTankerPeriods[shipping].Address,
                                                     PeriodType = ShippingPeriodType
                                                 };
                                shippingStack.Add(shippingPeriod);
                                // RemoveAt shifts the later items left by one. The decrement after
                                // it makes the loop look at the item that now sits at this index.
                                fuelTankerPeriods.RemoveAt(shipping);
                                shippingPeriod = null;
                                // Чтобы по новой все проверить
                                shipping--;
                            }
                            else if (routePeriod.FuelTankerPeriodBegin <= fuelTankerPeriods[shipping].FuelTankerPeriodBegin && fuelTankerPeriods[shipping].FuelTankerPeriodBegin <= routePeriod.FuelTankerPeriodEnd)
                            {
                                // Case 2: the shipping starts within the row but ends after it. A
                                // partial copy with no end is kept, and the shipping stays in the
                                // list until a later row contains its end.
                                shippingPeriod = new FuelTankerPeriod
                                                 {
                                                     FuelTankerPeriodBegin = fuelTankerPeriods[shipping].FuelTankerPeriodBegin,
                                                     FuelShippingSummary = fuelTankerPeriods[shipping].FuelShippingSummary,
                                                     Address = fuelTankerPeriods[shipping].Address,
                                                     PeriodType = ShippingPeriodType
                                                 };
                            }
                            else if (routePeriod.FuelTankerPeriodBegin < fuelTankerPeriods[shipping].FuelTankerPeriodBegin && routePeriod.FuelTankerPeriodEnd < fuelTankerPeriods[shipping].FuelTankerPeriodBegin)
                            {
                                // Case 3: the row ends before this shipping starts. The row is
                                // copied unchanged only while nothing is pending or stacked. The
                                // same row can be added once for each later shipping, and the
                                // Distinct call further down collapses those repeats.
                                if (shippingPeriod == null && shippingStack.Count == 0)
                                {
                                    // Добавляем так, в базовую коллекцию. Пригодится.
                                    tempCollection.Add(routePeriod);
                                }
                            }
                            else if (routePeriod.FuelTankerPeriodBegin <= fuelTankerPeriods[shipping].FuelTankerPeriodEnd && fuelTankerPeriods[shipping].FuelTankerPeriodEnd <= routePeriod.FuelTankerPeriodEnd)
                            {
                                // Case 4: the shipping ends within the row but began earlier. A
                                // pending partial gets its end here. Without one, for example when
                                // the shipping began before the first row checked, a full copy is
                                // made.
                                if (shippingPeriod != null)
                                {
                                    shippingPeriod.FuelTankerPeriodEnd = fuelTankerPeriods[shipping].FuelTankerPeriodEnd;
                                }
                                else
                                {
                                    shippingPeriod = new FuelTankerPeriod
                                                     {
                                                         FuelTankerPeriodBegin = fuelTankerPeriods[shipping].FuelTankerPeriodBegin,
                                                         FuelTankerPeriodEnd = fuelTankerPeriods[shipping].FuelTankerPeriodEnd,
                                                         FuelShippingSummary = fuelTankerPeriods[shipping].FuelShippingSummary,
                                                         Address = fuelTankerPeriods[shipping].Address,
                                                         PeriodType = ShippingPeriodType
                                                     };
                                }
                                // A synthetic Stop row is inserted before the shipping. It runs
                                // from the end of the previous kept row (or from the shipping's
                                // begin if there is none) to the shipping's end, and it carries
                                // the shipped volume. CalcTotals adds the volume of Stop rows into
                                // the day and report totals.
                                tempCollection.Add(new FuelTankerPeriod
                                                   {
                                                       FuelTankerPeriodBegin = tempCollection.Count != 0 ? tempCollection.Last().FuelTankerPeriodEnd : shippingPeriod.FuelTankerPeriodBegin,
                                                       FuelTankerPeriodEnd = shippingPeriod.FuelTankerPeriodEnd,
                                                       FuelShippingSummary = shippingPeriod.FuelShippingSummary,
                                                       Address = fuelTankerPeriods[shipping].Address,
                                                       PeriodType = (int)RoutePeriodType.Stop
                                                   });
                                tempCollection.Add(shippingPeriod);
                                fuelTankerPeriods.RemoveAt(shipping);
                                shippingPeriod = null;
                                // Чтобы по новой все проверить
                                shipping--;
                            }
                        }
                    }
                    else
                    {
                        // When no shippings remain, each row is copied unchanged.
                        tempCollection.Add(routePeriod);
                    }
                    // When shippings lay wholly inside the row, the row itself is not copied. The
                    // Stop row built below stands in for it.
                    if (shippingStack.Count > 0)
                    {
                        // Example: stacked shippings of 40 and 25 give the Stop row a volume of
                        // 65.
                        var summary = shippingStack.Sum(i => i.FuelShippingSummary);
                        // Если игнорируются срабатывания при движении, то сработки во время периода будут мержиться в одну.
                        if (ignoreIfMove)
                        {
                            // When moves are ignored, the Stop row spans exactly the route row
                            // that contained the shippings.
                            tempCollection.Add(new FuelTankerPeriod
                                               {
                                                   FuelTankerPeriodBegin = routePeriod.FuelTankerPeriodBegin,
                                                   FuelTankerPeriodEnd = routePeriod.FuelTankerPeriodEnd,
                                                   FuelShippingSummary = summary,
                                                   Address = shippingStack.First().Address,
                                                   PeriodType = (int)RoutePeriodType.Stop
                                               });
                        }
                        else
                        {
                            // Otherwise the Stop row runs from the end of the previous kept row to
                            // the end of the last stacked shipping.
                            tempCollection.Add(new FuelTankerPeriod
                                               {
                                                   FuelTankerPeriodBegin = tempCollection.Count != 0 ? tempCollection.Last().FuelTankerPeriodEnd : shippingStack.First().FuelTankerPeriodBegin,
                                                   FuelTankerPeriodEnd = shippingStack.Last().FuelTankerPeriodEnd,
                                                   FuelShippingSummary = summary,
                                                   Address = shippingStack.First().Address,
                                                   PeriodType = (int)RoutePeriodType.Stop
                                               });
                        }
                        // tempCollection.Last() is the Stop row just added, so every stacked
                        // shipping takes the address of the first stacked shipping.
                        shippingStack.ForEach(i => i.Address = tempCollection.Last().Address);
                        tempCollection.AddRange(shippingStack);
                        shippingStack.Clear();
                    }
                }
                // Synthetic rows have no Duration set, so after duplicates are removed every row's
                // duration is recomputed as end minus begin, with milliseconds dropped.
                tempCollection = tempCollection.Distinct().ToList();
                // Пересчитаем время в периодах.
                tempCollection.ForEach(p => p.Duration = SubtractMilliseconds(p.FuelTankerPeriodEnd.Subtract(p.FuelTankerPeriodBegin)));
                // Filtering runs after the durations are set, so the rows that are kept keep their
                // recomputed values.
                ApplyOptions(tempCollection, options);
                // Replaces the day's rows that GenerateFuelTankerCollection built.
                group.FuelTankerPeriods = tempCollection;
            }
        }

        /// <summary>
        /// Генерация временных периодов срабатывания датчика.
        /// </summary>
        private BigList<FuelTankerPeriod> GenerateShippingsCollection(FuelTankerReportParams options, Vehicle vehicle, FuelCountingSensor fuelCountingSensor)
        {
            // Adds the shippings of each day slice in plan order, so the result is sorted by day.
            var list = new BigList<FuelTankerPeriod>();

            foreach (var buildPlan in GetBuildPlan(options))
            {
                list.AddRange(GetDailyFuelTankerPeriods(buildPlan, vehicle, fuelCountingSensor));
            }
            return list;
        }

        /// <summary>
        /// Splits the report range into day slices. Example: 5th 14:00 to 7th 09:00 gives two
        /// slices, 5th 14:00–23:59:59 and 6th 00:00 to 7th 09:00. The loop stops once day reaches
        /// the 7th at 14:00, and the last slice's End is stretched to the report end. A null or
        /// empty range gives an empty list.
        /// </summary>
        private IList<BuildPlan> GetBuildPlan(FuelTankerReportParams options)
        {
            var rc = new List<BuildPlan>();
            if (options == null)
            {
                return rc;
            }
            // The loop variable keeps the time of day of BeginDateTime, so the number of slices
            // depends on that time as well as on the dates.
            for (var day = options.BeginDateTime; day < options.EndDateTime; day = day.AddDays(1))
            {
                rc.Add(new BuildPlan
                           {
                               Begin = day.Date,
                               End = day.Date.Add(new TimeSpan(0, 23, 59, 59))
                           });
            }
            // Only the outer bounds are taken from the options. The inner slices keep their
            // midnight-based bounds.
            if (rc.Count > 0)
            {
                rc.First().Begin = options.BeginDateTime;
                rc.Last().End = options.EndDateTime;
            }
            return rc;
        }

        /// <summary>
        /// Scans one slice's points, reading sensor channel DIN0. A run of positive readings forms
        /// one shipping, whose volume is the sum of its readings divided by K. Example with K = 1
        /// and readings [0, 5, 3, 0] at t0..t3: t1 opens a shipping with 5, t2 adds 3, and t3
        /// closes it, giving one shipping from t1 to t3 with a volume of 8.
        /// </summary>
        private BigList<FuelTankerPeriod> GetDailyFuelTankerPeriods(BuildPlan options, Vehicle vehicle, FuelCountingSensor fuelCountingSensor)
        {
            var points = LoadDataTrack(vehicle.Terminal, options.Begin, options.End);
            points.ForEach(point => point.CalculateAnalogValues(vehicle.Terminal.Profile.AnalogSensors));
            // CalculateAnalogValues fills AnalogValues on each point, and this line reads the fuel
            // channel from it. Readings are compared to exactly 0.
            var fuelCollection = points.Select(point => point.AnalogValues[fuelCountingSensor.DIN0]).ToList();
            var fuelTankerPeriods = new BigList<FuelTankerPeriod>();
            // Составные части отгрузки топлива.
            FuelTankerPeriod fuelTanker = null;
            var shippingCount = 0;
            var lastTimePoint = new DateTime();
            // Делаем жадный алгоритм, который как только встречает что-то, укладывает в свою коллекцию.
            for (var i = 0; i < fuelCollection.Count; i++)
            {
                // The first point only serves as the previous reading. If the data starts with a
                // positive value, the shipping is opened at the second point and the first value
                // is not counted.
                if (i - 1 >= 0)
                {
                    // обнулился счетчик, начало состояния.
                    if (fuelCollection[i - 1] == 0 && fuelCollection[i] > 0)
                    {
                        // The address is taken from the coordinates of the shipping's first point.
                        fuelTanker = new FuelTankerPeriod
                                     {
                                         FuelTankerPeriodBegin = points[i].DateTime,
                                         FuelShippingSummary = fuelCollection[i] / fuelCountingSensor.K,
                                         PeriodType = ShippingPeriodType,
                                         EventNumber = ++shippingCount,
                                         Address = ReportManager.GetPointAddress(points[i].Lat, points[i].Lon)
                                     };
                        lastTimePoint = points[i].DateTime;
                    }
                        // состояние все еще идет, еще не кончилось.
                    else if (fuelCollection[i] > 0)
                    {
                        // Reached when a slice starts mid-run with no open shipping. The volume
                        // starts at 0 and the current reading is added just below.
                        if (fuelTanker == null)
                        {
                            fuelTanker = new FuelTankerPeriod
                                         {
                                             FuelTankerPeriodBegin = points[i].DateTime,
                                             FuelShippingSummary = 0,
                                             PeriodType = ShippingPeriodType,
                                             EventNumber = ++shippingCount,
                                             Address = ReportManager.GetPointAddress(points[i].Lat, points[i].Lon)
                                         };
                        }
                        // A negative reading matches none of the branches, so it neither extends
                        // nor closes an open shipping.
                        fuelTanker.FuelShippingSummary += fuelCollection[i] / fuelCountingSensor.K;
                        lastTimePoint = points[i].DateTime;
                    }
                        // Закончилось состояние, обнулилось. Засекли конец.
                    else if (fuelCollection[i - 1] > 0 && fuelCollection[i] == 0 && fuelTanker != null)
                    {
                        // The end is the first zero reading, not the last positive one.
                        fuelTanker.FuelTankerPeriodEnd = points[i].DateTime;
                        fuelTanker.Duration = TimeFormatter.TimeRoundToSecond(fuelTanker.FuelTankerPeriodEnd.Subtract(fuelTanker.FuelTankerPeriodBegin));
                        fuelTankerPeriods.Add(fuelTanker);
                        fuelTanker = null;
                    }
                }
            }
            // A period still open when the day ends is closed at its last positive reading. If it
            // opened on the final point, it ends where it began.
            if (fuelTanker != null)
            {
                fuelTanker.FuelTankerPeriodEnd = lastTimePoint;
                fuelTanker.Duration = TimeFormatter.TimeRoundToSecond(fuelTanker.FuelTankerPeriodEnd.Subtract(fuelTanker.FuelTankerPeriodBegin));
                fuelTankerPeriods.Add(fuelTanker);
                fuelTanker = null;
            }
            return fuelTankerPeriods;
        }

        /// <summary>
        /// Draws two stacked panes that share a date X axis. One shows the raw fuel reading (not
        /// divided by K), the other shows speed. The chart is rendered into a 700 by 450 control
        /// and returned as an image.
        /// </summary>
        private static Image GetGraphImage(List<RoutePoint> routePoints, ZedGraphControl graph, FuelCountingSensor fuelCountingSensor, Vehicle vehicle)
        {
            var masterPane = graph.MasterPane;

            graph.AxisChange();
            graph.Size = new Size(700, 450);
            // Скрываем основной заголовок и убираем границу и заполнение
            masterPane.PaneList.Clear();
            masterPane.Title.IsVisible = false;
            // The master pane gets a white-to-blue gradient at 45 degrees, and each graph pane
            // below gets a white-to-yellow one.
            masterPane.Fill = new Fill(Color.White, Color.MediumSlateBlue, 45.0f);
            masterPane.Margin.All = 5;
            masterPane.InnerPaneGap = 1;
            // Основные настройки графиков
            var fuelPane = new GraphPane();
            fuelPane.XAxis.Title.Text = Resources.FuelSpentReportBuilder_DateTime;
            fuelPane.XAxis.Type = AxisType.Date;
            fuelPane.IsFontsScaled = false;
            fuelPane.Margin.All = 5;
            fuelPane.Fill = new Fill(Color.White, Color.LightYellow, 45.0f);
            // The speed pane is cloned from this one, so every setting made up to here applies to
            // both panes.
            fuelPane.BaseDimension = 6.0f;
            // Клонируем, будут одни и те же настройки для других графиков
            var speedPane = fuelPane.Clone();
            // Очищаем титл для новых графиков, нам они не нужны
            fuelPane.Title.Text = "";
            speedPane.Title.Text = "";
            // Составляем список координат для формирование графика
            var fuelList = new PointPairList();
            var speedList = new PointPairList();
            // Расчет аналоговых параметров
            foreach (var routePoint in routePoints)
            {
                // The analog values are computed on the same point objects that were passed in.
                routePoint.CalculateAnalogValues(vehicle.Terminal.Profile.AnalogSensors);
            }
            foreach (var routePoint in routePoints)
            {
                // The X values are OLE Automation dates, which is what a ZedGraph Date axis plots.
                var time = routePoint.DateTime.ToOADate();
                fuelList.Add(time, routePoint.AnalogValues[fuelCountingSensor.DIN0]);
                speedList.Add(time, routePoint.Speed);
            }
            var fuelCurve = fuelPane.AddCurve(Resources.FuelSpentReportBuilder_fuel, fuelList, Color.Red, SymbolType.None);
            fuelCurve.Line.Width = 2.0f;
            // Both curves are drawn as steps rather than sloped lines between readings.
            fuelCurve.Line.StepType = StepType.RearwardStep;
            var speedCurve = speedPane.AddCurve(Resources.FuelSpentReportBuilder_Speed, speedList, Color.Blue, SymbolType.None);
            speedCurve.Line.Width = 2.0f;
            speedCurve.Line.StepType = StepType.RearwardStep;
            // Добавляем график  в мастер
            masterPane.Add(fuelPane);
            masterPane.Add(speedPane);

            // Layout the graph panes using a default Pane Layout
            using (var g = graph.CreateGraphics())
            {
                // SingleColumn stacks the two panes vertically, and IsSynchronizeXAxes keeps their
                // time ranges in step.
                graph.MasterPane.SetLayout(g, PaneLayout.SingleColumn);
                graph.AxisChange();
                graph.IsAutoScrollRange = true;
                graph.IsShowHScrollBar = true;
                graph.IsShowVScrollBar = true;
                graph.IsSynchronizeXAxes = true;
            }
            graph.AxisChange();
            graph.Refresh();
            // Вывод графика
            using (var g = graph.CreateGraphics())
            {
                masterPane.SetLayout(g, PaneLayout.SingleColumn);
                masterPane.AxisChange(g);
            }
            // The layout is applied again on fresh graphics before the bitmap is taken, so the
            // image reflects the final axis ranges.
            return graph.GetImage();
        }

        /// <summary>
        /// Turns every route period of every day into a row. Stops carry the address resolved
        /// earlier, NoGps and Break rows carry times only, and every other type is read as a
        /// RouteMovePeriod to copy its distance and average speed.
        /// </summary>
        private void GenerateFuelTankerCollection(FuelTankerGroupedPeriods fuelTankerGroupedPeriods)
        {
            foreach (var group in fuelTankerGroupedPeriods.GroupList)
            {
                foreach (var routePeriodBase in group.Periods)
                {
                    // Формируем обычный временной период для слежения за состоянием.
                    var fuelTankerPeriod = new FuelTankerPeriod
                                           {
                                               FuelTankerPeriodBegin = routePeriodBase.BeginDateTime,
                                               FuelTankerPeriodEnd = routePeriodBase.EndDateTime,
                                               Duration = routePeriodBase.Duration,
                                               PeriodType = (int)routePeriodBase.PeriodType
                                           };
                    // Stop rows rely on Address having been set in the private MakeReport before
                    // this runs.
                    if (routePeriodBase.PeriodType == RoutePeriodType.Stop)
                    {
                        fuelTankerPeriod.Address = (routePeriodBase as RouteStopPeriod).Address;
                        group.FuelTankerPeriods.Add(fuelTankerPeriod);
                    }
                    else if (routePeriodBase.PeriodType == RoutePeriodType.NoGps || routePeriodBase.PeriodType == RoutePeriodType.Break)
                    {
                        group.FuelTankerPeriods.Add(fuelTankerPeriod);
                    }
                    else
                    {
                        fuelTankerPeriod.Distance = (routePeriodBase as RouteMovePeriod).Distance;
                        fuelTankerPeriod.AvgSpeed = (routePeriodBase as RouteMovePeriod).AvgSpeed;
                        group.FuelTankerPeriods.Add(fuelTankerPeriod);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the input into runs of consecutive shipping rows separated by other rows. It
        /// merges each run with Merge and keeps the other rows in place between them.
        /// </summary>
        private BigList<FuelTankerPeriod> MergeFuelTankerPeriods(IEnumerable<FuelTankerPeriod> fuelTankerPeriods, FuelTankerReportParams options)
        {
            var list = new List<FuelTankerPeriod>();
            var summaryList = new BigList<FuelTankerPeriod>();
            var shippingList = new List<FuelTankerPeriod>();
            foreach (var period in fuelTankerPeriods)
            {
                // A non-shipping row closes the current run, and the run is merged before the row
                // is added, which keeps the original order.
                if (period.PeriodType != ShippingPeriodType)
                {
                    if (shippingList.Count > 0)
                    {
                        // Всю коллекцию отгрузок отправляем на склеивание
                        list = Merge(shippingList, options.MinimalShipmentInterval);
                        summaryList.AddRange(list);
                        shippingList.Clear();
                    }
                    summaryList.Add(period);
                }
                else
                {
                    shippingList.Add(period);
                }
            }
            // Склеиваем отгрузки, оставшиеся в конце
            if (shippingList.Count > 0)
            {
                list = Merge(shippingList, options.MinimalShipmentInterval);
                summaryList.AddRange(list);
                shippingList.Clear();
            }
            return summaryList;
        }

        /// <summary>
        /// Joins consecutive shippings whose gap is shorter than minimalShipmentInterval, read as
        /// ticks. Example with a 5-minute interval: A 10:00–10:02 and B 10:05–10:06 (gap 3 minutes)
        /// become one shipping from 10:00 to 10:06 with the summed volume and B's address. C at
        /// 10:20 then starts a new entry. An overlap has a negative gap and is always merged.
        /// </summary>
        private List<FuelTankerPeriod> Merge(List<FuelTankerPeriod> shippingList, long minimalShipmentInterval)
        {
            var first = true;
            FuelTankerPeriod temp;
            var list = new List<FuelTankerPeriod>();
            // An empty input returns an empty list.
            if (shippingList.Count >= 1)
            {
                // Берем первого
                temp = shippingList.First();
                foreach (var period in shippingList)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else if (new TimeSpan(minimalShipmentInterval) > period.FuelTankerPeriodBegin.Subtract(temp.FuelTankerPeriodEnd))
                    {
                        // temp always holds the merge so far, so its end moves forward with each
                        // period that is joined.
                        var result = new FuelTankerPeriod
                                     {
                                         FuelTankerPeriodBegin = temp.FuelTankerPeriodBegin,
                                         FuelTankerPeriodEnd = period.FuelTankerPeriodEnd,
                                         FuelShippingSummary = temp.FuelShippingSummary + period.FuelShippingSummary,
                                         PeriodType = ShippingPeriodType,
                                         Duration = TimeFormatter.TimeRoundToSecond(period.FuelTankerPeriodEnd.Subtract(temp.FuelTankerPeriodBegin)),
                                         Address = period.Address
                                     };
                        temp = result;
                    }
                    else
                    {
                        // A gap at least as long as the interval closes the current entry. If the
                        // new period is the last one, it is added at once.
                        list.Add(temp);
                        temp = period;
                        if (period == shippingList.Last())
                        {
                            list.Add(period);
                        }
                    }
                }
                // Adds the last open entry, unless the branch above already added it as the final
                // element.
                if (list.Count == 0 || list.Last() != temp)
                {
                    list.Add(temp);
                }
                // Merged shippings with a total volume under 1 are dropped before numbering.
                list.RemoveAll(period => period.FuelShippingSummary < 1);
                {
                    var i = 0;
                    foreach (var shipping in list)
                    {
                        // Numbers the kept shippings from 1 within this run. CalcTotals later
                        // renumbers them per stop.
                        shipping.EventNumber = ++i;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Copies the route totals, then walks every day's rows. Shipping rows update the min and
        /// max volume, the count and the total duration, and they are numbered from 1 after each
        /// non-shipping row. Stop rows get a report-wide event number and add their volume to the
        /// day and report totals. ShippingSpeed is the total volume per minute of shipping time.
        /// </summary>
        private void CalcTotals(Route route, FuelTankerGroupedPeriods groupedPeriods)
        {
            var initFlag = false;
            // A placeholder so the first shipping check has an object to read. Afterwards it holds
            // the last non-shipping row, even across day boundaries.
            var previousPeriod = new FuelTankerPeriod();
            var eventNumber = 0;
            if (groupedPeriods != null)
            {
                // These route values come from GetRoute. Only the times are rounded again here.
                groupedPeriods.OverallTime = TimeFormatter.TimeRoundToSecond(route.OverallTime);
                groupedPeriods.StopTime = TimeFormatter.TimeRoundToSecond(route.StopTime);
                groupedPeriods.MoveTime = TimeFormatter.TimeRoundToSecond(route.MoveTime);
                groupedPeriods.Distance = route.Distance;
                groupedPeriods.AvgSpeed = route.AvgSpeed;
                groupedPeriods.MaxSpeed = route.MaxSpeed;
                foreach (var group in groupedPeriods.GroupList)
                {
                    var index = 0;
                    foreach (var fuelTankerPeriod in group.FuelTankerPeriods)
                    {
                        // The first shipping seen starts the min and max. Each later one can only
                        // widen them.
                        if (fuelTankerPeriod.PeriodType == ShippingPeriodType)
                        {
                            if (!initFlag)
                            {
                                groupedPeriods.MinShipping = fuelTankerPeriod.FuelShippingSummary;
                                groupedPeriods.MaxShipping = fuelTankerPeriod.FuelShippingSummary;
                                initFlag = true;
                            }
                            else
                            {
                                if (groupedPeriods.MinShipping > fuelTankerPeriod.FuelShippingSummary)
                                {
                                    groupedPeriods.MinShipping = fuelTankerPeriod.FuelShippingSummary;
                                }
                                if (groupedPeriods.MaxShipping < fuelTankerPeriod.FuelShippingSummary)
                                {
                                    groupedPeriods.MaxShipping = fuelTankerPeriod.FuelShippingSummary;
                                }
                            }
                            groupedPeriods.FuelShippingCount++;
                            groupedPeriods.FuelShippingsSummaryDuration += fuelTankerPeriod.Duration;
                            fuelTankerPeriod.EventNumber = ++index;
                            // A shipping takes its number and shading from the preceding Stop row,
                            // so the shipping rows line up with their stop. After other row types
                            // it keeps its own values.
                            if (previousPeriod.PeriodType == (int)RoutePeriodType.Stop)
                            {
                                fuelTankerPeriod.NumerationThrough = previousPeriod.NumerationThrough;
                                fuelTankerPeriod.IsOdd = previousPeriod.NumerationThrough % 2 == 0 ? false : true;
                            }
                        }
                        else
                        {
                            // Stop rows carry the volume of the shippings placed after them, so
                            // the totals are summed from stops, not from shipping rows.
                            if (fuelTankerPeriod.PeriodType == (int)RoutePeriodType.Stop)
                            {
                                fuelTankerPeriod.EventNumber = ++eventNumber;
                                group.FuelShippingSummary += fuelTankerPeriod.FuelShippingSummary;
                                groupedPeriods.FuelShippingSummary += fuelTankerPeriod.FuelShippingSummary;
                            }
                            // Numbers every non-shipping row across days and vehicles, and sets
                            // IsOdd when the number is odd.
                            fuelTankerPeriod.NumerationThrough = _numerationThrough++;
                            fuelTankerPeriod.IsOdd = fuelTankerPeriod.NumerationThrough % 2 == 0 ? false : true;
                            previousPeriod = fuelTankerPeriod;
                            index = 0;
                        }
                    }
                    // Counts the days whose stops carry any shipped volume.
                    if (group.FuelShippingSummary > 0)
                    {
                        groupedPeriods.FuelPeriodCount++;
                    }
                }
                if (groupedPeriods.FuelShippingsSummaryDuration.TotalMinutes != 0)
                {
                    // Example: 120 over 8 minutes gives 15. The result is truncated to an int, and
                    // it is skipped when no shipping time accumulated.
                    groupedPeriods.ShippingSpeed = (int)(groupedPeriods.FuelShippingSummary / groupedPeriods.FuelShippingsSummaryDuration.TotalMinutes);
                }
            }
        }

        /// <summary>
        /// For each day that has rows, sets the move window from the first move's begin to the last
        /// move's end in list order, sums the distance and rounded durations of the moves, and
        /// derives the average speed. Days with no rows are skipped.
        /// </summary>
        private void CalcSomeTotalValues(FuelTankerGroupedPeriods groupedPeriods)
        {
            foreach (var group in groupedPeriods.GroupList)
            {
                if (group.FuelTankerPeriods.Count > 0)
                {
                    // Shipping rows are left out, but synthetic Stop rows stay. Only move rows are
                    // used below.
                    var tempList = group.FuelTankerPeriods.Where(obj => obj.PeriodType != ShippingPeriodType).ToList();
                    var moveList = tempList.Where(p => p.PeriodType == (int)RoutePeriodType.Move).ToList();
                    if (moveList.Count > 0)
                    {
                        group.BeginMovesDateTime = moveList.First().FuelTankerPeriodBegin;
                        group.EndMovesDateTime = moveList.Last().FuelTankerPeriodEnd;
                    }
                    else
                    {
                        // With no moves, both bounds are DateTime.MinValue, so the day's Duration
                        // comes out as zero.
                        group.BeginMovesDateTime = DateTime.MinValue;
                        group.EndMovesDateTime = DateTime.MinValue;
                    }
                    // The window also includes any stops between the first and last move, so it
                    // can be longer than MoveTime.
                    group.Duration = TimeFormatter.TimeRoundToSecond(group.EndMovesDateTime.Subtract(group.BeginMovesDateTime));
                    foreach (var fuelTankerPeriod in group.FuelTankerPeriods)
                    {
                        if (fuelTankerPeriod.PeriodType == (int)RoutePeriodType.Move)
                        {
                            group.SumDistance += fuelTankerPeriod.Distance;
                            group.MoveTime += TimeFormatter.TimeRoundToSecond(fuelTankerPeriod.Duration);
                        }
                    }
                    // Example: 90 distance units over 1.5 hours give 60. The value is left unset
                    // when MoveTime is zero.
                    if (group.MoveTime.TotalHours != 0)
                    {
                        group.AvgSpeed = group.SumDistance / group.MoveTime.TotalHours;
                    }
                }
            }
        }

        /// <summary>
        /// The message holds five fields separated by ';': view id, terminal serial, through
        /// number, event number and period type. The temperature view is turned off and saved
        /// before the null check, so this happens on every click.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            // The temperature setting is saved to the config before the click is handled.
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.Config.Save();
            if (e.Message == null)
            {
                return;
            }
            // Востанавливаем объект отчета, по которому кликнули.
            var args = e.Message.Split(';');
            // The view and the route are taken from fields 0 and 1. Fields 2 to 4 identify the
            // clicked row.
            var terminalSerialNumber = args[1];
            var rc = int.Parse(args[0]);
            var view = GetView(rc);
            var route = view.ReportRoute;
            // Номер события, который нам нужен из всего отчета.
            var numerationThrougth = args[2];
            var eventNumber = args[3];
            var periodType = args[4];
            // Стираем те точки и линии, которые насоздавались до этого в данном представлении.
            route.Periods.Clear();
            view.EventPoints.Clear();
            // First() throws if no vehicle has this terminal serial.
            var vehicle = ReportManager.Vehicles.Where(o => o.Terminal.SerialNo == terminalSerialNumber).First();
            var tankerObject = new FuelTankerPeriod();
            // Searches every row of the view's report and keeps the last row that matches all
            // three numbers.
            foreach (var buildPeriod in from fuelTankster in ((FuelTankerReportObject)view.ReportResult.ReportObject).ReportData
                                        from fuelTanksterPeriod in fuelTankster.GroupedPeriods.GroupList
                                        from item in fuelTanksterPeriod.FuelTankerPeriods
                                        where item.NumerationThrough == int.Parse(numerationThrougth) && item.EventNumber == int.Parse(eventNumber) && item.PeriodType == int.Parse(periodType)
                                        select item)
            {
                // If several rows match, the last one in report order is the one used.
                tankerObject = buildPeriod;
            }
            // Отфильтровываем, чтобы не строить малиновую линию, которую нельзя сбросить.
            if (tankerObject.PeriodType == ShippingPeriodType)
            {
                // For a shipping, the first point of the route built over the shipping's interval
                // anchors the event marker and the map centre.
                var firstPoint = CreateRoute(vehicle, tankerObject.FuelTankerPeriodBegin, tankerObject.FuelTankerPeriodEnd).First().Points.First();
                view.EventPoints.Add(AddShippingEvent(tankerObject, firstPoint));
                ReportManager.GisManager.CurrentMapControl.ScaleMap(new List<GeoPoint> {new GeoPoint(firstPoint.Lat, firstPoint.Lon)});
                ReportManager.GisManager.CurrentMapControl.SetGeoCenter(firstPoint.Lat, firstPoint.Lon);
            }
            else if (tankerObject.PeriodType == (int)RoutePeriodType.Break || tankerObject.PeriodType == (int)RoutePeriodType.NoGps)
            {
                // Break and NoGps rows draw nothing, but the earlier clear has already removed the
                // view's periods and points.
                return;
            }
            else
            {
                // Other rows draw their own interval, rebuilt from freshly loaded track points.
                route.Periods.AddRange(CreateRoute(vehicle, tankerObject.FuelTankerPeriodBegin, tankerObject.FuelTankerPeriodEnd));
            }
            route.Terminal = vehicle.Terminal;
            route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
            ReportManager.Host.ScaleMap(route);
            ReportManager.RouteBuilded(route);
            ReportManager.Host.ShowMap();
            ReportManager.GisManager.CurrentMapControl.Refresh();
        }

        private static ReportEventPoint AddShippingEvent(FuelTankerPeriod shipping, RoutePoint point)
        {
            // The label is the shipping resource text plus the event number, the volume with one
            // decimal and "л", and then the begin time on a new line. Example: 12.345 is shown as
            // 12.3.
            var description = String.Format("{0}: {1:0.0} л\r\n{2}", Resources.FuelTankerReportBuilder_Shipping + shipping.EventNumber, shipping.FuelShippingSummary, shipping.FuelTankerPeriodBegin.ToString("dd.MM.yy HH:mm"));
            return new ReportEventPoint(point, description, ReportEventPointType.FuelEvent, Resources.FuelTankerReportBuilder_Shipping + shipping.EventNumber);
        }

        /// <summary>
        /// Loads points for the interval, builds periods with the vehicle's filter options and
        /// returns them as a new list.
        /// </summary>
        private List<RoutePeriodBase> CreateRoute(Vehicle vehicle, DateTime beginDateTime, DateTime endDateTime)
        {
            var points = LoadDataTrack(vehicle.Terminal, beginDateTime, endDateTime);
            var route = new Route(vehicle.Terminal, beginDateTime, endDateTime, points);
            route.ProcessDataByDays(vehicle.Params.FilterOptions);
            // ToList copies the periods into a new list, so the caller can add them to another
            // route's collection.
            return route.Periods.ToList();
        }

        /// <summary>
        /// Bounds of one day slice made by GetBuildPlan. GetDailyFuelTankerPeriods loads its points
        /// between Begin and End.
        /// </summary>
        class BuildPlan
        {
            public DateTime Begin
            {
                get;
                set;
            }
            public DateTime End
            {
                get;
                set;
            }
        }
    }
}
