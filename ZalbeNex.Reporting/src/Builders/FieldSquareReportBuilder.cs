/*
 * Builds one row per vehicle visit to a chosen zone, with the distance and worked area, and then
 * sums the area per zone. MakeReport builds one route per vehicle that has an agriculture sensor.
 * Visits cuts the route's points into runs inside each zone, and MakeRow turns each run into a
 * row. Vehicles without the sensor are only listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using Res = ZalbeNex.Reporting.Properties.Resources;

namespace ZalbeNex.Reporting.Builders
{
	/// <summary>
	/// Отчет по обработке полей: for each agricultural vehicle of the chosen groups and each visit of a chosen
	/// field (zone), the distance driven in it, the distance with the reaper on and the area it worked
	/// (that distance times the reaper's width). Vehicles without an agriculture sensor are listed apart.
	/// </summary>
	public class FieldSquareReportBuilder : ReportBaseBuilder
	{
		public FieldSquareReportBuilder()
		{
			Name = Res.FieldSquareReportBuilder_Name;
			Description = Res.FieldSquareReportBuilder_Description;
			ReportName = "FieldSquare";
		}

		protected override ReportBaseObject MakeReport(object reportOptions)
		{
			var options = (FieldSquareReportParams)reportOptions;
			var report = new FieldSquareReportObject
			{
				Name = Name,
				TabText = Name,
				BeginDateTime = options.BeginDateTime,
				EndDateTime = options.EndDateTime
			};
			foreach (VehicleGroup group in options.VehiclesGroups)
			{
				// A vehicle that is in several groups is handled once per group.
				foreach (Vehicle vehicle in group.Vehicles)
				{
					if (CancellationPending)
						return null;
					var sensor = vehicle.Terminal.Profile.Sensors.GetSensor<AgricultureSensor>();
					if (sensor == null)
					{
						report.VehiclesNoSensors.Add(new VehicleNoSensors { Info = vehicle.GosNumber });
						continue;
					}
					var route = CreateRoute(vehicle, options.BeginDateTime, options.EndDateTime);
					foreach (MapZone zone in options.ReportZones)
					{
						// Visits is lazy, so its runs are cut while AddRange enumerates it.
						report.ReportData.AddRange(Visits(route.AllPoints, zone).Select(visit => MakeRow(vehicle, group, zone, sensor, visit)));
					}
				}
			}
			if (report.ReportData.Count == 0)
				return null;
			// Zone entries come only from rows, so a zone that was never visited gets none. Each
			// entry's Square sums the rows with its IdZone and WorkType: visits of 1.2 and 0.8
			// give 2.0.
			report.Zones = report.ReportData
				.Select(r => new ZoneObject { IdZone = r.IdZone, ZoneName = r.ZoneName, WorkType = r.WorkType })
				.Distinct().ToList();
			foreach (var zone in report.Zones)
			{
				zone.Square = report.ReportData.Where(r => r.IdZone == zone.IdZone && r.WorkType == zone.WorkType).Sum(r => r.Square);
			}
			return report;
		}

		/// <summary>
		/// The runs of neighbouring points inside the zone.
		/// </summary>
		private static IEnumerable<List<RoutePoint>> Visits(List<RoutePoint> points, MapZone zone)
		{
			// A null visit means the last point was outside the zone, and an outside point closes
			// any open run. Points that are in, in, out, in give two visits: the first two points,
			// then the last one.
			List<RoutePoint> visit = null;
			foreach (var point in points)
			{
				if (zone.CheckPointInZone(point))
				{
					if (visit == null)
						visit = new List<RoutePoint>();
					visit.Add(point);
				}
				else if (visit != null)
				{
					yield return visit;
					visit = null;
				}
			}
			// A run still open when the route ends inside the zone is returned as well.
			if (visit != null)
				yield return visit;
		}

		private AgricultureTechObject MakeRow(Vehicle vehicle, VehicleGroup group, MapZone zone, AgricultureSensor sensor, List<RoutePoint> visit)
		{
			var profile = vehicle.Terminal.Profile;
			double distance = 0, withDevice = 0;
			// Each stage joins two neighbouring points and counts as worked only when the reaper
			// is on at both ends.
			for (int i = 1; i < visit.Count; i++)
			{
				var stage = GisHelper.CalcStage(visit[i - 1], visit[i]);
				distance += stage;
				if (sensor.IsReaperOn(visit[i - 1], profile) && sensor.IsReaperOn(visit[i], profile))
					withDevice += stage;
			}
			var begin = visit.First().DateTime;
			var end = visit.Last().DateTime;
			// A visit of one point spans zero hours, and the check keeps AvgSpeed at 0 rather than
			// dividing by zero.
			var hours = (end - begin).TotalHours;
			// With 3 km worked and a 6 m reaper, Square is 3 * 6 / 10 = 1.8.
			var row = new AgricultureTechObject
			{
				GosNumber = vehicle.GosNumber,
				SerialNo = vehicle.Terminal.SerialNo,
				TerminalId = vehicle.TerminalId,
				GroupName = group.Name,
				IdZone = zone.IdZone,
				ZoneName = zone.Name,
				Date = begin.Date,
				TimeZoneBegin = begin,
				TimeZoneEnd = end,
				WidthTools = (float)sensor.ReaperWidth,
				Distance = Math.Round(distance, 2),
				DistanceWithDevice = Math.Round(withDevice, 2),
				AvgSpeed = hours > 0 ? Math.Round(distance / hours, 1) : 0,
				// km times metres: a tenth of a hectare each
				Square = Math.Round(withDevice * sensor.ReaperWidth / 10, 2),
				Entrance = 1,
				Output = 1
			};
			row.RoutsToImage.Add(visit);
			return row;
		}
	}
}
