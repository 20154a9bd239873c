/*
 * Holds serializable settings for one device listener: its name, listening port, FTP access
 * strings and the protocol plugin that handles it. DeviceProtocol is marked XmlIgnore, so XML
 * serialization keeps only the plain fields and the plugin must be set again after loading.
 */
using System;
using System.Xml.Serialization;
using ScoutServer.Data.Terminals;

namespace ScoutServer.Data.Terminals
{
    [Serializable]
    public class DeviceServerSettings
    {
        public string DeviceName { get; set; }
       
        /// <summary>
        /// Port to listening for this connections
        /// </summary>
        public int Port { get; set; }
       
        public string FtpHost { get; set; }

        public string FtpLogin { get; set; }

        public string FtpPassword { get; set; }

        public string FtpDownload { get; set; }

        public string FtpUpload { get; set; }

        [XmlIgnore]
        public ITerminalProtocol DeviceProtocol { get; set; }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild the object.
        /// </summary>
        public DeviceServerSettings()
        {
            // Every constructor sets the FTP strings to empty rather than null. Deserialized
            // values replace them afterwards.
            this.FtpHost = "";
            this.FtpLogin = "";
            this.FtpPassword = "";
            this.FtpDownload = "";
            this.FtpUpload = "";
        }
        public DeviceServerSettings(string name, int port)
        {
            this.DeviceName = name;
            this.Port = port;
            this.FtpHost = "";
            this.FtpLogin = "";
            this.FtpPassword = "";
            this.FtpDownload = "";
            this.FtpUpload = "";
        }
        public DeviceServerSettings(string name, int port, ITerminalProtocol porotocol)
        {
            this.DeviceName = name;
            this.Port = port;
            this.DeviceProtocol = porotocol;
            this.FtpHost = "";
            this.FtpLogin = "";
            this.FtpPassword = "";
            this.FtpDownload = "";
            this.FtpUpload = "";
        }
    } 


}
