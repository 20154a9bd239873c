/*
 * Builds the fuel-consumption report. For each selected vehicle it loads the track for the
 * requested period, splits it by days into Move, StopIdle, ActiveWork, Stop and Tral periods, and
 * measures the litres spent by each fuel calculation sensor, both overall and per period type.
 * Planned spend from the vehicle's norms is set beside the measured figures. MakeReport drives the
 * flow: it calls CalculateDrt for each sensor and day, CalculateTralStage for each day, and
 * CalculateTotalData to roll the days into a per-vehicle total. A single ZedGraph control is
 * shared by every chart helper, which clears and refills its master pane for each image, so images
 * are rendered strictly one after another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reporting.ReportHelpers;
using ZedGraph;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Отчет Расход топлива
    /// </summary>

    public class FuelSpentReportBuilder : ReportBaseBuilder
    {
        #region Constructors

        /// <summary>
        /// Name and Description come from localized resources, while ReportName is the fixed key
        /// "FuelSpent".
        /// </summary>
        public FuelSpentReportBuilder()
        {
            Name = Resources.FuelSpentReportBuilder_Name;
            Description = Resources.FuelSpentReportBuilder_Description;
            ReportName = "FuelSpent";
        }

        #endregion Constructors

        #region Private methods

        /// <summary>
        /// Produces one VehicleReportObj and one TotalStatistic for each vehicle that has fuel
        /// sensors and track data. Vehicles lacking either are only listed in VehiclesNoData.
        /// Returns null as soon as cancellation is seen, so no partial result is ever handed back.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportOptions) //Создание отчета Расход топлива
        {
            // The options must be FuelSpentReportParams; any other type makes this cast throw
            // InvalidCastException.
            var fuelSpentOptions = (FuelSpentReportParams) reportOptions;
            var result = new FuelSpentReportObject
            {
                Name = Name,
                BeginDateTime = fuelSpentOptions.BeginDateTime,
                EndDateTime = fuelSpentOptions.EndDateTime,
                IsShowTotalData = fuelSpentOptions.IsShowTotalData,
                IsShowDailyData = fuelSpentOptions.IsShowDailyData,
                BuildGraphs = fuelSpentOptions.BuildGraphs,
                TabText = string.Format(Resources.FuelSpentReportBuilder_Grouped, Name.ToLower()),
            };

            var reportVehicles = new List<VehicleReportObj>();
            var totalsInfo = new List<TotalStatistic>();

            // This one control is reused for every day and total image of every vehicle. Each
            // image helper clears its panes before drawing, so no curves leak from one image into
            // the next.
            var graph = new ZedGraphControl();
            var vehiclesNoData = new List<VehicleNoData>();

            // Each vehicle is worth an equal share of 100 percent. With 4 vehicles the step is 25,
            // and the vehicle at index 2 reports 50.
            var progressStep = 100f / fuelSpentOptions.Vehicles.Count;

            for (var i = 0; i < fuelSpentOptions.Vehicles.Count; i++)
            {
                var currentProgress = i * progressStep;
                if (base.CancellationPending)
                {
                    return null;
                }
                var vehicle = fuelSpentOptions.Vehicles[i];
                var vhcinfo = new VehicleReportObj {GosNumber = vehicle.GosNumber};

                // Every FuelCalculationSesnor in the profile becomes one DRT slot below, and each
                // slot is numbered by its position in this list.
                var fuelSensor = vehicle.Terminal.Profile.Sensors.GetSensors<FuelCalculationSesnor>();
                // The "MotorSensor" lookup may give null. The code below treats a null sensor and
                // a NoDetermine work mode the same way.
                var motorSensor = (MotorSensor) vehicle.Terminal.Profile.Sensors["MotorSensor"];
                // The same test is repeated in CalculateDrt to choose between the move-only split
                // and the full split by period type.
                vhcinfo.IsMotoSensor = motorSensor != null && motorSensor.WorkMode != MotorSensorWorkMode.NoDetermine;
                // A vehicle skipped here contributes no totals and no progress update. It appears
                // only in the no-data list.
                if (fuelSensor.Count == 0)
                {
                    vehiclesNoData.Add(new VehicleNoData()
                    {
                        Info = "У объекта: " + vehicle.GosNumber + " не задан датчик расхода топлива"
                    });
                    continue;
                }

                var allPoints = this.LoadDataTrack(vehicle.Terminal, fuelSpentOptions.BeginDateTime, fuelSpentOptions.EndDateTime);

                if (allPoints.Count == 0)
                {
                    vehiclesNoData.Add(new VehicleNoData()
                    {
                        Info = "У объекта: " + vehicle.GosNumber + " нет данных за текущий период"
                    });
                    continue;
                }
                // The route is filtered by day with the vehicle's own filter options, named, and
                // split into periods by day. All of this happens before ProcessPeriods reads
                // currentRoute.Periods.
                var currentRoute = new Route(vehicle.Terminal, fuelSpentOptions.BeginDateTime, fuelSpentOptions.EndDateTime, allPoints);
                var filterParams = vehicle.Params.FilterOptions;
                currentRoute.ProcessDataByDays(filterParams);
                currentRoute.ObjectName = vehicle.GosNumber;
                RouteDataProcessor.RoutePeriodsByDays(currentRoute);
                if (CancellationPending)
                {
                    return null;
                }
                // Turns the raw periods into typed special periods using the motor sensor, with a
                // zero TimeSpan passed as the threshold. CalcStage then fills in their distances.
                var specialPeriods = currentRoute.Periods.ProcessPeriods(vehicle.Terminal, motorSensor, TimeSpan.Zero, this.ReportManager);
                specialPeriods.CalcStage();
                var daysInfo = new List<DayInfo>();
                // Periods are grouped by the date on which they begin, so a period that crosses
                // midnight counts entirely toward its starting day. GroupBy keeps source order, so
                // First() and Last() in a group are the day's earliest and latest periods.
                foreach (var dayPeriod in specialPeriods.GroupBy(p => p.BeginDateTime.Date))
                {
                    if (CancellationPending)
                    {
                        return null;
                    }

                    // The vehicle type code is read only when the motor sensor is usable;
                    // otherwise it is 0.
                    var vehicleTypeCode = vhcinfo.IsMotoSensor ? (int)motorSensor.EngineData.VehicleType : 0;
                    var dayInfo = new DayInfo
                    {
                        Date = dayPeriod.Key,
                        TeriminalId = vehicle.Terminal.Id,
                        VehicleTypeCode = vehicleTypeCode
                };
                // Both bounds compare against the same date, so this keeps exactly the points
                // whose calendar date is the group key.
                var pointsFroRoute = currentRoute.AllPoints.Where(p => p.DateTime.Date >= dayPeriod.Key && p.DateTime.Date <= dayPeriod.Key).ToList();
                // This is a deferred query. It is re-run by CalculateStats and again by each
                // ToList in the sensor loop, and every run yields the periods that lie within the
                // day's first begin and last end.
                var periodsForCalc = specialPeriods.Where(d => d.BeginDateTime >= dayPeriod.First().BeginDateTime && d.EndDateTime <= dayPeriod.Last().EndDateTime);
                var specialStatsForDay = SpecialEquipmentStatsBuilder.CalculateStats(periodsForCalc);


                var tralstage = CalculateTralStage(dayPeriod.ToList());

                dayInfo.Stage = specialStatsForDay.Stage;
                dayInfo.ActiveWork = specialStatsForDay.WorkHours;
                dayInfo.IdleTime = specialStatsForDay.IdleHours;
                dayInfo.TralStage = tralstage;

                // Each sensor index k selects a DrtInfo slot in the day through the indexer.
                // CalculateTotalData sums only the eight slots Drt1 to Drt8.
                for (var k = 0; k < fuelSensor.Count; k++)
                {
                    var drt = dayInfo[k];
                    drt.Date = dayPeriod.Key;
                    drt.Exist = true;
                    drt.Name = "ДРТ " + (k + 1);

                    drt.IsCalulateDensity = fuelSensor[k].IsCalulateDensity;
                    // Fills the slot's actual litres and its per-type litres and rates from the
                    // day's periods and points.
                    this.CalculateDrt(fuelSensor[k],periodsForCalc.ToList(), vehicle, drt, pointsFroRoute);

                    // Kilograms are always computed as litres times the sensor density, for
                    // example 100 L at 0.84 gives 84.0 kg. The displayed text shows "-" unless
                    // density calculation is enabled for the sensor.
                    drt.FactSpentKg = Math.Round((drt.FactSpentL * fuelSensor[k].Density), 1);
                    drt.FactSpentKlg = drt.IsCalulateDensity ? drt.FactSpentKg.ToString() : "-";

                    if (fuelSpentOptions.BuildGraphs)
                    {
                        // One fuel chart is drawn per sensor per day from that day's points only.
                        var allDRTPoints = pointsFroRoute.DetermineFuelSpentInPoints2(fuelSensor[k]);
                        dayInfo.Imags.Add(new MasterImage
                        {
                            Image = GetGraphFuelImage(allDRTPoints, graph, drt.Name),
                            Date = dayPeriod.Key,
                            TeriminalId = vehicle.Terminal.Id,
                        });
                    }
                }

                // Without graphs, a single image entry with a null Image is still added, so Imags
                // always carries the day's date and terminal id.
                if (!fuelSpentOptions.BuildGraphs)
                {
                    dayInfo.Imags.Add(new MasterImage
                    {
                        Image = null,
                        Date = dayPeriod.Key,
                        TeriminalId = vehicle.Terminal.Id
                    });
                }
                //плановый расход
                var consuptionNorms = new FuelSpentNorms(vehicle, this.ReportManager.Config);
                // A throw-away route holding only this day's points, so that
                // CalcEstimatedFuelSpent writes the planned litres for this one day into its
                // FuelSpent.
                var tempRoute = new Route(vehicle.Terminal, pointsFroRoute.First().DateTime, pointsFroRoute.Last().DateTime, pointsFroRoute);
                tempRoute.ProcessDataByDays(filterParams);

                tempRoute.CalcEstimatedFuelSpent(this.ReportManager);
                dayInfo.EstimatedSpentL = tempRoute.FuelSpent;
                dayInfo.EstimatedIdleSpent = consuptionNorms.IdleNorm;
                // Planned idle litres are the norm in litres per hour times the idle hours, for
                // example 2.0 × 1.5 h gives 3.0 L.
                dayInfo.EstimatedIdleSpentL = Math.Round((consuptionNorms.IdleNorm * dayInfo.IdleTime.TotalHours), 1);

                dayInfo.EstimatedMoveSpent = consuptionNorms.MoveNorm;
                // Planned move litres use a norm per 100 km: a Stage of 150 km at a norm of 20
                // gives 150 × 20 / 100 = 30.0 L.
                dayInfo.EstimatedMoveSpentL = Math.Round((dayInfo.Stage * consuptionNorms.MoveNorm) / 100, 1);

                dayInfo.EstimatedActiveSpent = consuptionNorms.WorkNorm;
                // Planned active-work litres are the work norm per hour times the active hours,
                // rounded to one decimal place.
                dayInfo.EstimatedActiveSpentL = Math.Round(consuptionNorms.WorkNorm * dayInfo.ActiveWork.TotalHours, 1);

                // The norms are also kept as text for display. CalculateTotalData copies these
                // strings from each day in turn, overwriting the previous values.
                dayInfo.IdleNorm = consuptionNorms.IdleNorm.ToString();
                dayInfo.WorkNorm = consuptionNorms.WorkNorm.ToString();
                dayInfo.MoveNorm = consuptionNorms.MoveNorm.ToString();
                dayInfo.EstimatedSpentKg = "-";

                if (fuelSpentOptions.BuildGraphs)
                {
                    // A dayInfo paired with a null total tells the helper to store the engine and
                    // speed images on the day.
                    GetGraphEngineAndSpeedImage(motorSensor, pointsFroRoute, vehicle, graph, dayInfo, null);
                }
                daysInfo.Add(dayInfo);
            }

            // This runs once per vehicle, after all of its days, and sums the day records into the
            // vehicle total.
            var vehicleTotal = CalculateTotalData(daysInfo);
            totalsInfo.Add(vehicleTotal);
            vehicleTotal.TeriminalId = vehicle.Terminal.Id;
            vehicleTotal.GosNumber = vehicle.GosNumber;
            vehicleTotal.VehicleTypeCode = vhcinfo.IsMotoSensor ? (int)motorSensor.EngineData.VehicleType : 0;
            if (fuelSpentOptions.BuildGraphs)
            {
                for (var k = 0; k < fuelSensor.Count; k++)
                {
                    var master = new MasterImage {TeriminalId = vehicle.Terminal.Id};
                    var drt = vehicleTotal[k];
                    // The total fuel charts use every point of the whole period route, not the day
                    // subsets.
                    var allDRTPoints = currentRoute.AllPoints.DetermineFuelSpentInPoints2(fuelSensor[k]);
                    master.Image = GetGraphFuelImage(allDRTPoints, graph, drt.Name);
                    vehicleTotal.Imags.Add(master);
                }
            }

            if (fuelSpentOptions.BuildGraphs)
            {
                // A null dayInfo routes the engine and speed images onto vehicleTotal.
                GetGraphEngineAndSpeedImage(motorSensor, currentRoute.AllPoints, vehicle, graph, null, vehicleTotal);
            }

            // The summary row holds text versions of the times and exposes the same sensor slots,
            // reached through its indexer.
            var totalAllStat = new TotalAllStatistic()
            {
                GosNumber = vehicle.GosNumber,
                Stage = vehicleTotal.Stage,
                IdleTime = vehicleTotal.IdleTime.ToString(),
                ActiveWork = vehicleTotal.ActiveWork.ToString(),
                VehicleTypeCode = vehicleTotal.VehicleTypeCode,
                IsMotoSensor = vhcinfo.IsMotoSensor,
            };

            for (var k = 0; k < fuelSensor.Count; k++)
            {
                var st = totalAllStat[k];
                var drt = vehicleTotal[k];
                st.Exist = true;
                // Total litres are rounded to one decimal place. Kilograms reuse the total's text,
                // which is already "-" when density is not shown.
                st.FactSpentL = Math.Round(drt.FactSpentL, 1).ToString();
                st.FactSpentKg = drt.FactSpentKlg;
            }

            vhcinfo.DaysInfo = daysInfo;
            vhcinfo.TotalsAllInfo = totalAllStat;
            vhcinfo.TeriminalId = vehicle.Terminal.Id;
            vhcinfo.BeginDateTime = fuelSpentOptions.BeginDateTime;
            vhcinfo.EndDateTime = fuelSpentOptions.EndDateTime;
            reportVehicles.Add(vhcinfo);
            // Progress is reported after the vehicle is finished, but with the value for its start
            // (i × step). Vehicles skipped earlier report nothing.
            this.UpdateProgress(currentProgress, Resources.Reports_DataProcess);
        }
            // VehiclesNoData is assigned only when at least one vehicle was skipped; otherwise it
            // keeps its default value.
            if (vehiclesNoData.Count > 0)
        {
            result.VehiclesNoData = vehiclesNoData;
        }

            result.VehicleReportObjects = reportVehicles;
            result.TotalsInfo = totalsInfo;
            return result;
        }

        private TotalStatistic CalculateTotalData(List<DayInfo> daysInfo)
        {
            // Distances, durations and planned litres are summed over the days. Norm values and
            // DRT names are copied, so the last day's values remain. An empty list yields zeros,
            // and the guarded rates below then stay 0.
            var result = new TotalStatistic();
            foreach (var day in daysInfo)
            {
                result.Stage += day.Stage;
                result.TralStage += day.TralStage;

                result.IdleTime += day.IdleTime;
                result.ActiveWork += day.ActiveWork;

                result.EstimatedSpentL += day.EstimatedSpentL;
                result.EstimatedMoveSpent = day.EstimatedMoveSpent;
                result.EstimatedMoveSpentL += day.EstimatedMoveSpentL;
                result.EstimatedIdleSpent = day.EstimatedIdleSpent;
                result.EstimatedIdleSpentL += day.EstimatedIdleSpentL;
                result.EstimatedActiveSpent = day.EstimatedActiveSpent;
                result.EstimatedActiveSpentL += day.EstimatedActiveSpentL;
                result.MoveNorm = day.MoveNorm;
                result.WorkNorm = day.WorkNorm;
                result.IdleNorm = day.IdleNorm;
                result.EstimatedSpentKg = "-";

                // The DrtInfo + operator combines the running total with the day. Exist and Name
                // come from the last day, and the kg text is rebuilt from the running kilogram
                // total using that day's density flag.
                result.Drt1 = result.Drt1 + day.Drt1;
                result.Drt1.Exist = day.Drt1.Exist;
                result.Drt1.Name = day.Drt1.Name;
                result.Drt1.FactSpentKlg = day.Drt1.IsCalulateDensity ? result.Drt1.FactSpentKg.ToString() : "-";

                result.Drt2 = result.Drt2 + day.Drt2;
                result.Drt2.Exist = day.Drt2.Exist;
                result.Drt2.Name = day.Drt2.Name;
                result.Drt2.FactSpentKlg = day.Drt2.IsCalulateDensity ? result.Drt2.FactSpentKg.ToString() : "-";


                result.Drt3 = result.Drt3 + day.Drt3;
                result.Drt3.Exist = day.Drt3.Exist;
                result.Drt3.Name = day.Drt3.Name;

                result.Drt3.FactSpentKlg = day.Drt3.IsCalulateDensity ? result.Drt3.FactSpentKg.ToString() : "-";

                result.Drt4 = result.Drt4 + day.Drt4;
                result.Drt4.Exist = day.Drt4.Exist;
                result.Drt4.Name = day.Drt4.Name;
                result.Drt4.FactSpentKlg = day.Drt4.IsCalulateDensity ? result.Drt4.FactSpentKg.ToString() : "-";

                result.Drt5 = result.Drt5 + day.Drt5;
                result.Drt5.Exist = day.Drt5.Exist;
                result.Drt5.Name = day.Drt5.Name;
                result.Drt5.FactSpentKlg = day.Drt5.IsCalulateDensity ? result.Drt5.FactSpentKg.ToString() : "-";

                result.Drt6 = result.Drt6 + day.Drt6;
                result.Drt6.Exist = day.Drt6.Exist;
                result.Drt6.Name = day.Drt6.Name;
                result.Drt6.FactSpentKlg = day.Drt6.IsCalulateDensity ? result.Drt6.FactSpentKg.ToString() : "-";

                result.Drt7 = result.Drt7 + day.Drt7;
                result.Drt7.Exist = day.Drt7.Exist;
                result.Drt7.Name = day.Drt7.Name;
                result.Drt7.FactSpentKlg = day.Drt7.IsCalulateDensity ? result.Drt7.FactSpentKg.ToString() : "-";

                result.Drt8 = result.Drt8 + day.Drt8;
                result.Drt8.Exist = day.Drt8.Exist;
                result.Drt8.Name = day.Drt8.Name;
                result.Drt8.FactSpentKlg = day.Drt8.IsCalulateDensity ? result.Drt8.FactSpentKg.ToString() : "-";
            }
            // The per-100-km rate divides summed move litres by the whole summed Stage. For
            // example, 12 L over 80 km gives 15. A zero Stage gives 0 instead of dividing.
            result.Drt1.MoveSpent = result.Stage > 0 ? (result.Drt1.MoveSpentL * 100) / result.Stage : 0;
            result.Drt2.MoveSpent = result.Stage > 0 ? (result.Drt2.MoveSpentL * 100) / result.Stage : 0;
            result.Drt3.MoveSpent = result.Stage > 0 ? result.Drt3.MoveSpentL * 100 / result.Stage : 0;
            result.Drt4.MoveSpent = result.Stage > 0 ? (result.Drt4.MoveSpentL * 100) / result.Stage : 0;
            result.Drt5.MoveSpent = result.Stage > 0 ? (result.Drt5.MoveSpentL * 100) / result.Stage : 0;
            result.Drt6.MoveSpent = result.Stage > 0 ? (result.Drt6.MoveSpentL * 100) / result.Stage : 0;
            result.Drt7.MoveSpent = result.Stage > 0 ? (result.Drt7.MoveSpentL * 100) / result.Stage : 0;
            result.Drt8.MoveSpent = result.Stage > 0 ? (result.Drt8.MoveSpentL * 100) / result.Stage : 0;

            // The idle rate is litres per idle hour over all days, for example 3 L over 1.5 h
            // gives 2. It is 0 when there was no idle time.
            result.Drt1.IdleSpent = result.IdleTime.TotalHours > 0 ? result.Drt1.IdleSpentL / result.IdleTime.TotalHours : 0;
            result.Drt2.IdleSpent = result.IdleTime.TotalHours > 0 ? result.Drt2.IdleSpentL / result.IdleTime.TotalHours : 0;
            result.Drt3.IdleSpent = result.IdleTime.TotalHours > 0 ? result.Drt3.IdleSpentL / result.IdleTime.TotalHours : 0;
            result.Drt4.IdleSpent = result.IdleTime.TotalHours > 0 ? result.Drt4.IdleSpentL / result.IdleTime.TotalHours : 0;
            result.Drt5.IdleSpent = result.IdleTime.TotalHours > 0 ? result.Drt5.IdleSpentL / result.IdleTime.TotalHours : 0;
            result.Drt6.IdleSpent = result.IdleTime.TotalHours > 0 ? result.Drt6.IdleSpentL / result.IdleTime.TotalHours : 0;
            result.Drt7.IdleSpent = result.IdleTime.TotalHours > 0 ? result.Drt7.IdleSpentL / result.IdleTime.TotalHours : 0;
            result.Drt8.IdleSpent = result.IdleTime.TotalHours > 0 ? result.Drt8.IdleSpentL / result.IdleTime.TotalHours : 0;

            // The active rate is litres per active-work hour over all days. It is 0 when there was
            // no active-work time.
            result.Drt1.ActiveSpent = result.ActiveWork.TotalHours > 0 ? result.Drt1.ActiveSpentL / result.ActiveWork.TotalHours : 0;
            result.Drt2.ActiveSpent = result.ActiveWork.TotalHours > 0 ? result.Drt2.ActiveSpentL / result.ActiveWork.TotalHours : 0;
            result.Drt3.ActiveSpent = result.ActiveWork.TotalHours > 0 ? result.Drt3.ActiveSpentL / result.ActiveWork.TotalHours : 0;
            result.Drt4.ActiveSpent = result.ActiveWork.TotalHours > 0 ? result.Drt4.ActiveSpentL / result.ActiveWork.TotalHours : 0;
            result.Drt5.ActiveSpent = result.ActiveWork.TotalHours > 0 ? result.Drt5.ActiveSpentL / result.ActiveWork.TotalHours : 0;
            result.Drt6.ActiveSpent = result.ActiveWork.TotalHours > 0 ? result.Drt6.ActiveSpentL / result.ActiveWork.TotalHours : 0;
            result.Drt7.ActiveSpent = result.ActiveWork.TotalHours > 0 ? result.Drt7.ActiveSpentL / result.ActiveWork.TotalHours : 0;
            result.Drt8.ActiveSpent = result.ActiveWork.TotalHours > 0 ? result.Drt8.ActiveSpentL / result.ActiveWork.TotalHours : 0;

            return result;
            }

        //drt
        private void CalculateDrt(FuelCalculationSesnor fuelSensor, List<SpecialRoutePeriod> periods, Vehicle vehicle, DrtInfo drtInfo, List<RoutePoint> pointsForDay)
        {
            // Splits one sensor's fuel for one day across period types. The accumulators below
            // collect litres, durations and move distance for the rates set at the end.
            double idleSpentForIdelTemp = 0;
            double moveSpentTemp = 0;
            double workSpentTemp = 0;
            TimeSpan idleDurationTemp = TimeSpan.Zero;
            TimeSpan workLoadDurationTemp = TimeSpan.Zero;
            double calculatedFuelSpent = 0;
            double temp = 0;
            double sumDistanceWithLoad = 0;

            // Actual spend always comes from all of the day's points, independent of how the
            // periods split the fuel.
            var factFuelSpent = RouteExtensions.CalculateFuelSpent(fuelSensor, pointsForDay, vehicle.Terminal.Profile);

            var motorSensor = (MotorSensor)vehicle.Terminal.Profile.Sensors["MotorSensor"];

            // Without a usable motor sensor, only Move periods are measured; idle and active
            // figures are left untouched on drtInfo.
            if (motorSensor == null || motorSensor.WorkMode == MotorSensorWorkMode.NoDetermine)
            {
                var movePeriods = periods.Where(p => p.SpecialPeriodType == PeriodType.Move).ToList();

                if (movePeriods.Count > 0)
                {
                    var last = movePeriods[movePeriods.Count - 1];
                    foreach (var movePeriod in movePeriods)
                    {
                        IEnumerable<RoutePoint> groupPoints;
                        // Only the period that shares the last period's end includes points at its
                        // end time. The other periods exclude their end, so a point on a shared
                        // boundary is counted once.
                        if (movePeriod.EndDateTime == last.EndDateTime)
                        {
                            groupPoints = pointsForDay.Where(p => p.DateTime >= movePeriod.BeginDateTime && p.DateTime <= movePeriod.EndDateTime);
                        }
                        else
                        {
                            groupPoints = pointsForDay.Where(p => p.DateTime >= movePeriod.BeginDateTime && p.DateTime < movePeriod.EndDateTime);
                        }

                        calculatedFuelSpent = RouteExtensions.CalculateFuelSpent(fuelSensor, groupPoints, vehicle.Terminal.Profile);

                        moveSpentTemp += calculatedFuelSpent;
                        sumDistanceWithLoad += movePeriod.Distance;
                    }
                }

                drtInfo.FactSpentL = factFuelSpent;
                // Move litres and the per-100-km rate are reported only when some move distance
                // was recorded. For example, 12 L over 80 km gives 15.
                drtInfo.MoveSpentL = sumDistanceWithLoad > 0 ? moveSpentTemp : 0;
                drtInfo.MoveSpent = sumDistanceWithLoad > 0 ? ((moveSpentTemp * 100) / sumDistanceWithLoad) : 0;

                return;
            }

            // The motor-sensor path reads the final period's end time for the same boundary rule
            // as above, applied to every period type.
            var last1 = periods[periods.Count - 1];
            SpecialRoutePeriod previousPeriod = null;
            foreach (var specialRoutePeriod in periods)
            {
                IEnumerable<RoutePoint> groupPoints;
                if (specialRoutePeriod.EndDateTime == last1.EndDateTime)
                {
                    groupPoints = pointsForDay.Where(p => p.DateTime >= specialRoutePeriod.BeginDateTime && p.DateTime <= specialRoutePeriod.EndDateTime);
                }
                else
                {
                    groupPoints = pointsForDay.Where(p => p.DateTime >= specialRoutePeriod.BeginDateTime && p.DateTime < specialRoutePeriod.EndDateTime);
                }

                if (specialRoutePeriod.SpecialPeriodType == PeriodType.Move)
                {
                    calculatedFuelSpent = RouteExtensions.CalculateFuelSpent(fuelSensor, groupPoints, vehicle.Terminal.Profile);
                    moveSpentTemp += calculatedFuelSpent;
                    sumDistanceWithLoad += specialRoutePeriod.Distance;
                }
                else if (specialRoutePeriod.SpecialPeriodType == PeriodType.StopIdle)
                {
                    calculatedFuelSpent = RouteExtensions.CalculateFuelSpent(fuelSensor, groupPoints, vehicle.Terminal.Profile);
                    idleSpentForIdelTemp += calculatedFuelSpent;
                    idleDurationTemp += specialRoutePeriod.Duration;
                }
                else if (specialRoutePeriod.SpecialPeriodType == PeriodType.ActiveWork)
                {
                    calculatedFuelSpent = RouteExtensions.CalculateFuelSpent(fuelSensor, groupPoints, vehicle.Terminal.Profile);
                    workSpentTemp += calculatedFuelSpent;
                    workLoadDurationTemp += specialRoutePeriod.Duration;
                }
                else if (specialRoutePeriod.SpecialPeriodType == PeriodType.Stop)
                {
                    // Fuel used during a Stop is credited to the type of the period just before
                    // it. When the period before is another Stop or any other type, this fuel is
                    // not added to any accumulator.
                    calculatedFuelSpent = RouteExtensions.CalculateFuelSpent(fuelSensor, groupPoints, vehicle.Terminal.Profile);
                    if (previousPeriod != null)
                    {
                        if (previousPeriod.SpecialPeriodType == PeriodType.Move)
                        {
                            moveSpentTemp += calculatedFuelSpent;
                        }
                        else if (previousPeriod.SpecialPeriodType == PeriodType.StopIdle)
                        {
                            idleSpentForIdelTemp += calculatedFuelSpent;
                        }
                        else if (previousPeriod.SpecialPeriodType == PeriodType.ActiveWork)
                        {
                            workSpentTemp += calculatedFuelSpent;
                        }
                    }
                    else
                    {
                        // This branch is reached only when a Stop is the very first period; its
                        // fuel is held back until the durations are known.
                        temp += calculatedFuelSpent;
                    }
                }
                previousPeriod = specialRoutePeriod;
            }
            // The held-back fuel goes to whichever of idle or active work lasted longer. With 2 h
            // idle and 1 h work it is added to idle, and a tie goes to work.
            if (temp != 0)
            {
                if (idleDurationTemp.TotalHours > workLoadDurationTemp.TotalHours)
                {
                    idleSpentForIdelTemp += temp;
                }
                else
                {
                    workSpentTemp += temp;
                }
            }
            drtInfo.FactSpentL = factFuelSpent;

            drtInfo.MoveSpentL = sumDistanceWithLoad > 0 ? moveSpentTemp : 0;
            drtInfo.MoveSpent = sumDistanceWithLoad > 0 ? ((moveSpentTemp * 100) / sumDistanceWithLoad) : 0;

            // Each litre total and its hourly rate are reported only when the matching duration is
            // positive, which avoids dividing by zero.
            drtInfo.ActiveSpentL = workLoadDurationTemp.TotalHours > 0 ? workSpentTemp : 0;
            drtInfo.ActiveSpent = workLoadDurationTemp.TotalHours > 0 ? workSpentTemp / workLoadDurationTemp.TotalHours : 0;

            drtInfo.IdleSpentL = idleDurationTemp.TotalHours > 0 ? idleSpentForIdelTemp : 0;
            drtInfo.IdleSpent = idleDurationTemp.TotalHours > 0 ? idleSpentForIdelTemp / idleDurationTemp.TotalHours : 0;
        }

        private double CalculateTralStage(List<SpecialRoutePeriod> periods)
        {
            // Sums the distance of the Tral periods only and rounds once at the end, for example
            // 3.24 + 1.5 = 4.74, which becomes 4.7.
            Double result = 0;
            var trals = periods.Where(p => p.SpecialPeriodType == PeriodType.Tral);
            foreach (var tral in trals)
            {
                result += tral.Distance;
            }
            return Math.Round(result, 1);
        }

        private void GetGraphEngineAndSpeedImage(MotorSensor motorSensor, List<RoutePoint> allPoints, Vehicle vehicle, ZedGraphControl graph, DayInfo dayInfo, TotalStatistic totalPeriod)
        {
            // Builds one chart point per route point, then draws engine and speed images onto
            // either the day or the total, whichever argument is non-null. The day wins when both
            // are set.
            var points = new List<FuelReportPoint>();

            // Both arrays start as all false and sized to the points. The engine array is replaced
            // with the sensor's state array when a sensor exists.
            var engineStateArray = new bool[allPoints.Count];
            var activeWorkStateArray = new bool[allPoints.Count];
            if (motorSensor != null)
            {
                engineStateArray = motorSensor.GetStateArray(allPoints, vehicle.Terminal.Profile, MotorWorkType.Engine);
            }

            int i = 0;

            // With no motor sensor only speed is charted, and no engine image is drawn further
            // down.
            if (motorSensor == null)
            {
                foreach (var routePoint in allPoints)
                {
                    points.Add(new FuelReportPoint
                    {
                        Time = routePoint.DateTime,
                        Speed = routePoint.Speed
                    });
                    i++;
                }
            }
            else
            if (motorSensor.EngineData.VehicleType == VehicleType.Special || motorSensor.EngineData.VehicleType == VehicleType.Agricultural)
            {
                // For Special and Agricultural vehicles, a point shows active work only where the
                // Idle-type state and the engine state are both true. The loop stops at the
                // shorter of the two arrays.
                var activeWorkStateArrayTemp = motorSensor.GetStateArray(allPoints, vehicle.Terminal.Profile, MotorWorkType.Idle);
                for (int j = 0; j < Math.Min(activeWorkStateArrayTemp.Length, engineStateArray.Length); j++)
                {
                    if (activeWorkStateArrayTemp[j] && engineStateArray[j])
                    {
                        activeWorkStateArray[j] = true;
                    }
                }

                foreach (var routePoint in allPoints)
                {
                    points.Add(new FuelReportPoint
                    {
                        Time = routePoint.DateTime,
                        Speed = routePoint.Speed,
                        Engine = Convert.ToInt32(engineStateArray[i]),
                        ActiveWork = Convert.ToInt32(activeWorkStateArray[i])
                    });
                    i++;
                }
            }
            else
            {
                foreach (var routePoint in allPoints)
                {
                    points.Add(new FuelReportPoint
                    {
                        Time = routePoint.DateTime,
                        Speed = routePoint.Speed,
                        Engine = Convert.ToInt32(engineStateArray[i])
                    });
                    i++;
                }
            }

            // A day request returns early, so the total branch below runs only when dayInfo is
            // null.
            if (dayInfo != null)
            {
                if (motorSensor != null)
                {
                    dayInfo.GraphEngImage = GetGraphEngineImage(points, graph, motorSensor.EngineData.VehicleType);
                }
                dayInfo.GraphSpeedImage = GetGraphSpeedImage(points, graph);
                return;
            }
            if (motorSensor != null)
            {
                totalPeriod.GraphEngImage = GetGraphEngineImage(points, graph, motorSensor.EngineData.VehicleType);
            }
            totalPeriod.GraphSpeedImage = GetGraphSpeedImage(points, graph);


        }

        private static GraphPane InitPane(ZedGraphControl graph, MasterPane masterPane)
        {
            // Resizes the control to 700×233 and empties the master pane, then returns a fresh
            // pane with a date X axis. Callers draw on a clone of that pane.
            graph.AxisChange();
            graph.Size = new Size(700, 233);
            masterPane.PaneList.Clear();
            masterPane.Title.IsVisible = false;
            //for the master pane:
            masterPane.Fill = new Fill(Color.White, Color.MediumSlateBlue, 45);
            masterPane.Margin.All = 5;
            masterPane.InnerPaneGap = 1;
            var myPane = new GraphPane
            {
                XAxis =
                {
                    Title = {Text = Resources.FuelSpentReportBuilder_DateTime},
                    Type = AxisType.Date,
                },
                IsFontsScaled = false,
                Margin = {All = 5},
                Fill = new Fill(Color.White, Color.LightYellow, 45),
                BaseDimension = 6.0f
            };
            return myPane;
        }

        private static void SetSetLayoutGraph(ZedGraphControl graph, MasterPane masterPane)
        {
            // The layout is applied to the control's own master pane and then to the given pane,
            // each with a short-lived Graphics object, and the axes are recalculated before
            // GetImage renders.
            using (var g = graph.CreateGraphics())
            {
                graph.MasterPane.SetLayout(g, PaneLayout.SingleColumn);
                graph.AxisChange();
                graph.IsAutoScrollRange = true;
                graph.IsShowHScrollBar = true;
                graph.IsShowVScrollBar = true;
                graph.IsSynchronizeXAxes = true;
            }

            graph.AxisChange();
            graph.Refresh();

            using (var g = graph.CreateGraphics())
            {
                masterPane.SetLayout(g, PaneLayout.SingleColumn);
                masterPane.AxisChange(g);
            }
        }

        private static Image GetGraphSpeedImage(List<FuelReportPoint> infoPoints, ZedGraphControl graph)
        {
            // Charts speed against OLE Automation dates as a rear-step line, then renders the
            // whole control to an image.
            var master = graph.MasterPane;  //Мастер-панель
            var myPane = InitPane(graph, master); //Первая панель.Первый график
            var cloneGrapf = myPane.Clone(); //Второй график
            cloneGrapf.Title.Text = "";
            var speedPointList = new PointPairList();

            foreach (var infoPoint in infoPoints)
            {
                var date = infoPoint.Time.ToOADate();
                speedPointList.Add(date, infoPoint.Speed);
            }

            var curve = cloneGrapf.AddCurve(Resources.FuelSpentReportBuilder_Speed, speedPointList, Color.Blue, SymbolType.None);
            curve.Line.Width = 2f;
            curve.Line.StepType = StepType.RearwardStep;

            master.Add(cloneGrapf);
            SetSetLayoutGraph(graph, master);
            return graph.GetImage();
        }

        /// <summary>
        /// Draws the engine on/off curve and, for Special and Agricultural vehicles, a second
        /// active-work curve.
        /// </summary>
        private static Image GetGraphEngineImage(List<FuelReportPoint> infoPoints, ZedGraphControl graph, VehicleType vehicleType)
        {
            var master = graph.MasterPane; //Мастер-панель
            var myPane = InitPane(graph, master);//Первая панель.Первый график
            var clonegrapf = myPane.Clone();//Второй график
            clonegrapf.Title.Text = "";
            var pointList = new PointPairList();
            var pointListActiveWork = new PointPairList();//Для специальной и к/з 

            if (vehicleType == VehicleType.Special || vehicleType == VehicleType.Agricultural)
            {
                foreach (var infoPoint in infoPoints)
                {
                    var date = infoPoint.Time.ToOADate();
                    pointList.Add(date, infoPoint.Engine);
                    pointListActiveWork.Add(date, infoPoint.ActiveWork);
                }
            }
            else
            {
                foreach (var infoPoint in infoPoints)
                {

                    var date = infoPoint.Time.ToOADate();
                    pointList.Add(date, infoPoint.Engine);
                }
            }
            // Because the variable is reassigned, the width and step settings below apply only to
            // the last curve added.
            var curve = clonegrapf.AddCurve(Resources.FuelSpentReportBuilder_Engine, pointList, Color.Yellow, SymbolType.None);

            if (vehicleType == VehicleType.Special || vehicleType == VehicleType.Agricultural)
            {
                curve = clonegrapf.AddCurve(Resources.FuelSpentReportBuilder_ActiveWork, pointListActiveWork, Color.Red, SymbolType.None);
            }

            curve.Line.Width = 2f;
            curve.Line.StepType = StepType.RearwardStep;

            master.Add(clonegrapf);
            SetSetLayoutGraph(graph, master);
            return graph.GetImage();
        }

        /// <summary>
        /// Charts the sensor's InputValue for each point, titled with the DRT name passed in.
        /// </summary>
        private static Image GetGraphFuelImage(List<FuelReportPoint> infoPoints, ZedGraphControl graph, String drtName)
        {
            var master = graph.MasterPane;  //Мастер-панель
            var myPane = InitPane(graph, master); //Первая панель.Первый график
            var cloneGrapf = myPane.Clone(); //Второй график
            cloneGrapf.Title.Text = drtName;
            var pointList = new PointPairList();
            foreach (var infoPoint in infoPoints)
            {
                var date = infoPoint.Time.ToOADate();
                pointList.Add(date, infoPoint.InputValue);
            }

            var curve = cloneGrapf.AddCurve(Resources.FuelSpentReportBuilder_fuel, pointList, Color.Red, SymbolType.None);
            curve.Line.Width = 2f;
            curve.Line.StepType = StepType.RearwardStep;

            master.Add(cloneGrapf);
            SetSetLayoutGraph(graph, master);
            return graph.GetImage();
        }

        #endregion Private methods

        /// <summary>
        /// Expects a message of the form "id;begin;end" and rebuilds a daily report with graphs for
        /// that single terminal. int.Parse, DateTime.Parse and First throw on malformed text or
        /// when no vehicle matches.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            if (e.Message != null)
            {
                var splitMessage = e.Message.Split(';');
                var stringId = splitMessage[0];
                var vehicleId = int.Parse(stringId);
                var beginDateTime = DateTime.Parse(splitMessage[1]);
                var endDateTime = DateTime.Parse(splitMessage[2]);
                // Uses the registered FuelSpentReportBuilder instance from ReportManager rather
                // than this one, and does nothing if none is registered.
                var report = ReportManager.Reports.Find(reportBuilder => reportBuilder is FuelSpentReportBuilder) as FuelSpentReportBuilder;
                if (report != null)
                {
                    var fuelSpentReportParams = new FuelSpentReportParams
                    {
                        BeginDateTime = beginDateTime,
                        EndDateTime = endDateTime,
                        Vehicles = new List<Vehicle>(),
                        IsShowDailyData = true,
                        BuildGraphs = true
                    };
                    // Vehicles are matched by terminal id, so the id in the message is a terminal
                    // id.
                    fuelSpentReportParams.Vehicles.Add(report.ReportManager.Vehicles.Where(o => o.Terminal.Id == vehicleId).First());
                    ReportManager.BuildReportWithoutValidation(report, fuelSpentReportParams);
                }
            }
        }
    }
}
