/*
 * Builds a cover-opening report for each selected vehicle by loading its terminal's data track for
 * the period and decoding the terminal profile's OpenCoverSensor at every point. An event, with an
 * address looked up from its coordinates, is recorded only where the state changes from closed to
 * open. A vehicle with no open point gets one placeholder row instead. ReportClick takes a clicked
 * "viewIndex;lat;lon" message, marks that point on the view's map and brings the map into focus.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using Res = ZalbeNex.Reporting.Properties.Resources;

namespace ZalbeNex.Reporting.Builders
{
	public class CoverOpeningReportBuilder : ReportBaseBuilder
	{
		public CoverOpeningReportBuilder()
		{
			Name = Res.CoverOpeningReport_Name;
			Description = Res.CoverOpeningReport_Description;
			ReportName = "CoverOpening";
		}

		protected override ReportBaseObject MakeReport(object reportOptions)
		{
			var parameters = (CoverOpeningReportParams) reportOptions;
			List<Vehicle> vehicles = parameters.Vehicles;
			DateTime dStart = parameters.BeginDateTime;
			DateTime dEnd = parameters.EndDateTime;

			var events = new List<CoverOpenedEvent>();

			foreach(Vehicle vehicle in vehicles)
			{
				Terminal terminal = vehicle.Terminal;
				var dataTack = LoadDataTrack(terminal, dStart, dEnd);
				string gosNumber = vehicle.GosNumber;
				OpenCoverSensor sensor = terminal.Profile.Sensors.GetSensor<OpenCoverSensor>();
				// opened holds the state at the previous point, so only the first point of each
				// open run yields an event, while wasOpened records whether any point was open;
				// states closed, open, open, closed, open give two events.
				bool opened = false;
				bool wasOpened = false;
				foreach(var rp in dataTack)
				{
					// Cancellation returns null at once and drops the events collected so far.
					if (CancellationPending)
						return null;
					if (sensor.DecodeState(rp))
					{
						if (!opened)
						{
							events.Add(new CoverOpenedEvent()
							{
								Address = ReportManager.GetPointAddress(rp.Lat, rp.Lon),
								DateTime = rp.DateTime,
								GosNumber = gosNumber,
								Latitude = rp.Lat,
								Longitude = rp.Lon
							});
						}
						opened = true;
						wasOpened = true;
					}else
					{
						opened = false;
					}
				}
				// The placeholder row uses a fixed address text, the current time and zero
				// coordinates, so every vehicle appears in the report at least once.
				if (!wasOpened)
				{
					events.Add(new CoverOpenedEvent()
					{
						Address = "Не было вскрытий",
						DateTime = DateTime.Now,
						GosNumber = gosNumber,
						Latitude = 0,
						Longitude = 0
					});
				}
			}

			// Since each vehicle adds at least one row, the list is empty only when no vehicles
			// were given.
			if (events.Count == 0 || CancellationPending)
				return null;

			return new CoverOpeningReportObject()
			{
				Events = events,
				BeginDateTime = dStart,
				EndDateTime = dEnd,
				Name = Name,
				TabText = Name
			};
		}
		protected override void ReportClick(object sender, ReportClickEventArgs e)
		{
			// Temperature display is switched off and saved on every click, even when the message
			// is null.
			ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
			ReportManager.Config.Save();

			if (e.Message != null)
			{
				string[] parts = e.Message.Split(new char[] {';'}); // [viewIndex];[lat];[lon]
				// double.Parse uses the current culture, so the coordinates must be written with
				// its decimal separator.
				var point = new GeoPoint(double.Parse(parts[1]), double.Parse(parts[2]));
				int viewIndex = int.Parse(parts[0]);

				IReportView view = GetView(viewIndex);
				Route route = view.ReportRoute;

				var routePoint = new RoutePoint
				{
					Lat = (float)point.Lat,
					Lon = (float)point.Lon
				};
				string name = Res.DiscreteSensorsReportBuilder_Message;
				// The event point is added only when it lies inside the current map, but rescaling
				// and centring still happen for points outside it.
				if (GisHelper.CheckPointInMap(ReportManager.GisManager.CurrentMapControl, routePoint.Lat, routePoint.Lon))
					view.EventPoints.Add(new ReportEventPoint(routePoint, name, ReportEventPointType.DiscreteSensorEvent, routePoint));
				route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
				ReportManager.GisManager.CurrentMapControl.ScaleMap(new List<GeoPoint> {new GeoPoint(point.Lat, point.Lon)});
				ReportManager.Host.ShowMap();
				ReportManager.GisManager.CurrentMapControl.Refresh();
			}
		}
	}
}
