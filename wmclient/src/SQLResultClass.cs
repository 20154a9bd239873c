/*
 * A COM coclass whose one member, FieldValues, sends a record index and a field index and returns
 * a VARIANT unboxed to a .NET object, so callers must test or cast its runtime type.
 */
namespace wmclient
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Unlike the other coclasses here, it lacks the FCanCreate type-library flag.
    /// </summary>
    [Guid("23FA4F2B-1C25-472C-B1D4-BFD08E4A9333"), ComImport, ClassInterface(ClassInterfaceType.None)]
    public class SQLResultClass : ISQLResult, SQLResult
    {
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern object FieldValues([In] int nrecord, [In] int nfield);
    }
}
