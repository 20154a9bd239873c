/*
 * Picks a row background brush from either a waybill status or a fact-point status. The value is
 * tested against each enum type in turn, and a new brush is built on every call. Input of any
 * other type, including null, gives null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Scout.SystemTables.BusinessObjects;

namespace ZalbeNex.Wpf.RouteTaskEditor.Converters {
	class StatusColorConv : IValueConverter {

		#region Implementation of IValueConverter

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// A waybill status outside the four listed cases falls out of this switch, fails the
			// second type test and ends at the final null.
			if (value is WayBillStatus) {
				switch ((WayBillStatus) value) {
					case WayBillStatus.Planned:
						// Planned waybills get no visible tint.
						return new SolidColorBrush(Colors.Transparent);
					case WayBillStatus.Actual:
						return new SolidColorBrush(Color.FromRgb(183, 219, 142));
					case WayBillStatus.Awaiting:
						return new SolidColorBrush(Color.FromRgb(254, 241, 185));
					case WayBillStatus.Closed:
						return new SolidColorBrush(Color.FromRgb(222, 222, 221));
				}
			}
			// Reached only when the value was not a waybill status.
			if (value is WayBillFactPointStatus) {
				switch ((WayBillFactPointStatus) value) {
					case WayBillFactPointStatus.VisitedOK:
						// The green matches an actual waybill, so both read as the same state in
						// the UI.
						return new SolidColorBrush(Color.FromRgb(183, 219, 142));
					case WayBillFactPointStatus.NotVisited:
						return new SolidColorBrush(Colors.Transparent);
					// Every point status other than visited in time or not visited gets the 247,197,188
					// brush.
					default:
						return new SolidColorBrush(Color.FromRgb(247, 197, 188));
				}
			}
			// Null leaves the target with no brush, not an exception.
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}

		#endregion

	}
}
