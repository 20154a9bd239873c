// Stands in for Telerik UI for WinForms (Telerik.WinControls.UI): RadTreeView on the WinForms TreeView, its nodes on TreeNode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    public class RadTreeViewEventArgs : EventArgs
    {
        public RadTreeViewEventArgs(RadTreeNode node) { Node = node; }
        public RadTreeNode Node { get; }
    }

    public class RadTreeNode : TreeNode
    {
        private bool _indeterminate;

        public RadTreeNode() { Nodes = new RadTreeNodeCollection(base.Nodes); }
        public RadTreeNode(string text) : this() { Text = text; }

        public new RadTreeNodeCollection Nodes { get; }
        public new RadTreeNode Parent => (RadTreeNode)base.Parent;
        public RadTreeNode ParentNode => Parent;
        public object Value { get; set; }
        public Font Font { get => NodeFont; set => NodeFont = value; }
        public Image Image { get; set; }
        public bool Selected { get => IsSelected; set { if (value && TreeView != null) TreeView.SelectedNode = this; } }
        /// <summary>
        /// ShowCheckBox and Image are only stored in this stub and change nothing drawn, unlike
        /// Telerik.
        /// </summary>
        public bool ShowCheckBox { get; set; } = true;
        public bool Expanded { get => IsExpanded; set { if (value) Expand(); else Collapse(); } }

        /// <summary>
        /// Indeterminate is only remembered here and the box shows unchecked, while Telerik draws a
        /// third state.
        /// </summary>
        public ToggleState CheckState
        {
            get => _indeterminate ? ToggleState.Indeterminate : Checked ? ToggleState.On : ToggleState.Off;
            set
            {
                _indeterminate = value == ToggleState.Indeterminate;
                Checked = value == ToggleState.On;
            }
        }
    }

    public class RadTreeNodeCollection : IEnumerable<RadTreeNode>
    {
        private readonly TreeNodeCollection _nodes;
        internal RadTreeNodeCollection(TreeNodeCollection nodes) { _nodes = nodes; }

        public int Count => _nodes.Count;
        public RadTreeNode this[int index] => (RadTreeNode)_nodes[index];
        public RadTreeNode Add(string text) { var node = new RadTreeNode(text); _nodes.Add(node); return node; }
        public void Add(RadTreeNode node) => _nodes.Add(node);
        public void Insert(int index, RadTreeNode node) => _nodes.Insert(index, node);
        public void Remove(RadTreeNode node) => _nodes.Remove(node);
        public void Clear() => _nodes.Clear();
        public IEnumerator<RadTreeNode> GetEnumerator() => _nodes.Cast<RadTreeNode>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RadTreeView : TreeView, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { } void ISupportInitialize.EndInit() { }
        public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);
        public delegate void TreeViewEventHandler(object sender, RadTreeViewEventArgs e);

        public RadTreeView() { Nodes = new RadTreeNodeCollection(base.Nodes); }

        public RootRadElement RootElement { get; } = new RootRadElement(new RadItem(new FillPrimitive()));
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);

        /// <summary>Raised when a node's check box changes.</summary>
        public event TreeViewEventHandler NodeCheckedChanged;

        /// <summary>Raised when another node is selected.</summary>
        public event RadTreeViewEventHandler SelectedNodeChanged;

        public new RadTreeNodeCollection Nodes { get; }
        public new RadTreeNode SelectedNode { get => (RadTreeNode)base.SelectedNode; set => base.SelectedNode = value; }
        public bool AllowDragDrop { get; set; }
        /// <summary>
        /// The filter is only stored here and no nodes are hidden, unlike Telerik.
        /// </summary>
        public object Filter { get; set; }
        /// <summary>
        /// This stub holds at most the one selected node, while Telerik can select several.
        /// </summary>
        public List<RadTreeNode> SelectedNodes => SelectedNode == null ? new List<RadTreeNode>() : new List<RadTreeNode> { SelectedNode };

        /// <summary>Every checked node, at any depth.</summary>
        public List<RadTreeNode> CheckedNodes => All(Nodes).Where(n => n.Checked).ToList();

        private static IEnumerable<RadTreeNode> All(RadTreeNodeCollection nodes) => nodes.SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            NodeCheckedChanged?.Invoke(this, new RadTreeViewEventArgs((RadTreeNode)e.Node));
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            SelectedNodeChanged?.Invoke(this, new RadTreeViewEventArgs((RadTreeNode)e.Node));
        }
    }
}
