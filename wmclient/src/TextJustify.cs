/*
 * The values form a grid of three by three: value % 3 picks left, center or right, and value / 3
 * picks the plain, top or bottom row. For example, jsBottomCenter 7 gives row 2, column 1.
 */
namespace wmclient
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("72813D5F-3ABB-47B7-9E21-D448AD929980")]
    public enum TextJustify
    {
        jsLeft = 0,
        jsCenter = 1,
        jsRight = 2,
        jsTopLeft = 3,
        jsTopCenter = 4,
        jsTopRight = 5,
        jsBottomLeft = 6,
        jsBottomCenter = 7,
        jsBottomRight = 8
    }
}
