using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Core.Properties;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Конструирует контрол с параметрами для построения выбранного отчета.
	/// </summary>
	public static class ReportViewFactory
	{
		/// <summary>
		/// Создает контрол с параметрами для построения выбранного отчета.
		/// </summary>
		/// <param name="reportName">Имя отчета.</param>
		/// <returns>Контрол с параметрами для построения выбранного отчета.</returns>
		public static IReportParamsView GetView( string reportName )
		{
			// A report without a view of its own takes the period and the vehicles.
			switch (reportName)
			{
				case "MoviesAndStops": return new MoviesAndStopsReportView();
				case "ObjectMessages": return new ObjectReportView();
				case "DiscreteSensors": return new DiscreteSensorReportView();
				case "DrivingStyleDetailed": return new DrivingStyleDetailedReportView();
				case "PassengersFlow": return new PassengersFlowReportView();
				case "Fuel": return new FuelReportSettingsView();
				case "AnalogSensors": return new AnalogSensorReportView();
				case "CoverOpening": return new CoverOpeningReportView();
				case "DrivingStyle": return new DrivingStyleReportView();
				case "DumpersVoyages": return new DumpersVoyagesReportView();
				case "EngineWork": return new EngineWorkReportView();
				case "FuelGroup": return new FuelGroupReportSettingsView();
				case "FuelSpent": return new FuelSpentReportView();
				case "Zones": return new ZonesReportView();
				case "Speed": return new SpeedReportView();
				case "RouteTrips": return new RouteControl.RouteControlReportView();
				default: return new BaseReportView2();
			}
		}
	}
}
