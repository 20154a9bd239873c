using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Scout.Common.Libraries.Helpers
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Runs the action on each item, in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> collection, Action<T> action)
        {
            foreach (var item in collection)
            {
                action(item);
            }
        }

        /// <summary>
        /// Runs the action on the object unless it is null.
        /// </summary>
        public static void Do<T>(this T obj, Action<T> action) where T : class
        {
            if (obj != null) action(obj);
        }

        /// <summary>
        /// Sorts a non-generic list in place by the comparison of its items as T.
        /// </summary>
        public static void Sort<T>(this IList list, Comparison<T> comparison)
        {
            var sorted = list.Cast<T>().ToList();
            sorted.Sort(comparison);
            for (var i = 0; i < sorted.Count; i++)
            {
                list[i] = sorted[i];
            }
        }

        /// <summary>
        /// Sorts the collection in place by the key, moving items so that bound views follow.
        /// </summary>
        public static void Sort<T, TKey>(this ObservableCollection<T> collection, Func<T, TKey> keySelector)
        {
            var sorted = collection.OrderBy(keySelector).ToList();
            for (var i = 0; i < sorted.Count; i++)
            {
                collection.Move(collection.IndexOf(sorted[i]), i);
            }
        }

        /// <summary>
        /// Sorts the collection in place by its items' own order, moving items so that bound views follow.
        /// </summary>
        public static void SortEx<T>(this ObservableCollection<T> collection) where T : IComparable<T>
        {
            collection.Sort(item => item);
        }
    }

    /// <summary>
    /// Two values of different types returned together.
    /// </summary>
    public class Cortege<T1, T2>
    {
        public Cortege(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First { get; private set; }
        public T2 Second { get; private set; }
    }
}
