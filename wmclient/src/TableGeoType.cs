/*
 * Three plain values, not flags; default(TableGeoType) is gtNone because it is zero.
 */
namespace wmclient
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("8888BB5D-0DED-4846-9390-A92E5ABEF2C7")]
    public enum TableGeoType
    {
        gtNone = 0,
        gtVector = 1,
        gtImage = 2
    }
}
