/*
 * Builds the vehicle speed report. For each selected vehicle, MakeReport loads the track for the
 * period, filters it, and cuts it into routes where speed stays above the first or second
 * threshold, keeping only routes whose peak exceeds the first threshold; it can also attach a
 * speed-over-time graph and a speed histogram image. FillRoutes does the cutting and reads the
 * thresholds from the static SpeedRouteRender.TopSpeed1/TopSpeed2, so MakeReport must set those
 * first. ReportClick handles links in the finished report: it parses
 * "reportId;objectName[;routeIndex]" and draws the chosen route on the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reporting.Properties;
using ZedGraph;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Строитель отчета "Скорость ТС".
    /// </summary>
    public class SpeedReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Static, so it is shared by every builder instance. It holds the route that the last
        /// ReportClick added to ReportManager.ReportRoutes, so the next click can take that route
        /// off the map before adding its own.
        /// </summary>
        public static Route DrawRoute;
        /// <summary>
        /// Конструктор. Инициализация полей.
        /// </summary>
        public SpeedReportBuilder()
        {
            Name = Resources.SpeedReportBuilder_Name;
            Description = Resources.SpeedReportBuilder_Description;

            ReportName = "Speed";
        }

        /// <summary>
        /// Drops consecutive repeats of the same position. Each point is compared with the point
        /// just before it in the input, not with the last kept point, so A, A, B, A becomes A, B,
        /// A; an empty list returns an empty list.
        /// </summary>
        public List<RoutePoint> FilterDuplicate(List<RoutePoint> points)
        {
            List<RoutePoint> filtered = new List<RoutePoint>();

            if (points.Count > 0)
            {
                filtered.Add(points[0]);
            }

            for (int i = 1; i < points.Count; i++)
            {
                if (points[i].Lat != points[i-1].Lat || points[i].Lon != points[i-1].Lon)
                {
                    filtered.Add(points[i]);
                }
            }

            return filtered;
        }

        /// <summary>
        /// Обрабатывает событие перехода по ссылке внутри отчета.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            // These two lines run on every click, even when the message is null, so the
            // temperature view is switched off and saved each time.
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.Config.Save();
            if (e.Message != null)
            {
                var message = e.Message;
                // The message is "reportId;objectName" for the whole object or
                // "reportId;objectName;routeIndex" for one route; objectName matches the GosNumber
                // stored in MakeReport.
                var tockens = message.Split(';');

                var reportID = Int32.Parse(tockens[0]);
                var view = GetView(reportID);
                var previousRoute = view.ReportRoute;

                var speedReportObject = (SpeedReportObject)view.ReportResult.ReportObject;

                var speedRoute = speedReportObject.SpeedRoutes.Find(o => o.ObjectName == tockens[1]);

                if (speedRoute != null)
                {
                    var route = new Route();

                    if (tockens.Length > 2)
                    {
                        // The index addresses SpeedRoute.Routes. MakeReport always leaves at least
                        // one entry there, so index 0 exists even when no fast route was found.
                        route = speedRoute.Routes[Int32.Parse(tockens[2])];
                    }
                    else
                    {
                        // Without an index, the periods of every route for the object are merged
                        // into one new Route, so the map shows all of them together.
                        foreach (var item in speedRoute.Routes)
                        {
                            foreach (var period in item.Periods)
                            {
                                route.Periods.Add(period);
                            }
                        }
                    }
                    // DrawRoute is only removed if it is still in the list, so the first click,
                    // when DrawRoute is null, or a list that was changed elsewhere, is handled
                    // without error.
                    if (ReportManager.ReportRoutes.Contains(DrawRoute))
                    {
                        ReportManager.ReportRoutes.Remove(DrawRoute);
                    }

                    DrawRoute = route;

                    ReportManager.ReportRoutes.Add(route);

                    view.ReportRoute = route;

                    previousRoute.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);

                    ReportManager.Host.ScaleMap(route);
                }
                // The map is shown and refreshed even when no SpeedRoute matched the object name.
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// Строит и возвращает соответствующий объект отчёта.
        /// </summary>
        /// <param name="reportOptions">Параметры построения отчета.</param>
        /// <returns>Объект отчета.<seealso cref="ReportBaseObject" /></returns>
        protected override ReportBaseObject MakeReport(object reportOptions)
        {
            var reportParams = (SpeedReportParams)reportOptions;

            double topSpeed1 = reportParams.TopSpeed1;
            double topSpeed2 = reportParams.TopSpeed2;

            var speedReportObject = new SpeedReportObject
            {
                Name = Name,
                BeginDateTime = reportParams.BeginDateTime,
                EndDateTime = reportParams.EndDateTime,
                SpeedRoutes = new List<SpeedRoute>(),
                MaxSpeed1 = topSpeed1,
                MaxSpeed2 = topSpeed2,
                BuildSpeedGraph = reportParams.BuildGraph,
                BuildBarsGraph = reportParams.BuildBar,
                TabText = string.Format("Групповой {0}", Name.ToLower())
            };
            // FillRoutes reads the thresholds from these static properties rather than from its
            // parameters, so these lines must run before the vehicle loop.
            SpeedRouteRender.TopSpeed1 = topSpeed1;
            SpeedRouteRender.TopSpeed2 = topSpeed2;
            for (int i = 0; i < reportParams.Vehicles.Count; i++)
            {
                // Cancellation is checked before each vehicle and again before each route. It
                // returns null, which is the same result as a report with no data.
                if (CancellationPending)
                {
                    return null;
                }

                Vehicle vehicle = reportParams.Vehicles[i];

                // Progress is reported after each vehicle with the share it started at: with 4
                // vehicles the values are 0, 25, 50 and 75.
                var progressStep = (float)100 / reportParams.Vehicles.Count;
                var currentPercentage = i * progressStep;

                var terminal = vehicle.Terminal;

                List<RoutePoint> points = LoadDataTrack(terminal, reportParams.BeginDateTime,
                                                        reportParams.EndDateTime);

                // Vehicles with no track points get no SpeedRoute entry at all. Vehicles that have
                // points but no fast segment still get one, because the entry is added before
                // filtering.
                if (points.Count == 0)
                {
                    continue;
                }

                var speedRoute = new SpeedRoute
                {
                    ObjectName = vehicle.GosNumber
                };

                speedReportObject.SpeedRoutes.Add(speedRoute);

                points = RouteDataProcessor.GetValidPoints(points,
                                                           vehicle.Params.FilterOptions.ValidSatelliteCount,
                                                           vehicle.Params.FilterOptions.IsFilterFixPoint);
                // Validity filtering runs before duplicate removal, so FilterDuplicate only
                // compares points that passed the satellite and fix checks.
                points = FilterDuplicate(points);

                var routes = new List<Route>();
                FillRoutes(points, vehicle, routes);

                if (routes.Count > 0)
                {
                    var newRoute = new Route()
                    {
                        BeginDateTime = routes[0].BeginDateTime,
                        EndDateTime = routes[routes.Count - 1].BeginDateTime
                    };

                    foreach (var route in routes)
                    {
                        foreach (var period in route.Periods)
                        {
                            newRoute.Periods.Add(period);
                        }
                    }

                }
                for (int j = 0; j < routes.Count; j++)
                {
                    if (CancellationPending)
                    {
                        return null;
                    }

                    // The peak counts only points inside RouteMovePeriod and strictly below the
                    // vehicle's MaxSpeed filter, starting from 0. A route with no counted point
                    // therefore gets MaxSpeed 0.
                    double maxSpeed = 0;

                    foreach (var period in routes[j].Periods)
                    {
                        if (period is RouteMovePeriod)
                        {
                            var mp = period as RouteMovePeriod;
                            foreach (var point in mp.Points)
                            {
                                if (point.Speed > maxSpeed && point.Speed < vehicle.Params.FilterOptions.MaxSpeed)
                                {
                                    maxSpeed = point.Speed;
                                }
                            }
                        }
                    }
                    routes[j].MaxSpeed = maxSpeed;
                }

                // Only routes whose peak is strictly above the first threshold are kept: with
                // TopSpeed1 = 60, a route peaking at 60 is dropped and one peaking at 61 stays.
                routes.RemoveAll(route => route.MaxSpeed <= topSpeed1);
                // Find returns the first vehicle with this GosNumber. If numbers repeat, the
                // charts use that vehicle's terminal while drawing the current vehicle's points.
                var _vehicle = reportParams.Vehicles.Find(v => (v.GosNumber == speedRoute.ObjectName));
                if (_vehicle != null)
                {
                    if (reportParams.BuildGraph)
                    {
                        // The graph and the histogram are built from the whole filtered track, not
                        // just from the kept routes.
                        speedRoute.Image = GetGraphImage(_vehicle.Terminal, reportParams.BeginDateTime,
                                                         reportParams.EndDateTime, points);
                    }

                    if (reportParams.BuildBar)
                    {
                        speedRoute.Bars = GetBarImage(_vehicle.Terminal, reportParams.BeginDateTime,
                                                      reportParams.EndDateTime, points);
                    }
                }

                speedRoute.Routes = routes;
                // An empty Route is added as a placeholder, so every SpeedRoute always has at
                // least one route for rendering and for link index 0.
                if (speedRoute.Routes.Count == 0)
                {
                    var route = new Route();
                    speedRoute.Routes.Add(route);
                }
                UpdateProgress(currentPercentage, Properties.Resources.Reports_DataProcess);
            }

            // Null is returned when no vehicle had any track points in the period.
            if (speedReportObject.SpeedRoutes.Count == 0)
            {
                return null;
            }

            speedReportObject.IsSpeedDouble = reportParams.IsSpeedDouble;

            speedReportObject.SpeedRoutes.ForEach(i =>
            {
                i.Routes.ForEach(r =>
                {
                    // Only BeginDateTime is rounded, with TimeRoundToSecond; EndDateTime keeps its
                    // full precision.
                    r.BeginDateTime = new DateTime(new TimeSpan(r.BeginDateTime.Ticks).TimeRoundToSecond().Ticks);
                    return;
                });
            });

            return speedReportObject;
        }

        /// <summary>
        /// Splits the points into runs that are either all above TopSpeed2 (band 2) or strictly
        /// between TopSpeed1 and TopSpeed2 (band 1), and passes each run to CreateRoute. The point
        /// that closes a run is not part of it. Speeds exactly equal to a threshold start no run. A
        /// run still open when the points end is never passed to CreateRoute, because no call
        /// follows the loop.
        /// </summary>
        private void FillRoutes(List<RoutePoint> points, Vehicle vehicle, List<Route> routes )
        {
            var speedStack = new List<RoutePoint>();
            var isTopSpeed2 = false;
            var isTopSpeed1 = false;
            var isInRoute = false;
            // isClearStack is set when the point that closed a run already belongs to the next
            // band and is kept in speedStack. It stops the next start branch from clearing that
            // point.
            var isClearStack = false;

            for (int i = 0; i < points.Count; i++)
            {
                // Example with TopSpeed1 = 60 and TopSpeed2 = 90 and speeds 50, 70, 75, 95, 100,
                // 40: 70 starts band 1 here; 75 extends it; 95 closes [70, 75] and is kept as the
                // start of band 2; 100 joins it; 40 closes [95, 100].
                if (points[i].Speed > SpeedRouteRender.TopSpeed1 && 
                                points[i].Speed > SpeedRouteRender.TopSpeed2 &&
                               ! isInRoute )
                {
                    isTopSpeed2 = true;
                    // A band-1 flag that is still set while no run is open means one carried-over
                    // band-1 point is waiting in the stack. It becomes its own route before the
                    // band-2 run starts.
                    if (isTopSpeed1)
                    {     
                        isTopSpeed1 = false;
                        CreateRoute(vehicle, speedStack, i, routes, points);
                        isClearStack = false;
                    }
                    if (!isClearStack)
                    {
                        speedStack.Clear();
                    }
                    
                    speedStack.Add(points[i]);
                    isInRoute = true;

                }
                else if (points[i].Speed > SpeedRouteRender.TopSpeed1 &&
                         points[i].Speed < SpeedRouteRender.TopSpeed2 &&
                         ! isInRoute )
                {
                    isTopSpeed1 = true;
                    if (isTopSpeed2)
                    {
                        isTopSpeed2 = false;
                        CreateRoute(vehicle, speedStack, i, routes, points);
                        isClearStack = false;
                    }
                    if (!isClearStack)
                    {
                        speedStack.Clear();
                    }

                    speedStack.Add(points[i]);
                    isInRoute = true;

                }
               else if ( isInRoute && isTopSpeed2 != false )
                {
                    // Inside a band-2 run, any speed at or below TopSpeed2 ends the run. If that
                    // point lies in band 1, it is carried into the stack as the start of the next
                    // run.
                    if (points[i].Speed > SpeedRouteRender.TopSpeed2)
                    {
                        speedStack.Add(points[i]);
                    }
                    else
                    {
                        CreateRoute(vehicle, speedStack, i, routes, points);
                        isTopSpeed2 = false;
                        isInRoute = false;
                        speedStack.Clear();

                        if (points[i].Speed > SpeedRouteRender.TopSpeed1 && 
                            points[i].Speed < SpeedRouteRender.TopSpeed2)
                        {
                            isClearStack = true;
                            isTopSpeed1 = true;                            
                            speedStack.Add(points[i]);
                        }
                    }
                }
               else if ( isInRoute )
               {
                    // Inside a band-1 run, a speed at or below TopSpeed1, or at or above
                    // TopSpeed2, ends the run. Only a speed strictly above TopSpeed2 is carried
                    // over as a band-2 start.
                    if (isTopSpeed1)
                    {
                        if (points[i].Speed > SpeedRouteRender.TopSpeed1 && 
                            points[i].Speed < SpeedRouteRender.TopSpeed2)
                        {
                            speedStack.Add(points[i]);
                        }
                        else
                        {
                            CreateRoute(vehicle, speedStack, i, routes, points);
                            isTopSpeed1 = false;
                            isInRoute = false;
                            speedStack.Clear();

                            if (points[i].Speed > SpeedRouteRender.TopSpeed2)
                            {
                                isClearStack = true;
                                isTopSpeed2 = true;
                                speedStack.Add(points[i]);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Turns one run into a Route over the time from its first point to its last. The Route is
        /// added to routes only if day processing yields at least one RouteMovePeriod.
        /// </summary>
        private void CreateRoute(Vehicle vehicle, List<RoutePoint> routePoints, int i, List<Route> routes, List<RoutePoint> points)
        {
            var route = new Route(vehicle.Terminal, routePoints.First().DateTime,
                                  routePoints.Last().DateTime, routePoints);

            // A one-point run has no duration, so when i is at least 3 it is replaced by the two
            // points just before the closing point i, namely points[i-2] and points[i-1].
            if (routePoints.Count == 1 && i - 2 > 0)
            {
                var routePoint = new List<RoutePoint>()
                {
                    points[i - 2],
                    points[i - 1]
                };
                route = new Route(vehicle.Terminal, routePoint.First().DateTime,
                                  routePoint.Last().DateTime, routePoint);
            }


            route.ProcessDataByDays(vehicle.Params.FilterOptions);

            if (!route.Periods.OfType<RouteMovePeriod>().Any())
            {
                return;
            }
            // Average speed is the distance divided by the duration in hours: a distance of 12
            // over 15 minutes gives 12 / 0.25 = 48.
            route.AvgSpeed = route.Distance / (route.EndDateTime - route.BeginDateTime).TotalHours;
            routes.Add(route);
        }

        /// <summary>
        /// Возвращает график скорости.
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="beginDt"></param>
        /// <param name="endDt"></param>
        /// <param name="points"></param>
        /// <returns></returns>
        private static Image GetGraphImage(Terminal terminal, DateTime beginDt, DateTime endDt, List<RoutePoint> points)
        {
            // Draws the speed of every period from ProcessDataByDays, stops included, against OLE
            // Automation date on a 700 by 300 control, and returns it as an image.
            var zgc = new ZedGraphControl();

            var route = new Route(terminal, beginDt, endDt, points);
            var filterOptions = terminal.Vehicle.Params.FilterOptions;
            route.ProcessDataByDays(filterOptions);

            GraphPane myPane = zgc.GraphPane;
            zgc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            // Устанавливаем заголовок
            myPane.Title.Text = string.Format("Объект {0}", terminal.Vehicle.GosNumber);

            myPane.XAxis.Title.Text = "Дата/Время";
            myPane.YAxis.Title.Text = "Скорость (км/ч)";
            myPane.IsFontsScaled = false;
            myPane.XAxis.Type = AxisType.Date;
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;

            // Задаем градиентную заливку фона графика
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0f);

            zgc.AxisChange();

            zgc.Size = new Size(700, 300);

            myPane.XAxis.Type = AxisType.Date;

            var list = new PointPairList();
            foreach (var period in route.Periods)
            {
                period.Points.ForEach(point =>
                {
                    double x = point.DateTime.ToOADate();
                    double y = point.Speed;
                    list.Add(x, y);
                });
            }

            Color color1 = Color.Red;
            myPane.CurveList.Clear();
            var myCurve = myPane.AddCurve("", list, color1, SymbolType.None);

            // Следующий код не обязателен. Он лишь демонстрируется доступность возможности
            // задания для каждой кривой различных свойств
            // В частности можно изменить вид линии.
            myCurve.Line.Width = 2.0F;
            myCurve.Line.Fill = new Fill(Color.White, color1, 45F);
            // AxisChange runs again after the curve is added so the axis ranges cover the new data
            // before GetImage renders it.
            zgc.AxisChange();
            zgc.RestoreScale(zgc.GraphPane);
            var image = zgc.GetImage();

            return image;
        }

        /// <summary>
        /// Draws a histogram of speeds from move periods only, in 20-wide bins, each bar showing
        /// the percentage of those points that fall in it.
        /// </summary>
        private static Image GetBarImage(Terminal terminal, DateTime beginDt, DateTime endDt, List<RoutePoint> points)
        {
            var zgc = new ZedGraphControl();
            var route = new Route(terminal, beginDt, endDt, points);
            var filterOptions = terminal.Vehicle.Params.FilterOptions;
            route.ProcessDataByDays(filterOptions);

            GraphPane myPane = zgc.GraphPane;

            myPane.CurveList.Clear();
            zgc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            // Устанавливаем заголовок
            myPane.Title.Text = string.Format("Объект {0}", terminal.Vehicle.GosNumber);

            myPane.YAxis.Title.Text = "Проценты (%)";
            myPane.XAxis.Title.Text = "Скорость (км/ч)";
            myPane.IsFontsScaled = false;
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;

            // Задаем градиентную заливку фона графика
            myPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0f);

            zgc.AxisChange();

            zgc.Size = new Size(700, 300);

            myPane.XAxis.Type = AxisType.Text;

            var xList = new List<string>();
            var yList = new List<double>();
            var speedList = new List<RoutePoint>();

            foreach (var period in route.Periods)
            {
                if (period is RouteMovePeriod)
                {
                    speedList.AddRange(period.Points);
                }

            }
            if (speedList.Count > 0)
            {
                var maxspeed = speedList.Max(point => point.Speed);
                // The last bin edge is the peak rounded down to a multiple of 20, plus 20: a peak
                // of 57 gives bins 0-20, 20-40 and 40-60, while a peak of 60 gives bins up to
                // 60-80, the last one empty.
                for (int i = 20; i <= maxspeed - maxspeed%20 + 20; i += 20)
                {
                    xList.Add(String.Format("{0}-{1}", i - 20, i));

                    int value = i;
                    List<RoutePoint> pointsSpeed =
                        speedList.FindAll(point => point.Speed <= value && point.Speed > value - 20);

                    // For example, 5 points in a bin out of 40 gives 12.5, which the "f2" labels
                    // show as 12.50. With no move points both lists stay empty and the chart has
                    // no bars.
                    double yValue = Convert.ToDouble(pointsSpeed.Count)*100/speedList.Count;

                    yList.Add(yValue);
                }
            }
          
            myPane.XAxis.MajorTic.IsBetweenLabels = true;

            // Устанавливаем надписи на оси X
            myPane.XAxis.Scale.TextLabels = xList.ToArray();

            // Добавляем столбики в графики
            BarItem myCurve = myPane.AddBar("", null, yList.ToArray(), Color.Green);

            // Устанавливаем штриховку для столбиков
            myCurve.Bar.Fill = new Fill(Color.Green, Color.White, Color.Green);

            // Подписываем значения над столбиками
            BarItem.CreateBarLabels(myPane, false, "f2");

            myPane.Fill = new Fill(Color.FromArgb(250, 250, 255));

            zgc.AxisChange();
            zgc.RestoreScale(zgc.GraphPane);

            return zgc.GetImage();
        }

    }
}
