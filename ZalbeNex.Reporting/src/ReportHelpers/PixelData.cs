/*
 * Holds one pixel as blue, green, red bytes, in that field order.
 */
using System;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public struct PixelData
    {
        public Byte Blue;
        public Byte Green;
        public Byte Red;
    }
}
