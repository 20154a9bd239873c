/*
 * Totals the durations and distance of classified route periods into one stats object for
 * special-equipment reports. CalculateStats sorts each period by type into work, move, stop or
 * idle time, then derives engine hours from three of them.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.Reporting.ReportHelpers
{
	/// <summary>
	/// Holds totals rounded to whole seconds. Stage is the moved distance, rounded to one decimal.
	/// </summary>
	public class SpecialEquipmentReportStats
	{
		public TimeSpan MoveHours { get; set; }
		public TimeSpan MotoHours { get; set; }
		public TimeSpan WorkHours { get; set; }
		public TimeSpan StopHours { get; set; }
		public TimeSpan IdleHours { get; set; }
		public double Stage { get; set; }
	}

	public static class SpecialEquipmentStatsBuilder
	{
		public static SpecialEquipmentReportStats CalculateStats(this IEnumerable<SpecialRoutePeriod> periods)
		{
			SpecialEquipmentReportStats result = new SpecialEquipmentReportStats();
			TimeSpan workHours = TimeSpan.FromMinutes(0);
			TimeSpan stopHours = TimeSpan.FromMinutes(0);
			TimeSpan moveHours = TimeSpan.FromMinutes(0);
			TimeSpan idleHours = TimeSpan.FromMinutes(0);
			double sumStage = 0;

			foreach (SpecialRoutePeriod item in periods)
			{
				// ActiveWork is checked on its own, outside the Move/Stop/StopIdle chain, and
				// other period types are ignored. Move durations are summed unrounded, and only
				// their total is rounded.
				if (item.SpecialPeriodType == PeriodType.ActiveWork)
				{
					workHours += TimeFormatter.TimeRoundToSecond(item.Duration);
				}
				if (item.SpecialPeriodType == PeriodType.Move)
				{
					moveHours += item.Duration;
					sumStage += item.Distance;
				}
				else if (item.SpecialPeriodType == PeriodType.Stop)
				{
					stopHours += TimeFormatter.TimeRoundToSecond(item.Duration);
				}
				else if (item.SpecialPeriodType == PeriodType.StopIdle)
				{
					idleHours += TimeFormatter.TimeRoundToSecond(item.Duration);
				}
			}

			// Engine hours are work + move + idle, with stop time left out. Example: 1 h work, 30
			// min move and 10 min idle give 1:40:00.
			var motoHours = TimeFormatter.TimeRoundToSecond(workHours + moveHours + idleHours);
			result.MotoHours = TimeFormatter.TimeRoundToSecond(motoHours);
			result.WorkHours = TimeFormatter.TimeRoundToSecond(workHours);
			result.IdleHours = TimeFormatter.TimeRoundToSecond(idleHours);
			result.StopHours = TimeFormatter.TimeRoundToSecond(stopHours);
			result.MoveHours = TimeFormatter.TimeRoundToSecond(moveHours);
			result.Stage = Math.Round(sumStage, 1);

			return result;
		}
	}
}
