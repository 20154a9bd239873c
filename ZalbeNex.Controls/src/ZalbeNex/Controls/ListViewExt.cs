using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace ZalbeNex.Controls
{
    /// <summary>
    /// The program's list view: double-buffered, so that the rows that change all the time do not
    /// flicker; it sorts its rows by the column clicked: by the column's texts with ListViewItemSorter
    /// (a ListViewColumnSorter), by their numbers with NumericItemSorter (a ListViewColumnSorterInt) where all
    /// of them are numbers; the same column again reverses the order.
    /// </summary>
    public class ListViewExt : ListView
    {
        public ListViewExt()
        {
            DoubleBuffered = true;
        }

        public IComparer NumericItemSorter { get; set; }

        /// <summary>
        /// Sorts the rows by the column, ascending, or the other way round when they are sorted by it already.
        /// </summary>
        public void Sort(int column)
        {
            bool numbers = true;
            foreach (ListViewItem item in Items)
            {
                double value;
                numbers &= column < item.SubItems.Count && double.TryParse(item.SubItems[column].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
            }
            ListViewColumnSorter sorter = (numbers ? NumericItemSorter : ListViewItemSorter) as ListViewColumnSorter;
            if (sorter == null)
            {
                return;
            }
            sorter.Order = sorter.SortColumn == column && sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            sorter.SortColumn = column;
            ListViewItemSorter = sorter;
            Sort();
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            Sort(e.Column);
        }
    }
}
