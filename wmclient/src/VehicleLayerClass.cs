/*
 * Declares a creatable COM coclass whose extern methods set, look up, select and delete vehicles
 * and their trace entries, all held by the native object. Single vehicles are set by id with a
 * timestamp, coordinates, angle, velocity and state. Traces are added in bulk through a double
 * buffer. Lookups go by id, by index, by selection index or by data record, and field changes,
 * selection and deletion work over min and max id ranges. The class keeps no fields, so selections
 * and traces exist only on the native side.
 */
namespace wmclient
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("C3B36016-878B-4D52-A5BA-012B312AA5AE"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class VehicleLayerClass : IVehicleLayer, VehicleLayer
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1d)]
        public virtual extern void ClearCurrentTime();
        /// <summary>
        /// The bool is the native method's own return value, not a call status; a failing HRESULT
        /// is thrown as an exception instead. SetVehicleWGS behaves the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern bool SetVehicle([In] int id, [In] double date_time, [In] double x, [In] double y, [In] double Angle, [In] double velocity, [In] int astate);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool SetVehicleWGS([In] int id, [In] double date_time, [In] double longitude, [In] double latitude, [In] double Angle, [In] double velocity, [In] int astate);
        /// <summary>
        /// Only the address of the referenced double crosses, so pass the first element of an
        /// array, as ref arr[0], holding the values the native side reads, with npts as the count
        /// it uses. Because the parameter is In and Out, the native side may write back through the
        /// same address. AddToTraceWGS takes its buffer the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1a)]
        public virtual extern bool AddToTrace([In] int id, [Out, In] ref double pts, [In] int npts);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1b)]
        public virtual extern bool AddToTraceWGS([In] int id, [Out, In] ref double pts, [In] int npts);
        /// <summary>
        /// Looks up by id, whereas Vehicles and Selection below take an ind. Each returns a Vehicle
        /// interface wrapped by the runtime.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Vehicle VehicleById([In] int id);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        public virtual extern Vehicle Vehicles([In] int ind);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Vehicle Selection([In] int ind);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        public virtual extern void ClearSelection();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
        public virtual extern void SelectInterval([In] int min_id, [In] int max_id);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        public virtual extern Vehicle TraceSelection([In] int ind);
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void TraceClearSelection();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)]
        public virtual extern void TraceSelectInterval([In] int min_id, [In] int max_id);
        [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Show([In] int id, [In] int show_flag, [In] bool atrace);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        public virtual extern void DeleteInterval([In] int min_id, [In] int max_id);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15)]
        public virtual extern void Clear();
        /// <summary>
        /// Value goes out as a VARIANT built from its runtime type, for example 5 as VT_I4 and null
        /// as VT_EMPTY. SetTraceFieldInterval uses the same conversion.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetFieldInterval([In] int min_id, [In] int max_id, [In, MarshalAs(UnmanagedType.BStr)] string fieldname, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        public virtual extern void SetTraceFieldInterval([In] int min_id, [In] int max_id, [In, MarshalAs(UnmanagedType.BStr)] string fieldname, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        /// <summary>
        /// VariantBool sends true as -1 (VARIANT_TRUE) and false as 0; SetCapturedAll marshals its
        /// flag the same way.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetHideAll([In, MarshalAs(UnmanagedType.VariantBool)] bool Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        public virtual extern void SetCapturedAll([In, MarshalAs(UnmanagedType.VariantBool)] bool Value);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        public virtual extern Vehicle VehicleByRecord([In, MarshalAs(UnmanagedType.Interface)] DataRecord rec);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Vehicle VehicleByTraceRecord([In, MarshalAs(UnmanagedType.Interface)] DataRecord rec);
        /// <summary>
        /// DispId 30 follows 0x1d (29) on ClearCurrentTime. Hex and decimal IDs mix here: 0x1a and
        /// 0x1b on the trace calls are 26 and 27.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(30)]
        public virtual extern bool CheckVehicle([In] int id);
    }
}
