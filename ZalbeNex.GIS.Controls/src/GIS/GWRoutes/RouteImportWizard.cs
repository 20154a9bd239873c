using System;
using System.Windows.Forms;
using ZalbeNex.Controls;
using ZalbeNex.UI.Components.Wizards;

namespace ZalbeNex.GIS.GWRoutes
{
	/// <summary>
	/// Мастер импорта маршрута: объект, чей трек станет маршрутом, и период трека.
	/// </summary>
	public class RouteImportWizard : Wizard
	{
		/// <summary> Объекты, в порядке списка объектов вызывающего. </summary>
		public ComboBox cbxVehicles;

		private readonly IntervalSelectControl _interval;

		public RouteImportWizard()
		{
			var page = new WizardPage { Dock = DockStyle.Fill };
			cbxVehicles = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
			_interval = new IntervalSelectControl { Dock = DockStyle.Top };
			page.Controls.Add(_interval);
			page.Controls.Add(cbxVehicles);
			page.Controls.Add(new Label { Dock = DockStyle.Top, Text = "Объект и период, трек которого станет маршрутом" });
			Pages.Add(page);
			Controls.Add(page);
			NextEnabled = false;
			BackEnabled = false;
			// The day before the import, from its start to its end.
			_interval.BeginDateTime = DateTime.Today.AddDays(-1);
			_interval.EndDateTime = DateTime.Today.AddSeconds(-1);
		}

		public DateTime GetBeginDateTime()
		{
			return _interval.BeginDateTime;
		}

		public DateTime GetEndDateTime()
		{
			return _interval.EndDateTime;
		}
	}
}
