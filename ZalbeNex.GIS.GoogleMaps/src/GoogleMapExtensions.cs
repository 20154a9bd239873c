/*
 * Finds the settings entry for a map type in a list by comparing each entry's MapTypeXml string
 * with the enum value's name. Both methods scan in list order and use the first match.
 */
using System.Collections.Generic;
using GMap.NET;
using ZalbeNex.GIS.GoogleMaps;

namespace ZalbeNex.GIS.GoogleMaps
{
    using MapType = GMap.NET.MapType;
    #region Extensions
    public static class GoogleMapExtensions
    {
        public static bool IsVisible(this List<MapTypeSettings> settings, MapType mapType)
        {
            foreach (var item in settings)
            {
                if (item.MapTypeXml == mapType.ToString())
                {
                    return item.Visible;
                }
            }

            // A map type with no entry in the list counts as hidden.
            return false;
        }

        public static MapTypeSettings GetItem(this List<MapTypeSettings> settings, MapType mapType)
        {
            foreach (var item in settings)
            {
                if (item.MapTypeXml == mapType.ToString())
                {
                    return item;
                }
            }

            // Callers get null when nothing matches and must check before use.
            return null;
        }
    }
    #endregion
}
