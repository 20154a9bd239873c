using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Params;

namespace ZalbeNex.Core.RouteControl
{
    /// <summary>
    /// The route trips report (ZalbeNex.Reporting's RouteControlReportBuilder) on the route control's routes:
    /// a day of one route, or of one vehicle on all the routes, with the route control's settings, built and
    /// shown by the report manager.
    /// </summary>
    public class RouteControlReportBuilder : ZalbeNex.Reporting.Builders.RouteControlReportBuilder
    {
        public RouteControlReportBuilder(RouteManager routeManager)
        {
            RouteManager = routeManager;
            ReportManager = routeManager.ReportManager;
        }

        public RouteManager RouteManager { get; private set; }

        /// <summary>
        /// The day of the route of this name: the trips of the vehicles that its timetable puts on it.
        /// </summary>
        public void PrepareReportByRouteName(string routeName, DateTime date)
        {
            var options = DayOptions(date);
            options.Tracks = options.AllTracks.Where(t => t.Name == routeName).ToList();
            options.BuildRoutesReport = true;
            ReportManager.BuildReportWithoutValidation(this, options);
        }

        /// <summary>
        /// The day of the vehicle of this registration number, on the routes that the timetables put it on.
        /// </summary>
        public void PrepareReportForVehicle(string regNumber, DateTime date)
        {
            var options = DayOptions(date);
            options.Vehicles = ReportManager.Vehicles.Where(v => v.RegNumber == regNumber).ToList();
            options.BuildVehiclesReport = true;
            ReportManager.BuildReportWithoutValidation(this, options);
        }

        private RouteControlReportParams DayOptions(DateTime date)
        {
            var settings = RouteManager.Settings.RouteManagerSettings;
            return new RouteControlReportParams
                {
                    Begin = date.Date,
                    End = date.Date.Add(new TimeSpan(23, 59, 59)),
                    Vehicles = new List<Vehicle>(),
                    AllTracks = RouteManager.ControlTracks.ToList(),
                    Tracks = new List<RouteTrack>(),
                    IssueGroup = settings.IssueGroups,
                    Differense = TimeSpan.FromMinutes(settings.Differense),
                    MaxDeltaTime = settings.MaxDeltaTime
                };
        }
    }
}
