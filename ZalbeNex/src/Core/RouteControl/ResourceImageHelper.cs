using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.RouteControl
{
    /// <summary>
    /// The image of a vehicle's state in the online window's image list: coloured marks for transport,
    /// lamps for the other kinds of vehicles; green on the move, orange standing, red without fresh data.
    /// </summary>
    public class ResourceImageHelper
    {
        private const int Green = 1;
        private const int GreenLamp = 7;

        private readonly VehicleType _type;

        public ResourceImageHelper(VehicleType type)
        {
            _type = type;
        }

        public int VehicleStateIndex(Vehicle vehicle)
        {
            var state = !vehicle.IsOnLine ? 2 : vehicle.Speed > 0 ? 0 : 1;
            return (_type == VehicleType.Transport ? Green : GreenLamp) + state;
        }
    }
}
