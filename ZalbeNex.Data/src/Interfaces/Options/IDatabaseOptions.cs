/*
 * Database options giving a server name and a database path.
 */
namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IDatabaseOptions : IOptions
	{
		string ServerName { get; }

		string DbPath { get; }
	}
}
