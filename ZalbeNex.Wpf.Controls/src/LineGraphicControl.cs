using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Wpf.Controls
{
    /// <summary>
    /// A line graph of one data serie (a channel's values) on a GraphicControl: a period of route points
    /// added at a time, or a message when there is nothing to show.
    /// </summary>
    public class LineGraphicControl
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The chart the graph is drawn on.
        /// </summary>
        public readonly GraphicControl gc;

        private readonly bool _showLegend;
        private int _periods;

        /// <param name="graphicControl">The chart the graph is drawn on.</param>
        /// <param name="showLegend">Whether the graph's legend shows its value.</param>
        public LineGraphicControl(GraphicControl graphicControl, bool showLegend)
        {
            gc = graphicControl;
            _showLegend = showLegend;
        }

        /// <summary>
        /// The serie the periods' points are drawn of.
        /// </summary>
        public DataSerie Serie { get; set; }

        /// <summary>
        /// Removes the graphs.
        /// </summary>
        public void Clear()
        {
            gc.Clear();
            _periods = 0;
        }

        /// <summary>
        /// An empty chart titled with a message, for a period of no data.
        /// </summary>
        public void BuildUnknowGraphic(string message)
        {
            gc.AddChart(0, new List<GraphicControl.DItem>(), "unknown", Brushes.Gray, message);
        }

        /// <summary>
        /// The background of the charts.
        /// </summary>
        public void SetFillColor(System.Drawing.Color color)
        {
            gc.Background = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        /// <summary>
        /// Adds the serie's values at the points as a graph of its own.
        /// </summary>
        public void AddPeriod(List<RoutePoint> points)
        {
            if (Serie == null)
            {
                throw new InvalidOperationException("No serie to draw");
            }
            var channel = (int)Serie.ChannelParams.Channel;
            var items = points.Select(point => new GraphicControl.DItem { Date = point.DateTime, Value = point.Ain[channel] }).ToList();
            gc.AddChart(_periods, items, Serie.Name + "_" + _periods, Brushes.Blue, Serie.Name);
            var graph = gc.StockChart.Charts.Last().Graphs.Last();
            graph.ShowLegendTitle = _showLegend;
            _periods++;
            Logger.Debug("{0}: {1} points of {2}", Serie.Name, items.Count, Serie.Parameter);
        }
    }

    /// <summary>
    /// A serie of a line graph: its name, the parameter it shows and the channel it is read from.
    /// </summary>
    public class DataSerie
    {
        /// <summary>
        /// The parameter of a fuel level serie.
        /// </summary>
        public const string LevelParametr = "Level";

        public DataSerie(string name, string parameter, ChannelParams channelParams)
        {
            Name = name;
            Parameter = parameter;
            ChannelParams = channelParams;
        }

        public string Name { get; private set; }

        public string Parameter { get; private set; }

        public ChannelParams ChannelParams { get; private set; }
    }

    /// <summary>
    /// The channel a serie is read from.
    /// </summary>
    public class ChannelParams
    {
        public ChannelParams(ChannelNames channel)
        {
            Channel = channel;
        }

        public ChannelNames Channel { get; private set; }
    }

    /// <summary>
    /// The analog inputs of a terminal, by their number.
    /// </summary>
    public enum ChannelNames
    {
        Adc0, Adc1, Adc2, Adc3, Adc4, Adc5, Adc6, Adc7, Adc8, Adc9, Adc10, Adc11, Adc12, Adc13, Adc14, Adc15
    }
}
