/*
 * Edits geozone and sensor event rules and the notification clients who are told of them, in one
 * dialog. The rules tree holds GeoZoneEventRule objects, and whichever one is selected is loaded
 * into the vehicle tree, the zones tree and the parameter controls. ShowRule always calls
 * UpdateShownRule before it switches, so the editors' current state is written back into the rule
 * that was shown before; _shownRule links the two calls. Vehicle and zone rows that were saved
 * before and then unchecked queue in _removedRows, and deleted rules queue in _deletedRules.
 * OkButtonClick validates the editors, writes back the shown rule, deletes the queued rows,
 * inserts or updates every rule in the tree with its rows, and then deletes the queued rules.
 * Clients are different: they are saved or deleted as soon as their toolbar buttons act.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using ZalbeNex.Core.Components.FuelControlComponent;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.GIS.Interface;
using ZalbeNex.UI;
using ZalbeNex.UI.Forms;
using ZalbeNex.UI.Utils;
using GeoZoneGroup = Scout.SystemTables.BusinessObjects.GeoZoneGroup;
using Node = Crownwood.DotNetMagic.Controls.Node;
using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;
using TabPageCollection = Crownwood.DotNetMagic.Controls.TabPageCollection;
using TreeControl = Crownwood.DotNetMagic.Controls.TreeControl;
using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

#endregion

namespace ZalbeNex.Core.Events
{
    public partial class NotificationsForm : BaseForm
    {
        /// <summary>
        /// ReserveSensor is compared with zone group names in
        /// ReserveIntervalDateTimePicker_ValueChanged. The switch in
        /// SensorNameComboBox_SelectedIndexChanged repeats all three names as literal strings.
        /// </summary>
        private const string ReserveSensor = "ReserveSensor";
        private const string TemperatureSensor = "TemperatureSensor";
        private const string SpeedSensor = "SpeedSensor";

        /// <summary>
        /// Resolved once in the constructor. Every rule, vehicle and client read or write in the
        /// form goes through this manager.
        /// </summary>
        private readonly IDatabaseManager _databaseManager;
        /// <summary>
        /// The vehicles the caller passes in. FillObjects groups them by GroupName each time a rule
        /// is shown, so the same list backs the vehicle tree of every rule.
        /// </summary>
        private readonly List<Vehicle> _objects;
        /// <summary>
        /// Rules removed from the rules tree. OkButtonClick deletes only those with a nonzero Id,
        /// because a rule added and deleted in the same session still has Id 0 and was never
        /// stored.
        /// </summary>
        private readonly List<GeoZoneEventRule> _deletedRules = new List<GeoZoneEventRule>();
        /// <summary>
        /// EventRuleVehicle and EventRuleNewZone rows that UpdateShownRule found unchecked and that
        /// carry a nonzero Id. OkButtonClick deletes each one before saving the rules and then
        /// empties the list.
        /// </summary>
        private readonly List<object> _removedRows = new List<object>();
        /// <summary>
        /// The rule whose values the editors hold. It stays null until the first ShowRule, so the
        /// first UpdateShownRule call returns without writing anything.
        /// </summary>
        private GeoZoneEventRule _shownRule;
        /// <summary>
        /// While true, FormClosing asks for confirmation and cancels the close attempt it was
        /// raised for.
        /// </summary>
        private bool _dbManagerIsBusy;

        private IContainer components;
        private Button okButton;
        private Panel panel1;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private XPTable.Models.ColumnModel columnModel1;
        private XPTable.Models.CheckBoxColumn objectCheckBoxColumn;
        private XPTable.Models.CheckBoxColumn mailCheckBoxColumn;
        private XPTable.Models.CheckBoxColumn smsCheckBoxColumn;
        private XPTable.Models.TableModel tableModel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonBorderEdge kryptonBorderEdge1;
        private BindingSource geoZoneEventRuleBindingSource;
        private TabControl tabControl;
        private TabPage notificationsTabPage;
        private TabPage rulesTabPage;
        private ToolStrip toolStrip2;
        private ToolStrip toolStrip1;
        private ToolStripButton addEventButton;
        private ToolStripButton deleteEventButton;
        private ToolStripButton editEventButton;
        private ToolStripButton addEventRuleToolStripButton;
        private ToolStripButton deleteEventRuleToolStripButton;
        private SplitContainer splitContainer3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        /// <summary>
        /// Its first three nodes are the region nodes added in the constructor, and zone groups
        /// follow from index 3. FillGeoZonesTreeView, ShowRegionInZonesTree and the region handlers
        /// all depend on that layout.
        /// </summary>
        public TreeControl zonesTreeControl;
        /// <summary>
        /// Two levels: group nodes tagged -1, and vehicle nodes tagged with the vehicle Id as a
        /// boxed int. UpdateShownRule casts that tag back with (int).
        /// </summary>
        public TreeControl vehiclesTreeControl;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox allObjectsCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox allZonesCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel8;
        private FlowLayoutPanel flowLayoutPanel4;
        private FlowLayoutPanel flowLayoutPanel3;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox isInputControlKryptonCheckBox;
        private BindingSource geoZoneEventRuleParamBindingSource;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox isOutputControlKryptonCheckBox;
        private FlowLayoutPanel stopTimeFlowLayoutPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox isStopInGeoZonesKryptonCheckBox;
        private DateTimePicker stopTimeInGeoZonesDateTimePicker;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox isShowAlarmMessageKryptonCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel9;
        private FlowLayoutPanel timeRuleFlowLayoutPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox isDateControlDateCheckBox;
        private Panel datePanel;
        private Label label6;
        private Label label5;
        private DateTimePicker endDateDateTimePicker;
        private DateTimePicker beginDateDateTimePicker;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox isTimeControlTimeCheckBox;
        private Panel timePanel;
        private Label label8;
        private DateTimePicker endTimeDateTimePicker;
        private Label label7;
        private DateTimePicker beginTimeDateTimePicker;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox isWeekDaysControlCheckBox;
        private FlowLayoutPanel weekDaysFlowLayoutPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox mondayCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox tuesdayCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox wednesdayCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox thursdayCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox fridayCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox saturdayCheckBox;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox sundayCheckBox;
        private BindingSource bindingSource1;
        private ImageList imageList;
        /// <summary>
        /// Top-level nodes tagged with GeoZoneEventRule. OkButtonClick saves every rule it finds
        /// here, and only those.
        /// </summary>
        public TreeControl rulesListBox;
        /// <summary>
        /// Each item's Tag is its NotificationClient. The two sub-items hold the mail and SMS rule
        /// counts computed in AddClientToListView.
        /// </summary>
        private ListView clientListView;
        private ColumnHeader clientColumnHeader;
        private ColumnHeader mailColumnHeader;
        private CheckedListBox clientRulesCheckedListBox;
        private ListBox clientRuleVehiclesListBox;
        private FlowLayoutPanel flowLayoutPanel9;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel12;
        /// <summary>
        /// Bound to the EventRuleTypeCode values in the constructor, so SelectedItem and
        /// SelectedValue are boxed enum values that the handlers cast back.
        /// </summary>
        private ComboBox eventRuleTypeComboBox;
        private FlowLayoutPanel flowLayoutPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComboBox sensorNameComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel10;
        private FlowLayoutPanel flowLayoutPanel2;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox sensorMinValueControlCheckBox;
        private TextBox sensorMinValueTextBox;
        private FlowLayoutPanel flowLayoutPanel8;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox sensorMaxValueControlCheckBox;
        private TextBox sensorMaxValueTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel11;
        /// <summary>
        /// Its SelectedIndex is cast to ZoneActionRegionCode and back, so the item order must match
        /// that enum's values.
        /// </summary>
        private ComboBox ruleActionRegionComboBox;
        private FlowLayoutPanel sensorRuleFlowLayoutPanel;
        private FlowLayoutPanel geoZoneRuleFlowLayoutPanel;
        private Panel zonesPanel;
        private FlowLayoutPanel ruleRegionFlowLayoutPanel;
        private FlowLayoutPanel notificationRepeatParamsFlowLayoutPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox isRepeatNotificationCheckBox;
        private DateTimePicker notificationRepeatTimeDateTimePicker;
        private FlowLayoutPanel analyzeIntervalFlowLayoutPanel;
        private Telerik.WinControls.UI.RadLabel analyzeIntervalRadLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        /// <summary>
        /// Read with int.TryParse in UpdateShownRule; text that does not parse stores null in
        /// AnalyzeInterval.
        /// </summary>
        private TextBox analyzeIntervalTextBox;
        private Telerik.WinControls.UI.RadLabel analyzeIntervalRadLabel2;
        /// <summary>
        /// Bound in ShowRule to the shown rule's parameters' row; OkButtonClick reads its
        /// ControlModel.FuelSensor for FuelControl rules.
        /// </summary>
        private FuelControlView fuelControlView1;
        private FlowLayoutPanel reservedFlowLayoutPanel;
        private FlowLayoutPanel ruleFlowLayoutPanel;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private DateTimePicker reserveIntervalDateTimePicker;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private FlowLayoutPanel flowLayoutPanel5;
        private FlowLayoutPanel flowLayoutPanel7;
        private FlowLayoutPanel infringementMinTimeflowLayoutPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox infringementMinTimeKryptonCheckBox;
        private DateTimePicker infringementMinTimeDateTimePicker;

        /// <summary>
        /// The vehicle list must not be null, because FillObjects enumerates it every time a rule
        /// is shown.
        /// </summary>
        public NotificationsForm(List<Vehicle> objects)
        {
            // Must run first, since the lines below use the combo boxes and the zones tree that it
            // creates.
            InitializeComponent();
            _objects = objects;
            _databaseManager = IoC.Container.Resolve<IDatabaseManager>();

            // Binding the array makes each item a boxed EventRuleTypeCode, which ShowRule,
            // UpdateShownRule and OkButtonClick cast back.
            eventRuleTypeComboBox.DataSource = Enum.GetValues(typeof (EventRuleTypeCode));

            // The region combo's three regions, in ZoneActionRegionCode's order, are the zones tree's first three
            // nodes, the one chosen in bold (the third's check is the flag "a zone is ticked" that
            // RuleActionRegionComboBoxSelectedValueChanged reads), before the firm's zone groups.
            foreach (string region in ruleActionRegionComboBox.Items)
            {
                // The tag is a GeoZoneGroup whose Id is -1 and whose Name is the region text.
                // ZonesTreeControlAfterCheck writes that Name back as the node's text whenever it
                // relabels the groups.
                zonesTreeControl.Nodes.Add(new Node(region) { Tag = new GeoZoneGroup { Id = -1, Name = region }, CheckBox = false });
            }
        }

        /// <summary>
        /// Rebuilds the client list from scratch, adding clients in the order the sequence yields
        /// them.
        /// </summary>
        private void FillClients(IEnumerable<NotificationClient> clients)
        {
            clientListView.Items.Clear();

            foreach (NotificationClient client in clients)
            {
                AddClientToListView(client);
            }
        }

        private void AddClientToListView(NotificationClient client)
        {
            var item = new ListViewItem
                           {
                               Text = client.Name,
                               Tag = client,
                               Checked = true,
                           };

            // A channel's column shows the full EventRules count only when its address is set. For
            // example, a client with 3 rules, a Mail address and no Sms shows 3 and 0.
            int mailItemsCount = string.IsNullOrEmpty(client.Mail) ? 0 : client.EventRules.Count;
            int smsItemsCount = string.IsNullOrEmpty(client.Sms) ? 0 : client.EventRules.Count;

            item.SubItems.Add(mailItemsCount.ToString());
            item.SubItems.Add(smsItemsCount.ToString());

            clientListView.Items.Add(item);
        }

        /// <summary>
        /// The new rule has Id 0, so OK inserts it instead of updating it. Until then it exists
        /// only as a node in the rules tree.
        /// </summary>
        private void AddEventRuleToolStripButtonClick(object sender, EventArgs e)
        {
            // A rule needs at least one parameters' row, because ShowRule and UpdateShownRule
            // always read EventRuleParams[0]. The date range defaults to today for both ends.
            var rule = new GeoZoneEventRule
                           {
                               Name = Resources.NotificationsForm_NewControlRule,
                               EventRuleParams = new List<GeoZoneEventRuleParam> { new GeoZoneEventRuleParam { BeginDate = DateTime.Today, EndDate = DateTime.Today } },
                               EventRuleVehicles = new List<EventRuleVehicle>(),
                               EventRuleZones = new List<EventRuleNewZone>()
                           };
            // The parameters' row is stored under its rule.
            rule.EventRuleParams[0].GeoZoneEventRule = rule;
            // Adding the rule also shows it, which first writes the editors back into the rule
            // that was shown before.
            AddRuleToListBox(rule);
        }

        /// <summary>
        /// Adds a node tagged with the rule and returns it. The node is scrolled into view but is
        /// not selected, so RulesListBoxAfterSelect is not the path that loads it.
        /// </summary>
        private Node AddRuleToListBox(GeoZoneEventRule rule)
        {
            var node = new Node(rule.Name)
                           {
                               Tag = rule,
                               ImageIndex = 0,
                               SelectedImageIndex = 0,
                           };

            // Each added rule also reloads the vehicle, zone and parameter editors, so after
            // FillRulesListBox the editors show the last rule in the list.
            rulesListBox.Nodes.Add(node);

            // Scrolls the new node to the top of the visible tree; the selection is left
            // unchanged.
            rulesListBox.TopNode = node;

            ShowRule(rule);

            return node;
        }

        /// <summary>
        /// The rule in the editors: its vehicles, zones and parameters.
        /// </summary>
        private void ShowRule(GeoZoneEventRule rule)
        {
            // The edits go back into the rule the editors showed before this one takes them.
            UpdateShownRule();
            // Set only after the write-back, so the previous rule, not this one, receives what the
            // editors held until now.
            _shownRule = rule;

            // Both trees are rebuilt for this rule: a vehicle is checked when the rule has a row
            // with its Id, and a zone is checked when the rule has a row with its Guid.
            FillObjects(rule);
            FillGeoZonesTreeView(rule);

            // A rule's settings stand in its parameters' row.
            var param = rule.EventRuleParams[0];

            isInputControlKryptonCheckBox.Checked = param.IsInputParam;
            isOutputControlKryptonCheckBox.Checked = param.IsOutputParam;

            sensorMinValueControlCheckBox.Checked = param.IsSensorMinControlParam;
            // Shown with the current culture's ToString; UpdateShownRule parses it back with
            // double.TryParse in the same culture, so the round trip keeps the value.
            sensorMinValueTextBox.Text = param.SensorMinValue.ToString();
            sensorMaxValueControlCheckBox.Checked = param.IsSensorMaxControlParam;
            sensorMaxValueTextBox.Text = param.SensorMaxValue.ToString();
            sensorNameComboBox.Text = param.SensorTypeName;

            isStopInGeoZonesKryptonCheckBox.Checked = param.IsStopInGeoZonesParam;

            // The picker rejects values outside its MinDate..MaxDate range, so an out-of-range
            // stored stay time falls back to MinDate instead of throwing.
            stopTimeInGeoZonesDateTimePicker.Value = param.StopTimeInGeoZonesParam < stopTimeInGeoZonesDateTimePicker.MinDate ||
                                                     param.StopTimeInGeoZonesParam > stopTimeInGeoZonesDateTimePicker.MaxDate
                ? stopTimeInGeoZonesDateTimePicker.MinDate
                : param.StopTimeInGeoZonesParam;

            infringementMinTimeKryptonCheckBox.Checked = param.IsStopOutGeoZonesParam;

            // Same clamp as the stay time: values outside the picker range show as MinDate.
            infringementMinTimeDateTimePicker.Value = param.StopTimeOutOfGeoZonesParam < infringementMinTimeDateTimePicker.MinDate ||
                                                      param.StopTimeOutOfGeoZonesParam > infringementMinTimeDateTimePicker.MaxDate
                ? infringementMinTimeDateTimePicker.MinDate
                : param.StopTimeOutOfGeoZonesParam;

            isDateControlDateCheckBox.Checked = param.IsDateControlParam;
            // Only the date part is shown, and UpdateShownRule stores only .Date too, so any time
            // part of BeginDate and EndDate is lost on a round trip.
            beginDateDateTimePicker.Value = param.BeginDate.Date;
            endDateDateTimePicker.Value = param.EndDate.Date;

            isTimeControlTimeCheckBox.Checked = param.IsTimeControlParam;
            // BeginTime and EndTime are tick counts since midnight, and adding them to today shows
            // them as a time of day. For example, 540000000000 ticks reads 15:00.
            beginTimeDateTimePicker.Value = DateTime.Today.AddTicks(param.BeginTime);
            endTimeDateTimePicker.Value = DateTime.Today.AddTicks(param.EndTime);

            isWeekDaysControlCheckBox.Checked = param.IsDaysOfWeekControlParam;

            // Each checkbox reflects one bit of the stored weekdays, so any mix of days can be
            // stored.
            mondayCheckBox.Checked = param.IsMonday;
            tuesdayCheckBox.Checked = param.IsTuesday;
            wednesdayCheckBox.Checked = param.IsWednesday;
            thursdayCheckBox.Checked = param.IsThursday;
            fridayCheckBox.Checked = param.IsFriday;
            saturdayCheckBox.Checked = param.IsSaturday;
            sundayCheckBox.Checked = param.IsSunday;

            // The stored ZoneActionRegionCode value is used directly as the item index, the
            // reverse of the cast in UpdateShownRule.
            ruleActionRegionComboBox.SelectedIndex = (int) param.ZoneActionRegionParam;

            // The boxed enum value selects the matching entry in the enum list bound in the
            // constructor.
            eventRuleTypeComboBox.SelectedItem = param.EventRuleTypeParam;

            // Only the Sensor type shows flowLayoutPanel3; every other type shows flowLayoutPanel4
            // in its place.
            if ((EventRuleTypeCode) eventRuleTypeComboBox.SelectedItem == EventRuleTypeCode.Sensor)
            {
                flowLayoutPanel3.Visible = true;
                flowLayoutPanel4.Visible = false;
            }
            else
            {
                flowLayoutPanel3.Visible = false;
                flowLayoutPanel4.Visible = true;
            }

            isShowAlarmMessageKryptonCheckBox.Checked = param.IsShowAlarmMessageParam;
            isRepeatNotificationCheckBox.Checked = param.IsRepeatNotificationParam;

            // NotificationRepeatTime is taken as a tick count after the picker's MinDate, so its time
            // of day shows the interval; for example 36000000000 ticks reads as 01:00:00.
            var repeatNotificationStepTime =
                    notificationRepeatTimeDateTimePicker.MinDate.AddTicks(param.NotificationRepeatTime);

            // Zero ticks (no interval) show as MinDate, and OkButtonClick rejects MinDate while
            // repeat is enabled.
            notificationRepeatTimeDateTimePicker.Value =
                repeatNotificationStepTime < notificationRepeatTimeDateTimePicker.MinDate ||
                repeatNotificationStepTime > notificationRepeatTimeDateTimePicker.MaxDate
                    ? notificationRepeatTimeDateTimePicker.MinDate
                    : repeatNotificationStepTime;

            // AnalyzeInterval may be null, which shows as empty text; UpdateShownRule stores empty
            // text back as null.
            analyzeIntervalTextBox.Text = param.AnalyzeInterval.ToString();

            // The view is bound to the row object itself, and UpdateShownRule copies nothing from
            // it.
            fuelControlView1.BindModel(param);

            // The rule shown is open to edits: its vehicles, zone conditions and period, which a rule deselected
            // with none after disables.
            vehiclesTreeControl.Enabled = !allObjectsCheckBox.Checked;
            geoZoneRuleFlowLayoutPanel.Enabled = timeRuleFlowLayoutPanel.Enabled = true;
        }

        /// <summary>
        /// AddRuleToListBox's reverse, for the rule the editors show: its vehicles and zones are those
        /// checked (a row unchecked leaves the rule, and the main database on OK), and the parameter
        /// controls go into its parameters' row.
        /// </summary>
        private void UpdateShownRule()
        {
            // Reads the field before it is replaced; ShowRule assigns the new rule only after this
            // method returns.
            GeoZoneEventRule rule = _shownRule;
            // Nothing has been shown yet, so there is nothing to write back.
            if (rule == null)
            {
                return;
            }

            // The SelectMany visits only second-level nodes, so group nodes and their -1 tags are
            // never cast to a vehicle Id.
            foreach (Node node in vehiclesTreeControl.Nodes.Cast<Node>().SelectMany(groupNode => groupNode.Nodes.Cast<Node>()))
            {
                // Rows are matched by vehicle Id, not by object, so a rule loaded with its own
                // Vehicle instances still matches the tree's Ids.
                EventRuleVehicle row = rule.EventRuleVehicles.FirstOrDefault(o => o.Vehicle != null && o.Vehicle.Id == (int) node.Tag);
                if (node.Checked && row == null)
                {
                    // A newly checked vehicle gets a new row with Id 0, built on the manager's
                    // Vehicle with that Id. First throws if no vehicle in the manager has that Id.
                    rule.EventRuleVehicles.Add(new EventRuleVehicle { EventRule = rule, Vehicle = _databaseManager.Vehicles.First(o => o.Id == (int) node.Tag) });
                }
                else if (!node.Checked && row != null && rule.EventRuleVehicles.Remove(row) && row.Id != 0)
                {
                    // The row is queued only when it was unchecked, actually removed from the
                    // rule, and already saved. A vehicle checked and then unchecked before OK has
                    // Id 0 and leaves nothing to delete.
                    _removedRows.Add(row);
                }
            }

            // Every zone node's tag is an EventRuleNewZone row, either the rule's own or a fresh
            // one from AddGeoZoneGroupToTreeView. Region nodes have no children, so the SelectMany
            // never visits them.
            foreach (Node node in zonesTreeControl.Nodes.Cast<Node>().SelectMany(groupNode => groupNode.Nodes.Cast<Node>()))
            {
                var row = (EventRuleNewZone) node.Tag;
                // Contains stops a checked zone's row from being added to the rule a second time
                // on a later write-back.
                if (node.Checked && !rule.EventRuleZones.Contains(row))
                {
                    rule.EventRuleZones.Add(row);
                }
                else if (!node.Checked && rule.EventRuleZones.Remove(row) && row.Id != 0)
                {
                    _removedRows.Add(row);
                }
            }

            // Like ShowRule, this works only on the first parameters' row.
            var param = rule.EventRuleParams[0];

            // SelectedItem is the boxed EventRuleTypeCode from the enum binding; the region index
            // maps onto ZoneActionRegionCode the same way ShowRule reads it.
            param.EventRuleTypeParam = (EventRuleTypeCode) eventRuleTypeComboBox.SelectedItem;
            param.ZoneActionRegionParam = (ZoneActionRegionCode) ruleActionRegionComboBox.SelectedIndex;

            param.IsInputParam = isInputControlKryptonCheckBox.Checked;
            param.IsOutputParam = isOutputControlKryptonCheckBox.Checked;

            double value;
            param.IsSensorMinControlParam = sensorMinValueControlCheckBox.Checked;
            // Text that does not parse leaves the stored value as it was instead of zeroing it.
            // OkButtonClick rejects only empty text and a lone "-".
            if (double.TryParse(sensorMinValueTextBox.Text, out value))
            {
                param.SensorMinValue = value;
            }
            param.IsSensorMaxControlParam = sensorMaxValueControlCheckBox.Checked;
            if (double.TryParse(sensorMaxValueTextBox.Text, out value))
            {
                param.SensorMaxValue = value;
            }

            // The fuel control view edits the sensor name of a fuel rule.
            if (param.EventRuleTypeParam == EventRuleTypeCode.Sensor)
            {
                param.SensorTypeName = sensorNameComboBox.Text;
            }

            param.IsStopInGeoZonesParam = isStopInGeoZonesKryptonCheckBox.Checked;
            // The whole picker DateTime is stored, date part included, and ShowRule reads it back
            // through the same MinDate/MaxDate clamp.
            param.StopTimeInGeoZonesParam = stopTimeInGeoZonesDateTimePicker.Value;
            param.IsStopOutGeoZonesParam = infringementMinTimeKryptonCheckBox.Checked;
            param.StopTimeOutOfGeoZonesParam = infringementMinTimeDateTimePicker.Value;

            param.IsDateControlParam = isDateControlDateCheckBox.Checked;
            param.BeginDate = beginDateDateTimePicker.Value.Date;
            param.EndDate = endDateDateTimePicker.Value.Date;

            param.IsTimeControlParam = isTimeControlTimeCheckBox.Checked;
            // Only the time of day is kept, as ticks since midnight, which reverses ShowRule's
            // DateTime.Today.AddTicks.
            param.BeginTime = beginTimeDateTimePicker.Value.TimeOfDay.Ticks;
            param.EndTime = endTimeDateTimePicker.Value.TimeOfDay.Ticks;

            param.IsDaysOfWeekControlParam = isWeekDaysControlCheckBox.Checked;
            param.IsMonday = mondayCheckBox.Checked;
            param.IsTuesday = tuesdayCheckBox.Checked;
            param.IsWednesday = wednesdayCheckBox.Checked;
            param.IsThursday = thursdayCheckBox.Checked;
            param.IsFriday = fridayCheckBox.Checked;
            param.IsSaturday = saturdayCheckBox.Checked;
            param.IsSunday = sundayCheckBox.Checked;

            param.IsShowAlarmMessageParam = isShowAlarmMessageKryptonCheckBox.Checked;
            param.IsRepeatNotificationParam = isRepeatNotificationCheckBox.Checked;
            param.NotificationRepeatTimeParam = notificationRepeatTimeDateTimePicker.Value;

            int interval;
            // For example, "15" stores 15, while "" or "abc" stores null.
            param.AnalyzeInterval = int.TryParse(analyzeIntervalTextBox.Text, out interval) ? interval : (int?) null;
        }

        /// <summary>
        /// The tree is cleared and rebuilt for every rule shown, so its checks always reflect the
        /// rule just loaded.
        /// </summary>
        private void FillObjects(GeoZoneEventRule rule)
        {
            vehiclesTreeControl.Nodes.Clear();

            // The form's vehicles, by their groups.
            foreach (IGrouping<string, Vehicle> grouping in from vehicle in _objects
                                                            group vehicle by vehicle.GroupName)
            {
                // One top-level node per distinct GroupName, in the order the groups first appear
                // in the vehicle list.
                AddObjectGroupToTreeView(grouping, rule);
            }
        }

        /// <summary>
        /// Builds one group node whose children are that group's vehicles, sorted by GosNumber;
        /// children are checked when the rule already names them.
        /// </summary>
        private void AddObjectGroupToTreeView(IGrouping<string, Vehicle> grouping, GeoZoneEventRule rule)
        {
            // The image list's group and vehicle images.
            var groupImageIndex = 7;
            var vehicleImageIndex = 3;

            // Counts the checked vehicles, which decides the group's label and image below.
            int checkedVehicleCount = 0;

            // The -1 tag is never read as a vehicle Id, because UpdateShownRule looks only at
            // child nodes.
            var groupNode = new Node(grouping.Key)
                                {
                                    Tag = -1,
                                    ImageIndex = groupImageIndex,
                                    SelectedImageIndex = groupImageIndex
                                };

            foreach (Vehicle vehicle in from o in grouping
                                        orderby o.GosNumber
                                        select o)
            {
                // The Id is boxed as an int here and unboxed with (int) in UpdateShownRule.
                var node = new Node(vehicle.GosNumber)
                               {
                                   Tag = vehicle.Id,
                                   ImageIndex = vehicleImageIndex,
                                   SelectedImageIndex = vehicleImageIndex,
                               };

                // A vehicle counts as selected when the rule names it.
                if (rule.EventRuleVehicles.Any(o => o.Vehicle != null && o.Vehicle.Id == vehicle.Id))
                {
                    // Only vehicles the rule names get an explicit checkbox set here; the other
                    // nodes keep the tree's defaults.
                    node.CheckBox = true;
                    node.Checked = true;
                    checkedVehicleCount++;
                }

                groupNode.Nodes.Add(node);
            }

            groupNode.CheckBox = true;

            // Once any vehicle is checked, the group loses its checkbox and shows a count, e.g.
            // "Group (2)"; the image is marked selected only when all vehicles in the group are
            // checked.
            if (checkedVehicleCount > 0)
            {
                // Compared with the group's full size: 2 of 5 checked gives "(2)" without the
                // selected image, and 5 of 5 gives "(5)" with it.
                bool isSelected = checkedVehicleCount == grouping.Count();
                groupNode.CheckBox = false;
                groupNode.Image = FormUtil.ToBitmap(imageList.Images[7], isSelected);
                groupNode.Text = String.Format("{0} ({1})", grouping.Key, checkedVehicleCount);
            }

            vehiclesTreeControl.Nodes.Add(groupNode);
        }

        /// <summary>
        /// Replaces the zone groups below the three region nodes with the GIS manager's current
        /// groups, checked against this rule.
        /// </summary>
        private void FillGeoZonesTreeView(GeoZoneEventRule rule)
        {
            // The regions stay.
            while (zonesTreeControl.Nodes.Count > 3)
            {
                // Removing index 3 over and over drops every node after the regions, whatever
                // their number.
                zonesTreeControl.Nodes.Remove(zonesTreeControl.Nodes[3]);
            }

            // The firm's zone groups, as the map has them (among whose zones the rules' zones are
            // found by their Guid), each with all its zones to choose from.
            IEnumerable<GeoZoneGroup> groups = IoC.Container.Resolve<IGisManager>().GeoZoneGroupCollection ?? new List<GeoZoneGroup>();

            // Each group is added in the order the GIS collection yields it.
            foreach (GeoZoneGroup geoZoneGroup in groups)
            {
                AddGeoZoneGroupToTreeView(geoZoneGroup, rule);
            }
        }

        /// <summary>
        /// Adds one group node whose children are all the group's zones, checked or not, each
        /// tagged with a row that can join the rule.
        /// </summary>
        private void AddGeoZoneGroupToTreeView(GeoZoneGroup geoZoneGroup, GeoZoneEventRule rule)
        {
            // The image list's zone group image.
            int groupImageIndex = 7;

            var groupNode = new Node(geoZoneGroup == null ? "Без группы" : geoZoneGroup.Name)
            {
                Tag = geoZoneGroup,
                ImageIndex = groupImageIndex,
                SelectedImageIndex = groupImageIndex
            };

            // Zones appear in the group's own order, each with the image list's zone image.
            foreach (Scout.SystemTables.BusinessObjects.GeoZone geoZone in geoZoneGroup.GeoZones)
            {
                // The image list's zone image.
                int circleImageIndex = 0;

                // A zone of the rule shows its row, checked; another zone a new row, which joins the
                // rule when the zone is checked.
                EventRuleNewZone zone = rule.EventRuleZones.FirstOrDefault(o => o.GeoZoneGuid == geoZone.UniqueId.ToString());

                // A freshly created row has Id 0, so unchecking it later queues nothing in
                // _removedRows.
                var node = new Node(geoZone.Name)
                {
                    Tag = zone ?? new EventRuleNewZone { EventRule = rule, GeoZone = geoZone, GeoZoneGuid = geoZone.UniqueId.ToString() },
                    ImageIndex = circleImageIndex,
                    SelectedImageIndex = circleImageIndex,
                    Checked = zone != null,
                };

                groupNode.Nodes.Add(node);
            }

            zonesTreeControl.Nodes.Add(groupNode);
        }

        /// <summary>
        /// Clients are listed first, then the rules sorted by Name; each rule is shown as it is
        /// added.
        /// </summary>
        private void NotificationsFormLoad(object sender, EventArgs e)
        {
            IEnumerable<NotificationClient> clients = _databaseManager.NotificationClients;

            FillClients(clients);

            // The sort is by Name only, so rules with the same name keep their relative order from
            // the manager.
            IOrderedEnumerable<GeoZoneEventRule> rules = _databaseManager.GeoZoneEventRules.OrderBy(o => o.Name);
            FillRulesListBox(rules);
        }

        /// <summary>
        /// Clearing the tree does not reset _shownRule, so the first rule added writes the editors
        /// back into whichever rule was shown before.
        /// </summary>
        private void FillRulesListBox(IEnumerable<GeoZoneEventRule> rules)
        {
            rulesListBox.Nodes.Clear();

            foreach (GeoZoneEventRule rule in rules)
            {
                AddRuleToListBox(rule);
            }
        }

        private void AllZonesCheckBoxCheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Ticking "all objects" only disables the tree; the vehicle checks stay, and
        /// UpdateShownRule still reads them.
        /// </summary>
        private void AllObjectsCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            vehiclesTreeControl.Enabled = !allObjectsCheckBox.Checked;
        }

        private void IsStopInGeoZonesKryptonCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // The stay-time picker can be edited only while the stay option is ticked.
            stopTimeFlowLayoutPanel.Enabled = isStopInGeoZonesKryptonCheckBox.Checked;
        }

        private void IsDateControlDateCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // The begin and end date pickers are editable only while date control is on.
            datePanel.Enabled = isDateControlDateCheckBox.Checked;
        }

        private void IsTimeControlTimeCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // The begin and end time pickers are editable only while time control is on.
            timePanel.Enabled = isTimeControlTimeCheckBox.Checked;
        }

        private void IsWeekDaysControlCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // The seven weekday boxes are editable only while weekday control is on.
            weekDaysFlowLayoutPanel.Enabled = isWeekDaysControlCheckBox.Checked;
        }

        /// <summary>
        /// Keeps the group labels, the group images, the "a zone is ticked" flag and the geozone
        /// panel consistent after a node's check changes.
        /// </summary>
        private void ZonesTreeControlAfterCheck(TreeControl tc, NodeEventArgs e)
        {
            bool check = e.Node.Checked;
            // A zone node has no children, so for it the cascade loop below has nothing to visit.
            bool hasChildNodes = e.Node.Nodes.Count > 0;

            // A change on a group cascades the same checked state to all its children.
            foreach (Node node in e.Node.Nodes)
            {
                if (hasChildNodes)
                {
                    node.Checked = check;
                }
            }

            // The parent checkbox is shown, set, hidden and shown again so that its checked state
            // and image (8 checked, 7 unchecked) follow the child.
            if (e.Node.Parent != null)
            {
                e.Node.Parent.CheckBox = true;

                if (e.Node.Checked)
                {
                    e.Node.Parent.Checked = true;
                }

                var n = e.Node.Parent;

                e.Node.Parent.CheckBox = false;
                
                n.Checked = e.Node.Checked;
                n.ImageIndex = n.Checked ? 8 : 7;

                e.Node.Parent.CheckBox = true;
            }

            // Counts checked zones across the whole tree, not only in the group that changed.
            int selectedZones = 0;

            string checkedZones = String.Empty;

            foreach (Node eNode in zonesTreeControl.Nodes)
            {
                // tmp counts the checked zones of this group alone, which gives the "(n)" in its
                // label.
                int tmp = 0;

                foreach (Node node in eNode.Nodes)
                {
                    if (node.Checked)
                    {
                        selectedZones++;
                        tmp++;
                    }
                    else
                    {
                        // Any unchecked child clears the group check, except for a group whose Id
                        // is -1.
                        var zone = eNode.Tag as GeoZoneGroup;
                        if (zone == null || zone.Id != -1)
                        {
                            eNode.Checked = false;
                        }
                    }
                }

                // A group is shown as fully selected only when every child is checked; with none
                // checked it regains its checkbox and plain name.
                bool isSelected = eNode.Nodes.Count == tmp;
                if (tmp > 0)
                {
                    eNode.CheckBox = false;
                    eNode.Image = FormUtil.ToBitmap(imageList.Images[8], isSelected);
                    // For example, 3 of 4 zones checked shows "Name (3)" with the image drawn as
                    // not fully selected.
                    eNode.Text = eNode.Tag is GeoZoneGroup ? String.Format("{0} ({1})", ((GeoZoneGroup)eNode.Tag).Name, tmp) : String.Format("Без группы ({0})",tmp);
                }
                else
                {
                    eNode.CheckBox = true;
                    eNode.Image = FormUtil.ToBitmap(imageList.Images[7]);
                    // Region nodes have no children, so they also land here with tmp 0 and get
                    // their region name back as their text.
                    eNode.Text = eNode.Tag is GeoZoneGroup ? ((GeoZoneGroup)eNode.Tag).Name : "Без группы";
                }
            }

            // Geozone options are enabled only while some zone is checked; the third node's check keeps that flag for
            // the region combo.
            geoZoneRuleFlowLayoutPanel.Enabled = zonesTreeControl.Nodes[2].Checked = selectedZones != 0;

            // With no zone selected, stay and sensor trigger options are cleared so a rule without
            // zones keeps no zone-dependent settings.
            if (geoZoneRuleFlowLayoutPanel.Enabled == false)
            {
                isStopInGeoZonesKryptonCheckBox.Checked = false;
                isInputControlKryptonCheckBox.Checked = false;
                isOutputControlKryptonCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Removes the selected rule from the tree only after confirmation, and defers its database
        /// delete to OK; with nothing selected, it shows a message instead.
        /// </summary>
        private void DeleteEventRuleToolStripButtonClick(object sender, EventArgs e)
        {
            if (rulesListBox.SelectedNode != null)
            {
                if (rulesListBox.SelectedNode.Tag is GeoZoneEventRule &&
                    MessageBoxAdv.Show("Вы хотите удалить выбранное условие?", "Внимание", MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    // The rule leaves the tree here, and the database on OK.
                    _deletedRules.Add((GeoZoneEventRule)rulesListBox.SelectedNode.Tag);
                    // A rule that still has Id 0 never reaches the database, because OK deletes
                    // only nonzero Ids.
                    rulesListBox.Nodes.Remove(rulesListBox.SelectedNode);
                }
            }
            else
            {
                MessageBoxAdv.Show(Resources.ItIsNessesaryToSelectARuleForDeleting);
            }
        }

        /// <summary>
        /// Each selection change loads the chosen rule into the editors; ShowRule first writes
        /// their state back into the previous rule.
        /// </summary>
        private void RulesListBoxAfterSelect(TreeControl tc, NodeEventArgs e)
        {
            // Deleting is possible only while a rule node is selected.
            deleteEventRuleToolStripButton.Enabled = rulesListBox.SelectedNode != null;

            // The rule selected in the editors.
            ShowRule((GeoZoneEventRule) e.Node.Tag);
        }

        /// <summary>
        /// The region chosen is the one in bold among the zones tree's first three nodes; the third one's check
        /// stays the flag "a zone is ticked" that RuleActionRegionComboBoxSelectedValueChanged reads next.
        /// </summary>
        private void ShowRegionInZonesTree(object sender, EventArgs e)
        {
            // Makes the selected region's node bold and clears the font of the other two. For
            // example, SelectedIndex 1 makes only the second node bold.
            foreach (Node node in zonesTreeControl.Nodes.Cast<Node>().Take(3))
            {
                node.NodeFont = node.Index == ruleActionRegionComboBox.SelectedIndex ? new Font(zonesTreeControl.Font, FontStyle.Bold) : null;
            }
            // The flag is recomputed from every zone in every group, not toggled, so it is correct
            // whatever changed before.
            zonesTreeControl.Nodes[2].Checked = zonesTreeControl.Nodes.Cast<Node>().Any(group => group.Nodes.Cast<Node>().Any(zone => zone.Checked));
        }

        private void RulesListBoxAfterLabelEdit(TreeControl tc, LabelEditEventArgs e)
        {
        }

        /// <summary>
        /// All the checks read the editor controls, so they test only the rule currently shown;
        /// other rules are saved as they stand.
        /// </summary>
        private void OkButtonClick(object sender, EventArgs e)
        {
            // A lone "-" is rejected along with empty text, as it is the start of a negative
            // number and cannot be parsed.
            if ((sensorMinValueControlCheckBox.Checked && (String.IsNullOrEmpty(sensorMinValueTextBox.Text) || sensorMinValueTextBox.Text.Equals("-"))) ||
                (sensorMaxValueControlCheckBox.Checked && (String.IsNullOrEmpty(sensorMaxValueTextBox.Text) || sensorMaxValueTextBox.Text.Equals("-"))))
            {
                MessageBoxAdv.Show(Resources.CheckSensorRuleSettings);
                tabControl.SelectedIndex = tabControl.TabPages.IndexOf(rulesTabPage);
                // DialogResult.None keeps the dialog open after a failed check and the rules tab
                // is shown so the user can correct it.
                DialogResult = DialogResult.None;
                return;
            }

            // A sensor rule needs at least one of the input or output triggers.
            if ((int) eventRuleTypeComboBox.SelectedItem == (int) EventRuleTypeCode.Sensor && !isOutputControlKryptonCheckBox.Checked && !isInputControlKryptonCheckBox.Checked)
            {
                MessageBoxAdv.Show(Resources.ItIsNecessarySelectAtleastOneSensorNameOrOutput);
                tabControl.SelectedIndex = tabControl.TabPages.IndexOf(rulesTabPage);
                DialogResult = DialogResult.None;
                return;
            }
            // MinDate counts as "no interval set", so repeat cannot be enabled with a zero step.
            if (notificationRepeatTimeDateTimePicker.Value == notificationRepeatTimeDateTimePicker.MinDate &&
                isRepeatNotificationCheckBox.Checked)
            {
                MessageBoxAdv.Show(Resources.CheckRepeatNotificationTimerValue);
                tabControl.SelectedIndex = tabControl.TabPages.IndexOf(rulesTabPage);
                DialogResult = DialogResult.None;
                return;            
            }
            // A fuel reserve rule cannot be saved without a fuel sensor.
            if ((int)eventRuleTypeComboBox.SelectedItem == (int)EventRuleTypeCode.FuelControl &&
                fuelControlView1.ControlModel.FuelSensor == null)
            {
                MessageBoxAdv.Show(Resources.YouHavetogiveGasSensorName);
                tabControl.SelectedIndex = tabControl.TabPages.IndexOf(rulesTabPage);
                DialogResult = DialogResult.None;
                return; 
            }

            // The editors' edits go into the rule they show. The rules go to the main database, whose
            // rules the event manager works from: the vehicles and zones unchecked in a kept rule, the
            // rules added, those kept with their settings, vehicles and zones, and those deleted.
            UpdateShownRule();
            // Unchecked rows are deleted before the rules they belonged to are updated.
            _removedRows.ForEach(row => _databaseManager.Delete(row));
            _removedRows.Clear();
            // Rules come from the tree's top-level nodes, so a deleted rule, already gone from the
            // tree, is not saved again.
            foreach (GeoZoneEventRule rule in rulesListBox.Nodes.Cast<Node>().Select(n => n.Tag).OfType<GeoZoneEventRule>())
            {
                // Id 0 marks a rule never stored, so it is inserted; any other Id is updated.
                if (rule.Id == 0)
                    _databaseManager.AddGeoZoneEventRule(rule);
                else
                    _databaseManager.Update(rule);
                // Each rule's parameters, then its vehicles, then its zones are passed to Save,
                // new and existing rows alike.
                foreach (object item in rule.EventRuleParams.Cast<object>().Concat(rule.EventRuleVehicles).Concat(rule.EventRuleZones))
                    _databaseManager.Save(item);
            }
            // Only rules that were stored before need a delete; a rule added and deleted in one
            // session has Id 0 and is skipped.
            foreach (GeoZoneEventRule rule in _deletedRules.Where(r => r.Id != 0))
                _databaseManager.Delete(rule);
            // Both queues are emptied once their deletes are done.
            _deletedRules.Clear();
        }

        /// <summary>
        /// Opens EventsForm with every rule sorted by name; nothing changes unless it returns OK.
        /// </summary>
        private void AddEventButtonClick(object sender, EventArgs e)
        {
            var eventsForm = new EventsForm();
            // EventsForm gets the manager's full rule set, not the rules tree, so rules added here
            // and not yet saved are not offered.
            IOrderedEnumerable<GeoZoneEventRule> rules = _databaseManager.GeoZoneEventRules.OrderBy(o => o.Name);
            eventsForm.FillRuleListBox(rules);

            if (eventsForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The client starts with only a name, and only the chosen channel's address is filled
            // in below; GetNotificationType later derives the channel from which addresses are
            // set.
            var client = new NotificationClient
                             {
                                 Name = eventsForm.clientDescriptionTextBox.Text,
                             };
            var notificationType = eventsForm.SelectedNotificationType;

            // Contact fields are copied only for the chosen channel; All fills both e-mail and
            // phone fields.
            if (notificationType == NotificationType.E_mail || notificationType == NotificationType.All)
            {
                client.Mail = eventsForm.mailToTextBox.Text;
            }

            if (notificationType == NotificationType.SMS || notificationType == NotificationType.All)
            {
                client.Sms = eventsForm.phoneNumberTextBox.Text;
            }

            // The client is notified of the rules chosen for it.
            foreach (GeoZoneEventRule rule in eventsForm.SelectedRules)
            {
                // Each chosen rule becomes a NotificationClientEvent that points back to both the
                // client and the rule.
                client.EventRules.Add(new NotificationClientEvent { NotificationClient = client, EventRule = rule });
            }

            AddClient(client);
        }

        /// <summary>
        /// Unlike rules, clients are written to the database at once, not when OK is pressed.
        /// </summary>
        private void AddClient(NotificationClient client)
        {
            if (client == null)
            {
                return;
            }

            // The client, then its rules, are saved to the database before it appears in the list.
            _databaseManager.Save(client);
            foreach (NotificationClientEvent clientEvent in client.EventRules)
            {
                _databaseManager.Save(clientEvent);
            }
            // The manager's client collection gains the client too, so it stays in step with the
            // list view.
            _databaseManager.NotificationClients.Add(client);
            AddClientToListView(client);
        }

        /// <summary>
        /// Deletes every selected client, and their events, once the user agrees.
        /// </summary>
        private void DeleteEventButtonClick(object sender, EventArgs e)
        {
            if (clientListView.SelectedItems.Count > 0)
            {
                // The events of all selected clients are gathered first, so they can be deleted
                // before the clients themselves.
                var eventRuleList = new List<NotificationClientEvent>();

                foreach (ListViewItem item in clientListView.SelectedItems)
                {
                    eventRuleList.AddRange(((NotificationClient) item.Tag).EventRules);
                }

                // The count test alone is already true here, so the prompt is shown even for
                // clients with no events.
                if (eventRuleList.Count > 0 || clientListView.SelectedItems.Count > 0)
                {
                    string title = String.Format("{0} {1} ?", clientListView.SelectedItems.Count ==
                                                               1
                                                                   ? Resources.Wish
                                                                   : Resources.Wish, clientListView.SelectedItems.Count ==
                                                                                     1
                                                                                         ? Resources.Delite
                                                                                         : Resources.Deletes);

                    DialogResult result = MessageBoxAdv.Show(title, FormUtil.GetFormTitle(this),
                                                             MessageBoxButtons.YesNo);

                    if (result == DialogResult.Yes)
                    {
                        rulesListBox.SelectedNode = null;

                        // Client events are removed before their clients.
                        eventRuleList.ForEach(o => _databaseManager.Delete(o));

                        // Each selected client is removed from the database and then from the list
                        // view.
                        foreach (ListViewItem item in clientListView.SelectedItems)
                        {
                            // The tag is the client object itself; it is deleted from the
                            // database, removed from the manager's collection, and then its list
                            // item is removed.
                            _databaseManager.Delete((NotificationClient) item.Tag);
                            _databaseManager.NotificationClients.Remove((NotificationClient) item.Tag);
                            item.Remove();
                        }
                    }
                }
            }
            else
            {
                MessageBoxAdv.Show(Resources.ItIsNecessarySelectSeveralObjects, Resources.Attention,
                                                 MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Edits only the first selected client, even when several are selected.
        /// </summary>
        private void EditEventButtonClick(object sender, EventArgs e)
        {
            if (clientListView.SelectedItems.Count > 0)
            {
                var properties = new List<PropertyDescriptor>();

                #region Формирование списка свойств для редактирования

                // Writable properties with visible designer serialization are offered; EventRules
                // is excluded by name in the editor's constructor.
                PropertyDescriptorCollection propertyDescriptorCollection =
                    TypeDescriptor.GetProperties(typeof(NotificationClient));

                foreach (PropertyDescriptor pd in from object descriptor in propertyDescriptorCollection
                                                  select descriptor as PropertyDescriptor
                                                  into pd
                                                  where pd != null
                                                  where !pd.IsReadOnly
                                                  where pd.SerializationVisibility == DesignerSerializationVisibility.Visible
                                                  select pd)
                {
                    properties.Add(pd);
                }

                #endregion

                var propertyEditorForm = new PropertyEditorForm(exceptPropertyNames: new[] {"EventRules"})
                                             {
                                                 Properties = properties
                                             };

                // Only the first selected item is edited, and that same item is refreshed
                // afterwards.
                var item = clientListView.SelectedItems[0];
                var client = ((NotificationClient) item.Tag);

                // Fields for the channel the client does not use are passed as excluded: phone
                // fields for e-mail, e-mail fields for SMS; other types edit everything.
                switch (GetNotificationType(client))
                {
                    case NotificationType.E_mail:
                    {
                        // The update call goes in as the save step. The first lambda names the
                        // excluded property, "Sms" for an e-mail client, and the last one
                        // refreshes the list item.
                        FormUtil.ExecutePropertyEditorForm(this, client, propertyEditorForm, _databaseManager.Update,
                                                           () => new[]
                                                                     {
                                                                         "Sms"
                                                                     },
                                                           () => UpdateClientInListView(item, client));
                        break;
                    }
                    case NotificationType.SMS:
                    {
                        FormUtil.ExecutePropertyEditorForm(this, client, propertyEditorForm, _databaseManager.Update,
                                                           () => new[]
                                                                     {
                                                                         "Mail"
                                                                     },
                                                           () => UpdateClientInListView(item, client));
                        break;
                    }
                    default:
                    {
                        FormUtil.ExecutePropertyEditorForm(this, client, propertyEditorForm, _databaseManager.Update,
                                                           () => new string[] {},
                                                           () => UpdateClientInListView(item, client));
                        break;
                    }
                }
            }
            else
            {
                MessageBoxAdv.Show(Resources.ItIsNecessarySelectSeveralObjects, Resources.Attention,
                                                 MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Recomputes the counts the same way AddClientToListView does. For example, a client with
        /// 2 rules whose Mail was cleared now shows 0 and 2.
        /// </summary>
        private void UpdateClientInListView(ListViewItem item, NotificationClient client)
        {
            int mailItemsCount = string.IsNullOrEmpty(client.Mail) ? 0 : client.EventRules.Count;
            int smsItemsCount = string.IsNullOrEmpty(client.Sms) ? 0 : client.EventRules.Count;

            // SubItems.Clear keeps the first sub-item, which holds Text, so the counts are added
            // back in the same columns as in AddClientToListView.
            item.SubItems.Clear();

            // The tag is set to the same client again, so later handlers read the edited object.
            item.Text = client.Name;
            item.Tag = client;

            item.SubItems.Add(mailItemsCount.ToString());
            item.SubItems.Add(smsItemsCount.ToString());
        }

        /// <summary>
        /// Shows or hides the detail panels for the current client selection, and refills the
        /// client's rule list only when exactly one client is selected.
        /// </summary>
        private void ClientListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            bool isHaveSelection = clientListView.SelectedItems.Count > 0;

            if (isHaveSelection)
            {
                // With several clients selected, the detail panels appear only when all share one
                // notification type.
                if (clientListView.SelectedItems.Count > 1)
                {
                    var firstItem = (NotificationClient) clientListView.SelectedItems[0].Tag;
                    // Every selected client's type is compared with the first one's, and the loop
                    // stops at the first difference.
                    NotificationType type = GetNotificationType(firstItem);
                    bool allSameType = true;

                    foreach (ListViewItem item in clientListView.SelectedItems)
                    {
                        var eventSender = (NotificationClient) item.Tag;

                        if (type != GetNotificationType(eventSender))
                        {
                            allSameType = false;
                            break;
                        }
                    }

                    // With several clients selected, the rule list is not refilled, so it keeps
                    // whatever it showed before.
                    flowLayoutPanel5.Visible = flowLayoutPanel7.Visible = allSameType;
                }
                else
                {
                    var client = (NotificationClient) clientListView.SelectedItems[0].Tag;

                    flowLayoutPanel5.Visible = flowLayoutPanel7.Visible = true;

                    // The rule list of a client is filled only for a single selection.
                    FillClientRulesListBox(client, _databaseManager.GeoZoneEventRules);
                }

                ClientRulesCheckedListBoxSelectedIndexChanged(clientRulesCheckedListBox, null);
            }
            else
            {
                flowLayoutPanel5.Visible = flowLayoutPanel7.Visible = false;
            }
        }

        /// <summary>
        /// Lists, checked, the rules the client is notified of, looked up by Id among the given
        /// rules, so the list holds the catalogue's rule objects and not the events' own copies.
        /// </summary>
        private void FillClientRulesListBox(NotificationClient client, IEnumerable<GeoZoneEventRule> rules)
        {
            clientRulesCheckedListBox.Items.Clear();

            bool itemAdded = false;

            // Events without a rule, or whose rule Id matches none of the given rules, add
            // nothing.
            foreach (NotificationClientEvent eventSender in client.EventRules)
            {
                // Events whose rule is no longer in the catalogue are skipped.
                GeoZoneEventRule rule =
                    rules.FirstOrDefault(o => eventSender.EventRule != null && o.Id == eventSender.EventRule.Id);

                if (rule != null)
                {
                    // The rules the client is notified of are checked.
                    clientRulesCheckedListBox.Items.Add(rule, true);
                    itemAdded = true;
                }
            }

            // Sorting is turned on only when there are items.
            clientRulesCheckedListBox.Sorted = itemAdded;
        }

        /// <summary>
        /// Runs before an item's check state changes; assigning e.NewValue overrides the change the
        /// user made.
        /// </summary>
        private void ClientRulesCheckedListBoxItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }

            // Items are the GeoZoneEventRule objects added by FillClientRulesListBox; anything
            // else is refused with an error message.
            var rule = clientRulesCheckedListBox.Items[e.Index] as GeoZoneEventRule;

            if (rule != null)
            {
                bool isItemChecked = e.NewValue == CheckState.Checked;

                // Unchecking a rule stops the client's notifications of it; a rule can't be
                // checked again here, as the client's rules are chosen when it is added.
                if (!isItemChecked)
                {
                    // The client is taken from the first selected item, so this handler relies on
                    // a client being selected.
                    var client = (NotificationClient) clientListView.SelectedItems[0].Tag;

                    // Finds the client's event by rule Id; it is deleted at once, not on OK.
                    NotificationClientEvent eventSender =
                        client.EventRules.FirstOrDefault(o => o.EventRule != null && o.EventRule.Id == rule.Id);

                    // The database is written only when the state really changes.
                    if (eventSender != null)
                    {
                        // Removed from the client's list first, then deleted from the database.
                        client.EventRules.Remove(eventSender);
                        _databaseManager.Delete(eventSender);
                    }
                }
                else
                {
                    MessageBoxAdv.Show(Resources.TheRuleIsInactive);
                    // Forcing Unchecked keeps the item unchecked, so a rule cannot be re-added
                    // from here.
                    e.NewValue = CheckState.Unchecked;
                }
            }
            else
            {
                // An item that is not a rule is kept unchecked as well.
                MessageBoxAdv.Show(Resources.AnErrorAccured);
                e.NewValue = CheckState.Unchecked;
            }
        }

        private void ClientRulesCheckedListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With no rule selected, the vehicle tree, the zone conditions and the time conditions are
        /// disabled; the next ShowRule enables them again.
        /// </summary>
        private void RulesListBoxAfterDeselect(TreeControl tc, NodeEventArgs e)
        {
            vehiclesTreeControl.Enabled = false;
            geoZoneRuleFlowLayoutPanel.Enabled = false;
            timeRuleFlowLayoutPanel.Enabled = false;
        }

        private void SensorMinValueControlCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            sensorMinValueTextBox.Enabled = sensorMinValueControlCheckBox.Checked;
        }

        private void SensorMaxValueControlCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            sensorMaxValueTextBox.Enabled = sensorMaxValueControlCheckBox.Checked;
        }

        /// <summary>
        /// SelectedValue is a boxed EventRuleTypeCode because the list is bound to the enum's
        /// values.
        /// </summary>
        private void EventRuleTypeComboBoxSelectedValueChanged(object sender, EventArgs e)
        {
            // Sensor and geozone panels exclude each other; repeat and fuel panels appear only for
            // the Reserved type.
            bool sensorRuleFlowLayoutPanelState = (int)eventRuleTypeComboBox.SelectedValue ==
                                                  (int) EventRuleTypeCode.Sensor;

            sensorRuleFlowLayoutPanel.Visible = sensorRuleFlowLayoutPanelState;
            geoZoneRuleFlowLayoutPanel.Visible = !sensorRuleFlowLayoutPanelState;

            // For FuelControl, the repeat panel, the fuel view and the reserve panel all appear;
            // for Sensor, the sensor panel shows and all three are hidden.
            notificationRepeatParamsFlowLayoutPanel.Visible = (int)eventRuleTypeComboBox.SelectedValue == (int)EventRuleTypeCode.FuelControl;
            fuelControlView1.Visible = reservedFlowLayoutPanel.Visible = (int)eventRuleTypeComboBox.SelectedValue == (int)EventRuleTypeCode.FuelControl;
        }

        private void RuleActionRegionComboBoxSelectedValueChanged(object sender, EventArgs e)
        {
            // Reads the third region node's check, the flag that ZonesTreeControlAfterCheck and
            // ShowRegionInZonesTree keep up to date.
            geoZoneRuleFlowLayoutPanel.Enabled = zonesTreeControl.Nodes[2].Checked;
        }

        private void CheckRegionRule()
        {
            // Toggles the Nodes[2] flag and keeps the geozone panel in step with it.
            zonesTreeControl.Nodes[2].Checked = !zonesTreeControl.Nodes[2].Checked;
            geoZoneRuleFlowLayoutPanel.Enabled = zonesTreeControl.Nodes[2].Checked;
        }

        private void SensorNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection that is not a DigitalSensor leaves all the sensor controls as they are.
            var sensor = sensorNameComboBox.SelectedValue as DigitalSensor;

            if (sensor != null)
            {
                // Reserve, temperature and speed sensors hide the min/max limits; only reserve
                // sensors also disable the stay-in-zone option.
                switch (sensor.Name)
                {
                    // The case labels are the same strings as the three constants at the top of
                    // the class.
                    case "ReserveSensor":
                        {
                            sensorMinValueControlCheckBox.Visible =
                                sensorMaxValueControlCheckBox.Visible = sensorMinValueTextBox.Visible =
                                sensorMaxValueTextBox.Visible = false;
                            isStopInGeoZonesKryptonCheckBox.Enabled = false;
                            break;
                        }
                    // A temperature sensor hides the limits but, unlike the reserve sensor, leaves
                    // the stay option enabled.
                    case "TemperatureSensor":
                        {
                            sensorMinValueControlCheckBox.Visible =
                                sensorMaxValueControlCheckBox.Visible = sensorMinValueTextBox.Visible =
                                sensorMaxValueTextBox.Visible = false;
                            isStopInGeoZonesKryptonCheckBox.Enabled = true;
                            break;
                        }
                    case "SpeedSensor":
                        {
                            sensorMinValueControlCheckBox.Visible =
                                sensorMaxValueControlCheckBox.Visible = sensorMinValueTextBox.Visible =
                                sensorMaxValueTextBox.Visible = false;
                            isStopInGeoZonesKryptonCheckBox.Enabled = true;
                            break;
                        }
                    // Any other sensor name shows the limits again and re-enables the stay option.
                    default:
                        {
                            sensorMinValueControlCheckBox.Visible =
                                sensorMaxValueControlCheckBox.Visible = sensorMinValueTextBox.Visible =
                                sensorMaxValueTextBox.Visible = true;
                            isStopInGeoZonesKryptonCheckBox.Enabled = true;
                            break;
                        }
                }
            }
        }

        private void IsShowAlarmMessageKryptonCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void NotificationsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While a database update runs, closing asks for confirmation; on yes the manager is
            // disposed and Close is called again, now with the flag cleared.
            if (_dbManagerIsBusy)
            {
                string message = "База данных обновляется. Вы уверены, что хотите закрыть программу?";

                if (MessageBoxAdv.Show(message, FormUtil.GetFormTitle(this), MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    _dbManagerIsBusy = false;
                    Close();
                }

                // Cancels this closing attempt; the nested Close on confirmation does the real
                // close.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Writes the reserve picker's value into the parameters' row of the rule each zone row
        /// points to.
        /// </summary>
        private void ReserveIntervalDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // Only zones in a group named "ReserveSensor" get the picker hour as their sensor stay
            // time.
            foreach (Node child in zonesTreeControl.Nodes)
            {
                // Only a group whose name equals the ReserveSensor constant exactly is affected.
                if (child.Tag is GeoZoneGroup && ((GeoZoneGroup) child.Tag).Name == ReserveSensor)
                {
                    foreach (Node ch in child.Nodes)
                    {
                        // Every zone node in that group carries a row, checked or not, so every
                        // one of them is written.
                        if (ch.Tag is EventRuleNewZone)
                        {
                            ((EventRuleNewZone) ch.Tag).EventRule.EventRuleParams[0].StopTimeInGeoZonesParam = reserveIntervalDateTimePicker.Value;
                        }
                    }
                }
            }
        }

        private void InfringementMinTimeDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// How a client is notified: by mail, by SMS, or both, as it has the addresses.
        /// </summary>
        private static NotificationType GetNotificationType(NotificationClient client)
        {
            // The Sms field is tested first: no Sms gives E_mail even when Mail is empty too, Sms
            // without Mail gives SMS, and both set gives All.
            return string.IsNullOrEmpty(client.Sms) ? NotificationType.E_mail
                 : string.IsNullOrEmpty(client.Mail) ? NotificationType.SMS : NotificationType.All;
        }

        /// <summary>
        /// Moves the picker by a tick count, clamped to MinDate..MaxDate so that Value never gets
        /// an out-of-range value.
        /// </summary>
        private static void AddTicksToDateTimePicker(DateTimePicker dateTimePicker, long value)
        {
            // Adds the ticks and clamps to the range. For example, a Value 100 ticks after MinDate
            // with -300 added becomes MinDate, and a Value 10 ticks before MaxDate with +50 added
            // becomes MaxDate.
            if (dateTimePicker.MinDate.Ticks > (dateTimePicker.Value.Ticks + value))
            {
                dateTimePicker.Value = dateTimePicker.MinDate;
            }
            else if (dateTimePicker.MaxDate.Ticks < (dateTimePicker.Value.Ticks + value))
            {
                // Clamping to MaxDate here keeps the picker from rejecting the value.
                dateTimePicker.Value = dateTimePicker.MaxDate;
            }
            else
            {
                dateTimePicker.Value = dateTimePicker.Value.AddTicks(value);
            }
        }
    }
}
