/*
 * Tests the binary form of `TerminalDataQuery`. The first test writes two records with `ToStream`,
 * checks the byte length and progress, then reads them back with `FromStream` and compares fields.
 * The second test cuts the stream short and checks that reading fails while keeping the record
 * that was complete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using ZalbeNex.ReplicationProtocol.v20;

namespace ReplicationProtocol.Tests
{
    public class TerminalDataQueryTests
    {
        /// <summary>
        /// Builds a record whose UTC time falls at the given minute past 12:00 on 2010-05-01. Only
        /// the time and latitude vary between calls.
        /// </summary>
        private static ReplicationPack Pack(int minute, float lat)
        {
            return new ReplicationPack
            {
                datetime = new DateTime(2010, 5, 1, 12, minute, 0, DateTimeKind.Utc),
                lon = 37.5f, lat = lat, speed = 61.5f, course = 270,
                dig_io = 3, adc0 = 1000, adc1 = -5, stat0 = 1, stat1 = 2, ctrl = 7
            };
        }

        [Fact]
        public void TerminalDataRoundTripsThroughTheWireFormat()
        {
            // `LastDateTime` is `Local` on purpose, so the reader must restore the kind as well as
            // the value.
            var query = new TerminalDataQuery { TerminalId = 42, LastDateTime = new DateTime(2010, 5, 1, 13, 0, 0, DateTimeKind.Local) };
            query.DataList.Add(Pack(1, 55.1f));
            query.DataList.Add(Pack(2, 55.2f));

            var stream = new MemoryStream();
            var reports = new List<int>();
            // The test expects a returned progress of 1.0 and exactly one callback report, of 1,
            // for these two records, given 0 and 0.5.
            double progress = query.ToStream(stream, e => reports.Add(e.persent), 0, 0.5, null);

            // 4 + 8 + 4 header bytes, then 34 bytes a record
            Assert.Equal(16 + 2 * 34, stream.Length);
            Assert.Equal(1.0, progress);
            Assert.Equal(new[] { 1 }, reports);

            // The stream is rewound first, because after writing its position is at the end.
            stream.Position = 0;
            double readProgress = 0;
            bool result;
            // Success comes back through `result`, and progress is updated through the `ref`
            // argument.
            TerminalDataQuery read = TerminalDataQuery.FromStream(stream, null, ref readProgress, 0.5, out result);

            Assert.True(result);
            Assert.Equal(42, read.TerminalId);
            Assert.Equal(query.LastDateTime, read.LastDateTime);
            // Checked separately because `DateTime` equality compares ticks only and ignores
            // `Kind`.
            Assert.Equal(DateTimeKind.Local, read.LastDateTime.Kind);
            Assert.Equal(2, read.DataList.Count);
            Assert.Equal(55.2f, read.DataList[1].lat);
            Assert.Equal(query.DataList[1].datetime, read.DataList[1].datetime);
            // A negative value in `adc1` checks that the sign of the short fields survives.
            Assert.Equal((short)-5, read.DataList[0].adc1);
            Assert.Equal((short)7, read.DataList[0].ctrl);
        }

        [Fact]
        public void TruncatedStreamFailsAndKeepsTheRecordsReadBeforeTheFault()
        {
            var query = new TerminalDataQuery { TerminalId = 7, LastDateTime = DateTime.UtcNow };
            query.DataList.Add(Pack(1, 55.1f));
            query.DataList.Add(Pack(2, 55.2f));
            var stream = new MemoryStream();
            // Writes the same 16-byte header and two 34-byte records, 84 bytes in all, with no
            // progress callback.
            query.ToStream(stream, null, 0, 0, null);

            // Dropping 10 bytes leaves 74: the header, the first record in full (ending at byte
            // 50) and only 24 of the second record's 34 bytes.
            var cut = new MemoryStream(stream.ToArray(), 0, (int)stream.Length - 10);
            double progress = 0;
            bool result;
            TerminalDataQuery read = TerminalDataQuery.FromStream(cut, null, ref progress, 0, out result);

            Assert.False(result);
            // The complete first record is kept even though the read as a whole fails.
            Assert.Single(read.DataList);
        }
    }
}
