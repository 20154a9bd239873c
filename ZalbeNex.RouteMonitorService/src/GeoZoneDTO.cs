/*
 * Wraps the generated GEO_ZONE entity in a subclass that adds no members, for use by the service
 * layer.
 */
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace ZalbeNex.RouteMonitorService
{
    /// <summary>
    /// Registers control points, zone points, their arrays and route tasks as known types for
    /// serialization.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(CONTROL_POINT))]
    [ServiceKnownType(typeof(GEO_ZONE_POINT))]
    [ServiceKnownType(typeof(CONTROL_POINT[]))]
    [ServiceKnownType(typeof(GEO_ZONE_POINT[]))]
    [ServiceKnownType(typeof(ROUTE_TASK))]
    [DataContract]
    public class GeoZoneDTO : GEO_ZONE
    {
    }
}
