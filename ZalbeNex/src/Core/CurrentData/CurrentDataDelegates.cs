using System;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.CurrentData
{
    /// <summary>
    /// The current data window's row that became the current one, by its index in the main table.
    /// </summary>
    public delegate void SelectedRowChangedHandler(int index);

    /// <summary>
    /// Builds a vehicle's route for a period from its terminal's database and draws it on the map
    /// (IPluginHost.BuildRoute): scale fits the map to it, message tells the user when there is no
    /// data, @checked shows the route at once. False when no route was built.
    /// </summary>
    public delegate bool BuildRouteDelegate(Vehicle vehicle, DateTime begin, DateTime end, bool scale, bool message, bool @checked);
}
