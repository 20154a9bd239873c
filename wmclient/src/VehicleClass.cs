/*
 * Declares a creatable COM coclass whose extern methods forward each call to the native object.
 * Field values are read and written by name as VARIANTs, for both the main record and the trace.
 * Positions come back through out parameters in two coordinate forms. The class declares no
 * fields, so each read reflects the native object's state at the moment of the call.
 */
namespace wmclient
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("A6043926-0DE1-45BB-861D-13A8EBC26A65")]
    public class VehicleClass : IVehicle, Vehicle
    {
        /// <summary>
        /// The VARIANT result is unboxed to a .NET object, so callers must test or cast its runtime
        /// type. A null fieldname crosses as a null BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern object GetField([In, MarshalAs(UnmanagedType.BStr)] string fieldname);
        /// <summary>
        /// Value goes out as a VARIANT built from its runtime type: an int becomes VT_I4, a string
        /// VT_BSTR and null VT_EMPTY. SetTraceField converts it the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        public virtual extern void SetField([In, MarshalAs(UnmanagedType.BStr)] string fieldname, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object GetTraceField([In, MarshalAs(UnmanagedType.BStr)] string fieldname);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetTraceField([In, MarshalAs(UnmanagedType.BStr)] string fieldname, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        public virtual extern void Update();
        /// <summary>
        /// All five doubles are out-only: nothing is sent in, and each variable is set from what
        /// the native call writes back. GetPositionWGS below works the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        public virtual extern void GetPosition(out double date_time, out double x, out double y, out double Angle, out double velocity);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        public virtual extern void GetPositionWGS(out double date_time, out double longitude, out double latitude, out double Angle, out double velocity);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        public virtual extern void Delete([In] bool check_exists);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        public virtual extern void Show([In] int show_flag, [In] bool atrace);
    }
}
