/*
 * Common map-control settings shared by concrete configs, with the lists and directory never
 * starting null.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Maps;
using Scout.Common.Libraries.Helpers;

namespace ZalbeNex.GIS
{
    public abstract class MapControlConfigBase: IMapControlConfig
    {
        public bool IsAtlasSupport { get; set; }
        public List<MapInfo> Maps { get; set; }
        public List<MapAtlas> Atlases { get; set; }
        public string MapsDirectory { get; set; }

        /// <summary>
        /// Maps and Atlases start as empty lists so callers can add at once; MapsDirectory starts
        /// as an empty string.
        /// </summary>
        protected MapControlConfigBase()
        {
            Maps = new List<MapInfo>();
            Atlases = new List<MapAtlas>();
            MapsDirectory = "";
        }
    }
}
