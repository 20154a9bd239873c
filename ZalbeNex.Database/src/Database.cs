/*
 * Static helpers for a Firebird database. They build a connection-string builder, check that a
 * server answers, load a whole table or one row by ID into a DataTable, write a changed DataTable
 * back, and run SQL scripts in batches. GetConnectionString is the shared starting point, and the
 * protected path-based wrappers pass its result on to the load and update methods. The static
 * IsDemo flag is read each time a builder is made, so setting it affects every later connection.
 * Each load, update and file-script call opens and closes its own connection, while the
 * StringBuilder script overload runs on a connection the caller supplies.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using NLog;
using System.IO;

namespace ZalbeNex.Database {

    public class Database {

        public Database() {

        }

        /// <summary>
        /// Only stores the path; none of the static methods below read Path.
        /// </summary>
        public Database(string path) {
            this.Path = path;
        }

        public string Path { get; set; }

        /// <summary>
        /// Shared process-wide; when true, GetConnectionString switches the server type to
        /// embedded, so it has to be set before the builders that should use it are created.
        /// </summary>
        public static bool IsDemo { get; set; }

        /// <summary>
        /// Succeeds if a plain Open succeeds; any exception from Open is caught and turned into
        /// false, and the connection is closed either way. It runs no query, so a reachable
        /// database lacking the expected tables still gives true, unlike the builder overload
        /// below.
        /// </summary>
        public static bool TestConnection(string serverName, string dbPath) {
            var csb = GetConnectionString(serverName, dbPath);
            bool result;
            using (var myConnection = new FbConnection(csb.ToString())) {
                try {
                    myConnection.Open();
                    result = true;
                }
                catch {
                    result = false;
                }
                finally {
                    myConnection.Close();
                }
            }
            return result;
        }

	    /// <summary>
	    /// Builds a fresh builder on each call, aimed at the local address on port 3050 with
	    /// pooling off, so closing a connection ends its session instead of returning it to a pool.
	    /// </summary>
	    public static FbConnectionStringBuilder GetConnectionString(string serverName, string dbPath) {
	        const string userId = "SYSDBA";
	        const string password = "masterkey";
	        var csb = new FbConnectionStringBuilder {
	            DataSource = "127.0.0.1",
	            UserID = userId, Password = password, Database = dbPath, Port = 3050,
	            Pooling = false,
	            ServerType = FbServerType.Default
	        };
	        // The server type is set after the builder is made, so IsDemo is read at call time and
	        // never cached.
	        if (IsDemo) {
	            csb.ServerType = FbServerType.Embedded;
	        }
	        return csb;
	    }

        public static bool IsTableExist(FbConnection myConnection, string tableName) {
            DataTable schemaTable = myConnection.GetSchema("Tables");

            foreach (DataRow row in schemaTable.Rows) {
                string tblName = row["TABLE_NAME"].ToString();
                System.Windows.Forms.MessageBox.Show(tblName);
            }
            return true;
        }

        /// <summary>
        /// Reads every row and column of the named table inside one transaction and returns a new
        /// DataTable; an empty table yields a DataTable with columns but no rows.
        /// </summary>
        public static DataTable LoadDataTable(FbConnectionStringBuilder csb, string name) {
            string query = "SELECT * FROM " + name;
            DataTable dataTable = new DataTable();

            using (FbConnection c = new FbConnection()) {
                c.ConnectionString = csb.ToString();
                c.Open();

                using (FbTransaction t = c.BeginTransaction()) {
                    using (FbCommand cmd = c.CreateCommand()) {
                        cmd.Transaction = t;
                        cmd.CommandText = query;
                        using (var da = new FbDataAdapter()) {
                            // AddWithKey makes Fill copy the primary key into the DataTable
                            // schema, which lets rows be located by key when UpdateDataTable later
                            // writes changes back.
                            da.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
                            da.SelectCommand = cmd;
                            da.Fill(dataTable);
                        }
                    }
                    // The commit only ends the read transaction; nothing was changed.
                    t.Commit();
                }
                c.Close();
            }
            return dataTable;
        }

        /// <summary>
        /// Writes back the changes recorded in the DataTable's row states: added, modified and
        /// deleted rows become INSERT, UPDATE and DELETE statements against the named table.
        /// </summary>
        public static void UpdateDataTable(FbConnectionStringBuilder csb, string tableName, DataTable dataTable) {
            string query = "SELECT * FROM " + tableName;
            using (FbConnection c = new FbConnection()) {
                c.ConnectionString = csb.ToString();
                c.Open();
                using (FbTransaction t = c.BeginTransaction()) {
                    using (FbCommand cmd = c.CreateCommand()) {
                        cmd.Transaction = t;
                        cmd.CommandText = query;
                        using (var da = new FbDataAdapter()) {
                            da.SelectCommand = cmd;
                            // Creating the builder attaches it to the adapter, which lets Update
                            // derive its statements from the SELECT; the variable itself is not
                            // used again.
                            FbCommandBuilder cbr = new FbCommandBuilder(da);
                            da.Update(dataTable);
                        }
                    }
                    // Reached only if Update did not throw, so an exception on any row leaves the
                    // transaction uncommitted.
                    t.Commit();
                }
                c.Close();
            }
        }

        /// <summary>
        /// Reads the whole file, splits it into statements with FbScript, and runs them all on a
        /// new connection with the batch auto-commit flag set to true.
        /// </summary>
        public static void ExecuteScript(FbConnectionStringBuilder csb, string scriptPath) {
            StreamReader Str = new StreamReader(scriptPath);
            FbScript script = new FbScript(Str.ReadToEnd());
            script.Parse();
            Str.Close();
            FbConnection c = new FbConnection(csb.ToString());
            c.Open();
            FbBatchExecution fbe = new FbBatchExecution(c);
            foreach (FbStatement statement in script.Results) {
                fbe.Statements.Add(statement);
            }
            fbe.Execute(true);
            c.Close();
        }

        /// <summary>
        /// Runs the script text on the caller's connection, which must already be open; the
        /// auto-commit flag is false here, and the connection stays open for the caller.
        /// </summary>
        public static void ExecuteScript(FbConnection c, StringBuilder sb) {
            FbScript script = new FbScript(sb.ToString());
            script.Parse();
            FbBatchExecution fbe = new FbBatchExecution(c);
            foreach (FbStatement statement in script.Results) {
                fbe.Statements.Add(statement);
            }
            fbe.Execute(false);
        }

        /// <summary>
        /// A stricter check than the two-argument overload: success needs both an open connection
        /// and a count over TERMINALS_DATA run inside a transaction, so a reachable database
        /// without that table returns false. On failure the exception message and any inner
        /// exception message are logged.
        /// </summary>
        public static bool TestConnection(FbConnectionStringBuilder csb) {
            FbConnection con = new FbConnection(csb.ToString());
            bool result;
            try {
                con.Open();
                FbTransaction transaction = con.BeginTransaction();
                FbCommand cmd = new FbCommand("SELECT COUNT(*) FROM TERMINALS_DATA", con, transaction);
                cmd.ExecuteNonQuery();
                transaction.Commit();
                con.Close();
                cmd.Dispose();
                con.Dispose();
                transaction.Dispose();
                result = true;
            } catch(Exception exc) {
                result = false;
                var logger = LogManager.GetCurrentClassLogger();
                logger.Error(String.Format(
                    "Exception: {0}" + Environment.NewLine + "InnerException: {1}", exc.Message, exc.InnerException != null ? exc.InnerException.Message : string.Empty
                ));
            }
            finally {
                con.Close();
            }
            return result;
        }

        /// <summary>
        /// Path-based shortcut: builds the connection string with GetConnectionString and loads the
        /// whole table.
        /// </summary>
        protected static DataTable LoadDataTable(string path, string tableName) {
            return Database.LoadDataTable(Database.GetConnectionString("127.0.0.1", path), tableName);
        }

        protected static void UpdateDataTable(string path, string tableName, DataTable table) {
            Database.UpdateDataTable(Database.GetConnectionString("127.0.0.1", path), tableName, table);
        }

        /// <summary>
        /// Same as the two-argument load but filtered on the ID column; since id is an int it is
        /// formatted as a plain number, and the result has no rows when nothing matches.
        /// </summary>
        public static DataTable LoadDataTable(FbConnectionStringBuilder csb, string name, int id) {
            string query = string.Format("SELECT * FROM {0} WHERE (ID = {1})", name, id);
            DataTable dataTable = new DataTable();
            using (FbConnection connection = new FbConnection()) {
                connection.ConnectionString = csb.ToString();
                connection.Open();
                using (FbTransaction transaction = connection.BeginTransaction()) {
                    using (FbCommand command = connection.CreateCommand()) {
                        command.Transaction = transaction;
                        command.CommandText = query;
                        using (var dataAdapter = new FirebirdSql.Data.FirebirdClient.FbDataAdapter()) {
                            dataAdapter.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
                            dataAdapter.SelectCommand = command;
                            dataAdapter.Fill(dataTable);
                        }
                    }
                    transaction.Commit();
                }
                connection.Close();
            }
            return dataTable;
        }

    }
}
