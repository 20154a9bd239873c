/*
 * A settings page that shows the mail server and sender settings in text boxes and a check box,
 * and returns the controls' current contents through the IMailOptions properties.
 * SetCurrentSettings fills the controls from the MailSettings passed to the constructor.
 * UpdateSettings writes the controls' values back into that same object. The Send test button
 * sends a message in the background and reports the result in a message box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NLog;
using ZalbeNex.Core.Handlers;
using ZalbeNex.Data;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.Mail;


namespace ZalbeNex.Core.Views
{
    public partial class MailOptionsView : UserControl, IMailOptions, ISettable
    {
        #region Class Variables

        readonly Logger _logger;
        /// <summary>
        /// The object this page reads from and writes to; only the constructor that takes it sets
        /// it.
        /// </summary>
        readonly MailSettings _settings;

        #endregion


        #region Constructors

        public MailOptionsView()
        {
            _logger = LogManager.GetCurrentClassLogger();

            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so InitializeComponent has created the
        /// binding source before its data source is assigned.
        /// </summary>
        public MailOptionsView(MailSettings settings)
            : this()
        {
            _settings = settings;
            mailSettingsBindingSource.DataSource = _settings;
        }

        #endregion

        #region Class Events

        void SendTestButtonClick(object sender, EventArgs e)
        {
            var client = new MailClient();
            // The error and completion events share one handler, which tells failure from success
            // by whether e.Error is set.
            client.Error += ClientSendCompleted;
            client.SendCompleted += ClientSendCompleted;

            client.SendAsync(String.Format("Testmail | ZalbeNex ({0})", Guid.NewGuid()), "Teeeeeeeeeeeeeeeeeeeeest", "test@mailtest.example");
        }

        void ClientSendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Only failures are logged; the message box below appears in both cases.
            if (e.Error != null)
                _logger.ErrorException("Error sending", e.Error);

            MessageBox.Show(e.Error != null ? "Error" : "Send done", Constants.ApplicationName, MessageBoxButtons.OK, e.Error != null ? MessageBoxIcon.Error : MessageBoxIcon.Asterisk);
        }

        #endregion

        #region IMailOptions Members

        /// <summary>
        /// The text boxes' values; the subject and body, which the page does not show, are the settings'.
        /// </summary>
        public bool IsChanged
        {
            // Always true, so callers see the page as changed every time they ask.
            get { return true; }
        }

        public string SmtpHost
        {
            get { return SmtpServerTextBox.Text; }
        }

        public string Login
        {
            get { return LoginTextBox.Text; }
        }

        public string Password
        {
            get { return PasswordTextBox.Text; }
        }

        public string From
        {
            get { return MailTextBox.Text; }
        }

        public string FromName
        {
            get { return NameTextBox.Text; }
        }

        public string Subject
        {
            get { return _settings.Subject; }
        }

        public string Body
        {
            get { return _settings.Body; }
        }

        /// <summary>
        /// Text that is not a number keeps the settings' port.
        /// </summary>
        public int Port
        {
            get
            {
                int port;
                // TryParse with its default style accepts surrounding spaces, so " 587 " gives
                // 587. "abc", "" and "99999999999", which is past the int range, all give the
                // settings' port.
                return int.TryParse(SmtpServerPortTextBox.Text, out port) ? port : _settings.Port;
            }
        }

        public bool SSL
        {
            get { return UseSslTextBox.Checked; }
        }

        #endregion

        #region ISettable

        /// <summary>
        /// Reads from the constructor's settings object; the options argument is not used.
        /// </summary>
        public void SetCurrentSettings(IOptions options)
        {
            SmtpServerTextBox.Text = _settings.SmtpHost;
            SmtpServerPortTextBox.Text = _settings.Port.ToString();
            LoginTextBox.Text = _settings.Login;
            PasswordTextBox.Text = _settings.Password;
            MailTextBox.Text = _settings.From;
            NameTextBox.Text = _settings.FromName;
            UseSslTextBox.Checked = _settings.SSL;
        }

        /// <summary>
        /// Values go through the properties, so a port box holding "abc" writes back the port
        /// already stored.
        /// </summary>
        public void UpdateSettings(IOptions options)
        {
            _settings.SmtpHost = SmtpHost;
            _settings.Port = Port;
            _settings.Login = Login;
            _settings.Password = Password;
            _settings.From = From;
            _settings.FromName = FromName;
            _settings.SSL = SSL;
        }

        #endregion
    }
}
