/*
 * Shows a relay's SMS translations as rows of a details list and lets the relay be stopped.
 * Callers add rows with AddSmsTranslation, refresh them from each message outcome with
 * UpdateTranslation, and drop them with RemoveSmsTranslationRow. UpdateTranslation matches rows by
 * the Tag reference, and RemoveSmsTranslationRow matches them by the row text. The SmsTranslator
 * passed in is shared: the cancel button and closing the window both clear its Enabled flag, and
 * closing also closes its notify banner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.GSM;
using ZalbeNex.Core.DataVisualization;
using ZalbeNex.Core.Properties;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace ZalbeNex.Core.GSM
{
    /// <summary>
    /// Docked window listing relayed SMS messages, newest first; closing it stops the relay and
    /// closes the notify banner.
    /// </summary>
    public class SmsTranslatorForm : ToolWindow
    {
        private readonly SmsTranslator _smsTranslator;
        private IContainer components;
        private ListView lvSmsTranslation;
        private ColumnHeader colVehicle;
        private ColumnHeader colVehicleDateTime;
        private ColumnHeader colVehcileSmsSendCount;
        private ColumnHeader colVehiclePlace;
        private ColumnHeader colVehicleSmsSendInterval;
        private ToolStrip tsSmsTraslation;
        private ToolStripButton toolStripButton1;
        private ToolStripButton tsbSmsTranslationParams;
        private ToolStripButton tsbCancelSmsTranslation;
        private ColumnHeader colVehicleSmsSendTime;

        public SmsTranslatorForm(SmsTranslator smsTranslator)
        {
            _smsTranslator = smsTranslator;
            // A zero size means no limit, so the window can be resized freely in both directions.
            MaximumSize = new Size(0, 0);
            MinimumSize = new Size(0, 0);
            InitializeComponent();
            // The image list is assigned after InitializeComponent so the list exists;
            // UpdateTranslation picks images from it by the numeric value of a message status.
            lvSmsTranslation.SmallImageList = VehicleOperationImageHelper.Instance.VehicleOperationImageList;
        }

        /// <summary>
        /// Closing the window disables the translator before closing its banner, so the relay does
        /// not keep running with no window showing it.
        /// </summary>
        protected override void OnClosed(DockWindowEventArgs e)
        {
            base.OnClosed(e);
            _smsTranslator.Enabled = false;
            // The banner may never have been created, so it is closed only when present.
            if (_smsTranslator.NotifyForm != null)
                _smsTranslator.NotifyForm.Close();
        }

        /// <summary>
        /// New rows go to index 0, so the list stays newest first; Tag holds the SmsTranslation for
        /// later lookup.
        /// </summary>
        public void AddSmsTranslation(SmsTranslation st)
        {
            lvSmsTranslation.BeginUpdate();
            var item = new ListViewItem();
            // An unidentified vehicle is shown by its serial; RemoveSmsTranslationRow must build
            // the same text or it will not find the row.
            item.Text = st.Vehicle != null ? st.Vehicle.ToString() : string.Format("{0} - неидентифицирован", st.Serial);
            item.ToolTipText = item.Text;
            item.Tag = st;
            // Cells follow the column order of InitializeComponent: date, time, send count, place,
            // interval. SubItems[0] is the row text, so SubItems[1] to [4] in UpdateTranslation
            // are date to place.
            item.SubItems.AddRange(new[] { st.DateTime.ToString("dd.MM.yyyy"), st.DateTime.ToString("HH:mm:ss"), st.SmsSendCount.ToString(), st.Place, st.SmsSendInterval.ToString() });
            lvSmsTranslation.Items.Insert(0, item);
            lvSmsTranslation.EndUpdate();
        }

        /// <summary>
        /// Only disables the translator; the window and its rows stay open.
        /// </summary>
        private void TsbCancelSmsTranslationClick(object sender, EventArgs e)
        {
            _smsTranslator.Enabled = false;
        }

        /// <summary>
        /// Finds the row by its first-column text, so the first match is removed; if two rows share
        /// a vehicle text, only the newest goes. No match leaves the list unchanged.
        /// </summary>
        public void RemoveSmsTranslationRow(SmsTranslation st)
        {
            lvSmsTranslation.BeginUpdate();
            string text = st.Vehicle != null ? st.Vehicle.ToString() : string.Format("{0} - неидентифицирован", st.Serial);
            ListViewItem item = null;
            foreach (ListViewItem candidate in lvSmsTranslation.Items)
                if (candidate.Text == text) { item = candidate; break; }
            if (item != null)
                lvSmsTranslation.Items.Remove(item);
            lvSmsTranslation.EndUpdate();
        }

        /// <summary>
        /// Shows how a message of a translation went: the row's image is its status (SmsStatus), its
        /// tip the status and the server's error, its cells the translation's last sending.
        /// </summary>
        public void UpdateTranslation(SmsMessage sms)
        {
            foreach (ListViewItem item in lvSmsTranslation.Items)
            {
                var st = item.Tag as SmsTranslation;
                // Rows whose Tag is not this message's translation are skipped; the loop does not
                // stop at a match, so every row tagged with the same translation is updated.
                if (st != sms.Translation)
                    continue;
                item.ImageIndex = (int)sms.Status;
                // Trim drops the trailing space left when Error is empty or null, e.g. "A: S "
                // becomes "A: S".
                item.ToolTipText = string.Format("{0}: {1} {2}", item.Text, sms.Status, sms.Error).Trim();
                item.SubItems[1].Text = st.DateTime.ToString("dd.MM.yyyy");
                item.SubItems[2].Text = st.DateTime.ToString("HH:mm:ss");
                item.SubItems[3].Text = st.SmsSendCount.ToString();
                item.SubItems[4].Text = st.Place;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent; the null check covers disposal before
            // that ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column order here fixes the SubItems indexes used by AddSmsTranslation and
        /// UpdateTranslation; only the cancel button gets a Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvSmsTranslation = new System.Windows.Forms.ListView();
            this.colVehicle = new System.Windows.Forms.ColumnHeader();
            this.colVehicleDateTime = new System.Windows.Forms.ColumnHeader();
            this.colVehicleSmsSendTime = new System.Windows.Forms.ColumnHeader();
            this.colVehcileSmsSendCount = new System.Windows.Forms.ColumnHeader();
            this.colVehiclePlace = new System.Windows.Forms.ColumnHeader();
            this.colVehicleSmsSendInterval = new System.Windows.Forms.ColumnHeader();
            this.tsSmsTraslation = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.tsbSmsTranslationParams = new System.Windows.Forms.ToolStripButton();
            this.tsbCancelSmsTranslation = new System.Windows.Forms.ToolStripButton();
            this.tsSmsTraslation.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvSmsTranslation
            // 
            this.lvSmsTranslation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colVehicle,
            this.colVehicleDateTime,
            this.colVehicleSmsSendTime,
            this.colVehcileSmsSendCount,
            this.colVehiclePlace,
            this.colVehicleSmsSendInterval});
            this.lvSmsTranslation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSmsTranslation.FullRowSelect = true;
            this.lvSmsTranslation.GridLines = true;
            this.lvSmsTranslation.Location = new System.Drawing.Point(0, 28);
            this.lvSmsTranslation.Name = "lvSmsTranslation";
            this.lvSmsTranslation.Size = new System.Drawing.Size(682, 421);
            this.lvSmsTranslation.TabIndex = 1;
            this.lvSmsTranslation.UseCompatibleStateImageBehavior = false;
            this.lvSmsTranslation.View = System.Windows.Forms.View.Details;
            // 
            // colVehicle
            // 
            this.colVehicle.Text = "ТС";
            this.colVehicle.Width = 107;
            // 
            // colVehicleDateTime
            // 
            this.colVehicleDateTime.Text = "Дата";
            this.colVehicleDateTime.Width = 106;
            // 
            // colVehicleSmsSendTime
            // 
            this.colVehicleSmsSendTime.Text = "Время";
            this.colVehicleSmsSendTime.Width = 64;
            // 
            // colVehcileSmsSendCount
            // 
            this.colVehcileSmsSendCount.Text = "Количество";
            this.colVehcileSmsSendCount.Width = 73;
            // 
            // colVehiclePlace
            // 
            this.colVehiclePlace.Text = "Местоположение";
            this.colVehiclePlace.Width = 234;
            // 
            // colVehicleSmsSendInterval
            // 
            this.colVehicleSmsSendInterval.Text = "Интервал";
            this.colVehicleSmsSendInterval.Width = 49;
            // 
            // tsSmsTraslation
            // 
            this.tsSmsTraslation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.tsbSmsTranslationParams,
            this.tsbCancelSmsTranslation});
            this.tsSmsTraslation.Location = new System.Drawing.Point(0, 0);
            this.tsSmsTraslation.Name = "tsSmsTraslation";
            this.tsSmsTraslation.Size = new System.Drawing.Size(682, 25);
            this.tsSmsTraslation.TabIndex = 0;
            this.tsSmsTraslation.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = Resources.reload_1_16x16_32;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(109, 22);
            this.toolStripButton1.Text = "Обновить список";
            // 
            // tsbSmsTranslationParams
            // 
            this.tsbSmsTranslationParams.Image = Resources.cog_16x16_32;
            this.tsbSmsTranslationParams.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSmsTranslationParams.Name = "tsbSmsTranslationParams";
            this.tsbSmsTranslationParams.Size = new System.Drawing.Size(154, 22);
            this.tsbSmsTranslationParams.Text = "Параметры трансляции";
            // 
            // tsbCancelSmsTranslation
            // 
            this.tsbCancelSmsTranslation.Image = Resources.delete_16x16_32;
            this.tsbCancelSmsTranslation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCancelSmsTranslation.Name = "tsbCancelSmsTranslation";
            this.tsbCancelSmsTranslation.Size = new System.Drawing.Size(149, 22);
            this.tsbCancelSmsTranslation.Text = "Отменить трансляцию";
            this.tsbCancelSmsTranslation.Click += new System.EventHandler(this.TsbCancelSmsTranslationClick);
            // 
            // SmsTranslatorForm
            // 
            this.ClientSize = new System.Drawing.Size(682, 449);
            this.Controls.Add(this.lvSmsTranslation);
            this.Controls.Add(this.tsSmsTraslation);
            this.Text = "СМС-Трансляция";
            this.tsSmsTraslation.ResumeLayout(false);
            this.tsSmsTraslation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
