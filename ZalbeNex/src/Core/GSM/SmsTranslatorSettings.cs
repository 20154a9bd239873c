/*
 * Holds the SMS relay settings as plain get/set pairs with no validation, shaped for XmlSerializer
 * through its public parameterless constructor and read/write properties. SmsOptionsView copies
 * most of these to and from its controls; ModuleEnabled, SmsFormat and SmsConvertOptions are not
 * written there.
 */
using System.Xml.Serialization;
using Scout.Common;
using ZalbeNex.GSM;

namespace ZalbeNex.Core.GSM
{
    /// <summary>
    /// Serialisable SMS relay settings; by default Unicode and password protection are on and the
    /// relay is off.
    /// </summary>
    public class SmsTranslatorSettings
    {
        private string _serverAddress;
        private int _serverPort;
        private bool _remoteSecurity;
        /// <summary>
        /// Null until set; when SmsOptionsView loads with it null, the page works on a new
        /// SecuritySettings instead of a clone and stores that on update.
        /// </summary>
        private SecuritySettings _securitySettings;
        private bool _unicode;
        private bool _enabled;
        private string _remotePhone;
        private string _smsFormat;
        private bool _moduleEnabled;

        public string ServerAddress
        {
            get { return _serverAddress; }
            set { _serverAddress = value; }
        }

        public int ServerPort
        {
            get { return _serverPort; }
            set { _serverPort = value; }
        }

        public bool RemoteSecurity
        {
            get { return _remoteSecurity; }
            set { _remoteSecurity = value; }
        }

        public SecuritySettings SecuritySettings
        {
            get { return _securitySettings; }
            set { _securitySettings = value; }
        }

        public bool Unicode
        {
            get { return _unicode; }
            set { _unicode = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public string RemotePhone
        {
            get { return _remotePhone; }
            set { _remotePhone = value; }
        }

        public string SmsFormat
        {
            get { return _smsFormat; }
            set { _smsFormat = value; }
        }

        public bool ModuleEnabled
        {
            get { return _moduleEnabled; }
            set { _moduleEnabled = value; }
        }

        /// <summary>
        /// Initialised inline, so a new instance starts with options rather than null.
        /// </summary>
        public SmsConvertOptions SmsConvertOptions { get; set; } = new SmsConvertOptions();

        /// <summary>
        /// Unicode and RemoteSecurity default to true; every other field keeps its type default, so
        /// ServerPort starts at 0.
        /// </summary>
        public SmsTranslatorSettings()
        {
            // XmlSerializer runs this constructor before reading, so a document missing Unicode or
            // RemoteSecurity still yields true for them.
            _unicode = true;
            _remoteSecurity = true;
        }
    }
}
