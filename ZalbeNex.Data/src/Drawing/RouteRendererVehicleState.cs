/*
 * Holds per-vehicle drawing state for route rendering: the vehicle, its route point, a moving flag
 * and an icon scale. The collection type is a plain list of these entries with one extra Draw flag
 * for the whole set.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.Drawing
{
    public class RouteRendererVehicleState
    {                
        public RoutePoint VehicleRoutePoint { get; set; }

        public Vehicle Vehicle { get; set; }
        
        public bool IsMove { get; set; }

        public double IconScale { get; set; }
    }

    public class RouteRendererVehicleStateCollection : List<RouteRendererVehicleState>
    {
        public RouteRendererVehicleStateCollection()
        {                       
        }

        public RouteRendererVehicleStateCollection(int capacity) : base(capacity)
        {
        }

        public RouteRendererVehicleStateCollection(IEnumerable<RouteRendererVehicleState> collection) : base(collection)
        {
        }

        /// <summary>
        /// Set on the collection as a whole, not per entry.
        /// </summary>
        public bool Draw { get; set; }
    }
}
