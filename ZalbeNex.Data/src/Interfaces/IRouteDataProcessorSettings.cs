/*
 * Settings for route data processing, holding one FilterDuplicate flag.
 */
namespace ZalbeNex.Data.Interfaces
{
	public interface IRouteDataProcessorSettings
	{
		bool FilterDuplicate { get; set; }
	}
}
