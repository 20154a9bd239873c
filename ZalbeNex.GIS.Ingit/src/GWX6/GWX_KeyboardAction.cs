/*
 * Keyboard action codes numbered 1 through 5. No member is 0, so default(GWX_KeyboardAction)
 * matches no named value.
 */
namespace ZalbeNex.GIS.Ingit.GWX6 {
    #pragma warning disable 1591
    
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    public enum GWX_KeyboardAction {
        
        GWX_Char = 1,
        
        GWX_KeyDown = 2,
        
        GWX_KeyUp = 3,
        
        GWX_SysKeyDown = 4,
        
        GWX_SysKeyUp = 5,
    }
    #pragma warning restore 1591
}
