/*
 * Stores the map's centre position and zoom as XML beside the layer file config. Load deserializes
 * the file when it exists and otherwise returns default values. Save writes the object back to the
 * path that Load recorded, and errors in either method are logged rather than thrown.
 */
namespace ZalbeNex.GIS.CityGuide
{
	using System;
	using System.IO;
	using System.Xml.Serialization;
	using NLog;
	/// <summary>
	/// Zusätzliche Config neben der LayerFile-Konfiguration
	/// Speichert z.B. Standort, Zoom, etc.
	/// </summary>
	public class CityGuideMapsConfig : MapControlConfigBase
	{
		private string _fileName = "";
		private static Logger Logger = LogManager.GetCurrentClassLogger();
		
		
		public double CenterLon { get; set; }
		public double CenterLat { get; set; }
		public double Zoom { get; set; }
		
		/// <summary>
		/// This is excluded from the XML, so Load must assign it again after deserializing.
		/// </summary>
		[XmlIgnore]
		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}
		
		public void Save()
		{
			// Without a path, Save does nothing.
			if (FileName != null && FileName != "")
			{
				try
				{
					// FileMode.Create overwrites any existing file.
					using (var fs = new FileStream(FileName, FileMode.Create))
					{
						XmlSerializer xs = new XmlSerializer(typeof(CityGuideMapsConfig));
						xs.Serialize(fs, this);
					}
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}
		}
		
		public static CityGuideMapsConfig Load(string fileName)
		{
			// With no file, all values stay 0 and only the path is set, so a later Save creates
			// the file.
			CityGuideMapsConfig cfg = new CityGuideMapsConfig { FileName = fileName };
			
			try
			{
				if (File.Exists(fileName))
				{
					using (FileStream rd = new FileStream(fileName, FileMode.Open, FileAccess.Read))
					{
						XmlSerializer xs = new XmlSerializer(typeof(CityGuideMapsConfig));
						cfg = (CityGuideMapsConfig) xs.Deserialize(rd);
						cfg.FileName = fileName;
					}
				}
				
				cfg.FileName = fileName;
			}
			catch (Exception ex)
			{
				// If reading or parsing fails, the default instance is returned.
				Logger.Error(ex);
				return cfg;
			}

			return cfg;
		}
	}
}
