using System.Windows.Forms;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Base of the sensor settings views: a view raises VehicleChanged through OnVehicleChanged
    /// whenever an edit changes its sensor.
    /// </summary>
    public class SensorSettingsBase : UserControl, ISensorSettingsView
    {
        public event VehicleChangedEventHandler VehicleChanged;

        protected void OnVehicleChanged(object sender, VehicleChangedEventArgs e)
        {
            var handler = VehicleChanged;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Takes a change made elsewhere into the view; the views that show more than their sensor
        /// override it.
        /// </summary>
        public virtual void ApplyVehicleChanges(object sender, VehicleChangedEventArgs e)
        {
        }
    }
}
