/*
 * Exposes one shared NLog logger, named by the UnhandledExceptionLogger app setting.
 */
using NLog;
using ZalbeNex.Common;


namespace ZalbeNex.Core.Helpers
{
    public class ExceptionLogger
    {
        public static readonly Logger UnhandledExceptionLogger = LogManager.GetLogger(AppSettingsHelper.AppSettings.appSettings["UnhandledExceptionLogger"]);
    }
}
