// Stand-in for the StockChart control of the AlvaTro.Windows.Stock chart library (the AlvaTro.Windows.Stock folder holds its data sets,
// axes, legend items, scroller and thumb). The chart is a renderer: this holds the data sets, the charts (panels)
// and the settings it is given, hands each its owner, and draws nothing. Compiled into AlvaTro.Windows.Stock.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

using AlvaTro.Windows.Stock.Data;
using AlvaTro.Windows.Stock.Primitives;

namespace AlvaTro.Windows.Stock
{
    /// <summary>
    /// A stock chart: data sets, the charts that show them, a scroller and their settings.
    /// </summary>
    public class StockChart : Control
    {
        /// <summary>
        /// Brushes for data sets that have none, by their position in DataSets.
        /// </summary>
        private static readonly Brush[] DataSetBrushes = { Brushes.SteelBlue, Brushes.OrangeRed, Brushes.ForestGreen, Brushes.Goldenrod, Brushes.MediumPurple };

        private readonly ObservableCollection<DataSet> _dataSets;
        private readonly ObservableCollection<Chart> _charts;
        private int _periodSelection;
        private DateTime _indicatedTime;

        public StockChart()
        {
            _dataSets = new OwnedCollection<DataSet>((ds, owned) => ds.StockChart = owned ? this : null);
            _charts = new OwnedCollection<Chart>((c, owned) => c.StockChart = owned ? this : null);
            DateTimeAxisDateFormats = new DateFormatCollection();
            MaximumGridCount = 10;
            Scroller = new Scroller { StockChart = this };
        }

        /// <summary>
        /// Occurs when the chart is refreshed with new data.
        /// </summary>
        public event EventHandler DataUpdated;

        /// <summary>
        /// Occurs when the time that the chart's cursor indicates moves.
        /// </summary>
        public event EventHandler<IndicatedTimeChangeEventArgs> IndicatedTimeChanged;

        public ObservableCollection<DataSet> DataSets
        {
            get { return _dataSets; }
        }

        public ObservableCollection<Chart> Charts
        {
            get { return _charts; }
        }

        /// <summary>
        /// The panels of the chart: its charts.
        /// </summary>
        public ObservableCollection<Chart> StockPanels
        {
            get { return _charts; }
        }

        /// <summary>
        /// The value axes of all charts, in chart order.
        /// </summary>
        public List<ValueAxis> ValueAxes
        {
            get { return _charts.SelectMany(c => c.ValueAxes).ToList(); }
        }

        /// <summary>
        /// The data set that the date axes follow: the first one.
        /// </summary>
        public DataSet MainDataSet
        {
            get { return _dataSets.FirstOrDefault(); }
        }

        /// <summary>
        /// The time that the chart's cursor indicates; the renderer moves it with the mouse.
        /// </summary>
        public DateTime IndicatedTime
        {
            get { return _indicatedTime; }
            set
            {
                if (_indicatedTime == value)
                {
                    return;
                }
                _indicatedTime = value;
                if (IndicatedTimeChanged != null)
                {
                    IndicatedTimeChanged(this, new IndicatedTimeChangeEventArgs(value));
                }
            }
        }

        public Scroller Scroller { get; private set; }
        public DateFormatCollection DateTimeAxisDateFormats { get; private set; }
        public ContextMenu InfoPopupCreationItemContextMenu { get; set; }
        public bool IsEquallySpaced { get; set; }
        public int MaximumGridCount { get; set; }
        public bool IsOneTimeBoundChanged { get; set; }
        public bool IsTimeIntervalChanged { get; set; }

        /// <summary>
        /// The data set's own brush, else one of DataSetBrushes by its position.
        /// </summary>
        public Brush GetDataSetBrush(DataSet dataSet)
        {
            return dataSet.Brush ?? DataSetBrushes[Math.Max(0, _dataSets.IndexOf(dataSet)) % DataSetBrushes.Length];
        }

        /// <summary>
        /// Selects a period of the period selector, which is the renderer's: the choice is held.
        /// </summary>
        public void SetPeriodSelection(int index)
        {
            _periodSelection = index;
        }

        /// <summary>
        /// Redraws with the data sets' current data; the renderer is not rebuilt, so it tells DataUpdated's subscribers.
        /// </summary>
        public void Refresh()
        {
            if (DataUpdated != null)
            {
                DataUpdated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The renderer fits the charts' grouping interval to the plot width; here each chart keeps the one set.
        /// </summary>
        internal void InvalidateGroupingInterval()
        {
        }

        /// <summary>
        /// Rebuilds the renderer's main data set selector.
        /// </summary>
        internal void SetMainDataSets()
        {
        }

        /// <summary>
        /// Rebuilds the renderer's comparison data set selector.
        /// </summary>
        internal void SetComparisonDataSets()
        {
        }

        /// <summary>
        /// Redraws the renderer's comparison graphs.
        /// </summary>
        internal void ProcessComparisonCharts()
        {
        }
    }

    /// <summary>
    /// The arguments of a move of the chart's indicated time.
    /// </summary>
    public class IndicatedTimeChangeEventArgs : EventArgs
    {
        public IndicatedTimeChangeEventArgs(DateTime time)
        {
            Time = time;
        }

        /// <summary>
        /// The time indicated now.
        /// </summary>
        public DateTime Time { get; private set; }
    }

    /// <summary>
    /// A collection that tells its items when they join (true) or leave (false) it.
    /// </summary>
    internal class OwnedCollection<T> : ObservableCollection<T>
    {
        private readonly Action<T, bool> _own;

        public OwnedCollection(Action<T, bool> own)
        {
            _own = own;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _own(item, true);
        }

        protected override void RemoveItem(int index)
        {
            _own(this[index], false);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                _own(item, false);
            }
            base.ClearItems();
        }
    }
}
