/*
 * Status codes returned by IGWControl.AddMap and Table2Map, numbered 0 through 24 with no gaps.
 * GWX_Ok is 0, which is also default(GWX_Errors), so a zeroed field reads as success. Each nonzero
 * member names a failure; for example, 2 is GWX_MapFileMissing and 11 is GWX_MapNotLoaded. The
 * enum type can still hold values outside this range.
 */
namespace ZalbeNex.GIS.Ingit.GWX6 {
    #pragma warning disable 1591
    
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(0)))]
    public enum GWX_Errors {
        
        GWX_Ok = 0,
        
        GWX_AlreadyLoaded = 1,
        
        GWX_MapFileMissing = 2,
        
        GWX_InvalidMapFile = 3,
        
        GWX_UnknownFormat = 4,
        
        GWX_SystemError = 5,
        
        GWX_CodifierMissing = 6,
        
        GWX_LookupMissing = 7,
        
        GWX_HaspNotInstalled = 8,
        
        GWX_HaspNotFound = 9,
        
        GWX_LicenceMissing = 10,
        
        GWX_MapNotLoaded = 11,
        
        GWX_BadLoadCmd = 12,
        
        GWX_BadStyle = 13,
        
        GWX_NotTableObject = 14,
        
        GWX_TableNotLoaded = 15,
        
        GWX_ObjectsNotFound = 16,
        
        GWX_BaseNotLoaded = 17,
        
        GWX_BadLoadStructure = 18,
        
        GWX_BadLoadField = 19,
        
        GWX_LoadModeTwice = 20,
        
        GWX_LoadTableAndStruct = 21,
        
        GWX_FrameFileMissing = 22,
        
        GWX_RasterLoadError = 23,
        
        GWX_DesignLoadError = 24,
    }
    #pragma warning restore 1591
}
