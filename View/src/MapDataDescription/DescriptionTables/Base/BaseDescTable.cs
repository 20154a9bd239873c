using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Resources;
using MapDataDescription.Types;
using NLog;

namespace MapDataDescription.DescriptionTables.Base
{
    /// <summary>
    /// What the description tables share: their text files in the Settings folder at the
    /// application's site of origin, the images beside them, and the parsing of type codes and
    /// categories.
    /// </summary>
    public abstract class BaseDescTable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The table's stream, or null when there is no such file.
        /// </summary>
        protected static Stream getTableStream(string tableName)
        {
            StreamResourceInfo resourceInfo = Application.GetRemoteStream(new Uri("Settings/" + tableName, UriKind.Relative));

            return resourceInfo == null ? null : resourceInfo.Stream;
        }

        /// <summary>
        /// The image named in a table, a PNG file in Settings/Images.
        /// </summary>
        protected static Uri createImageUri(string imageName)
        {
            return new Uri("pack://siteoforigin:,,,/Settings/Images/" + imageName + ".png");
        }

        /// <summary>
        /// A category by its name in Category, e.g. "Roads".
        /// </summary>
        protected static Category getCategory(string categoryName)
        {
            return (Category)Enum.Parse(typeof(Category), categoryName.Trim());
        }

        /// <summary>
        /// Reports a map object's type that its table does not describe.
        /// </summary>
        protected static void onDescTypeNotExist(string message)
        {
            Logger.Debug(message);
        }

        /// <summary>
        /// Parses a hex type code written as "0x2F" or "2F".
        /// </summary>
        protected static bool TryParseHex(string hex, out int value)
        {
            hex = hex.Trim();
            if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                hex = hex.Substring(2);
            }

            return int.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
        }
    }
}
