using System;

namespace Scout.Common.Libraries.Data
{
    /// <summary>
    /// Carries the date that a date controller changed to.
    /// </summary>
    public class NewDateEventArgs : EventArgs
    {
        public NewDateEventArgs(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; private set; }
    }
}
