/*
 * Checks that CheckColumnListControl lists columns from AddColumns and AddColumn in the order they
 * were added, under their text, with the first item selected.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using XPTable.Models;

namespace XPTableModels.Tests
{
    public class CheckColumnListControlTests
    {
        [Fact]
        public void ListsColumnsCheckedWhenVisible()
        {
            var hidden = new NumberColumn { Text = "Speed", Visible = false };
            using (var control = new CheckColumnListControl())
            {
                control.AddColumns(new List<ColumnListItem> { new ColumnListItem(new TextColumn("Object", 110)), new ColumnListItem(hidden) });
                control.AddColumn(new ColumnListItem(new TextColumn("Place", 210)));

                var list = control.MainList;
                Assert.Equal(new[] { "Object", "Speed", "Place" }, list.Items.Cast<object>().Select(i => i.ToString()));
                // Indices 0 and 2 are Object and Place; Speed at index 1 stays unchecked because
                // its column is hidden.
                Assert.Equal(new[] { 0, 2 }, list.CheckedIndices.Cast<int>());
                Assert.Equal(0, list.SelectedIndex);
            }
        }
    }
}
