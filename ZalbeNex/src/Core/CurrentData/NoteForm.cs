/*
 * Edits one VehicleNote in place as a modal dialog. The short and long text boxes are bound to the
 * note through a BindingSource that writes back on each property change, so after OK the caller
 * reads the same object through VehicleNote. The vehicle name, date and time are copied from the
 * note into read-only labels. Edits typed before Cancel are already in the object, because the
 * binding writes while the user types.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.UI.Forms;
using nm = ZalbeNex.Data.Vehicles.NotesManager;

namespace ZalbeNex.Core.CurrentData
{
    public class NoteForm : DialogBaseForm
    {
        /// <summary>
        /// The caller's own object, edited in place rather than copied.
        /// </summary>
        private readonly VehicleNote _note;

        #region Construct

        /// <summary>
        /// Fills the fields from the note. When Stamp is null, the current time is shown, formatted
        /// as dd.MM.yyyy and HH:mm.
        /// </summary>
        public NoteForm(VehicleNote note)
        {
            InitializeComponent();

            // Must be assigned before the reads of VehicleNote below, which return this field.
            _note = note;
            // Replaces the designer's type-only DataSource with the actual note, so the bindings
            // read and write it.
            vehicleNoteBindingSource.DataSource = note;

            // Copies the texts into the boxes directly as well as through the bindings.
            shortNoteTextBox.Text = VehicleNote.ShortNote;
            longNoneTextBox.Text = VehicleNote.LongNote;

            objectNameLabel.Text = VehicleNote.VehicleName;
            // Two-digit day and month with a four-digit year, then 24-hour hours and minutes.
            dateLabel.Text = VehicleNote.DateTime.ToString("dd.MM.yyyy");
            timeLabel.Text = VehicleNote.DateTime.ToString("HH:mm");
        }

        #endregion

        #region Properties

        /// <summary>
        /// The note passed to the constructor, carrying whatever the bound text boxes wrote into
        /// it.
        /// </summary>
        public VehicleNote VehicleNote
        {
            get { return _note; }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            this.vehicleNoteBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.simpleNoteLabel = new System.Windows.Forms.Label();
            this.shortNoteTextBox = new System.Windows.Forms.TextBox();
            this.fullNoneLabel = new System.Windows.Forms.Label();
            this.longNoneTextBox = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.objectLabel = new System.Windows.Forms.Label();
            this.timeLabel = new System.Windows.Forms.Label();
            this.objectNameLabel = new System.Windows.Forms.Label();
            this.dateLabel = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.vehicleNoteBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // vehicleNoteBindingSource
            // 
            this.vehicleNoteBindingSource.DataSource = typeof(ZalbeNex.Data.Vehicles.VehicleNote);
            // 
            // simpleNoteLabel
            // 
            this.simpleNoteLabel.AutoSize = true;
            this.simpleNoteLabel.Location = new System.Drawing.Point(31, 76);
            this.simpleNoteLabel.MinimumSize = new System.Drawing.Size(87, 17);
            this.simpleNoteLabel.Name = "simpleNoteLabel";
            this.simpleNoteLabel.Size = new System.Drawing.Size(87, 17);
            this.simpleNoteLabel.TabIndex = 0;
            this.simpleNoteLabel.Text = "Короткая записка";
            this.simpleNoteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // shortNoteTextBox
            // 
            this.shortNoteTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.vehicleNoteBindingSource, "ShortNote", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.shortNoteTextBox.Location = new System.Drawing.Point(126, 74);
            this.shortNoteTextBox.Name = "shortNoteTextBox";
            this.shortNoteTextBox.Size = new System.Drawing.Size(291, 20);
            this.shortNoteTextBox.TabIndex = 2;
            // 
            // fullNoneLabel
            // 
            this.fullNoneLabel.AutoSize = true;
            this.fullNoneLabel.Location = new System.Drawing.Point(23, 102);
            this.fullNoneLabel.MinimumSize = new System.Drawing.Size(95, 0);
            this.fullNoneLabel.Name = "fullNoneLabel";
            this.fullNoneLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.fullNoneLabel.Size = new System.Drawing.Size(95, 13);
            this.fullNoneLabel.TabIndex = 3;
            this.fullNoneLabel.Text = "Полный текст";
            this.fullNoneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // longNoneTextBox
            // 
            this.longNoneTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.vehicleNoteBindingSource, "LongNote", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.longNoneTextBox.Location = new System.Drawing.Point(126, 100);
            this.longNoneTextBox.Multiline = true;
            this.longNoneTextBox.Name = "longNoneTextBox";
            this.longNoneTextBox.Size = new System.Drawing.Size(292, 94);
            this.longNoneTextBox.TabIndex = 4;
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(127, 212);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(99, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "&OK";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(243, 212);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(99, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // objectLabel
            // 
            this.objectLabel.AutoSize = true;
            this.objectLabel.Location = new System.Drawing.Point(9, 21);
            this.objectLabel.MinimumSize = new System.Drawing.Size(109, 0);
            this.objectLabel.Name = "objectLabel";
            this.objectLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.objectLabel.Size = new System.Drawing.Size(109, 13);
            this.objectLabel.TabIndex = 8;
            this.objectLabel.Text = "Название объекта";
            this.objectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(35, 49);
            label1.MinimumSize = new System.Drawing.Size(83, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(83, 13);
            label1.TabIndex = 11;
            label1.Text = "Дата записки";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(289, 49);
            label2.MinimumSize = new System.Drawing.Size(59, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(59, 13);
            label2.TabIndex = 13;
            label2.Text = "Время";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(384, 76);
            label3.MinimumSize = new System.Drawing.Size(35, 17);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(35, 17);
            label3.TabIndex = 15;
            label3.Text = "знаков";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(387, 102);
            label4.MinimumSize = new System.Drawing.Size(35, 17);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(35, 17);
            label4.TabIndex = 16;
            label4.Text = "знаков";
            // 
            // objectNameLabel
            // 
            this.objectNameLabel.AutoSize = true;
            this.objectNameLabel.Location = new System.Drawing.Point(124, 21);
            this.objectNameLabel.MinimumSize = new System.Drawing.Size(291, 0);
            this.objectNameLabel.Name = "objectNameLabel";
            this.objectNameLabel.Size = new System.Drawing.Size(291, 13);
            this.objectNameLabel.TabIndex = 17;
            this.objectNameLabel.Text = "label5";
            // 
            // dateLabel
            // 
            this.dateLabel.AutoSize = true;
            this.dateLabel.Location = new System.Drawing.Point(124, 49);
            this.dateLabel.MinimumSize = new System.Drawing.Size(136, 0);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Size = new System.Drawing.Size(136, 13);
            this.dateLabel.TabIndex = 18;
            this.dateLabel.Text = "label6";
            // 
            // NoteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 248);
            this.ControlBox = false;
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.objectNameLabel);
            this.Controls.Add(label4);
            this.Controls.Add(label3);
            this.Controls.Add(label2);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(label1);
            this.Controls.Add(this.objectLabel);
            this.Controls.Add(this.simpleNoteLabel);
            this.Controls.Add(this.shortNoteTextBox);
            this.Controls.Add(this.fullNoneLabel);
            this.Controls.Add(this.longNoneTextBox);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NoteForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Параметры записки";
            ((System.ComponentModel.ISupportInitialize)(this.vehicleNoteBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Components

        private IContainer components;

        private Label simpleNoteLabel;

        private TextBox shortNoteTextBox;

        private Label fullNoneLabel;

        private TextBox longNoneTextBox;

        private Button btnSave;

        private Button btnCancel;

        private Label objectLabel;

        private Label timeLabel;

        private Label objectNameLabel;

        private Label dateLabel;

        private BindingSource vehicleNoteBindingSource;

        #endregion
    }
}
