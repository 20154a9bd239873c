/*
 * Adding a DateFormat replaces any entry with the same grouping interval, and GetFormat looks up
 * an interval's format string, falling back to the standard "G" format.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace AlvaTro.Windows.Stock.Data
{
    public class DateFormatCollection : ObservableCollection<DateFormat>
    {
        /// <summary>
        /// A duplicate interval removes the old entry and re-adds the item through Add, which
        /// re-enters InsertItem with no match, so the requested index is ignored.
        /// </summary>
        protected override void InsertItem(int index, DateFormat item)
        {
            var map = this.FirstOrDefault(f => f.GroupingInterval == item.GroupingInterval);
            if (map == null)
            {
                base.InsertItem(index, item);
            }
            else
            {
                this.Remove(map);
                this.Add(item);
            }
        }

        public string GetFormat(DataGroupingInterval interval)
        {
            var dm = this.FirstOrDefault(f => f.GroupingInterval == interval);
            if (dm != null && !string.IsNullOrEmpty(dm.Format))
            {
                return dm.Format;
            }
            else
            {
                return "G";
            }
        }
    }
}
