/*
 * Database options: a path and a SeasoneTime value, plus calls that take terminal, vehicle and
 * sensor collections to update.
 */
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.Interfaces
{
	public interface IOldDatabaseOptions
	{
		string DatabasePath { get; }

		SeasoneTime Seasone { get; }

		void UpdateTerminals(TerminalCollection terminals);

		void UpdateVehicles(VehicleCollection vehicles);

		void UpdateSensors(SensorCollection sensors);
	}
}
