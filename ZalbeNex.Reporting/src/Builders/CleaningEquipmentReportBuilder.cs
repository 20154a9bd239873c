/*
 * Builds a grouped report on cleaning equipment. For each vehicle in each selected group,
 * MakeReport loads a track route and measures total distance, the days with movement and the
 * working distance of each cleaning sensor, then sums these per group and for the whole report.
 * PreviewReport opens one or both report views and subscribes ReportClick to them. ReportClick
 * parses the clicked row's message, rebuilds that vehicle's route, optionally keeping only the
 * periods when one sensor was working, and draws it through ReportManager's shared route lists and
 * map.
 */
namespace ZalbeNex.Reporting.Builders
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Data.DeviceProfiles.Sensors;
	using Data.Helpers.HelpObjects;
	using Data.Routes;
	using Data.Terminals;
	using Data.Vehicles;
	using Base;
	using Options.Params;
	using Objects;
	using Properties;

	using Stimulsoft.Report;

	public class CleaningEquipmentReportBuilder : ReportBaseBuilder
	{
		#region Constants

		/// <summary>
		/// Template names passed to the base PreviewReport; one is shown for the result report and
		/// the other for the detail report.
		/// </summary>
		private const string ReportName1 = "SpecialEquipment1";
		private const string ReportName2 = "SpecialEquipment2";

		#endregion

		public static Route DrawRoute;

		public CleaningEquipmentReportBuilder()
		{
			Name = Resources.CleaningEquipmentReportBuilder_Name;
			Description = Resources.CleaningEquipmentReportBuilder_Description;
		}

		/// <summary>
		/// Does nothing when the result or its ReportObject is null; otherwise each view it opens
		/// gets ReportClick, so clicks in either view come back here.
		/// </summary>
		public override void PreviewReport(ReportBuilderResult result)
		{
			if (result != null && result.ReportObject != null)
			{
				var options = (CleaningEquipmentReportParams) result.ReportOptions;
				if (options.BuildResultReport)
				{
					IReportView view1 = PreviewReport(result, ReportName1);
					view1.ReportClick += ReportClick;
				}
				if (options.BuildDetailReport)
				{
					IReportView view2 = PreviewReport(result, ReportName2);
					view2.ReportClick += ReportClick;
				}
			}
		}

		/// <summary>
		/// Turns off temperature display in the route renderer and saves the config before drawing.
		/// </summary>
		protected override void ReportClick(object sender, ReportClickEventArgs e)
		{
			ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
			ReportManager.Config.Save();
			var options = e.ReportResult.ReportOptions as CleaningEquipmentReportParams;
			string message = e.Message;
			if (message != null && options != null)
			{
				// The message is ';'-separated: [0] id of the view, [1] object kind, [2] vehicle
				// GosNumber, [3] sensor type number, or 999 for the whole route. A message with
				// fewer than four fields, or a non-numeric [0] or [3], throws here or below.
				string[] routeDetailsuggest = message.Split(new[] { ';' });
				string vehicleName = routeDetailsuggest[2];
				int id = int.Parse(routeDetailsuggest[0]);

				IReportView view = GetView(id);
				Route route = view.ReportRoute;
				// Plough is only a default; it is not used on the 999 path.
				var sensorType = CleaningEquipmentSensorType.Plough;
				if (int.Parse(routeDetailsuggest[3]) != 999)
				{
					sensorType = (CleaningEquipmentSensorType)Enum.ToObject(typeof(CleaningEquipmentSensorType), int.Parse(routeDetailsuggest[3]));
				}
				route.Periods.Clear();

				var sensorRoute = new Route();
				var sensorRoutes = new List<Route>();
				// Only the "Vehicle" kind rebuilds routes. For any other kind, the periods copied
				// below come from the default new Route() or the empty list.
				if (routeDetailsuggest[1] == "Vehicle")
				{
					// First throws if no host vehicle has this GosNumber.
					Vehicle vehicle = ReportManager.Host.Vehicles.First(o => o.GosNumber == vehicleName);
					sensorRoute = CreateRoute(vehicle, options.BeginDateTime, options.EndDateTime, false);
					if (int.Parse(routeDetailsuggest[3]) != 999)
					{
						sensorRoutes = GetSensorPeriods(sensorRoute, sensorType, vehicle);
					}
					route.Terminal = ReportManager.Vehicles.Where(v => v.Id == vehicle.Id).Select(v => v.Terminal).FirstOrDefault();
				}

				// Clears the periods of every report route so that only the clicked route carries
				// periods onto the map.
				foreach (Route route1 in ReportManager.ReportRoutes)
				{
					route1.Periods.Clear();
				}
				route.Periods.Clear();
				// With 999, all periods of the full route are copied. Otherwise the periods of
				// every sensor working interval are concatenated and Tag is set to true.
				if (int.Parse(routeDetailsuggest[3]) == 999)
				{
					foreach (RoutePeriodBase route2 in sensorRoute.Periods)
					{
						route.Periods.Add(route2);
					}
				}
				else
				{
					foreach (RoutePeriodBase route3 in sensorRoutes.SelectMany(r => r.Periods))
					{
						route.Periods.Add(route3);
					}
					route.Tag = true;
				}

				// The host keeps only this route; it is then rescaled to the current map scale,
				// framed, shown and refreshed, in that order.
				ReportManager.Host.Routes.Clear();
				ReportManager.RouteDeleted(route);
				ReportManager.Host.Routes.Add(route);
				route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
				ReportManager.Host.ScaleMap(route);
				ReportManager.Host.ShowMap();
				ReportManager.GisManager.CurrentMapControl.Refresh();
			}
		}

		/// <summary>
		/// Looks up the single cleaning sensor of the given type in the route's terminal profile.
		/// SingleOrDefault throws if the profile has two sensors of that type, and no match gives
		/// an empty list. Each working interval returned, from SensorWorkBeginning to
		/// SensorWorkEnding, becomes its own route via CreateRoute.
		/// </summary>
		private List<Route> GetSensorPeriods(Route route, CleaningEquipmentSensorType sensorType, Vehicle vehicle)
		{
			List<TimeIntervalHelpObject> sensorPeriods = new List<TimeIntervalHelpObject>();
			CleaningEquipmentSensor sensor = route.Terminal.Profile.Sensors.
				Where(o => o is CleaningEquipmentSensor)
				.Where(o => ((CleaningEquipmentSensor)o).SensorType == sensorType)
				.Select(o => (CleaningEquipmentSensor)o).SingleOrDefault();
			if (sensor != null)
			{
				sensorPeriods = sensor.GetInOutTimePreiods(route, vehicle.Terminal.Profile, sensor.Din);
			}
			return sensorPeriods.Select(p => CreateRoute(vehicle, p.SensorWorkBeginning, p.SensorWorkEnding, false)).ToList();
		}

		/// <summary>
		/// Returns null as soon as cancellation is requested, discarding any partial results. A
		/// vehicle without a route is skipped, but its group row is still added, with zero vehicles
		/// if none load.
		/// </summary>
		protected override ReportBaseObject MakeReport(object reportOptions)
		{
			var options = (CleaningEquipmentReportParams)reportOptions;

			var report = new CleaningEquipmentReportObject
			{
				Name = Name,
				BeginDateTime = options.BeginDateTime,
				EndDateTime = options.EndDateTime,
				TabText = string.Format("Групповой {0}", Name.ToLower())
			};

			foreach (VehicleGroup group in options.VehicleGroups)
			{
				var groupReportFormular = new VehicleGroupFormular
				{
					GroupName = group.Name
				};
				report.VehicleGroups.Add(groupReportFormular);

				foreach (Vehicle vehicle in group.Vehicles)
				{
					if (CancellationPending)
					{
						return null;
					}
					Route route = LoadRoute(vehicle, options.BeginDateTime, options.EndDateTime);
					if (route == null)
					{
						continue;
					}
					groupReportFormular.VehicleReportFormulars.Add(CalcRouteParams(vehicle, route));

				}
				// Group totals sum the vehicle rows; MotoHours is summed through Ticks because Sum
				// has no TimeSpan overload.
				groupReportFormular.Result.MachineDays = groupReportFormular.VehicleReportFormulars.Sum(o => o.MachineDays);
				groupReportFormular.Result.MotoHours = TimeSpan.FromTicks(groupReportFormular.VehicleReportFormulars.Sum(o => o.MotoHours.Ticks));
				groupReportFormular.Result.TotalStage = groupReportFormular.VehicleReportFormulars.Sum(o => o.TotalStage);
				groupReportFormular.Result.DummyStage = groupReportFormular.VehicleReportFormulars.Sum(o => o.DummyStage);
				groupReportFormular.Result.WorkStage = groupReportFormular.VehicleReportFormulars.Sum(o => o.WorkStage);
				groupReportFormular.Result.PccStage = groupReportFormular.VehicleReportFormulars.Sum(o => o.PccStage);
				groupReportFormular.Result.SoltStage = groupReportFormular.VehicleReportFormulars.Sum(o => o.SoltStage);
				groupReportFormular.Result.BrineStage = groupReportFormular.VehicleReportFormulars.Sum(o => o.BrineStage);
				groupReportFormular.Result.BrushStage = groupReportFormular.VehicleReportFormulars.Sum(o => o.BrushStage);
				groupReportFormular.Result.PloughStage = groupReportFormular.VehicleReportFormulars.Sum(o => o.PloughStage);
				groupReportFormular.Result.VacuumCleanerStage = groupReportFormular.VehicleReportFormulars.Sum(o => o.VacuumCleanerStage);
				groupReportFormular.Result.OtherEquipment = groupReportFormular.VehicleReportFormulars.Sum(o => o.OtherEquipment);
			}

			// Report totals are sums of the group totals, so each vehicle is counted once for each
			// group it appears in.
			report.Result.MachineDays = report.VehicleGroups.Sum(o => o.Result.MachineDays);
			report.Result.MotoHours = TimeSpan.FromTicks(report.VehicleGroups.Sum(o => o.Result.MotoHours.Ticks));
			report.Result.TotalStage = report.VehicleGroups.Sum(o => o.Result.TotalStage);
			report.Result.DummyStage = report.VehicleGroups.Sum(o => o.Result.DummyStage);
			report.Result.WorkStage = report.VehicleGroups.Sum(o => o.Result.WorkStage);
			report.Result.PccStage = report.VehicleGroups.Sum(o => o.Result.PccStage);
			report.Result.SoltStage = report.VehicleGroups.Sum(o => o.Result.SoltStage);
			report.Result.BrineStage = report.VehicleGroups.Sum(o => o.Result.BrineStage);
			report.Result.BrushStage = report.VehicleGroups.Sum(o => o.Result.BrushStage);
			report.Result.PloughStage = report.VehicleGroups.Sum(o => o.Result.PloughStage);
			report.Result.VacuumCleanerStage = report.VehicleGroups.Sum(o => o.Result.VacuumCleanerStage);
			report.Result.OtherEquipment = report.VehicleGroups.Sum(o => o.Result.OtherEquipment);

			return report;
		}

		/// <summary>
		/// Gives null when the vehicle has no terminal. Otherwise it loads the track points for the
		/// period and processes them by days using the vehicle's filter options, then splits
		/// periods by days, and only then enumerates stop points.
		/// </summary>
		private Route LoadRoute(Vehicle vehicle, DateTime beginDateTime, DateTime endDateTime)
		{
			if (vehicle.Terminal == null)
			{
				return null;
			}

			Terminal terminal = vehicle.Terminal;

			List<RoutePoint> dataTrack = LoadDataTrack(terminal, beginDateTime, endDateTime);

			var route = new Route(terminal, beginDateTime, endDateTime, dataTrack);

			FilterParams filterParams = vehicle.Params.FilterOptions;
			route.ProcessDataByDays(filterParams);
			Data.Routes.RouteDataProcessor.RoutePeriodsByDays(route);
			route.EnumerateStopPoints();

			route.ObjectName = terminal.Vehicle.GosNumber;
			return route;
		}

		/// <summary>
		/// TotalStage is the route distance, and each sensor's work stage is capped at it.
		/// WorkStage is the largest sensor stage, not the sum. Example: total 40, brush 12, plough
		/// 45 → plough capped to 40, WorkStage 40, DummyStage 0. With brush 12 and plough 30:
		/// WorkStage 30, DummyStage 10.
		/// </summary>
		private static VehicleReportFormular CalcRouteParams(Vehicle vehicle, Route route)
		{
			var workstages = new List<double>();
			var formular = new VehicleReportFormular
						   {
							   GarNumber = vehicle.RegNumber,
							   GosNumber = vehicle.GosNumber,
							   TotalStage = route.CalcDistance(),
							   MachineDays = CalcMachineDays(route),
						   };

			var sensors = route.Terminal.Profile.Sensors.Where(o => o is CleaningEquipmentSensor).Select(o => (CleaningEquipmentSensor)o).ToList();
			if (sensors.Count > 0)
			{
				foreach (CleaningEquipmentSensor sensor in sensors)
				{
					double workStage = sensor.CalcWorkStage(route, vehicle.Terminal.Profile);
					if (workStage > formular.TotalStage)
					{
						workStage = formular.TotalStage;
					}
					workstages.Add(workStage);
					// If a profile has two sensors of the same type, the later one overwrites that
					// type's field, though both still count toward WorkStage.
					if (sensor.SensorType == CleaningEquipmentSensorType.Pcc)
					{
						formular.PccStage = workStage;
					}
					else if (sensor.SensorType == CleaningEquipmentSensorType.Solt)
					{
						formular.SoltStage = workStage;
					}
					else if (sensor.SensorType == CleaningEquipmentSensorType.Brine)
					{
						formular.BrineStage = workStage;
					}
					else if (sensor.SensorType == CleaningEquipmentSensorType.Brush)
					{
						formular.BrushStage = workStage;
					}
					else if (sensor.SensorType == CleaningEquipmentSensorType.Plough)
					{
						formular.PloughStage = workStage;
					}
					else if (sensor.SensorType == CleaningEquipmentSensorType.VacuumCleaner)
					{
						formular.VacuumCleanerStage = workStage;
					}
					else if (sensor.SensorType == CleaningEquipmentSensorType.Others)
					{
						formular.OtherEquipment = workStage;
					}
				}
			}
			// With no cleaning sensors, WorkStage keeps the value set by the object initializer,
			// and DummyStage is TotalStage minus that value.
			if (workstages.Count != 0)
			{
				formular.WorkStage = workstages.Max();
			}
			formular.DummyStage = formular.TotalStage - formular.WorkStage;

			return formular;
		}

		/// <summary>
		/// Counts the calendar days from the begin date to the end date, inclusive, on which at
		/// least one RouteMovePeriod begins. Example: a route from the 1st at 22:00 to the 3rd at
		/// 08:00, with moves starting only on the 1st and 3rd, gives 2.
		/// </summary>
		private static int CalcMachineDays(Route route)
		{
			int result = 0;
			for (DateTime date = route.BeginDateTime.Date; date <= route.EndDateTime.Date; date = date.AddDays(1.0))
			{
				// Copies the loop variable so the lambda compares against this iteration's date.
				DateTime tmpDate = date;
				IEnumerable<RoutePeriodBase> routeMovePeriods = route.Periods.Where(o => o is RouteMovePeriod && o.BeginDateTime.Date == tmpDate);
				if (routeMovePeriods.Count() > 0)
				{
					++result;
				}
			}
			return result;
		}
	}
}
