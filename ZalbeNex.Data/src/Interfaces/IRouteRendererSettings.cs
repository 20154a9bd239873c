/*
 * Route drawing settings: a RouteDrawMode plus flags for showing time, date, seconds, satellite
 * count, speed and temperature, and an IsSpeedDouble flag.
 */
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.Interfaces
{
	public interface IRouteRendererSettings
	{
		RouteDrawMode DrawMode { get; set; }
		bool ViewTime { get; set; }
		bool ViewDate { get; set; }
		bool ViewSeconds { get; set; }
		bool ViewSatteliteCount { get; set; }
		bool ViewSpeed { get; set; }
		bool ViewTemperature { get; set; }
		bool IsSpeedDouble { get; set; }
	}
}
