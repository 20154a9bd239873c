/*
 * One-way converter that shows an integer visited flag as Russian text: 1 gives "да", while 0 and
 * every other integer give "нет".
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZalbeNex.Wpf.RouteTaskEditor.Converters {
	class ControlPointIsVisitedIntToStringConv : IValueConverter {
		#region Implementation of IValueConverter

		public object Convert(object o, Type type, object parameter, CultureInfo culture) {
			// The cast unboxes directly, so a null or non-int value throws here instead of
			// reaching the default branch.
			switch ((int)o)
			{
				case 0: return "нет";
				case 1: return "да";
				default: return "нет";
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}

		#endregion
	}
}
