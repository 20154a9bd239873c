/*
 * Maps a boolean binding value to WPF visibility: true shows the element, and false collapses it
 * so it takes no layout space.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace ZalbeNex.Wpf.Controls
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing throws when the value is null or not a bool; nothing here falls back.
            var isVisible = (bool)value;
            if (isVisible)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
