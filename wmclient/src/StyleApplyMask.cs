/*
 * Twenty-three single-bit masks run from 1 up to 0x400000, so any set of them fits in an int and
 * they combine by OR. For example, MskClrLinePen | MskSzLine is 8 | 0x40 = 0x48, and (mask &
 * MskSzLine) != 0 tests that one bit.
 */
namespace wmclient
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("1B4C238F-153C-408D-A5C1-86BA50A022C4")]
    public enum StyleApplyMask
    {
        MskClrRegBrushFG = 1,
        MskClrRegBrushBG = 2,
        MskClrRegPen = 4,
        MskClrLinePen = 8,
        MskClrTTSymb = 0x10,
        MskSzRegBorder = 0x20,
        MskSzLine = 0x40,
        MskSzSymbol = 0x80,
        MskAngSymbol = 0x100,
        MskStyReg = 0x200,
        MskStyLine = 0x400,
        MskShapeSymbol = 0x800,
        MskClrAuto = 0x1000,
        MskClrAutoBG = 0x2000,
        MskSzAuto = 0x4000,
        MskFntStyleAuto = 0x8000,
        MskFntNameAuto = 0x10000,
        MskClrTTSymbBG = 0x20000,
        MskFntNameTTSymb = 0x40000,
        MskFntStyleTTSymbol = 0x80000,
        MskRealSzSymbol = 0x100000,
        MskBaseSymbol = 0x200000,
        MskStyRegPen = 0x400000
    }
}
