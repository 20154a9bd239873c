namespace ZalbeNex.Database.Forms
{
    partial class VehicleFormularForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label nOMERLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VehicleFormularForm));
            System.Windows.Forms.Label mODELLabel;
            System.Windows.Forms.Label cOLORLabel;
            System.Windows.Forms.Label ownerIDLabel;
            System.Windows.Forms.Label trustPerson1Label;
            System.Windows.Forms.Label trustPerson2Label;
            System.Windows.Forms.Label trustPerson3Label;
            System.Windows.Forms.Label nameLabel;
            System.Windows.Forms.Label issueYearLabel;
            System.Windows.Forms.Label numberOfPTSLabel;
            System.Windows.Forms.Label vINLabel;
            System.Windows.Forms.Label notesLabel;
            System.Windows.Forms.Label insuranceCompanyLabel;
            System.Windows.Forms.Label insuranceContractNumberLabel;
            System.Windows.Forms.Label insuranceContractDateLabel;
            System.Windows.Forms.Label insuranceContractSpanLabel;
            System.Windows.Forms.Label insuranceCompanyTelLabel;
            System.Windows.Forms.Label deviceInstallerPersonLabel;
            System.Windows.Forms.Label autoServiceNotesLabel;
            System.Windows.Forms.Label stopPlace1Label;
            System.Windows.Forms.Label stopPlace2Label;
            System.Windows.Forms.Label stopPlace3Label;
            System.Windows.Forms.Label ownerPasswordLabel;
            System.Windows.Forms.Label alarmPasswordLabel;
            System.Windows.Forms.Label sIM_OwnerLabel;
            System.Windows.Forms.Label orderAddressLabel;
            this.m_bnCars = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.m_bsCars = new System.Windows.Forms.BindingSource(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cARSBindingNavigatorSaveItem = new System.Windows.Forms.ToolStripButton();
            this.nOMERTextBox = new System.Windows.Forms.TextBox();
            this.mODELTextBox = new System.Windows.Forms.TextBox();
            this.cOLORTextBox = new System.Windows.Forms.TextBox();
            this.ownerIDTextBox = new System.Windows.Forms.TextBox();
            this.trustPerson1TextBox = new System.Windows.Forms.TextBox();
            this.trustPerson2TextBox = new System.Windows.Forms.TextBox();
            this.trustPerson3TextBox = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.issueYearDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.numberOfPTSTextBox = new System.Windows.Forms.TextBox();
            this.vINTextBox = new System.Windows.Forms.TextBox();
            this.notesTextBox = new System.Windows.Forms.TextBox();
            this.insuranceCompanyTextBox = new System.Windows.Forms.TextBox();
            this.insuranceContractNumberTextBox = new System.Windows.Forms.TextBox();
            this.insuranceContractDateDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.insuranceContractSpanTextBox = new System.Windows.Forms.TextBox();
            this.insuranceCompanyTelTextBox = new System.Windows.Forms.TextBox();
            this.deviceInstallerPersonTextBox = new System.Windows.Forms.TextBox();
            this.autoServiceNotesTextBox = new System.Windows.Forms.TextBox();
            this.stopPlace1TextBox = new System.Windows.Forms.TextBox();
            this.stopPlace2TextBox = new System.Windows.Forms.TextBox();
            this.stopPlace3TextBox = new System.Windows.Forms.TextBox();
            this.ownerPasswordTextBox = new System.Windows.Forms.TextBox();
            this.alarmPasswordTextBox = new System.Windows.Forms.TextBox();
            this.sIM_OwnerTextBox = new System.Windows.Forms.TextBox();
            this.orderAddressTextBox = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            nOMERLabel = new System.Windows.Forms.Label();
            mODELLabel = new System.Windows.Forms.Label();
            cOLORLabel = new System.Windows.Forms.Label();
            ownerIDLabel = new System.Windows.Forms.Label();
            trustPerson1Label = new System.Windows.Forms.Label();
            trustPerson2Label = new System.Windows.Forms.Label();
            trustPerson3Label = new System.Windows.Forms.Label();
            nameLabel = new System.Windows.Forms.Label();
            issueYearLabel = new System.Windows.Forms.Label();
            numberOfPTSLabel = new System.Windows.Forms.Label();
            vINLabel = new System.Windows.Forms.Label();
            notesLabel = new System.Windows.Forms.Label();
            insuranceCompanyLabel = new System.Windows.Forms.Label();
            insuranceContractNumberLabel = new System.Windows.Forms.Label();
            insuranceContractDateLabel = new System.Windows.Forms.Label();
            insuranceContractSpanLabel = new System.Windows.Forms.Label();
            insuranceCompanyTelLabel = new System.Windows.Forms.Label();
            deviceInstallerPersonLabel = new System.Windows.Forms.Label();
            autoServiceNotesLabel = new System.Windows.Forms.Label();
            stopPlace1Label = new System.Windows.Forms.Label();
            stopPlace2Label = new System.Windows.Forms.Label();
            stopPlace3Label = new System.Windows.Forms.Label();
            ownerPasswordLabel = new System.Windows.Forms.Label();
            alarmPasswordLabel = new System.Windows.Forms.Label();
            sIM_OwnerLabel = new System.Windows.Forms.Label();
            orderAddressLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_bnCars)).BeginInit();
            this.m_bnCars.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsCars)).BeginInit();
            this.SuspendLayout();
            // 
            // nOMERLabel
            // 
            resources.ApplyResources(nOMERLabel, "nOMERLabel");
            nOMERLabel.Name = "nOMERLabel";
            // 
            // mODELLabel
            // 
            resources.ApplyResources(mODELLabel, "mODELLabel");
            mODELLabel.Name = "mODELLabel";
            // 
            // cOLORLabel
            // 
            resources.ApplyResources(cOLORLabel, "cOLORLabel");
            cOLORLabel.Name = "cOLORLabel";
            // 
            // ownerIDLabel
            // 
            resources.ApplyResources(ownerIDLabel, "ownerIDLabel");
            ownerIDLabel.Name = "ownerIDLabel";
            // 
            // trustPerson1Label
            // 
            resources.ApplyResources(trustPerson1Label, "trustPerson1Label");
            trustPerson1Label.Name = "trustPerson1Label";
            // 
            // trustPerson2Label
            // 
            resources.ApplyResources(trustPerson2Label, "trustPerson2Label");
            trustPerson2Label.Name = "trustPerson2Label";
            // 
            // trustPerson3Label
            // 
            resources.ApplyResources(trustPerson3Label, "trustPerson3Label");
            trustPerson3Label.Name = "trustPerson3Label";
            // 
            // nameLabel
            // 
            resources.ApplyResources(nameLabel, "nameLabel");
            nameLabel.Name = "nameLabel";
            // 
            // issueYearLabel
            // 
            resources.ApplyResources(issueYearLabel, "issueYearLabel");
            issueYearLabel.Name = "issueYearLabel";
            // 
            // numberOfPTSLabel
            // 
            resources.ApplyResources(numberOfPTSLabel, "numberOfPTSLabel");
            numberOfPTSLabel.Name = "numberOfPTSLabel";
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
            // stopPlace1Label
            // 
            resources.ApplyResources(stopPlace1Label, "stopPlace1Label");
            stopPlace1Label.Name = "stopPlace1Label";
            // 
            // stopPlace2Label
            // 
            resources.ApplyResources(stopPlace2Label, "stopPlace2Label");
            stopPlace2Label.Name = "stopPlace2Label";
            // 
            // stopPlace3Label
            // 
            resources.ApplyResources(stopPlace3Label, "stopPlace3Label");
            stopPlace3Label.Name = "stopPlace3Label";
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
            // m_bnCars
            // 
            this.m_bnCars.AddNewItem = this.bindingNavigatorAddNewItem;
            this.m_bnCars.BindingSource = this.m_bsCars;
            this.m_bnCars.CountItem = this.bindingNavigatorCountItem;
            this.m_bnCars.DeleteItem = this.bindingNavigatorDeleteItem;
            this.m_bnCars.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.bindingNavigatorAddNewItem,
            this.bindingNavigatorDeleteItem,
            this.cARSBindingNavigatorSaveItem});
            resources.ApplyResources(this.m_bnCars, "m_bnCars");
            this.m_bnCars.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.m_bnCars.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.m_bnCars.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.m_bnCars.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.m_bnCars.Name = "m_bnCars";
            this.m_bnCars.PositionItem = this.bindingNavigatorPositionItem;
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorAddNewItem, "bindingNavigatorAddNewItem");
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            // 
            // m_bsCars
            // 
            this.m_bsCars.DataMember = "CARS";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            resources.ApplyResources(this.bindingNavigatorCountItem, "bindingNavigatorCountItem");
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorDeleteItem, "bindingNavigatorDeleteItem");
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveFirstItem, "bindingNavigatorMoveFirstItem");
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMovePreviousItem, "bindingNavigatorMovePreviousItem");
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            resources.ApplyResources(this.bindingNavigatorSeparator, "bindingNavigatorSeparator");
            // 
            // bindingNavigatorPositionItem
            // 
            resources.ApplyResources(this.bindingNavigatorPositionItem, "bindingNavigatorPositionItem");
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            resources.ApplyResources(this.bindingNavigatorSeparator1, "bindingNavigatorSeparator1");
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveNextItem, "bindingNavigatorMoveNextItem");
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.bindingNavigatorMoveLastItem, "bindingNavigatorMoveLastItem");
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            resources.ApplyResources(this.bindingNavigatorSeparator2, "bindingNavigatorSeparator2");
            // 
            // cARSBindingNavigatorSaveItem
            // 
            this.cARSBindingNavigatorSaveItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.cARSBindingNavigatorSaveItem, "cARSBindingNavigatorSaveItem");
            this.cARSBindingNavigatorSaveItem.Name = "cARSBindingNavigatorSaveItem";
            this.cARSBindingNavigatorSaveItem.Click += new System.EventHandler(this.cARSBindingNavigatorSaveItem_Click);
            // 
            // nOMERTextBox
            // 
            this.nOMERTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "NOMER", true));
            resources.ApplyResources(this.nOMERTextBox, "nOMERTextBox");
            this.nOMERTextBox.Name = "nOMERTextBox";
            // 
            // mODELTextBox
            // 
            this.mODELTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "MODEL", true));
            resources.ApplyResources(this.mODELTextBox, "mODELTextBox");
            this.mODELTextBox.Name = "mODELTextBox";
            // 
            // cOLORTextBox
            // 
            this.cOLORTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "COLOR", true));
            resources.ApplyResources(this.cOLORTextBox, "cOLORTextBox");
            this.cOLORTextBox.Name = "cOLORTextBox";
            // 
            // ownerIDTextBox
            // 
            this.ownerIDTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "OwnerID", true));
            resources.ApplyResources(this.ownerIDTextBox, "ownerIDTextBox");
            this.ownerIDTextBox.Name = "ownerIDTextBox";
            // 
            // trustPerson1TextBox
            // 
            this.trustPerson1TextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "TrustPerson1", true));
            resources.ApplyResources(this.trustPerson1TextBox, "trustPerson1TextBox");
            this.trustPerson1TextBox.Name = "trustPerson1TextBox";
            // 
            // trustPerson2TextBox
            // 
            this.trustPerson2TextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "TrustPerson2", true));
            resources.ApplyResources(this.trustPerson2TextBox, "trustPerson2TextBox");
            this.trustPerson2TextBox.Name = "trustPerson2TextBox";
            // 
            // trustPerson3TextBox
            // 
            this.trustPerson3TextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "TrustPerson3", true));
            resources.ApplyResources(this.trustPerson3TextBox, "trustPerson3TextBox");
            this.trustPerson3TextBox.Name = "trustPerson3TextBox";
            // 
            // nameTextBox
            // 
            this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "Name", true));
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.Name = "nameTextBox";
            // 
            // issueYearDateTimePicker
            // 
            resources.ApplyResources(this.issueYearDateTimePicker, "issueYearDateTimePicker");
            this.issueYearDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.m_bsCars, "IssueYear", true));
            this.issueYearDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.issueYearDateTimePicker.Name = "issueYearDateTimePicker";
            this.issueYearDateTimePicker.ShowUpDown = true;
            // 
            // numberOfPTSTextBox
            // 
            this.numberOfPTSTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "NumberOfPTS", true));
            resources.ApplyResources(this.numberOfPTSTextBox, "numberOfPTSTextBox");
            this.numberOfPTSTextBox.Name = "numberOfPTSTextBox";
            // 
            // vINTextBox
            // 
            this.vINTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "VIN", true));
            resources.ApplyResources(this.vINTextBox, "vINTextBox");
            this.vINTextBox.Name = "vINTextBox";
            // 
            // notesTextBox
            // 
            this.notesTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "Notes", true));
            resources.ApplyResources(this.notesTextBox, "notesTextBox");
            this.notesTextBox.Name = "notesTextBox";
            // 
            // insuranceCompanyTextBox
            // 
            this.insuranceCompanyTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "InsuranceCompany", true));
            resources.ApplyResources(this.insuranceCompanyTextBox, "insuranceCompanyTextBox");
            this.insuranceCompanyTextBox.Name = "insuranceCompanyTextBox";
            // 
            // insuranceContractNumberTextBox
            // 
            this.insuranceContractNumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "InsuranceContractNumber", true));
            resources.ApplyResources(this.insuranceContractNumberTextBox, "insuranceContractNumberTextBox");
            this.insuranceContractNumberTextBox.Name = "insuranceContractNumberTextBox";
            // 
            // insuranceContractDateDateTimePicker
            // 
            this.insuranceContractDateDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.m_bsCars, "InsuranceContractDate", true));
            resources.ApplyResources(this.insuranceContractDateDateTimePicker, "insuranceContractDateDateTimePicker");
            this.insuranceContractDateDateTimePicker.Name = "insuranceContractDateDateTimePicker";
            // 
            // insuranceContractSpanTextBox
            // 
            this.insuranceContractSpanTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "InsuranceContractSpan", true));
            resources.ApplyResources(this.insuranceContractSpanTextBox, "insuranceContractSpanTextBox");
            this.insuranceContractSpanTextBox.Name = "insuranceContractSpanTextBox";
            // 
            // insuranceCompanyTelTextBox
            // 
            this.insuranceCompanyTelTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "InsuranceCompanyTel", true));
            resources.ApplyResources(this.insuranceCompanyTelTextBox, "insuranceCompanyTelTextBox");
            this.insuranceCompanyTelTextBox.Name = "insuranceCompanyTelTextBox";
            // 
            // deviceInstallerPersonTextBox
            // 
            this.deviceInstallerPersonTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "DeviceInstallerPerson", true));
            resources.ApplyResources(this.deviceInstallerPersonTextBox, "deviceInstallerPersonTextBox");
            this.deviceInstallerPersonTextBox.Name = "deviceInstallerPersonTextBox";
            // 
            // autoServiceNotesTextBox
            // 
            this.autoServiceNotesTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "AutoServiceNotes", true));
            resources.ApplyResources(this.autoServiceNotesTextBox, "autoServiceNotesTextBox");
            this.autoServiceNotesTextBox.Name = "autoServiceNotesTextBox";
            // 
            // stopPlace1TextBox
            // 
            this.stopPlace1TextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "StopPlace1", true));
            resources.ApplyResources(this.stopPlace1TextBox, "stopPlace1TextBox");
            this.stopPlace1TextBox.Name = "stopPlace1TextBox";
            // 
            // stopPlace2TextBox
            // 
            this.stopPlace2TextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "StopPlace2", true));
            resources.ApplyResources(this.stopPlace2TextBox, "stopPlace2TextBox");
            this.stopPlace2TextBox.Name = "stopPlace2TextBox";
            // 
            // stopPlace3TextBox
            // 
            this.stopPlace3TextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "StopPlace3", true));
            resources.ApplyResources(this.stopPlace3TextBox, "stopPlace3TextBox");
            this.stopPlace3TextBox.Name = "stopPlace3TextBox";
            // 
            // ownerPasswordTextBox
            // 
            this.ownerPasswordTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "OwnerPassword", true));
            resources.ApplyResources(this.ownerPasswordTextBox, "ownerPasswordTextBox");
            this.ownerPasswordTextBox.Name = "ownerPasswordTextBox";
            // 
            // alarmPasswordTextBox
            // 
            this.alarmPasswordTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "AlarmPassword", true));
            resources.ApplyResources(this.alarmPasswordTextBox, "alarmPasswordTextBox");
            this.alarmPasswordTextBox.Name = "alarmPasswordTextBox";
            // 
            // sIM_OwnerTextBox
            // 
            this.sIM_OwnerTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "SIM_Owner", true));
            resources.ApplyResources(this.sIM_OwnerTextBox, "sIM_OwnerTextBox");
            this.sIM_OwnerTextBox.Name = "sIM_OwnerTextBox";
            // 
            // orderAddressTextBox
            // 
            this.orderAddressTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.m_bsCars, "OrderAddress", true));
            resources.ApplyResources(this.orderAddressTextBox, "orderAddressTextBox");
            this.orderAddressTextBox.Name = "orderAddressTextBox";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // VehicleFormularForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(nOMERLabel);
            this.Controls.Add(this.nOMERTextBox);
            this.Controls.Add(mODELLabel);
            this.Controls.Add(this.mODELTextBox);
            this.Controls.Add(cOLORLabel);
            this.Controls.Add(this.cOLORTextBox);
            this.Controls.Add(ownerIDLabel);
            this.Controls.Add(this.ownerIDTextBox);
            this.Controls.Add(trustPerson1Label);
            this.Controls.Add(this.trustPerson1TextBox);
            this.Controls.Add(trustPerson2Label);
            this.Controls.Add(this.trustPerson2TextBox);
            this.Controls.Add(trustPerson3Label);
            this.Controls.Add(this.trustPerson3TextBox);
            this.Controls.Add(nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(issueYearLabel);
            this.Controls.Add(this.issueYearDateTimePicker);
            this.Controls.Add(numberOfPTSLabel);
            this.Controls.Add(this.numberOfPTSTextBox);
            this.Controls.Add(vINLabel);
            this.Controls.Add(this.vINTextBox);
            this.Controls.Add(notesLabel);
            this.Controls.Add(this.notesTextBox);
            this.Controls.Add(insuranceCompanyLabel);
            this.Controls.Add(this.insuranceCompanyTextBox);
            this.Controls.Add(insuranceContractNumberLabel);
            this.Controls.Add(this.insuranceContractNumberTextBox);
            this.Controls.Add(insuranceContractDateLabel);
            this.Controls.Add(this.insuranceContractDateDateTimePicker);
            this.Controls.Add(insuranceContractSpanLabel);
            this.Controls.Add(this.insuranceContractSpanTextBox);
            this.Controls.Add(insuranceCompanyTelLabel);
            this.Controls.Add(this.insuranceCompanyTelTextBox);
            this.Controls.Add(deviceInstallerPersonLabel);
            this.Controls.Add(this.deviceInstallerPersonTextBox);
            this.Controls.Add(autoServiceNotesLabel);
            this.Controls.Add(this.autoServiceNotesTextBox);
            this.Controls.Add(stopPlace1Label);
            this.Controls.Add(this.stopPlace1TextBox);
            this.Controls.Add(stopPlace2Label);
            this.Controls.Add(this.stopPlace2TextBox);
            this.Controls.Add(stopPlace3Label);
            this.Controls.Add(this.stopPlace3TextBox);
            this.Controls.Add(ownerPasswordLabel);
            this.Controls.Add(this.ownerPasswordTextBox);
            this.Controls.Add(alarmPasswordLabel);
            this.Controls.Add(this.alarmPasswordTextBox);
            this.Controls.Add(sIM_OwnerLabel);
            this.Controls.Add(this.sIM_OwnerTextBox);
            this.Controls.Add(orderAddressLabel);
            this.Controls.Add(this.orderAddressTextBox);
            this.Controls.Add(this.m_bnCars);
            this.Name = "VehicleFormularForm";
            this.Load += new System.EventHandler(this.VehicleFormularForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_bnCars)).EndInit();
            this.m_bnCars.ResumeLayout(false);
            this.m_bnCars.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsCars)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource m_bsCars;
        private System.Windows.Forms.BindingNavigator m_bnCars;
        private System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.ToolStripButton cARSBindingNavigatorSaveItem;
        private System.Windows.Forms.TextBox nOMERTextBox;
        private System.Windows.Forms.TextBox mODELTextBox;
        private System.Windows.Forms.TextBox cOLORTextBox;
        private System.Windows.Forms.TextBox ownerIDTextBox;
        private System.Windows.Forms.TextBox trustPerson1TextBox;
        private System.Windows.Forms.TextBox trustPerson2TextBox;
        private System.Windows.Forms.TextBox trustPerson3TextBox;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.DateTimePicker issueYearDateTimePicker;
        private System.Windows.Forms.TextBox numberOfPTSTextBox;
        private System.Windows.Forms.TextBox vINTextBox;
        private System.Windows.Forms.TextBox notesTextBox;
        private System.Windows.Forms.TextBox insuranceCompanyTextBox;
        private System.Windows.Forms.TextBox insuranceContractNumberTextBox;
        private System.Windows.Forms.DateTimePicker insuranceContractDateDateTimePicker;
        private System.Windows.Forms.TextBox insuranceContractSpanTextBox;
        private System.Windows.Forms.TextBox insuranceCompanyTelTextBox;
        private System.Windows.Forms.TextBox deviceInstallerPersonTextBox;
        private System.Windows.Forms.TextBox autoServiceNotesTextBox;
        private System.Windows.Forms.TextBox stopPlace1TextBox;
        private System.Windows.Forms.TextBox stopPlace2TextBox;
        private System.Windows.Forms.TextBox stopPlace3TextBox;
        private System.Windows.Forms.TextBox ownerPasswordTextBox;
        private System.Windows.Forms.TextBox alarmPasswordTextBox;
        private System.Windows.Forms.TextBox sIM_OwnerTextBox;
        private System.Windows.Forms.TextBox orderAddressTextBox;
        private System.Windows.Forms.Button btnOK;
    }
}
