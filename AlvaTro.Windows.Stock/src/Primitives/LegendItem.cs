/*
 * Shows one graph's values in a chart legend as formatted strings and chooses which of three
 * template layouts is visible. When CurrentDataItem is set, its values are shown according to
 * ItemType. When it is null, SetFormattedValues aggregates the graph's active data set over the
 * chart's date range and uses PeriodItemType instead. SetFormattedValues writes read-only
 * properties (the four OHLC strings, FormattedValue and ValueForeground) that the template binds
 * to through the self DataContext, then calls SetTemplateVisibilities. Nothing is computed until
 * Graph and Legend are both assigned and the legend is enabled. Clicking the PART_KeyBlock element
 * toggles the graph between visible and collapsed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;

using AlvaTro.Windows.Stock.Data;
using AlvaTro.Windows.Stock.Util;

namespace AlvaTro.Windows.Stock.Primitives
{
    /// <summary>
    /// The key block is optional: OnApplyTemplate attaches the visibility toggle only when the
    /// template contains an element with this name.
    /// </summary>
    [TemplatePart(Name = "PART_KeyBlock", Type = typeof(FrameworkElement))]
    public class LegendItem : Control
    {
        static LegendItem()
        {
            // Makes WPF look up the default style keyed by LegendItem itself instead of using the
            // style of the Control base type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LegendItem),
                new FrameworkPropertyMetadata(typeof(LegendItem)));
        }

        public LegendItem()
        {
            // With the control as its own DataContext, template bindings can name FormattedValue,
            // FormattedOpen, ValueForeground and the visibility properties by plain path.
            this.DataContext = this;
        }

        /// <summary>
        /// Assigned internally by owning code. SetFormattedValues reads its Chart, ActiveDataSet,
        /// DataField, format string and normalization factor, and the key-block click handler needs
        /// it set before any click.
        /// </summary>
        [Browsable(false)]
        public Graph Graph { get; internal set; }

        /// <summary>
        /// Supplies IsEnabled and the foreground brushes; while it is null or disabled,
        /// SetFormattedValues writes nothing and the previous strings stay.
        /// </summary>
        [Browsable(false)]
        public Legend Legend { get; internal set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName returns null when the applied template has no element of that name, which
            // is why the null check below is needed.
            var keyBlock = (FrameworkElement)this.Template.FindName("PART_KeyBlock", this);
            if (keyBlock != null)
            {
                // PreviewMouseUp tunnels from the root down, so it reaches the key block before
                // its child elements can mark the event handled; releasing any mouse button raises
                // it.
                keyBlock.PreviewMouseUp += keyBlock_PreviewMouseUp;
            }
        }

        private void keyBlock_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Any state other than Visible, including Hidden, counts as off, so a click makes the
            // graph Visible; only Visible switches to Collapsed, never to Hidden.
            if (this.Graph.Visibility != Visibility.Visible)
            {
                this.Graph.Visibility = Visibility.Visible;
            }
            else
            {
                this.Graph.Visibility = Visibility.Collapsed;
            }
        }

        #region CurrentDataItem DependencyProperty

        /// <summary>
        /// This DependencyProperty specifies a data item that the legend should display.
        /// </summary>
        public static readonly DependencyProperty CurrentDataItemProperty =
            DependencyProperty.Register("CurrentDataItem", typeof(AggregateDataItem), typeof(LegendItem),
                new FrameworkPropertyMetadata(null, CurrentDataItemProperty_Changed));


        /// <summary>
        /// Callback invoked after a value of CurrentDataItem DependencyProperty changes.
        /// </summary>
        private static void CurrentDataItemProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Every change, including a change to null, recomputes the displayed values; going
            // back to null switches the legend to the aggregate for the whole period.
            var legendItem = (LegendItem)d;
            legendItem.SetFormattedValues();
        }

        /// <summary>
        /// Gets or sets the CurrentDataItem property which determines a data item that the legend should display.
        /// </summary>
        public AggregateDataItem CurrentDataItem
        {
            get { return (AggregateDataItem)GetValue(CurrentDataItemProperty); }
            set { SetValue(CurrentDataItemProperty, value); }
        }
        #endregion

        #region Formatted Value DependencyProperties

        /// <summary>
        /// Only this class holds the key, so the formatted strings can be written here through
        /// SetValue on the key while bindings and callers can only read them.
        /// </summary>
        private static readonly DependencyPropertyKey FormattedValuePropertyKey =
            DependencyProperty.RegisterReadOnly("FormattedValue", typeof(string), typeof(LegendItem),
                new FrameworkPropertyMetadata());

        /// <summary>
        /// This DependencyProperty specifies formatted value for the current legend.
        /// </summary>
        public static readonly DependencyProperty FormattedValueProperty = FormattedValuePropertyKey.DependencyProperty;


        private static readonly DependencyPropertyKey FormattedOpenPropertyKey =
            DependencyProperty.RegisterReadOnly("FormattedOpen", typeof(string), typeof(LegendItem),
                new FrameworkPropertyMetadata());

        /// <summary>
        /// This DependencyProperty specifies formatted Open value for the current legend.
        /// </summary>
        public static readonly DependencyProperty FormattedOpenProperty = FormattedOpenPropertyKey.DependencyProperty;


        private static readonly DependencyPropertyKey FormattedHighPropertyKey =
            DependencyProperty.RegisterReadOnly("FormattedHigh", typeof(string), typeof(LegendItem),
                new FrameworkPropertyMetadata());

        /// <summary>
        /// This DependencyProperty specifies formatted High value for the current legend.
        /// </summary>
        public static readonly DependencyProperty FormattedHighProperty = FormattedHighPropertyKey.DependencyProperty;


        private static readonly DependencyPropertyKey FormattedLowPropertyKey =
            DependencyProperty.RegisterReadOnly("FormattedLow", typeof(string), typeof(LegendItem),
                new FrameworkPropertyMetadata());

        /// <summary>
        /// This DependencyProperty specifies formatted Low value for the current legend.
        /// </summary>
        public static readonly DependencyProperty FormattedLowProperty = FormattedLowPropertyKey.DependencyProperty;


        private static readonly DependencyPropertyKey FormattedClosePropertyKey =
            DependencyProperty.RegisterReadOnly("FormattedClose", typeof(string), typeof(LegendItem),
                new FrameworkPropertyMetadata());

        /// <summary>
        /// This DependencyProperty specifies formatted Close value for the current legend.
        /// </summary>
        public static readonly DependencyProperty FormattedCloseProperty = FormattedClosePropertyKey.DependencyProperty;


        /// <summary>
        /// Recomputes every displayed string and the value foreground from either CurrentDataItem
        /// or the period aggregate. It runs when CurrentDataItem changes and may also be called by
        /// other internal code, for example after the chart's range changes.
        /// </summary>
        internal void SetFormattedValues()
        {
            // If any of these is missing or the legend is disabled, nothing is written, not even
            // the template visibilities, so the layout and text from the last successful run
            // remain.
            if (this.Legend != null && 
                this.Legend.IsEnabled &&
                this.Graph != null && 
                this.Graph.Chart != null && 
                this.Graph.ActiveDataSet != null)
            {
                AggregateDataItem d = null;

                if (this.CurrentDataItem != null)
                {
                    d = CurrentDataItem;
                }
                else
                {
                    // With no specific item, the values come from one aggregate of the active data
                    // set, running from the chart's start date, passed through GetGroupingDateTime
                    // for the grouping interval, to the chart's end date.
                    d = this.Graph.ActiveDataSet.GetAggregateDataForPeriod(
                        this.Graph.Chart.StartDate.GetGroupingDateTime(this.Graph.Chart.GroupingInterval), 
                        this.Graph.Chart.EndDate);
                }

                // A null aggregate, for example when the period yields no data, leaves the strings
                // and foreground unchanged, but the template visibilities below are still
                // refreshed.
                if (d != null)
                {
                    // Candlestick and Ohlc graphs use the aggregate's own Open, High, Low and
                    // Close. Every other graph type derives the four values from its DataField,
                    // using the First, Max, Min and Last values of the period respectively.
                    if (this.Graph.GraphType == GraphType.Candlestick || this.Graph.GraphType == GraphType.Ohlc)
                    {
                        this.SetValue(FormattedOpenPropertyKey, d.Open.ToString(this.Graph.LegendValueFormatString));
                        this.SetValue(FormattedHighPropertyKey, d.High.ToString(this.Graph.LegendValueFormatString));
                        this.SetValue(FormattedLowPropertyKey, d.Low.ToString(this.Graph.LegendValueFormatString));
                        this.SetValue(FormattedClosePropertyKey, d.Close.ToString(this.Graph.LegendValueFormatString));
                    }
                    else
                    {
                        this.SetValue(FormattedOpenPropertyKey, 
                            d.GetValue(this.Graph.DataField, PeriodValue.First).ToString(this.Graph.LegendValueFormatString));
                        this.SetValue(FormattedHighPropertyKey, 
                            d.GetValue(this.Graph.DataField, PeriodValue.Max).ToString(this.Graph.LegendValueFormatString));
                        this.SetValue(FormattedLowPropertyKey, 
                            d.GetValue(this.Graph.DataField, PeriodValue.Min).ToString(this.Graph.LegendValueFormatString));
                        this.SetValue(FormattedClosePropertyKey, 
                        d.GetValue(this.Graph.DataField, PeriodValue.Last).ToString(this.Graph.LegendValueFormatString));
                    }

                    // This is the same choice SetTemplateVisibilities makes: ItemType for a
                    // specific item and PeriodItemType for the period aggregate, so the computed
                    // value matches the visible layout.
                    var t = this.CurrentDataItem != null ? ItemType : PeriodItemType;
                    // The headline value uses the graph's own PeriodValue selection, which can
                    // differ from the First, Max, Min and Last values used for the four strings
                    // above.
                    var value = d.GetValue(this.Graph.DataField, this.Graph.PeriodValue);


                    if (t == LegendItemType.ValueChange)
                    {
                        // The change variants replace the raw value with the result of
                        // GetValueChange or GetPercentChange, and the sign of that result later
                        // picks the foreground brush.
                        value = this.Graph.GetValueChange(value);
                    }
                    else if (t == LegendItemType.PercentChange)
                    {
                        value = this.Graph.GetPercentChange(value);
                    }

                    // Only FormattedValue is divided by NormalizationFactor; the four OHLC strings
                    // are not. For example, a value of 1500 with a factor of 1000 and a format of
                    // "0.##" is shown as "1.5".
                    this.SetValue(FormattedValuePropertyKey, 
                        (value / this.Graph.NormalizationFactor).ToString(this.Graph.LegendValueFormatString));


                    // Brush fallback chain: the legend's ValueForeground, otherwise the data set's
                    // own brush. The positive and negative brushes each fall back to that result,
                    // so an unset direction brush shows in the neutral color.
                    var brush = this.Legend.ValueForeground ?? this.Graph.DataSet.Brush;
                    Brush postiveForeground = this.Legend.PositiveValueForeground ?? brush;
                    Brush negativeForeground = this.Legend.NegativeValueForeground ?? brush;

                    switch (t)
                    {
                        case LegendItemType.Value:
                            this.SetValue(ValueForegroundPropertyKey,
                                brush);
                            break;
                        case LegendItemType.ValueChange:
                        case LegendItemType.PercentChange:

                            // A change of exactly zero keeps the neutral brush. For example, -0.4
                            // selects the negative brush and 2.1 selects the positive one.
                            this.SetValue(ValueForegroundPropertyKey,
                                value == 0 ? brush : (value > 0 ? postiveForeground : negativeForeground));
                            break;
                        case LegendItemType.OpenClose:
                        case LegendItemType.Ohlc:
                            // For the open/close layouts the color follows the period's direction,
                            // Close compared with Open, whatever the headline value is; Close
                            // equal to Open keeps the neutral brush.
                            this.SetValue(ValueForegroundPropertyKey,
                                d.Close == d.Open ? brush : (d.Close > d.Open ? postiveForeground : negativeForeground));

                            this.SetValue(OhlcTemplateVisibilityPropertyKey, Visibility.Visible);
                            break;
                    }
                }

                // This runs whether or not an aggregate was found, so the visible layout always
                // follows the current item type once the guard above has passed.
                this.SetTemplateVisibilities();
            }
        }

        public string FormattedValue
        {
            get { return (string)this.GetValue(FormattedValueProperty); }
        }

        public string FormattedOpen
        {
            get { return (string)this.GetValue(FormattedOpenProperty); }
        }

        public string FormattedHigh
        {
            get { return (string)this.GetValue(FormattedHighProperty); }
        }

        public string FormattedLow
        {
            get { return (string)this.GetValue(FormattedLowProperty); }
        }

        public string FormattedClose
        {
            get { return (string)this.GetValue(FormattedCloseProperty); }
        }
        #endregion

        #region ItemType DependencyProperty
        /// <summary>
        /// This DependencyProperty specifies what information to display in the legend when CurrentDataItem is set to not null.
        /// </summary>
        public static readonly DependencyProperty ItemTypeProperty =
            DependencyProperty.Register("ItemType", typeof(LegendItemType), typeof(LegendItem),
                new FrameworkPropertyMetadata(LegendItemType.Value, ItemTypeProperty_Changed));

        /// <summary>
        /// A change of ItemType only swaps the visible layout; the formatted strings and foreground
        /// stay as they are until SetFormattedValues runs again.
        /// </summary>
        private static void ItemTypeProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var legendItem = (LegendItem)d;
            legendItem.SetTemplateVisibilities();
        }

        /// <summary>
        /// Gets or sets the ItemType property which determines what information to display in the legend when CurrentDataItem is set to not null.
        /// </summary>
        public LegendItemType ItemType
        {
            get { return (LegendItemType)GetValue(ItemTypeProperty); }
            set { SetValue(ItemTypeProperty, value); }
        }
        #endregion

        #region PeriodItemType DependencyProperty
        /// <summary>
        /// This DependencyProperty specifies what information to display in the legend when CurrentDataItem is null.
        /// </summary>
        public static readonly DependencyProperty PeriodItemTypeProperty =
            DependencyProperty.Register("PeriodItemType", typeof(LegendItemType), typeof(LegendItem),
                new FrameworkPropertyMetadata(LegendItemType.OpenClose, PeriodItemTypeProperty_Changed));

        /// <summary>
        /// As with ItemType, only the layout is refreshed here, and the values update on the next
        /// call to SetFormattedValues.
        /// </summary>
        private static void PeriodItemTypeProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var legendItem = (LegendItem)d;
            legendItem.SetTemplateVisibilities();
        }

        /// <summary>
        /// Gets or sets the PeriodItemType property which determines what information to display in the legend when CurrentDataItem is null.
        /// </summary>
        public LegendItemType PeriodItemType
        {
            get { return (LegendItemType)GetValue(PeriodItemTypeProperty); }
            set { SetValue(PeriodItemTypeProperty, value); }
        }
        #endregion

        #region xxTemplateVisibility Readonly DependencyProperties
        /// <summary>
        /// All three visibilities default to Collapsed, so until SetTemplateVisibilities first runs
        /// none of the layouts is shown.
        /// </summary>
        private static readonly DependencyPropertyKey ValueTemplateVisibilityPropertyKey =
            DependencyProperty.RegisterReadOnly("ValueTemplateVisibility", typeof(Visibility), typeof(LegendItem),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty ValueTemplateVisibilityProperty = ValueTemplateVisibilityPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey OpenCloseTemplateVisibilityPropertyKey =
            DependencyProperty.RegisterReadOnly("OpenCloseTemplateVisibility", typeof(Visibility), typeof(LegendItem),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty OpenCloseTemplateVisibilityProperty = OpenCloseTemplateVisibilityPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey OhlcTemplateVisibilityPropertyKey =
            DependencyProperty.RegisterReadOnly("OhlcTemplateVisibility", typeof(Visibility), typeof(LegendItem),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty OhlcTemplateVisibilityProperty = OhlcTemplateVisibilityPropertyKey.DependencyProperty;
        
        /// <summary>
        /// Collapses all three layouts before the switch so that exactly one of them is visible
        /// afterwards. The choice between ItemType and PeriodItemType depends on whether
        /// CurrentDataItem is set.
        /// </summary>
        private void SetTemplateVisibilities()
        {
            this.SetValue(ValueTemplateVisibilityPropertyKey, Visibility.Collapsed);
            this.SetValue(OpenCloseTemplateVisibilityPropertyKey, Visibility.Collapsed);
            this.SetValue(OhlcTemplateVisibilityPropertyKey, Visibility.Collapsed);


            var t = this.CurrentDataItem != null ? ItemType : PeriodItemType;

            switch (t)
            {
                case LegendItemType.Value:
                case LegendItemType.ValueChange:
                case LegendItemType.PercentChange:
                // Any enum value not listed falls back to the single-value layout, together with
                // Value, ValueChange and PercentChange.
                default:
                    this.SetValue(ValueTemplateVisibilityPropertyKey, Visibility.Visible);
                    break;
                case LegendItemType.OpenClose:
                    this.SetValue(OpenCloseTemplateVisibilityPropertyKey, Visibility.Visible);
                    break;
                case LegendItemType.Ohlc:
                    this.SetValue(OhlcTemplateVisibilityPropertyKey, Visibility.Visible);
                    break;
            }
        }

        public Visibility ValueTemplateVisibility
        {
            get { return (Visibility)GetValue(ValueTemplateVisibilityProperty); }
        }

        public Visibility OpenCloseTemplateVisibility
        {
            get { return (Visibility)GetValue(OpenCloseTemplateVisibilityProperty); }
        }

        public Visibility OhlcTemplateVisibility
        {
            get { return (Visibility)GetValue(OhlcTemplateVisibilityProperty); }
        }
        #endregion

        #region ValueFormatString DependencyProperty

        /// <summary>
        /// This DependencyProperty specifies the initial value display format in the legend.
        /// </summary>
        public static readonly DependencyProperty ValueFormatStringProperty =
            DependencyProperty.Register("ValueFormatString", typeof(string), typeof(LegendItem), new FrameworkPropertyMetadata("0.##"));


        /// <summary>
        /// Gets or sets the ValueFormatString property which determines the initial value display format in the legend.
        /// </summary>
        public string ValueFormatString
        {
            get { return (string)GetValue(ValueFormatStringProperty); }
            set { SetValue(ValueFormatStringProperty, value); }
        }
        #endregion

        #region ValueForeground DependencyProperty

        /// <summary>
        /// Read-only, and null until SetFormattedValues first assigns a brush. A change invalidates
        /// measure, arrange and render, so elements bound to it repaint with the new color.
        /// </summary>
        private static readonly DependencyPropertyKey ValueForegroundPropertyKey =
            DependencyProperty.RegisterReadOnly("ValueForeground", typeof(Brush), typeof(LegendItem),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsMeasure |
                    FrameworkPropertyMetadataOptions.AffectsArrange |
                    FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// This DependencyProperty specifies the foreground of the value stored in this legend.
        /// </summary>
        public static readonly DependencyProperty ValueForegroundProperty = ValueForegroundPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets the foreground of the value stored in this legend.
        /// </summary>
        public Brush ValueForeground
        {
            get { return (Brush)GetValue(ValueForegroundProperty); }
        }
        #endregion
    }
}
