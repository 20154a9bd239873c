/*
 * Checks the date extensions that place a moment in a period: the first day of its week under a
 * given culture, the start of its grouping period, and the nearer of the two period starts around
 * it. Week grouping reads the thread's current culture, so that test swaps the culture and
 * restores it in finally to keep other tests unaffected.
 */
using System;
using System.Globalization;
using System.Threading;
using AlvaTro.Windows.Stock.Data;
using AlvaTro.Windows.Stock.Util;
using Xunit;

namespace AlvaTroStock.Tests
{
    public class DateTimeExtensionsTests
    {
        /// <summary>
        /// Parses with the invariant culture, so the test strings read the same whatever the
        /// machine's culture.
        /// </summary>
        private static DateTime Date(string s)
        {
            return DateTime.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 2013-08-18 is a Sunday: en-US weeks start on Sunday, giving that same day, while ru-RU
        /// weeks start on Monday, giving 2013-08-12.
        /// </summary>
        [Theory]
        [InlineData("en-US", "2013-08-18 15:00", "2013-08-18")]
        [InlineData("ru-RU", "2013-08-18 15:00", "2013-08-12")]
        public void FirstDayOfWeekFollowsCulture(string culture, string date, string expected)
        {
            Assert.Equal(Date(expected), Date(date).GetFirstDayOfWeekDate(new CultureInfo(culture)));
        }

        [Fact]
        public void WeekGroupingTakesCurrentCultureOnlyWhenGregorian()
        {
            var saved = Thread.CurrentThread.CurrentCulture;
            // th-TH uses the Thai Buddhist calendar; this copy is set to start weeks on Monday,
            // yet the expected result is the Sunday itself, so the setting is not used.
            var thai = (CultureInfo)new CultureInfo("th-TH").Clone();
            thai.DateTimeFormat.FirstDayOfWeek = DayOfWeek.Monday;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                Assert.Equal(Date("2013-08-12"), Date("2013-08-18 15:00").GetGroupingDateTime(DataGroupingInterval.Week));
                Thread.CurrentThread.CurrentCulture = thai;
                Assert.Equal(Date("2013-08-18"), Date("2013-08-18 15:00").GetGroupingDateTime(DataGroupingInterval.Week));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        /// <summary>
        /// Raw, like Day, drops the time of day; August lies in the quarter that starts on July 1.
        /// </summary>
        [Theory]
        [InlineData(DataGroupingInterval.Raw, "2013-08-14")]
        [InlineData(DataGroupingInterval.Second, "2013-08-14 10:29:45")]
        [InlineData(DataGroupingInterval.Minute, "2013-08-14 10:29")]
        [InlineData(DataGroupingInterval.Hour, "2013-08-14 10:00")]
        [InlineData(DataGroupingInterval.Day, "2013-08-14")]
        [InlineData(DataGroupingInterval.Month, "2013-08-01")]
        [InlineData(DataGroupingInterval.Quarter, "2013-07-01")]
        [InlineData(DataGroupingInterval.Year, "2013-01-01")]
        public void GroupingDateTimeIsThePeriodStart(DataGroupingInterval interval, string expected)
        {
            Assert.Equal(Date(expected), Date("2013-08-14 10:29:45.5").GetGroupingDateTime(interval));
        }

        /// <summary>
        /// Halfway rounds up: 10:29:59 falls to 10:00 but 10:30 goes to 11:00. For Quarter,
        /// 2013-08-14 is 44 days after July 1 and 48 before October 1, so July 1 wins.
        /// </summary>
        [Theory]
        [InlineData(DataGroupingInterval.Hour, "2013-08-14 10:29:59", "2013-08-14 10:00")]
        [InlineData(DataGroupingInterval.Hour, "2013-08-14 10:30", "2013-08-14 11:00")]
        [InlineData(DataGroupingInterval.Day, "2013-08-14 12:00", "2013-08-15")]
        [InlineData(DataGroupingInterval.Month, "2013-08-17", "2013-09-01")]
        [InlineData(DataGroupingInterval.Quarter, "2013-08-14", "2013-07-01")]
        [InlineData(DataGroupingInterval.Year, "2013-08-14", "2014-01-01")]
        public void ClosestGroupingDateTimeIsTheNearerPeriodStart(DataGroupingInterval interval, string date, string expected)
        {
            Assert.Equal(Date(expected), Date(date).GetClosestGroupingDateTime(interval));
        }
    }
}
