using System;
using System.Windows;
using System.Windows.Data;

namespace ZalbeNex.SkywaveMessaging.Converters
{
    /// <summary>
    /// Convert bool to Visibility
    /// </summary>
    public class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// A null or false value, or anything that is not a bool, collapses the element. Collapsed
        /// removes it from layout instead of only hiding it.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Visible when the bound value is true, otherwise collapsed.
            return (bool?) value == true ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Only one-way bindings are supported. ConvertBack always returns null.
        /// </summary>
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
        public static BoolToVisibilityConverter Instance
        {
            get { return _instance; }
        }

        private static readonly BoolToVisibilityConverter _instance = new BoolToVisibilityConverter();

        private BoolToVisibilityConverter()
        {
        }

        #endregion
    }
}
