/*
 * Declares a date controller with current, fixed and dynamic dates, a read-only date for reports
 * and tracks, and events for changes of the current and fixed dates. Its methods derive a date for
 * a terminal from a first point date and a current date, change a date, and map dates over a
 * range.
 */
using System;
using System.Collections.Generic;
using Scout.Common.Libraries.Data;
using Scout.Common.Libraries.Helpers;
using ZalbeNex.Data.Terminals;

namespace ZalbeNex.Data.Demo.Abstract
{
    public interface ICurrentDateController
    {
        DateTime CurrentDate { get; set; }
        DateTime FixedDate { get; set; }
        DateTime CurrentDateForReportsAndTracks { get; }
        DateTime DynamicCurrentDate { get; set; }

        event EventHandler<NewDateEventArgs> OnDateChanged;
        event EventHandler<NewDateEventArgs> OnFixedDateChanged;

        DateTime GetDate(Terminal terminal, DateTime firstPointDate, DateTime currentDate);

        Cortege<DateTime, bool> GetDateToModify(Terminal terminal, DateTime firstPointDate, DateTime currentDate);

        /// <summary>
        /// Every argument after the date has a default of zero or false, so a caller may pass only
        /// the date.
        /// </summary>
        DateTime ChangeDate(DateTime dt, int year=0, int month=0, int day=0, bool b=false, bool fromPr=false);

        /// <summary>
        /// Returns a dictionary that maps each key date to another date for the range from begin to
        /// end.
        /// </summary>
        Dictionary<DateTime, DateTime> GetDateList(DateTime begin, DateTime end);
    }
}
