using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using NLog;
using ZalbeNex.Data.Interfaces;

namespace ZalbeNex.Database
{
    /// <summary>
    /// Создание баз данных (основной и терминалов) по скриптам установки, команды и версия базы.
    /// </summary>
    public class DatabaseManagerControl : IDatabaseManagerControl
    {
        /// <summary>
        /// Скрипт установки основной базы данных.
        /// </summary>
        public const string InstallScript = @"Scripts\install.sql";

        /// <summary>
        /// Скрипт установки базы данных терминала.
        /// </summary>
        public const string TerminalInstallScript = @"Scripts\terminal_install.sql";

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public DataSet DataSet { get; private set; }

        public DbConnection DbConnection { get; private set; }

        public DbCommand DbCommand { get; private set; }

        /// <summary>
        /// Creates the main database on serverName and installs its schema.
        /// </summary>
        public void CreateDatabase(string serverName, string dbPath)
        {
            var csb = Database.GetConnectionString(serverName, dbPath);
            csb.DataSource = serverName;
            CreateDatabase(csb, false);
        }

        /// <summary>
        /// Creates the database file (replacing one that exists when overwrite is set), runs the install
        /// script on it and records the program's version; this control then works on it.
        /// </summary>
        public void CreateDatabase(FbConnectionStringBuilder csb, bool overwrite)
        {
            FbConnection.CreateDatabase(csb.ToString(), overwrite: overwrite);
            InitializeDatabase(csb.ToString());
            if (!ExecuteSqlScript(InstallScript))
                throw new ApplicationException("Не удалось создать таблицы базы данных " + csb.Database);
            UpdateDatabaseVersion(ProgramVersion, "Install");
        }

        public void InitializeDatabase(string setConnectionString)
        {
            DbConnection = new FbConnection(setConnectionString);
            DbCommand = DbConnection.CreateCommand();
            DataSet = new DataSet();
        }

        public int ExecuteNonQuery(string asCommandText, DbConnection aoConnection)
        {
            return ExecuteNonQuery(asCommandText, aoConnection, false);
        }

        public int ExecuteNonQuery(string asCommandText, DbConnection aoConnection, bool abTryClose)
        {
            if (aoConnection.State != ConnectionState.Open)
                aoConnection.Open();
            try
            {
                using (var command = aoConnection.CreateCommand())
                {
                    command.CommandText = asCommandText;
                    return command.ExecuteNonQuery();
                }
            }
            finally
            {
                if (abTryClose)
                    aoConnection.Close();
            }
        }

        /// <summary>
        /// The reader closes the connection when it is closed.
        /// </summary>
        public DbDataReader ExecuteReader(string asCommandText)
        {
            return GetCommand(asCommandText).ExecuteReader(CommandBehavior.CloseConnection);
        }

        public object ExecuteScalar(string asCommandText)
        {
            using (var command = GetCommand(asCommandText))
            {
                try
                {
                    return command.ExecuteScalar();
                }
                finally
                {
                    DbConnection.Close();
                }
            }
        }

        /// <summary>
        /// A command on this control's connection, which is opened for it.
        /// </summary>
        public DbCommand GetCommand(string asCommandText)
        {
            if (DbConnection.State != ConnectionState.Open)
                DbConnection.Open();
            var command = DbConnection.CreateCommand();
            command.CommandText = asCommandText;
            return command;
        }

        public FbScript LoadScriptFromResource(string resourceName)
        {
            using (var reader = new StreamReader(ResourceLoader.GetFileStream(resourceName, false)))
            {
                var script = new FbScript(reader.ReadToEnd());
                script.Parse();
                return script;
            }
        }

        /// <summary>
        /// Runs the embedded script on this control's database; a failure is logged and gives false.
        /// </summary>
        public bool ExecuteSqlScript(string scriptName)
        {
            try
            {
                ExecuteSqlScript(DbConnection.ConnectionString, scriptName);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Ошибка выполнения скрипта " + scriptName);
                return false;
            }
        }

        /// <summary>
        /// Stores the version in DBVERSION's one row.
        /// </summary>
        public bool UpdateDatabaseVersion(Version version, string description)
        {
            using (var command = (FbCommand)GetCommand("UPDATE OR INSERT INTO DBVERSION (ID, MAJOR, MINOR, BUILD, REVISION, DESCRIPTION) " +
                                                        "VALUES (1, @major, @minor, @build, @revision, @description) MATCHING (ID)"))
            {
                command.Parameters.AddWithValue("@major", version.Major);
                command.Parameters.AddWithValue("@minor", version.Minor);
                command.Parameters.AddWithValue("@build", version.Build);
                command.Parameters.AddWithValue("@revision", version.Revision);
                command.Parameters.AddWithValue("@description", description);
                var result = command.ExecuteNonQuery() == 1;
                DbConnection.Close();
                return result;
            }
        }

        /// <summary>
        /// The install script is the only schema, so a database older than the program only gets the
        /// program's version recorded.
        /// </summary>
        public void CheckDatabaseVersion()
        {
            if (GetDatabaseVersion() < ProgramVersion)
                UpdateDatabaseVersion(ProgramVersion, "Upgrade");
        }

        /// <summary>
        /// 0.0.0.0 when none is stored.
        /// </summary>
        public Version GetDatabaseVersion()
        {
            var version = new Version(0, 0, 0, 0);
            using (var reader = ExecuteReader("SELECT MAJOR, MINOR, BUILD, REVISION FROM DBVERSION"))
            {
                if (reader.Read())
                    version = new Version(reader.GetInt32(0), reader.GetInt32(1), reader.GetInt32(2), reader.GetInt32(3));
            }
            return version;
        }

        /// <summary>
        /// Creates a terminal's track database at path on this machine's server, with its tables.
        /// </summary>
        public ITerminalDatabase CreateTerminalDatabase(string path)
        {
            var csb = Database.GetConnectionString("127.0.0.1", path);
            FbConnection.CreateDatabase(csb.ToString());
            ExecuteSqlScript(csb.ToString(), TerminalInstallScript);
            return new TerminalDatabase(path);
        }

        /// <summary>
        /// Each statement is committed as it runs, so that a table created by the script can be filled by it.
        /// </summary>
        private void ExecuteSqlScript(string connectionString, string scriptName)
        {
            var script = LoadScriptFromResource(scriptName);
            using (var connection = new FbConnection(connectionString))
            {
                connection.Open();
                var batch = new FbBatchExecution(connection);
                batch.AppendSqlStatements(script);
                batch.Execute(true);
            }
        }

        private static Version ProgramVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }
    }
}
