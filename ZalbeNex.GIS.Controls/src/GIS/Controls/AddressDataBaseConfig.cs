/*
 * Keeps the address-database settings and stores them as XML in the file named by FileName. Load
 * builds a default instance, replaces it with the deserialized one when the file exists, and sets
 * FileName again because that property is not serialized. Save writes the whole object back to
 * that path. Both methods log failures through NLog and swallow them, so a missing or unreadable
 * file yields a default instance with an empty AddressDatabases list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using NLog;
using ZalbeNex.GIS.Controls;

namespace ZalbeNex.GIS.Controls
{
    public class AddressDataBaseConfig
    {
        private string _fileName = "";
        /// <summary>
        /// Kept out of the XML, so the serializer leaves it empty and Load has to assign it.
        /// </summary>
        [XmlIgnore]
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Creates only AddressDatabases; OpenStreetAdressDbList stays null on a new instance.
        /// </summary>
        public AddressDataBaseConfig()
        {
            AddressDatabases = new List<AddressDb>();
        }

        public List<AddressDb> AddressDatabases { get; set; }
        public string LastPath { get; set; }
        public List<OpenStreetAdressDb> OpenStreetAdressDbList { get; set; }
        public bool OpenStreetUpdateEnabled { get; set; }
        public int OpenStreetUpdateDelay { get; set; }
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public void Save()
        {
            // With a null or empty file name nothing is written and nothing is logged.
            if (FileName != null && FileName != "")
                try
                {
                    // FileMode.Create overwrites an existing file from its start.
                    using (var stream = new FileStream(FileName, FileMode.Create))
                    {
                        var sw = new XmlSerializer(typeof (AddressDataBaseConfig));
                        sw.Serialize(stream, this);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
        }

        public static AddressDataBaseConfig Load(string fileName)
        {
            var ret = new AddressDataBaseConfig {FileName = fileName};
            try
            {
                if (File.Exists(fileName))
                {
                    using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        var sw = new XmlSerializer(typeof (AddressDataBaseConfig));
                        // DTDs are rejected and no resolver is set, so a file containing a DTD
                        // fails to read and the default instance is returned.
                        var settings = new XmlReaderSettings {DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null};
                        using (var reader = XmlReader.Create(stream, settings))
                            ret = (AddressDataBaseConfig) sw.Deserialize(reader);
                        ret.FileName = fileName;
                    }
                }
                ret.FileName = fileName;
                return ret;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return ret;
            }
        }
    }

    /// <summary>
    /// One map entry: two corner coordinates, a numeric type and two names, all written as XML
    /// attributes.
    /// </summary>
    public class AddressDb
    {
        [XmlAttribute] public string MapName { get; set; }
        [XmlAttribute] public double Lat1 { get; set; }
        [XmlAttribute] public double Lon1 { get; set; }
        [XmlAttribute] public double Lat2 { get; set; }
        [XmlAttribute] public double Lon2 { get; set; }
        [XmlAttribute] public int MapType { get; set; }
        [XmlAttribute] public string MapNameUser { get; set; }

        public AddressDb(string map, double lat1, double lon1, double lat2, double lon2, int type, string mapnameuser)
        {
            MapName = map;
            Lat1 = lat1;
            Lon1 = lon1;
            Lat2 = lat2;
            Lon2 = lon2;
            MapType = type;
            MapNameUser = mapnameuser;
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create entries while
        /// reading.
        /// </summary>
        public AddressDb()
        {
        }
    }
}
