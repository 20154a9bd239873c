/*
 * Holds the brushes and typeface a WPF route renderer draws with, plus main font settings that
 * default to Arial, normal style, demi-bold weight and size 12.
 */
using System.Windows;
using System.Windows.Media;

namespace ZalbeNex.Data.Drawing.WpfDrawing
{
    public class WpfRouteRendererResources
    {
        /// <summary>
        /// These brush and typeface properties have no initial value and stay null until a caller
        /// assigns them.
        /// </summary>
        public Brush CurveBrush { get; set; }
        public Brush CurveInnerBrush { get; set; }
        public Brush ArrowBrush { get; set; }
        public Brush ArrowInnerBrush { get; set; }
        public Typeface Font { get; set; }
        public Brush FontWhiteBrush { get; set; }
        public Brush FontBlackBrush { get; set; }
        public Brush RectangleBrush { get; set; }
        public Brush RectangleInnerBrush { get; set; }
        public Brush StopInnerBrush { get; set; }
        public Brush StopBrush { get; set; }
        public Brush StopFontBrush { get; set; }
        public Brush BreakInnerBrush { get; set; }

        /// <summary>
        /// The four main font settings are public fields with initial values, not auto-properties.
        /// </summary>
        public FontFamily MainFontFamily = new FontFamily("Arial");
        public FontStyle MainFontStyle = FontStyles.Normal;
        public FontWeight MainFontWeight = FontWeights.DemiBold;
        public int MainFontSize = 12;
    }
}
