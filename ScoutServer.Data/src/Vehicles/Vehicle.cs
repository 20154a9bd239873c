/*
 * Pairs a vehicle id and registration number with the Terminal object mounted on it; the
 * constructors only copy their arguments into the properties.
 */
using ScoutServer.Data.Terminals;

namespace ScoutServer.Data.Vehicles
{
    public class Vehicle
    {
        public int VehicleId { get; set; }

        public string GosNo { get; set; }

        public Terminal Terminal { get; set; }

        public Vehicle()
        {
        }

        public Vehicle(int vehicleId, string gosNo, Terminal terminal)
        {
            this.VehicleId = vehicleId;
            this.GosNo = gosNo;
            this.Terminal = terminal;
        }
    }
}
