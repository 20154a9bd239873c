/*
 * Network options: network and service settings plus untyped replicator options.
 */
namespace ZalbeNex.Data.Interfaces.Options
{
	public interface INetworkOptions : IOptions
	{
		NetworkSettings NetworkSettings { get; }
		ServiceSettings ServiceSettings { get; }

		object ReplicatorOptions { get; }
	}
}
