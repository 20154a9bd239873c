// Stand-in for the axis base class and the value axis of the AlvaTro.Windows.Stock chart library (the AlvaTro.Windows.Stock folder holds
// DateTimeAxis). An axis is a Canvas holding its settings; drawing is the renderer's, except the ticks and labels
// that DateTimeAxis itself draws. Compiled into AlvaTro.Windows.Stock.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AlvaTro.Windows.Stock.Primitives
{
    /// <summary>
    /// An axis of a chart: its settings, and the values that a derived axis draws.
    /// </summary>
    public abstract class Axis<T> : Canvas
    {
        /// <summary>
        /// Identifies the ValuesEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty ValuesEnabledProperty = DependencyProperty.Register("ValuesEnabled", typeof(bool), typeof(Axis<T>),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsMeasure));

        protected Axis()
        {
            TickLength = 5;
            ValuesFontSize = double.NaN;
        }

        /// <summary>
        /// The chart this axis belongs to.
        /// </summary>
        public T Chart { get; internal set; }

        /// <summary>
        /// Determines whether the values (labels) are shown.
        /// </summary>
        public bool ValuesEnabled
        {
            get { return (bool)GetValue(ValuesEnabledProperty); }
            set { SetValue(ValuesEnabledProperty, value); }
        }

        /// <summary>
        /// The length of the axis: its rendered width.
        /// </summary>
        public double Length
        {
            get { return ActualWidth; }
        }

        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public double TickLength { get; set; }
        public bool ValuesInside { get; set; }
        public bool SkipFirstValue { get; set; }
        public bool SkipLastValue { get; set; }
        public double ValuesFontSize { get; set; }
        public Brush ValuesForeground { get; set; }
        public Brush ValuesBackground { get; set; }
        public double ValuesRotationAngle { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            RenderValues(drawingContext);
        }

        /// <summary>
        /// Draws the ticks of the values.
        /// </summary>
        protected virtual void RenderValues(DrawingContext drawingContext)
        {
        }
    }

    /// <summary>
    /// The value (Y) axis of a chart: its settings.
    /// </summary>
    public class ValueAxis : Axis<Chart>
    {
        public ValueAxis()
        {
            MaximumValue = double.NaN;
        }

        public string ValuesFormatString { get; set; }
        public string Title { get; set; }
        public string UnitName { get; set; }
        public bool ForceShowFirstValue { get; set; }
        public double MinimumDivisionValue { get; set; }

        /// <summary>
        /// The axis maximum; NaN leaves it to the data.
        /// </summary>
        public double MaximumValue { get; set; }
    }
}
