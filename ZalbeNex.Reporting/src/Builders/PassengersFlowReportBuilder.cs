/*
 * Builds a passenger-flow report for one vehicle's terminal over a time range. It loads track
 * points, splits the route into periods, and groups the stop periods into report days that start
 * at a chosen time of day. At each stop, every passenger sensor's count is summed by direction
 * (in, out or both ways): analog sensors add their input values, and digital sensors count changes
 * of a decoded input state. Per-sensor daily totals then feed an overall total, which adds the
 * both-way counts to the smaller of the in and out totals, and can also feed a bar chart image.
 * The _terminal field is set at the start of each report and is read by the digital counting
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZedGraph;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Report builder whose MakeReport entry point returns a PassengersFlowReportObject, or null
    /// when there is no data or the run was cancelled.
    /// </summary>
    public class PassengersFlowReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Terminal of the vehicle being reported on, replaced on every MakeReport call; the
        /// digital helpers read its Profile.DigitalSensors, so they only work after it is set.
        /// </summary>
        private Terminal _terminal;

        public PassengersFlowReportBuilder()
        {
            Name = Resources.PassengersFlowReportBuilder_Name;
            Description = Resources.PassengersFlowReportBuilder_Description;
            // Fixed report key, independent of the localized Name and Description.
            ReportName = "PassengersFlow";
        }

        protected override ReportBaseObject MakeReport(object reportParams)
        {
            // The parameters must be a PassengersFlowReportParams; any other type makes this cast
            // throw InvalidCastException.
            var options = (PassengersFlowReportParams)reportParams;
            _terminal = options.Vehicle.Terminal;

            DateTime beginDateTime = options.BeginDateTime;
            DateTime endDateTime = options.EndDateTime;
            List<PassengerSensor> sensors = options.Sensors;
            DateTime beginDayTime = options.BeginDayTime;

            UpdateProgress(0, Properties.Resources.Reports_LoadingData);
            var points = LoadDataTrack(_terminal, beginDateTime, endDateTime);
            // An empty track and a cancellation both end the build with null rather than an empty
            // report.
            if (points.Count == 0 || CancellationPending) return null;

            return MakeReport(points, sensors, beginDateTime, endDateTime, beginDayTime, options);
        }

        private ReportBaseObject MakeReport(List<RoutePoint> points, IEnumerable<PassengerSensor> sensors, DateTime beginDateTime,
            DateTime endDateTime, DateTime beginDayTime, PassengersFlowReportParams options)
        {
            var report = new PassengersFlowReportObject
            {
                Name = Name,
                BeginDateTime = beginDateTime,
                EndDateTime = endDateTime,
                ObjectName = _terminal.Vehicle.GosNumber,
                TabText = string.Format("{0} ({1})", Name, _terminal.Vehicle.GosNumber)
            };

            // The route is split into periods over the same range; only its RouteStopPeriod
            // entries are used below.
            var route = new Route(_terminal, beginDateTime, endDateTime, points);
            FilterParams filterParams = options.Vehicle.Params.FilterOptions;
            route.ProcessDataByDays(filterParams);

            RoutePeriodCollection periods = route.Periods;

            var groupedStopsCollection = new List<DayGroupedStops>();

            int currPeriod = 0;
            var currentGroupedStop = new DayGroupedStops
            {
                DayBegin = periods[currPeriod].BeginDateTime
            };
            // Finds the report day containing beginDateTime. For example, a begin at 03:00 with a
            // day start of 05:00 gives 05:00 on the same date, which is later than the begin, so
            // it moves back to 05:00 of the previous day, and dayPlusOne becomes 05:00 on the
            // begin date.
            DateTime currentDay = beginDateTime.Date.Add(beginDayTime.TimeOfDay);
            if (currentDay > beginDateTime)
                currentDay = currentDay.Subtract(TimeSpan.FromDays(1));
            DateTime dayPlusOne = currentDay.AddDays(1);

            foreach (RoutePeriodBase period in periods)
            {
                if (!(period is RouteStopPeriod))
                    continue;

                var stop = ProcessPeriod((RouteStopPeriod)period, sensors);
                // A stop that starts after the current day boundary closes the current group. The
                // boundary moves forward to the day of the stop, even if the stop is several days
                // later.
                if (stop.BeginDateTime > dayPlusOne)
                {
                    // An empty group is dropped here, so days with no counted stops do not appear
                    // in the middle of the collection.
                    if (currentGroupedStop.DayStops.Count > 0)
                    {
                        SetDates(currentGroupedStop, currentGroupedStop.DayStops.Last(), currentDay);
                        groupedStopsCollection.Add(currentGroupedStop);
                    }

                    // Steps one day at a time until the stop fits. Because the test is strict, a
                    // stop starting exactly at dayPlusOne stays in the current day.
                    while (stop.BeginDateTime > dayPlusOne)
                    {
                        currentDay = dayPlusOne;
                        dayPlusOne = currentDay.AddDays(1);
                    }
                    currentGroupedStop = new DayGroupedStops
                    {
                        DayBegin = stop.BeginDateTime
                    };
                }
                // A stop counts as having passengers if any direction is non-zero.
                if (stop.PassengersIn + stop.PassengersOut + stop.PassengersAll > 0)
                {
                    // Passengers that went through the vehicle at this stop are the smaller of in
                    // and out: 5 in and 3 out give 3.
                    var totalRotation = stop.PassengersIn < stop.PassengersOut ? stop.PassengersIn : stop.PassengersOut;
                    currentGroupedStop.DayStops.Add(stop);
                    currentGroupedStop.TotalPassengers += totalRotation;
                }
                // With only both-way sensors, every stop is added, so one without passengers is
                // added here.
                else if (isOnlyAllSensor(sensors))
                    currentGroupedStop.DayStops.Add(stop);
            }

            // The last group is always added, even when empty; then its Date is never set, and
            // GetBarImage handles that default date.
            int countStop = currentGroupedStop.DayStops.Count;
            if (countStop > 0)
                SetDates(currentGroupedStop, currentGroupedStop.DayStops.Last(), currentDay);
            groupedStopsCollection.Add(currentGroupedStop);

            // Day groups are attached only when at least one in or out sensor exists; with only
            // both-way sensors the report has per-sensor data alone.
            if (!isOnlyAllSensor(sensors))
                report.DayGroupedStops = groupedStopsCollection;
            foreach (var sensor in sensors)
            {
                // One entry per sensor. Its TypeSensor keeps the direction so the totals below can
                // split the sensors into in, out and both-way groups.
                var formular = new PassengerSensorFormular()
                {
                    SensorName = string.Format("{0} ({1})", sensor.Name, sensor.Description),
                    TotalPassengers = 0,
                    TypeSensor = sensor.CountSettings
                };
                foreach (var dayGroupedStop in groupedStopsCollection)
                {
                    // Every day group gets a day entry for each sensor, even when the count is
                    // zero.
                    var date = dayGroupedStop.Date;
                    var totalPassengers = 0;
                    foreach (var stops in dayGroupedStop.DayStops)
                    {
                       // Points can hold passengers both ways, so CalcDig reads only the DIG_IO
                       // inputs through the digital sensor at Din; an analog sensor's passengers
                       // are read from its input at Din.
                       totalPassengers += sensor.SensorType == PassengerSensorType.Analog
                           ? ProceedPointsForSensor(stops.Points, sensor)
                           : CalcDig(stops.Points, sensor);
                    }
                    var dayFormular = new PassengerSensorDayFormular()
                    {
                        Date = date,
                        PassengersCount = totalPassengers
                    };
                    // Converts the raw toggle count from CalcDig into passengers: 12 toggles give
                    // 3 on a both-way sensor or 6 on a one-way sensor. Analog counts are
                    // passengers already.
                    if (sensor.SensorType == PassengerSensorType.Digital && sensor.CountSettings == PassengerSensorCountSettings.All)
                        dayFormular.PassengersCount = dayFormular.PassengersCount/4;
                    else if (sensor.SensorType == PassengerSensorType.Digital)
                        dayFormular.PassengersCount = dayFormular.PassengersCount/2;
                    formular.DayFormulars.Add(dayFormular);
                    formular.TotalPassengers += dayFormular.PassengersCount;
                }
                // Entries are added in the sensors' order, and the chart colors follow that order.
                report.PassengerSensorFormulars.Add(formular);
            }

            // Computed from the per-sensor totals, not from the per-group TotalPassengers.
            report.TotalPassengers = CalulateTotalPassengers(report.PassengerSensorFormulars);
            // The control is created even when no chart is wanted; it is only drawn when
            // BuildGraph is set.
            var graph = new ZedGraphControl();

            if (options.BuildGraph)
                report.BarImage = GetBarImage(report, graph);

            return report;
        }

        /// <summary>
        /// Adds all both-way totals to the smaller of the summed in and out totals. Both-way
        /// sensors with 10 in all, in sensors with 30 and out sensors with 25 give 10 + 25 = 35.
        /// </summary>
        private int CalulateTotalPassengers(List<PassengerSensorFormular> passengerSensorFormulars)
        {
            var total = passengerSensorFormulars.Where(
                        p => p.TypeSensor == PassengerSensorCountSettings.All).Sum(
                            s => s.TotalPassengers);

            var totalIn = passengerSensorFormulars.Where(
                        p => p.TypeSensor == PassengerSensorCountSettings.In).Sum(
                            s => s.TotalPassengers);

            var totalOut = passengerSensorFormulars.Where(
                        p => p.TypeSensor == PassengerSensorCountSettings.Out).Sum(
                            s => s.TotalPassengers);

            var pastrough = totalIn < totalOut ? totalIn : totalOut;

            return total + pastrough;
        }

        /// <summary>
        /// True when no sensor counts in or out only, which includes an empty sensor list.
        /// </summary>
        private bool isOnlyAllSensor(IEnumerable<PassengerSensor> sensors)
        {
            var isIn = sensors.Any(s => s.CountSettings == PassengerSensorCountSettings.In);
            var isOut = sensors.Any(s => s.CountSettings == PassengerSensorCountSettings.Out);
            return !isIn && !isOut;
        }

        /// <summary>
        /// Turns each point into its own day group holding one zero-length stop that carries the
        /// point's counts. New objects are made after each add, so no two entries share a stop or
        /// group.
        /// </summary>
        private List<DayGroupedStops> FindStops(IEnumerable<StopPoint> points, IEnumerable<PassengerSensor> sensors)
        {
            var groupedStops = new List<DayGroupedStops>();
            var stop = new PassengersReportStop();
            var daystop = new DayGroupedStops();
            foreach (var point in points)
            {
                stop.PassengersIn = point.PassengersIn;
                stop.PassengersOut = point.PassengersOut;
                stop.PassengersAll = point.PassengersAll;
                stop.BeginDateTime = point.DateTime;
                stop.EndDateTime = point.DateTime;
                stop.Duration = TimeSpan.Zero;
                daystop.Date = point.DateTime;
                daystop.DayBegin = point.DateTime;
                daystop.DayEnd = point.DateTime;
                daystop.DayStops.Add(stop);
                groupedStops.Add(daystop);
                daystop = new DayGroupedStops();
                stop = new PassengersReportStop();
            }

            return groupedStops;
        }

        /// <summary>
        /// Copies each route point into a StopPoint and tags it with that point's counts per
        /// direction, summing all sensors of the same direction.
        /// </summary>
        private List<StopPoint> ToStopPoints(IEnumerable<RoutePoint> points, IEnumerable<PassengerSensor> sensors)
        {
            var stopPoints = new List<StopPoint>();
            foreach (var point in points)
            {
                int passengersIn = 0, passengersOut = 0, passengersAll = 0;
                var stopPoint = new StopPoint
                {
                    AnalogValues = point.AnalogValues,
                    Course = point.Course,
                    DateTime = point.DateTime,
                    DeltaStage = point.DeltaStage,
                    DIG_IO = point.DIG_IO,
                    EngineFlag = point.EngineFlag,
                    FixedDateTime = point.FixedDateTime,
                    Lat = point.Lat,
                    Lon = point.Lon,
                    IsDataFixed = point.IsDataFixed,
                    ReCoil = point.ReCoil,
                    ScreenPoint = point.ScreenPoint,
                    Speed = point.Speed,
                    STAT0 = point.STAT0,
                    STAT1 = point.STAT1,
                    Visible = point.Visible,
                };
                // Only the first two analog inputs are copied.
                stopPoint.Ain[0] = point.Ain[0];
                stopPoint.Ain[1] = point.Ain[1];
                foreach (var sensor in sensors)
                {
                    // A single point is measured through ProceedPointForSensor, so a digital
                    // sensor adds 0 here because one point has no state change.
                    var proceed = ProceedPointForSensor(point, sensor);
                    switch (sensor.CountSettings)
                    {
                        case PassengerSensorCountSettings.In:
                            passengersIn += proceed;
                            break;
                        case PassengerSensorCountSettings.Out:
                            passengersOut += proceed;
                            break;
                        case PassengerSensorCountSettings.All:
                            passengersAll += proceed;
                            break;
                    }
                }
                stopPoint.PassengersIn = passengersIn;
                stopPoint.PassengersOut = passengersOut;
                stopPoint.PassengersAll = passengersAll;
                stopPoints.Add(stopPoint);
            }

            return stopPoints;
        }

        /// <summary>
        /// Date is the report day's start, not the stop's date; DayEnd is the end of the given
        /// stop, which callers pass as the group's last stop.
        /// </summary>
        private void SetDates(DayGroupedStops stops, PassengersReportStop stop, DateTime currentDay)
        {
            stops.Date = currentDay;
            stops.DayEnd = stop.EndDateTime;
        }

        /// <summary>
        /// Builds a report stop from a stop period, with an address looked up from the period's
        /// coordinates, and fills per-direction counts by summing each sensor's result over the
        /// period's points.
        /// </summary>
        private PassengersReportStop ProcessPeriod(RouteStopPeriod period, IEnumerable<PassengerSensor> sensors)
        {
            var stop = new PassengersReportStop
            {
                BeginDateTime = period.BeginDateTime,
                Duration = period.Duration,
                EndDateTime = period.EndDateTime,
                StopAddress = ReportManager.GetPointAddress(period.Lat, period.Lon),
                Points = period.Points
            };
            var points = period.Points;
            int passengersIn = 0, passengersOut = 0, passengersAll = 0;
            foreach (PassengerSensor sensor in sensors)
            {
                var proceed = ProceedPointsForSensor(points, sensor);
                switch (sensor.CountSettings)
                {
                    case PassengerSensorCountSettings.In:
                        passengersIn += proceed;
                        break;
                    case PassengerSensorCountSettings.Out:
                        passengersOut += proceed;
                        break;
                    case PassengerSensorCountSettings.All:
                        passengersAll += proceed;
                        break;
                }
            }
            stop.PassengersIn = passengersIn;
            stop.PassengersOut = passengersOut;
            stop.PassengersAll = passengersAll;
            return stop;
        }

        /// <summary>
        /// Returns passengers for one sensor over a list of points. Analog inputs are summed
        /// directly. Digital inputs are turned into a passenger count from state changes: 7 changes
        /// become 6, giving 1 on a both-way sensor or 3 on a one-way sensor.
        /// </summary>
        private int ProceedPointsForSensor(IList<RoutePoint> period, PassengerSensor sensor)
        {
            int result = 0;
            if (sensor.SensorType == PassengerSensorType.Analog)
            {
                foreach (RoutePoint point in period)
                {
                    // Din is the analog input index here; a negative Din adds nothing.
                    result += sensor.Din < 0 ? 0 : point.Ain[sensor.Din];
                }
                return result;
            }
            // цифровой
            DigitalSensor dSensor = _terminal.Profile.DigitalSensors[sensor.Din];
            // The first point only sets the starting state, which is why the loop starts at index
            // 1; an empty list makes First throw.
            bool state = dSensor.DecodeInputState(period.First().DIG_IO);
            bool stateBefore = state;
            for (int i = 1; i < period.Count; i++)
            {
                var point = period[i];
                state = dSensor.DecodeInputState(point.DIG_IO);
                if (state != stateBefore)
                {
                    result++;
                    stateBefore = state;
                }
            }
            // An unpaired last change is dropped, so only full on/off pairs are counted.
            if (result % 2 != 0)
                result--;

            if (sensor.CountSettings == PassengerSensorCountSettings.All)
                return result / 4;

            return result / 2;
        }

        /// <summary>
        /// Wraps one point in a list so it follows the same rules as a whole period.
        /// </summary>
        private int ProceedPointForSensor(RoutePoint point, PassengerSensor sensor)
        {
            var points = new List<RoutePoint> {point};
            return ProceedPointsForSensor(points, sensor);
        }

        /// <summary>
        /// Returns passengers for one sensor: digital sensors go to CalcPassengersDig, and analog
        /// sensors sum Ain[0] when Din is 0 and Ain[1] otherwise.
        /// </summary>
        private int CalcPassengersCount(IEnumerable<RoutePoint> points, PassengerSensor sensor)
        {
            if (sensor.SensorType == PassengerSensorType.Digital)
                return CalcPassengersDig(points, sensor);
            int result = 0;
            foreach (RoutePoint point in points)
            {
                // On cancellation the partial sum so far is returned.
                if (CancellationPending) return result;
                result += sensor.Din == 0 ? point.Ain[0] : point.Ain[1];
            }
            return result;
        }

        /// <summary>
        /// Counts decoded state changes over the points and divides by 4 for a both-way sensor and
        /// by 2 otherwise, without dropping an odd last change.
        /// </summary>
        private int CalcPassengersDig(IEnumerable<RoutePoint> points, PassengerSensor sensor)
        {
            DigitalSensor dSensor = _terminal.Profile.DigitalSensors[sensor.Din];
            bool state = dSensor.DecodeInputState(points.First().DIG_IO);
            bool stateBefore = state;
            int result = 0;
            // The loop starts again at the first point, whose state equals the starting state, so
            // that point never adds a change.
            foreach (RoutePoint point in points)
            {
                if (CancellationPending) return result;
                state = dSensor.DecodeInputState(point.DIG_IO);
                if (state != stateBefore)
                {
                    result++;
                    stateBefore = state;
                }
            }
            if (sensor.CountSettings == PassengerSensorCountSettings.All)
                return result / 4;

            return result / 2;
        }

        /// <summary>
        /// Returns the raw, even number of state changes for a digital sensor. MakeReport converts
        /// it to passengers, so the division is not done twice.
        /// </summary>
        private int CalcDig(IEnumerable<RoutePoint> points, PassengerSensor sensor)
        {
            DigitalSensor dSensor = _terminal.Profile.DigitalSensors[sensor.Din];
            bool state = dSensor.DecodeInputState(points.First().DIG_IO);
            bool stateBefore = state;
            int result = 0;
            foreach (RoutePoint point in points)
            {
                // A cancelled run returns the changes counted so far, and that count can be odd.
                if (CancellationPending) return result;
                state = dSensor.DecodeInputState(point.DIG_IO);
                if (state != stateBefore)
                {
                    result++;
                    stateBefore = state;
                }
            }
            if (result % 2 != 0)
                result--;
            return result;
        }
        /// <summary>
        /// Draws a 700 by 300 bar chart with one bar series per sensor and a total series, one text
        /// label per day, and returns it as an image.
        /// </summary>
        private Image GetBarImage(PassengersFlowReportObject reportObject, ZedGraphControl graph)
        {
            graph.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular, GraphicsUnit.Pixel);
            graph.IsAntiAlias = true;
            GraphPane pane = graph.GraphPane;
            pane.IsFontsScaled = false;
            pane.CurveList.Clear();
            graph.BorderStyle = BorderStyle.FixedSingle;
            pane.XAxis.Scale.FontSpec.Size = 10;
            pane.XAxis.Scale.FontSpec.IsAntiAlias = true;
            pane.XAxis.Scale.FontSpec.Family = FontFamily.GenericSansSerif.ToString();

            pane.YAxis.Scale.FontSpec.Size = 10;
            pane.YAxis.Scale.FontSpec.IsAntiAlias = true;
            pane.YAxis.Scale.FontSpec.Family = FontFamily.GenericSansSerif.ToString();

            pane.Title.Text = string.Format("Объект {0}", reportObject.ObjectName);

            pane.YAxis.Title.Text = "Количество пассажиров";
            pane.XAxis.Title.Text = "Время";
            pane.IsFontsScaled = false;
            ((MinorGrid)pane.XAxis.MajorGrid).IsVisible = true;
            ((MinorGrid)pane.YAxis.MajorGrid).IsVisible = true;
            // Diagonal gradient background for the plot area.
            pane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45f);
            // Recomputes the axes after the style changes and before the size and data are set;
            // the data is scaled again at the end.
            graph.AxisChange();

            graph.Size = new Size(700, 300);
            pane.XAxis.Type = AxisType.Text;
            var labels = new List<string>();
            var sensorsValues = new Dictionary<PassengerSensorFormular, List<double>>();
            var valuesAll = new List<double>();
            foreach (var sensor in reportObject.PassengerSensorFormulars)
            {
                sensorsValues.Add(sensor, new List<double>());
            }
            // The first day entry has a default Date when its group was empty, so the chart then
            // starts on the begin date.
            var date = reportObject.PassengerSensorFormulars[0].DayFormulars[0].Date == default(DateTime)
                ? reportObject.BeginDateTime.Date
                : reportObject.PassengerSensorFormulars[0].DayFormulars[0].Date;
            // One label and one value per series for each calendar day up to EndDateTime, matched
            // to day entries by date only.
            for (var i = date; i < reportObject.EndDateTime; i = i.AddDays(1))
            {
                labels.Add(i.Date.ToString("dd.MM.yy"));

                var totalIn = 0;
                var totalOut = 0;
                var totalAll = 0;
                var totalRotation = 0;
                foreach (var sensor in reportObject.PassengerSensorFormulars)
                {
                    var time = i;
                    var value = sensor.DayFormulars.Find(o => o.Date.Date == time.Date);
                    if (value != null)
                    {
                        sensorsValues[sensor].Add(value.PassengersCount);
                        if (sensor.TypeSensor == PassengerSensorCountSettings.All)
                            totalAll += value.PassengersCount;
                        else if (sensor.TypeSensor == PassengerSensorCountSettings.In)
                            totalIn += value.PassengersCount;
                        else if (sensor.TypeSensor == PassengerSensorCountSettings.Out)
                            totalOut += value.PassengersCount;
                    }
                    else
                    {
                        // A day with no entry for a sensor is drawn as zero, so every series has
                        // one value per label.
                        sensorsValues[sensor].Add(0);
                    }
                }

                // The total bar uses the same rule as CalulateTotalPassengers, applied per day:
                // both-way plus the smaller of in and out.
                totalRotation = totalIn < totalOut ? totalIn : totalOut;
                valuesAll.Add(totalAll + totalRotation);
            }
            pane.XAxis.MajorTic.IsBetweenLabels = true;
            pane.XAxis.Scale.TextLabels = labels.ToArray();



            var colors = new List<Color>
                {
                    Color.Red,
                    Color.Green,
                    Color.Blue,
                    Color.Yellow,
                    Color.RoyalBlue,
                    Color.GreenYellow,
                    Color.YellowGreen,
                    Color.BlueViolet,
                    Color.Coral
                };
            // Colors are assigned by sensor position, in the order of the sensor entries.
            var j = 0;
            foreach (var sensor in reportObject.PassengerSensorFormulars)
            {
                BarItem curve = pane.AddBar(sensor.SensorName, null, sensorsValues[sensor].ToArray(), colors[j]);
                curve.Bar.Fill = new Fill(colors[j], Color.White, colors[j]);
                j++;
            }
            BarItem curveAll = pane.AddBar("Всего", null, valuesAll.ToArray(), Color.BlueViolet);
            curveAll.Bar.Fill = new Fill(Color.BlueViolet, Color.White, Color.BlueViolet);
            // Writes each bar's value above it with one decimal.
            BarItem.CreateBarLabels(pane, false, "f1");


            pane.Fill = new Fill(Color.FromArgb(250, 250, 255));

            graph.AxisChange();
            // Resets zoom and pan to the scale computed by AxisChange before rendering.
            graph.RestoreScale(graph.GraphPane);
            return graph.GetImage();
        }

        /// <summary>
        /// Route point that also carries per-direction passenger counts, filled by ToStopPoints.
        /// </summary>
        private class StopPoint : RoutePoint
        {
            public int PassengersIn { get; set; }
            public int PassengersOut { get; set; }
            public int PassengersAll { get; set; }
        }
    }
}
