using System;

namespace Scout.Common.Converting
{
    public static class UnixTimeConverter
    {
        /// <summary>
        /// Время начала отсчета unix-time
        /// </summary>
        public static DateTime OriginTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        /// <summary>
        /// Конвертирует int timestamp в DateTime.
        /// </summary>
        /// <param name="timestamp">Число секунд с 1 января 1970 г. по UTC</param>
        /// <returns>DateTime</returns>
        public static DateTime ConvertFromUnixTimestamp(this int timestamp)
        {
            // Every int widens to double exactly, so no seconds are lost.
            return ConvertFromUnixTimestamp((double)timestamp);
        }

        /// <summary>
        /// Конвертирует double timestamp в DateTime.
        /// </summary>
        /// <param name="timestamp">Число секунд с 1 января 1970 г. по UTC</param>
        /// <returns>DateTime</returns>
        public static DateTime ConvertFromUnixTimestamp(this double timestamp)
        {
            // The result inherits Kind Unspecified from OriginTime. Fractional seconds are kept.
            return OriginTime.AddSeconds(timestamp);
        }

        /// <summary>
        /// Конвертирует DateTime в unixtime.
        /// </summary>
        /// <param name="date">DateTime</param>
        /// <returns>Число секунд с 1 января 1970 г. по UTC</returns>
        public static double ConvertToUnixTimestamp(this DateTime date)
        {
            // The subtraction ignores Kind, so a local-time date is not shifted first. Floor
            // rounds down: 1.9 s gives 1, and -0.5 s gives -1.
            return Math.Floor((date - OriginTime).TotalSeconds);
        }


    }
}
