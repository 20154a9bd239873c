/*
 * Supplies the settings for the Manco.Licensing library and obtains the module license when
 * constructed. The constructor asks LicenseManager.Validate for a license for this type, passing
 * itself as the instance, then records the calling and executing assemblies on the License it gets
 * back. If validation throws, the error is logged and _license stays null, which HttpServer and
 * License then reflect. The remaining members return fixed values for the ILicenseKeyProvider and
 * IModuleValidator members.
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

namespace ZalbeNex.SkywaveMessaging
{
    /// <summary>
    /// Names the provider class that LicenseManager.Validate uses to grant licenses for this type.
    /// </summary>
    [LicenseProvider(typeof(LicenseProvider))]
    public class ModuleValidator : ILicenseKeyProvider, IModuleValidator
    {
        private readonly License _license;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public ModuleValidator()
        {
            try
            {
                // The cast requires the provider to return a Manco License. Any exception,
                // including a refused license, is caught below.
                _license = (License) LicenseManager.Validate(typeof (ModuleValidator), this);
                // Called inside the constructor, GetCallingAssembly yields the assembly whose code
                // created this validator.
                _license.CallingAssembly = Assembly.GetCallingAssembly();
                _license.LicensedAssembly = Assembly.GetExecutingAssembly();
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so construction still succeeds, with a
                // null license.
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the same fixed string on every read. This class never parses it.
        /// </summary>
        public string LicenseParameters
        {
            get
            {
                return
                    "<AaRcg.iinecsLno.nSM><Cemuoa>gRSA<eAVHlseI</>YtZ39NeZp5/TC3bWFrawmIjmpX0f7BWMUGM+FOC0GEte6mLzzaS/iEfq1ISNMWG+ZfL979oZo2bW7KxMcwthc8q539t74nC66Zlqao9/60iq8Ak/mod93B1e78AiY6kSIr4nAz8SLm4A+nk5n/cvwiMgA82iFZLVSreguaaKg/S=>/M>/D>>uxaeyqK0SX/v>suAuNom/p=tSPVDA0q6sexEZuyKiiDKMxVCvYgo5LS2PxWP4zUS6xwLx25NeVYOhk690zpKUQN=s/MP6<WQBruf3ra90WfrsjSICsEMFhzQZ6RnCZNhv9tU+OEUCDiuO1kZ2JotgZspVFWMzdwoMb/wNPuIHNHmQzH0+INlchq=v<7Dj>lELp>nunu>oQ<Bt/exooxe/tB<Qn>ensnQpqE3>uuJaKyZKmSg<TLgXY>EoamiCS<5eildVRejAdRN<iQF<v=csHIIiRES2ZQNWNu1/h8X4E3zrgaQwpXKMYF=7<WITvnrcei>XMUdKl2sIquNqCnqPxFcO3eD4euXtxTBuDO4vhQV>n/Y=KQBuZ0YO0gPwWRyGozpJd0tB31y1umS44tOqa8V+qhcv8kzYQxRGl0V716wj/ZUR4pCsauZvkxWivtORVRREA7y>i<JsslQdDMP<asidq2MuC9mv/jFLdiM>nSo.Lncsneiig.RcAa</o>mrnt<nSiK/y=aZup>gD7HEzn6uU3TU0QAUmkWwCa1/munp6N8CoHdKOdet166kn9TCsmIaYuMMIC6ksXiGTdWZuTiJm/ws64abeAI/HDJOn7E0Tl/hbrxLYEg/GzNZv3PQSj4D5J+QYJKOaSLIi1hQkjH6ZyBEppAYzGeTH+pKsWOiurHhPhKxS>frEtVnEi<<DL<XP<XeflOV/ehAORF<NsAlGdNMj<w8l1v+euU4BKUxXgjy+4P2WcSZisgr2pLZmZpmWq1elci/7uab/dwQdW33R4gM=y<tDL>aDE>8xuAeV0rlTJ/Gszy4Ynao71S+QMMp3/YGa6g0JcJzkglgQMZ2q+jgWkptiaqie7bL1O6zNf6ZnVpKMxjLja4yQG=q/eQi<txDoqestlAdAM<>EnpnnpnE><IAvArtee>oNxv<ue5lAVreUAdRh>9M6<3ncmZoq/U>TuCaHyDKaSH/Y>J/Z=jwMJFVXRQtoaHRLDPFCFLAmVJzX27I6Z28A+=5/tnueesdQb<BoGuNuf>RylN2l3KVQHuoNkB3Tem3WuvjdYcRT>9<bPH<Z=nKkhaVkBUQgFJ04T/GoanQpCYkXhKbBhHd13Fdf/iixLVS5vjuGcH5qxBG/U6TrQkxhKJqa9sZ3rfhvxvGbZO5uPY>1uzuyoM/w=L6om8Mu5hJQ53JIx";
            }
        }

        public string LicenseKey
        {
            get
            {
                return
                    "PAAvAGUAIgAgAGsAZQAxAD0ASwA5ADAAOABhADEAVgB3AD0AUQBJADMAIgBzAD0AdgB2AEoAWgBLAD4AeQAgAEsAPQB5AE8AIgBYADIAUwBxAG0AWAB3AHAAIgAxAFYATwAgAEcAPQBiAFEASgBYAA==";
            }
        }

        public string LicenseFileName
        {
            get { return "ZalbeNex.Skywave.lic"; }
        }

        /// <summary>
        /// Passes through to the license. Reads give null and writes are ignored when validation
        /// failed.
        /// </summary>
        public HttpServerUtility HttpServer
        {
            get { return _license != null ? _license.HttpServer : null; }
            set
            {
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
            get { return null; }
        }

        public bool UseMachineProtectedStorage
        {
            get { return false; }
        }

        public License License
        {
            get { return _license; }
        }

        public string UnlockKeyPrefix
        {
            get { return "SEFC"; }
        }

        /// <summary>
        /// Auto-property that defaults to null. Nothing in this class reads or sets it.
        /// </summary>
        public string LicenseEdition { get; set; }

        public string ModuleName
        {
            get { return "SkywaveControl"; }
        }

        public string ModuleDescription
        {
            get { return "Модуль skywave"; }
        }

        /// <summary>
        /// Returns false for every mainLicense, null included.
        /// </summary>
        public bool Validate(License mainLicense)
        {
            return false;
        }
    }
}
