/*
 * Holds map-client settings (map file, network mode, host, port, proxy) and persists them as XML
 * at the path in FileName. Load starts from constructor defaults, replaces them with the
 * deserialized file when one exists, then restores FileName, which is excluded from the XML. Save
 * writes back to that path, and both methods log errors instead of throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using NLog;
using wmclient;

namespace ZalbeNex.GIS.Resident
{
    public class ResidentMapsConfig : MapControlConfigBase, ICloneable
    {
        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();

        private string _fileName = "";

        [XmlIgnore]
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public ResidentMapsConfig()
        {
            // These defaults remain when no file exists, and also for elements missing from the
            // XML, because XmlSerializer runs this constructor before applying what it reads.
            MapCurr = @"c:\MapServ\Maps\Spb(GK).mpr";
            Port = 1024;
        }

        public void Save()
        {
            // A config that never got a path, such as one made with new rather than Load, is not
            // written.
            if (FileName != null && FileName != "")
            {
                try
                {
                    // FileMode.Create truncates an existing file before writing.
                    using (var fs = new FileStream(FileName, FileMode.Create))
                    {
                        var serializer = new XmlSerializer(typeof(ResidentMapsConfig));
                        serializer.Serialize(fs, this);
                        Logger.Info("Файл сохранен");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        public static ResidentMapsConfig Load(string fileName)
        {
            var res = new ResidentMapsConfig { FileName = fileName };
            try
            {
                if (File.Exists(fileName))
                {
                    using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {

                        var serializer = new XmlSerializer(typeof(ResidentMapsConfig));
                        // If reading throws before this assignment, the catch returns the default
                        // instance, which already carries the path.
                        res = (ResidentMapsConfig)serializer.Deserialize(fs);
                        res.FileName = fileName;
                        
                    }
                }
                // For a missing file, this returns the defaults tagged with the path, so a later
                // Save creates the file.
                res.FileName = fileName;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return res;
            }
            return res;
        }

        [XmlIgnore]
        public string MapCurr { get; set; }

        [XmlElement("MapCurr")]
        public string MapCurrXml
        {
            get { return MapCurr; }
            set { MapCurr = value; }
        }

        [XmlIgnore]
        public TxNetMode TxNetMode { get; set; }

        [XmlElement("TxNetMode")]
        public string TxNetModeXml
        {
        get { return TxNetMode.ToString();}
        set
        {
            TxNetMode txtNetMode;
            // If the text is not a valid name, TryParse sets txtNetMode to the enum's default
            // value, so bad input silently resets the mode.
            Enum.TryParse(value, out txtNetMode);
            TxNetMode = txtNetMode;
        }
        }

        public int Port { get; set; }

        public string Host { get; set; }

        public string ProxyServer { get; set; }

        public int ProxyPort { get; set; }

        public object Clone()
        {
            // Copies every field, FileName included, without touching the file.
            return MemberwiseClone();
        }
    }
}
