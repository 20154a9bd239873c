/*
 * sfNone is zero and the other members are single bits, so sfCenter | sfSize gives 6.
 */
namespace wmclient
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("A6AF2051-C341-4C24-B41A-323F487AD808")]
    public enum ShowObjectFlag
    {
        sfNone = 0,
        sfUnZoom = 1,
        sfCenter = 2,
        sfSize = 4,
        sfStretch = 8,
        sfPartial = 0x10
    }
}
