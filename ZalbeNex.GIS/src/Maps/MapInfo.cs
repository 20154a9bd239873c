/*
 * Describes maps that can be opened: a base with type, name and last centre and scale, a single
 * map adding its file path, and an atlas grouping other map entries.
 */
using System;
using System.Security.AccessControl;
using Scout.Common.Libraries.Helpers;

namespace ZalbeNex.GIS.Maps
{
    public class MapInfoBase
    {
        public MapType MapType { get; set; }
        public string Name { get; set; }
        public double LastCenterLat { get; set; }
        public double LastCenterLon { get; set; }
        public double LastScale { get; set; }

        /// <summary>
        /// Ingit is MapType's 0 value, so this matches what an unassigned enum would hold anyway.
        /// </summary>
        public MapInfoBase()
        {
            MapType = MapType.Ingit;
        }

        public MapInfoBase(string aName, MapType type)
        {
            Name = aName;
            MapType = type;
        }
    }

    public class MapAtlas : MapInfoBase
    {
        /// <summary>
        /// Starts empty; the four-argument constructor replaces it with the caller's collection,
        /// even a null one.
        /// </summary>
        public MapInfoBaseCollection Maps = new MapInfoBaseCollection();

        public MapAtlas()
        {
        }

        public MapAtlas(string aName, MapType type, string mapPath, MapInfoBaseCollection maps)
            : base(aName, type)
        {
            Maps = maps;
        }
    }

    [Serializable]
    public class MapInfo : MapInfoBase
    {
        public string Path { get; set; }

        /// <summary>
        /// Path stays null until set; only the three-argument constructor fills it.
        /// </summary>
        public MapInfo()
        {
            Path = null;
        }

        public MapInfo(string aName, MapType type, string mapPath)
            :base(aName, type)
        {
            Path = mapPath;
        }
    }
}
