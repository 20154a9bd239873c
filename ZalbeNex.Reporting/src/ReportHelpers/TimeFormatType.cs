namespace ZalbeNex.Reporting.ReportHelpers
{
    public enum TimeFormatType
    {
        /// <summary>
        /// DefaultTimeView is zero, so an unset format falls back to it.
        /// </summary>
        DefaultTimeView,
        OnlyHours,
        HoursAndFullTime,
        HoursAndMinutes,
        HoursMinutesSeconds,
        /// <summary>
        /// Days, then hours, minutes and seconds: 1.02:03:04.
        /// </summary>
        DaysHMS
    }
}
