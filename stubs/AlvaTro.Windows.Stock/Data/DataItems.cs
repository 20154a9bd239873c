// Stand-in for the data types of the AlvaTro.Windows.Stock chart library that the AlvaTro.Windows.Stock folder does not hold
// (records, grouping intervals, aggregate sets, date formats, the item interfaces). Compiled into AlvaTro.Windows.Stock.
using System;
using System.Collections.Generic;

namespace AlvaTro.Windows.Stock.Data
{
    /// <summary>
    /// Data grouping intervals, finest first: DataSet steps to a finer interval with --.
    /// </summary>
    public enum DataGroupingInterval
    {
        Raw,
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Quarter,
        Year
    }

    /// <summary>
    /// The field of a data item that a graph or the scroller shows.
    /// </summary>
    public enum DataItemField
    {
        Value,
        Volume
    }

    /// <summary>
    /// Which value of a period an aggregate item gives: its first, highest, lowest or last.
    /// </summary>
    public enum PeriodValue
    {
        First,
        Max,
        Min,
        Last
    }

    /// <summary>
    /// An item of a data set's ItemsSource: one value at one moment.
    /// </summary>
    public interface IItem
    {
        DateTime Date { get; set; }

        double Value { get; set; }
    }

    /// <summary>
    /// An item of a data set's ItemsSource with its own X value, which the data set keeps as the volume.
    /// </summary>
    public interface ICustomItem
    {
        DateTime Date { get; set; }

        double Value { get; set; }

        double XValue { get; set; }
    }

    /// <summary>
    /// One record of a data set.
    /// </summary>
    public class DataItem
    {
        public DateTime Date { get; set; }
        public double Open { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
        public double Close { get; set; }
        public double Value { get; set; }
        public double Volume { get; set; }
    }

    /// <summary>
    /// One record of an aggregate set: the open, high, low, close, sum and average of each field over its period.
    /// </summary>
    public class AggregateDataItem
    {
        public DateTime Date { get; set; }
        public double Open { get; set; }
        public double OpenSum { get; set; }
        public double OpenAverage { get; set; }
        public double High { get; set; }
        public double HighSum { get; set; }
        public double HighAverage { get; set; }
        public double Low { get; set; }
        public double LowSum { get; set; }
        public double LowAverage { get; set; }
        public double Close { get; set; }
        public double CloseSum { get; set; }
        public double CloseAverage { get; set; }
        public double ValueOpen { get; set; }
        public double ValueClose { get; set; }
        public double ValueLow { get; set; }
        public double ValueHigh { get; set; }
        public double ValueSum { get; set; }
        public double ValueAverage { get; set; }
        public double VolumeOpen { get; set; }
        public double VolumeClose { get; set; }
        public double VolumeLow { get; set; }
        public double VolumeHigh { get; set; }
        public double VolumeSum { get; set; }
        public double VolumeAverage { get; set; }

        /// <summary>
        /// The volume at the end of the period.
        /// </summary>
        public double Volume
        {
            get { return VolumeClose; }
        }

        /// <summary>
        /// The first, highest, lowest or last value of a field over the period.
        /// </summary>
        public double GetValue(DataItemField field, PeriodValue periodValue)
        {
            bool volume = field == DataItemField.Volume;
            switch (periodValue)
            {
                case PeriodValue.First:
                    return volume ? VolumeOpen : ValueOpen;
                case PeriodValue.Max:
                    return volume ? VolumeHigh : ValueHigh;
                case PeriodValue.Min:
                    return volume ? VolumeLow : ValueLow;
                default:
                    return volume ? VolumeClose : ValueClose;
            }
        }
    }

    /// <summary>
    /// A data set's records grouped by one interval, in date order.
    /// </summary>
    public class AggregateDataSet
    {
        public AggregateDataSet()
        {
            Items = new List<AggregateDataItem>();
        }

        public DataGroupingInterval GroupingInterval { get; set; }

        public List<AggregateDataItem> Items { get; set; }

        /// <summary>
        /// The first item's date, DateTime.MinValue when there is none.
        /// </summary>
        public DateTime StartDate
        {
            get { return Items.Count > 0 ? Items[0].Date : DateTime.MinValue; }
        }

        /// <summary>
        /// The last item's date, DateTime.MaxValue when there is none.
        /// </summary>
        public DateTime EndDate
        {
            get { return Items.Count > 0 ? Items[Items.Count - 1].Date : DateTime.MaxValue; }
        }
    }

    /// <summary>
    /// An event marked on a data set's dates (DataSet.Events).
    /// </summary>
    public class EventDataItem
    {
    }

    /// <summary>
    /// The date format of the axis labels for one grouping interval.
    /// </summary>
    public class DateFormat
    {
        public DataGroupingInterval GroupingInterval { get; set; }

        public string Format { get; set; }
    }
}
