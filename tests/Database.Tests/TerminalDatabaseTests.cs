/*
 * Exercises TerminalDatabase track storage. Points written with SaveData are read back by period,
 * as first and last points, and under a point cap. The last date is stored in the device table and
 * seen by a new instance opened on the same file. Pack builds points timed in whole minutes after
 * a fixed start, so each expected value follows from the minute alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.Common.Data;
using ZalbeNex.Database;
using Xunit;

namespace Database.Tests
{
    public class TerminalDatabaseTests
    {
        private static readonly DateTime Start = new DateTime(2024, 5, 10, 8, 0, 0, DateTimeKind.Local);

        private static DatabasePack Pack(int minute, double lat, double lon)
        {
            // The sensor fields are the same for every point. Only the time, the position and Data
            // ("m" plus the minute) vary, so Data shows which point came back.
            return new DatabasePack { DateTime = Start.AddMinutes(minute), Lat = lat, Lon = lon, Speed = 40.25, Course = 90, DIO = 40000, ADC0 = 1023, STAT1 = 0xC8, Data = "m" + minute };
        }

        [Fact]
        public void TrackPointsAreStoredAndAPeriodIsReadBack()
        {
            using (var db = new TestDatabase())
            {
                var terminal = new DatabaseManagerControl().CreateTerminalDatabase(db.Path);
                // The third point lies south-west; the second is stored twice.
                terminal.SaveData(new List<DatabasePack> { Pack(0, 55.5, 37.5), Pack(1, 55.75, 37.25), Pack(1, 55.75, 37.25), Pack(2, -33.5, -70.5), Pack(3, 56, 38) });

                // Both bounds are inclusive: minutes 1 and 2 come back. The second copy stored at
                // minute 1 does not appear, so the period holds two points.
                var period = terminal.LoadData(Start.AddMinutes(1), Start.AddMinutes(2));
                Assert.Equal(new[] { Pack(1, 55.75, 37.25), Pack(2, -33.5, -70.5) }.Select(p => p.DateTime), period.Select(p => p.DateTime));
                Assert.Equal(new[] { 55.75, -33.5 }, period.Select(p => p.Lat));
                Assert.Equal(new[] { 37.25, -70.5 }, period.Select(p => p.Lon));
                // Typed boxes check that each field comes back at its stored width: Course as
                // short, and DIO, ADC0 and STAT1 as ushort. 40000 only fits as unsigned 16-bit.
                Assert.Equal(new object[] { 40.25, (short)90, (ushort)40000, (ushort)1023, (ushort)0xC8, "m1" },
                             new object[] { period[0].Speed, period[0].Course, period[0].DIO, period[0].ADC0, period[0].STAT1, period[0].Data });

                Assert.Equal(Start, terminal.LoadFirstPoint().DateTime);
                Assert.Equal(Start.AddMinutes(3), terminal.LoadLastPoint().DateTime);
                // With an end of minute 2.5, the last point before it is minute 2, not minute 3.
                Assert.Equal(Start.AddMinutes(2), terminal.LoadLastPoint(Start, Start.AddMinutes(2.5)).DateTime);

                // Four distinct points (minutes 0 to 3) fall in range, so a cap of 2 returns two
                // points with IsAllPointsLoaded false.
                var capped = terminal.LoadData(Start, Start.AddMinutes(3), 2);
                Assert.False(capped.IsAllPointsLoaded);
                Assert.Equal(2, capped.Points.Count);

                terminal.SetLastDateTime(Start.AddMinutes(3));
                // Reading through a separate instance shows that SetLastDateTime wrote the value
                // to the file, not only to memory.
                var reopened = new TerminalDatabase(db.Path);
                reopened.LoadDeviceTable();
                Assert.Equal(Start.AddMinutes(3), reopened.DeviceTable.Rows[0][0]);
            }
        }
    }
}
