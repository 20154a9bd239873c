using System;
using System.Collections;
using System.Linq;
using Scout.Common.Libraries.Checking;
using Scout.Common.Libraries.Utils;

namespace ZalbeNex.SkywaveMessaging.Core
{
    /// <summary>
    /// The checks of the editors' input: each returns the error's text, or null when the value passes;
    /// Check turns an error into the UserInputException that the editors show.
    /// </summary>
    public static class Checker
    {
        public static void Check(string errMsg)
        {
            if (errMsg != null)
                throw new UserInputException(errMsg);
        }

        /// <summary>
        /// True when none of the checks found an error.
        /// </summary>
        public static bool CheckAll(params string[] errMsgs)
        {
            return errMsgs.All(item => item == null);
        }

        /// <summary>
        /// Null, blank text and an empty list are empty.
        /// </summary>
        public static string NotEmpty(Object value)
        {
            var text = value as string;
            var list = value as IEnumerable;
            if (value == null || (text != null ? string.IsNullOrWhiteSpace(text) : list != null && !list.GetEnumerator().MoveNext()))
                return "Поле должно быть заполнено.";
            return null;
        }

        public static string EnumCorrect(Enum value)
        {
            return value.IsEnumCorrect() ? null : "Недопустимое значение.";
        }

        public static string NotEquals(Enum badValue, Enum value)
        {
            return Equals(badValue, value) ? String.Format("Значение {0} недопустимо.", badValue) : null;
        }

        public static string AllowedValue(int value, params int[] allowedValues)
        {
            return allowedValues.Contains(value)
                       ? null
                       : String.Format("Допустимые значения: {0}.", String.Join(", ", allowedValues));
        }
    }
}
