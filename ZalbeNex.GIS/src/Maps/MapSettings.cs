/*
 * Serializable record of the current map name, the known maps and the map directories for each
 * kind.
 */
using System;
using ZalbeNex.GIS;
using Scout.Common.Libraries.Helpers;

namespace ZalbeNex.GIS.Maps
{
    [Serializable]
    public class MapSettings
    {
        public string CurrentMapName { get; set; }
        public MapInfoBaseCollection Maps { get; set; }
        public string MapsDir { get; set; }
        public string PanoramaMapsDir { get; set; }
        public string CityGuideMapsDir { get; set; }

        /// <summary>
        /// Maps and the Panorama and CityGuide directories start non-null; CurrentMapName and
        /// MapsDir stay null until assigned.
        /// </summary>
        public MapSettings()
        {
            Maps = new MapInfoBaseCollection();
            PanoramaMapsDir = "";
            CityGuideMapsDir = "";
        }
    }
}
