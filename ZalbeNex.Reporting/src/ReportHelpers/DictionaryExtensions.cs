/*
 * Reverse dictionary lookup by a linear scan. FindKey returns the key of the first pair, in
 * enumeration order, whose value equals the given one, or default(TKey) when none matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public static class DictionaryExtensions
    {
        public static TKey FindKey<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TValue value)
        {
            return
                dictionary.Where(pair => pair.Value.Equals(value))
                    .Select(pair => pair.Key)
                    .FirstOrDefault();
        }
    }
}
