/*
 * Modules options: flags for the zone monitor and scout message modules.
 */
namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IModulesOptions : IOptions
	{
		bool IsZoneMonitorEnabled { get; }

		bool IsScoutMessageModuleEnabled { get; }
	}
}
