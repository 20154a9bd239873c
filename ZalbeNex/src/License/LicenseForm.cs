/*
 * Shows a licence dialog that activates or unlocks a Manco.Licensing.License and reports the
 * outcome in lblInfo. The constructor first tries an automatic activation. If the licence is
 * already OK it sets an OK result; otherwise the form stays open and shows the expiry date when
 * the licence has expired. Three radio buttons switch the layout between internet, e-mail and web
 * modes by showing or hiding panels. ActivateButtonClick reads that panel visibility to decide
 * between activating with a typed key and unlocking with the unlock key. Either key path reverts
 * the licence when it fails.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Manco.Licensing;
using NLog;
using ZalbeNex.Core;
using ZalbeNex.Core.Events;
using ZalbeNex.Database;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.LicenseForms
{
    public class LicenseForm : BaseForm
    {
        /// <summary>
        /// Licence object supplied by the caller. Every activation, unlock, revert and system-code
        /// request made by the form goes through this one instance.
        /// </summary>
        private readonly Manco.Licensing.License _license;
        private readonly Logger _logger;
        private readonly string _internetActivationText;
        private readonly string _emailActivationText;
        private readonly string _webActivationText;
        private IContainer components;
        private PictureBox pictureBox1;
        private Telerik.WinControls.UI.RadPanel systemCodePanel;
        private Telerik.WinControls.UI.RadLabel label3;
        private Telerik.WinControls.UI.RadTextBox activationKeyTextBox;
        private Telerik.WinControls.UI.RadButton btnCopyToClipboard;
        private Telerik.WinControls.UI.RadTextBox systemKeyTextBox;
        private Telerik.WinControls.UI.RadLabel label1;
        private Telerik.WinControls.UI.RadGroupBox groupBox1;
        private Telerik.WinControls.UI.RadRadioButton rbtnInternetActivation;
        private Telerik.WinControls.UI.RadRadioButton rbtnEMailActivation;
        private Telerik.WinControls.UI.RadButton activateButton;
        private Telerik.WinControls.UI.RadButton btnContinue;
        private Telerik.WinControls.UI.RadLabel label2;
        private Telerik.WinControls.UI.RadLabel lblExpiration;
        private Telerik.WinControls.UI.RadTextBox unlockKeyTextBox;
        private Telerik.WinControls.UI.RadLabel lblInfo;
        private Telerik.WinControls.UI.RadButton productIdButton;
        private Telerik.WinControls.UI.RadRadioButton webActivationRadioButton;
        private Telerik.WinControls.UI.RadPanel productCodePanel;
        private Telerik.WinControls.UI.RadLabel label4;
        private Telerik.WinControls.UI.RadTextBox productCodeTextBox;
        private FlowLayoutPanel flowLayoutPanel1;
        private Telerik.WinControls.UI.RadPanel activationCodePanel;
        private bool _activated;

        public bool IsClose
        {
            get { return true; }
            set {  }
        }

#region Constructor
        /// <summary>
        /// Takes the licence the caller wants activated. The constructor may end the dialog before
        /// it is ever shown.
        /// </summary>
        public LicenseForm(Manco.Licensing.License aoLicense)
        {
            InitializeComponent();

            _license = aoLicense;
            _logger = LogManager.GetCurrentClassLogger();

            try
            {
                // Activate is attempted only when LicenseWorker.RequiredLicense returns true. Any
                // exception from either call returns at once, so the status checks below are
                // skipped and the form opens without expiry text.
                if (LicenseWorker.RequiredLicense())
                {
                    _license.Activate();
                }
            }
            catch
            {
                return;
            }

            // An OK status ends the dialog at once with an OK result. Any status other than OK or
            // Expired leaves the form open with no extra text.
            if (_license.Status == LicenseStatus.OK)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            else if (_license.Status == LicenseStatus.Expired)
            {
                lblExpiration.Text = "Lisansınız " + _license.ExpirationDate + " tarihinde sona erdi.";
            }
        }
#endregion

#region Fields

        public string UnlockKey
        {
            get { return "XXXXX-XXXXX-XXXXX-XXXXX"; }
        }

        public string ActivationKey
        {
            get { return "XXXXX-XXXXX-XXXXX-XXXXX"; }
        }

#endregion

#region Event handlers

        /// <summary>
        /// Chooses the path from panel visibility set by the radio handlers. The activation-code
        /// panel is visible only in e-mail mode, so internet and web modes both unlock with the
        /// text of unlockKeyTextBox.
        /// </summary>
        private void ActivateButtonClick(object sender, EventArgs e)
        {
            if (activationCodePanel.Visible)
            {
                EmailActivation();
            }
            else
            {
                try
                {
                    IsClose = false;
                    _license.Unlock(unlockKeyTextBox.Text);
                    IsClose = true;
                    SuccessfullMessage();
                }
                catch (Exception)
                {
                    IsClose = true;
                    ErrorMessage();
                    // Revert is called only on failure; a successful unlock keeps whatever state
                    // Unlock produced.
                    _license.Revert();
                }
            }
        }

        /// <summary>
        /// Activates with the key typed in activationKeyTextBox. On any exception the error text is
        /// shown first, then the licence is reverted.
        /// </summary>
        private void EmailActivation()
        {
            try
            {
                IsClose = false;
                _license.Activate(activationKeyTextBox.Text);
                IsClose = true;
                SuccessfullMessage();
            }
            catch (Exception)
            {
                IsClose = true;
                ErrorMessage();
                _license.Revert();
            }
        }

        private void ErrorMessage()
        {
            lblInfo.Text = "Clipboard'a kopyaladığınız aktivasyon kodu ile yeni kod kesecek keyleri eşleşmedi.\r\nAktivasyon kodu fatura hazırlayıcı ürünün kayıtlı olduğu bilgisayarın\r\nBilgi Merkezi - Sistem Yapılandırmasına girip\r\nSistem Kodlarını kopyala butonuna tıkladığınız da Sistem kodlarınıza kopyalanmış olacaktır.\r\nSistem kodlarınız, bu fatura hazırlayıcı'nın kayıtlı olduğu sisteme ait bilgilerini içerir. Sistem kodalarını \r\nProduct Code satırının altına en alta gelecek şekilde paraklıyarak alttaki aktivasyon keyi alacaktınız keyin \r\nkodunu kopyalıyarak bu ekranın open session butonun üstüne tıklıyınca sizden istenen bilgiler keyin içinde \r\nolduğu için\r\nprogram sizden\r\nLisans Key'inizi tekrar isteyecektir.\r\nLütfen tekrar deneyin.";
        }

        private void SuccessfullMessage()
        {
            lblInfo.Text = "Fatura hazırlayıcı ürünün online aktivasyonu başarılı olmuştur.";
        }

        /// <summary>
        /// Keyless activation. Unlike the two key paths, a failure here shows the error text but
        /// does not call Revert.
        /// </summary>
        private void InternetActivation()
        {
            try
            {
                IsClose = false;
                _license.Activate();
                IsClose = true;
                SuccessfullMessage();
            }
            catch (Exception)
            {
                IsClose = true;
                ErrorMessage();
            }
        }

        private void CopyToClipboardButtonClick(object sender, EventArgs e)
        {
            Clipboard.SetText(systemKeyTextBox.Text);
        }

        /// <summary>
        /// ToggleStateChanged also fires when a button is unchecked, so the IsChecked guard lets
        /// only the newly selected mode rearrange the layout. Internet mode hides the system-code
        /// and activation-code panels, which sends Activate down the unlock path.
        /// </summary>
        private void InternetActivationRadioButtonCheckedChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
            if (rbtnInternetActivation.IsChecked)
            {
                unlockKeyTextBox.ReadOnly = false;
                lblInfo.Text = _internetActivationText;
                label3.Visible = false;
                systemCodePanel.Visible = false;
                productCodePanel.Location = new Point(6, 81);
                productCodePanel.Size = new Size(476, 222);
                activationCodePanel.Visible = false;
            }
        }

        /// <summary>
        /// E-mail mode shows the activation-code panel, and ActivateButtonClick treats that
        /// visibility as the signal to call EmailActivation.
        /// </summary>
        private void EMailActivationRadioButtonCheckedChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
            if (rbtnEMailActivation.IsChecked)
            {
                lblInfo.Text = _emailActivationText;
                label3.Visible = true;
                systemCodePanel.Visible = true;
                productCodePanel.Location = new Point(6, 81);
                productCodePanel.Size = new Size(476, 222);
                activationCodePanel.Visible = true;
            }
        }

        private void ContinueButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Activate needs any non-empty text, but Continue needs exactly 42 characters. For
        /// example, a 41- or 43-character entry enables Activate yet leaves Continue disabled.
        /// </summary>
        private void UnlockKeyTextBoxTextChanged(object sender, EventArgs e)
        {
            activateButton.Enabled = unlockKeyTextBox.Text.Length > 0;

            btnContinue.Enabled = unlockKeyTextBox.Text.Length == 42;
        }

        /// <summary>
        /// Fills the product code box with the licence's system code when the user asks for it.
        /// </summary>
        private void ProductIdButtonClick(object sender, EventArgs e)
        {
            productCodeTextBox.Text = _license.SystemCode;
        }

        /// <summary>
        /// Web mode fills the product code from FileOperations.ReadHardwareProfile and shows the
        /// system-code panel. It keeps the activation-code panel hidden, so Activate takes the
        /// unlock path.
        /// </summary>
        private void WebActivationRadioButtonCheckedChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
            if (webActivationRadioButton.IsChecked)
            {
                label3.Visible = true;
                productCodeTextBox.Text = FileOperations.ReadHardwareProfile();
                systemCodePanel.Visible = true;
                productCodePanel.Location = new Point(6, 81);
                productCodePanel.Size = new Size(476, 222);
                lblInfo.Text = _webActivationText;
                activationCodePanel.Visible = false;
            }
        }
#endregion

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose, not from a finalizer, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, nests them in their panels and hooks all eight event handlers.
        /// SuspendLayout batches the additions, and ResumeLayout(false) re-enables layout without
        /// forcing an immediate pass.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            pictureBox1 = new PictureBox();
            systemCodePanel = new Telerik.WinControls.UI.RadPanel();
            label3 = new Telerik.WinControls.UI.RadLabel();
            activationKeyTextBox = new Telerik.WinControls.UI.RadTextBox();
            btnCopyToClipboard = new Telerik.WinControls.UI.RadButton();
            systemKeyTextBox = new Telerik.WinControls.UI.RadTextBox();
            label1 = new Telerik.WinControls.UI.RadLabel();
            groupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            rbtnInternetActivation = new Telerik.WinControls.UI.RadRadioButton();
            rbtnEMailActivation = new Telerik.WinControls.UI.RadRadioButton();
            activateButton = new Telerik.WinControls.UI.RadButton();
            btnContinue = new Telerik.WinControls.UI.RadButton();
            label2 = new Telerik.WinControls.UI.RadLabel();
            lblExpiration = new Telerik.WinControls.UI.RadLabel();
            unlockKeyTextBox = new Telerik.WinControls.UI.RadTextBox();
            lblInfo = new Telerik.WinControls.UI.RadLabel();
            productIdButton = new Telerik.WinControls.UI.RadButton();
            webActivationRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            productCodePanel = new Telerik.WinControls.UI.RadPanel();
            label4 = new Telerik.WinControls.UI.RadLabel();
            productCodeTextBox = new Telerik.WinControls.UI.RadTextBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            activationCodePanel = new Telerik.WinControls.UI.RadPanel();

            SuspendLayout();

            groupBox1.Controls.Add(rbtnInternetActivation);
            groupBox1.Controls.Add(rbtnEMailActivation);
            groupBox1.Controls.Add(webActivationRadioButton);

            rbtnInternetActivation.ToggleStateChanged += InternetActivationRadioButtonCheckedChanged;
            rbtnEMailActivation.ToggleStateChanged += EMailActivationRadioButtonCheckedChanged;
            webActivationRadioButton.ToggleStateChanged += WebActivationRadioButtonCheckedChanged;

            systemCodePanel.Controls.Add(label1);
            systemCodePanel.Controls.Add(systemKeyTextBox);
            systemCodePanel.Controls.Add(btnCopyToClipboard);
            btnCopyToClipboard.Click += CopyToClipboardButtonClick;

            activationCodePanel.Controls.Add(activationKeyTextBox);

            productCodePanel.Controls.Add(label4);
            productCodePanel.Controls.Add(productCodeTextBox);
            productCodePanel.Controls.Add(productIdButton);
            productCodePanel.Controls.Add(label2);
            productCodePanel.Controls.Add(unlockKeyTextBox);
            productIdButton.Click += ProductIdButtonClick;
            unlockKeyTextBox.TextChanged += UnlockKeyTextBoxTextChanged;

            flowLayoutPanel1.Controls.Add(lblExpiration);
            flowLayoutPanel1.Controls.Add(lblInfo);

            activateButton.Click += ActivateButtonClick;
            btnContinue.Click += ContinueButtonClick;

            Controls.Add(pictureBox1);
            Controls.Add(groupBox1);
            Controls.Add(productCodePanel);
            Controls.Add(systemCodePanel);
            Controls.Add(label3);
            Controls.Add(activationCodePanel);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(activateButton);
            Controls.Add(btnContinue);

            ResumeLayout(false);
        }
    }
}
