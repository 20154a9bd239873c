using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalbeNex.GIS.Maps
{
    /// <summary>
    /// Maps and atlases of MapSettings and MapAtlas. XmlInclude lets the settings file keep each
    /// entry's kind, so an atlas is read back as an atlas.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(MapInfo))]
    [XmlInclude(typeof(MapAtlas))]
    public class MapInfoBaseCollection : List<MapInfoBase>
    {
    }
}
