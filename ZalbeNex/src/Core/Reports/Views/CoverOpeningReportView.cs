/*
 * A report parameter view for cover-opening reports. It keeps the base view's layout and behavior,
 * but narrows the vehicle tree to vehicles whose terminal profile has an OpenCoverSensor. It also
 * defaults the interval to the current month.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Controls;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.DeviceProfiles.Sensors;

namespace ZalbeNex.Core.Reports.Views
{
    public class CoverOpeningReportView : BaseReportView2
    {
        #region Constructor

        public CoverOpeningReportView()
        {
            // Runs after the base constructor, and the filter is attached once this call returns.
            InitializeComponent();
            // The tree lists only vehicles with a cover sensor.
            this.vehiclesTreeView.FilterVehicles += c => c.Terminal.Profile.Sensors.GetSensor<OpenCoverSensor>() != null;
        }

        #endregion

        #region Private Properties and Variables

        /// <summary>
        /// A container separate from the base class's private one. It is disposed here before the
        /// base Dispose runs.
        /// </summary>
        IContainer components;

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds no checks beyond the base.
        /// </summary>
        public override ValidationResult ValidateOptions()
        {
            // Whatever result the base returns is passed through unchanged.
            ValidationResult ret = base.ValidateOptions();

            return ret;
        }

        #endregion

        #region Protected Methods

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
        /// Runs after the base constructor, so CurrentMonth replaces the base default of Last24Hrs.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            SuspendLayout();
            // 
            // FuelInterval7Control
            // 
            Name = "FuelInterval7Control";
            intervalSelectControl.DefaultInterval = IntervalType.CurrentMonth;
            ResumeLayout(false);
        }

        #endregion
    }
}
