/*
 * Builds chart panes for fuel data: fuel level against time, vehicle speed against time, and fuel
 * level against distance travelled along a route. DrawGraphics calls the selected builders in that
 * order. Each builder adds one Pane with a single line Plot to Panes, so the list keeps growing
 * across calls. The speed and distance graphs read the route's periods, so they need a non-null
 * route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.Interfaces;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reports.Fuel;
using System.Drawing;

namespace ZalbeNex.FuelTanksControl
{
	public class FuelTanksPanes
	{
		/// <summary>
		/// Titles of the three panes, also used as the titles of their plots.
		/// </summary>
		public static string FuelGraphTimeName = "Уровень топлива в баке от времени";
		public static string FuelGraphStageName = "Уровень топлива в баке от пробега";
		public static string FuelGraphSpeedName = "График скорости от времени";

		public List<Pane> Panes { get; set; }

		public FuelTanksPanes()
		{
			Panes = new List<Pane>();
		}

		public void DrawGraphics(IList<IFuelInfo> averageFuelData, bool drawTimeGraph = false, bool drawSpeedGraph = false,
			bool drawStageGraph = false, Route route = null)
		{
			if (drawTimeGraph)
			{
				DrawFuelFromTime(averageFuelData);
			}
			if (drawSpeedGraph)
			{
				DrawSpeedGraph(route);
			}
			if (drawStageGraph)
			{
				DrawFuelFromStage(route, averageFuelData);
			}
		}

		private void DrawFuelFromTime(IList<IFuelInfo> averageFuelData)
		{
			var val = new double[averageFuelData.Count];
			var time = new DateTime[averageFuelData.Count];
			for (var i = 0; i < averageFuelData.Count; i++)
			{
				val[i] = averageFuelData[i].Value;
				time[i] = averageFuelData[i].Date;
			}
			AddSubPlot(FuelGraphTimeName, time, val, Color.Blue, "Дата/Время", "Топливо, л", XAxisType.DateTime);
		}

		/// <summary>
		/// Public overload that takes the title last and forwards to the private builder.
		/// </summary>
		public Pane AddSubPlot(object x, object y, Color color, string xt, string yt, XAxisType xat, string title)
		{
			return AddSubPlot(title, x, y, color, xt, yt, xat);
		}

		private Pane AddSubPlot(string title, object x, object y, Color color, string xt, string yt, XAxisType xat)
		{
			var p = new Pane
			{
				Title = title,
				XTitle = xt,
				YTitle = yt,
				XAxisType = xat
			};

			p.Plots.Add(new Plot
			{
				Title = title,
				X = x,
				Y = y,
				Color = color,
				PlotType = PlotType.Line
			});

			Panes.Add(p);
			return p;
		}
		
		private void DrawSpeedGraph(Route route)
		{
			var velocities = new List<double>();
			var dateTimes = new List<DateTime>();
			var routePoints = new List<RoutePoint>();
      var routeCollection = route.Periods;
			for (int i = 0; i < routeCollection.Count; i++)
			{
				foreach (RoutePoint p in routeCollection[i].Points)
				{
				  // Points of a stop period are copied with the stop's coordinates. A break period
				  // that is not the route's first adds, for each of its own points, a copy of the
				  // previous period's last point, or nothing if that period has no points. All
				  // other points are used as they are.
				  if (routeCollection[i] is RouteStopPeriod)
				  {
				    var clone = (RoutePoint) p.Clone();
				    clone.Lat = (float) ((RouteStopPeriod) routeCollection[i]).Lat;
				    clone.Lon = (float) ((RouteStopPeriod) routeCollection[i]).Lon;
				    routePoints.Add(clone);
				  }
				  else
                    if (routeCollection[i] is RouteBreakPeriod && i > 0)
                    {
                        if (routeCollection[i - 1].Points.Count != 0)
                        {
                            var pp = (RoutePoint)routeCollection[i - 1].Points.Last().Clone();
                            routePoints.Add(pp);
                        }
                    }
                    else
				  {
				    routePoints.Add(p);
				  }
				}
			}
			var vel = routePoints.Select(p => p.Speed);
			var dt = routePoints.Select(p => p.DateTime);
			velocities.AddRange(vel);
			dateTimes.AddRange(dt);
			AddSubPlot(FuelGraphSpeedName, dateTimes.ToArray(), velocities.ToArray(), Color.RoyalBlue, "Дата/время", "Скорость, км/ч", XAxisType.DateTime);
		}

		private void DrawFuelFromStage(Route route, IList<IFuelInfo> averageFuelData)
		{
			var stage = 0.0;
			int length = averageFuelData.Count;
			var values = new List<IFuelInfo>();
			var stages = new List<double>();
			var actualFuelValues = new List<double>();
			int beginIndex = 0;
			// Distance keeps accumulating across all move periods, so the x axis is the cumulative
			// distance from the start of the route.
			foreach (RoutePeriodBase routePeriod in route.Periods)
			{
				if (routePeriod.PeriodType != RoutePeriodType.Move)
				{
					continue;
				}
				var begin = new DateTime();
				var end = new DateTime();
        begin = routePeriod.Points[0].DateTime;
        end = routePeriod.Points.Last().DateTime;
				bool wasInInterval = false;
				// Collects the readings between the period's first and last point times. The scan
				// resumes at beginIndex, which moves to the first reading after a matched run
				// whenever such a reading falls outside the period.
				for (var j = beginIndex; j < length; j++)
				{
					if (averageFuelData[j].Date >= begin && averageFuelData[j].Date <= end)
					{
						values.Add(averageFuelData[j]);
						wasInInterval = true;
						continue;
					}
					else 
						if (wasInInterval)
					{
						beginIndex = j;
						wasInInterval = false;
						break;
					}
				}
				var pointsCount = routePeriod.Points.Count;
        values = values.Distinct().ToList();
				int count = values.Count;
				// A single reading is plotted once, at the distance reached by the end of the
				// period.
				if (count == 1)
				{
					for (var j = 0; j < pointsCount;)
					{
						if (j == pointsCount - 1)
						{
							break;
						}
						// j advances inside the second index expression, so each step measures one
						// segment between neighbouring points.
						stage += GisHelper.CalcStage(routePeriod.Points[j], routePeriod.Points[j = j + 1]);
					}
					stages.Add(stage);
					actualFuelValues.Add(values[0].Value);
					values.Clear();
				}
				else
				{
					for (var j = 0; j < pointsCount; j++)
					{
						if (j == pointsCount - 1)
						{
							break;
						}
						var nextIndex = j + 1;
						stage += GisHelper.CalcStage(routePeriod.Points[j], routePeriod.Points[nextIndex]);
						var valuesCount = values.Count;
						for (var x = 0; x < valuesCount; x++)
						{
							// Each reading within a segment's time range is plotted at the
							// cumulative distance at the end of that segment. With no readings,
							// the distance still grows but no points are plotted.
							if (values[x].Date >= routePeriod.Points[j].DateTime && values[x].Date <= routePeriod.Points[nextIndex].DateTime)
							{
								actualFuelValues.Add(values[x].Value);
								stages.Add(stage);
							}
						}
					}
					values.Clear();
				}
			}
			AddSubPlot(FuelGraphStageName, stages.ToArray(), actualFuelValues.ToArray(), Color.DarkRed, "Пробег, км", "Топливо, л", XAxisType.Double);
		}
	}
}
