/*
 * Reads and writes a terminal device's Firebird database at Path, which has a DEVICE table whose
 * first row holds a last date-time and a DATA table of timestamped track points. Each point read
 * opens its own connection and transaction. It maps a row's eleven columns into a DatabasePack,
 * converts stored UTC times to local time and applies sign flags from STAT0. The range loaders
 * collect points in a HashSet to drop repeats, then restore time order with MergeSortClass,
 * because a set gives no ordering. Points are saved through DatabaseWriter, and DEVICE edits are
 * written back through the base class's UpdateDataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using FirebirdSql.Data.FirebirdClient;
using NLog;
using Scout.Common.Data;
using ZalbeNex.Data.Interfaces;

namespace ZalbeNex.Database
{
    /// <summary>
    /// Описывает базу данных терминального устройства.
    /// </summary>
    public class TerminalDatabase : Database, ITerminalDatabase
    {
        /// <summary>
        /// Cached copy of the DEVICE table, null until LoadDeviceTable or SetLastDateTime loads it
        /// or the DeviceTable setter assigns it.
        /// </summary>
        private DataTable _deviceTable;
        /// <summary>
        /// Логгер.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetLogger("TerminalDatabase");

        /// <summary>
        /// Kept out of XML serialization; after deserializing, the cache is empty and can be
        /// refilled with LoadDeviceTable.
        /// </summary>
        [XmlIgnore]
        public DataTable DeviceTable
        {
            get { return _deviceTable; }
            set { _deviceTable = value; }
        }

        public TerminalDatabase(string path) : base(path) {}

        /// <summary>
        /// Loads DEVICE on first use, and if that load still gives null the call does nothing.
        /// Otherwise the time goes into the first column of the first row, so the table needs at
        /// least one row, and the whole table is then written back.
        /// </summary>
        public void SetLastDateTime(DateTime dateTime)
        {
            if (_deviceTable == null)
            {
                LoadDeviceTable();
            }
            if (_deviceTable != null)
            {
                _deviceTable.Rows[0][0] = dateTime;
                UpdateDataTable(Path, "DEVICE", _deviceTable);
            }
        }

        /// <summary>
        /// Replaces the cache on every call, so edits to the previous table that were not written
        /// back are lost.
        /// </summary>
        public void LoadDeviceTable()
        {
            _deviceTable = LoadDataTable(Path, "DEVICE");
        }


        /// <summary>
        /// Needs the cache loaded beforehand: unlike SetLastDateTime it never loads on demand, so a
        /// null cache throws here. The first row's values are replaced by an array holding only the
        /// given time.
        /// </summary>
        public void UpdateDeviceTable(DateTime lastDateTime)
        {
            _deviceTable.Rows[0].ItemArray = new object[] { lastDateTime };
            UpdateDataTable(Path, "DEVICE", _deviceTable);
        }

        public override string ToString()
        {
            return Path;
        }

        /// <summary>
        /// The writer is disposed when the using block ends, on success or failure; any failure is
        /// logged as a warning and rethrown unchanged to the caller.
        /// </summary>
        public void SaveData(List<DatabasePack> data)
        {
            try
            {
                using (var dbWriter = new DatabaseWriter("127.0.0.1", Path))
                {
                    dbWriter.WriteDatabasePacks(data);
                }
            }
            catch (Exception ex)
            {
                // Save failures are logged and passed on to the caller.
                Logger.WarnException("Ошибка при сохранении данных в лог.", ex);
                throw;
            }
        }



        /// <summary>
        /// Newest point by DATETIME, or null when DATA is empty or the query fails.
        /// </summary>
        public DatabasePack LoadLastPoint()
        {
            const string query = "SELECT FIRST 1 SKIP 0 * FROM DATA ORDER BY DATETIME DESC";

            return ExecuteQuery(query);
        }

        /// <summary>
        /// Oldest point by DATETIME, with the same null cases as LoadLastPoint.
        /// </summary>
        public DatabasePack LoadFirstPoint()
        {
            const string query = "SELECT FIRST 1 SKIP 0 * FROM DATA ORDER BY DATETIME ASC";

            return ExecuteQuery(query);
        }

        /// <summary>
        /// Bounds are converted to UTC to match the stored times, which are read back as UTC and
        /// turned into local time; BETWEEN includes both ends.
        /// </summary>
        public DatabasePack LoadLastPoint(DateTime beginDateTime, DateTime endDateTime)
        {
            const string query = "SELECT FIRST 1 SKIP 0 * FROM DATA WHERE DATETIME BETWEEN @begin AND @end ORDER BY DATETIME DESC";

            DatabasePack dp = ExecuteQuery(query,
                                           new FbParameter("@begin", beginDateTime.ToUniversalTime()),
                                           new FbParameter("@end", endDateTime.ToUniversalTime()));
            return dp;
        }

        /// <summary>
        /// Выполняет запрос к БД.
        /// </summary>
        private DatabasePack ExecuteQuery(string query, params FbParameter[] parameters)
        {
            // Stays null when no row is read, so callers get null both for an empty result and for
            // an error that was logged and swallowed.
            DatabasePack result = null;

            FbCommand command = null;
            FbTransaction transaction = null;
            FbDataReader reader = null;
            try
            {
                command = new FbCommand(query)
                {
                    Connection = new FbConnection(GetConnectionString("127.0.0.1", Path).ToString())
                };
                // A params array is empty, not null, when a caller passes no parameters; this
                // check only matters for an explicit null argument.
                if (parameters != null)
                {
                    command.Parameters.AddRange(parameters);
                }
                command.Connection.Open();
                transaction = command.Connection.BeginTransaction();
                command.Transaction = transaction;
                reader = command.ExecuteReader();

                // Each row overwrites result, so only the last row read is returned; the queries
                // used here ask for one row at most.
                while (reader.Read())
                {
                    result = new DatabasePack
                                 {
                                     DateTime = Convert.ToDateTime(reader[0]).ToLocalTime(),
                                     Lat = Convert.ToSingle(reader[1]),
                                     Lon = Convert.ToSingle(reader[2]),
                                     Speed = Convert.ToSingle(reader[3]),
                                     Course = Convert.ToInt16(reader[4]),
                                     DIO = (ushort)reader.GetInt32(5),
                                     ADC0 = (ushort)reader.GetInt16(6),
                                     ADC1 = (ushort)reader.GetInt16(7),
                                     STAT0 = (ushort)reader.GetInt16(8),
                                     STAT1 = (ushort)reader.GetInt16(9),
                                     Data = reader.GetString(10)
                                 };

                    // Bit value 16 of STAT0 negates longitude and bit value 8 negates latitude.
                    // For example, STAT0 = 24 with Lat 55.7 and Lon 37.6 gives -55.7 and -37.6,
                    // while STAT0 = 8 negates only Lat.
                    if ((result.STAT0 & 16) > 0)
                        result.Lon = -result.Lon;
                    if ((result.STAT0 & 8) > 0)
                        result.Lat = -result.Lat;
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the method goes on to return
                // whatever result holds, normally null.
                Logger.Error(string.Format("Не могу выполнить LoadLastPoint: {0}", ex));
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                // Commit runs in finally after the reader is closed, so it happens on both the
                // success path and the error path.
                if (transaction != null)
                {
                    transaction.Commit();
                    transaction.Dispose();
                }

                if ((command != null) && (command.Connection != null))
                {
                    command.Connection.Close();
                    command.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Загружает данные.
        /// </summary>
        /// <param name="beginDateTime">Начальное время.</param>
        /// <param name="endDateTime">Конечное время.</param>
        public List<DatabasePack> LoadData(DateTime beginDateTime, DateTime endDateTime)
        {
            // Both bounds are inclusive, the same as the BETWEEN form used by LoadLastPoint.
            const string query = "SELECT * FROM DATA WHERE (DATETIME >= @begin AND DATETIME <= @end)";

            FbCommand command = null;
            FbTransaction transaction = null;
            FbDataReader reader = null;
            // Repeated rows count as duplicates only as far as DatabasePack's Equals and
            // GetHashCode treat them as equal.
            var result = new HashSet<DatabasePack>();
            try
            {
                command = new FbCommand(query)
                              {
                                  Connection = new FbConnection(GetConnectionString("127.0.0.1", Path).ToString())
                              };
                command.Parameters.AddWithValue("@begin", beginDateTime.ToUniversalTime());
                command.Parameters.AddWithValue("@end", endDateTime.ToUniversalTime());
                command.Connection.Open();
                transaction = command.Connection.BeginTransaction();
                command.Transaction = transaction;
                reader = command.ExecuteReader();
                int count = 0;
                while (reader.Read())
                {
                    var dp = new DatabasePack
                    {
                        DateTime = Convert.ToDateTime(reader[0]).ToLocalTime(),
                        Lat = Convert.ToSingle(reader[1]),
                        Lon = Convert.ToSingle(reader[2]),
                        Speed = Convert.ToSingle(reader[3]),
                        Course = Convert.ToInt16(reader[4]),
                        DIO = (ushort)reader.GetInt32(5),
                        ADC0 = (ushort)reader.GetInt16(6),
                        ADC1 = (ushort)reader.GetInt16(7),
                        STAT0 = (ushort)reader.GetInt16(8),
                        STAT1 = (ushort)reader.GetInt16(9),
                        Data = reader.GetString(10)
                    };

                    if ((dp.STAT0 & 16) > 0)
                        dp.Lon = -dp.Lon;
                    if ((dp.STAT0 & 8) > 0)
                        dp.Lat = -dp.Lat;

                    // Add already ignores an element the set holds, so this check changes nothing
                    // in the result.
                    if (!result.Contains(dp))
                    {
                        result.Add(dp);
                    }

                    count++;
                }
            }
            catch (InvalidOperationException)
            {
                // Only this exception type is named, but other exceptions also propagate because
                // nothing else catches them; finally runs in every case.
                throw;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                if (transaction != null)
                {
                    transaction.Commit();
                    transaction.Dispose();
                }

                if ((command != null) && (command.Connection != null))
                {
                    command.Connection.Close();
                    command.Dispose();
                }
            }
            
            // Sorting by DateTime ascending restores time order. Points with equal times keep
            // their relative order from the set, because the merge takes the left element on ties.
            var resultList = new List<DatabasePack>(result);
            resultList = MergeSortClass<DatabasePack>.MergeSort(resultList, (x, y) => x.DateTime.CompareTo(y.DateTime));
            return resultList;
        }

        /// <summary>
        /// Загружает данные.
        /// </summary>
        /// <param name="beginDateTime">Начальное время.</param>
        /// <param name="endDateTime">Конечное время.</param>
        /// <param name="maxPointsCount">Максимальное количество точек, загружаемое из БД.</param>
        public DataLoadingResult<DatabasePack> LoadData(DateTime beginDateTime, DateTime endDateTime, long maxPointsCount)
        {
            // Формируем результат в виде хэш-таблицы для ускорения поиска совпадений.
            var result = new HashSet<DatabasePack>();

            // Stays true only when the reader runs out of rows before the cap is hit and no
            // exception occurs.
            bool isLoadingResult = true;

            const string query = "SELECT * FROM DATA WHERE (DATETIME >= @begin AND DATETIME <= @end)";

            FbCommand command = null;
            FbTransaction transaction = null;
            FbDataReader reader = null;
            try
            {
                command = new FbCommand(query)
                              {
                                  Connection = new FbConnection(GetConnectionString("127.0.0.1", Path).ToString())
                              };
                command.Parameters.AddWithValue("@begin", beginDateTime.ToUniversalTime());
                command.Parameters.AddWithValue("@end", endDateTime.ToUniversalTime());
                command.Connection.Open();
                transaction = command.Connection.BeginTransaction();
                command.Transaction = transaction;
                reader = command.ExecuteReader();
                // Как только добрались до порогового числа записей, сразу выходим.
                while (reader.Read())
                {
                    // The cap is checked before the next row is built, so only a real extra row
                    // marks the load as cut short. With maxPointsCount = 3 and exactly three
                    // distinct rows, the loop ends normally and the flag stays true; with a fourth
                    // row, the flag turns false. With a cap of 0, any row sets it false.
                    if (result.Count >= maxPointsCount)
                    {
                        isLoadingResult = false;
                        break;
                    }

                    var dp = new DatabasePack
                                   {
                                       DateTime = Convert.ToDateTime(reader[0]).ToLocalTime(),
                                       Lat = Convert.ToSingle(reader[1]),
                                       Lon = Convert.ToSingle(reader[2]),
                                       Speed = Convert.ToSingle(reader[3]),
                                       Course = Convert.ToInt16(reader[4]),
                                       DIO = (ushort)reader.GetInt32(5),
                                       ADC0 = (ushort)reader.GetInt16(6),
                                       ADC1 = (ushort)reader.GetInt16(7),
                                       STAT0 = (ushort)reader.GetInt16(8),
                                       STAT1 = (ushort)reader.GetInt16(9),
                                       Data = reader.GetString(10)
                                   };

                    if ((dp.STAT0 & 16) > 0)
                        dp.Lon = -dp.Lon;
                    if ((dp.STAT0 & 8) > 0)
                        dp.Lat = -dp.Lat;

                    if (!result.Contains(dp))
                    {
                        result.Add(dp);
                    }
                }
            }
            catch (Exception)
            {
                // A failure marks the load as incomplete, but the points gathered before it are
                // still sorted and returned.
                isLoadingResult = false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }

                if (transaction != null)
                {
                    transaction.Commit();
                    transaction.Dispose();
                }

                if ((command != null) && (command.Connection != null))
                {
                    command.Connection.Close();
                    command.Dispose();
                }
            }

            var resultList = new List<DatabasePack>(result);
            resultList = MergeSortClass<DatabasePack>.MergeSort(resultList, (x, y) => x.DateTime.CompareTo(y.DateTime));
            // The flag tells the caller whether the list covers the whole range or was cut short
            // by the cap or an error.
            return new DataLoadingResult<DatabasePack>(isLoadingResult, resultList);
        }
    }
}
