namespace ZalbeNex.Data.Routes
{
	/// <summary>
	/// Distance and average speed of a move period.
	/// </summary>
	public interface IRouteMovePeriod
	{
		/// <summary>
		/// Дистанция.
		/// </summary>
		double Distance { get; set; }

		/// <summary>
		/// Средняя скорость.
		/// </summary>
		double AvgSpeed { get; set; }
	}
}
