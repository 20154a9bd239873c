using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;

namespace ScoutServer.Data.Helpers
{
   public static class DatabaseHelper
   {
      /// <summary>
      /// Accepts an unquoted identifier that starts with a letter and goes on with letters, digits,
      /// _ or $. It also accepts a double-quoted name with no double quote inside. For example,
      /// CLIENTS and "My Table" pass, while a b and x;y fail.
      /// </summary>
      private static readonly Regex TableNamePattern = new Regex("^([A-Za-z][A-Za-z0-9_$]*|\"[^\"]+\")$");

      /// <summary>
      /// Fills in fixed credentials, port 3050, pooling on and a connection lifetime of 15.
      /// </summary>
      public static string GetConnectionString(string host, string dbPath)
      {
         FbConnectionStringBuilder fb = new FbConnectionStringBuilder();

         fb.DataSource = host;
         fb.UserID = "SYSDBA";
         fb.Password = "masterkey";
         fb.Database = dbPath;
         fb.Port = 3050;
         fb.Pooling = true;
         fb.ConnectionLifeTime = 15;
         fb.ServerType = FbServerType.Default;

         return fb.ToString();
      }

      public static bool IsTableExist(FbConnection myConnection, string tableName)
      {
         DataTable table = myConnection.GetSchema("Tables");

         foreach (DataRow row in table.Rows)
         {
            string name = row["TABLE_NAME"].ToString();
         }

         return true;
      }

      public static DataTable LoadDataTable(string DatabasePath, string name)
      {
         DataTable dataTable = new DataTable();

         // The name is joined straight into the SELECT text, so only strings shaped like a table
         // identifier get through; null is rejected here too.
         if (name == null || !TableNamePattern.IsMatch(name))
         {
            throw new ArgumentException("Invalid table name", "name");
         }

         string str = "SELECT * FROM " + name;
         string connectionString = GetConnectionString("127.0.0.1", DatabasePath);

         using (FbConnection myConnection = new FbConnection())
         {
            myConnection.ConnectionString = connectionString;
            myConnection.Open();

            using (FbTransaction myTransaction = myConnection.BeginTransaction())
            {
               using (FbCommand myCommand = myConnection.CreateCommand())
               {
                  myCommand.Transaction = myTransaction;
                  myCommand.CommandText = str;
                  using (FbDataAdapter myAdapter = new FbDataAdapter())
                  {
                     // AddWithKey makes Fill also copy key information, such as the primary key,
                     // into the DataTable.
                     myAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                     myAdapter.SelectCommand = myCommand;
                     myAdapter.Fill(dataTable);
                  }
               }
               myTransaction.Commit();
            }

            myConnection.Close();
         }

         return dataTable;
      }

      public static void UpdateDataTable(string DatabasePath, string tableName, DataTable dataTable)
      {
      }

      public static void ExecuteScript (string databasePath,  string scriptPath)
      {
         string connectionString = GetConnectionString("127.0.0.1", databasePath);

         FbScript script = FbScript.LoadFromFile(scriptPath);
         script.Parse();

         FbConnection myConnection = new FbConnection(connectionString);
         myConnection.Open();

         FbBatchExecution fbe = new FbBatchExecution(myConnection);
         foreach (FbStatement sql in script.Results)
         {
            fbe.Statements.Add(sql);
         }

         // Execute(true) runs the parsed statements with auto-commit.
         fbe.Execute(true);

         myConnection.Close();
      }
   }
}
