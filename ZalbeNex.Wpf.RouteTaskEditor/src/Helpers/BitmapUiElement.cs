/*
 * Shows a BitmapSource at its pixel size, unscaled. Setting Source makes layout measure the
 * element again and makes it redraw.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers
{
    /// <summary>
    /// Draws a bitmap at its own pixel size, which Bitmap measures, arranges and renders it by.
    /// </summary>
    public class BitmapUiElement : UIElement
    {
        private BitmapSource _source;

        public BitmapSource Source
        {
            get { return _source; }
            set
            {
                _source = value;
                // Both calls are needed: measure picks up a new size, and visual repaints the new
                // pixels even when the size stays the same.
                InvalidateMeasure();
                InvalidateVisual();
            }
        }

        protected override Size MeasureCore(Size availableSize)
        {
            // The size is in pixels, not DIPs: a 200×100 bitmap at 192 DPI still takes 200×100
            // units. Without a source the element takes no room.
            return _source == null ? new Size() : new Size(_source.PixelWidth, _source.PixelHeight);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (_source != null)
            {
                drawingContext.DrawImage(_source, new Rect(0, 0, _source.PixelWidth, _source.PixelHeight));
            }
        }
    }
}
