/*
 * A templated control that marks a selected date range on the scroller's canvas. Two image parts
 * act as handles that set the start and end dates, and dragging the control's body moves the whole
 * range while keeping its length. Each date change goes through a property-changed callback. The
 * callback clamps the date to the chart's range and turns it into Canvas.Left (from the start
 * date) and Width (from the end date) using the Scroller's coordinate conversion. Scroller must be
 * set before the template is applied, because OnApplyTemplate binds to Scroller.Chart and the
 * callbacks dereference Scroller.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace AlvaTro.Windows.Stock.Primitives
{
    /// <summary>
    /// Shows a thumb in StockChart
    /// </summary>
    [TemplatePart(Name = "PART_EndThumb", Type = typeof(Image))]
    [TemplatePart(Name = "PART_StartThumb", Type = typeof(Image))]
    public class Thumb : Control
    {
        /// <summary>
        /// Handle parts from the template. They stay null until OnApplyTemplate runs, and
        /// ArrangeStartDate and ArrangeEndDate do nothing while _startThumb is null.
        /// </summary>
        private Image _startThumb;
        private Image _endThumb;

        /// <summary>
        /// The IsTimeIntervalChanged dependency property
        /// </summary>
        public static readonly DependencyProperty IsTimeIntervalChangedProperty = DependencyProperty.Register("IsTimeIntervalChanged", typeof(bool), typeof(Thumb), new UIPropertyMetadata(false));

        static Thumb()
        {
            // Makes the default style lookup use Thumb's own key, so the theme style supplies the
            // template with both PART_ images.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Thumb), new FrameworkPropertyMetadata(typeof(Thumb)));
        }

        /// <summary>
        /// Scroller
        /// </summary>
        [Browsable(false)]
        public Scroller Scroller { get; internal set; }

        /// <summary>
        /// Performs custom tasks when visual tree construction is finished
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            SetParts();
            SetTimeIntervalBinding();
        }

        /// <summary>
        /// Binds IsTimeIntervalChanged to the chart's IsCurrentTimeIntervalChanged. The source
        /// object is read once here, so only the Chart present when the template applies is
        /// followed.
        /// </summary>
        private void SetTimeIntervalBinding()
        {
            Binding timeIntervalBinding = new Binding();
            timeIntervalBinding.Source = Scroller.Chart;
            timeIntervalBinding.Path = new PropertyPath("IsCurrentTimeIntervalChanged");
            SetBinding(IsTimeIntervalChangedProperty, timeIntervalBinding);
        }

        /// <summary>
        /// Gets or sets if current time interval is changed
        /// </summary>
        public bool IsTimeIntervalChanged
        {
            get { return (bool)GetValue(IsTimeIntervalChangedProperty); }
            set { SetValue(IsTimeIntervalChangedProperty, value); }
        }

        private void SetParts()
        {
            // The template must supply both parts as Image elements, because the events are
            // subscribed right after lookup with no null check.
            _startThumb = (Image)Template.FindName("PART_StartThumb", this);
            _startThumb.MouseDown += new MouseButtonEventHandler(StartThumbMouseDown);
            _startThumb.MouseMove += new MouseEventHandler(StartThumbMouseMove);
            _startThumb.MouseUp += new MouseButtonEventHandler(StartThumbMouseUp);

            _endThumb = (Image)Template.FindName("PART_EndThumb", this);
            _endThumb.MouseDown += new MouseButtonEventHandler(EndThumbMouseDown);
            _endThumb.MouseMove += new MouseEventHandler(EndThumbMouseMove);
            _endThumb.MouseUp += new MouseButtonEventHandler(EndThumbMouseUp);
        }

        private void EndThumbMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Capture keeps MouseMove coming to the handle after the pointer leaves it. Marking
            // the event handled keeps the control's OnMouseDown from also starting a whole-range
            // drag.
            _endThumb.CaptureMouse();
            e.Handled = true;
        }

        private void EndThumbMouseMove(object sender, MouseEventArgs e)
        {
            // Acts only between this handle's MouseDown and MouseUp, while it holds the capture.
            if (_endThumb.IsMouseCaptured)
            {
                Scroller.StockChart.IsOneTimeBoundChanged = true;
                // The pointer X is taken relative to the parent Canvas, so the control must sit
                // directly in a Canvas. The Scroller then converts that X to a date.
                DateTime value = Scroller.GetValueByCoordinate(e.GetPosition((Canvas)Parent).X);
                // Keeps the end at least one second after the start. With a start of 10:00:00, a
                // pointer at 10:00:00.5 is ignored and the end date is left unchanged.
                if (value - SelectedStartDate >= TimeSpan.FromSeconds(1))
                {
                    SelectedEndDate = value;
                }
                Scroller.StockChart.IsOneTimeBoundChanged = false;
                e.Handled = true;
            }
        }

        private void EndThumbMouseUp(object sender, MouseButtonEventArgs e)
        {
            _endThumb.ReleaseMouseCapture();
            e.Handled = true;
        }

        /// <summary>
        /// Invoked when an unhandled MouseDoubleClick routed event reaches this class in its route.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            // A double click resets the selection to the chart's full date range.
            SelectedStartDate = Scroller.Chart.StartDate;
            SelectedEndDate = Scroller.Chart.EndDate;
        }

        private void StartThumbMouseDown(object sender, MouseButtonEventArgs e)
        {
            _startThumb.CaptureMouse();
            e.Handled = true;
        }

        private void StartThumbMouseMove(object sender, MouseEventArgs e)
        {
            if (_startThumb.IsMouseCaptured)
            {
                Scroller.StockChart.IsOneTimeBoundChanged = true;
                DateTime value = Scroller.GetValueByCoordinate(e.GetPosition((Canvas)Parent).X);
                // The mirror of the end-handle rule: the start must stay at least one second
                // before the end.
                if (SelectedEndDate - value >= TimeSpan.FromSeconds(1))
                {
                    SelectedStartDate = value;
                }
                Scroller.StockChart.IsOneTimeBoundChanged = false;
                e.Handled = true;
            }
        }

        private void StartThumbMouseUp(object sender, MouseButtonEventArgs e)
        {
            _startThumb.ReleaseMouseCapture();
            e.Handled = true;
        }

        /// <summary>
        /// Canvas X of the pointer when the body drag started or last moved the range. Each move's
        /// offset is measured from it.
        /// </summary>
        private double _prevPosition;

        /// <summary>
        /// Invoked when an unhandled MouseDown routed event reaches this class in its route.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // Records where the drag starts and captures the whole control so OnMouseMove keeps
            // firing until mouse up.
            _prevPosition = e.GetPosition((Canvas)Parent).X;
            CaptureMouse();
        }

        /// <summary>
        /// Invoked when an unhandled MouseUp routed event reaches this class in its route.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e) 
        {
            base.OnMouseUp(e);
            ReleaseMouseCapture();
        }


        /// <summary>
        /// Invoked when an unhandled MouseMove routed event reaches this class in its route.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsMouseCaptured)
            {
                // Cleared at the start of each drag move and set back to true only if the range
                // actually shifts.
                Scroller.StockChart.IsTimeIntervalChanged = false;
                double currentPosition = e.GetPosition((Canvas)Parent).X;

                // The start handle's center sits on the start date's coordinate, at Left plus half
                // the handle width, and is shifted by the pointer delta. With Left 100, handle
                // width 10, previous X 200 and current X 215, the date is read at 120.
                DateTime currentSelectedStartDate = Scroller.GetValueByCoordinate((double)GetValue(Canvas.LeftProperty) + _startThumb.Width / 2 + (currentPosition - _prevPosition));
                if (currentSelectedStartDate != SelectedStartDate)
                {
                    // The range length is held fixed during a body drag, so the end moves by the
                    // same amount as the start.
                    TimeSpan timeInterval = SelectedEndDate - SelectedStartDate;
                    DateTime currentSelectedEndDate = currentSelectedStartDate.Add(timeInterval);

                    if (currentSelectedStartDate < Scroller.Chart.StartDate)
                    {
                        // At the chart's start edge the range is pinned to the chart start, and
                        // its length is kept.
                        SelectedStartDate = Scroller.Chart.StartDate;
                        SelectedEndDate = SelectedStartDate.Add(timeInterval);
                    }
                    else if (currentSelectedEndDate > Scroller.Chart.EndDate)
                    {
                        // At the chart's end edge the range is pinned to the chart end and the
                        // start is pulled back by the same length.
                        SelectedEndDate = Scroller.Chart.EndDate;
                        SelectedStartDate = SelectedEndDate.Subtract(timeInterval);
                    }
                    else if (currentSelectedStartDate > SelectedStartDate)
                    {
                        // Moving right, the end is set first so that ArrangeStartDate never sees
                        // the new start beyond the old end and collapses it. Moving left, the
                        // start is set first for the same reason in ArrangeEndDate.
                        SelectedEndDate = currentSelectedEndDate;
                        SelectedStartDate = currentSelectedStartDate;
                    }
                    else
                    {
                        SelectedStartDate = currentSelectedStartDate;
                        SelectedEndDate = currentSelectedEndDate;
                    }
                    Scroller.StockChart.IsTimeIntervalChanged = true;
                    // The reference X advances only when the date changed, so small moves that map
                    // to the same date add up.
                    _prevPosition = currentPosition;
                }

            }
        }
 
        /// <summary>
        /// The SelectedStartDate dependency property
        /// </summary>
        public static readonly DependencyProperty SelectedStartDateProperty = DependencyProperty.Register("SelectedStartDate", typeof(DateTime), typeof(Thumb), new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(SelectedStartDateProperty_Changed)));

        /// <summary>
        /// Gets or sets SelectedStartDate
        /// </summary>
        [Category("Data")]
        public DateTime SelectedStartDate
        {
            get
            {
                return (DateTime)GetValue(SelectedStartDateProperty);
            }
            set
            {
                SetValue(SelectedStartDateProperty, value);
            }
        }
        /// <summary>
        /// Places the control so the start handle's center lands on the date's coordinate, then
        /// recomputes Width through ArrangeEndDate, since Width is measured from Left. Out-of-range
        /// dates are fixed by writing SelectedStartDate again, which re-enters through the
        /// callback.
        /// </summary>
        private void ArrangeStartDate(DateTime value)
        {
            if (_startThumb != null)
            {
                if (value >= Scroller.Chart.StartDate)
                {
                    if (value <= SelectedEndDate)
                    {
                        double canvasLeft = Scroller.GetCoordinateByValue(value) - _startThumb.Width / 2;
                        // Left is left unchanged when the conversion yields an infinite
                        // coordinate.
                        if (!double.IsInfinity(canvasLeft))
                        {
                            SetValue(Canvas.LeftProperty, canvasLeft);
                        }

                        ArrangeEndDate(SelectedEndDate);
                    }
                    else
                    {
                        // When the start is past the end: if the end is even before the chart
                        // start, the end is reset to the chart end and the start is placed again.
                        // Otherwise the start collapses onto the end. For a chart of 1–31 Jan with
                        // an end of 5 Jan, a start of 10 Jan becomes 5 Jan.
                        if (SelectedEndDate < Scroller.Chart.StartDate)
                        {
                            SelectedEndDate = Scroller.Chart.EndDate;
                            ArrangeStartDate(SelectedStartDate);
                        }
                        else
                        {
                            SelectedStartDate = SelectedEndDate;
                        }
                    }
                }
                else
                {
                    // A start before the chart range is clamped to the chart start, and this
                    // assignment re-runs the callback.
                    SelectedStartDate = Scroller.Chart.StartDate;
                }
            }
        }

        private static void SelectedStartDateProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Thumb thumb = d as Thumb;
            if (thumb != null)
            {
                // StockChart.IsOneTimeBoundChanged is held true while the arrangement runs,
                // including any corrections it writes back.
                thumb.Scroller.StockChart.IsOneTimeBoundChanged = true;
                thumb.ArrangeStartDate((DateTime)e.NewValue);
                thumb.Scroller.StockChart.IsOneTimeBoundChanged = false;
            }
        }

        /// <summary>
        /// The SelectedEndDate dependency property
        /// </summary>
        public static readonly DependencyProperty SelectedEndDateProperty = DependencyProperty.Register("SelectedEndDate", typeof(DateTime), typeof(Thumb), new FrameworkPropertyMetadata(DateTime.MaxValue, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(SelectedEndDateProperty_Changed)));

        /// <summary>
        /// Gets or sets SelectedEndDate
        /// </summary>
        [Category("Data")]
        public DateTime SelectedEndDate
        {
            get
            {
                return (DateTime)GetValue(SelectedEndDateProperty);
            }
            set
            {
                SetValue(SelectedEndDateProperty, value);
            }
        }
        /// <summary>
        /// Sets Width to the end coordinate minus Left plus half the handle width, so the control
        /// spans from half a handle before the start to half a handle after the end. With a start
        /// at 100, an end at 300 and a handle width of 10, Left is 95 and Width is 210.
        /// </summary>
        private void ArrangeEndDate(DateTime value)
        {
            if (_startThumb != null)
            {
                if (value <= Scroller.Chart.EndDate)
                {
                    if (value >= SelectedStartDate)
                    {
                        // Only a positive width is applied, so a transient ordering of start and
                        // end never sets a zero or negative Width.
                        if ((Scroller.GetCoordinateByValue(value) - (double)GetValue(Canvas.LeftProperty) + _startThumb.Width / 2) > 0)
                        {
                            Width = Scroller.GetCoordinateByValue(value) - (double)GetValue(Canvas.LeftProperty) + _startThumb.Width / 2;
                        }
                    }
                    else
                    {
                        // When the end is before the start: if the start lies past the chart end,
                        // it resets to the chart start. Otherwise the end collapses onto the
                        // start.
                        if (SelectedStartDate > Scroller.Chart.EndDate)
                        {
                            SelectedStartDate = Scroller.Chart.StartDate;
                        }
                        else
                        {
                            SelectedEndDate = SelectedStartDate;
                        }
                    }
                }
                else
                {
                    // An end after the chart range is clamped to the chart end, which re-runs the
                    // callback.
                    SelectedEndDate = Scroller.Chart.EndDate;
                }   
            }
        }

        private static void SelectedEndDateProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Thumb thumb = d as Thumb;
            if (thumb != null)
            {
                thumb.Scroller.StockChart.IsOneTimeBoundChanged = true;
                thumb.ArrangeEndDate((DateTime)e.NewValue);
                thumb.Scroller.StockChart.IsOneTimeBoundChanged = false;
            }
        }

        /// <summary>
        /// Arranges the thumbs on canvas
        /// </summary>
        public void ArrangeDates()
        {
            // The property defaults MinValue and MaxValue mean a date was never set, so those
            // dates are not placed.
            if (SelectedStartDate > DateTime.MinValue)
            {
                ArrangeStartDate(SelectedStartDate);
            }
            if (SelectedEndDate < DateTime.MaxValue)
            {
                ArrangeEndDate(SelectedEndDate);
            }
        }

        /// <summary>
        /// The ThumbsVisibility dependency property
        /// </summary>
        public static readonly DependencyProperty ThumbsVisibilityProperty = DependencyProperty.Register("ThumbsVisibility", typeof(Visibility), typeof(Thumb), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets ThumbsVisibility
        /// </summary>
        public Visibility ThumbsVisibility
        {
            get
            {
                return (Visibility)GetValue(ThumbsVisibilityProperty);
            }
            set
            {
                SetValue(ThumbsVisibilityProperty, value);
            }
        }
    }
}
