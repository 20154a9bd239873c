/*
 * Settings for scout messages, consisting of a single Enabled flag.
 */
namespace ZalbeNex.Data.Interfaces
{
	public interface IScoutMessageSettings
	{
		bool Enabled { get; set; }
	}
}
