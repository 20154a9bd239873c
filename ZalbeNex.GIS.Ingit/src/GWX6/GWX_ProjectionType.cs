/*
 * Projection kinds for IGWControl.Projection, numbered 0 to 4. GWX_Projection_Null is 0, so it is
 * the value a zeroed field or default(GWX_ProjectionType) holds.
 */
namespace ZalbeNex.GIS.Ingit.GWX6 {
    #pragma warning disable 1591
    
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    public enum GWX_ProjectionType {
        
        GWX_Projection_Null = 0,
        
        GWX_Projection_Merkator = 1,
        
        GWX_Projection_MerkatorSeamless = 2,
        
        GWX_Projection_Conical = 3,
        
        GWX_Projection_Spherical = 4,
    }
    #pragma warning restore 1591
}
