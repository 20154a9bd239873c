/*
 * Shows an activation dialog for one module described by an IModuleValidator, backed by a licence
 * loaded in the constructor. A licence that is already OK ends the dialog with an OK result; any
 * other licence is reverted and the user picks internet, e-mail or unlock activation.
 * ActivateButtonClick routes by panel visibility and the internet radio button. Every successful
 * path shows a success message and closes the form, while failures show a generic error. Key-based
 * failures also revert the licence, and the e-mail path additionally runs the validator against
 * the activated licence.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Manco.Licensing;
using NLog;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.LicenseForms
{
    public class ModuleLicenseForm : BaseForm
    {
        private readonly string _internetActivationText;
        private readonly string _emailActivationText;
        private readonly string _webActivationText;
        private readonly Manco.Licensing.License _license;
        private readonly IModuleValidator _validator;
        private readonly Logger _logger;
        private IContainer components;
        private Telerik.WinControls.UI.RadGroupBox groupBox1;
        private Telerik.WinControls.UI.RadRadioButton internetActivationRadioButton;
        private Telerik.WinControls.UI.RadRadioButton emailActivationRadioButton;
        private Telerik.WinControls.UI.RadButton activateButton;
        private Telerik.WinControls.UI.RadButton cancelButton;
        private Telerik.WinControls.UI.RadLabel label2;
        private Telerik.WinControls.UI.RadTextBox unlockKeyTextBox;
        private Telerik.WinControls.UI.RadLabel lblInfo;
        private PictureBox pictureBox1;
        private Telerik.WinControls.UI.RadLabel ProductNameLabel;
        private Telerik.WinControls.UI.RadRadioButton webActivationRadioButton;
        private FlowLayoutPanel flowLayoutPanel1;
        private Telerik.WinControls.UI.RadPanel productCodePanel;
        private Telerik.WinControls.UI.RadLabel label4;
        private Telerik.WinControls.UI.RadTextBox productCodeTextBox;
        private Telerik.WinControls.UI.RadButton productIdButton;
        private Telerik.WinControls.UI.RadPanel activationCodePanel;
        private Telerik.WinControls.UI.RadTextBox activationKeyTextBox;
        private Telerik.WinControls.UI.RadLabel label3;
        private Telerik.WinControls.UI.RadPanel systemCodePanel;
        private Telerik.WinControls.UI.RadButton copyToClipboardButton;
        private Telerik.WinControls.UI.RadTextBox systemKeyTextBox;
        private Telerik.WinControls.UI.RadLabel label1;

        #region Constructor
        /// <summary>
        /// Sets the module name label from the validator before loading. Loading tries the
        /// executing assembly first and falls back to the validator's assembly. If that also fails,
        /// its exception propagates and construction fails.
        /// </summary>
        public ModuleLicenseForm(IModuleValidator validator)
        {
            InitializeComponent();

            _validator = validator;

            ProductNameLabel.Text = validator.ModuleDescription;

            _logger = LogManager.GetCurrentClassLogger();
            try
            {
                _license = Manco.Licensing.License.Load(Assembly.GetExecutingAssembly());
            }
            catch
            {
                try
                {
                    _license = Manco.Licensing.License.Load(validator.GetType().Assembly);
                }
                catch
                {
                    throw;
                }
            }

            // Any status other than OK is reverted here, before the user can start an activation.
            if (_license.Status == LicenseStatus.OK)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            _license.Revert();
        }
        #endregion

        #region Fields

        public string UnlockKey { get { return "XXXXX-XXXXX-XXXXX-XXXXX"; } }

        public string ActivationKey { get { return "XXXXX-XXXXX-XXXXX-XXXXX"; } }

        #endregion

        #region Event handlers

        /// <summary>
        /// E-mail activation wins when the activation-code panel is visible. Otherwise a checked
        /// internet button selects keyless activation, and any remaining state unlocks with the
        /// unlock key.
        /// </summary>
        private void ActivateButtonClick(object sender, EventArgs e)
        {
            if (activationCodePanel.Visible)
            {
                EmailActivation();
            }
            else if (internetActivationRadioButton.IsChecked)
            {
                InternetActivation();
            }
            else
            {
                try
                {
                    _license.Unlock(unlockKeyTextBox.Text);
                    ShowSuccessfullMessage();
                    Close();
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, not its type or stack trace.
                    _logger.Error(ex.Message);
                    ShowErrorMessage();
                    _license.Revert();
                }
            }
        }

        /// <summary>
        /// Keyless activation. A failure logs the message and shows the error, but the licence is
        /// not reverted.
        /// </summary>
        private void InternetActivation()
        {
            try
            {
                _license.Activate();
                ShowSuccessfullMessage();
                Close();
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
                ShowErrorMessage();
            }
        }

        /// <summary>
        /// Validate runs after Activate inside the same try, so a key that activates but fails
        /// module validation still shows the error and reverts. This catch logs nothing.
        /// </summary>
        private void EmailActivation()
        {
            try
            {
                _license.Activate(activationKeyTextBox.Text);
                _validator.Validate(_license);
                ShowSuccessfullMessage();
                Close();
            }
            catch
            {
                ShowErrorMessage();
                _license.Revert();
            }
        }

        private void ShowErrorMessage()
        {
            lblInfo.Text = "Operation could not be completed";
        }

        private void ShowSuccessfullMessage()
        {
            lblInfo.Text = "Congratulations! Now you can use Scout";
        }

        /// <summary>
        /// Sets an OK result, which ends the dialog when it is shown modally.
        /// </summary>
        private void CancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Only gates the Activate button: any non-empty text enables it.
        /// </summary>
        private void UnlockKeyTextBoxTextChanged(object sender, EventArgs e)
        {
            activateButton.Enabled = unlockKeyTextBox.Text.Length > 0;
        }

        private void ProductIdButtonClick(object sender, EventArgs e)
        {
            productCodeTextBox.Text = _license.SystemCode;
        }

        private void CopyToClipboardButtonClick(object sender, EventArgs e)
        {
            Clipboard.SetText(systemKeyTextBox.Text);
        }

        private void WebActivationRadioButtonCheckedChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
        }

        /// <summary>
        /// Besides rearranging the layout for internet mode, this sets DialogResult, which ends a
        /// modal dialog with OK as soon as the option is chosen. The IsChecked guard skips the
        /// event raised on uncheck.
        /// </summary>
        private void InternetActivationRadioButtonCheckedChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
            if (internetActivationRadioButton.IsChecked)
            {
                unlockKeyTextBox.ReadOnly = false;
                lblInfo.Text = _internetActivationText;
                label3.Visible = false;
                systemCodePanel.Visible = false;
                productCodePanel.Location = new System.Drawing.Point(6, 81);
                productCodePanel.Size = new System.Drawing.Size(476, 222);
                activationCodePanel.Visible = false;
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// E-mail mode shows the activation-code panel, which makes ActivateButtonClick call
        /// EmailActivation.
        /// </summary>
        private void EMailActivationRadioButtonCheckedChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
            if (emailActivationRadioButton.IsChecked)
            {
                lblInfo.Text = _emailActivationText;
                label3.Visible = true;
                systemCodePanel.Visible = true;
                productCodePanel.Location = new System.Drawing.Point(6, 81);
                productCodePanel.Size = new System.Drawing.Size(476, 222);
                activationCodePanel.Visible = true;
            }
        }
        #endregion

        /// <summary>
        /// Releases the designer container only on an explicit Dispose, then defers to the base
        /// form.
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
        /// Builds and nests the controls and wires every handler, including the web option's empty
        /// one. Layout is suspended during the additions and resumed without an immediate pass.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            groupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            internetActivationRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            emailActivationRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            activateButton = new Telerik.WinControls.UI.RadButton();
            cancelButton = new Telerik.WinControls.UI.RadButton();
            label2 = new Telerik.WinControls.UI.RadLabel();
            unlockKeyTextBox = new Telerik.WinControls.UI.RadTextBox();
            lblInfo = new Telerik.WinControls.UI.RadLabel();
            pictureBox1 = new PictureBox();
            ProductNameLabel = new Telerik.WinControls.UI.RadLabel();
            webActivationRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            flowLayoutPanel1 = new FlowLayoutPanel();
            productCodePanel = new Telerik.WinControls.UI.RadPanel();
            label4 = new Telerik.WinControls.UI.RadLabel();
            productCodeTextBox = new Telerik.WinControls.UI.RadTextBox();
            productIdButton = new Telerik.WinControls.UI.RadButton();
            activationCodePanel = new Telerik.WinControls.UI.RadPanel();
            activationKeyTextBox = new Telerik.WinControls.UI.RadTextBox();
            label3 = new Telerik.WinControls.UI.RadLabel();
            systemCodePanel = new Telerik.WinControls.UI.RadPanel();
            copyToClipboardButton = new Telerik.WinControls.UI.RadButton();
            systemKeyTextBox = new Telerik.WinControls.UI.RadTextBox();
            label1 = new Telerik.WinControls.UI.RadLabel();

            SuspendLayout();

            groupBox1.Controls.Add(internetActivationRadioButton);
            groupBox1.Controls.Add(emailActivationRadioButton);
            groupBox1.Controls.Add(webActivationRadioButton);

            internetActivationRadioButton.ToggleStateChanged += InternetActivationRadioButtonCheckedChanged;
            emailActivationRadioButton.ToggleStateChanged += EMailActivationRadioButtonCheckedChanged;
            webActivationRadioButton.ToggleStateChanged += WebActivationRadioButtonCheckedChanged;

            systemCodePanel.Controls.Add(label1);
            systemCodePanel.Controls.Add(systemKeyTextBox);
            systemCodePanel.Controls.Add(copyToClipboardButton);
            copyToClipboardButton.Click += CopyToClipboardButtonClick;

            activationCodePanel.Controls.Add(activationKeyTextBox);

            productCodePanel.Controls.Add(label4);
            productCodePanel.Controls.Add(productCodeTextBox);
            productCodePanel.Controls.Add(productIdButton);
            productCodePanel.Controls.Add(label2);
            productCodePanel.Controls.Add(unlockKeyTextBox);
            productIdButton.Click += ProductIdButtonClick;
            unlockKeyTextBox.TextChanged += UnlockKeyTextBoxTextChanged;

            flowLayoutPanel1.Controls.Add(ProductNameLabel);
            flowLayoutPanel1.Controls.Add(lblInfo);

            activateButton.Click += ActivateButtonClick;
            cancelButton.Click += CancelButtonClick;

            Controls.Add(pictureBox1);
            Controls.Add(groupBox1);
            Controls.Add(productCodePanel);
            Controls.Add(systemCodePanel);
            Controls.Add(label3);
            Controls.Add(activationCodePanel);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(activateButton);
            Controls.Add(cancelButton);

            ResumeLayout(false);
        }
    }
}
