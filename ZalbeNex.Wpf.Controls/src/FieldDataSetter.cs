using System;
using System.Globalization;
using System.Windows.Media;
using ZalbeNex.Core.Forms;

namespace ZalbeNex.Wpf.Controls
{
    /// <summary>
    /// One graph of a GraphicControl: its place among the control's data sets, its title and colour, and
    /// how its value is taken from each item of the control's DataSource.
    /// </summary>
    public abstract class FieldDataSetter
    {
        /// <summary>
        /// The graph's place among the control's data sets.
        /// </summary>
        public int FieldIndex { get; set; }

        public string Title { get; set; }

        public Color LineColor { get; set; }

        /// <summary>
        /// The graph's value at an item.
        /// </summary>
        public abstract double GetValue(GraphItem item);
    }

    /// <summary>
    /// A graph whose value its caller computes from each item, with the unit shown after the value and
    /// the range of its value axis.
    /// </summary>
    public class CustomDataSetter : FieldDataSetter
    {
        public Func<GraphItem, double> Get { get; set; }

        public Func<string> GetValueSuffix { get; set; }

        public double ChartMax { get; set; }

        public double ChartMin { get; set; }

        /// <summary>
        /// The number of divisions of the graph's value axis.
        /// </summary>
        public int YearDivisor { get; set; }

        public override double GetValue(GraphItem item)
        {
            return Get(item);
        }
    }

    /// <summary>
    /// A graph of the values that the items hold in their field FieldIndex.
    /// </summary>
    public class SensorValueDataSetter : FieldDataSetter
    {
        public override double GetValue(GraphItem item)
        {
            return Convert.ToDouble(item.Values[FieldIndex], CultureInfo.InvariantCulture);
        }
    }
}
