using System.ComponentModel;

namespace ZalbeNex.Data.Reports
{
	/// <summary>
	/// Тип расчета заправки и слива по показаниям ДУТ
	/// </summary>
	public enum FillingVolumeType
	{
		/// <summary>
		/// По первичному графику
		/// </summary>
		[Description("По первичному графику")]
		Accurate,

		/// <summary>
		/// По сглаженному графику.
		/// </summary>
		[Description("По сглаженному графику")]
		Smoothed,

		/// <summary>
		/// С дополнительным усреднением.
		/// </summary>
		[Description("С дополнительным усреднением")]
		Staff
	}

	/// <summary>
	/// How fuel spent while stopped is calculated; the Description text is shown to users.
	/// </summary>
	public enum StopFuelSpentType
	{
		/// <summary>
		/// По показаниям ДУТ
		/// </summary>
		[Description("По показаниям ДУТ")]
		SensorValues,

		/// <summary>
		/// По нормам расхода
		/// </summary>
		[Description("По нормам расхода")]
		SpentRate,

		/// <summary>
		/// Взвешенный метод
		/// </summary>
		[Description("Взвешенный метод")]
		WeightedMethod
	}
}
