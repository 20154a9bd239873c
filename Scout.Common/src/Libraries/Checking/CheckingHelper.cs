/*
 * Provides structural equality checks and an enum membership test. The public AreEqual starts a
 * recursive walk over two object graphs. Simple values compare by Equals, dictionaries by key and
 * deeply compared value, and other sequences element by element in order. Any other object is
 * compared by its public instance properties and then its public fields. A shared list of object
 * pairs is pushed before recursion and popped afterwards, so a pair met again on the current path
 * counts as equal and cycles end. AreEqualByMethodEquals is a shallow, order-sensitive list check
 * using each element's own Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Scout.Common.Libraries.Utils;

namespace Scout.Common.Libraries.Checking
{
    public static class CheckingHelper
    {
        /// <summary>
        /// Requires equal counts and every key of dic1 to be present in dic2. Keys are matched by
        /// dic2's own lookup, while values are compared deeply through AreEqual with the shared
        /// pair stack.
        /// </summary>
        private static bool DictionariesAreEqual(IDictionary dic1, IDictionary dic2,
            List<KeyValuePair<object, object>> referencesStack)
        {
            if (dic1.Count != dic2.Count) return false;

            foreach (object key1 in dic1.Keys)
            {
                if (!dic2.Contains(key1)) return false;

                // We have to use AreEqual and thus we have cycle call.
                var value1 = dic1[key1];
                var value2 = dic2[key1];

                if (!AreEqual(value1, value2, referencesStack)) return false;
            }
            return true;
        }

        private static bool CollectionsAreEqual<T>(IEnumerable<T> collection1, IEnumerable<T> collection2,
            List<KeyValuePair<object, object>> referencesStack)
        {
            var col1 = collection1 as ICollection<T>;
            // When both sides are collections their counts are compared first. Otherwise a length
            // difference is caught by comparing the MoveNext results.
            var col2 = collection2 as ICollection<T>;
            if (col1 != null && col2 != null && col1.Count != col2.Count)
                return false;

            using (var enumerator1 = collection1.GetEnumerator())
            using (var enumerator2 = collection2.GetEnumerator())
            {
                // Both enumerators advance on every step, so the check after the loop sees
                // whether only one of them ended.
                bool has1, has2;
                while ((has1 = enumerator1.MoveNext()) & (has2 = enumerator2.MoveNext()))
                {
                    if (!AreEqual(enumerator1.Current, enumerator2.Current, referencesStack))
                        return false;
                }

                if (has1 != has2)
                    return false;
            }

            return true;
        }

        // Public version.
        public static bool AreEqual(object obj1, object obj2)
        {
            return AreEqual(obj1, obj2, new List<KeyValuePair<object, object>>());
        }

        /// <summary>
        /// Compares objects structurally: primitives, enums, strings, DateTime, decimal and Guid by Equals, then
        /// dictionaries, sequences, and finally public properties and fields. referencesStack holds
        /// the pairs currently being compared, which breaks cycles.
        /// </summary>
        private static bool AreEqual(object obj1, object obj2, List<KeyValuePair<object, object>> referencesStack)
        {
            if (ReferenceEquals(obj1, obj2))
                return true;

            if (obj1 == null || obj2 == null)
                return false;

            // Runtime types must match exactly, so a List<int> and an int[] holding the same
            // elements are unequal.
            if (obj1.GetType() != obj2.GetType())
                return false;

            var objType = obj1.GetType();
            // Primitive, enum, string, DateTime, decimal and Guid values are compared by Equals
            // and never enter the pair stack; for example, two boxed 3s are equal.
            if (objType.IsPrimitive || objType.IsEnum || objType == typeof(string) ||
                objType == typeof(DateTime) || objType == typeof(decimal) || objType == typeof(Guid))
                return obj1.Equals(obj2);

            // If this exact pair is already being compared further up the path, it is assumed
            // equal, so a cycle does not recurse forever. For example, two nodes whose Next points
            // back to themselves compare equal once their other members match.
            for(var i = 0; i < referencesStack.Count;i++)
            {
                var pair = referencesStack[i];
                if (ReferenceEquals(pair.Key, obj1))
                {
                    if (ReferenceEquals(referencesStack[i].Value, obj2))
                        return true;
                }
            }



            try
            {
                // The pair is pushed before any recursion and the finally block pops it, so the
                // stack holds only the current path. An object reached along two separate branches
                // is therefore compared each time.
                referencesStack.Add(new KeyValuePair<object, object>(obj1, obj2));

                // IDictionary is tested before IEnumerable because dictionaries are also
                // enumerable. Strings never reach this point because they were handled as simple
                // values.
                if (obj1 is IDictionary)
                    return DictionariesAreEqual((IDictionary)obj1, (IDictionary)obj2, referencesStack);

                if (obj1 is IEnumerable)
                {
                    // Sequences are compared in order, so the same elements in a different order
                    // are unequal.
                    return CollectionsAreEqual((obj1 as IEnumerable).Cast<object>(), (obj2 as IEnumerable).Cast<object>(), referencesStack);
                }

                foreach (var prop in objType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Properties of type ExtensionDataObject, which hold data-contract round-trip
                    // extras, are left out of the comparison.
                    if (prop.PropertyType == typeof(ExtensionDataObject)) continue;

                    var val1 = prop.GetValue(obj1, null);
                    var val2 = prop.GetValue(obj2, null);

                    if (!AreEqual(val1, val2, referencesStack))
                        return false;

                }

                // Public fields are compared after properties, using the same recursive rules.
                foreach (var prop in objType.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var val1 = prop.GetValue(obj1);
                    var val2 = prop.GetValue(obj2);

                    if (!AreEqual(val1, val2, referencesStack))
                        return false;
                }

                return true;
            }
            finally
            {
                referencesStack.RemoveAt(referencesStack.Count() - 1);
            }
        }

        /// <summary>
        /// True only when the value equals a declared member of its enum type. A combined flag
        /// value such as A | B that is not itself declared returns false.
        /// </summary>
        public static bool IsEnumCorrect(this Enum value)
        {
            ScoutContract.Requires<ArgumentNullException>(value != null);

            return Enum.GetValues(value.GetType()).Cast<Enum>().Contains(value);
        }


        /// <summary>
        /// Shallow list comparison: same reference, or both non-null with equal counts and then
        /// index by index using each element's own Equals. Order matters, and elements are not
        /// walked recursively.
        /// </summary>
        public static bool AreEqualByMethodEquals<T>(List<T> list1, List<T> list2)
        {
            if (ReferenceEquals(list1, list2))
                return true;

            if (list1 == null || list2 == null)
                return false;

            if (list1.Count() != list2.Count())
                return false;

            for (var i = 0; i < list1.Count(); i++)
            {
                // Two nulls at the same index match. Exactly one null is a mismatch, which also
                // keeps Equals from being called on null.
                if (list1[i] == null && list2[i] == null)
                    continue;

                if (list1[i] == null ^ list2[i] == null)
                    return false;

                if (!list1[i].Equals(list2[i]))
                    return false;
            }

            return true;
        }
    }
}
