namespace ZalbeNex.Data.Vehicles
{
	/// <summary>
	/// Тип определения состояния двигателя
	/// </summary>
	public enum EngineWorkType
	{
		/// <summary>
		/// Which sensor is used to tell whether the engine is running.
		/// </summary>
		EngineSensor = 0,
		FuelConsuptionSensor = 1,
		TachometerSensor = 2
	}
}
