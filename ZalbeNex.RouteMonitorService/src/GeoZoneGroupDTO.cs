/*
 * Gives GEO_ZONE_GROUP a service-side subclass that adds no members.
 */
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace ZalbeNex.RouteMonitorService
{
    /// <summary>
    /// Declaring GEO_ZONE[] known lets the inherited GEO_ZONES array serialize.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(GEO_ZONE[]))]
    [DataContract]
    public class GeoZoneGroupDTO : GEO_ZONE_GROUP
    {
    }
}
