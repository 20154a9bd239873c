using System.Windows;
using System.Windows.Media;

namespace WpfDrawing
{
    /// <summary>
    /// Holds brushes and font settings for drawing routes. Brush properties start null until set;
    /// the main font fields start as 12-point demi-bold Arial.
    /// </summary>
    public class WpfRouteRendererResources
    {
        /// <summary>
        ///     Brush of route curves
        /// </summary>
        public Brush CurveBrush { get; set; }

        /// <summary>
        ///     Brush of inner part of route curves
        /// </summary>
        public Brush CurveInnerBrush { get; set; }

        /// <summary>
        ///     Brush of arrows at the end of route curves
        /// </summary>
        public Brush ArrowBrush { get; set; }

        /// <summary>
        ///     Inner brush of arrows at the end of route curves
        /// </summary>
        public Brush ArrowInnerBrush { get; set; }

        /// <summary>
        ///     Font of route elements
        /// </summary>
        public Typeface Font { get; set; }

        /// <summary>
        ///     White font brush
        /// </summary>
        public Brush FontWhiteBrush { get; set; }

        /// <summary>
        ///     Black font brush
        /// </summary>
        public Brush FontBlackBrush { get; set; }

        /// <summary>
        ///     Brush of route rectangles
        /// </summary>
        public Brush RectangleBrush { get; set; }

        /// <summary>
        ///     Inner brush of route rectangles
        /// </summary>
        public Brush RectangleInnerBrush { get; set; }

        /// <summary>
        ///     Brush of intermediate stop coloured rectangles
        /// </summary>
        public Brush StopInnerBrush { get; set; }

        /// <summary>
        ///     Brush of stop rectangles
        /// </summary>
        public Brush StopBrush { get; set; }

        /// <summary>
        ///     Brush of intermediate stop coloured rectangles font
        /// </summary>
        public Brush StopFontBrush { get; set; }

        /// <summary>
        ///     Brush of breaks
        /// </summary>
        public Brush BreakInnerBrush { get; set; }

        /// <summary>
        ///     Main font options
        /// </summary>
        public FontFamily MainFontFamily = new FontFamily("Arial");

        /// <summary>
        /// These public fields, together with MainFontFamily, describe the main font and can be
        /// changed per instance.
        /// </summary>
        public FontStyle MainFontStyle = FontStyles.Normal;
        public FontWeight MainFontWeight = FontWeights.DemiBold;
        /// <summary>
        /// Font size in WPF device-independent units, where 12 units is one eighth of an inch.
        /// </summary>
        public int MainFontSize = 12;
    }
}
