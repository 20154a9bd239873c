/*
 * Finds loading-to-unloading trips for each selected vehicle and assembles them into a report,
 * with optional overall totals and an optional tally sheet. MakeReport tags the chosen zones as
 * loading or unloading, then runs FindVoyages per vehicle. FindVoyages turns the vehicle's ordered
 * zone visits into voyages, completing each one through FinishPreviewVoyage and grouping them into
 * routes with FindRoutes. FillTotals merges those routes across vehicles, and BuildTallySheet
 * regroups them by point names. Clicking a voyage row in the previewed report rebuilds that
 * voyage's track and shows it on the map.
 */
namespace ZalbeNex.Reporting.Builders
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;

  using ZalbeNex.Data.DeviceProfiles;
  using ZalbeNex.Data.DeviceProfiles.Sensors;
  using ZalbeNex.Data.MapZones;
  using ZalbeNex.Data.Routes;
  using ZalbeNex.Data.Vehicles;
  using ZalbeNex.Reporting.Base;
  using ZalbeNex.Reporting.Objects;
  using ZalbeNex.Reporting.Options.Params;
  using ZalbeNex.Reporting.Properties;

  public class DumpersVoyagesReportBuilder : ReportBaseBuilder
  {
    public DumpersVoyagesReportBuilder()
    {
      // ReportName also serves as the template key that PreviewReport passes when it opens the
      // main view.
      this.ReportName = "DumpersVoyages";
      this.Name = Resources.DumpersVoyagesReportBuilder_Name;
      this.Description = Resources.DumpersVoyagesReportBuilder_Description;
    }

    protected override ReportBaseObject MakeReport(object reportParams)
    {
      var options = (DumpersVoyagesReportParams)reportParams;
      var reportObject = new DumpersVoyagesReportObject
                       {
                         BeginDateTime = options.BeginDateTime,
                         EndDateTime = options.EndDateTime,
                         Name = this.Name,
                         TabText = this.Name,
                         IsTotalsReport = options.IsOnlyTotalsReport,
                         IsTallySheetIncluded = options.IsTallySheetIncluded,
                         UserName = ReportManager.LoginManager.CurrentUserName,
                         ReportColumns = options.ReportColumns
                       };
      // Loading zones come first and unloading zones follow, each wrapped with its type so
      // FindVoyages can classify every zone visit.
      var zones = options.LoadingZones.Select(zone => new Zone(zone) { Type = ZoneType.Loading }).ToList();
      zones.AddRange(options.UnloadingZones.Select(zone => new Zone(zone) { Type = ZoneType.Unloading }));
      // Dynamic zones build their routes for the report period before any vehicle is processed.
      foreach (var zone in zones.Where(z => z.UnderlayingZone is DynamicMapZone))
      {
        ((DynamicMapZone)zone.UnderlayingZone).CreateRoute(options.BeginDateTime, options.EndDateTime);
      }

      int progress = 0;
      // Each vehicle adds an equal integer share of progress: with 4 vehicles the step is 25 (25,
      // 50, 75, 100); with 3 it is 33, ending at 99.
      var step = 100 / options.Vehicles.Count;
      foreach (var vehicle in options.Vehicles)
      {
        var voyages = this.FindVoyages(options, vehicle, zones);
        // FindVoyages returns null for a vehicle with no track, a required truck sensor that is
        // missing, or no voyages, so that vehicle is left out.
        if (voyages != null)
        {
          reportObject.GroupedVoyages.Add(voyages);
        }

        progress += step;
        this.UpdateProgress(progress, Resources.Reports_DataProcess);
        if (this.CancellationPending)
        {
          return null;
        }
      }

      if (reportObject.GroupedVoyages.Count == 0)
      {
        return null;
      }

      // Totals pool every vehicle's routes, so FillTotals can merge matching routes from different
      // vehicles.
      if (options.IsOnlyTotalsReport)
      {
        ////Totals
        var routes = new List<DumperRoute>();
        int tippings = 0;
        int countVoyages = 0;
        foreach (var groupedVoyagese in reportObject.GroupedVoyages)
        {
          routes.AddRange(groupedVoyagese.Routes);
          tippings += groupedVoyagese.TotalTippings;
          countVoyages += groupedVoyagese.Voyages.Count;
        }

        reportObject.Totals = this.FillTotals(routes);
        reportObject.Totals.TotalTippings = tippings;
        reportObject.Totals.VoyagesCount = countVoyages;
      }

      if (this.CancellationPending)
      {
        return null;
      }

      if (options.IsTallySheetIncluded)
      {
        // A null tally sheet means cancellation was noticed inside BuildTallySheet, so the whole
        // report is dropped.
        var tallySheet = this.BuildTallySheet(reportObject.GroupedVoyages);
        if (tallySheet == null)
        {
          return null;
        }

        reportObject.TallySheet = tallySheet;
      }

      return reportObject;
    }

    protected override void ReportClick(object sender, ReportClickEventArgs e)
    {
      if (e.Message != null)
      {
        // The message is "tab;terminalId;voyageNumber" with a 1-based voyage number, so "0;17;3"
        // selects the third voyage (index 2) of terminal 17 in tab 0.
        var splitted = e.Message.Split(';');
        int tabIndex = int.Parse(splitted[0]);
        int terminalId = int.Parse(splitted[1]);
        int index = int.Parse(splitted[2]) - 1;
        var view = this.GetView(tabIndex);
        var reportObject = (DumpersVoyagesReportObject)view.ReportResult.ReportObject;
        var vehicle = ReportManager.Vehicles.Where(v => v.Id.Equals(terminalId)).FirstOrDefault();
        if (vehicle == null)
        {
          return;
        }

        // The first group with this terminal id supplies the voyage list; a missing group means
        // nothing is shown.
        var voyages =
          reportObject.GroupedVoyages.Where(gr => gr.TerminalId.Equals(terminalId)).Select(gr => gr.Voyages).FirstOrDefault();
        if (voyages == null)
        {
          return;
        }

        var voyage = voyages[index];
        // The periods of the currently shown route are cleared before it is replaced by the route
        // for the clicked voyage's interval.
        view.ReportRoute.Periods.Clear();
        var route = this.CreateRoute(vehicle, voyage.BeginDateTime, voyage.EndDateTime, false);
        view.ReportRoute = route;
        // The new route is rescaled to the current map scale before the map is fitted to it and
        // shown.
        route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
        ReportManager.Host.ScaleMap(route);
        ReportManager.RouteBuilded(route);
        ReportManager.Host.ShowMap();
      }
    }

    public override void PreviewReport(ReportBuilderResult result)
    {
      if (result != null)
      {
        result.ReportObject.Name = this.Name;
        var reportView = this.PreviewReport(result, this.ReportName);
        reportView.ReportClick += this.ReportClick;
        var reportParam = ((DumpersVoyagesReportParams)result.ReportOptions);
        if (reportParam.IsTallySheetIncluded)
        {
          // The same report object is renamed after the main preview and handed to the tally-sheet
          // template as a second view.
          result.ReportObject.Name = "Учетный лист";
          result.ReportObject.TabText = "Учетный лист";
          this.PreviewReport(result, "DumpersVoyagesTallySheet");
        }
      }
    }

    /// <summary>
    /// Returns null when there is no track, when tippings are required but the profile has no truck
    /// sensor, or when no voyage is completed.
    /// </summary>
    private DumperVoyages FindVoyages(DumpersVoyagesReportParams options, Vehicle vehicle, IEnumerable<Zone> zones)
    {
      var voyages = new DumperVoyages { GosNumber = vehicle.GosNumber, TerminalId = vehicle.Id };
      var track = this.LoadDataTrack(vehicle.Terminal, options.BeginDateTime, options.EndDateTime);
      if (track.Count == 0)
      {
        return null;
      }

      var truckSensor = vehicle.Terminal.Profile.Sensors.GetSensor<TruckSensor>();
      if (options.IsTippingsConsidered && truckSensor == null)
      {
        return null;
      }

      var route = new Route(vehicle.Terminal, options.BeginDateTime, options.EndDateTime, track);
      // Track data is filtered per day with the vehicle's own filter options before zone visits
      // are computed.
      route.ProcessDataByDays(vehicle.Params.FilterOptions);
      var minInterval = options.UseMinimalTimeBetweenVisits
                          ? TimeSpan.FromSeconds(options.MinimalTimeBetweenVisits)
                          : TimeSpan.Zero;
      // Each formular is one visit to a zone, with entry and exit times; minInterval applies only
      // when the option is enabled.
      var formulars = RouteDataProcessor.FillZonesFormular(route.Periods, zones, true, minInterval);

      // Holds the currently open voyage, which runs from entering a loading zone until the next
      // loading-zone entry.
      DumperVoyage voyageDuration = null;

      int voyageNumber = 1;
      // The 1-based position of the current visit, compared with the visit count to spot the last
      // visit.
      int zoneIndex = 1;

      bool isIncludeIncomplete = options.IsIncludeIncomplete;
      foreach (var zoneFormular in formulars)
      {
        var zone = (Zone)zoneFormular.Zone;
        if (zone.Type == ZoneType.Loading)
        {
          // Entering a loading zone closes the open voyage at this entry time, numbers it, and
          // starts a new one. For visits L1 08:00, U1 08:40, L1 09:30, the first voyage runs 08:00
          // to 09:30 with U1 as its unloading zone.
          if (voyageDuration != null)
          {
            this.FinishPreviewVoyage(voyageDuration, route, vehicle, zoneFormular);
            voyages.Voyages.Add(voyageDuration);
            voyageDuration.VoyageNumber = voyageNumber++;
          }

          voyageDuration = new DumperVoyage
                           {
                             BeginDateTime = zoneFormular.InputDateTime,
                             LoadingZone = zone.UnderlayingZone,
                             LoadingPoint = zone.ZoneName
                           };
        }
        else if (zone.Type == ZoneType.Unloading && voyageDuration != null)
        {
          // Unloading visits that come before any loading visit are ignored. An unloading zone is
          // recorded only if the dumper actually tipped there, when tippings are considered.
          if (this.IsUnloading(track, zoneFormular, options.IsTippingsConsidered, vehicle.Terminal.Profile, truckSensor))
          {
            voyageDuration.UnloadingZones.Add(zone.UnderlayingZone);
          }

          if (isIncludeIncomplete)
          {
            // If the last visit is an unloading one, the still-open voyage is closed at this entry
            // time. Without this step, the final voyage would be dropped because it has no
            // following loading visit.
            if (formulars.Count() == zoneIndex)
            {
              if (voyageDuration.EndDateTime == default(DateTime))
              {
                this.FinishPreviewVoyage(voyageDuration, route, vehicle, zoneFormular);
                voyages.Voyages.Add(voyageDuration);
                voyageDuration.VoyageNumber = voyageNumber++;
              }
            }
          }
        }

        zoneIndex++;
      }

      // FindRoutes runs before the empty check and clears the zone references on every voyage.
      voyages.Routes = this.FindRoutes(voyages.Voyages, options.IsTippingsConsidered);
      if (voyages.Voyages.Count == 0)
      {
        return null;
      }

      // Aggregate without a seed needs at least one voyage, which the check above ensures; it sums
      // tippings and stage in one pass.
      var total = voyages.Voyages.Select(
        v => new Tuple<int, double>(v.TippingsCount, v.Stage)).Aggregate(
        (a, b) => new Tuple<int, double>(a.Item1 + b.Item1, a.Item2 + b.Item2));
      voyages.TotalTippings = total.Item1;
      voyages.Stage = total.Item2;
      return voyages;
    }

    private bool IsUnloading(IEnumerable<RoutePoint> points, ZoneFormular zone, bool isTippingsConsidered, DeviceProfile profile, TruckSensor truckSensor)
    {
      // The sensor is only used when tippings are considered, and FindVoyages has already returned
      // null in that case if the sensor is missing. The visit window includes both its entry and
      // exit times.
      return !isTippingsConsidered ||
             points.Where(p => p.DateTime >= zone.InputDateTime && p.DateTime <= zone.OutputDateTime).Any(
               p => truckSensor.IsUnloading(profile, p.DIG_IO));
    }

    private void FinishPreviewVoyage(DumperVoyage voyage, Route route, Vehicle vehicle, ZoneFormular zone)
    {
      var sensor = vehicle.Terminal.Profile.Sensors.GetSensor<TruckSensor>();
      // A voyage ends at the entry time of the visit that closes it.
      voyage.EndDateTime = zone.InputDateTime;

      var periods = route.Periods.GetInterval(voyage.BeginDateTime, voyage.EndDateTime);
      if (sensor != null)
      {
        // Without a truck sensor, TippingsCount keeps its default value.
        voyage.TippingsCount = this.CalculateTippings(periods, sensor, vehicle.Terminal.Profile);
      }

      voyage.Stage = periods.Select(p => p.CalcStage()).Sum();
      // Several unloading zones are joined as "A, B"; with none, UnloadingPoint is left unset.
      if (voyage.UnloadingZones.Count > 0)
      {
        var sb = new StringBuilder();
        sb.Append(voyage.UnloadingZones[0].ZoneName);
        for (var i = 1; i < voyage.UnloadingZones.Count; i++)
        {
          sb.Append(", ");
          sb.Append(voyage.UnloadingZones[i].ZoneName);
        }

        voyage.UnloadingPoint = sb.ToString();
      }
    }

    /// <summary>
    /// Counts rising edges of the unloading signal across all points in order, with the state
    /// carried between periods: unloading states F, T, T, F, T give 2, and a first point already
    /// unloading counts as 1.
    /// </summary>
    private int CalculateTippings(IEnumerable<RoutePeriodBase> periods, TruckSensor sensor, DeviceProfile profile)
    {
      var tippingsStart = false;
      int tippings = 0;
      foreach (var period in periods)
      {
        foreach (var point in period.Points)
        {
          var isTippingsStart = sensor.IsUnloading(profile, point.DIG_IO);
          if (!tippingsStart)
          {
            if (isTippingsStart)
            {
              tippings++;
            }
          }

          tippingsStart = isTippingsStart;
        }
      }

      return tippings;
    }

    private List<DumperRoute> FindRoutes(IEnumerable<DumperVoyage> voyages, bool isTippingsConsidered)
    {
      var routes = new List<DumperRoute>();
      foreach (var voyage in voyages)
      {
        var loadingZone = voyage.LoadingZone;
        var unloadingZones = voyage.UnloadingZones;
        // Voyages share a route when they have the same loading zone object and unloading lists
        // that ZonesListComparer judges equal.
        var route = routes.Where(r => r.LoadingZone == loadingZone && ZonesListComparer.EqualTo(r.UnloadingZones, unloadingZones)).FirstOrDefault() ??
                    new DumperRoute
                    {
                      LoadingZone = loadingZone,
                      UnloadingZones = unloadingZones,
                      LoadingPoint = voyage.LoadingPoint,
                      UnloadingPoint = voyage.UnloadingPoint
                    };
        // When tippings are considered, voyages without a tipping add neither count nor stage.
        if (!isTippingsConsidered || voyage.TippingsCount > 0)
        {
          route.VoyagesCount++;
          route.TotalStage += voyage.Stage;
        }

        // A route enters the list only when its first counted voyage arrives, so routes whose
        // voyages were all skipped never appear; the Contains check stops an existing route from
        // being added twice.
        if (route.VoyagesCount == 1 && !routes.Contains(route))
        {
          routes.Add(route);
        }

        // The zone references now live only in the routes.
        voyage.LoadingZone = null;
        voyage.UnloadingZones = null;
      }

      foreach(var route in routes)
      {
        // Every listed route has at least one counted voyage, so the divisor is at least 2; a
        // total of 30 over 3 voyages gives 5.
        route.AverageStage = route.TotalStage/(2 * route.VoyagesCount);
      }

      // Routes are ordered by loading point name.
      routes.Sort((r1, r2) => r1.LoadingPoint.CompareTo(r2.LoadingPoint));
      return routes;
    }

    /// <summary>
    /// Merges routes from all vehicles: groups by loading zone object, then combines routes with
    /// equal unloading lists by summing stage and count and recomputing the average.
    /// </summary>
    private DumpersVoyagesTotals FillTotals(List<DumperRoute> routes)
    {
      var reportTotals = new DumpersVoyagesTotals();
      foreach (var route in routes)
      {
        var stage = route.TotalStage;
        var group = reportTotals.AllRoutes.Where(r => r.LoadingZone == route.LoadingZone).FirstOrDefault();
        DumperRoute rote = null;
        if (group == null)
        {
          group = new DumperRouteGroup
                                       {
                                         LoadingPoint = route.LoadingPoint,
                                         LoadingZone = route.LoadingZone
                                       };
          reportTotals.AllRoutes.Add(group);
        }
        else
        {
          rote =
            group.Routes.Where(r => ZonesListComparer.EqualTo(r.UnloadingZones, route.UnloadingZones))
                        .FirstOrDefault();
        }

        if (rote == null)
        {
          // A copy is stored, so later merges do not alter the per-vehicle route objects.
          group.Routes.Add(route.Copy());
        }
        else
        {
          rote.TotalStage += route.TotalStage;
          rote.VoyagesCount += route.VoyagesCount;
          rote.AverageStage = rote.TotalStage/(2*rote.VoyagesCount);
        }

        group.TotalVoyages += route.VoyagesCount;
        reportTotals.TotalStage += stage;
      }

      return reportTotals;
    }

    private List<GroupedRoutes> BuildTallySheet(IEnumerable<DumperVoyages> dumpersVoyages)
    {
      // Each row is one vehicle's route, grouped by loading point name and then unloading point
      // name; this compares names rather than zone objects, unlike FillTotals.
      var tallySheet = dumpersVoyages.SelectMany(v => v.Routes, (v, r) => new { GosNumber = v.GosNumber, Route = r })
          .GroupBy(v => v.Route.LoadingPoint)
          .Select(grp => new GroupedRoutes
                         {
                           LoadingPoint = grp.Key,
                           Routes = grp.GroupBy(r => r.Route.UnloadingPoint)
                           .Select(grouped => new RouteVoyagesStats
                                              {
                                                Footer = string.Format("{0} - {1}", grp.Key, grouped.Key),
                                                Routes =
                                                  grouped.Select(
                                                    rt =>
                                                    new DumperRouteInfo
                                                    {
                                                      AverageStage = rt.Route.AverageStage,
                                                      GosNumber = rt.GosNumber,
                                                      LoadingPoint = grp.Key,
                                                      TotalStage = rt.Route.TotalStage,
                                                      UnloadingPoint = grouped.Key,
                                                      VoyagesCount = rt.Route.VoyagesCount
                                                    }).ToList()
                                              }).ToList()
                         }).ToList();

      // Cancellation here returns null, which makes MakeReport discard the report.
      if (this.CancellationPending)
      {
        return null;
      }

      foreach (var routes in tallySheet)
      {
        foreach (var route in routes.Routes)
        {
          foreach (var info in route.Routes)
          {
            route.TotalVoyagesCount += info.VoyagesCount;
          }

          routes.TotalVoyages += route.TotalVoyagesCount;
          // Each unloading group comes from GroupBy and so has at least one row; its first row
          // supplies the footer's point names.
          var routeInfo = route.Routes[0];
          route.Footer = string.Format(
            "{0} - {1}", routeInfo.LoadingPoint, routeInfo.UnloadingPoint);
        }
      }

      return tallySheet;
    }
  }
}
