using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Crownwood.DotNetMagic.Controls;
using Telerik.WinControls.UI;
using ZalbeNex.Core.Components.FuelControlComponent;
using ZalbeNex.Core.Properties;
using ZalbeNex.Database.DAO.Entities;
using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace ZalbeNex.Core.Events
{
    partial class NotificationsForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Two pages: the notified clients (their rules and vehicles), and the event rules (a rule's
        /// type, region, sensor or zone conditions, period, repeat and fuel settings beside the
        /// zone and vehicle trees).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.okButton = new Button();
            this.panel1 = new Panel();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.splitContainer3 = new SplitContainer();
            this.kryptonLabel1 = new KryptonLabel();
            this.kryptonLabel2 = new KryptonLabel();
            this.kryptonLabel3 = new KryptonLabel();
            this.kryptonLabel4 = new KryptonLabel();
            this.kryptonLabel5 = new KryptonLabel();
            this.kryptonLabel6 = new KryptonLabel();
            this.kryptonLabel7 = new KryptonLabel();
            this.kryptonLabel8 = new KryptonLabel();
            this.kryptonLabel9 = new KryptonLabel();
            this.kryptonLabel10 = new KryptonLabel();
            this.kryptonLabel11 = new KryptonLabel();
            this.kryptonLabel12 = new KryptonLabel();
            this.kryptonBorderEdge1 = new KryptonBorderEdge();
            this.columnModel1 = new XPTable.Models.ColumnModel();
            this.objectCheckBoxColumn = new XPTable.Models.CheckBoxColumn();
            this.mailCheckBoxColumn = new XPTable.Models.CheckBoxColumn();
            this.smsCheckBoxColumn = new XPTable.Models.CheckBoxColumn();
            this.tableModel1 = new XPTable.Models.TableModel();
            this.geoZoneEventRuleBindingSource = new BindingSource(this.components);
            this.geoZoneEventRuleParamBindingSource = new BindingSource(this.components);
            this.bindingSource1 = new BindingSource(this.components);
            this.imageList = new ImageList(this.components);
            this.tabControl = new TabControl();
            this.notificationsTabPage = new TabPage();
            this.rulesTabPage = new TabPage();
            this.toolStrip1 = new ToolStrip();
            this.toolStrip2 = new ToolStrip();
            this.addEventButton = new ToolStripButton();
            this.editEventButton = new ToolStripButton();
            this.deleteEventButton = new ToolStripButton();
            this.addEventRuleToolStripButton = new ToolStripButton();
            this.deleteEventRuleToolStripButton = new ToolStripButton();
            this.zonesTreeControl = new TreeControl();
            this.vehiclesTreeControl = new TreeControl();
            this.rulesListBox = new TreeControl();
            this.allObjectsCheckBox = new KryptonCheckBox();
            this.allZonesCheckBox = new KryptonCheckBox();
            this.isInputControlKryptonCheckBox = new KryptonCheckBox();
            this.isOutputControlKryptonCheckBox = new KryptonCheckBox();
            this.isStopInGeoZonesKryptonCheckBox = new KryptonCheckBox();
            this.isShowAlarmMessageKryptonCheckBox = new KryptonCheckBox();
            this.isDateControlDateCheckBox = new KryptonCheckBox();
            this.isTimeControlTimeCheckBox = new KryptonCheckBox();
            this.isWeekDaysControlCheckBox = new KryptonCheckBox();
            this.isRepeatNotificationCheckBox = new KryptonCheckBox();
            this.infringementMinTimeKryptonCheckBox = new KryptonCheckBox();
            this.sensorMinValueControlCheckBox = new KryptonCheckBox();
            this.sensorMaxValueControlCheckBox = new KryptonCheckBox();
            this.mondayCheckBox = new KryptonCheckBox();
            this.tuesdayCheckBox = new KryptonCheckBox();
            this.wednesdayCheckBox = new KryptonCheckBox();
            this.thursdayCheckBox = new KryptonCheckBox();
            this.fridayCheckBox = new KryptonCheckBox();
            this.saturdayCheckBox = new KryptonCheckBox();
            this.sundayCheckBox = new KryptonCheckBox();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.flowLayoutPanel3 = new FlowLayoutPanel();
            this.flowLayoutPanel4 = new FlowLayoutPanel();
            this.flowLayoutPanel5 = new FlowLayoutPanel();
            this.flowLayoutPanel7 = new FlowLayoutPanel();
            this.flowLayoutPanel8 = new FlowLayoutPanel();
            this.flowLayoutPanel9 = new FlowLayoutPanel();
            this.stopTimeFlowLayoutPanel = new FlowLayoutPanel();
            this.timeRuleFlowLayoutPanel = new FlowLayoutPanel();
            this.weekDaysFlowLayoutPanel = new FlowLayoutPanel();
            this.sensorRuleFlowLayoutPanel = new FlowLayoutPanel();
            this.geoZoneRuleFlowLayoutPanel = new FlowLayoutPanel();
            this.ruleRegionFlowLayoutPanel = new FlowLayoutPanel();
            this.notificationRepeatParamsFlowLayoutPanel = new FlowLayoutPanel();
            this.analyzeIntervalFlowLayoutPanel = new FlowLayoutPanel();
            this.reservedFlowLayoutPanel = new FlowLayoutPanel();
            this.ruleFlowLayoutPanel = new FlowLayoutPanel();
            this.infringementMinTimeflowLayoutPanel = new FlowLayoutPanel();
            this.datePanel = new Panel();
            this.timePanel = new Panel();
            this.zonesPanel = new Panel();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.beginDateDateTimePicker = new DateTimePicker();
            this.endDateDateTimePicker = new DateTimePicker();
            this.beginTimeDateTimePicker = new DateTimePicker();
            this.endTimeDateTimePicker = new DateTimePicker();
            this.stopTimeInGeoZonesDateTimePicker = new DateTimePicker();
            this.infringementMinTimeDateTimePicker = new DateTimePicker();
            this.notificationRepeatTimeDateTimePicker = new DateTimePicker();
            this.reserveIntervalDateTimePicker = new DateTimePicker();
            this.clientListView = new ListView();
            this.clientColumnHeader = new ColumnHeader();
            this.mailColumnHeader = new ColumnHeader();
            var smsColumnHeader = new ColumnHeader();
            this.clientRulesCheckedListBox = new CheckedListBox();
            this.clientRuleVehiclesListBox = new ListBox();
            this.eventRuleTypeComboBox = new ComboBox();
            this.sensorNameComboBox = new ComboBox();
            this.ruleActionRegionComboBox = new ComboBox();
            this.sensorMinValueTextBox = new TextBox();
            this.sensorMaxValueTextBox = new TextBox();
            this.analyzeIntervalTextBox = new TextBox();
            this.analyzeIntervalRadLabel1 = new RadLabel();
            this.analyzeIntervalRadLabel2 = new RadLabel();
            this.radLabel1 = new RadLabel();
            this.radLabel2 = new RadLabel();
            this.radLabel3 = new RadLabel();
            this.radLabel4 = new RadLabel();
            this.radPanel1 = new RadPanel();
            this.fuelControlView1 = new FuelControlView();
            this.SuspendLayout();
            // 
            // non-visual models
            // 
            this.objectCheckBoxColumn.Text = "Объект";
            this.mailCheckBoxColumn.Text = "E-mail";
            this.smsCheckBoxColumn.Text = "SMS";
            this.columnModel1.Columns.Add(this.objectCheckBoxColumn);
            this.columnModel1.Columns.Add(this.mailCheckBoxColumn);
            this.columnModel1.Columns.Add(this.smsCheckBoxColumn);
            this.geoZoneEventRuleBindingSource.DataSource = typeof(GeoZoneEventRule);
            this.geoZoneEventRuleParamBindingSource.DataSource = typeof(GeoZoneEventRuleParam);
            this.imageList.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new Size(16, 16);
            for (int i = 0; i < 10; i++)
            {
                this.imageList.Images.Add(new Bitmap(16, 16));
            }
            // 
            // panel1, okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.Text = "OK";
            this.okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.okButton.Location = new Point(702, 8);
            this.okButton.Click += new System.EventHandler(this.OkButtonClick);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(790, 40);
            this.panel1.Controls.Add(this.okButton);
            // 
            // notificationsTabPage: the clients, their rules and vehicles
            // 
            this.addEventButton.Name = "addEventButton";
            this.addEventButton.Text = "Добавить";
            this.addEventButton.Click += new System.EventHandler(this.AddEventButtonClick);
            this.editEventButton.Name = "editEventButton";
            this.editEventButton.Text = "Изменить";
            this.editEventButton.Click += new System.EventHandler(this.EditEventButtonClick);
            this.deleteEventButton.Name = "deleteEventButton";
            this.deleteEventButton.Text = "Удалить";
            this.deleteEventButton.Click += new System.EventHandler(this.DeleteEventButtonClick);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Items.AddRange(new ToolStripItem[] { this.addEventButton, this.editEventButton, this.deleteEventButton });
            this.kryptonLabel1.Values.Text = "Получатели уведомлений";
            this.kryptonLabel1.Dock = DockStyle.Top;
            this.clientColumnHeader.Text = "Получатель";
            this.clientColumnHeader.Width = 200;
            this.mailColumnHeader.Text = "E-mail";
            smsColumnHeader.Text = "SMS";
            this.clientListView.Name = "clientListView";
            this.clientListView.Columns.AddRange(new ColumnHeader[] { this.clientColumnHeader, this.mailColumnHeader, smsColumnHeader });
            this.clientListView.CheckBoxes = true;
            this.clientListView.FullRowSelect = true;
            this.clientListView.HideSelection = false;
            this.clientListView.View = System.Windows.Forms.View.Details;
            this.clientListView.Dock = DockStyle.Fill;
            this.clientListView.SelectedIndexChanged += new System.EventHandler(this.ClientListViewSelectedIndexChanged);
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.clientListView);
            this.splitContainer1.Panel1.Controls.Add(this.kryptonLabel1);
            this.kryptonLabel2.Values.Text = "Правила";
            this.clientRulesCheckedListBox.Name = "clientRulesCheckedListBox";
            this.clientRulesCheckedListBox.DisplayMember = "Name";
            this.clientRulesCheckedListBox.Size = new Size(360, 120);
            this.clientRulesCheckedListBox.ItemCheck += new ItemCheckEventHandler(this.ClientRulesCheckedListBoxItemCheck);
            this.clientRulesCheckedListBox.SelectedIndexChanged += new System.EventHandler(this.ClientRulesCheckedListBoxSelectedIndexChanged);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel5.AutoSize = true;
            this.flowLayoutPanel5.Visible = false;
            this.flowLayoutPanel5.Controls.AddRange(new Control[] { this.kryptonLabel2, this.clientRulesCheckedListBox });
            this.kryptonLabel3.Values.Text = "Объекты правила";
            this.clientRuleVehiclesListBox.Name = "clientRuleVehiclesListBox";
            this.clientRuleVehiclesListBox.Size = new Size(360, 120);
            this.flowLayoutPanel7.Name = "flowLayoutPanel7";
            this.flowLayoutPanel7.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel7.AutoSize = true;
            this.flowLayoutPanel7.Visible = false;
            this.flowLayoutPanel7.Controls.AddRange(new Control[] { this.kryptonLabel3, this.clientRuleVehiclesListBox });
            var clientDetails = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            clientDetails.Controls.AddRange(new Control[] { this.flowLayoutPanel5, this.flowLayoutPanel7 });
            this.splitContainer1.Panel2.Controls.Add(clientDetails);
            this.notificationsTabPage.Name = "notificationsTabPage";
            this.notificationsTabPage.Title = "Уведомления";
            this.notificationsTabPage.Controls.Add(this.splitContainer1);
            this.notificationsTabPage.Controls.Add(this.toolStrip2);
            // 
            // rulesTabPage: the rules' list and the selected rule's settings
            // 
            this.addEventRuleToolStripButton.Name = "addEventRuleToolStripButton";
            this.addEventRuleToolStripButton.Text = "Добавить правило";
            this.addEventRuleToolStripButton.Click += new System.EventHandler(this.AddEventRuleToolStripButtonClick);
            this.deleteEventRuleToolStripButton.Name = "deleteEventRuleToolStripButton";
            this.deleteEventRuleToolStripButton.Text = "Удалить правило";
            this.deleteEventRuleToolStripButton.Enabled = false;
            this.deleteEventRuleToolStripButton.Click += new System.EventHandler(this.DeleteEventRuleToolStripButtonClick);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.addEventRuleToolStripButton, this.deleteEventRuleToolStripButton });
            this.rulesListBox.Name = "rulesListBox";
            this.rulesListBox.Dock = DockStyle.Fill;
            this.rulesListBox.ImageList = this.imageList;
            this.rulesListBox.CheckStates = CheckStates.None;
            this.rulesListBox.LabelEdit = true;
            this.rulesListBox.AfterSelect += new NodeEventHandler(this.RulesListBoxAfterSelect);
            this.rulesListBox.AfterDeselect += new NodeEventHandler(this.RulesListBoxAfterDeselect);
            this.rulesListBox.AfterLabelEdit += new Crownwood.DotNetMagic.Controls.LabelEditEventHandler(this.RulesListBoxAfterLabelEdit);
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Name = "splitContainer2";
            // its size on the page before its splitter, which it keeps in proportion when it is docked
            this.splitContainer2.Size = new Size(790, 510);
            this.splitContainer2.SplitterDistance = 180;
            this.splitContainer2.Panel1.Controls.Add(this.rulesListBox);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            // the rule's type and region
            this.kryptonLabel12.Values.Text = "Тип правила";
            this.eventRuleTypeComboBox.Name = "eventRuleTypeComboBox";
            this.eventRuleTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.eventRuleTypeComboBox.SelectedValueChanged += new System.EventHandler(this.EventRuleTypeComboBoxSelectedValueChanged);
            this.flowLayoutPanel9.Name = "flowLayoutPanel9";
            this.flowLayoutPanel9.AutoSize = true;
            this.flowLayoutPanel9.Controls.AddRange(new Control[] { this.kryptonLabel12, this.eventRuleTypeComboBox });
            this.kryptonLabel11.Values.Text = "Область действия";
            this.ruleActionRegionComboBox.Name = "ruleActionRegionComboBox";
            this.ruleActionRegionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ruleActionRegionComboBox.Items.AddRange(new object[] { Resources.NotificationsForm_Everewhere, Resources.NotificationsForm_OnlyInZones, Resources.NotificationsForm_EweryWhereExcludeZones });
            this.ruleActionRegionComboBox.SelectedValueChanged += new System.EventHandler(this.ShowRegionInZonesTree);
            this.ruleActionRegionComboBox.SelectedValueChanged += new System.EventHandler(this.RuleActionRegionComboBoxSelectedValueChanged);
            this.ruleRegionFlowLayoutPanel.Name = "ruleRegionFlowLayoutPanel";
            this.ruleRegionFlowLayoutPanel.AutoSize = true;
            this.ruleRegionFlowLayoutPanel.Controls.AddRange(new Control[] { this.kryptonLabel11, this.ruleActionRegionComboBox });
            // the sensor conditions
            this.kryptonLabel5.Values.Text = "Датчик";
            this.sensorNameComboBox.Name = "sensorNameComboBox";
            this.sensorNameComboBox.SelectedIndexChanged += new System.EventHandler(this.SensorNameComboBox_SelectedIndexChanged);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.AddRange(new Control[] { this.kryptonLabel5, this.sensorNameComboBox });
            this.kryptonLabel10.Values.Text = "Значения";
            this.sensorMinValueControlCheckBox.Values.Text = "Не меньше";
            this.sensorMinValueControlCheckBox.CheckedChanged += new System.EventHandler(this.SensorMinValueControlCheckBoxCheckedChanged);
            this.sensorMinValueTextBox.Name = "sensorMinValueTextBox";
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.AddRange(new Control[] { this.sensorMinValueControlCheckBox, this.sensorMinValueTextBox });
            this.sensorMaxValueControlCheckBox.Values.Text = "Не больше";
            this.sensorMaxValueControlCheckBox.CheckedChanged += new System.EventHandler(this.SensorMaxValueControlCheckBoxCheckedChanged);
            this.sensorMaxValueTextBox.Name = "sensorMaxValueTextBox";
            this.flowLayoutPanel8.Name = "flowLayoutPanel8";
            this.flowLayoutPanel8.AutoSize = true;
            this.flowLayoutPanel8.Controls.AddRange(new Control[] { this.sensorMaxValueControlCheckBox, this.sensorMaxValueTextBox });
            this.sensorRuleFlowLayoutPanel.Name = "sensorRuleFlowLayoutPanel";
            this.sensorRuleFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.sensorRuleFlowLayoutPanel.AutoSize = true;
            this.sensorRuleFlowLayoutPanel.Controls.AddRange(new Control[] { this.flowLayoutPanel1, this.kryptonLabel10, this.flowLayoutPanel2, this.flowLayoutPanel8 });
            // the zone conditions: entry and exit, stops in and out of the zones
            this.isInputControlKryptonCheckBox.Values.Text = "Вход в зону";
            this.isOutputControlKryptonCheckBox.Values.Text = "Выход из зоны";
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.AutoSize = true;
            this.isStopInGeoZonesKryptonCheckBox.Values.Text = "Стоянка в зоне дольше";
            this.isStopInGeoZonesKryptonCheckBox.CheckedChanged += new System.EventHandler(this.IsStopInGeoZonesKryptonCheckBoxCheckedChanged);
            SetTimePicker(this.stopTimeInGeoZonesDateTimePicker, "stopTimeInGeoZonesDateTimePicker");
            this.stopTimeFlowLayoutPanel.Name = "stopTimeFlowLayoutPanel";
            this.stopTimeFlowLayoutPanel.AutoSize = true;
            this.stopTimeFlowLayoutPanel.Enabled = false;
            // the box beside the panel that it enables
            this.stopTimeFlowLayoutPanel.Controls.Add(this.stopTimeInGeoZonesDateTimePicker);
            var stopInZones = new FlowLayoutPanel { AutoSize = true };
            stopInZones.Controls.AddRange(new Control[] { this.isStopInGeoZonesKryptonCheckBox, this.stopTimeFlowLayoutPanel });
            this.infringementMinTimeKryptonCheckBox.Values.Text = "Стоянка вне зон дольше";
            SetTimePicker(this.infringementMinTimeDateTimePicker, "infringementMinTimeDateTimePicker");
            this.infringementMinTimeDateTimePicker.ValueChanged += new System.EventHandler(this.InfringementMinTimeDateTimePicker_ValueChanged);
            this.infringementMinTimeflowLayoutPanel.Name = "infringementMinTimeflowLayoutPanel";
            this.infringementMinTimeflowLayoutPanel.AutoSize = true;
            this.infringementMinTimeflowLayoutPanel.Controls.AddRange(new Control[] { this.infringementMinTimeKryptonCheckBox, this.infringementMinTimeDateTimePicker });
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel4.AutoSize = true;
            // entry and exit with the stops, which a zone rule shows (AddRuleToListBox shows flowLayoutPanel3
            // for a sensor rule only)
            this.flowLayoutPanel4.Controls.AddRange(new Control[] { this.isInputControlKryptonCheckBox, this.isOutputControlKryptonCheckBox, stopInZones, this.infringementMinTimeflowLayoutPanel });
            this.kryptonLabel9.Values.Text = "Контроль";
            this.geoZoneRuleFlowLayoutPanel.Name = "geoZoneRuleFlowLayoutPanel";
            this.geoZoneRuleFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.geoZoneRuleFlowLayoutPanel.AutoSize = true;
            this.geoZoneRuleFlowLayoutPanel.Controls.AddRange(new Control[] { this.kryptonLabel9, this.flowLayoutPanel3, this.flowLayoutPanel4 });
            this.isShowAlarmMessageKryptonCheckBox.Values.Text = "Показывать тревожное сообщение";
            this.isShowAlarmMessageKryptonCheckBox.CheckedChanged += new System.EventHandler(this.IsShowAlarmMessageKryptonCheckBoxCheckedChanged);
            // the period: dates, times of the day, days of the week
            this.kryptonLabel8.Values.Text = "Период действия";
            this.isDateControlDateCheckBox.Values.Text = "Даты";
            this.isDateControlDateCheckBox.CheckedChanged += new System.EventHandler(this.IsDateControlDateCheckBoxCheckedChanged);
            this.label5.Text = "С";
            this.label5.Location = new Point(3, 6);
            this.label5.AutoSize = true;
            this.beginDateDateTimePicker.Name = "beginDateDateTimePicker";
            this.beginDateDateTimePicker.Format = DateTimePickerFormat.Short;
            this.beginDateDateTimePicker.Location = new Point(35, 3);
            this.label6.Text = "По";
            this.label6.Location = new Point(3, 32);
            this.label6.AutoSize = true;
            this.endDateDateTimePicker.Name = "endDateDateTimePicker";
            this.endDateDateTimePicker.Format = DateTimePickerFormat.Short;
            this.endDateDateTimePicker.Location = new Point(35, 29);
            this.datePanel.Name = "datePanel";
            this.datePanel.Size = new Size(260, 54);
            this.datePanel.Enabled = false;
            this.datePanel.Controls.AddRange(new Control[] { this.label5, this.beginDateDateTimePicker, this.label6, this.endDateDateTimePicker });
            this.isTimeControlTimeCheckBox.Values.Text = "Время";
            this.isTimeControlTimeCheckBox.CheckedChanged += new System.EventHandler(this.IsTimeControlTimeCheckBoxCheckedChanged);
            this.label7.Text = "С";
            this.label7.Location = new Point(3, 6);
            this.label7.AutoSize = true;
            SetTimePicker(this.beginTimeDateTimePicker, "beginTimeDateTimePicker");
            this.beginTimeDateTimePicker.Location = new Point(35, 3);
            this.label8.Text = "По";
            this.label8.Location = new Point(3, 32);
            this.label8.AutoSize = true;
            SetTimePicker(this.endTimeDateTimePicker, "endTimeDateTimePicker");
            this.endTimeDateTimePicker.Location = new Point(35, 29);
            this.timePanel.Name = "timePanel";
            this.timePanel.Size = new Size(260, 54);
            this.timePanel.Enabled = false;
            this.timePanel.Controls.AddRange(new Control[] { this.label7, this.beginTimeDateTimePicker, this.label8, this.endTimeDateTimePicker });
            this.isWeekDaysControlCheckBox.Values.Text = "Дни недели";
            this.isWeekDaysControlCheckBox.CheckedChanged += new System.EventHandler(this.IsWeekDaysControlCheckBoxCheckedChanged);
            this.mondayCheckBox.Values.Text = "Пн";
            this.tuesdayCheckBox.Values.Text = "Вт";
            this.wednesdayCheckBox.Values.Text = "Ср";
            this.thursdayCheckBox.Values.Text = "Чт";
            this.fridayCheckBox.Values.Text = "Пт";
            this.saturdayCheckBox.Values.Text = "Сб";
            this.sundayCheckBox.Values.Text = "Вс";
            this.weekDaysFlowLayoutPanel.Name = "weekDaysFlowLayoutPanel";
            this.weekDaysFlowLayoutPanel.Size = new Size(260, 56);
            this.weekDaysFlowLayoutPanel.Enabled = false;
            this.weekDaysFlowLayoutPanel.Controls.AddRange(new Control[]
                {
                    this.mondayCheckBox, this.tuesdayCheckBox, this.wednesdayCheckBox, this.thursdayCheckBox,
                    this.fridayCheckBox, this.saturdayCheckBox, this.sundayCheckBox
                });
            this.timeRuleFlowLayoutPanel.Name = "timeRuleFlowLayoutPanel";
            this.timeRuleFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.timeRuleFlowLayoutPanel.AutoSize = true;
            this.timeRuleFlowLayoutPanel.Controls.AddRange(new Control[]
                {
                    this.kryptonLabel8, this.isDateControlDateCheckBox, this.datePanel, this.isTimeControlTimeCheckBox, this.timePanel,
                    this.isWeekDaysControlCheckBox, this.weekDaysFlowLayoutPanel
                });
            // the repeat, the analysis interval and the fuel reserve
            this.isRepeatNotificationCheckBox.Values.Text = "Повторять уведомление через";
            SetTimePicker(this.notificationRepeatTimeDateTimePicker, "notificationRepeatTimeDateTimePicker");
            this.notificationRepeatParamsFlowLayoutPanel.Name = "notificationRepeatParamsFlowLayoutPanel";
            this.notificationRepeatParamsFlowLayoutPanel.AutoSize = true;
            this.notificationRepeatParamsFlowLayoutPanel.Controls.AddRange(new Control[] { this.isRepeatNotificationCheckBox, this.notificationRepeatTimeDateTimePicker });
            this.analyzeIntervalRadLabel1.Text = "Интервал анализа";
            this.analyzeIntervalTextBox.Name = "analyzeIntervalTextBox";
            this.analyzeIntervalRadLabel2.Text = "мин.";
            this.analyzeIntervalFlowLayoutPanel.Name = "analyzeIntervalFlowLayoutPanel";
            this.analyzeIntervalFlowLayoutPanel.AutoSize = true;
            this.analyzeIntervalFlowLayoutPanel.Controls.AddRange(new Control[] { this.analyzeIntervalRadLabel1, this.analyzeIntervalTextBox, this.analyzeIntervalRadLabel2 });
            this.radLabel3.Text = Resources.NotificationsForms_ReserveSensor;
            this.radLabel2.Text = "Время в зоне";
            SetTimePicker(this.reserveIntervalDateTimePicker, "reserveIntervalDateTimePicker");
            this.reserveIntervalDateTimePicker.ValueChanged += new System.EventHandler(this.ReserveIntervalDateTimePicker_ValueChanged);
            this.radLabel4.Text = "ч.";
            this.radPanel1.Size = new Size(260, 30);
            this.radPanel1.Controls.AddRange(new Control[] { this.radLabel2, this.reserveIntervalDateTimePicker, this.radLabel4 });
            this.reserveIntervalDateTimePicker.Location = new Point(100, 3);
            this.radLabel4.Location = new Point(205, 6);
            this.reservedFlowLayoutPanel.Name = "reservedFlowLayoutPanel";
            this.reservedFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.reservedFlowLayoutPanel.AutoSize = true;
            this.reservedFlowLayoutPanel.Visible = false;
            this.reservedFlowLayoutPanel.Controls.AddRange(new Control[] { this.radLabel3, this.radPanel1 });
            this.fuelControlView1.Name = "fuelControlView1";
            this.fuelControlView1.Visible = false;
            this.radLabel1.Text = "Правило";
            this.kryptonBorderEdge1.Size = new Size(260, 1);
            this.ruleFlowLayoutPanel.Name = "ruleFlowLayoutPanel";
            this.ruleFlowLayoutPanel.Dock = DockStyle.Fill;
            this.ruleFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.ruleFlowLayoutPanel.WrapContents = false;
            this.ruleFlowLayoutPanel.AutoScroll = true;
            this.ruleFlowLayoutPanel.Controls.AddRange(new Control[]
                {
                    this.radLabel1, this.flowLayoutPanel9, this.ruleRegionFlowLayoutPanel, this.kryptonBorderEdge1, this.sensorRuleFlowLayoutPanel,
                    this.geoZoneRuleFlowLayoutPanel, this.isShowAlarmMessageKryptonCheckBox, this.timeRuleFlowLayoutPanel,
                    this.notificationRepeatParamsFlowLayoutPanel, this.analyzeIntervalFlowLayoutPanel, this.reservedFlowLayoutPanel, this.fuelControlView1
                });
            // the zones and the vehicles of the rule
            this.kryptonLabel6.Values.Text = "Зоны";
            this.kryptonLabel6.Dock = DockStyle.Top;
            this.allZonesCheckBox.Values.Text = "Все зоны";
            this.allZonesCheckBox.Dock = DockStyle.Top;
            this.allZonesCheckBox.CheckedChanged += new System.EventHandler(this.AllZonesCheckBoxCheckedChanged);
            this.zonesTreeControl.Name = "zonesTreeControl";
            this.zonesTreeControl.Dock = DockStyle.Fill;
            this.zonesTreeControl.CheckStates = CheckStates.TwoStateCheck;
            this.zonesTreeControl.ImageList = this.imageList;
            this.zonesTreeControl.AfterCheck += new NodeEventHandler(this.ZonesTreeControlAfterCheck);
            this.zonesPanel.Name = "zonesPanel";
            this.zonesPanel.Dock = DockStyle.Fill;
            this.zonesPanel.Controls.Add(this.zonesTreeControl);
            this.zonesPanel.Controls.Add(this.allZonesCheckBox);
            this.zonesPanel.Controls.Add(this.kryptonLabel6);
            this.kryptonLabel7.Values.Text = "Объекты";
            this.kryptonLabel7.Dock = DockStyle.Top;
            this.allObjectsCheckBox.Values.Text = "Все объекты";
            this.allObjectsCheckBox.Dock = DockStyle.Top;
            this.allObjectsCheckBox.CheckedChanged += new System.EventHandler(this.AllObjectsCheckBoxCheckedChanged);
            this.vehiclesTreeControl.Name = "vehiclesTreeControl";
            this.vehiclesTreeControl.Dock = DockStyle.Fill;
            this.vehiclesTreeControl.CheckStates = CheckStates.TwoStateCheck;
            this.vehiclesTreeControl.ImageList = this.imageList;
            this.kryptonLabel4.Values.Text = "Зоны и объекты правила";
            this.kryptonLabel4.Dock = DockStyle.Top;
            var zonesAndVehicles = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            zonesAndVehicles.Panel1.Controls.Add(this.zonesPanel);
            zonesAndVehicles.Panel2.Controls.Add(this.vehiclesTreeControl);
            zonesAndVehicles.Panel2.Controls.Add(this.allObjectsCheckBox);
            zonesAndVehicles.Panel2.Controls.Add(this.kryptonLabel7);
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Size = new Size(606, 510);
            this.splitContainer3.SplitterDistance = 300;
            this.splitContainer3.Panel1.Controls.Add(this.ruleFlowLayoutPanel);
            this.splitContainer3.Panel2.Controls.Add(zonesAndVehicles);
            this.splitContainer3.Panel2.Controls.Add(this.kryptonLabel4);
            this.rulesTabPage.Name = "rulesTabPage";
            this.rulesTabPage.Title = "Правила";
            this.rulesTabPage.Controls.Add(this.splitContainer2);
            this.rulesTabPage.Controls.Add(this.toolStrip1);
            // 
            // tabControl
            // 
            this.tabControl.Name = "tabControl";
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.TabPages.AddRange(new System.Windows.Forms.TabPage[] { this.notificationsTabPage, this.rulesTabPage });
            // 
            // NotificationsForm
            // 
            this.ClientSize = new Size(790, 600);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel1);
            this.Name = "NotificationsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Уведомления";
            this.Load += new System.EventHandler(this.NotificationsFormLoad);
            this.FormClosing += new FormClosingEventHandler(this.NotificationsForm_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A picker of a time of the day (hours and minutes).
        /// </summary>
        private static void SetTimePicker(DateTimePicker picker, string name)
        {
            picker.Name = name;
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = "HH:mm";
            picker.ShowUpDown = true;
            picker.Width = 70;
        }

        #endregion
    }
}
