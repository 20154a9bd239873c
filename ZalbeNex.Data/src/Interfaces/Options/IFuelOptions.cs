/*
 * Fuel options: a SeasoneTime value, changed vehicles as DAO entities, and UpdateView taking
 * data-layer Vehicle objects, a different Vehicle type.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IFuelOptions : IOptions
	{
		SeasoneTime Seasone { get; }

		List<ZalbeNex.Database.DAO.Entities.Vehicle> ChangedVehicles { get; }

		void UpdateView(IEnumerable<Vehicle> vehicles);
	}
}
