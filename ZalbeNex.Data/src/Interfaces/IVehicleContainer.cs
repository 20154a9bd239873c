/*
 * Takes vehicles through UpdateVehicles and offers a separate ApplyChanges call.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.Interfaces
{
	public interface IVehicleContainer
	{
		void UpdateVehicles(IEnumerable<Vehicle> vehicles);

		void ApplyChanges();
	}
}
