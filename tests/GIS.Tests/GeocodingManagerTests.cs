/*
 * Builds two SQLite address databases in temporary files, registers both in the address database
 * config beside the test binaries, and checks GeocodingManager lookups against them. The first
 * database holds one town, one street and one house. The second covers the same area with no
 * houses, so both are searched for the same points. The finally block clears SQLite's connection
 * pools before deleting the files, because pooled connections can hold them open. It also removes
 * the config file the test saved.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Xunit;
using ZalbeNex.GIS.Controls;
using ZalbeNex.GIS.Controls.MpParser;

namespace GIS.Tests
{
    public class GeocodingManagerTests
    {
        [Fact]
        public void TheNearestStreetAndTownOfAPointComeFromTheAddressDatabaseAndNoneForAPointFarFromIt()
        {
            var configFile = AppDomain.CurrentDomain.BaseDirectory + "AddressDataBaseConfig.xml";
            var dbFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db3");
            var otherDbFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db3");
            try
            {
                // A town (its bounds and centre), a street of it and a house on the street, in a new address database.
                var connectionString = string.Format("Data Source={0};Version=3;", dbFile);
                // Constructing SqlCeManager creates the database file with the tables the inserts
                // below write to. The object itself is not kept.
                new SqlCeManager(connectionString, dbFile);
                using (var connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();
                    // Lat1/Lon1 and Lat2/Lon2 are the town's corner bounds and LatCx/LonCx its
                    // centre. As the first row of an empty table it gets id 1, which the street
                    // row uses. The street in turn is row 1 for the building.
                    Insert(connection, "INSERT INTO Settlements (Text, Lat1, Lon1, Lat2, Lon2, LatCx, LonCx) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                           "Клин", 56.30, 36.68, 56.36, 36.76, 56.33, 36.72);
                    Insert(connection, "INSERT INTO Streets (Text, SettlmentId) VALUES (@p0, @p1)", "Советская площадь", 1);
                    Insert(connection, "INSERT INTO Buildings (Text, StreetId, Lat, Lon) VALUES (@p0, @p1, @p2, @p3)", "12", 1, 56.3310, 36.7290);
                }
                // A second address database of the same area, with no houses.
                new SqlCeManager(string.Format("Data Source={0};Version=3;", otherDbFile), otherDbFile);
                var config = AddressDataBaseConfig.Load(configFile);
                // Both entries cover 55 to 58 north and 35 to 38 east. That box contains every
                // query point except 59.94, 30.31.
                config.AddressDatabases = new List<AddressDb> { new AddressDb(dbFile, 55, 35, 58, 38, 0, "Клин"), new AddressDb(otherDbFile, 55, 35, 58, 38, 0, "Клин 2") };
                config.Save();

                var geocoding = new GeocodingManager();

                // The query point lies inside the town's bounds and a few tens of metres from the
                // house. The address is therefore street, number, town.
                Assert.Equal("Советская площадь, 12, Клин", geocoding.FindNearestAddress(56.3312, 36.7293));
                Assert.Equal("нас. п. Клин", geocoding.FindNearestSettlement(56.3312, 36.7293));
                // Out of the town's bounds: the nearest town, with its distance (13 km north of the centre).
                var nearest = geocoding.FindNearestSettlement(56.45, 36.72);
                // 56.45 is 0.12 degrees north of the centre at 56.33, about 0.12 × 111.2 ≈ 13.3
                // km. Only the leading "13" and the "км)" ending are checked.
                Assert.StartsWith("нас. п. Клин(13", nearest);
                Assert.EndsWith("км)", nearest);
                // The town's house is found again after that.
                Assert.Equal("Советская площадь, 12, Клин", geocoding.FindNearestAddress(56.3312, 36.7293));
                // Far from the database: nothing.
                Assert.Equal("0", geocoding.FindNearestAddress(59.94, 30.31));
                // For a point outside every configured database's bounds, both lookups return the
                // string "0".
                Assert.Equal("0", geocoding.FindNearestSettlement(59.94, 30.31));
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                File.Delete(dbFile);
                File.Delete(otherDbFile);
                File.Delete(configFile);
            }
        }

        private static void Insert(SQLiteConnection connection, string sql, params object[] values)
        {
            using (var command = new SQLiteCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }
    }
}
