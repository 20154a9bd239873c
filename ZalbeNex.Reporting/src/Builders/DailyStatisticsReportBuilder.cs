/*
 * Builds one row per vehicle and calendar day that has route points. MakeReport cuts the period
 * into day slices clipped to its bounds and builds a route for each slice with CreateRoute. It
 * passes each non-empty route to MakeRow. MakeRow fills in the route figures, then the engine
 * times from the motor sensor, then the fuel totals from FuelControl, and skips each sensor part
 * the profile lacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reports.Fuel;
using Res = ZalbeNex.Reporting.Properties.Resources;

namespace ZalbeNex.Reporting.Builders
{
	/// <summary>
	/// Суммарный отчет: one row per vehicle and day with the mileage, speeds, move, stop and break
	/// times, the engine's first start and last stop, and the level sensor's fillings, drains and spend;
	/// it can also be written to a file (IsExportInFile).
	/// </summary>
	public class DailyStatisticsReportBuilder : ReportBaseBuilder
	{
		public DailyStatisticsReportBuilder()
		{
			Name = Res.DailyStatisticsReportBuilder_Name;
			Description = Res.DailyStatisticsReportBuilder_Description;
			ReportName = "DailyStatistics";
		}

		protected override ReportBaseObject MakeReport(object reportOptions)
		{
			var options = (DailyStatisticsReportParams)reportOptions;
			var rows = new List<ReportRow>();
			int progress = 0;
			foreach (Vehicle vehicle in options.Vehicles)
			{
				// Progress is reported before each vehicle, counting the vehicles already done:
				// with 4 vehicles it reads 0, 25, 50 and 75. The 100d keeps the division in
				// floating point.
				UpdateProgress(100d * progress++ / options.Vehicles.Count, Res.Reports_DataProcess);
				// Days start at the midnight of BeginDateTime and run while they are before
				// EndDateTime. From 14:00 on one day to 09:00 two days later this gives three
				// slices: 14:00 to midnight, a whole day, and midnight to 09:00.
				for (var day = options.BeginDateTime.Date; day < options.EndDateTime; day = day.AddDays(1))
				{
					// Cancelling drops the rows gathered so far.
					if (CancellationPending)
						return null;
					var begin = day < options.BeginDateTime ? options.BeginDateTime : day;
					var end = day.AddDays(1) > options.EndDateTime ? options.EndDateTime : day.AddDays(1);
					var route = CreateRoute(vehicle, begin, end);
					// A slice with no points gets no row, so a vehicle that sent nothing all
					// period adds nothing.
					if (route.AllPoints.Count == 0)
						continue;
					rows.Add(MakeRow(vehicle, route, day, begin, end));
				}
			}
			// Null stands for an empty report as well as for cancellation.
			if (rows.Count == 0)
				return null;

			return new DailyStatisticsReportObject
			{
				Name = Name,
				TabText = Name,
				BeginDateTime = options.BeginDateTime,
				EndDateTime = options.EndDateTime,
				Data = rows,
				ReportColumns = options.ReportColumns,
				IsExportInFile = options.IsExportInFile,
				IsExportEvents = options.IsExportEvents,
				PathExportFile = options.PathExportFile,
				FormatExportFile = options.FormatExportFile,
				FileName = string.Format("{0}_{1:yyyy-MM-dd}.txt", ReportName, options.CurrentDate)
			};
		}

		private ReportRow MakeRow(Vehicle vehicle, Route route, DateTime day, DateTime begin, DateTime end)
		{
			// These calls come before the initializer below, which reads MoveTime, StopTime,
			// AvgSpeed and BreakTime from the route.
			route.CalcMoveTime();
			route.CalcStopTime();
			route.CalcAvgSpeed();
			route.CalcBreakTime();
			var profile = vehicle.Terminal.Profile;
			var row = new ReportRow
			{
				ReportDate = day,
				Name = vehicle.GosNumber,
				GarageNo = vehicle.RegNumber,
				TerminalId = vehicle.Terminal.SerialNo,
				BeginDateTime = begin,
				EndDateTime = end,
				TotalRoutePath = Math.Round(route.Distance, 1),
				MaxSpeed = route.GetMaxSpeed(),
				AverageSpeed = Math.Round(route.AvgSpeed, 1),
				SummaryMoveTime = route.MoveTime,
				SummaryStopTime = route.StopTime,
				SummaryBreakTime = route.BreakTime,
				BreaksCount = route.Periods.Cast<RoutePeriodBase>().Count(p => p.PeriodType == RoutePeriodType.Break),
				FirstMoveTime = route.CalcBeginMoveTime(begin, end),
				LastMoveTime = route.CalcEndMoveTime(begin, end)
			};

			var motorSensor = profile.Sensors.GetSensor<MotorSensor>();
			// A motor sensor in NoDetermine mode counts as absent.
			row.MotorSensorExists = motorSensor != null && motorSensor.WorkMode != MotorSensorWorkMode.NoDetermine;
			if (row.MotorSensorExists)
			{
				var points = route.AllPoints;
				var engine = motorSensor.GetStateArray(points, profile, MotorWorkType.Engine);
				// Indexes of the state array are used as indexes into points. The first and last
				// true entries give the start and stop times, and these stay unset when no entry
				// is true.
				var on = Enumerable.Range(0, engine.Length).Where(i => engine[i]).ToList();
				if (on.Count > 0)
				{
					row.TimeOfEngineStart = points[on.First()].DateTime;
					row.TimeOfEngineStop = points[on.Last()].DateTime;
				}
			}

			var fuelSensor = profile.Sensors.GetSensor<FuelSensor>();
			row.FuelSensorExists = fuelSensor != null;
			if (row.FuelSensorExists)
			{
				var fc = new FuelControl(begin, end, fuelSensor.Options, vehicle);
				fc.Process();
				// Without averaged level values, every fuel field keeps its default even though
				// FuelSensorExists is true.
				if (fc.AvgFuelZag1 != null && fc.AvgFuelZag1.Count > 0)
				{
					// A null event list counts as no fillings or drains.
					var events = fc.Avozk ?? new List<Avozk>();
					var fillings = events.Where(a => a.EnumType == AvozkType.Filling).ToList();
					var drains = events.Where(a => a.EnumType == AvozkType.Draining).ToList();
					row.FillingsCount = fillings.Count;
					// Volumes are summed as absolute values, so both totals are positive whatever
					// the sign of Vtopliva.
					row.TotalFillings = Math.Round(fillings.Sum(a => Math.Abs(a.Vtopliva)), 1);
					row.DrainsCount = drains.Count;
					row.TotalDrains = Math.Round(drains.Sum(a => Math.Abs(a.Vtopliva)), 1);
					row.StartFuelVolume = row.BeginFuelLevel = Math.Round(fc.AvgFuelZag1.First().Value, 1);
					row.EndFuelVolume = row.EndFuelLevel = Math.Round(fc.AvgFuelZag1.Last().Value, 1);
					// Spend balances the levels: a start of 50, plus 30 filled, minus 5 drained,
					// minus an end of 40, gives 35.
					row.FuelSpent = Math.Round(row.StartFuelVolume + row.TotalFillings - row.TotalDrains - row.EndFuelVolume, 1);
				}
			}
			return row;
		}
	}
}
