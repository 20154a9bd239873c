/*
 * Persists the map-control configuration as XML. Load builds an instance from a file and remembers
 * its path, and Save writes the current instance back to that path.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace ZalbeNex.GIS.Panorama
{
	public class PanoramaConfig : ZalbeNex.GIS.MapControlConfigBase
	{
		string _fileName = "";
		[System.Xml.Serialization.XmlIgnore]
		public string FileName
		{
			get{return _fileName;}
			set{_fileName = value;}
		}			
		
		public void Save()
		{
			// Save does nothing when no path was set.
			if (FileName!=null && FileName!="")
			{
				try
				{
					// FileMode.Create overwrites an existing file.
					using(FileStream st = new FileStream(FileName, FileMode.Create))
					{
						System.Xml.Serialization.XmlSerializer sz=
							new System.Xml.Serialization.XmlSerializer(typeof(PanoramaConfig));
						sz.Serialize (st,this);
					}

				}
				catch(Exception)
				{
				}
			}
		}
		public static PanoramaConfig Load(string fileName)
		{
			PanoramaConfig cfg = new PanoramaConfig();
			cfg.FileName = fileName;
			try
			{
				// A missing file yields a default instance that still carries the path, so a later
				// Save creates the file.
				if (File.Exists(fileName))
				{
					using(FileStream st = new FileStream(fileName, FileMode.Open, FileAccess.Read))
					{
						System.Xml.Serialization.XmlSerializer sz=
							new System.Xml.Serialization.XmlSerializer(typeof(PanoramaConfig));
						XmlReaderSettings settings = new XmlReaderSettings();
						// Prohibiting DTDs and clearing the resolver stops the reader from
						// processing document type definitions or fetching external entities.
						settings.DtdProcessing = DtdProcessing.Prohibit;
						settings.XmlResolver = null;
						using (XmlReader reader = XmlReader.Create(st, settings))
						{
							cfg = (PanoramaConfig) sz.Deserialize (reader);//прочитали все из файла
						}
						// FileName is XmlIgnore'd, so the deserialized instance has an empty path
						// until it is restored here.
						cfg.FileName = fileName;
					}
				}
				cfg.FileName = fileName;
			}
			catch(Exception)
			{				
				return cfg;
			}
			return cfg;
		}
	}

}
