/*
 * Keeps vehicle alarm messages in a local SQLite file, creating the file and its schema from an
 * embedded install script when the path does not exist yet. Each public operation opens its own
 * connection with the same connection string, works inside one transaction, and then closes, so
 * calls share no state beyond the file path. Writes commit on success and roll back on error,
 * while reads roll back after reading because they change nothing. Errors are caught inside each
 * method, so callers never see an exception, and reads then return whatever rows were collected
 * before the failure.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using ZalbeNex.Data;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Database {
	public class SQLiteAlarmMessagesStorage : IAlarmMessagesStorage {

		readonly string _path;

		/// <summary>
		/// Creation is tried only when the file is missing; an existing file is used as it is, with
		/// no check of its schema.
		/// </summary>
		public SQLiteAlarmMessagesStorage(string path) {
			this._path = path;
			if (!File.Exists(this._path)) {
				CreateEmptyDatabase(this._path);
			}
		}

		/// <summary>
		/// Creates the parent directory if needed, lets SQLite create the file through
		/// FailIfMissing=False, and runs the whole install script as one command. If the script
		/// fails the transaction is rolled back, which leaves the file in place without the schema.
		/// </summary>
		public void CreateEmptyDatabase(string file) {
			try {
				string directoryName = Path.GetDirectoryName(file);
				if (!Directory.Exists(directoryName)) {
					Directory.CreateDirectory(directoryName);
				}
				using (var connection = new SQLiteConnection()) {
					// Page Size takes effect only when SQLite creates a new file; Pooling=True
					// lets the many short connections this class opens reuse pooled ones.
					connection.ConnectionString = string.Format("Data Source=\"{0}\";FailIfMissing=False;Page Size=32768;Pooling=True", file);
					connection.Open();
					using (var transaction = connection.BeginTransaction()) {
						try {
							using (var command = connection.CreateCommand()) {
								command.Transaction = transaction;
								command.CommandText = LoadScriptFromResource(@"Scripts\alarms_install.sql");
								command.ExecuteNonQuery();
							}
							transaction.Commit();
						}
						catch (Exception exe) {
							transaction.Rollback();
						}
					}
					connection.Close();
				}
			}
			catch (Exception exe) { }
		}

		/// <summary>
		/// Reads the named resource stream to its end and returns the text as one string.
		/// </summary>
		public string LoadScriptFromResource(string resourceName) {
			Stream stream = ResourceLoader.GetFileStream(resourceName, false);
			TextReader textReader = new StreamReader(stream);
			return textReader.ReadToEnd();
		}

		/// <summary>
		/// Inserts one message in its own transaction, storing the route point as its XML text and
		/// the event type as its integer value.
		/// </summary>
		public void InsertMessage(AlarmMessage message) {
			try {
				using (var connection = new SQLiteConnection()) {
					connection.ConnectionString = string.Format("Data Source=\"{0}\";FailIfMissing=False;Page Size=32768;Pooling=True", _path);
					connection.Open();
					using (var transaction = connection.BeginTransaction()) {
						try {
							using (var command = connection.CreateCommand()) {
								command.Transaction = transaction;
								command.CommandText = "INSERT INTO [Messages](VehicleGosNo, VehicleId, DateTime, EventType, MessageText, PlaceAddress, Priority, ShowDialog, RoutePoint) VALUES(@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)";
								command.Parameters.Add(new SQLiteParameter("@p1", message.VehicleGosNo));
								command.Parameters.Add(new SQLiteParameter("@p2", message.VehicleId));
								command.Parameters.Add(new SQLiteParameter("@p3", message.DateTime));
								command.Parameters.Add(new SQLiteParameter("@p4", (int)(message.EventType)));
								command.Parameters.Add(new SQLiteParameter("@p5", message.MessageText));
								command.Parameters.Add(new SQLiteParameter("@p6", message.PlaceAddress));
								command.Parameters.Add(new SQLiteParameter("@p7", message.Priority));
								command.Parameters.Add(new SQLiteParameter("@p8", message.ShowDialog));
								command.Parameters.Add(new SQLiteParameter("@p9", message.Point.ToXmlString()));
								command.ExecuteNonQuery();
							}
							transaction.Commit();
						}
						catch (Exception exe) {
							transaction.Rollback();
						}
					}
					connection.Close();
				}
			}
			catch (Exception exe) { }
		}

		/// <summary>
		/// An empty list returns without opening the file. All messages go into one transaction
		/// through one reused command, so if any insert throws, the whole batch is rolled back and
		/// none are kept.
		/// </summary>
		public void InsertMessages(List<AlarmMessage> messages) {
			if (messages.Count > 0) {
				try {
					using (var connection = new SQLiteConnection()) {
						connection.ConnectionString = string.Format("Data Source=\"{0}\";FailIfMissing=False;Page Size=32768;Pooling=True", this._path);
						connection.Open();
						using (var transaction = connection.BeginTransaction()) {
							try {
								using (var command = connection.CreateCommand()) {
									command.Transaction = transaction;
									command.CommandText = "INSERT INTO [Messages](VehicleGosNo, VehicleId, DateTime, EventType, MessageText, PlaceAddress, Priority, ShowDialog, RoutePoint) VALUES(@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)";
									foreach (var message in messages) {
										// Without clearing, parameters from earlier messages would
										// pile up on the reused command alongside the current
										// ones.
										command.Parameters.Clear();
										command.Parameters.Add(new SQLiteParameter("@p1", message.VehicleGosNo));
										command.Parameters.Add(new SQLiteParameter("@p2", message.VehicleId));
										command.Parameters.Add(new SQLiteParameter("@p3", message.DateTime));
										command.Parameters.Add(new SQLiteParameter("@p4", (int)(message.EventType)));
										command.Parameters.Add(new SQLiteParameter("@p5", message.MessageText));
										command.Parameters.Add(new SQLiteParameter("@p6", message.PlaceAddress));
										command.Parameters.Add(new SQLiteParameter("@p7", message.Priority));
										command.Parameters.Add(new SQLiteParameter("@p8", message.ShowDialog));
										command.Parameters.Add(new SQLiteParameter("@p9", message.Point.ToXmlString()));
										command.ExecuteNonQuery();
									}
								}
								transaction.Commit();
							}
							catch (Exception exe) {
								transaction.Rollback();
							}
						}
						connection.Close();
					}
				}
				catch (Exception exe) { }
			}
		}

		/// <summary>
		/// Returns the messages whose VehicleGosNo equals the argument exactly, in the order SQLite
		/// yields them.
		/// </summary>
		public List<AlarmMessage> SelectMessages(string vehicleGosNo) {
			List<AlarmMessage> messages = new List<AlarmMessage>();
			try {
				using (var connection = new SQLiteConnection()) {
					connection.ConnectionString = string.Format("Data Source=\"{0}\";FailIfMissing=False;Page Size=32768;Pooling=True", this._path);
					connection.Open();
					using (var transaction = connection.BeginTransaction()) {
						try {
							using (var command = connection.CreateCommand()) {
								command.Transaction = transaction;
								command.CommandText = "SELECT * FROM [Messages] WHERE ([VehicleGosNo] = @p1)";
								command.Parameters.Add(new SQLiteParameter("@p1", vehicleGosNo));
								SQLiteDataReader reader = command.ExecuteReader();
								while (reader.Read()) {
									AlarmMessage alarmMessage = new AlarmMessage();
									// Columns are read by ordinal: ordinal 0 is skipped and
									// ordinals 1 to 9 follow the column order of the INSERT
									// statements, so reordering the table's columns would break
									// these casts.
									alarmMessage.VehicleGosNo = (string)(reader[1]);
									// SQLite returns integers as Int64, so the value is unboxed as
									// Int64 first and then narrowed to int.
									alarmMessage.VehicleId = Convert.ToInt32((Int64)(reader[2]));
									alarmMessage.DateTime = (DateTime)(reader[3]);
									alarmMessage.EventType = (VehicleEventType)Convert.ToInt32(reader[4]);
									alarmMessage.MessageText = (string)(reader[5]);
									alarmMessage.PlaceAddress = (string)(reader[6]);
									alarmMessage.Priority = Convert.ToInt32(reader[7]);
									alarmMessage.ShowDialog = (bool)(reader[8]);
									alarmMessage.Point = RoutePoint.FromXmlString((string)(reader[9]));
									messages.Add(alarmMessage);
								}
							}
							// Rolling back just ends the read-only transaction; nothing was
							// written.
							transaction.Rollback();
						}
						catch (Exception exe) {
							transaction.Rollback();
						}
					}
					connection.Close();
				}
			}
			catch (Exception exe) {
			}
			return messages;
		}

		/// <summary>
		/// Returns at most 1000 messages, newest first by DateTime; any older stored rows are not
		/// read.
		/// </summary>
		public List<AlarmMessage> SelectAllMessages() {
			List<AlarmMessage> messages = new List<AlarmMessage>();
			try {
				using (var connection = new SQLiteConnection()) {
					connection.ConnectionString = string.Format("Data Source=\"{0}\";FailIfMissing=False;Page Size=32768;Pooling=True", this._path);
					connection.Open();
					using (var transaction = connection.BeginTransaction()) {
						try {
							using (var command = connection.CreateCommand()) {
								command.Transaction = transaction;
								command.CommandText = "SELECT * FROM [Messages] ORDER BY [DateTime] DESC LIMIT 1000";
								SQLiteDataReader reader = command.ExecuteReader();
								while (reader.Read()) {
									AlarmMessage alarmMessage = new AlarmMessage();
									alarmMessage.VehicleGosNo = (string)(reader[1]);
									alarmMessage.VehicleId = Convert.ToInt32((Int64)(reader[2]));
									alarmMessage.DateTime = (DateTime)(reader[3]);
									alarmMessage.EventType = (VehicleEventType)Convert.ToInt32(reader[4]);
									alarmMessage.MessageText = (string)(reader[5]);
									alarmMessage.PlaceAddress = (string)(reader[6]);
									alarmMessage.Priority = Convert.ToInt32(reader[7]);
									alarmMessage.ShowDialog = (bool)(reader[8]);
									alarmMessage.Point = RoutePoint.FromXmlString((string)(reader[9]));
									messages.Add(alarmMessage);
								}
							}
							transaction.Rollback();
						}
						catch (Exception exe) {
							transaction.Rollback();
						}
					}
					connection.Close();
				}
			}
			catch (Exception exe) {
			}
			return messages;
		}

		/// <summary>
		/// The newest message (the first of SelectAllMessages), or null when there is none.
		/// </summary>
		public AlarmMessage SelectLastMessage() {
			// Reads up to 1000 rows through SelectAllMessages only to keep the first.
			List<AlarmMessage> messages = SelectAllMessages();
			return messages.Count > 0 ? messages[0] : null;
		}

		/// <summary>
		/// Deletes messages older than fifteen days, counted from local midnight of the current day
		/// converted to UTC.
		/// </summary>
		public void DeleteOldMessages() {
			DateTime serverTime = DateTime.Now;
			DateTime date = serverTime.Date;
			// Example: at 10:00 local time on day D in a zone three hours ahead of UTC, Date gives
			// D 00:00 local, ToUniversalTime gives D-1 21:00 UTC, and the cutoff becomes 21:00 UTC
			// sixteen days before D; only rows strictly earlier are deleted.
			DateTime dateTime = date.ToUniversalTime().AddDays(-15.0);
			try {
				using (var connection = new SQLiteConnection()) {
					connection.ConnectionString = string.Format("Data Source=\"{0}\";FailIfMissing=False;Page Size=32768;Pooling=True", _path);
					connection.Open();
					using (var transaction = connection.BeginTransaction()) {
						try {
							using (var command = connection.CreateCommand()) {
								command.Transaction = transaction;
								command.CommandText = "DELETE FROM [Messages] WHERE ([DateTime] < @p1)";
								command.Parameters.Add(new SQLiteParameter("@p1", dateTime));
								command.ExecuteNonQuery();
							}
							transaction.Commit();
						}
						catch (Exception exe) {
							transaction.Rollback();
						}
					}
					connection.Close();
				}
			}
			catch (Exception exe) { }
		}

	}
}
