/*
 * A checkbox tree of zone groups and their zones, used to pick zones. Assigning MapZoneGroups
 * rebuilds the tree with two levels: each group node is tagged with its group and each child node
 * with its zone, so later reads find the objects through Tag. Check changes go through
 * ZonesTreeNodeCheckedChanged, which cascades a state to children or keeps a single top-level
 * check, depending on MultiSelect and CascadeSelection. SelectedZones and Source both read the
 * check state back through GetSelectedZone, which returns new MapZone objects rather than the
 * tagged ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.MapZones;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.Views
{
    /// <summary>
    /// Дерево выделения зон.
    /// </summary>
    public class MapZonesView : UserControl
    {
        /// <summary>
        /// Holds the last assigned collection; the getter returns it as is, and it stays null until
        /// it is assigned.
        /// </summary>
        private MapZoneGroupCollection _mapZoneGroups;

        private IContainer components;
        private RadTreeView zonesTree;
        public ImageList imageList;

        #region Properies

        public MapZoneGroupCollection MapZoneGroups
        {
            get
            {
                return _mapZoneGroups;
            }
            set
            {
                _mapZoneGroups = value;
                // Clearing first keeps repeated assignments from stacking duplicate groups; a null
                // collection throws in the loop below after the tree is already empty.
                zonesTree.Nodes.Clear();
                foreach (var group in _mapZoneGroups)
                {
                    var node = AddNodeToTree(zonesTree.Nodes, group.Name, group);
                    // Image 0 marks groups and image 1 marks zones, so the image list loaded from
                    // resources must hold at least two images.
                    node.Image = imageList.Images[0];
                    foreach (var zone in group.Zones)
                    {
                        var zoneNode = AddNodeToTree(node.Nodes, zone.Name, zone);
                        zoneNode.Image = imageList.Images[1];
                    }
                }
            }
        }

        /// <summary>
        /// Set to true in the constructor; it drives both the check handler and how GetSelectedZone
        /// reads a top-level node.
        /// </summary>
        public bool CascadeSelection { get; set; }

        /// <summary>
        /// Set to true in the constructor; when false, the check handler keeps to a single checked
        /// top-level node.
        /// </summary>
        public bool MultiSelect { get; set; }

        /// <summary>
        /// Выделенные зоны
        /// </summary>
        public IMapZone[] SelectedZones
        {
            get
            {
                return GetSelectedZone();
            }
        }

        /// <summary>
        /// The zones shown checked: setting it checks the zones of the tree that it holds.
        /// </summary>
        public IEnumerable<IMapZone> Source
        {
            get
            {
                return GetSelectedZone();
            }
            set
            {
                // Only second-level nodes tagged with a zone are visited; top-level nodes are not
                // set here. Matching is by IdZone, so a value holding zone 5 checks every zone
                // node with IdZone 5 across groups, and a null value unchecks them all.
                foreach (var zoneNode in zonesTree.Nodes.SelectMany(n => n.Nodes).Where(n => n.Tag is IMapZone))
                {
                    zoneNode.Checked = value != null && value.Any(z => z.IdZone == ((IMapZone)zoneNode.Tag).IdZone);
                }
            }
        }

        #endregion

        #region .ctor

        public MapZonesView()
        {
            InitializeComponent();

            Text = Resources.IDS_MAP_ZONE_CAPTION;

            CascadeSelection = true;
            MultiSelect = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The result holds new MapZone copies carrying only the zone's id and name. A top-level node is
        /// taken whole only when cascading is on, the node is checked and its Tag is an IMapZone.
        /// In every other case its checked children are collected, and a checked child group adds
        /// all of its zones. A zone reached by two paths is added twice.
        /// </summary>
        private MapZone[] GetSelectedZone()
        {
            var list = new List<MapZone>();
            foreach (var node in zonesTree.Nodes)
            {
                if (CascadeSelection && node.CheckState == Telerik.WinControls.Enumerations.ToggleState.On && node.Tag is IMapZone)
                {
                    var mz = node.Tag as IMapZone;
                    list.Add(new MapZone { IdZone = mz.IdZone, Name = mz.ZoneName });
                }
                else
                {
                    foreach (var subNode in node.Nodes)
                    {
                        if (subNode.CheckState == Telerik.WinControls.Enumerations.ToggleState.On)
                        {
                            if (subNode.Tag is IMapZone)
                            {
                                var mz = subNode.Tag as IMapZone;
                                list.Add(new MapZone { IdZone = mz.IdZone, Name = mz.ZoneName });
                            }
                            if (subNode.Tag is MapZoneGroup)
                            {
                                var mzg = subNode.Tag as MapZoneGroup;
                                foreach (var mz in mzg.Zones)
                                {
                                    list.Add(new MapZone { IdZone = mz.IdZone, Name = mz.ZoneName });
                                }
                            }
                        }
                    }
                }
            }
            return list.ToArray();
        }

        private RadTreeNode AddNodeToTree(RadTreeNodeCollection nodes, string text, object item)
        {
            // A null text becomes an empty label; the item kept in Tag is what the selection and
            // Source code later read back.
            var newNode = new RadTreeNode {Text = text ?? "", Tag = item};
            nodes.Add(newNode);
            return newNode;
        }

        #endregion

        #region UIEvents

        /// <summary>
        /// Runs on every check change of the tree, including changes it makes itself, as when it
        /// sets a child's state.
        /// </summary>
        private void ZonesTreeNodeCheckedChanged(object sender, RadTreeViewEventArgs e)
        {
            RadTreeNode checkedNode = e.Node;
            if (sender is RadTreeView)
            {
                // In single-select mode only top-level nodes are scanned, and the loop stops after
                // unchecking the first other checked one it finds.
                if (!MultiSelect)
                {
                    foreach (RadTreeNode node in ((RadTreeView)sender).Nodes)
                    {
                        if (node != checkedNode && node.CheckState == Telerik.WinControls.Enumerations.ToggleState.On)
                        {
                            node.CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;
                            break;
                        }
                    }
                }
                else
                {
                    // Only the direct children take the new state of the changed node; deeper
                    // levels are not walked here.
                    if (CascadeSelection)
                    {
                        foreach (var nodeGroup in checkedNode.Nodes)
                        {
                            nodeGroup.CheckState = checkedNode.CheckState;
                        }           
                    }
                    else if (checkedNode.Nodes.Count > 0)
                    {
                        foreach (var nodeGroup in ((RadTreeView) sender).Nodes)
                        {
                            if (nodeGroup.CheckState != Telerik.WinControls.Enumerations.ToggleState.On)
                            {
                                if (e.Node.ParentNode != null)
                                    e.Node.ParentNode.Checked = false;
                                break;
                            }
                        }
                    }
 
                }
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released on an explicit dispose, which includes the
            // image list created in that container.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapZonesView));
            this.zonesTree = new Telerik.WinControls.UI.RadTreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.zonesTree)).BeginInit();
            this.SuspendLayout();
            // 
            // zonesTree
            // 
            this.zonesTree.CheckBoxes = true;
            this.zonesTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zonesTree.Location = new System.Drawing.Point(0, 0);
            this.zonesTree.Name = "zonesTree";
            this.zonesTree.Size = new System.Drawing.Size(352, 373);
            this.zonesTree.TabIndex = 0;
            this.zonesTree.NodeCheckedChanged += this.ZonesTreeNodeCheckedChanged;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // MapZonesView
            // 
            this.Controls.Add(this.zonesTree);
            this.Name = "MapZonesView";
            this.Size = new System.Drawing.Size(352, 373);
            ((System.ComponentModel.ISupportInitialize)(this.zonesTree)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
