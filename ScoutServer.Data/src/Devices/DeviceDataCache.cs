using System;
using System.Collections.Generic;
using ScoutServer.Data.Databases;
using NLog;
using ScoutServer.Data.Terminals;
using ScoutServer.Data.Replication;


namespace ScoutServer.Data.Devices
{
    /// <summary>
    /// Класс кэша для хранения временных данных
    /// от одного устройства.
    /// </summary>
    public class DeviceDataCache
    {
		#region PrivateFields

		object _syncRoot = new object();

		DateTime _firstRecordDateTime = DateTime.MinValue;
		DateTime _lastRecordDateTime = DateTime.MinValue;

		int _maxCount;

		#endregion

		#region PublicProperties

		public object SyncRoot
		{
			get { return _syncRoot; }
			set { _syncRoot = value; }
		}

		public int MaxCount
		{
			get { return _maxCount; }
			set { _maxCount = value; }
		}


		public int Count
		{
			get
			{
				return _cache.Count;
			}
		}

		public long IdGenerator
		{
			get;
			set;
		}

		#endregion

		#region Private fields

		readonly List<DeviceDataCachePacket> _cache = new List<DeviceDataCachePacket>(); 

		#endregion


		#region Constructors

		/// <summary>
        /// Конструктор с максимальным количеством хранимых пакетов
        /// </summary>
        public DeviceDataCache(int max)
        {
			// Starts at -1 so the first packet added gets cache id 0. Ids increase by one per Add
			// and are never reused, even after old packets are dropped.
			IdGenerator = -1;
			_maxCount = max;
        }

		#endregion

		#region Public Methods

		/// <summary>
        /// Метод для добавления данных в стек кеша.
        /// </summary>
        /// <param name="data">Данные для записи в кеш</param>
        public void Add(DatabasePack data)
        {
			lock (_syncRoot)
			{
				IdGenerator++;
				_cache.Add(new DeviceDataCachePacket(IdGenerator, data));
				// Trimming happens after each insert, so Count never stays above MaxCount.
				// _lastRecordDateTime is kept even when its packet has been trimmed out.
				RemoveOldData();


				if (data.DateTime > _lastRecordDateTime)
				{
					_lastRecordDateTime = data.DateTime;
				} // if
			}
        }


		/// <summary>
		/// Очищает старые данные, если во время
		/// кэширования было превышено максимальное
		/// количество хранимых пакетов данных.
		/// </summary>
		private void RemoveOldData()
		{
			while (this._cache.Count > this._maxCount)
			{
				_cache.RemoveAt(0);
			}
		}



        /// <summary>
        /// Получение данных из кэша по дате
        /// </summary>
        /// <param name="queryDateTime">Дата, с которой необходимо выбирать данные из кэша</param>
        /// <param name="logger">Объект для записи лога</param>
        /// <param name="force">Признак того, что нет данных от устройства на текущий запрос</param>
        /// <returns>Возвращает коллекцию пакетов, найденных в коллекции кэша
        /// устройства</returns>
        public List<DatabasePack> GetData(DateTime queryDateTime, Logger logger, bool force, ReplicatorDataQuery query)
        {
            List<DatabasePack> databasePacksList = new List<DatabasePack>();


			lock (_syncRoot)
			{
				// A query at or after the newest known time returns an empty list, and LastCacheId
				// is not touched.
				if (queryDateTime < _lastRecordDateTime)
				{
					// Without force the start needs a packet whose time exactly equals the query
					// time. With force the start is the first packet at or after that time.
					int beginningIndex = GetDataIndex(queryDateTime, logger, force);

					if (beginningIndex >= 0)
					{
						for (int i = beginningIndex; i < _cache.Count; i++)
						{
							// Strictly later than the query time, so the packet at the query time
							// itself is not returned again.
							if (_cache[i].Data.DateTime > queryDateTime)
							{
								databasePacksList.Add((DatabasePack)_cache[i].Data.Clone());

								// LastCacheId only ever moves up, so a re-query cannot send the
								// replicator back to older ids.
								if (_cache[i].Id > query.LastCacheId)
								{
									query.LastCacheId = _cache[i].Id;
								} // if
							}
						} // for
					}
				}
			}

            return databasePacksList;

        } // GetData



        /// <summary>
        /// Определяет индекс, начиная с которого,
        /// необходимо будет произвести выборку всех данных
        /// </summary>
        /// <param name="dateTime">Дата, для которой необходимо 
        /// определить индекс данных в памяти кэша</param>
        /// <param name="logger">Объект логирования</param>
        /// <param name="force">Признак того, что запрашиваемых данных нет
        /// в кэш устройства, необходимо выполнить принудительную их
        /// выборку</param>
        /// <returns>Возвращает индекс в кэше, начиная с которого,
        /// необходимо будет выбрать новые данные для востребования</returns>
        private int GetDataIndex(DateTime dateTime, Logger logger, bool force)
        {

            // Минус 1, если индекс не найден
            int index = -1;

            // Определяем индекс для выборки
            for (int i = 0; i < _cache.Count; i++)
            {
                if (force)
                {
                    if (_cache[i].Data.DateTime >= dateTime)
                    {
                        index = i;
                        break; 
                    }
                }
                else
                {
                    if (_cache[i].Data.DateTime == dateTime)
                    {
                        index = i;
                        break;
                    }
                } // if
            } // i

            return index;

        } // GetDataIndex


        /// <summary>
        /// Вытаскивает из кэша последние данные
        /// </summary>
        /// <returns>Возвращает последний пакет данных</returns>
        public DatabasePack GetLast()
        {
            DatabasePack database = null;

			lock (_syncRoot)
			{
				int index = _cache.Count - 1;

				if (index >= 0)
				{
					database = (DatabasePack)_cache[index].Data.Clone();
				}
			}

            return database;

        } // GetLast



        /// <summary>
        /// Получает данные из кэша от терминала по
        /// переданному идентификатору
        /// </summary>
        /// <param name="id">Идентифиактор, для определения данных</param>
        /// <param name="logger">Объект логирования</param>
        /// <param name="query">Объект запроса репликатора</param>
        /// <returns>Возвращает коллекцию данных, полученных
        /// из кэша устройства по id</returns>
        public List<DatabasePack> GetDataById(long id, Logger logger, ReplicatorDataQuery query)
        {
            // Коллекция данных, полученных от устройства
            List<DatabasePack> databasePacksList = new List<DatabasePack>();

			lock (_syncRoot)
			{

				// Scans from the newest packet backwards. On a match, reading starts just after
				// the matched packet.
				int index = _cache.Count - 1;


				// Определяем локальный идентификатор для выборки
				for (int i = 0; i < _cache.Count; i++)
				{
					if (id == _cache[index].Id)
					{
						index += 1;

						break;
					}
					else
					{
						index--;
					} // if
				} // i


				// When id is not found, index ends at -1 and reading starts from the first packet.
				for (int i = Math.Max(index, 0); i < _cache.Count; i++) 
				{
					databasePacksList.Add((DatabasePack)_cache[i].Data.Clone());

					query.LastCacheId = _cache[i].Id;
				}
			}
            // Возвращаем результат
            return databasePacksList;

        } // GetDataById

		#endregion

    } // DataCache
}
