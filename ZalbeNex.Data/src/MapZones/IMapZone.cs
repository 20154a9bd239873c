using System;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.MapZones
{
	/// <summary>
	/// A map area that can test whether a route point lies inside it; zones can be compared for
	/// equality.
	/// </summary>
	public interface IMapZone : IEquatable<IMapZone>
	{
		bool CheckPointInZone(RoutePoint point);

		string ZoneName { get; }

		/// <summary>
		/// Минимальное время нахождения ТС в зоне.
		/// </summary>
		TimeSpan MinimalTimeInZone { get; set; }

		/// <summary>
		/// Название группы
		/// </summary>
		string GroupName { get; set; }

		/// <summary>
		/// Площадь зоны.
		/// </summary>
		double Square { get; set; }

		/// <summary>
		/// Zone and group ids.
		/// </summary>
		int IdZone { get; set; }

		int IdGroup { get; set; }
	}

	/// <summary>
	/// Тип фигуры полигона
	/// </summary>
	public enum MapZoneShapeType
	{
		Rectangle,
		Ellipse,
		Polygon,
		Tunnel
	}

	/// <summary>
	/// Kinds of zones used in reports.
	/// </summary>
	public enum ZoneFormularType
	{
		/// <summary>
		/// Плановая стоянка
		/// </summary>
		PlanZone,
		/// <summary>
		/// Незапланированная стоянка
		/// </summary>
		NonPlanZone,
		/// <summary>
		/// Фатал
		/// </summary>
		Fatal,
		/// <summary>
		/// Мидл
		/// </summary>
		Middle,
		/// <summary>
		/// Отсутствие
		/// </summary>
		Absent,
		/// <summary>
		/// Перерыв
		/// </summary>
		Break,
		/// <summary>
		/// Сдвиг смен
		/// </summary>
		Shift,
	}
}
