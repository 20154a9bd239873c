// Stand-in for the Chart (panel), Graph and Legend classes of the AlvaTro.Windows.Stock chart library and their
// enums (the AlvaTro.Windows.Stock folder holds its axes, legend items and scroller). The chart is a renderer: these hold their settings,
// their owners and the data they show, and draw nothing. Compiled into AlvaTro.Windows.Stock.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using AlvaTro.Windows.Stock.Data;
using AlvaTro.Windows.Stock.Primitives;
using AlvaTro.Windows.Stock.Util;

namespace AlvaTro.Windows.Stock
{
    public enum GraphType
    {
        Line,
        Step,
        Candlestick,
        Ohlc
    }

    public enum GraphBulletType
    {
        None
    }

    /// <summary>
    /// What a legend item shows.
    /// </summary>
    public enum LegendItemType
    {
        Value,
        ValueChange,
        PercentChange,
        OpenClose,
        Ohlc
    }

    /// <summary>
    /// One chart (panel) of a stock chart: its graphs, axes, legend, dates and settings.
    /// </summary>
    public class Chart : Control
    {
        public static readonly DependencyProperty StartDateProperty = DependencyProperty.Register("StartDate", typeof(DateTime), typeof(Chart),
            new FrameworkPropertyMetadata(DateTime.MinValue));

        public static readonly DependencyProperty EndDateProperty = DependencyProperty.Register("EndDate", typeof(DateTime), typeof(Chart),
            new FrameworkPropertyMetadata(DateTime.MaxValue));

        private readonly ObservableCollection<Graph> _graphs;
        private DateTimeAxis _dateTimeAxis;
        private ValueAxis _leftValueAxis;

        public Chart()
        {
            _graphs = new OwnedCollection<Graph>((g, owned) => g.Chart = owned ? this : null);
            ChartCanvas = new Canvas();
            LeftValueAxis = new ValueAxis();
        }

        public StockChart StockChart { get; internal set; }

        public ObservableCollection<Graph> Graphs
        {
            get { return _graphs; }
        }

        public DateTimeAxis DateTimeAxis
        {
            get { return _dateTimeAxis; }
            set
            {
                _dateTimeAxis = value;
                _dateTimeAxis.Chart = this;
            }
        }

        public ValueAxis LeftValueAxis
        {
            get { return _leftValueAxis; }
            set
            {
                _leftValueAxis = value;
                _leftValueAxis.Chart = this;
            }
        }

        /// <summary>
        /// The chart's value axes: its left one.
        /// </summary>
        public List<ValueAxis> ValueAxes
        {
            get { return new List<ValueAxis> { LeftValueAxis }; }
        }

        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        /// <summary>
        /// The plot area's size: the chart's less PlotAreaMargin.
        /// </summary>
        public Size PlotAreaInnerSize
        {
            get
            {
                return new Size(Math.Max(0, ActualWidth - PlotAreaMargin.Left - PlotAreaMargin.Right),
                    Math.Max(0, ActualHeight - PlotAreaMargin.Top - PlotAreaMargin.Bottom));
            }
        }

        /// <summary>
        /// The canvas the renderer draws the graphs on.
        /// </summary>
        public Canvas ChartCanvas { get; private set; }

        public Legend Legend { get; set; }
        public string Title { get; set; }
        public DataGroupingInterval GroupingInterval { get; set; }
        public bool IsDataGroupingEnabled { get; set; }
        public bool CustomiseXAxis { get; set; }
        public bool IsScrollerChart { get; set; }
        public Thickness PlotAreaMargin { get; set; }
        public double PlotAreaBorderThickness { get; set; }
    }

    /// <summary>
    /// A graph of a chart: the data set it shows (by DataSetID) and its settings.
    /// </summary>
    public class Graph : FrameworkElement
    {
        public Graph()
        {
            NormalizationFactor = 1;
            LegendValueFormatString = "0.##";
            PeriodValue = PeriodValue.Last;
        }

        public Chart Chart { get; internal set; }

        public string DataSetID { get; set; }

        /// <summary>
        /// The chart's data set whose ID is DataSetID.
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                if (Chart == null || Chart.StockChart == null)
                {
                    return null;
                }
                return Chart.StockChart.DataSets.FirstOrDefault(d => d.ID == DataSetID);
            }
        }

        /// <summary>
        /// The data set the graph shows now.
        /// </summary>
        public DataSet ActiveDataSet
        {
            get { return DataSet; }
        }

        public bool Visible
        {
            get { return Visibility == Visibility.Visible; }
        }

        public GraphType GraphType { get; set; }
        public GraphBulletType BulletType { get; set; }
        public bool ShowLegendKey { get; set; }
        public bool ShowLegendTitle { get; set; }
        public LegendItemType LegendItemType { get; set; }
        public LegendItemType LegendPeriodItemType { get; set; }
        public string LegendValueLabelText { get; set; }
        public string LegendValueFormatString { get; set; }

        /// <summary>
        /// Shown values are divided by this.
        /// </summary>
        public double NormalizationFactor { get; set; }

        public DataItemField DataField { get; set; }
        public PeriodValue PeriodValue { get; set; }

        /// <summary>
        /// The active data set's items, grouped by the chart's interval, from the chart's start date to its end date.
        /// </summary>
        public List<AggregateDataItem> VisibleDataItems
        {
            get
            {
                if (ActiveDataSet == null)
                {
                    return new List<AggregateDataItem>();
                }
                var start = Chart.StartDate.GetGroupingDateTime(Chart.GroupingInterval);
                return ActiveDataSet.AggregateData[Chart.GroupingInterval].Items.Where(f => f.Date >= start && f.Date <= Chart.EndDate).ToList();
            }
        }

        /// <summary>
        /// The last value of a field in the item nearest to a date; NaN when there is none.
        /// </summary>
        public double GetNearestValueAtDate(DateTime date, DataItemField field)
        {
            var item = VisibleDataItems.OrderBy(f => Math.Abs((f.Date - date).Ticks)).FirstOrDefault();
            return item == null ? double.NaN : item.GetValue(field, PeriodValue.Last);
        }

        /// <summary>
        /// The change of a value from the DataField value of the first visible item.
        /// </summary>
        public double GetValueChange(double value)
        {
            var items = VisibleDataItems;
            return items.Count == 0 ? 0 : value - items[0].GetValue(DataField, PeriodValue.First);
        }

        /// <summary>
        /// GetValueChange in percent of the first visible item's value (0 when that is 0).
        /// </summary>
        public double GetPercentChange(double value)
        {
            var change = GetValueChange(value);
            var first = value - change;
            return first == 0 ? 0 : change / first * 100;
        }
    }

    /// <summary>
    /// The legend of a chart: its settings.
    /// </summary>
    public class Legend : Control
    {
        public bool IsDateVisible { get; set; }
        public Brush ValueForeground { get; set; }
        public Brush PositiveValueForeground { get; set; }
        public Brush NegativeValueForeground { get; set; }
    }
}
