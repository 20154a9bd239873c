using System;
using System.IO;
using System.Linq;
using Scout.Common.Converting.Bytes;
using Scout.Common.Data;
using Scout.Common.Libraries.Converting;
using Scout.Common.Libraries.Converting.HexStrings;
using Scout.Common.ProfileRepairer;
using Xunit;

namespace ScoutCommon.Tests
{
    public class DataAndConvertersTests
    {
        [Fact]
        public void DatabasePackRoundTripsThroughStream()
        {
            var pack = new DatabasePack
            {
                DateTime = new DateTime(2012, 5, 6, 7, 8, 9), Lat = 55.75, Lon = 37.5, Speed = 60.5,
                Course = 270, DIO = 0x0102, ADC0 = 1000, ADC1 = 2000, STAT0 = 3, STAT1 = 4, Data = "0A0B"
            };
            var stream = new MemoryStream();
            pack.ToStream(new BinaryWriter(stream));
            pack.ToStreamExt(new BinaryWriter(stream));
            stream.Position = 0;
            var reader = new BinaryReader(stream);

            var plain = DatabasePack.FromBinaryReader(reader);
            var ext = DatabasePack.FromBinaryReaderExt(reader);

            foreach (var read in new[] { plain, ext })
            {
                Assert.Equal(pack.DateTime, read.DateTime);
                Assert.Equal(pack.Lat, read.Lat, 4);
                Assert.Equal(pack.Lon, read.Lon, 4);
                Assert.Equal(pack.Speed, read.Speed, 4);
                Assert.Equal(new[] { 270, 0x0102, 1000, 2000, 3, 4 },
                    new int[] { read.Course, read.DIO, read.ADC0, read.ADC1, read.STAT0, read.STAT1 });
            }
            Assert.Equal("0A0B", ext.Data);
            Assert.Equal(stream.Length, stream.Position);
        }

        [Fact]
        public void HexBitAndByteConvertersAndGZip()
        {
            var bytes = new byte[] { 0x00, 0x7F, 0xA5, 0xFF };
            Assert.Equal("007FA5FF", bytes.ToHexString());
            Assert.Equal(bytes, "007FA5FF".FromHexString());
            Assert.True(((byte)0xA5).IsBitSet(0));
            Assert.False(((byte)0xA5).IsBitSet(1));
            Assert.True(((byte)0xA5).IsBitSet(7));

            var xml = "<Profile>" + new string('x', 500) + "</Profile>";
            var compressed = GZip.Compress(xml);
            Assert.True(compressed.Length < xml.Length);
            Assert.Equal(xml, GZip.Decompress(compressed));
        }

        [Fact]
        public void RepairerKeepsSixteenAnalogInputs()
        {
            var channels = string.Concat(Enumerable.Range(0, 20).Select(i => "<AinChannelInfo N=\"" + i + "\" />"));
            var xml = "<DeviceProfile><Sensors><SensorBase><Options><AinCollection>" + channels +
                      "</AinCollection></Options></SensorBase></Sensors></DeviceProfile>";

            var repaired = ProfileRepairerFactory.CreateRepairer(xml).Repair();

            var kept = System.Xml.Linq.XDocument.Parse(repaired).Descendants("AinChannelInfo").ToList();
            Assert.Equal(16, kept.Count);
            Assert.Equal("15", kept.Last().Attribute("N").Value);
        }
    }
}
