/*
 * LINQ-style helpers: Max returns the element that wins a caller-supplied greater-than test, and
 * CollectionToSting joins items with ", ".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Scout.Common.Utils
{
    public static class EnumerableExtensions
    {
        public static T Max<T>(this IEnumerable<T> collection, Func<T, T, bool> isFirstGreater)
        {
            // An empty collection makes First throw InvalidOperationException; the first element
            // is also compared with itself, and since the current winner survives only when
            // isFirstGreater returns true, a strict test lets a later equal item replace it.
            var seed = collection.First();
            var result = collection.Aggregate(seed,
                (innerSeed, item) =>
                    {
                        return isFirstGreater(innerSeed, item) ? innerSeed : item;
                    }
                );

            return result;
        }

        public static T Max<T>(this IEnumerable<T> collection, T seed, Func<T, T, bool> isFirstGreater)
        {
            // Here the seed takes part in the comparison and is returned unchanged for an empty
            // collection.
            var result = collection.Aggregate(seed,
                (innerSeed, item) =>
                {
                    return isFirstGreater(innerSeed, item) ? innerSeed : item;
                }
                );

            return result;
        }

        public static string CollectionToSting<T>(this IEnumerable<T> collection, Func<T, string> itemToString)
        {
            var result = new StringBuilder();
            foreach (var item in collection)
            {
                result.AppendFormat("{0}, ", itemToString(item));
            }

            // Every item adds at least the two-character separator, so a shorter buffer means an
            // empty collection and an empty result; otherwise the trailing ", " is removed.
            if (result.Length < 2) return result.ToString();
            return result.Remove(result.Length - 2, 2).ToString();
        }

        public static string CollectionToSting<T>(this IEnumerable<T> collection)
        {
            var result = new StringBuilder();
            foreach (var item in collection)
            {
                // Null items print as "null", so 1, null and 3 give "1, null, 3".
                result.AppendFormat("{0}, ", item == null ? "null" : item.ToString());
            }

            if (result.Length < 2) return result.ToString();
            return result.Remove(result.Length - 2, 2).ToString();
        }
    }
}
