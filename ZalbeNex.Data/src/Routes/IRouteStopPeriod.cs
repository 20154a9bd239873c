namespace ZalbeNex.Data.Routes
{
	/// <summary>
	/// Where a stop happened.
	/// </summary>
	public interface IRouteStopPeriod
	{
		/// <summary>
		/// Адрес остановки.
		/// </summary>
		string Address { get; set; }

		/// <summary>
		/// Широта.
		/// </summary>
		double Lat { get; set; }

		/// <summary>
		/// Долгота.
		/// </summary>
		double Lon { get; set; }
	}
}
