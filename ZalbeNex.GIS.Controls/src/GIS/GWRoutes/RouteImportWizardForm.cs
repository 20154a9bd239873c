using System.Windows.Forms;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.GIS.GWRoutes
{
	/// <summary>
	/// Диалог импорта маршрута из трека объекта; мастер закрывает его с OK или Cancel.
	/// </summary>
	public class RouteImportWizardForm : DialogBaseForm
	{
		public RouteImportWizard routeImportWizard;

		public RouteImportWizardForm()
		{
			Text = "Импорт маршрута";
			routeImportWizard = new RouteImportWizard { Dock = DockStyle.Fill };
			BaseRadPanel.Controls.Add(routeImportWizard);
			ClientSize = new System.Drawing.Size(420, 260);
		}
	}
}
