/*
 * Obtains a license for the route control module from the .NET LicenseManager when an instance is
 * built, and answers the licensing library's questions through ILicenseKeyProvider with fixed
 * values. The constructor passes itself to the validation call, which lets the provider read the
 * properties below during that call. If validation throws, the error is logged and no license is
 * kept, and the HttpServer property checks for that case. Validate from IModuleValidator returns
 * false whatever it is given.
 */
#region
using System;
using System.ComponentModel;
using System.Reflection;
using System.Web;
using Manco.Licensing;
using NLog;
using ZalbeNex.Data.Interfaces;
using License = Manco.Licensing.License;
using LicenseProvider = Manco.Licensing.LicenseProvider;
#endregion
namespace ZalbeNex.RouteControl
{
    [LicenseProvider(typeof (LicenseProvider))]
    public class ModuleValidator : ILicenseKeyProvider, IModuleValidator
    {
        /// <summary>
        /// Set only in the constructor, and null when validation failed, so License can return
        /// null.
        /// </summary>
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
                // LicenseManager.Validate picks the provider from the LicenseProvider attribute on
                // this class and receives this instance; it throws when no license is granted, and
                // the cast expects the provider to return the Manco License type.
                _license = (License)LicenseManager.Validate(typeof(ModuleValidator), this);
                // GetCallingAssembly returns the assembly whose code constructed this object,
                // while GetExecutingAssembly returns the assembly holding this class.
                _license.CallingAssembly = Assembly.GetCallingAssembly();
                _license.LicensedAssembly = Assembly.GetExecutingAssembly();
            }
            catch (Exception e)
            {
                // Every exception, including a failed cast, is only logged, so construction never
                // fails and callers must check License for null.
                _logger.Error(e);
            }
        }

        #region ILicenseKeyProvider implimentation
        public string LicenseParameters
        {
            get
            {
                // Handed as-is to the licensing library; nothing here reads or changes it.
                return "<AaRcg.iinecsLno.nSM><Cemuoa>gRSA<eAVdlhee<p>I7XLzIll7F4JjONTM+o7YoaoFtfm0a99wyP+Ds7B6BJLNAtYzfM+DxlHS/oN6POUK4xiHx1rFqzz5iJldE2BZPf8evSSsQE5u4yYpF+58QPnCmHE6VX8dJ4Qhq9XltIdmfbHEuTuadsiMdeDfviPE5xjrEHMfyVcC1eyuxaagkS=>/M>/D>>uoasyiKLSp/X>Puiufo1/O=+4Jlzbp9VfkV0y9i6kMNUHl43BsE+iyjYY/MeeYXAjgpRfZTSFjgWVPbx/q+yvQS=k//Pw<bQ+PtVCyiLBLzkDFPcJmFJd2ceec7TogNb5EDmhhkBL2xUinnuUc89Nl7Bx9lkoZSVJbB32kZ2kYY0Ps9C3x+bwi+=j<tD6>4E8p>nunu>oQ<Bt/exooxe/tB<Qn>ensnQpaEQ>7ucaoyjKZSy<+LVXN>ooHmUCj<3enl+VIe6AxRE<0Qd<q=TXNN+H7xH5DqtLvw84YpS965OL/9YckMBAPc=I<LIsvErFeq>YMQdLlzscqq+h2xfoOXacJSai58QYg9oznimwWQe>3/+=CQFu6NIfqPgp0HbMhSFHJ7qY3hFcH4u6GuYgUlvQHvgwSZ8gY4XiXNUZ5KVodmldHFxDlERfWKjsdJw0S06Kycu>n<Bs5ltdqMB</MOWo1N75z3JxQkFPlM>nSo.Lncsneiig.RcAa</o>mrnt<nSiK/y=aIuS>yDmmt4UTpxpqW2lvaGZNZbwnRmMR+J6lj2E0GaW+ysjOL75rkX3fBDYzfehOoT4LrX8H4d/NCFzT9yw59W5ki0y7wpfUY2U8a2x6VTJIEpa19k/7Y9CAF/XyPx1tubGyEJyiaBWah2OPdgdvLMdKlD9RZrUJ2oXGPbjk7Z>mrqtTnki<<DL<XP<EeCloVzejAZRM<Osil7dUMa<Ec76GfWozC4tIVuL8HgZYbC5uoGFq0I/7UzlkVdKP1QwDrx7ER3rm50s2qjmF6=f<NDx>2D1>qOQjdE+c8YpLfY9xXj7yDAqJ5StI29hCb5+JoCeJi9+danlEytsOQENf6ypF86NiWpKmxCEmgKtv0OkTAqvWJQ7=8/fQZ<yxAoyestlAdAM<>EnpnnpnE><IAvArtee>o5xQ<ZeRlDVterABR4>hMX<HnImDoH/8>XulavyiK9SN/d>q/g=ZwnizGipJwRI9pLPJ4GB29ec8LhUY20iraA9=G/vnfeAsbQq<co5uTux>VNzh5LsmB/jboBZMj9niOC5LFaNGuO>/<FPD<p=NfLv2nKpvO6uaS1z9WSp+XoJi/Q3TOzu2b0zMTkH7Ke1GG602mm0fsrHFk8nk6tGMwotfKaDBuSjRrYuV5q423RP1>Wu3uIo8/5=WmlAG0gndEtBpGxk";
            }
        }

        public string LicenseKey
        {
            get
            {
                // Returned unchanged for the provider to use.
                return "PAAvAGUAIgAgAGMAZQBOAD0AVQBsAHQAWgBPADMAbABpAD0AWgBJAHQAIgBIAD0AUABRAEcAcABLAD4AeQAgAEsAPQB5AGcAIgArADYAUwBHAG4ATwBSAG4AIgBaAFYAUgAgAHAAPQA0AGcAbgA4AA==";
            }
        }

        public string LicenseFileName
        {
            get
            {
                // A fixed file name for the license, the same for every instance.
                return "ZalbeNex.RouteControl.lic";
            }
        }

        public HttpServerUtility HttpServer
        {
            // Forwards to the license when there is one; without it the getter yields null and the
            // setter quietly discards the value.
            get { return (_license == null) ? null : _license.HttpServer; }
            set { if (_license != null) _license.HttpServer = value; }
        }

        public bool BypassExpirationCheck
        {
            get
            {
                // This and the flags that follow are constants, so every instance reports the same
                // settings to the library.
                return true;
            }
        }

        public bool UseMachineKeyStore
        {
            get
            {
                return false;
            }
        }

        public bool EmbeddedOnly
        {
            get
            {
                return false;
            }
        }

        public bool BypassSignatureForEmbedded
        {
            get
            {
                return false;
            }
        }

        public int ServiceIndex
        {
            get
            {
                return 1;
            }
        }

        public int ProtectedStorage
        {
            get
            {
                return 0;
            }
        }

        public Assembly EmbeddedLicenseAssembly
        {
            get
            {
                return null;
            }
        }

        public bool UseMachineProtectedStorage
        {
            get
            {
                return false;
            }
        }

        public string UnlockKeyPrefix
        {
            get
            {
                return "SERC";
            }
        }

        /// <summary>
        /// The only settable provider value; nothing in this class assigns it.
        /// </summary>
        public string LicenseEdition { get; set; }

        public string ModuleName
        {
            get
            {
                return "RouteControl";
            }
        }

        #endregion

        public bool Validate(License mainLicense)
        {
            // Returns false for every argument, including null, and does not look at _license.
            return false;
        }

        public string ModuleDescription
        {
            // A fixed description string, returned unchanged.
            get { return "Модуль контроля расписания"; }
        }
    }
}
