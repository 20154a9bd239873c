/*
 * Edits an SmsTranslatorSettings through a page of checkboxes and text boxes. On Load the settings
 * are copied into the controls and the security settings are cloned; the ISmsOptions getters then
 * read straight from the controls, and UpdateSettings writes those readings back into the same
 * settings object. Load must have run before UpdateSettings: until then the text boxes hold no
 * settings and _security is still null, which UpdateSettings would store. The password checkbox
 * and the enable checkbox drive the enabled state of other controls through toggle handlers
 * attached at the end of Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Core.GSM;
using ZalbeNex.Core.Handlers;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.GSM;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.Views
{
    /// <summary>
    /// Options page for the SMS server and target phone; reads the settings on Load and reports the
    /// edited values through ISmsOptions.
    /// </summary>
    public class SmsOptionsView : UserControl, ISmsOptions, IOptions, ISettable
    {
        private readonly SmsTranslatorSettings _settings;
        private IContainer components;
        private RadGroupBox gbSmsServerOptions;
        private RadButton btnRemoteSecurity;
        private RadCheckBox chkRemoteSecure;
        private RadTextBox txtRemotePort;
        private RadLabel label18;
        private RadTextBox txtRemoteServer;
        private RadLabel label17;
        private RadCheckBox chkRemoteUnicode;
        private RadCheckBox chkEnabled;
        private RadLabel label1;
        private RadGroupBox gbTranslationSettings;
        private RadTextBox txtRemotePhoneNumber;
        private ISecuritySettings _security;

        public SmsOptionsView(SmsTranslatorSettings settings)
        {
            _settings = settings;
            InitializeComponent();
            // Until Load is raised the controls keep their designer defaults.
            Load += SmsOptionsView_Load;
        }

        /// <summary>
        /// Fills the controls only at Load, so reading the properties before the page loads returns
        /// empty text.
        /// </summary>
        private void SmsOptionsView_Load(object sender, EventArgs e)
        {
            txtRemoteServer.Text = _settings.ServerAddress;
            txtRemotePort.Text = _settings.ServerPort.ToString();

            chkRemoteSecure.ToggleState = _settings.RemoteSecurity ? ToggleState.On : ToggleState.Off; 
            if (!_settings.RemoteSecurity)
            {
                // Only the off case is handled here; when the password is on, the button keeps the
                // enabled state it has from InitializeComponent.
                btnRemoteSecurity.Enabled = false;    
            }
            // Works on a clone so cancelling the options page leaves the stored security settings
            // untouched.
            if (_settings.SecuritySettings != null)
            {
                // Clone returns an object, hence the cast; edits in the dialog touch the copy
                // until UpdateSettings stores it.
                _security = (ISecuritySettings) _settings.SecuritySettings.Clone();
            }
            else
            {
                _security = new SecuritySettings();
            }
            chkRemoteUnicode.ToggleState = _settings.Unicode ? ToggleState.On : ToggleState.Off;
            chkEnabled.ToggleState = _settings.Enabled ? ToggleState.On : ToggleState.Off;
            txtRemotePhoneNumber.Text = _settings.RemotePhone;

            btnRemoteSecurity.Image = Resources.key_add_16x16_32;
            // Handlers are attached after the initial toggle states are set, so loading raises no
            // toggle events; the group-enable state from chkEnabled is therefore not applied until
            // the box is toggled.
            btnRemoteSecurity.Click += BtnRemoteSecurityClick;
            chkRemoteSecure.ToggleStateChanged += ChkRemoteSecureToggleStateChanged;
            chkEnabled.ToggleStateChanged += ChkEnabledToggleStateChanged;
        }

        /// <summary>
        /// A password dialog result replaces _security only on OK.
        /// </summary>
        private void BtnRemoteSecurityClick(object sender, EventArgs e)
        {
            // The dialog is given the current _security, including any value accepted from an
            // earlier OK.
            var form = new AddEditRouteSendingPhoneNumberForm(_security);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                _security = form.Security;
            }
        }

        private void ChkRemoteSecureToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            btnRemoteSecurity.Enabled = chkRemoteSecure.ToggleState == ToggleState.On;
        }

        private void ChkEnabledToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Disabling gbSmsServerOptions covers all its children; the phone box sits in
            // gbTranslationSettings, so it is disabled separately, while chkEnabled itself stays
            // usable to switch them back on.
            gbSmsServerOptions.Enabled = chkEnabled.ToggleState == ToggleState.On;
            txtRemotePhoneNumber.Enabled = chkEnabled.ToggleState == ToggleState.On;
        }
        public bool IsChanged
        {
            // Always true, so the page reports a change whether or not anything was edited.
            get { return true; }
        }

        public bool IsEnabled
        {
            get { return chkEnabled.ToggleState == ToggleState.On; }
        }

        public string ServerAddress
        {
            get { return txtRemoteServer.Text; }
        }

        /// <summary>
        /// Convert.ToInt32 throws on non-numeric text and on values outside Int32; empty text also
        /// throws.
        /// </summary>
        public int ServerPort
        {
            get { return Convert.ToInt32(txtRemotePort.Text); }
        }

        public string Phone
        {
            get { return txtRemotePhoneNumber.Text; }
        }

        public bool RemoteSecurity
        {
            get { return chkRemoteSecure.ToggleState == ToggleState.On; }
        }

        public bool Unicode
        {
            get { return chkRemoteUnicode.ToggleState == ToggleState.On; }
        }

        public ISecuritySettings Security
        {
            get { return _security; }
            private set { _security = value; }
        }

        /// <summary>
        /// The server, its port and the phone; the switches are set when the page loads.
        /// </summary>
        public void SetCurrentSettings(IOptions options)
        {
            // Reads from the _settings given to the constructor; the options argument is not used.
            txtRemoteServer.Text = _settings.ServerAddress;
            txtRemotePort.Text = _settings.ServerPort.ToString();
            txtRemotePhoneNumber.Text = _settings.RemotePhone;
        }

        public void UpdateSettings(IOptions options)
        {
            _settings.ServerAddress = ServerAddress;
            // ServerPort can throw here, after ServerAddress is already written, leaving the
            // settings partly updated; e.g. port text "abc" keeps the new address but the old port
            // and everything after it.
            _settings.ServerPort = ServerPort;
            _settings.RemoteSecurity = RemoteSecurity;
            // The cast succeeds for null and for SecuritySettings instances; any other
            // ISecuritySettings type throws InvalidCastException.
            _settings.SecuritySettings = (SecuritySettings)_security;
            _settings.Unicode = Unicode;
            _settings.Enabled = IsEnabled;
            _settings.RemotePhone = Phone;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// No event handlers are wired here; Load attaches them after filling the controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbSmsServerOptions = new Telerik.WinControls.UI.RadGroupBox();
            this.btnRemoteSecurity = new Telerik.WinControls.UI.RadButton();
            this.chkRemoteSecure = new Telerik.WinControls.UI.RadCheckBox();
            this.txtRemotePort = new Telerik.WinControls.UI.RadTextBox();
            this.label18 = new Telerik.WinControls.UI.RadLabel();
            this.txtRemoteServer = new Telerik.WinControls.UI.RadTextBox();
            this.label17 = new Telerik.WinControls.UI.RadLabel();
            this.chkRemoteUnicode = new Telerik.WinControls.UI.RadCheckBox();
            this.chkEnabled = new Telerik.WinControls.UI.RadCheckBox();
            this.label1 = new Telerik.WinControls.UI.RadLabel();
            this.gbTranslationSettings = new Telerik.WinControls.UI.RadGroupBox();
            this.txtRemotePhoneNumber = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.gbSmsServerOptions)).BeginInit();
            this.gbSmsServerOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemoteSecurity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoteSecure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemotePort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemoteServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoteUnicode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTranslationSettings)).BeginInit();
            this.gbTranslationSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemotePhoneNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // gbSmsServerOptions
            // 
            this.gbSmsServerOptions.Controls.Add(this.btnRemoteSecurity);
            this.gbSmsServerOptions.Controls.Add(this.chkRemoteSecure);
            this.gbSmsServerOptions.Controls.Add(this.txtRemotePort);
            this.gbSmsServerOptions.Controls.Add(this.label18);
            this.gbSmsServerOptions.Controls.Add(this.txtRemoteServer);
            this.gbSmsServerOptions.Controls.Add(this.label17);
            this.gbSmsServerOptions.Controls.Add(this.chkRemoteUnicode);
            this.gbSmsServerOptions.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.gbSmsServerOptions.Location = new System.Drawing.Point(9, 31);
            this.gbSmsServerOptions.Name = "gbSmsServerOptions";
            this.gbSmsServerOptions.Size = new System.Drawing.Size(216, 157);
            this.gbSmsServerOptions.TabIndex = 28;
            this.gbSmsServerOptions.Text = "Параметры сервера";
            // 
            // btnRemoteSecurity
            // 
            this.btnRemoteSecurity.Location = new System.Drawing.Point(171, 71);
            this.btnRemoteSecurity.Name = "btnRemoteSecurity";
            this.btnRemoteSecurity.Size = new System.Drawing.Size(35, 26);
            this.btnRemoteSecurity.TabIndex = 3;
            // 
            // chkRemoteSecure
            // 
            this.chkRemoteSecure.Location = new System.Drawing.Point(7, 75);
            this.chkRemoteSecure.Name = "chkRemoteSecure";
            this.chkRemoteSecure.Size = new System.Drawing.Size(65, 18);
            this.chkRemoteSecure.TabIndex = 2;
            this.chkRemoteSecure.Text = "Пароль";
            // 
            // txtRemotePort
            // 
            this.txtRemotePort.Location = new System.Drawing.Point(95, 47);
            this.txtRemotePort.Name = "txtRemotePort";
            this.txtRemotePort.Size = new System.Drawing.Size(111, 18);
            this.txtRemotePort.TabIndex = 1;
            this.txtRemotePort.TextAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(7, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(32, 16);
            this.label18.TabIndex = 24;
            this.label18.Text = "Порт";
            // 
            // txtRemoteServer
            // 
            this.txtRemoteServer.Location = new System.Drawing.Point(95, 23);
            this.txtRemoteServer.Name = "txtRemoteServer";
            this.txtRemoteServer.Size = new System.Drawing.Size(111, 18);
            this.txtRemoteServer.TabIndex = 0;
            this.txtRemoteServer.TextAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(7, 24);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(49, 16);
            this.label17.TabIndex = 22;
            this.label17.Text = "Сервер";
            // 
            // chkRemoteUnicode
            // 
            this.chkRemoteUnicode.Location = new System.Drawing.Point(7, 99);
            this.chkRemoteUnicode.Name = "chkRemoteUnicode";
            this.chkRemoteUnicode.Size = new System.Drawing.Size(153, 18);
            this.chkRemoteUnicode.TabIndex = 5;
            this.chkRemoteUnicode.Text = "Использовать Unicode";
            // 
            // chkEnabled
            // 
            this.chkEnabled.Location = new System.Drawing.Point(9, 8);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(179, 18);
            this.chkEnabled.TabIndex = 26;
            this.chkEnabled.Text = "Транслировать сообщения";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 16);
            this.label1.TabIndex = 38;
            this.label1.Text = "Телефон";
            // 
            // gbTranslationSettings
            // 
            this.gbTranslationSettings.Controls.Add(this.txtRemotePhoneNumber);
            this.gbTranslationSettings.Controls.Add(this.label1);
            this.gbTranslationSettings.Controls.Add(this.chkEnabled);
            this.gbTranslationSettings.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.gbTranslationSettings.Location = new System.Drawing.Point(9, 209);
            this.gbTranslationSettings.Name = "gbTranslationSettings";
            this.gbTranslationSettings.Size = new System.Drawing.Size(201, 70);
            this.gbTranslationSettings.TabIndex = 6;
            this.gbTranslationSettings.Text = "Настройки трансляции";
            // 
            // txtRemotePhoneNumber
            // 
            this.txtRemotePhoneNumber.Location = new System.Drawing.Point(55, 27);
            this.txtRemotePhoneNumber.Name = "txtRemotePhoneNumber";
            this.txtRemotePhoneNumber.Size = new System.Drawing.Size(139, 20);
            this.txtRemotePhoneNumber.TabIndex = 39;
            // 
            // SmsOptionsView
            // 
            this.Controls.Add(this.gbTranslationSettings);
            this.Controls.Add(this.gbSmsServerOptions);
            this.Name = "SmsOptionsView";
            this.Size = new System.Drawing.Size(265, 361);
            ((System.ComponentModel.ISupportInitialize)(this.gbSmsServerOptions)).EndInit();
            this.gbSmsServerOptions.ResumeLayout(false);
            this.gbSmsServerOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemoteSecurity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoteSecure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemotePort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemoteServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoteUnicode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTranslationSettings)).EndInit();
            this.gbTranslationSettings.ResumeLayout(false);
            this.gbTranslationSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRemotePhoneNumber)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
