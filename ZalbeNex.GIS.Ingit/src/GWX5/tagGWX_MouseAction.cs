/*
 * Mouse action codes whose values are distinct powers of two, from 1 to 64, so each one takes its
 * own bit. No member is defined for 0.
 */
namespace ZalbeNex.GIS.Ingit.GWX5 {
    #pragma warning disable 1591
    
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    public enum tagGWX_MouseAction {
        
        GWX_LButtonDown = 1,
        
        GWX_RButtonDown = 2,
        
        GWX_LButtonUp = 4,
        
        GWX_RButtonUp = 8,
        
        GWX_MouseMove = 16,
        
        GWX_LButtonDblClk = 32,
        
        GWX_RButtonDblClk = 64,
    }
    #pragma warning restore 1591
}
