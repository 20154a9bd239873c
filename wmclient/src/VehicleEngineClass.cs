/*
 * Declares a creatable COM coclass whose extern methods pass names, indexes and an int flag to the
 * native object. AddLayer and GetLayer return VehicleLayer interfaces, while the show and
 * invalidate calls return nothing. No state is held on the managed side; every layer lives in the
 * native object.
 */
namespace wmclient
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport, Guid("AC481824-E0BA-4A9A-B0D2-622B3B7A485E"), ClassInterface(ClassInterfaceType.None)]
    public class VehicleEngineClass : IVehicleEngine, VehicleEngine
    {
        /// <summary>
        /// All four names cross as BSTRs, and the returned interface pointer reaches the caller
        /// wrapped by the runtime as a VehicleLayer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern VehicleLayer AddLayer([In, MarshalAs(UnmanagedType.BStr)] string avehicle_layer, [In, MarshalAs(UnmanagedType.BStr)] string atrace_layer, [In, MarshalAs(UnmanagedType.BStr)] string atype_fld, [In, MarshalAs(UnmanagedType.BStr)] string astate_fld);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern VehicleLayer GetLayer([In] int ind);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        public virtual extern void ShowCaptured();
        /// <summary>
        /// ashowflag is a plain int, so an enum value has to be cast before the call.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ShowSelection([In] int ashowflag);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        public virtual extern void Invalidate();
    }
}
