/*
 * Pairs a sensor that decodes driving-style events from a route point's STAT0 with a one-checkbox
 * panel that edits its InnerSensor flag. Toggling the box writes the flag straight into the shared
 * sensor instance and raises a SensorChanged vehicle event, so later DecodeState calls see the new
 * value.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using Telerik.WinControls.UI;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public class DrivingStyleSensorSettings : SensorSettingsBase
    {
        private readonly DrivingStyleSensor _sensor;
        private IContainer components;
        private RadCheckBox useInnerSensor;

        public DrivingStyleSensorSettings(DrivingStyleSensor sensor)
        {
            InitializeComponent();
            _sensor = sensor;
            // Set before the handler below is attached, so showing the stored value raises no
            // change event.
            useInnerSensor.Checked = _sensor.InnerSensor;
            useInnerSensor.ToggleStateChanged += (s, e) =>
            {
                _sensor.InnerSensor = useInnerSensor.Checked;
                // No vehicle is passed; only the SensorChanged kind is reported.
                OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DrivingStyleSensorSettings));
            useInnerSensor = new RadCheckBox();
            ((ISupportInitialize)useInnerSensor).BeginInit();
            SuspendLayout();
            resources.ApplyResources(useInnerSensor, "useInnerSensor");
            useInnerSensor.ImageKey = Properties.Resources.OpenCoverSensor_Passive;
            useInnerSensor.Name = "useInnerSensor";
            useInnerSensor.RootElement.AccessibleDescription = resources.GetString("useInnerSensor.RootElement.AccessibleDescription");
            useInnerSensor.RootElement.AccessibleName = resources.GetString("useInnerSensor.RootElement.AccessibleName");
            useInnerSensor.RootElement.Alignment = (ContentAlignment)resources.GetObject("useInnerSensor.RootElement.Alignment");
            useInnerSensor.RootElement.AngleTransform = (float)resources.GetObject("useInnerSensor.RootElement.AngleTransform");
            useInnerSensor.RootElement.FlipText = (bool)resources.GetObject("useInnerSensor.RootElement.FlipText");
            useInnerSensor.RootElement.KeyTip = resources.GetString("useInnerSensor.RootElement.KeyTip");
            useInnerSensor.RootElement.Margin = (Padding)resources.GetObject("useInnerSensor.RootElement.Margin");
            useInnerSensor.RootElement.Padding = (Padding)resources.GetObject("useInnerSensor.RootElement.Padding");
            useInnerSensor.RootElement.Text = resources.GetString("useInnerSensor.RootElement.Text");
            useInnerSensor.RootElement.TextOrientation = (Orientation)resources.GetObject("useInnerSensor.RootElement.TextOrientation");
            useInnerSensor.RootElement.ToolTipText = resources.GetString("useInnerSensor.RootElement.ToolTipText");
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(useInnerSensor);
            Name = "DrivingStyleSensorSettings";
            ((ISupportInitialize)useInnerSensor).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Driving-style events packed into a route point's STAT0.
    /// </summary>
    public class DrivingStyleSensor : SensorBase
    {
        public DrivingStyleSensor()
        {
            Name = Properties.Resources.DrivingStyleSensor_Name;
            // Defaults to on, so a new sensor decodes STAT0 rather than reporting Normal for every
            // point.
            InnerSensor = true;
        }

        public bool InnerSensor { get; set; }

        public State DecodeState(RoutePoint pt)
        {
            // With the inner sensor off, every point reads as Normal.
            if (!InnerSensor) return State.Normal;
            // Bits 5–7 of STAT0. For example, 0x40 gives (0x40 >> 5) & 7 = 2, which is Brake.
            // Results 5–7 have no named member and are returned as bare values.
            return (State)((pt.STAT0 >> 5) & 7);
        }

        /// <summary>
        /// Underlying values equal the three-bit field that DecodeState extracts.
        /// </summary>
        public enum State
        {
            Normal = 0,
            Acceleration = 1,
            Brake = 2,
            SpeedLimit1 = 3,
            SpeedLimit2 = 4,
        }
    }
}
