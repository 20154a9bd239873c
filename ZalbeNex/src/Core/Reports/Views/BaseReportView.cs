/*
 * Builds a report-parameters panel with a date interval selector stacked above a vehicle tree, and
 * the vehicle comes from the selected tree node. Assigning Vehicles stores the list and rebuilds
 * the tree through FillVehiclesList. SetParams pushes the dates into the interval control.
 * Subclasses override FillParams, ValidateOptions and ApplyUserRuleSettings, whose base versions
 * do nothing or return a ValidationResult built from false and an empty string. Sensors,
 * ReportManager and ReportBuilder only store and return references.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZalbeNex.Controls;
using ZalbeNex.Controls.Common;
using ZalbeNex.Data;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using Telerik.WinControls.UI;
using System.Linq;

#endregion

namespace ZalbeNex.Core.Reports.Views
{
    public class BaseReportView : UserControl, IReportParamsView
    {
        /// <summary>
        /// Both dates are read straight from the interval control, and the setters discard their
        /// value, so dates can only be changed through SetParams.
        /// </summary>
        public DateTime BeginDateTime { get { return intervalSelectControl.BeginDateTime; } set { } }
        public DateTime EndDateTime { get { return intervalSelectControl.EndDateTime; } set { } }
        public SensorCollection Sensors
        {
            get { return _sensors; }
            set { _sensors = value; }
        }

        public IReportManager ReportManager
        {
            get { return _reportManager; }
            set { _reportManager = value; }
        }

        public IReportBuilder ReportBuilder
        {
            get { return _reportBuilder; }
            set { _reportBuilder = value; }
        }

        /// <summary>
        /// Returns the selected node's Value as a Vehicle, or null when no node is selected or its
        /// Value is not a Vehicle; the setter discards its value.
        /// </summary>
        public Vehicle SelectedVehicle  {
            get
            {
                RadTreeNode node = treeViewVehicles.SelectedNode;
                if (node != null)
                    return node.Value as Vehicle;

                return null;
            }
            set {}
        }

        /// <summary>
        /// The selected vehicle, as a list; empty when none is selected.
        /// </summary>
        public List<Vehicle> SelectedVehicles
        {
            // A new list is built on each read, so a caller changing it does not change the
            // selection.
            get { return SelectedVehicle == null ? new List<Vehicle>() : new List<Vehicle> { SelectedVehicle }; }
            set { }
        }

        /// <summary>
        /// The user's access rule limits none of these parameters.
        /// </summary>
        public virtual void ApplyUserRuleSettings()
        {
        }

        bool _isVisible;
        public bool IsVisible
        {
            get { return true; }
            set { _isVisible = value; }
        }
        
        #region Data    
        SensorCollection _sensors;
        IReportManager _reportManager;
        IReportBuilder _reportBuilder;

        private IContainer components;
        private RadPanel panel1;
        public IntervalSelectControl intervalSelectControl;
        private Panel flowLayoutPanel1;
        private RadLabel kryptonLabel1;
        public RadTreeView treeViewVehicles;
        private RadPanel radPanel1;
        #endregion

        #region Methods        
        
        public BaseReportView()
        {       
            InitializeComponent();            
        }

        protected void FillVehiclesList()
        {
            // Clearing first means every call rebuilds the tree from the current Vehicles list
            // instead of appending to it.
            treeViewVehicles.Nodes.Clear();
            

            // Right after the clear the tree has no nodes, so All is true for every vehicle and
            // the whole Vehicles list passes through; a null Vehicles makes Where throw.
            List<Vehicle> vehiclesWithTrips =Vehicles.Where(v => treeViewVehicles.Nodes.All(n => (!n.Value.Equals(v)))).ToList();
            treeViewVehicles.FillVehiclesTree(vehiclesWithTrips);
            SelectedVehicle = HierarchyAccessor.LastSelectedVehicle;
        }

        public virtual void FillParams()
        {
        }

        public virtual ValidationResult ValidateOptions()
        {
            ValidationResult result = new ValidationResult(false, "");

            return result;
        }

        /// <summary>
        /// The base version applies only the dates and ignores the vehicle argument.
        /// </summary>
        public virtual void SetParams(Vehicle vehicle, DateTime begin, DateTime end)
        {
            intervalSelectControl.BeginDateTime = begin;
            intervalSelectControl.EndDateTime = end;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, and base.Dispose
            // runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Telerik.WinControls.UI.RadPanel();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.intervalSelectControl = new ZalbeNex.Controls.IntervalSelectControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.Panel();
            this.kryptonLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.treeViewVehicles = new Telerik.WinControls.UI.RadTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewVehicles)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeViewVehicles);
            this.panel1.Controls.Add(this.kryptonLabel1);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.radPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.TabIndex = 0;
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.intervalSelectControl);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(200, 125);
            this.radPanel1.TabIndex = 0;
            // 
            // intervalSelectControl
            // 
            this.intervalSelectControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.intervalSelectControl.Name = "intervalSelectControl";
            this.intervalSelectControl.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(200, 10);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.TabIndex = 2;
            // 
            // treeViewVehicles
            // 
            this.treeViewVehicles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewVehicles.Name = "treeViewVehicles";
            this.treeViewVehicles.TabIndex = 3;
            // 
            // BaseReportView
            // 
            this.Controls.Add(this.panel1);
            this.Name = "BaseReportView";
            this.Size = new System.Drawing.Size(200, 623);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewVehicles)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private List<Vehicle> _vehicles;

        /// <summary>
        /// Setting the vehicles fills the tree with them.
        /// </summary>
        public List<Vehicle> Vehicles
        {
            get { return _vehicles; }
            set
            {
                // The field is assigned before the refill because FillVehiclesList reads Vehicles.
                _vehicles = value;
                FillVehiclesList();
            }
        }
    }
}
