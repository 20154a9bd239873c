/*
 * Distinct powers of two, 1, 2 and 4, that combine by OR; zero has no name.
 */
namespace wmclient
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("65919B31-DF6A-4C1B-8910-096671D4C5D8")]
    public enum SearchAccessFlag
    {
        afSelectable = 1,
        afInformation = 2,
        afHint = 4
    }
}
