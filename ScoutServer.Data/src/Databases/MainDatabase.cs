/*
 * Stores and reads the server's terminal registrations, tracking sessions (TRACK_INFO rows with
 * TRACK_DATA points), recorder sessions (RECORDER_INFO rows with RECORDER_DATA points) and one
 * latest point per terminal (LAST_POINTS) in a Firebird database. CheckDatabase prepares the
 * schema: it creates the directory and, when the file is missing, the database from an embedded
 * install script, then applies embedded update scripts in ascending version order. Most public
 * methods open their own connection and transaction. Methods that take an FbCommand run inside the
 * caller's transaction and share that command, rebuilding its parameter list only when its
 * CommandText differs from the query they need. Each session row keeps BeginIndex and EndIndex,
 * the ids of its first and last data rows, which the loaders later use as an inclusive id range.
 * Most loaders catch exceptions, log them and return whatever they had collected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using NLog;
using ScoutServer.Data.Helpers;
using ScoutServer.Data.Terminals;
using ScoutServer.Data.Tracks;

namespace ScoutServer.Data.Databases
{
    /// <summary>
    /// Основная база данных
    /// </summary>
    public class MainDatabase
    {
        #region Fields

        #region Logger application

        /// <summary>
        /// Настройки логгера
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Queries
        /// <summary>
        /// Запись информации о рекордер-мониторинге
        /// </summary>
        public const string InsertRecorderInfoQuery = "INSERT INTO RECORDER_INFO (TERMINAL_ID, RECORD_DAY, BEGIN_DT, END_DT, BEGIN_IDX, END_IDX, STATE) VALUES (@TERMINAL_ID, @RECORD_DAY, @BEGIN_DT, @END_DT, @BEGIN_IDX, @END_IDX, @STATE) RETURNING RECORDER_INFO_ID;";

        /// <summary>
        /// Получить id последней записи о трекинге
        /// </summary>
        public const string GetRecorderInfoIdQuery = "SELECT GEN_ID( RECORDER_INFO_ID_SEQ, 0 ) FROM RDB$DATABASE;";

        /// <summary>
        /// Обновить информацию о терминале
        /// </summary>
        public const string UpdateTerminalQuery = "UPDATE TERMINALS SET SERIAL_ID = @SERIAL_ID, REPLICATOR_ID = @REPLICATOR_ID, " +
                                                              "LAST_TRACK_ID = @LAST_TRACK_ID, LAST_RECORDER_ID = @LAST_RECORDER_ID, " +
                                                              "PROTOCOL_ID = @PROTOCOL_ID, REG_DATE = @REG_DATE, PAY_DATE = @PAY_DATE, " +
                                                              "GROUP_NAME = @GROUP_NAME, COMMENT = @COMMENT, " + 
                                                              "SIM_NO = @SIM_NO, GOS_NO = @GOS_NO, FIRM_ID = @FIRM_ID, " +
                                                              "ENABLE_LOG = @ENABLE_LOG, LAST_DATA_INDEX = @LAST_DATA_INDEX, LAST_DATE_TIME = @LAST_DATE_TIME, " +
                                                              "USE_PASSWORD = @USE_PASSWORD, PASSWRD = @PASSWRD " +
                                                              "WHERE (TERMINAL_ID = @TERMINAL_ID);";

        /// <summary>
        /// Обновить ссылку на рекордер мониторинг на терминале
        /// </summary>
        public const string UpdateTerminalRecorderInfoQuery = "UPDATE TERMINALS SET LAST_RECORDER_ID = @LAST_RECORDER_ID " +
                                                              "WHERE (TERMINAL_ID = @TERMINAL_ID);";

        /// <summary>
        /// Обновить ссылку на трекинг на терминале
        /// </summary>
        public const string UpdateTerminalTrackInfoQuery = "UPDATE TERMINALS SET LAST_TRACK_ID = @LAST_TRACK_ID " +
                                                           "WHERE (TERMINAL_ID = @TERMINAL_ID);";

        
        /// <summary>
        /// Обновить информацию в записи о рекордер-мониторинге
        /// </summary>
        public const string UpdateRecorderInfoQuery = "UPDATE RECORDER_INFO SET " +
                                                      "TERMINAL_ID = @TERMINAL_ID, RECORD_DAY = @RECORD_DAY, BEGIN_DT = @BEGIN_DT, END_DT = @END_DT, BEGIN_IDX = @BEGIN_IDX, END_IDX = @END_IDX, STATE = @STATE " +
                                                      "WHERE (RECORDER_INFO_ID = @RECORDER_INFO_ID)";

        /// <summary>
        /// Записать информацию о рекордер-мониторинге
        /// </summary>
        public const string InsertRecorderDataQuery = "INSERT INTO RECORDER_DATA (RECORDER_INFO_ID, DATE_TIME, LAT, LON, SPEED, COURSE, DIO, ADC0, ADC1, STAT0, STAT1, DATA) " +
                                                      "VALUES (@RECORDER_INFO_ID, @DATE_TIME, @LAT, @LON, @SPEED, @COURSE, @DIO, @ADC0, @ADC1, @STAT0, @STAT1, @DATA) RETURNING RECORDER_DATA_ID;";

        /// <summary>
        /// Получить id последней записи о блоке данных, принятых от рекордера
        /// </summary>
        public const string GetRecorderDataIdQuery = "SELECT GEN_ID( RECORDER_DATA_ID_SEQ, 0 ) FROM RDB$DATABASE;";

        /// <summary>
        /// Записать информацию о трэкинге
        /// </summary>
        public const string InsertTrackInfoQuery = "INSERT INTO TRACK_INFO (TERMINAL_ID, RECORD_DAY, BEGIN_DT, END_DT, BEGIN_IDX, END_IDX) " +
                                                   "VALUES (@TERMINAL_ID, @RECORD_DAY, @BEGIN_DT, @END_DT, @BEGIN_IDX, @END_IDX) RETURNING TRACK_INFO_ID;";

        /// <summary>
        /// Получить id последней записи о трэкинге
        /// </summary>
        public const string GetTrackInfoIdQuery = "SELECT GEN_ID( TRACK_INFO_ID_SEQ, 0 ) FROM RDB$DATABASE;";

        /// <summary>
        /// Записать информацию о блоке данных трэкинга
        /// </summary>
        public const string InsertTrackDataQuery = "INSERT INTO TRACK_DATA (TRACK_INFO_ID, DATE_TIME, LAT, LON, SPEED, COURSE, DIO, ADC0, ADC1, STAT0, STAT1, DATA) " +
                                                   "VALUES (@TRACK_INFO_ID, @DATE_TIME, @LAT, @LON, @SPEED, @COURSE, @DIO, @ADC0, @ADC1, @STAT0, @STAT1, @DATA) RETURNING TRACK_DATA_ID;";

        /// <summary>
        /// Получить id последней записи о блоке данных, принятых от терминала
        /// </summary>
        public const string GetTrackDataIdQuery = "SELECT GEN_ID( TRACK_DATA_ID_SEQ, 0 ) FROM RDB$DATABASE;";

        /// <summary>
        /// Обновить информацию о треке
        /// </summary>
        public const string UpdateTrackInfoQuery = "UPDATE TRACK_INFO SET " +
                                                      "TERMINAL_ID = @TERMINAL_ID, RECORD_DAY = @RECORD_DAY, BEGIN_DT = @BEGIN_DT, END_DT = @END_DT, BEGIN_IDX = @BEGIN_IDX, END_IDX = @END_IDX " +
                                                   "WHERE (TRACK_INFO_ID = @TRACK_INFO_ID)";

        #region Terminal last date queryes

        /// <summary>
        /// Used by UpdateTerminalLastDate. It touches only the two progress columns, so the rest of
        /// the TERMINALS row keeps what UpdateTerminal or InsertTerminal last wrote.
        /// </summary>
        public const string UpdateTerminalLastDateQuery = "UPDATE TERMINALS SET LAST_DATA_INDEX = @LAST_DATA_INDEX, LAST_DATE_TIME = @LAST_DATE_TIME WHERE (TERMINAL_ID = @TERMINAL_ID)";
        #endregion
        #region Terminal last data queryes

        /// <summary>
        /// Used when UpdateTerminalLastData runs with insertNew false. It only changes an existing
        /// LAST_POINTS row. For a terminal that has no such row it affects zero rows, and that is
        /// not an error.
        /// </summary>
        public const string UpdateTerminalLastDataQuery = "UPDATE LAST_POINTS SET DATE_TIME = @DATE_TIME, LAT = @LAT, LON = @LON, SPEED = @SPEED, COURSE = @COURSE, DIO = @DIO, ADC0 = @ADC0, ADC1 = @ADC1, STAT0 = @STAT0, STAT1 = @STAT1, DATA = @DATA WHERE (TERMINAL_ID = @TERMINAL_ID)";

        /// <summary>
        /// Insert path of UpdateTerminalLastData. InsertTerminal runs it with a default pack, so
        /// each terminal it creates gets the LAST_POINTS row that the update query changes later.
        /// Both texts bind the same twelve parameter names, so one parameter layout serves either
        /// query.
        /// </summary>
        public const string InsertTerminalLastDataQuery = "INSERT INTO LAST_POINTS (TERMINAL_ID, DATE_TIME, LAT, LON, SPEED, COURSE, DIO, ADC0, ADC1, STAT0, STAT1, DATA) " +
                                                          "VALUES (@TERMINAL_ID, @DATE_TIME, @LAT, @LON, @SPEED, @COURSE, @DIO, @ADC0, @ADC1, @STAT0, @STAT1, @DATA);";

        /// <summary>
        /// Read by GetTerminalLastData, which maps the result by column ordinal, so the physical
        /// column order of LAST_POINTS matters to that method.
        /// </summary>
        public const string GetTerminalLastDataQuery = "SELECT * FROM LAST_POINTS WHERE (TERMINAL_ID = @TERMINAL_ID)";
        #endregion
        #endregion

        #endregion

        #region Properties

        #region Database File Path

        /// <summary>
        /// Путь к файлу БД
        /// </summary>
        public string DatabaseFilePath { get; set; }

        #endregion

        #region Connection strings
        /// <summary>
        /// Строка подключения к БД
        /// </summary>
        public string ConnectionString { get; set; }

        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public MainDatabase()
        {
                
        }

        /// <summary>
        /// Конструктор, устанавливающий заданнный путь к файлу БД
        /// </summary>
        /// <param name="databaseFilePath">Путь к файлу БД</param>
        public MainDatabase(string databaseFilePath)
        {
            DatabaseFilePath = databaseFilePath;
            ConnectionString = DatabaseHelper.GetConnectionString("127.0.0.1", databaseFilePath);
        }

        /// <summary>
        /// Конструктор, устанавливающий заданный путь и строку подключения к БД
        /// </summary>
        /// <param name="databaseFilePath">Путь к файлу БД</param>
        /// <param name="connectionString">Строка подключения к Firebird</param>
        public MainDatabase(string databaseFilePath, string connectionString)
        {
            // The two-argument form keeps the caller's connection string as given. InstallDatabase
            // and UpdateDatabase overwrite ConnectionString with the loopback form built from
            // DatabaseFilePath, so after CheckDatabase installs or updates, the custom string no
            // longer applies.
            DatabaseFilePath = databaseFilePath;
            ConnectionString = connectionString;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Проерка БД и заливка скрипта БД
        /// </summary>
        public void CheckDatabase()
        {                      
            // The directory must exist before InstallDatabase creates the file at
            // DatabaseFilePath. CheckDatabaseDirectoryExist only logs its failures, so a directory
            // that cannot be created shows up later in the install step instead. CheckDatabase
            // itself has no catch, so exceptions from installing or reading the version reach its
            // caller.
            CheckDatabaseDirectoryExist();              // create DB directory if not exists
            // File.Exists is the only test for a fresh install. An existing file is never
            // re-created, even an empty one, and goes straight to the update sequence, which then
            // needs a readable DB_VERSION table.
            if (!File.Exists(DatabaseFilePath))         // no DB file
                InstallDatabase();                      //   then install new DB

            // update DB
            ExecuteUpdateSequense();                    // execute sequense of script files for DB updating
        }
        /// <summary>
        /// Выполняет сценарии обновления согласно ObectiveDB версии
        /// </summary>
        private void ExecuteUpdateSequense()
        {
            // The entries must stay in ascending order, because each step compares the current
            // schema version with the next target. A new update means appending its version string
            // here and embedding a matching update_main_{version}.sql script beside the others.
            // new Version(...) below throws FormatException for a malformed entry.
            List<string> updateVersions = new List<string>
            {
                "2.2.1.0",                                  // update_v2.2.1.0.sql file update version
                "2.2.2.0"                                   // update_v2.2.2.0.sql file update version
            };

            foreach (string version in updateVersions)
            {
                var ver = new Version(version);
                Version objVer = GetDatabaseVersion();
                if (objVer < ver)
                {
                    UpdateDatabase(ver);
                    // A script that fails, or does not leave DB_VERSION at exactly its target,
                    // stops the chain, so later scripts never run on a schema that missed an
                    // earlier step. UpdateDatabase only logs errors and returns nothing, so this
                    // re-read is the only failure signal.
                    if (GetDatabaseVersion() != ver)
                        break;                                  // something wrong
                }
            }         
        }
        
        /// <summary>
        /// Update main database script creator 
        /// </summary>
        /// <param name="version">Версия обновления БД</param>
        private void UpdateDatabase(Version version)
        {
            try
            {
                // Rebuilt from DatabaseFilePath on every update, which replaces any connection
                // string given to the two-argument constructor.
                ConnectionString = DatabaseHelper.GetConnectionString("127.0.0.1", DatabaseFilePath);
                string scriptPath = string.Format(@"ScoutServer\Data\Databases\Scripts\update_main_{0}.sql", version);
                FbScript script = Database.LoadScriptFromResource(scriptPath);
                // Any exception from loading or executing the script is logged below and
                // swallowed. ExecuteUpdateSequense then notices the failure only because the
                // version has not changed.
                Database.ExecuteSqlScript(script, ConnectionString);
                
                // if script execution fails then DB will be in uncertain state and must be repaired manualy
            }
            catch (Exception sqlException)
            {
                Logger.Error(sqlException);
            }
            
        }

        /// <summary>
        /// Проверяет путь к директории в которой нужно создать БД
        /// </summary>
        private void CheckDatabaseDirectoryExist()
        {
            try
            {
                // GetDirectoryName returns an empty string for a bare file name such as main.fdb.
                // Directory.Exists("") is false and CreateDirectory("") throws ArgumentException,
                // which is logged below. A null path likewise makes this step throw and only log.
                string dirName = Path.GetDirectoryName(DatabaseFilePath);
                if (!Directory.Exists(dirName))
                    Directory.CreateDirectory(dirName);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Заливка базы данных параметрами по умолчанию
        /// </summary>
        public void InstallDatabase()
        {
            // Overwrites ConnectionString with the loopback form for DatabaseFilePath, so later
            // calls on this instance use the newly created file.
            ConnectionString = DatabaseHelper.GetConnectionString("127.0.0.1", DatabaseFilePath);

            // The file is created through Database.CreateFirebirdDatabase with the fixed arguments
            // shown. Only a true result runs the install script. A false result returns silently
            // and logs nothing here, and the update sequence that follows in CheckDatabase then
            // meets a database without DB_VERSION.
            if (Database.CreateFirebirdDatabase(ConnectionString, 4096, true, true))
            {
                // DatabaseVersion table script is executed from install script
                string instalData = @"ScoutServer\Data\Databases\Scripts\install_main_fb.sql";
                // InstallDatabase has no catch, so errors from loading or executing the install
                // script propagate out of CheckDatabase. This differs from UpdateDatabase, which
                // logs them and swallows them.
                FbScript script = Database.LoadScriptFromResource(instalData);
                Database.ExecuteSqlScript(script, ConnectionString);
            }
        }
        /// <summary>
        /// Reads db version information from database
        /// </summary>
        /// <returns>Версия БД</returns>
        public Version GetDatabaseVersion()
        {
            Version dbVersion = new Version(0, 0, 0, 0);

            // There is no catch here. A missing DB_VERSION table or an unreachable server throws
            // to ExecuteUpdateSequense and on to the caller of CheckDatabase.
            using (FbConnection fbCon = new FbConnection(ConnectionString))
            {
                fbCon.Open();

                using (FbTransaction fbTran = fbCon.BeginTransaction())
                {
                    using (FbCommand cmd = fbCon.CreateCommand())
                    {
                        cmd.Transaction = fbTran;

                        cmd.CommandText = "SELECT * FROM DB_VERSION";

                        // Only the first row counts: the break below ends the loop after one read.
                        // Column 0 is skipped and columns 1 to 4 become major, minor, build and
                        // revision, so a row holding 2, 2, 1, 0 yields 2.2.1.0.
                        using (FbDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                int ver1 = dr.GetInt32(1);
                                int ver2 = dr.GetInt32(2);
                                int ver3 = dr.GetInt32(3);
                                int ver4 = dr.GetInt32(4);
                                // Version's constructor throws ArgumentOutOfRangeException if any
                                // stored part is negative. GetInt32 throws if a part is NULL.
                                dbVersion = new Version(ver1, ver2, ver3, ver4);
                                break;
                            }
                            dr.Close();
                        }
                    }
                    // Rollback only ends the read transaction; nothing was changed.
                    fbTran.Rollback();
                }
                fbCon.Close();
            }
            return dbVersion;
        }
        #endregion

        #region Вспомогательные функции

        /// <summary>
        /// Получить id последней записи в указанной таблице
        /// </summary>
        /// <param name="cmd">FBCommand</param>
        /// <param name="getIdQuery">Запрос для получения id последней записи</param>
        /// <returns>id последней записи</returns>
        private static long GetId(FbCommand cmd, string getIdQuery)
        {
            // Runs a single-value query on the caller's command and overwrites its CommandText.
            // The parameter list is left in place, and because the text changed, the next cached
            // helper on this command rebuilds its own parameters.
            cmd.CommandText = getIdQuery;
            long id = 0;
            // With the GEN_ID(sequence, 0) queries above, the result is the sequence's current
            // value; an increment of 0 does not advance it.
            using (FbDataReader drId = cmd.ExecuteReader())
            {
                if (drId.Read())
                {
                    // The unboxing cast needs the first column to arrive as a long; any other
                    // numeric type throws InvalidCastException. With no row at all, the method
                    // returns 0.
                    id = (long)drId[0];
                }
            }
            return id;
        } 

        #endregion

        #region Основные запросы по терминалам

        /// <summary>
        /// Загружает список терминалов
        /// </summary>
        /// <returns>Список терминалов</returns>
        public TerminalCollection LoadTerminals()
        {
            // Reads every TERMINALS row into a new Terminal. The collection is returned in all
            // cases: empty if the connection fails, or holding the rows read before an error if
            // mapping fails midway. The caller cannot tell a failed load from an empty table
            // except through the log.
            var terminals = new TerminalCollection();
            try
            {
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = @"SELECT * FROM TERMINALS";
                            // SELECT * is mapped mostly by column name. The IsDBNull checks below
                            // use ordinals, so they depend on the column positions of TERMINALS.
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    // The null checks at ordinals 3, 4, 9, 10, 11, 17 and 18 stand
                                    // for LAST_TRACK_ID, LAST_RECORDER_ID, COMMENT, SIM_NO,
                                    // GOS_NO, USE_PASSWORD and PASSWRD. Those fall back to 0, an
                                    // empty string or false. Directly cast columns such as
                                    // SERIAL_ID, REG_DATE or FIRM_ID throw InvalidCastException on
                                    // NULL, which ends the load. For the SMALLINT flags ENABLE_LOG
                                    // and USE_PASSWORD, any positive value means true.
                                    var terminal = new Terminal
                                    {
                                        TerminalId = (int)dr["TERMINAL_ID"],
                                        SerialId = (string)dr["SERIAL_ID"],
                                        SerialIdForReplicator = (string)dr["REPLICATOR_ID"],
                                        ProtocolId = (int)dr["PROTOCOL_ID"],
                                        LastTrackInfoId = !dr.IsDBNull(3) ? (long)dr["LAST_TRACK_ID"] : 0,
                                        LastRecordInfoId = !dr.IsDBNull(4) ? (long)dr["LAST_RECORDER_ID"] : 0,
                                        RegistrationDate = (DateTime)dr["REG_DATE"],
                                        PayTime = (DateTime)dr["PAY_DATE"],
                                        GroupName = (string)dr["GROUP_NAME"],
                                        Comment = !dr.IsDBNull(9) ? (string)dr["COMMENT"] : "",
                                        SimNo  = !dr.IsDBNull(10) ? (string)dr["SIM_NO"] : "",
                                        GosNo = !dr.IsDBNull(11) ? (string)dr["GOS_NO"] : "",
                                        FirmId = (int)dr["FIRM_ID"],
                                        EnableLog = (short)dr["ENABLE_LOG"] > 0,
                                        LastDataIndex = (int)dr["LAST_DATA_INDEX"],
                                        LastDateTime = (DateTime)dr["LAST_DATE_TIME"],
                                        UsePassword = !dr.IsDBNull(17) ? (short)dr["USE_PASSWORD"] > 0 : false,
                                        Password = !dr.IsDBNull(18) ? (string)dr["PASSWRD"] : ""
                                    };
                                    terminals.Add(terminal);
                                }
                                dr.Close();
                            }
                        }
                        // Rollback ends a transaction that only read data.
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("LoadTerminals: " + ex);
            }
            return terminals;
        }

        /// <summary>
        /// Загружает список терминалов
        /// </summary>
        /// <returns>Список терминалов с указанным серийным номером</returns>
        public TerminalCollection LoadTerminal(string serialId)
        {
            // Same row mapping as LoadTerminals, filtered by SERIAL_ID. The result is a
            // collection, so zero, one or several terminals with that serial come back as found.
            // An empty collection means no match or a logged error.
            var terminals = new TerminalCollection();
            string query = @"SELECT * FROM TERMINALS WHERE (SERIAL_ID = @SERIAL_ID)";
            try
            {
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            // The serial is bound as a VarChar parameter value rather than placed
                            // into the SQL text.
                            cmd.Parameters.Add("@SERIAL_ID", FbDbType.VarChar).Value = serialId;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var terminal = new Terminal
                                    {
                                        TerminalId = (int)dr["TERMINAL_ID"],
                                        SerialId = (string)dr["SERIAL_ID"],
                                        SerialIdForReplicator = (string)dr["REPLICATOR_ID"],
                                        ProtocolId = (int)dr["PROTOCOL_ID"],
                                        LastTrackInfoId = !dr.IsDBNull(3) ? (long)dr["LAST_TRACK_ID"] : 0,
                                        LastRecordInfoId = !dr.IsDBNull(4) ? (long)dr["LAST_RECORDER_ID"] : 0,
                                        RegistrationDate = (DateTime)dr["REG_DATE"],
                                        PayTime = (DateTime)dr["PAY_DATE"],
                                        GroupName = (string)dr["GROUP_NAME"],
                                        Comment = !dr.IsDBNull(9) ? (string)dr["COMMENT"] : "",
                                        SimNo = !dr.IsDBNull(10) ? (string)dr["SIM_NO"] : "",
                                        GosNo = !dr.IsDBNull(11) ? (string)dr["GOS_NO"] : "",
                                        FirmId = (int)dr["FIRM_ID"],
                                        EnableLog = (short)dr["ENABLE_LOG"] > 0,
                                        LastDataIndex = (int)dr["LAST_DATA_INDEX"],
                                        LastDateTime = (DateTime)dr["LAST_DATE_TIME"],
                                        UsePassword = !dr.IsDBNull(17) ? (short)dr["USE_PASSWORD"] > 0 : false,
                                        Password = !dr.IsDBNull(18) ? (string)dr["PASSWRD"] : ""
                                    };
                                    terminals.Add(terminal);
                                }
                                dr.Close();
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("LoadTerminals: " + ex);
            }
            return terminals;
        }
        
        /// <summary>
        /// вставляет запись о терминале в БД
        /// </summary>
        /// <param name="terminal">терминал</param>
        /// <returns>успешность выполнения</returns>
        public bool InsertTerminal(Terminal terminal)
        {
            // Inserts the terminal row and then its LAST_POINTS row in one transaction. Returns
            // true only after the commit. On a logged exception it returns false and the
            // transaction is left uncommitted. LAST_TRACK_ID and LAST_RECORDER_ID are not in the
            // column list, so a new row gets whatever TERMINALS defines for them.
            var isCompleted = false;
            try
            {
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = "INSERT INTO TERMINALS (SERIAL_ID, REPLICATOR_ID, PROTOCOL_ID, REG_DATE, PAY_DATE, GROUP_NAME,COMMENT, SIM_NO, GOS_NO, FIRM_ID, ENABLE_LOG, LAST_DATA_INDEX, LAST_DATE_TIME, USE_PASSWORD, PASSWRD) " +
                                              "VALUES (@SERIAL_ID, @REPLICATOR_ID, @PROTOCOL_ID, @REG_DATE, @PAY_DATE, @GROUP_NAME,@COMMENT, @SIM_NO, @GOS_NO, @FIRM_ID, @ENABLE_LOG, @LAST_DATA_INDEX, @LAST_DATE_TIME, @USE_PASSWORD, @PASSWRD) RETURNING TERMINAL_ID;";
                            cmd.CommandType = CommandType.Text;


                            // The Add order fixes the indexes used below: index 0 is @SERIAL_ID
                            // and index 14 is @PASSWRD. Inserting a parameter in the middle shifts
                            // every later index.
                            cmd.Parameters.Add("@SERIAL_ID", FbDbType.VarChar);
                            cmd.Parameters.Add("@REPLICATOR_ID", FbDbType.VarChar);
                            cmd.Parameters.Add("@PROTOCOL_ID", FbDbType.Integer);
                            cmd.Parameters.Add("@REG_DATE", FbDbType.TimeStamp);
                            cmd.Parameters.Add("@PAY_DATE", FbDbType.TimeStamp);
                            cmd.Parameters.Add("@GROUP_NAME", FbDbType.VarChar);
                            cmd.Parameters.Add("@COMMENT", FbDbType.VarChar);
                            cmd.Parameters.Add("@SIM_NO", FbDbType.VarChar);
                            cmd.Parameters.Add("@GOS_NO", FbDbType.VarChar);
                            cmd.Parameters.Add("@FIRM_ID", FbDbType.Integer);
                            cmd.Parameters.Add("@ENABLE_LOG", FbDbType.SmallInt);
                            cmd.Parameters.Add("@LAST_DATA_INDEX", FbDbType.Integer);
                            cmd.Parameters.Add("@LAST_DATE_TIME", FbDbType.TimeStamp);
                            cmd.Parameters.Add("@USE_PASSWORD", FbDbType.SmallInt);
                            cmd.Parameters.Add("@PASSWRD", FbDbType.VarChar);

                            cmd.Parameters[0].Value = terminal.SerialId;
                            cmd.Parameters[1].Value = terminal.SerialIdForReplicator;
                            cmd.Parameters[2].Value = terminal.ProtocolId;
                            cmd.Parameters[3].Value = terminal.RegistrationDate;
                            cmd.Parameters[4].Value = terminal.PayTime;
                            cmd.Parameters[5].Value = terminal.GroupName;
                            cmd.Parameters[6].Value = terminal.Comment;
                            cmd.Parameters[7].Value = terminal.SimNo;
                            cmd.Parameters[8].Value = terminal.GosNo;
                            cmd.Parameters[9].Value = terminal.FirmId;
                            cmd.Parameters[10].Value = terminal.EnableLog;
                            cmd.Parameters[11].Value = terminal.LastDataIndex;
                            cmd.Parameters[12].Value = terminal.LastDateTime;
                            // USE_PASSWORD is stored as 1 or 0 in the SMALLINT column.
                            // LoadTerminals reads any positive value back as true.
                            cmd.Parameters[13].Value = terminal.UsePassword ? 1 : 0;
                            cmd.Parameters[14].Value = terminal.Password;

                            // execute insert command
                            long id = Convert.ToInt64(cmd.ExecuteScalar());
                            // The TERMINAL_ID from RETURNING arrives through ExecuteScalar and is
                            // narrowed to int. It is stored on the terminal before the LAST_POINTS
                            // insert, which binds it as TERMINAL_ID.
                            terminal.TerminalId = (int)id;

                            // set lasdata to terminal
                            // in this case its dafault
                            InsertTerminalLastData(terminal, new DatabasePack(), cmd);
                        }

                        // InsertTerminalLastData catches and logs its own exceptions. If the
                        // LAST_POINTS insert fails, this commit still saves the terminal row and
                        // the method returns true.
                        transaction.Commit();
                    }
                    connection.Close();
                }
                isCompleted = true;
            }
            catch (Exception ex) { Logger.Error("Insert Terminal: " + ex); }
            return isCompleted;
        }

        /// <summary>
        /// обновляет запись о терминале в БД
        /// </summary>
        /// <param name="terminal">терминал</param>
        /// <returns>успешность выполнения</returns>
        public bool UpdateTerminal(Terminal terminal)
        {
            // Rewrites every editable column of the row whose TERMINAL_ID equals
            // terminal.TerminalId. An id with no matching row updates nothing, and the method
            // still returns true.
            var isCompleted = false;
            try
            {
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            // Parameter values below are set by index, so each index must match
                            // the position of its Add call, not the order of the names in
                            // UpdateTerminalQuery.
                            cmd.CommandText = UpdateTerminalQuery;
                            cmd.CommandType = CommandType.Text;

                            // внести параметры
                            cmd.Parameters.Add("@SERIAL_ID", FbDbType.VarChar);
                            cmd.Parameters.Add("@REPLICATOR_ID", FbDbType.VarChar);
                            cmd.Parameters.Add("@LAST_TRACK_ID", FbDbType.BigInt);
                            cmd.Parameters.Add("@LAST_RECORDER_ID", FbDbType.BigInt);
                            cmd.Parameters.Add("@PROTOCOL_ID", FbDbType.Integer);
                            cmd.Parameters.Add("@REG_DATE", FbDbType.TimeStamp);
                            cmd.Parameters.Add("@PAY_DATE", FbDbType.TimeStamp);
                            cmd.Parameters.Add("@GROUP_NAME", FbDbType.VarChar);
                            cmd.Parameters.Add("@COMMENT", FbDbType.VarChar);
                            cmd.Parameters.Add("@SIM_NO", FbDbType.VarChar);
                            cmd.Parameters.Add("@GOS_NO", FbDbType.VarChar);
                            cmd.Parameters.Add("@FIRM_ID", FbDbType.Integer);
                            cmd.Parameters.Add("@ENABLE_LOG", FbDbType.SmallInt);
                            cmd.Parameters.Add("@LAST_DATA_INDEX", FbDbType.Integer);
                            cmd.Parameters.Add("@LAST_DATE_TIME", FbDbType.TimeStamp);
                            cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
                            cmd.Parameters.Add("@USE_PASSWORD", FbDbType.SmallInt);
                            cmd.Parameters.Add("@PASSWRD", FbDbType.VarChar);


                            cmd.Parameters[0].Value = terminal.SerialId;
                            cmd.Parameters[1].Value = terminal.SerialIdForReplicator;

                            // Ids of 0 or less are stored as NULL. LoadTerminals turns a NULL back
                            // into 0, so 0 survives a save and reload unchanged.
                            if (terminal.LastTrackInfoId > 0)
                                cmd.Parameters[2].Value = terminal.LastTrackInfoId;
                            else
                                cmd.Parameters[2].Value = null;
                            
                            if (terminal.LastRecordInfoId > 0)
                                cmd.Parameters[3].Value = terminal.LastRecordInfoId;
                            else
                                cmd.Parameters[3].Value = null;
                            
                            cmd.Parameters[4].Value = terminal.ProtocolId;
                            cmd.Parameters[5].Value = terminal.RegistrationDate;
                            cmd.Parameters[6].Value = terminal.PayTime;
                            cmd.Parameters[7].Value = terminal.GroupName;
                            cmd.Parameters[8].Value = terminal.Comment;
                            cmd.Parameters[9].Value = terminal.SimNo;
                            cmd.Parameters[10].Value = terminal.GosNo;
                            cmd.Parameters[11].Value = terminal.FirmId;
                            // ENABLE_LOG is written as 1 or 0. LoadTerminals treats any positive
                            // value as true.
                            cmd.Parameters[12].Value = terminal.EnableLog ? 1 : 0;
                            cmd.Parameters[13].Value = terminal.LastDataIndex;
                            cmd.Parameters[14].Value = terminal.LastDateTime;
                            // Index 15 is @TERMINAL_ID because it was the sixteenth Add, between
                            // @LAST_DATE_TIME and @USE_PASSWORD. The values reach the SQL by
                            // parameter name.
                            cmd.Parameters[15].Value = terminal.TerminalId;
                            cmd.Parameters[16].Value = terminal.UsePassword ? 1 : 0;
                            cmd.Parameters[17].Value = terminal.Password;


                            // выполнить команду
                            cmd.ExecuteNonQuery();
                        }

                        // The single UPDATE commits on its own. Returning true means only that no
                        // exception was raised.
                        transaction.Commit();
                    }
                    connection.Close();
                }

                isCompleted = true;
            }
            catch (Exception ex) { Logger.Error("UpdateTerminal: " + ex); }
            return isCompleted;
        }

        /// <summary>
        /// обновляет ссылку на рекордер-мониторинг у терминала в БД
        /// </summary>
        /// <param name="cmd">команда</param>
        /// <param name="t">терминал</param>
        /// <param name="ri">информация о рекордер-мониторинге</param>
        public void UpdateTerminalRecorderInfo(FbCommand cmd, Terminal t, RecorderInfo ri)
        {
            // Runs on the caller's command and transaction. The two parameters are rebuilt only
            // when the command last ran a different query, so repeated calls on one command just
            // rebind the values.
            if (cmd.CommandText != UpdateTerminalRecorderInfoQuery)
            {
                cmd.CommandText = UpdateTerminalRecorderInfoQuery;
                cmd.Parameters.Clear();
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add("@LAST_RECORDER_ID", FbDbType.BigInt);
                cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
            }

            // The recorder session id kept in ri.TrackInfoId becomes the terminal's
            // LAST_RECORDER_ID. LoadLastDataPoint prefers that id whenever it is positive.
            cmd.Parameters[0].Value = ri.TrackInfoId;
            cmd.Parameters[1].Value = t.TerminalId;
            cmd.ExecuteNonQuery();

        }

        /// <summary>
        /// удаляет запись о терминале из БД
        /// </summary>
        /// <param name="terminal">терминал</param>
        /// <returns>успешность выполнения</returns>
        public bool DeleteTerminal(Terminal terminal)
        {
            var isCompleted = false;
            // The integer id is formatted straight into the statement text. Only the TERMINALS row
            // is deleted here. What happens to the terminal's LAST_POINTS and session rows depends
            // on the schema's constraints.
            var query = string.Format(@"DELETE FROM TERMINALS WHERE (TERMINAL_ID = {0}) ", terminal.TerminalId);
            try
            {
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            cmd.ExecuteNonQuery();
                        }
                        transaction.Commit();
                    }
                    connection.Close();
                }
                // True is set only after the commit. The logged message uses the same prefix as
                // InsertTerminal, so log lines from the two methods look alike.
                isCompleted = true;
            }
            catch (Exception ex) { Logger.Error("Insert Terminal: " + ex); }
            return isCompleted;
        }

        #endregion

        #region Общие функции по работе с данными трэкинга и рекордер-мониторинга

        /// <summary>
        /// Записать данные трэкинга
        /// </summary>
        /// <param name="trackInfo">Данные трэкинга</param>
        public void WriteTrackInfo(TrackInfo trackInfo)
        {
            // Runs the whole tracking write in one transaction: insert the TRACK_INFO row, take
            // its id, insert the points, then rewrite the row with the final index range. Any
            // exception that escapes is logged and not rethrown, and the transaction is then left
            // uncommitted.
            try
            {
                using (FbConnection connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (FbTransaction transaction = connection.BeginTransaction())
                    {
                        using (FbCommand cmd = connection.CreateCommand())
                        {

                            cmd.Transaction = transaction;
                            
                            cmd.CommandText = InsertTrackInfoQuery;                             // INSERT INTO TRACK_INFO ...

                            cmd.CommandType = CommandType.Text;

                            // The six parameters follow the column order of InsertTrackInfoQuery.
                            // The initial BeginIndex and EndIndex are written here and replaced
                            // later by UpdateTrackInfo.
                            cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
                            cmd.Parameters.Add("@RECORD_DAY", FbDbType.Date);
                            cmd.Parameters.Add("@BEGIN_DT", FbDbType.TimeStamp);
                            cmd.Parameters.Add("@END_DT", FbDbType.TimeStamp);
                            cmd.Parameters.Add("@BEGIN_IDX", FbDbType.BigInt);
                            cmd.Parameters.Add("@END_IDX", FbDbType.BigInt);


                            cmd.Parameters[0].Value = trackInfo.TermialId;
                            cmd.Parameters[1].Value = trackInfo.RecordDay;
                            cmd.Parameters[2].Value = trackInfo.BeginDateTime;
                            cmd.Parameters[3].Value = trackInfo.EndDateTime;
                            cmd.Parameters[4].Value = trackInfo.BeginIndex;
                            cmd.Parameters[5].Value = trackInfo.EndIndex;

                            // The RETURNING TRACK_INFO_ID value is read through ExecuteScalar. An
                            // id of 0 is treated as failure and aborts before any point is
                            // written.
                            long id = Convert.ToInt64(cmd.ExecuteScalar());
                            
                            if (id == 0)
                                throw new Exception("Ошибка при получении id track_info");
                            // The id must be on trackInfo before InsertTrackData, which uses it as
                            // the TRACK_INFO_ID of every point and as the key of the final update.
                            trackInfo.TrackInfoId = id;

                            //write team data pack 
                            InsertTrackData(cmd, trackInfo);
                        }
                        // InsertTrackData catches its own exceptions, so this commit runs even if
                        // some points failed. In that case the TRACK_INFO row keeps the index
                        // values it was inserted with, along with the points already written.
                        transaction.Commit();
                    }
                    connection.Close();
                }
            }
            catch (Exception sqlException)
            {
                Logger.Error(sqlException);
            }
        }

        /// <summary>
        /// Записать информацию об одном блоке данных из архива
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="trackInfo"></param>
        private void InsertTrackData(FbCommand cmd, TrackInfo trackInfo)
        {
            try
            {
                // Points[0] throws ArgumentOutOfRangeException on an empty list, and the catch
                // below logs it. Trace for five points: index 0 sets BeginIndex, indexes 1 to 3 go
                // through the loop, and index 4 sets EndIndex.
                DatabasePack point = trackInfo.Points[0];
                trackInfo.BeginIndex = InsertTrackDataPoint(cmd, trackInfo.TrackInfoId, point);

                // With exactly two points the middle loop is skipped. With one point, Points[0] is
                // both first and last, so it is inserted twice and BeginIndex and EndIndex hold
                // two different TRACK_DATA ids.
                if (trackInfo.Points.Count > 2)
                {
                    for (int i = 1; i < trackInfo.Points.Count - 1; i++)
                    {
                        point = trackInfo.Points[i];
                        InsertTrackDataPoint(cmd, trackInfo.TrackInfoId, point);
                    }
                }

                // EndIndex is the TRACK_DATA id of the last list entry. Since each id comes from
                // the insert, the range covers every point written above.
                point = trackInfo.Points[trackInfo.Points.Count - 1];
                trackInfo.EndIndex = InsertTrackDataPoint(cmd, trackInfo.TrackInfoId, point);
                // The update runs after all points so the row records the final id range. It also
                // changes cmd's CommandText, so the next InsertTrackDataPoint call on this command
                // re-adds its parameters.
                UpdateTrackInfo(cmd, trackInfo);
            }
            catch (Exception x)
            {
                // The exception is logged here and not passed on, so the calling WriteTrackInfo
                // overloads go ahead as if the points were written.
                Logger.Error(x.ToString());
            }
        }

        /// <summary>
        /// обновляет запись о трэкинге в БД
        /// </summary>
        /// <param name="cmd">команда</param>
        /// <param name="trackInfo">информация о трэкинге</param>
        public void UpdateTrackInfo(FbCommand cmd, TrackInfo trackInfo)
        {
            // Overwrites every TRACK_INFO column from trackInfo, keyed by TrackInfoId at index 6.
            // A TrackInfoId with no row updates nothing. The caller owns the transaction and the
            // commit.
            if (cmd.CommandText != UpdateTrackInfoQuery)
            {
                cmd.CommandText = UpdateTrackInfoQuery;

                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
                cmd.Parameters.Add("@RECORD_DAY", FbDbType.Date);
                cmd.Parameters.Add("@BEGIN_DT", FbDbType.TimeStamp);
                cmd.Parameters.Add("@END_DT", FbDbType.TimeStamp);
                cmd.Parameters.Add("@BEGIN_IDX", FbDbType.BigInt);
                cmd.Parameters.Add("@END_IDX", FbDbType.BigInt);
                cmd.Parameters.Add("@TRACK_INFO_ID", FbDbType.BigInt);
            }

            cmd.Parameters[0].Value = trackInfo.TermialId;
            cmd.Parameters[1].Value = trackInfo.RecordDay;
            cmd.Parameters[2].Value = trackInfo.BeginDateTime;
            cmd.Parameters[3].Value = trackInfo.EndDateTime;
            cmd.Parameters[4].Value = trackInfo.BeginIndex;
            cmd.Parameters[5].Value = trackInfo.EndIndex;
            cmd.Parameters[6].Value = trackInfo.TrackInfoId;
            // No result is checked and no exception is caught, so errors go to the caller, which
            // for InsertTrackData is its catch block.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Записать блок данных из архива
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="id">id блока информации о данных</param>
        /// <param name="point">пакет данных</param>
        /// <returns>id записанного блока</returns>
        private long InsertTrackDataPoint(FbCommand cmd, long id, DatabasePack point)
        {
            // In a loop, the first call adds the twelve parameters and each later call only sets
            // values. That holds only while nothing else changes cmd.CommandText between points.
            if (cmd.CommandText != InsertTrackDataQuery)
            {
                cmd.CommandText = InsertTrackDataQuery;              // INSERT INTO TRACK_DATA ...
                
                cmd.Parameters.Clear();
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add("@TRACK_INFO_ID", FbDbType.BigInt);
                cmd.Parameters.Add("@DATE_TIME", FbDbType.TimeStamp);
                cmd.Parameters.Add("@LAT", FbDbType.Double);
                cmd.Parameters.Add("@LON", FbDbType.Double);
                cmd.Parameters.Add("@SPEED", FbDbType.Double);
                cmd.Parameters.Add("@COURSE", FbDbType.SmallInt);
                cmd.Parameters.Add("@DIO", FbDbType.SmallInt);
                cmd.Parameters.Add("@ADC0", FbDbType.SmallInt);
                cmd.Parameters.Add("@ADC1", FbDbType.SmallInt);
                cmd.Parameters.Add("@STAT0", FbDbType.SmallInt);
                cmd.Parameters.Add("@STAT1", FbDbType.SmallInt);
                cmd.Parameters.Add("@DATA", FbDbType.VarChar);
            }

            // Index 0 is the owning TRACK_INFO_ID. Indexes 1 to 11 follow the column order of
            // InsertTrackDataQuery.
            cmd.Parameters[0].Value = id;
            cmd.Parameters[1].Value = point.DateTime;
            cmd.Parameters[2].Value = point.Lat;
            cmd.Parameters[3].Value = point.Lon;
            cmd.Parameters[4].Value = point.Speed;
            cmd.Parameters[5].Value = point.Course;
            cmd.Parameters[6].Value = point.DIO;
            cmd.Parameters[7].Value = point.ADC0;
            cmd.Parameters[8].Value = point.ADC1;
            cmd.Parameters[9].Value = point.STAT0;
            cmd.Parameters[10].Value = point.STAT1;
            cmd.Parameters[11].Value = point.Data;
            // Returns the new TRACK_DATA_ID from RETURNING. Convert.ToInt64 turns a null scalar
            // into 0.
            return Convert.ToInt64(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Загружает информацию о последней записи в таблицах RECORDER_DATA и TRACK_DATA
        /// для указанного терминала
        /// </summary>
        /// <param name="terminal"></param>
        /// <returns>Последний блок данных</returns>
        public DatabasePack LoadLastDataPoint(Terminal terminal)
        {
            // Reads the newest data row of the terminal's latest session. A positive
            // LastRecordInfoId selects RECORDER_DATA. Otherwise TRACK_DATA is used, even when
            // LastTrackInfoId is 0, in which case the filter is TRACK_INFO_ID = 0.
            var point = new DatabasePack();
            var trackInfoId = terminal.LastTrackInfoId;
            var recorderInfoId = terminal.LastRecordInfoId;
            // Both ids are formatted into the SQL text. Only one of the two strings is executed.
            string queryRecorder = string.Format(@"SELECT * FROM RECORDER_DATA WHERE RECORDER_INFO_ID = {0} ORDER BY RECORDER_DATA_ID DESC;", recorderInfoId);
            string queryTrack = string.Format(@"SELECT * FROM TRACK_DATA WHERE TRACK_INFO_ID = {0} ORDER BY TRACK_DATA_ID DESC;", trackInfoId);
            try
            {
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            // DESC ordering on the data id puts the most recently inserted row
                            // first, which is the only row read below.
                            cmd.CommandText = recorderInfoId > 0 ? queryRecorder : queryTrack;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    // Ordinals 2 to 12 assume SELECT * returns DATE_TIME at 2
                                    // through DATA at 12. Both data tables are read with the same
                                    // mapping. A NULL in any of these columns throws, and the
                                    // catch below logs it.
                                    var p = new DatabasePack
                                    {
                                        DateTime = dr.GetDateTime(2),
                                        Lat = dr.GetDouble(3),
                                        Lon = dr.GetDouble(4),
                                        Speed = dr.GetDouble(5),
                                        Course = dr.GetInt16(6),
                                        DIO = dr.GetInt16(7),
                                        ADC0 = dr.GetInt16(8),
                                        ADC1 = dr.GetInt16(9),
                                        STAT0 = dr.GetInt16(10),
                                        STAT1 = dr.GetInt16(11),
                                        Data = dr.GetString(12)
                                    };
                                    // Returning from inside the using blocks disposes the reader,
                                    // command, transaction and connection, so Commit and Close
                                    // below run only when no row was found.
                                    return p;
                                }
                            }
                        }
                        transaction.Commit();
                    }
                    connection.Close();
                }
            }
            catch (Exception sqlException)
            {
                Logger.Error(sqlException);
            }
            // Reached when no row matched or an error was logged. The result is then a default
            // DatabasePack.
            return point;
        }

        #endregion

        #region Общие функции по работе с данными РЕКОДЕР-МОНИТОРИНГА

        /// <summary>
        /// Записать информацию о рекордер-мониторинге
        /// </summary>
        /// <param name="recordInfo">информация о рекордер-мониторинге</param>
        public void InsertRecorderInfo(RecorderInfo recordInfo)
        {
            // Same flow as WriteTrackInfo, for recorder sessions. It inserts the RECORDER_INFO
            // row, the points, and then rewrites the row with the index range, all committed
            // together. The RECORDER_INFO id is kept in ri.TrackInfoId and used as
            // RECORDER_INFO_ID for every point.
            try
            {
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {

                            cmd.Transaction = transaction;

                            // The two-argument overload binds the session fields and stores the
                            // RETURNING id into recordInfo.TrackInfoId.
                            InsertRecorderInfo(cmd, recordInfo);

                            long id = recordInfo.TrackInfoId;

                            // A 0 id aborts with an exception. The outer catch logs it and nothing
                            // is committed.
                            if (id == 0)
                                throw new Exception("Ошибка при получении id track_info");
                            recordInfo.TrackInfoId = id;

                            //write team data pack 
                            InsertRecorderData(cmd, recordInfo);
                        }
                        // As with tracks, InsertRecorderData logs and swallows its own errors, so
                        // this commit runs even if writing points failed partway.
                        transaction.Commit();
                    }
                    connection.Close();
                }
            }
            catch (Exception sqlException)
            {
                Logger.Error(sqlException);
            }
        }

        /// <summary>
        /// Записать информацию об одном блоке данных из архива
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="ri">Информация о рекордер мониторинге</param>
        private void InsertRecorderData(FbCommand cmd, RecorderInfo ri)
        {
            try
            {
                // Points are written first so that BeginIndex and EndIndex are known, and then
                // UpdateRecorderInfo saves them with the session row. Exceptions stop here and are
                // only logged.
                InsertRecorderData(cmd, ri, ri.Points);
                UpdateRecorderInfo(cmd, ri);
            }
            catch (Exception x)
            {
                Logger.Error(x.ToString());
            }
        }

        /// <summary>
        /// Записать информацию из списка в промежутке между BeginIndex и EndIndex
        /// </summary>
        /// <param name="cmd">Команда БД</param>
        /// <param name="ri">Информация о рекордер мониторинге</param>
        /// <param name="points">Список данных</param>
        private void InsertRecorderData(FbCommand cmd, RecorderInfo ri, List<DatabasePack> points)
        {
            // An empty list leaves every index as it was. Trace for three points that receive ids
            // 101, 102 and 103: BeginIndex becomes 101, and the loop sets EndIndex to 102 and then
            // 103.
            if (points.Count > 0)
            {
                DatabasePack point = points[0]; // first point
                ri.BeginIndex = InsertRecorderDataPoint(cmd, ri.TrackInfoId, point);

                if (points.Count > 1)
                {
                    for (int i = 1; i < points.Count; i++)  // next points
                    {
                        point = points[i];
                        ri.EndIndex = InsertRecorderDataPoint(cmd, ri.TrackInfoId, point);
                    }
                }
                else
                {
                    // A single point makes the range one id wide. Unlike InsertRecorderDataToEnd,
                    // this method leaves BeginDateTime and EndDateTime untouched.
                    ri.EndIndex = ri.BeginIndex;
                }
            }
        }

        /// <summary>
        /// Добавляет точки из списка в БД начиная с конца указанного рекордер-мониторинга
        /// </summary>
        /// <param name="cmd">Команда БД</param>
        /// <param name="ri">Информация о рекордер-мониторинге</param>
        /// <param name="points">Список записей</param>
        private void InsertRecorderDataToEnd(FbCommand cmd, RecorderInfo ri, List<DatabasePack> points)
        {
            if (points.Count > 0)
            {
                DatabasePack point;
                int offset = 0;

                // A BeginIndex of 0 marks a session with no stored points. The first point then
                // fixes BeginIndex, EndIndex and BeginDateTime, and offset 1 keeps the loop from
                // inserting it again. Otherwise every point is appended and BeginIndex is kept.
                if (ri.BeginIndex == 0)
                {
                    point = points[0]; // first point
                    ri.BeginIndex = InsertRecorderDataPoint(cmd, ri.TrackInfoId, point);
                    ri.EndIndex = ri.BeginIndex;
                    ri.BeginDateTime = point.DateTime;
                    offset = 1;
                }

                // Trace: a session at Begin 50, End 60 that receives two points with ids 61 and 62
                // ends at Begin 50, End 62, and its EndDateTime comes from the second point.
                for (int i = offset; i < points.Count; i++)  // next points
                {
                    point = points[i];
                    ri.EndIndex = InsertRecorderDataPoint(cmd, ri.TrackInfoId, point);
                }

                // EndDateTime takes the DateTime of the last list entry, whatever it is compared
                // with earlier entries.
                point = points[points.Count - 1];
                ri.EndDateTime = point.DateTime;
            }
        }

        
        /// <summary>
        /// обновляет запись о рекордер-мониторинге в БД
        /// </summary>
        /// <param name="cmd">команда</param>
        /// <param name="recordInfo">информация о рекордер-мониторинге</param>
        private void UpdateRecorderInfo(FbCommand cmd, RecorderInfo recordInfo)
        {
            // Writes every RECORDER_INFO column, including STATE as the enum's integer value,
            // keyed by RECORDER_INFO_ID (the TrackInfoId property) at index 7. InsertRecorderData,
            // CompleteTrackRecord and the public three-argument overload all use it.
            if (cmd.CommandText != UpdateRecorderInfoQuery)
            {
                cmd.CommandText = UpdateRecorderInfoQuery;

                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
                cmd.Parameters.Add("@RECORD_DAY", FbDbType.Date);
                cmd.Parameters.Add("@BEGIN_DT", FbDbType.TimeStamp);
                cmd.Parameters.Add("@END_DT", FbDbType.TimeStamp);
                cmd.Parameters.Add("@BEGIN_IDX", FbDbType.BigInt);
                cmd.Parameters.Add("@END_IDX", FbDbType.BigInt);
                cmd.Parameters.Add("@STATE", FbDbType.Integer);
                cmd.Parameters.Add("@RECORDER_INFO_ID", FbDbType.BigInt);
            }

            cmd.Parameters[0].Value = recordInfo.TermialId;
            cmd.Parameters[1].Value = recordInfo.RecordDay;
            cmd.Parameters[2].Value = recordInfo.BeginDateTime;
            cmd.Parameters[3].Value = recordInfo.EndDateTime;
            cmd.Parameters[4].Value = recordInfo.BeginIndex;
            cmd.Parameters[5].Value = recordInfo.EndIndex;
            cmd.Parameters[6].Value = (int)recordInfo.State;
            cmd.Parameters[7].Value = recordInfo.TrackInfoId;

            // No row-count check: an id with no row updates nothing, and errors go to the caller.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Обновление записи о мониторинге и установка его в состояние 'Завершен'
        /// </summary>
        /// <param name="ri">Информация для обновления</param>
        public void CompleteTrackRecord(RecorderInfo ri)
        {
            // There is no catch, so a failed open or update throws to the caller. By then ri.State
            // has already been set to Completed in memory, whether or not the commit happened.
            using (var con = OpenConnection())
            {
                using (var tran = con.BeginTransaction())
                {
                    using (var cmd = con.CreateCommand())
                    {
                        cmd.Transaction = tran;
                        // The state is set before the update so that it is saved together with the
                        // current times and indexes held on ri.
                        ri.State = RecorderInfoState.Completed;
                        UpdateRecorderInfo(cmd, ri);
                    }
                    tran.Commit();
                }
                con.Close();
            }
        }

        /// <summary>
        /// Записать блок данных из архива
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="recorderId">id блока информации о данных</param>
        /// <param name="point">пакет данных</param>
        /// <returns>id записанного блока</returns>
        private long InsertRecorderDataPoint(FbCommand cmd, long recorderId, DatabasePack point)
        {
            // Mirrors InsertTrackDataPoint for RECORDER_DATA. It returns the new RECORDER_DATA_ID,
            // which the callers record as BeginIndex or EndIndex.
            if (cmd.CommandText != InsertRecorderDataQuery)
            {
                cmd.CommandText = InsertRecorderDataQuery;       // INSERT INTO RECORDER_DATA ...

                cmd.Parameters.Clear();
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add("@RECORDER_INFO_ID", FbDbType.BigInt);
                cmd.Parameters.Add("@DATE_TIME", FbDbType.TimeStamp);
                cmd.Parameters.Add("@LAT", FbDbType.Double);
                cmd.Parameters.Add("@LON", FbDbType.Double);
                cmd.Parameters.Add("@SPEED", FbDbType.Double);
                cmd.Parameters.Add("@COURSE", FbDbType.SmallInt);
                cmd.Parameters.Add("@DIO", FbDbType.SmallInt);
                cmd.Parameters.Add("@ADC0", FbDbType.SmallInt);
                cmd.Parameters.Add("@ADC1", FbDbType.SmallInt);
                cmd.Parameters.Add("@STAT0", FbDbType.SmallInt);
                cmd.Parameters.Add("@STAT1", FbDbType.SmallInt);
                cmd.Parameters.Add("@DATA", FbDbType.VarChar);
            }

            // Index 0 is the owning session id. Indexes 1 to 11 follow the column order of
            // InsertRecorderDataQuery.
            cmd.Parameters[0].Value = recorderId;
            cmd.Parameters[1].Value = point.DateTime;
            cmd.Parameters[2].Value = point.Lat;
            cmd.Parameters[3].Value = point.Lon;
            cmd.Parameters[4].Value = point.Speed;
            cmd.Parameters[5].Value = point.Course;
            cmd.Parameters[6].Value = point.DIO;
            cmd.Parameters[7].Value = point.ADC0;
            cmd.Parameters[8].Value = point.ADC1;
            cmd.Parameters[9].Value = point.STAT0;
            cmd.Parameters[10].Value = point.STAT1;
            cmd.Parameters[11].Value = point.Data;
            return Convert.ToInt64(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Загрузить все незавершённые рекордер-мониторинги из БД
        /// </summary>
        /// <returns>Список загруженных рекордер-мониторингов</returns>
        public List<RecorderInfo> LoadRecorders()
        {
            // Loads sessions whose numeric STATE is below 2. LoadCompletedRecorderInfo takes
            // exactly 2, so rows with a larger STATE are returned by neither method.
            var recorders = new List<RecorderInfo>();
            try
            {
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            // команда загрузки рекордер-мониторингов с незаконченной заливкой данных (т.е. не записанных в архив)
                            cmd.Transaction = transaction;
                            cmd.CommandText = @"SELECT * FROM RECORDER_INFO WHERE (STATE < 2);";
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    // Arguments are read by ordinal with fixed getter types
                                    // (Int64, Int32, three DateTimes, two Int64 values, Int16), so
                                    // RECORDER_INFO must keep that column order. The Int16 is cast
                                    // to RecorderInfoState without checking that it is a defined
                                    // member.
                                    var ri = new RecorderInfo(
                                        dr.GetInt64(0),
                                        dr.GetInt32(1), 
                                        dr.GetDateTime(2), 
                                        dr.GetDateTime(3), 
                                        dr.GetDateTime(4), 
                                        dr.GetInt64(5), 
                                        dr.GetInt64(6),
                                        (RecorderInfoState)dr.GetInt16(7)
                                        );
                                    recorders.Add(ri);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
            // On an error the list holds the sessions read before it. Otherwise it holds every
            // matching row, in the order the server returned them.
            return recorders;
        }

        /// <summary>
        /// вставляет запись о рекордер-мониторинге в БД
        /// </summary>
        /// <param name="cmd">команда</param>
        /// <param name="ri">информация о рекордер-мониторинге</param>
        public void InsertRecorderInfo(FbCommand cmd, RecorderInfo ri)
        {
            // Runs on the caller's command. STATE is bound as SmallInt here and cast to short, and
            // the RETURNING RECORDER_INFO_ID is written into ri.TrackInfoId. There is no zero
            // check here; the one-argument InsertRecorderInfo performs one.
            if (cmd.CommandText != InsertRecorderInfoQuery)
            {
                cmd.CommandText = InsertRecorderInfoQuery;

                cmd.Parameters.Clear();
                cmd.CommandType = CommandType.Text;

                cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
                cmd.Parameters.Add("@RECORD_DAY", FbDbType.Date);
                cmd.Parameters.Add("@BEGIN_DT", FbDbType.TimeStamp);
                cmd.Parameters.Add("@END_DT", FbDbType.TimeStamp);
                cmd.Parameters.Add("@BEGIN_IDX", FbDbType.BigInt);
                cmd.Parameters.Add("@END_IDX", FbDbType.BigInt);
                cmd.Parameters.Add("@STATE", FbDbType.SmallInt);
            }

            cmd.Parameters[0].Value = ri.TermialId;
            cmd.Parameters[1].Value = ri.RecordDay;
            cmd.Parameters[2].Value = ri.BeginDateTime;
            cmd.Parameters[3].Value = ri.EndDateTime;
            cmd.Parameters[4].Value = ri.BeginIndex;
            cmd.Parameters[5].Value = ri.EndIndex;
            cmd.Parameters[6].Value = (short)ri.State;
            // ri is changed in place, so the caller reads the new id from the same object for
            // later point inserts and terminal updates.
            ri.TrackInfoId = Convert.ToInt64(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Обновить информацию о рекордер мониторинге, включая данные.
        /// </summary>
        /// <param name="cmd">Команда БД</param>
        /// <param name="ri">Информация о рекордер-мониторинге</param>
        /// <param name="points">Блок данных от терминала</param>
        public void UpdateRecorderInfo(FbCommand cmd, RecorderInfo ri, List<DatabasePack> points)
        {
            // Appends points and then rewrites the session row in the caller's transaction. The
            // order matters: the row update must see the indexes and times that
            // InsertRecorderDataToEnd just set. Exceptions go to the caller, unlike in
            // InsertRecorderData.
            InsertRecorderDataToEnd(cmd, ri, points);
            UpdateRecorderInfo(cmd, ri);
        }

        /// <summary>
        /// Открывает соединение с БД
        /// </summary>
        /// <returns>Подключение к БД</returns>
        public FbConnection OpenConnection()
        {
            // Returns an open connection that the caller must dispose. Open failures throw to the
            // caller.
            var connetction = new FbConnection(ConnectionString);
            connetction.Open();
            return connetction;
        }

        /// <summary>
        /// Удаляет БД по текущей строке подключения
        /// </summary>
        /// <param name="mainDatabasePath">Путь к удаляемой БД</param>
        public void DropDatabase(string mainDatabasePath)
        {
            // Drops whatever database ConnectionString names; FbConnection.DropDatabase needs no
            // open connection.
            FbConnection.DropDatabase(ConnectionString);
        }

        /// <summary>
        /// Выполняет запрос
        /// </summary>
        /// <param name="query">Запрос</param>
        public void ExecuteCommand(string query)
        {
            // Runs one statement in its own transaction and commits it. There is no catch, so an
            // error reaches the caller with nothing committed.
            using (var con = new FbConnection(ConnectionString))
            {
                con.Open();
                using (var tran = con.BeginTransaction())
                {
                    using (var cmd = con.CreateCommand())
                    {
                        cmd.Transaction = tran;
                        cmd.CommandText = query;
                        cmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                }
                con.Close();
            }
        }

        /// <summary>
        /// Загружает информацию о завершённых/закрытых записях рекордер-мониторинга
        /// </summary>
        /// <returns>Список загруженных рекордер-мониторингов</returns>
        public List<RecorderInfo> LoadCompletedRecorderInfo()
        {
            // Same mapping as LoadRecorders, but only for STATE equal to 2. Rows are read by
            // ordinal, with the same column-order dependency.
            var completedRecorderInfo = new List<RecorderInfo>();
            try
            {
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = @"SELECT * FROM RECORDER_INFO WHERE (STATE = 2);";
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var ri = new RecorderInfo(
                                        dr.GetInt64(0),
                                        dr.GetInt32(1),
                                        dr.GetDateTime(2),
                                        dr.GetDateTime(3),
                                        dr.GetDateTime(4),
                                        dr.GetInt64(5),
                                        dr.GetInt64(6),
                                        (RecorderInfoState)dr.GetInt16(7)
                                        );
                                    completedRecorderInfo.Add(ri);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return completedRecorderInfo;
        }

        /// <summary>
        /// Загрузить все блоки данных записей рекордер-мониторинга для указанного рекордера, находящиеся между BeginIndex и EndIndex
        /// </summary>
        /// <param name="ri">информация о рекордер-мониторинге</param>
        /// <returns>список загруженных блоков данных</returns>
        public List<DatabasePack> LoadRecorderData(RecorderInfo ri)
        {
            // The id range is inclusive at both ends and also filtered by RECORDER_INFO_ID, so
            // data rows of other sessions whose ids fall between BeginIndex and EndIndex are left
            // out. Begin 101 and End 103 return at most three rows.
            var recorderData = new List<DatabasePack>();
            try
            {
                string query = string.Format("SELECT * FROM RECORDER_DATA WHERE " +
                                 "(RECORDER_DATA_ID >= {0} AND RECORDER_DATA_ID <= {1} AND RECORDER_INFO_ID = {2});",
                                 ri.BeginIndex, ri.EndIndex, ri.TrackInfoId);
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            // There is no ORDER BY, so the rows come back in whatever order the
                            // server returns them.
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var p = new DatabasePack
                                    {
                                        DateTime = dr.GetDateTime(2),
                                        Lat = dr.GetDouble(3),
                                        Lon = dr.GetDouble(4),
                                        Speed = dr.GetDouble(5),
                                        Course = dr.GetInt16(6),
                                        DIO = dr.GetInt16(7),
                                        ADC0 = dr.GetInt16(8),
                                        ADC1 = dr.GetInt16(9),
                                        STAT0 = dr.GetInt16(10),
                                        STAT1 = dr.GetInt16(11),
                                        Data = dr.GetString(12)
                                    };
                                    recorderData.Add(p);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return recorderData;
        }

        #endregion

        #region Общие функции по работе с данными ТРЭКИНГА

        /// <summary>
        /// Записать данные трэкинга
        /// </summary>
        /// <param name="cmd">Команда бд</param>
        /// <param name="trackInfo">Данные трэкинга</param>
        public void WriteTrackInfo(FbCommand cmd, TrackInfo trackInfo)
        {
            // The caller's-transaction form of WriteTrackInfo. The parameters are rebuilt only
            // when the command last ran a different text.
            if (cmd.CommandText != InsertTrackInfoQuery)
            {
                cmd.CommandText = InsertTrackInfoQuery;                             // INSERT INTO TRACK_INFO ...

                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
                cmd.Parameters.Add("@RECORD_DAY", FbDbType.Date);
                cmd.Parameters.Add("@BEGIN_DT", FbDbType.TimeStamp);
                cmd.Parameters.Add("@END_DT", FbDbType.TimeStamp);
                cmd.Parameters.Add("@BEGIN_IDX", FbDbType.BigInt);
                cmd.Parameters.Add("@END_IDX", FbDbType.BigInt);
            }
            cmd.Parameters[0].Value = trackInfo.TermialId;
            cmd.Parameters[1].Value = trackInfo.RecordDay;
            cmd.Parameters[2].Value = trackInfo.BeginDateTime;
            cmd.Parameters[3].Value = trackInfo.EndDateTime;
            cmd.Parameters[4].Value = trackInfo.BeginIndex;
            cmd.Parameters[5].Value = trackInfo.EndIndex;

            long id = Convert.ToInt64(cmd.ExecuteScalar());
            
            // This overload has no catch, so a zero id throws to the caller, who decides about the
            // transaction. Errors while writing points are still swallowed inside InsertTrackData.
            if (id == 0)
                throw new Exception("Ошибка при получении id track_info");
            trackInfo.TrackInfoId = id;

            //write team data pack 
            InsertTrackData(cmd, trackInfo);
        }

        #endregion

        #region Общие функции по удалению записей о трэкинге и рекордер-мониторинге

        /// <summary>
        /// удаляет запись о рекордер-мониторинге из БД
        /// </summary>
        /// <param name="cmd">Команда БД</param>
        /// <param name="recorderId">Id рекордер-мониторинга</param>
        public void DeleteRecorderInfo(FbCommand cmd, long recorderId)
        {
            // The parameters are cleared because the DELETE has none and the command may still
            // carry another query's list. The new CommandText also makes the next cached helper on
            // this command rebuild its parameters.
            cmd.Parameters.Clear();
            cmd.CommandText = string.Format(@"DELETE FROM RECORDER_INFO WHERE (RECORDER_INFO_ID = {0})", recorderId);
            // Only the RECORDER_INFO row is deleted here. What happens to its RECORDER_DATA rows
            // depends on the schema.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// удаляет запись о даннах трекинга из БД
        /// </summary>
        /// <param name="ti">Информация о трекинге</param>
        public void DeleteTrackInfo(TrackInfo ti)
        {
            // Deletes in its own transaction. A failure is logged and not rethrown, so the caller
            // cannot tell whether the row is gone.
            try
            {
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (FbTransaction transaction = connection.BeginTransaction())
                    {
                        using (FbCommand cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            // The Info message names the id recorderInfoId, but the value is the
                            // TRACK_INFO id being deleted.
                            Logger.Info("call DeleteTrackInfo(recorderInfoId == {0})", ti.TrackInfoId);
                            DeleteTrackInfo(cmd, ti.TrackInfoId);
                        }
                        transaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// удаляет запись о данных трекинга из БД
        /// </summary>
        /// <param name="cmd">Команда БД</param>
        /// <param name="id">Id трекинга</param>
        private void DeleteTrackInfo(FbCommand cmd, long id)
        {
            // The same pattern as DeleteRecorderInfo, for TRACK_INFO. The id is formatted into the
            // text, and the stale parameters are cleared first.
            cmd.Parameters.Clear();
            cmd.CommandText = string.Format(@"DELETE FROM TRACK_INFO WHERE (TRACK_INFO_ID = {0})", id);
            cmd.ExecuteNonQuery();
        }

        #endregion

        #region Общие функции для запроса данных трэкинга и рекордер-мониторинга для указанного терминала за указанный период времени
        /// <summary>
        /// обновляет ссылку на трэкинг у терминала в БД
        /// </summary>
        /// <param name="cmd">команда</param>
        /// <param name="terminal">терминал</param>
        /// <param name="ti">информация о трэкинге</param>
        public void UpdateTerminalTrackInfo(FbCommand cmd, Terminal terminal, TrackInfo ti)
        {
            // Parameters are cached the same way as in UpdateTerminalRecorderInfo. The stored
            // LAST_TRACK_ID is used by LoadLastDataPoint only when the terminal has no positive
            // LastRecordInfoId.
            if (cmd.CommandText != UpdateTerminalTrackInfoQuery)
            {
                cmd.CommandText = UpdateTerminalTrackInfoQuery;
                cmd.Parameters.Clear();
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add("@LAST_TRACK_ID", FbDbType.BigInt);
                cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
            }

            cmd.Parameters[0].Value = ti.TrackInfoId;
            cmd.Parameters[1].Value = terminal.TerminalId;
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Загружает список записей о трэкинге
        /// </summary>
        /// <param name="terminalId">Id терминала</param>
        /// <param name="dateTime">Дата записи трэкинга</param>
        /// <returns>Список записей трэкинга</returns>
        public List<TrackInfo> LoadTrackInfo(int terminalId, DateTime dateTime)
        {
            var tis = new List<TrackInfo>();
            try
            {
                // The date is formatted as day.month.four-digit-year. Dots in a custom format
                // string are literal, so the text does not vary with culture. The time of day is
                // dropped, so every session whose RECORD_DAY is on or after that day comes back.
                string query = string.Format("SELECT * FROM TRACK_INFO WHERE (TERMINAL_ID = {0} AND RECORD_DAY >= '{1}');", terminalId, dateTime.ToString("dd.MM.yyyy"));
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    // TrackInfo is built from ordinals 0 to 6 with fixed getter
                                    // types, so TRACK_INFO must keep that column order.
                                    var ti = new TrackInfo(
                                        dr.GetInt64(0),
                                        dr.GetInt32(1),
                                        dr.GetDateTime(2),
                                        dr.GetDateTime(3),
                                        dr.GetDateTime(4),
                                        dr.GetInt64(5),
                                        dr.GetInt64(6)
                                        );
                                    tis.Add(ti);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            // On an error the list holds the sessions read before it.
            return tis;
        }
        /// <summary>
        /// Загружает список записей о трэкинге
        /// </summary>
        /// <param name="dateTime">Дата записи трэкинга</param>
        /// <returns>Список записей трэкинга</returns>
        public List<TrackInfo> LoadTrackInfo(DateTime dateTime)
        {
            var tis = new List<TrackInfo>();
            try
            {
                // The same query without a terminal filter: sessions of all terminals from that
                // day on.
                string query = string.Format("SELECT * FROM TRACK_INFO WHERE (RECORD_DAY >= '{0}');", dateTime.ToString("dd.MM.yyyy"));
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var ti = new TrackInfo(
                                        dr.GetInt64(0),
                                        dr.GetInt32(1),
                                        dr.GetDateTime(2),
                                        dr.GetDateTime(3),
                                        dr.GetDateTime(4),
                                        dr.GetInt64(5),
                                        dr.GetInt64(6)
                                        );
                                    tis.Add(ti);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return tis;
        }
        /// <summary>
        /// Загружает список записей о трэкинге
        /// </summary>
        /// <param name="begin">Дата начала записи о трэкинге</param>
        /// <param name="end">Дата окончания записи о трэкинге</param>
        /// <returns>Список записей трэкинга</returns>
        public List<TrackInfo> LoadTrackInfo(DateTime begin, DateTime end)
        {
            var tis = new List<TrackInfo>();
            try
            {
                // Both bounds are whole days and both are inclusive, so a begin and end on the
                // same day return that day's sessions.
                string query = string.Format("SELECT * FROM TRACK_INFO WHERE (RECORD_DAY >= '{0}' AND RECORD_DAY <= '{1}');", 
                    begin.ToString("dd.MM.yyyy"), end.ToString("dd.MM.yyyy"));
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var ti = new TrackInfo(
                                        dr.GetInt64(0),
                                        dr.GetInt32(1),
                                        dr.GetDateTime(2),
                                        dr.GetDateTime(3),
                                        dr.GetDateTime(4),
                                        dr.GetInt64(5),
                                        dr.GetInt64(6)
                                        );
                                    tis.Add(ti);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return tis;
        }

        /// <summary>
        /// Загружает список блоков данных трэкинга
        /// </summary>
        /// <param name="ti">Информация о трэкинге</param>
        /// <returns>Список блоков данных трэкинга</returns>
        public List<DatabasePack> LoadTrackInfoData(TrackInfo ti)
        {
            var tis = new List<DatabasePack>();
            try
            {
                // The same inclusive id-range query as LoadRecorderData, applied to TRACK_DATA and
                // the session's TRACK_INFO_ID.
                string query = string.Format("SELECT * FROM TRACK_DATA WHERE " +
                                 "(TRACK_DATA_ID >= {0} AND TRACK_DATA_ID <= {1} AND TRACK_INFO_ID = {2});", 
                                 ti.BeginIndex, ti.EndIndex, ti.TrackInfoId);
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var p = new DatabasePack
                                    {
                                        DateTime = dr.GetDateTime(2),
                                        Lat = dr.GetDouble(3),
                                        Lon = dr.GetDouble(4),
                                        Speed = dr.GetDouble(5),
                                        Course = dr.GetInt16(6),
                                        DIO = dr.GetInt16(7),
                                        ADC0 = dr.GetInt16(8),
                                        ADC1 = dr.GetInt16(9),
                                        STAT0 = dr.GetInt16(10),
                                        STAT1 = dr.GetInt16(11),
                                        Data = dr.GetString(12)
                                    };
                                    tis.Add(p);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return tis;
        }
        /// <summary>
        /// Загружает все блоки данных рекордер-мониторинга
        /// </summary>
        /// <param name="ri">Информация о рекордер-мониторинге</param>
        /// <returns>Список блоков данных рекордер-мониторинга</returns>
        public List<DatabasePack> LoadAllRecorderInfoData(RecorderInfo ri)
        {
            var tis = new List<DatabasePack>();
            try
            {
                // There is no index range here: every RECORDER_DATA row of the session is
                // returned, including any outside BeginIndex to EndIndex.
                string query = string.Format("SELECT * FROM RECORDER_DATA WHERE  (RECORDER_INFO_ID = {0});",
                                             ri.TrackInfoId);
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var p = new DatabasePack
                                    {
                                        DateTime = dr.GetDateTime(2),
                                        Lat = dr.GetDouble(3),
                                        Lon = dr.GetDouble(4),
                                        Speed = dr.GetDouble(5),
                                        Course = dr.GetInt16(6),
                                        DIO = dr.GetInt16(7),
                                        ADC0 = dr.GetInt16(8),
                                        ADC1 = dr.GetInt16(9),
                                        STAT0 = dr.GetInt16(10),
                                        STAT1 = dr.GetInt16(11),
                                        Data = dr.GetString(12)
                                    };
                                    tis.Add(p);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return tis;
        }
        /// <summary>
        /// The same query and mapping as LoadRecorderData: rows between BeginIndex and EndIndex
        /// inclusive for this session.
        /// </summary>
        public List<DatabasePack> LoadRecorderInfoData(RecorderInfo ri)
        {
            var tis = new List<DatabasePack>();
            try
            {
                string query = string.Format("SELECT * FROM RECORDER_DATA WHERE " +
                                 "(RECORDER_DATA_ID >= {0} AND RECORDER_DATA_ID <= {1} AND RECORDER_INFO_ID = {2});",
                                 ri.BeginIndex, ri.EndIndex, ri.TrackInfoId);
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var p = new DatabasePack
                                    {
                                        DateTime = dr.GetDateTime(2),
                                        Lat = dr.GetDouble(3),
                                        Lon = dr.GetDouble(4),
                                        Speed = dr.GetDouble(5),
                                        Course = dr.GetInt16(6),
                                        DIO = dr.GetInt16(7),
                                        ADC0 = dr.GetInt16(8),
                                        ADC1 = dr.GetInt16(9),
                                        STAT0 = dr.GetInt16(10),
                                        STAT1 = dr.GetInt16(11),
                                        Data = dr.GetString(12)
                                    };
                                    tis.Add(p);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return tis;
        }

        /// <summary>
        /// Загружает список записей о рекордер-мониторинге
        /// </summary>
        /// <param name="terminalId">Id терминала</param>
        /// <param name="dateTime">Дата записи рекордер-мониторинга</param>
        /// <returns>Список записей рекордер-мониторинга</returns>
        public List<RecorderInfo> LoadRecorderInfo(int terminalId, DateTime dateTime)
        {
            var ris = new List<RecorderInfo>();
            try
            {
                // The recorder-session counterpart of LoadTrackInfo(terminalId, dateTime). It
                // returns sessions in every state.
                string query = string.Format("SELECT * FROM RECORDER_INFO WHERE (TERMINAL_ID = {0} AND RECORD_DAY >= '{1}');", terminalId, dateTime.ToString("dd.MM.yyyy"));
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var ri = new RecorderInfo(
                                        dr.GetInt64(0),
                                        dr.GetInt32(1),
                                        dr.GetDateTime(2),
                                        dr.GetDateTime(3),
                                        dr.GetDateTime(4),
                                        dr.GetInt64(5),
                                        dr.GetInt64(6),
                                        (RecorderInfoState)dr.GetInt16(7)
                                        );
                                    ris.Add(ri);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return ris;
        }

        /// <summary>
        /// Загружает список записей о рекордер-мониторинге
        /// </summary>
        /// <param name="dateTime">Дата записи рекордер-мониторинга</param>
        /// <returns>Список записей рекордер-мониторинга</returns>
        public List<RecorderInfo> LoadRecorderInfo(DateTime dateTime)
        {
            var ris = new List<RecorderInfo>();
            try
            {
                // All terminals' recorder sessions from that day on, in every state.
                string query = string.Format("SELECT * FROM RECORDER_INFO WHERE (RECORD_DAY >= '{0}');", dateTime.ToString("dd.MM.yyyy"));
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var ri = new RecorderInfo(
                                        dr.GetInt64(0),
                                        dr.GetInt32(1),
                                        dr.GetDateTime(2),
                                        dr.GetDateTime(3),
                                        dr.GetDateTime(4),
                                        dr.GetInt64(5),
                                        dr.GetInt64(6),
                                        (RecorderInfoState)dr.GetInt16(7)
                                        );
                                    ris.Add(ri);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return ris;
        }

        /// <summary>
        /// Загружает список записей о рекордер-мониторинге
        /// </summary>
        /// <param name="begin">Дата начала записи о рекордер-мониторинге</param>
        /// <param name="end">Дата окончания записи о рекордер-мониторинге</param>
        /// <returns>Список записей рекордер-мониторинга</returns>
        public List<RecorderInfo> LoadRecorderInfo(DateTime begin, DateTime end)
        {
            var ris = new List<RecorderInfo>();
            try
            {
                // Inclusive day range, the same as the matching LoadTrackInfo overload.
                string query = string.Format("SELECT * FROM RECORDER_INFO WHERE (RECORD_DAY >= '{0}' AND RECORD_DAY <= '{1}');", 
                    begin.ToString("dd.MM.yyyy"), end.ToString("dd.MM.yyyy"));
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var ri = new RecorderInfo(
                                        dr.GetInt64(0),
                                        dr.GetInt32(1),
                                        dr.GetDateTime(2),
                                        dr.GetDateTime(3),
                                        dr.GetDateTime(4),
                                        dr.GetInt64(5),
                                        dr.GetInt64(6),
                                        (RecorderInfoState)dr.GetInt16(7)
                                        );
                                    ris.Add(ri);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return ris;
        }

        #endregion

        #region Общие функции для запроса данных трэкинга и рекордер-мониторинга для указанного терминала начиная с определенной даты
        
        /// <summary>
        /// Загружает список блоков данных трэкинга
        /// </summary>
        /// <param name="ti">Информация о трэкинге</param>
        /// <param name="dateTime">Указанная дата для данных трэкинга</param>
        /// <returns>Список блоков данных трэкинга</returns>
        public List<DatabasePack> LoadTrackInfoData(TrackInfo ti, DateTime dateTime)
        {
            var tis = new List<DatabasePack>();
            try
            {
                // DATE_TIME must be strictly later than dateTime formatted to whole seconds.
                // 12:00:05.700 becomes 12:00:05, so a row stamped 12:00:05.300 is returned even
                // though it is earlier than the given time.
                string query = string.Format("SELECT * FROM TRACK_DATA WHERE " +
                                 "(TRACK_DATA_ID >= {0} AND TRACK_DATA_ID <= {1} AND TRACK_INFO_ID = {2} AND DATE_TIME > '{3}');", 
                                 ti.BeginIndex, ti.EndIndex, ti.TrackInfoId, dateTime.ToString("dd.MM.yyyy HH:mm:ss"));
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var p = new DatabasePack
                                    {
                                        DateTime = dr.GetDateTime(2),
                                        Lat = dr.GetDouble(3),
                                        Lon = dr.GetDouble(4),
                                        Speed = dr.GetDouble(5),
                                        Course = dr.GetInt16(6),
                                        DIO = dr.GetInt16(7),
                                        ADC0 = dr.GetInt16(8),
                                        ADC1 = dr.GetInt16(9),
                                        STAT0 = dr.GetInt16(10),
                                        STAT1 = dr.GetInt16(11),
                                        Data = dr.GetString(12)
                                    };
                                    tis.Add(p);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return tis;
        }
        /// <summary>
        /// Загружает список блоков данных рекордер-мониторинга
        /// </summary>
        /// <param name="ri">Информация о рекордер-мониторинге</param>
        /// <param name="dateTime">Указанная дата для данных рекордер-мониторинга</param>
        /// <returns>Список блоков данных рекордер-мониторинга</returns>
        public List<DatabasePack> LoadRecorderInfoData(RecorderInfo ri, DateTime dateTime)
        {
            var tis = new List<DatabasePack>();
            try
            {
                // The same second-truncated, strictly-later filter as the track version, combined
                // with the session's inclusive id range.
                string query = string.Format("SELECT * FROM RECORDER_DATA WHERE " +
                                 "(RECORDER_DATA_ID >= {0} AND RECORDER_DATA_ID <= {1} AND RECORDER_INFO_ID = {2} AND DATE_TIME > '{3}');",
                                 ri.BeginIndex, ri.EndIndex, ri.TrackInfoId, dateTime.ToString("dd.MM.yyyy HH:mm:ss"));
                using (var connection = new FbConnection(ConnectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = query;
                            using (var dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    var p = new DatabasePack
                                    {
                                        DateTime = dr.GetDateTime(2),
                                        Lat = dr.GetDouble(3),
                                        Lon = dr.GetDouble(4),
                                        Speed = dr.GetDouble(5),
                                        Course = dr.GetInt16(6),
                                        DIO = dr.GetInt16(7),
                                        ADC0 = dr.GetInt16(8),
                                        ADC1 = dr.GetInt16(9),
                                        STAT0 = dr.GetInt16(10),
                                        STAT1 = dr.GetInt16(11),
                                        Data = dr.GetString(12)
                                    };
                                    tis.Add(p);
                                }
                            }
                        }
                        transaction.Rollback();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            return tis;
        }

        #endregion
        
        /// <summary>
        /// Обновление id происходит при UpdateTerminal
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="t"></param>
        public void UpdateTerminalLastDate(FbCommand cmd, Terminal t)
        {
            // Writes only LAST_DATA_INDEX and LAST_DATE_TIME from t on the caller's command and
            // transaction, with the usual cached parameters.
            if (cmd.CommandText != UpdateTerminalLastDateQuery)
            {
                cmd.CommandText = UpdateTerminalLastDateQuery;
                cmd.Parameters.Clear();
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add("@LAST_DATA_INDEX", FbDbType.Integer);
                cmd.Parameters.Add("@LAST_DATE_TIME", FbDbType.TimeStamp);              
                cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
            }

            cmd.Parameters[0].Value = t.LastDataIndex;
            cmd.Parameters[1].Value = t.LastDateTime;
            cmd.Parameters[2].Value = t.TerminalId;
            cmd.ExecuteNonQuery();
        }
        #region GetTerminalLastData Functions
        /// <summary>
        /// Update path only: the terminal's existing LAST_POINTS row is overwritten.
        /// </summary>
        public void UpdateTerminalLastData(Terminal t, DatabasePack pack, FbCommand cmd)
        {
            UpdateTerminalLastData(t, pack, cmd, false);
        }

        /// <summary>
        /// Insert path, used by InsertTerminal to create a new terminal's LAST_POINTS row.
        /// </summary>
        public void InsertTerminalLastData(Terminal t, DatabasePack pack, FbCommand cmd)
        {
            UpdateTerminalLastData(t, pack, cmd, true);
        }

        /// <summary>
        /// The insert and update texts use the same twelve parameters in the same order, so
        /// switching between them only rebuilds the list. CommandType is not set here, so the
        /// command's current type is used.
        /// </summary>
        public void UpdateTerminalLastData(Terminal t, DatabasePack pack, FbCommand cmd, bool insertNew)
        {
            try
            {
                string query = insertNew ? InsertTerminalLastDataQuery : UpdateTerminalLastDataQuery;
                // When a loop updates many terminals on one command, the parameters are added once
                // and only the values change per terminal.
                if (cmd.CommandText != query)
                {
                    cmd.CommandText = query;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
                    cmd.Parameters.Add("@DATE_TIME", FbDbType.TimeStamp);
                    cmd.Parameters.Add("@LAT", FbDbType.Double);
                    cmd.Parameters.Add("@LON", FbDbType.Double);
                    cmd.Parameters.Add("@SPEED", FbDbType.Double);
                    cmd.Parameters.Add("@COURSE", FbDbType.SmallInt);
                    cmd.Parameters.Add("@DIO", FbDbType.SmallInt);
                    cmd.Parameters.Add("@ADC0", FbDbType.SmallInt);
                    cmd.Parameters.Add("@ADC1", FbDbType.SmallInt);
                    cmd.Parameters.Add("@STAT0", FbDbType.SmallInt);
                    cmd.Parameters.Add("@STAT1", FbDbType.SmallInt);
                    cmd.Parameters.Add("@DATA", FbDbType.VarChar);
                }

                cmd.Parameters[0].Value = t.TerminalId;
                cmd.Parameters[1].Value = pack.DateTime;
                cmd.Parameters[2].Value = pack.Lat;
                cmd.Parameters[3].Value = pack.Lon;
                cmd.Parameters[4].Value = pack.Speed;
                cmd.Parameters[5].Value = pack.Course;
                cmd.Parameters[6].Value = pack.DIO;
                cmd.Parameters[7].Value = pack.ADC0;
                cmd.Parameters[8].Value = pack.ADC1;
                cmd.Parameters[9].Value = pack.STAT0;
                cmd.Parameters[10].Value = pack.STAT1;
                cmd.Parameters[11].Value = pack.Data;


                // A no-op update (no LAST_POINTS row) is not detected, because the affected row
                // count is ignored.
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // Only the pack time and the serial are logged, at Info level. The exception
                // object is not logged and not rethrown, so the caller's transaction goes on.
                Logger.Info("Pack date {0}: Exception occured during last data inserting for terminal {1}", pack.DateTime, t.SerialId);
            }
        }
        #endregion
        #region Last data for terminals

        /// <summary>
        /// Reads the LAST_POINTS row of t into a new pack. If no row matches, the default pack is
        /// returned. If several match, the last one read wins, because the loop overwrites the same
        /// object.
        /// </summary>
        public DatabasePack GetTerminalLastData(Terminal t, FbCommand cmd)
        {
            var pack = new DatabasePack();

            try
            {
                // Parameters are built only on the first call with this command. After that, just
                // the TERMINAL_ID value is rebound.
                if (cmd.CommandText != GetTerminalLastDataQuery)
                {
                    //command text                    
                    cmd.CommandText = GetTerminalLastDataQuery;
                    //command parameters                   
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@TERMINAL_ID", FbDbType.Integer);
                }

                cmd.Parameters[0].Value = t.TerminalId;
                using (var dr = cmd.ExecuteReader())
                {
                    // Ordinals 2 to 12 assume SELECT * returns DATE_TIME at 2 through DATA at 12.
                    // A NULL in any of them throws partway through, leaving the fields read so far
                    // on the pack.
                    while (dr.Read())
                    {
                        pack.DateTime = dr.GetDateTime(2);
                        pack.Lat = dr.GetDouble(3);
                        pack.Lon = dr.GetDouble(4);
                        pack.Speed = dr.GetDouble(5);
                        pack.Course = dr.GetInt16(6);
                        pack.DIO = dr.GetInt16(7);
                        pack.ADC0 = dr.GetInt16(8);
                        pack.ADC1 = dr.GetInt16(9);
                        pack.STAT0 = dr.GetInt16(10);
                        pack.STAT1 = dr.GetInt16(11);
                        pack.Data = dr.GetString(12);
                    }
                }
            }
            catch (Exception)
            {
                // On an error, a default or partly filled pack is returned and only an Info line
                // is logged.
                Logger.Info("Exception occured during last data loading for terminal {0}", t.SerialId);
            }
            
            return pack;
        }

        /// <summary>
        /// Updates terminalsLastData for terminals from list
        /// </summary>
        /// <param name="terminals"></param>
        public void GetTerminalsLastData(ref TerminalCollection terminals)
        {
            // Locks the collection instance for the whole pass, so other code that locks the same
            // object waits until every terminal has been refreshed.
            lock (terminals)
            {
                using (var con = new FbConnection(ConnectionString))
                {
                    con.Open();
                    using (var tran = con.BeginTransaction())
                    {
                        using (var cmd = con.CreateCommand())
                        {
                            cmd.Transaction = tran;

                            // for all terminals update or add -> thenUpdateLastdata
                            foreach (Terminal terminal in terminals)
                            {
                                // One command serves every terminal. Failures are caught inside
                                // GetTerminalLastData, so one terminal's error does not stop the
                                // rest; only a connection or transaction failure escapes this
                                // method.
                                terminal.LastData = GetTerminalLastData(terminal, cmd); 
                            }
                        }

                        // The commit ends a transaction that only read data.
                        tran.Commit();
                    }
                    con.Close();
                }
            }
        }
        #endregion
    }
}
