/*
 * Sensor options: a VehicleChangedResult for each changed Vehicle, keyed by vehicle.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.Interfaces.Options
{
	public interface ISensorsOptions : IOptions
	{
		Dictionary<Vehicle, VehicleChangedResult> ChangedVehicles { get; }
	}
}
