/*
 * Contract for a database manager that exposes a DataSet, DbConnection and DbCommand, creates a
 * database from a server name and path, and initialises one from a connection string. It runs SQL
 * text as non-query, reader or scalar calls and runs Firebird isql scripts. It also reads, checks
 * and records the database version, and creates ITerminalDatabase instances by path.
 */
using System.Data;
using System.Data.Common;
using FirebirdSql.Data.Isql;

namespace ZalbeNex.Data.Interfaces
{
	public interface IDatabaseManagerControl
	{
		DataSet DataSet { get; }

		DbConnection DbConnection { get; }

		DbCommand DbCommand { get; }

		void CreateDatabase(string serverName, string dbPath);

		void InitializeDatabase(string setConnectionString);

		int ExecuteNonQuery(string asCommandText, DbConnection aoConnection);

		int ExecuteNonQuery(string asCommandText, DbConnection aoConnection, bool abTryClose);

		DbDataReader ExecuteReader(string asCommandText);

		object ExecuteScalar(string asCommandText);

		FbScript LoadScriptFromResource(string resourceName);

		bool ExecuteSqlScript(string scriptName);

		bool UpdateDatabaseVersion(System.Version version, string description);

		DbCommand GetCommand(string asCommandText);

		void CheckDatabaseVersion();

		System.Version GetDatabaseVersion();

		ITerminalDatabase CreateTerminalDatabase(string path);
	}
}
