/*
 * Runs a four-page wizard: welcome, database options, progress, finish. On the options page the
 * date picker is enabled only when importing data is chosen. Entering the progress page from the
 * options page starts the background worker. For each terminal without a database, the worker
 * creates a database file through the database manager and, if import was chosen, pulls the
 * terminal's data in batches from the replication service, starting at the picked date. Progress
 * and status lines reach the UI through ReportProgress and Invoke, and when the worker completes
 * the form moves to the finish page and closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using ZalbeNex.ClientAccessService;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Database;
using ZalbeNex.Data.Routes;
using ZalbeNex.Database.DAO;
using ZalbeNex.UI.Components.Wizards;
using ZalbeNex.UI.Forms;


namespace ZalbeNex.Forms
{
    /// <summary>
    /// Wizard that creates one local database file per terminal and copies that terminal's data
    /// into it on a background worker.
    /// </summary>
    public class DatabaseImportForm : BaseForm
    {
        #region Fields

        private System.ComponentModel.BackgroundWorker worker;
        private TerminalCollection m_terminals;
        private string DbPath;
        private DatabaseManagerControl m_DatabaseManager;
        private System.ComponentModel.IContainer components;
        private Wizard wizard;
        private WizardPage pageWelcome;
        private WizardPage pageFinish;
        private WizardPage pageDatabase;
        private RadioButton rbtnImportData;
        private RadioButton rbtnEmtyDatabase;
        private GroupBox groupBox1;
        private DateTimePicker dtpImportDate;
        private Label label3;
        private WizardPage pageProgress;
        private Label label2;
        private Label label1;
        private ListBox lbxStatus;
        private ProgressBar pbStatus;

        #endregion

        #region Public Methods

        public DatabaseImportForm(TerminalCollection terminals, string dbPath, DatabaseManagerControl databaseManager)
        {
            InitializeComponent();
            // Attached after InitializeComponent, so building the pages raises no page-switch
            // logic.
            wizard.AfterSwitchPages += wizard_AfterSwitchPages;
            m_terminals = terminals;
            DbPath = dbPath;
            m_DatabaseManager = databaseManager;

            // Checking this radio button raises its CheckedChanged, which disables the date group,
            // so an empty database is the default.
            rbtnEmtyDatabase.Checked = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on the worker thread. The progress bar only reaches 0, 50 and 100. An exception is
        /// only logged, and the completed handler still closes the form.
        /// </summary>
        private void StartImport()
        {
            try
            {
                // ReportProgress runs the ProgressChanged handler on the UI thread. The cursor is
                // changed through Invoke, because controls may only be touched on that thread.
                worker.ReportProgress(0);
                Invoke(new MethodInvoker(() => Cursor = Cursors.WaitCursor));

                foreach (Terminal terminal in m_terminals)
                {
                    // Every terminal uses the same start date from the picker.
                    ImportData(terminal, dtpImportDate.Value);
                }

                // Still reached when single terminals fail, because ImportData catches its own
                // errors.
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            finally
            {
                // Restores the cursor on success and on exception alike.
                Invoke(new MethodInvoker(() => Cursor = Cursors.Arrow));
            }
        }

        #endregion

        #region Methods

        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            StartImport();
        }

        /// <summary>
        /// Terminals that already have their database are skipped. A failure stops this terminal
        /// only; its message goes to the status list and the loop continues. With data, the
        /// terminal's points from the date on are taken from the tracking server of the settings'
        /// network profile.
        /// </summary>
        private void ImportData(Terminal terminal, DateTime dateTime)
        {
            if (terminal.Database != null)
                return;

            try
            {
                WriteStatus("Импорт терминала: " + terminal.SerialNo);

                // The path is DbPath joined directly to the terminal ID, so DbPath needs its own
                // trailing separator. For example, "C:\db\" with ID 7 gives "C:\db\7.fdb".
                string path = DbPath + terminal.Id + ".fdb";

                WriteStatus(" - Создание базы терминала: " + path);
                CreateTerminalDatabase(path, terminal);

                worker.ReportProgress(50);

                // With an empty database chosen, the terminal gets only the new file.
                if (rbtnImportData.Checked)
                {
                    var config = ZalbeNex.Core.Config.Instance;
                    var count = 0;
                    // The using block disposes the service after the last batch, or when an
                    // exception leaves the block.
                    using (var service = AccessServiceFactory.CreateService(config.CurrentNetworkProfile, config.ProxySettings, config.ServiceSettings))
                    {
                        // The service must implement IReplication3Service. If it does not, the
                        // cast throws, and the catch below writes the error to the status list.
                        var replication = (IReplication3Service)service;
                        // Sets the starting point for the first request to the picked date.
                        terminal.SetLastDateTime(dateTime);
                        // The first call passes the terminal and later calls pass nothing. The
                        // loop ends on the first call that returns an empty list. For example,
                        // batches of 3, then 1, then 0 entries give two passes.
                        for (var data = replication.GetData(new[] { terminal }).ToList(); data.Count > 0; data = replication.GetData().ToList())
                        {
                            // Entries with null or empty DataPacks are skipped but do not end the
                            // loop; only an empty result does.
                            foreach (var terminalData in data.Where(d => d.DataPacks != null && d.DataPacks.Length > 0))
                            {
                                terminal.SaveData(terminalData.DataPacks.ToList());
                                // Moves the terminal's last date to the newest pack just saved.
                                terminal.SetLastDateTime(terminalData.DataPacks.Max(p => p.DateTime));
                                // Counts packs, not entries. For example, batches of 500 and 120
                                // packs report 620 records.
                                count += terminalData.DataPacks.Length;
                            }
                        }
                    }
                    WriteStatus(" - Вставка маршрута в таблицу Points, записей = " + count);
                }
                WriteStatus(" - Импорт терминала окончен");
            }
            catch (Exception ex)
            {
                // The exception's message and stack trace go to the status list, and StartImport
                // moves on to the next terminal.
                WriteStatus(" Ошибка импорта: " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Always closes the form when the worker finishes, even after an error.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // No branch of wizard_AfterSwitchPages matches the finish page, so the buttons are
            // left as they were before Close.
            wizard.CurrentPage = pageFinish;
            Close();
        }

        private void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The value is only 0, 50 or 100, within the bar's default 0–100 range.
            pbStatus.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Also called from the worker thread. Setting TopIndex to the item count scrolls the list
        /// to the newest line.
        /// </summary>
        private void WriteStatus(string msg)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the worker waits until the line has been added.
                Invoke(new Action<string>(WriteStatus), msg);
                return;
            }
            Debug.WriteLine(msg);
            lbxStatus.Items.Add(msg);
            lbxStatus.Refresh();
            lbxStatus.TopIndex = lbxStatus.Items.Count;
        }

        /// <summary>
        /// Creates the terminal's database file with its tables (DATA, DEVICE) and attaches it to
        /// the terminal, so the points imported go to it.
        /// </summary>
        private void CreateTerminalDatabase(string path, Terminal terminal)
        {
            // The new database is stored on the terminal, and ImportData's early return checks
            // this property, so a second run skips the terminal.
            terminal.Database = m_DatabaseManager.CreateTerminalDatabase(path);
        }

        #endregion

        #region Events Handling

        private void rbtnEmtyDatabase_CheckedChanged(object sender, EventArgs e)
        {
            // The two radio buttons share a page, so checking one unchecks the other. Both
            // handlers enable the date group only when import is chosen.
            groupBox1.Enabled = !rbtnEmtyDatabase.Checked;
        }

        private void rbtnImportData_CheckedChanged(object sender, EventArgs e)
        {
            groupBox1.Enabled = rbtnImportData.Checked;
        }

        /// <summary>
        /// Sets the buttons for each page. Entering the progress page starts the import, or cancels
        /// it if the worker is still running.
        /// </summary>
        private void wizard_AfterSwitchPages(object sender, Wizard.AfterSwitchPagesEventArgs e)
        {
            // The branches depend on the previous page. Arriving at a page by any other route
            // leaves the buttons unchanged.
            if (e.CurrentPage == pageWelcome)
            {
                wizard.NextEnabled = true;
                wizard.BackEnabled = false;
                wizard.FinishEnabled = false;
            }
            else if ((e.CurrentPage == pageDatabase) && (e.PreviousPage == pageWelcome))
            {
                wizard.NextEnabled = true;
                wizard.BackEnabled = true;
                wizard.FinishEnabled = false;
            }
            else if ((e.CurrentPage == pageProgress) && (e.PreviousPage == pageDatabase))
            {
                // Every button is off while the import runs. The worker's completion handler moves
                // on to the finish page.
                wizard.NextEnabled = false;
                wizard.BackEnabled = false;
                wizard.FinishEnabled = false;

                if (worker.IsBusy)
                {
                    worker.CancelAsync();
                    Cursor = Cursors.Default;
                }
                else
                {
                    worker.RunWorkerAsync();
                }
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The pages are added in the order welcome, options, progress, finish, which the Next and
        /// Back flow in wizard_AfterSwitchPages relies on. The worker is set to report progress and
        /// accept cancellation.
        /// </summary>
        private void InitializeComponent()
        {
            worker = new System.ComponentModel.BackgroundWorker();
            wizard = new Wizard();
            pageWelcome = new WizardPage();
            label1 = new Label();
            pageDatabase = new WizardPage();
            rbtnEmtyDatabase = new RadioButton();
            rbtnImportData = new RadioButton();
            groupBox1 = new GroupBox();
            label3 = new Label();
            dtpImportDate = new DateTimePicker();
            pageProgress = new WizardPage();
            lbxStatus = new ListBox();
            pbStatus = new ProgressBar();
            pageFinish = new WizardPage();
            label2 = new Label();
            wizard.SuspendLayout();
            pageWelcome.SuspendLayout();
            pageDatabase.SuspendLayout();
            groupBox1.SuspendLayout();
            pageProgress.SuspendLayout();
            pageFinish.SuspendLayout();
            SuspendLayout();
            // 
            // worker
            // 
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += worker_ProgressChanged;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            // 
            // wizard
            // 
            wizard.Controls.Add(pageWelcome);
            wizard.Controls.Add(pageDatabase);
            wizard.Controls.Add(pageProgress);
            wizard.Controls.Add(pageFinish);
            wizard.Dock = DockStyle.Fill;
            wizard.Location = new System.Drawing.Point(0, 0);
            wizard.Name = "wizard";
            wizard.Pages.AddRange(new WizardPage[] {
            pageWelcome,
            pageDatabase,
            pageProgress,
            pageFinish});
            wizard.Size = new System.Drawing.Size(500, 360);
            wizard.TabIndex = 0;
            // 
            // pageWelcome
            // 
            pageWelcome.Controls.Add(label1);
            pageWelcome.Dock = DockStyle.Fill;
            pageWelcome.Location = new System.Drawing.Point(0, 0);
            pageWelcome.Name = "pageWelcome";
            pageWelcome.Size = new System.Drawing.Size(500, 312);
            pageWelcome.TabIndex = 0;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(20, 20);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(460, 60);
            label1.TabIndex = 0;
            label1.Text = "Импорт данных терминалов в базу данных.\r\nНажмите \"Далее\" для продолжения.";
            // 
            // pageDatabase
            // 
            pageDatabase.Controls.Add(rbtnEmtyDatabase);
            pageDatabase.Controls.Add(rbtnImportData);
            pageDatabase.Controls.Add(groupBox1);
            pageDatabase.Dock = DockStyle.Fill;
            pageDatabase.Location = new System.Drawing.Point(0, 0);
            pageDatabase.Name = "pageDatabase";
            pageDatabase.Size = new System.Drawing.Size(500, 312);
            pageDatabase.TabIndex = 1;
            // 
            // rbtnEmtyDatabase
            // 
            rbtnEmtyDatabase.Location = new System.Drawing.Point(20, 20);
            rbtnEmtyDatabase.Name = "rbtnEmtyDatabase";
            rbtnEmtyDatabase.Size = new System.Drawing.Size(300, 24);
            rbtnEmtyDatabase.TabIndex = 0;
            rbtnEmtyDatabase.Text = "Создать пустую базу данных";
            rbtnEmtyDatabase.CheckedChanged += rbtnEmtyDatabase_CheckedChanged;
            // 
            // rbtnImportData
            // 
            rbtnImportData.Location = new System.Drawing.Point(20, 50);
            rbtnImportData.Name = "rbtnImportData";
            rbtnImportData.Size = new System.Drawing.Size(300, 24);
            rbtnImportData.TabIndex = 1;
            rbtnImportData.Text = "Импортировать данные";
            rbtnImportData.CheckedChanged += rbtnImportData_CheckedChanged;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(dtpImportDate);
            groupBox1.Location = new System.Drawing.Point(20, 84);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(460, 70);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "Параметры импорта";
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(10, 30);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(200, 20);
            label3.TabIndex = 0;
            label3.Text = "Импортировать данные с:";
            // 
            // dtpImportDate
            // 
            dtpImportDate.Location = new System.Drawing.Point(220, 27);
            dtpImportDate.Name = "dtpImportDate";
            dtpImportDate.Size = new System.Drawing.Size(200, 20);
            dtpImportDate.TabIndex = 1;
            // 
            // pageProgress
            // 
            pageProgress.Controls.Add(lbxStatus);
            pageProgress.Controls.Add(pbStatus);
            pageProgress.Dock = DockStyle.Fill;
            pageProgress.Location = new System.Drawing.Point(0, 0);
            pageProgress.Name = "pageProgress";
            pageProgress.Size = new System.Drawing.Size(500, 312);
            pageProgress.TabIndex = 2;
            // 
            // lbxStatus
            // 
            lbxStatus.Location = new System.Drawing.Point(20, 20);
            lbxStatus.Name = "lbxStatus";
            lbxStatus.Size = new System.Drawing.Size(460, 238);
            lbxStatus.TabIndex = 0;
            // 
            // pbStatus
            // 
            pbStatus.Location = new System.Drawing.Point(20, 270);
            pbStatus.Name = "pbStatus";
            pbStatus.Size = new System.Drawing.Size(460, 23);
            pbStatus.TabIndex = 1;
            // 
            // pageFinish
            // 
            pageFinish.Controls.Add(label2);
            pageFinish.Dock = DockStyle.Fill;
            pageFinish.Location = new System.Drawing.Point(0, 0);
            pageFinish.Name = "pageFinish";
            pageFinish.Size = new System.Drawing.Size(500, 312);
            pageFinish.TabIndex = 3;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(20, 20);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(460, 40);
            label2.TabIndex = 0;
            label2.Text = "Импорт данных завершён.";
            // 
            // DatabaseImportForm
            // 
            ClientSize = new System.Drawing.Size(500, 360);
            Controls.Add(wizard);
            Name = "DatabaseImportForm";
            Text = "Импорт базы данных";
            wizard.ResumeLayout(false);
            pageWelcome.ResumeLayout(false);
            pageDatabase.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            pageProgress.ResumeLayout(false);
            pageFinish.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
