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
			// The copy receives its own newly created Options object; the original keeps its Options.
			var cloned = (TankFuelSensor)MemberwiseClone();
			cloned.Options = new ReportTankFuelOptions { AinCollection = ReportFuelOptions.InitAinCollection() };

			return cloned;
		}
	}
}
