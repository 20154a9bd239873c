/*
 * Lists the notes of one vehicle in a ListView. On load it shows the notes already held by the
 * matching vehicle in VehicleCollection.Instance; the query button replaces them with the notes
 * fetched for the picked date range. Each note is wrapped in a VehicleNote carrying the form's
 * vehicle plate, turned into a row through ToStringArray, and inserted at the top of the list.
 * Vehicle must be set before the form is shown, because both paths read it.
 */
using nm = ZalbeNex.Data.Vehicles.NotesManager;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NLog;
using Scout.Common.Data;
using ZalbeNex.Data;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.Other
{
    public class NotesLogForm : DialogBaseForm
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        #region Construct

        public NotesLogForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by the caller before showing. Its Id selects the stored notes on load, and the
        /// object itself is passed to the server query.
        /// </summary>
        public Vehicle Vehicle { get; set; }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The notes manager is chosen by the year of the start of the picked range.
        /// The list is cleared before each query and results are inserted at the top.
        /// </summary>
        private void LogQueryButtonClick(object sender, EventArgs e)
        {
            // A range that starts in one year and ends in the next still uses the manager for the
            // starting year.
            var notesManager = nm.GetInstance(beginDateTimePicker.Value.Year);

            // Both picker values are passed unchanged, time of day included.
            var notesMemory = notesManager.GetVehicleNotes(Vehicle, beginDateTimePicker.Value, endDateTimePicker.Value);

            // Also drops the rows that were shown on load.
            historyListView.Items.Clear();

            foreach (var item in notesMemory)
            {
                // The plate comes from the form's Vehicle, not from the note itself.
                var row = new VehicleNote(Vehicle.GosNumber, item);

                var item1 = new ListViewItem(row.ToStringArray());

                // Insert at index 0 reverses the order, so the last note returned appears first.
                historyListView.Items.Insert(0, item1);
            }
        }

        /// <summary>
        /// Adds notes above the existing rows without clearing them first.
        /// </summary>
        private void ShowHistory(IEnumerable<Note> history)
        {
            foreach (var item in history)
            {
                var row = new VehicleNote(Vehicle.GosNumber, item);

                var item1 = new ListViewItem(row.ToStringArray());

                historyListView.Items.Insert(0, item1);
            }
        }

        /// <summary>
        /// The end picker keeps its default, the current date and time, so the first query covers
        /// the last seven days up to the moment the form was opened.
        /// </summary>
        private void NotesLogFormLoad(object sender, EventArgs e)
        {
            // The range starts seven days before the picker's initial value.
            beginDateTimePicker.Value = beginDateTimePicker.Value.Subtract(TimeSpan.FromDays(7));
            var vehicles = VehicleCollection.Instance;
            if (vehicles == null)
            {
                _logger.Debug("NotesLogForm.NotesLogFormLoad: нет данных о объектах VehicleCollection.Instance == null ");
                return;
            }
            var currents = vehicles;
            if (currents == null)
            {
                _logger.Debug("NotesLogForm.NotesLogFormLoad: нет данных о объектах  vehicles.GetVehicles() == null ");
                return;
            }
            // Every vehicle whose Id matches contributes its notes, so duplicate Ids would show
            // each one's notes.
            foreach (var vehicle in currents)
            {
                // Shows stored notes only for the vehicle whose Id matches. Vehicle must be set
                // before the form loads, or this throws.
                if (vehicle.Id == Vehicle.Id)
                {
                    ShowHistory(vehicle.Notes);
                }
            }
        }

        #endregion

        #region Dispose And Component

        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                // InitializeComponent never assigns components in this form, so this check is what
                // keeps Dispose from throwing.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the date pickers and query button on a top panel, and the list with
        /// nine columns below it. The first five headers are created without text; ListView fills
        /// columns in order from each row's strings.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ColumnHeader userColumnHeader;
            System.Windows.Forms.ColumnHeader actionColumnHeader;
            System.Windows.Forms.ColumnHeader objectColumnHeader;
            System.Windows.Forms.ColumnHeader dateColumnHeader;
            System.Windows.Forms.ColumnHeader timeColumnHeader;
            this.closeButton = new System.Windows.Forms.Button();
            this.beginDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.logQueryButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.panel2 = new System.Windows.Forms.Panel();
            this.historyListView = new System.Windows.Forms.ListView();
            this.dateTimeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.shortNoteColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.longColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.loginColumnHeader = new System.Windows.Forms.ColumnHeader();
            userColumnHeader = new System.Windows.Forms.ColumnHeader();
            actionColumnHeader = new System.Windows.Forms.ColumnHeader();
            objectColumnHeader = new System.Windows.Forms.ColumnHeader();
            dateColumnHeader = new System.Windows.Forms.ColumnHeader();
            timeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(9, 452);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(159, 23);
            this.closeButton.TabIndex = 0;
            this.closeButton.Text = "Закрыть";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // beginDateTimePicker
            // 
            this.beginDateTimePicker.Location = new System.Drawing.Point(204, 23);
            this.beginDateTimePicker.Name = "beginDateTimePicker";
            this.beginDateTimePicker.Size = new System.Drawing.Size(210, 20);
            this.beginDateTimePicker.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.logQueryButton);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.endDateTimePicker);
            this.panel1.Controls.Add(this.beginDateTimePicker);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(771, 82);
            this.panel1.TabIndex = 2;
            // 
            // logQueryButton
            // 
            this.logQueryButton.Location = new System.Drawing.Point(678, 23);
            this.logQueryButton.Name = "logQueryButton";
            this.logQueryButton.Size = new System.Drawing.Size(75, 20);
            this.logQueryButton.TabIndex = 5;
            this.logQueryButton.Text = "Запрос";
            this.logQueryButton.UseVisualStyleBackColor = true;
            this.logQueryButton.Click += new System.EventHandler(this.LogQueryButtonClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(435, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Конец периода";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Начало периода";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // endDateTimePicker
            // 
            this.endDateTimePicker.Location = new System.Drawing.Point(462, 23);
            this.endDateTimePicker.Name = "endDateTimePicker";
            this.endDateTimePicker.Size = new System.Drawing.Size(210, 20);
            this.endDateTimePicker.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.closeButton);
            this.panel2.Controls.Add(this.historyListView);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 83);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(771, 484);
            this.panel2.TabIndex = 3;
            // 
            // historyListView
            // 
            this.historyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            userColumnHeader,
            actionColumnHeader,
            objectColumnHeader,
            dateColumnHeader,
            timeColumnHeader,
            this.dateTimeColumnHeader,
            this.shortNoteColumnHeader,
            this.longColumnHeader,
            this.loginColumnHeader});
            this.historyListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historyListView.Location = new System.Drawing.Point(0, 0);
            this.historyListView.Name = "historyListView";
            this.historyListView.Size = new System.Drawing.Size(769, 482);
            this.historyListView.TabIndex = 0;
            this.historyListView.UseCompatibleStateImageBehavior = false;
            this.historyListView.View = System.Windows.Forms.View.Details;
            // 
            // dateTimeColumnHeader
            // 
            this.dateTimeColumnHeader.Text = "Дата и время";
            this.dateTimeColumnHeader.Width = 140;
            // 
            // shortNoteColumnHeader
            // 
            this.shortNoteColumnHeader.Text = "Краткое наименовение";
            this.shortNoteColumnHeader.Width = 150;
            // 
            // longColumnHeader
            // 
            this.longColumnHeader.Text = "Полное наименование";
            this.longColumnHeader.Width = 250;
            // 
            // loginColumnHeader
            // 
            this.loginColumnHeader.Text = "Автор";
            this.loginColumnHeader.Width = 150;
            // 
            // NotesLogForm
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(773, 568);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "NotesLogForm";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Лог записок";
            this.Load += new System.EventHandler(this.NotesLogFormLoad);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        #endregion

        #region Components

        /// <summary>
        /// Never assigned in this form, so it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.DateTimePicker beginDateTimePicker;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button logQueryButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker endDateTimePicker;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ListView historyListView;
        private System.Windows.Forms.ColumnHeader dateTimeColumnHeader;
        private System.Windows.Forms.ColumnHeader shortNoteColumnHeader;
        private System.Windows.Forms.ColumnHeader longColumnHeader;
        private System.Windows.Forms.ColumnHeader loginColumnHeader;


        #endregion
    }

}
