/*
 * A user control that builds one dynamic map zone per vehicle from a radius and an expiry time
 * picked by the user, and shows those vehicles in a checkable tree. Assigning Vehicles reads the
 * current radius and time, builds the zone list and hands the same vehicles to the tree. Zones
 * then filters that stored list down to the vehicles checked in the tree. Because zones are built
 * only on assignment, editing the radius or time afterwards changes nothing until Vehicles is
 * assigned again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Scout.Common;
using ZalbeNex.Common;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.Views
{
    public class DynamicMapZonesView : UserControl
    {
        /// <summary>
        /// Starts empty, so Zones yields an empty array until Vehicles has been assigned.
        /// </summary>
        private List<DynamicMapZone> _zones = new List<DynamicMapZone>();

        #region Components

        private IContainer components;
        private ZalbeNex.Controls.VehiclesTreeView vehiclesTree;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadSpinEditor dynamicZoneRadius;
        private Telerik.WinControls.UI.RadPanel dynamicZoneParams;
        private Telerik.WinControls.UI.RadDateTimePicker dynamicZoneLifeTime;
        private Telerik.WinControls.UI.RadLabel radLabel2;

        #endregion

        #region .ctor

        public DynamicMapZonesView()
        {
            InitializeComponent();

            Text = Resources.DYNAMIC_ZONE_STR;

            // The picker is bounded to today through the start of tomorrow, and its first value is
            // now shifted by the minute offset that MinuteArray.Down returns for the current
            // minute.
            MinuteArray arr = new MinuteArray(1, 60, 1);
            dynamicZoneLifeTime.MinDate = DateTime.Today;
            dynamicZoneLifeTime.MaxDate = DateTime.Today.AddDays(1);
            dynamicZoneLifeTime.Value   = DateTime.Now.AddMinutes(arr.Down(DateTime.Now.Minute));
        }
        #endregion

        #region Properies

        public List<Vehicle> Vehicles {
            get {
                return vehiclesTree.Vehicles;
            }
            set {
                // The spinner allows 100 to 20000 with no decimal places, so this cast drops no
                // fraction.
                int radius = (int)dynamicZoneRadius.Value;
                // The lifetime is the span in minutes from now until the picked time, rounded up.
                int minutes = (int)Math.Ceiling((dynamicZoneLifeTime.Value - DateTime.Now).TotalMinutes);
                // A picked time that is not after now is treated as a full hour.
                if (minutes < 1)
                    minutes = 60;
                // The zones are built here, with the radius and minutes captured above; the tree
                // shows their vehicles. A null value throws here.
                _zones = value.Select(v => new DynamicMapZone(v, radius, minutes)).ToList();
                // The tree receives the same list, so Vehicles reads back what the tree holds.
                vehiclesTree.Vehicles = value;
            }
        }

        /// <summary>
        /// The zones of the vehicles checked in the tree.
        /// </summary>
        public IMapZone[] Zones
        {
            get
            {
                var vehicles = vehiclesTree.CheckedVehicles;
                // A zone is kept when its generating vehicle is among the checked ones; with three
                // vehicles assigned and two checked, two zones come back.
                return _zones.Where(z => vehicles.Contains(z.GeneratingVehicle)).ToArray<IMapZone>();
            }
        }

        
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released on an explicit dispose; the base class handles
            // the rest.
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
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.dynamicZoneRadius = new Telerik.WinControls.UI.RadSpinEditor();
            this.dynamicZoneParams = new Telerik.WinControls.UI.RadPanel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.dynamicZoneLifeTime = new Telerik.WinControls.UI.RadDateTimePicker();
            this.vehiclesTree = new ZalbeNex.Controls.VehiclesTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynamicZoneRadius)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynamicZoneParams)).BeginInit();
            this.dynamicZoneParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynamicZoneLifeTime)).BeginInit();
            this.dynamicZoneLifeTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // radLabel1
            // 
            this.radLabel1.BackColor = System.Drawing.Color.Transparent;
            this.radLabel1.Location = new System.Drawing.Point(3, 7);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Padding = new System.Windows.Forms.Padding(2);
            this.radLabel1.Size = new System.Drawing.Size(177, 20);
            this.radLabel1.TabIndex = 1;
            this.radLabel1.Text = "Радиус динамической зоны, м.";
            // 
            // dynamicZoneRadius
            // 
            this.dynamicZoneRadius.DecimalPlaces = 0;
            this.dynamicZoneRadius.InterceptArrowKeys = true;
            this.dynamicZoneRadius.InterceptMouseWheel = false;
            this.dynamicZoneRadius.Location = new System.Drawing.Point(186, 5);
            this.dynamicZoneRadius.Maximum = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.dynamicZoneRadius.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.dynamicZoneRadius.Name = "dynamicZoneRadius";
            this.dynamicZoneRadius.Size = new System.Drawing.Size(71, 20);
            this.dynamicZoneRadius.SpinAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.dynamicZoneRadius.TabIndex = 2;
            this.dynamicZoneRadius.TabStop = false;
            this.dynamicZoneRadius.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // dynamicZoneParams
            // 
            this.dynamicZoneParams.Controls.Add(this.radLabel2);
            this.dynamicZoneParams.Controls.Add(this.dynamicZoneLifeTime);
            this.dynamicZoneParams.Controls.Add(this.dynamicZoneRadius);
            this.dynamicZoneParams.Controls.Add(this.radLabel1);
            this.dynamicZoneParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.dynamicZoneParams.Location = new System.Drawing.Point(0, 0);
            this.dynamicZoneParams.Name = "dynamicZoneParams";
            this.dynamicZoneParams.PanelElement.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.dynamicZoneParams.Size = new System.Drawing.Size(352, 67);
            this.dynamicZoneParams.TabIndex = 3;
            // 
            // radLabel2
            // 
            this.radLabel2.BackColor = System.Drawing.Color.Transparent;
            this.radLabel2.Location = new System.Drawing.Point(3, 34);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Padding = new System.Windows.Forms.Padding(2);
            this.radLabel2.Size = new System.Drawing.Size(124, 20);
            this.radLabel2.TabIndex = 3;
            this.radLabel2.Text = "Время жизни до до";
            // 
            // dynamicZoneLifeTime
            // 
            this.dynamicZoneLifeTime.LeftMargin = 10;
            this.dynamicZoneLifeTime.Location = new System.Drawing.Point(133, 34);
            this.dynamicZoneLifeTime.Name = "dynamicZoneLifeTime";
            this.dynamicZoneLifeTime.Size = new System.Drawing.Size(124, 20);
            this.dynamicZoneLifeTime.TabIndex = 3;
            this.dynamicZoneLifeTime.TabStop = false;
            this.dynamicZoneLifeTime.Text = "07.10.2015 14:52:46";
            this.dynamicZoneLifeTime.Value = new System.DateTime(2015, 10, 7, 14, 52, 46, 936);
            // 
            // vehiclesTree
            // 
            this.vehiclesTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vehiclesTree.Location = new System.Drawing.Point(0, 67);
            this.vehiclesTree.Name = "vehiclesTree";
            this.vehiclesTree.Size = new System.Drawing.Size(352, 306);
            this.vehiclesTree.TabIndex = 2;
            // 
            // DynamicMapZonesView
            // 
            this.Controls.Add(this.vehiclesTree);
            this.Controls.Add(this.dynamicZoneParams);
            this.Name = "DynamicMapZonesView";
            this.Size = new System.Drawing.Size(352, 373);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynamicZoneRadius)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynamicZoneParams)).EndInit();
            this.dynamicZoneParams.ResumeLayout(false);
            this.dynamicZoneParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dynamicZoneLifeTime)).EndInit();
            this.dynamicZoneLifeTime.ResumeLayout(false);
            this.dynamicZoneLifeTime.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
