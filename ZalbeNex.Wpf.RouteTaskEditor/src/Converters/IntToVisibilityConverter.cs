/*
 * Converter that shows a bound element only when the integer equals 1. Null, -1, 0 and every other
 * value give Collapsed, so the hidden element takes no layout space.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZalbeNex.Wpf.RouteTaskEditor.Converters {
	class IntToVisibilityConverter : IValueConverter {
		#region Implementation of IValueConverter

		public object Convert(object o, Type type, object parameter, CultureInfo culture) {
			// Null is tested before any cast, so a missing value never reaches the unboxing below.
			if( o == null || (int)o == -1 ) {
				return Visibility.Collapsed;
			}
			switch ((int) o)
			{
				case 0: return Visibility.Collapsed;
				case 1: return Visibility.Visible;
				default: return Visibility.Collapsed;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}

		#endregion
	}
}
