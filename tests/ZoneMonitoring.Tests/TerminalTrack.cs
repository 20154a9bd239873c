using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using Scout.Common.Data;
using Scout.Common.Protocols.Enums;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database;
using ServerType = ZalbeNex.Database.ServerType;

namespace ZoneMonitoring.Tests
{
    /// <summary>
    /// A vehicle whose terminal's database, on this machine's Firebird server in a folder of its own that the server
    /// may write, holds the given points, as replication leaves it; the database and the folder go at the end.
    /// </summary>
    internal sealed class TerminalTrack : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.ZoneMonitoring.Tests", Guid.NewGuid().ToString("N"));

        public TerminalTrack(Vehicle vehicle, List<DatabasePack> points)
        {
            Directory.CreateDirectory(_folder);
            Process.Start("chmod", "777 \"" + _folder + "\"").WaitForExit();
            vehicle.Terminal.Database = new DatabaseManagerControl().CreateTerminalDatabase(Path.Combine(_folder, vehicle.Terminal.Id + ".fdb"));
            vehicle.Terminal.Database.SaveData(points);
        }

        /// <summary>
        /// A vehicle with its terminal (ScoutMT510), by its id and number.
        /// </summary>
        public static Vehicle NewVehicle(int id, string gosNumber)
        {
            var vehicle = new Vehicle { Id = id, GosNumber = gosNumber, Params = new VehicleParams() };
            vehicle.Terminal = new Terminal { Id = 1000 + id, SerialNo = (1000 + id).ToString(), ProtocolCode = ProtocolCode.ScoutMT510, Vehicle = vehicle };
            return vehicle;
        }

        /// <summary>
        /// A fix at the time and place.
        /// </summary>
        public static DatabasePack Point(DateTime time, double lat, double lon)
        {
            return new DatabasePack { DateTime = time, Lat = lat, Lon = lon, STAT1 = 0xC8, Data = string.Empty };
        }

        public void Dispose()
        {
            FbConnection.ClearAllPools();
            foreach (var file in Directory.GetFiles(_folder, "*.fdb"))
            {
                FbConnection.DropDatabase(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", file).ToString());
            }
            Directory.Delete(_folder, true);
        }
    }
}
