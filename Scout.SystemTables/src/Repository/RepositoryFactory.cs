/*
 * Opens a firm's SQLite database of system tables and hands out repositories that all share one
 * Entity Framework context on it. The constructor loads the SQLite LINQ provider, derives the file
 * name from the firm Guid, and creates the schema from the embedded CreateDb.sql script when the
 * file is missing. It then migrates the file to the newest embedded update script before it builds
 * the connection string and opens the context. A version check compares the first row of DbVersion
 * with the highest version in the update scripts' resource names. Static helpers read versions and
 * clear old history rows for a list of firms without building a factory.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using NLog;
using Scout.Common.Libraries.Utils;
using Scout.SystemTables.BusinessObjects;

namespace Scout.SystemTables.Repository
{
    public class RepositoryFactory : IDisposable
    {
        /// <summary>
        /// This is the prefix of the embedded resource names for CreateDb.sql and for the update
        /// scripts.
        /// </summary>
        private const string ScriptPath = "Scout.SystemTables.Scripts";
        /// <summary>
        /// Added to ScriptPath, this gives the prefix that picks out the migration scripts among
        /// the assembly's resources.
        /// </summary>
        private const string UpdateScriptName = ".main_update";
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private SystemTablesEntities _context;
        
        private readonly string _connectionString;
        private readonly string _dbFileName;
        private readonly Guid _firmGuid;
        /// <summary>
        /// Holds one lock object per firm Guid for the life of the process; entries are added and
        /// never removed.
        /// </summary>
        private static Dictionary<Guid, object> _syncLocks = new Dictionary<Guid, object>();
        
        /// <summary>
        /// Serializes version checks and migrations for all firms at once, not just for one firm.
        /// </summary>
        private static readonly object SyncLock = new object();

        private static bool _isLoaded;

        /// <summary>
        /// Loads the SQLite LINQ provider assembly once per process so the EF provider named in the
        /// connection string can be resolved, and hands Entity Framework its schema resources where
        /// the runtime's System.Data.Entity lacks them (Mono). The flag is not locked, so two
        /// threads may both call Assembly.Load, which does no harm.
        /// </summary>
        private static void LoadAssembly()
        {
            if (_isLoaded)
                return;
            
            Assembly.Load("System.Data.SQLite.Linq");
            AppDomain.CurrentDomain.ResourceResolve += OnSchemaResourceResolve;

            _isLoaded = true;
        }

        private static Assembly _schemaResourceAssembly;

        /// <summary>
        /// Mono's System.Data.Entity ships without EF's schema resources (CSDL, SSDL, MSL and provider
        /// manifest schemas) and asks for them through ResourceResolve. Entity Framework 6's
        /// assembly, kept in the EF6 folder beside this one so that nothing binds to it, holds them
        /// under the same names.
        /// </summary>
        private static Assembly OnSchemaResourceResolve(object sender, ResolveEventArgs args)
        {
            // The EF6 assembly is loaded at most once and then cached. If the file is missing,
            // null is returned and the field stays empty, so the next request looks for the file
            // again.
            if (_schemaResourceAssembly == null)
            {
                var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "EF6", "EntityFramework.dll");
                if (!File.Exists(path))
                    return null;
                _schemaResourceAssembly = Assembly.LoadFile(path);
            }
            // The assembly is returned only when it really holds the requested resource name, so
            // other resolve requests are left to other handlers.
            return _schemaResourceAssembly.GetManifestResourceNames().Contains(args.Name) ? _schemaResourceAssembly : null;
        }

        public RepositoryFactory(Guid firmGuid)
        {
            // Must run before any context is built, because the EF connection string names the
            // System.Data.SQLite provider.
            LoadAssembly();
            
            _firmGuid = firmGuid;
            _dbFileName = GetDbNameByFirmGuid(firmGuid);

            object firmLock;
            lock (_syncLocks)
            {
                if(!_syncLocks.ContainsKey(firmGuid))
                    _syncLocks[firmGuid] = new object();
                firmLock = _syncLocks[firmGuid];
            }

            // The per-firm lock stops two factories for the same firm from both seeing no file and
            // both running the creation script. The dictionary itself is filled under its own lock,
            // so concurrent first use of different firms is guarded too.
            lock (firmLock)
            {
                // CreateFile makes an empty file, and SetupDb fills in the schema.
                if (!File.Exists(_dbFileName))
                {
                    SQLiteConnection.CreateFile(_dbFileName);
                    try
                    {
                        SetupDb();
                    }
                    catch
                    {
                        // If setup fails, the half-made file is removed, so the next factory for
                        // this firm sees no file and tries the creation again instead of using a
                        // broken schema.
                        File.Delete(_dbFileName);
                        throw;
                    }
                }
                // Runs on both new and existing files, so a newly created schema is also brought
                // up to the newest update script.
                UpdateDatabaseIfNeed(_dbFileName, _logger);

                //создаем шаблон строки подключения
                _connectionString = String.Format("metadata=res://*/SystemTablesModel.csdl|res://*/SystemTablesModel.ssdl|res://*/SystemTablesModel.msl;provider=System.Data.SQLite;provider connection string='data source={0}'", _dbFileName);
            }

            // Runs after the lock is released, because each factory has its own context.
            CreateContext();
        }

        public static void TestSystemTable(Guid firmGuid)
        {
            try
            {

                var repositoryFactory = new RepositoryFactory(new Guid("6a70b95d-144d-4bb5-b510-bc3df5c136eb"));

                var historyRepository = repositoryFactory.GetHistoryRepository();

                var query = historyRepository.GetHistory(history => history.Date > new DateTime(2014, 6, 26));

                var dic = new Dictionary<Table, Dictionary<Guid, int>>();

                foreach (var item in query)
                {
                    if (!dic.ContainsKey(item.Table))
                        dic.Add(item.Table, new Dictionary<Guid, int>());

                    if (!dic[item.Table].ContainsKey(item.ObjectId))
                        dic[item.Table].Add(item.ObjectId, 0);

                    dic[item.Table][item.ObjectId]++;

                }


            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// Deletes, in each firm's file, the History rows whose date is more than five days back.
        /// It returns false with details in errorInfo at the first failure; deletions already
        /// committed for earlier firms stay. For example, run on the 10th, the cutoff is the 5th:
        /// rows dated the 4th or earlier go, and rows from the 5th on stay.
        /// </summary>
        public static bool ClearHistoryTable(List<Guid> firmGuids, out StringBuilder errorInfo)
        {
            errorInfo = new StringBuilder();
            var dbname = string.Empty;
            try
            {
                var endDate = DateTime.Now.Subtract(new TimeSpan(5, 0, 0, 0));

                // The cutoff is written as a zero-padded yyyy-MM-dd string, so the string
                // comparison against SQLite's date() output orders correctly.
                var query = string.Format("delete from [History] where date([History].[Date])<'{0}-{1}-{2}'", endDate.Year, endDate.Month.ToString("00"),
                       endDate.Day.ToString("00"));


                foreach (var firmGuid in firmGuids)
                {
                    try
                    {

                        // dbname is set before the connection opens, so the error message names
                        // the file that failed.
                        dbname = GetDbNameByFirmGuid(firmGuid);

                        using (var connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", dbname)))
                        {
                            connection.Open();
                            using (var transaction = connection.BeginTransaction())
                            {
                                var command = connection.CreateCommand();

                                command.CommandText = query;

                                command.ExecuteNonQuery();

                                transaction.Commit();
                            }
                            connection.Close();
                        }

                    }
                    catch (Exception ex)
                    {
                        errorInfo.AppendLine("Ошибка при удалении из истории файла " + dbname);
                        errorInfo.Append(ex);
                        return false;
                        
                    }
                }
            }
            catch (Exception ex)
            {
                errorInfo.AppendLine("Ошибка при удалении из истории файла. " + dbname);
                errorInfo.Append(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The connection is opened right away, so a bad connection string or file fails in the
        /// constructor and not at the first query.
        /// </summary>
        private void CreateContext()
        {
            try
            {
                _context = new SystemTablesEntities(_connectionString);
                _context.Connection.Open();
            }
            catch (Exception)
            {
                // The connection string is written to a file relative to the current working
                // directory before the error is rethrown.
                File.WriteAllText("connectionstring.log", _connectionString);
                throw;
            }
        }

        /// <summary>
        /// The file sits next to the executing assembly and is named SystemTables_ followed by the
        /// Guid in its default hyphenated form, with the .db3 extension.
        /// </summary>
        public static string GetDbNameByFirmGuid(Guid firmGuid)
        {
            var appDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return String.Format(appDir + @"\SystemTables_{0}.db3", firmGuid);
        }

        public string DbFirmName
        {
            get { return _dbFileName; }
        }

        /// <summary>
        /// Runs the whole CreateDb.sql script in one transaction. Any failure, including a missing
        /// resource, is logged and rethrown as InvalidOperationException, which the constructor
        /// catches to delete the file.
        /// </summary>
        private void SetupDb()
        {
            try
            {
                _logger.Info("Создание БД");

                var assembly = Assembly.GetExecutingAssembly();
                var resourceStr = String.Format("{0}.CreateDb.sql", ScriptPath);
                var stream = assembly.GetManifestResourceStream(resourceStr);
                
                if (stream != null)
                {
                    var commands = GetCommands(stream);
                    ExecuteScript(_dbFileName, commands);
                }
                else throw new Exception("Не удалось создать схему базы данных. Отсутствует ресурс " + resourceStr);

                _logger.Info("База данных успешно создана");
            }
            catch (Exception e)
            {
                _logger.Fatal("Невозможно создать базу данных.", e);
                throw new InvalidOperationException("Невозможно создать базу данных.", e);
            }
        }

        /// <summary>
        /// Removes CRLF pairs and tabs, then splits on ';'. Lines are joined with nothing between
        /// them, so the script needs whitespace at line ends where tokens must stay apart. The text
        /// after the last ';' becomes an empty fragment, which ExecuteScript skips.
        /// </summary>
        private static string[] GetCommands(Stream stream)
        {
            ScoutContract.Requires<ArgumentNullException>(stream != null);

            var streamReader = new StreamReader(stream);
            var sql = streamReader.ReadToEnd();
            sql = sql.Replace("\r\n", "");
            sql = sql.Replace("\t", "");
            return sql.Split(';');
        }

        /// <summary>
        /// Runs all commands in one transaction. If one throws, the transaction is disposed without
        /// Commit and none of the script's changes are kept. The length check always passes for
        /// Split output, which has at least one element.
        /// </summary>
        private static void ExecuteScript(string dbFileName, string[] commands)
        {
            ScoutContract.Requires<ArgumentNullException>(commands != null);
            ScoutContract.Requires<ArgumentException>(commands.Length > 0);

            using (var connection = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFileName)))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    foreach (var item in commands)
                    {
                        if (string.IsNullOrEmpty(item))
                            continue;
                        var command = connection.CreateCommand();
                        command.CommandText = item;
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
                connection.Close();
            }
        }

        protected static void UpdateDatabaseIfNeed(string dbFileName, Logger logger)
        {
            // The version is read and the migration runs under the same lock, so two threads
            // cannot both see an old version and run the same scripts twice.
            lock (SyncLock)
            {
                var databaseVersion = GetDatabaseVersion(dbFileName);
                if (databaseVersion > ProgramVersion)
                {
                    var msg =
                        String.Format(
                            "Невозможно использовать БД {0}, т.к. ее версия {1} превышает версию программы {2}.",
                            dbFileName, databaseVersion, ProgramVersion);
                    logger.Fatal(msg);
                    throw new InvalidOperationException(msg);
                }
                if (databaseVersion < ProgramVersion)
                    MigrateDb(databaseVersion, dbFileName, logger);
            }
        }

        /// <summary>
        /// Reads only the first row of DbVersion, taking columns 1 to 4 as major, minor, build and
        /// revision and skipping column 0. It returns null when the table has no rows.
        /// </summary>
        public static Version GetDatabaseVersion(string dbFileName)
        {
            Version version = null;
            using (var connection = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbFileName)))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT * FROM [DbVersion]";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read() == true)
                        {
                            var major = reader.GetInt32(1);
                            var minor = reader.GetInt32(2);
                            var build = reader.GetInt32(3);
                            var revision = reader.GetInt32(4);
                            version = new Version(major, minor, build, revision);
                            break;
                        }
                    }
                }
            }
            return version;
        }

        protected static Version ProgramVersion
        {
            get
            {
                var assembly = Assembly.GetExecutingAssembly();
                var scriptNames = assembly.GetManifestResourceNames().Where(name => name.StartsWith(ScriptPath + UpdateScriptName));
                var scripts = scriptNames.
                    Select(name => new
                    {
                        name,
                        version = GetVersionFromFilename(name)
                    }).OrderBy(a => a.version).
                    Select(a => new { a.version }).ToList();

                if (scripts.Count() <= 0)
                    return new Version(1, 1, 1, 0);
                return scripts.Last().version;
            }
        }

        /// <summary>
        /// Runs every update script whose version is above the database version, lowest first, each
        /// in its own transaction. If one fails, the scripts before it stay committed; the error
        /// lists them and is rethrown. The query is lazy, so each stream is opened only when the
        /// loop reaches it.
        /// </summary>
        private static void MigrateDb(Version dbVersion, string dbFileName, Logger logger)
        {
            logger.Info(String.Format("Начата миграция БД {0} c версии {1} на версию {2}.", dbFileName, dbVersion, ProgramVersion));
            var assembly = Assembly.GetExecutingAssembly();
            var scriptNames = assembly.GetManifestResourceNames().Where(name => name.StartsWith(ScriptPath + UpdateScriptName));
            var streams = scriptNames.
                Select(name => new
                               {
                                   name,
                                   version = GetVersionFromFilename(name)
                               }).
                Where(a => a.version > dbVersion).
                OrderBy(a => a.version).
                Select(a => new
                            {
                                a.name,
                                a.version,
                                stream = assembly.GetManifestResourceStream(a.name)
                            });

            var successScripts = new List<string>();
            foreach (var item in streams)
            {
                try
                {
                    var commands = GetCommands(item.stream);
                    ExecuteScript(dbFileName, commands);
                    successScripts.Add(item.name);
                }
                catch (Exception ex)
                {
                    var messageBuilder = new StringBuilder();
                    messageBuilder.AppendFormat("Невозможно выполнить migrate на версию {0}.\n", item.version);
                    messageBuilder.Append("Успешно выполнены скрипты: ");
                    // If no script had succeeded yet, the two-character trim below takes off the
                    // trailing ": " of the header instead of a line break.
                    foreach (var song in successScripts)
                    {
                        messageBuilder.AppendFormat("{0}\r\n", song);
                    }
                    //удаляем последние 2 символа в строке
                    messageBuilder.Remove(messageBuilder.Length - 2, 2);
                    var msg = messageBuilder.ToString();
                    logger.Fatal(msg, ex);
                    throw new InvalidOperationException(msg, ex);
                }
            }
            logger.Info(String.Format("Успешно выполнена миграция БД {0} c версии {1} на версию {2}.", dbFileName, dbVersion, ProgramVersion));
        }

        protected static Version GetVersionFromFilename(string name)
        {
            ScoutContract.Requires<ArgumentException>(!String.IsNullOrEmpty(name));

            var versionStartIndex = name.LastIndexOf('_') + 1;
            var versionEndIndex = name.LastIndexOf('.');
            var strVersion = name.Substring(versionStartIndex, versionEndIndex - versionStartIndex);
            var parts = strVersion.Split('.');
            return new Version(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
        }

        /// <summary>
        /// Every repository getter passes the same context, so all repositories from one factory
        /// share its change tracking and connection, and none can be used after the factory is
        /// disposed.
        /// </summary>
        public DriverRepository GetDriverRepository()
        {
            return new DriverRepository(_context);
        }

        public HistoryRepository GetHistoryRepository()
        {
            return new HistoryRepository(_context);
        }

        public FunctionalityRepository GetFunctionalityRepository()
        {
            return new FunctionalityRepository(_context);
        }

        public MessageRepository GetMessageRepository()
        {
            return new MessageRepository(_context);
        }

        public TaskRepository GetTaskRepository()
        {
            return new TaskRepository(_context);
        }

        public TaskCheckPointRepository GetTaskCheckPointRepository()
        {
            return new TaskCheckPointRepository(_context);
        }

        public TaskControlAreaRepository GetTaskControlAreaRepository()
        {
            return new TaskControlAreaRepository(_context);
        }

        public VehicleRepository GetVehicleRepository()
        {
            return new VehicleRepository(_context);
        }

        public WayBillRepository GetWayBillRepository()
        {
            return new WayBillRepository(_context);
        }

        public WayBillFactPointRepository GetWayBillFactPointRepository()
        {
            return new WayBillFactPointRepository(_context);
        }

        public GeoZoneRepository GetGeoZoneRepository()
        {
            return new GeoZoneRepository(_context);
        }

        public GeoZoneGroupRepository GetGeoZoneGroupRepository()
        {
            return new GeoZoneGroupRepository(_context);
        }

        public GeoPointRepository GetGeoPointRepository()
        {
            return new GeoPointRepository(_context);
        }

        public WayBillTaskRepository GetWayBillTaskRepository()
        {
            return new WayBillTaskRepository(_context);
        }

        void Test1()
        {
            List<Driver> list1;
            Test(out list1);
        }

        public void Test<TBusinessObject>(out List<TBusinessObject> result) where TBusinessObject : BusinessObject
        {
            result = new List<TBusinessObject>();
            Mapper.TypeMapper.GetDaoType(typeof (TBusinessObject));
        }

        /// <summary>
        /// Disposing the context also ends every repository handed out by this factory.
        /// </summary>
        public void Dispose()
        {
            if (_context != null)
                _context.Dispose();
        }
    }
}
