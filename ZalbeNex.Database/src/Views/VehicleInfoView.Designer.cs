namespace ZalbeNex.Database.Views
{
    partial class VehicleInfoView
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label nameLabel;
            System.Windows.Forms.Label mODELLabel;
            System.Windows.Forms.Label issueYearLabel;
            System.Windows.Forms.Label nOMERLabel;
            System.Windows.Forms.Label numberOfPTSLabel;
            System.Windows.Forms.Label cOLORLabel;
            System.Windows.Forms.Label vINLabel;
            System.Windows.Forms.Label notesLabel;
            System.Windows.Forms.Label insuranceCompanyLabel;
            System.Windows.Forms.Label insuranceContractNumberLabel;
            System.Windows.Forms.Label insuranceContractDateLabel;
            System.Windows.Forms.Label insuranceContractSpanLabel;
            System.Windows.Forms.Label insuranceCompanyTelLabel;
            System.Windows.Forms.Label deviceInstallerPersonLabel;
            System.Windows.Forms.Label autoServiceNotesLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VehicleInfoView));
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.autoServiceNotesTextBox = new System.Windows.Forms.TextBox();
            this.cARSBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.deviceInstallerPersonTextBox = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.insuranceCompanyTelTextBox = new System.Windows.Forms.TextBox();
            this.insuranceContractSpanTextBox = new System.Windows.Forms.TextBox();
            this.insuranceContractDateDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.insuranceContractNumberTextBox = new System.Windows.Forms.TextBox();
            this.insuranceCompanyTextBox = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.notesTextBox = new System.Windows.Forms.TextBox();
            this.vINTextBox = new System.Windows.Forms.TextBox();
            this.cOLORTextBox = new System.Windows.Forms.TextBox();
            this.numberOfPTSTextBox = new System.Windows.Forms.TextBox();
            this.nOMERTextBox = new System.Windows.Forms.TextBox();
            this.issueYearDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.mODELTextBox = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            nameLabel = new System.Windows.Forms.Label();
            mODELLabel = new System.Windows.Forms.Label();
            issueYearLabel = new System.Windows.Forms.Label();
            nOMERLabel = new System.Windows.Forms.Label();
            numberOfPTSLabel = new System.Windows.Forms.Label();
            cOLORLabel = new System.Windows.Forms.Label();
            vINLabel = new System.Windows.Forms.Label();
            notesLabel = new System.Windows.Forms.Label();
            insuranceCompanyLabel = new System.Windows.Forms.Label();
            insuranceContractNumberLabel = new System.Windows.Forms.Label();
            insuranceContractDateLabel = new System.Windows.Forms.Label();
            insuranceContractSpanLabel = new System.Windows.Forms.Label();
            insuranceCompanyTelLabel = new System.Windows.Forms.Label();
            deviceInstallerPersonLabel = new System.Windows.Forms.Label();
            autoServiceNotesLabel = new System.Windows.Forms.Label();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cARSBindingSource)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            resources.ApplyResources(nameLabel, "nameLabel");
            nameLabel.Name = "nameLabel";
            // 
            // mODELLabel
            // 
            resources.ApplyResources(mODELLabel, "mODELLabel");
            mODELLabel.Name = "mODELLabel";
            // 
            // issueYearLabel
            // 
            resources.ApplyResources(issueYearLabel, "issueYearLabel");
            issueYearLabel.Name = "issueYearLabel";
            // 
            // nOMERLabel
            // 
            resources.ApplyResources(nOMERLabel, "nOMERLabel");
            nOMERLabel.Name = "nOMERLabel";
            // 
            // numberOfPTSLabel
            // 
            resources.ApplyResources(numberOfPTSLabel, "numberOfPTSLabel");
            numberOfPTSLabel.Name = "numberOfPTSLabel";
            // 
            // cOLORLabel
            // 
            resources.ApplyResources(cOLORLabel, "cOLORLabel");
            cOLORLabel.Name = "cOLORLabel";
            // 
            // vINLabel
            // 
            resources.ApplyResources(vINLabel, "vINLabel");
            vINLabel.Name = "vINLabel";
            // 
            // notesLabel
            // 
            resources.ApplyResources(notesLabel, "notesLabel");
            notesLabel.Name = "notesLabel";
            // 
            // insuranceCompanyLabel
            // 
            resources.ApplyResources(insuranceCompanyLabel, "insuranceCompanyLabel");
            insuranceCompanyLabel.Name = "insuranceCompanyLabel";
            // 
            // insuranceContractNumberLabel
            // 
            resources.ApplyResources(insuranceContractNumberLabel, "insuranceContractNumberLabel");
            insuranceContractNumberLabel.Name = "insuranceContractNumberLabel";
            // 
            // insuranceContractDateLabel
            // 
            resources.ApplyResources(insuranceContractDateLabel, "insuranceContractDateLabel");
            insuranceContractDateLabel.Name = "insuranceContractDateLabel";
            // 
            // insuranceContractSpanLabel
            // 
            resources.ApplyResources(insuranceContractSpanLabel, "insuranceContractSpanLabel");
            insuranceContractSpanLabel.Name = "insuranceContractSpanLabel";
            // 
            // insuranceCompanyTelLabel
            // 
            resources.ApplyResources(insuranceCompanyTelLabel, "insuranceCompanyTelLabel");
            insuranceCompanyTelLabel.Name = "insuranceCompanyTelLabel";
            // 
            // deviceInstallerPersonLabel
            // 
            resources.ApplyResources(deviceInstallerPersonLabel, "deviceInstallerPersonLabel");
            deviceInstallerPersonLabel.Name = "deviceInstallerPersonLabel";
            // 
            // autoServiceNotesLabel
            // 
            resources.ApplyResources(autoServiceNotesLabel, "autoServiceNotesLabel");
            autoServiceNotesLabel.Name = "autoServiceNotesLabel";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(autoServiceNotesLabel);
            this.groupBox6.Controls.Add(this.autoServiceNotesTextBox);
            this.groupBox6.Controls.Add(deviceInstallerPersonLabel);
            this.groupBox6.Controls.Add(this.deviceInstallerPersonTextBox);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // autoServiceNotesTextBox
            // 
            this.autoServiceNotesTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "AutoServiceNotes", true));
            resources.ApplyResources(this.autoServiceNotesTextBox, "autoServiceNotesTextBox");
            this.autoServiceNotesTextBox.Name = "autoServiceNotesTextBox";
            // 
            // cARSBindingSource
            // 
            this.cARSBindingSource.DataMember = "CARS";
            // 
            // deviceInstallerPersonTextBox
            // 
            this.deviceInstallerPersonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "DeviceInstallerPerson", true));
            resources.ApplyResources(this.deviceInstallerPersonTextBox, "deviceInstallerPersonTextBox");
            this.deviceInstallerPersonTextBox.Name = "deviceInstallerPersonTextBox";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(insuranceCompanyTelLabel);
            this.groupBox5.Controls.Add(this.insuranceCompanyTelTextBox);
            this.groupBox5.Controls.Add(insuranceContractSpanLabel);
            this.groupBox5.Controls.Add(this.insuranceContractSpanTextBox);
            this.groupBox5.Controls.Add(insuranceContractDateLabel);
            this.groupBox5.Controls.Add(this.insuranceContractDateDateTimePicker);
            this.groupBox5.Controls.Add(insuranceContractNumberLabel);
            this.groupBox5.Controls.Add(this.insuranceContractNumberTextBox);
            this.groupBox5.Controls.Add(insuranceCompanyLabel);
            this.groupBox5.Controls.Add(this.insuranceCompanyTextBox);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // insuranceCompanyTelTextBox
            // 
            this.insuranceCompanyTelTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "InsuranceCompanyTel", true));
            resources.ApplyResources(this.insuranceCompanyTelTextBox, "insuranceCompanyTelTextBox");
            this.insuranceCompanyTelTextBox.Name = "insuranceCompanyTelTextBox";
            // 
            // insuranceContractSpanTextBox
            // 
            this.insuranceContractSpanTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "InsuranceContractSpan", true));
            resources.ApplyResources(this.insuranceContractSpanTextBox, "insuranceContractSpanTextBox");
            this.insuranceContractSpanTextBox.Name = "insuranceContractSpanTextBox";
            // 
            // insuranceContractDateDateTimePicker
            // 
            this.insuranceContractDateDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.cARSBindingSource, "InsuranceContractDate", true));
            resources.ApplyResources(this.insuranceContractDateDateTimePicker, "insuranceContractDateDateTimePicker");
            this.insuranceContractDateDateTimePicker.Name = "insuranceContractDateDateTimePicker";
            // 
            // insuranceContractNumberTextBox
            // 
            this.insuranceContractNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "InsuranceContractNumber", true));
            resources.ApplyResources(this.insuranceContractNumberTextBox, "insuranceContractNumberTextBox");
            this.insuranceContractNumberTextBox.Name = "insuranceContractNumberTextBox";
            // 
            // insuranceCompanyTextBox
            // 
            this.insuranceCompanyTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "InsuranceCompany", true));
            resources.ApplyResources(this.insuranceCompanyTextBox, "insuranceCompanyTextBox");
            this.insuranceCompanyTextBox.Name = "insuranceCompanyTextBox";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(notesLabel);
            this.groupBox4.Controls.Add(this.notesTextBox);
            this.groupBox4.Controls.Add(vINLabel);
            this.groupBox4.Controls.Add(this.vINTextBox);
            this.groupBox4.Controls.Add(cOLORLabel);
            this.groupBox4.Controls.Add(this.cOLORTextBox);
            this.groupBox4.Controls.Add(numberOfPTSLabel);
            this.groupBox4.Controls.Add(this.numberOfPTSTextBox);
            this.groupBox4.Controls.Add(nOMERLabel);
            this.groupBox4.Controls.Add(this.nOMERTextBox);
            this.groupBox4.Controls.Add(issueYearLabel);
            this.groupBox4.Controls.Add(this.issueYearDateTimePicker);
            this.groupBox4.Controls.Add(mODELLabel);
            this.groupBox4.Controls.Add(this.mODELTextBox);
            this.groupBox4.Controls.Add(nameLabel);
            this.groupBox4.Controls.Add(this.nameTextBox);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // notesTextBox
            // 
            this.notesTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "Notes", true));
            resources.ApplyResources(this.notesTextBox, "notesTextBox");
            this.notesTextBox.Name = "notesTextBox";
            // 
            // vINTextBox
            // 
            this.vINTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "VIN", true));
            resources.ApplyResources(this.vINTextBox, "vINTextBox");
            this.vINTextBox.Name = "vINTextBox";
            // 
            // cOLORTextBox
            // 
            this.cOLORTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "COLOR", true));
            resources.ApplyResources(this.cOLORTextBox, "cOLORTextBox");
            this.cOLORTextBox.Name = "cOLORTextBox";
            // 
            // numberOfPTSTextBox
            // 
            this.numberOfPTSTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "NumberOfPTS", true));
            resources.ApplyResources(this.numberOfPTSTextBox, "numberOfPTSTextBox");
            this.numberOfPTSTextBox.Name = "numberOfPTSTextBox";
            // 
            // nOMERTextBox
            // 
            this.nOMERTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "NOMER", true));
            resources.ApplyResources(this.nOMERTextBox, "nOMERTextBox");
            this.nOMERTextBox.Name = "nOMERTextBox";
            // 
            // issueYearDateTimePicker
            // 
            resources.ApplyResources(this.issueYearDateTimePicker, "issueYearDateTimePicker");
            this.issueYearDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.cARSBindingSource, "IssueYear", true));
            this.issueYearDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.issueYearDateTimePicker.Name = "issueYearDateTimePicker";
            this.issueYearDateTimePicker.ShowUpDown = true;
            // 
            // mODELTextBox
            // 
            this.mODELTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "MODEL", true));
            resources.ApplyResources(this.mODELTextBox, "mODELTextBox");
            this.mODELTextBox.Name = "mODELTextBox";
            // 
            // nameTextBox
            // 
            this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.cARSBindingSource, "Name", true));
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            // 
            // VehicleInfoView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Name = "VehicleInfoView";
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cARSBindingSource)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.BindingSource cARSBindingSource;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.TextBox notesTextBox;
        private System.Windows.Forms.TextBox vINTextBox;
        private System.Windows.Forms.TextBox cOLORTextBox;
        private System.Windows.Forms.TextBox numberOfPTSTextBox;
        private System.Windows.Forms.TextBox nOMERTextBox;
        private System.Windows.Forms.DateTimePicker issueYearDateTimePicker;
        private System.Windows.Forms.TextBox mODELTextBox;
        private System.Windows.Forms.TextBox insuranceCompanyTelTextBox;
        private System.Windows.Forms.TextBox insuranceContractSpanTextBox;
        private System.Windows.Forms.DateTimePicker insuranceContractDateDateTimePicker;
        private System.Windows.Forms.TextBox insuranceContractNumberTextBox;
        private System.Windows.Forms.TextBox insuranceCompanyTextBox;
        private System.Windows.Forms.TextBox deviceInstallerPersonTextBox;
        private System.Windows.Forms.TextBox autoServiceNotesTextBox;

    }
}
