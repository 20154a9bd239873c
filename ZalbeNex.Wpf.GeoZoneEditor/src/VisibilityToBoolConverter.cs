/*
 * Maps a bool to Visibility: true gives Visible, while false or any non-bool gives Collapsed.
 * Converting back gives true only for Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZalbeNex.Wpf.GeoZoneEditor
{
  
    public class VisibilityToBoolConverter : IValueConverter
    {


        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is bool)
            {
                var visibility = (bool)value;
                if (visibility)
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a Visibility makes this cast throw.
            var visibility = (Visibility)value;
            if (visibility == Visibility.Visible)
                return true;
            return false;
        }
    }
}
