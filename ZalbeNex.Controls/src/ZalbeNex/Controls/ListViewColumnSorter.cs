using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace ZalbeNex.Controls
{
    /// <summary>
    /// Compares two rows of a list view by the texts of a column (SortColumn, the first by default), in the
    /// order Order says (none leaves them equal).
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        public ListViewColumnSorter()
        {
            Order = SortOrder.Ascending;
        }

        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
            {
                return 0;
            }
            int result = Compare(Text((ListViewItem)x), Text((ListViewItem)y));
            return Order == SortOrder.Ascending ? result : -result;
        }

        protected virtual int Compare(string x, string y)
        {
            return string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
        }

        private string Text(ListViewItem item)
        {
            return SortColumn < item.SubItems.Count ? item.SubItems[SortColumn].Text : string.Empty;
        }
    }

    /// <summary>
    /// Compares the rows by the numbers of the column; a text that is no number comes first.
    /// </summary>
    public class ListViewColumnSorterInt : ListViewColumnSorter
    {
        protected override int Compare(string x, string y)
        {
            return Number(x).CompareTo(Number(y));
        }

        private static double Number(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : double.MinValue;
        }
    }
}
