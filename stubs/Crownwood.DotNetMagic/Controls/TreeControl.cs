// Stands in for Crownwood DotNetMagic's TreeControl: the WinForms TreeView, whose nodes may hide their check boxes.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    public delegate void NodeEventHandler(TreeControl tc, NodeEventArgs e);
    public delegate void LabelEditEventHandler(TreeControl tc, LabelEditEventArgs e);

    public enum CheckStates { None, TwoStateCheck }

    public class NodeEventArgs : System.EventArgs
    {
        public NodeEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; private set; }
    }

    /// <summary>
    /// The child nodes of a tree or of a node.
    /// </summary>
    public class NodeCollection : IEnumerable
    {
        private readonly TreeNodeCollection _nodes;

        public NodeCollection(TreeNodeCollection nodes)
        {
            _nodes = nodes;
        }

        public int Count
        {
            get { return _nodes.Count; }
        }

        public Node this[int index]
        {
            get { return (Node)_nodes[index]; }
        }

        public void Add(Node node)
        {
            _nodes.Add(node);
        }

        /// <summary>
        /// Nodes that a form's resources do not hold (null) are left out.
        /// </summary>
        public void AddRange(Node[] nodes)
        {
            foreach (var node in nodes)
            {
                if (node != null)
                {
                    _nodes.Add(node);
                }
            }
        }

        public void Remove(Node node)
        {
            var tree = node.TreeView as TreeControl;
            var selected = tree != null && tree.SelectedNode == node;
            _nodes.Remove(node);
            if (selected)
                tree.OnDeselect(node);
        }

        public void Clear()
        {
            _nodes.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }
    }

    public class TreeControl : TreeView
    {
        public new NodeCollection Nodes
        {
            get { return new NodeCollection(base.Nodes); }
        }

        public int Depth { get; set; }

        public Common.VisualStyle Style { get; set; }

        public bool BreakLines { get; set; }

        public int IndentAmount
        {
            get { return Indent; }
            set { Indent = value; }
        }

        public CheckStates CheckStates
        {
            get { return CheckBoxes ? CheckStates.TwoStateCheck : CheckStates.None; }
            set { CheckBoxes = value != CheckStates.None; }
        }

        private Node _selected;

        /// <summary>
        /// The selected node, kept by the control itself: Mono's TreeView forgets its selection when
        /// its window is hidden, as a dialog's is when it closes.
        /// </summary>
        public new Node SelectedNode
        {
            get { return _selected != null && _selected.TreeView == this ? _selected : null; }
            set
            {
                var deselected = SelectedNode;
                _selected = value;
                base.SelectedNode = value;
                OnDeselect(deselected);
            }
        }

        public new event NodeEventHandler AfterSelect;

        /// <summary>
        /// Raised for a node that loses the selection when no node is selected after it (it is removed, or the
        /// selection cleared); when another node is selected, AfterSelect alone.
        /// </summary>
        public event NodeEventHandler AfterDeselect;

        public new event LabelEditEventHandler AfterLabelEdit;

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (e.Node is Node)
                _selected = (Node)e.Node;
            base.OnAfterSelect(e);
            if (_selected != null && AfterSelect != null)
                AfterSelect(this, new NodeEventArgs(_selected));
        }

        internal void OnDeselect(Node deselected)
        {
            if (deselected != null && SelectedNode == null && AfterDeselect != null)
                AfterDeselect(this, new NodeEventArgs(deselected));
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            if (AfterLabelEdit != null && e.Label != null)
                AfterLabelEdit(this, new LabelEditEventArgs(e.Node.Index, e.Label));
        }

        /// <summary>
        /// The selected node, in a list (empty when none is selected).
        /// </summary>
        public List<Node> SelectedNodes
        {
            get { return SelectedNode != null ? new List<Node> { SelectedNode } : new List<Node>(); }
        }

        public new event NodeEventHandler AfterCheck;

        /// <summary>
        /// The user can't check a node whose check box is hidden.
        /// </summary>
        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            var node = e.Node as Node;
            if (e.Action != TreeViewAction.Unknown && node != null && !node.CheckBox)
                e.Cancel = true;
            base.OnBeforeCheck(e);
        }

        private bool _reportingCheck;

        /// <summary>
        /// Reports checks only of nodes that show their check box, and not the checks that a handler of AfterCheck
        /// makes itself (a group's children, the group's own tick): they are its own, not the user's.
        /// </summary>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            var node = e.Node as Node;
            var handler = AfterCheck;
            if (handler == null || node == null || !node.CheckBox || _reportingCheck)
                return;
            _reportingCheck = true;
            try
            {
                handler(this, new NodeEventArgs(node));
            }
            finally
            {
                _reportingCheck = false;
            }
        }
    }

    public class Node : TreeNode
    {
        private bool _checkBox = true;

        public Node()
        {
        }

        public Node(string text) : base(text)
        {
        }

        public Node(string text, int imageIndex) : base(text, imageIndex, imageIndex)
        {
        }

        /// <summary>
        /// Whether the node shows a check box and reports its checks.
        /// </summary>
        public bool CheckBox
        {
            get { return _checkBox; }
            set { _checkBox = value; }
        }

        public bool CheckBoxVisible
        {
            get { return CheckBox; }
            set { CheckBox = value; }
        }

        private System.Drawing.Image _image;

        /// <summary>
        /// The node's picture, put in its tree's image list when the tree has one.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                if (value == null || TreeView == null || TreeView.ImageList == null)
                    return;
                TreeView.ImageList.Images.Add(value);
                ImageIndex = SelectedImageIndex = TreeView.ImageList.Images.Count - 1;
            }
        }

        public new NodeCollection Nodes
        {
            get { return new NodeCollection(base.Nodes); }
        }

        public new Node Parent
        {
            get { return base.Parent as Node; }
        }
    }
}
