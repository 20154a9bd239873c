/*
 * A creatable COM coclass with one extern member, GetHandle, which returns the native object's
 * value as a 32-bit unsigned integer; no managed code runs around the call.
 */
namespace wmclient
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("5523ADA4-6CCD-4484-8401-29A6C1FEB6A9"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class SampleBitmapClass : ISampleBitmap, SampleBitmap
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern uint GetHandle();
    }
}
