using System.Collections.Generic;

namespace ZalbeNex.Common
{
    /// <summary>
    /// The minutes of an hour that a time picker offers: from the first to the last, a step apart.
    /// </summary>
    public class MinuteArray
    {
        private readonly List<int> _minutes = new List<int>();

        public MinuteArray(int first, int last, int step)
        {
            for (int minute = first; minute <= last; minute += step)
                _minutes.Add(minute);
        }

        /// <summary>
        /// The minutes to add to the given minute to reach the offered minute at or before it: zero or less
        /// (nothing when no offered minute comes before it).
        /// </summary>
        public int Down(int minute)
        {
            int down = 0;
            foreach (var offered in _minutes)
            {
                if (offered <= minute)
                    down = offered - minute;
            }
            return down;
        }
    }
}
