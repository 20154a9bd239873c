/*
 * Holds the map control's settings, which are kept as an XML file through XmlSerializer. The
 * constructor supplies defaults. Load reads the named file over those defaults if it exists and
 * remembers the name, and Save writes the whole object back to that name. The map type is stored
 * as its enum name through a string property, with unknown names falling back to the Google road
 * map. MapNames builds a map-type-to-display-name table from resources the first time it is asked
 * for and then returns that same table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using GMap.NET;
using ZalbeNex.Data;
using ZalbeNex.GIS.Interface;
using GMap.NET.WindowsForms;
using ZalbeNex.GIS.Maps;

namespace ZalbeNex.GIS.GoogleMaps
{
	using MapType = GMap.NET.MapType;
	/// <summary>
	/// Класс с настройками для Google Maps objects.
	/// </summary>
	public class GoogleMapsConfig : IGoogleMapControlConfig
	{
		/// <summary>
		/// Тип карты по умолчанию.
		/// </summary>
		[XmlIgnore]
		public MapType MapType { get; set; }

		/// <summary>
		/// Тип карты для сериализации.
		/// </summary>
		[XmlElement("MapType")]
		public string MapTypeXml
		{
			get
			{
				// The enum member name is what appears in the MapType element, so reading it back
				// through the setter restores the same value.
				return MapType.ToString();
			}
			set
			{
				// Enum.Parse throws on null, empty or unrecognized names (case-sensitive), and any
				// such failure becomes GoogleMap instead of aborting deserialization of the whole
				// file.
				try
				{
					MapType = (MapType)Enum.Parse(typeof(MapType), value);
				}
				catch
				{
					MapType = MapType.GoogleMap;
				}
			}
		}

		/// <summary>
		/// Уровень зума по умолчанию.
		/// </summary>
		public int ZoomLevel { get; set; }

		/// <summary>
		/// Последняя позиция.
		/// </summary>
		public PointLatLng LastPosition { get; set; }

		/// <summary>
		/// Включить ли кеширование на диск.
		/// </summary>
		public bool UseCustomCacheLocation { get; set; }

		/// <summary>
		/// Расположение кэша.
		/// </summary>
		public string CacheLocation { get; set; }
        
        /// <summary>
        /// Режим доступа.
        /// </summary>
	    public AccessMode AccessMode { get; set; }

		/// <summary>
		/// Имя файла из которого была загружена
		/// </summary>
		[XmlIgnore]
		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
			}
		}
		/// <summary>
		/// Starts empty, so an instance made with the constructor alone treats Save as a no-op
		/// until a name is assigned.
		/// </summary>
		private string _fileName = "";

	    /// <summary>
	    /// Флаг, показывающий, что нужно ли запомнить состояние файла.
	    /// </summary>
		public bool IsRememberLastState { get; set; }

		/// <summary>
		/// Флаги, показывающие, какие карты отображать.
		/// </summary>
	    public List<MapTypeSettings> MapVisibility { get; set; }

        /// <summary>
        /// Настройки Сети.
        /// </summary>
        public NetworkSettings NetworkSettings { get; set; }

        /// <summary>
        /// Использовать сетевые настройки репликатора.
        /// </summary>
        public bool UseReplicatorNetworkSettings { get; set; }

        /// <summary>
        /// Строка подключения к базе данных с тайлами.
        /// </summary>
        public string GmapCacheDatabaseConnectionString { get; set; }

        /// <summary>
        /// Поддержка атласов.
        /// </summary>
	    public bool IsAtlasSupport { get; set; }

        /// <summary>
        /// Список карт
        /// </summary>
	    public List<MapInfo> Maps { get; set; }

        /// <summary>
        /// Список атласов
        /// </summary>
	    public List<MapAtlas> Atlases { get; set; }

        /// <summary>
        /// Папка, в которой находятся карты в формате .gmdb
        /// </summary>
	    public string MapsDirectory { get; set; }

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public GoogleMapsConfig()
		{
			// XmlSerializer runs this constructor before applying elements, so these values remain
			// for any element the file does not contain.
			MapType = MapType.GoogleMap;
			ZoomLevel = 3;
			// Latitude 60, longitude 30.
			LastPosition = new PointLatLng(60, 30);
			AccessMode = AccessMode.ServerAndCache;
		    NetworkSettings = new NetworkSettings();
		    Maps = new List<MapInfo>();
		    Atlases = new List<MapAtlas>();
		    MapsDirectory = "";
            UseReplicatorNetworkSettings = true;
		}

		/// <summary>
		/// Сохранить настройки.
		/// </summary>
		public void Save()
		{
			// Without a target file name nothing is written.
			if (string.IsNullOrEmpty(FileName))
			{
				return;
			}
			try
			{
				// FileMode.Create overwrites an existing file. Any exception from opening or
				// serializing is caught below and ignored, so Save returns normally either way.
				using (FileStream configFileStream = new FileStream(FileName, FileMode.Create))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(GoogleMapsConfig));
					serializer.Serialize(configFileStream, this);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Загрузить настройки.
		/// </summary>
		/// <returns></returns>
		public static GoogleMapsConfig Load(string fileName)
		{
		    // Begins as a default instance bound to fileName, so a missing file still yields
		    // usable settings, and a later Save creates that file.
		    var res = new GoogleMapsConfig
		              {
		                  FileName = fileName
		              };

			try
			{
				if (File.Exists(fileName))
				{
					using (FileStream configFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(GoogleMapsConfig));
						// The deserialized object replaces the default one, and FileName is marked
						// XmlIgnore, so the name has to be assigned again on the new instance.
						res = (GoogleMapsConfig)serializer.Deserialize(configFileStream);
						res.FileName = fileName;
					}
				}
				res.FileName = fileName;
			}
			catch (Exception)
			{
				// If Deserialize threw, the assignment above never happened, so the caller gets
				// the default instance with FileName set. If the error came from the FileStream,
				// the result is also that default instance.
				return res;
			}

			return res;
		}
	}
    #region GMapNames
    public static class MapNames
    {
        /// <summary>
        /// Null until Default is first read.
        /// </summary>
        private static Dictionary<MapType, string> _mapNames;

        public static Dictionary<MapType, string> Default
        {
            get
            {
                // The table is created on first access and reused after that, so every caller
                // shares one dictionary instance and sees any change made to it.
                if (_mapNames == null)
                {
                    _mapNames = new Dictionary<MapType, string>
                    {
                        { MapType.GoogleMap, Properties.Resources.MapNames_Default_GoogleMap},
                        { MapType.GoogleSatellite, Properties.Resources.MapNames_Default_GoogleSatellite},
                        { MapType.GoogleLabels, Properties.Resources.MapNames_Default_GoogleLabels},
                        { MapType.GoogleTerrain, Properties.Resources.MapNames_Default_GoogleTerrain},
                        { MapType.GoogleHybrid, Properties.Resources.MapNames_Default_GoogleHybrid},

                        { MapType.GoogleMapChina, Properties.Resources.MapNames_Default_GoogleMapChina},
                        { MapType.GoogleSatelliteChina, Properties.Resources.MapNames_Default_GoogleSatelliteChina},
                        { MapType.GoogleLabelsChina, Properties.Resources.MapNames_Default_GoogleLabelsChina},
                        { MapType.GoogleTerrainChina, Properties.Resources.MapNames_Default_GoogleTerrainChina},
                        { MapType.GoogleHybridChina, Properties.Resources.MapNames_Default_GoogleHybridChina},

                        { MapType.OpenStreet, Properties.Resources.MapNames_Default_OpenStreetMap},

                        { MapType.YahooMap, Properties.Resources.MapNames_Default_YahooMap},
                        { MapType.YahooSatellite, Properties.Resources.MapNames_Default_YahooSatellite},
                        { MapType.YahooLabels, Properties.Resources.MapNames_Default_YahooLabels},
                        { MapType.YahooHybrid, Properties.Resources.MapNames_Default_YahooHybrid},

                        { MapType.BingMap, Properties.Resources.MapNames_Default_BingMap},
                        { MapType.BingMapNew, Properties.Resources.MapNames_Default_BingMapNew},
                        { MapType.BingSatellite, Properties.Resources.MapNames_Default_BingSatellite},
                        { MapType.BingHybrid, Properties.Resources.MapNames_Default_BingHybrid},

                        { MapType.YandexMap, Properties.Resources.MapNames_Default_YandexMap},
                        { MapType.YandexSattelites, Properties.Resources.MapNames_Default_YandexSattelites},
                        { MapType.YandexLabels, Properties.Resources.MapNames_Default_YandexLabels},
                        { MapType.YandexHybrid, Properties.Resources.MapNames_Default_YandexHybrid},

                        { MapType.NavitelJams, Properties.Resources.MapNames_Default_NavitelJams},
                        { MapType.NavitelMap, Properties.Resources.MapNames_Default_NavitelMap},

                        { MapType.MailRuMap, Properties.Resources.MapNames_Default_MailRuMap},
                        { MapType.MailRuSat, Properties.Resources.MapNames_Default_MailRuSat},

                        { MapType.YandexProbki, Properties.Resources.MapNames_Default_YandexProbki},

                        { MapType.DoubleGis, Properties.Resources.MapNames_Default_DoubleGis},
                    };

                }
                // Only the listed map types have entries, so an indexer lookup for any other
                // MapType throws KeyNotFoundException, while TryGetValue returns false.
                return _mapNames;
            }
        }
    }
    #endregion

}
