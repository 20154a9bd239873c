/*
 * A dialog that works out a pulses-per-litre factor K for one analog input of a terminal. The user
 * sets a begin and end moment with separate date and time pickers and enters the fuel spent. On
 * calc, the terminal's track for that period is loaded and filtered by the sensors validator, the
 * chosen input is summed over the points that remain, and the sum divided by the fuel spent
 * becomes K. K and nudK are kept in step in both directions, so K holds whichever of the two was
 * set last. The date pickers push each other so that begin never falls after end.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Data.Demo.Utils;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Routes.Validation;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.UI.Forms;

#endregion

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Dialog that derives a pulses-per-litre factor for one analog input of a terminal from track
    /// data over a chosen period.
    /// </summary>
    public class FuelSensorForm : BaseForm
    {
        private readonly int din;
        private readonly Terminal terminal;
        /// <summary>
        /// This is only a cache: each read of BeginDateTime rebuilds it from the pickers, so the
        /// pickers hold the real value.
        /// </summary>
        private DateTime beginDateTime;
        private DateTime endDateTime;
        private IContainer components;
        private Label label3;
        private Button calc;
        private Button btnAccept;
        private Button btnDecline;
        private DateTimePicker endTimePicker;
        private DateTimePicker endDatePicker;
        private DateTimePicker beginTimePicker;
        private DateTimePicker beginDatePicker;
        private Label label2;
        private Label label1;
        private Label label4;
        private Label label5;
        private Label label6;
        /// <summary>
        /// nudK and K stay in step both ways: calc_Click writes nudK from K, and nudK_ValueChanged
        /// copies any change, including a typed edit, back into K.
        /// </summary>
        private NumericUpDown nudK;
        private Label label7;
        private Label label8;
        private NumericUpDown nudFuelSpent;
        private Label lblImpulseCount;

        /// <summary>
        /// din is the analog input index read from each track point, so it must be valid for every
        /// point's Ain array.
        /// </summary>
        public FuelSensorForm(Terminal terminal, int din)
        {
            // This must run first, because the date-time property setters and the handlers use
            // controls that are created here.
            InitializeComponent();
            this.terminal = terminal;
            this.din = din;
            Opacity = 1.0;
        }

        /// <summary>
        /// K is 0 until either calc_Click runs or nudK raises ValueChanged.
        /// </summary>
        public double K { get; set; }

        /// <summary>
        /// Date comes from the date picker and time of day from the time picker; the setter writes
        /// the full value to both, and each keeps only its own part.
        /// </summary>
        public DateTime BeginDateTime
        {
            get
            {
                DateTime value = beginDatePicker.Value;
                DateTime value2 = beginTimePicker.Value;
                // Only the calendar day is taken from the date picker and only the time of day
                // from the time picker, so day D on the date picker with 08:30 on the time picker
                // gives D at 08:30.
                beginDateTime = value.Date.Add(value2.TimeOfDay);
                return beginDateTime;
            }
            set
            {
                beginDateTime = value;
                // Setting the date picker raises its ValueChanged event, which can move the end
                // date picker forward when the new begin is later than end.
                beginDatePicker.Value = beginDateTime;
                beginTimePicker.Value = beginDateTime;
            }
        }

        public DateTime EndDateTime
        {
            get
            {
                DateTime value = endDatePicker.Value;
                DateTime value2 = endTimePicker.Value;
                endDateTime = value.Date.Add(value2.TimeOfDay);
                return endDateTime;
            }
            set
            {
                endDateTime = value;
                // Setting the end date picker raises its ValueChanged event, which can pull the
                // begin date picker back to the new end.
                endDatePicker.Value = endDateTime;
                endTimePicker.Value = endDateTime;
            }
        }

        private double GetImpulseCount()
        {
            // Points are validated before summing so the count uses the same filtered track as the
            // sensors.
            List<RoutePoint> trackPoints = DemoHelpService.LoadDataTrack(terminal, BeginDateTime, EndDateTime);
            IRouteValidator validator = ValidatorFactory.CreateSensorsValidator();
            trackPoints = validator.ValidateTrack(trackPoints);
            // Sum is kept as an int, so a very large total over a long period can overflow.
            var value = 0;
            // When the period has no points, the sum is 0, so calc_Click shows 0 and sets K to 0.
            foreach (RoutePoint p in trackPoints)
            {
                value += p.Ain[din];
            }
            return value;
        }

        /// <summary>
        /// K is pulses per unit of fuel: for example 12000 pulses over 40 litres gives K = 300.
        /// </summary>
        private void calc_Click(object sender, EventArgs e)
        {
            double count = GetImpulseCount();
            // The count is shown as raw pulses so the user can check it before accepting K.
            lblImpulseCount.Text = count.ToString();
            
            // The calc button is enabled only while nudFuelSpent is non-zero, which keeps this
            // division away from zero.
            K = count/(double)nudFuelSpent.Value;
            // nudK holds up to 10000000 with three decimals; a K above its maximum makes the
            // assignment throw.
            nudK.Value = (decimal)K;
        }

        private void beginDatePicker_ValueChanged(object sender, EventArgs e)
        {
            BeginDateChanged(beginDatePicker, endDatePicker);
        }

        private void endDatePicker_ValueChanged(object sender, EventArgs e)
        {
            EndDateChanged(beginDatePicker, endDatePicker);
        }

        /// <summary>
        /// Keeps begin no later than end by moving end forward; only the date pickers are kept in
        /// order, so times on the same day can still be reversed.
        /// </summary>
        public void BeginDateChanged(DateTimePicker begin, DateTimePicker end)
        {
            // The comparison uses the pickers' full Value, so any time part carried by a date
            // picker also counts.
            if (begin.Value > end.Value)
                end.Value = begin.Value;
        }

        public void EndDateChanged(DateTimePicker begin, DateTimePicker end)
        {
            // Moving begin raises its ValueChanged event, and BeginDateChanged then finds the two
            // values equal, so the pickers do not keep resetting each other.
            if (end.Value < begin.Value)
                begin.Value = end.Value;
        }

        private void nudK_ValueChanged(object sender, EventArgs e)
        {
            // A manual edit overrides the computed K without running calc again.
            K = (double) nudK.Value;
        }

        /// <summary>
        /// KeyUp also updates the button because typed text may not commit to Value until focus
        /// leaves.
        /// </summary>
        private void nudFuelSpent_KeyUp(object sender, KeyEventArgs e)
        {
            calc.Enabled = nudFuelSpent.Value != 0;
        }

        private void nudFuelSpent_ValueChanged(object sender, EventArgs e)
        {
            // A fuel-spent value of 0 disables calc again, whether it comes from the spinner or
            // from a committed entry.
            calc.Enabled = nudFuelSpent.Value != 0;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FuelSensorForm));
            this.label3 = new System.Windows.Forms.Label();
            this.calc = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnDecline = new System.Windows.Forms.Button();
            this.endTimePicker = new System.Windows.Forms.DateTimePicker();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.beginTimePicker = new System.Windows.Forms.DateTimePicker();
            this.beginDatePicker = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.nudK = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.nudFuelSpent = new System.Windows.Forms.NumericUpDown();
            this.lblImpulseCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFuelSpent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label3.Name = "label3";
            // 
            // calc
            // 
            resources.ApplyResources(this.calc, "calc");
            this.calc.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.calc.Name = "calc";
            this.calc.UseVisualStyleBackColor = true;
            this.calc.Click += new System.EventHandler(this.calc_Click);
            // 
            // btnAccept
            // 
            resources.ApplyResources(this.btnAccept, "btnAccept");
            this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAccept.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.UseVisualStyleBackColor = true;
            // 
            // btnDecline
            // 
            resources.ApplyResources(this.btnDecline, "btnDecline");
            this.btnDecline.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDecline.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.btnDecline.Name = "btnDecline";
            this.btnDecline.UseVisualStyleBackColor = true;
            // 
            // endTimePicker
            //
            resources.ApplyResources(this.endTimePicker, "endTimePicker");
            this.endTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endTimePicker.Name = "endTimePicker";
            this.endTimePicker.ShowUpDown = true;
            this.endTimePicker.Value = new System.DateTime(2006, 10, 26, 23, 59, 59, 0);
            // 
            // endDatePicker
            // 
            resources.ApplyResources(this.endDatePicker, "endDatePicker");
            this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.ValueChanged += new System.EventHandler(this.endDatePicker_ValueChanged);
            // 
            // beginTimePicker
            // 
            resources.ApplyResources(this.beginTimePicker, "beginTimePicker");
            this.beginTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.beginTimePicker.Name = "beginTimePicker";
            this.beginTimePicker.ShowUpDown = true;
            this.beginTimePicker.Value = new System.DateTime(2006, 10, 26, 0, 0, 0, 0);
            // 
            // beginDatePicker
            // 
            resources.ApplyResources(this.beginDatePicker, "beginDatePicker");
            this.beginDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.beginDatePicker.Name = "beginDatePicker";
            this.beginDatePicker.ValueChanged += new System.EventHandler(this.beginDatePicker_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.SystemColors.Info;
            this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label6.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label6.Name = "label6";
            // 
            // nudK
            // 
            resources.ApplyResources(this.nudK, "nudK");
            this.nudK.DecimalPlaces = 3;
            this.nudK.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK.Name = "nudK";
            this.nudK.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label8.Name = "label8";
            // 
            // nudFuelSpent
            // 
            resources.ApplyResources(this.nudFuelSpent, "nudFuelSpent");
            this.nudFuelSpent.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.nudFuelSpent.Name = "nudFuelSpent";
            this.nudFuelSpent.ValueChanged += new System.EventHandler(this.nudFuelSpent_ValueChanged);
            this.nudFuelSpent.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nudFuelSpent_KeyUp);
            // 
            // lblImpulseCount
            // 
            resources.ApplyResources(this.lblImpulseCount, "lblImpulseCount");
            this.lblImpulseCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblImpulseCount.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.lblImpulseCount.Name = "lblImpulseCount";
            // 
            // FuelSensorForm
            // 
            this.AcceptButton = this.btnAccept;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnDecline;
            this.Controls.Add(this.nudFuelSpent);
            this.Controls.Add(this.nudK);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblImpulseCount);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.endTimePicker);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.beginTimePicker);
            this.Controls.Add(this.beginDatePicker);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnDecline);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.calc);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FuelSensorForm";
            this.RootElement.AccessibleDescription = resources.GetString("FuelSensorForm.RootElement.AccessibleDescription");
            this.RootElement.AccessibleName = resources.GetString("FuelSensorForm.RootElement.AccessibleName");
            this.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("FuelSensorForm.RootElement.Alignment")));
            this.RootElement.AngleTransform = ((float)(resources.GetObject("FuelSensorForm.RootElement.AngleTransform")));
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.FlipText = ((bool)(resources.GetObject("FuelSensorForm.RootElement.FlipText")));
            this.RootElement.KeyTip = resources.GetString("FuelSensorForm.RootElement.KeyTip");
            this.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("FuelSensorForm.RootElement.Margin")));
            this.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("FuelSensorForm.RootElement.Padding")));
            this.RootElement.Text = resources.GetString("FuelSensorForm.RootElement.Text");
            this.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("FuelSensorForm.RootElement.TextOrientation")));
            this.RootElement.ToolTipText = resources.GetString("FuelSensorForm.RootElement.ToolTipText");
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.nudK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFuelSpent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
