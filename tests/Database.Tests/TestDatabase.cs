using System;
using System.Diagnostics;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using ZalbeNex.Database;

namespace Database.Tests
{
    /// <summary>
    /// A new database file on the Firebird server of this machine, in a temporary folder that the
    /// server (user firebird) may write; dropped at the end of the test.
    /// </summary>
    internal sealed class TestDatabase : IDisposable
    {
        public const string ServerName = "localhost";

        public readonly string Path;

        public TestDatabase()
        {
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ZalbeNex.Database.Tests");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                Process.Start("chmod", "777 \"" + folder + "\"").WaitForExit();
            }
            Path = System.IO.Path.Combine(folder, Guid.NewGuid().ToString("N") + ".fdb");
        }

        public FbConnectionStringBuilder ConnectionString
        {
            get { return KnownDatabases.GetConnectionString(ServerType.Remote, ServerName, Path); }
        }

        public void Dispose()
        {
            try
            {
                FbConnection.DropDatabase(ConnectionString.ToString());
            }
            catch (FbException)
            {
                // the test made no database here
            }
        }
    }
}
