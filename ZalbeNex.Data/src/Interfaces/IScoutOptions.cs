/*
 * Gathers twelve read-only options sections into one object: general, filtration, network,
 * database, monitoring, maps, sensors, fuel, view, accounts, modules and mail. The fuel section is
 * exposed as FuelSpentOptions and accounts as UsersOptions. Database uses the IOldDatabaseOptions
 * contract.
 */
using ZalbeNex.Data.Interfaces.Options;

namespace ZalbeNex.Data.Interfaces
{
	public interface IScoutOptions
	{
		IGeneralOptions GeneralOptions { get; }

		IFiltrationOptions FiltrationOptions { get; }

		INetworkOptions NetworkOptions { get; }

		IOldDatabaseOptions DatabaseOptions { get; }

		IMonitoringOptions MonitoringOptions { get; }

		IMapsOptions MapsOptions { get; }

		ISensorsOptions SensorsOptions { get; }

		IFuelOptions FuelSpentOptions { get; }

		IViewOptions ViewOptions { get; }

		IAccountsOptions UsersOptions { get; }

		IModulesOptions ModulesOptions { get; }

		IMailOptions MailOptions { get; }
	}
}
