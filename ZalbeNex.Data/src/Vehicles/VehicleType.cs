namespace ZalbeNex.Data.Vehicles
{
	/// <summary>
	/// Тип ТС
	/// </summary>
	public enum VehicleType
	{
		/// <summary>
		/// Explicit values; reordering them would change stored meaning.
		/// </summary>
		Transport = 0,

		Special = 1,

		DiselElectroStation = 2,

		Agricultural = 3
	}
}
