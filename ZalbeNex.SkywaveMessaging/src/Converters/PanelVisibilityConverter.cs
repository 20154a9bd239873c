/*
 * Two WPF value converters turn an enum value into a Visibility, so a view shows only the panel
 * that matches a value's kind. PanelVisibilityConverter compares a UserValueType with a type name
 * passed as the converter parameter. MessageCategoryConverter compares a MessageCategory with a
 * group named "text" or "nested". Each converter is reached through a static Instance created
 * once, with a private constructor.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.Converters
{
  public class PanelVisibilityConverter : IValueConverter
  {            
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {            
      // The cast runs before the parameter is checked, so a null or differently typed value throws
      // here.
      UserValueType type = (UserValueType)value;
      var p = (string)parameter;
      // Matching is case-sensitive, so "Int" falls to the default case.
      switch (p)
      {
        case "bool":
          return type == UserValueType.Bool ? Visibility.Visible : Visibility.Collapsed;
        case "int":
          return type == UserValueType.Int ? Visibility.Visible : Visibility.Collapsed;
        case "double":
          return type == UserValueType.Double ? Visibility.Visible : Visibility.Collapsed;
        case "timespan":
          return type == UserValueType.TimeSpan ? Visibility.Visible : Visibility.Collapsed;
        default:
          // An unknown parameter returns the enum unchanged rather than a Visibility.
          return value;
      }
    }

    /// <summary>
    /// Binding back always yields null.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }

    public static PanelVisibilityConverter Instance
    {
      get { return _instance; }
    }

    private PanelVisibilityConverter()
    {
    }

    private static PanelVisibilityConverter _instance = new PanelVisibilityConverter();
  }

  public class MessageCategoryConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var p = (string)parameter;
      MessageCategory cat = (MessageCategory)value;

      // The cast above has already run, so a value of the wrong type throws before this check.
      if (targetType != typeof(Visibility))
        return value;

      if (p == "text")
      {
        switch (cat)
        {
          case MessageCategory.Numeric:
          case MessageCategory.Alphanumeric:
          // For example, Numeric gives Visible with "text" and Collapsed with "nested".
          case MessageCategory.TransparentFixed:
            return Visibility.Visible;
          default:
            return Visibility.Collapsed;
        }
      }
      else if (p == "nested")
      {
        switch (cat)
        {
          case MessageCategory.TransparentParam:
            return Visibility.Visible;
          default:
            return Visibility.Collapsed;
        }
      }
      else
        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }

    public static MessageCategoryConverter Instance
    {
      get { return _instance; }
    }

    private MessageCategoryConverter()
    {
    }

    private static readonly MessageCategoryConverter _instance = new MessageCategoryConverter();
  }
}
