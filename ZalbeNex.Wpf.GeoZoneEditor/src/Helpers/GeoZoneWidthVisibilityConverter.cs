/*
 * Turns a bound value into a WPF Visibility for the width column: a bool maps directly (true is
 * Visible, false is Collapsed), a GeoZone is Visible only when its shape is Tunnel, and null or
 * any other value is Collapsed. Converting back throws.
 */
namespace ZalbeNex.Wpf.GeoZoneEditor.Helpers
{
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Data;

  using Scout.SystemTables.BusinessObjects;
  using Scout.SystemTables.Enums;

  [ValueConversion(typeof(GeoZone), typeof(Visibility))]
  public class GeoZoneWidthVisibilityConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value is bool)
      {
        return (bool)value ? Visibility.Visible : Visibility.Collapsed;
      }

      if (value == null || !(value is GeoZone))
        return Visibility.Collapsed;

      var geozone = (GeoZone)value;
      return geozone.Shape == GeoZoneShapeType.Tunnel ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
