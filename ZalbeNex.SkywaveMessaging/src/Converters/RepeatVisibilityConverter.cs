using System;
using System.Windows;
using System.Windows.Data;
using ZalbeNex.SkywaveMessaging.Core;

namespace ZalbeNex.SkywaveMessaging.Converters
{
    /// <summary>
    /// Convert a repeat count item to Visibility
    /// </summary>
    public class RepeatVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// The value must be a DisplayItem&lt;int&gt;. A null or any other type throws on the cast.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Visible unless the repeat count is exactly one.
            var repeat = ((DisplayItem<int>)value).Value;
            // A repeat count of 1 hides the element. Any other count, including 0 or a negative
            // number, shows it.
            return repeat != 1 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // You don't need to implement a convert back function
            // because you don't need to update the value from converted value
            return null;
        }

        #region Singleton

        /// <summary>
        /// The private constructor makes this shared instance the only one, and XAML reaches it
        /// through x:Static.
        /// </summary>
        public static RepeatVisibilityConverter Instance
        {
            get { return _instance; }
        }

        private static readonly RepeatVisibilityConverter _instance = new RepeatVisibilityConverter();

        private RepeatVisibilityConverter()
        {
        }

        #endregion
    }
}
