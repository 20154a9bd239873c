/*
 * Lets the user pick a begin and an end moment, each with a date picker and a time picker. Reading
 * BeginDateTime or EndDateTime joins the date picker's date with the time picker's time of day,
 * and writing one puts the full value into both pickers. ValueChanged on the two date pickers runs
 * BeginDateChanged or EndDateChanged, which keep the begin date picker's value no later than the
 * end's. DefaultInterval fills both ends from the current clock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeNex.Controls {
    /// <summary>
    /// The intervals that the interval control can preset.
    /// </summary>
    public enum IntervalType
    {
        Last24Hrs,
        CurrentMonth
    }

    public class IntervalSelectControl : UserControl
    {
        /// <summary>
        /// Holds the last value read or written; the getters rebuild it from the pickers on every
        /// read, so it never stands in for them.
        /// </summary>
        private DateTime _beginDateTime;
        private DateTime _endDateTime;
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadGroupBox intervalGroupBox;
        private Telerik.WinControls.UI.RadLabel label2;
        private Telerik.WinControls.UI.RadLabel label1;
        private Telerik.WinControls.UI.RadDateTimePicker endTimePicker;
        private Telerik.WinControls.UI.RadDateTimePicker endDatePicker;
        private Telerik.WinControls.UI.RadDateTimePicker beginTimePicker;
        private Telerik.WinControls.UI.RadDateTimePicker beginDatePicker;

        public IntervalSelectControl()
        {
            this.InitializeComponent();
            // This overrides the ControlLightLight backgrounds set in InitializeComponent, so it
            // must come after that call.
            this.label1.BackColor = Color.FromArgb(0xff, 0xbf, 0xdb, 0xff);
            this.label2.BackColor = Color.FromArgb(0xff, 0xbf, 0xdb, 0xff);
            this.intervalGroupBox.BackColor = Color.FromArgb(0xff, 0xbf, 0xdb, 0xff);
        }

        /// <summary>
        /// Only the two labels change here; the group box keeps the color set in the constructor.
        /// </summary>
        public void SetBackColor( Color color )
        {
            label1.BackColor = color;
            label2.BackColor = color;
        }

        public void SetGroupBoxIsVisible(bool isVisible)
        {
            this.intervalGroupBox.Visible = isVisible;
            // Disabling as well as hiding the box keeps its contents from taking input while it is
            // hidden.
            this.intervalGroupBox.Enabled = isVisible;
        }

        public DateTime BeginDateTime
        {
            get
            {
                // Unlike DateControl, this keeps the time picker's seconds and milliseconds.
                this._beginDateTime = this.beginDatePicker.Value.Date.Add(this.beginTimePicker.Value.TimeOfDay);
                return this._beginDateTime;
            }
            set
            {
                // Assigning the date picker raises BeginDatePickerValueChanged, so a begin later
                // than the current end moves the end date picker too.
                this._beginDateTime = value;
                this.beginDatePicker.Value = this._beginDateTime;
                this.beginTimePicker.Value = this._beginDateTime;
            }
        }

        /// <summary>
        /// Sets the interval to the preset: the last 24 hours, or the current month up to now.
        /// </summary>
        public IntervalType DefaultInterval
        {
            // Any value other than CurrentMonth gives the 24-hour preset. With now at 15 March
            // 14:30, CurrentMonth gives 1 March 00:00 to 15 March 14:30, and Last24Hrs gives 14
            // March 14:30 to 15 March 14:30.
            set
            {
                var now = DateTime.Now;
                this.EndDateTime = now;
                this.BeginDateTime = value == IntervalType.CurrentMonth ? new DateTime(now.Year, now.Month, 1) : now.AddDays(-1);
            }
        }

        public DateTime EndDateTime
        {
            get
            {
                // With the date picker on 11 Aug 13:20 and the time picker on 23:59:59, this
                // returns 11 Aug 23:59:59.
                this._endDateTime = this.endDatePicker.Value.Date.Add(this.endTimePicker.Value.TimeOfDay);
                return this._endDateTime;
            }
            set
            {
                // Likewise, an end earlier than the current begin pulls the begin date picker
                // back.
                this._endDateTime = value;
                this.endDatePicker.Value = this._endDateTime;
                this.endTimePicker.Value = this._endDateTime;
            }
        }

        private void EndDatePickerLostFocus(object sender, EventArgs e)
        {
            // This repeats the ValueChanged check when the end picker loses focus.
            this.EndDateChanged(this.beginDatePicker, this.endDatePicker);
        }

        private void BeginDatePickerValueChanged(object sender, EventArgs e)
        {
            this.BeginDateChanged(this.beginDatePicker, this.endDatePicker);
        }

        public void BeginDateChanged(Telerik.WinControls.UI.RadDateTimePicker begin, Telerik.WinControls.UI.RadDateTimePicker end)
        {
            // This compares the date pickers' full values; the time pickers take no part. Setting
            // end raises its ValueChanged, and EndDateChanged then finds the values equal and
            // stops.
            if( begin.Value > end.Value ) {
                end.Value = begin.Value;
            }
        }

        /// <summary>
        /// Equal values are left alone, which is what ends the exchange between the two handlers.
        /// </summary>
        public void EndDateChanged(Telerik.WinControls.UI.RadDateTimePicker begin, Telerik.WinControls.UI.RadDateTimePicker end)
        {
            if( end.Value < begin.Value ) {
                // Begin follows end downward. The resulting BeginDateChanged sees equal values, so
                // the two handlers don't loop.
                begin.Value = end.Value;
            }
        }

        private void EndDatePicker_ValueChanged(object sender, EventArgs e)
        {
            this.EndDateChanged(this.beginDatePicker, this.endDatePicker);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the date pickers get handlers, so editing a time picker never runs the order check.
        /// The time pickers start at 00:00:00 and 23:59:59, so until a setter runs, the control
        /// reads as whole days from the begin date to the end date.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntervalSelectControl));
            this.intervalGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.beginDatePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            this.endDatePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            this.endTimePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            this.beginTimePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            this.label2 = new Telerik.WinControls.UI.RadLabel();
            this.label1 = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.intervalGroupBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beginDatePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDatePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endTimePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beginTimePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            this.SuspendLayout();
            // 
            // intervalGroupBox
            // 
            this.intervalGroupBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.intervalGroupBox, "intervalGroupBox");
            this.intervalGroupBox.HeaderMargin = new System.Windows.Forms.Padding(0);
            this.intervalGroupBox.Name = "intervalGroupBox";
            this.intervalGroupBox.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("intervalGroupBox.RootElement.Alignment")));
            this.intervalGroupBox.RootElement.AngleTransform = ((float)(resources.GetObject("intervalGroupBox.RootElement.AngleTransform")));
            this.intervalGroupBox.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 200, 100);
            this.intervalGroupBox.RootElement.FlipText = ((bool)(resources.GetObject("intervalGroupBox.RootElement.FlipText")));
            this.intervalGroupBox.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("intervalGroupBox.RootElement.Margin")));
            this.intervalGroupBox.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("intervalGroupBox.RootElement.Padding")));
            this.intervalGroupBox.RootElement.Text = resources.GetString("intervalGroupBox.RootElement.Text");
            this.intervalGroupBox.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("intervalGroupBox.RootElement.TextOrientation")));
            this.intervalGroupBox.TabStop = false;
            // 
            // beginDatePicker
            // 
            this.beginDatePicker.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.beginDatePicker, "beginDatePicker");
            this.beginDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.beginDatePicker.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.beginDatePicker.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.beginDatePicker.Name = "beginDatePicker";
            this.beginDatePicker.NullDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.beginDatePicker.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("beginDatePicker.RootElement.Alignment")));
            this.beginDatePicker.RootElement.AngleTransform = ((float)(resources.GetObject("beginDatePicker.RootElement.AngleTransform")));
            this.beginDatePicker.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 150, 18);
            this.beginDatePicker.RootElement.FlipText = ((bool)(resources.GetObject("beginDatePicker.RootElement.FlipText")));
            this.beginDatePicker.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("beginDatePicker.RootElement.Margin")));
            this.beginDatePicker.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("beginDatePicker.RootElement.Padding")));
            this.beginDatePicker.RootElement.StretchVertically = true;
            this.beginDatePicker.RootElement.Text = resources.GetString("beginDatePicker.RootElement.Text");
            this.beginDatePicker.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("beginDatePicker.RootElement.TextOrientation")));
            this.beginDatePicker.TabStop = false;
            this.beginDatePicker.Value = new System.DateTime(2010, 8, 11, 13, 20, 34, 156);
            this.beginDatePicker.ValueChanged += new System.EventHandler(this.BeginDatePickerValueChanged);
            // 
            // endDatePicker
            // 
            this.endDatePicker.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.endDatePicker, "endDatePicker");
            this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDatePicker.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.endDatePicker.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.NullDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.endDatePicker.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("endDatePicker.RootElement.Alignment")));
            this.endDatePicker.RootElement.AngleTransform = ((float)(resources.GetObject("endDatePicker.RootElement.AngleTransform")));
            this.endDatePicker.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 150, 18);
            this.endDatePicker.RootElement.FlipText = ((bool)(resources.GetObject("endDatePicker.RootElement.FlipText")));
            this.endDatePicker.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("endDatePicker.RootElement.Margin")));
            this.endDatePicker.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("endDatePicker.RootElement.Padding")));
            this.endDatePicker.RootElement.StretchVertically = true;
            this.endDatePicker.RootElement.Text = resources.GetString("endDatePicker.RootElement.Text");
            this.endDatePicker.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("endDatePicker.RootElement.TextOrientation")));
            this.endDatePicker.TabStop = false;
            this.endDatePicker.Value = new System.DateTime(2010, 8, 11, 13, 20, 34, 125);
            this.endDatePicker.ValueChanged += new System.EventHandler(this.EndDatePicker_ValueChanged);
            this.endDatePicker.LostFocus += new System.EventHandler(this.EndDatePickerLostFocus);
            // 
            // endTimePicker
            // 
            this.endTimePicker.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.endTimePicker, "endTimePicker");
            this.endTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endTimePicker.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.endTimePicker.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.endTimePicker.Name = "endTimePicker";
            this.endTimePicker.NullDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.endTimePicker.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("endTimePicker.RootElement.Alignment")));
            this.endTimePicker.RootElement.AngleTransform = ((float)(resources.GetObject("endTimePicker.RootElement.AngleTransform")));
            this.endTimePicker.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 150, 18);
            this.endTimePicker.RootElement.FlipText = ((bool)(resources.GetObject("endTimePicker.RootElement.FlipText")));
            this.endTimePicker.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("endTimePicker.RootElement.Margin")));
            this.endTimePicker.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("endTimePicker.RootElement.Padding")));
            this.endTimePicker.RootElement.StretchVertically = true;
            this.endTimePicker.RootElement.Text = resources.GetString("endTimePicker.RootElement.Text");
            this.endTimePicker.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("endTimePicker.RootElement.TextOrientation")));
            this.endTimePicker.ShowUpDown = true;
            this.endTimePicker.TabStop = false;
            this.endTimePicker.Value = new System.DateTime(2006, 10, 26, 23, 59, 59, 0);
            // 
            // beginTimePicker
            // 
            this.beginTimePicker.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.beginTimePicker, "beginTimePicker");
            this.beginTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.beginTimePicker.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.beginTimePicker.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.beginTimePicker.Name = "beginTimePicker";
            this.beginTimePicker.NullDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.beginTimePicker.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("beginTimePicker.RootElement.Alignment")));
            this.beginTimePicker.RootElement.AngleTransform = ((float)(resources.GetObject("beginTimePicker.RootElement.AngleTransform")));
            this.beginTimePicker.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 150, 18);
            this.beginTimePicker.RootElement.FlipText = ((bool)(resources.GetObject("beginTimePicker.RootElement.FlipText")));
            this.beginTimePicker.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("beginTimePicker.RootElement.Margin")));
            this.beginTimePicker.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("beginTimePicker.RootElement.Padding")));
            this.beginTimePicker.RootElement.StretchVertically = true;
            this.beginTimePicker.RootElement.Text = resources.GetString("beginTimePicker.RootElement.Text");
            this.beginTimePicker.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("beginTimePicker.RootElement.TextOrientation")));
            this.beginTimePicker.ShowUpDown = true;
            this.beginTimePicker.TabStop = false;
            this.beginTimePicker.Value = new System.DateTime(2006, 10, 26, 0, 0, 0, 0);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.RootElement.Alignment")));
            this.label2.RootElement.AngleTransform = ((float)(resources.GetObject("label2.RootElement.AngleTransform")));
            this.label2.RootElement.FlipText = ((bool)(resources.GetObject("label2.RootElement.FlipText")));
            this.label2.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("label2.RootElement.Margin")));
            this.label2.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("label2.RootElement.Padding")));
            this.label2.RootElement.Text = resources.GetString("label2.RootElement.Text");
            this.label2.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("label2.RootElement.TextOrientation")));
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.RootElement.Alignment")));
            this.label1.RootElement.AngleTransform = ((float)(resources.GetObject("label1.RootElement.AngleTransform")));
            this.label1.RootElement.FlipText = ((bool)(resources.GetObject("label1.RootElement.FlipText")));
            this.label1.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("label1.RootElement.Margin")));
            this.label1.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("label1.RootElement.Padding")));
            this.label1.RootElement.Text = resources.GetString("label1.RootElement.Text");
            this.label1.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("label1.RootElement.TextOrientation")));
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.beginDatePicker);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.endTimePicker);
            this.Controls.Add(this.beginTimePicker);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.intervalGroupBox);
            this.Name = "IntervalSelectControl";
            ((System.ComponentModel.ISupportInitialize)(this.intervalGroupBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beginDatePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endDatePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endTimePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beginTimePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
