/*
 * Map projection kinds, implicitly numbered 0 to 4 in declaration order, so reordering members
 * renumbers them.
 */
using System.Runtime.InteropServices;

namespace ZalbeNex.GIS.Ingit.GWX5
{
    [TypeLibType((short)0)]
    public enum GWX_ProjectionType
    {
        GWX_Projection_Null,
        GWX_Projection_Merkator,
        GWX_Projection_MerkatorSeamless,
        GWX_Projection_Conical,
        GWX_Projection_Spherical
    }
}
