/*
 * A modal dialog that asks for a month and a year and returns them through Month, MonthName and
 * Year. The constructor runs the designer setup first and then sets both controls to today, so the
 * properties are usable even if the user changes nothing. The OK button carries DialogResult.OK
 * and is the accept button, so Enter or a click closes the dialog with OK, and the caller then
 * reads the properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.RouteControl
{
    public class TimeTableForm : DialogBaseForm
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A year-only spinner: the custom format "yyyy" with up-down arrows hides the month and
        /// day it still holds.
        /// </summary>
        private DateTimePicker dtpYear;
        private Label label1;
        private Label label2;
        /// <summary>
        /// DropDownList style, so only the twelve listed names can be picked, in calendar order,
        /// which is what Month's index-plus-one rule relies on.
        /// </summary>
        private ComboBox cbxMonth;
        private Button btnOK;
        private GroupBox groupBox1;

        /// <summary>
        /// Month is 1-based: SelectedIndex 0 (January) gives 1. With nothing selected the index is
        /// -1, so this returns 0.
        /// </summary>
        public int Month
        {
            get { return cbxMonth.SelectedIndex + 1; }
        }

        public string MonthName
        {
            // Throws NullReferenceException if no month has been picked, because SelectedItem is
            // then null.
            get { return cbxMonth.SelectedItem.ToString(); }
        }

        public int Year
        {
            // Only the year part of the picker value is used; the month and day it holds are
            // ignored.
            get { return dtpYear.Value.Year; }
        }

        public TimeTableForm()
        {
            InitializeComponent();

            // Starts on the current month and year instead of no month and the designer's fixed date.
            cbxMonth.SelectedIndex = DateTime.Now.Month - 1;
            dtpYear.Value = DateTime.Now;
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
            this.dtpYear = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxMonth = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // dtpYear
            // 
            this.dtpYear.CustomFormat = "yyyy";
            this.dtpYear.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpYear.Location = new System.Drawing.Point(180, 52);
            this.dtpYear.Name = "dtpYear";
            this.dtpYear.ShowUpDown = true;
            this.dtpYear.Size = new System.Drawing.Size(60, 20);
            this.dtpYear.TabIndex = 0;
            this.dtpYear.Value = new System.DateTime(2006, 6, 27, 0, 0, 0, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Год:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(22, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 24);
            this.label2.TabIndex = 1;
            this.label2.Text = "Месяц:";
            // 
            // cbxMonth
            // 
            this.cbxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMonth.Items.AddRange(new object[] {
            "Январь",
            "Февраль",
            "Март",
            "Апрель",
            "Май",
            "Июнь",
            "Июль",
            "Август",
            "Сентябрь",
            "Октябрь",
            "Ноябрь",
            "Декабрь"});
            this.cbxMonth.Location = new System.Drawing.Point(20, 42);
            this.cbxMonth.Name = "cbxMonth";
            this.cbxMonth.Size = new System.Drawing.Size(216, 21);
            this.cbxMonth.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(176, 120);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 24);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(16, 104);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 8);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // TimeTableForm
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(258, 165);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbxMonth);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dtpYear);
            this.Name = "TimeTableForm";
            this.Text = "Параметры расписания";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
