/*
 * Pass-through converter for diagnosing bindings: each direction halts in the debugger and returns
 * the value unchanged.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Data;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers {
	public class DatabindingDebugConverter : IValueConverter {

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter,
		  CultureInfo culture) {
			// The break lets value, targetType and parameter be inspected as the binding runs.
			Debugger.Break();
			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter,
		  CultureInfo culture) {
			Debugger.Break();
			return value;
		}

		#endregion
	}
}
