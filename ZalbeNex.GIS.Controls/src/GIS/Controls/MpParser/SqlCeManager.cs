using System.Data.SQLite;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System;
using System.Data;

namespace ZalbeNex.GIS.Controls.MpParser
{
    /// <summary>
    /// Класс для управлением базы данных СУБД SQLite
    /// </summary>
    public class SqlCeManager
    {
        /// <summary>
        /// Получение и задание строки подключения к базе данных
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        private string _connectionString = "";

        /// <summary>
        /// Конструктор класса менеджера базы данных.
        /// Создает, если необходимо, пустую базу данных
        /// <param name="connectionString">Строка подключения к базе данных</param>
        /// <param name="fileName">Место создания нового файла баз данных</param>
        /// </summary>
        public SqlCeManager(string connectionString, string fileName)
        {
            ConnectionString = connectionString;
            // Passing true means every construction deletes any existing file at fileName and
            // rebuilds the schema, so data from an earlier run does not survive a new manager.
            CreateDatabase(fileName, true);
        }

        /// <summary>
        /// Метод создает новый файл базы данных
        /// </summary>
        /// <param name="fileName">Путь к файлу - для создания новой пустой базы данных</param>
        /// <param name="overwrite">Перезаписать файл базы данных, если он есть</param>
        public void CreateDatabase(string fileName, bool overwrite)
        {
            if (overwrite)
            {
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                    Console.WriteLine("Удаляем");
                }
            }
            // This is reached with overwrite false too; an existing file is then left as is and no
            // schema script runs.
            if (!System.IO.File.Exists(fileName))
            {
                Console.WriteLine("Создаем");
                SQLiteConnection.CreateFile(fileName);
                using (SQLiteConnection cnn = new SQLiteConnection())
                {
                    // The schema goes into whatever database ConnectionString opens, which is not
                    // checked against fileName; if they differ, the new file stays empty.
                    cnn.ConnectionString = this.ConnectionString;
                    cnn.Open();
                    if (cnn.State == ConnectionState.Open)
                    {
                        Console.WriteLine("Succes");
                        Assembly myAssembly = Assembly.GetExecutingAssembly();
                        // The resource name must match the embedded script's namespace-qualified
                        // name; if it does not, stream is null and the new database is left
                        // without tables and with no error.
                        Stream stream = myAssembly.GetManifestResourceStream("ZalbeNex.GIS.Controls.install.sql");
                        if (stream != null)
                        {
                            StreamReader sr = new StreamReader(stream);
                            string createdbQuery = sr.ReadToEnd();
                            // Line breaks are removed so that each statement reaches SQLite as a
                            // single line before the split on semicolons.
                            createdbQuery = createdbQuery.Replace("\r\n", "");
                            string[] queryList = createdbQuery.Split(';');
                            foreach (string item in queryList)
                            {
                                // A trailing semicolon leaves an empty last piece, which is
                                // skipped here.
                                if (item != string.Empty)
                                {
                                    Console.WriteLine(item);
                                    using (SQLiteCommand cmd = new SQLiteCommand(item, cnn))
                                    {
                                        try
                                        {
                                            cmd.ExecuteNonQuery();
                                            Console.WriteLine("--OK--");
                                        }
                                        catch (SQLiteException ex)
                                        {
                                            Console.WriteLine(ex.Message);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Метод выполняет запрос, не требующий возвращения значений
        /// <param name="query">SQL запрос к базе данных</param>
        /// </summary>
        public void NonQuery(string query)
        {
            // A new connection is opened and closed on every call, so statements from separate
            // calls do not share a transaction.
            using (SQLiteConnection cnn = new SQLiteConnection())
            {
                cnn.ConnectionString = this.ConnectionString;
                cnn.Open();
                if (cnn.State == ConnectionState.Open)
                {
                    SQLiteCommand cmd = new SQLiteCommand(query, cnn);
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        Console.WriteLine(ex.Message);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Метод выполняет запрос к базе данных, и возвращает данные, или перечень полей
        /// </summary>
        /// <param name="query">SQL запрос к базе данных</param>
        /// <returns>Возможно только последнее значение в одном столбце!!!</returns>
        public string QueryGetOne(string query)
        {
            // This stays empty when the query returns no rows or fails, so callers cannot tell "no
            // data" from an error.
            string res = "";

            using (SQLiteConnection cnn = new SQLiteConnection())
            {
                cnn.ConnectionString = this.ConnectionString;
                cnn.Open();
                if (cnn.State == ConnectionState.Open)
                {
                    SQLiteCommand cmd = new SQLiteCommand(query, cnn);
                    try
                    {
                        var reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            // Each column overwrites res, so only the last column of the last row
                            // is kept. For a result with rows (1, "a") and (2, "b"), the method
                            // returns "b".
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                res = reader.GetValue(i).ToString();
                            }
                        }
                    }
                    catch (SQLiteException ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
            // Surrounding whitespace is stripped from the returned value.
            return res.Trim();
        }
    }
}
