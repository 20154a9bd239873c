/*
 * Button codes 0 to 2, not flags; an unset value reads as mbLeft.
 */
namespace wmclient
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("8F3570FB-B9C7-4BDA-81A9-33671A64E9CD")]
    public enum TxMouseButton
    {
        mbLeft = 0,
        mbRight = 1,
        mbMiddle = 2
    }
}
