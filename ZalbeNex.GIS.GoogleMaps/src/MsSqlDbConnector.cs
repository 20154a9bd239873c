/*
 * Wraps SQL Server administration: discovering instances on the network, listing and creating
 * databases, and checking that a connection string works. GetDatabases and CreateDatabase rewrite
 * the caller's connection string to target master through GetMasterConnectionString, then use a
 * short-lived connection disposed afterwards. No instance state is kept; only the static
 * system-database list and identifier pattern are shared.
 */
using Scout.Common.Libraries.Utils;
using ZalbeNex.GIS.GoogleMaps.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalbeNex.GIS.GoogleMaps
{
    public class MsSqlDbConnector
    { 
        /// <summary>
        /// Removed from GetDatabases results by exact, case-sensitive match, since Except uses
        /// default string equality.
        /// </summary>
        static private readonly List<string> _systemDatabases = new List<string>
            {
                "master",
                "model",
                "msdb",
                "tempdb",
            };

        // Identifier want to start with a character, but may contain numbers and underscores afterwards  
        static private readonly Regex _identifierRegex = new Regex(@"[A-Za-z][A-Za-z0-9_]*");
  
        /// <summary>
            /// Looks for all local and network available Sql server instances
        /// </summary>
        public List<string> GetInstances()
        {
            try
            {
                var instances = SqlDataSourceEnumerator.Instance;

                var table = instances.GetDataSources();
                // Columns 0 and 1 hold server and instance name; a blank instance name yields just
                // the server, while SRV and SQL1 give SRV\SQL1.
                var list =
                    table.Rows.Cast<DataRow>().Select(row => new { ServerName = row[0].ToString(), InstanceName = row[1].ToString() }).Select(
                        item =>
                        string.IsNullOrWhiteSpace(item.InstanceName)
                            ? item.ServerName
                            : string.Format(@"{0}\{1}", item.ServerName, item.InstanceName)).ToList();
                  
                return list;
            }
            catch (Exception)
            {
                // Enumeration failures are swallowed, so callers see an empty list rather than an
                // exception.
                return new List<string>();
            }
        }

        public string GetMasterConnectionString(string serverConnString)
        {
            var builder = new SqlConnectionStringBuilder(serverConnString);
            // Only the catalog changes; credentials and other keywords from the caller's string
            // are kept.
            builder.InitialCatalog = "master";
            return builder.ToString();
        }
          
        /// <summary>
            /// Connection to master db of specific sqlserver instance to find all non-system databases
        /// </summary>
        public List<string> GetDatabases(string serverConnString)
        {
            string masterConnString = GetMasterConnectionString(serverConnString);

            DataSet dataSet = new DataSet();
            using (SqlConnection cn = new SqlConnection(masterConnString))
            {
                var cmd = new SqlCommand("SELECT [name] FROM [master].[sys].[databases]")
                    {Connection = cn};
                cn.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dataSet);
            }

            // Except also drops duplicate names from the result.
            var list =
                dataSet.Tables[0].Rows.Cast<DataRow>().Select(row => row[0].ToString()).Except(
                    _systemDatabases).ToList();
            return list;
        }

        public void CreateDatabase(string serverConnString, string dbname)
        {
            // Fails with a resource message when dbname does not match the identifier pattern.
            ScoutContract.Requires<ArgumentException>(_identifierRegex.IsMatch(dbname), Resources.MsSqlDbConnector_CreateDatabase_DatabaseName);

            var masterConnString = GetMasterConnectionString(serverConnString);
            using (SqlConnection cn = new SqlConnection(masterConnString))
            {
                // Closing brackets are doubled so the name stays inside the bracketed identifier,
                // e.g. a]b becomes [a]]b].
                var cmd = new SqlCommand(string.Format(@"CREATE DATABASE [{0}]", dbname.Replace("]", "]]"))) { Connection = cn };
                cn.Open(); 
                cmd.ExecuteNonQuery();
            } 
        }

        public void TestConnection(string connString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connString);
            // Read before connecting so the error message can name the target database.
            var initialCatalog = builder.InitialCatalog;

            SqlConnection conn = new SqlConnection(connString);
            SqlCommand testCmd = conn.CreateCommand();
            testCmd.CommandText = "SELECT COUNT(*) FROM sys.tables;";  

            try
            {
                conn.Open();  
                var flag = testCmd.ExecuteScalar();
                // A null or DBNull count is treated as no access to the database.
                if (flag == null || flag == DBNull.Value)
                {
                    throw new InvalidOperationException(string.Format("Cannot access to database {0}.", initialCatalog));
                }
            }
            finally
            {
                // Runs even when Open or the query throws, releasing the connection while the
                // exception still reaches the caller.
                conn.Close();
            }
        }
     }
}
