/*
 * Guard helpers that throw an exception of the requested type when a condition is false. The
 * message overload builds the exception through reflection. The convenience checks all use the
 * parameterless form, so their exceptions carry the type's default message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Scout.Common.Libraries.Utils
{
    public static class ScoutContract
    {
        public static void Requires<T>(bool cond)
            where T : Exception, new()
        {
            if (!cond)
            {
                throw new T();
            }
        }

        public static void Requires<T>(bool cond, string message)
            where T : Exception, new()
        {
            if (!cond)
            {
                var type = typeof (T);
                // T must have a public instance constructor taking one string, and that
                // constructor receives the message.
                var constuctor = type.GetConstructor(
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null,
                    System.Reflection.CallingConventions.Standard, new Type[] {typeof (string)},
                    null);
                var ex = constuctor.Invoke(new[] {message});
                throw (Exception) ex;
            }
        }

        public static void RequiresNotNull(object obj)
        {
            Requires<ArgumentNullException>(obj != null);
        }

        public static void RequiresNotEmpty<T>(IEnumerable<T> collection)
        {
            Requires<ArgumentException>(collection.Any());
        }

        public static void RequiresNotEmpty(string str)
        {
            // Null, empty and whitespace-only strings all fail.
            Requires<ArgumentException>(!string.IsNullOrWhiteSpace(str));
        }
    }
}
