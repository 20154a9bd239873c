/*
 * Sequential ANSI struct of two ints and four strings; lacking MarshalAs, each string marshals as
 * a pointer to an ANSI string.
 */
using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ObjectSemantic
    {
        public int Type;
        public int Code;
        public string Name;
        public string Value;
        public string ValueCode;
        public string DoubleValue;
    }

}
