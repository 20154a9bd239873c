namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    partial class RevolutionSensorSettings
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RevolutionSensorSettings));
            this.label1 = new System.Windows.Forms.Label();
            this.cbxDIN0 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxDIN1 = new System.Windows.Forms.ComboBox();
            this.chkInverseRevolution = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label1.Name = "label1";
            // 
            // cbxDIN0
            // 
            resources.ApplyResources(this.cbxDIN0, "cbxDIN0");
            this.cbxDIN0.FormattingEnabled = true;
            this.cbxDIN0.Items.AddRange(new object[] {
            resources.GetString("cbxDIN0.Items"),
            resources.GetString("cbxDIN0.Items1"),
            resources.GetString("cbxDIN0.Items2"),
            resources.GetString("cbxDIN0.Items3"),
            resources.GetString("cbxDIN0.Items4"),
            resources.GetString("cbxDIN0.Items5"),
            resources.GetString("cbxDIN0.Items6"),
            resources.GetString("cbxDIN0.Items7"),
            resources.GetString("cbxDIN0.Items8"),
            resources.GetString("cbxDIN0.Items9"),
            resources.GetString("cbxDIN0.Items10"),
            resources.GetString("cbxDIN0.Items11"),
            resources.GetString("cbxDIN0.Items12"),
            resources.GetString("cbxDIN0.Items13"),
            resources.GetString("cbxDIN0.Items14"),
            resources.GetString("cbxDIN0.Items15")});
            this.cbxDIN0.Name = "cbxDIN0";
            this.cbxDIN0.SelectedIndexChanged += new System.EventHandler(this.CbxDin0SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label2.Name = "label2";
            // 
            // cbxDIN1
            // 
            resources.ApplyResources(this.cbxDIN1, "cbxDIN1");
            this.cbxDIN1.FormattingEnabled = true;
            this.cbxDIN1.Items.AddRange(new object[] {
            resources.GetString("cbxDIN1.Items"),
            resources.GetString("cbxDIN1.Items1"),
            resources.GetString("cbxDIN1.Items2"),
            resources.GetString("cbxDIN1.Items3"),
            resources.GetString("cbxDIN1.Items4"),
            resources.GetString("cbxDIN1.Items5"),
            resources.GetString("cbxDIN1.Items6"),
            resources.GetString("cbxDIN1.Items7"),
            resources.GetString("cbxDIN1.Items8"),
            resources.GetString("cbxDIN1.Items9"),
            resources.GetString("cbxDIN1.Items10"),
            resources.GetString("cbxDIN1.Items11"),
            resources.GetString("cbxDIN1.Items12"),
            resources.GetString("cbxDIN1.Items13"),
            resources.GetString("cbxDIN1.Items14"),
            resources.GetString("cbxDIN1.Items15")});
            this.cbxDIN1.Name = "cbxDIN1";
            this.cbxDIN1.SelectedIndexChanged += new System.EventHandler(this.CbxDin1SelectedIndexChanged);
            // 
            // chkInverseRevolution
            // 
            resources.ApplyResources(this.chkInverseRevolution, "chkInverseRevolution");
            this.chkInverseRevolution.ImageKey = ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.chkInverseRevolution.Name = "chkInverseRevolution";
            this.chkInverseRevolution.UseVisualStyleBackColor = true;
            this.chkInverseRevolution.CheckedChanged += new System.EventHandler(this.ChkInverseRevolutionCheckedChanged);
            // 
            // RevolutionSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkInverseRevolution);
            this.Controls.Add(this.cbxDIN1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbxDIN0);
            this.Controls.Add(this.label1);
            this.Name = "RevolutionSensorSettings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxDIN0;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbxDIN1;
        private System.Windows.Forms.CheckBox chkInverseRevolution;
    }
}
