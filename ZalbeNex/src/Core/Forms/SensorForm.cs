/*
 * Dialog that lists a sensor collection as check boxes, and SelectedSensors gives back the checked
 * ones.
 */
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.Forms
{
	public partial class SensorForm : DialogBaseForm
	{
		private readonly SensorCollection _sensors;

		public List<SensorBase> SelectedSensors
		{
			// OfType drops any checked item that is not a SensorBase. A null collection leaves the
			// list empty, so the result is then empty too.
			get { return cbxSensors.CheckedItems.OfType<SensorBase>().ToList(); }
		}

		public SensorForm(SensorCollection setSensors)
		{
			InitializeComponent();
			_sensors = setSensors;
			SetSettings(_sensors);
		}

		private void SetSettings(SensorCollection sens)
		{
			cbxSensors.Items.Clear();
			if (sens == null)
				return;
			foreach (SensorBase sensor in sens) {
				cbxSensors.Items.Add(sensor);
			}
		}
	}
}
