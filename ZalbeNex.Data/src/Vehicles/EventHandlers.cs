/*
 * Delegate for vehicle change events, passing the sender and VehicleChangedEventArgs.
 */
namespace ZalbeNex.Data.Vehicles
{
	public delegate void VehicleChangedEventHandler(object sender, VehicleChangedEventArgs e);
}
