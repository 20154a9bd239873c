namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    partial class WorkDeviceSensorSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox sensorTypeComboBox;
        private System.Windows.Forms.ComboBox dinComboBox;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadTextBox widthTools;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadTextBox normSpent;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkDeviceSensorSettings));
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.sensorTypeComboBox = new System.Windows.Forms.ComboBox();
            this.dinComboBox = new System.Windows.Forms.ComboBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.widthTools = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.normSpent = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.normSpent)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // sensorTypeComboBox
            // 
            this.sensorTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sensorTypeComboBox.FormattingEnabled = true;
            this.sensorTypeComboBox.Items.AddRange(new object[] {
            resources.GetString("sensorTypeComboBox.Items"),
            resources.GetString("sensorTypeComboBox.Items1"),
            resources.GetString("sensorTypeComboBox.Items2"),
            resources.GetString("sensorTypeComboBox.Items3")});
            resources.ApplyResources(this.sensorTypeComboBox, "sensorTypeComboBox");
            this.sensorTypeComboBox.Name = "sensorTypeComboBox";
            this.sensorTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SensorTypeComboBoxSelectedIndexChanged);
            // 
            // dinComboBox
            // 
            this.dinComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dinComboBox.FormattingEnabled = true;
            this.dinComboBox.Items.AddRange(new object[] {
            resources.GetString("dinComboBox.Items"),
            resources.GetString("dinComboBox.Items1"),
            resources.GetString("dinComboBox.Items2"),
            resources.GetString("dinComboBox.Items3")});
            resources.ApplyResources(this.dinComboBox, "dinComboBox");
            this.dinComboBox.Name = "dinComboBox";
            this.dinComboBox.SelectedIndexChanged += new System.EventHandler(this.DinComboBoxSelectedIndexChanged);
            // 
            // radLabel1
            // 
            resources.ApplyResources(this.radLabel1, "radLabel1");
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("radLabel1.RootElement.Alignment")));
            this.radLabel1.RootElement.AngleTransform = ((float)(resources.GetObject("radLabel1.RootElement.AngleTransform")));
            this.radLabel1.RootElement.FlipText = ((bool)(resources.GetObject("radLabel1.RootElement.FlipText")));
            this.radLabel1.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("radLabel1.RootElement.Margin")));
            this.radLabel1.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("radLabel1.RootElement.Padding")));
            this.radLabel1.RootElement.Text = resources.GetString("radLabel1.RootElement.Text");
            this.radLabel1.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("radLabel1.RootElement.TextOrientation")));
            // 
            // widthTools
            // 
            resources.ApplyResources(this.widthTools, "widthTools");
            this.widthTools.Multiline = true;
            this.widthTools.Name = "widthTools";
            this.widthTools.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("widthTools.RootElement.Alignment")));
            this.widthTools.RootElement.AngleTransform = ((float)(resources.GetObject("widthTools.RootElement.AngleTransform")));
            this.widthTools.RootElement.FlipText = ((bool)(resources.GetObject("widthTools.RootElement.FlipText")));
            this.widthTools.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("widthTools.RootElement.Margin")));
            this.widthTools.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("widthTools.RootElement.Padding")));
            this.widthTools.RootElement.StretchVertically = true;
            this.widthTools.RootElement.Text = resources.GetString("widthTools.RootElement.Text");
            this.widthTools.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("widthTools.RootElement.TextOrientation")));
            this.widthTools.TabStop = false;
            this.widthTools.TextChanged += new System.EventHandler(this.WidthToolsTextChanged);
            this.widthTools.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Number_KeyPress);
            // 
            // radLabel2
            // 
            resources.ApplyResources(this.radLabel2, "radLabel2");
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("radLabel2.RootElement.Alignment")));
            this.radLabel2.RootElement.AngleTransform = ((float)(resources.GetObject("radLabel2.RootElement.AngleTransform")));
            this.radLabel2.RootElement.FlipText = ((bool)(resources.GetObject("radLabel2.RootElement.FlipText")));
            this.radLabel2.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("radLabel2.RootElement.Margin")));
            this.radLabel2.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("radLabel2.RootElement.Padding")));
            this.radLabel2.RootElement.Text = resources.GetString("radLabel2.RootElement.Text");
            this.radLabel2.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("radLabel2.RootElement.TextOrientation")));
            // 
            // normSpent
            // 
            resources.ApplyResources(this.normSpent, "normSpent");
            this.normSpent.Multiline = true;
            this.normSpent.Name = "normSpent";
            this.normSpent.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("normSpent.RootElement.Alignment")));
            this.normSpent.RootElement.AngleTransform = ((float)(resources.GetObject("normSpent.RootElement.AngleTransform")));
            this.normSpent.RootElement.FlipText = ((bool)(resources.GetObject("normSpent.RootElement.FlipText")));
            this.normSpent.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("normSpent.RootElement.Margin")));
            this.normSpent.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("normSpent.RootElement.Padding")));
            this.normSpent.RootElement.StretchVertically = true;
            this.normSpent.RootElement.Text = resources.GetString("normSpent.RootElement.Text");
            this.normSpent.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("normSpent.RootElement.TextOrientation")));
            this.normSpent.TabStop = false;
            this.normSpent.TextChanged += new System.EventHandler(this.NormSpent_TextChanged);
            this.normSpent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Number_KeyPress);
            // 
            // WorkDeviceSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.normSpent);
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.widthTools);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sensorTypeComboBox);
            this.Controls.Add(this.dinComboBox);
            this.Name = "WorkDeviceSensorSettings";
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.normSpent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
