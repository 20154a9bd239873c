/*
 * Point roles passed to IGWRoute.AddPoint. GWX_RoutePointRestrict is 0, so a default value means
 * Restrict, not Start.
 */
namespace ZalbeNex.GIS.Ingit.GWX6 {
    #pragma warning disable 1591
    
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    public enum GWX_RoutePointType {
        
        GWX_RoutePointRestrict = 0,
        
        GWX_RoutePointStart = 1,
        
        GWX_RoutePointIntermediate = 2,
        
        GWX_RoutePointFinish = 3,
    }
    #pragma warning restore 1591
}
