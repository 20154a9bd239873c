/*
 * Three sequential int fields, so the native layout is 12 bytes with no padding.
 */
using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct PAINTPARM
    {
        public int Image;
        public int Parm;
        public int Mode;
    }

}
