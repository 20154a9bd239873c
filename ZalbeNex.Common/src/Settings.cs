using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;

namespace ZalbeNex.Common
{
    /// <summary>
    /// The folder "Data" beside the program, where user layouts are kept.
    /// </summary>
    public static class DataFolder
    {
        public static string Path
        {
            get { return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"); }
        }

        public static bool DataFolderExists
        {
            get { return Directory.Exists(Path); }
        }

        /// <summary>
        /// The layouts' subfolder, created when first asked for.
        /// </summary>
        public static string DataLayoutFolder
        {
            get { return Directory.CreateDirectory(System.IO.Path.Combine(Path, "Layouts")).FullName; }
        }
    }

    /// <summary>
    /// The program's appSettings (App.config).
    /// </summary>
    public class AppSettingsHelper
    {
        public static readonly AppSettingsHelper AppSettings = new AppSettingsHelper();

        public NameValueCollection appSettings
        {
            get { return ConfigurationManager.AppSettings; }
        }
    }
}
