/*
 * Holds the application's settings and keeps one shared copy of them, stored as an XML-serialized
 * file named ZalbeNex.pref in a Config folder under the startup directory. The first read of
 * Instance loads that file under a lock. If nothing is loaded, a default Config is created and
 * written straight back. NewConfig swaps in another object, Save writes the shared copy, and
 * Reload rereads the file and then clears the replicator's runtime state. Most nested settings
 * objects are created on first read, so callers get an object even when the file left them out.
 * Colours and time spans are persisted through int and long proxy properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data.SqlClient;

using FirebirdSql.Data.FirebirdClient;

using ZalbeNex.GIS.Controls;
using ZalbeNex.RouteControl;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Core.GSM;
using ZalbeNex.Core.Replication;
using ZalbeNex.Core.ZoneMonitoring;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Database;
using ZalbeNex.Login;
using System.Globalization;
using ZalbeNex.Mail;
using ZalbeNex.GIS.Maps;
using ZalbeNex.Core.Database;
using ZalbeNex.Data;
using ZalbeNex.Properties;
using Scout.Common.Helpers;
using ServerType = ZalbeNex.Database.ServerType;

namespace ZalbeNex.Core
{
    public class Config : IConfig
    {
        private static readonly object _lockFlag = new object();
        /// <summary>
        /// The shared copy. Load and NewConfig set it under _lockFlag, and Reload clears it before
        /// reloading.
        /// </summary>
        private static Config _instance;

        /// <summary>
        /// The path is fixed at type load from Application.StartupPath, so every load and save in a
        /// run uses the same file.
        /// </summary>
        private static readonly string _fileName = Path.Combine(Path.Combine(Application.StartupPath, "Config"), "ZalbeNex.pref");
        public static string FileName
        {
            get { return Config._fileName; }
        }

        private int _serverType = 0;
        private string _serverName = string.Empty;
        private double _kfuel = 1.54;


        private MapSettings _mapSettings = new MapSettings();

        private ReplicatorSettings _replicatorSettings;
        private ReplicatorSettingsProfileCollection _replicatorProfiles;


        public Config()
        {
        }

        [XmlIgnore]
        public static Config Instance
        {
            get
            {
                // Double-checked: the outer test skips the lock once an instance exists, and the
                // inner test stops a second thread from loading again after it waited on the lock.
                // Load takes the same lock, which works because a thread can re-enter a Monitor it
                // already holds.
                if (_instance == null)
                {
                    lock (_lockFlag)
                    {
                        if (_instance == null)
                        {
                            Load();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Сформировать новый экземпляр Config, заполнив его из текущего.
        /// </summary>
        public static Config GetClone()
        {
            // Reading Instance here loads the file first if nothing is loaded yet. The result is
            // built by SerializationHelper and is not the shared object.
            return SerializationHelper.CreateClone<Config>(Config.Instance);
        }

        /// <summary>
        /// Задать новый экземпляр Config на основе содержимого cfg.
        /// </summary>
        public static void NewConfig(Config cfg)
        {
            lock (_lockFlag)
            {
                // Only the reference is replaced; nothing is written to disk until Save is called,
                // which then writes cfg.
                _instance = cfg;
            }
        }

        /// <summary>
        /// Загрузить настройки из файла.
        /// </summary>
        public static void Load()
        {
            lock (_lockFlag)
            {
                // The loaded object is assigned before the null test, so on success the shared
                // copy is whatever the file held.
                if ((_instance = SerializationHelper.LoadFromFile<Config>(_fileName)) == null)
                {
                    // Нет существующего Config, создаем новый.
                    _instance = new Config();
                    // Safe to call here: _instance is already set, so Save's read of Instance
                    // returns it rather than loading again.
                    Save();
                }
            }
        }

        /// <summary>
        /// Перезагрузить файл настроек. Все временные поля возвращаются к начальнему значению.
        /// </summary>
        public static void Reload()
        {
            // Clearing the reference makes Load replace the object. Code still holding the old
            // Config keeps its old values.
            _instance = null;
            Load();

            Config instance = Instance;

            // The replicator's status and times come back from the file as they were last saved,
            // so they are reset after each reload: the status to Idle and all three times to
            // DateTime.MinValue.
            instance.ReplicatorOptions.Status = ReplicatorStatus.Idle;
            instance.ReplicatorOptions.ReplicateStartTime = instance.ReplicatorOptions.ReplicateFinishTime = instance.ReplicatorOptions.ReplicateElapsedTime = DateTime.MinValue;
            DigitalOutput.Saved(false);
        }

        /// <summary>
        /// Сохранить настройки в файл.
        /// </summary>
        public static void Save()
        {
            // Creates the Config folder if it is missing, so the first save on a fresh install
            // does not fail; an existing folder is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(_fileName));
            // Always writes the shared Instance, not the object a caller may hold.
            SerializationHelper.SaveToFile(_fileName, Instance);
        }

        /// <summary>
        /// Формирует строку подключения для текущего конфига.
        /// </summary>
        public FbConnectionStringBuilder GetDatabaseConnectionString()
        {
            FbConnectionStringBuilder builder = new FbConnectionStringBuilder();

            // Embedded maps to FbServerType.Embedded, while TcpIp and MultiThread both map to
            // FbServerType.Default. Apart from that, the two branches set the same credentials,
            // pooling, dialect 3 and the WIN1251 charset. Any other server type returns an empty
            // builder with no data source or database.
            if (this.DatabaseServerType == ServerType.Embedded)
            {
                builder.DataSource = this.DatabaseServerName;
                builder.Database = this.DatabasePath;
                builder.ServerType = FbServerType.Embedded;
                builder.UserID = "SYSDBA";
                builder.Password = "masterkey";
                builder.Pooling = true;
                builder.Dialect = 3;
                builder.Charset = "WIN1251";
            }
            else if ((this.DatabaseServerType == ServerType.TcpIp) || (this.DatabaseServerType == ServerType.MultiThread))
            {
                builder.DataSource = this.DatabaseServerName;
                builder.Database = this.DatabasePath;
                builder.ServerType = FbServerType.Default;
                builder.UserID = "SYSDBA";
                builder.Password = "masterkey";
                builder.Pooling = true;
                builder.Dialect = 3;
                builder.Charset = "WIN1251";
            }

            return builder;
        }

        public string DatabasePath { set; get; }

        public ServerType DatabaseServerType { set; get; }

        public string DatabaseServerName { set; get; }

        /// <summary>
        /// Has no initializer, so a new Config starts with 0 here.
        /// </summary>
        public double KFuel { set; get; }

        /// <summary>
        /// Принудительный демо режим
        /// </summary>
        public bool IsDemo { set; get; }

        public MapSettings MapSettings
        {
            get { return _mapSettings; }
            set { _mapSettings = value; }
        }

        /// <summary>
        /// Unlike the other settings objects, the getter has no fallback and returns null until a
        /// value is set or loaded. The object the setter creates is overwritten at once by value.
        /// </summary>
        public ReplicatorSettings ReplSettings
        {
            set
            {
                if (_replicatorSettings == null)
                {
                    _replicatorSettings = new ReplicatorSettings();
                }
                _replicatorSettings = value;
            }
            get { return _replicatorSettings; }
        }

        public ReplicatorSettingsProfileCollection ReplicatorProfiles
        {
            // Created on first read, so a file without profiles still yields an empty collection
            // rather than null.
            get
            {
                if (_replicatorProfiles == null)
                {
                    _replicatorProfiles = new ReplicatorSettingsProfileCollection();
                }
                return _replicatorProfiles;
            }
            set { _replicatorProfiles = value; }
        }

        private bool _searchAddressAfterReplication = true;
        public bool SearchAddressAfterReplication
        {
            get { return _searchAddressAfterReplication; }
            set { _searchAddressAfterReplication = value; }
        }

        private ReplicatorOptions _replicatorOptions = new ReplicatorOptions();
        public ReplicatorOptions ReplicatorOptions
        {
            get
            {
                // Also guards against a file that set this to null; Reload relies on a non-null
                // object when it resets the status and times.
                if (this._replicatorOptions == null)
                {
                    this._replicatorOptions = new ReplicatorOptions();
                }
                return this._replicatorOptions;
            }
            set { this._replicatorOptions = value; }
        }

        public SeasoneTime Seasone { set; get; }


        

        private RouteRendererSettings _routeRendererSettings = new RouteRendererSettings();
        public RouteRendererSettings RouteRendererSettings
        {
            get
            {
                // The same lazy pattern recurs for the remaining settings objects: a null left by
                // deserialization or a setter is replaced with defaults on the next read.
                if( _routeRendererSettings == null)
                {
                    _routeRendererSettings = new RouteRendererSettings();
                }
                return _routeRendererSettings;
            }
            set { _routeRendererSettings = value; }
        }

        void IConfig.Save()
        {
            // Delegates to the static Save, which writes Instance. Calling this on a clone does
            // not save the clone's values.
            Config.Save();
        }

        public bool AutoCloseRoute { set; get; } 

        public bool ShowOnlyActiveRoutePosition { set; get; }


        public double LastScale { set; get; }
        public double LastLat { set; get; }
        public double LastLon { set; get; }


       
        public bool IsNewActivation { set; get; } 


        /// <summary>
        /// The route control: how far, in km, from its route's track a vehicle still is on it, and where
        /// its routes' window stands.
        /// </summary>
        public double DefaultTrackPorog { set; get; } = 0.2;
        public System.Drawing.Point RouteFormLocation { set; get; }
        /// <summary>
        /// Default size for the routes window when the file holds none: 800 by 300.
        /// </summary>
        public System.Drawing.Size RouteFormSize { set; get; } = new System.Drawing.Size(800, 300);

        private RouteManagerSettings _routeManagerSettings = null;
        public RouteManagerSettings RouteManagerSettings
        {
            set
            {
                _routeManagerSettings = value;
            }
            get
            {
                if (_routeManagerSettings == null)
                {
                    _routeManagerSettings = new RouteManagerSettings();
                }
                return _routeManagerSettings;
            }
        }

        /// <summary>
        ///  Настройки окна Login.
        /// </summary>
        private LoginManagerSettings _loginManagerSettings = null;
        public LoginManagerSettings LoginManagerSettings
        {
            set
            {
                _loginManagerSettings = value;
            }
            get
            {
                if (_loginManagerSettings == null)
                {
                    _loginManagerSettings = new LoginManagerSettings();
                }
                return _loginManagerSettings;
            }
        }


        /// <summary>
        ///  Текущие данные
        /// </summary>
        private CurrentDataSettings _currentDataSettings = null;
        public CurrentDataSettings CurrentDataSettings
        {
            set
            {
                _currentDataSettings = value;
            }
            get
            {
                if (_currentDataSettings == null)
                {
                    _currentDataSettings = new CurrentDataSettings();
                }
                return _currentDataSettings;
            }
        }

        public IReplicatorOptionsProfile CurrentNetworkProfile
        {
            get
            {
                // Hands out the CurrentDataSettings object itself, so changes made through this
                // profile land in CurrentDataSettings.
                return this.CurrentDataSettings;
            }
        }


        public Encoding GetSmsEncoding()
        {
            // Goes through the SmsTranslatorSettings getter, so a default object is created if
            // none was loaded. The encoding comes from its SmsConvertOptions.
            return this.SmsTranslatorSettings.SmsConvertOptions.GetSmsEncodingForConversion();
        }


        private SmsTranslatorSettings _smsTranslatorSettings;

        /// <summary>
        ///  Настройки для SmsManager'а. (+SmsConvertOptions).
        /// </summary>
        public SmsTranslatorSettings SmsTranslatorSettings
        {
            set
            {
                if (_smsTranslatorSettings == null)
                {
                    // This object is overwritten on the next line by value, which may be null. The
                    // getter then creates a fresh one on the next read.
                    _smsTranslatorSettings = new SmsTranslatorSettings();
                }
                _smsTranslatorSettings = value;
            }
            get
            {
                if (_smsTranslatorSettings == null)
                {
                    _smsTranslatorSettings = new SmsTranslatorSettings();
                }
                return _smsTranslatorSettings;
            }
        }


        private ZoneMonitorSettings _zoneMonitorSettings = null;
        public ZoneMonitorSettings ZoneMonitorSettings
        {
            set
            {
                _zoneMonitorSettings = value;
            }
            get
            {
                if (_zoneMonitorSettings == null)
                {
                    _zoneMonitorSettings = new ZoneMonitorSettings();
                }
                return _zoneMonitorSettings;
            }
        }


        private GisManagerSettings _gisManagerSettings = null;
        public GisManagerSettings GisManagerSettings
        {
            set
            {
                _gisManagerSettings = value;
            }
            get
            {
                if (_gisManagerSettings == null)
                {
                    _gisManagerSettings = new GisManagerSettings();
                }
                return _gisManagerSettings;
            }
        }



        private MailSettings _mailSettings = null;
        public MailSettings MailSettings
        {
            set
            {
                _mailSettings = value;
            }
            get
            {
                if (_mailSettings == null)
                {
                    _mailSettings = new MailSettings();
                }
                return _mailSettings;
            }
        }

        public bool CheckUpdatesAfterStart { set; get; }

        /// <summary>
        /// The update server's address, which the AutoUpdater asks for the update list and files.
        /// </summary>
        public string AutoUpdateUrl { set; get; }

        public bool EnableLog { set; get; }

        public bool DeleteOldLog { set; get; }

        public int LogStoringDays { set; get; }

        public string LanguageFile { set; get; }

        public string CultureInfoName { set; get; }

        /// <summary>
        /// True on a new Config, unlike the other flags here, which default to false.
        /// </summary>
        public bool IsSkywave { set; get; } = true;


        private NetworkSettings _networkSettings = new NetworkSettings();
        public NetworkSettings NetworkSettings
        {
            set
            {
                _networkSettings = value;
            }
            get
            {
                if (_networkSettings == null)
                {
                    _networkSettings = new NetworkSettings();
                }
                return _networkSettings;
            }
        }


        private ServiceSettings _serviceSettings = null;
        public ServiceSettings ServiceSettings
        {
            get
            {
                if (_serviceSettings == null)
                {
                    _serviceSettings = new ServiceSettings();
                }

                return _serviceSettings;
            }
            set { _serviceSettings = value; }
        }

        /// <summary>
        /// Настройки прокси-сервера.
        /// </summary>
        public IProxySettings ProxySettings
        {
            // Returns the NetworkSettings object through the IProxySettings interface. No setter
            // is given, so proxy values are changed on NetworkSettings.
            get
            {
                return NetworkSettings;
            }
        }

        /// <summary>
        ///  CultureInfo
        /// </summary>
        public static CultureInfo CultureInfo
        {
            get
            {
                // A file that names no culture (as a new one does) leaves the system's; an unknown
                // name throws.
                return string.IsNullOrEmpty(Config.Instance.CultureInfoName) ? CultureInfo.CurrentCulture : CultureInfo.GetCultureInfo(Config.Instance.CultureInfoName);
            }
        }


        /// <summary>
        /// Default icon scale 1.5, used until the file holds another value.
        /// </summary>
        private double vehicleIconsScale = 1.5;
        /// <summary>
        /// Размер, до которого отмасштабируются иконки транспорта на карте.
        /// </summary>
        public double VehicleIconsScale
        {
            get { return vehicleIconsScale; }
            set { vehicleIconsScale = value; }
        }

        /// <summary>
        /// Трекеры, исключённые из мониторинга.
        /// </summary>
        public List<int> ExcludedTrackers { set; get; }

        /// <summary>
        /// How the current data shows the vehicles (the options' view settings): only the active ones, the
        /// zones, an alarm sound, the speed's precision, and the colours of a vehicle by the age of its last
        /// data (online up to TimeOnline, backlog up to TimeOffline, then offline) and by its satellites.
        /// Colours and times are kept as ARGB values and ticks.
        /// </summary>
        public bool ShowOnlyActiveVehicle { set; get; }

        public bool ShowZones { set; get; }

        public bool IsSoundAlarm { set; get; }

        public bool ColoredSatellites { set; get; }

        public bool ShowIncreasedSpeedPrecision { set; get; }

        [XmlIgnore]
        public System.Drawing.Color OnlineColor { set; get; } = System.Drawing.Color.Green;

        /// <summary>
        /// FromArgb returns an unnamed colour, so after loading, OnlineColor has the same ARGB as
        /// Color.Green but does not compare equal to it.
        /// </summary>
        public int OnlineColorArgb { get { return OnlineColor.ToArgb(); } set { OnlineColor = System.Drawing.Color.FromArgb(value); } }

        [XmlIgnore]
        public System.Drawing.Color BacklogColor { set; get; } = System.Drawing.Color.Orange;

        public int BacklogColorArgb { get { return BacklogColor.ToArgb(); } set { BacklogColor = System.Drawing.Color.FromArgb(value); } }

        [XmlIgnore]
        public System.Drawing.Color OfflineColor { set; get; } = System.Drawing.Color.Red;

        public int OfflineColorArgb { get { return OfflineColor.ToArgb(); } set { OfflineColor = System.Drawing.Color.FromArgb(value); } }

        [XmlIgnore]
        public System.Drawing.Color SatellitesOkColor { set; get; } = System.Drawing.Color.Green;

        public int SatellitesOkColorArgb { get { return SatellitesOkColor.ToArgb(); } set { SatellitesOkColor = System.Drawing.Color.FromArgb(value); } }

        [XmlIgnore]
        public System.Drawing.Color SatellitesNoColor { set; get; } = System.Drawing.Color.Red;

        public int SatellitesNoColorArgb { get { return SatellitesNoColor.ToArgb(); } set { SatellitesNoColor = System.Drawing.Color.FromArgb(value); } }

        [XmlIgnore]
        public TimeSpan TimeOnline { set; get; } = TimeSpan.FromMinutes(10);

        /// <summary>
        /// Stored as ticks: 10 minutes is 10 × 60 × 10,000,000 = 6,000,000,000.
        /// </summary>
        public long TimeOnlineTick { get { return TimeOnline.Ticks; } set { TimeOnline = new TimeSpan(value); } }

        [XmlIgnore]
        public TimeSpan TimeOffline { set; get; } = TimeSpan.FromHours(1);

        /// <summary>
        /// The one-hour default is stored as 36,000,000,000 ticks. Data older than this counts as
        /// offline.
        /// </summary>
        public long TimeOfflineTick { get { return TimeOffline.Ticks; } set { TimeOffline = new TimeSpan(value); } }

        [Serializable]
        public class ReplicatorProfile
        {
            /// <summary>
            /// Pairs a description with a replicator settings object, as public fields.
            /// </summary>
            public string Description;
            public ReplicatorSettings ReplicatorSettings;

            /// <summary>
            /// A parameterless constructor, which XmlSerializer needs in order to create the object
            /// when reading.
            /// </summary>
            public ReplicatorProfile()
            {
            }

            public ReplicatorProfile(string description, ReplicatorSettings settings)
            {
                Description = description;
                ReplicatorSettings = settings;
            }
        }
    }
}
