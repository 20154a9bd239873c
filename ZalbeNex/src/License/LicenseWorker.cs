using System;
using ZalbeNex.Core;

namespace ZalbeNex.LicenseForms
{
    /// <summary>
    /// What the licence window asks of the settings.
    /// </summary>
    public static class LicenseWorker
    {
        /// <summary>
        /// True when the settings ask for a new activation: the licence window then first tries to
        /// activate the licence online.
        /// </summary>
        public static bool RequiredLicense()
        {
            return Config.Instance.IsNewActivation;
        }
    }

    /// <summary>
    /// Reads what the web activation sends about this computer.
    /// </summary>
    public static class FileOperations
    {
        /// <summary>
        /// The computer's profile: its name, operating system and number of processors.
        /// </summary>
        public static string ReadHardwareProfile()
        {
            return string.Join(";", Environment.MachineName, Environment.OSVersion.ToString(), Environment.ProcessorCount.ToString());
        }
    }
}
