/*
 * Joins a date picker and an hours-minutes picker into one DateTime. Reading CurrentDate takes the
 * date from the first picker and adds the hour and minute from the second, dropping seconds.
 * Setting it puts the same value into both pickers.
 */
using System;
using System.Windows.Forms;

namespace ZalbeNex.Controls {
    public class DateControl : UserControl
    {
        private DateTime _beginDateTime;
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadDateTimePicker beginDatePicker;
        private Telerik.WinControls.UI.RadDateTimePicker beginTimePicker;

        public DateControl()
        {
            InitializeComponent();
        }

        public DateTime CurrentDate
        {
            get
            {
                TimeSpan span;
                // Example: date picker 11 Aug 2010 13:20:34 and time picker 26 Oct 2006 09:45 give
                // 11 Aug 2010 09:45:00.
                this._beginDateTime = this.beginDatePicker.Value.Date.Add(span = new TimeSpan(this.beginTimePicker.Value.Hour, this.beginTimePicker.Value.Minute, 0));
                return this._beginDateTime;
            }
            set
            {
                this._beginDateTime = value;
                this.beginDatePicker.Value = this._beginDateTime;
                this.beginTimePicker.Value = this._beginDateTime;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.beginDatePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            this.beginTimePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.beginDatePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beginTimePicker)).BeginInit();
            this.SuspendLayout();
            // 
            // beginDatePicker
            // 
            this.beginDatePicker.Culture = new System.Globalization.CultureInfo("ru-RU");
            this.beginDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.beginDatePicker.Location = new System.Drawing.Point(0, 0);
            this.beginDatePicker.Margin = new System.Windows.Forms.Padding(0);
            this.beginDatePicker.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.beginDatePicker.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.beginDatePicker.Name = "beginDatePicker";
            this.beginDatePicker.NullDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.beginDatePicker.RootElement.Alignment = System.Drawing.ContentAlignment.TopLeft;
            this.beginDatePicker.RootElement.AngleTransform = 0F;
            this.beginDatePicker.RootElement.FlipText = false;
            this.beginDatePicker.RootElement.Margin = new System.Windows.Forms.Padding(0);
            this.beginDatePicker.RootElement.Padding = new System.Windows.Forms.Padding(0);
            this.beginDatePicker.RootElement.Text = null;
            this.beginDatePicker.RootElement.TextOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.beginDatePicker.Size = new System.Drawing.Size(88, 20);
            this.beginDatePicker.TabIndex = 2;
            this.beginDatePicker.TabStop = false;
            this.beginDatePicker.Value = new System.DateTime(2010, 8, 11, 13, 20, 34, 156);
            // 
            // beginTimePicker
            // 
            this.beginTimePicker.Culture = new System.Globalization.CultureInfo("ru-RU");
            this.beginTimePicker.CustomFormat = "HH:mm";
            this.beginTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.beginTimePicker.Location = new System.Drawing.Point(91, 0);
            this.beginTimePicker.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.beginTimePicker.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.beginTimePicker.Name = "beginTimePicker";
            this.beginTimePicker.NullDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.beginTimePicker.RootElement.Alignment = System.Drawing.ContentAlignment.TopLeft;
            this.beginTimePicker.RootElement.AngleTransform = 0F;
            this.beginTimePicker.RootElement.FlipText = false;
            this.beginTimePicker.RootElement.Margin = new System.Windows.Forms.Padding(0);
            this.beginTimePicker.RootElement.Padding = new System.Windows.Forms.Padding(0);
            this.beginTimePicker.RootElement.Text = null;
            this.beginTimePicker.RootElement.TextOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.beginTimePicker.ShowUpDown = true;
            this.beginTimePicker.Size = new System.Drawing.Size(61, 20);
            this.beginTimePicker.TabIndex = 3;
            this.beginTimePicker.TabStop = false;
            this.beginTimePicker.Value = new System.DateTime(2006, 10, 26, 0, 0, 0, 0);
            // 
            // DateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.beginDatePicker);
            this.Controls.Add(this.beginTimePicker);
            this.Name = "DateControl";
            this.Size = new System.Drawing.Size(152, 20);
            ((System.ComponentModel.ISupportInitialize)(this.beginDatePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beginTimePicker)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
