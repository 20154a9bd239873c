/*
 * Turns a MessageCategory into the label the editors show for it, with fixed labels for three
 * categories and the enum name for every other value. It works in one direction only, and one
 * shared instance serves through Instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.Core
{
    /// <summary>
    /// Shows a message category by the name the pattern editor lists it under.
    /// </summary>
    public class MessageClassFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws when value is null or not a MessageCategory.
            switch ((MessageCategory)value)
            {
                case MessageCategory.ToneOnly:
                    return "Tone Only";
                case MessageCategory.TransparentFixed:
                    return "Transparent (фикс.)";
                case MessageCategory.TransparentParam:
                    return "Transparent (парам.)";
                // Any category without its own label shows its enum name unchanged.
                default:
                    return value.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: a binding that writes back gets NotSupportedException.
            throw new NotSupportedException();
        }

        #region Singleton

        public static MessageClassFormatConverter Instance
        {
            get { return _instance; }
        }

        private static readonly MessageClassFormatConverter _instance = new MessageClassFormatConverter();

        /// <summary>
        /// Private, so the only instance is the one Instance returns.
        /// </summary>
        private MessageClassFormatConverter()
        {
        }

        #endregion
    }
}
