namespace ZalbeNex.Database.Views {
    partial class OwnerView {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label lastNameLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OwnerView));
            System.Windows.Forms.Label firstNameLabel;
            System.Windows.Forms.Label middleNameLabel;
            System.Windows.Forms.Label passportSerialLabel;
            System.Windows.Forms.Label passportNumberLabel;
            System.Windows.Forms.Label passportIssueDateLabel;
            System.Windows.Forms.Label passportIssuePlaceLabel;
            System.Windows.Forms.Label passportDepCodeLabel;
            System.Windows.Forms.Label homeTelLabel;
            System.Windows.Forms.Label workTelLabel;
            System.Windows.Forms.Label mobileTelLabel;
            System.Windows.Forms.Label ownerPasswordLabel;
            System.Windows.Forms.Label alarmPasswordLabel;
            System.Windows.Forms.Label sIM_OwnerLabel;
            System.Windows.Forms.Label orderAddressLabel;
            this.bsOwners = new System.Windows.Forms.BindingSource(this.components);
            this.lastNameTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.middleNameTextBox = new System.Windows.Forms.TextBox();
            this.firstNameTextBox = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.passportDepCodeTextBox = new System.Windows.Forms.TextBox();
            this.passportIssuePlaceTextBox = new System.Windows.Forms.TextBox();
            this.passportIssueDateDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.passportNumberTextBox = new System.Windows.Forms.TextBox();
            this.passportSerialTextBox = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.mobileTelTextBox = new System.Windows.Forms.TextBox();
            this.workTelTextBox = new System.Windows.Forms.TextBox();
            this.homeTelTextBox = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.orderAddressTextBox = new System.Windows.Forms.TextBox();
            this.bsCars = new System.Windows.Forms.BindingSource(this.components);
            this.sIM_OwnerTextBox = new System.Windows.Forms.TextBox();
            this.alarmPasswordTextBox = new System.Windows.Forms.TextBox();
            this.ownerPasswordTextBox = new System.Windows.Forms.TextBox();
            lastNameLabel = new System.Windows.Forms.Label();
            firstNameLabel = new System.Windows.Forms.Label();
            middleNameLabel = new System.Windows.Forms.Label();
            passportSerialLabel = new System.Windows.Forms.Label();
            passportNumberLabel = new System.Windows.Forms.Label();
            passportIssueDateLabel = new System.Windows.Forms.Label();
            passportIssuePlaceLabel = new System.Windows.Forms.Label();
            passportDepCodeLabel = new System.Windows.Forms.Label();
            homeTelLabel = new System.Windows.Forms.Label();
            workTelLabel = new System.Windows.Forms.Label();
            mobileTelLabel = new System.Windows.Forms.Label();
            ownerPasswordLabel = new System.Windows.Forms.Label();
            alarmPasswordLabel = new System.Windows.Forms.Label();
            sIM_OwnerLabel = new System.Windows.Forms.Label();
            orderAddressLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.bsOwners)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCars)).BeginInit();
            this.SuspendLayout();
            // 
            // lastNameLabel
            // 
            resources.ApplyResources(lastNameLabel, "lastNameLabel");
            lastNameLabel.Name = "lastNameLabel";
            // 
            // firstNameLabel
            // 
            resources.ApplyResources(firstNameLabel, "firstNameLabel");
            firstNameLabel.Name = "firstNameLabel";
            // 
            // middleNameLabel
            // 
            resources.ApplyResources(middleNameLabel, "middleNameLabel");
            middleNameLabel.Name = "middleNameLabel";
            // 
            // passportSerialLabel
            // 
            resources.ApplyResources(passportSerialLabel, "passportSerialLabel");
            passportSerialLabel.Name = "passportSerialLabel";
            // 
            // passportNumberLabel
            // 
            resources.ApplyResources(passportNumberLabel, "passportNumberLabel");
            passportNumberLabel.Name = "passportNumberLabel";
            // 
            // passportIssueDateLabel
            // 
            resources.ApplyResources(passportIssueDateLabel, "passportIssueDateLabel");
            passportIssueDateLabel.Name = "passportIssueDateLabel";
            // 
            // passportIssuePlaceLabel
            // 
            resources.ApplyResources(passportIssuePlaceLabel, "passportIssuePlaceLabel");
            passportIssuePlaceLabel.Name = "passportIssuePlaceLabel";
            // 
            // passportDepCodeLabel
            // 
            resources.ApplyResources(passportDepCodeLabel, "passportDepCodeLabel");
            passportDepCodeLabel.Name = "passportDepCodeLabel";
            // 
            // homeTelLabel
            // 
            resources.ApplyResources(homeTelLabel, "homeTelLabel");
            homeTelLabel.Name = "homeTelLabel";
            // 
            // workTelLabel
            // 
            resources.ApplyResources(workTelLabel, "workTelLabel");
            workTelLabel.Name = "workTelLabel";
            // 
            // mobileTelLabel
            // 
            resources.ApplyResources(mobileTelLabel, "mobileTelLabel");
            mobileTelLabel.Name = "mobileTelLabel";
            // 
            // ownerPasswordLabel
            // 
            resources.ApplyResources(ownerPasswordLabel, "ownerPasswordLabel");
            ownerPasswordLabel.Name = "ownerPasswordLabel";
            // 
            // alarmPasswordLabel
            // 
            resources.ApplyResources(alarmPasswordLabel, "alarmPasswordLabel");
            alarmPasswordLabel.Name = "alarmPasswordLabel";
            // 
            // sIM_OwnerLabel
            // 
            resources.ApplyResources(sIM_OwnerLabel, "sIM_OwnerLabel");
            sIM_OwnerLabel.Name = "sIM_OwnerLabel";
            // 
            // orderAddressLabel
            // 
            resources.ApplyResources(orderAddressLabel, "orderAddressLabel");
            orderAddressLabel.Name = "orderAddressLabel";
            // 
            // bsOwners
            // 
            this.bsOwners.AllowNew = false;
            this.bsOwners.DataMember = "Owners";
            // 
            // lastNameTextBox
            // 
            this.lastNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsOwners, "LastName", true));
            resources.ApplyResources(this.lastNameTextBox, "lastNameTextBox");
            this.lastNameTextBox.Name = "lastNameTextBox";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(middleNameLabel);
            this.groupBox1.Controls.Add(this.middleNameTextBox);
            this.groupBox1.Controls.Add(firstNameLabel);
            this.groupBox1.Controls.Add(this.firstNameTextBox);
            this.groupBox1.Controls.Add(this.lastNameTextBox);
            this.groupBox1.Controls.Add(lastNameLabel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // middleNameTextBox
            // 
            this.middleNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsOwners, "MiddleName", true));
            resources.ApplyResources(this.middleNameTextBox, "middleNameTextBox");
            this.middleNameTextBox.Name = "middleNameTextBox";
            // 
            // firstNameTextBox
            // 
            this.firstNameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsOwners, "FirstName", true));
            resources.ApplyResources(this.firstNameTextBox, "firstNameTextBox");
            this.firstNameTextBox.Name = "firstNameTextBox";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(passportDepCodeLabel);
            this.groupBox2.Controls.Add(this.passportDepCodeTextBox);
            this.groupBox2.Controls.Add(passportIssuePlaceLabel);
            this.groupBox2.Controls.Add(this.passportIssuePlaceTextBox);
            this.groupBox2.Controls.Add(passportIssueDateLabel);
            this.groupBox2.Controls.Add(this.passportIssueDateDateTimePicker);
            this.groupBox2.Controls.Add(passportNumberLabel);
            this.groupBox2.Controls.Add(this.passportNumberTextBox);
            this.groupBox2.Controls.Add(passportSerialLabel);
            this.groupBox2.Controls.Add(this.passportSerialTextBox);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // passportDepCodeTextBox
            // 
            this.passportDepCodeTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsOwners, "PassportDepCode", true));
            resources.ApplyResources(this.passportDepCodeTextBox, "passportDepCodeTextBox");
            this.passportDepCodeTextBox.Name = "passportDepCodeTextBox";
            // 
            // passportIssuePlaceTextBox
            // 
            this.passportIssuePlaceTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsOwners, "PassportIssuePlace", true));
            resources.ApplyResources(this.passportIssuePlaceTextBox, "passportIssuePlaceTextBox");
            this.passportIssuePlaceTextBox.Name = "passportIssuePlaceTextBox";
            // 
            // passportIssueDateDateTimePicker
            // 
            resources.ApplyResources(this.passportIssueDateDateTimePicker, "passportIssueDateDateTimePicker");
            this.passportIssueDateDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bsOwners, "PassportIssueDate", true));
            this.passportIssueDateDateTimePicker.Name = "passportIssueDateDateTimePicker";
            this.passportIssueDateDateTimePicker.Value = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            // 
            // passportNumberTextBox
            // 
            this.passportNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsOwners, "PassportNumber", true));
            resources.ApplyResources(this.passportNumberTextBox, "passportNumberTextBox");
            this.passportNumberTextBox.Name = "passportNumberTextBox";
            // 
            // passportSerialTextBox
            // 
            this.passportSerialTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsOwners, "PassportSerial", true));
            resources.ApplyResources(this.passportSerialTextBox, "passportSerialTextBox");
            this.passportSerialTextBox.Name = "passportSerialTextBox";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(mobileTelLabel);
            this.groupBox3.Controls.Add(this.mobileTelTextBox);
            this.groupBox3.Controls.Add(workTelLabel);
            this.groupBox3.Controls.Add(this.workTelTextBox);
            this.groupBox3.Controls.Add(homeTelLabel);
            this.groupBox3.Controls.Add(this.homeTelTextBox);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // mobileTelTextBox
            // 
            this.mobileTelTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsOwners, "MobileTel", true));
            resources.ApplyResources(this.mobileTelTextBox, "mobileTelTextBox");
            this.mobileTelTextBox.Name = "mobileTelTextBox";
            // 
            // workTelTextBox
            // 
            this.workTelTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsOwners, "WorkTel", true));
            resources.ApplyResources(this.workTelTextBox, "workTelTextBox");
            this.workTelTextBox.Name = "workTelTextBox";
            // 
            // homeTelTextBox
            // 
            this.homeTelTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsOwners, "HomeTel", true));
            resources.ApplyResources(this.homeTelTextBox, "homeTelTextBox");
            this.homeTelTextBox.Name = "homeTelTextBox";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(orderAddressLabel);
            this.groupBox4.Controls.Add(this.orderAddressTextBox);
            this.groupBox4.Controls.Add(sIM_OwnerLabel);
            this.groupBox4.Controls.Add(this.sIM_OwnerTextBox);
            this.groupBox4.Controls.Add(alarmPasswordLabel);
            this.groupBox4.Controls.Add(this.alarmPasswordTextBox);
            this.groupBox4.Controls.Add(ownerPasswordLabel);
            this.groupBox4.Controls.Add(this.ownerPasswordTextBox);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // orderAddressTextBox
            // 
            this.orderAddressTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsCars, "OrderAddress", true));
            resources.ApplyResources(this.orderAddressTextBox, "orderAddressTextBox");
            this.orderAddressTextBox.Name = "orderAddressTextBox";
            // 
            // bsCars
            // 
            this.bsCars.DataMember = "CARS";
            // 
            // sIM_OwnerTextBox
            // 
            this.sIM_OwnerTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsCars, "SIM_Owner", true));
            resources.ApplyResources(this.sIM_OwnerTextBox, "sIM_OwnerTextBox");
            this.sIM_OwnerTextBox.Name = "sIM_OwnerTextBox";
            // 
            // alarmPasswordTextBox
            // 
            this.alarmPasswordTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsCars, "AlarmPassword", true));
            resources.ApplyResources(this.alarmPasswordTextBox, "alarmPasswordTextBox");
            this.alarmPasswordTextBox.Name = "alarmPasswordTextBox";
            // 
            // ownerPasswordTextBox
            // 
            this.ownerPasswordTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsCars, "OwnerPassword", true));
            resources.ApplyResources(this.ownerPasswordTextBox, "ownerPasswordTextBox");
            this.ownerPasswordTextBox.Name = "ownerPasswordTextBox";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "OwnerView";
            ((System.ComponentModel.ISupportInitialize)(this.bsOwners)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCars)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource bsOwners;
        private System.Windows.Forms.TextBox lastNameTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox middleNameTextBox;
        private System.Windows.Forms.TextBox firstNameTextBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox passportDepCodeTextBox;
        private System.Windows.Forms.TextBox passportIssuePlaceTextBox;
        private System.Windows.Forms.DateTimePicker passportIssueDateDateTimePicker;
        private System.Windows.Forms.TextBox passportNumberTextBox;
        private System.Windows.Forms.TextBox passportSerialTextBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox mobileTelTextBox;
        private System.Windows.Forms.TextBox workTelTextBox;
        private System.Windows.Forms.TextBox homeTelTextBox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox orderAddressTextBox;
        private System.Windows.Forms.BindingSource bsCars;
        private System.Windows.Forms.TextBox sIM_OwnerTextBox;
        private System.Windows.Forms.TextBox alarmPasswordTextBox;
        private System.Windows.Forms.TextBox ownerPasswordTextBox;
    }
}
