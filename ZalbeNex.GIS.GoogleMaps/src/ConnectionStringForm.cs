/*
 * Lets the user assemble a SQL Server connection string from an instance, a database and either
 * Windows or login/password authentication, and can seed those controls from an existing string.
 * Callers set ConnectionString before showing the form and read it back afterwards; reading
 * rebuilds the string from the current control text each time. The refresh buttons fill the
 * instance and database lists through MsSqlDbConnector. The create button opens NewDatabaseForm
 * against the master catalog of the same server and, on success, reloads the database list and
 * selects the new name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using ZalbeNex.GIS.GoogleMaps.Properties;

namespace ZalbeNex.GIS.GoogleMaps
{
    public class ConnectionStringForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button okButton;
        private Button cancelButton;
        private ComboBox instanceComboBox;
        private Label instanceLabel;
        private GroupBox authenticationTypeGroupBox;
        private RadioButton authWindowsRadioButton;
        private RadioButton authSqlServerRadioButton;
        private Label loginLabel;
        private TextBox loginTextBox;
        private TextBox passwordTextBox;
        private Label passwordLabel;
        private Label label1;
        private ComboBox databaseComboBox;
        private Button instancesRefresh;
        private Button databasesRefresh;
        private Button databaseCreate;

        public ConnectionStringForm()
        {
            InitializeComponent();
        }

        public string ConnectionString
        {
            get
            {
                return ConnectionStringBuilder.ToString();
            }
            set
            {
                // Parsing happens before any control changes, so a malformed string throws and
                // leaves the form as it was.
                var builder = new SqlConnectionStringBuilder(value);

                // Each list is reduced to the single value from the string, or left empty when
                // that part is blank.
                instanceComboBox.Items.Clear();
                if (!String.IsNullOrWhiteSpace(builder.DataSource))
                {
                    instanceComboBox.Items.Add(builder.DataSource);
                    instanceComboBox.SelectedItem = builder.DataSource;
                }

                databaseComboBox.Items.Clear();
                if (!String.IsNullOrWhiteSpace(builder.InitialCatalog))
                {
                    databaseComboBox.Items.Add(builder.InitialCatalog);
                    databaseComboBox.SelectedItem = builder.InitialCatalog;
                }

                if (builder.IntegratedSecurity)
                {
                    authWindowsRadioButton.Checked = true;
                }
                else
                {
                    // Checking a radio button raises AuthRadioButtonCheckedChanged, which updates
                    // the enabled state of the login fields; under Windows authentication the
                    // login and password boxes keep their earlier text.
                    authSqlServerRadioButton.Checked = true;

                    loginTextBox.Text = builder.UserID;
                    passwordTextBox.Text = builder.Password;
                }
            }
        }

        /// <summary>
        /// Built fresh on every access, so callers may change the returned builder without touching
        /// the form. It uses the combo boxes' Text, so typed names count as well as picked ones.
        /// </summary>
        private SqlConnectionStringBuilder ConnectionStringBuilder
        {
            get
            {
                var builder = new SqlConnectionStringBuilder();

                string instance = instanceComboBox.Text;
                builder.DataSource = instance;
                builder.InitialCatalog = databaseComboBox.Text;

                builder.IntegratedSecurity = authWindowsRadioButton.Checked;
                // Login and password are copied only for SQL Server authentication; with
                // integrated security they stay out of the string even if the boxes contain text.
                if (!builder.IntegratedSecurity)
                {
                    builder.UserID = loginTextBox.Text;
                    builder.Password = passwordTextBox.Text;
                }

                return builder;
            }
        }

        /// <summary>
        /// Wired to both radio buttons and reads only the SQL Server one, so the result does not
        /// depend on which button raised the event.
        /// </summary>
        private void AuthRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            bool state = authSqlServerRadioButton.Checked;
            loginLabel.Enabled = state;
            loginTextBox.Enabled = state;
            passwordLabel.Enabled = state;
            passwordTextBox.Enabled = state;
        }

        private void InstancesRefreshClick(object sender, EventArgs e)
        {
            instanceComboBox.Items.Clear();
            instanceComboBox.Items.AddRange(new MsSqlDbConnector().GetInstances().ToArray());
        }

        private void DatabasesRefreshClick(object sender, EventArgs e)
        {
            UpdateDatabases();
        }

        private void DatabaseCreateClick(object sender, EventArgs e)
        {
            string dbName = databaseComboBox.Text;

            var builder = ConnectionStringBuilder;
            // Points the dialog at master so it can connect even when the target database does not
            // exist yet. The form's own builder is not changed.
            builder.InitialCatalog = "master";
            // The dialog is pre-filled with whatever is typed in the database box.
            var newDbForm = new NewDatabaseForm(builder.ToString()){ DatabaseName = dbName };
            if (newDbForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The list is reloaded before selecting, so the new name can be found among the items.
            UpdateDatabases();

            databaseComboBox.SelectedItem = newDbForm.DatabaseName;
        }

        private void UpdateDatabases()
        {
            try
            {
                var databases = new MsSqlDbConnector().GetDatabases(ConnectionStringBuilder.ToString());
                // Items are cleared only after the fetch succeeds, so a failed refresh keeps the
                // previous list.
                databaseComboBox.Items.Clear();
                databaseComboBox.Items.AddRange(databases.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(
                        Resources.ConnectionStringForm_UpdateDatabases_CannotGetDatabases, 
                        ConnectionStringBuilder.DataSource, ex.Message),
                    Resources.ConnectionStringForm_UpdateDatabases_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions and texts come from the form's resources. The OK and Cancel buttons close the
        /// dialog with their DialogResult, and Enter and Esc trigger them.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionStringForm));
            okButton = new Button();
            cancelButton = new Button();
            instanceComboBox = new ComboBox();
            instanceLabel = new Label();
            authenticationTypeGroupBox = new GroupBox();
            authSqlServerRadioButton = new RadioButton();
            authWindowsRadioButton = new RadioButton();
            loginLabel = new Label();
            loginTextBox = new TextBox();
            passwordTextBox = new TextBox();
            passwordLabel = new Label();
            label1 = new Label();
            databaseComboBox = new ComboBox();
            instancesRefresh = new Button();
            databasesRefresh = new Button();
            databaseCreate = new Button();
            authenticationTypeGroupBox.SuspendLayout();
            SuspendLayout();

            resources.ApplyResources(okButton, "okButton");
            okButton.DialogResult = DialogResult.OK;
            okButton.Name = "okButton";
            okButton.UseVisualStyleBackColor = true;

            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;

            resources.ApplyResources(instanceComboBox, "instanceComboBox");
            instanceComboBox.FormattingEnabled = true;
            instanceComboBox.Name = "instanceComboBox";

            resources.ApplyResources(instanceLabel, "instanceLabel");
            instanceLabel.Name = "instanceLabel";

            resources.ApplyResources(authenticationTypeGroupBox, "authenticationTypeGroupBox");
            authenticationTypeGroupBox.Controls.Add(authSqlServerRadioButton);
            authenticationTypeGroupBox.Controls.Add(authWindowsRadioButton);
            authenticationTypeGroupBox.Name = "authenticationTypeGroupBox";
            authenticationTypeGroupBox.TabStop = false;
            authenticationTypeGroupBox.Tag = "";

            resources.ApplyResources(authSqlServerRadioButton, "authSqlServerRadioButton");
            authSqlServerRadioButton.Name = "authSqlServerRadioButton";
            authSqlServerRadioButton.UseVisualStyleBackColor = true;
            authSqlServerRadioButton.CheckedChanged += AuthRadioButtonCheckedChanged;

            resources.ApplyResources(authWindowsRadioButton, "authWindowsRadioButton");
            authWindowsRadioButton.Checked = true;
            authWindowsRadioButton.Name = "authWindowsRadioButton";
            authWindowsRadioButton.TabStop = true;
            authWindowsRadioButton.UseVisualStyleBackColor = true;
            authWindowsRadioButton.CheckedChanged += AuthRadioButtonCheckedChanged;

            resources.ApplyResources(loginLabel, "loginLabel");
            loginLabel.Name = "loginLabel";

            resources.ApplyResources(loginTextBox, "loginTextBox");
            loginTextBox.Name = "loginTextBox";

            resources.ApplyResources(passwordTextBox, "passwordTextBox");
            passwordTextBox.Name = "passwordTextBox";

            resources.ApplyResources(passwordLabel, "passwordLabel");
            passwordLabel.Name = "passwordLabel";

            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";

            resources.ApplyResources(databaseComboBox, "databaseComboBox");
            databaseComboBox.FormattingEnabled = true;
            databaseComboBox.Name = "databaseComboBox";

            resources.ApplyResources(instancesRefresh, "instancesRefresh");
            instancesRefresh.Name = "instancesRefresh";
            instancesRefresh.UseVisualStyleBackColor = true;
            instancesRefresh.Click += InstancesRefreshClick;

            resources.ApplyResources(databasesRefresh, "databasesRefresh");
            databasesRefresh.Name = "databasesRefresh";
            databasesRefresh.UseVisualStyleBackColor = true;
            databasesRefresh.Click += DatabasesRefreshClick;

            resources.ApplyResources(databaseCreate, "databaseCreate");
            databaseCreate.Name = "databaseCreate";
            databaseCreate.UseVisualStyleBackColor = true;
            databaseCreate.Click += DatabaseCreateClick;

            AcceptButton = okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            Controls.Add(databaseCreate);
            Controls.Add(databasesRefresh);
            Controls.Add(instancesRefresh);
            Controls.Add(label1);
            Controls.Add(databaseComboBox);
            Controls.Add(passwordTextBox);
            Controls.Add(passwordLabel);
            Controls.Add(loginTextBox);
            Controls.Add(loginLabel);
            Controls.Add(authenticationTypeGroupBox);
            Controls.Add(instanceLabel);
            Controls.Add(instanceComboBox);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "ConnectionStringForm";
            authenticationTypeGroupBox.ResumeLayout(false);
            authenticationTypeGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
