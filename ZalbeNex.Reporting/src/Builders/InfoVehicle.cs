/*
 * Groups a route, a vehicle, their sensor objects and fuel figures in settable properties, with no
 * logic, so they can be passed around as one internal object.
 */
using ZalbeNex.Data.DeviceProfiles.Sensors;
using Route = ZalbeNex.Data.Routes.Route;
using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

namespace ZalbeNex.Reporting.Builders
{
    internal class InfoVehicle
    {
        public Route Route { get; set; }
        public Vehicle Vehicle { get; set; }
        public MotorSensor MotorSensor { get; set; }
        public FuelSensor FuelSensor { get; set; }
        public FuelSensor AdditionalFuelSensor { get; set; }
        public FuelCalculationSesnor FuelCalculationSesnor { get; set; }

        /// <summary>
        /// Nothing here computes or checks these values; each stays at zero until set.
        /// </summary>
        public double BeginFuelVolume { get; set; }
        public double EndFuelVolume { get; set; }
        public double FillingVolume { get; set; }
        public double DragingVolume { get; set; }
        public int CountFilling { get; set; }
        public int CountDraging { get; set; }

        public double TralStage { get; set; }
    }

}
