/*
 * Contract for a sensor settings view that exposes a VehicleChanged event.
 */
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.Interfaces
{
	public interface ISensorSettingsView
	{
		event VehicleChangedEventHandler VehicleChanged;
	}
}
