/*
 * Saves two car groups, with sort orders and one column setting, to a temporary file and loads
 * them back. Checks that group order, column width, visibility and display index survive, and that
 * a group saved with no columns loads with none.
 */
using System.IO;
using System.Linq;
using Xunit;
using ZalbeNex.Core.CurrentData;

namespace Monitoring.Tests
{
    public class GroupsTests
    {
        [Fact]
        public void TheGroupsTabOrderAndColumnsAreSavedAndLoadedBack()
        {
            // GetTempFileName creates the file, so the finally deletes it whether or not the
            // asserts pass.
            var file = Path.GetTempFileName();
            try
            {
                var groups = new CarsGroupCollection();
                var east = groups.Add(new CarGroup("East") { SortOrder = 1 });
                east.ColumnSettings.Add(new TableColumnSettings("speed", "Скорость", 55, false, "NumberColumn", 3));
                groups.Add(new CarGroup("West") { SortOrder = 0 });
                CarsGroupCollection.Save(groups, file);

                var loaded = new CarsGroupCollection(file);
                Assert.Equal(new[] { "West", "East" }, loaded.OrderBy(g => g.SortOrder).Select(g => g.Name));
                var speed = loaded["East"].ColumnSettings.Single();
                Assert.Equal(new object[] { "speed", 55, false, 3 }, new object[] { speed.Name, speed.Width, speed.Visible, speed.DisplayIndex });
                Assert.Empty(loaded["West"].ColumnSettings);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
