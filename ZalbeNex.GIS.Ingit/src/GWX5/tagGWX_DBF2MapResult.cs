/*
 * Status codes returned by IGWControl.DBF2Map. Zero (GWX_DBF2Map_Ok) means success, and each of
 * the values 1 through 4 names a separate failure.
 */
namespace ZalbeNex.GIS.Ingit.GWX5 {
    #pragma warning disable 1591
    
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    public enum tagGWX_DBF2MapResult {
        
        GWX_DBF2Map_Ok = 0,
        
        GWX_DBF2Map_MapNoAttached = 1,
        
        GWX_DBF2Map_BadStyle = 2,
        
        GWX_DBF2Map_DBFNotFound = 3,
        
        GWX_DBF2Map_ServerError = 4,
    }
    #pragma warning restore 1591
}
