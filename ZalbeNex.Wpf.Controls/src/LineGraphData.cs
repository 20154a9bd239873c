/*
 * Holds a mutable pair of double coordinates, both zero until set.
 */
namespace ZalbeNex.Wpf.Controls
{
    public class LineGraphData
    {
        public LineGraphData()
        {
        }

        public double XValue { get; set; }
        public double YValue { get; set; }
    }
}
