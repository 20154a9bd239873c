/*
 * Mouse modes for IGWControl.mouseLeftType and mouseRightType, numbered 0 to 8 in sequence. Unlike
 * tagGWX_MouseAction, they are not bit values, and GWX_MouseTypeNull (0) is the default.
 */
namespace ZalbeNex.GIS.Ingit.GWX6 {
    #pragma warning disable 1591
    
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    public enum GWX_MouseType {
        
        GWX_MouseTypeNull = 0,
        
        GWX_MouseTypeMove = 1,
        
        GWX_MouseTypeUp = 2,
        
        GWX_MouseTypeUpDown = 3,
        
        GWX_MouseTypeDown = 4,
        
        GWX_MouseTypeDownUp = 5,
        
        GWX_MouseTypeRotate = 6,
        
        GWX_MouseTypeCenter = 7,
        
        GWX_MouseTypeLocate = 8,
    }
    #pragma warning restore 1591
}
