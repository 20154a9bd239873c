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
			// This returns null for every reportName, including unknown names and null, so callers
			// must handle a null view.
			return null;
		}
	}
}
