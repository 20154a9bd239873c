/*
 * Turns a TranslateTransform into a zero-size Rect at its X and Y offset for a binding. Any other
 * value, null included, yields null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace ZalbeNex.Wpf.Controls.ScoutBusyIndicator
{
    public class BlurTransformConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TranslateTransform transform = value as TranslateTransform;

            if (transform != null)
            {
                return new Rect(transform.X, transform.Y, 0, 0);
            }
            return null;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way use is supported: converting back always throws, so a two-way binding
            // through this converter fails on write-back.
            throw new NotSupportedException();
        }

        #endregion
    }
}
