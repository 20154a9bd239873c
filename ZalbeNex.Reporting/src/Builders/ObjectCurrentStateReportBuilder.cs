/*
 * Builds a report of each vehicle's latest state, group by group. For every vehicle, MakeReport
 * picks one route point: the terminal's last point if it falls inside the period, or otherwise the
 * last point loaded for the period. GetVehicleState then turns that point into an ObjectState row
 * with engine, power, speed, fuel, address and freshness flags, and vehicles with no point get a
 * dashed placeholder row. Rows build up in one list that is reused for every group, so each group
 * stores a copy made with AltCopy before the list is cleared. The _progressPart field is set in
 * MakeReport and read by GetVehicleState to place progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.Common.DeepCopy;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;

namespace ZalbeNex.Reporting.Builders
{
    public class ObjectCurrentStateReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Text shown in any cell that has no data, both in placeholder rows and for missing tanks
        /// or addresses.
        /// </summary>
        private const string EmptyLine = "-------";
        /// <summary>
        /// The share of the progress scale given to one vehicle of the current group, set per group
        /// in MakeReport.
        /// </summary>
        private double _progressPart;

        public ObjectCurrentStateReportBuilder()
        {
            Name = Resources.VehicleCurrentStateReportBuilder_Name;
            Description = Resources.VehicleCurrentStateReportBuilder_Descriptoin;
            ReportName = "ObjectCurrentState"; 
        }

        /// <summary>
        /// The parameters must be an ObjectCurrentStateReportParams, or the cast throws; returns
        /// null when cancellation is requested.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            var currentStateReportParams = (ObjectCurrentStateReportParams)reportParams;
            var report = new ObjectCurrentStateReportObject
                             {
                                 BeginDateTime = currentStateReportParams.BeginDateTime,
                                 EndDateTime = currentStateReportParams.EndDateTime,
                                 Name = Name,
                                 TabText = Name + " (состояние на " + currentStateReportParams.CurrentDate + ")",
                                 ReportColumns = currentStateReportParams.ReportColumns,
                                 CurrentDate = currentStateReportParams.CurrentDate
                             };

            var reportData = new List<ObjectState>();
            var currentLine = 0;
            foreach (var group in currentStateReportParams.ObjectGroups)
            {
                var groupRows = new ObjectGroupFormular
                                    {
                                        GroupName = group.Name
                                    };
                // Splits 100 evenly across the group's vehicles, e.g. 4 vehicles give 25, so the
                // vehicle at currentLine 2 reports 50.
                _progressPart = 100.0 / group.Vehicles.Count;
                foreach (var vehicle in group.Vehicles)
                {
                    if (CancellationPending)
                        return null;

                    var percent = currentLine * _progressPart;

                    UpdateProgress(percent, "Обработка данных для объекта " + vehicle.GosNumber);

                    currentLine++;
                    RoutePoint nearestBeforeToBeginDateTime;

                    var lastPointTime = vehicle.Terminal.LastPoint.DateTime.ToLocalTime();
                    // Both comparisons are strict, so a last point exactly at BeginDateTime or
                    // EndDateTime still goes to the DataLoader query.
                    if (currentStateReportParams.BeginDateTime < lastPointTime && lastPointTime < currentStateReportParams.EndDateTime)
                    {
                        nearestBeforeToBeginDateTime = vehicle.Terminal.LastPoint;
                    }
                    else
                    {
                        nearestBeforeToBeginDateTime = DataLoader.LoadLastPoint(vehicle.Terminal, currentStateReportParams.BeginDateTime, currentStateReportParams.EndDateTime);
                    }


                    // A vehicle with no point in the period still gets a row, marked as empty.
                    var vehicleState = nearestBeforeToBeginDateTime == null ? GetEmptyRow(vehicle) : GetVehicleState(nearestBeforeToBeginDateTime, vehicle, percent, currentStateReportParams);
                    if (vehicleState != null)
                    {
                        vehicleState.GroupName = group.Name;
                        reportData.Add(vehicleState);
                    }

                    // Cancellation is checked again after the slow per-vehicle work, so a
                    // cancelled run returns null rather than a partial report.
                    if (reportData.Count == 0 || CancellationPending)
                        return null;
                    // ReportData points at the shared list itself, which is why the group is
                    // copied below before that list is cleared.
                    groupRows.ReportData = reportData;
                    
                }
                // Without this copy, clearing reportData would also empty the group just added to
                // the report.
                var row = groupRows.AltCopy();
                report.ObjectGroups.Add(row);
                reportData.Clear();
            }

            return report;
        }

        /// <summary>
        /// Keeps the vehicle's number and terminal serial so the row can still be identified, and
        /// sets IsEmptyRow.
        /// </summary>
        private ObjectState GetEmptyRow(Vehicle vehicle)
        {
            return new ObjectState
                       {
                           Address = EmptyLine,
                           Name = vehicle.GosNumber,
                           TerminalNumber = vehicle.Terminal.SerialNo,
                           FirstTankFuelLevel = EmptyLine,
                           SecondTankFuelLevel = EmptyLine,
                           Speed = EmptyLine,
                           LastPointTime = EmptyLine,
                           IsEmptyRow = true
                       };
        }



        private ObjectState GetVehicleState(RoutePoint point, Vehicle vehicle, double percent, ObjectCurrentStateReportParams options)
        {
            // Moves progress a third of the way through this vehicle's share, e.g. 50 + 25/3 ≈
            // 58.3.
            UpdateProgress(percent + _progressPart / 3, "Обработка текущего состояния для " + vehicle.GosNumber);


            var vehicleState = new ObjectState
                                   {
                                       Name = vehicle.GosNumber,
                                       TerminalNumber = vehicle.Terminal.SerialNo,
                                       LastPointTime = point.DateTime.ToLocalTime().ToString()
                                   };

            var motorSensor = vehicle.Terminal.Profile.Sensors.GetSensor<MotorSensor>();

            if (motorSensor != null)
                vehicleState.IsEngineEnable = motorSensor.GetStateArray(new List<RoutePoint> {point}, vehicle.Terminal.Profile).ElementAt(0);
            else
            {
                vehicleState.IsMotorSensorAbsent = true;
            }

          
            // Must run before the fuel sums below, which read point.AnalogValues by channel.
            point.CalculateAnalogValues(vehicle.Terminal.Profile.AnalogSensors);

            var powerSensor = vehicle.Terminal.Profile.PowerSensor;

            vehicleState.IsMainPower = powerSensor.DecodeState(point.STAT0);
            vehicleState.Speed = String.Format("{0:0}", Math.Round(point.Speed));

            var firstTankLevel = 0.0;
            // Tank one is the first fuel sensor not flagged additional; its level sums the analog
            // values of the channels whose Ain is set, e.g. 40.5 + 12.0 = 52.5.
            var firstTank = vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>().Where(s => !s.IsAdditional).FirstOrDefault();

            if (firstTank != null)
            {
                firstTankLevel = firstTank.Options.AinCollection.Where(i => i.Ain).Sum(i => point.AnalogValues[i.AinChannel]);
                vehicleState.FirstTankFuelLevel = String.Format(Resources.ObjectCurrentStateReportBuilder_TankFuelLevel_Format, firstTankLevel);
            }
            else
            {
                vehicleState.FirstTankFuelLevel = EmptyLine;
            }

            // Tank two is the first fuel sensor flagged additional, summed the same way.
            var secondTank = vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>().Where(s => s.IsAdditional).FirstOrDefault();
            var secondTankLevel = 0.0;

            if (secondTank != null)
            {
                secondTankLevel += secondTank.Options.AinCollection.Where(i => i.Ain).Sum(i => point.AnalogValues[i.AinChannel]);
                vehicleState.SecondTankFuelLevel = String.Format(Resources.ObjectCurrentStateReportBuilder_TankFuelLevel_Format, secondTankLevel);
            }
            else
            {
                vehicleState.SecondTankFuelLevel = EmptyLine;
            }

            vehicleState.Address = ReportManager.GisManager.GetPointAddress(point.Lat, point.Lon, true);

            // A NoData address is shown with the same dashes as other missing values.
            if (vehicleState.Address == Resources.NoData)
                vehicleState.Address = EmptyLine;

            var moreHour = new TimeSpan(1, 0, 0).Ticks;
            var lessHour = new TimeSpan(0, 10, 0).Ticks;
            // Age of the point, measured back from the end of the period rather than from the
            // current time.
            var difference = options.EndDateTime.Subtract(point.DateTime.ToLocalTime()).Ticks;

            // Over one hour sets IsMoreHour; over ten minutes sets IslessHour (end 12:00 and point
            // 11:45 gives 15 minutes); under ten sets IsNewData; exactly ten minutes sets none of
            // them.
            if (difference > moreHour)
            {
                vehicleState.IsMoreHour = true;
            }
            else if (difference > lessHour)
            {
                vehicleState.IslessHour = true;
            }else if (difference < lessHour)
            {
                vehicleState.IsNewData = true;
            }

            return vehicleState;
        }
    }
}
