using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    partial class AdditionalFuelSensorSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdditionalFuelSensorSettings));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxDIN0 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxDIN0
            // 
            this.comboBoxDIN0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDIN0.FormattingEnabled = true;
            this.comboBoxDIN0.Items.AddRange(new object[] {
            resources.GetString("comboBoxDIN0.Items"),
            resources.GetString("comboBoxDIN0.Items1"),
            resources.GetString("comboBoxDIN0.Items2"),
            resources.GetString("comboBoxDIN0.Items3")});
            resources.ApplyResources(this.comboBoxDIN0, "comboBoxDIN0");
            this.comboBoxDIN0.Name = "comboBoxDIN0";
            this.comboBoxDIN0.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDin0SelectedIndexChanged);
            // 
            // AdditionalFuelSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxDIN0);
            this.Name = "AdditionalFuelSensorSettings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxDIN0;

    }
}
