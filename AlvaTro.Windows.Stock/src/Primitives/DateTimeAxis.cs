/*
 * Maps dates to horizontal pixel positions on a stock chart's time axis, maps pixels back to
 * dates, and draws tick marks and date labels at grid positions it chooses itself. When the chart
 * is not equally spaced, positions follow elapsed time between StartDate and EndDate, or the first
 * graph's Volume values when the x axis is customised. When it is equally spaced, every aggregated
 * item at the chart's grouping interval gets the same width. StartDate and EndDate changes only
 * set dirty flags, and the cached item count and grid positions are rebuilt lazily on their next
 * read. Measuring rebuilds the label TextBlocks from those grid positions, and arranging then
 * shifts or rotates each label once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using AlvaTro.Windows.Stock.Data;
using AlvaTro.Windows.Stock.Util;

namespace AlvaTro.Windows.Stock.Primitives
{
    /// <summary>
    /// Provides axis with dates.
    /// </summary>
    [DefaultProperty("Stroke")]
    public class DateTimeAxis : Axis<Chart>
    {
        /// <summary>
        /// Dirty flag for the cached count in _visibleItemsCount, which is kept until StartDate or
        /// EndDate changes or InvalidateEverything runs; a change of grouping interval or data
        /// alone does not reset it.
        /// </summary>
        private bool _visibleItemsCountInvalid = true;
        private int _visibleItemsCount;

        /// <summary>
        /// Set by date changes and InvalidateEverything, and cleared at the start of
        /// SetUpGridLines, so grid positions are rebuilt only on the next read of GridLinePlaces or
        /// CustomGridLinePlaces.
        /// </summary>
        private bool _gridLinePlacesInvalid = true;

        /// <summary>
        /// Grid unit chosen by the last SetUpGridLines run; IsDateInGridInterval compares dates at
        /// this unit.
        /// </summary>
        private DataGroupingInterval _gridInterval;
        /// <summary>
        /// Grid dates and their matching first-graph Volume values are added and removed together;
        /// the Volume list is filled only when the x axis is customised and at least one graph
        /// exists.
        /// </summary>
        private List<DateTime> _gridLinePlaces = new List<DateTime>();
        private List<double> _customGridLinePlaces = new List<double>();

        #region StartDate

        /// <summary>
        /// Identifies the <see cref="StartDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register(
                "StartDate",
                typeof(DateTime),
                typeof(DateTimeAxis),
                new FrameworkPropertyMetadata(
                    DateTime.MinValue,
                    FrameworkPropertyMetadataOptions.AffectsMeasure |
                    FrameworkPropertyMetadataOptions.AffectsArrange |
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure |
                    FrameworkPropertyMetadataOptions.AffectsParentArrange |
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(StartDateProperty_Changed)));

        /// <summary>
        /// Determines start date of this axis.
        /// </summary>
        [Category("Data")]
        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        /// <summary>
        /// Only marks the caches dirty; the metadata options above make WPF re-measure and
        /// re-render, and that pass rebuilds the grid lines through the property getters.
        /// </summary>
        private static void StartDateProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateTimeAxis)d)._gridLinePlacesInvalid = true;
            ((DateTimeAxis)d).InvalidateVisibleItemsCount();
        }

        #endregion

        #region EndDate

        /// <summary>
        /// Identifies the <see cref="EndDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register(
                "EndDate",
                typeof(DateTime),
                typeof(DateTimeAxis),
                new FrameworkPropertyMetadata(
                    DateTime.MaxValue,
                    FrameworkPropertyMetadataOptions.AffectsMeasure |
                    FrameworkPropertyMetadataOptions.AffectsArrange |
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure |
                    FrameworkPropertyMetadataOptions.AffectsParentArrange |
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(EndDateProperty_Changed)));

        /// <summary>
        /// Determines end date of this axis.
        /// </summary>
        [Category("Data")]
        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        private static void EndDateProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateTimeAxis)d)._gridLinePlacesInvalid = true;
            ((DateTimeAxis)d).InvalidateVisibleItemsCount();
        }

        /// <summary>
        /// Marks both caches dirty and forces a redraw; needed when something other than StartDate
        /// or EndDate changes, such as the data or the grouping interval.
        /// </summary>
        public void InvalidateEverything()
        {
            _gridLinePlacesInvalid = true;
            InvalidateVisibleItemsCount();
            this.InvalidateVisual();
        }

        #endregion

        private void InvalidateVisibleItemsCount()
        {
            _visibleItemsCountInvalid = true;
        }

        [Browsable(false)]
        public int VisibleItemsCount
        {
            // Counts aggregated items from StartDate, rounded down to the grouping interval,
            // through EndDate inclusive. The result is cached until the flag is set again.
            get
            {
                if (_visibleItemsCountInvalid)
                {
                    _visibleItemsCountInvalid = false;
                    var ad = Chart.StockChart.MainDataSet;
                    // Rounding the start down keeps a bucket that began before StartDate; with
                    // daily grouping and a start at midday, that day's item is still counted.
                    _visibleItemsCount = ad.AggregateData[Chart.GroupingInterval].Items.Where(f => f.Date >= StartDate.GetGroupingDateTime(Chart.GroupingInterval) && f.Date <= EndDate).Count();
                }

                return _visibleItemsCount;
            }
        }

        [Browsable(false)]
        public List<AggregateDataItem> VisibleDataItems
        {
            // Uses the same filter as VisibleItemsCount but is evaluated again on every read and
            // returns a new list, so callers can change it freely.
            get
            {
                DataSet ad = Chart.StockChart.MainDataSet;
                return ad.AggregateData[Chart.GroupingInterval].Items.Where(f => f.Date >= StartDate.GetGroupingDateTime(Chart.GroupingInterval) && f.Date <= EndDate).ToList();
            }
        }

        [Browsable(false)]
        public int FirstVisibleItemIndex
        {
            // Index in the full aggregated list of the first item at or after the grouped
            // StartDate, or -1 when no item is that late; equally spaced coordinates are measured
            // from this index.
            get
            {
                DataSet ad = Chart.StockChart.MainDataSet;
                var index = ad.AggregateData[Chart.GroupingInterval].Items.FindIndex(f => f.Date >= StartDate.GetGroupingDateTime(Chart.GroupingInterval));
                return index;
            }
        }

        /// <summary>
        /// Tells whether two dates fall in the same unit of the grid interval picked by the last
        /// SetUpGridLines run; for any other interval value the result is false.
        /// </summary>
        public bool IsDateInGridInterval(DateTime value, DateTime intervalDate)
        {
            bool result = false;
            switch (_gridInterval)
            {
                case DataGroupingInterval.Year:
                    result = value.Year == intervalDate.Year;
                    break;

                case DataGroupingInterval.Quarter:
                    // Integer division maps months to quarters 0 to 3; May gives 4/3 = 1 and June
                    // gives 5/3 = 1, so they match, while July gives 6/3 = 2.
                    result = value.Year == intervalDate.Year && (value.Month - 1) / 3 == (intervalDate.Month - 1) / 3;
                    break;

                case DataGroupingInterval.Month:
                    result = value.Year == intervalDate.Year && value.Month == intervalDate.Month;
                    break;

                case DataGroupingInterval.Week:
                    // Dates count as the same week when GetFirstDayOfWeekDate returns the same day
                    // for both.
                    result = value.GetFirstDayOfWeekDate() == intervalDate.GetFirstDayOfWeekDate();
                    break;

                case DataGroupingInterval.Day:
                    result = value.Year == intervalDate.Year && value.Month == intervalDate.Month && value.Day == intervalDate.Day;
                    break;

                case DataGroupingInterval.Hour:
                    result = value.Year == intervalDate.Year && value.Month == intervalDate.Month && value.Day == intervalDate.Day && value.Hour == intervalDate.Hour;
                    break;

                case DataGroupingInterval.Minute:
                    result = value.Year == intervalDate.Year && value.Month == intervalDate.Month && value.Day == intervalDate.Day && value.Hour == intervalDate.Hour && value.Minute == intervalDate.Minute;
                    break;

                case DataGroupingInterval.Second:
                    result = value.Year == intervalDate.Year && value.Month == intervalDate.Month && value.Day == intervalDate.Day && value.Hour == intervalDate.Hour && value.Minute == intervalDate.Minute && value.Second == intervalDate.Second;
                    break;
            }
            return result;
        }

        public double GetCoordinateByValue(DateTime value)
        {
            return GetCoordinateByValue(value, true);
        }

        public double GetCoordinateByValue(DateTime value, bool matchExact)
        {
            return GetCoordinateByValue(value, null, matchExact);
        }

        public double GetCoordinateByValue(DateTime value, int? index)
        {
            return GetCoordinateByValue(value, index, true);
        }

        /// <summary>
        /// Returns a pixel offset from the axis start, or NaN when no chart is attached or, in
        /// equally spaced mode, no matching item is found. The two-argument overloads default index
        /// to null and matchExact to true.
        /// </summary>
        public double GetCoordinateByValue(DateTime value, int? index, bool matchExact)
        {
            if (Chart == null || Chart.StockChart == null) return double.NaN;
            if (!Chart.StockChart.IsEquallySpaced)
            {
                // With a customised x axis, pixels are proportional to the first graph's Volume
                // values over its visible items, treated as a running total, rather than to time.
                if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                {
                    try
                    {
                        var vals = Chart.Graphs[0].VisibleDataItems;
                        var pointsPerPixel = (vals.Last().Volume - vals.First().Volume) / Length;
                        // The position comes from the first visible item at or after the date; an
                        // empty item list or a date after the last item raises an exception, which
                        // is turned into 0.
                        var first = vals.Where(s => s.Date >= value).First();
                        try
                        {
                            return (first.Volume - vals[0].Volume) / pointsPerPixel;
                        }
                        catch
                        {
                            return 0;
                        }

                    }
                    catch
                    {
                        return 0;
                    }
                }

                // Linear time mapping: with a 10-day span and Length 1000, one pixel covers
                // 864,000 ms, so a date 2.5 days after StartDate maps to 216,000,000 / 864,000 =
                // 250.
                var timeSpan = EndDate - StartDate;
                var stepLength = timeSpan.TotalMilliseconds / Length;
                return (value - StartDate).TotalMilliseconds / stepLength;
            }
            else
            {
                // Visible items span the whole length, so n items leave n - 1 gaps; with Length
                // 600 and 7 visible items each gap is 100 pixels.
                var stepLength = Length / (VisibleItemsCount - 1);

                var dataSet = Chart.StockChart.MainDataSet;

                // A given index skips the lookup. Otherwise matchExact requires an item with
                // exactly this date, and without it the first item at or after the date is used.
                var valueIndex = !index.HasValue ? 
                    (matchExact ? dataSet.AggregateData[Chart.GroupingInterval].Items.FindIndex(f => f.Date == value) : dataSet.AggregateData[Chart.GroupingInterval].Items.FindIndex(f => f.Date >= value)) : 
                    index.Value;

                // In the inexact case a date beyond every item falls back to the last item before
                // it, so it still gets a position instead of NaN.
                if (!index.HasValue && !matchExact && valueIndex == -1)
                {
                    valueIndex = dataSet.AggregateData[Chart.GroupingInterval].Items.FindLastIndex(f => f.Date < value);
                }

                var valueIndex2 = double.NaN;
                if (valueIndex > -1)
                {
                    // Offset from the first visible item, so items before the visible window give
                    // negative coordinates and items after it go past Length.
                    return (valueIndex - FirstVisibleItemIndex) * stepLength;
                }
                return valueIndex2;
            }
        }

        /// <summary>
        /// Inverse of GetCoordinateByValue for the same mode. Unlike that method it does not check
        /// whether Chart or StockChart is null.
        /// </summary>
        public DateTime GetValueByCoordinate(double coordinate)
        {
            if (!Chart.StockChart.IsEquallySpaced) // date series
            {
                if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                {
                    try
                    {
                        var vals = Chart.Graphs[0].VisibleDataItems;
                        var pointsPerPixel = (vals.Last().Volume - vals.First().Volume) / Length;
                        // Picks the first visible item whose Volume reaches the first item's
                        // Volume plus coordinate times Volume per pixel; any failure gives
                        // StartDate.
                        var first = vals.Where(s => s.Volume >= (pointsPerPixel * coordinate) + vals.First().Volume).First();
                        return first.Date;
                    }
                    catch
                    {
                        return this.StartDate;
                    }
                }

                var timeSpan = EndDate - StartDate;
                var stepLength = timeSpan.TotalMilliseconds / Length;
                return this.StartDate.AddMilliseconds(stepLength * coordinate);
            }
            else // category series
            {
                var stepLength = Length / (VisibleItemsCount - 1);

                var dataSet = Chart.StockChart.MainDataSet;

                // Rounds to the nearest item and offsets by the first visible index: with
                // 100-pixel steps, coordinate 249 gives 2.49, rounded to 2, and a first visible
                // index of 10 gives item 12.
                var valueIndex = (int)Math.Round(coordinate / stepLength);
                valueIndex = valueIndex + FirstVisibleItemIndex;
                // Clamps to a valid list index, so coordinates left of the axis or past its end
                // return the first or last aggregated item.
                valueIndex = Math.Min(Math.Max(0, valueIndex), dataSet.AggregateData[Chart.GroupingInterval].Items.Count - 1);
                return dataSet.AggregateData[Chart.GroupingInterval].Items[valueIndex].Date;
            }
        }

        /// <summary>
        /// Snaps the date under a coordinate to an existing aggregated item. It keeps the
        /// grouping-rounded date if an item has exactly that date, and otherwise takes whichever
        /// neighbouring item is nearer in time.
        /// </summary>
        public DateTime GetGroupedValueByCoordinate(double coordinate)
        {
            var realValue = GetValueByCoordinate(coordinate);
            var groupedValue = realValue.GetClosestGroupingDateTime(Chart.GroupingInterval);
            var ds = Chart.StockChart.MainDataSet.AggregateData[Chart.GroupingInterval];

            if (ds.Items.FirstOrDefault(f => f.Date == groupedValue) != null) return groupedValue;

            var last = ds.Items.LastOrDefault(f => f.Date < realValue);
            var first = ds.Items.FirstOrDefault(f => f.Date > realValue);

            if (last != null && first != null)
            {
                // Ties go to the later item; at 10:20 with items at 10:00 and 11:00, 20 minutes
                // beats 40, so 10:00 is returned.
                if ((realValue - last.Date) < (first.Date - realValue))
                {
                    return last.Date;
                }

                return first.Date;
            }

            if (last != null) return last.Date;
            if (first != null) return first.Date;

            // With no items at all, the rounded date is returned even though no item has it.
            return groupedValue;
        }

        [Browsable(false)]
        public double StepWidth
        {
            // Pixels per grouping unit, or NaN when no chart is attached. In time mode the span is
            // converted to a count of grouping units and Length is divided by it; in equally
            // spaced mode it equals the item spacing used by GetCoordinateByValue.
            get
            {
                double result = double.NaN;

                if (Chart != null && Chart.StockChart != null)
                {
                    if (!Chart.StockChart.IsEquallySpaced)
                    {
                        var timeSpan = EndDate - StartDate;

                        switch (Chart.GroupingInterval)
                        {
                            case DataGroupingInterval.Year:
                                // Average lengths are used: a year of 365.2425 days, a quarter of
                                // a quarter of that (91.310625), and a month of a twelfth of it
                                // (30.436875).
                                result = timeSpan.TotalDays / 365.2425;
                                break;

                            case DataGroupingInterval.Quarter:
                                result = timeSpan.TotalDays / 91.310625;
                                break;

                            case DataGroupingInterval.Month:
                                result = timeSpan.TotalDays / 30.436875;
                                break;

                            case DataGroupingInterval.Week:
                                result = timeSpan.TotalDays / 7.0;
                                break;

                            case DataGroupingInterval.Day:
                                result = timeSpan.TotalDays;
                                break;

                            case DataGroupingInterval.Hour:
                                result = timeSpan.TotalHours;
                                break;

                            case DataGroupingInterval.Minute:
                                result = timeSpan.TotalMinutes;
                                break;

                            case DataGroupingInterval.Second:
                                result = timeSpan.TotalSeconds;
                                break;

                            case DataGroupingInterval.Raw:
                            default:
                                result = timeSpan.TotalMilliseconds;
                                break;
                        }

                        // A two-year span is about 730.485 days, or 24 months, so with monthly
                        // grouping and Length 480 each month is 20 pixels.
                        result = Length / result;
                    }
                    else
                    {
                        result = Length / (VisibleItemsCount - 1);
                    }
                }

                return result;
            }
        }

        [Browsable(false)]
        public List<DateTime> GridLinePlaces
        {
            // Rebuilds only when dirty and both dates have been set; otherwise it returns the list
            // as it stands, which may be empty or stale.
            get
            {
                if (_gridLinePlacesInvalid && DatesAreSet)
                {
                    SetUpGridLines();
                }
                return _gridLinePlaces;
            }
        }

        [Browsable(false)]
        public List<double> CustomGridLinePlaces
        {
            // Shares the dirty flag with GridLinePlaces, so one rebuild refreshes both lists.
            get
            {
                if (_gridLinePlacesInvalid && DatesAreSet)
                {
                    SetUpGridLines();
                }
                return _customGridLinePlaces;
            }
        }

        /// <summary>
        /// Chooses grid dates for the current span. It starts at the grouped StartDate, adds
        /// aligned steps of the coarsest unit that fits more than three times into the span, thins
        /// the list to the chart's maximum, and adds EndDate. In equally spaced mode it then snaps
        /// each date to an existing item, and it finally appends the grouped EndDate and removes
        /// duplicate dates.
        /// </summary>
        private void SetUpGridLines()
        {
            // Cleared first because the steps below read the GridLinePlaces and
            // CustomGridLinePlaces properties; with the flag still set, those getters would call
            // this method again without end.
            _gridLinePlacesInvalid = false;

            GridLinePlaces.Clear();
            CustomGridLinePlaces.Clear();

            GridLinePlaces.Add(StartDate.GetGroupingDateTime(Chart.GroupingInterval));

            if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
            {
                CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(StartDate.GetGroupingDateTime(Chart.GroupingInterval), DataItemField.Volume));
            }

            // Units are tried from coarse to fine. A 200-day span gives 200/366 and 200/92, both
            // under 3, but 200/30 is about 6.7, so monthly lines are used.
            int tickCount = 3;
            var timeSpan = EndDate - StartDate;
            if (timeSpan.TotalDays / 366 > tickCount)
            {
                _gridInterval = DataGroupingInterval.Year;
                int step = 1;
                 // The widest step of 10, 5 or 2 years that still leaves more than three lines is
                 // taken; a 20-year span is about 7305 days, and 7305/366/10 is about 2, but
                 // divided by 5 it is about 4, so the step is 5.
                 if (timeSpan.TotalDays / 366 / 10 > tickCount) { step = 10; } else if (timeSpan.TotalDays / 366 / 5 > tickCount) { step = 5; } else if (timeSpan.TotalDays / 366 / 2 > tickCount) { step = 2; }
                // The start year is rounded down to a multiple of the step and one step is added,
                // so lines fall on round years after the start; a year ending in 3 with step 5
                // aligns to one ending in 0, and the first line comes five years later.
                for (var dateTime = new DateTime(StartDate.Year - (StartDate.Year % step), 1, 1).AddYears(step); dateTime < EndDate; dateTime = dateTime.AddYears(step))
                {
                    GridLinePlaces.Add(dateTime);
                    if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                    {
                        CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(dateTime, DataItemField.Volume));
                    }
                }
            }
            else if (timeSpan.TotalDays / 92 > tickCount)
            {
                _gridInterval = DataGroupingInterval.Quarter;
                // Aligns to the first month of the start's quarter, then moves one quarter on; a
                // May start aligns to April, so the first line is the first of July.
                for (var dateTime = new DateTime(StartDate.Year, ((StartDate.Month - 1) / 3) * 3 + 1, 1).AddMonths(3); dateTime < EndDate; dateTime = dateTime.AddMonths(3))
                {
                    GridLinePlaces.Add(dateTime);

                    if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                    {
                        CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(dateTime, DataItemField.Volume));
                    }
                }
            }
            else if (timeSpan.TotalDays / 30 > tickCount)
            {
                _gridInterval = DataGroupingInterval.Month;
                for (var dateTime = new DateTime(StartDate.Year, StartDate.Month, 1).AddMonths(1); dateTime < EndDate; dateTime = dateTime.AddMonths(1))
                {
                    GridLinePlaces.Add(dateTime);

                    if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                    {
                        CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(dateTime, DataItemField.Volume));
                    }
                }
            }
            else if (timeSpan.TotalDays / 7 > tickCount)
            {
                _gridInterval = DataGroupingInterval.Week;
                // Weekly lines start one week after the first day of the start's week, as
                // GetFirstDayOfWeekDate defines it.
                for (var dateTime = StartDate.GetFirstDayOfWeekDate().AddDays(7); dateTime < EndDate; dateTime = dateTime.AddDays(7))
                {
                    GridLinePlaces.Add(dateTime);

                    if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                    {
                        CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(dateTime, DataItemField.Volume));
                    }
                }
            }
            else if (timeSpan.TotalDays > tickCount)
            {
                _gridInterval = DataGroupingInterval.Day;
                // Daily lines fall at midnight, starting the day after StartDate.
                for (var dateTime = StartDate.Date.AddDays(1); dateTime < EndDate; dateTime = dateTime.AddDays(1))
                {
                    GridLinePlaces.Add(dateTime);

                    if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                    {
                        CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(dateTime, DataItemField.Volume));
                    }
                }
            }
            else if (timeSpan.TotalHours > tickCount)
            {
                _gridInterval = DataGroupingInterval.Hour;
                int step = 1;
                // Hour steps of 12, 6, 3 or 1 are tried widest first, and the start hour is
                // rounded down to a multiple of the chosen step before one step is added.
                if (timeSpan.TotalHours / 12 > tickCount) { step = 12; } else if (timeSpan.TotalHours / 6 > tickCount) { step = 6; } else if (timeSpan.TotalHours / 3 > tickCount) { step = 3; }

                for (var dateTime = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, StartDate.Hour - (StartDate.Hour % step), 0, 0).AddHours((step)); dateTime < EndDate; dateTime = dateTime.AddHours(step))
                {
                    GridLinePlaces.Add(dateTime);

                    if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                    {
                        CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(dateTime, DataItemField.Volume));
                    }
                }
            }
            else if (timeSpan.TotalMinutes > tickCount)
            {
                _gridInterval = DataGroupingInterval.Minute;
                int step = 1;
                // Minute steps of 30, 15, 10, 5 or 1 are chosen and aligned in the same way as the
                // hour steps.
                if (timeSpan.TotalMinutes / 30 > tickCount) { step = 30; } else if (timeSpan.TotalMinutes / 15 > tickCount) { step = 15; } else if (timeSpan.TotalMinutes / 10 > tickCount) { step = 10; } else if (timeSpan.TotalMinutes / 5 > tickCount) { step = 5; }
                for (var dateTime = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, StartDate.Hour, StartDate.Minute - (StartDate.Minute % step), 0).AddMinutes((step)); dateTime < EndDate; dateTime = dateTime.AddMinutes(step))
                {
                    GridLinePlaces.Add(dateTime);

                    if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                    {
                        CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(dateTime, DataItemField.Volume));
                    }
                }
            }
            else
            {
                _gridInterval = DataGroupingInterval.Second;
                int step = 1;
                // Seconds are the last case, so any span of three minutes or less lands here,
                // using steps of 30, 15, 10, 5 or 1 seconds.
                if (timeSpan.TotalSeconds / 30 > tickCount) { step = 30; } else if (timeSpan.TotalSeconds / 15 > tickCount) { step = 15; } else if (timeSpan.TotalSeconds / 10 > tickCount) { step = 10; } else if (timeSpan.TotalSeconds / 5 > tickCount) { step = 5; }
                for (var dateTime = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, StartDate.Hour, StartDate.Minute, StartDate.Second - (StartDate.Second % step)).AddSeconds((step)); dateTime < EndDate; dateTime = dateTime.AddSeconds(step))
                {
                    GridLinePlaces.Add(dateTime);

                    if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                    {
                        CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(dateTime, DataItemField.Volume));
                    }
                }
            }

            // Each pass removes every second entry counting back from the end and always keeps
            // index 0. With 9 entries and a maximum of 4, indices 8, 6, 4 and 2 go, which leaves 5
            // entries, and 5 - 1 = 4 ends the loop.
            while (GridLinePlaces.Count - 1 > Chart.StockChart.MaximumGridCount)
            {
                for (int i = GridLinePlaces.Count - 1; i > 0; i -= 2)
                {
                    GridLinePlaces.RemoveAt(i);
                    if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                    {
                        CustomGridLinePlaces.RemoveAt(i);
                    }
                }
            }

            // EndDate is added after thinning, so it is always kept and may sit close to the
            // previous line.
            GridLinePlaces.Add(EndDate);
            if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
            {
                CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(EndDate, DataItemField.Volume));
            }

            // Equally spaced positions exist only for real items, so each grid date without an
            // exact visible item moves to the next later visible item, and is dropped when no
            // later one exists.
            if (Chart.StockChart.IsEquallySpaced)
            {
                var ad = VisibleDataItems;
                // Walks backwards so RemoveAt does not shift entries that have not been checked
                // yet.
                for (int i = GridLinePlaces.Count - 1; i >= 0; i--)
                    if (ad.FirstOrDefault(f => f.Date == GridLinePlaces[i]) == null)
                    {
                        var closestItem = ad.FirstOrDefault(f => f.Date > GridLinePlaces[i]);
                        if (closestItem != null)
                        {
                            GridLinePlaces[i] = closestItem.Date;
                        }
                        else
                        {
                            GridLinePlaces.RemoveAt(i);
                        }
                    }
            }

            // Adds EndDate rounded down to the grouping interval, so the last bucket also gets a
            // line.
            GridLinePlaces.Add(EndDate.GetGroupingDateTime(Chart.GroupingInterval));
            if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
            {
                CustomGridLinePlaces.Add(Chart.Graphs[0].GetNearestValueAtDate(EndDate.GetGroupingDateTime(Chart.GroupingInterval), DataItemField.Volume));
            }

            // Removes the duplicate dates that snapping and the two end entries can create,
            // keeping first occurrences in order.
            _gridLinePlaces = GridLinePlaces.Distinct().ToList();

            if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
            {
                _customGridLinePlaces = CustomGridLinePlaces.ToList();
            }
        }

        /// <summary>
        /// Draws a thin tick for each grid date that has a coordinate, running from the axis line
        /// for TickLength pixels.
        /// </summary>
        protected override void RenderValues(DrawingContext drawingContext)
        {
            for (int i = 0; i < GridLinePlaces.Count; i++)
            {
                double x1 = GetCoordinateByValue(GridLinePlaces[i]);
                if (!double.IsNaN(x1))
                {
                    double y1 = 0.0;
                    // Ticks point the other way when labels are drawn inside the plot area.
                    int invert = ValuesInside ? -1 : 1;

                    double x2 = x1;
                    double y2 = invert * TickLength;

                    drawingContext.DrawLine(new Pen(Stroke, 0.5), new Point(x1, y1), new Point(x2, y2));
                }
            }
        }

        /// <summary>
        /// Picks the date format level for the label at index. Label spacing is read from the gap
        /// between entries 1 and 2, because entry 0 is the grouped start and may not be aligned to
        /// the grid. The first label, and a label where the year or day changes, gets the coarser
        /// Year or Day format.
        /// </summary>
        public DataGroupingInterval GetGridLinePlaceInterval(int index)
        {
            if (GridLinePlaces.Count > 3)
            {
                // Quarter gaps of about 92 days count as Month here, and weekly gaps of 7 days
                // count as Day.
                var diff = GridLinePlaces[2] - GridLinePlaces[1];
                var gridLineInterval = DataGroupingInterval.Raw;
                if (diff.TotalDays >= 365)
                {
                    gridLineInterval = DataGroupingInterval.Year;
                }
                else if (diff.TotalDays >= 30)
                {
                    gridLineInterval = DataGroupingInterval.Month;
                }
                else if (diff.TotalDays >= 1)
                {
                    gridLineInterval = DataGroupingInterval.Day;
                }
                else if (diff.TotalHours >= 1)
                {
                    gridLineInterval = DataGroupingInterval.Hour;
                }
                else if (diff.TotalMinutes >= 1)
                {
                    gridLineInterval = DataGroupingInterval.Minute;
                }
                else if (diff.TotalSeconds >= 1)
                {
                    gridLineInterval = DataGroupingInterval.Second;
                }
                else
                {
                    gridLineInterval = DataGroupingInterval.Raw;
                }

                // Yearly labels always use the year format. Month and day labels switch to it at
                // index 0 or where the year changes, and finer labels switch to the day format at
                // index 0 or where the calendar date changes.
                switch (gridLineInterval)
                {
                    case DataGroupingInterval.Year:
                        return DataGroupingInterval.Year;

                    case DataGroupingInterval.Month:
                    case DataGroupingInterval.Day:
                        if (index == 0 || GridLinePlaces[index].Year != GridLinePlaces[index - 1].Year)
                        {
                            return DataGroupingInterval.Year;
                        }
                        else
                        {
                            return gridLineInterval;
                        }

                    default:
                        if (index == 0 || GridLinePlaces[index].Date != GridLinePlaces[index - 1].Date)
                        {
                            return DataGroupingInterval.Day;
                        }
                        else
                        {
                            return gridLineInterval;
                        }
                }
            }
            // With three or fewer grid dates the gap is not sampled, and the chart's grouping
            // interval is returned for every label.
            return Chart.GroupingInterval;
        }

        /// <summary>
        /// Set each time labels are rebuilt and cleared by ArrangeOverride. The position changes
        /// there are relative to the current Canvas values, so they must be applied only once per
        /// rebuild.
        /// </summary>
        private bool _valuesPositionsInvalid = true;

        /// <summary>
        /// Replaces all child labels with one TextBlock per grid date that has a coordinate. Each
        /// label starts at the tick's x and at TickLength from the axis line, with its sign set by
        /// ValuesInside; ArrangeOverride later centres, lifts or rotates it using its measured
        /// size.
        /// </summary>
        protected void AddValues()
        {
            this.Children.Clear();
            _valuesPositionsInvalid = true;

            if (GetValue(ValuesEnabledProperty) is bool && (bool)GetValue(ValuesEnabledProperty) == true && GridLinePlaces.Count > 0)
            {
                // SkipFirstValue and SkipLastValue narrow the range of grid indices that get a
                // label.
                int start = SkipFirstValue ? 1 : 0;
                int end = SkipLastValue ? GridLinePlaces.Count - 1 : GridLinePlaces.Count;
                for (int i = start; i < end; i++)
                {
                    double x = GetCoordinateByValue(GridLinePlaces[i]);
                    if (!double.IsNaN(x))
                    {
                        double y;
                        int invert = ValuesInside ? -1 : 1;
                        y = invert * TickLength;

                        TextBlock tb = new TextBlock();
                        // Padding is a tenth of the label font size, falling back to the chart's
                        // font size and then to 1; a 12-point font gives 1.2.
                        tb.Padding = new Thickness(!double.IsNaN(ValuesFontSize) ? ValuesFontSize / 10 : !double.IsNaN(Chart.FontSize) ? Chart.FontSize / 10 : 1);
                        if (ValuesForeground != null)
                        {
                            tb.Foreground = ValuesForeground;
                        }
                        if (ValuesBackground != null)
                        {
                            tb.Background = ValuesBackground;
                        }
                        if (!double.IsNaN(ValuesFontSize))
                        {
                            tb.FontSize = ValuesFontSize;
                        }

                        // With a customised x axis the label shows the first graph's Volume at
                        // that grid date, formatted with the left value axis format; otherwise it
                        // shows the date in the format for the level chosen by
                        // GetGridLinePlaceInterval.
                        if (Chart.CustomiseXAxis && Chart.Graphs.Count > 0)
                        {
                            tb.Text = CustomGridLinePlaces[i].ToString(Chart.LeftValueAxis.ValuesFormatString);
                        }
                        else
                        {
                            tb.Text = GridLinePlaces[i].ToString(Chart.StockChart.DateTimeAxisDateFormats.GetFormat(GetGridLinePlaceInterval(i)));
                        }

                        tb.TextAlignment = TextAlignment.Center;
                        tb.SetValue(Canvas.TopProperty, y);
                        tb.SetValue(Canvas.LeftProperty, x);

                        this.Children.Add(tb);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool DatesAreSet
        {
            get
            {
                // Both dates must be moved off their default MinValue and MaxValue before grid
                // lines or labels are built.
                return StartDate > DateTime.MinValue && EndDate < DateTime.MaxValue;
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Labels are rebuilt on every measure pass and measured here, so their DesiredSize is
            // ready when ArrangeOverride positions them.
            if (DatesAreSet)
            {
                AddValues();

                foreach (UIElement el in this.Children)
                {
                    el.Measure(constraint);
                }
            }

            return base.MeasureOverride(constraint);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // Runs only after AddValues has rebuilt the labels, so repeated arrange passes do not
            // move them again.
            if (_valuesPositionsInvalid)
            {
                _valuesPositionsInvalid = false;

                bool inside = ValuesInside;
                foreach (UIElement el in this.Children)
                {
                    if (el is TextBlock)
                    {
                        TextBlock tb = el as TextBlock;
                        if (inside)
                        {
                            // Inside labels are lifted by their own height so they sit on the plot
                            // side of the axis.
                            tb.SetValue(Canvas.TopProperty, (double)tb.GetValue(Canvas.TopProperty) - tb.DesiredSize.Height);
                        }

                        if (ValuesRotationAngle != 0)
                        {
                            double a = ValuesRotationAngle;
                            // Angles beyond ±180 are reduced with the remainder, keeping the sign:
                            // 270 becomes 90 and -200 becomes -20.
                            if (Math.Abs(a) > 180)
                            {
                                a = a % 180;
                            }

                            tb.RenderTransform = new RotateTransform(a);

                            // Positive angles outside, or negative angles inside, rotate around
                            // the left middle so the text starts at the tick. Other angles first
                            // shift the label left by its width and then rotate around the right
                            // middle, so the text ends at the tick.
                            if ((a > 0 && !inside) || (a < 0 && inside != false))
                            {
                                tb.RenderTransformOrigin = new Point(0.0, 0.5);
                            }
                            else
                            {
                                tb.SetValue(Canvas.LeftProperty, (double)tb.GetValue(Canvas.LeftProperty) - tb.DesiredSize.Width);
                                tb.RenderTransformOrigin = new Point(1.0, 0.5);
                            }
                        }
                        else
                        {
                            if (!inside)
                            {
                                // Unrotated outside labels are centred on their tick by moving
                                // them left by half their width.
                                tb.SetValue(Canvas.LeftProperty, (double)tb.GetValue(Canvas.LeftProperty) - tb.DesiredSize.Width / 2);
                            }
                            else
                            {
                                //try to fit the last inside label
                                var left = (double)tb.GetValue(Canvas.LeftProperty);
                                // An inside label that would reach past the axis length is hidden,
                                // not moved, so it never overflows the end.
                                if (left + tb.DesiredSize.Width >= Length)
                                {
                                    tb.Visibility = Visibility.Hidden;
                                }
                                // Unrotated inside labels are moved back down by TickLength after
                                // the earlier lift.
                                tb.SetValue(Canvas.TopProperty, (double)tb.GetValue(Canvas.TopProperty) + TickLength);
                            }
                        }
                    }
                }
            }

            return base.ArrangeOverride(arrangeSize);
        }
    }
}
