/*
 * Gets a license for this module from the .NET LicenseManager when constructed, then exposes fixed
 * settings through ILicenseKeyProvider and the module's identity through IModuleValidator. The
 * validated License is the only state, and HttpServer reads and writes through it only when
 * validation succeeded.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Reflection;
using ZalbeNex.Data.Interfaces;
using Manco.Licensing;
using NLog;
using License = Manco.Licensing.License;
using LicenseProvider = Manco.Licensing.LicenseProvider;

namespace ZalbeNex.StageControl
{
    /// <summary>
    /// LicenseManager.Validate creates the provider named here to check licenses for this type.
    /// </summary>
    [LicenseProvider(typeof(LicenseProvider))]
    public class ModuleValidator : ILicenseKeyProvider, IModuleValidator
    {
        private readonly License _license;
        public License License
        {
            get { return _license; }
        }

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public ModuleValidator()
        {
            try
            {
                // Passing this lets the provider read the settings below; Validate throws when no
                // valid license is granted.
                _license = (License) LicenseManager.Validate(typeof(ModuleValidator), this);
                // GetCallingAssembly gives the assembly whose code called this constructor.
                _license.CallingAssembly = Assembly.GetCallingAssembly();
                _license.LicensedAssembly = Assembly.GetExecutingAssembly();
            }
            catch (Exception ex)
            {
                // The error is logged, not rethrown, so the object still exists with _license null
                // and License returning null.
                _logger.Error(ex);
            }
        }

        public string LicenseParameters
        {
            get { return "LICENSE_PARAMETERS_PLACEHOLDER"; }
        }

        public string LicenseKey
        {
            get { return "LICENSE_KEY_PLACEHOLDER"; }
        }

        public string LicenseFileName
        {
            get { return "ZalbeNex.StageControl.lic"; }
        }

        public HttpServerUtility HttpServer
        {
            get
            {
                // Null when construction failed to obtain a license.
                return _license != null ? _license.HttpServer : null;
            }

            set
            {
                // A set with no license is dropped silently.
                if (_license != null)
                    _license.HttpServer = value;
            }
        }

        public bool BypassExpirationCheck
        {
            get { return true; }
        }

        public bool UseMachineKeyStore
        {
            get { return false; }
        }

        public bool EmbeddedOnly
        {
            get { return false; }
        }

        public bool BypassSignatureForEmbedded
        {
            get { return false; }
        }

        public int ServiceIndex
        {
            get { return 1; }
        }

        public int ProtectedStorage
        {
            get { return 0; }
        }

        public Assembly EmbeddedLicenseAssembly
        {
            get { return null;  }
        }

        public bool UseMachineProtectedStorage
        {
            get { return false; }
        }

        public string UnlockKeyPrefix
        {
            get { return "SESC"; }
        }

        public string LicenseEdition { get; set; }

        public string ModuleName
        {
            get { return "StageControl"; }
        }

        public bool Validate(License mainLicense)
        {
            // Returns false for every mainLicense, including null.
            return false;
        }

        public string ModuleDescription
        {
            get { return "Контроль соблюдения правил"; }
        }
    }
}
