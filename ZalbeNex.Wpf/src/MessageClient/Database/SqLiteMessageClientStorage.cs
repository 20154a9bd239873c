/*
 * Keeps the message client's data in one SQLite file on one open connection: messages, tasks and
 * users in their own tables, and a Name/Value Settings table for the base database id and the own
 * user code. The constructor creates the folder and file if needed and runs the schema. Each Write
 * is an upsert by Id, so writing the same item twice leaves one row with the latest values. Reads
 * build parameterised queries through Command, then fill in user names and task workers from the
 * whole Users table. Dates are stored as UTC ticks and come back with Utc kind.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using ZalbeNex.Data.ClientMessages;

namespace ZalbeNex.Wpf.MessageClient.Database
{
    /// <summary>
    /// The message client's local store, a SQLite file: the messages, tasks and users that the message service has
    /// sent, the dispatcher's read marks, his own user code and the id of the service's database that they came from.
    /// Times are kept as UTC ticks; a task keeps its drivers' codes.
    /// </summary>
    public class SqLiteMessageClientStorage : IDisposable
    {
        /// <summary>
        /// IF NOT EXISTS lets the schema run on every open without touching existing data;
        /// RecreateDatabase drops the tables first to get empty ones.
        /// </summary>
        private const string Schema =
            "CREATE TABLE IF NOT EXISTS Messages (Id INTEGER PRIMARY KEY, TaskId INTEGER, SenderCode INTEGER, ReceiverCode INTEGER, Type INTEGER, Text TEXT, Date INTEGER, Latitude REAL, Longitude REAL, Status INTEGER, MessageAdditional INTEGER);" +
            "CREATE TABLE IF NOT EXISTS Tasks (Id INTEGER PRIMARY KEY, CreateDate INTEGER, TaskDate INTEGER, Status INTEGER, State INTEGER, Address TEXT, AddressLatitude REAL, AddressLongitude REAL, UserCode INTEGER, Workers TEXT);" +
            "CREATE TABLE IF NOT EXISTS Users (Id INTEGER PRIMARY KEY, Login TEXT, Name TEXT, Type INTEGER, Status INTEGER, IsConnected INTEGER);" +
            "CREATE TABLE IF NOT EXISTS Settings (Name TEXT PRIMARY KEY, Value TEXT);";

        private const string MessageColumns = "Id, TaskId, SenderCode, ReceiverCode, Type, Text, Date, Latitude, Longitude, Status, MessageAdditional";
        private const string TaskColumns = "Id, CreateDate, TaskDate, Status, State, Address, AddressLatitude, AddressLongitude, UserCode, Workers";

        private readonly SQLiteConnection _connection;

        /// <summary>
        /// Opens the file, made with its tables when it is not there.
        /// </summary>
        public SqLiteMessageClientStorage(string path)
        {
            // GetDirectoryName gives an empty string for a bare file name, and then no folder is
            // created.
            var directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            // The path is quoted inside the connection string; FailIfMissing=False lets SQLite
            // create a missing file.
            _connection = new SQLiteConnection(string.Format("Data Source=\"{0}\";FailIfMissing=False", path));
            _connection.Open();
            // The tables are ensured right after Open, so every other method can take them for
            // granted.
            Execute(Schema);
        }

        /// <summary>
        /// The id of the message service's database that the data came from; empty when none is known.
        /// </summary>
        public string BaseDbGuid
        {
            // With no Settings row GetSetting returns null, which becomes an empty string here.
            get { return GetSetting("BaseDbGuid") ?? string.Empty; }
        }

        public void UpdateBaseDbIdentifikator(string guid)
        {
            SetSetting("BaseDbGuid", guid);
        }

        public int GetOwnUserCode()
        {
            int code;
            // A missing or non-numeric value gives 0.
            return int.TryParse(GetSetting("OwnUserCode"), out code) ? code : 0;
        }

        public void SetOwnUserCode(int ownUserCode)
        {
            // Stored as text in Settings and parsed back by GetOwnUserCode.
            SetSetting("OwnUserCode", ownUserCode.ToString());
        }

        /// <summary>
        /// The highest message code held, 0 for none.
        /// </summary>
        public int GetMaxMessageId()
        {
            using (var command = Command("SELECT MAX(Id) FROM Messages"))
            {
                // MAX over an empty table gives NULL, which arrives as DBNull, so an empty store
                // yields 0.
                var value = command.ExecuteScalar();
                return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Empties the store (a new database of the service): everything is dropped and the tables made again.
        /// </summary>
        public void RecreateDatabase()
        {
            // Settings is dropped too, so BaseDbGuid and the own user code are empty afterwards
            // until set again.
            Execute("DROP TABLE IF EXISTS Messages; DROP TABLE IF EXISTS Tasks; DROP TABLE IF EXISTS Users; DROP TABLE IF EXISTS Settings;");
            Execute(Schema);
        }

        public void Write(MessageViewInfo message)
        {
            // INSERT OR REPLACE replaces a row with the same Id whole; enums are stored as their
            // int values and the date through ToTicks.
            using (var command = Command("INSERT OR REPLACE INTO Messages (" + MessageColumns + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                message.Id, message.TaskId, message.SenderCode, message.ReceiverCode, (int)message.Type, message.Text, ToTicks(message.Date),
                message.Latitude, message.Longitude, (int)message.Status, message.MessageAdditional))
            {
                command.ExecuteNonQuery();
            }
        }

        public void Write(TaskViewInfo task)
        {
            // Worker codes are joined with ';', for example users 3 and 7 give "3;7", and null
            // entries are skipped; ReadTasks splits this string back.
            var workers = string.Join(";", task.TaskWorkers.Where(u => u != null).Select(u => u.Id.ToString()).ToArray());
            using (var command = Command("INSERT OR REPLACE INTO Tasks (" + TaskColumns + ") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                task.Id, ToTicks(task.CreateDate), ToTicks(task.TaskDate), (int)task.Status, (int)task.State, task.Address,
                task.AddressLatitude, task.AddressLongitude, task.UserCode, workers))
            {
                command.ExecuteNonQuery();
            }
        }

        public void Write(UserViewInfo user)
        {
            // IsConnected is stored as 1 or 0, because SQLite has no boolean column type.
            using (var command = Command("INSERT OR REPLACE INTO Users (Id, Login, Name, Type, Status, IsConnected) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                user.Id, user.Login, user.Name, (int)user.Type, (int)user.Status, user.IsConnected ? 1 : 0))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The messages of a period, in their order, with their senders and receivers among the users held.
        /// </summary>
        public List<MessageViewInfo> GetMessages(DateTime dateFrom, DateTime dateTo)
        {
            // Both bounds are turned into UTC before ToTicks; .NET treats an Unspecified date as
            // local here. BETWEEN includes both ends.
            return ReadMessages("WHERE Date BETWEEN @p0 AND @p1", ToTicks(dateFrom.ToUniversalTime()), ToTicks(dateTo.ToUniversalTime()));
        }

        public List<MessageViewInfo> GetTaskMessages(int taskId)
        {
            // Ordered by date, then Id, like every ReadMessages call.
            return ReadMessages("WHERE TaskId = @p0", taskId);
        }

        /// <summary>
        /// The tasks made in a period, in their order, with their drivers among the users held.
        /// </summary>
        public List<TaskViewInfo> GetTasks(DateTime dateFrom, DateTime dateTo)
        {
            // The period is matched on CreateDate, not on TaskDate.
            return ReadTasks("WHERE CreateDate BETWEEN @p0 AND @p1", ToTicks(dateFrom.ToUniversalTime()), ToTicks(dateTo.ToUniversalTime()));
        }

        /// <summary>
        /// A task by its code; null when it is not held.
        /// </summary>
        public TaskViewInfo GetTask(int id)
        {
            // Id is the primary key, so at most one task is found.
            return ReadTasks("WHERE Id = @p0", id).FirstOrDefault();
        }

        public void Dispose()
        {
            _connection.Dispose();
        }

        private List<MessageViewInfo> ReadMessages(string where, params object[] values)
        {
            var messages = new List<MessageViewInfo>();
            // The where text is appended as given, and its values bind as @p0, @p1 in argument
            // order; Id in ORDER BY keeps messages with equal dates in a fixed order.
            using (var command = Command("SELECT " + MessageColumns + " FROM Messages " + where + " ORDER BY Date, Id", values))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Ordinals follow MessageColumns; only Text is checked for NULL.
                    messages.Add(new MessageViewInfo
                    {
                        Id = reader.GetInt32(0),
                        TaskId = reader.GetInt32(1),
                        SenderCode = reader.GetInt32(2),
                        ReceiverCode = reader.GetInt32(3),
                        Type = (MessageViewInfo.MessageType)reader.GetInt32(4),
                        Text = reader.IsDBNull(5) ? string.Empty : reader.GetString(5),
                        Date = FromTicks(reader.GetInt64(6)),
                        Latitude = reader.GetDouble(7),
                        Longitude = reader.GetDouble(8),
                        Status = (MessageStatus)reader.GetInt32(9),
                        MessageAdditional = reader.GetInt32(10)
                    });
                }
            }
            // Users are read once per call, after the message reader is closed, and shared by all
            // messages.
            var users = GetUsers();
            foreach (var message in messages)
            {
                message.UpdateUserNames(users);
            }
            return messages;
        }

        private List<TaskViewInfo> ReadTasks(string where, params object[] values)
        {
            var tasks = new List<TaskViewInfo>();
            // Users are loaded before the reader opens, because worker codes are resolved inside
            // the loop.
            var users = GetUsers();
            using (var command = Command("SELECT " + TaskColumns + " FROM Tasks " + where + " ORDER BY CreateDate, Id", values))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var task = new TaskViewInfo
                    {
                        Id = reader.GetInt32(0),
                        CreateDate = FromTicks(reader.GetInt64(1)),
                        TaskDate = FromTicks(reader.GetInt64(2)),
                        Status = (TaskViewInfo.TaskStatus)reader.GetInt32(3),
                        State = (TaskState)reader.GetInt32(4),
                        Address = reader.IsDBNull(5) ? string.Empty : reader.GetString(5),
                        AddressLatitude = reader.GetDouble(6),
                        AddressLongitude = reader.GetDouble(7),
                        UserCode = reader.GetInt32(8)
                    };
                    var workers = reader.IsDBNull(9) ? string.Empty : reader.GetString(9);
                    // RemoveEmptyEntries makes an empty or NULL Workers column give no codes at
                    // all.
                    foreach (var code in workers.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse))
                    {
                        // A code whose user is not in the Users table is dropped, so the task
                        // lists only known workers.
                        var user = users.FirstOrDefault(u => u.Id == code);
                        if (user != null)
                            task.TaskWorkers.Add(user);
                    }
                    tasks.Add(task);
                }
            }
            return tasks;
        }

        /// <summary>
        /// Reads the whole Users table with no filter; both readers resolve codes against this
        /// list.
        /// </summary>
        private List<UserViewInfo> GetUsers()
        {
            var users = new List<UserViewInfo>();
            using (var command = Command("SELECT Id, Login, Name, Type, Status, IsConnected FROM Users"))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    users.Add(new UserViewInfo
                    {
                        Id = reader.GetInt32(0),
                        Login = reader.IsDBNull(1) ? string.Empty : reader.GetString(1),
                        Name = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                        Type = (UserViewInfo.UserType)reader.GetInt32(3),
                        Status = (UserViewInfo.UserStatus)reader.GetInt32(4),
                        IsConnected = reader.GetInt32(5) != 0
                    });
                }
            }
            return users;
        }

        private string GetSetting(string name)
        {
            using (var command = Command("SELECT Value FROM Settings WHERE Name = @p0", name))
            {
                // With no matching row ExecuteScalar returns null, and "as string" passes it on as
                // null.
                return command.ExecuteScalar() as string;
            }
        }

        private void SetSetting(string name, string value)
        {
            // Name is the primary key, so a second write for the same name overwrites the value.
            using (var command = Command("INSERT OR REPLACE INTO Settings (Name, Value) VALUES (@p0, @p1)", name, value))
            {
                command.ExecuteNonQuery();
            }
        }

        private void Execute(string sql)
        {
            using (var command = Command(sql))
            {
                command.ExecuteNonQuery();
            }
        }

        private SQLiteCommand Command(string sql, params object[] values)
        {
            // The caller disposes the command; every caller here wraps it in using.
            var command = _connection.CreateCommand();
            command.CommandText = sql;
            for (var i = 0; i < values.Length; i++)
            {
                // Parameters are named @p0, @p1, … by position, so the SQL's placeholders must
                // follow the order of the arguments.
                command.Parameters.Add(new SQLiteParameter("@p" + i, values[i]));
            }
            return command;
        }

        private static long ToTicks(DateTime date)
        {
            // Local dates are turned into UTC first; Utc and Unspecified dates keep their ticks as
            // they are.
            return (date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : date).Ticks;
        }

        private static DateTime FromTicks(long ticks)
        {
            // Every date read back is marked Utc, whatever kind it was written with.
            return new DateTime(ticks, DateTimeKind.Utc);
        }
    }
}
