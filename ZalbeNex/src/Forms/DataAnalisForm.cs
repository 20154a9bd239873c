/*
 * Shows route points in a detail list view for reading by eye: date and time, latitude, longitude,
 * speed, satellite count and fix flag. FillData adds one row per point through AddPointRow. The OK
 * button closes the window with DialogResult.OK and is also the Enter key's accept button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalbeNex.Data.Routes;

namespace ZalbeNex.Forms
{
    /// <summary>
    /// Read-only list of raw route points for manual checking, one row per point.
    /// </summary>
    public class DataAnalisForm : ZalbeNex.UI.Forms.BaseForm
    {
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Button btnOk;
        private ListView lvwData;
        private ColumnHeader colDateTime;
        private ColumnHeader colLat;
        private ColumnHeader colLon;
        private ColumnHeader colSpeed;
        private ColumnHeader colSattelite;
        private ColumnHeader colFix;

        public DataAnalisForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rows are appended, so calling it again adds to the existing rows without clearing them.
        /// </summary>
        public void FillData(List<RoutePoint> points)
        {
            // A null list throws when enumerated. An empty list adds no rows.
            foreach (RoutePoint point in points)
            {
                AddPointRow(point);
            }
        }

        private void AddPointRow(RoutePoint point)
        {
            ListViewItem lvi = new ListViewItem();

            // Formatted with the current culture's default date and time pattern.
            lvi.Text = point.DateTime.ToString();

            // The validity flag string goes in front of each coordinate so invalid fixes stand
            // out.
            lvi.SubItems.Add((point.IsValidCoordinate ? string.Empty : "!") + point.Lat.ToString("F6"));
            lvi.SubItems.Add((point.IsValidCoordinate ? string.Empty : "!") + point.Lon.ToString("F6"));

            // One decimal place with group separators. For example, 1234.56 shows as "1,234.6"
            // where the culture uses a comma separator.
            lvi.SubItems.Add(point.Speed.ToString("N1"));
            lvi.SubItems.Add(point.SatelliteCount.ToString("D"));

            // Sub-items are added in column order: date, latitude, longitude, speed, satellites,
            // fix.
            lvi.SubItems.Add(point.Fixed ? "Да" : "Нет");

            lvwData.Items.Add(lvi);
        }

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
            panel1 = new Panel();
            btnOk = new Button();
            lvwData = new ListView();
            colDateTime = new ColumnHeader();
            colLat = new ColumnHeader();
            colLon = new ColumnHeader();
            colSpeed = new ColumnHeader();
            colSattelite = new ColumnHeader();
            colFix = new ColumnHeader();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(btnOk);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 409);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(634, 40);
            panel1.TabIndex = 1;
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new System.Drawing.Point(547, 6);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 28);
            btnOk.TabIndex = 0;
            btnOk.Text = "ОК";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // lvwData
            // 
            lvwData.Columns.AddRange(new ColumnHeader[] {
            colDateTime,
            colLat,
            colLon,
            colSpeed,
            colSattelite,
            colFix});
            lvwData.Dock = DockStyle.Fill;
            lvwData.FullRowSelect = true;
            lvwData.GridLines = true;
            lvwData.Location = new System.Drawing.Point(0, 0);
            lvwData.Name = "lvwData";
            lvwData.Size = new System.Drawing.Size(634, 409);
            lvwData.TabIndex = 0;
            lvwData.UseCompatibleStateImageBehavior = false;
            lvwData.View = System.Windows.Forms.View.Details;
            // 
            // colDateTime
            // 
            colDateTime.Text = "Дата и время";
            colDateTime.Width = 130;
            // 
            // colLat
            // 
            colLat.Text = "Широта";
            colLat.Width = 100;
            // 
            // colLon
            // 
            colLon.Text = "Долгота";
            colLon.Width = 100;
            // 
            // colSpeed
            // 
            colSpeed.Text = "Скорость";
            colSpeed.Width = 80;
            // 
            // colSattelite
            // 
            colSattelite.Text = "Спутники";
            colSattelite.Width = 80;
            // 
            // colFix
            // 
            colFix.Text = "Достоверность";
            colFix.Width = 110;
            // 
            // DataAnalisForm
            // 
            AcceptButton = btnOk;
            ClientSize = new System.Drawing.Size(634, 449);
            Controls.Add(lvwData);
            Controls.Add(panel1);
            Name = "DataAnalisForm";
            Text = "Анализ данных";
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
