/*
 * Base contract of the options sections, exposing one IsChanged flag.
 */
namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IOptions
	{
		bool IsChanged { get; }
	}
}
