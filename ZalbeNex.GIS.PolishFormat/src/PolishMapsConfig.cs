using System;
using System.IO;
using System.Xml.Serialization;
using NLog;

namespace ZalbeNex.GIS.PolishFormat
{
    /// <summary>
    /// The Polish-format maps (PolishMapConfig.xml beside the program): the maps listed and the one
    /// selected last.
    /// </summary>
    public class PolishMapsConfig : MapControlConfigBase
    {
        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();

        private string _fileName = "";

        [XmlIgnore]
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// The name of the map shown; null when none has been chosen.
        /// </summary>
        public string SelectedMap { get; set; }

        public void Save()
        {
            // With no path set, Save does nothing; write errors are logged, not thrown.
            if (FileName != null && FileName != "")
            {
                try
                {
                    using (var fs = new FileStream(FileName, FileMode.Create))
                    {
                        var serializer = new XmlSerializer(typeof(PolishMapsConfig));
                        serializer.Serialize(fs, this);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// A missing or unreadable file gives an empty config bound to the path, so a later Save
        /// creates it.
        /// </summary>
        public static PolishMapsConfig Load(string fileName)
        {
            var res = new PolishMapsConfig { FileName = fileName };
            try
            {
                if (File.Exists(fileName))
                {
                    using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        var serializer = new XmlSerializer(typeof(PolishMapsConfig));
                        res = (PolishMapsConfig)serializer.Deserialize(fs);
                        res.FileName = fileName;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return res;
        }
    }
}
