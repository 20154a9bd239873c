/*
 * Builds a report of analog sensor readings for one vehicle over a chosen period and offers an
 * interactive chart of the same data. MakeReport loads the track points, rejects periods that are
 * too large, splits the route into periods, resamples each period to a 30-second step and filters
 * the analog values. It then turns the values into one list of time/value points per selected
 * sensor, plus an optional summed series. ModifyReportView adds a toolbar button to a finished
 * report. The button's handler creates the chart form in the shared ReportGraphForm field, and the
 * chart overload of BuildCurve draws into it, so the form must exist before that overload runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZalbeNex.Common;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using System.Reflection;
using ZedGraph;
using Point = ZalbeNex.Reporting.Objects.Point;

namespace ZalbeNex.Reporting.Builders
{
    public class AnalogSensorsReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Sets the display name and description from resources, and the fixed ReportName key for
        /// this report.
        /// </summary>
        public AnalogSensorsReportBuilder()
        {
            Name = Resources.AnalogSensorsReportBuilder_Name;
            Description = Resources.AnalogSensorsReportBuilder_Description;
            ReportName = "AnalogSensors";
        }

        /// <summary>
        /// The chart button is added only when a report object exists, so a cancelled or failed
        /// build shows no button.
        /// </summary>
        protected override void ModifyReportView(ReportBuilderResult result, IReportView viewForm)
        {
            if (result != null && result.ReportObject != null)
            {
                var graphButton = new ToolbarButton
                {
                    BeginGroup = true,
                    ButtonStyle = ToolbarButtonStyle.ImageAndText,
                    Text = Resources.AnalogSensorsReportBuilder_ChartAnalisys,
                    Result = result
                };
                // The handler does not read Result from the button; it finds the view through the
                // sender's Tag property.
                graphButton.Click += AnalisGraphButtonClick;
                viewForm.AddCustomButton(graphButton);
            }
        }

        /// <summary>
        /// Returns silently if the sender has no Tag property or its Tag is not an IReportView.
        /// Otherwise it rebuilds the chart from the stored route.
        /// </summary>
        private void AnalisGraphButtonClick(object sender, EventArgs e)
        {
            PropertyInfo pr;
            pr = sender.GetType().GetProperty("Tag");
            if (pr == null)
            {
                return;
            }

            IReportView view = pr.GetValue(sender, null) as IReportView;
            if (view == null)
            {
                return;
            }

            // These are direct casts, so a report result of any other type throws
            // InvalidCastException here.
            AnalogSensorsReportObject reportObject = (AnalogSensorsReportObject)view.ReportResult.ReportObject;
            AnalogSensorsReportParams options = (AnalogSensorsReportParams)view.ReportResult.ReportOptions;

            // ReportGraphForm must be assigned before BuildCurve, which reads its Graph and
            // MasterPane.
            ReportGraphForm = ReportManager.CreateZedGraphView(Resources.AnalogSensorsReportBuilder_Name);
            InitGraph(ReportGraphForm.Graph);
            // The chart title uses the route's begin and end times, not the dates in the options.
            BuildCurve(reportObject.ObjectName, reportObject.Route, reportObject.AnalogSensors, reportObject.Route.BeginDateTime,
                       reportObject.Route.EndDateTime, options);
            ReportManager.ShowDocument(ReportGraphForm);
        }

        /// <summary>
        /// Returns null when loading returns null or the user cancels. Throws
        /// InvalidOperationException, asking for a shorter period, when the point count exceeds the
        /// limits below.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            var options = (AnalogSensorsReportParams)reportParams;
            var terminal = options.Vehicle.Terminal;
            var beginDate = options.BeginDateTime;
            var endDate = options.EndDateTime;
            UpdateProgress(0, Resources.Reports_LoadingData);
            var points = LoadDataTrack(terminal, beginDate, endDate);
            // This is a dynamic limit on the point count. For example, if MaxPointsCount returns
            // 200000, the limit is 36000 points.
            var availWritePointsCountDepend = MemoryHelper.MaxPointsCount()*0.18;
            if (CancellationPending || points == null)
            {
                return null;
            }
            // Over 90000 points is always rejected. Over 65000 is rejected only when more than one
            // sensor is selected, so 70000 points pass here with one sensor and fail with two.
            if (points.Count > 90000 || (options.AnalogSensors.Count > 1 && points.Count > 65000))
            {
                throw new InvalidOperationException("Недостаточно памяти, выберите меньший период");
            }
            // The dynamic limit also applies only with two or more sensors, so a single sensor is
            // bounded only by the fixed 90000.
            if(points.Count > availWritePointsCountDepend && options.AnalogSensors.Count > 1)
            {
                throw new InvalidOperationException("Недостаточно памяти, выберите меньший период");
            }
            var route = new Route(terminal, beginDate, endDate, points);
            FilterParams filterOptions = options.Vehicle.Params.FilterOptions;
            // Splits the route into day-based periods using the vehicle's filter settings. The
            // loops below depend on route.Periods being filled here.
            route.ProcessDataByDays(filterOptions);
            if (CancellationPending)
            {
                return null;
            }
            //Resampling
            foreach (var period in route.Periods)
            {
                // Replaces each period's points with a series resampled to 30 seconds, which
                // bounds how many points each curve holds.
                period.Points = RouteDataProcessor.Resampling(period.Points, new TimeSpan(0, 0, 30), terminal.Profile);
            }
            List<AnalogSensor> analogSensors = options.AnalogSensors;
            // Filtering runs after resampling, on the whole route, and only for the selected
            // sensors.
            RouteDataProcessor.AnalogFilter(route, analogSensors);

            UpdateProgress(30, Resources.Reports_DataProcess);
            if (!CancellationPending)
            {
                return MakeReport(terminal, route, analogSensors, options);
            }
            return null;
        }

        /// <summary>
        /// Packs the processed route into the report object. The tab text joins the report name and
        /// the vehicle's GosNumber in parentheses.
        /// </summary>
        private AnalogSensorsReportObject MakeReport(Terminal terminal, Route route, List<AnalogSensor> analogSensors,
                                                     AnalogSensorsReportParams options)
        {
            var reportObject = new AnalogSensorsReportObject
                                   {
                                       Name = Name,
                                       BeginDateTime = route.BeginDateTime,
                                       EndDateTime = route.EndDateTime,
                                       ObjectName = terminal.Vehicle.GosNumber,
                                       Route = route,
                                       AnalogSensors = analogSensors,
                                       TabText = Name + " (" + terminal.Vehicle.GosNumber + ")"
                                   };
            // Cancellation is checked after the graphs are built, so a cancelled run discards the
            // filled object and returns null.
            BuildCurve(reportObject, route, analogSensors, options);
            //проверяем флаг отмены в конце перед завершением возвращем null
            if (CancellationPending)
            {
                return null;
            }

            return reportObject;
        }

        /// <summary>
        /// Resets AnalogGraphs before the empty check, so a report with no sensors still carries an
        /// empty, non-null list.
        /// </summary>
        private void BuildCurve(AnalogSensorsReportObject reportObject, Route route, ICollection<AnalogSensor> analogSensors, AnalogSensorsReportParams options)
        {
            reportObject.AnalogGraphs = new List<AnalogSensorGraph>();
            if (analogSensors.Count == 0)
            {
                return;
            }

            foreach (var sensor in analogSensors)
            {
                var graph = new AnalogSensorGraph
                                {
                                    Name = sensor.Name,
                                    UnitText = sensor.UnitText,
                                    Points = new List<Point>()
                                };
                // Each sensor's points from all periods go into one list in period order, so one
                // graph covers the whole route.
                reportObject.AnalogGraphs.Add(graph);
                foreach (var period in route.Periods)
                {
                    var analogList = new PointPairList();
                    var points = period.Points;
                    int length = points.Count;
                    for (int i = 0; i < length; i++)
                    {
                        double x = points[i].DateTime.ToOADate();
                        // AIN is used as an index into each point's AnalogValues, so it must be
                        // inside that array's bounds.
                        double y = points[i].AnalogValues[sensor.AIN];
                        analogList.Add(x, y);
                        graph.Points.Add(new Point { DateTime = points[i].DateTime, AnalogValue = y });
                    }
                }
            }
            // The summary graph has no unit text and is added after the per-sensor graphs.
            if (options.SummaryGraph)
            {
                var summGraph = new AnalogSensorGraph
                {
                    Name = Resources.AnalogSensorsReportBuilder_SummaryShart,
                    UnitText = "",
                    Points = new List<Point>()
                };
                reportObject.AnalogGraphs.Add(summGraph);
                foreach (var period in route.Periods)
                {
                    var analogList = new PointPairList();
                    var points = period.Points;
                    int length = points.Count;
                    for (int i = 0; i < length; i++)
                    {
                        double x = points[i].DateTime.ToOADate();
                        // Sums every entry in the point's AnalogValues, not only the selected
                        // sensors. For example, values 1.5, 2 and 0.5 give 4.
                        double y = points[i].AnalogValues.Sum();
                        analogList.Add(x, y);
                        summGraph.Points.Add(new Point {DateTime = points[i].DateTime, AnalogValue = y});
                    }
                }
            }
        }

        /// <summary>
        /// Sets up the control's default pane with grid lines, a date-typed time axis and a
        /// gradient background. BuildCurve clears the pane list when sensors exist, so these
        /// settings stay visible only when there are no sensors.
        /// </summary>
        private static void InitGraph(ZedGraphControl graph)
        {
            GraphPane pane = graph.GraphPane;
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.XAxis.MajorGrid.Color = Color.LightGray;
            pane.YAxis.MajorGrid.Color = Color.LightGray;

            pane.Title.Text = "";
            pane.XAxis.Title.Text = Resources.AnalogSensorsReportBuilder_Time;
            pane.XAxis.Title.FontSpec.Size = 16.0f;
            
            pane.YAxis.Title.Text = string.Format(Resources.AnalogSensorsReportBuilder_AnalogInput, 0);
            pane.YAxis.Title.FontSpec.Size = 16.0f;

            // Масштаб шкалы времени.
            pane.XAxis.Type = AxisType.Date;
            // Keeps font sizes fixed instead of scaling them with the pane size.
            pane.IsFontsScaled = false;

            // Закрашиваем фон рабочей области графика.
            pane.Chart.Fill = new Fill(Color.White, Color.FromArgb(210, 255, 255), -45f);
            // Recomputes axis scales after the axis type changes to Date.
            graph.AxisChange();
        }

        /// <summary>
        /// Draws one stacked pane per sensor, plus an optional summary pane, into the master pane
        /// of ReportGraphForm. It returns before touching the form when no sensors are given.
        /// </summary>
        private void BuildCurve(string terminal, Route route, ICollection<AnalogSensor> analogSensors, DateTime begin, DateTime end, AnalogSensorsReportParams options)
        {
            if (analogSensors.Count == 0)
            {
                return;
            }
            var masterPane = ReportGraphForm.Graph.MasterPane;

            // Clearing removes earlier panes, including the default one, so a repeated click does
            // not stack duplicate charts.
            masterPane.PaneList.Clear();

            masterPane.Title.IsVisible = false;
            masterPane.Fill = new Fill(Color.White, Color.MediumSlateBlue, 45.0f);
            masterPane.Margin.All = 5.0f;
            masterPane.InnerPaneGap = 5.0f;
            foreach (var sensor in analogSensors)
            {
                var newPane = new GraphPane();

                // Заголовок области графика.
                newPane.Title.Text = string.Format(Resources.AnalogSensorsReportBuilder_Vehicle, terminal, begin.ToString("dd.MM.yyyy HH:mm"), end.ToString("dd.MM.yyyy HH:mm"));
                newPane.XAxis.Title.Text = Resources.AnalogSensorsReportBuilder_DateTime;
                // Масштаб шкалы времени.
                newPane.XAxis.Type = AxisType.Date;
                newPane.YAxis.Title.Text = string.Format("{0}, {1}", sensor.Name, sensor.UnitText);

                newPane.IsFontsScaled = false;

                // Закрашиваем фон рабочей области графика.
                newPane.Fill = new Fill(Color.White, Color.LightYellow, 45.0f);
                
                // Масштабирование графика.
                newPane.BaseDimension = 6.0f;
                
                // Adds an invisible zero-width point at the first period's start with value 0.
                // This makes auto-scaled axes include that start time and zero. It runs only when
                // the first period has points.
                if (route.Periods.Count > 0 && route.Periods[0].Points.Count > 0)
                {
                    var analogList = new PointPairList();
                    var tp = route.Periods[0].BeginDateTime.ToOADate();
                    analogList.Add(tp, 0);
                    var temp = newPane.AddCurve("", analogList, Color.White, SymbolType.None);
                    temp.Line.Width = 0;
                }
                // Each period becomes a separate curve, so separate periods are not joined by one
                // continuous line.
                foreach (var period in route.Periods)
                {
                    var analogList = new PointPairList();
                    var points = period.Points;
                    int length = points.Count;
                    for (int i = 0; i < length; i++)
                    {
                        double x = points[i].DateTime.ToOADate();
                        double y = points[i].AnalogValues[sensor.AIN];
                        analogList.Add(x, y);
                    }
                    Color lineColor;
                    // Stop periods are drawn red, move periods green, and any other period type
                    // blue.
                    if (period is RouteStopPeriod)
                    {
                        lineColor = Color.Red;
                    }
                    else if (period is RouteMovePeriod)
                    {
                        lineColor = Color.Green;
                    }
                    else
                    {
                        lineColor = Color.Blue;
                    }
                    var line = newPane.AddCurve("", analogList, lineColor, SymbolType.None);
                    line.Line.Width = 2f;
                    // Fills the area under each line with a gradient in the line's color.
                    line.Line.Fill = new Fill(Color.White, lineColor, 45.0f);
                }
                masterPane.Add(newPane);
            }
            // Mirrors the per-sensor pane, but plots the sum of all analog values at each point.
            if (options.SummaryGraph)
            {
                // Заголовок области графика.
                var newPane = new GraphPane();
                newPane.Title.Text = string.Format(Resources.AnalogSensorsReportBuilder_Vehicle, terminal, begin.ToString("dd.MM.yyyy HH:mm"), end.ToString("dd.MM.yyyy HH:mm"));
                newPane.XAxis.Title.Text = Resources.AnalogSensorsReportBuilder_DateTime;
                // Масштаб шкалы времени.
                newPane.XAxis.Type = AxisType.Date;
                newPane.YAxis.Title.Text = string.Format("{0}, {1}", Resources.AnalogSensorsReportBuilder_SensorSumm, Resources.AnalogSensorsReportBuilder_Usint);

                newPane.IsFontsScaled = false;

                // Закрашиваем фон рабочей области графика.
                newPane.Fill = new Fill(Color.White, Color.LightYellow, 45.0f);

                // Масштабирование графика.
                newPane.BaseDimension = 6.0f;

                // The same invisible anchor as in the per-sensor panes keeps this pane's axes
                // starting at the route's first period and at zero.
                if (route.Periods.Count > 0 && route.Periods[0].Points.Count > 0)
                {
                    var analogList = new PointPairList();
                    var tp = route.Periods[0].BeginDateTime.ToOADate();
                    analogList.Add(tp, 0);
                    var temp = newPane.AddCurve("", analogList, Color.White, SymbolType.None);
                    temp.Line.Width = 0;
                }
                foreach (var period in route.Periods)
                {
                    var analogList = new PointPairList();
                    var points = period.Points;
                    int length = points.Count;
                    for (int i = 0; i < length; i++)
                    {
                        double x = points[i].DateTime.ToOADate();
                        double y = points[i].AnalogValues.Sum();
                        analogList.Add(x, y);
                    }
                    Color lineColor;
                    if (period is RouteStopPeriod)
                    {
                        lineColor = Color.Red;
                    }
                    else if (period is RouteMovePeriod)
                    {
                        lineColor = Color.Green;
                    }
                    else
                    {
                        lineColor = Color.Blue;
                    }
                    var line = newPane.AddCurve("", analogList, lineColor, SymbolType.None);
                    line.Line.Width = 2f;
                    line.Line.Fill = new Fill(Color.White, lineColor, 45.0f);
                }
                masterPane.Add(newPane);
            }
            // Gives each pane 200 pixels of height. For example, two sensors plus the summary make
            // 3 panes and a 600-pixel graph.
            ReportGraphForm.Graph.Height = masterPane.PaneList.Count*200;
            // Layout and axis scaling need a Graphics context, and the using block disposes it
            // afterward. Both steps must come after all panes are added.
            using (var g = ReportGraphForm.Graph.CreateGraphics())
            {
                // ExplicitCol12 stacks the panes in one column.
                masterPane.SetLayout(g, PaneLayout.ExplicitCol12);
                masterPane.AxisChange(g);
            }
        }
    }
}
