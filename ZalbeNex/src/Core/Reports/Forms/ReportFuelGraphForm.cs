/*
 * Builds a ZedGraph chart of one or more panes from fuel report data and hosts it as a form that
 * can sit in a DotNetMagic tab. AddPanes clears the chart and sends each report pane to an
 * AddSubPlot overload, which builds a pane with CreateGraphPane, adds curves or sticks, fits its
 * axes and appends it to the master pane. The toolbar zooms every pane at once about its centre,
 * restores full scale, or saves the chart as a temporary image and opens it. DockTo keeps the tab
 * page it creates so FormClosing can remove it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using ZedGraph;
using Crownwood.DotNetMagic.Controls;
using System.IO;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Core.Reports.Forms
{
    public partial class ReportFuelGraphForm : ZalbeNex.UI.Forms.BaseForm, IReportGraphView, IReportZedGraphView
    {

        /// <summary>
        /// Both stay null until DockTo runs; FormClosing reads them to take the page back out of
        /// the tab control.
        /// </summary>
        private Crownwood.DotNetMagic.Controls.TabControl _tabControl;
        private Crownwood.DotNetMagic.Controls.TabPage _tabPage;

        /// <summary>
        /// Used only as the title of the tab page made in DockTo; the window's own caption comes
        /// from resources.
        /// </summary>
        private readonly string _caption;

        public ReportFuelGraphForm(string caption)
        {
            InitializeComponent();
            _caption = caption;
        }


        #region ToolBar graphs listeners

        private void tbtnZoomAll_Click(object sender, EventArgs e)
        {
            // Restores every pane to its full extent. The zoom buttons keep no zoom history, so
            // ZoomOutAll would find none to go back through.
            foreach (GraphPane pane in graph.MasterPane.PaneList)
                graph.RestoreScale(pane);
        }

        private void tbtnZoomIn_Click(object sender, EventArgs e)
        {
            // Each pane is zoomed about its own centre, by its own span.
            for (int i = 0; i < graph.MasterPane.PaneList.Count; ++i)
            {
                GraphPane pane = graph.MasterPane.PaneList[i];
                double x = (pane.XAxis.Scale.Max + pane.XAxis.Scale.Min)/2;
                double y = (pane.YAxis.Scale.Max + pane.YAxis.Scale.Min) / 2;

                // The half-width becomes 10% of the old span, so the new span is a fifth of the
                // old: 40..60 has centre 50 and half-width 2, giving 48..52.
                double xd = (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) * 0.1;
                double yd = (pane.YAxis.Scale.Max - pane.YAxis.Scale.Min) * 0.1;

                graph.MasterPane.PaneList[i].XAxis.Scale.Max = x + xd;
                graph.MasterPane.PaneList[i].XAxis.Scale.Min = x - xd;

                graph.MasterPane.PaneList[i].YAxis.Scale.Max = y + yd;
                graph.MasterPane.PaneList[i].YAxis.Scale.Min = y - yd;
            }
            // AxisChange recomputes tick steps for the new ranges; Invalidate then repaints the
            // control.
            graph.AxisChange();  
            graph.Invalidate();
        }

        private void tbtnZoomOut_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < graph.MasterPane.PaneList.Count; ++i)
            {
                GraphPane pane = graph.MasterPane.PaneList[i];
                double x = (pane.XAxis.Scale.Max + pane.XAxis.Scale.Min) / 2;
                double y = (pane.YAxis.Scale.Max + pane.YAxis.Scale.Min) / 2;

                // A half-width of 150% of the span makes the new span three times the old one. For
                // example, 40..60 becomes 20..80.
                double xd = (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) * 1.5;
                double yd = (pane.YAxis.Scale.Max - pane.YAxis.Scale.Min) * 1.5;

                graph.MasterPane.PaneList[i].XAxis.Scale.Max = x + xd;
                graph.MasterPane.PaneList[i].XAxis.Scale.Min = x - xd;

                graph.MasterPane.PaneList[i].YAxis.Scale.Max = y + yd;
                graph.MasterPane.PaneList[i].YAxis.Scale.Min = y - yd;
            }
            graph.AxisChange();  
            graph.Invalidate();
        }
        #endregion
        #region ToolBar button listeners
        private void tbtnGetImage_Click(object sender, EventArgs e)
        {
            // GetImage renders every pane of the master pane into one image at the control's
            // current layout.
            Image img = graph.MasterPane.GetImage();
            string fileName = Path.GetTempFileName()+".bmp";
            File.Delete(fileName);
            img.Save(fileName);
            // Starts whatever program the shell associates with the file's extension, so the image
            // opens outside this application.
            System.Diagnostics.Process.Start(fileName);
        }
        #endregion


        /// <summary>
        /// Returns a pane with white background, grey grids and a gradient chart area but no data;
        /// callers add curves and attach it to the master pane themselves.
        /// </summary>
        private GraphPane CreateGraphPane(string caption, string xName, string yName)
        {
            GraphPane pane = new GraphPane();
            pane.Fill = new Fill(Color.White);
            pane.Border.IsVisible = false;
            // Задаём отступ графиков от края рисунка
            pane.Margin.All = 5;

            // The leading newline gives the Y-axis title an empty first line ahead of the name.
            pane.YAxis.Title.Text = '\n'+yName;
            pane.XAxis.Title.Text = xName;
            pane.Title.Text = caption;


            pane.Title.FontSpec.Size = 12;
            pane.Title.FontSpec.IsBold = true;
            pane.Title.FontSpec.IsItalic = false;


            // The chart area fades from white to light goldenrod yellow along a 45-degree
            // gradient.
            pane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0F);

            pane.XAxis.MajorGrid.IsZeroLine = false;
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.XAxis.MajorGrid.DashOff = 0;
            pane.XAxis.MajorGrid.Color = Color.Gray;
            pane.XAxis.MajorGrid.PenWidth = 1;  

            pane.YAxis.MajorGrid.IsZeroLine = false;
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.YAxis.MajorGrid.Color = Color.Gray;
            pane.YAxis.MajorGrid.PenWidth = 1;
            return pane;
        }


        public void AddSubPlot(string caption, double[] x, double[] y, Color color, string xName, string yName)
        {
            GraphPane pane = CreateGraphPane(caption, xName, yName);
            // Draws a straight segment from the first data point to the last in the curve's
            // colour; an empty x or y throws IndexOutOfRangeException here.
            LineObj line = new LineObj(color, x[0], y[0], x[x.Length - 1], y[y.Length - 1]);
            pane.GraphObjList.Add(line);

            PointPairList list = new PointPairList();
            // Pairs x[i] with y[i]; y must be at least as long as x, and extra y values are
            // ignored.
            for (int i = 0; i < x.Length; ++i)
                list.Add(x[i], y[i]);
            // An empty label keeps this curve out of the legend.
            LineItem f = pane.AddCurve("",
                list, color, SymbolType.None);
            f.Line.Width = 1.5F;
            // AxisChange fits the pane's scales to its data before the pane joins the master pane.
            pane.AxisChange();
            graph.MasterPane.Add(pane);
        }

        public void AddSubPlot(string caption, DateTime[] x, double[] y, Color color, string xName, string yName)
        {
            GraphPane pane = CreateGraphPane(caption, xName, yName);
            PointPairList list = new PointPairList();
            pane.XAxis.Type = AxisType.Date;
            pane.Legend.FontSpec.Size = 10;

            for (int i = 0; i < x.Length; ++i)
            {
                // XDate turns each DateTime into ZedGraph's numeric date, which the Date axis type
                // set above displays as a date.
                list.Add((double)new XDate(x[i]), y[i]);
            }

            // The caption doubles as the legend label, and the alpha is forced to 255 so any
            // transparency in the given colour is dropped.
            LineItem line = pane.AddCurve(caption, list, Color.FromArgb(255,color.R,color.G,color.B), SymbolType.None);
            line.Line.Width = 1.5F;
            pane.AxisChange();  
            graph.MasterPane.Add(pane);
        }

        public void AddSubPlotStick(string caption, DateTime[] x, double[] y, Color color, string xName, string yName)
        {
            GraphPane pane = CreateGraphPane(caption, xName, yName);
            PointPairList list = new PointPairList();
            pane.XAxis.Type = AxisType.Date;
            pane.Legend.FontSpec.Size = 10;

            for (int i = 0; i < x.Length; ++i)
            {
                list.Add((double)new XDate(x[i]), y[i]);
            }

            // A stick item draws one vertical bar per point instead of a joined line, suited to
            // discrete events along the time axis.
            StickItem line = pane.AddStick(caption, list, Color.FromArgb(255, color.R, color.G, color.B));

            pane.XAxis.MajorGrid.IsZeroLine = false;
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.XAxis.MajorGrid.DashOff = 0;
            pane.XAxis.MajorGrid.Color = Color.Gray;
            pane.XAxis.MajorGrid.PenWidth = 1;

            pane.YAxis.MajorGrid.IsZeroLine = false;
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.YAxis.MajorGrid.Color = Color.Gray;
            pane.YAxis.MajorGrid.PenWidth = 1;

            pane.AxisChange();
            graph.MasterPane.Add(pane);
        }

        public void AddSubPlot(string caption, double[] x1, double[] y1, Color color1, double[] x2, double[] y2, Color color2, string xName, string yName)
        {
            // Both series share one pane and one pair of axes, so AxisChange fits the scales to
            // cover both.
            GraphPane pane = CreateGraphPane(caption, xName, yName);

            PointPairList list1 = new PointPairList();
            for (int i = 0; i < x1.Length; ++i)
                list1.Add(x1[i], y1[i]);
            LineItem f1 = pane.AddCurve("",
                list1, color1, SymbolType.None);
            f1.Line.Width = 1.5F;

            PointPairList list2 = new PointPairList();
            for (int i = 0; i < x2.Length; ++i)
                list2.Add(x2[i], y2[i]);
            LineItem f2 = pane.AddCurve("",
                list2, color2, SymbolType.None);
            f2.Line.Width = 1.5F;

            pane.AxisChange();  
            graph.MasterPane.Add(pane);
        }

        public void AddSubPlot(string caption, DateTime[] x1, double[] y1, Color color1, DateTime[] x2, double[] y2, Color color2, string xName, string yName)
        {
            // Date-axis form of the two-series plot; it is the only two-series overload that
            // AddPanes calls.
            GraphPane pane = CreateGraphPane(caption,xName,yName);

            pane.XAxis.Type = AxisType.Date;
            pane.Legend.FontSpec.Size = 10;

            PointPairList list1 = new PointPairList();
            for (int i = 0; i < x1.Length; ++i)
                list1.Add((double)new XDate(x1[i]), y1[i]);
            LineItem f1 = pane.AddCurve("",
                list1, color1, SymbolType.None);
            f1.Line.Width = 1.5F;

            PointPairList list2 = new PointPairList();
            for (int i = 0; i < x2.Length; ++i)
                list2.Add((double)new XDate(x2[i]), y2[i]);
            LineItem f2 = pane.AddCurve("",
                list2, color2, SymbolType.None);
            f2.Line.Width = 1.5F;
            pane.AxisChange();  

            graph.MasterPane.Add(pane);
        }


        public void DockTo(Crownwood.DotNetMagic.Controls.TabControl tab)
        {
            // The form itself becomes the tab page's content, and the caption passed to the
            // constructor becomes the tab's title.
            _tabPage = new Crownwood.DotNetMagic.Controls.TabPage(_caption, this, null);
            _tabControl = tab;
            _tabControl.TabPages.Add(_tabPage);
        }

        private void ReportFuelGraphForm_Shown(object sender, EventArgs e)
        {
            graph.AxisChange();
        }

        private void UpdateGraph()
        {
            graph.AxisChange();
            Refresh();
        }

        private void ReportFuelGraphForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a form docked through DockTo has a page to remove; an undocked form closes with
            // nothing else to do.
            if (_tabPage != null)
                _tabControl.TabPages.Remove(_tabPage);
        }


        #region IReportGraphView Members

        /// <summary>
        /// Each of the fuel analysis' panes (ZalbeNex.Reports.Fuel) becomes a pane of the graph: a pane's two plots share it,
        /// the others have one each; a time axis when the plots' X are times, sticks for stick plots. The control's own
        /// empty pane is taken out first.
        /// </summary>
        public void AddPanes(List<Pane> panes)
        {
            // Clearing first also removes the empty pane the control starts with, so only report
            // panes are shown.
            graph.MasterPane.PaneList.Clear();
            foreach (Pane p in panes)
            {
                // Two plots share a pane only when both have DateTime X; a pair with double X, or
                // a pane with any other plot count, gets one graph pane per plot.
                if (p.Plots.Count == 2 && p.Plots[0].X is DateTime[] && p.Plots[1].X is DateTime[])
                {
                    AddSubPlot(p.Title, (DateTime[])p.Plots[0].X, (double[])p.Plots[0].Y, p.Plots[0].Color,
                        (DateTime[])p.Plots[1].X, (double[])p.Plots[1].Y, p.Plots[1].Color, p.XTitle, p.YTitle);
                    continue;
                }
                foreach (Plot plot in p.Plots)
                {
                    var dates = plot.X as DateTime[];
                    // X and Y are cast to arrays; any other type throws InvalidCastException. With
                    // double X the stick type is ignored and a line is drawn.
                    if (dates == null)
                        AddSubPlot(p.Title, (double[])plot.X, (double[])plot.Y, plot.Color, p.XTitle, p.YTitle);
                    else if (plot.PlotType == PlotType.Stick)
                        AddSubPlotStick(p.Title, dates, (double[])plot.Y, plot.Color, p.XTitle, p.YTitle);
                    else
                        AddSubPlot(p.Title, dates, (double[])plot.Y, plot.Color, p.XTitle, p.YTitle);
                }
            }
            // Fits every pane again after all panes are in place.
            graph.AxisChange();
        }

        public void UpdateView()
        {
            // Repaints only; unlike UpdateGraph it does not recompute axis scales.
            Refresh();
        }

        public void DockTo(object dockingObject)
        {
            // Any docking object that is not a DotNetMagic TabControl makes this cast throw
            // InvalidCastException.
            DockTo((Crownwood.DotNetMagic.Controls.TabControl)dockingObject);
        }

        #endregion

        private void ReportFuelGraphForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the same control as IReportZedGraphView.Graph.
        /// </summary>
        public ZedGraphControl GraphControl
        {
            get { return graph; }
        }

        ZedGraphControl IReportZedGraphView.Graph
        {
            get { return graph; }
        }

        void IReportGraphView.Show()
        {
            // Form.Show opens the form non-modally and returns at once.
            this.Show();
        }

        /// <summary>
        /// Through the interface, MdiParent is a separate stored value; assigning it does not
        /// change the form's own MdiParent.
        /// </summary>
        Form IReportGraphView.MdiParent { get; set; }
    }
}
