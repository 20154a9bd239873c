namespace ZalbeNex.Data.Routes
{
	/// <summary>
	/// Тип периода
	/// </summary>
	public enum RoutePeriodType
	{
		/// <summary>
		/// Default value when no period type is set.
		/// </summary>
		None = 0,

		/// <summary>
		/// Данные.
		/// </summary>
		Data = 1,

		/// <summary>
		/// Движение.
		/// </summary>
		Move = 2,

		/// <summary>
		/// Стоянка.
		/// </summary>
		Stop = 3,

		/// <summary>
		/// Перерыв.
		/// </summary>
		Break = 4,

		/// <summary>
		/// Отсутствие GPS.
		/// </summary>
		NoGps = 5
	}
}
