/*
 * Builds a zone-visit report for a set of vehicles over one period. For each vehicle it loads
 * track points, keeps the valid ones, builds a Route, asks RouteDataProcessor for zone entry and
 * exit records (ZoneFormular), and fills in times and distances within, before and between visits.
 * The per-vehicle results are then summarised grouped by vehicles, grouped by zones, or both, with
 * an optional list of zones no vehicle entered. Preview opens one view per chosen grouping;
 * clicking a row in a view parses the row's message, rebuilds a route for that visit and swaps it
 * onto the map. Building and clicking both change the shared ReportManager.Config route-renderer
 * flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Zone report builder: MakeReport(object) produces the ZonesReportObject, PreviewReport shows
    /// it, and ReportClick reacts to clicks in the shown views.
    /// </summary>
    public class ZonesReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Display name and description come from resources; ReportName is the fixed key "Zones".
        /// </summary>
        public ZonesReportBuilder()
        {
            Name = Properties.Resources.ZonesReportBuilder_Name;
            Description = Properties.Resources.ZonesReportBuilder_Description;
            ReportName = "Zones";
        }

        /// <summary>
        /// The cast throws if the parameters are not ZonesReportParams. Null comes back when the
        /// typed build was cancelled, or when either list exists but is empty; a list left null
        /// does not count as empty. For example, if no vehicle has a terminal or any valid points,
        /// VehicleZoneReports has zero entries and the whole report is dropped.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            var result = MakeReport((ZonesReportParams) reportParams);
            if (result == null || (result.ZoneGroupFormulars != null && result.ZoneGroupFormulars.Count == 0) ||
                (result.VehicleZoneReports != null && result.VehicleZoneReports.Count == 0))
                return null;
            return result;
        }

        /// <summary>
        /// Returns null as soon as CancellationPending is seen, which is checked once per vehicle
        /// and once per zone record.
        /// </summary>
        private ZonesReportObject MakeReport(ZonesReportParams options)
        {
            // Both per-vehicle lists start empty, so the vehicle loop can add to them directly;
            // ZoneGroupFormulars is not set here and is only filled by MakeReportGroupByZones.
            var result = new ZonesReportObject
                         {
                             Name = Name,
                             BeginDateTime = options.BeginDateTime,
                             EndDateTime = options.EndDateTime,
                             OnlyResults = options.OnlyResults,
                             VehicleZoneReports = new List<VehicleZoneReport>(),
                             VehicleReportObject = new VehicleReport(),
                             TabText = Name,
                             VehiclesReportColumns = options.VehiclesColumns,
                             ZonesReportColumns = options.ZonesColumns
                         };

            UpdateProgress(0, Properties.Resources.Reports_LoadingData);
            var beginDate = options.BeginDateTime;
            var endDate = options.EndDateTime;
            var vehicles = options.Vehicles;
            var mapZones = options.ReportZones;

            // CreateRoute runs once per dynamic zone for the report period, before the vehicle
            // loop, so every vehicle is matched against zones prepared for the same interval.
            var dynamicZones = mapZones.Where(z => z is DynamicMapZone).Select(z => z as DynamicMapZone).ToList();
            foreach (var dynamicMapZone in dynamicZones)
            {
                dynamicMapZone.CreateRoute(beginDate, endDate);
            }

            // zeroFormulars receives the zones nobody entered; visitedFormulars keeps one record
            // per zone seen so far and is only filled when ShowUnvisited is set.
            var zeroFormulars = new List<TotalZeroZoneFormular>();
            var visitedFormulars = new List<ZoneFormular>();

            // Map labels for routes are switched to time only; this writes the shared config
            // object, so other route drawing sees the same flags.
            var config = ReportManager.Config;
            config.RouteRendererSettings.ViewTime = true;
            config.RouteRendererSettings.ViewSeconds = config.RouteRendererSettings.ViewDate =
                config.RouteRendererSettings.ViewSpeed = config.RouteRendererSettings.ViewSatteliteCount =
                config.RouteRendererSettings.ViewTemperature = false;
            foreach (var vehicle in vehicles)
            {
                if (CancellationPending)
                {
                    return null;
                }
                // A vehicle without a terminal is skipped and produces neither a VehicleZoneReport
                // nor an ObjectGroup.
                if (vehicle.Terminal == null) continue;
				
                var terminal = vehicle.Terminal;

                var dataTrackList = LoadDataTrack(terminal, beginDate, endDate);
                var filterParams = vehicle.Params.FilterOptions;

                // Points are filtered with this vehicle's own satellite-count and fix-point
                // settings; if none survive, the vehicle is skipped like one without a terminal.
                dataTrackList =
                    RouteDataProcessor.GetValidPoints(dataTrackList, filterParams.ValidSatelliteCount,
                                                      filterParams.IsFilterFixPoint);
                if (dataTrackList.Count == 0)
                    continue;

                // ProcessDataByDays splits the points into Periods, which GetPeriods and
                // CalcDistanceInInterval below read.
                var route = new Route(terminal, beginDate, endDate, dataTrackList);
                route.ProcessDataByDays(filterParams);

                var timeBetweenVisits = TimeSpan.FromSeconds(options.TimeBetweenVisits);
                // TimeBetweenVisits is given in seconds; the resulting records are in list order,
                // and the loops below treat the previous entry in the list as the previous visit.
                var formulars = RouteDataProcessor.FillZonesFormular(route.Periods, mapZones, true, timeBetweenVisits);
                // Stop filtration keeps a record only if its zone is a MapZone, its time in zone
                // reaches that zone's MinimalTimeInZone, and at least one Stop period lies between
                // entry and exit. With a 5-minute minimum, a 3-minute pass is dropped, and so is a
                // 10-minute visit with no stop. TimeInZone here is still the value
                // FillZonesFormular set. Clear and AddRange keep the same list instance.
                if (options.IsNeedStopFiltration)
                {
                    var filteredFormulars = new List<ZoneFormular>();
                    foreach (var formular in formulars)
                    {
                        var zone = formular.Zone as MapZone;
                        if (zone == null) continue;
                        if (formular.TimeInZone < zone.MinimalTimeInZone) continue;
                        var countStops =
                            route.GetPeriods(formular.InputDateTime, formular.OutputDateTime).Where(
                                p => p.PeriodType == RoutePeriodType.Stop).Count();
                        if (countStops == 0) continue;
                        filteredFormulars.Add(formular);
                    }
                    formulars.Clear();
                    formulars.AddRange(filteredFormulars);
                }



                // DateTime.MinValue marks an unknown entry or exit; only records with both times
                // get TimeInZone recalculated, rounded to the second.
                foreach (var formular in formulars)
                {
                    if (formular.InputDateTime != DateTime.MinValue && formular.OutputDateTime != DateTime.MinValue)
                        formular.TimeInZone =
                            TimeFormatter.TimeRoundToSecond(formular.OutputDateTime - formular.InputDateTime);
                }

                // currentFormular is the record just before the one being handled, in list order;
                // lastFormular is the latest earlier record for the same zone, found by scanning
                // backwards, and is reset after use.
                ZoneFormular currentFormular = null;
                ZoneFormular lastFormular = null;
                var formularCount = formulars.Count;
                for (int i = 0; i < formularCount; i++)
                {
                    if (CancellationPending)
                    {
                        return null;
                    }
                    var formular = formulars[i];
                    for (int j = i - 1; j > -1; j--)
                    {
                        if (formulars[j].Zone == formular.Zone)
                        {
                            lastFormular = formulars[j];
                            break;
                        }
                    }
                    // StageBetweenVisits is the distance driven from the last exit of this zone to
                    // this entry; for example, leaving zone A at 10:00 and re-entering at 11:00
                    // gives the distance of 10:00–11:00. On a first visit the field keeps its
                    // default.
                    if (lastFormular != null)
                    {
                        formular.StageBetweenVisits = route.CalcDistanceInInterval(lastFormular.OutputDateTime, formular.InputDateTime);
                        lastFormular = null;
                    }
                    // The gap to the previous record depends on three cases. If the previous
                    // record has no exit, the gap and distance are zero. If this entry comes after
                    // that exit, both are measured from it. Otherwise the visits overlap, for
                    // example when the previous exit is 10:20 and this entry is 10:15. In that
                    // case the last record in list order whose exit is before this entry is used.
                    // If there is none, the fields keep their defaults.
                    if (currentFormular != null)
                    {
                        if (currentFormular.OutputDateTime == DateTime.MinValue)
                        {
                            formular.TimeBeforePreviousZone = TimeSpan.Zero;
                            formular.StageBefore = 0;
                        }
                        else if (formular.InputDateTime >= currentFormular.OutputDateTime)
                        {
                            formular.TimeBeforePreviousZone = formular.InputDateTime - currentFormular.OutputDateTime;
                            formular.StageBefore = route.CalcDistanceInInterval(currentFormular.OutputDateTime, formular.InputDateTime);
                        }
                        else
                        {
                            var beforeFormulars =
                                formulars.Where(o => o.OutputDateTime != DateTime.MinValue && o.OutputDateTime < formular.InputDateTime).ToList();
                            if (beforeFormulars.Count > 0)
                            {
                                var f = beforeFormulars.Last();
                                formular.TimeBeforePreviousZone = formular.InputDateTime - f.OutputDateTime;
                                formular.StageBefore = route.CalcDistanceInInterval(f.OutputDateTime, formular.InputDateTime);
                            }
                        }
                    }
                    // Distance in zone is measured over the interval from the earlier of the two
                    // times to the later one; it is zero when either time is unknown.
                    if (formular.InputDateTime != DateTime.MinValue &&
                        formular.OutputDateTime != DateTime.MinValue)
                    {
                        if (formular.OutputDateTime > formular.InputDateTime)
                        {
                            formular.StageInZone = route.CalcDistanceInInterval(formular.InputDateTime, formular.OutputDateTime);
                        }
                        else
                        {
                            formular.StageInZone = route.CalcDistanceInInterval(formular.OutputDateTime, formular.InputDateTime);
                        }
                    }
                    else
                    {
                        formular.StageInZone = 0;
                    }
                    // A visit that was entered but never left is treated as lasting to the later
                    // of its last track point and the report end. For example, a last point at
                    // 18:40 and an end of 19:00 give 19:00, and TimeInZone and StageInZone are
                    // taken up to that time.
                    if (formular.InputDateTime != DateTime.MinValue &&
                        formular.OutputDateTime == DateTime.MinValue)
                    {
                        var allPoints =
                            dataTrackList.Where(o => o.DateTime >= formular.InputDateTime).ToList();
                        if (dataTrackList.Count > 0)
                        {
                            var delta = endDate - allPoints.Last().DateTime;
                            if (delta.TotalSeconds > 0)
                            {
                                formular.LastPointTime = allPoints.Last().DateTime + delta;
                            }
                            else
                            {
                                formular.LastPointTime = allPoints.Last().DateTime;
                            }
                            formular.TimeInZone =
                                TimeFormatter.TimeRoundToSecond(formular.LastPointTime - formular.InputDateTime);
                            formular.StageInZone = route.CalcDistanceInInterval(formular.InputDateTime, formular.LastPointTime);
                        }
                    }
                    // Attaching the vehicle matters later: grouping by zones and the click handler
                    // read Vehicle from each record.
                    currentFormular = formular;
                    formular.Vehicle = vehicle;
                }

                // ObjectId is the terminal id, which grouping by zones and the click handler use
                // to find this report; Stage is the whole route distance, not only the distance
                // inside zones.
                var vehicleReport = new VehicleZoneReport
                                    {
                                        ObjectName = vehicle.GosNumber,
                                        ObjectId = vehicle.Terminal.Id,
                                        ZoneFormulars = formulars,
                                        ResultFormulars = new List<ResultFormular>(),
                                        Stage = route.Distance,
                                        BeginDateTime = beginDate,
                                        EndDateTime = endDate,
                                    };
                // ObjectGroup is keyed by plate number and terminal id; its totals are left empty
                // here and filled by MakeReportGroupByVehicles.
                var objectGroup = new ObjectGroup
                {
                    VehicleName = vehicle.GosNumber,
                    VehicleId = vehicle.Terminal.Id,
                    DateGroupList = RouteDataProcessor.FillDateGroup(formulars),
                    TotalFormular = new TotalVehicleFormular(),
                    TotalZoneFormularList = new List<TotalZoneFormular>()
                };

                result.VehicleZoneReports.Add(vehicleReport);
                result.VehicleReportObject.ObjectGroupList.Add(objectGroup);
                // Only records whose zone is not yet in visitedFormulars are added, so the list
                // ends up with one record per visited zone.
                if (options.ShowUnvisited)
                {
                    visitedFormulars.AddRange(formulars.Where(f => visitedFormulars.Where(o => o.Zone == f.Zone).Count() == 0));
                }

            }
            if (options.ShowUnvisited)
            {
                // Every report zone with no record in visitedFormulars gets a total row that
                // carries only its name.
                zeroFormulars.AddRange(from z in mapZones where visitedFormulars.Where(f => f.Zone == z).Count() == 0 select new TotalZeroZoneFormular { ZoneName = z.ZoneName });
            }

            // Both groupings can run; each writes different parts of the same result object.
            if (options.GroupByVehicles)
            {
                MakeReportGroupByVehicles(result, zeroFormulars, options);
            }
            if (options.GroupByZones)
            {
                MakeReportGroupByZones(result, zeroFormulars, options);
            }
            return result;
        }

        /// <summary>
        /// One view opens per chosen grouping, each with its own template and click handler. If
        /// both groupings are on, the second title overwrites the first on the shared ReportObject.
        /// </summary>
        public override void PreviewReport(ReportBuilderResult result)
        {
            if (result != null)
            {
                var options = (ZonesReportParams)result.ReportOptions;
                if (options.GroupByVehicles)
                {
                    result.ReportObject.Name = "Отчет по зонам - груп. по объектам";
                    var view = PreviewReport(result, "ZonesGroupByVehicle");
                    view.ReportClick += ReportClick;
                }
                if (options.GroupByZones)
                {
                    result.ReportObject.Name = "Отчет по зонам - груп. по зонам";
                    var view = PreviewReport(result, "ZonesGroupByZones");
                    view.ReportClick += ReportClick;
                }
            }
        }

        /// <summary>
        /// The message holds tabIndex;vehicleId;entry;exit;zoneName, separated by semicolons, and
        /// int.Parse and DateTime.Parse throw if a part is malformed. Only attributes whose name
        /// starts with "Data" load a visit's track. For any other attribute tmpRoute stays empty,
        /// so the map route is cleared.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.Config.Save();

            var options = e.ReportResult.ReportOptions as ZonesReportParams;

            if (e.Message == null || options == null) return;
            // The builder found here is only checked for existence; the handler goes on using this
            // instance's views.
            var builder = ReportManager.Reports.Find(reportBuilder => reportBuilder is ZonesReportBuilder) as ZonesReportBuilder;
            if (builder == null) return;
            var strarr = e.Message.Split(';');

            var tabIndex = int.Parse(strarr[0]);

            var curView = GetView(tabIndex);

            var vehicleId = int.Parse(strarr[1]);
            var inputDate = DateTime.Parse(strarr[2]);

            var zoneOutputDateTime = DateTime.Parse(strarr[3]);
            // An unknown exit becomes DateTime.MaxValue, so the point filter below has no upper
            // bound for an open visit.
            if (zoneOutputDateTime == DateTime.MinValue) zoneOutputDateTime = DateTime.MaxValue;
            var zoneName = strarr[4];
            var newRoute = curView.ReportRoute;
            newRoute.Periods.Clear();
            var tmpRoute = new Route();
            if (e.AttributeName.StartsWith("Data"))
            {
                var report = (ZonesReportObject)curView.ReportResult.ReportObject;
                DateTime inputDt;
                DateTime outputDt;
                Vehicle vehicle;
                // The record is matched by zone name and exact entry time; if either lookup fails
                // the handler returns and leaves the map unchanged. The shown interval starts at
                // the previous zone's exit, or at midnight of the entry day when the gap is zero.
                // For example, entry at 14:30 with a 45-minute gap starts at 13:45, and with no
                // gap it starts at 00:00.
                if (options.GroupByZones)
                {
                    var vehicleZoneReport = report.VehicleZoneReports.Where(vr => vr.ObjectId == vehicleId).FirstOrDefault();
                    if (vehicleZoneReport == null)
                        return;
                    var zoneFormular =
                        vehicleZoneReport.ZoneFormulars.Find(
                            formular => formular.Zone.ZoneName == zoneName && formular.InputDateTime == inputDate);
                    if (zoneFormular == null)
                        return;
                    inputDt = zoneFormular.TimeBeforePreviousZone.Equals(TimeSpan.Zero)
                                  ? inputDate.Date
                                  : zoneFormular.InputDateTime.Add(-zoneFormular.TimeBeforePreviousZone);
                    outputDt = zoneFormular.OutputDateTime == DateTime.MinValue
                                   ? zoneOutputDateTime
                                   : zoneFormular.OutputDateTime;
                    vehicle = zoneFormular.Vehicle;
                }
                else
                {
                    // Grouping by vehicles goes through the day group of the entry date and the
                    // zone data with the same entry time; the vehicle comes from the options by
                    // terminal id.
                    var objectGroup = report.VehicleReportObject.ObjectGroupList.Where(og => og.VehicleId == vehicleId).
                        FirstOrDefault();
                    if (objectGroup == null)
                        return;
                    var dateGroup = objectGroup.DateGroupList.Find(dg => dg.Date == inputDate.Date);
                    var zoneData = dateGroup.ZoneDataList.Find(zd => zd.InputDateTime == inputDate);
                    inputDt = zoneData.TimeBefore.Equals(TimeSpan.Zero) 
                                    ? inputDate.Date 
                                    : zoneData.InputDateTime.Add(-zoneData.TimeBefore);
                    outputDt = zoneData.OutputDateTime == DateTime.MinValue ? zoneOutputDateTime : zoneData.OutputDateTime;
                    vehicle = options.Vehicles.Find(v => v.Terminal.Id == vehicleId);
                }

                // The whole period is reloaded and then cut to the visit interval; GetValidPoints
                // is not applied here, only the day split with the vehicle's filter settings.
                var dataTrackList = LoadDataTrack(vehicle.Terminal, options.BeginDateTime, options.EndDateTime);
                var points = dataTrackList.Where(p => p.DateTime >= inputDt && p.DateTime <= outputDt).ToList();
                tmpRoute = new Route(vehicle.Terminal, options.BeginDateTime,
                                     options.EndDateTime, points);
                var filterParams = vehicle.Params.FilterOptions;
                tmpRoute.ProcessDataByDays(filterParams);

            }

            // Periods of every report route are cleared first. Then the view's existing route
            // object gets the new periods and terminal, so the instance stays the same while its
            // content is replaced.
            foreach (Route route in ReportManager.ReportRoutes)
            {
                route.Periods.Clear();
            }

            newRoute.Periods.Clear();
            foreach (var period in tmpRoute.Periods)
            {
                newRoute.Periods.Add(period);
            }
            
            newRoute.Terminal = tmpRoute.Terminal;
            // Host routes are cleared and RouteDeleted is raised before RouteBuilded, then the
            // route is rescaled to the current map scale and the map is scaled, shown and redrawn.
            ReportManager.Host.Routes.Clear();
            ReportManager.RouteDeleted(newRoute);
            curView.ReportRoute = newRoute;
            ReportManager.RouteBuilded(newRoute);
            newRoute.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
			ReportManager.Host.ScaleMap(newRoute);
            ReportManager.Host.ShowMap();
            ReportManager.GisManager.CurrentMapControl.Refresh();

        }

        /// <summary>
        /// Returns without setting ZoneGroupFormulars when no zones were chosen. All records from
        /// every vehicle are merged, sorted by entry time and grouped by zone name, so zones
        /// sharing a name end up in one group. Records with an unknown entry (MinValue) sort first.
        /// </summary>
        private void MakeReportGroupByZones(ZonesReportObject report, List<TotalZeroZoneFormular> zeroFormulars, ZonesReportParams options)
        {
            var zones = options.ReportZones;
            if (zones.Count == 0)
                return;

            var config = ReportManager.Config;
            config.RouteRendererSettings.ViewTime = true;
            config.RouteRendererSettings.ViewSeconds = config.RouteRendererSettings.ViewDate =
                config.RouteRendererSettings.ViewSpeed = config.RouteRendererSettings.ViewSatteliteCount =
                config.RouteRendererSettings.ViewTemperature = false;

            List<ZoneFormular> formulars = new List<ZoneFormular>();
            foreach (var vehicleZoneReport in report.VehicleZoneReports)
            {
                formulars.AddRange(vehicleZoneReport.ZoneFormulars);
            }

            var zonesFormulars = from o in formulars
                                 orderby o.InputDateTime
                                 group o by o.Zone.ZoneName;
            List<ZoneGroupFormular> zonesGroupFormulars = new List<ZoneGroupFormular>();

            foreach (var zoneFormular in zonesFormulars)
            {
                ZoneGroupFormular zoneGroupFormular = new ZoneGroupFormular
                                                      {
                                                          ZoneName = zoneFormular.Key,
                                                          ZoneVisits = new List<ZoneVisit>()
                                                      };
                // Counter numbers the visits of one zone from 1 in entry-time order across all
                // vehicles.
                int counter = 1;
                foreach (var formular in zoneFormular)
                {

                    TimeSpan timeInZone = TimeFormatter.TimeRoundToSecond(formular.TimeInZone);

                    ZoneVisit visitFormular = new ZoneVisit
                                              {
                                                  Vehicle = formular.Vehicle,
                                                  VehicleName = formular.Vehicle.GosNumber,
                                                  VehicleId = formular.Vehicle.Terminal.Id,
                                                  InputTime = formular.InputDateTime,
                                                  OutputTime = formular.OutputDateTime,
                                                  Duration = timeInZone,
                                                  Counter = counter,
                                                  StageInZone = formular.StageInZone,
                                                  StageFromLastVisit = formular.StageBetweenVisits,
                                                  ZoneFormular = formular,
                                                  ZoneName = formular.Zone.ZoneName
                                              };

                    counter++;
                    zoneGroupFormular.ZoneVisits.Add(visitFormular);
                }
                zoneGroupFormular.TotalVisits = zoneGroupFormular.ZoneVisits.Count;

                zoneGroupFormular.VehiclesVisits = new List<VehicleVisitsResult>();

                // Visits of the zone are grouped again per Vehicle object, still in entry-time
                // order.
                var vehiclesVisitsGroup = from o in
                                              zoneGroupFormular.ZoneVisits
                                          orderby o.InputTime
                                          group o by o.Vehicle;

                foreach (var visitGroup in vehiclesVisitsGroup)
                {
                    // VehicleId is taken from Terminal.Id here, the same id that ObjectId holds,
                    // so First and Single below find the vehicle's report.
                    VehicleVisitsResult vehicleVisitsResult = new VehicleVisitsResult
                                                              {
                                                                  Vehicle = visitGroup.Key,
                                                                  VehicleName = visitGroup.Key.GosNumber,
                                                                  VehicleId = visitGroup.Key.Terminal.Id,
                                                                  Total = visitGroup.Count(),
                                                                  TotalDuration = TimeSpan.FromSeconds(0)
                                                              };
                    var dayGroups = from o in visitGroup
                                    group o by o.InputTime.Date;

                    // VehicleCount numbers a vehicle's visits per day, restarting at 1 each day,
                    // while duration and in-zone distance are summed over all days.
                    foreach (var dayGroup in dayGroups)
                    {
                        int i = 1;
                        foreach (var visit in dayGroup)
                        {
                            visit.VehicleCount = i;
                            vehicleVisitsResult.TotalDuration += visit.Duration;
                            vehicleVisitsResult.TotalStageInZone += visit.StageInZone;
                            i++;
                        }
                    }

                    // Time out of zone is the report period minus this vehicle's time in this
                    // zone; for example, a 24-hour period with 3 hours inside gives 21 hours.
                    // First throws if no report has this id, and Single throws if more than one
                    // does.
                    var vehicleZoneReport = report.VehicleZoneReports.Where(v => v.ObjectId == vehicleVisitsResult.VehicleId).First();
                    vehicleVisitsResult.TotalDurationOutOfZone =
                        vehicleZoneReport.EndDateTime - vehicleZoneReport.BeginDateTime - vehicleVisitsResult.TotalDuration;
                    // An open visit's OutputTime is MinValue, so it never raises the maximum exit
                    // time.
                    vehicleVisitsResult.FirstInputDateTime = visitGroup.Min(v => v.InputTime);
                    vehicleVisitsResult.LastOutputDateTime = visitGroup.Max(v => v.OutputTime);

                    var vehicleFullZoneReport = report.VehicleZoneReports.Single(v => v.ObjectId == vehicleVisitsResult.VehicleId);
                    // Out-of-zone distance is the whole route distance minus the distance inside
                    // this zone; for example, 80 km total with 20 km inside gives 60 km.
                    vehicleVisitsResult.TotalStage = vehicleFullZoneReport.Stage;
                    vehicleVisitsResult.TotalStageOutOfZone = vehicleVisitsResult.TotalStage - vehicleVisitsResult.TotalStageInZone;

                    // Zone totals accumulate per vehicle, and the time sums are rounded to the
                    // second after each addition.
                    zoneGroupFormular.TotalDuration += vehicleVisitsResult.TotalDuration;
                    zoneGroupFormular.TotalDurationOutOfZone += vehicleVisitsResult.TotalDurationOutOfZone;
                    zoneGroupFormular.TotalStageInZone += vehicleVisitsResult.TotalStageInZone;
                    zoneGroupFormular.TotalStageOutOfZone += vehicleVisitsResult.TotalStageOutOfZone;
                    zoneGroupFormular.TotalDuration = TimeFormatter.TimeRoundToSecond(zoneGroupFormular.TotalDuration);
                    zoneGroupFormular.TotalDurationOutOfZone =
                        TimeFormatter.TimeRoundToSecond(zoneGroupFormular.TotalDurationOutOfZone);
                    zoneGroupFormular.VehiclesVisits.Add(vehicleVisitsResult);
                }

                // Distance out of zone is set to the sum over the zone's vehicles, the same values
                // added up in the loop.
                zoneGroupFormular.TotalStageOutOfZone =
                    zoneGroupFormular.VehiclesVisits.Sum(v => v.TotalStageOutOfZone);

                zoneGroupFormular.FirstInputDateTime = zoneGroupFormular.ZoneVisits.Min(v => v.InputTime);
                zoneGroupFormular.LastOutputDateTime = zoneGroupFormular.ZoneVisits.Max(v => v.OutputTime);
                zonesGroupFormulars.Add(zoneGroupFormular);
            }

            // TotalVisits flattens all visits, zone group by zone group, in each group's
            // entry-time order.
            report.ZoneGroupFormulars = zonesGroupFormulars;
            report.TotalVisits = new List<ZoneVisit>();
            foreach (ZoneGroupFormular formular in zonesGroupFormulars)
            {
                report.TotalVisits.AddRange(formular.ZoneVisits);
            }

            report.TotalZeroZoneFormularList = zeroFormulars;

            UpdateProgress(100, Properties.Resources.ZonesReportBuilder_MakeReportGroupByZones_Success);
        }

        /// <summary>
        /// Each report's ObjectGroup is found by plate number, so two vehicles with the same plate
        /// share the first group. The whole body runs inside a try with an empty catch: any
        /// exception silently ends the loop, leaving later vehicles without totals and
        /// TotalZeroZoneFormularList unset.
        /// </summary>
        private static void MakeReportGroupByVehicles(ZonesReportObject report, List<TotalZeroZoneFormular> zeroFormulars, ZonesReportParams options)
        {
            try
            {
                foreach (VehicleZoneReport zoneReport in report.VehicleZoneReports)
                {
                    ObjectGroup objectGroup =
                        report.VehicleReportObject.ObjectGroupList.Find(
                            group => group.VehicleName == zoneReport.ObjectName);
                    // endTime is the length of the report period, the base for all time
                    // percentages below.
                    TimeSpan endTime = zoneReport.EndDateTime - zoneReport.BeginDateTime; 

                    List<ZoneFormular> formulars = zoneReport.ZoneFormulars;
                    var result = from p in formulars
                                 group p by p.Zone.ZoneName;

                    foreach (var formularse in result)
                    {
                        TotalZoneFormular totalFormular = new TotalZoneFormular
                                                          {
                                                              ZoneName = formularse.Key
                                                          };
                        // Time and distance are summed only for records with a known entry, but
                        // VisitCount counts every record of the zone.
                        foreach (ZoneFormular formular in formularse)
                        {
                            if (formular.InputDateTime != DateTime.MinValue)
                            {
                                totalFormular.TimeInZone += TimeFormatter.TimeRoundToSecond(formular.TimeInZone);
                                totalFormular.StageInZone += formular.StageInZone;
                            }
                        }
                        // Percentages fall back to 0 for a zero-length period or a zero route
                        // distance. For example, a 10-hour period with 2h30 inside gives 25% in
                        // and 75% out. A route of 80 km with 20 km inside gives 25% in and 75%
                        // out.
                        totalFormular.TimeInZonePers = endTime.TotalSeconds > 0 ? 100 * totalFormular.TimeInZone.TotalSeconds / endTime.TotalSeconds : 0;
                        totalFormular.VisitCount = formularse.Count(p => true);
                        totalFormular.TimeOutOfZone =
                            TimeFormatter.TimeRoundToSecond(endTime - totalFormular.TimeInZone);

                        totalFormular.StageOutOfZone = zoneReport.Stage - totalFormular.StageInZone;

                        totalFormular.StageOutOfZonePers = (zoneReport.Stage > 0 ? 100*totalFormular.StageOutOfZone/zoneReport.Stage : 0);
                        totalFormular.StageInZonePers = (zoneReport.Stage > 0 ? 100 * totalFormular.StageInZone / zoneReport.Stage : 0);

                        totalFormular.TimeOutOfZonePers = endTime.TotalSeconds > 0 ? 100 * totalFormular.TimeOutOfZone.TotalSeconds / endTime.TotalSeconds : 0;

                        objectGroup.TotalZoneFormularList.Add(totalFormular);
                    }
                    // Time in all zones comes from CalcTimeInZones over every record, before
                    // CalcTotalFormular runs; Distance is added afterwards.
                    objectGroup.TotalFormular.TimeInZones =
                        TimeFormatter.TimeRoundToSecond(RouteDataProcessor.CalcTimeInZones(formulars));
                    objectGroup.CalcTotalFormular();
                    objectGroup.TotalFormular.Distance += zoneReport.Stage;
                    // Time out of zones is the period minus time in zones, and TotalAnalysTime
                    // adds the two back together, each rounded to the second.
                    objectGroup.TotalFormular.TimeOutOfZones =
                            TimeFormatter.TimeRoundToSecond(endTime - objectGroup.TotalFormular.TimeInZones);
                    objectGroup.TotalFormular.TotalAnalysTime =
                        TimeFormatter.TimeRoundToSecond(objectGroup.TotalFormular.TimeInZones +
                                              objectGroup.TotalFormular.TimeOutOfZones);
                }
                report.TotalZeroZoneFormularList = zeroFormulars;
            }  
            catch
            {
            }
        }

        /// <summary>
        /// A flat row of time, zone name, plate number, action text and distance since the previous
        /// event.
        /// </summary>
        public class ReportRow
        {
            public DateTime Time { get; set; }
            public string ZoneName { get; set; }
            public string GosNumber { get; set; }
            public string Action { get; set; }
            public double DistanceAfterLastEvent { get; set; }
        }

    }
}
