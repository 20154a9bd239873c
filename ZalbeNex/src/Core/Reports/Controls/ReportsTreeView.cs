#region namespace imports

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeNex.Reporting.Base;

#endregion

namespace ZalbeNex.Core.Reports.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>   A reports tree view. </summary>
    internal class ReportsTreeView : TreeView
    {
        /// <summary>   The reports. </summary>
        private List<IReportBuilder> _reports;

        /// <summary>   Gets or sets the reports. </summary>
        /// <value> The reports. </value>
    public List<IReportBuilder> Reports
        {
            // The getter hands out the stored list itself, so callers that change it change this
            // control's list.
            get { return _reports; }
            set { _reports = value; }
        }

        /// <summary>   Gets or sets the checked reports. </summary>
        /// <value> The checked reports. </value>
    public List<IReportBuilder> CheckedReports
        {
            get
            {
                var checkedReports = new List<IReportBuilder>();
                // Find with searchAllChildren set to true collects nodes named "node" at every
                // depth, not just at the root. Nodes with any other name are never counted as
                // reports.
                var checkedNodes = new List<TreeNode>(this.Nodes.Find("node", true));
                // Every checked "node" must carry a ReportBaseBuilder in its Tag; any other Tag
                // type throws InvalidCastException here.
                checkedNodes.FindAll(checkedNode => checkedNode.Checked).ForEach(checkedNode => checkedReports.Add(((ReportBaseBuilder)checkedNode.Tag)));
                
                return checkedReports;
            }

            set
            {
                var checkedReports = value;
                // Each node's Checked state is rewritten, so reports missing from the assigned
                // list end up unchecked. Each change raises AfterCheck once for that node.
                var checkedNodes = new List<TreeNode>(this.Nodes.Find("node", true));

                // Matching uses the list's Contains, so a node is checked only if its own builder
                // instance, or one equal to it, is in the list. A null list throws here as soon as
                // one "node" exists.
                checkedNodes.ForEach(checkedNode => checkedNode.Checked = checkedReports.Contains(((ReportBaseBuilder)checkedNode.Tag)));
            }        
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportsTreeView"/> class.
        /// </summary>
    public ReportsTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <filterpriority>2</filterpriority>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>   Fills the reports. </summary>
        /// <param name="reports">  The reports. </param>
        private void FillReports(List<IReportBuilder> reports)
        {
        }

        /// <summary>   Check all. </summary>
        public void CheckAll()
        {
            // Setting Checked raises AfterCheck once for each matched node.
            Array.ForEach(this.Nodes.Find("node", true), p => p.Checked = true);
        }

        /// <summary>   Uncheck all. </summary>
        public void UncheckAll()
        {
            Array.ForEach(this.Nodes.Find("node", true), p => p.Checked = false);
        }

        /// <summary>   Initializes this object. </summary>
        private void InitializeComponent()
        {
            this.AfterCheck += this.ReportsTreeView_AfterCheck;
        }

        /// <summary>   Reports tree view after check. </summary>
        /// <param name="sender">   Source of the event. </param>
        /// <param name="e">        Tree view event information. </param>
        private void ReportsTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Redraw is suspended while several nodes may expand, collapse or change selection, so
            // the tree repaints once at EndUpdate.
            this.BeginUpdate();
            // Only unchecked nodes with children and checked leaf nodes pass this filter.
            foreach (var node in this.Nodes.Find("node", true).Where(n => !CustomReportNodeSearch(n)))
            {
                if (!node.Checked && node.Nodes.Count > 0)
                    node.Collapse();
                else if (node.Checked && node.Nodes.Count == 0)
                    node.TreeView.SelectedNode = node;
            }

            this.EndUpdate();
            // Focus goes back to the tree so keyboard input keeps acting on it after the check
            // toggle.
            e.Node.TreeView.Focus();
        }

        /// <summary>
        /// Determines whether the report node matches the search condition.
        /// </summary>
        /// <param name="reportNode">   The report node.</param>
        /// <returns>   True if it matches, false if not.</returns>
        private static bool CustomReportNodeSearch(TreeNode reportNode)
        {
            // True for a checked node that has children, or for an unchecked node that has none.
            return ((reportNode.Checked && reportNode.Nodes.Count > 0)
                             || (!reportNode.Checked && reportNode.Nodes.Count == 0));
        }

        /// <summary>   Select a report node.</summary>
        /// <param name="reportNode">   The report node.</param>
        /// <returns>   A ReportBaseBuilder.</returns>
        private static ReportBaseBuilder TreeNodeSelector(TreeNode reportNode)
        {
            // Callers must pass a node whose Tag holds a ReportBaseBuilder; otherwise the cast
            // throws.
            return (ReportBaseBuilder)reportNode.Tag;
        }
    }
}
