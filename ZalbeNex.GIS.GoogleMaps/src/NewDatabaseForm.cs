/*
 * Dialog that asks for a database name and, when closed with OK, creates that database on the
 * server given to the constructor. On success it reports the result and closes; on failure it
 * shows the error and stays open so the name can be corrected or the dialog cancelled. Callers
 * read DatabaseName after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using ZalbeNex.GIS.GoogleMaps.Properties;

namespace ZalbeNex.GIS.GoogleMaps
{
    public class NewDatabaseForm : Form
    {
        /// <summary>
        /// Parsed once in the constructor, so a malformed connection string throws there rather
        /// than when the dialog closes.
        /// </summary>
        private readonly SqlConnectionStringBuilder _masterConnectionStringBuilder;

        private System.ComponentModel.IContainer components;
        private Button okButton;
        private Button cancelButton;
        private Label label1;
        private TextBox databaseTextBox;

        public NewDatabaseForm(string masterConnectionString)
        {
            _masterConnectionStringBuilder = new SqlConnectionStringBuilder(masterConnectionString);

            InitializeComponent();
        }

        public string DatabaseName
        {
            get
            {
                return databaseTextBox.Text;
            }
            set
            {
                databaseTextBox.Text = value;
            }
        }

        /// <summary>
        /// Runs on every attempt to close; Cancel, Esc or the close box skip creation because
        /// DialogResult is not OK.
        /// </summary>
        private void NewDatabaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                return;
            }

            string dbName = databaseTextBox.Text;
            try
            {
                new MsSqlDbConnector().CreateDatabase(_masterConnectionStringBuilder.ToString(), dbName);

                MessageBox.Show(String.Format(
                        Resources.NewDatabaseForm_NewDatabaseForm_FormClosing_DatabaseCreatedSuccessfully,
                        dbName, _masterConnectionStringBuilder.DataSource),
                        Resources.NewDatabaseForm_NewDatabaseForm_FormClosing_Message,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(
                        Resources.NewDatabaseForm_NewDatabaseForm_FormClosing_DatabaseCreatingFailed,
                        dbName, _masterConnectionStringBuilder.DataSource, ex),
                        Resources.ConnectionStringForm_UpdateDatabases_Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling the close keeps the dialog open after a failure, so ShowDialog does
                // not return OK for a database that was not created.
                e.Cancel = true;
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
        /// The FormClosing handler is attached here, which is what makes the OK button perform the
        /// creation.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDatabaseForm));
            okButton = new Button();
            cancelButton = new Button();
            label1 = new Label();
            databaseTextBox = new TextBox();
            SuspendLayout();

            resources.ApplyResources(okButton, "okButton");
            okButton.DialogResult = DialogResult.OK;
            okButton.Name = "okButton";
            okButton.UseVisualStyleBackColor = true;

            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;

            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";

            resources.ApplyResources(databaseTextBox, "databaseTextBox");
            databaseTextBox.Name = "databaseTextBox";

            AcceptButton = okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            Controls.Add(databaseTextBox);
            Controls.Add(label1);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "NewDatabaseForm";
            FormClosing += NewDatabaseForm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
