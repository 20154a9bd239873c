using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Panorama.Core
{
    /// <summary>
    /// The Panorama library's record of that name, passed by reference to the MapAccess functions that create
    /// or register a map. The program calls none of them, so the record's fields are not declared: it stands as
    /// their parameter type only.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CREATESITEEX
    {
    }
}
