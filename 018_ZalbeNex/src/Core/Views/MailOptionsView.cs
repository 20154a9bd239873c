using System;
using System.ComponentModel;
using System.Windows.Forms;
using NLog;
using ZalbeNex.Data.Interfaces.Constant;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.Mail;


namespace ZalbeNex.Core.Views
{
    public partial class MailOptionsView : UserControl, IMailOptions
    {
        #region Class Variables

        /// <summary>
        /// Assigned only in the constructor; the panel keeps this logger for its lifetime.
        /// </summary>
        readonly Logger _logger;
        readonly MailSettings _settings;

        #endregion


        #region Constructors

        public MailOptionsView()
        {
            _logger = LogManager.GetCurrentClassLogger();

            InitializeComponent();
        }

        /// <summary>
        /// The binding source reads and writes straight into the given settings object, so edits
        /// change it in place.
        /// </summary>
        public MailOptionsView(MailSettings settings)
            : this()
        {
            _settings = settings;
            mailSettingsBindingSource.DataSource = _settings;
        }

        #endregion

        #region Class Events

        /// <summary>
        /// A new client and handler pair is made on each click, and each one shows a message box
        /// when it finishes.
        /// </summary>
        void SendTestButtonClick(object sender, EventArgs e)
        {
            var client = new MailClient();
            client.Error += ClientSendCompleted;
            client.SendCompleted += ClientSendCompleted;

            client.SendAsync(String.Format("Testmail | ZalbeNex ({0})", Guid.NewGuid()), "Teeeeeeeeeeeeeeeeeeeeest", "test@mailtest.example");
        }

        /// <summary>
        /// This handles both Error and SendCompleted, so any failure may be reported twice.
        /// </summary>
        void ClientSendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
                _logger.ErrorException("Error sending", e.Error);

            MessageBox.Show(e.Error != null ? "Error" : "Send done", Constants.ApplicationName, MessageBoxButtons.OK, e.Error != null ? MessageBoxIcon.Error : MessageBoxIcon.Asterisk);
        }

        #endregion

        #region IMailOptions Members

        /// <summary>
        /// These members return fixed values and never read the text boxes or the bound settings.
        /// </summary>
        public bool IsChanged
        {
            get { return true; }
        }

        public string SmtpHost
        {
            get { return null; }
        }

        public string Login
        {
            get { return null; }
        }

        public string Password
        {
            get { return null; }
        }

        public string From
        {
            get { return null; }
        }

        public string FromName
        {
            get { return null; }
        }

        public string Subject
        {
            get { return null; }
        }

        public string Body
        {
            get { return null; }
        }

        public int Port
        {
            get { return 0; }
        }

        public bool SSL
        {
            get { return true; }
        }

        #endregion
    }
}
