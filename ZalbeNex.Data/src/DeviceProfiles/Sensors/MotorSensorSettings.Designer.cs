namespace ZalbeNex.Data.DeviceProfiles.Sensors {
    partial class MotorSensorSettings {
        #region Component Designer generated code
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MotorSensorSettings));
            this.determineWorkModeType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.workModeLimitationPanel = new System.Windows.Forms.Panel();
            this.limitationValue = new System.Windows.Forms.TextBox();
            this.limitationType = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.determineWork = new System.Windows.Forms.ComboBox();
            this.workIdleGroupBox = new System.Windows.Forms.GroupBox();
            this.workModeroupBox = new System.Windows.Forms.GroupBox();
            this.limitType = new System.Windows.Forms.Label();
            this.minValue = new System.Windows.Forms.TextBox();
            this.minValueLabel = new System.Windows.Forms.Label();
            this.btnEngineData = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rbTransport = new System.Windows.Forms.RadioButton();
            this.rbDES = new System.Windows.Forms.RadioButton();
            this.rbSpecial = new System.Windows.Forms.RadioButton();
            this.workModeLimitationPanel.SuspendLayout();
            this.workIdleGroupBox.SuspendLayout();
            this.workModeroupBox.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // determineWorkModeType
            // 
            this.determineWorkModeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.determineWorkModeType.FormattingEnabled = true;
            resources.ApplyResources(this.determineWorkModeType, "determineWorkModeType");
            this.determineWorkModeType.Name = "determineWorkModeType";
            this.determineWorkModeType.SelectedIndexChanged += new System.EventHandler(this.DetermineWorkModeTypeSelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // workModeLimitationPanel
            // 
            this.workModeLimitationPanel.Controls.Add(this.limitationValue);
            this.workModeLimitationPanel.Controls.Add(this.limitationType);
            this.workModeLimitationPanel.Controls.Add(this.label4);
            resources.ApplyResources(this.workModeLimitationPanel, "workModeLimitationPanel");
            this.workModeLimitationPanel.Name = "workModeLimitationPanel";
            // 
            // limitationValue
            // 
            resources.ApplyResources(this.limitationValue, "limitationValue");
            this.limitationValue.Name = "limitationValue";
            this.limitationValue.Leave += new System.EventHandler(this.LimitationValueLeave);
            // 
            // limitationType
            // 
            resources.ApplyResources(this.limitationType, "limitationType");
            this.limitationType.Name = "limitationType";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // determineWork
            // 
            this.determineWork.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.determineWork.FormattingEnabled = true;
            resources.ApplyResources(this.determineWork, "determineWork");
            this.determineWork.Name = "determineWork";
            this.determineWork.SelectedIndexChanged += new System.EventHandler(this.DetermineWorkSelectedIndexChanged);
            // 
            // workIdleGroupBox
            // 
            this.workIdleGroupBox.Controls.Add(this.label2);
            this.workIdleGroupBox.Controls.Add(this.workModeLimitationPanel);
            this.workIdleGroupBox.Controls.Add(this.determineWorkModeType);
            resources.ApplyResources(this.workIdleGroupBox, "workIdleGroupBox");
            this.workIdleGroupBox.Name = "workIdleGroupBox";
            this.workIdleGroupBox.TabStop = false;
            // 
            // workModeroupBox
            // 
            this.workModeroupBox.Controls.Add(this.limitType);
            this.workModeroupBox.Controls.Add(this.minValue);
            this.workModeroupBox.Controls.Add(this.minValueLabel);
            this.workModeroupBox.Controls.Add(this.label5);
            this.workModeroupBox.Controls.Add(this.determineWork);
            resources.ApplyResources(this.workModeroupBox, "workModeroupBox");
            this.workModeroupBox.Name = "workModeroupBox";
            this.workModeroupBox.TabStop = false;
            // 
            // limitType
            // 
            resources.ApplyResources(this.limitType, "limitType");
            this.limitType.Name = "limitType";
            // 
            // minValue
            // 
            resources.ApplyResources(this.minValue, "minValue");
            this.minValue.Name = "minValue";
            this.minValue.Leave += new System.EventHandler(this.MinValueLeave);
            // 
            // minValueLabel
            // 
            resources.ApplyResources(this.minValueLabel, "minValueLabel");
            this.minValueLabel.Name = "minValueLabel";
            // 
            // btnEngineData
            // 
            resources.ApplyResources(this.btnEngineData, "btnEngineData");
            this.btnEngineData.Name = "btnEngineData";
            this.btnEngineData.UseVisualStyleBackColor = true;
            this.btnEngineData.Click += new System.EventHandler(this.BtnEngineDataClick);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rbTransport);
            this.groupBox4.Controls.Add(this.rbDES);
            this.groupBox4.Controls.Add(this.rbSpecial);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // rbTransport
            // 
            resources.ApplyResources(this.rbTransport, "rbTransport");
            this.rbTransport.Name = "rbTransport";
            this.rbTransport.TabStop = true;
            this.rbTransport.UseVisualStyleBackColor = true;
            this.rbTransport.CheckedChanged += new System.EventHandler(this.RbTransportCheckedChanged);
            // 
            // rbDES
            // 
            resources.ApplyResources(this.rbDES, "rbDES");
            this.rbDES.Name = "rbDES";
            this.rbDES.TabStop = true;
            this.rbDES.UseVisualStyleBackColor = true;
            this.rbDES.CheckedChanged += new System.EventHandler(this.RbDesCheckedChanged);
            // 
            // rbSpecial
            // 
            resources.ApplyResources(this.rbSpecial, "rbSpecial");
            this.rbSpecial.Name = "rbSpecial";
            this.rbSpecial.TabStop = true;
            this.rbSpecial.UseVisualStyleBackColor = true;
            this.rbSpecial.CheckedChanged += new System.EventHandler(this.RbSpecialCheckedChanged);
            // 
            // MotorSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.btnEngineData);
            this.Controls.Add(this.workModeroupBox);
            this.Controls.Add(this.workIdleGroupBox);
            this.Name = "MotorSensorSettings";
            this.workModeLimitationPanel.ResumeLayout(false);
            this.workModeLimitationPanel.PerformLayout();
            this.workIdleGroupBox.ResumeLayout(false);
            this.workIdleGroupBox.PerformLayout();
            this.workModeroupBox.ResumeLayout(false);
            this.workModeroupBox.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox determineWorkModeType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel workModeLimitationPanel;
        private System.Windows.Forms.TextBox limitationValue;
        private System.Windows.Forms.Label limitationType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox determineWork;
        private System.Windows.Forms.GroupBox workIdleGroupBox;
        private System.Windows.Forms.GroupBox workModeroupBox;
        private System.Windows.Forms.Button btnEngineData;
        private System.Windows.Forms.Label minValueLabel;
        private System.Windows.Forms.TextBox minValue;
        private System.Windows.Forms.GroupBox groupBox4;
        public System.Windows.Forms.RadioButton rbTransport;
        public System.Windows.Forms.RadioButton rbDES;
        public System.Windows.Forms.RadioButton rbSpecial;
        private System.Windows.Forms.Label limitType;
    }
}
