using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Reports;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
	/// <summary>
	/// Датчик измерения топлива в баках
	/// </summary>
	public class TankFuelSensor : SensorBase
	{
		public ReportTankFuelOptions Options { get; set; }

		public string TankName { get; set; }

		public TankFuelSensor()
			: base()
		{
			Name = Properties.Resources.FuelSensor_TankFuelSensor;
			Options = new ReportTankFuelOptions { AinCollection = ReportFuelOptions.InitAinCollection() };
		}

		public object Clone()
		{
			// Options is replaced on this instance before the shallow copy. The original and the
			// copy then hold the same newly created Options object.
			Options = new ReportTankFuelOptions { AinCollection = ReportFuelOptions.InitAinCollection() };

			var cloned = MemberwiseClone();
			return cloned;
		}
	}
}
