/*
 * Builds a detailed driving-style report for one vehicle. The terminal's track is loaded, wrapped
 * in a Route, split by days with the vehicle's filter options, and passed to
 * DrivingStyleStatsBuilder with a single profile made from the allowed and critical speeds. The
 * first result becomes the report. Null is returned when there is no data, no movement or the run
 * is cancelled.
 */
using System.Linq;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;
using Res = ZalbeNex.Reporting.Properties.Resources;

namespace ZalbeNex.Reporting.Builders
{
	public class DrivingStyleDetailedReportBuilder : ReportBaseBuilder
	{
		public DrivingStyleDetailedReportBuilder()
		{
			Name = Res.DrivingStyleDetailedReport_Name;
			Description = Res.DrivingStyleDetailedReport_Description;
			ReportName = "DrivingStyleDetailed";
		}

		protected override ReportBaseObject MakeReport(object reportOptions)
		{
			var parameters = (DrivingStyleDetailedReportParams) reportOptions;
			// A one-profile list is built from the two speed limits, so no profile has to be
			// chosen here.
			var s = new DrivingStyleStatsBuilder(new System.Collections.Generic.List<DrivingStyleReportProfile>
			{
				new DrivingStyleReportProfile(parameters.AllowedSpeed, parameters.CriticalSpeed)
			}, ReportManager.GisManager);

			Vehicle vehicle = parameters.Vehicle;
			Terminal terminal = vehicle.Terminal;
			FilterParams filterParams = vehicle.Params.FilterOptions;
			string gosNumber = vehicle.GosNumber;

			var dataTrack = LoadDataTrack(terminal, parameters.BeginDateTime, parameters.EndDateTime);
			if (dataTrack.Count == 0 || CancellationPending)
				return null;

			var route = new Route(terminal, parameters.BeginDateTime, parameters.EndDateTime, dataTrack)
			{
				ObjectName = gosNumber
			};
			route.ProcessDataByDays(filterParams);

			// A route made only of non-movement periods has nothing to score, so the report is
			// abandoned.
			if (route.Periods.Where(p => p is RouteMovePeriod).Count() == 0 || CancellationPending)
				return null;

			// The same two speeds are passed again, and only the first result is kept.
			VehicleDrivingStyleResults result = s.ProcessRoute(route, parameters.AllowedSpeed, parameters.CriticalSpeed).First();

			return new DrivingStyleDetailedReportObject()
			{
				BeginDateTime = parameters.BeginDateTime,
				EndDateTime = parameters.EndDateTime,
				Name = Name,
				Results = result,
				TabText = string.Format("{0} ({1})", Name, gosNumber)
			};
		}
	}
}
