/*
 * Route point roles with fixed values 0 to 3, where restrict is zero.
 */
using System.Runtime.InteropServices;


namespace ZalbeNex.GIS.Ingit.GWX5
{
    [TypeLibType((short)0)]
    public enum GWX_RoutePointType
    {
        GWX_RoutePointRestrict = 0,
        GWX_RoutePointStart = 1,
        GWX_RoutePointIntermediate = 2,
        GWX_RoutePointFinish = 3,
    }
}
