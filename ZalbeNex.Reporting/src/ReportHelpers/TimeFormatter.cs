/*
 * Extension helpers that render a TimeSpan in one of several report formats and strip sub-second
 * parts from times, plus a lazy enumerator of calendar days over a range.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZalbeNex.Data;

namespace ZalbeNex.Reporting.ReportHelpers
{
	public static class TimeFormatter
	{
		public static String ToString(this TimeSpan time, TimeFormatType formatType)
		{
			switch (formatType)
			{
				case TimeFormatType.DaysHMS:
					// For example, 1 day 2:03:04 gives "1.02:03:04", while a span under a day gets
					// no day prefix.
					var sb = new StringBuilder(time.Hours.ToString("00") + ":" + time.Minutes.ToString("00") + ":" +
					                              time.Seconds.ToString("00"));
					if (time.Days > 0)
					{
						sb = sb.Insert(0, time.Days + ".");
					}
					return sb.ToString();


				case TimeFormatType.HoursAndMinutes:
				case TimeFormatType.HoursMinutesSeconds:
					// ht is floored total hours, so 26.5 hours shows as "26:30". For a negative
					// non-integer value the cast truncates toward zero, so ht is decremented; for
					// example, -1.5 hours gives -2.
					var ht = (int)time.TotalHours;
					if ((ht - time.TotalHours) > 0)
					{
						ht--;
					}

					var fmt = formatType == TimeFormatType.HoursAndMinutes ? "{0}:{1}" : "{0}:{1}:{2}";

					return String.Format(fmt, 
						ht.ToString("00"),
						time.Minutes.ToString("00"),
						time.Seconds.ToString("00"));

				default:
					// Covers every format not handled above. For example, 26.5 hours gives "26.5
					// ч." for OnlyHours and "26.5 ч. (1.02:30:00)" for the others, with the
					// decimal separator taken from the current culture.
					var res = time.TotalHours.ToString("0.0") + " ч.";
					
					if (formatType == TimeFormatType.OnlyHours)
					{
						return res;
					}

					return String.Format("{0} ({1})", res, time);
			}
		}

		/// <summary>
		/// Удаляет милисекунды
		/// </summary>
		/// <param name="time"></param>
		/// <returns></returns>
		public static TimeSpan TimeRoundToSecond(this TimeSpan time)
		{
			if (time.Milliseconds == 0)
			{
				return time;
			}

			return time.Subtract(TimeSpan.FromMilliseconds(time.Milliseconds));
		}

		/// <summary>
		/// Удаление миллисекунд
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static DateTime TrimMilliseconds(this DateTime dt)
		{
			// Rebuilt from its components, so the result's Kind is Unspecified.
			return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, 0);
		}

		public static IEnumerable<DateTime> AllDatesBetween(DateTime start, DateTime end)
		{
			// Starts at midnight of start and yields each midnight up to end. For example, the
			// 10th at 15:00 through the 12th at 08:00 yields the 10th, 11th and 12th, and nothing
			// is yielded when end is before start's midnight.
			for(var day = start.Date; day <= end; day = day.AddDays(1))
			{
				yield return day;
			}
		}
	}
}
