/*
 * Copies an object graph by reflection. AltCopy starts the recursion with a map keyed by identity
 * from each original to its copy. Copy shallow-clones each object, then replaces its array
 * elements or non-primitive fields with copies of their own.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Scout.Common.DeepCopy
{
    public static class DeepCopyExtensions
    {
        /// <summary>
        /// Fetched once by reflection, because MemberwiseClone is protected and cannot be called on
        /// another object directly.
        /// </summary>
        private static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A deep copy through the fields: every object reached is copied once, so shared and
        /// circular references keep their shape; strings and delegates are shared.
        /// </summary>
        public static T AltCopy<T>(this T original)
        {
            return (T)Copy(original, new Dictionary<object, object>(new ReferenceComparer()));
        }

        private static object Copy(object original, IDictionary<object, object> copies)
        {
            if (original == null) return null;
            var type = original.GetType();
            if (type.IsPrimitive || type.IsEnum || original is string || original is Delegate) return original;

            object copy;
            if (copies.TryGetValue(original, out copy)) return copy;

            copy = MemberwiseCloneMethod.Invoke(original, null);
            // The copy is recorded before the fields are walked, so a cycle back to this object
            // finds it: with A.b = B and B.a = A, the copy of B points at the copy of A.
            copies.Add(original, copy);

            var array = copy as Array;
            if (array != null)
            {
                if (!type.GetElementType().IsPrimitive)
                {
                    var indices = new int[array.Rank];
                    for (var i = 0; i < array.Length; i++)
                    {
                        var rest = i;
                        // Turns the flat index into one index per dimension, with the last
                        // dimension changing fastest. For a 2 by 3 array with lower bounds 0, i =
                        // 4 gives [1, 1].
                        for (var d = array.Rank - 1; d >= 0; d--)
                        {
                            indices[d] = array.GetLowerBound(d) + rest % array.GetLength(d);
                            rest /= array.GetLength(d);
                        }
                        array.SetValue(Copy(array.GetValue(indices), copies), indices);
                    }
                }
                return copy;
            }

            // Using DeclaredOnly at each level of the hierarchy reaches the private fields of base
            // classes; primitive fields already hold their values from the clone.
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.FieldType.IsPrimitive)
                        field.SetValue(copy, Copy(field.GetValue(copy), copies));
                }
            }
            return copy;
        }

        /// <summary>
        /// The map is keyed by identity, so two distinct objects that compare equal under Equals
        /// each get their own copy.
        /// </summary>
        private class ReferenceComparer : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
