using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace ZalbeNex.SkywaveMessaging.Core
{
    /// <summary>
    /// Intervals as the user types them: "dd:hh:mm:ss", hours at most 23, minutes and seconds at most 59.
    /// </summary>
    public static class UserValueParser
    {
        /// <summary>
        /// The interval's seconds, or null when the text is no such interval.
        /// </summary>
        public static int? ParseTimespan(string text)
        {
            if (text == null)
                return null;
            var parts = text.Trim().Split(':');
            var values = new int[4];
            if (parts.Length != 4)
                return null;
            for (int i = 0; i < 4; i++)
            {
                if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out values[i]))
                    return null;
            }
            if (values[1] > 23 || values[2] > 59 || values[3] > 59)
                return null;
            return ((values[0] * 24 + values[1]) * 60 + values[2]) * 60 + values[3];
        }

        public static string FormatTimespan(int? seconds)
        {
            if (seconds == null)
                return null;
            var span = TimeSpan.FromSeconds(seconds.Value);
            return String.Format("{0:00}:{1:00}:{2:00}:{3:00}", span.Days, span.Hours, span.Minutes, span.Seconds);
        }
    }

    public static class CollectionExtensions
    {
        public static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }
    }
}
