using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using ZalbeNex.Core.Tools;

using ZalbeNex.Common;
using ZalbeNex.Controls;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Database;
using ZalbeNex.Data.Routes;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DataSets;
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
            wizard.AfterSwitchPages += wizard_AfterSwitchPages;
            m_terminals = terminals;
            DbPath = dbPath;
            m_DatabaseManager = databaseManager;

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
                worker.ReportProgress(0);
                Cursor = Cursors.WaitCursor;

                foreach (Terminal terminal in m_terminals)
                {
                    ImportData(terminal, dtpImportDate.Value);
                }

                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        #endregion

        #region Methods

        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            StartImport();
        }

        /// <summary>
        /// Terminals already flagged Imported are skipped. A failure stops this terminal only; its
        /// message goes to the status list and the loop continues.
        /// </summary>
        private void ImportData(Terminal terminal, DateTime dateTime)
        {
            if (terminal.Imported)
                return;

            try
            {
                WriteStatus("Импорт терминала: " + terminal.Name);

                // The path is DbPath joined directly to the terminal ID, so DbPath needs its own
                // trailing separator. For example, "C:\db\" with ID 7 gives "C:\db\7.fdb".
                string path = DbPath + terminal.ID + ".fdb";

                WriteStatus(" - Создание базы терминала: " + path);
                CreateTerminalDatabase(path, terminal);

                worker.ReportProgress(50);

                IAgentControlManagementManager management = WinFormsServerComponent.Instance.GetServiceAccessor<IAgentControlManagementManager>();
                terminal.RoutePoints = management.GetRoutePoints(terminal, 0);
                // RDR points replace the terminal's set only when there are any. An empty result
                // keeps the previous value.
                RoutePointCollection rpdr = management.GetRDR(terminal.ID,terminal.MobitelId, dateTime);
                if (rpdr.Count > 0)
                    terminal.RoutePointsRDR = rpdr; 
                     

                WriteStatus(" - Вставка маршрута в таблицу Points, записей = " + terminal.RoutePoints.Count);

                if (RealDatabase.ReportManager != null)
                {
                    MapMarkerCollection mapMarkerCollection = management.GetZonesByMobitelID(terminal.MobitelId);
                    ZalbeNex.Data.MapZones.MapZoneCollection mapZoneCollection = RealDatabase.ReportManager.CreateZoneCollection(mapMarkerCollection);
                    // An empty zone split keeps the original points instead of clearing the route.
                    RoutePointCollection rptc = RealDatabase.ReportManager.BreakByZones(terminal.RoutePoints, mapZoneCollection, 10);
                    if(rptc.Count>0)
                        terminal.RoutePoints = rptc;
                    WriteStatus(" - Разбивка по зонам, записей = " + rptc.Count);
                }

                if (RealDatabase.ReportManager != null)
                {
                    RealDatabase.ReportManager.BreakByTrips(terminal.RoutePoints);
                    WriteStatus(" - Разбивка по поездкам");
                }

                // Zone and trip splitting must run before this insert, because the stored points
                // are the processed ones.
                RealDatabase.RoutePointHelpers.InsertUnitPointCollection(terminal.RoutePoints);

                if (terminal.RoutePointsRDR != null && terminal.RoutePointsRDR.Count > 0)
                {
                    WriteStatus(" - Вставка данных в таблицу RDR_Points , записей = " + terminal.RoutePointsRDR.Count);
                    UnitRDR_PointHelpers.InsertUnitPointCollection(terminal.RoutePointsRDR);
                }

                WriteStatus(" - Вставка терминала");
                RealDatabase.TerminalHelpers.AddTerminal(terminal);

                WriteStatus(" - Вставка сенсоров");
                RealDatabase.DeviceConfigurationHelpers.InsertConfigCollection(terminal.Device.Configuration);

                WriteStatus(" - Вставка профиля датчиков");
                RealDatabase.DeviceActionsHelperscs.SaveSensorsActions(terminal.ID, terminal.Device.Actions);

                if (terminal.Device.OptionalConfigurations != null)
                {
                    WriteStatus(" - Вставка дополнительных параметров списка");
                    RealDatabase.DeviceUserParametersHelpers.InsertOptionalConfigCollection(terminal.Device.OptionalConfigurations, terminal.ID);
                }

                WriteStatus(" - Вставка дополнительных параметров состояния терминала");
                RealDatabase.DeviceUserParametersHelpers.InsertOptionalConfig(terminal.Device.OptionalConfiguration);

                if (DatabaseHelpers.IsExistsTable("LOGICTABLE"))
                {
                    WriteStatus(" - Вставка логических датчиков");
                }

                if (DatabaseHelpers.IsExistsTable("POINTSINFO"))
                {
                    WriteStatus(" - Вставка обработанных данных");
                    RealDatabase.ProcessedPointsImport.Import(DatabaseHelpers.ReadDatatable("SELECT * FROM POINTSINFO"));
                }
                WriteStatus(" - Импорт терминала окончен");
            }
            catch (Exception ex)
            {
                WriteStatus(" Ошибка импорта: " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Always closes the form when the worker finishes, even after an error.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            wizard.CurrentPage = pageFinish;
            Close();
        }

        private void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            pbStatus.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Also called from the worker thread. Setting TopIndex to the item count scrolls the list
        /// to the newest line.
        /// </summary>
        private void WriteStatus(string msg)
        {
            Debug.WriteLine(msg);
            lbxStatus.Items.Add(msg);
            lbxStatus.Refresh();
            lbxStatus.TopIndex = lbxStatus.Items.Count;
        }

        /// <summary>
        /// Creates and connects the new file first, so the schema and later inserts go to this
        /// terminal's database. The CRC start index is copied before the schema is created.
        /// </summary>
        private void CreateTerminalDatabase(string path, Terminal terminal)
        {
            DatabaseHelpers.CreateDatabase(path);
            DatabaseHelpers.ConnectDatabase(path);

            if (RealDatabase.ReportManager != null)
            {
                terminal.RoutePointCrcStartIndex = RealDatabase.ReportManager.RoutePointCrcStartIndex;
            }

            RealDatabase.CreateCurrentDatabase();


            DatabaseConnection imported = new DatabaseConnection();
            imported.BeginTransaction();
            imported.CommitTransaction();
        }

        #endregion

        #region Events Handling

        private void rbtnEmtyDatabase_CheckedChanged(object sender, EventArgs e)
        {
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
                    DataBase database = new DataBase();
                    if (rbtnImportData.Checked)
                    {
                        database.PrepareCurrent();
                    }
                    else
                    {
                        database.PrepareCurrent(dtpImportDate.Value);
                    }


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
