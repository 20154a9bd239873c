/*
 * Shows a time part as at least two digits and reads edited text back as an int, with any failure
 * returned as null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Threading;

namespace ZalbeNex.Wpf.Controls
{
    public class TimeFormatConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // "00" pads numbers to two digits: 7 becomes "07", while 123 stays "123".
                return string.Format("{0:00}", value);
            }
            catch
            {
                return null;
            }

        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Empty text means 0 rather than a parse failure.
                if (value.ToString().Length == 0)
                {
                    return 0;
                }
                else
                {
                    // "09" yields 9; "ab" throws FormatException, caught below.
                    return int.Parse(value.ToString());
                }
            }
            catch
            {
                return null;
            }

        }

    }
}
