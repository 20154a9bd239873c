/*
 * Exposes the generated CONTROL_POINT entity through a service-side subclass that adds no members,
 * so it carries exactly the inherited data members under its own contract name.
 */
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace ZalbeNex.RouteMonitorService
{
    /// <summary>
    /// The known-type list tells WCF serialization to accept route tasks, geo zones, zone groups
    /// and their arrays when they appear with this type.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(GEO_ZONE))]
    [ServiceKnownType(typeof(GEO_ZONE_GROUP))]
    [ServiceKnownType(typeof(ROUTE_TASK))]
    [ServiceKnownType(typeof(CONTROL_POINT))]
    [ServiceKnownType(typeof(CONTROL_POINT[]))]
    [ServiceKnownType(typeof(GEO_ZONE[]))]
    [ServiceKnownType(typeof(GEO_ZONE_POINT[]))]
    [ServiceKnownType(typeof(GEO_ZONE_GROUP[]))]
    [DataContract]
    public class ControlPointDTO : CONTROL_POINT
    {
    }
}
