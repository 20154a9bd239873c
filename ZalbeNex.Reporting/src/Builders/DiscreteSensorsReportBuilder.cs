/*
 * Builds a discrete sensor report for one vehicle over a time range, and moves the map to a
 * clicked report entry. The public MakeReport loads the terminal's track, filters it with a GPS
 * validator and passes the remaining points to the private MakeReport. That method decodes the
 * digital inputs at each point into per-sensor on/off states. It fills four lists on one report
 * object: states at the first point, every state change along the track, states at the last point,
 * and per-sensor totals of on time, off time and switch count. When the power pin option is set,
 * the vehicle power state is tracked beside the sensors in each list.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Routes.Validation;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Overrides MakeReport to produce the report data and ReportClick to react to a click on an
    /// entry of a shown report.
    /// </summary>
    public class DiscreteSensorsReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Name and Description come from localized resources, while ReportName is a fixed string
        /// that does not depend on the language.
        /// </summary>
        public DiscreteSensorsReportBuilder()
        {
            Name = Properties.Resources.DiscreteSensorsReportBuilder_Name;
            Description = Properties.Resources.DiscreteSensorsReportBuilder_Description;
            ReportName = "DiscreteSensors";
        }

        /// <summary>
        /// Unpacks the parameter object, then loads, filters and hands on the track; it returns
        /// null when no point passes the filter or cancellation is pending after loading.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            // The cast throws InvalidCastException for any other parameter type, so callers must
            // pass DiscreteSensorsReportParams.
            var p = (DiscreteSensorsReportParams) reportParams;
            var vehicle = p.Vehicle;
            var beginDateTime = p.BeginDateTime;
            var endDateTime = p.EndDateTime;
            var digitalSensors = p.DigitalSensors;
            UpdateProgress(0, Properties.Resources.Reports_LoadingData);
            var points = LoadDataTrack(vehicle.Terminal, beginDateTime, endDateTime);
            // The validator is configured from the vehicle's own filter options (minimum satellite
            // count and the fix-point flag), so the same raw track can give different point sets
            // for different vehicles.
            var validator = ValidatorFactory.CreateGpsValidator(vehicle.Params.FilterOptions.ValidSatelliteCount,
                                                                vehicle.Params.FilterOptions.IsFilterFixPoint);
            var fpoints = validator.ValidateTrack(points);
            // The filtered fpoints list is checked here. The private MakeReport
            // reads points[0] without checking, so it needs at least one point that passes the
            // filter.
            if (fpoints.Count == 0 || CancellationPending) return null;
            return MakeReport(vehicle.Terminal, fpoints, digitalSensors, p.PowerPin, beginDateTime, endDateTime);
        }

        /// <summary>
        /// Expects e.Message as "tabIndex;lat;lon"; for example "1;48.5;30.25" selects view 1 and
        /// centres the map on that coordinate, adding a marker to that view's event points.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            // Temperature display in the route renderer is switched off and the config saved
            // before the map is shown, so the setting persists past this click.
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;

            ReportManager.Config.Save();

            string message = e.Message;
            // A null message gives nothing to locate, so the click is ignored.
            if (null != message)
            {
                var m = message;
                // int.Parse and double.Parse use the current culture and throw on a malformed
                // part, and a message with fewer than three parts throws IndexOutOfRangeException.
                var sdata = m.Split(new[] {';'});
                var coord = new GeoPoint(double.Parse(sdata[1]), double.Parse(sdata[2]));
                int tabIndex = int.Parse(sdata[0]);
                var view = GetView(tabIndex);
                Route route = view.ReportRoute;
                // The float casts match the RoutePoint fields; the map scaling below still uses
                // the full double values of coord.
                var p = new RoutePoint {Lat = (float) coord.Lat, Lon = (float) coord.Lon};
                string comment = Properties.Resources.DiscreteSensorsReportBuilder_Message;
                // The marker is added only when CheckPointInMap accepts the point, but the route
                // rescale and map zoom below run either way.
                if (GisHelper.CheckPointInMap(ReportManager.GisManager.CurrentMapControl, p.Lat, p.Lon))
                {
                    view.EventPoints.Add(new ReportEventPoint(p, comment, ReportEventPointType.DiscreteSensorEvent, p));
                }
                // The route is rescaled to the current map scale before the map zooms to the
                // single clicked coordinate, then the map is shown and redrawn.
                route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                ReportManager.GisManager.CurrentMapControl.ScaleMap(new List<GeoPoint>
                                                                        {new GeoPoint(coord.Lat, coord.Lon)});
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// With a single point only EventsAtBegin is filled and the work, end and result lists stay
        /// empty; null is returned only when cancellation is seen in the change loop.
        /// </summary>
        private ReportBaseObject MakeReport(Terminal terminal, IList<RoutePoint> points,
                                            DigitalSensorCollection digitalSensors, bool powerPin, DateTime beginDateTime,
                                            DateTime endDateTime)
        {
            // TabText joins the report name and the vehicle's GosNumber, for example "Name
            // (AB123)".
            var reportObject = new DiscreteSensorsReportObject
                                   {
                                       Name = Name,
                                       BeginDateTime = beginDateTime,
                                       EndDateTime = endDateTime,
                                       ObjectName = terminal.Vehicle.GosNumber,
                                       TabText =
                                           string.Format("{0} ({1})", Name, terminal.Vehicle.GosNumber)
                                   };

            //Инверсия датчиков
            int sensorsCount = digitalSensors.Count;
            // The flags are copied in sensor order and passed to every DecodeInputsState call, so
            // index i in each array below refers to digitalSensors[i].
            var inverted = new bool[sensorsCount];
            for (int i = 0; i < sensorsCount; i++)
            {
                inverted[i] = digitalSensors[i].Inverted;
            }

            UpdateProgress(10, Properties.Resources.Reports_DataProcess);
            // state holds the last reported state of each sensor and is compared with each new
            // decode to detect changes.
            var state = new bool[digitalSensors.Count];
            bool powerState = false;
            // The first point's decoded inputs seed both the opening events and state.
            var newState = DigitalSensorCollection.DecodeInputsState(points[0].DIG_IO, inverted, digitalSensors);
            RoutePoint curPoint = points[0];
            string place = "";
            // calcPlace limits the address lookup to one call per point, so all sensor events at
            // that point share one place string.
            bool calcPlace = false;
            reportObject.EventsAtBegin = new List<DiscreteSensorEvent>();
            // One opening event is added per sensor whatever its state, so EventsAtBegin has
            // sensorsCount entries, plus one for power when powerPin is set.
            for (int i = 0; i < sensorsCount; i++)
            {
                if (!calcPlace)
                {
                    place = GetPointAddress(curPoint);
                    calcPlace = true;
                }

                reportObject.EventsAtBegin.Add(new DiscreteSensorEvent
                                                   {
                                                       DateTime = curPoint.DateTime,
                                                       Message = digitalSensors[i].GetStateString(newState[i]),
                                                       Place = place,
                                                       Point = curPoint
                                                   });
                state[i] = newState[i];
            }

            // The power entry fetches the address again instead of reusing place, and takes its
            // text from the point's PowerStateString instead of a sensor's GetStateString.
            if (powerPin)
            {
                place = GetPointAddress(curPoint);
                reportObject.EventsAtBegin.Add(new DiscreteSensorEvent
                                                   {
                                                       DateTime = curPoint.DateTime,
                                                       Message = curPoint.PowerStateString,
                                                       Place = place,
                                                       Point = curPoint
                                                   });
            }

            // swichCount is filled in the results pass further down, not in the event loop.
            int[] swichCount = new int[sensorsCount];
            for (int i = 0; i < sensorsCount; i++)
            {
                swichCount[i] = 0;
            }
            int powerSwitchCount = 0;

            // Each later point is compared with the last reported state and one event is logged
            // per sensor that differs, so a sensor holding its state across many points yields no
            // events.
            reportObject.EventsAtWork = new List<DiscreteSensorEvent>();
            if (points.Count > 1)
            {
                // k is the progress percent per point; with 4 points k is 25, and progress reads
                // 50, 75 and 100 for j = 1, 2 and 3.
                double k = points.Count == 0 ? 0 : 100.0D / points.Count;
                for (int j = 1; j < points.Count; j++)
                {
                    // Cancellation is checked once per point and makes the whole build return
                    // null, dropping the partly filled lists.
                    if (CancellationPending) return null;
                    curPoint = points[j];
                    newState = DigitalSensorCollection.DecodeInputsState(curPoint.DIG_IO, inverted,
                                                                         digitalSensors);
                    bool newPowerState = curPoint.PowerState;
                    // place and calcPlace are reset for each point, so an address is fetched only
                    // at points where something changed.
                    place = "";
                    calcPlace = false;
                    for (int i = 0; i < sensorsCount; i++)
                    {
                        if (newState[i] != state[i])
                        {
                            if (!calcPlace)
                            {
                                place = GetPointAddress(curPoint);
                                calcPlace = true;
                            }

                            reportObject.EventsAtWork.Add(new DiscreteSensorEvent
                                                              {
                                                                  DateTime = curPoint.DateTime,
                                                                  Message = digitalSensors[i].GetStateString(newState[i]),
                                                                  Place = place,
                                                                  Point = curPoint
                                                              });
                            state[i] = newState[i];
                        }
                    }
                    // powerState is compared and updated only when powerPin is set, so without it
                    // no power events are produced here.
                    if (powerPin && newPowerState != powerState)
                    {
                        place = GetPointAddress(curPoint);
                        reportObject.EventsAtWork.Add(new DiscreteSensorEvent
                                                          {
                                                              DateTime = curPoint.DateTime,
                                                              Message = curPoint.PowerStateString,
                                                              Place = place,
                                                              Point = curPoint
                                                          });
                        powerState = newPowerState;
                    }
                    UpdateProgress(k*(j + 1), Properties.Resources.Reports_DataProcess);
                }
            }

            // The closing events repeat the state of every sensor at the last point, changed or
            // not, in the same shape as EventsAtBegin.
            reportObject.EventsAtEnd = new List<DiscreteSensorEvent>();
            if (points.Count > 1)
            {
                int inx = points.Count - 1;
                curPoint = points[inx];
                var pnewState = DigitalSensorCollection.DecodeInputsState(curPoint.DIG_IO, inverted,
                                                                          digitalSensors);
                place = "";
                calcPlace = false;
                for (int i = 0; i < sensorsCount; i++)
                {
                    if (!calcPlace)
                    {
                        place = GetPointAddress(curPoint);
                        calcPlace = true;
                    }

                    reportObject.EventsAtEnd.Add(new DiscreteSensorEvent
                                                     {
                                                         DateTime = curPoint.DateTime,
                                                         Message = digitalSensors[i].GetStateString(pnewState[i]),
                                                         Place = place,
                                                         Point = curPoint
                                                     });
                }
                if (powerPin)
                {
                    place = GetPointAddress(curPoint);
                    reportObject.EventsAtEnd.Add(new DiscreteSensorEvent
                                                     {
                                                         DateTime = curPoint.DateTime,
                                                         Message = curPoint.PowerStateString,
                                                         Place = place,
                                                         Point = curPoint
                                                     });
                }
            }

            // The results pass walks the track again from the first point, so state and the power
            // tracking are reseeded below instead of reused from the event pass.
            reportObject.Results = new List<DiscreteSensrorResultEvent>();

            if (points.Count > 1)
            {
                newState = DigitalSensorCollection.DecodeInputsState(points[0].DIG_IO, inverted, digitalSensors);
                for (int i = 0; i < sensorsCount; i++)
                {
                    state[i] = newState[i];
                }
                bool newVehicleState;
                // Here powerState is seeded from the first point's PowerState and s0LastTime from
                // its time, so the first power interval starts at the track start.
                powerState = points[0].PowerState;
                // onTime and offTime accumulate per sensor, and lastTime holds the time of each
                // sensor's last change, starting at the first point's time.
                TimeSpan[] onTime = new TimeSpan[sensorsCount];
                TimeSpan s0OnTime = new TimeSpan();
                TimeSpan[] offTime = new TimeSpan[sensorsCount];
                TimeSpan s0OffTime = new TimeSpan();
                DateTime[] lastTime = new DateTime[sensorsCount];
                for (int i = 0; i < sensorsCount; i++)
                {
                    lastTime[i] = points[0].DateTime;
                }
                DateTime s0LastTime = points[0].DateTime;
                // This loop neither checks CancellationPending nor reports progress.
                for (int j = 1; j < points.Count; j++)
                {
                    curPoint = points[j];
                    newState = DigitalSensorCollection.DecodeInputsState(curPoint.DIG_IO, inverted,
                                                                         digitalSensors);
                    bool newPowerState = curPoint.PowerState;
                    for (int i = 0; i < sensorsCount; i++)
                    {
                        // A change closes the interval since lastTime[i], which belongs to the old
                        // state, the opposite of newState[i].
                        if (newState[i] != state[i])
                        {
                            TimeSpan ts = curPoint.DateTime - lastTime[i];
                            // Turning on closes an off interval and counts a switch, so TotalCount
                            // counts only off-to-on transitions; for example off at 10:00, on at
                            // 10:05, off at 10:12 gives offTime 5 min, onTime 7 min and a count of
                            // 1.
                            if (newState[i])
                            {
                                offTime[i] += ts;
                                swichCount[i]++;
                            }
                            else onTime[i] += ts;
                            lastTime[i] = curPoint.DateTime;
                            state[i] = newState[i];
                        }
                    }

                    // For power the counter rises on the on-to-off transition instead, so
                    // powerSwitchCount counts switch-offs.
                    if (newPowerState != powerState)
                    {
                        if (newPowerState)
                        {
                            TimeSpan ts = curPoint.DateTime - s0LastTime;
                            s0OffTime += ts;
                            s0LastTime = curPoint.DateTime;
                        }
                        else
                        {
                            TimeSpan ts = curPoint.DateTime - s0LastTime;
                            s0OnTime += ts;
                            s0LastTime = curPoint.DateTime;
                            powerSwitchCount++;
                        }
                        powerState = newPowerState;
                    }
                }

                // After the walk, the interval from each sensor's last change to the last point is
                // still open and is credited to the state decoded at that point.
                int inx2 = points.Count - 1;
                curPoint = points[inx2];
                newState = DigitalSensorCollection.DecodeInputsState(curPoint.DIG_IO, inverted,
                                                                     digitalSensors);
                newVehicleState = curPoint.PowerState;
                for (int i = 0; i < sensorsCount; i++)
                {
                    // When the last change fell on the last point the open interval is empty and
                    // is skipped; continuing the example, a sensor turned on at 10:05 with the
                    // track ending at 10:20 still on adds 15 min to onTime.
                    if (lastTime[i] != curPoint.DateTime)
                    {
                        if (newState[i])
                        {
                            TimeSpan ts = curPoint.DateTime - lastTime[i];
                            onTime[i] += ts;
                            lastTime[i] = curPoint.DateTime;
                        }
                        else
                        {
                            TimeSpan ts = curPoint.DateTime - lastTime[i];
                            offTime[i] += ts;
                            lastTime[i] = curPoint.DateTime;
                        }
                    }
                }
                // This closes the open power interval up to the last point, adding it to the
                // power state there.
                if (s0LastTime != curPoint.DateTime)
                {
                    if (newVehicleState)
                    {
                        TimeSpan ts = curPoint.DateTime - s0LastTime;
                        s0OnTime += ts;
                    }
                    else
                    {
                        TimeSpan ts = curPoint.DateTime - s0LastTime;
                        s0OffTime += ts;
                    }
                }

                // Times are rounded to whole seconds only when stored in a result, so the sums
                // above keep full precision.
                for (int i = 0; i < sensorsCount; i++)
                {
                    reportObject.Results.Add(new DiscreteSensrorResultEvent
                                                 {
                                                     SensorName = digitalSensors[i].Name,
                                                     OnTime = TimeFormatter.TimeRoundToSecond(onTime[i]),
                                                     OffTime = TimeFormatter.TimeRoundToSecond(offTime[i]),
                                                     TotalCount = swichCount[i]
                                                 });
                }
                // The power row uses a resource string in place of a sensor name and is appended
                // after all sensor rows.
                if (powerPin)
                {
                    reportObject.Results.Add(new DiscreteSensrorResultEvent
                                                 {
                                                     SensorName = Properties.Resources.
                                                                      DiscreteSensorsReportBuilder_StandlyPower,
                                                     OnTime = TimeFormatter.TimeRoundToSecond(s0OnTime),
                                                     OffTime = TimeFormatter.TimeRoundToSecond(s0OffTime),
                                                     TotalCount = powerSwitchCount
                                                 });
                }
            }

            return reportObject;
        }

        /// <summary>
        /// Resolves an address for a track point from its Lat and Lon through ReportManager; every
        /// event's Place comes from here.
        /// </summary>
        private string GetPointAddress(RoutePoint p)
        {
            return ReportManager.GetPointAddress(p.Lat, p.Lon);
        }
    }
}
