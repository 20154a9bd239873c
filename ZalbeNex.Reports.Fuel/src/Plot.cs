/*
 * X and Y are untyped; GraphsBuilder casts X to DateTime[] or double[] and Y to double[].
 */
using System.Drawing;

namespace ZalbeNex.Reports.Fuel
{
    public class Plot
    {
        public string Title { get; set; }

        public object X { get; set; }

        public object Y { get; set; }

        public Color Color { get; set; }

        public PlotType PlotType { get; set; }
    }
}
