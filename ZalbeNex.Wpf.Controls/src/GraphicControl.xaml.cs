/*
 * Hosts a stock chart and offers helpers that build it in code. AddChart creates a styled chart
 * pane, appends it to the chart's pane list, registers a data set under the given ID and attaches
 * a line graph for that ID to the newly added pane. Data sets read each item's "Date" and "Value"
 * properties, which the nested DItem type provides. AddData produces such items as a random
 * series. The Loaded handler styles the scroller when one exists.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AlvaTro.Windows.Stock;
using AlvaTro.Windows.Stock.Data;
using AlvaTro.Windows.Stock.Primitives;

namespace ZalbeNex.Wpf.Controls
{
    public partial class GraphicControl : UserControl
    {
        /// <summary>
        /// Subscribes to the chart's indicated-time event once, after InitializeComponent has
        /// created the stockChart element from the markup.
        /// </summary>
        public GraphicControl()
        {
            InitializeComponent();
            stockChart.IndicatedTimeChanged += StockChartIndicatedTimeChanged;
        }

        public StockChart StockChart
        {
            get { return stockChart; }
        }

        /// <summary>
        /// Plain point type whose property names match the member paths that AddDataSet binds to.
        /// </summary>
        public class DItem : IItem
        {
            public DateTime Date { get; set; }

            public double Value { get; set; }
        }

        /// <summary>
        /// Builds 100000 points as a random walk that stays positive, spaced n minutes apart.
        /// </summary>
        public List<DItem> AddData(int n)
        {
            List<DItem> data = new List<DItem>();

            Random random = new Random();

            // The series starts at today's midnight, so the first point falls n minutes later. For
            // example, n = 15 gives 00:15, 00:30 and so on.
            DateTime date = DateTime.Now.Date;
            // The start value lies between 20 and 20 + n. For n = 5 that is 20 to 25.
            double value = 20 + random.NextDouble() * n;

            for (int i = 0; i < 100000; i++)
            {
                date = date.Add(TimeSpan.FromMinutes(n));
                // Steps by a random offset in -3 to 3. When that sum would not be positive, the
                // fallback adds only 0 to 6, so the walk is not driven below zero.
                var q = value + random.NextDouble() * 6 - 3 > 0 ? value + random.NextDouble() * 6 - 3 : value + random.NextDouble() * 6;

                data.Add(new DItem
                {
                    Date = date,
                    Value = q + random.NextDouble() * 4 - 2 > 0 ? q + random.NextDouble() * 4 - 2 : q + random.NextDouble() * 4
                });

                // Below 6 the walk is pushed up by 0 to 3, which keeps it away from zero over long
                // runs.
                value = q < 6 ? q + random.NextDouble() * 3 : q;
            }

            return data;
        }

        /// <summary>
        /// The index parameter only sets the pane's Uid. The graph goes to whichever pane is last
        /// after the append.
        /// </summary>
        public void AddChart(int index, System.Collections.IList source, string dataSetId, Brush brush, string title)
        {           
            Chart chart = new Chart
            {
                Uid = index.ToString(),

                IsDataGroupingEnabled = true,
                PlotAreaMargin = new Thickness(5),
                PlotAreaBorderThickness = 1,

                Margin = new Thickness(0, 0, 0, 5),

                Title = title
            };

            chart.DateTimeAxis = new DateTimeAxis
            {
                ValuesEnabled = true,
                Stroke = new SolidColorBrush(Colors.Transparent),
                StrokeThickness = 0
            };

            chart.LeftValueAxis = new ValueAxis
            {
                ValuesFormatString = "0.#",
                TickLength = 0,
                Stroke = new SolidColorBrush(Colors.Transparent)
            };

            chart.Legend = new Legend
            {
                IsDateVisible = false
            };

            StockChart.Charts.Add(chart);

            AddDataSet(dataSetId, brush, source);

            // Count - 1 addresses the pane added just above, because AddGraph looks panes up by
            // list position.
            AddGraph(StockChart.Charts.Count - 1, dataSetId);
        }


        /// <summary>
        /// Same as the other overload, except the graph also receives a normalization factor.
        /// </summary>
        public void AddChart(int index, System.Collections.IList source, string dataSetId, Brush brush, string title, double normFactor)
        {
            Chart chart = new Chart
            {
                Uid = index.ToString(),

                IsDataGroupingEnabled = true,
                PlotAreaMargin = new Thickness(5),
                PlotAreaBorderThickness = 1,

                Margin = new Thickness(0, 0, 0, 5),

                Title = title
            };

            chart.DateTimeAxis = new DateTimeAxis
            {
                ValuesEnabled = true,
                Stroke = new SolidColorBrush(Colors.Transparent),
                StrokeThickness = 0
            };

            chart.LeftValueAxis = new ValueAxis
            {
                ValuesFormatString = "0.#",
                TickLength = 0,
                Stroke = new SolidColorBrush(Colors.Transparent)
            };

            chart.Legend = new Legend
            {
                IsDateVisible = false
            };

            StockChart.Charts.Add(chart);

            AddDataSet(dataSetId, brush, source);

            AddGraph(StockChart.Charts.Count - 1, dataSetId, normFactor);
        }


        /// <summary>
        /// Index is a position in StockChart.Charts, so it must refer to an existing pane. The
        /// graph finds its data only through dataSetId, so that ID must match a data set that is
        /// added.
        /// </summary>
        public void AddGraph(int index, string dataSetId)
        {            
            Graph graph = new Graph
            {
                GraphType = GraphType.Line,
                BulletType = GraphBulletType.None,
                ShowLegendKey = false,
                ShowLegendTitle = false,
                LegendItemType = LegendItemType.Value,
                LegendValueLabelText = string.Empty,
                LegendPeriodItemType = LegendItemType.Value,
                LegendValueFormatString = "0.##",
                DataSetID = dataSetId
            };

            StockChart.Charts[index].Graphs.Add(graph);
        }


        public void AddGraph(int index, string dataSetId, double normalizationFactor)
        {
            Graph graph = new Graph
            {
                GraphType = GraphType.Line,
                BulletType = GraphBulletType.None,
                ShowLegendKey = false,
                ShowLegendTitle = false,
                LegendItemType = LegendItemType.Value,
                LegendValueLabelText = string.Empty,
                LegendPeriodItemType = LegendItemType.Value,
                LegendValueFormatString = "0.##",
                DataSetID = dataSetId,
                NormalizationFactor = normalizationFactor
            };

            StockChart.Charts[index].Graphs.Add(graph);
        }


        /// <summary>
        /// Binds any list whose items expose Date and Value properties, such as the list returned
        /// by AddData, under the given ID.
        /// </summary>
        public void AddDataSet(String id, Brush brush, System.Collections.IList source)
        {
            DataSet dataSet = new DataSet
            {
                ItemsSource = source,
                ID = id,
                ValueMemberPath = "Value",
                DateMemberPath = "Date",
                Brush = brush
            };

            StockChart.DataSets.Add(dataSet);
        }

        public void AddDataSet(String id, Brush brush, System.Collections.IList source, string title)
        {
            DataSet dataSet = new DataSet
            {
                ItemsSource = source,
                ID = id,
                ValueMemberPath = "Value",
                DateMemberPath = "Date",
                Brush = brush,
                Title = title
            };

            StockChart.DataSets.Add(dataSet);
        }

        /// <summary>
        /// Builds a top-to-bottom gradient, from StartPoint (0,0) to EndPoint (0,1), for the
        /// scroller's selected range.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LinearGradientBrush b = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(0, 1)
            };

            var converter = new ColorConverter();

            var c1 = (Color)converter.ConvertFrom("#FFDEECFF");
            var c2 = (Color)converter.ConvertFrom("#FFFFFBFF");
            var c3 = (Color)converter.ConvertFrom("#FFA4C1EA");
            var c4 = (Color)converter.ConvertFrom("#FF709ED9");

            b.GradientStops.Add(new GradientStop(c1, 0.56));
            b.GradientStops.Add(new GradientStop(c2, 0));
            b.GradientStops.Add(new GradientStop(c3, 0.961));
            b.GradientStops.Add(new GradientStop(c4, 1));

            // The gradient is only applied when the chart has a scroller. Otherwise it is
            // discarded.
            if (StockChart.Scroller != null) StockChart.Scroller.SelectedChartBackground = b;
        }
    }

}
