using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Manco.Licensing;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.LicenseForms;
using ZalbeNex.Properties;

namespace ZalbeNex.Common
{
    /// <summary>
    /// The program's licence checks: the base licence of the program and the add-on modules it
    /// carries. A module's attribute in the base licence reads "edition#expiry" (see LicenseHelper).
    /// </summary>
    public static class Licensing
    {
        public const string StageControlLicName = "StageControl";
        public const string RouteModuleLicName = "RouteControl";
        public const string FuelModuleLicName = "FuelControl";
        public const string GisModuleLicName = "GIS";
        public const string ReadingOwnerApiModuleLicName = "ReadingOwnerApi";
        public const string ArmaLicName = "Arma";

        private static readonly string[] ModuleLicNames =
            {
                StageControlLicName, RouteModuleLicName, FuelModuleLicName, GisModuleLicName,
                ReadingOwnerApiModuleLicName, ArmaLicName
            };

        public static License GetBaseLicense()
        {
            return License.Load(typeof(Licensing).Assembly);
        }

        /// <summary>
        /// The edition the licence names.
        /// </summary>
        public static string GetLicenseType(License license)
        {
            return license.Attributes["Edition"];
        }

        /// <summary>
        /// "FloatingLicense" reads "floating license".
        /// </summary>
        public static string GetFriendlyLicenseTypeName(LicenseType type)
        {
            return Regex.Replace(type.ToString(), "(?<=[a-z])(?=[A-Z])", " ").ToLowerInvariant();
        }

        /// <summary>
        /// The data block of the base licence lists the modules bought.
        /// </summary>
        public static bool IsModuleIncluded(string moduleLicName, string dataBlock)
        {
            return dataBlock != null && dataBlock.Contains(moduleLicName);
        }

        /// <summary>
        /// A module is licensed when the valid base licence with this lock code and data block
        /// carries the module's attribute with an expiry not yet passed.
        /// </summary>
        public static bool ValidateModuleLicense(string lockCode, string dataBlock, out License moduleLicense, string moduleLicName)
        {
            moduleLicense = null;
            var license = GetBaseLicense();
            if (!license.Valid || license.Header == null || license.Header.Lock.Code != lockCode ||
                license.DataBlock != dataBlock || !license.Attributes.Contains(moduleLicName))
            {
                return false;
            }
            var parts = license.Attributes[moduleLicName].Split('#');
            DateTime expiry;
            if (parts.Length < 2 || !DateTime.TryParse(parts[1], out expiry) || expiry < DateTime.Now)
            {
                return false;
            }
            moduleLicense = license;
            return true;
        }

        /// <summary>
        /// True when a module the licence includes has no valid licence yet.
        /// </summary>
        public static bool HaveAnyMissingModuleLicense(License license)
        {
            License moduleLicense;
            return license.Valid && license.Header != null &&
                   ModuleLicNames.Any(name => IsModuleIncluded(name, license.DataBlock) &&
                                              !ValidateModuleLicense(license.Header.Lock.Code, license.DataBlock, out moduleLicense, name));
        }

        /// <summary>
        /// Shows the activation window of each module that the base licence includes and that has
        /// no valid licence yet.
        /// </summary>
        public static void ShowModuleActivationForm()
        {
            var license = GetBaseLicense();
            if (!license.Valid || license.Header == null)
            {
                return;
            }
            License moduleLicense;
            var validators = new IModuleValidator[]
                {
                    new StageControl.ModuleValidator(), new RouteControl.ModuleValidator(), new FuelControl.ModuleValidator()
                };
            foreach (var validator in validators.Where(v => IsModuleIncluded(v.ModuleName, license.DataBlock) &&
                !ValidateModuleLicense(license.Header.Lock.Code, license.DataBlock, out moduleLicense, v.ModuleName)))
            {
                // The window closes itself at once when the licence it loads is already valid.
                using (var form = new ModuleLicenseForm(validator))
                {
                    if (!form.IsDisposed)
                    {
                        form.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// The logo of the About window: Stage Control's own while that module is licensed, else the program's.
        /// </summary>
        public static Image GetModuleSpecificImage()
        {
            var license = GetBaseLicense();
            License moduleLicense;
            return license.Valid && license.Header != null &&
                   ValidateModuleLicense(license.Header.Lock.Code, license.DataBlock, out moduleLicense, StageControlLicName)
                ? Resources.StageControl
                : Resources.scout_logo_about;
        }
    }
}
