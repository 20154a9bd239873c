/*
 * A dialog that edits a driving-style report profile: its name, an allowed speed, a critical speed
 * and the geozones it covers. On load, the fields are copied from the profile, and
 * FillGeoZonesTree builds a profile tree and an available tree. Each tree has a "Groups" root and
 * an "Independent" root. The four buttons go through MoveNodes or MoveAllNodes, and both of these
 * call MoveNode. MoveNode rebuilds each node under the matching root and group in the other tree
 * and removes it from its source. Reading Profile writes the controls and the profile tree back
 * into the same profile object. After load, a change to a node's check state is passed up to its
 * ancestors.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Data.MapZones;
using ZalbeNex.UI.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.Reports.Forms
{
    /// <summary>
    /// Edits a profile's name, two speed limits and its geozones, which are moved between two
    /// trees.
    /// </summary>
    public class DrivingStyleProfileEditor : DialogBaseForm
    {
        #region Constructor

        /// <summary>
        /// The fields are set before InitializeComponent, and the header is applied after it, so it
        /// is set on a form whose controls already exist.
        /// </summary>
        public DrivingStyleProfileEditor(string header, DrivingStyleReportProfile profile, MapZoneGroupCollection availableZones)
        {
            _header = header;
            _profile = profile;
            _availableZones = availableZones;
            InitializeComponent();
            Header = header;
        }

        /// <summary>
        /// Without a profile, Profile returns null and only the available tree is filled.
        /// </summary>
        public DrivingStyleProfileEditor(string header, MapZoneGroupCollection availableZones)
        {
            _header = header;
            _availableZones = availableZones;
            InitializeComponent();
            Header = header;
        }

        #endregion

        #region Private Properties and Variables

        private readonly string _header;
        /// <summary>
        /// The caller's own object, not a copy. Every read of Profile overwrites its name, speeds,
        /// ZoneGroups and Zones.
        /// </summary>
        private readonly DrivingStyleReportProfile _profile;
        private readonly MapZoneGroupCollection _availableZones;
        /// <summary>
        /// Stays false until the load handler has filled both trees. ZonesTreeNodeCheckedChanged
        /// returns early while it is false.
        /// </summary>
        private bool _initFinished;

        private IContainer components;
        private RadLabel radLabel1;
        private RadLabel radLabel2;
        private RadLabel radLabel3;
        private RadTreeView profileZonesTree;
        private RadLabel radLabel4;
        private RadLabel radLabel5;
        private RadTreeView availableZonesTree;
        internal RadTextBox profileName;
        private RadSpinEditor allowedSpeed;
        private RadSpinEditor criticalSpeed;
        private RadButton addButton;
        private RadButton addAllButton;
        private RadButton removeButton;
        private RadButton removeAllButton;
        private RadButton okButton;
        private RadButton cancelButton;
        public ImageList imageList;

        #endregion

        #region Private Methods

        /// <summary>
        /// _initFinished is set last so that check events raised while the trees fill are ignored.
        /// </summary>
        private void DrivingStyleProfileEditorLoad(object sender, EventArgs e)
        {
            // With the second constructor, the name box and the speed editors keep their designer
            // defaults, and the profile tree stays empty.
            if (_profile != null)
            {
                this.profileName.Text = _profile.Name;
                this.allowedSpeed.Value = _profile.AllowedSpeed;
                this.criticalSpeed.Value = _profile.CriticalSpeed;
                this.FillGeoZonesTree(this.profileZonesTree, _profile.GeoZones);
            }
            // The available tree shows the whole collection as given. Zones that the profile
            // already holds are not taken out of it.
            this.FillGeoZonesTree(this.availableZonesTree, _availableZones);
            this._initFinished = true;
        }

        /// <summary>
        /// Builds two roots: "Groups", with one node per group holding its zones, and "Independent"
        /// for OtherZones. Tags tell the kinds apart: a string for roots, a MapZoneGroup or a
        /// MapZone. MoveNode relies on this.
        /// </summary>
        private void FillGeoZonesTree(RadTreeView tree, MapZoneGroupCollection zones)
        {
            // BeginUpdate and EndUpdate wrap the rebuild. Clear empties the tree first, so calling
            // this again replaces the contents instead of adding to them.
            tree.BeginUpdate();
            tree.Nodes.Clear();
            // The tag is the same string as the text. MoveNode finds roots by the tag through
            // Equals, so changing the text alone does not break that lookup.
            var groupsNode = AddNodeToTree(tree.Nodes, "Groups", "Groups");
            foreach (MapZoneGroup group in zones)
            {
                var groupNode = AddNodeToTree(groupsNode.Nodes, group.Name, group);
                foreach (var zone in group.Zones)
                    AddNodeToTree(groupNode.Nodes, zone.Name, zone);
            }

            var otherNode = AddNodeToTree(tree.Nodes, "Independent", "Independent");
            foreach (var zone in zones.OtherZones)
                AddNodeToTree(otherNode.Nodes, zone.Name, zone);

            tree.ExpandAll();
            tree.EndUpdate();
        }

        /// <summary>
        /// Returns the new node so that callers can nest children under it. Every node gets image
        /// index 0.
        /// </summary>
        private RadTreeNode AddNodeToTree(RadTreeNodeCollection nodes, string text, object item)
        {
            var node = new RadTreeNode();
            node.Text = text;
            node.Tag = item;
            node.ImageIndex = 0;

            nodes.Add(node);
            return node;
        }

        private void AddButtonClick(object sender, EventArgs args)
        {
            this.MoveNodes(this.availableZonesTree, this.profileZonesTree);
        }

        /// <summary>
        /// Only the selected nodes move. A selected root moves all of its children, because
        /// MoveNode recurses on string tags.
        /// </summary>
        private void MoveNodes(RadTreeView source, RadTreeView destination)
        {
            // The selection is copied because moving nodes changes it during the loop.
            var selectedNodes = source.SelectedNodes.ToList();
            foreach (RadTreeNode item in selectedNodes)
            {
                item.Selected = false;
                // A zone selected together with its group has already left the source with the
                // group, so it is skipped.
                if (item.TreeView == source)
                    MoveNode(source, destination, item);
            }
            // The destination is expanded so that any group nodes just created show their zones.
            destination.ExpandAll();
        }

        private void MoveAllNodes(RadTreeView source, RadTreeView destination)
        {
            // Copied because nodes are removed from the source as the loop runs.
            var treeSource = source.Nodes.ToList();
            // Only the roots are iterated, and MoveNode moves their children. Example: a source
            // with two groups under "Groups" and three zones under "Independent" ends with both
            // roots empty. The destination then gains the two groups and the three zones.
            foreach (RadTreeNode item in treeSource)
            {
                item.Selected = false;
                MoveNode(source, destination, item);
            }
            destination.ExpandAll();
        }

        /// <summary>
        /// A root (string tag) is never moved; only its children are, so it stays in the source. A
        /// group or zone node is re-created in the destination under a matching group or
        /// "Independent", and the original is removed.
        /// </summary>
        private void MoveNode(RadTreeView source, RadTreeView destination, RadTreeNode node)
        {
            // The parent is read before the node is removed. The removal calls at the end use it
            // to find the collection that holds the node.
            var parentNode = node.Parent;
            if (node.Tag is string)
            {
                // The child list is copied because each recursive call removes that child from
                // node.Nodes.
                foreach (RadTreeNode item in node.Nodes.ToList())
                    MoveNode(source, destination, item);
                return;
            }

            if (node.Tag is MapZoneGroup)
            {
                // Equals compares the string tags by value. Group nodes are matched with ==, which
                // compares tags by reference, so the same group object is required.
                var groupsNode = destination.Nodes.FirstOrDefault(n => Equals(n.Tag, "Groups")) ?? AddNodeToTree(destination.Nodes, "Groups", "Groups");
                // If the destination already holds this same group object, the zones are added to
                // that node. Otherwise a new group node is made. Only the zones directly under the
                // group are copied, and then the group node itself is removed from the source.
                var groupNode = groupsNode.Nodes.FirstOrDefault(n => n.Tag == node.Tag) ?? AddNodeToTree(groupsNode.Nodes, node.Text, node.Tag);
                foreach (RadTreeNode item in node.Nodes.ToList())
                    AddNodeToTree(groupNode.Nodes, item.Text, item.Tag);
            }
            else if (node.Tag is MapZone)
            {
                RadTreeNode destinationParent;
                // A zone inside a group goes to that group in the destination, which is created if
                // it is missing. Example: moving zone A, the only zone of group G, adds Groups/G/A
                // to the destination and then removes G from the source. Any other zone goes under
                // "Independent".
                if ((parentNode != null) && (parentNode.Tag is MapZoneGroup))
                {
                    var groupsNode = destination.Nodes.FirstOrDefault(n => Equals(n.Tag, "Groups")) ?? AddNodeToTree(destination.Nodes, "Groups", "Groups");
                    destinationParent = groupsNode.Nodes.FirstOrDefault(n => n.Tag == parentNode.Tag) ?? AddNodeToTree(groupsNode.Nodes, parentNode.Text, parentNode.Tag);
                }
                else
                    destinationParent = destination.Nodes.FirstOrDefault(n => Equals(n.Tag, "Independent")) ?? AddNodeToTree(destination.Nodes, "Independent", "Independent");
                AddNodeToTree(destinationParent.Nodes, node.Text, node.Tag);
            }

            (parentNode != null ? parentNode.Nodes : source.Nodes).Remove(node);
            // A group left empty after a zone moves out is removed from the source. Roots stay
            // even when empty.
            if ((parentNode != null) && (parentNode.Tag is MapZoneGroup) && (parentNode.Nodes.Count == 0))
                (parentNode.Parent != null ? parentNode.Parent.Nodes : source.Nodes).Remove(parentNode);
        }

        private void AddAllButtonClick(object sender, EventArgs e)
        {
            this.MoveAllNodes(this.availableZonesTree, this.profileZonesTree);
        }

        private void RemoveButtonClick(object sender, EventArgs e)
        {
            this.MoveNodes(this.profileZonesTree, this.availableZonesTree);
        }

        private void RemoveAllButtonClick(object sender, EventArgs e)
        {
            this.MoveAllNodes(this.profileZonesTree, this.availableZonesTree);
        }

        private void ZonesTreeNodeCheckedChanged(object sender, RadTreeViewEventArgs e)
        {
            // The null check guards the e.Node.Parent access below.
            if (!this._initFinished || (e.Node == null))
                return;

            var parentNode = e.Node.Parent;
            Func<RadTreeNode, bool> nodeIsCheckedPredicate = n => (n.CheckState == ToggleState.On);
            // Each pass recounts the children of one ancestor and moves up a level. A parent that
            // has just been set Indeterminate is neither On nor Off, so its own parent becomes
            // Indeterminate as well.
            while (parentNode != null)
            {
                var checkedCount = parentNode.Nodes.Count(nodeIsCheckedPredicate);
                var uncheckedCount = parentNode.Nodes.Count(n => n.CheckState == ToggleState.Off);
                // Three-state rule, applied up to the root: On if every child is On, Off if every
                // child is Off, otherwise Indeterminate. Example: 2 of 3 zones checked sets the
                // group to Indeterminate.
                parentNode.CheckState = (checkedCount == parentNode.Nodes.Count) ? ToggleState.On : ((uncheckedCount == parentNode.Nodes.Count) ? ToggleState.Off : ToggleState.Indeterminate);
                parentNode = parentNode.Parent;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each read copies the control values into the profile; speeds are truncated to int. Its
        /// zones are those of the profile's tree: each group with the zones moved there, and the
        /// independent zones.
        /// </summary>
        public DrivingStyleReportProfile Profile
        {
            get
            {
                // Without a profile, nothing is written back and null is returned.
                if (_profile != null)
                {
                    _profile.Name = this.profileName.Text;
                    _profile.AllowedSpeed = (int)allowedSpeed.Value;
                    _profile.CriticalSpeed = (int)criticalSpeed.Value;
                    // Both collections are replaced on each read, so the result reflects the tree
                    // only and nothing that was read before.
                    _profile.ZoneGroups = new MapZoneGroupCollection();
                    _profile.Zones = new MapZoneCollection();
                    // SelectMany flattens the two roots into their children. These are group nodes
                    // from "Groups" and zone nodes from "Independent".
                    foreach (var node in profileZonesTree.Nodes.SelectMany(root => root.Nodes))
                    {
                        var group = node.Tag as MapZoneGroup;
                        if (group == null)
                        {
                            _profile.Zones.Add((MapZone)node.Tag);
                            continue;
                        }
                        // A new group built from the source group's name, id, color and two flags.
                        // The profile's group holds only the zones moved into the profile tree,
                        // and the shared available group is left unchanged.
                        var profileGroup = new MapZoneGroup(group.Name, group.IdGroup, group.Color, group.IsVisible, group.IsAddressSearch);
                        profileGroup.Zones.AddRange(node.Nodes.Select(zone => (MapZone)zone.Tag));
                        _profile.ZoneGroups.Add(profileGroup);
                    }
                }
                return _profile;
            }
        }

        /// <summary>
        /// The collection passed to the constructor. Moving nodes between the trees changes only
        /// the tree nodes, not this collection.
        /// </summary>
        public MapZoneGroupCollection AvailableZones
        {
            get
            {
                return _availableZones;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Disposes the designer container when disposing is true, and then calls the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Speed editors go up to 300 kph and default to 90 allowed and 110 critical. The load
        /// handler overwrites them when a profile is given.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.profileName = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.allowedSpeed = new Telerik.WinControls.UI.RadSpinEditor();
            this.criticalSpeed = new Telerik.WinControls.UI.RadSpinEditor();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.profileZonesTree = new Telerik.WinControls.UI.RadTreeView();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.addButton = new Telerik.WinControls.UI.RadButton();
            this.addAllButton = new Telerik.WinControls.UI.RadButton();
            this.availableZonesTree = new Telerik.WinControls.UI.RadTreeView();
            this.removeButton = new Telerik.WinControls.UI.RadButton();
            this.removeAllButton = new Telerik.WinControls.UI.RadButton();
            this.okButton = new Telerik.WinControls.UI.RadButton();
            this.cancelButton = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowedSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criticalSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileZonesTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addAllButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.availableZonesTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeAllButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            this.SuspendLayout();
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(3, 21);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(82, 18);
            this.radLabel1.TabIndex = 0;
            this.radLabel1.Text = "Profile Name:";
            // 
            // profileName
            // 
            this.profileName.Location = new System.Drawing.Point(116, 21);
            this.profileName.Name = "profileName";
            this.profileName.Size = new System.Drawing.Size(279, 20);
            this.profileName.TabIndex = 1;
            this.profileName.TabStop = false;
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(3, 62);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(109, 18);
            this.radLabel2.TabIndex = 0;
            this.radLabel2.Text = "Allowed Speed (kph):";
            // 
            // allowedSpeed
            // 
            this.allowedSpeed.Location = new System.Drawing.Point(116, 59);
            this.allowedSpeed.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.allowedSpeed.Name = "allowedSpeed";
            this.allowedSpeed.Size = new System.Drawing.Size(110, 20);
            this.allowedSpeed.TabIndex = 2;
            this.allowedSpeed.TabStop = false;
            this.allowedSpeed.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            // 
            // criticalSpeed
            // 
            this.criticalSpeed.Location = new System.Drawing.Point(116, 101);
            this.criticalSpeed.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.criticalSpeed.Name = "criticalSpeed";
            this.criticalSpeed.Size = new System.Drawing.Size(110, 20);
            this.criticalSpeed.TabIndex = 3;
            this.criticalSpeed.TabStop = false;
            this.criticalSpeed.Value = new decimal(new int[] {
            110,
            0,
            0,
            0});
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(3, 104);
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.Size = new System.Drawing.Size(110, 18);
            this.radLabel3.TabIndex = 0;
            this.radLabel3.Text = "Critical Speed (kph):";
            // 
            // profileZonesTree
            // 
            this.profileZonesTree.Location = new System.Drawing.Point(3, 146);
            this.profileZonesTree.Name = "profileZonesTree";
            this.profileZonesTree.Size = new System.Drawing.Size(247, 163);
            this.profileZonesTree.TabIndex = 4;
            this.profileZonesTree.NodeCheckedChanged += this.ZonesTreeNodeCheckedChanged;
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(3, 130);
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.Size = new System.Drawing.Size(91, 18);
            this.radLabel4.TabIndex = 0;
            this.radLabel4.Text = "Profile Stopzones:";
            // 
            // radLabel5
            // 
            this.radLabel5.Location = new System.Drawing.Point(380, 130);
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.Size = new System.Drawing.Size(99, 18);
            this.radLabel5.TabIndex = 0;
            this.radLabel5.Text = "Available Stopzones:";
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList.ImageSize = new System.Drawing.Size(20, 20);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(256, 178);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(119, 24);
            this.addButton.TabIndex = 5;
            this.addButton.Text = "<b>Add Selected ></b>";
            this.addButton.Click += new System.EventHandler(this.AddButtonClick);
            // 
            // addAllButton
            // 
            this.addAllButton.Location = new System.Drawing.Point(256, 208);
            this.addAllButton.Name = "addAllButton";
            this.addAllButton.Size = new System.Drawing.Size(119, 24);
            this.addAllButton.TabIndex = 6;
            this.addAllButton.Text = "<b>Add All >></b>";
            this.addAllButton.Click += new System.EventHandler(this.AddAllButtonClick);
            // 
            // availableZonesTree
            // 
            this.availableZonesTree.Location = new System.Drawing.Point(383, 146);
            this.availableZonesTree.Name = "availableZonesTree";
            this.availableZonesTree.Size = new System.Drawing.Size(247, 163);
            this.availableZonesTree.TabIndex = 7;
            this.availableZonesTree.NodeCheckedChanged += this.ZonesTreeNodeCheckedChanged;
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(256, 238);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(119, 24);
            this.removeButton.TabIndex = 8;
            this.removeButton.Text = "<b>< Remove Selected</b>";
            this.removeButton.Click += new System.EventHandler(this.RemoveButtonClick);
            // 
            // removeAllButton
            // 
            this.removeAllButton.Location = new System.Drawing.Point(256, 269);
            this.removeAllButton.Name = "removeAllButton";
            this.removeAllButton.Size = new System.Drawing.Size(119, 25);
            this.removeAllButton.TabIndex = 9;
            this.removeAllButton.Text = "<b><< Remove All</b>";
            this.removeAllButton.Click += new System.EventHandler(this.RemoveAllButtonClick);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(205, 315);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 26);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "<b>OK</b>";
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(312, 315);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(90, 26);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "<b>Cancel</b>";
            this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
            // 
            // DrivingStyleProfileEditor
            // 
            this.ClientSize = new System.Drawing.Size(634, 340);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.removeAllButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.availableZonesTree);
            this.Controls.Add(this.addAllButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.radLabel5);
            this.Controls.Add(this.profileZonesTree);
            this.Controls.Add(this.radLabel4);
            this.Controls.Add(this.criticalSpeed);
            this.Controls.Add(this.allowedSpeed);
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.radLabel3);
            this.Controls.Add(this.profileName);
            this.Controls.Add(this.radLabel1);
            this.Name = "DrivingStyleProfileEditor";
            this.KeyPreview = true;
            this.Load += new System.EventHandler(this.DrivingStyleProfileEditorLoad);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allowedSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criticalSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileZonesTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addAllButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.availableZonesTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.removeAllButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
