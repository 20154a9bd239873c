/*
 * Map kinds that IGWControl.getMapInfo writes to its out parameter. Chart is 0, so a zeroed value
 * reads as Chart.
 */
namespace ZalbeNex.GIS.Ingit.GWX5 {
    #pragma warning disable 1591
    
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    public enum tagGWX_MapType {
        
        GWX_MapTypeChart = 0,
        
        GWX_MapTypeChart1 = 1,
        
        GWX_MapTypePlan = 2,
        
        GWX_MapTypeTopo = 3,
    }
    #pragma warning restore 1591
}
