using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AlvaTro.Windows.Stock;
using ZalbeNex.Core.Forms;

namespace ZalbeNex.Wpf.Controls
{
    /// <summary>
    /// The graphs of a data source: one graph a data setter, on a chart each or all on one, and what the
    /// route player's window sets on them.
    /// </summary>
    public partial class GraphicControl
    {
        private List<GraphItem> _dataSource;
        private FieldDataSetter[] _dataSetters;
        private bool _builtOneChart;
        private readonly List<KeyValuePair<int, int>> _labelsX = new List<KeyValuePair<int, int>>();
        private readonly List<KeyValuePair<int, int>> _labelsY = new List<KeyValuePair<int, int>>();

        /// <summary>
        /// Occurs when the time that the chart's cursor indicates moves.
        /// </summary>
        public event Action<DateTime> ValueChanged;

        /// <summary>
        /// All the graphs on one chart, else a chart each.
        /// </summary>
        public bool OneChart { get; set; }

        /// <summary>
        /// Each chart's value axis fitted to its graph's calibrated range.
        /// </summary>
        public bool CalibrateValues { get; set; }

        /// <summary>
        /// The graphs scaled to the same height.
        /// </summary>
        public bool Normalize { get; set; }

        /// <summary>
        /// Whether the graphs are shown scaled to the same height.
        /// </summary>
        public bool Normalized { get; set; }

        /// <summary>
        /// The highest and lowest value of each graph, as its caller computed them.
        /// </summary>
        public List<double> MaxValues { get; } = new List<double>();

        public List<double> MinValues { get; } = new List<double>();

        /// <summary>
        /// The indicator bar that follows this chart's cursor.
        /// </summary>
        public GraphicControl IndicatorControl { get; set; }

        /// <summary>
        /// The route whose points the graphs show.
        /// </summary>
        public Guid RouteGuid { get; set; }

        public int CurrentSpeedSensorIndex { get; set; }

        public int IgnitionSensorIndex { get; set; }

        public int TachoIndex { get; set; }

        /// <summary>
        /// The value labels on the X and Y axes (value, decimals).
        /// </summary>
        public IList<KeyValuePair<int, int>> LabelsX
        {
            get { return _labelsX; }
        }

        public IList<KeyValuePair<int, int>> LabelsY
        {
            get { return _labelsY; }
        }

        public bool Visible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// The items the graphs show; the graphs are built again when it is set.
        /// </summary>
        public IEnumerable<GraphItem> DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value == null ? null : value.ToList();
                BuildGraphs();
            }
        }

        /// <summary>
        /// The graphs, one a setter; they are built again when it is set.
        /// </summary>
        public FieldDataSetter[] DataSetters
        {
            get { return _dataSetters; }
            set
            {
                _dataSetters = value;
                BuildGraphs();
            }
        }

        /// <summary>
        /// Removes the graphs and their data and the values computed for them.
        /// </summary>
        public void ClearDataSource()
        {
            _dataSource = null;
            _dataSetters = null;
            MaxValues.Clear();
            MinValues.Clear();
            Normalized = false;
            Clear();
        }

        /// <summary>
        /// Removes the charts and their data sets.
        /// </summary>
        public void Clear()
        {
            StockChart.Charts.Clear();
            StockChart.DataSets.Clear();
            _labelsX.Clear();
            _labelsY.Clear();
        }

        /// <summary>
        /// Shows the graphs as OneChart, CalibrateValues and Normalize say.
        /// </summary>
        public void SetGraphsVisibility()
        {
            if (_dataSetters != null && _builtOneChart != OneChart)
            {
                BuildGraphs();
                return;
            }
            var setters = _dataSetters ?? new FieldDataSetter[0];
            var maxima = setters.Select(setter => GetMaximum(setter)).ToList();
            var highest = maxima.Count == 0 ? 0 : maxima.Max();
            Normalized = false;
            for (var i = 0; i < setters.Length; i++)
            {
                var graph = StockChart.Charts.SelectMany(chart => chart.Graphs).FirstOrDefault(g => g.DataSetID == GetDataSetId(setters[i]));
                if (graph == null)
                {
                    continue;
                }
                graph.Visibility = Visibility.Visible;
                graph.NormalizationFactor = Normalize && maxima[i] > 0 && highest > 0 ? maxima[i] / highest : 1;
                Normalized |= graph.NormalizationFactor != 1;
                var custom = setters[i] as CustomDataSetter;
                graph.Chart.LeftValueAxis.MaximumValue = CalibrateValues && custom != null && custom.ChartMax > custom.ChartMin ? custom.ChartMax : double.NaN;
            }
            StockChart.Refresh();
        }

        /// <summary>
        /// Adds a value label to the X axis.
        /// </summary>
        public void SetLabelX(int value, int decimals)
        {
            _labelsX.Add(new KeyValuePair<int, int>(value, decimals));
        }

        /// <summary>
        /// Adds a value label to the Y axis.
        /// </summary>
        public void SetLabelY(int value, int decimals)
        {
            _labelsY.Add(new KeyValuePair<int, int>(value, decimals));
        }

        /// <summary>
        /// Drops the scale the user chose: the axes fit the data again, over the whole period.
        /// </summary>
        public void UpdateUserScale()
        {
            foreach (var chart in StockChart.Charts)
            {
                chart.LeftValueAxis.MaximumValue = double.NaN;
            }
            StockChart.SetPeriodSelection(0);
            StockChart.Refresh();
        }

        public void Invalidate()
        {
            InvalidateVisual();
        }

        public void Dispose()
        {
            stockChart.IndicatedTimeChanged -= StockChartIndicatedTimeChanged;
            ClearDataSource();
        }

        /// <summary>
        /// A data set a setter, of the setter's values at the items' dates, on a chart of its own, or on the
        /// first chart when OneChart is set.
        /// </summary>
        private void BuildGraphs()
        {
            Clear();
            _builtOneChart = OneChart;
            if (_dataSource == null || _dataSetters == null)
            {
                return;
            }
            foreach (var setter in _dataSetters.OrderBy(s => s.FieldIndex))
            {
                var items = _dataSource.Select(item => new DItem { Date = item.Date, Value = setter.GetValue(item) }).ToList();
                var id = GetDataSetId(setter);
                var brush = new SolidColorBrush(setter.LineColor);
                if (OneChart && StockChart.Charts.Count > 0)
                {
                    AddDataSet(id, brush, items, setter.Title);
                    AddGraph(0, id);
                }
                else
                {
                    AddChart(setter.FieldIndex, items, id, brush, setter.Title);
                }
                var custom = setter as CustomDataSetter;
                if (custom != null && custom.GetValueSuffix != null)
                {
                    StockChart.Charts.SelectMany(chart => chart.Graphs).Last().LegendValueLabelText = custom.GetValueSuffix();
                }
            }
            SetGraphsVisibility();
        }

        private static string GetDataSetId(FieldDataSetter setter)
        {
            return setter.FieldIndex.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The highest value of a setter's graph: the one its caller computed, else the data's.
        /// </summary>
        private double GetMaximum(FieldDataSetter setter)
        {
            var index = Array.IndexOf(_dataSetters, setter);
            if (index < MaxValues.Count)
            {
                return MaxValues[index];
            }
            return _dataSource == null || _dataSource.Count == 0 ? 0 : _dataSource.Max(item => setter.GetValue(item));
        }

        /// <summary>
        /// The cursor's time, handed to ValueChanged's subscribers and to the indicator bar.
        /// </summary>
        private void StockChartIndicatedTimeChanged(object sender, IndicatedTimeChangeEventArgs e)
        {
            if (IndicatorControl != null)
            {
                IndicatorControl.StockChart.IndicatedTime = e.Time;
            }
            if (ValueChanged != null)
            {
                ValueChanged(e.Time);
            }
        }
    }
}
