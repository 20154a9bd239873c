/*
 * Hosts a single BitmapUiElement child inside a FrameworkElement and exposes its image through a
 * bindable Source dependency property. A change to Source is copied to the child by
 * OnSourceChanged, and also triggers a new measure and render pass. Layout is handed entirely to
 * the child. Measuring reports the child's desired size, and arranging gives the child the whole
 * final rectangle from (0,0).
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers
{
    public class Bitmap : FrameworkElement
    {
        public Bitmap()
        {
            // The child has to be added as a visual child at construction, because GetVisualChild
            // and VisualChildrenCount always report it.
            _bitmapUiElement = new BitmapUiElement();
            AddVisualChild(_bitmapUiElement);
        }

        /// <summary>
        /// The default is null, and AffectsMeasure plus AffectsRender make the element lay out and
        /// redraw again whenever a new source is set.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            "Source", typeof(BitmapSource), typeof(Bitmap),
            new FrameworkPropertyMetadata((BitmapImage)null,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
                OnSourceChanged));

        public BitmapSource Source {
            get
            {
                return (BitmapSource) GetValue(SourceProperty);
            } 
            set
            {
                SetValue(SourceProperty, value);
            }

        }

        /// <summary>
        /// This is the only path by which a new image reaches the child, so setting the child's
        /// Source anywhere else would be overwritten on the next change.
        /// </summary>
        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var bitmap = (Bitmap)d;
            var newSource = (BitmapSource)e.NewValue;
            bitmap._bitmapUiElement.Source = newSource;
        }

        #region Overrides of Visual

        /// <summary>
        /// The same child is returned for any index, which matches the count of exactly one.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return _bitmapUiElement;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            _bitmapUiElement.Measure(availableSize);
            return _bitmapUiElement.DesiredSize;
        }

        /// <summary>
        /// The child always fills the whole final size, anchored at the top-left corner.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            _bitmapUiElement.Arrange(new Rect(new Point(0, 0), finalSize));
            return finalSize;
        }

        protected override int VisualChildrenCount { get { return 1; } }

        #endregion Overrides of Visual

        private readonly BitmapUiElement _bitmapUiElement;
    }
}
