/*
 * Renders charts to an image with ZedGraph. The constructor creates a ZedGraphControl.
 * SetGraphsCount sizes it and sets a one-column layout. SetPane and AddPane convert a Pane
 * description and its Plots into a styled GraphPane. GetImage recomputes the axes and draws. Date
 * axes are fixed to the begin and end given at construction, not to the data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace ZalbeNex.Reports.Fuel
{
    public class GraphsBuilder
    {
        private readonly ZedGraphControl _graph;
        private DateTime _begin;
        private DateTime _end;

        public GraphsBuilder(DateTime begin, DateTime end)
        {
            _graph = new ZedGraphControl();         

            _begin = begin;
            _end = end;
        }

        public static GraphPane CreateGraphPane(string caption, string xName, string yName)
        {
            var graph = new GraphPane();            //Инициализация графика
            graph.Title.Text = caption;             //Определение заголовка графика
            graph.XAxis.Title.Text = xName;         //Ось абсцисс
            graph.YAxis.Title.Text = yName;          //Ось ординат
            
            graph.Fill = new Fill(Color.White, Color.LightYellow, 45F);
            graph.BaseDimension = 6.0f;

            graph.XAxis.MajorGrid.IsVisible = true;
            graph.YAxis.MajorGrid.IsVisible = true;
            graph.YAxis.MinSpace = 80;
            graph.Y2Axis.MinSpace = 20;
            return graph;
        }

        /// <summary>
        /// A count of zero is ignored. Each pane gets 200 pixels of height at a fixed 750 width, so
        /// three panes make a 750 by 600 image.
        /// </summary>
        public void SetGraphsCount(int count)
        {
            if (count == 0)
                return;

            using (var g = _graph.CreateGraphics())
            {
                _graph.Size = new Size(750, 200 * count);
                _graph.MasterPane.SetLayout(g, count, 1);
            }
        }

        /// <summary>
        /// SetPane replaces the control's main pane, while AddPane appends a pane to the master
        /// pane.
        /// </summary>
        public void SetPane(Pane gp)
        {
            _graph.GraphPane = FillPane(gp);
        }

        public void AddPane(Pane gp)
        {
            _graph.MasterPane.Add(FillPane(gp));
        }

        /// <summary>
        /// For DateTime panes, Plots must be non-empty and every X must be a DateTime[]. Otherwise
        /// every X must be a double[]. Y is always cast to double[].
        /// </summary>
        private GraphPane FillPane(Pane gp)
        {
            GraphPane graph = CreateGraphPane(gp.Title, gp.XTitle, gp.YTitle);

            if (gp.XAxisType == XAxisType.DateTime)
            {
                graph.XAxis.Type = AxisType.Date;
                var dt = (DateTime[])gp.Plots[0].X;
                // The axis range is pinned to the report range only when the first plot has data.
                // Dates are stored as OLE Automation doubles, and the format handler turns them
                // back into text.
                if (dt.Length > 0)
                {
                    graph.XAxis.Scale.Min = _begin.ToOADate();
                    graph.XAxis.Scale.Max = _end.ToOADate();
                }
                graph.XAxis.ScaleFormatEvent += XAxis_ScaleFormatEvent;
            }
            graph.Legend.IsVisible = false;

            foreach (var plot in gp.Plots)
            {
                double[] xs;
                if (gp.XAxisType == XAxisType.DateTime)
                {
                    var dtArr = (DateTime[]) plot.X;
                    xs = new double[dtArr.Length];
                    for (int i = 0; i < dtArr.Length; i++)
                    {
                        xs[i] = dtArr[i].ToOADate();
                    }                                      
                }
                else
                {
                    xs = (double[]) plot.X;
                }
                var ys = (double[]) plot.Y;                
                var ptlist = new PointPairList();
                // Points are paired up to the length of the shorter array, so extra values on
                // either side are dropped.
                for (int i = 0; i < xs.Length && i < ys.Length; i++)
                {
                    ptlist.Add(xs[i], ys[i]);                    
                }
                
                LineItem line = null;
                if (plot.Color == Color.LightGreen || plot.Color == Color.LightPink)
                {
                    line = graph.AddCurve(gp.Title, ptlist, plot.Color, SymbolType.HDash);
                }
                else
                {
                    line = graph.AddCurve(gp.Title, ptlist, plot.Color, SymbolType.None);
                }
                line.Line.Width = plot.Color == Color.LightGreen || plot.Color == Color.LightPink ? 4 : 1;
            }
            return graph;
        }

        private static string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
        {
            return DateTime.FromOADate(val).ToString("dd-MMM HH:mm");
        }

        public Image GetImage()
        {
            // AxisChange must run before rendering so the scales reflect the curves that were
            // added.
            _graph.AxisChange();
            _graph.Update();
            return _graph.GetImage();
        }
    }
}
