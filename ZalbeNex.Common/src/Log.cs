using System;
using System.Drawing;
using NLog;

namespace ZalbeNex.Common
{
    /// <summary>
    /// The program's loggers (through <see cref="Singleton{T}"/>), and one logged result: a status
    /// text shown in a list column, written through the given callback, with an optional validity period.
    /// </summary>
    public class Log
    {
        private readonly Action<string> _write;

        public Log()
        {
        }

        public Log(string text, Action<string> write)
        {
            Text = text;
            _write = write;
        }

        public Log(string text, Action<string> write, DateTime validFrom, DateTime validTo)
            : this(text, write)
        {
            ValidFrom = validFrom;
            ValidTo = validTo;
        }

        public string Text { get; private set; }
        public DateTime ValidFrom { get; private set; }
        public DateTime ValidTo { get; private set; }

        /// <summary>
        /// Red once the period has ended, otherwise green; a default end date means no known end.
        /// </summary>
        public Color ColumnColor
        {
            get { return ValidTo != default(DateTime) && ValidTo < DateTime.Now ? Color.Red : Color.Green; }
        }

        public Logger GetLogger(string name)
        {
            return LogManager.GetLogger(name);
        }

        /// <summary>
        /// Writes the text, prefixed by what it is about, through the callback.
        /// </summary>
        public void Write(string subject)
        {
            if (_write != null)
            {
                _write(string.Format("{0}: {1}", subject, Text));
            }
        }
    }
}
