using NLog;
using ZalbeNex.Core;

namespace ZalbeNex
{
    /// <summary>
    /// Loads the program's settings (Config) at start: from Config\ZalbeNex.pref beside the program,
    /// or, when that file is absent, the defaults, which are then written to it.
    /// </summary>
    internal static class ConfigLoader
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Touching the gate runs its static constructor, which loads the settings once, whoever
        /// touches it first.
        /// </summary>
        internal static class StartupGate
        {
            static StartupGate()
            {
                // Reading the culture reads the settings: Config.Instance loads them on first use.
                Logger.Info("Settings of {0} loaded, culture {1}", Config.FileName, Config.CultureInfo.Name);
            }

            public static void Touch()
            {
            }
        }
    }
}
