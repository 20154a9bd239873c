/*
 * A WinForms user control for editing a geo-zone event rule, laid out in three columns. The left
 * column holds the rule name, the kinds of control to apply, and optional date, time and weekday
 * period panels. The middle column is a zone tree built from DatabaseManager's zone groups, and
 * the right column is a vehicle tree built from Objects, grouped by group name. The rule and its
 * parameter object arrive through write-only properties that replace the data sources of two
 * binding sources. Each "enable" checkbox turns its panel or picker on or off, and the "All"
 * checkboxes hide and clear the tree checkboxes.
 */
namespace ZalbeNex.Core.Events
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using ComponentFactory.Krypton.Toolkit;
  using Crownwood.DotNetMagic.Controls;
  using ZalbeNex.Data.Interfaces;
  using ZalbeNex.Data.Vehicles;
  using ZalbeNex.Database;
  using ZalbeNex.Database.DAO.Entities;

  using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

  public class ZoneEventPropertiesView : UserControl
  {
    /// <summary>
    /// Backs DatabaseManager; FillGeoZonesTreeView reads it through the property and leaves the
    /// zone tree empty while it is null.
    /// </summary>
    private DatabaseManager _databaseManager;
    private IContainer components;
    /// <summary>
    /// Public, so code outside the control can read which zone nodes are checked.
    /// </summary>
    public TreeControl zonesTreeControl;
    private FlowLayoutPanel flowLayoutPanel4;
    private Panel datePanel;
    private DateTimePicker beginDateDateTimePicker;
    private Panel timePanel;
    private DateTimePicker beginTimeDateTimePicker;
    private Label label6;
    private Label label5;
    private DateTimePicker endDateDateTimePicker;
    private DateTimePicker endTimeDateTimePicker;
    private Label label7;
    private Label label8;
    private FlowLayoutPanel flowLayoutPanel3;
    private FlowLayoutPanel flowLayoutPanel5;
    /// <summary>
    /// Public like the zone tree; group nodes carry a string Tag and vehicle nodes carry a Vehicle
    /// Tag.
    /// </summary>
    public TreeControl vehiclesTreeControl;
    private KryptonLabel kryptonLabel3;
    private KryptonLabel kryptonLabel1;
    private KryptonLabel kryptonLabel2;
    private KryptonLabel kryptonLabel4;
    private KryptonLabel kryptonLabel5;
    private ImageList imageList;
    private KryptonCheckBox allZonesCheckBox;
    private KryptonCheckBox allObjectsCheckBox;
    private KryptonTextBox ruleNameKryptonTextBox;
    private KryptonCheckBox isInputControlKryptonCheckBox;
    private KryptonCheckBox isOutputControlKryptonCheckBox;
    private KryptonCheckBox isStopOutOfGeoZonesKryptonCheckBox;
    private KryptonCheckBox isStopInGeoZonesKryptonCheckBox;
    private KryptonCheckBox isShowAlarmMessageKryptonCheckBox;
    private KryptonCheckBox isDateControlDateCheckBox;
    private KryptonCheckBox isTimeControlTimeCheckBox;
    private KryptonCheckBox isWeekDaysControlCheckBox;
    private KryptonCheckBox mondayCheckBox;
    private FlowLayoutPanel weekDaysFlowLayoutPanel;
    private KryptonCheckBox tuesdayCheckBox;
    private KryptonCheckBox wednesdayCheckBox;
    private KryptonCheckBox thursdayCheckBox;
    private KryptonCheckBox fridayCheckBox;
    private KryptonCheckBox saturdayCheckBox;
    private KryptonCheckBox sundayCheckBox;
    private FlowLayoutPanel flowLayoutPanel6;
    private DateTimePicker stopTimeInGeoZonesDateTimePicker;
    private FlowLayoutPanel flowLayoutPanel7;
    private DateTimePicker stopTimeOutOfGeoZonesDateTimePicker;
    /// <summary>
    /// Both binding sources are created with components as owner, so Dispose releases them together
    /// with the image list.
    /// </summary>
    private BindingSource geoZoneEventRuleParamBindingSource;
    private BindingSource geoZoneEventRuleBindingSource;

    public ZoneEventPropertiesView()
    {
      InitializeComponent();
    }

    #region Properties
    /// <summary>
    /// Browsable(false) keeps the property out of the designer's property grid, so the manager is
    /// only ever set from code.
    /// </summary>
    [Browsable(false)]
    public DatabaseManager DatabaseManager
    {
      get { return _databaseManager; }
      set { _databaseManager = value; }
    }

    /// <summary>
    /// FillObjects groups this list, so it must be set before that method runs or the GroupBy call
    /// has no source.
    /// </summary>
    [Browsable(false)]
    public List<Vehicle> Objects { get; set; }

    /// <summary>
    /// EditorBrowsable(Never) hides the property from IntelliSense; the designer starts this
    /// binding source with the type, so its schema is known before any object is set.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public GeoZoneEventRuleParam GeoZoneRuleParam
    {
      // Write-only; setting it rebinds the form to the given object.
      set { geoZoneEventRuleParamBindingSource.DataSource = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public GeoZoneEventRule GeoZoneEventRule
    {
      // Same as GeoZoneRuleParam: the binding source's DataSource changes from the
      // GeoZoneEventRule type to the given rule.
      set { geoZoneEventRuleBindingSource.DataSource = value; }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Disabling the panel also disables both date pickers inside it; the designer starts the panel
    /// disabled to match the unchecked box.
    /// </summary>
    private void dateCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      datePanel.Enabled = isDateControlDateCheckBox.Checked;
    }

    private void timeCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      timePanel.Enabled = isTimeControlTimeCheckBox.Checked;
    }

    private void weekDaysCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      weekDaysFlowLayoutPanel.Enabled = isWeekDaysControlCheckBox.Checked;
    }

    private void FillObjects()
    {
      // Vehicles are grouped by their group's name, ignoring case in the current culture, so keys
      // that differ only in letter case share one group node.
      var groupings = Objects.GroupBy(o => o.GroupName, StringComparer.CurrentCultureIgnoreCase).ToList();

      // With more than one group, the tree is cleared and a "<*>" node is placed first; with one
      // group or none, nothing is cleared, so each call adds nodes after any already there.
      if (groupings.Count() > 1)
      {
        vehiclesTreeControl.Nodes.Clear();
        // The "<*>" node has no Tag, unlike group nodes (string) and vehicle nodes (Vehicle), so
        // code that reads Tags must also handle null.
        vehiclesTreeControl.Nodes.Add(new Node(@"<*>"));

        foreach (var grouping in groupings)
          AddObjectGroupToTreeView(grouping);
      }
      else
      {
        foreach (var grouping in groupings)
          AddObjectGroupToTreeView(grouping);
      }
    }

    private void AddObjectGroupToTreeView(IGrouping<string, Vehicle> grouping)
    {
      // The group node's Tag holds the grouping key string, while each child's Tag holds the
      // Vehicle itself, so code reading Tags must tell the two kinds apart by type.
      var node = new Node(grouping.Key);
      node.Tag = grouping.Key;
      // Vehicles sort by GosNumber with the default string ordering, so "A12" comes before "B01";
      // only the group node keeps a visible checkbox.
      node.Nodes.AddRange(grouping.OrderBy(v => v.GosNumber).Select(v => new Node(v.GosNumber) { Tag = v, CheckBoxVisible = false }).ToArray());
      vehiclesTreeControl.Nodes.Add(node);
    }

    private void FillGeoZonesTreeView()
    {
      // The tree is cleared first, so repeated calls replace the zone nodes instead of appending
      // to them as FillObjects can.
      zonesTreeControl.Nodes.Clear();
      // Without a DatabaseManager the zone tree is left empty rather than failing.
      if (DatabaseManager == null) return;
      var rootGeoZonegroups = DatabaseManager.GeoZoneGroups;
      foreach (var rootGeoZonegroup in rootGeoZonegroups)
        AddGeoZoneGroupToTreeView(rootGeoZonegroup);
    }

    private void AddGeoZoneGroupToTreeView(GeoZoneGroup geoZoneGroup)
    {
      Node geoZoneGroupNode = new Node(geoZoneGroup.Name);
      // The group node's Tag holds the GeoZoneGroup object and each zone child's Tag holds the
      // zone, so both can be told apart by type.
      geoZoneGroupNode.Tag = geoZoneGroup;
      // Each zone, sorted by name, with its own checkbox hidden.
      geoZoneGroupNode.Nodes.AddRange(geoZoneGroup.GeoZones.OrderBy(z => z.Name).Select(z => new Node(z.Name) { Tag = z, CheckBoxVisible = false }).ToArray());
      zonesTreeControl.Nodes.Add(geoZoneGroupNode);
    }

    private void zonesTreeControl_AfterCheck(TreeControl tc, NodeEventArgs e)
    {
    }

    private void vehiclesTreeControl_AfterCheck(TreeControl tc, NodeEventArgs e)
    {
    }

    private void allZonesCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // Checking "All zones" hides every checkbox in the two levels shown and clears their checks,
      // so no partial choice survives next to "all"; unchecking only shows them again and restores
      // no earlier checks.
      foreach (Node node in zonesTreeControl.Nodes)
      {
        node.CheckBoxVisible = !allZonesCheckBox.Checked;
        if (allZonesCheckBox.Checked)
          node.Checked = false;

        foreach (Node child in node.Nodes)
        {
          // Unchecking "All zones" sets child checkboxes visible as well, even though
          // AddGeoZoneGroupToTreeView created them hidden.
          child.CheckBoxVisible = !allZonesCheckBox.Checked;
          if (allZonesCheckBox.Checked)
            child.Checked = false;
        }
      }
    }

    private void allObjectsCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // Same rule as the zone tree: "All objects" hides and clears the checkboxes on both levels,
      // and clearing it restores none.
      foreach (Node node in vehiclesTreeControl.Nodes)
      {
        node.CheckBoxVisible = !allObjectsCheckBox.Checked;
        if (allObjectsCheckBox.Checked)
          node.Checked = false;

        foreach (Node child in node.Nodes)
        {
          child.CheckBoxVisible = !allObjectsCheckBox.Checked;
          if (allObjectsCheckBox.Checked)
            child.Checked = false;
        }
      }
    }

    private void isStopInGeoZonesKryptonCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // The stop-time picker is only editable while its checkbox is ticked; the designer starts it
      // disabled so the two agree on first show.
      stopTimeInGeoZonesDateTimePicker.Enabled = isStopInGeoZonesKryptonCheckBox.Checked;
    }

    /// <summary>
    /// Mirrors the in-zone handler: the out-of-zone stop picker is editable only while its checkbox
    /// is ticked.
    /// </summary>
    private void isStopOutOfGeoZonesKryptonCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      stopTimeOutOfGeoZonesDateTimePicker.Enabled = isStopOutOfGeoZonesKryptonCheckBox.Checked;
    }

    /// <summary>
    /// Dispose the WinForm control
    /// </summary>
    /// <param name="disposing">Do managed resources need disposing</param>
    protected override void Dispose(bool disposing)
    {
      // components owns the image list and both binding sources; the child controls are released
      // by base.Dispose.
      if (disposing)
        if (components != null)
          components.Dispose();

      base.Dispose(disposing);
    }

    /// <summary>
    /// The fill panel is added before the right and left panels; WinForms docks the last-added
    /// controls first, so the zone column gets whatever width the 270-wide left and 250-wide right
    /// columns leave.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this.flowLayoutPanel3 = new FlowLayoutPanel();
      this.flowLayoutPanel4 = new FlowLayoutPanel();
      this.flowLayoutPanel5 = new FlowLayoutPanel();
      this.flowLayoutPanel6 = new FlowLayoutPanel();
      this.flowLayoutPanel7 = new FlowLayoutPanel();
      this.weekDaysFlowLayoutPanel = new FlowLayoutPanel();
      this.datePanel = new Panel();
      this.timePanel = new Panel();
      this.zonesTreeControl = new TreeControl();
      this.vehiclesTreeControl = new TreeControl();
      this.beginDateDateTimePicker = new DateTimePicker();
      this.endDateDateTimePicker = new DateTimePicker();
      this.beginTimeDateTimePicker = new DateTimePicker();
      this.endTimeDateTimePicker = new DateTimePicker();
      this.stopTimeInGeoZonesDateTimePicker = new DateTimePicker();
      this.stopTimeOutOfGeoZonesDateTimePicker = new DateTimePicker();
      this.label5 = new Label();
      this.label6 = new Label();
      this.label7 = new Label();
      this.label8 = new Label();
      this.kryptonLabel1 = new KryptonLabel();
      this.kryptonLabel2 = new KryptonLabel();
      this.kryptonLabel3 = new KryptonLabel();
      this.kryptonLabel4 = new KryptonLabel();
      this.kryptonLabel5 = new KryptonLabel();
      this.imageList = new ImageList(this.components);
      this.allZonesCheckBox = new KryptonCheckBox();
      this.allObjectsCheckBox = new KryptonCheckBox();
      this.ruleNameKryptonTextBox = new KryptonTextBox();
      this.isInputControlKryptonCheckBox = new KryptonCheckBox();
      this.isOutputControlKryptonCheckBox = new KryptonCheckBox();
      this.isStopInGeoZonesKryptonCheckBox = new KryptonCheckBox();
      this.isStopOutOfGeoZonesKryptonCheckBox = new KryptonCheckBox();
      this.isShowAlarmMessageKryptonCheckBox = new KryptonCheckBox();
      this.isDateControlDateCheckBox = new KryptonCheckBox();
      this.isTimeControlTimeCheckBox = new KryptonCheckBox();
      this.isWeekDaysControlCheckBox = new KryptonCheckBox();
      this.mondayCheckBox = new KryptonCheckBox();
      this.tuesdayCheckBox = new KryptonCheckBox();
      this.wednesdayCheckBox = new KryptonCheckBox();
      this.thursdayCheckBox = new KryptonCheckBox();
      this.fridayCheckBox = new KryptonCheckBox();
      this.saturdayCheckBox = new KryptonCheckBox();
      this.sundayCheckBox = new KryptonCheckBox();
      this.geoZoneEventRuleParamBindingSource = new BindingSource(this.components);
      this.geoZoneEventRuleBindingSource = new BindingSource(this.components);
      this.SuspendLayout();

      // imageList
      this.imageList.ColorDepth = ColorDepth.Depth32Bit;
      this.imageList.ImageSize = new Size(16, 16);

      // geoZoneEventRuleParamBindingSource
      this.geoZoneEventRuleParamBindingSource.DataSource = typeof(GeoZoneEventRuleParam);

      // geoZoneEventRuleBindingSource
      this.geoZoneEventRuleBindingSource.DataSource = typeof(GeoZoneEventRule);

      // kryptonLabel1
      this.kryptonLabel1.Name = "kryptonLabel1";
      this.kryptonLabel1.Values.Text = "Rule name:";

      // ruleNameKryptonTextBox
      this.ruleNameKryptonTextBox.Name = "ruleNameKryptonTextBox";
      this.ruleNameKryptonTextBox.Size = new Size(240, 20);

      // kryptonLabel4
      this.kryptonLabel4.Name = "kryptonLabel4";
      this.kryptonLabel4.Values.Text = "Control:";

      // isInputControlKryptonCheckBox
      this.isInputControlKryptonCheckBox.Name = "isInputControlKryptonCheckBox";
      this.isInputControlKryptonCheckBox.Values.Text = "Entry into zone";

      // isOutputControlKryptonCheckBox
      this.isOutputControlKryptonCheckBox.Name = "isOutputControlKryptonCheckBox";
      this.isOutputControlKryptonCheckBox.Values.Text = "Exit from zone";

      // isStopInGeoZonesKryptonCheckBox
      this.isStopInGeoZonesKryptonCheckBox.Name = "isStopInGeoZonesKryptonCheckBox";
      this.isStopInGeoZonesKryptonCheckBox.Values.Text = "Stop in zone longer than";
      this.isStopInGeoZonesKryptonCheckBox.CheckedChanged += this.isStopInGeoZonesKryptonCheckBox_CheckedChanged;

      // stopTimeInGeoZonesDateTimePicker
      this.stopTimeInGeoZonesDateTimePicker.Name = "stopTimeInGeoZonesDateTimePicker";
      this.stopTimeInGeoZonesDateTimePicker.Format = DateTimePickerFormat.Custom;
      this.stopTimeInGeoZonesDateTimePicker.CustomFormat = "HH:mm";
      this.stopTimeInGeoZonesDateTimePicker.ShowUpDown = true;
      this.stopTimeInGeoZonesDateTimePicker.Enabled = false;
      this.stopTimeInGeoZonesDateTimePicker.Size = new Size(60, 20);

      // flowLayoutPanel6
      this.flowLayoutPanel6.Name = "flowLayoutPanel6";
      this.flowLayoutPanel6.AutoSize = true;
      this.flowLayoutPanel6.Controls.Add(this.isStopInGeoZonesKryptonCheckBox);
      this.flowLayoutPanel6.Controls.Add(this.stopTimeInGeoZonesDateTimePicker);

      // isStopOutOfGeoZonesKryptonCheckBox
      this.isStopOutOfGeoZonesKryptonCheckBox.Name = "isStopOutOfGeoZonesKryptonCheckBox";
      this.isStopOutOfGeoZonesKryptonCheckBox.Values.Text = "Stop out of zone longer than";
      this.isStopOutOfGeoZonesKryptonCheckBox.CheckedChanged += this.isStopOutOfGeoZonesKryptonCheckBox_CheckedChanged;

      // stopTimeOutOfGeoZonesDateTimePicker
      this.stopTimeOutOfGeoZonesDateTimePicker.Name = "stopTimeOutOfGeoZonesDateTimePicker";
      this.stopTimeOutOfGeoZonesDateTimePicker.Format = DateTimePickerFormat.Custom;
      this.stopTimeOutOfGeoZonesDateTimePicker.CustomFormat = "HH:mm";
      this.stopTimeOutOfGeoZonesDateTimePicker.ShowUpDown = true;
      this.stopTimeOutOfGeoZonesDateTimePicker.Enabled = false;
      this.stopTimeOutOfGeoZonesDateTimePicker.Size = new Size(60, 20);

      // flowLayoutPanel7
      this.flowLayoutPanel7.Name = "flowLayoutPanel7";
      this.flowLayoutPanel7.AutoSize = true;
      this.flowLayoutPanel7.Controls.Add(this.isStopOutOfGeoZonesKryptonCheckBox);
      this.flowLayoutPanel7.Controls.Add(this.stopTimeOutOfGeoZonesDateTimePicker);

      // isShowAlarmMessageKryptonCheckBox
      this.isShowAlarmMessageKryptonCheckBox.Name = "isShowAlarmMessageKryptonCheckBox";
      this.isShowAlarmMessageKryptonCheckBox.Values.Text = "Show alarm message";

      // kryptonLabel5
      this.kryptonLabel5.Name = "kryptonLabel5";
      this.kryptonLabel5.Values.Text = "Period:";

      // isDateControlDateCheckBox
      this.isDateControlDateCheckBox.Name = "isDateControlDateCheckBox";
      this.isDateControlDateCheckBox.Values.Text = "Date";
      this.isDateControlDateCheckBox.CheckedChanged += this.dateCheckBox_CheckedChanged;

      // label5
      this.label5.AutoSize = true;
      this.label5.Location = new Point(3, 6);
      this.label5.Name = "label5";
      this.label5.Text = "From:";

      // beginDateDateTimePicker
      this.beginDateDateTimePicker.Format = DateTimePickerFormat.Short;
      this.beginDateDateTimePicker.Location = new Point(45, 3);
      this.beginDateDateTimePicker.Name = "beginDateDateTimePicker";
      this.beginDateDateTimePicker.Size = new Size(100, 20);

      // label6
      this.label6.AutoSize = true;
      this.label6.Location = new Point(3, 32);
      this.label6.Name = "label6";
      this.label6.Text = "To:";

      // endDateDateTimePicker
      this.endDateDateTimePicker.Format = DateTimePickerFormat.Short;
      this.endDateDateTimePicker.Location = new Point(45, 29);
      this.endDateDateTimePicker.Name = "endDateDateTimePicker";
      this.endDateDateTimePicker.Size = new Size(100, 20);

      // datePanel
      this.datePanel.Name = "datePanel";
      this.datePanel.Size = new Size(240, 54);
      this.datePanel.Enabled = false;
      this.datePanel.Controls.Add(this.label5);
      this.datePanel.Controls.Add(this.beginDateDateTimePicker);
      this.datePanel.Controls.Add(this.label6);
      this.datePanel.Controls.Add(this.endDateDateTimePicker);

      // isTimeControlTimeCheckBox
      this.isTimeControlTimeCheckBox.Name = "isTimeControlTimeCheckBox";
      this.isTimeControlTimeCheckBox.Values.Text = "Time";
      this.isTimeControlTimeCheckBox.CheckedChanged += this.timeCheckBox_CheckedChanged;

      // label7
      this.label7.AutoSize = true;
      this.label7.Location = new Point(3, 6);
      this.label7.Name = "label7";
      this.label7.Text = "From:";

      // beginTimeDateTimePicker
      this.beginTimeDateTimePicker.Format = DateTimePickerFormat.Time;
      this.beginTimeDateTimePicker.ShowUpDown = true;
      this.beginTimeDateTimePicker.Location = new Point(45, 3);
      this.beginTimeDateTimePicker.Name = "beginTimeDateTimePicker";
      this.beginTimeDateTimePicker.Size = new Size(100, 20);

      // label8
      this.label8.AutoSize = true;
      this.label8.Location = new Point(3, 32);
      this.label8.Name = "label8";
      this.label8.Text = "To:";

      // endTimeDateTimePicker
      this.endTimeDateTimePicker.Format = DateTimePickerFormat.Time;
      this.endTimeDateTimePicker.ShowUpDown = true;
      this.endTimeDateTimePicker.Location = new Point(45, 29);
      this.endTimeDateTimePicker.Name = "endTimeDateTimePicker";
      this.endTimeDateTimePicker.Size = new Size(100, 20);

      // timePanel
      this.timePanel.Name = "timePanel";
      this.timePanel.Size = new Size(240, 54);
      this.timePanel.Enabled = false;
      this.timePanel.Controls.Add(this.label7);
      this.timePanel.Controls.Add(this.beginTimeDateTimePicker);
      this.timePanel.Controls.Add(this.label8);
      this.timePanel.Controls.Add(this.endTimeDateTimePicker);

      // isWeekDaysControlCheckBox
      this.isWeekDaysControlCheckBox.Name = "isWeekDaysControlCheckBox";
      this.isWeekDaysControlCheckBox.Values.Text = "Days of week";
      this.isWeekDaysControlCheckBox.CheckedChanged += this.weekDaysCheckBox_CheckedChanged;

      // day check boxes
      this.mondayCheckBox.Name = "mondayCheckBox";
      this.mondayCheckBox.Values.Text = "Mon";
      this.tuesdayCheckBox.Name = "tuesdayCheckBox";
      this.tuesdayCheckBox.Values.Text = "Tue";
      this.wednesdayCheckBox.Name = "wednesdayCheckBox";
      this.wednesdayCheckBox.Values.Text = "Wed";
      this.thursdayCheckBox.Name = "thursdayCheckBox";
      this.thursdayCheckBox.Values.Text = "Thu";
      this.fridayCheckBox.Name = "fridayCheckBox";
      this.fridayCheckBox.Values.Text = "Fri";
      this.saturdayCheckBox.Name = "saturdayCheckBox";
      this.saturdayCheckBox.Values.Text = "Sat";
      this.sundayCheckBox.Name = "sundayCheckBox";
      this.sundayCheckBox.Values.Text = "Sun";

      // weekDaysFlowLayoutPanel
      this.weekDaysFlowLayoutPanel.Name = "weekDaysFlowLayoutPanel";
      this.weekDaysFlowLayoutPanel.Size = new Size(240, 56);
      this.weekDaysFlowLayoutPanel.Enabled = false;
      this.weekDaysFlowLayoutPanel.Controls.Add(this.mondayCheckBox);
      this.weekDaysFlowLayoutPanel.Controls.Add(this.tuesdayCheckBox);
      this.weekDaysFlowLayoutPanel.Controls.Add(this.wednesdayCheckBox);
      this.weekDaysFlowLayoutPanel.Controls.Add(this.thursdayCheckBox);
      this.weekDaysFlowLayoutPanel.Controls.Add(this.fridayCheckBox);
      this.weekDaysFlowLayoutPanel.Controls.Add(this.saturdayCheckBox);
      this.weekDaysFlowLayoutPanel.Controls.Add(this.sundayCheckBox);

      // flowLayoutPanel3
      this.flowLayoutPanel3.Name = "flowLayoutPanel3";
      this.flowLayoutPanel3.Dock = DockStyle.Left;
      this.flowLayoutPanel3.FlowDirection = FlowDirection.TopDown;
      this.flowLayoutPanel3.WrapContents = false;
      this.flowLayoutPanel3.AutoScroll = true;
      this.flowLayoutPanel3.Width = 270;
      this.flowLayoutPanel3.Controls.Add(this.kryptonLabel1);
      this.flowLayoutPanel3.Controls.Add(this.ruleNameKryptonTextBox);
      this.flowLayoutPanel3.Controls.Add(this.kryptonLabel4);
      this.flowLayoutPanel3.Controls.Add(this.isInputControlKryptonCheckBox);
      this.flowLayoutPanel3.Controls.Add(this.isOutputControlKryptonCheckBox);
      this.flowLayoutPanel3.Controls.Add(this.flowLayoutPanel6);
      this.flowLayoutPanel3.Controls.Add(this.flowLayoutPanel7);
      this.flowLayoutPanel3.Controls.Add(this.isShowAlarmMessageKryptonCheckBox);
      this.flowLayoutPanel3.Controls.Add(this.kryptonLabel5);
      this.flowLayoutPanel3.Controls.Add(this.isDateControlDateCheckBox);
      this.flowLayoutPanel3.Controls.Add(this.datePanel);
      this.flowLayoutPanel3.Controls.Add(this.isTimeControlTimeCheckBox);
      this.flowLayoutPanel3.Controls.Add(this.timePanel);
      this.flowLayoutPanel3.Controls.Add(this.isWeekDaysControlCheckBox);
      this.flowLayoutPanel3.Controls.Add(this.weekDaysFlowLayoutPanel);

      // kryptonLabel2
      this.kryptonLabel2.Name = "kryptonLabel2";
      this.kryptonLabel2.Values.Text = "Zones:";

      // allZonesCheckBox
      this.allZonesCheckBox.Name = "allZonesCheckBox";
      this.allZonesCheckBox.Values.Text = "All zones";
      this.allZonesCheckBox.CheckedChanged += this.allZonesCheckBox_CheckedChanged;

      // zonesTreeControl
      this.zonesTreeControl.Name = "zonesTreeControl";
      this.zonesTreeControl.CheckStates = CheckStates.TwoStateCheck;
      this.zonesTreeControl.ImageList = this.imageList;
      this.zonesTreeControl.Size = new Size(240, 300);
      this.zonesTreeControl.AfterCheck += this.zonesTreeControl_AfterCheck;

      // flowLayoutPanel4
      this.flowLayoutPanel4.Name = "flowLayoutPanel4";
      this.flowLayoutPanel4.Dock = DockStyle.Fill;
      this.flowLayoutPanel4.FlowDirection = FlowDirection.TopDown;
      this.flowLayoutPanel4.WrapContents = false;
      this.flowLayoutPanel4.Controls.Add(this.kryptonLabel2);
      this.flowLayoutPanel4.Controls.Add(this.allZonesCheckBox);
      this.flowLayoutPanel4.Controls.Add(this.zonesTreeControl);

      // kryptonLabel3
      this.kryptonLabel3.Name = "kryptonLabel3";
      this.kryptonLabel3.Values.Text = "Objects:";

      // allObjectsCheckBox
      this.allObjectsCheckBox.Name = "allObjectsCheckBox";
      this.allObjectsCheckBox.Values.Text = "All objects";
      this.allObjectsCheckBox.CheckedChanged += this.allObjectsCheckBox_CheckedChanged;

      // vehiclesTreeControl
      this.vehiclesTreeControl.Name = "vehiclesTreeControl";
      this.vehiclesTreeControl.CheckStates = CheckStates.TwoStateCheck;
      this.vehiclesTreeControl.ImageList = this.imageList;
      this.vehiclesTreeControl.Size = new Size(240, 300);
      this.vehiclesTreeControl.AfterCheck += this.vehiclesTreeControl_AfterCheck;

      // flowLayoutPanel5
      this.flowLayoutPanel5.Name = "flowLayoutPanel5";
      this.flowLayoutPanel5.Dock = DockStyle.Right;
      this.flowLayoutPanel5.FlowDirection = FlowDirection.TopDown;
      this.flowLayoutPanel5.WrapContents = false;
      this.flowLayoutPanel5.Width = 250;
      this.flowLayoutPanel5.Controls.Add(this.kryptonLabel3);
      this.flowLayoutPanel5.Controls.Add(this.allObjectsCheckBox);
      this.flowLayoutPanel5.Controls.Add(this.vehiclesTreeControl);

      // ZoneEventPropertiesView
      this.Controls.Add(this.flowLayoutPanel4);
      this.Controls.Add(this.flowLayoutPanel5);
      this.Controls.Add(this.flowLayoutPanel3);
      this.Name = "ZoneEventPropertiesView";
      this.Size = new Size(780, 520);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
