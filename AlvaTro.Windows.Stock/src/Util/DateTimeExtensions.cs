/*
 * Snaps dates to the period boundaries of a data grouping interval. GetGroupingDateTime truncates
 * a date to the start of its period. GetClosestGroupingDateTime picks the nearer of that start and
 * the next period's start. Week periods begin on the culture's first day of the week.
 */
using System;
using AlvaTro.Windows.Stock.Data;
using System.Threading;
using System.Globalization;

namespace AlvaTro.Windows.Stock.Util
{
    /// <summary>
    /// Contains different methods for DateTime
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Gets first day of week date
        /// </summary>
        /// <param name="date">Date</param>
        public static DateTime GetFirstDayOfWeekDate(this DateTime date)
        {
            CultureInfo currentCulture;
            // Cultures whose current calendar is not Gregorian fall back to en-US, whose first day
            // of the week is Sunday.
            if (Thread.CurrentThread.CurrentCulture.Calendar is GregorianCalendar)
            {
                currentCulture = Thread.CurrentThread.CurrentCulture;
            }
            else
            {
                currentCulture = new CultureInfo("en-US");
            }
            return GetFirstDayOfWeekDate(date, currentCulture);
        }

        /// <summary>
        /// Gets first day of week date
        /// </summary>
        /// <param name="date">Date</param>
        /// <param name="culture">Culture info</param>
        public static DateTime GetFirstDayOfWeekDate(this DateTime date, CultureInfo culture)
        {
            // DayOfWeek runs from Sunday = 0 to Saturday = 6. With Monday first, a Wednesday (3)
            // goes back 2 days, and a Sunday (0) gives −1 + 7 = 6 days back.
            int firstDayOfWeek = (int)culture.DateTimeFormat.FirstDayOfWeek;
            int currentDayOfWeek = (int)date.DayOfWeek;

            int daysToRemove = currentDayOfWeek - firstDayOfWeek;
            if (daysToRemove < 0)
            {
                daysToRemove += 7;
            }
            // Date drops the time, so the result is midnight of the week's first day.
            return date.AddDays(-daysToRemove).Date;    
        }

        /// <summary>
        /// Gets date and time matching with current data grouping interval
        /// </summary>
        /// <param name="date">Date</param>
        /// <param name="groupingInterval">Data grouping interval</param>
        public static DateTime GetGroupingDateTime(this DateTime date, DataGroupingInterval groupingInterval)
        {
            switch (groupingInterval)
            {
                default:
                    // Day and any other interval value truncate to midnight.
                    return new DateTime(date.Year, date.Month, date.Day);
                case DataGroupingInterval.Year:
                    return new DateTime(date.Year, 1, 1);
                case DataGroupingInterval.Quarter:
                    // For August (8), (7 / 3) * 3 + 1 = 7 gives 1 July, the first day of the
                    // quarter.
                    return new DateTime(date.Year, ((date.Month - 1) / 3) * 3 + 1, 1);
                case DataGroupingInterval.Month:
                    return new DateTime(date.Year, date.Month, 1);
                case DataGroupingInterval.Week:
                    return date.GetFirstDayOfWeekDate();
                case DataGroupingInterval.Hour:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0);
                case DataGroupingInterval.Minute:
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
                case DataGroupingInterval.Second:
                    // Drops milliseconds, so a Second grouping is truncated to whole seconds.
                    return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
            }
        }

        /// <summary>
        /// Gets closest date time grouping period matching with current data grouping interval
        /// </summary>
        /// <param name="date">Date</param>
        /// <param name="groupingInterval">Data grouping interval</param>
        public static DateTime GetClosestGroupingDateTime(this DateTime date, DataGroupingInterval groupingInterval)
        {
            // For Hour at 10:40, the period start is 10:00 and the next is 11:00. The distances
            // are 40 and 20 minutes, so 11:00 is returned.
            DateTime groupingDateTime = date.GetGroupingDateTime(groupingInterval);
            DateTime closestGroupingDateTime = groupingDateTime;

            switch (groupingInterval)
            {
                default:
                    closestGroupingDateTime = groupingDateTime.AddDays(1);
                    break;
                case DataGroupingInterval.Year:
                    closestGroupingDateTime = groupingDateTime.AddYears(1);
                    break;
                case DataGroupingInterval.Quarter:
                    closestGroupingDateTime = groupingDateTime.AddMonths(3);
                    break;
                case DataGroupingInterval.Month:
                    closestGroupingDateTime = groupingDateTime.AddMonths(1);
                    break;
                case DataGroupingInterval.Week:
                    closestGroupingDateTime = groupingDateTime.AddDays(7);
                    break;
                case DataGroupingInterval.Hour:
                    closestGroupingDateTime = groupingDateTime.AddHours(1);
                    break;
                case DataGroupingInterval.Minute:
                    closestGroupingDateTime = groupingDateTime.AddMinutes(1);
                    break;
                case DataGroupingInterval.Second:
                    closestGroupingDateTime = groupingDateTime.AddSeconds(1);
                    break;
            }

            // The comparison is strict, so a date exactly halfway between the two boundaries
            // returns the next period.
            if ((date - groupingDateTime) < (closestGroupingDateTime - date))
            {
                return groupingDateTime;
            }
            return closestGroupingDateTime;
        }
    }
}
