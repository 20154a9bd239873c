/*
 * Round-trips MapSettings through XmlSerializer. It checks that the Maps list keeps a plain
 * MapInfo entry and a MapAtlas with its own nested map, in their order. It also checks that
 * filtering by MapType still finds both after reading. The atlas reads back with MapType Ingit, so
 * the filter returns the Moscow map and the atlas, and drops the GoogleMaps entry.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Maps;

namespace GIS.Tests
{
    public class MapInfoBaseCollectionTests
    {
        [Fact]
        public void SavedSettingsKeepMapsAndAtlasesForTheLookupByMapType()
        {
            var settings = new MapSettings { CurrentMapName = "Atlas" };
            settings.Maps.Add(new MapInfo("Moscow", MapType.Ingit, @"maps\moscow.chart"));
            settings.Maps.Add(new MapInfo("Tiles", MapType.GoogleMaps, null));
            var atlas = new MapAtlas { Name = "Atlas" };
            atlas.Maps.Add(new MapInfo("Tver", MapType.Ingit, @"maps\tver.gwt"));
            settings.Maps.Add(atlas);

            var serializer = new XmlSerializer(typeof(MapSettings));
            var text = new StringWriter();
            serializer.Serialize(text, settings);
            var read = (MapSettings)serializer.Deserialize(new StringReader(text.ToString()));

            var ingit = read.Maps.Where(o => o.MapType == MapType.Ingit).ToList();
            Assert.Equal(new[] { "Moscow", "Atlas" }, ingit.Select(m => m.Name));
            // Path is read through a MapInfo cast, since the entries of Maps come back under a
            // more general type.
            Assert.Equal(@"maps\moscow.chart", ((MapInfo)ingit[0]).Path);
            var readAtlas = Assert.IsType<MapAtlas>(ingit[1]);
            Assert.Equal(@"maps\tver.gwt", ((MapInfo)readAtlas.Maps.Single()).Path);
        }
    }
}
