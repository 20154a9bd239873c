/*
 * Describes a fuel level sensor in a device profile with its fuel report options, and finds a
 * vehicle's main or additional fuel sensor in its terminal profile's sensor list. Every new sensor
 * is a main one until MakeAdditional renames it and sets IsAdditional, which is the flag the two
 * lookups filter on.
 */
using System.Linq;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public class FuelSensor : SensorBase
    {
        public ReportFuelSensorOptions Options { get; set; }

        public bool IsAdditional { get; set; }

        public string AdditionalConsumerName { get; set; }

        public int AdditionalConsumerSensor { get; set; }

        public FuelSensor()
        {
            Name = Properties.Resources.FuelSensor_FuelSensor;
            Options = new ReportFuelSensorOptions { AinCollection = ReportFuelOptions.InitAinCollection() };
        }

        public void MakeAdditional()
        {
            Name = Properties.Resources.FuelSensor_FuelAdditionalSensor;
            IsAdditional = true;
        }

        /// <summary>
        /// Returns null when there is no main sensor; if there are several, the first in list order
        /// is returned.
        /// </summary>
        public static FuelSensor GetFuelSensor(Vehicle vehicle)
        {
            return
                vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>().Where(s => s.IsAdditional == false).
                    FirstOrDefault();;
        }

        public static FuelSensor GetAdditionalFuelSensor(Vehicle vehicle)
        {
            return
                vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>().Where(s => s.IsAdditional == true).
                    FirstOrDefault();
        }
    }
}
