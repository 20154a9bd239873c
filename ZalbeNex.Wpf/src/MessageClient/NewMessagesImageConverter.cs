using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ZalbeNex.Wpf.MessageClient
{
    /// <summary>
    /// One-way converter: true shows the new-mail icon, anything else shows no image.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(BitmapImage))]
    public class NewMessagesImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        { 
            if (value is bool)
            {
                var havemessages = (bool) value;
                if (havemessages)
                {
                    // A new BitmapImage is created on every conversion that receives true.
                    return new BitmapImage(new Uri(@"pack://application:,,,/ZalbeNex.Wpf;component/Resources/mail-add-48x48.png"));
                }
                // False or a non-bool value yields null, so the image is left empty rather than
                // showing a placeholder.
                return null;

            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings using this converter must be one-way.
            throw new NotSupportedException();
        }
    }
}
