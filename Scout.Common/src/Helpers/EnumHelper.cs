/*
 * Reads enum metadata by reflection. GetDescription returns a member's Description attribute text,
 * or its name if there is none. The GetValues overloads collect the named constants of an enum
 * type. GetListOfItems wraps those constants as EnumHelperItem objects together with their
 * position. EnumHelperItem also serves as a WPF value converter and compares equal to a string or
 * another item by the text of its Value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;


namespace Scout.Common.Helpers
{
    /// <summary>
    /// Class for enum type
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Gets enum description
        /// </summary>
        /// <param name="enumerationValue">Enum value</param>
        /// <returns></returns>
        public static string GetDescription(Object enumerationValue)
        {
            // A null argument fails here with a NullReferenceException before the enum check is
            // reached.
            Type type = enumerationValue.GetType();
            if (!type.IsEnum)
            {
                throw new ArgumentException("EnumerationValue must be of Enum type");
            }

            // GetMember only finds a single named member, so a combined flags value such as "A, B"
            // or an undefined number finds nothing and falls through to the ToString result.
            MemberInfo[] memInfo = type.GetMember(enumerationValue.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs != null && attrs.Length > 0)
                {
                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }

            return enumerationValue.ToString();
        }

        /// <summary>
        /// Gets list of enum values
        /// </summary>
        /// <typeparam name="T">Enum type</typeparam>
        /// <returns></returns>
        public static T[] GetValues<T>()
        {
            Type type = typeof (T);

            if (!type.IsEnum)
                throw new ArgumentException("Type '" + type.Name + "' is not an enum");

            var retValue = new List<T>();

            // IsLiteral keeps the named constants and drops the instance field value__ that holds
            // an enum's underlying value; names that share one value each add an entry, so the
            // array can repeat values.
            var fields = type.GetFields().Where(field => field.IsLiteral);
            T value;
            foreach (FieldInfo field in fields)
            {
                // The argument to GetValue is ignored for static fields, and the constant comes
                // back boxed as the enum type.
                value = (T)field.GetValue(type);
                retValue.Add(value);
            }

            return retValue.ToArray();
        }

        /// <summary>
        /// Works like GetValues&lt;T&gt; for a type known only at run time, returning the values
        /// boxed.
        /// </summary>
        public static object[] GetValues(Type enumType)
        {
            if (!enumType.IsEnum)
                throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");

            var retValue = new List<object>();

            var fields = enumType.GetFields().Where(field => field.IsLiteral);
            object value;
            foreach (FieldInfo field in fields)
            {
                value = field.GetValue(enumType);
                retValue.Add(value);
            }

            return retValue.ToArray();
        }

        public static List<EnumHelperItem> GetListOfItems(Type enumType)
        {
            var items = new List<EnumHelperItem>();

            if (!enumType.IsEnum)
                throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");

            var fields = enumType.GetFields().Where(field => field.IsLiteral);
            // Index is the position in the order GetFields returns, starting at 0, not the enum's
            // numeric value.
            int i = 0;
            foreach (FieldInfo field in fields)
            {
                var value = field.GetValue(enumType);
                items.Add(new EnumHelperItem(i, value));
                i++;
            }

            return items;
        }
    }

    public class EnumHelperItem : IValueConverter
    {
        private int index;
        private object value;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        public object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public EnumHelperItem()
        {

        }

        public EnumHelperItem(int index, object value)
        {
            Index = index;
            Value = value;
        }

        /// <summary>
        /// Shows the bound value as its ToString text; a null value throws here.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter,
      System.Globalization.CultureInfo culture)
        {
            // Expects the bound value to be an EnumHelperItem and parses the name of its Value
            // into targetType, case-sensitive because ignoreCase is false.
            return Enum.Parse(targetType, ((EnumHelperItem)value).Value.ToString(), false);
        }

        /// <summary>
        /// Compares by the text of Value only, so Index is ignored; a string matches when it equals
        /// that text, while any other type, a subclass of EnumHelperItem included, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this.Value != null && obj != null)
            {
                if (obj.GetType() == typeof(String))
                {
                    return obj.ToString().Equals(this.Value.ToString());
                }
                if (obj.GetType() == typeof(EnumHelperItem))
                {
                    return ((EnumHelperItem)obj).Value.ToString().Equals(this.Value.ToString());
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
