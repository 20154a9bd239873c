/*
 * Checks that PolishMapsConfig keeps its maps, their order and paths, and the selected map across
 * a save and a second load from the same file, and that the loaded config remembers that file's
 * path.
 */
using System;
using System.IO;
using Xunit;
using ZalbeNex.GIS.Maps;
using ZalbeNex.GIS.PolishFormat;

namespace View.Tests
{
    public class PolishMapsConfigTests
    {
        [Fact]
        public void TheListedMapsAndTheSelectedOneAreSavedAndLoadedAgain()
        {
            // Each run gets a new name under the temp folder, so Load starts with no file there;
            // the finally block removes the file even when an assertion fails.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                // No file yet: an empty config bound to the path.
                var config = PolishMapsConfig.Load(file);
                Assert.Empty(config.Maps);
                config.Maps.Add(new MapInfo { Name = "Town", Path = @"Maps\town.mp" });
                config.Maps.Add(new MapInfo { Name = "Region", Path = @"Maps\region.mp" });
                config.SelectedMap = "Region";
                config.Save();

                var loaded = PolishMapsConfig.Load(file);

                Assert.Equal(new[] { "Town", "Region" }, loaded.Maps.ConvertAll(m => m.Name));
                Assert.Equal(@"Maps\region.mp", loaded.Maps[1].Path);
                Assert.Equal("Region", loaded.SelectedMap);
                Assert.Equal(file, loaded.FileName);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
