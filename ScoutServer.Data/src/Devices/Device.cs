/*
 * Keeps the state of one terminal device: its identity, database, protocol plugin, connection,
 * data cache, and the time, index and pack of its last data. A device is set up through a
 * constructor or SetData, and InitDatabase then copies the database's last time and index into it.
 * SetLastDateTime records the newest plausible timestamp of a received batch, while
 * DatabasePacksToCache and GetDataFromCache fill and read the cache used for replication queries.
 * Members marked XmlIgnore hold runtime state that XmlSerializer skips. The logger is created on
 * first need and named from Id.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

using ScoutServer.Data.Databases;
using ScoutServer.Data.Terminals;

using NLog;

namespace ScoutServer.Data.Devices
{
    [Serializable]
    public class Device
    {
        private System.DateTime lastDateTime = new DateTime();

        private Databases.Database database;
        private DatabasePack lastData = new DatabasePack();

        private string id = "";
        private string id_replicator = "";

        private int lastDataIndex = 0;

        //Тип устройства
        private string deviceTypeName;
        /// <summary>
        /// Protocol plugin; the four-argument constructor and SetData both copy its
        /// TerminalProtocolName into deviceTypeName.
        /// </summary>
        private ITerminalProtocol deviceProtocol;

        private bool enableLog = false;

        //Конфигурация устройства
        [XmlIgnore]
        public bool ConfigRequest = false;
        [XmlIgnore]
        public bool ConfigReady = false;

        //Состояние устройства
        private string statusText = "";

        //свойства
        private string objectName = "";

        //Подключение к устройству
        private TerminalServerConnection _connection = null;

        //Кэш устройства
        private DeviceDataCache _cache = new DeviceDataCache(30000);

        //Для внутреннего пользования программы
        private object tag = null;

        //Used only for storing and loading
        private object tagOption = null;

        //Для внутреннего пользования программы
        [XmlIgnore]
        public object GroupTag = null;

        [XmlIgnore]
        public DeviceCollection ParentList = null;

        //Logger variable
        private Logger logger = null;

        //Номер Госномера
        private string gosNumber = "";

        private int firmId = -1;

        private DateTime payTime;

        #region Properties

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string IdReplicator
        {
            get { return id_replicator; }
            set { id_replicator = value; }
        }

        public DateTime LastDateTime
        {
            get { return lastDateTime; }
            set { lastDateTime = value; }
        }

        public Databases.Database DataBase
        {
            get { return database; }
            set { database = value; }
        }

        public DatabasePack LastData
        {
            get { return lastData; }
            set { lastData = value; }
        }

        [XmlIgnore]
        public string StatusText
        {
            get { return statusText; }
            set
            {
                if (statusText != value)
                {
                    statusText = value;
                }
            }
        }

        public int LastDataIndex
        {
            get { return lastDataIndex; }
            set { lastDataIndex = value; }
        }

        public string DeviceTypeName
        {
            get { return deviceTypeName; }
            set { deviceTypeName = value; }
        }

        public string ObjectName
        {
            get { return objectName; }
            set { objectName = value; }
        }

        [XmlIgnore]
        public ITerminalProtocol Protocol
        {
            get { return deviceProtocol; }
            set { deviceProtocol = value; }
        }

        public bool EnableLog
        {
            get { return enableLog; }
            set
            {
                // Enabling creates the logger once; turning logging off later leaves the existing
                // logger in place.
                if(enableLog != value)
                {
                    enableLog = value;
                    if (enableLog == true && logger == null)
                    {
                        CreateLogger();
                    }
                }
            }
        }

        [XmlIgnore]
        public DeviceDataCache Cache
        {
            get { return _cache; }
            set { _cache = value; }
        }

        [XmlIgnore]
        public TerminalServerConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        [XmlIgnore]
        public object ListViewItemTag
        {
            get { return tag; }
            set { tag = value; }
        }

        [XmlIgnore]
        public object TagOption
        {
            get { return tagOption; }
            set { tagOption = value; }
        }

        [XmlIgnore]
        public Logger Logger
        {
            get
            {
                // The getter creates the logger on demand, so Logger is usable even when EnableLog
                // is false.
                if (logger == null)
                {
                    CreateLogger();
                }
                return logger;
            }
        }

        public string GosNumber
        {
            get { return gosNumber; }
            set { gosNumber = value; }
        }

        public DateTime RegistrationDate { get; set; }

        public string Comment { get; set; }

        public string SIM { get; set; }

        public int FirmId
        {
            get { return firmId; }
            set { firmId = value; }
        }

        public System.DateTime PayTime
        {
            // Both get and set normalise through CorrectDate, so PayTime is always the first day
            // of a month.
            get { return CorrectDate(payTime); }
            set { payTime = CorrectDate(value); }
        }

        private System.DateTime CorrectDate(DateTime dateTime)
        {
            // Day 1 is kept as is, time of day included; days 2 to 14 move back to the 1st of the
            // same month, and days 15 and later move to the 1st of the next month. For example,
            // the 10th of March gives the 1st of March, and the 20th of December gives the 1st of
            // January of the next year. Rebuilt dates lose their time of day.
            if (dateTime.Day == 1)
                return dateTime;
            else if (dateTime.Day >= 0 && dateTime.Day <= 14)
                return new DateTime(dateTime.Year, dateTime.Month, 1);
            else if (dateTime.Month < 12)
                return new DateTime(dateTime.Year, dateTime.Month + 1, 1);
            else if (dateTime.Month == 12)
                return new DateTime(dateTime.Year + 1, 1, 1);
            else
                return dateTime;
        }

        #endregion

        private void CreateLogger()
        {
            // The name uses Id at creation time, so changing Id afterwards does not rename an
            // existing logger.
            logger = LogManager.GetLogger("terminal_" + Id);
        }

        public Device() { }
        
        public Device(string set_id)
        {
            id = set_id;
        }
        
        public Device(string set_id, Databases.Database set_database)
        {
            id = set_id;
            database = set_database;
        }

        public Device(string set_id, string set_idreplicator, Databases.Database set_database, ITerminalProtocol set_plugin, string set_objectName)
        {
            id = set_id;
            id_replicator = set_idreplicator;
            database = set_database;
            // A null plugin throws here, before deviceProtocol or objectName are set.
            deviceTypeName = set_plugin.TerminalProtocolName;
            deviceProtocol = set_plugin;
            objectName = set_objectName;
        }
        
        public void FireSetDataEvent()
        {
            // Nothing happens unless the device was placed in a DeviceCollection that set
            // ParentList.
            if (ParentList != null)
            {
                ParentList.SetData(this);
            }
        }

        private void UpdateLastData(List<DatabasePack> databasePacksList)
        {
            DateTime retLdt = DateTime.MinValue;
            // Timestamps at or beyond one hour past the current UTC time are ignored; with the
            // clock at 12:00 UTC, a pack stamped 13:00 is skipped.
            DateTime max = DateTime.Now.ToUniversalTime().AddHours(1);

            for (int i = 0; i < databasePacksList.Count; i++)
            {
                if (databasePacksList[i].DateTime > retLdt && databasePacksList[i].DateTime < max)
                {
                    retLdt = databasePacksList[i].DateTime;
                }
            }

            // An empty list, or one whose packs are all too far in the future, leaves MinValue
            // here, and that value is still passed to the database with index 0.
            lastDateTime = retLdt;

            database.UpdateLastData(lastDateTime, 0);
        }

        public void DatabasePacksToCache(List<DatabasePack> databasePacksList, DateTime lastDateTime)
        {
            foreach(DatabasePack dp in databasePacksList)
            {
                // The cache receives the Clone result, not the caller's object; only packs stamped
                // at or before the lastDateTime argument, not the field, are added.
                DatabasePack dp_to_cache = (DatabasePack)dp.Clone();
                if (dp_to_cache.DateTime <= lastDateTime)
                {
                    Cache.Add(dp_to_cache);
                }
            }
        }

        public List<DatabasePack> GetDataFromCache(DateTime dateTime, NLog.Logger logger, bool force, Replication.ReplicatorDataQuery query)
        {
            List<DatabasePack> dpl = new List<DatabasePack>();

            // With an empty cache an empty list comes back without calling GetData.
            if (Cache.Count > 0)
            {
                dpl = Cache.GetData(dateTime, logger, force, query);
            }
            
            return dpl;
        }
        
        public void SetLastDateTime(List<DatabasePack> databasePacksList, int lastIndex)
        {
            // An empty batch leaves the last time, index and pack unchanged.
            if(databasePacksList.Count > 0)
            {
                DateTime retLdt = DateTime.MinValue;
                DateTime max = DateTime.Now.ToUniversalTime().AddHours(1);

                for (int i = 0; i < databasePacksList.Count; i++)
                {
                    if (databasePacksList[i].DateTime > retLdt && databasePacksList[i].DateTime < max)
                    {
                        retLdt = databasePacksList[i].DateTime;
                    }
                }

                // Same one-hour limit as UpdateLastData; if every pack is too far ahead,
                // lastDateTime becomes MinValue.
                lastDateTime = retLdt;
                lastDataIndex = lastIndex;
                // LastData is the final element of the list, which need not be the pack with the
                // newest timestamp.
                LastData = databasePacksList[databasePacksList.Count - 1];
            }
        }

        public void InitDatabase()
        {
            // Any failure, including a null database, is swallowed and the previous time and index
            // are kept.
            try
            {
                database.LoadLastData();

                lastDateTime = database.LastDateTime;
                lastDataIndex = database.LastDataIndex;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns true only if LoadLastData succeeds; the outcome and the database path are
        /// written to the given logger.
        /// </summary>
        public bool InitDatabase(Logger lgr)
        {
            bool ret = false;
            
            try
            {
                DataBase.LoadLastData();

                lgr.Info(string.Format("{0} загружена.", DataBase.Path));

                ret = true;

                lastDateTime = database.LastDateTime;
                lastDataIndex = database.LastDataIndex;
            }
            catch (Exception e)
            {
                lgr.Info(string.Format("Ошибка при загрузке бд {0}: {1}",DataBase.Path, e.ToString()));
            }

            return ret;
        }

        public void SetData(object[] data)
        {
            // The array must hold the id and replicator id as strings at indexes 0 and 1 and the
            // protocol at index 2; other types throw InvalidCastException.
            this.id = (string)data[0];
            this.id_replicator = (string)data[1];
            this.deviceProtocol = (ITerminalProtocol)data[2];
            this.deviceTypeName = deviceProtocol.TerminalProtocolName;
        }
    }
}
