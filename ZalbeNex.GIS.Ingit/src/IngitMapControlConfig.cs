/*
 * Map-control settings kept as XML at FileName: Load reads the file when it exists, else returns
 * defaults, and Save writes the whole object back. XmlSerializer runs the constructor first, so
 * IsAtlasSupport starts true and a value in the file overrides it. Both methods swallow every
 * exception.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.GIS.Ingit
{
	public class IngitMapControlConfig : MapControlConfigBase
	{
        string _fileName = "";

        /// <summary>
        /// Not written to XML; Load sets it from its argument after reading.
        /// </summary>
        [XmlIgnore]        
        public string FileName
        {
         get {return _fileName;}
         set {_fileName = value; }
        }

		public void Save()
		{
		    // Nothing is written for a null or empty FileName; FileMode.Create overwrites any
		    // existing file.
		    if (FileName != null && FileName != "")
		    {
		        try
		        {
                    using (var stream = new FileStream(FileName, FileMode.Create))
                    {
                        var serializer = new XmlSerializer(typeof(IngitMapControlConfig));
                        serializer.Serialize(stream, this);
                    }
		        }
		        catch (Exception)
		        {
		            
		        }
		    }
		}

        public static IngitMapControlConfig Load(string fileName)
		{
            IngitMapControlConfig res = new IngitMapControlConfig() {FileName = fileName};

            try
            {
                if (File.Exists(fileName))
                {
                    using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        var serializer = new XmlSerializer(typeof(IngitMapControlConfig));
                        res = (IngitMapControlConfig)serializer.Deserialize(stream);
                        res.FileName = fileName;
                    }
                }

                res.FileName = fileName;
            }
            catch (Exception)
            {
                // A failed read returns the default instance, already carrying FileName.
                return res;
            }

			return res;
		}

	    public IngitMapControlConfig()
	    {
	        IsAtlasSupport = true;
	    }
	}
}
