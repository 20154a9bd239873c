/*
 * A creatable COM coclass with one extern member, CreateSymbol, which passes a DbTable interface
 * to the native object and gets back a DataRecord interface.
 */
namespace wmclient
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("DA17D1E0-0164-4EB1-81B8-F407EDA6EF64"), ClassInterface(ClassInterfaceType.None)]
    public class RouteDescClass : IRouteDesc, RouteDesc
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xc9)]
        public virtual extern DataRecord CreateSymbol([In, MarshalAs(UnmanagedType.Interface)] DbTable atable);
    }
}
