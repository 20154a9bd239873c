/*
 * Provides a date-range selector made of three template parts: a background chart, a foreground
 * chart clipped to the selected window, and a thumb that spans SelectedStartDate to
 * SelectedEndDate. When the template is applied, the parts are looked up and given the owning
 * StockChart. Both charts then get two-way date bindings to the stock chart's main data set, and
 * the thumb gets two-way bindings to the two selection dates. A click on the background chart
 * moves the window to the clicked date, and each arrange pass resizes the thumb and re-clips the
 * foreground chart. StockChart must be assigned before the template is applied, because part setup
 * and bindings happen only then.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using AlvaTro.Windows.Stock.Data;
using System.Windows.Data;
using System.Windows.Shapes;

namespace AlvaTro.Windows.Stock.Primitives
{
    /// <summary>
    /// Represents a scroller.
    /// </summary>
    [DefaultProperty("DataField")]
    [TemplatePart(Name = "PART_ScrollerChart", Type = typeof(Chart))]
    [TemplatePart(Name = "PART_ScrollerBGChart", Type = typeof(Chart))]
    [TemplatePart(Name = "PART_Thumb", Type = typeof(Thumb))]
    public class Scroller : Control
    {
        #region Dependency properties

        /// <summary>
        /// Each field is registered in the static constructor and backs the CLR property of the
        /// same name further down.
        /// </summary>
        public static readonly DependencyProperty SelectedStartDateProperty;
        public static readonly DependencyProperty SelectedEndDateProperty;
        public static readonly DependencyProperty ConnectOverGapsProperty;
        public static readonly DependencyProperty DataFieldProperty;
        public static readonly DependencyProperty ChartBackgroundProperty;
        public static readonly DependencyProperty SelectedChartBackgroundProperty;
        public static readonly DependencyProperty GraphBrushProperty;
        public static readonly DependencyProperty GraphLineThicknessProperty;
        public static readonly DependencyProperty GraphFillProperty;
        public static readonly DependencyProperty SelectedGraphBrushProperty;
        public static readonly DependencyProperty IsFilledProperty;
        public static readonly DependencyProperty SelectedGraphFillProperty;
        public static readonly DependencyProperty ThumbBorderBrushProperty;
        public static readonly DependencyProperty GraphTypeProperty;
        public static readonly DependencyProperty IsGridEnabledProperty;
        public static readonly DependencyProperty GridStrokeProperty;
        public static readonly DependencyProperty GridDashStyleProperty;
        public static readonly DependencyProperty ValuesEnabledProperty;
        public static readonly DependencyProperty AutoSkipValuesProperty;

        static Scroller()
        {
            // Most properties use these flags, so any change re-runs measure, arrange and render.
            // Because ArrangeOverride moves the thumb and re-clips the chart, a change to either
            // selection date through these flags is what makes both follow the new window.
            FrameworkPropertyMetadataOptions layoutOptions = FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender;

            // A default of MinValue here and MaxValue for the end date means everything is
            // selected until something narrows the window. ResetTimeValues restores the same two
            // values.
            SelectedStartDateProperty = DependencyProperty.Register("SelectedStartDate", typeof(DateTime), typeof(Scroller),
                new FrameworkPropertyMetadata(DateTime.MinValue, layoutOptions));
            SelectedEndDateProperty = DependencyProperty.Register("SelectedEndDate", typeof(DateTime), typeof(Scroller),
                new FrameworkPropertyMetadata(DateTime.MaxValue, layoutOptions));
            ConnectOverGapsProperty = DependencyProperty.Register("ConnectOverGaps", typeof(bool), typeof(Scroller),
                new FrameworkPropertyMetadata(true, layoutOptions));
            DataFieldProperty = DependencyProperty.Register("DataField", typeof(DataItemField), typeof(Scroller),
                new FrameworkPropertyMetadata(DataItemField.Value, layoutOptions));
            ChartBackgroundProperty = DependencyProperty.Register("ChartBackground", typeof(Brush), typeof(Scroller),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 238, 238, 238)), layoutOptions));
            SelectedChartBackgroundProperty = DependencyProperty.Register("SelectedChartBackground", typeof(Brush), typeof(Scroller),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)), layoutOptions));
            GraphBrushProperty = DependencyProperty.Register("GraphBrush", typeof(Brush), typeof(Scroller),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(128, 171, 171, 171)), layoutOptions));
            GraphLineThicknessProperty = DependencyProperty.Register("GraphLineThickness", typeof(double), typeof(Scroller),
                new FrameworkPropertyMetadata(1.0, layoutOptions));
            GraphFillProperty = DependencyProperty.Register("GraphFill", typeof(Brush), typeof(Scroller),
                new FrameworkPropertyMetadata(null, layoutOptions));
            SelectedGraphBrushProperty = DependencyProperty.Register("SelectedGraphBrush", typeof(Brush), typeof(Scroller),
                new FrameworkPropertyMetadata(null, layoutOptions));
            // Unlike most properties here, IsFilled only triggers a new render, not a new measure
            // or arrange pass.
            IsFilledProperty = DependencyProperty.Register("IsFilled", typeof(bool), typeof(Scroller),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
            SelectedGraphFillProperty = DependencyProperty.Register("SelectedGraphFill", typeof(Brush), typeof(Scroller),
                new FrameworkPropertyMetadata(null, layoutOptions));
            ThumbBorderBrushProperty = DependencyProperty.Register("ThumbBorderBrush", typeof(Brush), typeof(Scroller),
                new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 171, 171, 171)), layoutOptions));
            // Values pass through CoerceGraphType, so the stored type is Step or Line.
            GraphTypeProperty = DependencyProperty.Register("GraphType", typeof(GraphType), typeof(Scroller),
                new FrameworkPropertyMetadata(GraphType.Line, layoutOptions, null, new CoerceValueCallback(CoerceGraphType)));
            IsGridEnabledProperty = DependencyProperty.Register("IsGridEnabled", typeof(bool), typeof(Scroller),
                new FrameworkPropertyMetadata(true, layoutOptions));
            GridStrokeProperty = DependencyProperty.Register("GridStroke", typeof(Brush), typeof(Scroller),
                new FrameworkPropertyMetadata(null, layoutOptions));
            GridDashStyleProperty = DependencyProperty.Register("GridDashStyle", typeof(DashStyle), typeof(Scroller),
                new FrameworkPropertyMetadata(DashStyles.Solid, layoutOptions));
            ValuesEnabledProperty = DependencyProperty.Register("ValuesEnabled", typeof(bool), typeof(Scroller),
                new FrameworkPropertyMetadata(true, layoutOptions));
            // Registered with no metadata options, so a change to AutoSkipValues starts no layout
            // or render pass from this control.
            AutoSkipValuesProperty = DependencyProperty.Register("AutoSkipValues", typeof(bool), typeof(Scroller),
                new FrameworkPropertyMetadata(true));

            // Points the default style lookup at this type, so the theme style keyed by Scroller
            // supplies the template and its named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Scroller), new FrameworkPropertyMetadata(typeof(Scroller)));
        }

        #endregion

        #region Poperties and fields
        /// <summary>
        /// Set only by code in this assembly. It is read when the template is applied, where it is
        /// passed to both charts and used for the date bindings, and in every arrange pass, which
        /// does nothing while it or its MainDataSet is null.
        /// </summary>
        private StockChart _stockChart;
        [Browsable(false)]
        public StockChart StockChart
        {
            get
            {
                return _stockChart;
            }
            internal set
            {
                _stockChart = value;
            }
        }

        /// <summary>
        /// Binds StartDate and EndDate of both charts two-way to the stock chart's MainDataSet, so
        /// the two charts plot the same span and a date change on either chart flows back to the
        /// data set. It does nothing unless the stock chart and both charts exist, so it has to run
        /// after SetParts has found the charts.
        /// </summary>
        private void SetChartDateBindings()
        {
            if (_stockChart != null && BGChart != null && Chart != null)
            {
                Binding binding = new Binding();
                binding.Source = _stockChart;
                binding.Mode = BindingMode.TwoWay;
                binding.Path = new PropertyPath("MainDataSet.StartDate");
                BGChart.SetBinding(Chart.StartDateProperty, binding);
                Chart.SetBinding(Chart.StartDateProperty, binding);

                Binding binding1 = new Binding();
                binding1.Source = _stockChart;
                binding1.Mode = BindingMode.TwoWay;
                binding1.Path = new PropertyPath("MainDataSet.EndDate");
                BGChart.SetBinding(Chart.EndDateProperty, binding1);
                Chart.SetBinding(Chart.EndDateProperty, binding1);
            }
        }

        /// <summary>
        /// Found in the template under PART_ScrollerBGChart. Clicking it moves the selected window.
        /// </summary>
        [Browsable(false)]
        public Chart BGChart { get; private set; }

        /// <summary>
        /// Found in the template under PART_ScrollerChart. It is clipped to the selected window,
        /// and its date axis does every date and x-coordinate conversion this control offers.
        /// </summary>
        [Browsable(false)]
        public Chart Chart { get; private set; }

        [Browsable(false)]
        public Thumb Thumb { get; set; }

        /// <summary>
        /// Runs whenever a template is applied, so the parts and bindings are set up again for each
        /// new template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            SetParts();
        }

        /// <summary>
        /// Gets or sets Selected Start Value.
        /// </summary>
        [Category("Data")]
        public DateTime SelectedStartDate
        {
            get
            {
                return (DateTime)GetValue(Scroller.SelectedStartDateProperty);
            }

            set
            {
                SetValue(Scroller.SelectedStartDateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets Selected End Value.
        /// </summary>
        [Category("Data")]
        public DateTime SelectedEndDate
        {
            get
            {
                return (DateTime)GetValue(Scroller.SelectedEndDateProperty);
            }

            set
            {
                SetValue(Scroller.SelectedEndDateProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// A part missing from the template makes FindName return null and is skipped. A part of a
        /// different type makes the cast throw an InvalidCastException.
        /// </summary>
        private void SetParts()
        {
            BGChart = (Chart)Template.FindName("PART_ScrollerBGChart", this);
            if (BGChart != null)
            {
                BGChart.StockChart = StockChart;
                BGChart.MouseDown += BGChart_MouseDown;
            }

            Chart = (Chart)Template.FindName("PART_ScrollerChart", this);
            if (Chart != null)
            {
                Chart.StockChart = StockChart;
                Chart.IsScrollerChart = true;
            }

            // Called only after both charts are assigned, because the binding step needs them
            // both.
            SetChartDateBindings();

            Thumb = (Thumb)Template.FindName("PART_Thumb", this);
            if (Thumb != null)
            {
                // Gives the thumb a reference back to this control.
                Thumb.Scroller = this;

                // With two-way bindings on both dates, a change made through the thumb updates
                // SelectedStartDate and SelectedEndDate here, and a change made here reaches the
                // thumb.
                Binding binding0 = new Binding();
                binding0.Mode = BindingMode.TwoWay;
                binding0.Source = this;
                binding0.Path = new PropertyPath(Scroller.SelectedEndDateProperty);
                Thumb.SetBinding(Primitives.Thumb.SelectedEndDateProperty, binding0);

                Binding binding = new Binding();
                binding.Mode = BindingMode.TwoWay;
                binding.Source = this;
                binding.Path = new PropertyPath(Scroller.SelectedStartDateProperty);
                Thumb.SetBinding(Primitives.Thumb.SelectedStartDateProperty, binding);
            }
        }

        /// <summary>
        /// Chooses the order of the two writes so the start never passes the end partway through.
        /// Example: the window is 10 to 20 and the new window is 30 to 40. Start 30 is later than
        /// end 20, so the end is set first, giving 10 to 40 and then 30 to 40. Moving back from 30
        /// to 40 to 10 to 20 sets the start first, giving 10 to 40 and then 10 to 20.
        /// </summary>
        private void SetSelectedDates(DateTime startDate, DateTime endDate)
        {
            if (startDate > SelectedEndDate)
            {
                SelectedEndDate = endDate;
                SelectedStartDate = startDate;
            }
            else
            {
                SelectedStartDate = startDate;
                SelectedEndDate = endDate;
            }
        }

        /// <summary>
        /// Centres the window on the clicked date and keeps its length. If centring would run past
        /// either edge of the data, the window is pinned to that edge instead. Example: data spans
        /// days 0 to 100 and the window is 20 days long. A click at day 50 gives 40 to 60, a click
        /// at day 5 gives 0 to 20, and a click at day 95 gives 80 to 100. A window longer than the
        /// data, such as the default full range, is cut to the data's span.
        /// </summary>
        private void BGChart_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The position is taken relative to the background chart's canvas and converted with
            // that chart's own axis, so the date matches what is drawn under the pointer.
            Point point = e.GetPosition(BGChart.ChartCanvas);
            DateTime value = BGChart.DateTimeAxis.GetValueByCoordinate(point.X);
            // With the default selection of MinValue to MaxValue, this length is far larger than
            // the data, which is why it is capped to the data span below.
            TimeSpan length = SelectedEndDate - SelectedStartDate;
            if (length > BGChart.EndDate - BGChart.StartDate)
            {
                length = BGChart.EndDate - BGChart.StartDate;
            }

            // Each half is length.Ticks / 2 with integer division, so a window with an odd tick
            // count comes out one tick shorter.
            if (value.AddTicks(length.Ticks / 2) <= BGChart.EndDate && value.AddTicks(-length.Ticks / 2) >= BGChart.StartDate)
            {
                SetSelectedDates(value.AddTicks(-length.Ticks / 2), value.AddTicks(length.Ticks / 2));
            }
            else if (value.AddTicks(length.Ticks / 2) <= BGChart.EndDate)
            {
                // The right half fits but the left would fall before the data's start, so the
                // window is pinned to the start with its full length.
                SetSelectedDates(BGChart.StartDate, BGChart.StartDate + length);
            }
            else
            {
                // The right half would run past the data's end, so the window is pinned to the end
                // and reaches back by the full length.
                SetSelectedDates(BGChart.EndDate - length, BGChart.EndDate);
            }
        }

        #region Sizing

        /// <summary>
        /// With this method we have set the size of the scroller.
        /// </summary>
        /// <param name="arrangeBounds">Size to arrange in layout pass.</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            base.ArrangeOverride(arrangeBounds);
            // Until a stock chart with a main data set is present, there is nothing to position
            // the thumb against, so only the base arrange runs.
            if (StockChart != null && StockChart.MainDataSet != null)
            {
                // The thumb is placed at the top and given the control's full height. ArrangeDates
                // runs before the chart clip is rebuilt.
                Thumb.SetValue(Canvas.TopProperty, 0.0);
                Thumb.Height = ActualHeight;
                Thumb.ArrangeDates();

                SetChartClip();
            }
            // The control always takes the whole size it was offered.
            return arrangeBounds;
        }

        #endregion

        #region Chart

        /// <summary>
        /// Keeps only the strip of the foreground chart between the two selected dates visible,
        /// over the plot area's full inner height. Example: the start date maps to x = 40, the end
        /// date maps to x = 160, and the inner height is 80. The clip is then the rectangle from
        /// (40, 0) to (160, 80). A Rect built from two points spans them in either order.
        /// </summary>
        private void SetChartClip()
        {
            Rect rect = new Rect(
                new Point(Chart.DateTimeAxis.GetCoordinateByValue(SelectedStartDate, false), 0),
                new Point(Chart.DateTimeAxis.GetCoordinateByValue(SelectedEndDate, false), Chart.PlotAreaInnerSize.Height)
                );

            RectangleGeometry rectangleGeometry = new RectangleGeometry(rect);
            Chart.Clip = rectangleGeometry;
        }

        /// <summary>
        /// Maps a date to an x position with the foreground chart's axis, using the same call that
        /// SetChartClip uses, so results match the clip edges.
        /// </summary>
        public double GetCoordinateByValue(DateTime date)
        {
            return Chart.DateTimeAxis.GetCoordinateByValue(date, false);
        }

        /// <summary>
        /// The inverse of GetCoordinateByValue, using the same axis.
        /// </summary>
        public DateTime GetValueByCoordinate(double coordinate)
        {
            return Chart.DateTimeAxis.GetValueByCoordinate(coordinate);
        }

        #endregion

        #region Data

        /// <summary>
        /// Gets or sets a value if points whould be connected variable missing data value (gaps).
        /// </summary>
        [Category("Behavior")]
        public bool ConnectOverGaps
        {
            get
            {
                return (bool)GetValue(Scroller.ConnectOverGapsProperty);
            }

            set
            {
                SetValue(Scroller.ConnectOverGapsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the data field which should be shown in the chart.
        /// </summary>
        public DataItemField DataField
        {
            get
            {
                return (DataItemField)GetValue(Scroller.DataFieldProperty);
            }

            set
            {
                SetValue(Scroller.DataFieldProperty, value);
            }
        }
        #endregion

        #region Drawing

        /// <summary>
        /// Gets or sets the graph background brush if graph is filled.
        /// </summary>
        public Brush ChartBackground
        {
            get
            {
                return (Brush)GetValue(Scroller.ChartBackgroundProperty);
            }

            set
            {
                SetValue(Scroller.ChartBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected chart background brush if graph is filled.
        /// </summary>
        public Brush SelectedChartBackground
        {
            get
            {
                return (Brush)GetValue(Scroller.SelectedChartBackgroundProperty);
            }

            set
            {
                SetValue(Scroller.SelectedChartBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Builds a four-stop gradient that runs top to bottom, because StartPoint is (0, 0) and
        /// EndPoint is (0, 1). A new brush is created on each call.
        /// </summary>
        private System.Windows.Media.Brush GetBrush()
        {
            LinearGradientBrush legendBGBrush = new LinearGradientBrush();
            legendBGBrush.StartPoint = new Point(0, 0);
            legendBGBrush.EndPoint = new Point(0, 1);

            ColorConverter cc = new ColorConverter();
            Color c1 = (Color)cc.ConvertFrom("#FFDEECFF");
            Color c2 = (Color)cc.ConvertFrom("#FFFFFBFF");
            Color c3 = (Color)cc.ConvertFrom("#FFA4C1EA");
            Color c4 = (Color)cc.ConvertFrom("#FF709ED9");

            legendBGBrush.GradientStops.Add(new GradientStop(c1, 0.56));
            legendBGBrush.GradientStops.Add(new GradientStop(c2, 0.0));
            legendBGBrush.GradientStops.Add(new GradientStop(c3, 0.961));
            legendBGBrush.GradientStops.Add(new GradientStop(c4, 1));

            return legendBGBrush;
        }

        /// <summary>
        /// Gets or sets the default background brush of non-selected area.
        /// </summary>
        public Brush GraphBrush
        {
            get
            {
                return (Brush)GetValue(Scroller.GraphBrushProperty);
            }

            set
            {
                SetValue(Scroller.GraphBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the graph line thickness.
        /// </summary>
        public double GraphLineThickness
        {
            get 
            {
                return (double)GetValue(GraphLineThicknessProperty);
            }
            set
            {
                SetValue(GraphLineThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the graph fill if graph is filled.
        /// </summary>
        public Brush GraphFill
        {
            get
            {
                return (Brush)GetValue(Scroller.GraphFillProperty);
            }

            set
            {
                SetValue(Scroller.GraphFillProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets the background brush of selected area.
        /// </summary>
        public Brush SelectedGraphBrush
        {
            get
            {
                return (Brush)GetValue(Scroller.SelectedGraphBrushProperty);
            }

            set
            {
                SetValue(Scroller.SelectedGraphBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value if chart graph should have filled area under graph.
        /// </summary>
        public bool IsFilled
        {
            get
            {
                return (bool)GetValue(Scroller.IsFilledProperty);
            }

            set
            {
                SetValue(Scroller.IsFilledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the graph selected fill if graph is filled.
        /// </summary>
        public Brush SelectedGraphFill
        {
            get
            {
                return (Brush)GetValue(Scroller.SelectedGraphFillProperty);
            }

            set
            {
                SetValue(Scroller.SelectedGraphFillProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the the Thumb border brush of scroller.
        /// </summary>
        public Brush ThumbBorderBrush
        {
            get
            {
                return (Brush)GetValue(Scroller.ThumbBorderBrushProperty);
            }

            set
            {
                SetValue(Scroller.ThumbBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the the Graph's type of scroller.
        /// </summary>
        public GraphType GraphType
        {
            get
            {
                return (GraphType)GetValue(Scroller.GraphTypeProperty);
            }

            set
            {
                SetValue(Scroller.GraphTypeProperty, value);
            }
        }


        /// <summary>
        /// Keeps Step and turns any other value into Line. For example, setting Step stores Step,
        /// and any other member stores Line.
        /// </summary>
        private static object CoerceGraphType(DependencyObject d, object value)
        {
            GraphType graphType = (GraphType)value;
            switch (graphType)
            {
                case GraphType.Step:
                    break;
                default:
                    graphType = GraphType.Line;
                    break;
            }

            return graphType;
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the grid lines are shown in the plot area.
        /// </summary>
        public bool IsGridEnabled
        {
            get
            {
                return (bool)GetValue(Scroller.IsGridEnabledProperty);
            }

            set
            {
                SetValue(Scroller.IsGridEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the the Grid Stroke of scroller.
        /// </summary>
        public Brush GridStroke
        {
            get
            {
                return (Brush)GetValue(Scroller.GridStrokeProperty);
            }

            set
            {
                SetValue(Scroller.GridStrokeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the the GridDashStyle of scroller.
        /// </summary>
        public DashStyle GridDashStyle
        {
            get
            {
                return (DashStyle)GetValue(Scroller.GridDashStyleProperty);
            }

            set
            {
                SetValue(Scroller.GridDashStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the values are shown.
        /// </summary>
        public bool ValuesEnabled
        {
            get
            {
                return (bool)GetValue(Scroller.ValuesEnabledProperty);
            }

            set
            {
                SetValue(Scroller.ValuesEnabledProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets automatically skip values of gap between.
        /// </summary>
        [Category("Behavior")]
        public bool AutoSkipValues
        {
            get
            {
                return (bool)GetValue(Scroller.AutoSkipValuesProperty);
            }

            set
            {
                SetValue(Scroller.AutoSkipValuesProperty, value);
            }
        }
        #endregion

        #region Extra features

        /// <summary>
        /// Resets the TimeValues of chart.
        /// </summary>
        public void ResetTimeValues()
        {
            // Both writes only widen the window, so writing the end first keeps the start no later
            // than the end at every step. The result equals the registered defaults, so the whole
            // range is selected again.
            SelectedEndDate = DateTime.MaxValue;
            SelectedStartDate = DateTime.MinValue;
        }

        #endregion
    }
}
