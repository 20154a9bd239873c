namespace ZalbeNex.Data.Routes
{
	/// <summary>
	/// Режим отображения трека
	/// </summary>
	public enum RouteDrawMode
	{
		/// <summary>
		/// Explicit values; changing them would alter stored settings.
		/// </summary>
		OnlyStops = 0,
		Normal = 1,
		WithoutStops = 2
	}
}
