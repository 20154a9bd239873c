/*
 * Supplies the fuel-control module's licensing settings to the Manco.Licensing library and tries
 * to obtain a license as soon as an instance is created. The constructor calls
 * LicenseManager.Validate, passing this instance, whose ILicenseKeyProvider members report fixed
 * parameters, key, file name and flags. It then stamps the resulting license with the calling and
 * executing assemblies. Validation errors are logged rather than thrown, so the License property
 * and HttpServer must cope with a null license.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Web;
using Manco.Licensing;
using NLog;
using ZalbeNex.Data.Interfaces;
using License = Manco.Licensing.License;
using LicenseProvider = Manco.Licensing.LicenseProvider;

namespace ZalbeNex.FuelControl
{
    /// <summary>
    /// System.ComponentModel's LicenseManager reads this attribute to choose which provider type
    /// validates licenses for this class.
    /// </summary>
    [LicenseProvider(typeof(LicenseProvider))] 
    public class ModuleValidator : ILicenseKeyProvider, IModuleValidator
    {
        /// <summary>
        /// Stays null when validation in the constructor throws.
        /// </summary>
        private readonly License _license;
        public License License { get { return _license; } }
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
  
        public ModuleValidator()
        {
            try
            {
                // LicenseManager.Validate throws when no valid license is granted, which skips the
                // two assignments below.
                _license = (License)LicenseManager.Validate(typeof(ModuleValidator), this);
                // Called inside the constructor, so this is the assembly whose code created the
                // validator.
                _license.CallingAssembly = Assembly.GetCallingAssembly();
                _license.LicensedAssembly = Assembly.GetExecutingAssembly();
            }
            catch (Exception e)
            {
                // The exception is swallowed, so construction always succeeds; callers must check
                // License for null.
                _logger.Error(e);
            }
        }

        public string LicenseParameters
        {
            get { return @"<AaRcg.iinecsLno.nSM><Cemuoa>gRSA<ecVblHec<c>+6ttTfuxVQDfKhzLpT6jM4ohC0dFwIW39mxXSy9wqRhry16CYmzJI1TadyneQf6NHrlAP4l85+mkrEZqsicMBcfnlUZIG4m5WD7eeBuqLVg8nQrzbdzV1U1bFDUbQt5aS7PqAJohFYrGFWRMp47ZbYm7pOEetBo0gDe7uWalgZS=>/M>/D>>usaMytK1Sb/I>zufuMox/L=mz2d553RzNMJ8K4gelX7Cu7QMFXrEssnvfo4C+tZ5PO1+xt2jeAjJLpbVJAm6wQz=b/EPJ<bQJf4L4D63iWMDyBZfca4wJqmchNXrJBNCVirJbKfWdRD2Q3hUaKuOjf2Kr0rO/TlmN76adj5xpZJhO2+nlktMzVu=2<+DF>9Eyp>nunu>oQ<Bt/exooxe/tB<Qn>ensnQp5ER>Xu2aUyXK8Sj<6LCXZ>iovmlCw<1evlGVlekAnRu<SQX<Y=gJcjEcAv16jWHY1lxkJDl080AhB8kYr7F+48=Q<DILvVrme7>sMcdJlpsvuFBp9dVZ1m4eVc1nKpB31rDCG0NvLQv>F//=KQGT53p0fbFWZnkNUbMSyiJ7WdYdB53FHrBfdnwXur3fr7UwOny4wYHHjJ0Lo3iRGWadygpCYQRV+CqNeDBRX03>g<9s7lZdRMW<ksjvdVWsdevXOz2ukAM>nSo.Lncsneiig.RcAa</o>mrnt<nSiK/y=aPuI>xDCkwovJ79BvOzqOUzg95tDLF0nHTxFI2FomibWAkl/5r9/4kDAd8LNKFUlunrZuV+6fInLHAeTmnwW4juZLhQzO7jb8Tg6s/pnL2Iydf8Ih4Rggvbl+JR9rk1HqfTxla9SLJ+pWwlFo+gzD8vqMQQ1fhSO19dEt+b47+b>Lrat1nki<<DL<XP<EeFl5Vbe9ABRr<JsElidWMf<UMZ8EA+UR/+WrJz/bpf47V5msTqcieFWnNFiZtaN42KrnHsn4iisytu/qnXmhL=5<6DB>1DF>w4xIgwI9ul4ZBrkPmdJulwJ7WmODBlJXBcvBapYx3g/m1NuY5MMCT4mv7swFP1LVoj23Lwn7adBH7yAvGHOVzwZ=h/9QV<mxxorestlAdAM<>EnpnnpnE><IAvArtee>oFxy<aeDlMVAeaAtRt>6M9<nnymeoe/L>luyahy8KVSk/E>h/k=/wQnfa1qqMlN4XhWRsPh5axm3tf5aI7A2XQY=Y/+naehsSQZ<Bo0u+u1>At0HjB6TNwEmAVVgwaygbZc7JtC2k9>8<dPl<o=zzi507eT1jeD32v+O1EltPL9sidd8D0HRgXXv3FNJLcdEkyLRj8BH8SJ5Vxy+kYqWkq2EG0E4o8rx5Q3dwG8E+YPm>fu9uAoc/J=PzOkrf3rcQVKn6in"; }
        }

        public string LicenseKey
        {
            get { return @"PAAvAGUAIgAgAHcAZQBMAD0AVgBwAEYAMABOAEwAQgBuAD0AawBJADMAIgBFAD0AcwBOAHQAcQBLAD4AeQAgAEsAPQB5AEgAIgB2AFcAZgAvAEwANQBwAGQAIgBSAFYAaQAgADMAPQA0AHcAUwBMAA=="; }
        }

        public string LicenseFileName
        { 
            get { return "ZalbeNex.FuelControl.lic"; } 
        }

        /// <summary>
        /// Forwards to the license, or reads null and ignores writes when no license was obtained.
        /// </summary>
        public HttpServerUtility HttpServer
        {
            get { return _license == null ? null : _license.HttpServer; }
            set { if (_license != null) _license.HttpServer = value; }
        }

        /// <summary>
        /// The provider settings from here down are constants, except LicenseEdition.
        /// </summary>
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
            get { return 1;}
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


        /// <summary>
        /// A plain auto-property that nothing in this class reads or writes.
        /// </summary>
        public string LicenseEdition { get; set; }

        public string ModuleName
        {
            get { return "FuelControl"; }
        }

        /// <summary>
        /// Ignores mainLicense and returns false for every input.
        /// </summary>
        public bool Validate(License mainLicense)
        {
            return false;
        }

        public string ModuleDescription
        {
            // Human-readable module description, written in Russian.
            get { return "Модуль контроля топлива"; }
        }
    }
}
