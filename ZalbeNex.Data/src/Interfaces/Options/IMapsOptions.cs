/*
 * Maps options: address search after replication and internal geocoding flags.
 */
namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IMapsOptions : IOptions
	{
		bool SearchAddressAfterReplication { get; }

		bool UseInternalGeocoding { get; }
	}
}
