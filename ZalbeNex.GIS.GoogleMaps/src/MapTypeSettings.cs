/*
 * Stores a map type choice and a visibility flag as XML attributes, keeping the enum as its name
 * string and converting it back on each read.
 */
using System;
using System.Xml.Serialization;
using GMap.NET;

namespace ZalbeNex.GIS.GoogleMaps
{
    using MapType = GMap.NET.MapType;
    [Serializable]
    public class MapTypeSettings
    {
        [XmlIgnore] //need because MapType type isn't serializable
        public MapType MapType
        {
            get
            {
                // An empty or null string reads back as GoogleMap, and a name that is not a
                // MapType member makes Enum.Parse throw.
                return
                    !string.IsNullOrEmpty(MapTypeXml)
                        ? (MapType)Enum.Parse(typeof(MapType), MapTypeXml)
                        : MapType.GoogleMap;
            }

            set
            {
                MapTypeXml = value.ToString();
            }
}

        [XmlAttribute("MapType")]
        public string MapTypeXml { get; set; }
        
        [XmlAttribute]
        public bool Visible { get; set; }
    


        public MapTypeSettings(MapType mapType, bool visible)
        {
            MapTypeXml = "";
            MapType = mapType;
            Visible = visible;
        }

        /// <summary>
        /// XmlSerializer needs this constructor; MapTypeXml stays null, so MapType reads as
        /// GoogleMap.
        /// </summary>
        public MapTypeSettings()
        {
        }
    }
}
