/*
 * Object kinds reported by IGWObject.Type. GWX_UnknownObject is -1, so the default value 0 means
 * GWX_GeoObject, not unknown.
 */
namespace ZalbeNex.GIS.Ingit.GWX5 {
    #pragma warning disable 1591
    
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    public enum tagGWX_ObjectType {
        
        GWX_GeoObject = 0,
        
        GWX_DBObject = 1,
        
        GWX_GraphicObject = 2,
        
        GWX_DBConObject = 3,
        
        GWX_UnknownObject = -1,
    }
    #pragma warning restore 1591
}
