/*
 * Settings page that picks a database file and switches the host's shared database manager to it,
 * either by connecting to an existing file or by creating a new one at that path. Both buttons
 * build the connection from the path typed in the box (DbPath) plus the server type and name read
 * from the Config passed in, all through KnownDatabases.GetConnectionString. Connecting writes the
 * path back into the Config only after the test connection succeeds. Creating switches the manager
 * but leaves the Config's path untouched. Failures during creation are passed to ExceptionHelper
 * and shown in a message box.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using NLog;
using ZalbeNex.Common;
using ZalbeNex.Core.Helpers;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.Database;

namespace ZalbeNex.Core.Views
{
    /// <summary>
    /// Новое окно настроек "База данных".
    /// </summary>
    public class DatabaseOptionsView : UserControl, IDatabaseOptions
    {
        #region Private variables

        /// <summary>
        /// Settings object that supplies the path, server type and server name, and receives the
        /// path after a successful connect.
        /// </summary>
        private readonly Config _config;
        /// <summary>
        /// Host whose DatabaseManager is reconfigured by both the connect and the create buttons.
        /// </summary>
        private readonly IPluginHost _host;

        private IContainer components;
        private Telerik.WinControls.UI.RadGroupBox groupBox11;
        private Telerik.WinControls.UI.RadButton btnCleanDatabase;
        private Telerik.WinControls.UI.RadButton btnBackup;
        private Telerik.WinControls.UI.RadButton btnRestore;
        private Telerik.WinControls.UI.RadButton testConnectionButton;
        private Telerik.WinControls.UI.RadButton openMapButton;
        /// <summary>
        /// Holds the path that DbPath returns, so every connection uses the text as typed or
        /// picked, not the saved setting.
        /// </summary>
        private Telerik.WinControls.UI.RadTextBox txtDatabaseFile;
        private Telerik.WinControls.UI.RadButton btnCreateDatabase;
        private Telerik.WinControls.UI.RadLabel label2;

        #endregion

        #region .ctor

        /// <summary>
        /// Создает экземпляр типа DatabaseOptionsView
        /// </summary>
        public DatabaseOptionsView(Config config, IPluginHost host)
        {
            // Must run first, because the statements below use controls that are created here.
            InitializeComponent();

            Text          = Resources.IDS_CONFIG_DB;

            _config       = config;
            _host         = host;
            // The path is shown from the start: OK reads it even when the page was never opened.
            txtDatabaseFile.Text = _config.DatabasePath;

            // On Load the box is filled from the settings again, so it shows the path current at
            // that moment.
            Load          += DatabaseOptionsViewLoad;
            openMapButton.Click += SelectDatabaseButtonClick;
            btnCreateDatabase.Click += CreateDatabaseButtonClick;
            testConnectionButton.Click += TestConnectionButtonClick;
        }
        
        #endregion

        #region Event handlers

        private void DatabaseOptionsViewLoad(object sender, EventArgs e)
        {
            txtDatabaseFile.Text = _config.DatabasePath;
            // Places the caret after the last character, which keeps the end of a long path in
            // view.
            txtDatabaseFile.SelectionStart = txtDatabaseFile.Text.Length;
        }

        private void SelectDatabaseButtonClick(object sender, EventArgs e)
        {
            // The dialog opens on the current path. OK copies the chosen file into the box;
            // cancelling leaves the box as it was. Nothing is written to the settings here.
            var dialog = new OpenFileDialog {
                                                Title = Resources.IDS_OPEN_DATABASE_DIALOG_TITLE,
                                                Filter = Resources.IDS_OPEN_DATABASE_DIALOG_FILTER,
                                                FileName = txtDatabaseFile.Text
                                            };

            if (dialog.ShowDialog() == DialogResult.OK) {
                txtDatabaseFile.Text = dialog.FileName;
            }
        }

        private void CreateDatabaseButtonClick(object sender, EventArgs e)
        {
            try
            {
                // The same manager instance is switched to the new database after creation.
                var dbManager = _host.DatabaseManager;
                // Creation is refused when the file already opens as a database: the user is told
                // to give the path of a new one.
                if (ZalbeNex.Database.Database.TestConnection(KnownDatabases.GetConnectionString(ServerType, ServerName, DbPath))) throw new ApplicationException("Перед созданием подключите пустую базу данных.");
                // Reached only when nothing at DbPath opened as a database.
                CreateFirebirdDatabase();
                // The connection string is rebuilt from the same path, server type and name as the
                // test, and its string form reconfigures the shared manager. Unlike connecting,
                // this does not store the path in the settings.
                dbManager.ChangeConfiguration(KnownDatabases.GetConnectionString(ServerType, ServerName, DbPath).ToString());
                MessageBox.Show(@"База данных создана и подключена.", "Создание базы данных", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1,  MessageBoxOptions.ServiceNotification);
            }
            catch (Exception exception)
            {
                // Every failure ends here, including the refusal above. ChangeConfiguration runs
                // only if creation returned normally, so the manager is switched only after a
                // successful create.
                ExceptionHelper.HandleException(exception);
                MessageBox.Show(exception.Message, "Создание базы данных", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates the database file on the server and its tables from the install script embedded in
        /// the database part.
        /// </summary>
        private void CreateFirebirdDatabase()
        {
            new DatabaseManagerControl().CreateDatabase(KnownDatabases.GetConnectionString(ServerType, ServerName, DbPath), false);
        }

        private void TestConnectionButtonClick(object sender, EventArgs e)
        {
            // This handler has no try/catch, so the missing-file exception and any connection
            // error go up to the WinForms event dispatch instead of reaching ExceptionManager.
            if(!File.Exists(DbPath)) throw new ApplicationException("Файл базы данных не существует.");
            // File.Exists checks the local file system, so a path that exists only where the
            // server can see it is refused before any connection is tried.
            var dbManager = _host.DatabaseManager;
            // The shared manager is switched to the database, which must open first.
            var connection = KnownDatabases.GetConnectionString(ServerType, ServerName, DbPath);
            // A failed test throws before ChangeConfiguration, so the manager and the settings
            // both keep the previous database.
            if (!ZalbeNex.Database.Database.TestConnection(connection)) throw new ApplicationException(Resources.OptionsForm_CantConnectToDatatbase);
            dbManager.ChangeConfiguration(connection.ToString());
            MessageBox.Show(@"База данных подключена.", 
                 "Подключение к базе данных", MessageBoxButtons.OK, MessageBoxIcon.Information, 
                MessageBoxDefaultButton.Button1,  MessageBoxOptions.ServiceNotification);
            // The path is kept in the settings only after the connection, so a path that fails to
            // connect is not stored; the dialog's OK saves them.
            _config.DatabasePath = DbPath;
        }

        #endregion

        #region IDatabaseOptions realization

        /// <summary>
        /// Always reports a change, so the host always treats this page as modified.
        /// </summary>
        public bool IsChanged
        {
            get {
                return true;
            }
        }

        /// <summary>
        /// The page chooses the file; the server is the settings'.
        /// </summary>
        public ZalbeNex.Database.ServerType ServerType
        {
            get
            {
                // Read from the settings on every call, so a change made to the Config elsewhere
                // is used by the next connect or create.
                return _config.DatabaseServerType;
            }
        }

        public string ServerName
        {
            get
            {
                // Also read from the settings on every call.
                return _config.DatabaseServerName;
            }
        }

        public string DbPath
        {
            get
            {
                // Returns the raw text of the box, untrimmed and unchecked.
                return txtDatabaseFile.Text;
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when there is one, then lets the base control
            // release its own resources.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox11 = new Telerik.WinControls.UI.RadGroupBox();
            this.label2 = new Telerik.WinControls.UI.RadLabel();
            this.txtDatabaseFile = new Telerik.WinControls.UI.RadTextBox();
            this.openMapButton = new Telerik.WinControls.UI.RadButton();
            this.testConnectionButton = new Telerik.WinControls.UI.RadButton();
            this.btnCreateDatabase = new Telerik.WinControls.UI.RadButton();
            this.btnBackup = new Telerik.WinControls.UI.RadButton();
            this.btnRestore = new Telerik.WinControls.UI.RadButton();
            this.btnCleanDatabase = new Telerik.WinControls.UI.RadButton();
            this.groupBox11.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label2);
            this.groupBox11.Controls.Add(this.txtDatabaseFile);
            this.groupBox11.Controls.Add(this.openMapButton);
            this.groupBox11.Controls.Add(this.testConnectionButton);
            this.groupBox11.Controls.Add(this.btnCreateDatabase);
            this.groupBox11.Controls.Add(this.btnBackup);
            this.groupBox11.Controls.Add(this.btnRestore);
            this.groupBox11.Controls.Add(this.btnCleanDatabase);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox11.HeaderText = "База данных";
            this.groupBox11.Location = new System.Drawing.Point(0, 0);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(420, 120);
            this.groupBox11.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 18);
            this.label2.TabIndex = 0;
            this.label2.Text = "Файл базы данных:";
            // 
            // txtDatabaseFile
            // 
            this.txtDatabaseFile.Location = new System.Drawing.Point(10, 48);
            this.txtDatabaseFile.Name = "txtDatabaseFile";
            this.txtDatabaseFile.Size = new System.Drawing.Size(360, 20);
            this.txtDatabaseFile.TabIndex = 1;
            // 
            // openMapButton
            // 
            this.openMapButton.Location = new System.Drawing.Point(376, 47);
            this.openMapButton.Name = "openMapButton";
            this.openMapButton.Size = new System.Drawing.Size(32, 22);
            this.openMapButton.TabIndex = 2;
            this.openMapButton.Text = "...";
            // 
            // testConnectionButton
            // 
            this.testConnectionButton.Location = new System.Drawing.Point(10, 80);
            this.testConnectionButton.Name = "testConnectionButton";
            this.testConnectionButton.Size = new System.Drawing.Size(90, 24);
            this.testConnectionButton.TabIndex = 3;
            this.testConnectionButton.Text = "Подключить";
            // 
            // btnCreateDatabase
            // 
            this.btnCreateDatabase.Location = new System.Drawing.Point(106, 80);
            this.btnCreateDatabase.Name = "btnCreateDatabase";
            this.btnCreateDatabase.Size = new System.Drawing.Size(70, 24);
            this.btnCreateDatabase.TabIndex = 4;
            this.btnCreateDatabase.Text = "Создать";
            // 
            // btnBackup
            // 
            this.btnBackup.Location = new System.Drawing.Point(182, 80);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(70, 24);
            this.btnBackup.TabIndex = 5;
            this.btnBackup.Text = "Копия";
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(258, 80);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(80, 24);
            this.btnRestore.TabIndex = 6;
            this.btnRestore.Text = "Восстановить";
            // 
            // btnCleanDatabase
            // 
            this.btnCleanDatabase.Location = new System.Drawing.Point(344, 80);
            this.btnCleanDatabase.Name = "btnCleanDatabase";
            this.btnCleanDatabase.Size = new System.Drawing.Size(64, 24);
            this.btnCleanDatabase.TabIndex = 7;
            this.btnCleanDatabase.Text = "Очистить";
            // 
            // DatabaseOptionsView
            // 
            this.Controls.Add(this.groupBox11);
            this.Name = "DatabaseOptionsView";
            this.Size = new System.Drawing.Size(420, 300);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
