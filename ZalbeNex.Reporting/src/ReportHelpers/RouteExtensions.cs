/*
 * Extension helpers that derive report figures for a route. They split route points into shift
 * intervals, measure fuel use from a level sensor or a flow sensor, estimate fuel use from vehicle
 * norms together with motor, idle and work times, and count power-state switches.
 * CalcFuelSpent(Route) is the entry point for measured fuel: it picks the sensors and calls the
 * matching overload. The flow-sensor overloads first compute analog values on every point, then
 * sum one input and divide by its calibration coefficient. The void methods write their results
 * onto the Route rather than returning them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Routes.Validation;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public static class RouteExtensions
    {
        /// <summary>
        /// Steps day by day through the sorted shifts and builds one interval per shift, starting
        /// from midnight of the first point's date, until an interval ends at or after the last
        /// point. Points are expected in time order, since the first and last define the range.
        /// Example: shifts 08:00–20:00 and 20:00–08:00, with points on day D from 10:00 to 23:00,
        /// give [D 08:00, D 20:00) and [D 20:00, D+1 08:00).
        /// </summary>
        public static Dictionary<TimeInterval, List<RoutePoint>> SplitRouteByShifts(this List<RoutePoint> points, List<Shift> shifts)
        {
            Dictionary<TimeInterval, List<RoutePoint>> result = new Dictionary<TimeInterval, List<RoutePoint>>();
            // Sorts the caller's list in place, using Shift's own ordering, so that wrapping to
            // the first shift moves forward in time.
            shifts.Sort();

            DateTime dayStart = points.First().DateTime.Date;
            DateTime periodStart = dayStart;
            DateTime periodEnd = dayStart;

            int currentShift = 0;

            DateTime lastPointDateTime = points.Last().DateTime;
            // The test uses the end of the interval just built. If the last point lies exactly at
            // midnight of the first day, no interval is produced.
            while (periodEnd < lastPointDateTime)
            {
                Shift shift = shifts[currentShift];
                
                periodStart = dayStart.Add(shift.Begin);
                periodEnd = dayStart.Add(shift.End);

                // An overnight shift (End before Begin) finishes on the next day.
                if (shift.End < shift.Begin)
                    periodEnd = periodEnd.AddDays(1);

                TimeInterval interval = new TimeInterval {Begin = periodStart, End = periodEnd};
                // Intervals are half-open, so a point exactly on a shift boundary goes to the
                // later shift. Two shifts that produce the same interval make Add throw.
                result.Add(interval, points.Where(p => p.DateTime < periodEnd && p.DateTime >= periodStart).ToList());

                currentShift++;

                // After the last shift, the loop wraps to the first one and moves on to the next
                // day.
                if (currentShift >= shifts.Count)
                {
                    currentShift = 0;
                    dayStart = dayStart.AddDays(1);
                }
                    
            }
            return result;
        }

        /// <summary>
        /// Расчет расхода топлива для маршрута
        /// </summary>
        public static void CalcFuelSpent(this Route route)
        {
            SensorCollection sensors = route.Terminal.Profile.Sensors;
            // Only the first fuel level sensor not marked additional is used.
            FuelSensor fuelSensor = sensors.GetSensors<FuelSensor>().Where(s => !s.IsAdditional).FirstOrDefault();

            route.FuelSpent = null != fuelSensor ? route.CalcFuelSpent(fuelSensor) : 0.0;

            // Only day routes also get a value from the flow sensor.
            var dayRoute = route as DayRoute;
            if (null == dayRoute)
                return;

            var fuelCalcSensor = sensors.GetSensor<FuelCalculationSesnor>();
            dayRoute.FuelCalcSpent = null != fuelCalcSensor ? route.CalcFuelSpent(fuelCalcSensor) : 0.0;
        }

        /// <summary>
        /// Расчет расхода топлива по датчику уровня топлива
        /// </summary>
        public static double CalcFuelSpent(this Route route, FuelSensor sensor)
        {
            if (null == sensor)
                return 0.0;

            ReportFuelSensorOptions options = sensor.Options;

            // Builds a fuel control over the route's time span, using the sensor's options and the
            // terminal's vehicle.
            var control = new FuelControl(route.BeginDateTime, route.EndDateTime, options, route.Terminal.Vehicle, false, 0, 540);

            try
            {
                // Process has to run before FuelResults can be read.
                control.Process(false, false, false, null);

                FuelReportResults results = control.FuelResults();

                return results.FuelSpent;
            }
            catch
            {
                // Any failure during processing gives zero consumption instead of aborting the
                // caller.
                return 0.0;
            }
        }

        /// <summary>
        /// Расчет расхода топлива по датчику расхода
        /// </summary>
        public static double CalcFuelSpent(this Route route, FuelCalculationSesnor sensor)
        {
            if (null == sensor)
                return 0.0;

            List<RoutePoint> points = route.AllPoints;

            SensorCollection sensors = route.Terminal.Profile.Sensors;

            MotorSensor motorSensor = sensors.GetSensor<MotorSensor>();
            // Motor state is only considered when the motor sensor works in digital mode.
            bool considerMotorWorkMode = null != motorSensor && motorSensor.WorkMode == MotorSensorWorkMode.DigitalSensor;

            List<FuelReportPoint> fuelReportPoints = points.ToFuelPoints(route.Terminal, considerMotorWorkMode, 0);

            double fuelSpent = fuelReportPoints.Sum(o => o.InputValue);

            // The summed input is scaled by the sensor coefficient. For example, inputs summing to
            // 1500 with K = 100 give 15.
            return fuelSpent / sensor.K;
        }

        /// <summary>
        /// Расчет расхода топлива по датчику расхода
        /// </summary>
        public static double CalcFuelSpent(FuelCalculationSesnor fuelCalcSensor, IEnumerable<RoutePoint> points, DeviceProfile profile)
        {
            AnalogSensorCollection analogSensors = profile.AnalogSensors;

            double fuelSpent = 0;

            foreach (RoutePoint point in points)
            {
                // Analog values must be computed on each point before AnalogValues can be indexed
                // below.
                point.CalculateAnalogValues(analogSensors);
            }

            {
                List<double> values = points.Select(o => o.AnalogValues[fuelCalcSensor.DIN0]).ToList();

                // A zero coefficient leaves the result at 0.
                if (fuelCalcSensor.K != 0)
                    fuelSpent = values.Sum() / fuelCalcSensor.K;
            }
            
            return fuelSpent;
        }

        /// <summary>
        /// When the sensor lists analog inputs, each enabled input contributes its summed value
        /// divided by its own coefficient, negated if inverted. With no inputs listed, the method
        /// falls back to DIN0 and K, as the method above does.
        /// </summary>
        public static double CalculateFuelSpent(this FuelCalculationSesnor fuelCalcSensor, IEnumerable<RoutePoint> points, DeviceProfile profile)
        {
            AnalogSensorCollection analogSensors = profile.AnalogSensors;

            double fuelSpent = 0;

            foreach (RoutePoint point in points)
                point.CalculateAnalogValues(analogSensors);

            {
                if (fuelCalcSensor.AinCollection.Count > 0)
                {
                    for (int i = 0; i < fuelCalcSensor.AinCollection.Count; i++)
                    {
                        // This check runs before the Enable test, so even a disabled input with a
                        // zero or negative coefficient aborts the report.
                        if (fuelCalcSensor.AinCollection[i].K <= 0.0)
                        {
                            throw new Exception("Невозможно построить отчет – нулевой коэффициент калибровки");
                        }
                        if (!fuelCalcSensor.AinCollection[i].Enable)
                        {
                            continue;
                        }
                        int inputNumber = fuelCalcSensor.AinCollection[i].AIN;
                        List<double> values = points.Select(o => o.AnalogValues[inputNumber]).ToList();
                        // Example: values summing to 300 with K = 10 give 30, or −30 for an
                        // inverted input.
                        double spent = fuelCalcSensor.AinCollection[i].K > 0.0 ? values.Sum() / fuelCalcSensor.AinCollection[i].K : 0.0;
                        if (fuelCalcSensor.AinCollection[i].Invert)
                        {
                            spent = -spent;
                        }
                        fuelSpent += spent;
                    }
                }
                else
                {
                    List<double> values = points.Select(o => o.AnalogValues[fuelCalcSensor.DIN0]).ToList();
                    fuelSpent = fuelCalcSensor.K != 0 ? values.Sum() / fuelCalcSensor.K : 0;
                }
               
            }

            return fuelSpent;
        }

        #region CalcEstimatedFuelSpent

        /// <summary>
        /// Расчет расхода топлива по нормам
        /// </summary>
        public static void CalcEstimatedFuelSpent(this Route route, IReportManager reportManager)
        {
            Vehicle vehicle = route.Terminal.Vehicle;

            // Movement, idle, work and additional-equipment norms come from the vehicle and the
            // report configuration.
            var norms = new FuelSpentNorms(vehicle, reportManager.Config);

            MotorSensor motorSensor = route.Terminal.Profile.Sensors.GetSensor<MotorSensor>();

            bool useMotorSensor = null != motorSensor;

            List<SpecialRoutePeriod> specialPeriods = PeriodsExtensions.ProcessPeriods(route.Periods, route.Terminal, motorSensor,
                                                               TimeSpan.FromMinutes(0), reportManager);


            // Null periods are dropped so that the statistics are built only from real periods.
            specialPeriods.RemoveAll(p => p == null);
            SpecialEquipmentReportStats periodsStats = SpecialEquipmentStatsBuilder.CalculateStats(specialPeriods);

            TimeSpan activeTime = periodsStats.WorkHours;
            route.ActiveTime = periodsStats.WorkHours;
            route.MotorIdleTime = periodsStats.IdleHours;
            route.MotorWorkTime = periodsStats.MotoHours;
            // Idle time as a percentage of motor hours: 1 h idle out of 4 h gives 25. With no
            // motor hours the result is 0.
            route.MotorIdleTimePers = periodsStats.MotoHours.Ticks > 0 ? ((double) periodsStats.IdleHours.Ticks/periodsStats.MotoHours.Ticks)*100 : 0;

            // расчет длительности работы дополнительного оборудования
            AdditionalFuelSensor additionalFuelSensor = route.Terminal.Profile.Sensors.GetSensor<AdditionalFuelSensor>();
            // GPS-validated points are used only to time the additional equipment.
            var filter = ValidatorFactory.CreateGpsValidator(route.Terminal.Vehicle.Params.FilterOptions.ValidSatelliteCount,
                                                             route.Terminal.Vehicle.Params.FilterOptions.IsFilterFixPoint);

            List<RoutePoint> points = filter.ValidateTrack(route.AllPoints);

            // Without an additional fuel sensor, the equipment time counts as zero.
            TimeSpan addFuelOnTime = additionalFuelSensor != null
                ? additionalFuelSensor.FilterRoute(route.Terminal.Profile.DigitalSensors, points)
                : TimeSpan.Zero;

            // Расчет потраченного топлива
            route.FuelSpent = (route.Distance*norms.MoveNorm)/100
                              + route.MotorIdleTime.TotalHours*norms.IdleNorm
                              + activeTime.TotalHours*norms.WorkNorm + addFuelOnTime.TotalHours*norms.AddUsage;
            // Example: 200 km at 10 l/100 km gives 20, plus 2 h idle at 1.5 l/h gives 3, for a
            // total of 23.0. The result is rounded to one decimal.
            route.FuelSpent = Math.Round(route.FuelSpent, 1);


            // Нормы, по которым рассчитывается расход. Выводим в отчет.
            string workNormLabel;

            {
                var idleNormLabel = string.Format(" + {0:#0.0' л/час хх'}", norms.IdleNorm);
                // The work norm is shown only when a motor sensor exists and its work mode type
                // can be determined.
                workNormLabel = useMotorSensor && motorSensor.WorkModeType != MotorSensorWorkMode.NoDetermine
                                    ? string.Format(" + {0:#0.0' л/час под нагр.'}", norms.WorkNorm)
                                    : null;
                // The movement norm always appears. Idle and work parts appear only with a motor
                // sensor, and the additional-equipment part only with that sensor. Null arguments
                // format as empty text.
                route.FuelSpentLabel = string.Format("({0}{1}{2})", 
                    string.Format("{0:#0.0' л/100 км'}", norms.MoveNorm),
                     useMotorSensor ? idleNormLabel + workNormLabel : null,
                    additionalFuelSensor != null ? string.Format(" + {0:#0.0' л/раб. Д.О.'}", norms.AddUsage) : null
                    );
            }
            
        }

        #endregion

        #region расчет количества переключений

        /// <summary>
        /// Counts changes of PowerState between consecutive points and halves the count, so two
        /// changes make one switch. For example, states A, B, A, B give 3 changes and a result of
        /// 1.
        /// </summary>
        public static int CalcReservePowerTurnsCount(this Route route)
        {
            RoutePoint lastPoint = null;
            int turns = 0;

            // The first point is the baseline, so it never counts as a change by itself.
            if (route.AllPoints.Count > 0)
                lastPoint = route.AllPoints[0];

            foreach (RoutePoint p in route.AllPoints)
            {
                if (p.PowerState != lastPoint.PowerState)
                {
                    lastPoint = p;
                    turns++;
                }
            }

            return turns / 2;
        }

        #endregion
    }

    /// <summary>
    /// Used as a dictionary key. The default struct equality compares both Begin and End.
    /// </summary>
    public struct TimeInterval
    {
        public DateTime Begin { get; set; }
        public DateTime End { get; set; }
    }
}
