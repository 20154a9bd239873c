/*
 * Builds a temperature report for one vehicle over a chosen time range and handles clicks on the
 * finished report. The public MakeReport loads the terminal's track, computes analog sensor
 * values, builds a Route and runs its processing steps. It then hands the route to the private
 * MakeReport, which adds up engine and sensor data per period, looks up addresses for stops and
 * works out percentages. Next, the report object resolves its periods, and CalcTotals fills the
 * summary totals. ReportClick parses the clicked cell's message, refills the view's route periods
 * or places a temperature marker, and redraws the map through ReportManager.
 */
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reporting.ReportHelpers;
using System;
using System.Collections.Generic;
using ZalbeNex.Data;

namespace ZalbeNex.Reporting.Builders
{
	public class TemperatureReportBuilder : ReportBaseBuilder
	{
		public TemperatureReportBuilder()
		{
			Name = Resources.TemperatureReportBuilder_Name;
			Description = Resources.TemperatureReportBuilder_Description;
			ReportName = "Temperature";
		}

		/// <summary>
		/// Compares each point only with the one just before it, starting at index 1, so index 0
		/// never enters the result. For example, A(1,1), B(1,1), C(2,1) gives [C]. An empty or
		/// one-point list gives an empty list.
		/// </summary>
		public List<RoutePoint> FilterDuplicate(List<RoutePoint> points)
		{
			var list = new List<RoutePoint>();
			for (var g = 1; g < points.Count; g++)
			{
				if (points[g].Lat != points[g - 1].Lat ||
				    points[g].Lon != points[g - 1].Lon)
				{
					list.Add(points[g]);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns null when the track is empty or cancellation is pending; otherwise the result
		/// comes from the private overload below.
		/// </summary>
		protected override ReportBaseObject MakeReport(object reportParams)
		{
			var config = ReportManager.Config;

			var options = (TemperatureReportParams) reportParams;

			UpdateProgress(0.0, "Загрузка данных...");
			Terminal terminal = options.Vehicle.Terminal;
			var list = LoadDataTrack(terminal, options.BeginDateTime, options.EndDateTime);
			if ((list.Count == 0) || CancellationPending)
			{
				return null;
			}
			UpdateProgress(0.0, Resources.SpecialEquipmentReportBuilder_Build_ProcessStandsMoving);
			// Analog values are derived from the terminal profile's analog sensors before the
			// Route is built, so every period sees them.
			list.ForEach(delegate(RoutePoint point)
			{
				point.CalculateAnalogValues(terminal.Profile.AnalogSensors);
			});
			// These route steps run before the private MakeReport, which reads the route's periods
			// and its stop and move times.
			var route = new Route(terminal, options.BeginDateTime, options.EndDateTime, list);
			FilterParams filerParams = options.Vehicle.Params.FilterOptions;
			route.ProcessDataByDays(filerParams);
			route.EnumerateStopPoints();
			route.CalcMoveTime();
			route.CalcStopTime();
			route.CalcAvgSpeed();
			// The registration number becomes the object name, which is later shown in the tab
			// text.
			route.ObjectName = options.Vehicle.GosNumber;
			return MakeReport(route, options);
		}

		protected override void ReportClick(object sender, ReportClickEventArgs e)
		{
			// Earlier routes are cleared on every click, even when the message is null.
			ReportManager.ReportRoutes.Clear();
			if (e.Message != null)
			{
				IConfig config = ReportManager.Config;
				// The first field is the tab id. The second field is a date for "Date", a point
				// timestamp for "MaxTemperature"/"MinTemperature", or a period index for any other
				// attribute except "ReportPeriod", which reads no second field.
				var attrs = e.Message.Split(new[] { ';' });
				var tabId = Int32.Parse(attrs[0]);
				IReportView reportView = GetView(tabId);
				var route = reportView.ReportRoute;
				// Emptying the view's route first means only the periods chosen below are drawn.
				route.Periods.Clear();
				var reportObject = (TemperatureReportObject) reportView.ReportResult.ReportObject;
				var reportRoute = reportObject.ReportRoute;
				RoutePeriodCollection routePeriods = reportRoute.Periods;
				List<RoutePoint> reportPoints = reportRoute.AllPoints;
                //указывает графическому элементу, что это температурный отчет
                config.RouteRendererSettings.ViewTemperature = true;
				// Adds each report period that begins on the clicked calendar day; the time part
				// is ignored.
				if (e.AttributeName.Equals("Date"))
				{
					var date = DateTime.Parse(attrs[1]);
					foreach (RoutePeriodBase routePeriod in routePeriods)
					{
						if (routePeriod.BeginDateTime.Date == date.Date)
						{
							route.Periods.Add(routePeriod);
						}
					}
					route.Terminal = reportRoute.Terminal;
					route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
					ReportManager.Host.ScaleMap(route);
					ReportManager.Host.ShowMap();
					ReportManager.RouteBuilded(route);
					ReportManager.GisManager.CurrentMapControl.Refresh();
				}
				else
				{
					// Adds every period of the report, showing the whole range.
					if (e.AttributeName.Equals("ReportPeriod"))
					{
						foreach (RoutePeriodBase routePeriod in routePeriods)
						{
							route.Periods.Add(routePeriod);
						}
						route.Terminal = reportRoute.Terminal;
						route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
						ReportManager.Host.ScaleMap(route);
						ReportManager.RouteBuilded(route);
						ReportManager.Host.ShowMap();
						ReportManager.GisManager.CurrentMapControl.Refresh();
					}
					else
					{
						// Looks for the point with exactly the clicked timestamp. A marker is
						// added only when that point lies inside the current map, but the map is
						// still scaled and centred on it.
						if (e.AttributeName.Equals("MaxTemperature") || e.AttributeName.Equals("MinTemperature"))
						{
							var pointDate = DateTime.Parse(attrs[1]);
							RoutePoint point = reportPoints.Find(innerPoint => innerPoint.DateTime == pointDate);
							if (GisHelper.CheckPointInMap(ReportManager.GisManager.CurrentMapControl, point.Lat, point.Lon))
							{
								reportView.EventPoints.Add(new ReportEventPoint(point, "Сообщение",
								                                                ReportEventPointType.TemperatureEvent, reportRoute.Terminal.Profile));
							}
							route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
							ReportManager.GisManager.CurrentMapControl.ScaleMap(new List<GeoPoint>
							                                                    	{new GeoPoint(point.Lat, point.Lon)});
							ReportManager.GisManager.CurrentMapControl.SetGeoCenter(point.Lat, point.Lon);
							ReportManager.Host.ShowMap();
							ReportManager.GisManager.CurrentMapControl.Refresh();
						}
						else
						{
							// Any other attribute is taken to be a row index into the report's
							// periods.
							var index = int.Parse(attrs[1]);
							RoutePeriodBase routePeriod = routePeriods[index];
							route.Terminal = reportRoute.Terminal;
							route.Periods.Add(routePeriod);
							route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
							ReportManager.Host.ScaleMap(route);
							ReportManager.RouteBuilded(route);
							ReportManager.Host.ShowMap();
							ReportManager.GisManager.CurrentMapControl.Refresh();
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks the periods once to add up engine idle and work time and to geocode stops, then
		/// derives the route totals. It returns null on cancellation or when period resolution
		/// throws.
		/// </summary>
		private ReportBaseObject MakeReport(Route route, TemperatureReportParams options)
		{
			var reportObject = new TemperatureReportObject
			                   	{
			                   		Name = Name,
			                   		BeginDateTime = route.BeginDateTime,
			                   		EndDateTime = route.EndDateTime,
			                   		MaxTemperature = options.MaxTemperature,
			                   		MinTemperature = options.MinTemperature,
			                   		ObjectName = route.ObjectName,
			                   		TabText = string.Format("{0} ({1})", Name, route.ObjectName)
			                   	};
			var date = new DateTime(route.Periods[0].BeginDateTime.Year, route.Periods[0].BeginDateTime.Month, route.Periods[0].BeginDateTime.Day);
			// Progress step per period, filling 90% on top of a base of 10. With 3 periods the
			// step is 30, so progress reports 40, 70 and 100.
			double num = (route.Periods.Count != 0) ? 90.0 / route.Periods.Count : 0.0;
			var list2 = route.Terminal.Profile.Sensors.GetMotorSensors();
			// Only the first motor sensor is used; if there is none, the engine times stay at
			// zero.
			var flag2 = list2.Count > 0;
			var dataEngineWork = new EngineWorkData();
			var sensor = (AdditionalFuelSensor) route.Terminal.Profile.Sensors["AdditionalFuelSensor"];
			var timespan4 = new TimeSpan();
			for (var index = 0; index < route.Periods.Count; index++)
			{
				if (CancellationPending)
				{
					return null;
				}
				RoutePeriodBase base2 = route.Periods[index];
				if (flag2)
				{
					// Each period's points are filtered separately, and the idle and work times
					// are summed across all periods.
					EngineWorkData workData = list2[0].FilterRoute(route.Terminal, base2.Points);
					dataEngineWork.IdlingTime += workData.IdlingTime;
					dataEngineWork.WorkedTime += workData.WorkedTime;
				}
				if (sensor != null)
				{
					timespan4 += sensor.FilterRoute(route.Terminal.Profile.DigitalSensors, base2.Points);
				}
				// Only stop periods get an address, looked up from their coordinates.
				if (base2 is RouteStopPeriod)
				{
					RouteStopPeriod period = base2 as RouteStopPeriod;
					period.Address = ReportManager.GetPointAddress(period.Lat, period.Lon);
				}
				if (index != (route.Periods.Count - 1))
				{
					DateTime time3 = route.Periods[index + 1].BeginDateTime;
					if (time3.Day > date.Day)
					{
						DateTime time4 = route.Periods[index + 1].BeginDateTime;
						date = new DateTime(time4.Year, route.Periods[index + 1].BeginDateTime.Month, route.Periods[index + 1].BeginDateTime.Day);
					}
				}
				UpdateProgress(10.0 + (num * (index + 1)), Resources.Reports_DataProcess);
			}
			route.OverallTime = route.Duration;
			// Percentages of total duration, with a zero-length route giving 0. For example, a 2 h
			// route with 30 min of stops gives 25.
			route.StopTimePers = (route.Duration.TotalSeconds > 0.0) ? ((route.StopTime.TotalSeconds * 100.0) / route.Duration.TotalSeconds) : 0.0;
			route.MoveTimePers = (route.Duration.TotalSeconds > 0.0) ? ((route.MoveTime.TotalSeconds * 100.0) / route.Duration.TotalSeconds) : 0.0;
			route.CalcEstimatedFuelSpent(ReportManager);
			route.MaxSpeed = route.GetMaxSpeed();
			route.MotorIdleTime = dataEngineWork.IdlingTime;
			// Reset to 0 so it stays 0 when there is no motor sensor.
			route.MotorIdleTimePers = 0.0;
			route.MotorWorkTime = dataEngineWork.WorkedTime;
			if (flag2)
			{
				// Idle time is measured against worked time, not route duration. For example, 15
				// min idle and 60 min worked gives 25.
				route.MotorIdleTimePers = (dataEngineWork.WorkedTime.Ticks > 0L) ? ((double) dataEngineWork.IdlingTime.Ticks / dataEngineWork.WorkedTime.Ticks * 100.0) : 0.0;
			}
			route.EnumerateStopPoints();
			// Any exception from period resolution turns into a null report rather than a failed
			// build.
			try
			{
				reportObject.ResolvePeriods(route, options);
			}
			catch
			{
				return null;
			}
			CalcTotals(route, reportObject);
			reportObject.ReportRoute = route;
			return reportObject;
		}

		/// <summary>
		/// Copies the route totals into the grouped summary, then builds the summary temperatures
		/// from the per-period formulars. Nothing is done when the summary is null.
		/// </summary>
		private void CalcTotals(Route route, TemperatureReportObject reportObject)
		{
			// The base class's motor-hours format controls how the engine time strings are
			// written.
			TimeFormatType type = MotoHoursFormat;
			if (reportObject.GroupedPeriodFormulars != null)
			{
				reportObject.GroupedPeriodFormulars.OverallTime = route.OverallTime;
				reportObject.GroupedPeriodFormulars.StopTime = TimeFormatter.TimeRoundToSecond(route.StopTime);
				reportObject.GroupedPeriodFormulars.StopTimePers = route.StopTimePers;
				reportObject.GroupedPeriodFormulars.MoveTime = TimeFormatter.TimeRoundToSecond(route.MoveTime);
				reportObject.GroupedPeriodFormulars.MoveTimePers = route.MoveTimePers;
				reportObject.GroupedPeriodFormulars.MotorIdleTime = TimeFormatter.ToString(route.MotorIdleTime, type);
				reportObject.GroupedPeriodFormulars.MotorIdleTimePers = route.MotorIdleTimePers;
				reportObject.GroupedPeriodFormulars.MotorWorkTime = TimeFormatter.ToString(route.MotorWorkTime, type);
				reportObject.GroupedPeriodFormulars.FuelSpent = route.FuelSpent;
				reportObject.GroupedPeriodFormulars.Distance = route.Distance;
				reportObject.GroupedPeriodFormulars.AvgSpeed = route.AvgSpeed;
				reportObject.GroupedPeriodFormulars.MaxSpeed = route.MaxSpeed;
				reportObject.GroupedPeriodFormulars.FuelSpentLabel = route.FuelSpentLabel;
				// The extremes start inverted so the first formular replaces them. With no
				// formulars they keep these sentinel values while the mean becomes 0.
				reportObject.GroupedPeriodFormulars.MaxTemperature = double.MinValue;
				reportObject.GroupedPeriodFormulars.MinTemperature = double.MaxValue;
				reportObject.GroupedPeriodFormulars.MidTemperature = 0.0;
				double sumTemperature = 0.0;
				int formularCount = 0;
				reportObject.GroupedPeriodFormulars.GroupList.ForEach(delegate(FormularGroup group)
				{
					group.Formulars.ForEach(delegate(PeriodFormular formular)
					{
						if (reportObject.GroupedPeriodFormulars.MaxTemperature < formular.MaxTemperature)
						{
							reportObject.GroupedPeriodFormulars.MaxTemperature = formular.MaxTemperature;
						}
						if (reportObject.GroupedPeriodFormulars.MinTemperature > formular.MinTemperature)
						{
							reportObject.GroupedPeriodFormulars.MinTemperature = formular.MinTemperature;
						}
						// The summary mean is the plain average of per-formular means, not
						// weighted by duration. Means of 4 and 6 give 5.
						sumTemperature += formular.MidTemperature;
						formularCount++;
					});
				});
				reportObject.GroupedPeriodFormulars.MidTemperature = formularCount > 0 ? sumTemperature / formularCount : 0;
			}
		}
	}
}
