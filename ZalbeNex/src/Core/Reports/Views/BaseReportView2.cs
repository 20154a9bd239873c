/*
 * A base user control for report parameter views. An interval selector sits above a vehicle tree
 * that has a "Select all" box. The date properties pass through to intervalSelectControl, and the
 * vehicle properties pass through to vehiclesTreeView. SetParams sets one vehicle and both dates.
 * CurrentMapZoneGroups builds zone groups from ReportManager, so ReportManager must be set before
 * it is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalbeNex.Controls;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Data.Vehicles;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.Reports.Views
{
    /// <summary>
    /// Base parameter view with an interval selector above a vehicle tree. Subclasses override
    /// ValidateOptions, FillParams and SetParams.
    /// </summary>
    public class BaseReportView2 : System.Windows.Forms.UserControl, IReportParamsView
    {
        #region VIEW DESIGNER
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Public so that subclasses can change its default interval after this constructor has
        /// run.
        /// </summary>
        public IntervalSelectControl intervalSelectControl;
        private RadLabel kryptonLabel1;
        private RadCheckBox checkAllCheckBox;
        /// <summary>
        /// Public so that subclasses can attach a vehicle filter to it.
        /// </summary>
        public VehiclesTreeView vehiclesTreeView;
        private System.Windows.Forms.Panel panel2;
        protected RadPanel radPanel1;
        #endregion

        /// <summary>
        /// Held for callers only. No shown code here reads it.
        /// </summary>
        private SensorCollection _sensors;
        /// <summary>
        /// A stored flag only; it neither reads nor changes the control's Visible property.
        /// </summary>
        private bool m_IsVisible;

        public SensorCollection Sensors
        {
            get { return _sensors; }
            set { _sensors = value; }
        }

        public bool IsVisible
        {
            get { return m_IsVisible; }
            set { m_IsVisible = value; }
        }
        public IReportManager ReportManager { get; set; }

        public IReportBuilder ReportBuilder { get; set; }

        /// <summary>
        /// The program's zone groups with their zones, as the report manager holds them.
        /// </summary>
        protected MapZoneGroupCollection CurrentMapZoneGroups
        {
            // Reads ReportManager with no null check. It converts the manager's groups and takes
            // the Groups of the first element of the result.
            get { return MapZoneFileCollection.FromGeoZones(ReportManager.GeoZoneGroups)[0].Groups; }
        }

        public BaseReportView2()
        {
            InitializeComponent();
            // Set after InitializeComponent. Subclass constructors run later and may replace it.
            intervalSelectControl.DefaultInterval = IntervalType.Last24Hrs;
        }

        public DateTime BeginDateTime
        {
            get { return intervalSelectControl.BeginDateTime; }

            set
            {
                intervalSelectControl.BeginDateTime = value;
            }
        }

        public DateTime EndDateTime
        {
            get { return intervalSelectControl.EndDateTime; }
            set
            {
                intervalSelectControl.EndDateTime = value;
            }
        }

        /// <summary>
        /// Get or sets list of Vehicles for report
        /// </summary>
        public List<Vehicle> Vehicles
        {
            get
            {
                // Returns the checked vehicles, the same list that SelectedVehicles returns.
                return vehiclesTreeView.CheckedVehicles;
            }
            set
            {
                // The setter reloads the tree, but the getter returns only the selected vehicles,
                // so a read after a write can differ.
                vehiclesTreeView.Vehicles = value;
            }
        }

        /// <summary>
        /// The checked vehicles; setting checks these.
        /// </summary>
        public List<Vehicle> SelectedVehicles
        {
            get { return vehiclesTreeView.CheckedVehicles; }
            // Checks the given vehicles through the tree's CheckVehicles.
            set { vehiclesTreeView.CheckVehicles(value); }
        }

        /// <summary>
        /// The user's access rule limits none of these parameters.
        /// </summary>
        public virtual void ApplyUserRuleSettings()
        {
        }

        private void CheckAllCheckBoxToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Off and Indeterminate both uncheck every vehicle. Only On checks them all.
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
                this.vehiclesTreeView.CheckAll();
            else
                this.vehiclesTreeView.UncheckAll();
        }

        public Vehicle SelectedVehicle
        {
            get
            {
                List<Vehicle> vehicles = vehiclesTreeView.CheckedVehicles;
                // An empty selection gives null. Otherwise the first selected vehicle is returned.
                return vehicles.Count > 0 ? vehicles[0] : null;
            }
            set
            {
                // Null leaves the current selection unchanged.
                if (value != null)
                {
                    // Passes a list holding only this vehicle. Whether other vehicles stay checked
                    // is decided by CheckVehicles.
                    this.vehiclesTreeView.CheckVehicles(new List<Vehicle> { value });
                }
            }
        }

        #region IReportParamsView Members

        /// <summary>
        /// Empty in the base. A subclass copies its own controls into its parameters here.
        /// </summary>
        public virtual void FillParams()
        { }

        /// <summary>
        /// The base accepts any options and returns an empty result.
        /// </summary>
        public virtual ValidationResult ValidateOptions()
        {
            // A new result with nothing added to it.
            ValidationResult ret = new ValidationResult();

            return ret;
        }

        /// <summary>
        /// A null vehicle keeps the current selection, but both dates are still applied.
        /// </summary>
        public virtual void SetParams(Vehicle vehicle, DateTime begin, DateTime end)
        {
            // The vehicle is set first, and then the begin and end dates are passed to the
            // interval control.
            this.SelectedVehicle = vehicle;
            BeginDateTime = begin;
            EndDateTime = end;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Disposes the designer container when there is one, and then calls the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The tree is added to radPanel1 before panel2 and panel1. WinForms docks the last-added
        /// control first, so the two top panels take 60 and 26 pixels and the tree fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.intervalSelectControl = new ZalbeNex.Controls.IntervalSelectControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.kryptonLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.checkAllCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.vehiclesTreeView = new ZalbeNex.Controls.VehiclesTreeView();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAllCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.intervalSelectControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(300, 60);
            this.panel1.TabIndex = 0;
            // 
            // intervalSelectControl
            // 
            this.intervalSelectControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.intervalSelectControl.Location = new System.Drawing.Point(0, 0);
            this.intervalSelectControl.Name = "intervalSelectControl";
            this.intervalSelectControl.Size = new System.Drawing.Size(300, 60);
            this.intervalSelectControl.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkAllCheckBox);
            this.panel2.Controls.Add(this.kryptonLabel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 60);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(300, 26);
            this.panel2.TabIndex = 1;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(3, 4);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(50, 18);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Text = "Vehicles:";
            // 
            // checkAllCheckBox
            // 
            this.checkAllCheckBox.Location = new System.Drawing.Point(200, 4);
            this.checkAllCheckBox.Name = "checkAllCheckBox";
            this.checkAllCheckBox.Size = new System.Drawing.Size(90, 18);
            this.checkAllCheckBox.TabIndex = 1;
            this.checkAllCheckBox.Text = "Select all";
            this.checkAllCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.CheckAllCheckBoxToggleStateChanged);
            // 
            // vehiclesTreeView
            // 
            this.vehiclesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vehiclesTreeView.Location = new System.Drawing.Point(0, 86);
            this.vehiclesTreeView.Name = "vehiclesTreeView";
            this.vehiclesTreeView.Size = new System.Drawing.Size(300, 314);
            this.vehiclesTreeView.TabIndex = 2;
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.vehiclesTreeView);
            this.radPanel1.Controls.Add(this.panel2);
            this.radPanel1.Controls.Add(this.panel1);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanel1.Location = new System.Drawing.Point(0, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(300, 400);
            this.radPanel1.TabIndex = 0;
            // 
            // BaseReportView2
            // 
            this.Controls.Add(this.radPanel1);
            this.Name = "BaseReportView2";
            this.Size = new System.Drawing.Size(300, 400);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAllCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.radPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
