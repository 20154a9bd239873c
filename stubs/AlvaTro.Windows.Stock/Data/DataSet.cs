// Stand-in for the members of the AlvaTro.Windows.Stock library's DataSet that the AlvaTro.Windows.Stock folder's DataSet.cs does not
// hold: the graphs that show a data set and its aggregate over a period. Compiled into AlvaTro.Windows.Stock.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlvaTro.Windows.Stock.Data
{
    public partial class DataSet
    {
        /// <summary>
        /// The graphs of the chart's panels that show this data set.
        /// </summary>
        public List<Graph> Graphs
        {
            get
            {
                if (StockChart == null)
                {
                    return new List<Graph>();
                }
                return StockChart.Charts.SelectMany(c => c.Graphs).Where(g => g.DataSetID == ID).ToList();
            }
        }

        /// <summary>
        /// One aggregate item over the records from startDate to endDate: the first, highest, lowest and last
        /// of each field and the sum and average of value and volume. Null when no record lies there.
        /// </summary>
        public AggregateDataItem GetAggregateDataForPeriod(DateTime startDate, DateTime endDate)
        {
            var items = AggregateData[DataGroupingInterval.Raw].Items.Where(f => f.Date >= startDate && f.Date <= endDate).ToList();
            if (items.Count == 0)
            {
                return null;
            }
            var first = items.First();
            var last = items.Last();
            return new AggregateDataItem
            {
                Date = first.Date,
                Open = first.Open, High = items.Max(f => f.High), Low = items.Min(f => f.Low), Close = last.Close,
                ValueOpen = first.ValueOpen, ValueHigh = items.Max(f => f.ValueHigh), ValueLow = items.Min(f => f.ValueLow), ValueClose = last.ValueClose,
                ValueSum = items.Sum(f => f.ValueSum), ValueAverage = items.Average(f => f.ValueAverage),
                VolumeOpen = first.VolumeOpen, VolumeHigh = items.Max(f => f.VolumeHigh), VolumeLow = items.Min(f => f.VolumeLow), VolumeClose = last.VolumeClose,
                VolumeSum = items.Sum(f => f.VolumeSum), VolumeAverage = items.Average(f => f.VolumeAverage)
            };
        }
    }
}
