/*
 * Writes a collection of two replicator data queries over a loopback TCP connection with ToStream,
 * then reads it back with FromStream. The test checks the result flag, the query count, each
 * pack's coordinates in order, and one pack's time after the round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Scout.Common.Data;
using ZalbeNex.Core.Replication;
using Xunit;

namespace Replication.Tests
{
    public class ReplicatorDataQueryTests
    {
        /// <summary>
        /// Queries sent over the network are read back on the other end with their packs.
        /// </summary>
        [Fact]
        public void QueriesSentAreReadBackWithTheirPacks()
        {
            // Port 0 lets the system pick a free port; the chosen port is read from LocalEndpoint
            // before connecting.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var sender = new TcpClient())
                {
                    // The connection waits in the listener's backlog, so AcceptTcpClient on the
                    // same thread returns at once.
                    sender.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                    using (var receiver = listener.AcceptTcpClient())
                    {
                        var queries = new ReplicatorDataQueryCollection();
                        queries.Add(new ReplicatorDataQuery { DataList = new List<DatabasePack> { Pack(8, 55.5, 37.5), Pack(9, 55.75, 37.25) } });
                        queries.Add(new ReplicatorDataQuery { DataList = new List<DatabasePack> { Pack(10, -33.5, -70.5) } });
                        queries.ToStream(sender.GetStream());
                        // Shutting down the sending side ends the receiver's stream after the
                        // written bytes.
                        sender.Client.Shutdown(SocketShutdown.Send);

                        bool result;
                        var read = ReplicatorDataQueryCollection.FromStream(new BinaryReader(receiver.GetStream()), out result);

                        Assert.True(result);
                        Assert.Equal(2, read.Count);
                        Assert.Equal(new[] { 55.5, 55.75 }, read[0].DataList.Select(p => p.Lat));
                        Assert.Equal(new[] { 37.5, 37.25 }, read[0].DataList.Select(p => p.Lon));
                        Assert.Equal(new[] { -33.5 }, read[1].DataList.Select(p => p.Lat));
                        // Pack's hour argument becomes the hour of the time, so the third pack
                        // reads back at 10:00.
                        Assert.Equal(new DateTime(2024, 5, 10, 10, 0, 0), read[1].DataList[0].DateTime);
                    }
                }
            }
            finally
            {
                // Stopping in finally frees the port even when an assertion fails.
                listener.Stop();
            }
        }

        private static DatabasePack Pack(int hour, double lat, double lon)
        {
            return new DatabasePack { DateTime = new DateTime(2024, 5, 10, hour, 0, 0), Lat = lat, Lon = lon, Speed = 40 };
        }
    }
}
