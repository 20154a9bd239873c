/*
 * Contract with one method that loads an icon and returns it as a string.
 */
namespace ZalbeNex.Data.Interfaces
{
	public interface ICarsIconSelector
	{
		string LoadIcon();
	}
}
