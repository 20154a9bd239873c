/*
 * Edits a fuel level sensor's calibration table and plots a terminal's track through it. The
 * constructor copies the sensor's calibration points into a two-column grid (ADC, value) and hosts
 * a WPF graphic control inside an ElementHost. GetCalibrationData writes the grid back into that
 * same sensor collection; Build, Save, a chart type change and GetCalibratedValue each go through
 * it first, so the sensor holds the grid's current edits before anything is drawn or read.
 * BuildFuelGraph loads route points for the period picked in the interval control and passes them,
 * the sensor and SelectedChartType to FuelControl for drawing. The detail form opened from the
 * toolbar gets this sensor and terminal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZalbeNex.Common;
using ZalbeNex.Controls;
using ZalbeNex.Core.Helpers;
using ZalbeNex.Data;
using ZalbeNex.Wpf.Controls;
using ZalbeNex.Core.Tools;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reports.Fuel;
using ZalbeNex.UI.Components.Wizards;
using ZalbeNex.UI.Constants;
using ZalbeNex.UI.Forms;

using DataGridViewColumn = System.Windows.Forms.DataGridViewColumn;
using DataGridViewCellStyle = System.Windows.Forms.DataGridViewCellStyle;

namespace ZalbeNex.Core.Forms
{
    /// <summary>
    /// Fuel level sensor calibration window. The grid holds ADC/value pairs, and the chart plots
    /// terminal points for the chosen period through those pairs.
    /// </summary>
    public class WpfCalibrationForm : BaseForm
    {
        #region Fields

        /// <summary>
        /// Not assigned before the constructor reads it, so the combo first shows the item whose
        /// index is the enum's default value. The combo handler writes the chosen index back here.
        /// </summary>
        public ChartType SelectedChartType { get; set; }
        private Telerik.WinControls.UI.RadGridView grid;
        private ZalbeNex.Wpf.Controls.GraphicControl _graphicControl;
        /// <summary>
        /// Built over _graphicControl, so both draw on the same WPF surface.
        /// </summary>
        private readonly LineGraphicControl _lineGraphicControl;
        private readonly AnalogSensor _asensor;
        private readonly bool _buildFuelGraph;
        private readonly Terminal _terminal;
        /// <summary>
        /// Null until the first build. BuildFuelGraph replaces the list on every build, and
        /// BuildCurve returns early when it is null or empty.
        /// </summary>
        private List<RoutePoint> _points;
        private readonly Config _config;
        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private Crownwood.DotNetMagic.Controls.TitleBar titleBar1;
        public Telerik.WinControls.UI.RadButton btnClose;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton tbtnAdd;
        private System.Windows.Forms.ToolStripButton tbtnRemove;
        private System.Windows.Forms.ToolStripButton btnUpdateTarirovka;
        public Telerik.WinControls.UI.RadButton btnBuild;
        private ZalbeNex.Controls.IntervalSelectControl intervalSelectControl;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripComboBox selectChartComboBox;
        private System.Windows.Forms.ToolStripButton showAllButton;
        private System.Windows.Forms.ToolStripButton GetCalibrationTableButton;
        #endregion

        public WpfCalibrationForm(string formName, Vehicle setVehicle, AnalogSensor setAsensor, bool setBuildFuelGraph, Config config)
        {
            InitializeComponent();

            _asensor = setAsensor;
            _buildFuelGraph = setBuildFuelGraph;
            _config = config;
            // setVehicle and setAsensor must not be null, since both are dereferenced here. For
            // example, formName "Sensor", number "X1" and unit text "Litres" give the caption
            // "Sensor: X1, litres". Through the Text override, the title bar gets the same text.
            Text = string.Format("{0}: {1}, {2}", formName, setVehicle.GosNumber,
                                 _asensor.UnitText.ToLower());

            // The grid is filled straight from the sensor's calibrations. GetCalibrationData later
            // writes the grid back into that same collection.
            SetCalibrationData(_asensor.CalibrationPoints);
            // Only sets the grid's background colour.
            InitGraph();
            titleBar1.AllowFloating = false;
            // The WPF control is created in code rather than in InitializeComponent, so it is not
            // in components and Dispose releases it separately.
            _graphicControl = new ZalbeNex.Wpf.Controls.GraphicControl();
            _elementHost.Child = _graphicControl;
            // May be null. Only GetCalibrationTableButtonClick checks it.
            _terminal = setVehicle.Terminal;
            selectChartComboBox.Items.Add("Значения АЦП");
            selectChartComboBox.Items.Add("Калиброванные значения");
            selectChartComboBox.Items.Add("Калибровочная характеристика");
            selectChartComboBox.Items.Add("Без графика топлива");
            // Combo item order must match the ChartType values, because index and enum are cast
            // both ways. The last item must stay the None value.
            selectChartComboBox.SelectedIndex = (int)SelectedChartType;
            _lineGraphicControl = new LineGraphicControl(_graphicControl, true);
        }



        #region Public Methods

        /// <summary>
        /// "No fuel chart" clears the plot. Any other choice reloads the points and redraws with
        /// the new trend type.
        /// </summary>
        private void CbChartTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler is wired only to selectChartComboBox, so the cast holds.
            var cb = (ToolStripComboBox)sender;
            SelectedChartType = (ChartType)cb.SelectedIndex;
            if (cb.SelectedIndex != (int)ChartType.None)
            {
                BuildFuelGraph();
            }
            else
            {
                // Clear empties the plot, and Invalidate makes the emptied surface repaint.
                _graphicControl.Clear();
                _graphicControl.Invalidate();
            }

        }

        private void InitGraph()
        {
            grid.BackColor = Color.WhiteSmoke;
        }

        /// <summary>
        /// A null collection leaves the grid empty.
        /// </summary>
        public void SetCalibrationData(CalibrationPointCollection cd)
        {
            if (cd != null)
            {
                foreach (var cp in cd)
                {
                    // Rows keep the collection's order. Column 0 gets the ADC input and column 1
                    // the output value.
                    grid.Rows.Add(cp.InputValue, cp.OutputValue);
                }
            }

        }

        /// <summary>
        /// Replaces every sensor calibration with the grid rows, in row order. Empty cells become 0
        /// through Convert. Text that is not a number throws.
        /// </summary>
        public void GetCalibrationData()
        {
            // Clearing first means rows removed from the grid also disappear from the sensor. The
            // new points follow grid order, which is ascending only if SortGrid ran last.
            _asensor.CalibrationPoints.Clear();

            for (int i = 0; i < grid.Rows.Count; i++)
            {
                // Cell indexes 0 and 1 follow the column order set in InitializeComponent (Adc,
                // then Value). The first cell must convert to an integer and the second to a
                // double.
                var cp = new CalibrationPoint(Convert.ToInt32(grid.Rows[i].Cells[0].Value), Convert.ToDouble(grid.Rows[i].Cells[1].Value));
                _asensor.CalibrationPoints.Add(cp);
            }

        }

        /// <summary>
        /// Rebuilds the grid ordered by ADC, ascending. Convert turns an empty cell into 0, so a
        /// blank row sorts to the top as 0/0.
        /// </summary>
        public void SortGrid()
        {
            // Round-tripping through CalibrationPoint turns the cell contents into numbers before
            // sorting.
            var points = new List<CalibrationPoint>();

            foreach (Telerik.WinControls.UI.GridViewRowInfo row in grid.Rows)
            {
                points.Add(new CalibrationPoint(Convert.ToInt32(row.Cells[0].Value), Convert.ToDouble(row.Cells[1].Value)));
            }


            // OrderBy is stable, so rows with equal ADC keep their grid order. For example, rows
            // 300/40, 100/10 and 200/25 come back as 100/10, 200/25, 300/40.
            points = points.OrderBy(o => o.InputValue).ToList();

            // The grid is emptied and refilled, so the old row objects, and any selection on them,
            // are gone.
            grid.Rows.Clear();

            foreach (var point in points)
            {
                grid.Rows.Add(point.InputValue, point.OutputValue);
            }

        }

        /// <summary>
        /// The new blank row becomes a 0/0 point and is re-sorted, so it shows up first, not last.
        /// </summary>
        public void AddRow()
        {
            // Both cells start as null and are turned into 0/0 by the sort that follows.
            grid.Rows.Add(null, null);
            SortGrid();
        }

        #endregion

        #region Methods

        private void BtnBuildClick(object sender, EventArgs e)
        {
            GetCalibrationData();
            BuildFuelGraph();
        }

        /// <summary>
        /// Saves the grid, with the value being typed, into the sensor's calibrations and closes.
        /// </summary>
        private void BtnCloseClick(object sender, EventArgs e)
        {
            // Commits the cell being edited, so the typed value is in the grid before it is read.
            grid.EndEdit();
            GetCalibrationData();
            // Closing writes nothing further; the new points are already in the sensor object.
            Close();
        }

        private void BuildCurve(int channel)
        {
            // A negative channel draws the "no data" message. Execution still goes on to the point
            // check below.
            if (channel < 0)
            {
                _lineGraphicControl.Clear();
                _lineGraphicControl.BuildUnknowGraphic("По выбранным параметрам нет данных");
                _graphicControl.Invalidate();
            }

            if (_points == null || _points.Count == 0)
                return;

            // Removes the previous curve before the new series is added.
            _lineGraphicControl.Clear();


            GuiHelpers.SetWaitCursor();
            // Fully opaque white fill (alpha 255).
            _lineGraphicControl.SetFillColor(Color.FromArgb(255, 255, 255, 255));

                // The series plots the level of ADC channel 0 of the loaded points.
                _lineGraphicControl.Serie = new DataSerie(Properties.Resources.WpfCalibrationForm_btnBuild_Click_ADC, DataSerie.LevelParametr, new ChannelParams(ChannelNames.Adc0));

            // Adds the whole loaded period as one run of points.
            _lineGraphicControl.AddPeriod(points: _points);


            // Rescales the chart's axes to the data just added.
            _lineGraphicControl.gc.UpdateUserScale();

            // Hides the wait cursor shown before drawing began.
            GuiHelpers.HideWaitCursor(this);
        
        }

        private void BuildFuelGraph()
        {

            // Ends any open cell edit so the value being typed is included in the calibration.
            grid.EndEdit();

            // Saves the grid into the sensor, so the chart uses the calibrations shown on screen.
            GetCalibrationData();

            // Reloads the points for the current interval on every build, so a changed interval is
            // applied.
            _points = DataLoader.LoadDataTrack
                (_terminal,
                intervalSelectControl.BeginDateTime,
                intervalSelectControl.EndDateTime);

            // With no points, a warning is shown and the surface keeps whatever it drew before.
            if (_points == null || _points.Count == 0)
            {
                MessageForm.Show(MessageStrings.NoDataToShow,
                                 MessageStrings.NoDataTemplate,
                                 MessageFormType.Warning);

                return;
            }
            // FuelControl draws the track through the sensor's calibration points in the kind of
            // graph SelectedChartType names.
            if(_asensor == null)
                    MessageForm.Show(MessageStrings.NoDataToShow,
                                 MessageStrings.Warning,
                                 MessageFormType.Warning);
            else
            FuelControl.ShowFuelGraph(_graphicControl,
                                  points: _points,
                                  sensor: _asensor,
                                  config: _config,
                                  chartType: SelectedChartType);

            // Forces a repaint, so the new graph shows at once.
            _graphicControl.Invalidate();
        }

        private void DrawCalibration(FuelControl fc)
        {
            // Clears first, so the calibration curve replaces whatever the surface showed.
            _graphicControl.Clear();

            _graphicControl.SetLabelX(0, 0);
            _graphicControl.SetLabelY(0, 0);
            _graphicControl.SetLabelX(24, 0);
            _graphicControl.SetLabelY(24, 0);

            fc.DrawCalibrationCurve(_graphicControl, pointsToDraw: 1, caption: string.Empty);

            _graphicControl.Invalidate();
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
            AddRow();
        }

        /// <summary>
        /// Iterates over a copy, because removing rows changes SelectedRows.
        /// </summary>
        private void RemoveButtonClick(object sender, EventArgs e)
        {
            foreach (Telerik.WinControls.UI.GridViewRowInfo row in grid.SelectedRows.ToList())
            {
                grid.Rows.Remove(row);
            }
        }

        /// <summary>
        /// Reads the grid into the sensor first, so the result reflects unsaved grid edits.
        /// </summary>
        public double GetCalibratedValue(double adc)
        {
            GetCalibrationData();

            return FuelControl.GetCalibratedValue(adc, _asensor.CalibrationPoints);
        }

        private void ShowAllButtonClick(object sender, EventArgs e)
        {
            // If the returned form is minimized, it is restored before Show and Focus so that it
            // comes into view.
            var form = WpfWindowsFormsFactory.Get<WpfCalibrationDetailsForm>();
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Show();
            form.Focus();
            // The detail window gets this window's caption, which names the vehicle and unit.
            form.Text = Text;
            form.SetData(_asensor);
            form.WpfCalibrationDetailsControl.SetAsensorData();
        }

        private void GetCalibrationTableButtonClick(object sender, EventArgs e)
        {
            // With no terminal, nothing opens. Both the grid toolbar's update button and the chart
            // toolbar's button run this handler.
            if (_terminal != null)
            {
                var form = WpfWindowsFormsFactory.Get<WpfCalibrationDetailsForm>();
                if (form.WindowState == FormWindowState.Minimized)
                {
                    form.WindowState = FormWindowState.Normal;
                }
                form.Show();
                form.Focus();
                form.Text = Text;

                // Asks the detail control for the terminal's calibration table for this sensor.
                form.WpfCalibrationDetailsControl.GetTerminalCalibrationTable(_terminal, _asensor);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The WPF control was created in the constructor, not in components, so it is
                // disposed here.
                if (_graphicControl != null)
                {
                    _graphicControl.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The left panel holds the grid, the chart toolbar and the buttons, the right side holds
        /// the interval control, and the centre holds the title bar above the WPF host. The grid's
        /// own add-row and delete-row are off, so rows change only through the Add and Remove tool
        /// buttons and through code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WpfCalibrationForm));
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.panel3 = new System.Windows.Forms.Panel();
            this.titleBar1 = new Crownwood.DotNetMagic.Controls.TitleBar();
            this.btnClose = new Telerik.WinControls.UI.RadButton();
            this.btnBuild = new Telerik.WinControls.UI.RadButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tbtnAdd = new System.Windows.Forms.ToolStripButton();
            this.tbtnRemove = new System.Windows.Forms.ToolStripButton();
            this.btnUpdateTarirovka = new System.Windows.Forms.ToolStripButton();
            this.intervalSelectControl = new ZalbeNex.Controls.IntervalSelectControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.grid = new Telerik.WinControls.UI.RadGridView();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.selectChartComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.showAllButton = new System.Windows.Forms.ToolStripButton();
            this.GetCalibrationTableButton = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.intervalSelectControl);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1008, 533);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this._elementHost);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(300, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(708, 533);
            this.panel2.TabIndex = 1;
            // 
            // _elementHost
            // 
            this._elementHost.BackColor = System.Drawing.Color.WhiteSmoke;
            this._elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this._elementHost.Location = new System.Drawing.Point(0, 27);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(708, 506);
            this._elementHost.TabIndex = 1;
            this._elementHost.Child = null;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.GrayText;
            this.panel3.Controls.Add(this.titleBar1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(708, 27);
            this.panel3.TabIndex = 0;
            // 
            // titleBar1
            // 
            this.titleBar1.BackColor = System.Drawing.SystemColors.GrayText;
            this.titleBar1.Buttons.CloseButton = false;
            this.titleBar1.Buttons.CollapseButton = false;
            this.titleBar1.Buttons.ContextButton = false;
            this.titleBar1.Buttons.MaximizeButton = false;
            this.titleBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleBar1.ForeColor = System.Drawing.Color.White;
            this.titleBar1.Location = new System.Drawing.Point(0, 0);
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.ShowMinimizeButton = false;
            this.titleBar1.Size = new System.Drawing.Size(708, 27);
            this.titleBar1.TabIndex = 1;
            this.titleBar1.Text = "Коррекция ДУТ";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(187, 387);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(110, 30);
            this.btnClose.TabIndex = 17;
            this.btnClose.Text = "Сохранить";
            this.btnClose.Click += new System.EventHandler(this.BtnCloseClick);
            // 
            // btnBuild
            // 
            this.btnBuild.Location = new System.Drawing.Point(187, 343);
            this.btnBuild.Name = "btnBuild";
            this.btnBuild.Size = new System.Drawing.Size(110, 30);
            this.btnBuild.TabIndex = 16;
            this.btnBuild.Text = "Построить";
            this.btnBuild.Click += new System.EventHandler(this.BtnBuildClick);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnAdd,
            this.tbtnRemove,
            this.btnUpdateTarirovka});
            this.toolStrip2.Location = new System.Drawing.Point(0, 430);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(300, 25);
            this.toolStrip2.TabIndex = 6;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tbtnAdd
            // 
            this.tbtnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnAdd.Image = ((System.Drawing.Image)(resources.GetObject("tbtnAdd.Image")));
            this.tbtnAdd.ImageTransparentColor = System.Drawing.Color.White;
            this.tbtnAdd.Name = "tbtnAdd";
            this.tbtnAdd.Size = new System.Drawing.Size(80, 22);
            this.tbtnAdd.Text = "Добавить";
            this.tbtnAdd.Click += new System.EventHandler(this.AddButtonClick);
            // 
            // tbtnRemove
            // 
            this.tbtnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnRemove.Image = ((System.Drawing.Image)(resources.GetObject("tbtnRemove.Image")));
            this.tbtnRemove.ImageTransparentColor = System.Drawing.Color.White;
            this.tbtnRemove.Name = "tbtnRemove";
            this.tbtnRemove.Size = new System.Drawing.Size(69, 22);
            this.tbtnRemove.Text = "Удалить";
            this.tbtnRemove.Click += new System.EventHandler(this.RemoveButtonClick);
            // 
            // btnUpdateTarirovka
            // 
            this.btnUpdateTarirovka.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnUpdateTarirovka.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdateTarirovka.Image")));
            this.btnUpdateTarirovka.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUpdateTarirovka.Name = "btnUpdateTarirovka";
            this.btnUpdateTarirovka.Size = new System.Drawing.Size(97, 22);
            this.btnUpdateTarirovka.Text = "Обновить";
            this.btnUpdateTarirovka.Click += new System.EventHandler(this.GetCalibrationTableButtonClick);
            // 
            // intervalSelectControl
            // 
            this.intervalSelectControl.AutoSize = true;
            this.intervalSelectControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.intervalSelectControl.EndDateTime = new System.DateTime(2011, 8, 12, 10, 49, 35, 959);
            this.intervalSelectControl.Location = new System.Drawing.Point(1008, 0);
            this.intervalSelectControl.MinimumSize = new System.Drawing.Size(300, 210);
            this.intervalSelectControl.Name = "intervalSelectControl";
            this.intervalSelectControl.Size = new System.Drawing.Size(300, 210);
            this.intervalSelectControl.BeginDateTime = new System.DateTime(2011, 8, 12, 10, 49, 35, 959);
            this.intervalSelectControl.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnClose);
            this.panel4.Controls.Add(this.btnBuild);
            this.panel4.Controls.Add(this.grid);
            this.panel4.Controls.Add(this.toolStrip);
            this.panel4.Controls.Add(this.toolStrip2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(300, 533);
            this.panel4.TabIndex = 0;
            // 
            // grid
            // 
            this.grid.AccessibleDescription = "";
            this.grid.AccessibleName = "";
            this.grid.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
            this.grid.AllowAddNewRow = false;
            this.grid.Location = new System.Drawing.Point(8, 28);
            // 
            // 
            // 
            this.grid.MasterTemplate.AllowAddNewRow = false;
            this.grid.MasterTemplate.AllowDeleteRow = false;
            this.grid.MasterTemplate.AllowDragToGroup = false;
            this.grid.MasterTemplate.AllowRowResize = false;
            this.grid.MasterTemplate.AllowSearchRow = true;
            gridViewTextBoxColumn1.HeaderText = "АЦП";
            gridViewTextBoxColumn1.Name = "Adc";
            gridViewTextBoxColumn2.HeaderText = "Значение";
            gridViewTextBoxColumn2.Name = "Value";
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.grid.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.grid.MasterTemplate.ShowFilteringRow = false;
            this.grid.MasterTemplate.ShowHeaderCellButtons = true;
            this.grid.MasterTemplate.ShowRowHeaderColumn = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = false;
            this.grid.ShowGroupPanel = false;
            this.grid.Size = new System.Drawing.Size(285, 144);
            this.grid.TabIndex = 15;
            this.grid.ThemeName = "Office2010Silver";
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectChartComboBox,
            this.showAllButton,
            this.GetCalibrationTableButton});
            this.toolStrip.Location = new System.Drawing.Point(8, 307);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(161, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "Отобразит";
            // 
            // selectChartComboBox
            // 
            this.selectChartComboBox.Name = "selectChartComboBox";
            this.selectChartComboBox.Size = new System.Drawing.Size(155, 25);
            this.selectChartComboBox.SelectedIndexChanged += new System.EventHandler(this.CbChartTypeSelectedIndexChanged);
            // 
            // showAllButton
            // 
            this.showAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.showAllButton.Image = ((System.Drawing.Image)(resources.GetObject("showAllButton.Image")));
            this.showAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showAllButton.Name = "showAllButton";
            this.showAllButton.Size = new System.Drawing.Size(23, 22);
            this.showAllButton.ToolTipText = "Отобразить все типы отображения графика";
            this.showAllButton.Visible = false;
            this.showAllButton.Click += new System.EventHandler(this.ShowAllButtonClick);
            // 
            // GetCalibrationTableButton
            // 
            this.GetCalibrationTableButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GetCalibrationTableButton.Image = ((System.Drawing.Image)(resources.GetObject("GetCalibrationTableButton.Image")));
            this.GetCalibrationTableButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GetCalibrationTableButton.Name = "GetCalibrationTableButton";
            this.GetCalibrationTableButton.Size = new System.Drawing.Size(23, 22);
            this.GetCalibrationTableButton.ToolTipText = "Получить калибровочную таблицу с контроллера";
            this.GetCalibrationTableButton.Visible = false;
            this.GetCalibrationTableButton.Click += new System.EventHandler(this.GetCalibrationTableButtonClick);
            // 
            // WpfCalibrationForm
            // 
            this.ClientSize = new System.Drawing.Size(1008, 533);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(1016, 560);
            this.Name = "WpfCalibrationForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Keeps the title bar in step with the window caption.
        /// </summary>
        public sealed override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // titleBar1 must exist before the first assignment. InitializeComponent creates it
                // before the constructor sets Text.
                titleBar1.Text = value;
                base.Text = value;
            }
        }
    }
}
