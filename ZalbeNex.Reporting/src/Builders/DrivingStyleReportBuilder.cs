/*
 * Builds a driving-style report for several vehicles using only the profiles the user checked.
 * Each vehicle's track becomes a Route split by days, is scored by DrivingStyleStatsBuilder, and
 * is marked by CalculateResults against the report parameters. The marked rows are grouped per
 * vehicle. The groups are then sorted by total mark and flattened into one list. Progress runs
 * from 0 to 90 across the vehicles, then 90 and 95 before the report object is returned.
 */
using System.Collections.Generic;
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
	public class DrivingStyleReportBuilder : ReportBaseBuilder
	{
		public DrivingStyleReportBuilder()
		{
			Name = Res.DrivingStyleReport_Name;
			Description = Res.DrivingStyleReport_Description;
			ReportName = "DrivingStyle";
		}

		protected override ReportBaseObject MakeReport(object reportOptions)
		{
			var parameters = (DrivingStyleReportParams) reportOptions;
			var checkedProfiles = parameters.Profiles.Where(p => p.IsChecked).ToList();
			var s = new DrivingStyleStatsBuilder(checkedProfiles, ReportManager.GisManager);

			var allResults = new List<VehicleDrivingStyleMarkedResultsGroup>();

			int total = parameters.Vehicles.Count;
			int progress = 0;
			foreach(Vehicle vehicle in parameters.Vehicles)
			{
				if (CancellationPending)
					return null;

				// The post-increment makes the first vehicle report 0; with 4 vehicles the
				// reported values are 0, 22.5, 45 and 67.5.
				UpdateProgress(90d * progress++ / total, Res.DrivingStyleReport_ProcessingData);
				Terminal terminal = vehicle.Terminal;
				FilterParams filterParams = vehicle.Params.FilterOptions;
				string gosNumber = vehicle.GosNumber;

				var dataTrack = LoadDataTrack(terminal, parameters.BeginDateTime, parameters.EndDateTime);
				// Vehicles with no data or no movement period are skipped and do not appear in the
				// report.
				if (dataTrack.Count == 0)
					continue;

				var route = new Route(terminal, parameters.BeginDateTime, parameters.EndDateTime, dataTrack)
				{
					ObjectName = gosNumber
				};
				route.ProcessDataByDays(filterParams);
				if (route.Periods.Where(p => p is RouteMovePeriod).Count() == 0)
					continue;

				// The speeds of the first checked profile are passed, while the builder itself was
				// given all checked profiles.
				var markedResults = s.ProcessRoute(route, checkedProfiles.First().AllowedSpeed, checkedProfiles.First().CriticalSpeed).CalculateResults(parameters).ToList();
				allResults.Add(new VehicleDrivingStyleMarkedResultsGroup
				               	{
				               		Results = markedResults,
				               		TotalMark = markedResults.Last().TotalMark
				               	});
			}
			if (allResults.Count == 0 || CancellationPending)
				return null;
			UpdateProgress(90, Res.DrivingStyleReport_ProcessingData);
			// OrderBy sorts in ascending order and is stable, so vehicles with equal marks keep
			// their input order.
			var orderedAllResults = allResults.OrderBy(r => r.TotalMark).ToList();
			var results = new List<VehicleDrivingStyleMarkedResults>();

			// Each vehicle's rows stay together and in their own order when the groups are
			// flattened.
			foreach(var res in orderedAllResults)
				results.AddRange(res.Results);

			UpdateProgress(95, Res.DrivingStyleReport_Rendering);
			return new DrivingStyleReportObject
			{
				BeginDateTime = parameters.BeginDateTime,
				EndDateTime = parameters.EndDateTime,
				Name = Name,
				Results = results,
				TabText = Name,
				RequirementGood = parameters.RequirementGood,
				RequirementSatisfactorily = parameters.RequirementSatisfactorily
			};
		}
	}
}
