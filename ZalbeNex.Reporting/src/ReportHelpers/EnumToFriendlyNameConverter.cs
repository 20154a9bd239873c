/*
 * WPF one-way value converter that displays an enum value by its LocalizableDescriptionAttribute
 * text, falling back to the value's own name when the description is missing or empty.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace ZalbeNex.Reporting.ReportHelpers
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The value's name is looked up as a field of its type, which matches a single
                // defined enum member. A combined flags value such as "A, B", an undefined number,
                // or a null value yields an empty string instead.
                FieldInfo fi = value.GetType().GetField(value.ToString());
                if (fi != null)
                {
                    LocalizableDescriptionAttribute[] attributes = (LocalizableDescriptionAttribute[])fi.GetCustomAttributes(typeof(LocalizableDescriptionAttribute), false);
                    if ((attributes != null) && (attributes.Length > 0) && !string.IsNullOrEmpty(attributes[0].Description))
                        return attributes[0].Description;
                    else
                        return value.ToString();
                }
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion works one way only: a binding that writes back through this converter
            // throws.
            throw new Exception("Cant convert back");
        }
    }
}
