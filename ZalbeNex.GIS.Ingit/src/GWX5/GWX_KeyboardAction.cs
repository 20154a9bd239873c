/*
 * Five keyboard event kinds numbered 1 to 5, so zero names none of them.
 */
using System.Runtime.InteropServices;


namespace ZalbeNex.GIS.Ingit.GWX5
{
    [TypeLibType((short)0)]
    public enum GWX_KeyboardAction
    {
        GWX_Char = 1,
        GWX_KeyDown = 2,
        GWX_KeyUp = 3,
        GWX_SysKeyDown = 4,
        GWX_SysKeyUp = 5,
    }
}
