/*
 * Declares a COM coclass whose methods are all extern with runtime implementation, so every call
 * is forwarded to the native object and none has a managed body. Points go in and come back as
 * RealPoint interface pointers, and the graph alias goes as a BSTR. Results come back as ints,
 * doubles or further interfaces such as DataRecord, DbCollection and RouteDesc. The class declares
 * no fields, so any state that links one call to the next lives in the native object.
 */
namespace wmclient
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so members are reached through the
    /// implemented interfaces. new RouteClass() has COM create the object registered under this
    /// Guid, and FCanCreate marks it as creatable in the type information.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("54F3757C-FDC4-4D55-AF04-A42613A1D445")]
    public class RouteClass : IRoute, Route
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void InitializeGraph([In, MarshalAs(UnmanagedType.BStr)] string graphalias, [In, MarshalAs(UnmanagedType.Interface)] Map amap);
        /// <summary>
        /// Without PreserveSig the HRESULT stays hidden, and a failing one is thrown as an
        /// exception. The int returned here is the native method's separate result value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        public virtual extern int SetArcSpeed([In] int id, [In] int dir, [In] double speed);
        /// <summary>
        /// The four bools cross as VARIANT_BOOL, the COM interop default, and the double result is
        /// handed back with no managed check.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern double BuildRoute([In, MarshalAs(UnmanagedType.Interface)] RealPoint astart, [In, MarshalAs(UnmanagedType.Interface)] RealPoint astart_dir, [In, MarshalAs(UnmanagedType.Interface)] RealPoint aend, [In, MarshalAs(UnmanagedType.Interface)] RealPoint aend_dir, [In] int atypes_mask, [In] bool ago_back, [In] bool abase_state, [In] bool ano_order);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern double BuildTimeZone([In] double astop_tm, [In, MarshalAs(UnmanagedType.Interface)] RealPoint astart, [In, MarshalAs(UnmanagedType.Interface)] RealPoint astart_dir, [In] int atypes_mask, [In] bool ago_back, [In] bool abase_state);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern DataRecord CreateRecord([In, MarshalAs(UnmanagedType.Interface)] DbTable atable);
        /// <summary>
        /// DispIds run out of declaration order: 0x15 is 21, yet it sits between 11 and 9.
        /// Late-bound callers find members by these numbers, so each must equal the native
        /// object's.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15)]
        public virtual extern double FindReachTime([In, MarshalAs(UnmanagedType.Interface)] RealPoint astart, [In, MarshalAs(UnmanagedType.Interface)] RealPoint astart_dir, [In] int atypes_mask, [In] bool ago_back, [In] bool abase_state);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern RealPoint Points([In] int index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        public virtual extern void AddIntermediatePoint([In, MarshalAs(UnmanagedType.Interface)] RealPoint p, [In, MarshalAs(UnmanagedType.Interface)] RealPoint dir);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ClearIntermediatePoints();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
        public virtual extern int Times([In] int index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16)]
        public virtual extern void InsertIntermediatePoint([In] int aindex, [In, MarshalAs(UnmanagedType.Interface)] RealPoint p, [In, MarshalAs(UnmanagedType.Interface)] RealPoint dir);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17)]
        public virtual extern void DeleteIntermediatePoint([In] int aindex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        public virtual extern int RestoreArcSpeed([In] int id, [In] int dir);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RestoreArcSpeedAll();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
        public virtual extern DbCollection GetChangedArcs();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        public virtual extern RouteDesc Descriptions([In] int index);
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ReloadIniFile();
        /// <summary>
        /// 0xc9 is 201. DispIds are scoped to one dispatch interface, so the same number on
        /// RouteDescClass.CreateSymbol names a different member.
        /// </summary>
        [DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int SetArcSpeedByRoute([In, MarshalAs(UnmanagedType.Interface)] RealPoint astart, [In, MarshalAs(UnmanagedType.Interface)] RealPoint aend, [In] int aspeed);
    }
}
