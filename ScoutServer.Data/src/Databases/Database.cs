using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Windows.Forms;

using ScoutServer.Data.Helpers;

using NLog;

using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data;
using FirebirdSql.Data.Isql;

namespace ScoutServer.Data.Databases
{
    /// <summary>
    /// Settings object for one Firebird database file; only Path is serialized, the last-data
    /// fields are reloaded from the database itself.
    /// </summary>
    [Serializable]
    public class Database
    {
        /// <summary>
        /// The static methods have no instance, so they log through this logger rather than the
        /// instance logger field.
        /// </summary>
        public static Logger StaticLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Starts empty, and ConnectionString, ToString, IsTableExist and DropDatabase all build on
        /// it, so Path must be set before any of them is used.
        /// </summary>
        private string path = "";
        /// <summary>
        /// Excluded from XML and binary serialization; LoadData logs its errors here.
        /// </summary>
        [XmlIgnore]
        [NonSerialized]
        public Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Binary deserialization does not run field initializers, so without this the
        /// NonSerialized logger would be null and LoadData's error logging would throw inside its
        /// catch block.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            logger = LogManager.GetCurrentClassLogger();
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// Memory only: LoadLastData or LoadOldLastData fills it, and the private UpdateLastData
        /// overload writes it back.
        /// </summary>
        [XmlIgnore]
        public DateTime LastDateTime
        {
            get;
            set;
        }

        [XmlIgnore]
        public int LastDataIndex
        {
            get;
            set;
        }

        public string ConnectionString
        {
            get
            {
                return DatabaseHelper.GetConnectionString("127.0.0.1", path).ToString(); ;
            }
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor, and this one leaves path empty
        /// until Path is set.
        /// </summary>
        public Database() { }

        public Database(string APath)
        {
            path = APath;
        }

        public override string ToString()
        {
            string ret = new FileInfo(Path).Name;

            return ret;
        }

        public void DropDatabase()
        {
            // Pooled connections keep the file attached, and the drop fails while any are still
            // open, so the pools are cleared first.
            FbConnection.ClearAllPools();

            // Builds the same connection string as ConnectionString.
            FbConnection.DropDatabase(DatabaseHelper.GetConnectionString("127.0.0.1", path).ToString());
        }

        /// <summary>
        /// Overwrites the single LastData row with id 0; if that row does not exist, nothing is
        /// written and no error is raised.
        /// </summary>
        public void UpdateLastData(DateTime lastDateTime, int dataIndex)
        {
            string sqlString = "UPDATE LastData SET LastDateTime = @LastDateTime, LastDataIndex = @LastDataIndex WHERE (LastDataId = 0)";

            // No connection is kept between calls, so each call pays the full cost of opening one.
            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();

                using (FbTransaction trans = conn.BeginTransaction())
                {
                    using (FbCommand cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = trans;
                        cmd.CommandText = sqlString;
                        cmd.Parameters.AddWithValue("@LastDateTime", lastDateTime);
                        cmd.Parameters.AddWithValue("@LastDataIndex", dataIndex);
                        cmd.ExecuteNonQuery();

                    }
                    // Without the commit, disposing the transaction would leave the row unchanged.
                    trans.Commit();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Writes the current in-memory pair back to the LastData row with id 0.
        /// </summary>
        private void UpdateLastData()
        {
            UpdateLastData(LastDateTime, LastDataIndex);
        }

        /// <summary>
        /// Runs every parsed statement of the script over one connection, in script order.
        /// </summary>
        public static void ExecuteSqlScript(FbScript script, string connectionString)
        {
            using (FbConnection c = new FbConnection(connectionString))
            {
                c.Open();
                // The batch runs on the connection opened above, so every statement shares that
                // one connection.
                FbBatchExecution fbe = new FbBatchExecution(c);

                // Results is filled by FbScript.Parse, so an unparsed script contributes no
                // statements. LoadScriptFromResource parses its script before returning it.
                foreach (FbStatement statement in script.Results)
                {
                    fbe.Statements.Add(statement);
                }
                fbe.Execute(false);
                c.Close();
            }
        }

        public Version GetDatabaseVersion()
        {
            // This default is returned when DBVERSION has no rows.
            Version Version = new Version(0, 0, 0, 0);

            string sql_string = "SELECT * FROM DBVERSION";

            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();

                using (FbTransaction trans = conn.BeginTransaction())
                {
                    using (FbCommand cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = trans;

                        cmd.CommandText = sql_string;

                        using (FbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Column 0 is not read. Major, minor, build and revision come from
                                // columns 1 to 4 of the first row, and the break ignores any
                                // further rows. For example, a row with 1, 4, 0, 7 in columns 1 to
                                // 4 gives 1.4.0.7.
                                int Major = reader.GetInt32(1);
                                int Minor = reader.GetInt32(2);
                                int Build = reader.GetInt32(3);
                                int Revision = reader.GetInt32(4);
                                Version = new Version(Major, Minor, Build, Revision);
                                break;
                            }
                            reader.Close();
                        }
                    }
                    // The transaction only reads, so it is rolled back rather than committed.
                    trans.Rollback();
                }
                conn.Close();
            }
            return Version;
        }

        /// <summary>
        /// Reads the last-data values from the first Device row (columns 0 and 1), where
        /// LoadLastData uses the LastData table instead; without a row, the properties keep their
        /// old values.
        /// </summary>
        public void LoadOldLastData()
        {
            string sql_string = "SELECT * FROM Device";

            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();

                using (FbTransaction trans = conn.BeginTransaction())
                {
                    using (FbCommand cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = trans;

                        cmd.CommandText = sql_string;

                        using (FbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Device values sit at columns 0 and 1, while LastData keeps the
                                // same pair at columns 1 and 2.
                                LastDateTime = reader.GetDateTime(0);
                                LastDataIndex = reader.GetInt32(1);
                                break;
                            }
                            reader.Close();
                        }
                    }
                    trans.Rollback();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Without a row for id 0, LastDateTime and LastDataIndex keep their previous values.
        /// </summary>
        public void LoadLastData()
        {
            string sql_string = "SELECT * FROM LastData WHERE LastDataId = 0";

            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();

                using (FbTransaction trans = conn.BeginTransaction())
                {
                    using (FbCommand cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = trans;

                        cmd.CommandText = sql_string;

                        using (FbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Column 0 is not read. The date is taken from column 1 and the
                                // index from column 2 of the first matching row.
                                LastDateTime = reader.GetDateTime(1);
                                LastDataIndex = reader.GetInt32(2);
                                break;
                            }
                            reader.Close();
                        }
                    }
                    trans.Rollback();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Any failure is logged and yields only the records read so far, so an empty list can mean
        /// either no data or an error.
        /// </summary>
        public List<DatabasePack> LoadData(DateTime BeginDateTime)
        {
            List<DatabasePack> databasePackList = new List<DatabasePack>();

            try
            {
                // The query has no ORDER BY, so rows come back in whatever order the server
                // returns them.
                string sql_string = "SELECT * FROM DATA WHERE DATETIME >= @BeginDateTime";

                using (FbConnection conn = new FbConnection(ConnectionString))
                {
                    conn.Open();

                    using (FbTransaction trans = conn.BeginTransaction())
                    {
                        using (FbCommand cmd = conn.CreateCommand())
                        {
                            cmd.Transaction = trans;

                            cmd.CommandText = sql_string;
                            // The bound is converted to UTC, so DATA.DATETIME values are compared
                            // as UTC.
                            cmd.Parameters.AddWithValue("@BeginDateTime", BeginDateTime.ToUniversalTime());

                            using (FbDataReader reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    int cnt = reader.FieldCount;

                                    // Columns are read by position, so the DATA column order must
                                    // match this list, from column 0 to column 9.
                                    DatabasePack dp = new DatabasePack()
                                    {
                                        DateTime = reader.GetDateTime(0),
                                        Lat = (float)reader.GetDouble(1),
                                        Lon = (float)reader.GetDouble(2),
                                        Speed = (float)reader.GetDouble(3),
                                        Course = reader.GetInt16(4),
                                        DIO = reader.GetInt16(5),
                                        ADC0 = reader.GetInt16(6),
                                        ADC1 = reader.GetInt16(7),
                                        STAT0 = reader.GetInt16(8),
                                        STAT1 = reader.GetInt16(9)
                                    };
                                    databasePackList.Add(dp);
                                }
                                reader.Close();
                            }
                        }
                        trans.Rollback();
                    }
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                // If a record fails to read, the packs added before the failure are still
                // returned.
                logger.Error(e.ToString());
            }

            return databasePackList;
        }

        /// <summary>
        /// The name comparison is exact and case-sensitive, so the name must match the case the
        /// schema returns.
        /// </summary>
        public bool IsTableExist(string tableName)
        {
            bool isTableExist = false;

            // Builds the same connection string as ConnectionString and opens a separate
            // connection for the schema query.
            using (FbConnection fConnection = new FbConnection(DatabaseHelper.GetConnectionString("127.0.0.1", path).ToString()))
            {
                fConnection.Open();

                // The schema is fetched from the server and then scanned row by row until a
                // TABLE_NAME matches.
                DataTable schema = fConnection.GetSchema("Tables");
                foreach (DataRow row in schema.Rows)
                {
                    string s = row["TABLE_NAME"].ToString();

                    if (s == tableName)
                    {
                        isTableExist = true;
                        break;
                    }    
                }

                fConnection.Close();
            }

            return isTableExist;
        }

        /// <summary>
        /// The script's text is read whole from the resource (ZalbeNex.Database's embedded scripts), then parsed.
        /// </summary>
        public static FbScript LoadScriptFromResource(string resourceName)
        {
            Stream s = ZalbeNex.Database.ResourceLoader.GetFileStream(resourceName, false);

            TextReader tr = new StreamReader(s);

            // ReadToEnd takes the whole resource text, and Parse splits it into the statements
            // that ExecuteSqlScript later reads from Results.
            FbScript hardcodedScript = new FbScript(tr.ReadToEnd());
            hardcodedScript.Parse();

            tr.Close();
            tr.Dispose();

            s.Close();
            s.Dispose();

            return hardcodedScript;
        }

        /// <summary>
        /// Reports failure as false and logs it, without throwing.
        /// </summary>
        public static bool CreateFirebirdDatabase(string connectionString, int pageSize, bool forcedWrites, bool overwrite)
        {
            bool result = false;
            
            try
            {
                // pageSize, forcedWrites and overwrite are passed to the provider unchanged, and
                // any exception it throws becomes a false result.
                FbConnection.CreateDatabase(connectionString, pageSize, forcedWrites, overwrite);
                result = true;
            }
            catch (Exception e)
            {
                StaticLogger.Error(e.ToString());
            }

            return result;
        }

        public static void DropDatabase(string mainDatabasePath)
        {
            // Takes a file path rather than an instance and, unlike the instance DropDatabase,
            // leaves the connection pools as they are.
            string connectionString = DatabaseHelper.GetConnectionString("127.0.0.1", mainDatabasePath);

            FbConnection.DropDatabase(connectionString);
        }

    } 
}
