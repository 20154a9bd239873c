/*
 * Holds a set of pens, brushes and a font for route drawing, all settable and null until assigned.
 * The class only holds them. It has no logic and never disposes them, so whoever assigns them owns
 * their lifetime.
 */
using System.Drawing;

namespace ZalbeNex.Routes
{
    public class RouteRendererResources
    {

        #region Declarations

        /// <summary>
        /// Ручка для рисования кривой по маршруту
        /// </summary>
        public Pen CurvePen { get; set; }
        public Pen CurvePen2 { get; set; }

        public Pen ArrowPen { get; set; }
        public SolidBrush ArrowBrush { get; set; }

        public Font Font { get; set; }
        public SolidBrush FontWhiteBrush { get; set; }
        public SolidBrush FontBlackBrush { get; set; }

        public Pen RectPen { get; set; }
        public SolidBrush RectBrush { get; set; }
        public SolidBrush StopRectBrush { get; set; }
        public Pen StopRectPen { get; set; }
        public SolidBrush StopRectFontBrush { get; set; }
        public SolidBrush BreakRectBrush { get; set; }

        #endregion

    }
}
