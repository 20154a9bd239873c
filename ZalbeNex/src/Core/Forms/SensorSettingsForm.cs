/*
 * Dialog showing one terminal's sensor settings, which are filled when the form loads. Closing it
 * with OK saves all device profiles.
 */
using System;
using System.Windows.Forms;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using ZalbeNex.Data.Interfaces;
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
			FormClosed += SensorSettingsFormClosed;
		}

		private void SensorSettingsForm_Load(object sender, EventArgs e)
		{
			// The view edits the terminal's profile in place, so Cancel only skips the save and
			// the changes stay in memory.
			sensorSettingsView.FillTerminalSensorSettings(_terminal);
		}

		/// <summary>
		/// OK saves the program's device profiles, the terminal's among them.
		/// </summary>
		private void SensorSettingsFormClosed(object sender, FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				IoC.Container.Resolve<IPluginHost>().Profiles.Save();
		}
	}
}
