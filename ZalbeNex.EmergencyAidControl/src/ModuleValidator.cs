/*
 * Validates this module's license when an instance is created, using the .NET LicenseManager,
 * which creates the provider named by the class attribute and reads key material and settings from
 * this instance's ILicenseKeyProvider members. The constructor keeps the returned License and
 * records the calling and executing assemblies on it. If validation throws, the error is logged
 * and the License property stays null. HttpServer forwards to that license and handles the null
 * case, while most other members return fixed values that describe the module.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Manco.Licensing;
using NLog;
using ZalbeNex.Data.Interfaces;
using License = Manco.Licensing.License;

namespace ZalbeNex.EmergencyAidControl
{
    /// <summary>
    /// LicenseManager.Validate reads this attribute to find which provider type to create for
    /// ModuleValidator.
    /// </summary>
    [LicenseProvider(typeof(Manco.Licensing.LicenseProvider))]
    public class ModuleValidator: ILicenseKeyProvider, IModuleValidator
    {
        private readonly License _license;
        public License License { get { return _license; } }
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public ModuleValidator()
        {
            try
            {
                // Passing this lets the provider read the key members below; the cast expects the
                // provider to return the library's License type.
                _license = (License)LicenseManager.Validate(typeof(ModuleValidator), this);
                // GetCallingAssembly gives the assembly of the code that called this constructor,
                // not this module's own assembly.
                _license.CallingAssembly = Assembly.GetCallingAssembly();
                _license.LicensedAssembly = Assembly.GetExecutingAssembly();
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so construction still succeeds and
                // callers have to check License for null.
                _logger.Error(e);
            }
        }

        #region Implementation of ILicenseKeyProvider
        public string LicenseParameters
        {
            // This text is handed to the provider exactly as written; nothing in this class reads
            // or changes it.
            get { return @"<AaRcg.iinecsLno.nSM><Cemuoa>gRSA<eUV1lveX<3>651hE1NSrMtkyW0D7O1FegwtVrVOznYSiKW4Ymru8qxXQAKGUk15SC+uUdqpfYPyKqn7Tf6b4XfRGFLokYiOvKf54ISamtvKBcHf7tZiN406dt0mYkMpRvz+lHp0aCWclEsxj09ZRYylMfOYQEepwm3ArFl74MfXPbeHuqaugqS=>/M>/D>>uIaqydKpSy/O>suouTo1/D=wpC71uWc6+FZB0OYlfVND3RUzUz2Xr3rGJ4c8ZGp/W7DK2iGbMXB3Jd+f15xU7QS=l/ZPF<qQMYBy+lHAVrPc1FhLL+gpx6iPh8OqZmKh6GUpvIyN7QmVdx4O2GiEgeHeg4z6EcxDkDrKXmL/CAr3PGUO2whFD2o=z<zDe>BE/p>nunu>oQ<Bt/exooxe/tB<Qn>ensnQpkE9>Mufa+yGK4SX<XLrXJ>/oQmAC4<CeZlLVeeeA/Rj<xQp<Z=mFy5QWTjbPRhyMpWRhV0TxDBemkB5/QMSZ/e=r<fIhvKr+eC>5MUdmlDsKp/6PZWz2cNjCM4PAA5orIhE8IDqxfQA>4//=aQ/7FyTn7mlN4yY/h5KI0BQIJVqTdP8KSzECGmx8F/bmJhC51jXEKDjzmMb0uZQUBLUKiUltEe98wDW3xmG63W0>O<LsylgdMMB<p0i17W5G5FEXCwZ/nuM>nSo.Lncsneiig.RcAa</o>mrnt<nSiK/y=aYuG>WDWiHd6CYEKB5/4aRTvOZUUX9WHrXAOQ0F2a4niqBvEgM+o5CRlKv5god6jksQtgEAdGh8dGOdfl6WgjgjNg1LNeA+LoHoKx0XET6d6hpQ6e5f9a5Qj7WZFQVciM2BIpP2mApNKINJDzcHFl2ILJbtLQNKsfN6wv7wyNFj>Lr1tsnEi<<DL<XP<VeLl9V6eVAGR6<ss+lQd/MT<1ELCxSfLa1/OLXTxmVpWBxWS0pqIZOGoUeM8TgjJ60otHVwzuUWN3Fdaz+BuOZ=x<BDT>lDh>P6UDe6oTAhXfn6B8KQVmaG/YGFmpavX6zL5PgpA58vU/NrqKQ4RltGV5kxvxewjD00l8wRNF6P3lgiO2GSgi9QG=d/sQM<NxGo2estlAdAM<>EnpnnpnE><IAvArtee>oXxA<veWlyVSeaAoR/>eMt<gnmmKo+/E>quCaqycKJSR/h>r/r=FQJMqTLY+IUWv3m2scWytQhHrudrSpH3Fngp=O/enkeHsjQV<4oxu+ur>En6z4QCjTbMTNNwX+ha0BVclnSNc8X>a<ePg<d=s2xeS2Arr7fMm4izSr8GQtYVGorBT4h4bvvWg/AaTkkzLILR/gr2v3r48hupV2wsCRU5TKmhXIep0DHNCsAB21XPK>Du6udoA/y=IMVUzrQFAdSc86pU"; }
        }
        public string LicenseKey
        {
            get { return @"PAAvAGUAIgAgAHMAZQBwAD0AaQBkAEIARAAzADcASABXAD0AdABJADkAIgBTAD0AYgBYAFcAVQBLAD4AeQAgAEsAPQB5AFoAIgBjAEwAbQAvAEsAMwBGAGQAIgBDAFYATwAgAEcAPQB6AFEAOAB0AA=="; }
        }
        /// <summary>
        /// The provider decides where this file name is looked up.
        /// </summary>
        public string LicenseFileName
        {
            get { return @"ZalbeNex.EmergencyAid.lic"; }
        }
        public System.Web.HttpServerUtility HttpServer
        {
            // Both accessors guard against null because a failed validation in the constructor
            // leaves _license unset.
            get { return _license == null ? null : _license.HttpServer; }
            set { if (_license != null) _license.HttpServer = value; }
        }
        /// <summary>
        /// The option flags below are fixed constants, so every instance gives the provider the
        /// same settings.
        /// </summary>
        public bool BypassExpirationCheck
        {
            get { return false; }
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
            get { return null; }
        }
        public bool UseMachineProtectedStorage
        {
            get { return false; }
        }
        public string UnlockKeyPrefix
        {
            get { return "SEFC"; }
        }
        #endregion

        /// <summary>
        /// Nothing in this class assigns this value; it holds whatever the caller sets.
        /// </summary>
        public string LicenseEdition { get; set; }

        public string ModuleName 
        { get { return "EmergencyAidControl"; }}
        public bool Validate(License mainLicense)
        { return false; }

        public string ModuleDescription
        { get { return @"Модуль маршрутных заданий"; } }
    }
}
