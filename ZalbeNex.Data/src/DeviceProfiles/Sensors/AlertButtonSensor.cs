namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    using ZalbeNex.Data.Properties;
	using System;

	/// <summary>
	/// Дискретный датчик "Тревожная кнопка"
	/// </summary>
	[Serializable]
	public class AlertButtonSensor : DigitalSensorBase
	{
		public AlertButtonSensor()
		{
			Name = Resources.AlertButtonSensor_Name;
			ShowMessageDialog = false;
		}

		/// <summary>
		/// Номер порта на котором находяться код датчика
		/// </summary>
		public int DIN0 { get; set; }
	}
}
