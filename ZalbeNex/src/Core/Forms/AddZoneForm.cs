/*
 * Implements two modal dialogs for report options. AddZoneForm is opened through one of its static
 * Show overloads. Each overload builds a private instance, sets the geofence source and runs
 * ShowDialog. On OK it copies the square text into the static _square and returns Zones, which
 * reads either the geofence view or the dynamic-zone view depending on the radio buttons.
 * FuelReportParamsForm loads five checkboxes from a ReportFuelOptions, hides three of them in
 * additional mode, and exposes their checked states through read-only properties.
 */
namespace ZalbeNex.Core.Forms
{
    using ZalbeNex.Core.Properties;
    using ZalbeNex.Core.Views;
    using ZalbeNex.Data;
    using ZalbeNex.Data.MapZones;
    using ZalbeNex.Data.Reports;
    using ZalbeNex.Data.Vehicles;
    using ZalbeNex.GIS;
    using ZalbeNex.Reporting.Objects;
    using ZalbeNex.UI.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.Enumerations;
    using Telerik.WinControls.UI;
    using Point = System.Drawing.Point;

    /// <summary>
    /// Dialog that returns map zones for a report. The user either picks existing geofences or
    /// builds dynamic zones around geopoints or vehicles. It can also show zone settings and a
    /// one-digit square value.
    /// </summary>
    public class AddZoneForm : DialogBaseForm
    {
        /// <summary>
        /// The static constructor sets this field to five minutes.
        /// </summary>
        private static TimeSpan _minimalTimeInZone;
        private IContainer components;
        private MapZonesView mapZones;
        private ZoneSettingsView zoneSettings;
        private RadButton radButtonCancel;
        private RadButton radButtonOK;
        private RadRadioButton createDynamicZone;
        private RadRadioButton selectGeoZone;
        private DynamicMapZonesView dynamicMapZones;
        private RadPanel zoneTypeSelector;
        private FlowLayoutPanel flowLayoutPanel1;
        private RadPanel squarePanel;
        private RadLabel radLabel1;
        private RadPanel radPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private RadLabel radLabel2;
        /// <summary>
        /// These square fields are static. Every InitializeComponent call replaces them, so they
        /// always belong to the most recently built form. Show reads them after ShowDialog returns,
        /// before any other AddZoneForm is constructed.
        /// </summary>
        private static RadTextBox squareTextBox;
        private static ErrorProvider squareErrorProvider;
        /// <summary>
        /// Shared by every AddZoneForm and overwritten by each OK from either Show overload, so a
        /// later dialog replaces the value left by an earlier one.
        /// </summary>
        private static string _square;

        /// <summary>
        /// Geofence overload: multiSelect, showCustomSettings and showSquare go straight to the
        /// constructor, and the dynamic view receives an empty vehicle list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IMapZone[] Show(IEnumerable<MapZone> mapZones, MapZoneGroupCollection allMapZoneGroups, bool multiSelect = true, bool showCustomSettings = false, bool showSquare = false)
        {
            // The form is created inside the using block, so it is disposed whether the result is
            // OK or Cancel.
            using (FormBase<AddZoneForm> form = new FormBase<AddZoneForm>(new AddZoneForm(allMapZoneGroups, multiSelect, showCustomSettings, showSquare)))
            {
                // Assigned after construction, so it replaces the null Source that
                // InitializeComponent gives the view.
                form.This.mapZones.Source = mapZones;
                if (form.This.ShowDialog() == DialogResult.OK)
                {
                    // The square text is copied on OK even when squarePanel is hidden. Callers
                    // therefore get the box's contents, or an empty string, and not necessarily a
                    // value between 1 and 9. On Cancel, _square keeps its previous value.
                    _square = squareTextBox.Text;
                    return form.This.Zones;
                }
                // A null return means the user cancelled. An empty array is still possible when OK
                // is pressed with nothing selected.
                return null;
            }
        }

        /// <summary>
        /// Vehicle overload: the constructor receives false for showSquare and forces single
        /// selection. The square text is still copied on OK, so _square gets whatever the hidden
        /// box holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IMapZone[] Show(IEnumerable<IMapZone> mapZones, MapZoneGroupCollection allMapZoneGroups, List<Vehicle> allVehicles, bool showCustomSettings = false)
        {
            using (FormBase<AddZoneForm> form = new FormBase<AddZoneForm>(new AddZoneForm(allMapZoneGroups, allVehicles, showCustomSettings, false)))
            {
                form.This.mapZones.Source = mapZones;
                if (form.This.ShowDialog() == DialogResult.OK)
                {
                    _square = squareTextBox.Text;
                    return form.This.Zones;
                }
                return null;
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because every later line uses the controls it
        /// creates, including the static square box it replaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private AddZoneForm(MapZoneGroupCollection mapZoneGroups, bool multiSelect = true, bool showCustomSettings = false, bool showSquare = false)
        {
            this.InitializeComponent();
            this.ShowCustomSettings = showCustomSettings;
            // The square box is still created and validated when this panel is hidden.
            this.squarePanel.Visible = showSquare;
            this.mapZones.MapZoneGroups = mapZoneGroups;
            this.mapZones.MultiSelect = multiSelect;
            // Dynamic zones are built around vehicles, and this picker is given none.
            this.dynamicMapZones.Vehicles = new List<Vehicle>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private AddZoneForm(MapZoneGroupCollection mapZoneGroups, List<Vehicle> vehicles, bool showCustomSettings = false, bool showSquare = false)
        {
            this.InitializeComponent();
            this.ShowCustomSettings = showCustomSettings;
            this.squarePanel.Visible = showSquare;
            // Both views are single-select when picking around vehicles, so at most one zone is
            // returned here.
            this.mapZones.MapZoneGroups = mapZoneGroups;
            this.mapZones.MultiSelect = false;
            this.dynamicMapZones.Vehicles = vehicles;
        }

        /// <summary>
        /// Shifts a control vertically by dh pixels, where a negative dh moves it up, and makes it
        /// visible and enabled. For example, Top 40 with dh -20 ends at 20.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveControl(Control control, int dh)
        {
            control.Top += dh;
            control.Visible = true;
            control.Enabled = true;
        }

        /// <summary>
        /// Show reads this after ShowDialog returns OK but before the using block disposes the
        /// form, so both views still hold their selections.
        /// </summary>
        public IMapZone[] Zones
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The selection comes from whichever view the radio buttons currently select.
                // Selections made in the hidden view are ignored.
                if (!this.IsDynamic)
                {
                    return this.mapZones.SelectedZones;
                }
                return this.dynamicMapZones.Zones;
            }
        }

        /// <summary>
        /// Maps straight onto zoneSettings visibility. InitializeComponent hides the zone-type and
        /// cargo-type rows inside it, but ZoneType and CargoType still read from the view whatever
        /// its visibility.
        /// </summary>
        public bool ShowCustomSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.zoneSettings.Visible;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.zoneSettings.Visible = value;
            }
        }

        /// <summary>
        /// True only when createDynamicZone is On. If neither radio button is checked, the form
        /// acts as the geofence picker and Zones returns the geofence selection.
        /// </summary>
        public bool IsDynamic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.createDynamicZone.ToggleState == ToggleState.On;
            }
        }

        public ZoneType ZoneType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.zoneSettings.ZoneType;
            }
        }

        public Cargo CargoType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.zoneSettings.CargoType;
            }
        }

        /// <summary>
        /// Static so that the static TextChanged handler can call it, and it acts on the box built
        /// by the latest InitializeComponent. For example, "7" parses to 7 and clears the marker,
        /// while "07" fails the length test.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetError()
        {
            string text = squareTextBox.Text;
            int num = default(int);
            // Only a single character that parses to 1 or more passes, so the accepted range is
            // exactly 1 to 9. Empty text, "0", "10" and non-digits all show the error.
            if (text.Length < 1 || text.Length > 1 || !int.TryParse(text, out num) || num < 1)
            {
                // Setting the error only shows a marker next to the box. It does not stop OK from
                // closing the dialog.
                squareErrorProvider.SetError(squareTextBox, "Некорректные данные, допустимые значения 1-9");
            }
            else
            {
                // An empty message clears the marker on the square box.
                squareErrorProvider.SetError(squareTextBox, "");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddZoneForm_Load(object sender, EventArgs e)
        {
            // Validating on Load means an empty square box is flagged as soon as the dialog opens,
            // not only after the first edit.
            SetError();
            // The size is set after the resources are applied, so this fixed 737 by 345 size wins
            // over any size stored in the resources.
            base.Size = new Size(737, 345);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectGeoZoneToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Only selectGeoZone raises this event. Both radio buttons share zoneTypeSelector as
            // their parent, so switching either one also toggles selectGeoZone, and both views
            // follow IsDynamic.
            this.mapZones.Visible = !this.IsDynamic;
            this.dynamicMapZones.Visible = this.IsDynamic;
        }

        /// <summary>
        /// squareErrorProvider was created with components as its container, so disposing the form
        /// here also disposes that provider.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. flowLayoutPanel1 stacks the type selector, both zone views, the
        /// square panel, zone settings and the button panel from top to bottom, so hiding one view
        /// lets the controls below it move up. flowLayoutPanel2 flows right to left and OK is added
        /// first, so OK sits rightmost with Cancel to its left. Both buttons set DialogResult and
        /// are the Accept and Cancel buttons, so Enter and Escape close the dialog. Most sizes and
        /// positions come from resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager uiResourceManager = new ComponentResourceManager(typeof(AddZoneForm));
            this.mapZones = new MapZonesView();
            this.zoneSettings = new ZoneSettingsView();
            this.radButtonCancel = new RadButton();
            this.radButtonOK = new RadButton();
            this.zoneTypeSelector = new RadPanel();
            this.createDynamicZone = new RadRadioButton();
            this.selectGeoZone = new RadRadioButton();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.dynamicMapZones = new DynamicMapZonesView();
            this.squarePanel = new RadPanel();
            this.radLabel1 = new RadLabel();
            squareTextBox = new RadTextBox();
            squareErrorProvider = new ErrorProvider(this.components);
            this.radPanel1 = new RadPanel();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.radLabel2 = new RadLabel();
            ((ISupportInitialize)this.radButtonCancel).BeginInit();
            ((ISupportInitialize)this.radButtonOK).BeginInit();
            ((ISupportInitialize)this.zoneTypeSelector).BeginInit();
            this.zoneTypeSelector.SuspendLayout();
            ((ISupportInitialize)this.createDynamicZone).BeginInit();
            ((ISupportInitialize)this.selectGeoZone).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.squarePanel).BeginInit();
            this.squarePanel.SuspendLayout();
            ((ISupportInitialize)this.radLabel1).BeginInit();
            ((ISupportInitialize)this.radPanel1).BeginInit();
            this.radPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)squareTextBox).BeginInit();
            ((ISupportInitialize)this.radLabel2).BeginInit();
            ((ISupportInitialize)this.BaseRadPanel).BeginInit();
            this.BaseRadPanel.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            base.SuspendLayout();
            uiResourceManager.ApplyResources(this.mapZones, "mapZones");
            this.mapZones.Name = "mapZones";
            this.mapZones.Source = null;
            uiResourceManager.ApplyResources(this.zoneSettings, "zoneSettings");
            this.zoneSettings.Name = "zoneSettings";
            this.zoneSettings.ShowCargoType = false;
            this.zoneSettings.ShowZoneType = false;
            uiResourceManager.ApplyResources(this.radButtonCancel, "radButtonCancel");
            this.radButtonCancel.DialogResult = DialogResult.Cancel;
            this.radButtonCancel.Image = Resources._082;
            this.radButtonCancel.ImageIndex = 1;
            this.radButtonCancel.ImageList = this.uiImageList;
            this.radButtonCancel.Name = "radButtonCancel";
            uiResourceManager.ApplyResources(this.radButtonOK, "radButtonOK");
            this.radButtonOK.DialogResult = DialogResult.OK;
            this.radButtonOK.Image = Resources._081;
            this.radButtonOK.ImageIndex = 0;
            this.radButtonOK.ImageList = this.uiImageList;
            this.radButtonOK.Name = "radButtonOK";
            uiResourceManager.ApplyResources(this.zoneTypeSelector, "zoneTypeSelector");
            this.zoneTypeSelector.Controls.Add(this.createDynamicZone);
            this.zoneTypeSelector.Controls.Add(this.selectGeoZone);
            this.zoneTypeSelector.Name = "zoneTypeSelector";
            uiResourceManager.ApplyResources(this.createDynamicZone, "createDynamicZone");
            this.createDynamicZone.Name = "createDynamicZone";
            uiResourceManager.ApplyResources(this.selectGeoZone, "selectGeoZone");
            this.selectGeoZone.Name = "selectGeoZone";
            this.selectGeoZone.ToggleStateChanged += this.SelectGeoZoneToggleStateChanged;
            this.flowLayoutPanel1.BorderStyle = BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Controls.Add(this.zoneTypeSelector);
            this.flowLayoutPanel1.Controls.Add(this.mapZones);
            this.flowLayoutPanel1.Controls.Add(this.dynamicMapZones);
            this.flowLayoutPanel1.Controls.Add(this.squarePanel);
            this.flowLayoutPanel1.Controls.Add(this.zoneSettings);
            this.flowLayoutPanel1.Controls.Add(this.radPanel1);
            uiResourceManager.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.dynamicMapZones.BorderStyle = BorderStyle.FixedSingle;
            uiResourceManager.ApplyResources(this.dynamicMapZones, "dynamicMapZones");
            this.dynamicMapZones.Name = "dynamicMapZones";
            uiResourceManager.ApplyResources(this.squarePanel, "squarePanel");
            this.squarePanel.Controls.Add(this.radLabel1);
            this.squarePanel.Controls.Add(squareTextBox);
            this.squarePanel.Name = "squarePanel";
            uiResourceManager.ApplyResources(this.radLabel1, "radLabel1");
            this.radLabel1.Name = "radLabel1";
            uiResourceManager.ApplyResources(this.radPanel1, "radPanel1");
            this.radPanel1.Controls.Add(this.flowLayoutPanel2);
            this.radPanel1.Name = "radPanel1";
            this.flowLayoutPanel2.Controls.Add(this.radButtonOK);
            this.flowLayoutPanel2.Controls.Add(this.radButtonCancel);
            uiResourceManager.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            uiResourceManager.ApplyResources(squareTextBox, "squareTextBox");
            squareTextBox.BackColor = Color.White;
            squareTextBox.Name = "squareTextBox";
            squareTextBox.TextChanged += SquareTextBoxTextChanged;
            uiResourceManager.ApplyResources(this.radLabel2, "radLabel2");
            this.radLabel2.Name = "radLabel2";
            uiResourceManager.ApplyResources(this.BaseRadPanel, "BaseRadPanel");
            this.BaseRadPanel.Controls.Add(this.flowLayoutPanel1);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            base.AcceptButton = this.radButtonOK;
            base.CancelButton = this.radButtonCancel;
            uiResourceManager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Load += this.AddZoneForm_Load;
            ((ISupportInitialize)this.radButtonCancel).EndInit();
            ((ISupportInitialize)this.radButtonOK).EndInit();
            ((ISupportInitialize)this.zoneTypeSelector).EndInit();
            this.zoneTypeSelector.ResumeLayout(false);
            this.zoneTypeSelector.PerformLayout();
            ((ISupportInitialize)this.createDynamicZone).EndInit();
            ((ISupportInitialize)this.selectGeoZone).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)this.squarePanel).EndInit();
            this.squarePanel.ResumeLayout(false);
            this.squarePanel.PerformLayout();
            ((ISupportInitialize)this.radLabel1).EndInit();
            ((ISupportInitialize)this.radPanel1).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            ((ISupportInitialize)squareTextBox).EndInit();
            ((ISupportInitialize)this.radLabel2).EndInit();
            ((ISupportInitialize)this.BaseRadPanel).EndInit();
            this.BaseRadPanel.ResumeLayout(false);
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Attached in InitializeComponent, so every edit of the square box revalidates it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SquareTextBoxTextChanged(object sender, EventArgs e)
        {
            SetError();
        }

        /// <summary>
        /// Runs once before AddZoneForm is first used, so _square is never null when Show
        /// overwrites it or callers read it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static AddZoneForm()
        {
            _minimalTimeInZone = TimeSpan.FromMinutes(5d);
            // _square stays empty until a dialog is closed with OK.
            _square = string.Empty;
        }
    }

    /// <summary>
    /// Dialog for fuel-report options. Its values are read from the checkboxes only after it
    /// closes.
    /// </summary>
    public class FuelReportParamsForm : DialogBaseForm, IAdditionalReportParams
    {
        private IContainer components;
        private RadGroupBox reportParamsGroup;
        private RadCheckBox checkCalculateMoveAvgSpent;
        private RadCheckBox checkDetectDetailedFuelSpent;
        private RadGroupBox reportDebugGroup;
        private RadCheckBox checkBuildExtraCharts;
        private RadCheckBox checkBuildDebugReport;
        private RadCheckBox checkBuildDetailedReport;
        private RadButton buttonOk;
        private RadButton buttonCancel;

        /// <summary>
        /// fuelParams is dereferenced for each of its five values, so it must not be null. The
        /// values are copied once here, and later changes to fuelParams do not reach the
        /// checkboxes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FuelReportParamsForm(ReportFuelOptions fuelParams, bool isAdditional)
        {
            this.InitializeComponent();
            // These values override the Checked = true defaults set in InitializeComponent, so the
            // constructor must run after it.
            this.checkBuildDebugReport.Checked = fuelParams.IncludeExtraOzkFormulars;
            this.checkBuildDetailedReport.Checked = fuelParams.BuildDetailedWorkModesReport;
            this.checkBuildExtraCharts.Checked = fuelParams.BuildExtraGraphs;
            this.checkCalculateMoveAvgSpent.Checked = fuelParams.CalculateMoveAverageSpent;
            this.checkDetectDetailedFuelSpent.Checked = fuelParams.DetectDetailedFuelSpent;
            // In additional mode the three output checkboxes are hidden and disabled, but they
            // keep the values loaded from fuelParams. The getters still report those values.
            this.checkBuildDebugReport.Visible = !isAdditional;
            this.checkBuildDebugReport.Enabled = !isAdditional;
            this.checkBuildDetailedReport.Visible = !isAdditional;
            this.checkBuildDetailedReport.Enabled = !isAdditional;
            this.checkBuildExtraCharts.Visible = !isAdditional;
            this.checkBuildExtraCharts.Enabled = !isAdditional;
        }

        /// <summary>
        /// Reflects checkBuildDebugReport, which the constructor loads from
        /// fuelParams.IncludeExtraOzkFormulars. Nothing restores the loaded values on Cancel, so
        /// callers see the user's edits whichever button closed the dialog.
        /// </summary>
        public bool BuildDebugReport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.checkBuildDebugReport.Checked;
            }
        }

        public bool BuildDetailedReport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.checkBuildDetailedReport.Checked;
            }
        }

        public bool BuildExtraCharts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.checkBuildExtraCharts.Checked;
            }
        }

        public bool DetectDetailedFuelSpent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.checkDetectDetailedFuelSpent.Checked;
            }
        }

        /// <summary>
        /// Reads checkCalculateMoveAvgSpent, the box the constructor loads from
        /// fuelParams.CalculateMoveAverageSpent.
        /// </summary>
        public bool CalculateMoveAverageSpeed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.checkCalculateMoveAvgSpent.Checked;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Uses a fixed pixel layout in a 324 by 312 client area: the parameter group is at the
        /// top, the debug group sits below it at y 139, and OK at x 157 and Cancel at x 238 share
        /// the bottom row. All five checkboxes start checked, and the constructor then overwrites
        /// them. Both buttons set DialogResult and serve as the Accept and Cancel buttons, so Enter
        /// and Escape close the dialog. The form opens centered on its parent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FuelReportParamsForm));
            this.reportParamsGroup = new RadGroupBox();
            this.checkCalculateMoveAvgSpent = new RadCheckBox();
            this.checkDetectDetailedFuelSpent = new RadCheckBox();
            this.reportDebugGroup = new RadGroupBox();
            this.checkBuildExtraCharts = new RadCheckBox();
            this.checkBuildDebugReport = new RadCheckBox();
            this.checkBuildDetailedReport = new RadCheckBox();
            this.buttonCancel = new RadButton();
            this.buttonOk = new RadButton();
            ((ISupportInitialize)this.reportParamsGroup).BeginInit();
            this.reportParamsGroup.SuspendLayout();
            ((ISupportInitialize)this.checkCalculateMoveAvgSpent).BeginInit();
            ((ISupportInitialize)this.checkDetectDetailedFuelSpent).BeginInit();
            ((ISupportInitialize)this.reportDebugGroup).BeginInit();
            this.reportDebugGroup.SuspendLayout();
            ((ISupportInitialize)this.checkBuildExtraCharts).BeginInit();
            ((ISupportInitialize)this.checkBuildDebugReport).BeginInit();
            ((ISupportInitialize)this.checkBuildDetailedReport).BeginInit();
            ((ISupportInitialize)this.buttonCancel).BeginInit();
            ((ISupportInitialize)this.buttonOk).BeginInit();
            ((ISupportInitialize)this.BaseRadPanel).BeginInit();
            this.BaseRadPanel.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            base.SuspendLayout();
            this.reportParamsGroup.Controls.Add(this.checkCalculateMoveAvgSpent);
            this.reportParamsGroup.Controls.Add(this.checkDetectDetailedFuelSpent);
            this.reportParamsGroup.HeaderText = resources.GetString("reportParamsGroup.HeaderText");
            this.reportParamsGroup.Location = new Point(12, 12);
            this.reportParamsGroup.Name = "reportParamsGroup";
            this.reportParamsGroup.Size = new Size(300, 84);
            this.reportParamsGroup.TabIndex = 0;
            this.reportParamsGroup.Text = resources.GetString("reportParamsGroup.Text");
            this.checkCalculateMoveAvgSpent.Checked = true;
            this.checkCalculateMoveAvgSpent.Location = new Point(5, 51);
            this.checkCalculateMoveAvgSpent.Name = "checkCalculateMoveAvgSpent";
            this.checkCalculateMoveAvgSpent.Size = new Size(277, 19);
            this.checkCalculateMoveAvgSpent.TabIndex = 1;
            this.checkCalculateMoveAvgSpent.Text = resources.GetString("checkCalculateMoveAvgSpent.Text");
            this.checkDetectDetailedFuelSpent.Checked = true;
            this.checkDetectDetailedFuelSpent.Location = new Point(5, 26);
            this.checkDetectDetailedFuelSpent.Name = "checkDetectDetailedFuelSpent";
            this.checkDetectDetailedFuelSpent.Size = new Size(243, 19);
            this.checkDetectDetailedFuelSpent.TabIndex = 0;
            this.checkDetectDetailedFuelSpent.Text = resources.GetString("checkDetectDetailedFuelSpent.Text");
            this.reportDebugGroup.Controls.Add(this.checkBuildExtraCharts);
            this.reportDebugGroup.Controls.Add(this.checkBuildDebugReport);
            this.reportDebugGroup.Controls.Add(this.checkBuildDetailedReport);
            this.reportDebugGroup.HeaderText = resources.GetString("reportDebugGroup.HeaderText");
            this.reportDebugGroup.Location = new Point(12, 139);
            this.reportDebugGroup.Name = "reportDebugGroup";
            this.reportDebugGroup.Size = new Size(300, 134);
            this.reportDebugGroup.TabIndex = 1;
            this.reportDebugGroup.Text = resources.GetString("reportDebugGroup.Text");
            this.checkBuildExtraCharts.Checked = true;
            this.checkBuildExtraCharts.Location = new Point(5, 101);
            this.checkBuildExtraCharts.Name = "checkBuildExtraCharts";
            this.checkBuildExtraCharts.Size = new Size(248, 19);
            this.checkBuildExtraCharts.TabIndex = 2;
            this.checkBuildExtraCharts.Text = resources.GetString("checkBuildExtraCharts.Text");
            this.checkBuildDebugReport.Checked = true;
            this.checkBuildDebugReport.Location = new Point(5, 76);
            this.checkBuildDebugReport.Name = "checkBuildDebugReport";
            this.checkBuildDebugReport.Size = new Size(209, 19);
            this.checkBuildDebugReport.TabIndex = 1;
            this.checkBuildDebugReport.Text = resources.GetString("checkBuildDebugReport.Text");
            this.checkBuildDetailedReport.Checked = true;
            this.checkBuildDetailedReport.Location = new Point(5, 51);
            this.checkBuildDetailedReport.Name = "checkBuildDetailedReport";
            this.checkBuildDetailedReport.Size = new Size(272, 19);
            this.checkBuildDetailedReport.TabIndex = 0;
            this.checkBuildDetailedReport.Text = resources.GetString("checkBuildDetailedReport.Text");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Image = Resources._18285;
            this.buttonCancel.ImageIndex = 1;
            this.buttonCancel.Location = new Point(238, 280);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 20);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Image = Resources._18284;
            this.buttonOk.ImageIndex = 0;
            this.buttonOk.Location = new Point(157, 280);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 20);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = resources.GetString("buttonOk.Text");
            this.BaseRadPanel.Controls.Add(this.buttonCancel);
            this.BaseRadPanel.Controls.Add(this.reportDebugGroup);
            this.BaseRadPanel.Controls.Add(this.buttonOk);
            this.BaseRadPanel.Controls.Add(this.reportParamsGroup);
            base.AcceptButton = this.buttonOk;
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(324, 312);
            base.Name = "FuelReportParamsForm";
            base.StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)this.reportParamsGroup).EndInit();
            this.reportParamsGroup.ResumeLayout(false);
            ((ISupportInitialize)this.checkCalculateMoveAvgSpent).EndInit();
            ((ISupportInitialize)this.checkDetectDetailedFuelSpent).EndInit();
            ((ISupportInitialize)this.reportDebugGroup).EndInit();
            this.reportDebugGroup.ResumeLayout(false);
            ((ISupportInitialize)this.checkBuildExtraCharts).EndInit();
            ((ISupportInitialize)this.checkBuildDebugReport).EndInit();
            ((ISupportInitialize)this.checkBuildDetailedReport).EndInit();
            ((ISupportInitialize)this.buttonCancel).EndInit();
            ((ISupportInitialize)this.buttonOk).EndInit();
            ((ISupportInitialize)this.BaseRadPanel).EndInit();
            this.BaseRadPanel.ResumeLayout(false);
            ((ISupportInitialize)this).EndInit();
            base.ResumeLayout(false);
        }
    }
}
