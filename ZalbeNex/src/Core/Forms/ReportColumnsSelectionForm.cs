/*
 * A modal dialog that shows a report's columns as a two-level checkable tree. Each node starts
 * checked to match its column's IsVisible and keeps the column in its Tag. Ticking or unticking a
 * node writes the state straight to that column and to every descendant. SelectColumns is the
 * entry point: it builds the form, shows it modally and disposes it.
 */
namespace ZalbeNex.Core.Forms
{
  using System.ComponentModel;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using Crownwood.DotNetMagic.Controls;
  using ZalbeNex.Reporting.Base;
  using ZalbeNex.UI.Forms;

  public class ReportColumnsSelectionForm : DialogBaseForm
  {
    private const int Multiplier = 18;
    private const int HeightAddLines = 7;
    private readonly ReportBaseColumns _reportColumns;
    private IContainer components;
    public TreeControl columnsTreeControl;
    private Button okButton;
    private Button cancelButton;

    public ReportColumnsSelectionForm(ReportBaseColumns reportColumns)
    {
      _reportColumns = reportColumns;
      // The field is set before UpdateTreeView, which reads it and needs the tree control that
      // InitializeComponent creates.
      InitializeComponent();
      UpdateTreeView();
    }

    public static void SelectColumns(ReportBaseColumns reportColumns)
    {
      using (var form = new ReportColumnsSelectionForm(reportColumns))
      {
        // Column choices are written straight into the ReportColumn objects as boxes are ticked,
        // so Cancel does not undo them.
        form.ShowDialog();
      }
    }

    private void UpdateTreeView()
    {
      // One top node per top-level column, in their order, with its child columns beneath in
      // their original order.
      foreach (var reportColumn in _reportColumns.GetColumns())
      {
        // AddColumn returns the new node so the child columns can be attached beneath it; only two
        // levels are built here.
        var node = AddColumn(columnsTreeControl.Nodes, reportColumn);
        foreach (var column in reportColumn.ChildColumns)
          AddColumn(node.Nodes, column);
      }
      
      // All nodes are expanded so every column is visible without clicking.
      columnsTreeControl.ExpandAll();
    }

    private Node AddColumn(NodeCollection nodes, ReportColumn column)
    {
      Node node = new Node(column.Name);
      node.Checked = column.IsVisible;
      node.Tag = column;
      nodes.Add(node);
      return node;
    }

    private void AddColumn(ReportColumn column)
    {
      Node node = new Node(column.Name);
      node.Checked = column.IsVisible;
      node.Tag = column;
      columnsTreeControl.Nodes.Add(node);
    }

    private void columnsTreeControl_AfterCheck(TreeControl tc, NodeEventArgs e)
    {
      // Ticking a node pushes the same state to all its descendants and their columns; a group
      // node has no column Tag, so CheckNode skips it.
      bool check = e.Node.Checked;

      // Проходимся по дочерним узлам
      CheckChildNodes(e.Node.Nodes, check);
      CheckNode(e.Node, check);
    }

    /// <summary>
    /// Nodes whose Tag is null or is not a ReportColumn are ignored.
    /// </summary>
    private void CheckNode(Node node, bool check)
    {
      if (node.Tag != null)
      {
        var column = node.Tag as ReportColumn;
        if (column != null)
          column.IsVisible = check;
      }
    }

    /// <summary>
    /// Works depth-first. For example, ticking a parent with two leaf children marks each child
    /// checked and visible, and then the handler updates the parent's own column.
    /// </summary>
    private void CheckChildNodes(NodeCollection nodes, bool check)
    {
      // Цикл по дочерним узлам
      foreach (Node node in nodes)
      {
        // Отмечаем дочерний узел
        node.Checked = check;

        // Есть дочерние узлы
        if (node.Nodes.Count > 0)
          // Рекурсивный вызов
          CheckChildNodes(node.Nodes, check);

        CheckNode(node, check);
      }
    }

    #region IDisposable members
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
    #endregion

    /// <summary>
    /// The tree is anchored on all four sides so it grows with the form, while OK and Cancel stay
    /// pinned to the bottom-right corner.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this.columnsTreeControl = new TreeControl();
      this.okButton = new Button();
      this.cancelButton = new Button();
      this.SuspendLayout();

      // columnsTreeControl
      this.columnsTreeControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.columnsTreeControl.CheckStates = CheckStates.TwoStateCheck;
      this.columnsTreeControl.Location = new Point(12, 12);
      this.columnsTreeControl.Name = "columnsTreeControl";
      this.columnsTreeControl.Size = new Size(300, 380);
      this.columnsTreeControl.AfterCheck += this.columnsTreeControl_AfterCheck;

      // okButton
      this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.okButton.DialogResult = DialogResult.OK;
      this.okButton.Location = new Point(156, 402);
      this.okButton.Name = "okButton";
      this.okButton.Size = new Size(75, 23);
      this.okButton.Text = "OK";

      // cancelButton
      this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.cancelButton.DialogResult = DialogResult.Cancel;
      this.cancelButton.Location = new Point(237, 402);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new Size(75, 23);
      this.cancelButton.Text = "Cancel";

      // ReportColumnsSelectionForm
      this.AcceptButton = this.okButton;
      this.CancelButton = this.cancelButton;
      this.ClientSize = new Size(324, 437);
      this.Controls.Add(this.columnsTreeControl);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.cancelButton);
      this.Name = "ReportColumnsSelectionForm";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Report columns";
      this.ResumeLayout(false);
    }
  }
}
