namespace ZalbeNex.Routes
{
	/// <summary>
	/// Тип точки трека.
	/// </summary>
	public enum RouteTackPointType
	{
		/// <summary>
		/// Начало
		/// </summary>
		Start = 0,
		/// <summary>
		/// Путь
		/// </summary>
		Inter = 1,
		/// <summary>
		/// Конец
		/// </summary>
		Finish = 2
	}

	/// <summary>
	/// Стиль отображения трека
	/// </summary>
	public enum RouteRendererStyle
	{
		/// <summary>
		/// Стиль отображения трека
		/// </summary>
		Normal = 0,
		/// <summary>
		/// Стиль отображения трека
		/// </summary>
		Report = 1,
		/// <summary>
		/// Стиль отображения трека
		/// </summary>
		Player = 2
	}
}
