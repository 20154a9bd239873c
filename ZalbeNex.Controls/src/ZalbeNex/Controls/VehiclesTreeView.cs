/*
 * A Windows Forms user control that wraps a Telerik RadTreeView and lists vehicles as checkable
 * nodes grouped by GroupName. Assigning Vehicles rebuilds the tree through FillVehicles and
 * applies any FilterVehicles handlers. Group nodes keep their IGrouping in Tag and vehicle nodes
 * keep their Vehicle, and the internal checked handler relies on that split to tell them apart.
 * Checking a group pushes the same state to its children, and only vehicle-node changes are
 * forwarded to NodeCheckedChanged. The checking methods act on nodes that already exist, so they
 * only take effect after Vehicles has been set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Controls.Properties;
using ZalbeNex.Data.Vehicles;
using Telerik.WinControls.UI;

namespace ZalbeNex.Controls
{
    public class VehiclesTreeView : UserControl
    {
        /// <summary>
        /// Raised only for nodes that are not groups, because group-node changes return early in
        /// VehiclesTreeViewNodeCheckedChanged.
        /// </summary>
        public event RadTreeView.RadTreeViewEventHandler NodeCheckedChanged;

        /// <summary>
        /// Tells whether a vehicle is listed; with several handlers, one is listed when all of them agree.
        /// </summary>
        public event Func<Vehicle, bool> FilterVehicles;

        #region Properties

        public RadTreeView TreeView
        {
            get { return radTreeView; }
        }

        private List<Vehicle> _vehicles;

        public List<Vehicle> Vehicles
        {
            get { return _vehicles; }
            set
            {
                // The stored list stays unfiltered even when FilterVehicles hides some entries.
                // Assigning null leaves the tree empty.
                _vehicles = value;

                SuspendLayout();
                FillVehicles(_vehicles);
                ResumeLayout(true);
            }
        }

        public List<Vehicle> CheckedVehicles
        {
            get { return radTreeView.GetCheckedNodes<Vehicle>().ToList(); }
        }

        public List<VehicleGroup> CheckedVehiclesByGroups
        {
            get
            {
                var checkedVehicles = CheckedVehicles;
                // GroupBy keeps groups in the order their keys first appear, so this ordering can
                // differ from the sorted tree. For example, checked vehicles A(g2), B(g1), C(g2)
                // give g2[A,C] and then g1[B].
                var vehicleGroups = checkedVehicles.GroupBy(o => o.GroupName);
                var vehicleGroupDataSource = new List<VehicleGroup>();

                VehicleGroup vehicleGroup;
                foreach (var groupedVehicles in vehicleGroups)
                {
                    vehicleGroup = new VehicleGroup(groupedVehicles.Key);

                    foreach (var vehicle in groupedVehicles)
                        vehicleGroup.Vehicles.Add(vehicle);

                    vehicleGroupDataSource.Add(vehicleGroup);
                }

                return vehicleGroupDataSource;
            }
        }

        #endregion

        #region Constructors

        public VehiclesTreeView()
        {
            InitializeComponent();

            radTreeView.NodeCheckedChanged += new RadTreeView.TreeViewEventHandler(VehiclesTreeViewNodeCheckedChanged);
        }

        #endregion

        #region Methods

        private void FillVehicles(IEnumerable<Vehicle> vehicles)
        {
            radTreeView.Nodes.Clear();

            if (vehicles == null)
                return;
            // Each handler is called through GetInvocationList because invoking the multicast
            // delegate directly would return only the last handler's result. A vehicle stays only
            // if every handler returns true.
            if (FilterVehicles != null)
                vehicles = vehicles.Where(v => FilterVehicles.GetInvocationList().Cast<Func<Vehicle, bool>>().All(filter => filter(v)));

            // Sorting before grouping puts the groups in GroupName order, and each group's
            // vehicles are then ordered by GosNumber below.
            var groupedVehicles = vehicles.OrderBy(o => o.GroupName).GroupBy(o => o.GroupName);

            var haveVehiclesWithOutGroup = false;
            // Holds the group whose key equals Resources.GroupUndefined so it can be added after
            // all the others.
            var tmpNode = new RadTreeNode();

            foreach (var grp in groupedVehicles)
            {
                var node = new RadTreeNode(grp.Key)
                {
                    Tag = grp,
                    ShowCheckBox = true
                };

                foreach (var veh in grp.OrderBy(o => o.GosNumber))
                {
                    var carNode = new RadTreeNode(veh.GosNumber)
                    {
                        Tag = veh,
                        ShowCheckBox = true
                    };

                    node.Nodes.Add(carNode);
                }

                // For example, groups "A", undefined and "C" end up shown as A, C, then the
                // undefined group.
                if (grp.Key != Resources.GroupUndefined)
                {
                    radTreeView.Nodes.Add(node);
                    continue;
                }

                haveVehiclesWithOutGroup = true;
                tmpNode = node;
            }

            if (haveVehiclesWithOutGroup)
                radTreeView.Nodes.Insert(radTreeView.Nodes.Count, tmpNode);
        }

        /// <summary>
        /// Only top-level group nodes are set here; their children follow through the group branch
        /// of VehiclesTreeViewNodeCheckedChanged.
        /// </summary>
        public void CheckAll()
        {
            foreach (var node in radTreeView.Nodes)
            {
                node.Checked = true;
            }
        }

        /// <summary>
        /// Only second-level nodes are examined, and matches use List.Contains. Nodes that do not
        /// match keep their current state, so call UncheckAll first if an exact selection is
        /// needed.
        /// </summary>
        public void CheckVehicles(List<Vehicle> vehicles)
        {
            foreach (var node in radTreeView.Nodes)
            {
                CheckNode(node.Nodes, vehicles);
            }
        }

        private void CheckNode(RadTreeNodeCollection radTreeNodeCollection, List<Vehicle> vehicles)
        {
            Vehicle vehicle;
            foreach (var node in radTreeNodeCollection)
            {
                vehicle = node.Tag as Vehicle;
                if (vehicle != null && vehicles.Contains(vehicle))
                {
                    node.Checked = true;
                    // Expanding the parent group makes the newly checked vehicle visible.
                    if (!node.Parent.Expanded)
                        node.Parent.Expand();
                }
            }
        }

        public void UncheckAll()
        {
            foreach (var node in radTreeView.Nodes)
            {
                node.Checked = false;
            }
        }

        #endregion

        #region Events Handlers

        private void VehiclesTreeViewNodeCheckedChanged(object sender, RadTreeViewEventArgs e)
        {
            var node = e.Node;

            var check = node.Checked;
            // Group nodes are recognised by the Tag type that FillVehicles gives them.
            if (node.Tag is IGrouping<string, Vehicle>)
            {
                SuspendLayout();

                foreach (var childNode in node.Nodes)
                    childNode.Checked = check;

                ResumeLayout(false);
                return;
            }

            if (NodeCheckedChanged != null)
                NodeCheckedChanged(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The handler is detached before the designer components are disposed.
            radTreeView.NodeCheckedChanged -= new RadTreeView.TreeViewEventHandler(VehiclesTreeViewNodeCheckedChanged);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components;
        private RadTreeView radTreeView;

        private void InitializeComponent()
        {
            this.radTreeView = new Telerik.WinControls.UI.RadTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.radTreeView)).BeginInit();
            this.SuspendLayout();
            // 
            // radTreeView
            // 
            this.radTreeView.BackColor = System.Drawing.SystemColors.Window;
            this.radTreeView.CheckBoxes = true;
            this.radTreeView.Cursor = System.Windows.Forms.Cursors.Default;
            this.radTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radTreeView.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.radTreeView.ForeColor = System.Drawing.Color.Black;
            this.radTreeView.FullRowSelect = true;
            this.radTreeView.Location = new System.Drawing.Point(0, 0);
            this.radTreeView.Name = "radTreeView";
            this.radTreeView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radTreeView.RootElement.ForeColor = System.Drawing.Color.Black;
            this.radTreeView.ShowLines = true;
            this.radTreeView.Size = new System.Drawing.Size(150, 150);
            this.radTreeView.TabIndex = 0;
            this.radTreeView.Text = "radTreeView1";
            // 
            // VehiclesUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.radTreeView);
            this.Name = "VehiclesUserControl";
            ((System.ComponentModel.ISupportInitialize)(this.radTreeView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
