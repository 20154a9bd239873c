using System;
using FirebirdSql.Data.FirebirdClient;
using NLog;
using ZalbeNex.Data.Interfaces;

namespace ZalbeNex.Database
{
    /// <summary>
    /// Подключение основной базы данных, выбранной в настройках, с её созданием, если её нет.
    /// </summary>
    public static class KnownDatabases
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Opens the main database at dbPath on serverName (Local: the built-in, embedded server). A
        /// database without the program's tables is created from the install script, and changeState
        /// is then Changed; overwrite replaces an existing file. With reload, the host's database
        /// manager switches to it. A failure is logged and given back in errorMessage.
        /// </summary>
        public static CreateDbResult CreateDb(IPluginHost host, ServerType serverType, string serverName, string dbPath,
                                              bool reload, bool overwrite, out DatabaseChangeState changeState, out string errorMessage)
        {
            changeState = DatabaseChangeState.Unchanged;
            errorMessage = string.Empty;
            try
            {
                var csb = GetConnectionString(serverType, serverName, dbPath);
                if (overwrite || !Database.TestConnection(csb))
                {
                    new DatabaseManagerControl().CreateDatabase(csb, overwrite);
                    changeState = DatabaseChangeState.Changed;
                }
                if (reload && host.DatabaseManager != null)
                    host.DatabaseManager.ChangeConfiguration(csb.ToString());
                return CreateDbResult.Ok;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Ошибка подключения базы данных " + dbPath);
                errorMessage = ex.Message;
                return CreateDbResult.Error;
            }
        }

        /// <summary>
        /// The connection to the main database that DatabaseManager is given.
        /// </summary>
        public static FbConnectionStringBuilder GetConnectionString(ServerType serverType, string serverName, string dbPath)
        {
            var csb = Database.GetConnectionString(serverName, dbPath);
            csb.DataSource = serverName;
            if (serverType == ServerType.Local)
                csb.ServerType = FbServerType.Embedded;
            return csb;
        }
    }
}
