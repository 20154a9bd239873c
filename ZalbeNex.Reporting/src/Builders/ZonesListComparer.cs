/*
 * Checks whether two zone lists hold the same zone objects in the same order.
 */
using System.Collections.Generic;
using ZalbeNex.Data.MapZones;

namespace ZalbeNex.Reporting.Builders
{
    internal static class ZonesListComparer
    {
        public static bool EqualTo(this List<IMapZone> list, List<IMapZone> other)
        {
            if (other == null) { return false; }
            if (list.Count != other.Count) { return false; }

            var count = list.Count;
            for (var i = 0; i < count; i++)
            {
                // Comparing interface-typed values compares references, so two distinct zones with
                // equal contents still count as different.
                if (list[i] != other[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
