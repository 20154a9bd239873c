/*
 * Sort direction: ascending is zero and descending follows it.
 */
using ZalbeNex.Data.Configuration;

namespace ZalbeNex.Data.DeviceProfiles.Sensors.Analog
{
    public enum SortOrder
    {
        Asc = 0,
        Dsc
    }
}
