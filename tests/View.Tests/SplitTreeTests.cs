/*
 * Reads a small Polish-format map of POIs and gives each POI a box in metres within a RegionPlan
 * built over all their borders. It then loads them into a DataBrowser, splits it, and checks that
 * a query box returns exactly the POIs it covers.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Data;
using MapData.ObjectData;
using View.DataManagement;
using Xunit;

namespace View.Tests
{
    public class SplitTreeTests
    {
        [Fact]
        public void TheSplitTreeGivesTheObjectsInsideABoxAndNotThoseOutside()
        {
            // Twenty POIs on a grid 0.01° apart, each labelled by its row and column.
            var map = new StringBuilder("[IMG ID]\r\nLevels=2\r\n[END-IMG ID]\r\n");
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 5; col++)
                    map.AppendFormat(CultureInfo.InvariantCulture, "[POI]\r\nType=0x2f01\r\nLabel={0}{1}\r\nData0=({2:0.00},{3:0.00})\r\n[END]\r\n", row, col, 55.70 + 0.01 * row, 37.50 + 0.01 * col);
            var objects = MapReaderTests.ReadPolish(map.ToString()).Item2;

            // The map's region and each POI's box in metres, as the data preparator makes them.
            var borders = new Borders();
            foreach (var poi in objects.POIs.Values)
                borders.Include(poi.Borders);
            var region = new RegionPlan(borders);
            var browser = new DataBrowser<DataPOI>();
            foreach (var poi in objects.POIs.Values)
            {
                // Each POI holds one entry with one data object; Single throws if a POI ever reads
                // into more.
                var data = poi.Single().Value.Single();
                data.BoundingBox = Box(region, data.Borders.LatMin, data.Borders.LonMin, data.Borders.LatMax, data.Borders.LonMax);
                browser.AddData(data);
            }
            browser.Split();

            ReadOnlyCollection<DataPOI> visible;
            // The box spans 55.705–55.725° N and 37.505–37.525° E. Of the rows at 55.70 +
            // 0.01·row, only rows 1 and 2 fall inside it, and of the columns only 1 and 2, which
            // gives labels 11, 12, 21 and 22.
            browser.GetVisibleObjects(out visible, Box(region, (Lat)55.705, (Lon)37.505, (Lat)55.725, (Lon)37.525));

            // Each returned object is mapped back to the POI that owns it to read its label;
            // sorting removes any dependence on the browser's order.
            var labels = visible.Select(d => objects.POIs.Values.Single(p => p.Single().Value.Contains(d)).Label).OrderBy(l => l);
            Assert.Equal(new[] { "11", "12", "21", "22" }, labels);
        }

        private static BoundingBox Box(IRegionPlanReadonly region, Lat south, Lon west, Lat north, Lon east)
        {
            return new BoundingBox(new Vector(region.LonToM(west), region.LatToM(south)), new Vector(region.LonToM(east), region.LatToM(north)));
        }
    }
}
