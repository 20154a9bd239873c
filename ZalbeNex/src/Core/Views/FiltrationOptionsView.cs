/*
 * Settings page for per-vehicle track filtering rules, stored in a dictionary keyed by vehicle id
 * that FiltrationOptions reads from GlobalCache on every access. UpdateVehicles builds a two-level
 * tree of group nodes with vehicle nodes under them. On Load, LoadFiltration marks the groups that
 * already have entries; only after that are the change handlers attached and _isInit set. Every
 * editor change or tree check runs GetVehicleFiltrationOptions, which reads the editors into a
 * FilterParams and stores it for each checked vehicle, either updating the existing entry or
 * adding a new one. UpdateView goes the other way: it loads one vehicle's entry into the editors
 * under the _isUpdating guard, so the change events raised by that load write nothing back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Scout.Common;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.Common;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.Views
{
    public partial class FiltrationOptionsView : UserControl, IFiltrationOptions, IVehicleContainer
    {
        /// <summary>
        /// Set at the end of Load. Until then UpdateView does nothing, and
        /// SetVehicleFiltrationOptions does not set IsChanged.
        /// </summary>
        private bool _isInit;
        /// <summary>
        /// True while SetVehicleFilterParams fills the editors, so GetVehicleFiltrationOptions
        /// ignores the change events those assignments raise.
        /// </summary>
        private bool _isUpdating;

        private IContainer components;
        private SplitContainer splitContainer2;
        private RadButton btnApplyFilterToAll;
        private RadGroupBox groupBox7;
        private RadLabel label19;
        private RadDateTimePicker dtpBreakTime;
        private RadLabel label20;
        private RadGroupBox groupBox5;
        private RadCheckBox MotorSensorFilterCheckBox;
        private RadSpinEditor nudSattelitesMin;
        private RadLabel lblMinStopTime2;
        private RadDateTimePicker dtpMinStopTime;
        private RadLabel label7;
        private RadLabel label8;
        private RadTextBox maxSpeedTextBox;
        private RadTextBox txtMinStopSpeed;
        private RadLabel label9;
        private RadLabel lblMinStopTime;
        private RadLabel lblMinStopSpeed;
        private RadButton btnRestoreFilterDefaults;
        private RadTextBox filterVehicleTextBox;
        /// <summary>
        /// Two-level tree: group nodes at the top, and under them vehicle nodes whose Tag holds the
        /// Vehicle.
        /// </summary>
        private RadTreeView vehiclesTreeView;

        #region .ctor

        public FiltrationOptionsView(IEnumerable<Vehicle> vehicles)
        {
            InitializeComponent();

            Text = @"Фильтрация";

            // The tree is filled in the constructor, so it already has its nodes when Load runs
            // LoadFiltration over them.
            this.UpdateVehicles(vehicles);
            Load += FiltrationOptionsViewLoad;
        }

        #endregion

        #region Event handlers

        private void FiltrationOptionsViewLoad(object sender, EventArgs e)
        {
            LoadFiltration();

            // Handlers are attached only on Load, after LoadFiltration, so filling the tree and
            // the initial values does not trigger writes into the cache.
            btnRestoreFilterDefaults.Click  += BtnRestoreFilterDefaultsClick;
            btnApplyFilterToAll.Click       += BtnApplyFilterToAllClick;
            vehiclesTreeView.NodeCheckedChanged += GetVehicleFiltrationOptions;
            maxSpeedTextBox.TextChanged     += GetVehicleFiltrationOptions;
            filterVehicleTextBox.TextChanged += FilterVehicleSearchTextChanged;
            txtMinStopSpeed.TextChanged     += GetVehicleFiltrationOptions;
            dtpMinStopTime.ValueChanged     += GetVehicleFiltrationOptions;
            dtpBreakTime.ValueChanged       += GetVehicleFiltrationOptions;
            nudSattelitesMin.ValueChanged   += GetVehicleFiltrationOptions;
            MotorSensorFilterCheckBox.ToggleStateChanged += MotorSensorFilterCheckBox_ToggleStateChanged;

            // From this point on UpdateView works, and stored edits set IsChanged.
            _isInit = true;
        }

        private void MotorSensorFilterCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Passes the checkbox toggle to the shared handler, whose signature takes plain
            // EventArgs.
            GetVehicleFiltrationOptions(sender, args);
        }

        private void LoadFiltration()
        {
            // Only top-level nodes and their direct children are examined. Fonts are only made
            // bold here, never reset.
            foreach (var node in vehiclesTreeView.Nodes)
            {
                // A group's caption is made bold when any of its vehicles has its own entry in the
                // cache.
                var vehs = node.Nodes.Select(n => n.Tag as Vehicle).Where(v => v != null);
                if (vehs.Any(v => FiltrationOptions.ContainsKey(v.Id)))
                    node.Font = new Font(vehiclesTreeView.Font, FontStyle.Bold);

            }
        }

        /// <summary>
        /// Every edit, and every check or uncheck in the tree, stores the current editor values for
        /// all checked vehicles. When no vehicle is checked the edit sets only IsChanged.
        /// </summary>
        private void GetVehicleFiltrationOptions(object sender, EventArgs e)
        {
            // Ignores the events raised while an entry is being loaded into the editors.
            if (_isUpdating)
                return;
            // Set even when no vehicle is checked and therefore nothing is stored.
            this.IsChanged = true;
            // Built only to find out whether anything is checked; SetVehicleFiltrationOptions
            // reads the editors again for each vehicle.
            var fOptions = this.GetVehicleFilterParams();
            if (fOptions == null)
                return;

            this.SetVehicleFiltrationOptions();
            // Every checked node, group or vehicle, is shown bold.
            foreach (var node in vehiclesTreeView.CheckedNodes)
                node.Font = new Font(vehiclesTreeView.Font, FontStyle.Bold);
        }

        /// <summary>
        /// Copies the editor values field by field into an existing entry, so the object stays the
        /// same one and every key that shares it sees the change.
        /// </summary>
        private void GetVehicleFilterParams(FilterParams options)
        {
            if (options == null)
                return;

            // Reads fresh values from the editors. The result is null when nothing is checked, and
            // then the entry keeps its old values.
            FilterParams sourceOptions = this.GetVehicleFilterParams();
            if (sourceOptions == null)
                return;

            options.EnableMaxSpeed = sourceOptions.EnableMaxSpeed;
            options.EnableMinSatellites = sourceOptions.EnableMinSatellites;
            options.EnableMinStopSpeed = sourceOptions.EnableMinStopSpeed;
            options.EnableMinStopTime = sourceOptions.EnableMinStopTime;
            options.EnableStopOnMotorSensor = sourceOptions.EnableStopOnMotorSensor;
            options.EnableStopTimeLimit = sourceOptions.EnableStopTimeLimit;
            options.MaxSpeed = sourceOptions.MaxSpeed;
            options.MinSatellites = sourceOptions.MinSatellites;
            options.MinStopSpeed = sourceOptions.MinStopSpeed;
            options.MinStopTime = sourceOptions.MinStopTime;
            options.MinStopTime = sourceOptions.MinStopTime;
            options.StopTimeLimit = sourceOptions.StopTimeLimit;
        }

        private FilterParams GetVehicleFilterParams()
        {
            // Checked group nodes give null here, because their Tag is not a Vehicle. Only the
            // count is used.
            var vehicles = vehiclesTreeView.CheckedNodes.Select(n => n.Tag as Vehicle);

            // Any checked node counts, group or vehicle.
            if (vehicles.Count() == 0)
                return null;

            // Each rule is switched on by a non-zero value: max speed above 0, satellites above 0,
            // a non-blank stop-speed text, and a minimum stop time after 00:00:00. Text that does
            // not parse becomes 0 through ToInt32.
            // The values the page does not show (the minimal stage, fixed points) keep their defaults.
            var options = FilterParams.Create();
                                  options.EnableMaxSpeed = ToInt32(maxSpeedTextBox.Text) > 0;
                                  options.EnableMinSatellites = (int)nudSattelitesMin.Value > 0;
                                  options.EnableMinStopSpeed = !String.IsNullOrWhiteSpace(txtMinStopSpeed.Text);
                                  options.EnableMinStopTime =
                                      new DateTime(1900, 1, 1, this.dtpMinStopTime.Value.Hour,
                                                   this.dtpMinStopTime.Value.Minute, this.dtpMinStopTime.Value.Second) >
                                      new DateTime(1900, 1, 1, 0, 0, 0);
                                  options.EnableStopOnMotorSensor = this.MotorSensorFilterCheckBox.Checked;
                                  options.EnableStopTimeLimit =
                                      new DateTime(1900, 1, 1, this.dtpBreakTime.Value.Hour,
                                                   this.dtpBreakTime.Value.Minute, this.dtpBreakTime.Value.Second) ==
                                      new DateTime(1900, 1, 1, this.dtpBreakTime.Value.Hour,
                                                   this.dtpBreakTime.Value.Minute, this.dtpBreakTime.Value.Second) &&
                                      dtpBreakTime.Value != new DateTime(1900, 1, 1, 0, 0, 0);
                                  // Worked example: the text "abc" gives MaxSpeed 0 with the flag
                                  // off. The text "-5" is stored as -5, but the flag is off
                                  // because the value is not above 0.
                                  options.MaxSpeed = ToInt32(maxSpeedTextBox.Text);
                                  options.MinSatellites = (int)nudSattelitesMin.Value;
                                  // Worked example: the text "x" is not blank, so
                                  // EnableMinStopSpeed is true, yet MinStopSpeed is 0.
                                  options.MinStopSpeed = ToInt32(txtMinStopSpeed.Text);
                                  // Keeps only the hour, minute and second of the picker. For
                                  // example, 01:30:00 becomes a 90-minute span.
                                  options.MinStopTime = new TimeSpan(dtpMinStopTime.Value.Hour, dtpMinStopTime.Value.Minute,
                                                             dtpMinStopTime.Value.Second);
                                  options.StopTimeLimit = new TimeSpan(this.dtpBreakTime.Value.Hour,
                                                               this.dtpBreakTime.Value.Minute,
                                                               this.dtpBreakTime.Value.Second);

            return options;
        }

        private static int ToInt32(string text)
        {
            int value;
            // Accepts whole numbers only, so "12.5" and an empty string both give 0.
            return int.TryParse(text, out value) ? value : 0;
        }

        /// <summary>
        /// Loads one entry into the editors. The Enable flags are not restored except the
        /// motor-sensor one, because the other flags are worked out again from the values when they
        /// are read back.
        /// </summary>
        private void SetVehicleFilterParams(FilterParams options)
        {
            // The guard is raised before the first assignment, and the finally block lowers it
            // even if an assignment throws.
            _isUpdating = true;
            try
            {
                maxSpeedTextBox.Text = options.MaxSpeed.ToString();
                nudSattelitesMin.Value = options.MinSatellites;
                txtMinStopSpeed.Text = options.MinStopSpeed.ToString();
                // Only the time-of-day parts of the span are shown. For example, a 25-hour span
                // has Hours 1 and appears as 01:00:00.
                dtpMinStopTime.Value = new DateTime(1900, 1, 1, options.MinStopTime.Hours, options.MinStopTime.Minutes, options.MinStopTime.Seconds);
                MotorSensorFilterCheckBox.Checked = options.EnableStopOnMotorSensor;
                dtpBreakTime.Value = new DateTime(1900, 1, 1, options.StopTimeLimit.Hours, options.StopTimeLimit.Minutes, options.StopTimeLimit.Seconds);
            }
            finally
            {
                _isUpdating = false;
            }
        }

        /// <summary>
        /// Shows the default filter in the editors.
        /// </summary>
        private void FToDefault()
        {
            SetVehicleFilterParams(FilterParams.Create());
        }

        private void SetVehicleFiltrationOptions()
        {
            // May include checked group nodes; their Tag is not a Vehicle, so the loop skips them.
            var checkedNodes = vehiclesTreeView.CheckedNodes;
            var options = FiltrationOptions;
            if (checkedNodes.Count() == 0)
                return;
            foreach (var checkedNode in checkedNodes)
            {
                var vehicle = checkedNode.Tag as Vehicle;
                if (vehicle == null)
                    continue;
                // An existing entry is updated in place. A missing one gets a new object, so
                // vehicles added in the same pass each get their own copy.
                var item = options.ContainsKey(vehicle.Id) ? options[vehicle.Id] : null;
                if (item != null)
                {
                    GetVehicleFilterParams(item);
                }
                else
                {
                    // GetVehicleFilterParams is not null here, because at least one node is
                    // checked.
                    options.Add(vehicle.Id, GetVehicleFilterParams());
                }
            }
            // Before Load the flag is left as it is.
            if (_isInit)
                IsChanged = true;
        }

        private void FilterVehicleSearchTextChanged(object sender, EventArgs e)
        {
            // The tree applies its own filtering to the typed text.
            vehiclesTreeView.Filter = filterVehicleTextBox.Text;
        }

        /// <summary>
        /// Removes the own entries of the checked vehicles, which sends them back to the defaults.
        /// </summary>
        private void BtnRestoreFilterDefaultsClick(object sender, EventArgs e)
        {
            var dialogResult = MessageBox.Show(@"Восстановить фильтрацию для выбранного ТС по-умолчанию?",
                           "Восстановление условий фильтрации по-умолчанию",
                           MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dialogResult != DialogResult.OK)
                return;
                
            foreach (var checkedNode in vehiclesTreeView.CheckedNodes)
            {
                // The font is reset before the entry check, so a checked node is shown regular
                // even when it had no entry.
                checkedNode.Font = vehiclesTreeView.Font;
                var veh = checkedNode.Tag as Vehicle;
                if (veh == null || !FiltrationOptions.ContainsKey(veh.Id))
                    continue;

                // Removes the entry from the dictionary returned by FiltrationOptions.
                FiltrationOptions.Remove(veh.Id);
            }

            // When the cache is left empty, FToDefault resets to the defaults.
            if (FiltrationOptions.Count() == 0)
            {
                this.IsChanged = true;
                this.FToDefault();
                return;
            }
            // Otherwise the checked vehicles are left without an entry of their own, so they
            // fall back to the defaults.
            this.IsChanged = true;
            return;
        }

        /// <summary>
        /// Overwrites only the vehicles that already have an entry, each with its own copy.
        /// Vehicles without an entry stay on the defaults.
        /// </summary>
        private void BtnApplyFilterToAllClick(object sender, EventArgs e)
        {
            // Does nothing when no node is checked.
            var fVehicleOptions = this.GetVehicleFilterParams();
            if(fVehicleOptions == null)
                return;
            // ToList takes a snapshot of the keys before the loop writes to the dictionary.
            foreach (var key in this.FiltrationOptions.Keys.ToList())
            {
                this.FiltrationOptions[key] = this.GetVehicleFilterParams();
            }
        }

        #endregion

        #region IFiltrationOptions realization
        /// <summary>
        /// Set by edits, checks and the restore button; this class never sets it back to false.
        /// </summary>
        public bool IsChanged { get; private set; }

        public Dictionary<int, FilterParams> FiltrationOptions
        {
            get
            {
                // Read from the cache on every access.
                return GlobalCache.Instance.FilterOptions;
            }
        }

        public void UpdateVehicles(IEnumerable<Vehicle> vehicles)
        {
            // Rebuilding the tree drops all check marks and bold fonts.
            vehiclesTreeView.Nodes.Clear();

            // A group is known by its name; the tree looks its node up by that name.
            Dictionary<string, string> groups =
                        vehicles.Select(v => v.GroupName).Distinct().ToDictionary(name => name,
                                                                                                      name => name);
            // A null GroupName would already have made ToDictionary throw above. This map lets
            // each vehicle find its group node.
            var groupNodes = new Dictionary<string,RadTreeNode>();
            foreach (var group in groups)
            {
                var node = new RadTreeNode
                {
                    Name = group.Value,
                    Text = group.Value
                };
                vehiclesTreeView.Nodes.Add(node);
                groupNodes.Add(group.Key, node);

            }

            foreach (Vehicle vehicle in vehicles)
            {
                // Every vehicle's group is present, because the group names came from the same
                // list.
                RadTreeNode item = groupNodes[vehicle.GroupName];
                item.Nodes.Add(new RadTreeNode
                {
                    Text = vehicle.GosNumber,
                    Tag = vehicle
                });
            }
        }

        /// <summary>
        /// Shows the rules of the first vehicle given. If it has no entry, FToDefault runs and the
        /// editors keep their current values. Nothing happens before Load.
        /// </summary>
        public void UpdateView(IEnumerable<Vehicle> vehicles)
        {
            if (!_isInit)
                return;
            // Clears bold on all checked nodes, even those that have entries. The loop at the end
            // sets it again for the given vehicles.
            foreach (var node in vehiclesTreeView.CheckedNodes)
                node.Font = vehiclesTreeView.Font;
            // Only the first vehicle's entry is shown. An empty list stops here.
            var listV = new List<Vehicle>(vehicles).FirstOrDefault();
            if (listV == null)
                return;
            FilterParams param = null;
            if (FiltrationOptions.ContainsKey(listV.Id))
                param = FiltrationOptions[listV.Id];
            else
                this.FToDefault();

            // Without an entry the method stops after the reset, so the fonts of the given
            // vehicles are not updated.
            if (param == null)
                return;
            this.SetVehicleFilterParams(param);
            foreach (var veh in vehicles)
            {
                // The cast assumes every child node's Tag is a Vehicle.
                var node = vehiclesTreeView.Nodes.Select(n => n.Nodes).SelectMany(b => b).FirstOrDefault(n => ((Vehicle)n.Tag).Id == veh.Id);
                // Looks the node up by Id among all vehicle nodes. A vehicle that is not in the
                // tree is skipped.
                if (node != null)
                    node.Font = new Font(vehiclesTreeView.Font, FiltrationOptions.ContainsKey(veh.Id) ? FontStyle.Bold : FontStyle.Regular);
            }

        }

        public void ApplyChanges()
        {
            // Setting the cache's filters gives them to the vehicles.
            GlobalCache.Instance.FilterOptions = FiltrationOptions;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when there is one, then the base control.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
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
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.vehiclesTreeView = new Telerik.WinControls.UI.RadTreeView();
            this.filterVehicleTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.groupBox5 = new Telerik.WinControls.UI.RadGroupBox();
            this.lblMinStopSpeed = new Telerik.WinControls.UI.RadLabel();
            this.txtMinStopSpeed = new Telerik.WinControls.UI.RadTextBox();
            this.label7 = new Telerik.WinControls.UI.RadLabel();
            this.lblMinStopTime = new Telerik.WinControls.UI.RadLabel();
            this.dtpMinStopTime = new Telerik.WinControls.UI.RadDateTimePicker();
            this.lblMinStopTime2 = new Telerik.WinControls.UI.RadLabel();
            this.label8 = new Telerik.WinControls.UI.RadLabel();
            this.maxSpeedTextBox = new Telerik.WinControls.UI.RadTextBox();
            this.label9 = new Telerik.WinControls.UI.RadLabel();
            this.nudSattelitesMin = new Telerik.WinControls.UI.RadSpinEditor();
            this.MotorSensorFilterCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.groupBox7 = new Telerik.WinControls.UI.RadGroupBox();
            this.label19 = new Telerik.WinControls.UI.RadLabel();
            this.dtpBreakTime = new Telerik.WinControls.UI.RadDateTimePicker();
            this.label20 = new Telerik.WinControls.UI.RadLabel();
            this.btnRestoreFilterDefaults = new Telerik.WinControls.UI.RadButton();
            this.btnApplyFilterToAll = new Telerik.WinControls.UI.RadButton();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.vehiclesTreeView);
            this.splitContainer2.Panel1.Controls.Add(this.filterVehicleTextBox);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.groupBox5);
            this.splitContainer2.Panel2.Controls.Add(this.groupBox7);
            this.splitContainer2.Panel2.Controls.Add(this.btnRestoreFilterDefaults);
            this.splitContainer2.Panel2.Controls.Add(this.btnApplyFilterToAll);
            this.splitContainer2.Size = new System.Drawing.Size(570, 320);
            this.splitContainer2.SplitterDistance = 220;
            this.splitContainer2.TabIndex = 0;
            // 
            // vehiclesTreeView
            // 
            this.vehiclesTreeView.CheckBoxes = true;
            this.vehiclesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vehiclesTreeView.Location = new System.Drawing.Point(0, 20);
            this.vehiclesTreeView.Name = "vehiclesTreeView";
            this.vehiclesTreeView.Size = new System.Drawing.Size(220, 300);
            this.vehiclesTreeView.TabIndex = 1;
            // 
            // filterVehicleTextBox
            // 
            this.filterVehicleTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.filterVehicleTextBox.Location = new System.Drawing.Point(0, 0);
            this.filterVehicleTextBox.Name = "filterVehicleTextBox";
            this.filterVehicleTextBox.Size = new System.Drawing.Size(220, 20);
            this.filterVehicleTextBox.TabIndex = 0;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lblMinStopSpeed);
            this.groupBox5.Controls.Add(this.txtMinStopSpeed);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.lblMinStopTime);
            this.groupBox5.Controls.Add(this.dtpMinStopTime);
            this.groupBox5.Controls.Add(this.lblMinStopTime2);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.maxSpeedTextBox);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.nudSattelitesMin);
            this.groupBox5.Controls.Add(this.MotorSensorFilterCheckBox);
            this.groupBox5.HeaderText = "Условия фильтрации";
            this.groupBox5.Location = new System.Drawing.Point(3, 3);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(330, 170);
            this.groupBox5.TabIndex = 0;
            // 
            // lblMinStopSpeed
            // 
            this.lblMinStopSpeed.Location = new System.Drawing.Point(10, 25);
            this.lblMinStopSpeed.Name = "lblMinStopSpeed";
            this.lblMinStopSpeed.Size = new System.Drawing.Size(160, 18);
            this.lblMinStopSpeed.TabIndex = 0;
            this.lblMinStopSpeed.Text = "Мин. скорость стоянки:";
            // 
            // txtMinStopSpeed
            // 
            this.txtMinStopSpeed.Location = new System.Drawing.Point(180, 24);
            this.txtMinStopSpeed.Name = "txtMinStopSpeed";
            this.txtMinStopSpeed.Size = new System.Drawing.Size(80, 20);
            this.txtMinStopSpeed.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(265, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 18);
            this.label7.TabIndex = 2;
            this.label7.Text = "км/ч";
            // 
            // lblMinStopTime
            // 
            this.lblMinStopTime.Location = new System.Drawing.Point(10, 53);
            this.lblMinStopTime.Name = "lblMinStopTime";
            this.lblMinStopTime.Size = new System.Drawing.Size(160, 18);
            this.lblMinStopTime.TabIndex = 3;
            this.lblMinStopTime.Text = "Мин. время стоянки:";
            // 
            // dtpMinStopTime
            // 
            this.dtpMinStopTime.CustomFormat = "HH:mm:ss";
            this.dtpMinStopTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpMinStopTime.Location = new System.Drawing.Point(180, 52);
            this.dtpMinStopTime.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtpMinStopTime.Name = "dtpMinStopTime";
            this.dtpMinStopTime.ShowUpDown = true;
            this.dtpMinStopTime.Size = new System.Drawing.Size(80, 20);
            this.dtpMinStopTime.TabIndex = 4;
            this.dtpMinStopTime.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // lblMinStopTime2
            // 
            this.lblMinStopTime2.Location = new System.Drawing.Point(265, 53);
            this.lblMinStopTime2.Name = "lblMinStopTime2";
            this.lblMinStopTime2.Size = new System.Drawing.Size(60, 18);
            this.lblMinStopTime2.TabIndex = 5;
            this.lblMinStopTime2.Text = "чч:мм:сс";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 81);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(160, 18);
            this.label8.TabIndex = 6;
            this.label8.Text = "Макс. скорость, км/ч:";
            // 
            // maxSpeedTextBox
            // 
            this.maxSpeedTextBox.Location = new System.Drawing.Point(180, 80);
            this.maxSpeedTextBox.Name = "maxSpeedTextBox";
            this.maxSpeedTextBox.Size = new System.Drawing.Size(80, 20);
            this.maxSpeedTextBox.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 109);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(160, 18);
            this.label9.TabIndex = 8;
            this.label9.Text = "Мин. число спутников:";
            // 
            // nudSattelitesMin
            // 
            this.nudSattelitesMin.Location = new System.Drawing.Point(180, 108);
            this.nudSattelitesMin.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.nudSattelitesMin.Name = "nudSattelitesMin";
            this.nudSattelitesMin.Size = new System.Drawing.Size(80, 20);
            this.nudSattelitesMin.TabIndex = 9;
            // 
            // MotorSensorFilterCheckBox
            // 
            this.MotorSensorFilterCheckBox.Location = new System.Drawing.Point(10, 140);
            this.MotorSensorFilterCheckBox.Name = "MotorSensorFilterCheckBox";
            this.MotorSensorFilterCheckBox.Size = new System.Drawing.Size(300, 18);
            this.MotorSensorFilterCheckBox.TabIndex = 10;
            this.MotorSensorFilterCheckBox.Text = "Определять стоянки по датчику двигателя";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label19);
            this.groupBox7.Controls.Add(this.dtpBreakTime);
            this.groupBox7.Controls.Add(this.label20);
            this.groupBox7.HeaderText = "Разрывы трека";
            this.groupBox7.Location = new System.Drawing.Point(3, 179);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(330, 60);
            this.groupBox7.TabIndex = 1;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(10, 25);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(160, 18);
            this.label19.TabIndex = 0;
            this.label19.Text = "Макс. время разрыва:";
            // 
            // dtpBreakTime
            // 
            this.dtpBreakTime.CustomFormat = "HH:mm:ss";
            this.dtpBreakTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBreakTime.Location = new System.Drawing.Point(180, 24);
            this.dtpBreakTime.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtpBreakTime.Name = "dtpBreakTime";
            this.dtpBreakTime.ShowUpDown = true;
            this.dtpBreakTime.Size = new System.Drawing.Size(80, 20);
            this.dtpBreakTime.TabIndex = 1;
            this.dtpBreakTime.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(265, 25);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(60, 18);
            this.label20.TabIndex = 2;
            this.label20.Text = "чч:мм:сс";
            // 
            // btnRestoreFilterDefaults
            // 
            this.btnRestoreFilterDefaults.Location = new System.Drawing.Point(3, 245);
            this.btnRestoreFilterDefaults.Name = "btnRestoreFilterDefaults";
            this.btnRestoreFilterDefaults.Size = new System.Drawing.Size(160, 24);
            this.btnRestoreFilterDefaults.TabIndex = 2;
            this.btnRestoreFilterDefaults.Text = "По умолчанию";
            // 
            // btnApplyFilterToAll
            // 
            this.btnApplyFilterToAll.Location = new System.Drawing.Point(173, 245);
            this.btnApplyFilterToAll.Name = "btnApplyFilterToAll";
            this.btnApplyFilterToAll.Size = new System.Drawing.Size(160, 24);
            this.btnApplyFilterToAll.TabIndex = 3;
            this.btnApplyFilterToAll.Text = "Применить ко всем";
            // 
            // FiltrationOptionsView
            // 
            this.Controls.Add(this.splitContainer2);
            this.Name = "FiltrationOptionsView";
            this.Size = new System.Drawing.Size(570, 320);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
