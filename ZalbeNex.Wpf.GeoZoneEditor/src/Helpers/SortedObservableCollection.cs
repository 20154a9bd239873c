/*
 * Keeps an observable collection in ascending order. Each insert ignores the requested index and
 * places the item before the first element that compares equal to it or greater.
 */
namespace ZalbeNex.Wpf.GeoZoneEditor.Helpers
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;

  /// <summary>
  /// Класс для сортировки по содержимому
  /// </summary>
  public class SortedObservableCollection<T> : ObservableCollection<T> where T : IComparable<T>
  {
    public SortedObservableCollection() : base() { }

    public SortedObservableCollection(IEnumerable<T> collection) : base(collection) { }

    protected override void InsertItem(int index, T item)
    {
      for (int i = 0; i < this.Count; i++)
      {
        switch (Math.Sign(this[i].CompareTo(item)))
        {
          case -1:
            continue;
          // An equal item also stops the scan, so the new item goes before existing equals. For
          // example, inserting 3 into [1,3,5] lands at index 1.
          case 0:
          case 1:
            base.InsertItem(i, item);
            return;
        }
      }

      // Reached when the list is empty or every item is smaller. For example, inserting 7 into
      // [1,3] lands at index 2.
      base.InsertItem(this.Count, item);
    }
  }
}
