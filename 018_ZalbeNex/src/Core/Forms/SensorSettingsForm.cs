using System;
using ZalbeNex.Data.Terminals;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.Forms
{
	public partial class SensorSettingsForm : DialogBaseForm
	{
		private readonly Terminal _terminal;

		public SensorSettingsForm(Terminal terminal)
		{
			InitializeComponent();
			_terminal = terminal;
		}

		/// <summary>
		/// Grids are bound on Load, after the designer has created their binding sources.
		/// </summary>
		private void SensorSettingsForm_Load(object sender, EventArgs e)
		{
			sensorSettingsView.UpdateView();
		}
	}
}
