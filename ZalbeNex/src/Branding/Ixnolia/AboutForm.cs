/*
 * Builds an about dialog that lists licence status in a list view: one row for the base licence
 * and, only when that licence is valid, one row for each of six modules. The licence passed to the
 * constructor is kept in _license and decides the edition text and whether the module activation
 * button shows. The rows themselves come from the base licence that Licensing returns when the
 * list is filled. Each row is a Log value holding a status text and a logger method, which the
 * list view extension takes along with the product name. Buttons and links hand off to the brand's
 * web site, its support mail and the module activation form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Manco.Licensing;
using NLog;
using ZalbeNex.Common;
using ZalbeNex.Core;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Branding.Ixnolia
{
    // Inside the namespace, so that View's top-level namespace Log does not hide the type.
    using Log = ZalbeNex.Common.Log;

    internal partial class AboutForm : DialogBaseForm
    {
        /// <summary>
        /// Its Info, Warn and Error methods are passed into each row's Log value: Info for verified
        /// rows, Warn for a missing base licence, Error for both kinds of module failure.
        /// </summary>
        private readonly Logger _logger = Singleton<Log>.Instance.GetLogger("AboutForm");
        private readonly License _license;

        /// <summary>
        /// The license null check is handed to the logger's Expects before anything else runs. The
        /// logo is assigned after InitializeComponent, so it replaces whatever the designer put in
        /// pbLogo.
        /// </summary>
        public AboutForm(License license)
        {
            _logger.Expects(license != null);
            
            InitializeComponent();
            pbLogo.Image = Licensing.GetModuleSpecificImage();
            _license = license;
        }

        private void AboutFormLoad(object sender, EventArgs e)
        {
            // FillLicenseList is called only from here in this class.
            FillLicenseList();
        }

        /// <summary>
        /// The base row is added first, so it heads the list. Module rows follow only for a valid
        /// base licence, so an invalid one leaves a single row and leaves btnModuleActivation's
        /// visibility untouched.
        /// </summary>
        private void FillLicenseList()
        {
            /* Base License validation */
            var baseLic = Licensing.GetBaseLicense();
            Log baseLicColumn;
            if (baseLic.Valid)
            {
                // A valid row also carries the licence's expiration value and the header
                // expiration from GetExpiration. Its ColumnColor is reused below, so the edition
                // text and the row share one colour.
                baseLicColumn = new Log(Resources.Verified, _logger.Info, baseLic.Expiration, GetExpiration(baseLic));
                editionLabel.Visible = true;
                // The edition comes from _license, the constructor argument, not from baseLic. It
                // reads as the LicenseType resource, a colon and a space, then the type.
                editionLabel.Text = string.Format("{0}: {1}", SR.About.LicenseType,
                    Licensing.GetLicenseType(_license));
                SetBaseLicenseColumnForeColor(baseLicColumn.ColumnColor);
            }
            else
            {
                baseLicColumn = new Log(Resources.NotExisting, _logger.Warn);
                editionLabel.Visible = false;
            }
            lvwProducts.LogLicenseValidationResult(Resources.Ixnolia, baseLicColumn);
            if (baseLic.Valid)
            {
                FillModulesLicenseList(baseLic);
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue when the licence has no header, so a header-less licence still
        /// yields a value instead of throwing.
        /// </summary>
        private static DateTime GetExpiration(License lic)
        {
            return lic.Header != null ? lic.Header.Expiration : default(DateTime);
        }

        /// <summary>
        /// Adds the six module rows in this fixed order, which is their order in the list. The
        /// activation button's visibility is decided from _license, not from the lic argument used
        /// for the rows.
        /// </summary>
        private void FillModulesLicenseList(License lic)
        {
            FillModuleLicense(Licensing.StageControlLicName, lic, Resources.StageControl);
            FillModuleLicense(Licensing.RouteModuleLicName, lic, Resources.RouteModule);
            FillModuleLicense(Licensing.FuelModuleLicName, lic, Resources.FuelModule);
            FillModuleLicense(Licensing.GisModuleLicName, lic, Resources.GIS_Module);
            FillModuleLicense(Licensing.ReadingOwnerApiModuleLicName, lic, Resources.ReadingOwnerApi);
            FillModuleLicense(Licensing.ArmaLicName, lic, Resources.ArmaPanel);
            btnModuleActivation.Visible = Licensing.HaveAnyMissingModuleLicense(_license);
        }

        /// <summary>
        /// Requires lic.Header and its Lock to be non-null, unlike GetExpiration. A module key that
        /// validates gives Verified. A key that fails for a module the data block includes gives
        /// MissingActivationKey, and any other failure gives NotPurchased.
        /// </summary>
        private void FillModuleLicense(string moduleLicName, License lic, string moduleName)
        {
            Log licColumn;
            License moduleLic;

            // Lock code cannot change for modules, thus we use the one generated for the base module
            if (Licensing.ValidateModuleLicense(lic.Header.Lock.Code, lic.DataBlock, out moduleLic, moduleLicName))
            {
                licColumn = new Log(Resources.Verified, _logger.Info);
            }
            else
            {
                if (Licensing.IsModuleIncluded(moduleLicName, lic.DataBlock))
                {
                    licColumn = new Log(Resources.MissingActivationKey, _logger.Error);
                }
                else
                {
                    licColumn = new Log(Resources.NotPurchased, _logger.Error);
                }
            }
            lvwProducts.LogLicenseValidationResult(moduleName, licColumn);
        }

        private void webLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Browser.OpenURL(Branding.Ixnolia.WebSiteUrl);
        }

        private void mailLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Branding.Ixnolia.EmailSupport();
        }

        private void btnModuleActivation_Click(object sender, EventArgs e)
        {
            // The dialog is closed first. The activation form is then opened through Licensing,
            // with no owner passed from here.
            Close();
            Licensing.ShowModuleActivationForm();
        }

        private void btnChangeLicenseType_Click(object sender, EventArgs e)
        {
            // With a null or empty address the click does nothing. Otherwise the message format
            // gets the address as {0} and the friendly floating-licence name as {1}.
            string supportEmail = Branding.Ixnolia.Email;
            if (!string.IsNullOrEmpty(supportEmail))
            {
                Msg.Warning(this,
                    string.Format(SR.Licensing.ChangeLicenseTypeMessage, supportEmail,
                        Licensing.GetFriendlyLicenseTypeName(LicenseType.FloatingLicense)));
            }
        }

        private void lvwProducts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when an item is deselected, so the extension is
            // called in that case too.
            lvwProducts.ShowSelectedItemDetailsMessageBox();
        }

        #region Assembly Attribute Accessors

        public string AssemblyTitle
        {
            get { return Branding.Ixnolia.ProdName; }
        }

        public string AssemblyVersion
        {
            get { return Branding.Ixnolia.ProdVersion; }
        }

        public string AssemblyDescription
        {
            // Always the empty string.
            get { return ""; }
        }

        public string AssemblyProduct
        {
            // Same value as AssemblyTitle.
            get { return Branding.Ixnolia.ProdName; }
        }

        public string AssemblyCopyright
        {
            get { return Branding.Ixnolia.CopyrightText; }
        }

        public string AssemblyCompany
        {
            get { return Branding.Ixnolia.CopyrightSignature; }
        }
        #endregion
    }
}
