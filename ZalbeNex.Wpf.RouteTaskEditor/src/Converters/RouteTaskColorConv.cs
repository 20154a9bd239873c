using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using ZalbeNex.Wpf.RouteTaskEditor.ViewModels;

namespace ZalbeNex.Wpf.RouteTaskEditor.Converters {
	/// <summary>
	/// A route task's colour from its control points' colours: red when one is visited out of its time, green
	/// when all are visited in time, gray when none is visited yet, yellow while it goes on in time.
	/// </summary>
	class RouteTaskColorConv : IValueConverter {
		#region Implementation of IValueConverter

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var points = value as IEnumerable<ControlPointVm>;
			if (points == null) {
				return null;
			}
			var colors = points.Select(cp => cp.Color is SolidColorBrush ? ((SolidColorBrush)cp.Color).Color : MonitoringBaseVm.Gray).ToList();
			if (colors.Contains(MonitoringBaseVm.Red)) {
				return new SolidColorBrush(MonitoringBaseVm.Red);
			}
			if (colors.All(color => color == MonitoringBaseVm.Green)) {
				return new SolidColorBrush(MonitoringBaseVm.Green);
			}
			return new SolidColorBrush(colors.All(color => color == MonitoringBaseVm.Gray) ? MonitoringBaseVm.Gray : MonitoringBaseVm.Yellow);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}

		#endregion
	}

	/// <summary>
	/// How many of a route task's control points are visited, of all: "2/5".
	/// </summary>
	class RouteTaskCpCountToStringConv : IValueConverter {
		#region Implementation of IValueConverter

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var points = value as ICollection<ControlPointVm>;
			if (points == null) {
				return "-";
			}
			return string.Format(CultureInfo.InvariantCulture, "{0}/{1}", points.Count(cp => cp.ACTUAL_TIME_IN != null), points.Count);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}

		#endregion
	}
}
