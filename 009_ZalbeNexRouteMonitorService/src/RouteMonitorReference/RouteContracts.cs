using System;
using System.Runtime.Serialization;

namespace ZalbeNex.RouteMonitorService.RouteMonitorReference
{
    // The route monitor service's ROUTE, ROUTE_TASK and GEO_POINT data contracts, which the service reference's
    // operations and RouteMonitorService name and no file holds; as yet only the contracts, without the members that
    // the route tasks' part (041) reads

    [Serializable]
    [DataContract(Name = "ROUTE", Namespace = "http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference = true)]
    public class ROUTE : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [Serializable]
    [DataContract(Name = "ROUTE_TASK", Namespace = "http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference = true)]
    public class ROUTE_TASK : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [Serializable]
    [DataContract(Name = "GEO_POINT", Namespace = "http://schemas.datacontract.org/2004/07/ScoutServer.RouteMonitorDao.Entities", IsReference = true)]
    public class GEO_POINT : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
