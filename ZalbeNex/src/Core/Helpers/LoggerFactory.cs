using NLog;

namespace ZalbeNex.Core
{
    /// <summary>
    /// The program's loggers.
    /// </summary>
    public static class LoggerFactory
    {
        /// <summary>
        /// The logger of the errors that the program catches and goes on after (the one of
        /// Program's unhandled exceptions).
        /// </summary>
        public static Logger GetExceptionLogger()
        {
            return LogManager.GetLogger("UnhandledExceptionLogger");
        }
    }
}
