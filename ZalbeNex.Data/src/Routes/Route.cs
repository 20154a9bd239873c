/*
 * Holds one terminal's vehicle track over a time window: the raw points in AllPoints and, once
 * processed, their split into move, stop and break periods in Periods. ProcessData runs the
 * RouteDataProcessor steps (ProcessRoute, CorrectMove, DetectBreaks, MoveFilter) over all points
 * at once. ProcessDataByDays pads the points with data from just before and after the window and
 * cuts the window into calendar days or fixed-length shifts. It runs each slice through
 * SplittingPeriods, optionally merges stops across breaks, then removes the padding. The Calc
 * methods read the finished periods and write the summary properties, so periods must be built
 * before them. GetRoutePoints and Rescale reduce the points for map drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using Scout.Common.Libraries.Helpers;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Demo.Utils;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.Routes;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Collections;

namespace ZalbeNex.Data.Routes
{
    /// <summary>
    /// Маршрут.
    /// </summary>
    [XmlInclude(typeof(RouteMovePeriod)), XmlInclude(typeof(RouteBreakPeriod)), XmlInclude(typeof (RouteStopPeriod))]
    public class Route
    {
        /// <summary>
        /// GetRoutePoints uses these three values to pick a stride: 60000 points over 2 days gives
        /// 30000 per day, divided by 3000, so every 10th move point is kept.
        /// </summary>
        private const int NormalPointsCountForOneDay = 3000; //Количество точек в день, которое должно остаться после высчета интервала
        private const int MinimalPointsToUseFilter = 10000; //Минимальное количество точек, при достижении которого, используется прореживание точек
        private const double MinimalDaysToUseFilter = 0.25; //Минимальный интервал данных в днях, при достижении которого, используется прореживание точек
        /// <summary>
        /// Drops the millisecond part of a span so displayed durations are whole seconds;
        /// 01:02:03.450 becomes 01:02:03. Because Milliseconds carries the span's sign, a negative
        /// span is also truncated toward zero.
        /// </summary>
        private readonly Func<TimeSpan, TimeSpan> SubtractMilliseconds = t => t.Milliseconds != 0 ? t.Subtract(TimeSpan.FromMilliseconds(t.Milliseconds)) : t;

        private RouteRendererStyle _style;

        #region Поля и свойства

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// Computed from the periods on every read rather than stored, so it is left out of XML.
        /// </summary>
        [XmlIgnore]
        public TimeSpan Duration
        {
            get
            {
                var res = TimeSpan.FromSeconds(0);
                // With two or more periods, a leading or trailing break is left out of the span.
                // Break 00:00–06:00, Move 06:00–07:30, Stop 07:30–08:00, Break 08:00–23:59:59
                // gives 06:00 to 08:00, that is 2 hours. Only the first and last periods are
                // checked for this.
                if (_periods != null && _periods.Count > 1)
                {
                    var begin = _periods[0].PeriodType == RoutePeriodType.Break ? _periods[1].BeginDateTime : _periods[0].BeginDateTime;
                    var end = _periods[_periods.Count - 1].PeriodType == RoutePeriodType.Break
                                  ? _periods[_periods.Count - 2].EndDateTime
                                  : _periods[_periods.Count - 1].EndDateTime;
                    res = SubtractMilliseconds(end - begin);
                }
                else
                    if (_periods != null && _periods.Count == 1)
                        res = SubtractMilliseconds(_periods[0].EndDateTime - _periods[0].BeginDateTime);
                return res;
            }
        }

        public TimeSpan OverallTime { get; set; }

        [XmlIgnore]
        public RouteRendererStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>
        /// Пройдено расстояние.
        /// </summary>
        public double Distance { get; set; }

        /// <summary>
        /// Пройдено от точки выезда.
        /// </summary>
        public double Stage { get; set; }

        /// <summary>
        /// Пройдено за период простоя
        /// </summary>
        public double DistanceInBreak { get; set; }

        /// <summary>
        /// Средняя скорость = Пройдено расстояние / Время в пути.
        /// </summary>
        public double AvgSpeed { get; set; }

        /// <summary>
        /// Максимальная скорость
        /// </summary>
        public double MaxSpeed { get; set; }

        /// <summary>
        /// Время в пути.
        /// </summary>
        [XmlIgnore]
        public TimeSpan MoveTime { get; set; }

        /// <summary>
        /// MoveTime is excluded from XML, so its value travels through this string. TimeSpan.Parse
        /// throws FormatException on text it cannot read and ArgumentNullException on null.
        /// </summary>
        public string MoveTimeXml
        {
            get { return MoveTime.ToString(); }
            set { MoveTime = TimeSpan.Parse(value); }
        }

        /// <summary>
        /// Время простоя.
        /// </summary>
        public TimeSpan BreakTime { get; set; }

        /// <summary>
        /// Машина на стоянке.
        /// </summary>
        [XmlIgnore]
        public TimeSpan StopTime { get; set; }

        /// <summary>
        /// String carrier for StopTime in XML; parsing follows the same rules as MoveTimeXml.
        /// </summary>
        public string StopTimeXml
        {
            get { return StopTime.ToString(); }
            set { StopTime = TimeSpan.Parse(value); }
        }

        /// <summary>
        /// Backed by a field that starts as an empty string rather than null.
        /// </summary>
        public string ObjectName
        {
            get { return _objectName; }
            set { _objectName = value; }
        }

        public string GarageNumber { get; set; }

        public double StopTimePers { get; set; }

        public double MoveTimePers { get; set; }

        /// <summary>
        /// Время работы охранной сигнализации (Заведено)
        /// (МС=ВЫС (ОбщееВремяРаботы, HH: MM: SS), НС=ВЫС(РАСЧЕТ МАРШРУТА.Z19,HH:MM:SS)
        /// /// </summary>
        [XmlIgnore]
        public TimeSpan MotorIdleTime { get; set; }

        /// <summary>
        /// String carrier for MotorIdleTime in XML; parsing follows the same rules as MoveTimeXml.
        /// </summary>
        public string MotorIdleTimeXml
        {
            get { return MotorIdleTime.ToString(); }
            set { MotorIdleTime = TimeSpan.Parse(value); }
        }

        public double MotorIdleTimePers { get; set; }

        /// <summary>
        /// Время работы охранной сигнализации (Заведено)
        /// (МС=ВЫС (ОбщееВремяРаботы, HH: MM: SS), НС=ВЫС(РАСЧЕТ МАРШРУТА.Z19,HH:MM:SS)
        /// /// </summary>
        [XmlIgnore]
        public TimeSpan MotorWorkTime { get; set; }

        /// <summary>
        /// String carrier for MotorWorkTime in XML; parsing follows the same rules as MoveTimeXml.
        /// </summary>
        public string MotorWorkTimeXml
        {
            get { return MotorWorkTime.ToString(); }
            set { MotorWorkTime = TimeSpan.Parse(value); }
        }

        /// <summary>
        /// Время активности
        /// </summary>
        [XmlIgnore]
        public TimeSpan ActiveTime { get; set; }

        /// <summary>
        /// Расход топлива
        /// </summary>
        public double FuelSpent { get; set; }

        /// <summary>
        /// Надпись для расхода топлива
        /// </summary>
        public string FuelSpentLabel { get; set; }

        /// <summary>
        /// Все точки маршрута
        /// </summary>
        private List<RoutePoint> _allPoints = new List<RoutePoint>();

        /// <summary>
        /// Excluded from XML, so a deserialized route has periods but no raw point list.
        /// ProcessDataByDays inserts and then removes padding points in this list, and the setter
        /// swaps the list reference.
        /// </summary>
        [XmlIgnore]
        public List<RoutePoint> AllPoints
        {
            get { return _allPoints; }
            set { _allPoints = value; }
        }

        /// <summary>
        /// Перечень периодов
        /// </summary>
        private RoutePeriodCollection _periods = new RoutePeriodCollection();

        /// <summary>
        /// Every Calc method and GetRoutePoints reads this collection; ProcessData and
        /// ProcessDataByDays replace it as a whole.
        /// </summary>
        public RoutePeriodCollection Periods
        {
            get { return _periods; }
            set { _periods = value; }
        }

        /// <summary>
        /// Текущий масштаб маршрута
        /// </summary>
        [XmlIgnore]
        public double RouteScale { get; set; }

        /// <summary>
        /// Терминал
        /// </summary>
        [XmlIgnore]
        public Terminal Terminal { get; set; }

        /// <summary>
        /// Является ли маршрут сменой
        /// </summary>
        public bool IsShift { get; set; }

        public object Tag { get; set; }

        private string _objectName = "";
        #endregion Поля и свойства

        /// <summary>
        /// Конструктор.
        /// </summary>
        public Route()
        {
            MoveTime = new TimeSpan(0, 0, 0);
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="setTerminal">объект</param>
        /// <param name="setBegin">Начало периода</param>
        /// <param name="setEnd">Конец периода</param>
        /// <param name="setPoints">Набор точек данных</param>
        public Route(Terminal setTerminal, DateTime setBegin, DateTime setEnd, List<RoutePoint> setPoints)
            : this(setTerminal, setBegin, setEnd, setPoints, false)
        {
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="setTerminal">объект</param>
        /// <param name="setBegin">Начало периода</param>
        /// <param name="setEnd">Конец периода</param>
        /// <param name="setPoints">Набор точек данных</param>
        public Route(Terminal setTerminal, DateTime setBegin, DateTime setEnd, List<RoutePoint> setPoints, bool isShift)
        {
            // The point list is stored by reference, not copied. The padding that
            // ProcessDataByDays adds and later removes therefore goes into the caller's list, and
            // EngineFlag values written by CalcEngineFlag stay on the caller's points.
            MoveTime = new TimeSpan(0, 0, 0);

            Terminal = setTerminal;
            BeginDateTime = setBegin;
            EndDateTime = setEnd;
            _allPoints = setPoints;
            IsShift = isShift;
        }

        /// <summary>
        /// Нумерует стоянки по порядку следования
        /// </summary>
        public void EnumerateStopPoints()
        {
            // Numbers stops from 1 in collection order and skips moves and breaks. Move, Stop,
            // Break, Stop gives the two stops 1 and 2.
            var i = 1;
            foreach (var period in from period in _periods.OfType<RouteStopPeriod>() select period)
            {
                period.StopNumber = i;
                i++;
            }
        }

        /// <summary>
        /// Concatenates the routes' points and periods in enumeration order. Begin time and
        /// terminal come from the first route and end time from the last. Summary values such as
        /// Distance and MoveTime are not carried over, so the merged route needs its Calc methods
        /// run again.
        /// </summary>
        public static Route MergeRoutes(IEnumerable<Route> routes)
        {
            var mainRoute = new Route { AllPoints = new List<RoutePoint>(), Periods = new RoutePeriodCollection() };
            foreach (var r in routes)
            {
                mainRoute.AllPoints.AddRange(r.AllPoints);
                foreach (var p in r.Periods)
                    mainRoute.Periods.Add(p);
            }
            // The sequence is enumerated three times, so it must yield the same routes each time.
            // An empty sequence makes First throw InvalidOperationException.
            var first = routes.First();
            var last = routes.Last();

            mainRoute.BeginDateTime = first.BeginDateTime;
            mainRoute.EndDateTime = last.EndDateTime;
            mainRoute.Terminal = first.Terminal;
            // Renumbers stops across the merged periods, overwriting the per-route numbering.
            mainRoute.EnumerateStopPoints();

            return mainRoute;
        }

        /// <summary>
        /// Создание.
        /// </summary>
        /// <param name="terminal">Объект/терминал</param>
        /// <param name="beginDateTime">Начало</param>
        /// <param name="endDateTime">Конец</param>
        /// <param name="fbConnectionStringBuilder">Строка подключения к БД</param>
        public static Route FromDatabase(Terminal terminal, DateTime beginDateTime, DateTime endDateTime, FbConnectionStringBuilder fbConnectionStringBuilder)
        {
            // Points come from DemoHelpService.LoadDataTrack for exactly the requested window,
            // with no padding.
            List<RoutePoint> setPoints = DemoHelpService.LoadDataTrack(terminal, beginDateTime, endDateTime);

            // The new route's IsShift flag is taken from the vehicle's IsFilterFixPoint filter
            // option.
            return new Route(terminal, beginDateTime, endDateTime, setPoints, terminal.Vehicle.Params.FilterOptions.IsFilterFixPoint);
        }

        /// <summary>
        /// Обработка точек
        /// </summary>
        public void ProcessData(FilterParams filter)
        {
            // Same processing with distance calculation always on.
            ProcessData(filter, true);
        }

        /// <summary>
        /// Обработка
        /// </summary>
        public void ProcessData(FilterParams filter, bool needCalcDistance)
        {
            bool calcByEngine = filter.UseEngineFilter;
            double minStage = filter.MinStage;

            // With no points the method returns at once, leaving the previous periods and totals
            // untouched.
            if (_allPoints.Count == 0)
                return;

            // Terminal and its Profile must be set; member access on a null Terminal throws
            // NullReferenceException.
            var motorSensor = Terminal.Profile.Sensors.GetSensor<MotorSensor>();
            // Engine flags are written onto the points before segmentation so ProcessRoute can use
            // them when the engine filter is on.
            if (calcByEngine && motorSensor != null)
                CalcEngineFlag(motorSensor);

            // The four steps must run in this order because each takes the previous result; the
            // final collection replaces _periods.
            _periods = RouteDataProcessor.ProcessRoute(_allPoints, filter.MinStopSpeed, filter.MinStopTime, filter.MinBreakTime, 
                calcByEngine, filter.MaxSpeed, filter.ValidSatelliteCount, filter.IsFilterFixPoint);

            _periods = RouteDataProcessor.CorrectMove(_periods);

            _periods = RouteDataProcessor.DetectBreaks(_periods, filter.MinBreakTime, filter.MinStopTime);

            _periods = RouteDataProcessor.MoveFilter(_periods, minStage, filter.MinStopSpeed, filter.MinStopTime, filter.IsFilterFixPoint);
           
            // Numbering runs on the final collection, so stop numbers follow the periods that
            // remain after filtering.
            EnumerateStopPoints();
            // Fills Distance and Stage and gives each move period its running SummDistance.
            if (needCalcDistance) CalcDistance();
        }

        public void ProcessDataByDays(FilterParams filter)
        {
            // One-based slice counter; SplittingPeriods compares it with countOfDays to find the
            // first and last slice.
            var numOfDay = 1;

            // Counts the calendar days the window touches: 10th 08:00 to 12th 17:00 gives 2 + 1 =
            // 3.
            var countOfDays = (EndDateTime.Date - BeginDateTime.Date).Days + 1;
            bool calcByEngine = filter.UseEngineFilter;

            var allPeriods = new RoutePeriodCollection();
            
            // Points from MinStopTime before and after the window are loaded so stops and breaks
            // at the edges can be recognized. The padding is removed at the end of the method.
            var routePointsBefore = DemoHelpService.LoadDataTrack(Terminal, BeginDateTime.Subtract(filter.MinStopTime), BeginDateTime);
            var routePointsAfter = DemoHelpService.LoadDataTrack(Terminal, EndDateTime, EndDateTime.Add(filter.MinStopTime));

            // Inserting at a rising index keeps the earlier points in time order at the front.
            // countBefore records how many to remove later.
            var countBefore = 0;
            foreach (var point in routePointsBefore)
            {
                AllPoints.Insert(countBefore,point);
                countBefore++;
            }
            AllPoints.AddRange(routePointsAfter);

            // Engine flags are computed over the padded list, so the padding points get flags too.
            var motorSensor = Terminal.Profile.Sensors.GetSensor<MotorSensor>();
            if (calcByEngine && motorSensor != null)
                CalcEngineFlag(motorSensor);

            // Hour part of the shift length, wrapping past midnight: 20:00 to 08:00 gives 24 - 20
            // + 8 = 12. Equal hours give 24.
            var shiftHours = EndDateTime.Hour > BeginDateTime.Hour ? System.Math.Abs(EndDateTime.Hour - BeginDateTime.Hour) : 24 - BeginDateTime.Hour + EndDateTime.Hour;
            // Minute part of the shift length. A smaller end minute borrows an hour, so
            // 08:50 to 09:10 gives 0 hours and 20 minutes.
            var shiftMinutes = EndDateTime.Minute >= BeginDateTime.Minute ? EndDateTime.Minute - BeginDateTime.Minute : 60 + EndDateTime.Minute - BeginDateTime.Minute;
            // A start of 22:40 and end of 06:15 give 8 hours and 35 minutes, then the borrow
            // leaves 7 hours 35 minutes.
            if (EndDateTime.Minute < BeginDateTime.Minute)
                shiftHours--;

            // In shift mode d moves by whole days and keeps the shift start time. Otherwise d
            // jumps to the next midnight, so only the first slice starts at BeginDateTime and
            // later slices start at 00:00.
            for (var d = BeginDateTime; d <= EndDateTime; d = IsShift ? d.AddHours(24) : d.Date.AddHours(24))
            {
                DateTime currentDateTime = new DateTime();
                if (IsShift)
                {
                    // A shift slice ends its shift length after its start, which can fall on the
                    // next calendar day.
                    currentDateTime = d.AddHours(shiftHours).AddMinutes(shiftMinutes);
                }
                else
                    currentDateTime = d.Date.AddHours(24).Subtract(new TimeSpan(0, 0, 0, 1));

                // The last slice is clamped so it never runs past the route's end.
                if (currentDateTime > EndDateTime)
                    currentDateTime = EndDateTime;

                // Each slice takes points from MinStopTime beyond both edges, with strict
                // comparisons. With MinStopTime 5 minutes, the slice 00:00–23:59:59 takes points
                // after 23:55 of the previous day and before 00:04:59 of the next.
                DateTime offsetBegin = d.Subtract(filter.MinStopTime);
                DateTime offsetEnd = currentDateTime.Add(filter.MinStopTime);

                var currentPoints = AllPoints.Where(p => p.DateTime > offsetBegin && p.DateTime < offsetEnd).ToList();

                if (currentPoints.Count > 0)
                {
                    // Passing the shift length makes SplittingPeriods cut the slice at its start
                    // plus that length instead of at the end of the day.
                    if (IsShift)
                        SplittingPeriods(currentPoints, filter, allPeriods, d, numOfDay, countOfDays, new TimeSpan(shiftHours, shiftMinutes, 0));
                    else
                        SplittingPeriods(currentPoints, filter, allPeriods, d, numOfDay, countOfDays);

                }
                else
                {
                    // A slice with no points that starts in the future ends the loop, so no breaks
                    // are made for days that have not come yet.
                    if (System.DateTime.Now < d) break;
                    // Otherwise the empty slice becomes one pointless break ending at the route
                    // end on the last slice, or at 23:59:59 of the slice date, in shift mode too.
                    var breakPeriod = new RouteBreakPeriod
                    {
                        BeginDateTime = d,
                        EndDateTime = numOfDay == countOfDays ? EndDateTime : new DateTime(d.Year, d.Month, d.Day, 23, 59, 59)
                    };
                    allPeriods.Add(breakPeriod);
                } 

                numOfDay++;                
            }

            var resPeriods = new RoutePeriodCollection();            

            // With the engine filter on, a stop followed by breaks and further stops on the same
            // day is merged into one stop. Stop 10:00–10:20, Break 10:20–11:00, Stop 11:00–11:30,
            // Move 11:30–12:00 becomes Stop 10:00–11:30, Move 11:30–12:00.
            if (calcByEngine && motorSensor != null && allPeriods.Count() > 0)
            {
                var stopStarted = new bool();

                var prevPeriod = allPeriods[0];
                resPeriods.Add(prevPeriod);
                var count = allPeriods.Count;
                for (var i = 1; i < count; i++)
                {
                    var currPeriod = allPeriods[i];
                    // Merging never crosses a change of the day-of-month value: the period on a
                    // new day is kept as is and the merge state resets.
                    if (prevPeriod.BeginDateTime.Day != currPeriod.BeginDateTime.Day)
                    {
                        stopStarted = false;
                        resPeriods.Add(currPeriod);
                        prevPeriod = currPeriod;
                    }
                    else
                    {
                        if (stopStarted)
                        {
                            if (currPeriod.PeriodType == RoutePeriodType.Stop)
                            {
                                // A further stop extends the end of the last kept period, which is
                                // the stop the merge started from.
                                resPeriods[resPeriods.Count - 1].EndDateTime = currPeriod.EndDateTime;
                            }
                            else
                            {
                                // Breaks inside a merge are dropped; continue skips the prevPeriod
                                // update.
                                if (currPeriod.PeriodType == RoutePeriodType.Break)
                                    continue;
                                else
                                {
                                    // A move ends the merge. Its start is set to the end of the
                                    // period just before it in the original list, and that period
                                    // may be a dropped break.
                                    stopStarted = false;
                                    if (i > 0)
                                        currPeriod.BeginDateTime = allPeriods[i - 1].EndDateTime;
                                    resPeriods.Add(currPeriod);
                                }
                            }
                        }
                        else
                        {
                            // A break right after a stop is not kept; it starts the merge.
                            if (prevPeriod.PeriodType == RoutePeriodType.Stop && currPeriod.PeriodType == RoutePeriodType.Break)
                                stopStarted = true;
                            else
                                resPeriods.Add(currPeriod);
                        }

                        prevPeriod = currPeriod;
                    }

                }
                _periods = resPeriods;
            }
             else
                _periods = allPeriods;
            
            // Stops are numbered and distances calculated on the final periods before the padding
            // points are removed.
            EnumerateStopPoints();
            CalcDistance();
            // Adds to DistanceInBreak without resetting it, so the value should be zero before
            // this call.
            CalcDistanceInBreak();
                       
            // Removes exactly the entries added at the front and back, so AllPoints, and the
            // caller's list it points to, returns to its original points.
            for (int i = 0; i < countBefore; i++)
                AllPoints.RemoveAt(0);

            var countAfter = routePointsAfter.Count;
            for (int i = 0; i < countAfter; i++)
                AllPoints.RemoveAt(AllPoints.Count-1);

        }

        /// <summary>
        /// Segments one slice's points and appends the result to periodCollection, clipped to the
        /// slice. Filler breaks are added before and after the periods when the uncovered time is
        /// longer than MinBreakTime. It also overwrites _periods with the slice's own periods,
        /// which ProcessDataByDays replaces afterwards. A zero shift means day mode.
        /// </summary>
        private void SplittingPeriods(List<RoutePoint> points, FilterParams filter, RoutePeriodCollection periodCollection, DateTime currentDataTime, int numOfDay, int countOfDays, TimeSpan shift = new TimeSpan())
        {
            bool flagFirsPoint = true;
            bool flagLastPoint = true;

            bool flagFirtsDay = numOfDay == 1;
            bool flagEndDay = numOfDay == countOfDays;

            // Slice start with the milliseconds dropped.
            var beginDay = new DateTime(currentDataTime.Year, currentDataTime.Month, currentDataTime.Day, currentDataTime.Hour, currentDataTime.Minute, currentDataTime.Second);
            // The last slice ends at the route end's time of day on its date; other slices end at
            // 23:59:59.
            var endDay = (flagEndDay) ? new DateTime(currentDataTime.Year, currentDataTime.Month, currentDataTime.Day, EndDateTime.Hour, EndDateTime.Minute, EndDateTime.Second)
                                         : new DateTime(currentDataTime.Year, currentDataTime.Month, currentDataTime.Day, 23, 59, 59);

            // In shift mode the slice ends at its start plus the shift length, so a 22:00 start
            // with a 10-hour shift ends at 08:00 the next day.
            if (shift.TotalMilliseconds > 0)
                endDay = beginDay + shift;

            _periods = RouteDataProcessor.ProcessRoute(points, filter.MinStopSpeed, filter.MinStopTime, filter.MinBreakTime, 
                filter.UseEngineFilter, filter.MaxSpeed, filter.ValidSatelliteCount, filter.IsFilterFixPoint);

            // When segmentation finds nothing, the whole slice becomes one break with no points,
            // and the method stops here.
            if (_periods.Count == 0)
            {
                var breakPeriod = new RouteBreakPeriod
                {
                    BeginDateTime = currentDataTime,
                    EndDateTime = (flagEndDay) ? EndDateTime
                                  : new DateTime(currentDataTime.Year, currentDataTime.Month, currentDataTime.Day, 23, 59, 59)
                };
                periodCollection.Add(breakPeriod);
                return;
            }

            // The same order of steps as ProcessData, with the same filter values.
            _periods = RouteDataProcessor.CorrectMove(_periods);

            _periods = RouteDataProcessor.DetectBreaks(_periods, filter.MinBreakTime, filter.MinStopTime);

            _periods = RouteDataProcessor.MoveFilter(_periods, filter.MinStage, filter.MinStopSpeed, filter.MinStopTime, filter.IsFilterFixPoint);

            // Periods that lie wholly outside the slice come from the padding and are removed. The
            // query is copied to an array first so the removals do not change the sequence being
            // enumerated.
            if (_periods.Count > 0)
            {
                foreach (var p in _periods.Where(p => p.EndDateTime <= beginDay).ToArray())
                    _periods.Remove(p);

                foreach (var p in _periods.Where(p => p.BeginDateTime >= endDay).ToArray())
                    _periods.Remove(p);
            }

            if (_periods.Count > 0)
            {
                var firstPeriod = _periods.First();
                var lastPeriod = _periods.Last();

                // The first period began on an earlier calendar day, which is possible through the
                // padding. It is cut to the route start on the first slice; on later slices it is
                // cut to the shift start on this date in shift mode, and then to no earlier than
                // the slice start.
                if (firstPeriod.BeginDateTime.Day != currentDataTime.Day)
                {
                    if (flagFirtsDay)
                        firstPeriod.BeginDateTime = BeginDateTime;
                    else
                    {
                        if (IsShift)
                            firstPeriod.BeginDateTime = new DateTime(currentDataTime.Year, currentDataTime.Month, currentDataTime.Day, BeginDateTime.Hour, BeginDateTime.Minute, 0);
                        if (firstPeriod.BeginDateTime < beginDay)
                            firstPeriod.BeginDateTime = beginDay;
                    }
                    // A first period cut at the slice edge needs no leading filler break.
                    flagFirsPoint = false;
                }
                else
                {
                    // A first period starting on the slice date is moved only forward: to the
                    // route start on the first slice, or to the shift start on later shift slices.
                    if (flagFirtsDay)
                    {
                        if (firstPeriod.BeginDateTime < BeginDateTime)
                            firstPeriod.BeginDateTime = BeginDateTime;
                    }
                    else
                    {
                        var begin = new DateTime(currentDataTime.Year, currentDataTime.Month, currentDataTime.Day, BeginDateTime.Hour, BeginDateTime.Minute, 0);
                        if (IsShift && firstPeriod.BeginDateTime < begin)
                            firstPeriod.BeginDateTime = begin;
                    }
                }
                // Points before the adjusted start are dropped so the period's points match its
                // bounds.
                firstPeriod.Points.RemoveAll(p => p.DateTime < firstPeriod.BeginDateTime);

                // The last period ends on another calendar day. It is cut to the route end on the
                // last slice, or to the slice end otherwise, and no trailing filler is added.
                if (lastPeriod.EndDateTime.Day != currentDataTime.Day)
                {
                    if (flagEndDay)
                        lastPeriod.EndDateTime = EndDateTime;
                    else if (lastPeriod.EndDateTime > endDay)
                            lastPeriod.EndDateTime = endDay;
                    flagLastPoint = false;
                }
                else
                {
                    // A last period ending on the slice date is only moved back: to the route end
                    // on the last slice, or to the route end's hour and minute at second 59 in
                    // shift mode.
                    if (flagEndDay)
                    {
                        if (lastPeriod.EndDateTime > EndDateTime)
                            lastPeriod.EndDateTime = EndDateTime;
                    }
                    else
                    {
                        var end = new DateTime(currentDataTime.Year, currentDataTime.Month, currentDataTime.Day, EndDateTime.Hour, EndDateTime.Minute, 59);
                        if (IsShift && lastPeriod.EndDateTime > end)
                            lastPeriod.EndDateTime = end;
                    }
                }
                // Points after the adjusted end are dropped to match the new bound.
                lastPeriod.Points.RemoveAll(p => p.DateTime > lastPeriod.EndDateTime);


                if (flagFirsPoint)
                {

                    DateTime beginDateTimePeriod = new DateTime();
                    DateTime firstDateTime = firstPeriod.BeginDateTime;

                    // Expected slice start: the shift start on the first period's date in shift
                    // mode, the route start's hour and minute on the first day, or midnight on
                    // later days.
                    if (IsShift)
                        beginDateTimePeriod = new DateTime(firstDateTime.Year, firstDateTime.Month, firstDateTime.Day, BeginDateTime.Hour, BeginDateTime.Minute, 0);
                    else
                        beginDateTimePeriod = (flagFirtsDay)
                                         ? new DateTime(firstDateTime.Year, firstDateTime.Month, firstDateTime.Day,
                                                        BeginDateTime.Hour, BeginDateTime.Minute, 0)
                                         : new DateTime(firstDateTime.Year, firstDateTime.Month, firstDateTime.Day, 0,
                                                        0, 0);

                    var difDateTime = firstDateTime - beginDateTimePeriod;

                    // With MinBreakTime 30 minutes, a later day whose first period starts at 07:15
                    // gets a filler break from 00:00 to that period's first point. The first
                    // period must still hold a point here, because First throws
                    // InvalidOperationException on an empty list.
                    if (difDateTime > filter.MinBreakTime)
                        AddBreakPeriodBegin(beginDateTimePeriod, firstPeriod.Points.First(), periodCollection);

                }


                // A stop shorter than MinStopTime is held back rather than added. It is added if a
                // break follows. If a move follows, its points are put at the front of the move
                // and the stop itself is dropped. If a short stop follows, it replaces the held
                // one. Stops at least MinStopTime long are added directly.
                var stopStarted = false;
                RoutePeriodBase stop = null;
                foreach (var point in _periods)
                {
                    if (point.PeriodType == RoutePeriodType.Stop && filter.MinStopTime > point.Duration)
                    {
                        stopStarted = true;
                        stop = point;
                    }
                    else
                    {
                        if (point.PeriodType == RoutePeriodType.Break)
                            if (stopStarted)
                            {
                                periodCollection.Add(stop);
                                stopStarted = false;
                            }

                        if (point.PeriodType == RoutePeriodType.Move)
                            if (stopStarted)
                            {
                                // Move, a 2-minute stop with MinStopTime 5 minutes, Move gives two
                                // moves; the second now starts with the stop's points, and its
                                // BeginDateTime is not changed.
                                point.Points.InsertRange(0,stop.Points);
                                stopStarted = false;
                            }

                        periodCollection.Add(point);
                    }
                    
                }

                // If a short stop is still held after the loop, the collection's last period is
                // appended.
                if (stopStarted)
                    periodCollection.Add(_periods.Last());


                // The trailing filler is added after the periods, so the collection stays in time
                // order.
                if (flagLastPoint)
                {
                    DateTime endDateTimePeriod = new DateTime();
                    DateTime lastDateTime = lastPeriod.EndDateTime;

                    // Expected slice end: the route end's hour and minute at second 59, capped at
                    // the current time, in shift mode and on the last day or today; 23:59:59 on
                    // other past days.
                    if (IsShift)
                        endDateTimePeriod = GetTimeEndPeriod(new DateTime(lastDateTime.Year, lastDateTime.Month,
                                                                          lastDateTime.Day, EndDateTime.Hour, EndDateTime.Minute, 59));
                    else
                        endDateTimePeriod = (flagEndDay || lastDateTime.Date == DateTime.Now.Date) ? GetTimeEndPeriod(new DateTime(lastDateTime.Year, lastDateTime.Month,
                                                             lastDateTime.Day, EndDateTime.Hour, EndDateTime.Minute, 59)) 
                                        : new DateTime(lastDateTime.Year, lastDateTime.Month,
                             lastDateTime.Day, 23, 59, 59);

                    var difDateTime = endDateTimePeriod - lastDateTime;

                    // A last period ending at 16:10 with an expected end of 18:00:59 leaves
                    // 1:50:59, more than a 30-minute MinBreakTime, so a break from the last
                    // point's time to 18:00:59 is added.
                    if (difDateTime > filter.MinBreakTime)
                        AddBreakPeriodEnd(endDateTimePeriod, lastPeriod.Points.Last(), periodCollection);

                }
            }
        }

        /// <summary>
        /// Caps an expected end at the current local time, so 18:00:59 today at a current time of
        /// 15:20 gives 15:20 and fillers never reach into the future.
        /// </summary>
        DateTime GetTimeEndPeriod(DateTime endDateTime)
        {
            return endDateTime > DateTime.Now ? DateTime.Now : endDateTime;
        }

        /// <summary>
        /// The break runs from the given time to the point's time and holds that point, so the
        /// break has coordinates for drawing and for CalcDistanceInBreak.
        /// </summary>
        void AddBreakPeriodBegin(DateTime dateTime, RoutePoint p, RoutePeriodCollection periodCollection)
        {
            var punkt = new RouteBreakPeriod();
            punkt.BeginDateTime = dateTime;
            punkt.EndDateTime = p.DateTime;
            punkt.Points.Add(p);
            periodCollection.Add(punkt);
        }

        /// <summary>
        /// Mirror of AddBreakPeriodBegin: the break runs from the point's time to the given time.
        /// </summary>
        void AddBreakPeriodEnd(DateTime dateTime, RoutePoint p, RoutePeriodCollection periodCollection)
        {
            var punkt = new RouteBreakPeriod();
            punkt.BeginDateTime = p.DateTime;
            punkt.EndDateTime = dateTime;
            punkt.Points.Add(p);
            periodCollection.Add(punkt);
        }

        /// <summary>
        /// Растояние пройденное за время стоянок
        /// </summary>
        public void CalcDistanceInBreak()
        {
            // A break with two or more points adds its own distance. For single-point breaks, flag
            // marks that the last period seen was one. Two in a row, such as one day's trailing
            // filler and the next day's leading filler, add the distance between their points. Any
            // non-break period clears flag; a break with no points leaves it as it was.
            var prevPeriod = new RoutePoint();
            var flag = false;
            foreach (var period in _periods)
            {
                if (period.PeriodType == RoutePeriodType.Break)
                {
                    // Every period typed Break must be a RouteBreakPeriod, or the cast gives null
                    // and the next line throws.
                    var breakPeriod = period as RouteBreakPeriod;

                    if (breakPeriod.Points.Count != 0)
                    {
                        if (period.Points.Count > 1)
                        {
                            DistanceInBreak += breakPeriod.CalcDistance();
                            flag = false;
                        }
                        else
                        {
                            if (flag)
                            {
                                DistanceInBreak += GisHelper.CalcStage(prevPeriod, period.Points.First());
                                flag = false;
                            }
                            prevPeriod = period.Points.First();
                            flag = true;
                        }
                    }
                }
                else
                    flag = false;
            }
        }

        /// <summary>
        /// Рассчитывает время простоя
        /// </summary>
        public void CalcBreakTime()
        {
            // Adds to BreakTime without resetting it, and relies on every Break-typed period being
            // a RouteBreakPeriod, as CalcDistanceInBreak does.
            foreach (var breakPeriod in _periods.Where(period => period.PeriodType == RoutePeriodType.Break).Select(period => period as RouteBreakPeriod))
            {
                BreakTime += breakPeriod.Duration;
            }
        }

        /// <summary>
        /// Рассчитывает среднюю скорость
        /// </summary>
        public void CalcAvgSpeed()
        {
            AvgSpeed = 0;
            var t = MoveTime;
            // A zero MoveTime is recalculated first, so a route with no moves still ends with zero
            // speed.
            if (t.TotalHours == 0) CalcMoveTime();

            // Скорость = Расстояние / Время
            AvgSpeed = MoveTime.TotalHours > 0 ? Stage / MoveTime.TotalHours : 0;
        }

        /// <summary>
        /// Возвращает периоды введенного дня
        /// </summary>
        /// <param name="date">Дата</param>
        public Route GetRouteByDay(DateTime date)
        {
            var beginDateTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            var endDateTime = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);

            // Only periods wholly inside 00:00:00–23:59:59 are taken, so a period that crosses
            // midnight is left out of both days.
            var rec = _periods.Where(p => p.BeginDateTime >= beginDateTime && p.EndDateTime <= endDateTime);

            var points = new List<RoutePoint>();
            rec.Select(p => p.Points).ForEach(points.AddRange);

            // The new route shares the period objects; its CalcDistance writes SummDistance on
            // those same objects, which changes the values the original route sees. IsShift is
            // false here.
            var route = new Route(Terminal, beginDateTime, endDateTime, points);
            route.Periods.AddRange(rec);
            route.CalcDistance();
            route.CalcDistanceInBreak();
            return route;
        }

        /// <summary>
        /// Возвращает периоды введенного времени
        /// </summary>
        /// <param name="beginDateTime">Дата,время - начало отрезка</param>
        /// <param name="endDateTime">Дата,время - конец отрезка</param>
        public Route GetRouteByDateTime(DateTime beginDateTime, DateTime endDateTime)
        {  
            // Same selection as GetRouteByDay but with any bounds: only periods wholly inside
            // them.
            var rec = _periods.Where(p => p.BeginDateTime >= beginDateTime && p.EndDateTime <= endDateTime);
            if (rec == null)
                throw new NullReferenceException("Ни одного периода не определено");

            var points = new List<RoutePoint>();
            rec.Select(p => p.Points).ForEach(points.AddRange);

            var route = new Route(Terminal, beginDateTime, endDateTime, points);
            route.Periods.AddRange(rec);
            route.CalcDistance();
            route.CalcDistanceInBreak();
            return route;
        }

        /// <summary>
        /// Вычисление признака работы двигателя
        /// </summary>
        private void CalcEngineFlag(MotorSensor motorSensor)
        {
            // The state array is indexed like AllPoints, so it must have at least one entry per
            // point.
            var state = motorSensor.GetStateArray(AllPoints, Terminal.Profile);
            var count = AllPoints.Count;

            for (int i = 0; i < count; i++)
                AllPoints[i].EngineFlag = state[i];
        }

        /// <summary>
        /// Вычисление пройденного расстояния
        /// </summary>
        public double CalcDistance()
        {
            // Sums the move periods in collection order and gives each its running total. Moves of
            // 3.2 and 1.5 get SummDistance 3.2 and 4.7, and Distance and Stage both end at 4.7.
            Distance = 0;
            Stage = 0;
            for (int i = 0, count = _periods.Count; i < count; i++)
            {
                if (_periods[i] is RouteMovePeriod)
                {
                    var movePeriod = _periods[i] as RouteMovePeriod;
                    if (movePeriod != null)
                    {
                        Distance += movePeriod.CalcDistance(true);
                        movePeriod.SummDistance = Distance;
                    }
                }
            }
            Stage = Distance;
            return Distance;
        }

        /// <summary>
        /// Возвращает пройденное расстояние в интервале
        /// </summary>
        /// <param name="begin">Начало интервала</param>
        /// <param name="end">Конец интервала</param>
        public double CalcDistanceInInterval(DateTime begin, DateTime end)
        {
            var res = 0.0d;
            // Takes periods that overlap the interval, with strict comparisons, and lets each move
            // period add only its own part inside the interval.
            foreach (var period in _periods.Where(p => p.BeginDateTime < end && p.EndDateTime > begin))
            {
                if (period is RouteMovePeriod)
                {
                    var movePeriod = period as RouteMovePeriod;
                    res += movePeriod.CalcDistanceInInterval(begin, end);
                }
            }
            return res;
        }

        /// <summary>
        /// Вычисление времени, которое автомобиль провел в пути
        /// </summary>
        public TimeSpan CalcMoveTime()
        {
            // Uses the route's own bounds, sums what each move period reports, and stores the
            // total in MoveTime.
            var begin = BeginDateTime;
            var end = EndDateTime;
            var res = new TimeSpan(0, 0, 0);
            foreach (var period in _periods)
            {
                if (period is RouteMovePeriod)
                {
                    var movePeriod = period as RouteMovePeriod;
                    res = res.Add(movePeriod.CalcMoveTime(begin, end));
                }
            }
            MoveTime = res;
            return res;
        }

        /// <summary>
        /// Вычисление времени, которое автомобиль провел в пути в интервале
        /// </summary>
        /// <param name="begin">Начало интервала</param>
        /// <param name="end">Конец интервала</param>
        public TimeSpan CalcMoveTime(DateTime begin, DateTime end)
        {
            // Same sum for any interval, without storing it.
            var res = new TimeSpan(0, 0, 0);
            foreach (var period in _periods)
            {
                if (period is RouteMovePeriod)
                {
                    var movePeriod = period as RouteMovePeriod;
                    res = res.Add(movePeriod.CalcMoveTime(begin, end));
                }
            }
            return res;
        }

        /// <summary>
        /// Вычисление времени, которое автомобиль провел на стоянках в интервале
        /// </summary>
        /// <param name="begin">Начало интервала</param>
        /// <param name="end">Конец интервала</param>
        public TimeSpan CalcStopTime(DateTime begin, DateTime end)
        {
            // Stop counterpart of CalcMoveTime(begin, end); nothing is stored.
            var res = new TimeSpan(0, 0, 0);
            foreach (var period in _periods)
            {
                if (period is RouteStopPeriod)
                {
                    var stopPeriod = period as RouteStopPeriod;
                    res = res.Add(stopPeriod.CalcStopTime(begin, end));
                }
            }
            return res;
        }

        /// <summary>
        /// Вычисление времени, которое автомобиль провел на стоянках
        /// </summary>
        public TimeSpan CalcStopTime()
        {
            // Uses the route's bounds and stores the total in StopTime.
            var begin = BeginDateTime;
            var end = EndDateTime;
            var res = new TimeSpan(0, 0, 0);
            foreach (var period in _periods)
            {
                if (period is RouteStopPeriod)
                {
                    var stopPeriod = period as RouteStopPeriod;
                    res = res.Add(stopPeriod.CalcStopTime(begin, end));
                }
            }
            StopTime = res;
            return res;
        }

        /// <summary>
        /// Максимальная скорость на маршруте
        /// </summary>
        /// <returns>Максимальная скорость</returns>
        public double GetMaxSpeed()
        {
            // Only points in move periods count. The maximum starts at 0, so a route without moves
            // reports 0.
            double res = 0;
            foreach (var period in _periods)
            {
                if (period is RouteMovePeriod)
                    res = Math.Max(res, RoutePointHelper.GetMaxSpeed(period.Points));
            }
            MaxSpeed = res;
            return res;
        }

        /// <summary>
        /// Получение времени,точкой начала периода с минимальным временем старта
        /// </summary>
        /// <param name="begin">Дата,время - начало промежутка</param>
        /// <param name="end">Дата,время - конец промежутка</param>
        public DateTime CalcBeginMoveTime(DateTime begin, DateTime end)
        {
            // First move wholly inside the range, in collection order; DateTime.MinValue when
            // there is none.
            var res = DateTime.MinValue;
            var firstMove = _periods.Where(p => p.BeginDateTime >= begin && p.EndDateTime <= end && p.PeriodType == RoutePeriodType.Move).FirstOrDefault();
            if (firstMove != null)
                res = firstMove.BeginDateTime;

            return res;
        }

        /// <summary>
        /// Получение времени окончания последнего периода движения в промежутке
        /// </summary>
        /// <param name="begin">Дата,время - начало промежутка</param>
        /// <param name="end">Дата,время - конец промежутка</param>
        public DateTime CalcEndMoveTime(DateTime begin, DateTime end)
        {
            // Last move wholly inside the range, in collection order; DateTime.MinValue when there
            // is none.
            var res = DateTime.MinValue;
            var lastMove = _periods.Where(p => p.BeginDateTime >= begin && p.EndDateTime <= end && p.PeriodType == RoutePeriodType.Move).LastOrDefault();
            if (lastMove != null)
                res = lastMove.EndDateTime;

            return res;
        }

        /// <summary>
        /// Вычисление рабочего времени
        /// </summary>
        /// <param name="begin">Начало интервала</param>
        /// <param name="end">Конец интервала</param>
        /// <returns>Рабочее время</returns>
        public TimeSpan CalcWorkTime(DateTime begin, DateTime end)
        {
            // Adds the full Duration of move periods wholly inside the range; a move that only
            // overlaps the range adds nothing.
            var res = new TimeSpan(0, 0, 0);
            for (int i = 0, count = _periods.Count; i < count; i++)
            {
                if (_periods[i] is RouteMovePeriod && _periods[i].BeginDateTime >= begin && _periods[i].EndDateTime <= end)
                    res = res.Add(_periods[i].Duration);
            }
            return res;
        }

        /// <summary>
        /// Вычисление нерабочего времени
        /// </summary>
        /// <param name="begin">Начало интервала</param>
        /// <param name="end">Конец интервала</param>
        /// <returns>Нерабочее время</returns>
        public TimeSpan CalcNonWorkTime(DateTime begin, DateTime end)
        {
            // Adds the full Duration of stop periods wholly inside the range, with the same rule
            // for partial overlap.
            var res = new TimeSpan(0, 0, 0);
            for (int i = 0, count = _periods.Count; i < count; i++)
            {
                if (_periods[i] is RouteStopPeriod && _periods[i].BeginDateTime >= begin && _periods[i].EndDateTime <= end)
                    res = res.Add(_periods[i].Duration);
            }
            return res;
        }

        /// <summary>
        /// Builds a reduced point list for drawing: move points at a fixed stride, two points per
        /// stop and one or two per break.
        /// </summary>
        public List<RoutePoint> GetRoutePoints()
        {
            var routePoints = new List<RoutePoint>();

            int routePointsCount = AllPoints.Count;

            double totalDays = Duration.TotalDays;

            // The stride applies above 10000 points or above a quarter day of Duration, which is
            // measured from the periods rather than the route bounds.
            int count = ((routePointsCount > MinimalPointsToUseFilter) || (totalDays > MinimalDaysToUseFilter))
                             ? ((int)(routePointsCount / totalDays) / NormalPointsCountForOneDay)
                             : 1;

            // A low rate gives a stride of 0, which is raised to 1: 12000 points over 5 days gives
            // 2400 / 3000 = 0, so every point is kept.
            if (count < 1)
                count = 1;

            foreach (var periodBase in Periods)
            {
                if (periodBase is RouteMovePeriod)
                {
                    var movePeriod = periodBase as RouteMovePeriod;
                    var points = movePeriod.Points;
                    var c = points.Count;

                    // The stride restarts at index 0 in each move, so every move keeps its first
                    // point.
                    for (int i = 0; i < c; i += count)
                        routePoints.Add(points[i]);
                }

                if (periodBase is RouteStopPeriod)
                {
                    var stopPeriod = periodBase as RouteStopPeriod;

                    // A stop is drawn as two new points at its position, stamped with its start
                    // and end times.
                    var point = new RoutePoint { Lat = (float)stopPeriod.Lat, Lon = (float)stopPeriod.Lon, DateTime = stopPeriod.BeginDateTime };
                    routePoints.Add(point);

                    point = new RoutePoint { Lat = (float)stopPeriod.Lat, Lon = (float)stopPeriod.Lon, DateTime = stopPeriod.EndDateTime };
                    routePoints.Add(point);
                }

                if (periodBase is RouteBreakPeriod)
                {
                    var breakPeriod = periodBase as RouteBreakPeriod;
                    // A break with no points gives one point at latitude and longitude 0 with the
                    // break's start time.
                    if (breakPeriod.Points.Count == 0)
                    {
                        var point = new RoutePoint { Lat = 0, Lon = 0, DateTime = breakPeriod.BeginDateTime };
                        routePoints.Add(point);
                    }
                    else
                    {
                        // Otherwise the break gives its first point's position at its start time
                        // and its last point's position at its end time; a single-point break
                        // gives the same position twice.
                        var point = new RoutePoint
                        {
                            Lat = breakPeriod.Points[0].Lat,
                            Lon = breakPeriod.Points[0].Lon,
                            DateTime = breakPeriod.BeginDateTime
                        };
                        routePoints.Add(point);

                        int i = breakPeriod.Points.Count - 1;

                        point = new RoutePoint
                        {
                            Lat = breakPeriod.Points[i].Lat,
                            Lon = breakPeriod.Points[i].Lon,
                            DateTime = breakPeriod.EndDateTime
                        };
                        routePoints.Add(point);
                    }
                }
            }

            return routePoints;
        }

        /// <summary>
        /// Returns the periods overlapping the range with the edge periods cut to it. For
        /// 10:00–12:00 and periods Move 09:30–10:20, Stop 10:20–11:40, Move 11:40–12:30, the result
        /// is Move 10:00–10:20, the stop, and Move 11:40–12:00.
        /// </summary>
        public List<RoutePeriodBase> GetPeriods(DateTime beginDateTime, DateTime endDateTime)
        {
            var recs = new List<RoutePeriodBase>();

            // First period that starts before the range and ends inside it; its truncated copy is
            // added only when Truncate does not return null.
            var start = Periods.Where(p => p.BeginDateTime < beginDateTime && p.EndDateTime > beginDateTime && p.EndDateTime < endDateTime).FirstOrDefault();
            if (start != null)
            {
                var truncatedPeriod = start.TruncateLeft(beginDateTime);
                if (truncatedPeriod != null)
                    recs.Add(truncatedPeriod);
            }

            var periodsInRange = Periods.Where(p => p.BeginDateTime >= beginDateTime && p.EndDateTime <= endDateTime).ToList();

            // When no period lies wholly inside, one period spanning the whole range is cut at
            // both ends. Such a period cannot also match the start or end queries.
            if (periodsInRange.Count == 0)
            {
                var periodCoversRange = Periods.Where(p => p.BeginDateTime <= beginDateTime && p.EndDateTime >= endDateTime).FirstOrDefault();
                if (periodCoversRange != null)
                {
                    var truncatedPeriod = periodCoversRange.Truncate(beginDateTime, endDateTime);
                    if (truncatedPeriod != null)
                        recs.Add(truncatedPeriod);
                }
            }
            else
                recs.AddRange(periodsInRange);

            // Period that starts inside the range and ends after it, cut at the range end and
            // added last.
            var end = Periods.Where(p => p.BeginDateTime > beginDateTime && p.BeginDateTime < endDateTime && p.EndDateTime > endDateTime).FirstOrDefault();
            if (end != null)
            {
                var truncatedPeriod = end.TruncateRight(endDateTime);
                if (truncatedPeriod != null)
                    recs.Add(truncatedPeriod);
            }

            return recs;
        }

        /// <summary>
        /// Marks move points Visible for the given map scale. Nothing is done when the scale is
        /// unchanged unless forsed is set. Points in stops and breaks are not touched.
        /// </summary>
        public void Rescale(double aScale, bool forsed = false)
        {
            if ((aScale != RouteScale) || (forsed))
            {
                RouteScale = aScale;

                // Declared outside the period loop, so a point is checked against the visible
                // points of all earlier move periods too.
                var visiblePoints = new List<RoutePoint>();

                foreach (var p in Periods)
                {
                    if (p is RouteMovePeriod)
                    {
                        var period = p as RouteMovePeriod;
                        var points = period.Points;
                        if (period.Points.Count > 0)
                        {
                            // The first point of each move is always visible and becomes the
                            // reference.
                            RoutePoint p2 = points[0];
                            p2.Visible = true;
                            visiblePoints.Add(p2);
                            double lastLat = p2.Lat, lastLon = p2.Lon;
                            // Scale 10000 gives a step of 0.005 on both axes, with reduced
                            // thresholds of 0.00125 for latitude and 0.0025 for longitude.
                            double stepLat = aScale / 2000000;
                            double stepLon = aScale / 2000000;
                            double stepLatOffset = stepLat / 4;
                            double stepLonOffset = stepLon / 2;
                            double maxDistLat = stepLat;
                            double maxDistLon = stepLon;
                            int c = points.Count;
                            for (int i = 1; i < c; i++)
                            {
                                RoutePoint p1 = points[i];
                                // Each point is hidden first and only shown if it passes both
                                // tests below.
                                p1.Visible = false;
                                double currLat = p1.Lat, currLon = p1.Lon;

                                // A point is a candidate once it has moved at least the current
                                // threshold on either axis from the reference.
                                if ((Math.Abs(currLat - lastLat) >= maxDistLat) ||
                                    (Math.Abs(currLon - lastLon) >= maxDistLon))
                                {
                                    bool inArea = false;
                                    int vCount = visiblePoints.Count;
                                    for (int j = 0; j < vCount; j++)
                                    {
                                        var p3 = visiblePoints[j];
                                        double smallerLat = p3.Lat, smallerLon = p3.Lon;
                                        // A candidate inside the threshold box of any visible
                                        // point, on both axes, stays hidden. This check compares
                                        // against every visible point so far, so its cost grows
                                        // with their number.
                                        if ((Math.Abs(currLat - smallerLat) < maxDistLat) &&
                                            (Math.Abs(currLon - smallerLon) < maxDistLon))
                                        {
                                            inArea = true;
                                            break;
                                        }
                                    }
                                    // A hidden candidate still becomes the new reference, and the
                                    // smaller thresholds let the next candidate qualify after less
                                    // movement.
                                    if (inArea)
                                    {
                                        lastLat = currLat;
                                        lastLon = currLon;
                                        maxDistLat = stepLatOffset;
                                        maxDistLon = stepLonOffset;
                                    }
                                    else
                                    {
                                        // A shown point becomes the reference and restores the
                                        // full step thresholds.
                                        p1.Visible = true;
                                        visiblePoints.Add(p1);
                                        lastLat = currLat;
                                        lastLon = currLon;
                                        maxDistLat = stepLat;
                                        maxDistLon = stepLon;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
