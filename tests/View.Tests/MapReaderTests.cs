/*
 * Reads maps in the Polish text format through PolishMapReader and checks the header, the objects,
 * the ids given to objects without one, and parse errors. A map read this way is also written with
 * MapskMapWriter, read back with MapskMapReader, and both maps are compared by a text description.
 * Each reader starts with ReadAcync and reports through its Completed or Failed event. The Polish
 * reader's result arrives through the current thread's dispatcher, so the helpers pump it; the
 * Mapsk reader finishes on a background worker that the test waits for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using MapData;
using MapData.ObjectData;
using MapIO;
using MapIO.MapskFormat;
using MapIO.PolishFormat;
using MyLib.IO;
using Xunit;

namespace View.Tests
{
    public class MapReaderTests
    {
        /// <summary>
        /// A header of two levels, a POI at level 0 shown up to level 1, a road drawn at both levels
        /// and a park polygon.
        /// </summary>
        internal const string SmallMap =
            "[IMG ID]\r\nID=1\r\nName=Test map\r\nLevels=2\r\nLevel0=24\r\nLevel1=22\r\n[END-IMG ID]\r\n\r\n" +
            "; objects\r\n" +
            "[POI]\r\nType=0x2f01\r\nLabel=Fuel station\r\nEndLevel=1\r\nData0=(55.75,37.62)\r\n[END]\r\n\r\n" +
            "[POLYLINE]\r\nType=0x01\r\nLabel=Main road\r\nRoadID=7\r\nData0=(55.70,37.50),(55.75,37.60),(55.80,37.70)\r\nData1=(55.70,37.50),(55.80,37.70)\r\n[END]\r\n\r\n" +
            "[POLYGON]\r\nType=0x4e\r\nLabel=Park\r\nData0=(55.71,37.55),(55.72,37.56),(55.71,37.57)\r\n[END]\r\n";

        [Fact]
        public void APolishMapGivesItsHeaderAndObjectsWithTheirCoordinatesTypesAndLabels()
        {
            var result = ReadPolish(SmallMap);
            var header = result.Item1;
            var objects = result.Item2;

            Assert.Equal("Test map", header.Name);
            Assert.Equal(2, header.LevelCount);
            // Level1=22 in the header becomes the StartRangeBit of the second level setting.
            Assert.Equal(22, header.LevelSettings[1].StartRangeBit);

            var poi = objects.POIs.Values.Single();
            Assert.Equal(0x2f01, poi.Type);
            Assert.Equal("Fuel station", poi.Label);
            Assert.Equal(1, poi.EndLevel);
            Assert.Equal(55.75, poi.Lat);
            Assert.Equal(37.62, poi.Lon);

            var road = objects.POLYLINEs.Values.Single();
            Assert.Equal(1, road.Type);
            Assert.Equal("Main road", road.Label);
            Assert.Equal(7, road.RoadID);
            // The road enumerates as level to data list. Each level here holds one data: Data0 has
            // three nodes and Data1 has two.
            var levels = road.ToDictionary(kv => kv.Key, kv => kv.Value.Single().Nodes);
            Assert.Equal(new[] { 0, 1 }, levels.Keys.OrderBy(k => k));
            // Node coordinates are cast to double for the comparison.
            Assert.Equal(new[] { 55.70, 55.75, 55.80 }, levels[0].Select(n => (double)n.Lat));
            Assert.Equal(new[] { 37.50, 37.70 }, levels[1].Select(n => (double)n.Lon));

            var park = objects.POLYGONs.Values.Single();
            Assert.Equal(0x4e, park.Type);
            Assert.Equal("Park", park.Label);
            Assert.Equal(3, park.Single().Value.Single().Nodes.Count);
            // Borders come from the nodes: the largest of lats 55.71, 55.72, 55.71 is 55.72, and
            // the smallest of lons 37.55, 37.56, 37.57 is 37.55.
            Assert.Equal(55.72, (double)park.Borders.LatMax);
            Assert.Equal(37.55, (double)park.Borders.LonMin);
        }

        [Fact]
        public void ObjectsWithoutAnIdGetFreeIdsThatAvoidTheIdsGivenLaterInTheFile()
        {
            var objects = ReadPolish(
                "[IMG ID]\r\nLevels=2\r\n[END-IMG ID]\r\n" +
                "[POI]\r\nType=0x2f01\r\nData0=(55.75,37.62)\r\n[END]\r\n" +
                "[POI]\r\nType=0x2f01\r\nObject_Id=1000001\r\nData0=(55.76,37.62)\r\n[END]\r\n").Item2;

            // The first POI has no Object_Id, and the second gives 1000001 further down, so the
            // first gets 1000002 and the two ids don't collide.
            Assert.Equal(new[] { 1000001, 1000002 }, objects.POIs.Keys.OrderBy(k => k));
            Assert.Equal(55.75, objects.POIs[1000002].Lat);
        }

        [Fact]
        public void AMalformedSectionFailsTheReadWithItsLineAndNumber()
        {
            var map = "[IMG ID]\r\nLevels=2\r\n[END-IMG ID]\r\n[POI]\r\nType=0x2f01\r\nCityIdx=abc\r\nData0=(55.75,37.62)\r\n[END]\r\n";
            var reader = new PolishMapReader(new MyLib.IO.TextReader(new MemoryStream(Encoding.ASCII.GetBytes(map))));
            Exception failure = null;
            bool completed = false;
            reader.Completed += (r, h, o) => completed = true;
            reader.Failed += (r, e) => failure = e;

            reader.ReadAcync();
            // Failed, like Completed, is delivered only when the dispatcher is pumped.
            PumpDispatcher();

            Assert.False(completed);
            var error = Assert.IsType<MapParserException>(failure);
            Assert.Equal(6, error.LineNumber);
            Assert.Equal("CityIdx=abc", error.LineContent);
            Assert.Contains("at line 6", error.Message);

            // Without a Failed handler the same error is thrown to the caller.
            var unwatched = new PolishMapReader(new MyLib.IO.TextReader(new MemoryStream(Encoding.ASCII.GetBytes(map))));
            // With no Failed handler, ReadAcync throws by itself, without any pumping.
            Assert.Equal(6, Assert.Throws<MapParserException>(() => unwatched.ReadAcync()).LineNumber);
        }

        [Fact]
        public void TheMapskWriterAndReaderRoundTripAPolishMap()
        {
            var source = ReadPolish(SmallMap);
            var file = new MemoryStream();
            new MapskMapWriter().ConvertToMapskFormat(new TypeWriter(new Writer(file)), source.Item1, source.Item2);

            var read = ReadMapsk(file.ToArray());

            // A null Item3 means Completed fired, not Failed.
            Assert.Null(read.Item3);
            Assert.Equal("Test map", read.Item1.Name);
            Assert.Equal(new[] { 24, 22 }, read.Item1.LevelSettings.Select(l => l.StartRangeBit));
            Assert.Equal(Describe(source.Item2), Describe(read.Item2));

            // A file cut short fails the read rather than giving part of the map.
            var cut = file.ToArray().Take(file.ToArray().Length - 5).ToArray();
            var failed = ReadMapsk(cut);
            // A failed read gives no header and no objects, only the error.
            Assert.Null(failed.Item2);
            Assert.StartsWith("Map format error", failed.Item3.Message);
        }

        /// <summary>
        /// Every object as its kind, id, type, label, levels and nodes, in id order.
        /// </summary>
        private static string Describe(MapObjects objects)
        {
            // Formats one object's level sets in level order. For example, the road's levels give
            // "0=55.7,37.5 55.75,37.6 55.8,37.7|1=55.7,37.5 55.8,37.7", placed after its EndLevel
            // and a colon.
            Func<int, IEnumerable<KeyValuePair<int, List<AData>>>, string> data = (endLevel, sets) => endLevel + ":" + string.Join("|", sets.OrderBy(s => s.Key).Select(s =>
                s.Key + "=" + string.Join(";", s.Value.Select(d => string.Join(" ", d.Nodes.Select(n => (double)n.Lat + "," + (double)n.Lon))))));
            // The kinds come in POI, LINE, AREA order, each sorted by Object_Id, one object per
            // line. Each object's sets are cast to AData so the same formatter serves all three
            // kinds.
            return string.Join("\n",
                objects.POIs.Values.OrderBy(o => o.Object_Id).Select(o => "POI " + o.Object_Id + " " + o.Type + " " + o.Label + " " + data(o.EndLevel, o.Select(s => new KeyValuePair<int, List<AData>>(s.Key, s.Value.Cast<AData>().ToList())))).Concat(
                objects.POLYLINEs.Values.OrderBy(o => o.Object_Id).Select(o => "LINE " + o.Object_Id + " " + o.Type + " " + o.Label + " " + o.RoadID + " " + data(o.EndLevel, o.Select(s => new KeyValuePair<int, List<AData>>(s.Key, s.Value.Cast<AData>().ToList()))))).Concat(
                objects.POLYGONs.Values.OrderBy(o => o.Object_Id).Select(o => "AREA " + o.Object_Id + " " + o.Type + " " + o.Label + " " + data(o.EndLevel, o.Select(s => new KeyValuePair<int, List<AData>>(s.Key, s.Value.Cast<AData>().ToList()))))));
        }

        /// <summary>
        /// Reads a Polish map from text the way the map loader does; its result comes through the
        /// current thread's dispatcher.
        /// </summary>
        internal static Tuple<MapHeader, MapObjects> ReadPolish(string map)
        {
            var reader = new PolishMapReader(new MyLib.IO.TextReader(new MemoryStream(Encoding.ASCII.GetBytes(map))));
            Tuple<MapHeader, MapObjects> result = null;
            reader.Completed += (r, header, objects) => result = Tuple.Create(header, objects);
            // A parse failure is rethrown from the handler instead of being lost.
            reader.Failed += (r, e) => { throw e; };

            reader.ReadAcync();
            // Completed runs only while the dispatcher is pumped.
            PumpDispatcher();

            // A null result means Completed never fired.
            Assert.NotNull(result);
            return result;
        }

        /// <summary>
        /// Reads a Mapsk file on the reader's background worker and waits for its result.
        /// </summary>
        private static Tuple<MapHeader, MapObjects, Exception> ReadMapsk(byte[] file)
        {
            // The context is cleared so the reader's completion is not posted back to this thread,
            // which is blocked in Wait below. With a dispatcher context left over from an earlier
            // read, the event would never run.
            SynchronizationContext.SetSynchronizationContext(null);
            var reader = new MapskMapReader(new TypeReader(new Reader(new MemoryStream(file))));
            Tuple<MapHeader, MapObjects, Exception> result = null;
            var done = new ManualResetEventSlim();
            reader.Completed += (r, header, objects) => { result = Tuple.Create(header, objects, (Exception)null); done.Set(); };
            reader.Failed += (r, e) => { result = Tuple.Create((MapHeader)null, (MapObjects)null, e); done.Set(); };

            reader.ReadAcync();

            // The timeout turns a hung read into a failed test.
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            return result;
        }

        private static void PumpDispatcher()
        {
            // Queues, at Background priority, an action that ends the frame. PushFrame then runs
            // the dispatcher until that action, so work already queued at higher priority, such as
            // a reader's events, runs first.
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
        }
    }
}
