/*
 * Declares a late-bound COM dispatch interface for a point exposing two double-valued accessors,
 * with missing-XML-comment warnings suppressed around it.
 */
#pragma warning disable 1591

namespace GeoDataServerLib {
    
    
    /// <summary>
    /// The GUID plus TypeIdentifier lets the runtime treat this as equivalent to any other
    /// declaration with the same GUID.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("B29B45DE-8BFC-4300-8292-E329FBFEF939")]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    public interface IGeoPoint {
        
        /// <summary>
        /// PreserveSig returns the double directly instead of converting a failing HRESULT into an
        /// exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        double Lat();
        
        /// <summary>
        /// Called through IDispatch using dispatch id 2.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        double Lon();
    }
}
#pragma warning restore 1591
