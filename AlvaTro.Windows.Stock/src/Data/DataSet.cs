/*
 * Holds one series of dated stock items for a chart and turns it into per-interval point sets,
 * which the chart reads through AggregateData. Items come either from the Items collection or,
 * when ItemsSource is set, from ProcessDataBoundItems, which copies each source element into a new
 * DataItem. Changes to the collections, to ItemsSource or to a member path only mark the data
 * stale. The next read of AggregateData then runs ProcessItems, which rebuilds one
 * AggregateDataSet per interval from Raw through Month, derives DataPrecision and the start and
 * end dates, and asks the owning StockChart to refresh. CalculatedBrush is the explicit Brush when
 * one is set, and otherwise the brush the chart supplies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections;

namespace AlvaTro.Windows.Stock.Data
{
    [ContentProperty("Items")]
    [DefaultProperty("Items")]
    public partial class DataSet : FrameworkElement, INotifyPropertyChanged
    {
        // these fields are for optimisation purposes, not meant to be public 
        private ObservableCollection<DataItem> _items = new ObservableCollection<DataItem>();
        /// <summary>
        /// Set when the bound ItemsSource content must be copied into Items again. Only
        /// ProcessDataBoundItems clears it, so with no ItemsSource it stays true and has no effect.
        /// </summary>
        private bool _itemsInvalid = true;
        /// <summary>
        /// When true, the next read of AggregateData rebuilds every aggregate set. It starts true,
        /// so the first read always processes the items.
        /// </summary>
        private bool _aggregateDataInvalid = true;
        /// <summary>
        /// One AggregateDataSet per grouping interval. ProcessItems clears and refills it as a
        /// whole, never entry by entry.
        /// </summary>
        private Dictionary<DataGroupingInterval, AggregateDataSet> _aggregateData = new Dictionary<DataGroupingInterval, AggregateDataSet>();
        /// <summary>
        /// Backing field for the owning chart. The setter is internal, so only code in this
        /// assembly attaches or detaches the chart.
        /// </summary>
        private StockChart _stockChart;
        /// <summary>
        /// Date-sorted copy of Items made by each GetAggregateDataSet call. Grouping can replace
        /// its contents with the reduced points, and GetStepByInterval and SetDataPrecision read
        /// whatever the latest call left here.
        /// </summary>
        private List<DataItem> _orderedItems;

        public DataSet()
        {
            // Any add, remove, move or reset in this collection marks the aggregate data stale.
            _items.CollectionChanged += new NotifyCollectionChangedEventHandler(_items_CollectionChanged);
        }

        /// <summary>
        /// Only the aggregate flag is raised because Items itself is the changed source; nothing is
        /// recalculated until AggregateData is next read.
        /// </summary>
        void _items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _aggregateDataInvalid = true;
            NotifyPropertyChanged("Items");
        }

        /// <summary>
        /// The StockChart that will display this DataSet.
        /// </summary>
        [Browsable(false)]
        public StockChart StockChart
        {
            get
            {
                return _stockChart;
            }
            internal set
            {
                // Attaching a chart at once sets CalculatedBrush to whatever GetDataSetBrush
                // returns for this set. Detaching with null leaves the last calculated brush in
                // place.
                _stockChart = value;
                if (_stockChart != null)
                {
                    SetValue(CalculatedBrushPropertyKey, _stockChart.GetDataSetBrush(this));
                }
            }
        }

        /// <summary>
        /// ID of this dataset.
        /// </summary>
        [Category("Data")]
        public string ID
        {
            get
            {
                return (string)GetValue(IDProperty);
            }
            set
            {
                SetValue(IDProperty, value);
            }
        }

        /// <summary>
        /// Identifies the ID dependency property.
        /// </summary>
        public static readonly DependencyProperty IDProperty = DependencyProperty.Register("ID", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Title of this dataset.
        /// </summary>
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        /// <summary>
        /// Identifies the Title dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// ShortTitle of this dataset.
        /// </summary>
        public string ShortTitle
        {
            get
            {
                return (string)GetValue(ShortTitleProperty);
            }
            set
            {
                SetValue(ShortTitleProperty, value);
            }
        }

        /// <summary>
        /// Identifies the ShortTitle dependency property.
        /// </summary>
        public static readonly DependencyProperty ShortTitleProperty = DependencyProperty.Register("ShortTitle", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Description of this dataset.
        /// </summary>
        public string Description
        {
            get
            {
                return (string)GetValue(DescriptionProperty);
            }
            set
            {
                SetValue(DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Identifies the Description dependency property.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// The assigned Brush for this DataSet, if any.
        /// </summary>
        [Category("Appearance")]
        public Brush Brush
        {
            get
            {
                return (Brush)GetValue(BrushProperty);
            }
            set
            {
                SetValue(BrushProperty, value);
            }
        }

        /// <summary>
        /// Identifies the Brush dependency property.
        /// </summary>
        public static readonly DependencyProperty BrushProperty = DependencyProperty.Register("Brush", typeof(Brush), typeof(DataSet),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, BrushProperty_Changed));

        /// <summary>
        /// An explicit Brush always becomes the CalculatedBrush. Clearing Brush to null falls back
        /// to the chart's brush for this set. With no chart attached, CalculatedBrush keeps its
        /// previous value.
        /// </summary>
        private static void BrushProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataSet ds = (DataSet)d;
            if (e.NewValue != null)
            {
                ds.SetValue(CalculatedBrushPropertyKey, (Brush)e.NewValue);
            }
            else
            {
                if (ds.StockChart != null)
                {
                    ds.SetValue(CalculatedBrushPropertyKey, ds.StockChart.GetDataSetBrush(ds));
                }
            }
        }

        /// <summary>
        /// The calculated brush for this DataSet.
        /// </summary>
        [Browsable(false)]
        public Brush CalculatedBrush
        {
            get
            {
                return (Brush)GetValue(CalculatedBrushProperty);
            }
        }

        /// <summary>
        /// Registered read-only, so only code holding this private key, the Brush callback and the
        /// StockChart setter, can change CalculatedBrush.
        /// </summary>
        private static readonly DependencyPropertyKey CalculatedBrushPropertyKey = DependencyProperty.RegisterReadOnly("CalculatedBrush", typeof(Brush), typeof(DataSet),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Identifies the CalculatedBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty CalculatedBrushProperty = CalculatedBrushPropertyKey.DependencyProperty;

        /// <summary>
        /// Determines whether this DataSet will be available for the user to select as main DataSet.
        /// </summary>
        [Category("Behavior")]
        public bool IsVisibleInMainDataSetSelector
        {
            get
            {
                return (bool)GetValue(IsVisibleInMainDataSetSelectorProperty);
            }
            set
            {
                SetValue(IsVisibleInMainDataSetSelectorProperty, value);
            }
        }

        /// <summary>
        /// Identifies the IsVisibleInMainDataSetSelector dependency property.
        /// </summary>
        public static readonly DependencyProperty IsVisibleInMainDataSetSelectorProperty =
            DependencyProperty.Register("IsVisibleInMainDataSetSelector", typeof(bool), typeof(DataSet),
            new FrameworkPropertyMetadata(true, IsVisibleInMainDataSetSelectorProperty_Changed));

        /// <summary>
        /// Toggling the flag makes the attached chart rebuild its main selector list. Before a
        /// chart is attached, the value is only stored, and nothing else reacts.
        /// </summary>
        private static void IsVisibleInMainDataSetSelectorProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataSet ds = (DataSet)d;
            if (ds.StockChart != null)
            {
                ds.StockChart.SetMainDataSets();
            }
        }

        /// <summary>
        /// Determines whether this DataSet will be available for the user to select for comparison.
        /// </summary>
        [Category("Behavior")]
        public bool IsVisibleInCompareDataSetSelector
        {
            get
            {
                return (bool)GetValue(IsVisibleInCompareDataSetSelectorProperty);
            }
            set
            {
                SetValue(IsVisibleInCompareDataSetSelectorProperty, value);
            }
        }

        /// <summary>
        /// Identifies the IsVisibleInCompareDataSetSelector dependency property.
        /// </summary>
        public static readonly DependencyProperty IsVisibleInCompareDataSetSelectorProperty =
            DependencyProperty.Register("IsVisibleInCompareDataSetSelector", typeof(bool), typeof(DataSet),
            new FrameworkPropertyMetadata(true, IsVisibleInCompareDataSetSelectorProperty_Changed));

        /// <summary>
        /// Toggling the flag makes the attached chart rebuild its comparison selector list. Without
        /// a chart, the new value is only stored.
        /// </summary>
        private static void IsVisibleInCompareDataSetSelectorProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataSet ds = (DataSet)d;
            if (ds.StockChart != null)
            {
                ds.StockChart.SetComparisonDataSets();
            }
        }

        /// <summary>
        /// Determines whether this DataSet is selected for comparison against the main DataSet.
        /// </summary>
        [Category("Behavior")]
        public bool IsSelectedForComparison
        {
            get
            {
                return (bool)GetValue(IsSelectedForComparisonProperty);
            }
            set
            {
                SetValue(IsSelectedForComparisonProperty, value);
            }
        }

        /// <summary>
        /// Identifies the IsSelectedForComparison dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedForComparisonProperty =
            DependencyProperty.Register("IsSelectedForComparison", typeof(bool), typeof(DataSet),
            new FrameworkPropertyMetadata(false, IsSelectedForComparisonProperty_Changed));

        /// <summary>
        /// Selecting or deselecting this set makes the attached chart rebuild its comparison
        /// charts, so the change shows without a separate refresh.
        /// </summary>
        private static void IsSelectedForComparisonProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataSet ds = (DataSet)d;
            if (ds.StockChart != null)
            {
                ds.StockChart.ProcessComparisonCharts();
            }
        }

        /// <summary>
        /// Collection of DataItems. Used with XAML definition of data.
        /// </summary>
        public ObservableCollection<DataItem> Items
        {
            get
            {
                return _items;
            }
        }

        /// <summary>
        /// Call manually when changing the values of the Items property to recalculate aggregate data.
        /// </summary>
        public void InvalidateData()
        {
            // Raises both flags, so bound items are copied again and every aggregate set is
            // rebuilt. The work itself is deferred until AggregateData is next read. Without a
            // chart, no refresh is requested.
            _itemsInvalid = true;
            _aggregateDataInvalid = true;
            if (StockChart != null)
            {
                StockChart.Refresh();
            }
        }

        /// <summary>
        /// Identifies the ItemsSource dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IList), typeof(DataSet),
            new FrameworkPropertyMetadata(null, ItemsSourceProperty_Changed));

        /// <summary>
        /// Moves the change subscription from the old source to the new one, so only the current
        /// source's changes invalidate data. Removing with a freshly created delegate works because
        /// delegates with the same target and method compare equal. A source that is a plain IList
        /// is still read during processing, but its later changes go unnoticed unless
        /// InvalidateData is called.
        /// </summary>
        private static void ItemsSourceProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ds = (DataSet)d;
            if (e.OldValue is INotifyCollectionChanged)
            {
                var ncc = e.OldValue as INotifyCollectionChanged;
                if (ncc != null)
                {
                    ncc.CollectionChanged -= new NotifyCollectionChangedEventHandler(ds.ItemsSourceCollection_CollectionChanged);
                }
            }
            if (e.NewValue is INotifyCollectionChanged)
            {
                var ncc = e.NewValue as INotifyCollectionChanged;
                if (ncc != null)
                {
                    ncc.CollectionChanged += new NotifyCollectionChangedEventHandler(ds.ItemsSourceCollection_CollectionChanged);
                }
            }
            // Every swap invalidates, including a swap to null. With null, ProcessDataBoundItems
            // does nothing and Items keeps the last copied items.
            ds.InvalidateData();
        }

        private void ItemsSourceCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvalidateData();
        }

        /// <summary>
        /// A collection of any type, used to fill the Items collection at runtime.
        /// </summary>
        [Category("Data")]
        public IList ItemsSource
        {
            get
            {
                return (IList)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Shared callback for every member path property. Changing any path sets _itemsInvalid
        /// through InvalidateData, so the bound items are copied again on the next processing.
        /// </summary>
        private static void BindingRelated_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataSet ds = ((DataSet)d);
            ds.InvalidateData();
        }

        /// <summary>
        /// Name of the Date property in members bound to ItemsSource.
        /// </summary>
        [Category("Data")]
        public string DateMemberPath
        {
            get
            {
                return (string)GetValue(DateMemberPathProperty);
            }
            set
            {
                SetValue(DateMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the DateMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty DateMemberPathProperty =
            DependencyProperty.Register("DateMemberPath", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty, BindingRelated_PropertyChanged));

        /// <summary>
        /// Name of the Open property in items bound to ItemsSource.
        /// </summary>
        [Category("Data")]
        public string OpenMemberPath
        {
            get
            {
                return (string)GetValue(OpenMemberPathProperty);
            }
            set
            {
                SetValue(OpenMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the OpenMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty OpenMemberPathProperty =
            DependencyProperty.Register("OpenMemberPath", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty, BindingRelated_PropertyChanged));

        /// <summary>
        /// Name of the High property in items bound to the ItemsSource.
        /// </summary>
        [Category("Data")]
        public string HighMemberPath
        {
            get
            {
                return (string)GetValue(HighMemberPathProperty);
            }
            set
            {
                SetValue(HighMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the HighMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty HighMemberPathProperty =
            DependencyProperty.Register("HighMemberPath", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty, BindingRelated_PropertyChanged));

        /// <summary>
        /// Name of the Low property in items bound to ItemsSource.
        /// </summary>
        [Category("Data")]
        public string LowMemberPath
        {
            get
            {
                return (string)GetValue(LowMemberPathProperty);
            }
            set
            {
                SetValue(LowMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the LowMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty LowMemberPathProperty =
            DependencyProperty.Register("LowMemberPath", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty, BindingRelated_PropertyChanged));

        /// <summary>
        /// Name of the Close property in the items bound to ItemsSource.
        /// </summary>
        [Category("Data")]
        public string CloseMemberPath
        {
            get
            {
                return (string)GetValue(CloseMemberPathProperty);
            }
            set
            {
                SetValue(CloseMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the CloseMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty CloseMemberPathProperty =
            DependencyProperty.Register("CloseMemberPath", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty, BindingRelated_PropertyChanged));

        /// <summary>
        /// Name of the Value property in the items bound to ItemsSource.
        /// </summary>
        [Category("Data")]
        public string ValueMemberPath
        {
            get
            {
                return (string)GetValue(ValueMemberPathProperty);
            }
            set
            {
                SetValue(ValueMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the ValueMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueMemberPathProperty =
            DependencyProperty.Register("ValueMemberPath", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty, BindingRelated_PropertyChanged));

        /// <summary>
        /// Name of the Volume property in the items bound to ItemsSource.
        /// </summary>
        [Category("Data")]
        public string VolumeMemberPath
        {
            get
            {
                return (string)GetValue(VolumeMemberPathProperty);
            }
            set
            {
                SetValue(VolumeMemberPathProperty, value);
            }
        }

        /// <summary>
        /// Identifies the VolumeMemberPath dependency property.
        /// </summary>
        public static readonly DependencyProperty VolumeMemberPathProperty =
            DependencyProperty.Register("VolumeMemberPath", typeof(string), typeof(DataSet),
            new FrameworkPropertyMetadata(string.Empty, BindingRelated_PropertyChanged));

        /// <summary>
        /// The minimum date available from the data.
        /// </summary>
        [Category("Data")]
        public DateTime StartDate
        {
            get
            {
                return (DateTime)GetValue(StartDateProperty);
            }
            set
            {
                SetValue(StartDateProperty, value);
            }
        }

        /// <summary>
        /// Identifies the StartDate dependency property.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof(DateTime), typeof(DataSet),
            new FrameworkPropertyMetadata(DateTime.MinValue));

        /// <summary>
        /// The maximum date available from the data.
        /// </summary>
        [Category("Data")]
        public DateTime EndDate
        {
            get
            {
                return (DateTime)GetValue(EndDateProperty);
            }
            set
            {
                SetValue(EndDateProperty, value);
            }
        }

        /// <summary>
        /// Identifies the EndDate dependency property.
        /// </summary>
        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate", typeof(DateTime), typeof(DataSet),
            new FrameworkPropertyMetadata(DateTime.MaxValue));

        /// <summary>
        /// The precision of the data. The data is grouped by this interval, at its maximum.
        /// </summary>
        public DataGroupingInterval DataPrecision
        {
            get
            {
                return (DataGroupingInterval)GetValue(DataPrecisionProperty);
            }
        }

        private static readonly DependencyPropertyKey DataPrecisionPropertyKey = DependencyProperty.RegisterReadOnly("DataPrecision", typeof(DataGroupingInterval), typeof(DataSet),
            new FrameworkPropertyMetadata(DataGroupingInterval.Raw));

        /// <summary>
        /// Identifies the DataPrecision dependency property.
        /// </summary>
        public static readonly DependencyProperty DataPrecisionProperty = DataPrecisionPropertyKey.DependencyProperty;

        /// <summary>
        /// Finds the smallest non-zero gap between neighbouring items in _orderedItems and maps it
        /// to an interval. For example, daily closes with weekend gaps have a smallest gap of 1
        /// day, which gives Day, and a smallest gap of 45 days gives Month. Zero gaps from
        /// duplicate dates are skipped. With fewer than two items, or all items on one date, the
        /// gap stays TimeSpan.MaxValue, which exceeds 365 days and gives Year.
        /// </summary>
        private void SetDataPrecision()
        {
            // Starting at the maximum means the first real gap always replaces it.
            var smallestInterval = TimeSpan.MaxValue;

            for (int i = 1; i < _orderedItems.Count; i++)
            {
                var interval = _orderedItems[i].Date - _orderedItems[i - 1].Date;
                if (interval != TimeSpan.Zero && interval < smallestInterval)
                {
                    smallestInterval = interval;
                }
            }

            // Year, Quarter and Month need a gap strictly above their threshold, while Week
            // through Second accept a gap equal to it; a gap of exactly 30 days is therefore Week.
            if (smallestInterval.TotalDays > 365)
            {
                SetValue(DataPrecisionPropertyKey, DataGroupingInterval.Year);
            }
            else if (smallestInterval.TotalDays > 90)
            {
                SetValue(DataPrecisionPropertyKey, DataGroupingInterval.Quarter);
            }
            else if (smallestInterval.TotalDays > 30)
            {
                SetValue(DataPrecisionPropertyKey, DataGroupingInterval.Month);
            }
            else if (smallestInterval.TotalDays >= 7)
            {
                SetValue(DataPrecisionPropertyKey, DataGroupingInterval.Week);
            }
            else if (smallestInterval.TotalDays >= 1)
            {
                SetValue(DataPrecisionPropertyKey, DataGroupingInterval.Day);
            }
            else if (smallestInterval.TotalHours >= 1)
            {
                SetValue(DataPrecisionPropertyKey, DataGroupingInterval.Hour);
            }
            else if (smallestInterval.TotalMinutes >= 1)
            {
                SetValue(DataPrecisionPropertyKey, DataGroupingInterval.Minute);
            }
            else if (smallestInterval.TotalSeconds >= 1)
            {
                SetValue(DataPrecisionPropertyKey, DataGroupingInterval.Second);
            }
            else
            {
                SetValue(DataPrecisionPropertyKey, DataGroupingInterval.Raw);
            }
        }

        /// <summary>
        /// Counts how many whole units of the interval lie between the first and last item, with
        /// the fraction truncated. A 10-day span gives 10 for Day, 1 for Week and 0 for Month. The
        /// Month and Quarter divisors are the Year divisor divided by 12 and by 4. Raw counts
        /// milliseconds. First and Last throw on an empty list, and the only caller runs this only
        /// when items exist.
        /// </summary>
        private long GetStepByInterval(DataGroupingInterval groupingInterval)
        {
            var
                duration = _orderedItems.Last().Date - _orderedItems.First().Date;
            switch (groupingInterval)
            {
                case DataGroupingInterval.Second:
                    return (long)duration.TotalSeconds;
                case DataGroupingInterval.Minute:
                    return (long)duration.TotalMinutes;
                case DataGroupingInterval.Hour:
                    return (long)duration.TotalHours;
                case DataGroupingInterval.Day:
                    return (long)duration.TotalDays;
                case DataGroupingInterval.Week:
                    return (long)(duration.TotalDays / 7);
                case DataGroupingInterval.Month:
                    return (long)(duration.TotalDays / 30.436875);
                case DataGroupingInterval.Quarter:
                    return (long)(duration.TotalDays / 91.310625);
                case DataGroupingInterval.Year:
                    return (long)(duration.TotalDays / 365.2425);
                case DataGroupingInterval.Raw:
                default:
                    return (long)duration.TotalMilliseconds;
            }
        }

        #region Processing

        /// <summary>
        /// Builds the point set for one interval. Raw copies every sorted item. Coarser intervals
        /// first split the span into equal windows and reduce each crowded window to four
        /// representative items before copying.
        /// </summary>
        private AggregateDataSet GetAggregateDataSet(DataGroupingInterval groupingInterval)
        {
            var result = new AggregateDataSet();
            result.GroupingInterval = groupingInterval;

            DataGroupingInterval gi = groupingInterval;

            // Sorting Items again on every call means each interval starts from the full item
            // list, whatever an earlier call left in _orderedItems.
            _orderedItems = Items.OrderBy(f => f.Date).ToList();

            // With no items, the result keeps only its GroupingInterval, and Items is not
            // assigned.
            if (_orderedItems.Count > 0)
            {
                if (groupingInterval != DataGroupingInterval.Raw)
                {
                    // The loop drops to the enum member just below while the span is shorter than
                    // one unit of the current interval. A 3-day span asked for Week gives
                    // (long)(3/7) = 0 and retries with the member below. Reaching Raw stops the
                    // loop even if step is still 0. Only step is used after the loop.
                    long step = 0;

                    //calculate real grouping interval
                    while (step == 0)
                    {
                        step = GetStepByInterval(gi);
                        if (gi == DataGroupingInterval.Raw)
                        {
                            break;
                        }
                        gi--;
                    }

                    #region Filtering
                    var itemGroups = new List<List<DataItem>>();

                    var filteredItems = _orderedItems;

                    var start = filteredItems.First().Date;
                    var end = filteredItems.Last().Date;

                    int count;
                    // Step stays 0 only when even the millisecond count truncates to 0, which
                    // means all items share one instant. Count 0 then skips grouping.
                    if (step == 0)
                    {
                        count = 0;
                    }
                    else
                    {
                        // The window width in seconds is the span divided by step. A 10-day span
                        // at Day gives step 10 and count 864000 / 10 = 86400 s, one day. A 90-day
                        // span at Month gives step (long)(90 / 30.436875) = 2 and count 3888000 s,
                        // 45 days. At Second the result is about 1, so no grouping happens.
                        count = (int)((end - start).TotalSeconds / step);
                    }

                    // With count at most 1, no window is formed, and _orderedItems stays the full
                    // sorted list.
                    if (count > 1)
                    {
                        List<DataItem> currentItemGroup = new List<DataItem>();

                        DateTime currentStart = start;
                        DateTime currentEnd = (start).AddSeconds(count);

                        // Walks the sorted items once, filling the current window until an item
                        // reaches its end.
                        for (int i = 0; i < filteredItems.Count; i++)
                        {
                            DataItem di = filteredItems[i];
                            DateTime diDate = di.Date;

                            if (diDate >= currentStart && diDate < currentEnd)
                            {
                                currentItemGroup.Add(di);
                            }
                            else if (diDate >= currentEnd)
                            {
                                // An item at or past the window end closes the current group and
                                // is included in it. The next window starts at that item's date
                                // but does not contain it. With one-day windows from 00:00 and
                                // items at 00:00, 12:00 and 06:00 the next day, the third item
                                // closes a group of three. The new window then runs from that
                                // 06:00 to the following day's 06:00.
                                currentItemGroup.Add(di);
                                itemGroups.Add(currentItemGroup);
                                currentItemGroup = new List<DataItem>();

                                currentStart = diDate;
                                currentEnd = diDate.AddSeconds(count);
                            }
                        }

                        // The last, still open window is kept if it got any items.
                        if (currentItemGroup.Count > 0)
                        {
                            itemGroups.Add(currentItemGroup);
                        }

                        // filteredItems is the same list object as _orderedItems, so Clear and the Adds
                        // below change _orderedItems too.
                        filteredItems.Clear();

                        // Each group of four or more becomes exactly four points: last, first,
                        // lowest Value and highest Value. Smaller groups pass through whole.
                        for (int i = 0; i < itemGroups.Count; i++)
                        {
                            if (itemGroups[i].Count >= 4)
                            {
                                filteredItems.Add(itemGroups[i].Last());
                                filteredItems.Add(itemGroups[i].First());

                                // Removing the first and last items before sorting means the low
                                // and high come from the inner items, so no item is added twice.
                                // In a group of exactly four, the two inner items are the low and
                                // the high.
                                itemGroups[i].RemoveAt(0);
                                itemGroups[i].RemoveAt(itemGroups[i].Count - 1);

                                // Orders by Value converted to double, so the extremes follow
                                // Value and not the High or Low fields.
                                var sorted = itemGroups[i].OrderBy(item => Convert.ToDouble(item.Value)).ToList();

                                filteredItems.Add(sorted.First());
                                filteredItems.Add(sorted.Last());
                            }
                            else
                            {
                                // Groups of fewer than four are kept whole, because picking four
                                // representatives would not shrink them.
                                filteredItems.AddRange(itemGroups[i]);
                            }
                        }
                    }

                    // Re-sorting is needed because each group was added as last, first, lowest,
                    // highest. ToList also makes a new list, so filteredItems stops sharing _orderedItems.
                    filteredItems = filteredItems.OrderBy(i => i.Date).ToList();

                    // Each remaining item becomes its own point, and every open, sum, average, low
                    // and high field is seeded from that single item. Nothing is summed or
                    // averaged across items here.
                    var items = from di in filteredItems select new AggregateDataItem { Date = di.Date, 
                        Open = di.Open, OpenSum = di.Open, OpenAverage = di.Open,
                        High = di.High, HighSum = di.High, HighAverage = di.High,
                        Low = di.Low, LowSum = di.Low, LowAverage = di.Low,
                        Close = di.Close, CloseSum = di.Close, CloseAverage = di.Close,
                        ValueOpen = di.Value, ValueClose = di.Value, ValueLow = di.Value, ValueHigh = di.Value, ValueSum = di.Value, ValueAverage = di.Value,
                        VolumeOpen = di.Volume, VolumeClose = di.Volume, VolumeLow = di.Volume, VolumeHigh = di.Volume, VolumeSum = di.Volume, VolumeAverage = di.Volume };
                    // The LINQ query runs only at this ToList, after the re-sort, so the points
                    // come out in date order.
                    result.Items = items.ToList();
                    #endregion
                }
                else
                {
                    // At Raw, every sorted item becomes one point with the same field seeding as
                    // the grouped case.
                    var items = from di in _orderedItems
                                select new AggregateDataItem
                                {
                                    Date = di.Date,
                                    Open = di.Open,
                                    OpenSum = di.Open,
                                    OpenAverage = di.Open,
                                    High = di.High,
                                    HighSum = di.High,
                                    HighAverage = di.High,
                                    Low = di.Low,
                                    LowSum = di.Low,
                                    LowAverage = di.Low,
                                    Close = di.Close,
                                    CloseSum = di.Close,
                                    CloseAverage = di.Close,
                                    ValueOpen = di.Value,
                                    ValueClose = di.Value,
                                    ValueLow = di.Value,
                                    ValueHigh = di.Value,
                                    ValueSum = di.Value,
                                    ValueAverage = di.Value,
                                    VolumeOpen = di.Volume,
                                    VolumeClose = di.Volume,
                                    VolumeLow = di.Volume,
                                    VolumeHigh = di.Volume,
                                    VolumeSum = di.Volume,
                                    VolumeAverage = di.Volume
                                };
                    result.Items = items.ToList();
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the ItemsSource elements into a new Items collection and does nothing when
        /// ItemsSource is null. For an ICustomItem, Date is copied when DateMemberPath is
        /// non-empty, and Value and Volume (from XValue) are copied when ValueMemberPath is
        /// non-empty. Any other element must implement IItem, or the cast throws
        /// InvalidCastException, and only Date and Value are copied from it. The path text is only
        /// tested for emptiness; the values come through the interfaces. Open, High, Low and Close
        /// keep the DataItem defaults.
        /// </summary>
        public void ProcessDataBoundItems()
        {
            //process DataBinding first
            if (ItemsSource != null)
            {
                // Clearing the old collection raises its CollectionChanged before the collection
                // is replaced.
                _items.Clear();

                var items = new ObservableCollection<DataItem>();

                foreach (object o in ItemsSource)
                {
                    var di = new DataItem();
                    if (o is ICustomItem)
                    {
                        ICustomItem ci = (ICustomItem)o;
                        if (!string.IsNullOrEmpty(DateMemberPath))
                        {
                            di.Date = ci.Date;
                        }
                        if (!string.IsNullOrEmpty(ValueMemberPath))
                        {
                            di.Value = ci.Value;
                        }
                        if (!string.IsNullOrEmpty(ValueMemberPath))
                        {
                            di.Volume = ci.XValue;
                        }

                    }
                    else
                    {
                        var i = (IItem)o;
                        if (!string.IsNullOrEmpty(DateMemberPath))
                        {
                            di.Date = i.Date;
                        }
                        if (!string.IsNullOrEmpty(ValueMemberPath))
                        {
                            di.Value = i.Value;
                        }
                    }

                    items.Add(di);
                }

                // Replaces the collection instance. Code holding the old Items reference keeps the
                // cleared collection, and the Items notification is how listeners learn of the new
                // one.
                _items = items;
                NotifyPropertyChanged("Items");

                // The copy is now current, and every aggregate set built from the old items is
                // stale.
                _itemsInvalid = false;
                _aggregateDataInvalid = true;
            }
        }

        /// <summary>
        /// Full rebuild: copies bound items if needed, rebuilds every interval's point set, then
        /// updates the precision and the date range, and only then involves the chart.
        /// </summary>
        public void ProcessItems()
        {
            if (_itemsInvalid && ItemsSource != null)
            {
                ProcessDataBoundItems();
            }

            // The flag is cleared before the rebuild, so a read of AggregateData during it,
            // including from the chart calls at the end, does not start another ProcessItems.
            _aggregateDataInvalid = false;

            _aggregateData.Clear();

            // Visits the enum members from Raw through Month in declaration order. Each call
            // re-sorts Items itself, so the order of the calls does not change the point sets.
            for (DataGroupingInterval dgm = DataGroupingInterval.Raw; dgm <= DataGroupingInterval.Month; dgm++)
            {
                _aggregateData.Add(dgm, GetAggregateDataSet(dgm));
            }

            // Runs after the loop and reads _orderedItems as left by the Month call. When that
            // call grouped the items, the list holds its reduced points.
            SetDataPrecision();

            // The Raw set holds every item, so the full date range is taken from it.
            StartDate = _aggregateData[DataGroupingInterval.Raw].StartDate;
            EndDate = _aggregateData[DataGroupingInterval.Raw].EndDate;

            // The chart is told about the new data only after every set and both dates are in
            // place.
            StockChart.InvalidateGroupingInterval();
            StockChart.Refresh();
        }

        [Browsable(false)]
        public Dictionary<DataGroupingInterval, AggregateDataSet> AggregateData
        {
            get
            {
                // Lazily rebuilds on first access after any invalidation, so several changes in a
                // row cost one rebuild.
                if (_aggregateDataInvalid)
                {
                    ProcessItems();
                }
                return _aggregateData;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property value changes on a data-bound item. 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies subscribers to the PropertyChanged event that a property value on a data-bound item has changed.
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(string info)
        {
            // Copying nothing and raising only when someone is subscribed avoids a null delegate
            // call.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Event markers are kept apart from Items, and changes to this collection do not mark the
        /// aggregate data stale.
        /// </summary>
        private ObservableCollection<EventDataItem> _events = new ObservableCollection<EventDataItem>();

        /// <summary>
        /// A collection of EventDataItems.
        /// </summary>
        public ObservableCollection<EventDataItem> Events
        {
            get
            {
                return _events;
            }
        }
        #endregion
    }
}
