using System;
using System.Xml.Serialization;
using NLog;
using ScoutServer.Data.Databases;
using ScoutServer.Data.Tracks;
using ScoutServer.Data.Devices;
using ScoutServer.Data.Vehicles;
using ScoutServer.Data.Replication;
using System.Collections.Generic;
using ScoutServer.Data.Firms;

namespace ScoutServer.Data.Terminals
{
    /// <summary>
    /// Класс, описывающий одно устройство
    /// слежения. Наименование каждого устройства
    /// является уникальным
    /// </summary>
    [Serializable]
    public class Terminal
    {
        #region Public Fields

        /// <summary>
        /// Коллекция, к которой принадлежит терминал
        /// </summary>
        [XmlIgnore]
        public TerminalCollection ParentList;

        #endregion


        #region Private Fields

        private int _protocolId;
        private ITerminalProtocol _protocol;

        private bool _enableLog;

        private Logger _logger;


        /// <summary>
        /// Initialized to an empty pack so LastData is never null before the first data arrives.
        /// </summary>
        private DatabasePack _lastData = new DatabasePack();


        /// <summary>
        /// Holds at most 30000 packets. Adding beyond that drops the oldest ones.
        /// </summary>
        private DeviceDataCache _cache = new DeviceDataCache(30000);


        private string _gosNumber = "";

        private System.DateTime _payTime;

        private bool _accepted;

        #region Statuses

        private int _firmId = -1;

        #endregion

        #endregion

        #region Public Properties


        #region ReplicatorProperties

        private DateTime _connectionDateTime = DateTime.MinValue;

        private DateTime _lastJamsDateTime = DateTime.MinValue;

        [XmlIgnore]
        public bool TranslateToGbdd { get; set; }

        [XmlIgnore]
        public DateTime LastJamsDateTime
        {
            get
            {
                return _lastJamsDateTime;
            }
            set
            {
                _lastJamsDateTime = value;
            }
        }


        [XmlIgnore]
        public DateTime ConnectionDateTime
        {
            get
            {
                return _connectionDateTime;
            }
            set
            {
                _connectionDateTime = value;
            }

        }

        #endregion


        #region TrackRuleProperties

        [XmlIgnore]
        public long LastTrackInfoId { get; set; }




        private TrackInfo lastTrackInfo;

        [XmlIgnore]
        public TrackInfo LastTrackInfo
        {
          get { return lastTrackInfo; }
          set { lastTrackInfo = value; }
        }

        [XmlIgnore]
        public long LastRecordInfoId { get; set; }


        private RecorderInfo lastRecorderInfo;

        [XmlIgnore]
        public RecorderInfo LastRecorderInfo
        {
          get { return lastRecorderInfo; }
          set { lastRecorderInfo = value; }
        }

        #endregion

        

        /// <summary>
        /// Идентификатор терминала
        /// </summary>
        [XmlAttribute]
        public int TerminalId
        {
            get;
            set;
        } // TerminalId


        /// <summary>
        /// Серийный номер терминала
        /// </summary>
        [XmlAttribute]
        public string SerialId
        {
            get;
            set;
        } // SerialId

        /// <summary>
        /// Серийный номер терминала в подсистеме репликации 
        /// для работы с наземным софтом
        /// </summary>
        [XmlAttribute]
        public string SerialIdForReplicator
        {
            get;
            set;
        } // SerialIdForReplicator


        /// <summary>
        /// Время последнего принятого пакета данных
        /// </summary>
        [XmlAttribute]
        public DateTime LastDateTime
        {
            get;
            set;
        } // LastDateTime


        /// <summary>
        /// Последние парковочные данные
        /// </summary>
        [XmlIgnore]
        public DatabasePack LastData
        {
            get { return _lastData; }
            set { _lastData = value; }
        } // LastData



        /// <summary>
        /// Текстовое описание состояния устройства
        /// в текущий момент (для работы с ним
        /// подсистемы Data в Server)
        /// </summary>
        [XmlIgnore]
        public string StatusText
        {
            get;
            set;
        } // StatusText


        /// <summary>
        /// Последний индекс данных (для загрузки файла 
        /// данных в формате .bin)
        /// </summary>
        [XmlAttribute]
        public int LastDataIndex
        {
            get;
            set;
        } // LastDataIndex




        /// <summary>
        /// Выбранный протокол для взаимодействия с
        /// терминалом. Используется при десериализации
        /// терминала из xml-файла.
        /// </summary>
        [XmlAttribute]
        public int ProtocolId
        {
            get
            { 
                // While a protocol object is attached, its id takes priority over the stored id.
                // The stored id is only used for serialization before the protocol is resolved.
                return Protocol != null ? Protocol.ProtocolId : _protocolId; 
            }
            set 
            { 
                _protocolId = value; 
            }
        } // ProtocolId


        /// <summary>
        /// Группа, к которой принадлежит данный терминал.
        /// </summary>
        [XmlAttribute]
        public string GroupName
        {
            get;
            set;
        } // EnterpriceName


        /// <summary>
        /// Выбранный протокол для взаимодействия
        /// с терминалом
        /// </summary>
        [XmlIgnore]
        public ITerminalProtocol Protocol
        {
            get 
            { 
                return _protocol; 
            }
            set 
            { 
                _protocol = value;
                // Setting Protocol to null resets the stored id to 0.
                _protocolId = _protocol != null ? _protocol.ProtocolId : 0;
            }
        } // ProtocolId


        /// <summary>
        /// Производить логирование сообщений
        /// терминала на данном сервере
        /// </summary>
        [XmlAttribute]
        public bool EnableLog
        {
            get 
            { 
                return _enableLog; 
            }
            set 
            {
                // Only a false-to-true change creates the logger. Turning logging off keeps the
                // existing logger.
                if (_enableLog != value)
                {
                    _enableLog = value;
                    if (_enableLog && _logger == null)
                    {
                        CreateLogger();
                    }
                } // EnableLog
            } // set
        } // EnableLog


        /// <summary>
        /// Признак того, что устройство должно
        /// производить передачу пакетов на сервер
        /// с установленной в данном свойстве частотой.
        /// Используется в работе диалогового окна настройки
        /// установок устройства.
        /// </summary>
        [XmlIgnore]
        public bool ConfigRequest
        {
            get;
            set;
        } // ConfRequest


        /// <summary>
        /// Признак того, что устройство прислало
        /// на сервер свою конфигурацию.
        /// </summary>
        [XmlIgnore]
        public bool ConfigReady
        {
            get;
            set;
        } // ConfReady


        /// <summary>
        /// Кеш терминала
        /// </summary>
        [XmlIgnore]
        public DeviceDataCache Cache
        {
            get { return _cache; }
            set { _cache = value; }
        }


        /// <summary>
        /// Соединение с сервером
        /// </summary>
        [XmlIgnore]
        public TerminalServerConnection Connection
        {
            get;
            set;
        }

        /// <summary>
        /// Дейтаграммное соединение с устройством
        /// </summary>
        [XmlIgnore]
        public UdpConnection UdpConnection
        {
            get;
            set;
        }

        /// <summary>
        /// Указатель на объект ListViewItem в списке
        /// устройств библиотек в рамках данного приложения
        /// </summary>
        [XmlIgnore]
        public Object ListViewItemTag
        {
            get;
            set;
        }


        /// <summary>
        /// Указатель на любой объект
        /// </summary>
        public object TagOption
        {
            get;
            set;
        } // TagOption



        /// <summary>
        /// Указатель на любой объект
        /// </summary>
        [XmlIgnore]
        public object GroupTag
        {
            get;
            set;
        } // GroupTag


        /// <summary>
        /// Logger
        /// </summary>
        [XmlIgnore]
        public Logger Logger
        {
            get
            { 
                if (_logger == null) 
                { 
                    // Created lazily even when EnableLog is false. The logger name uses SerialId
                    // as it stands on first access.
                    CreateLogger(); 
                }

                return _logger; 
            }

        } // Logger


        /// <summary>
        /// Государственный регистрационный номер
        /// транспортного средства на котором установлен
        /// данный терминал.
        /// </summary>
        [XmlAttribute]
        public string GosNo
        {
            get { return _gosNumber; }
            set { _gosNumber = value; }
        } // GosNo


        /// <summary>
        /// Машина, к которой принадлежит данный терминал
        /// </summary>
        [XmlIgnore]
        private Vehicle Vehcile
        {
            get;
            set;      
        }


        /// <summary>
        /// Признак использования пароля при
        /// авторизации клиента на объекте слежения
        /// </summary>
        [XmlAttribute]
        public bool UsePassword
        {
            get;
            set;
        } // UsePassword


        /// <summary>
        /// Пароль для авторизации клиента
        /// на объекте слежения
        /// </summary>
        [XmlAttribute]
        public string Password
        {
            get;
            set;
        } // Password



        /// <summary>
        /// Дата регистрации объекта слежения
        /// в системе мониторинга.
        /// Объект регистрировался крайний раз в эту дату.
        /// </summary>
        [XmlAttribute]
        public DateTime RegistrationDate
        {
            get;
            set;
        } // RegistrationDate


        /// <summary>
        /// Комментарии по объекту слежения
        /// </summary>
        [XmlAttribute]
        public string Comment
        {
            get;
            set;
        } // Comment
        

        /// <summary>
        /// Номер телефона sim-карты
        /// </summary>
        [XmlAttribute]
        public string SimNo
        {
            get;
            set;
        } // SimNo


        /// <summary>
        /// Филиал в котором зарегистрирован данный объект
        /// </summary>
        [XmlIgnore]
        public int FirmId
        {
            get { return _firmId; }
            set { _firmId = value; }
        } // FirmId

         /// <summary>
         /// Филиал в котором зарегистрирован данный терминал
         /// </summary>
         [XmlIgnore]
         public Firm Firm { get; set; }

		/// <summary>
		/// Rounds a date to the first of a month. Days 2 to 14 go back to the 1st of the same
		/// month, and days 15 and later go forward to the 1st of the next month. For example, 10
		/// March becomes 1 March and 20 December becomes 1 January of the next year. The time of
		/// day is dropped, except on day 1, where it is kept as is.
		/// </summary>
		private DateTime CorrectDate(DateTime dateTime)
		{
			if (dateTime.Day != 1)
			{
				if (dateTime.Day <= 14)
				{
					return new DateTime(dateTime.Year, dateTime.Month, 1);
				}
				else
				{
					if (dateTime.Month < 12)
					{
						return new DateTime(dateTime.Year, (dateTime.Month + 1), 1);
					} 
					else
					{
						// Always true on this branch, since a month that is not below 12 is 12.
						if (dateTime.Month == 12)
						{
							 return new DateTime(dateTime.Year + 1, 1, 1);
						} // if
					} // if
				} // if
			}

			return dateTime;
		}


        /// <summary>
        /// Дата оплаты объекта слежения
        /// </summary>
		[XmlIgnore]
        public DateTime PayTime
        {
            get 
			{ 
				// The rounding is applied on both get and set, so PayTime always reads as a month
				// start. Repeated AddMonths(1) therefore steps cleanly from month to month.
				return CorrectDate(_payTime); 
			} 
            set 
			{ 
				_payTime = CorrectDate(value); 
			} 
        } // PayTime 

        #endregion



        #region Constructors

        public Terminal()
        {
            GroupName = "";
            _protocolId = 0;
            LastDataIndex = 0;
            StatusText = "";
            SerialIdForReplicator = "";
            SerialId = "";
            TerminalId = 0;
        }


        /// <summary>
        /// Конструктор по серийному номеру 
        /// терминала
        /// </summary>
        public Terminal(string set_id)
        {
            GroupName = "";
            _protocolId = 0;
            LastDataIndex = 0;
            StatusText = "";
            SerialIdForReplicator = "";
            SerialId = "";
            TerminalId = 0;

            SerialId = set_id;
        }


        public Terminal(
            string serial,
            string set_idreplicator,
            ITerminalProtocol protocol,
            string set_objectName)
        {
            GroupName = "";
            _protocolId = 0;
            LastDataIndex = 0;
            StatusText = "";
            SerialIdForReplicator = "";
            SerialId = "";
            TerminalId = 0;

            SerialId = serial;
            SerialIdForReplicator = set_idreplicator;
            // Set through the field, so _protocolId stays 0 here. ProtocolId still reports the
            // right id because it reads it from the protocol.
            _protocol = protocol;
            GroupName = set_objectName;
        }

        #endregion



        #region Public Methods

        /// <summary>
        /// Создает новый объект логирования
        /// </summary>
        private void CreateLogger()
        {
            _logger = LogManager.GetLogger("terminal_" + SerialId);
        } // CreateLogger


        /// <summary>
        /// Обновляет время последних парковочных данных
        /// </summary>
        /// <param name="databasePacksList">Пакеты новых данных для обновления времени</param>
        private void UpdateLastData(List<DatabasePack> databasePacksList)
        {
			System.DateTime dt = System.DateTime.MinValue;

			System.DateTime sysDT = System.DateTime.Now;

			// Packets dated an hour or more after the current UTC time are ignored, so device
			// timestamps from the future cannot become LastDateTime.
			DateTime cur = sysDT.ToUniversalTime().AddHours(1d);
			for (int i = 0; i < databasePacksList.Count; i++)
			{
				if ((databasePacksList[i].DateTime > dt) && (databasePacksList[i].DateTime < cur))
				{
					dt = databasePacksList[i].DateTime;
				}
			}

			// Left at DateTime.MinValue when the list is empty or every packet is in the future.
			LastDateTime = dt;
        } // UpdateLastData



        /// <summary>
        /// Добавление пакета данных в кеш
        /// </summary>
        /// <param name="databasePacksList">Пакет данных для добавления</param>
        public void DatabasePacksToCache(List<DatabasePack> databasePacksList, DateTime lastDateTime)
        {
            foreach (DatabasePack data in databasePacksList)
            {
                // A clone is cached, so later changes to the caller's packets do not reach the
                // cache.
                DatabasePack dataItem = (DatabasePack)data.Clone();

                // Only packets no newer than lastDateTime are cached.
                if (dataItem.DateTime <= lastDateTime)
                {
                    Cache.Add(dataItem);
                }
            }
        } // DatabasePacksToCache


        /// <summary>
        /// Получение данных из кэша объекта терминал по дате
        /// </summary>
        /// <param name="dateTime">Дата из кэша, с которой
        /// начнет происходить выборка данных</param>
        /// <param name="logger">Объект для логирования выполнения метода</param>
        /// <param name="force">Признак того, что запрашиваемых данных нет в 
        /// кэше терминала</param>
        /// <returns>Возвращает коллекцию пакетов данных, которые
        /// были получены из кэша терминала</returns>
        public List<DatabasePack> GetDataFromCache(DateTime dateTime, NLog.Logger logger, bool force, ReplicatorDataQuery query)
        {
            List<DatabasePack> databasePacksList = new List<DatabasePack>();

            // An empty cache gives an empty list without calling GetData, so the query's
            // LastCacheId stays unchanged.
            if (Cache.Count > 0)
            {
                databasePacksList = Cache.GetData(dateTime, logger, force, query);
            }

            return databasePacksList;

        } // GetDataFromCache


        /// <summary>
        /// Представление объекта в формате строки
        /// </summary>
        /// <returns>Строка</returns>
        public override string ToString()
        {
            return SerialIdForReplicator;
        } // ToString


        public void SetLastDateTime(List<DatabasePack> databasePacksList, int lastIndex)
        {
            if (databasePacksList.Count > 0)
            {
                System.DateTime dt = System.DateTime.MinValue;

                System.DateTime sysDT = System.DateTime.Now;
                DateTime cur = sysDT.ToUniversalTime().AddHours(1d);

                for (int i = 0; i < databasePacksList.Count; i++)
                {
                    if ((databasePacksList[i].DateTime > dt)
                            && (databasePacksList[i].DateTime < cur))
                    {
                        dt = databasePacksList[i].DateTime;
                    }
                }

                // Unlike LastDataIndex, LastData is the last packet in the list, not necessarily
                // the one with the latest time.
                LastDateTime = dt;
                LastDataIndex = lastIndex;
                LastData = databasePacksList[databasePacksList.Count - 1];
            }
        } // SetLastDateTime

        /// <summary>
        /// Установка данных терминала
        /// </summary>
        /// <param name="data">Данные. Ожидается массив объектов:
        /// 1 - Серийный номер устройства
        /// 2 - Серийный номер в подсистеме репликации
        /// 3 - Протокол</param>
        public void SetData(object[] data)
        {
            // Expects at least three elements in the order serial, replicator serial, protocol. A
            // wrong type makes the cast throw. The protocol is assigned directly, so _protocolId
            // is not updated.
            SerialId = (string)data[0];
            SerialIdForReplicator = (string)data[1];
            _protocol = (ITerminalProtocol)data[2];
        } // SetData

        #endregion

    } // Device
}
