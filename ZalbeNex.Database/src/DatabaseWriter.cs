/*
 * Inserts point packs into a terminal database's DATA table over one connection. The constructor
 * opens that connection, and it stays open until Dispose.
 */
using System;
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;
using Scout.Common.Data;

namespace ZalbeNex.Database
{
    /// <summary>
    /// Запись точек в таблицу DATA базы данных терминала.
    /// </summary>
    public class DatabaseWriter : IDisposable
    {
        private readonly FbConnection _connection;

        public DatabaseWriter(string serverName, string path)
        {
            _connection = new FbConnection(Database.GetConnectionString(serverName, path).ToString());
            // Opening here makes a bad server or path fail when the writer is created, not at the
            // first write.
            _connection.Open();
        }

        /// <summary>
        /// Writes the packs in one transaction, in the form TerminalDatabase reads them back: the
        /// time in UTC, the coordinates as magnitudes with their signs in STAT0 (16 west, 8 south).
        /// </summary>
        public void WriteDatabasePacks(List<DatabasePack> packs)
        {
            const string query = "INSERT INTO DATA (DATETIME, LAT, LON, SPEED, COURSE, DIO, ADC0, ADC1, STAT0, STAT1, DATA) " +
                                 "VALUES (@datetime, @lat, @lon, @speed, @course, @dio, @adc0, @adc1, @stat0, @stat1, @data)";

            // If any insert throws, Commit is never reached, so none of the batch's rows are
            // committed.
            using (var transaction = _connection.BeginTransaction())
            using (var command = new FbCommand(query, _connection, transaction))
            {
                foreach (var pack in packs)
                {
                    var stat0 = pack.STAT0;
                    // Example: Lat -55.75, Lon -37.6 and STAT0 0 give stat0 24, with 55.75 and
                    // 37.6 written as LAT and LON.
                    if (pack.Lon < 0)
                        stat0 |= 16;
                    if (pack.Lat < 0)
                        stat0 |= 8;

                    // The one command is reused for every pack, so its parameters are cleared
                    // before each row is bound.
                    command.Parameters.Clear();
                    // A DateTime of Local or Unspecified kind is converted from the machine's time
                    // zone, and one of Utc kind is written unchanged.
                    command.Parameters.AddWithValue("@datetime", pack.DateTime.ToUniversalTime());
                    command.Parameters.AddWithValue("@lat", Math.Abs(pack.Lat));
                    command.Parameters.AddWithValue("@lon", Math.Abs(pack.Lon));
                    command.Parameters.AddWithValue("@speed", pack.Speed);
                    command.Parameters.AddWithValue("@course", pack.Course);
                    command.Parameters.AddWithValue("@dio", (int)pack.DIO);
                    // The unchecked casts keep the low 16 bits, so a value of 40000 is written as
                    // -25536 instead of throwing.
                    command.Parameters.AddWithValue("@adc0", unchecked((short)pack.ADC0));
                    command.Parameters.AddWithValue("@adc1", unchecked((short)pack.ADC1));
                    command.Parameters.AddWithValue("@stat0", unchecked((short)stat0));
                    command.Parameters.AddWithValue("@stat1", unchecked((short)pack.STAT1));
                    command.Parameters.AddWithValue("@data", pack.Data ?? string.Empty);
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
