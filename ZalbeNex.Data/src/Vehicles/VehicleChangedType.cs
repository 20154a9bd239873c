namespace ZalbeNex.Data.Vehicles
{
	/// <summary>
	/// Различные тип изменения параметров ТС. Битовые поля
	/// </summary>
	public enum VehicleChangedType
	{
		/// <summary>
		/// Powers of two, so changes combine with bitwise OR; for example 1 | 4 = 5 means added and
		/// changed. Values are not flags-attributed, so ToString prints 5.
		/// </summary>
		SensorAdded = 1,
		SensorRemoved = 2,
		SensorChanged = 4,
		FuelNormsChanged = 8,
		VehicleParamsChanged = 16,
		DigitalSensorChanged = 32,
		AnalogSensorChanged = 64,
	}
}
