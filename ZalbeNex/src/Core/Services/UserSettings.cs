using System.Configuration;

namespace ZalbeNex.Core.Services
{
    /// <summary>
    /// The user's choices that the program keeps between its runs: how the route player shows its graphs.
    /// </summary>
    internal sealed class UserSettings : ApplicationSettingsBase
    {
        private static readonly UserSettings DefaultInstance = (UserSettings)Synchronized(new UserSettings());

        public static UserSettings Default
        {
            get { return DefaultInstance; }
        }

        /// <summary>
        /// All the player's graphs on one chart.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShowAllGraphsOnOneChart
        {
            get { return (bool)this["ShowAllGraphsOnOneChart"]; }
            set { this["ShowAllGraphsOnOneChart"] = value; }
        }

        /// <summary>
        /// The player's graphs of calibrated values.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool CalibrateGraphValues
        {
            get { return (bool)this["CalibrateGraphValues"]; }
            set { this["CalibrateGraphValues"] = value; }
        }

        /// <summary>
        /// The player's graphs scaled to the same height.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool NormalizeGraphs
        {
            get { return (bool)this["NormalizeGraphs"]; }
            set { this["NormalizeGraphs"] = value; }
        }
    }
}
