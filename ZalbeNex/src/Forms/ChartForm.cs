/*
 * Shows four tabbed ZedGraph charts, with axes titled Meters and Km/h. The charts are built in the
 * Load handler, not the constructor. They are kept in two index-aligned lists, graphs and panes,
 * which AddPixels and SetSize both use, so both need Load to have run.
 */
namespace ZalbeNex.Forms
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using ZedGraph;
  using ZalbeNex.UI.Forms;

  using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

  /// <summary>
  /// form for graph
  /// </summary>
  public class ChartForm : BaseForm
  {
    /// <summary>
    /// main graph control
    /// </summary>
    private ZedGraph.ZedGraphControl z1;

    /// <summary>
    /// panes[i] is the GraphPane of graphs[i], and both belong to the i-th tab page.
    /// </summary>
    private List<GraphPane> panes;
    private List<ZedGraphControl> graphs;
    private IContainer components;
    private Crownwood.DotNetMagic.Controls.TabControl tabControl;

    /// <summary>
    /// Initializes a new instance of the <see cref="ChartForm"/> class.
    /// </summary>
    public ChartForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// add pixels on graph
    /// </summary>
    /// <param name="list">PointPairList</param>
    public void AddPixels(PointPairList list)
    {
      // Only the first pane receives data. Each call adds another red curve without symbols beside
      // the empty Param curve, and AxisChange then rescales every chart to its data.
      panes[0].AddCurve("0", list, Color.FromArgb(250, 12, 12), SymbolType.None);

      foreach (ZedGraphControl graph in graphs)
        graph.AxisChange();
    }

    /// <summary>
    /// create Graph
    /// </summary>
    private void CreateGraph()
    {
      graphs = new List<ZedGraphControl>();
      panes = new List<GraphPane>();

      for (int i = 0; i < 4; i++)
      {
        // Tab titles are built from the form text, so with the Chart title set in
        // InitializeComponent the pages read Chart 0 to Chart 3.
        TabPage page = new TabPage(Text + " " + i);
        ZedGraphControl z1 = new ZedGraphControl();
        z1.Dock = System.Windows.Forms.DockStyle.Fill;
        z1.Location = new System.Drawing.Point(3, 3);
        z1.Name = i.ToString() + "ZedGraphControl";
        z1.ScrollGrace = 0D;
        z1.ScrollMaxX = 0D;
        z1.ScrollMaxY = 0D;
        z1.ScrollMaxY2 = 0D;
        z1.ScrollMinX = 0D;
        z1.ScrollMinY = 0D;
        z1.ScrollMinY2 = 0D;

        graphs.Add(z1);

        GraphPane z = z1.GraphPane;
        panes.Add(z);
        z.CurveList.Clear();
        z.Title.IsVisible = true;
        z.Title.Text = i.ToString();
        z.Title.IsVisible = true;
        z.XAxis.Title.Text = "Meters";
        z.YAxis.Title.Text = "Km/h";
        // An empty curve named Param; AddPixels adds its data as separate curves rather than into
        // this one.
        z.AddCurve("Param", new PointPairList(), Color.FromArgb(250, 12, 12), SymbolType.None);
        z.Chart.Fill = new Fill(System.Drawing.SystemColors.ButtonHighlight);

        z1.AxisChange();
        page.Controls.Add(z1);
        tabControl.TabPages.Add(page);
      }
    }

    private void SetSize()
    {
      int i = 0;
      // Relies on the pages and graphs sharing order and count, as CreateGraph adds them; each
      // chart is sized one pixel short of its page in both directions.
      foreach (TabPage page in tabControl.TabPages)
      {
        graphs[i].Location = new System.Drawing.Point(0, 0);
        graphs[i].Size = new System.Drawing.Size(page.Width - 1, page.Height - 1);
        ++i;
      }
    }

    private void ChartForm_Resize(object sender, EventArgs e)
    {
      SetSize();
    }

    private void ChartForm_Load(object sender, EventArgs e)
    {
      CreateGraph();
    }

    /// <summary>
    /// Dispose the WinForm control
    /// </summary>
    /// <param name="disposing">Do managed resources need disposing</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
        if (components != null)
          components.Dispose();

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      this.tabControl = new Crownwood.DotNetMagic.Controls.TabControl();
      this.SuspendLayout();

      // tabControl
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Name = "tabControl";

      // ChartForm
      this.ClientSize = new System.Drawing.Size(640, 480);
      this.Controls.Add(this.tabControl);
      this.Name = "ChartForm";
      this.Text = "Chart";
      this.Load += this.ChartForm_Load;
      this.Resize += this.ChartForm_Resize;
      this.ResumeLayout(false);
    }
  }
}
