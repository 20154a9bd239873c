/*
 * Settings page that shows per-vehicle fuel figures in a grid, with a summer/winter switch that
 * changes which columns are visible. UpdateView, also reached through UpdateVehicles, keeps the
 * database manager's Vehicle objects whose Id matches one of the given vehicles and rebuilds the
 * grid over them. Load sets the season radio buttons and builds the grid again. CellEndEdit
 * records each edited vehicle once in ChangedVehicles and sets IsChanged, and ApplyChanges passes
 * the grid's vehicles to the manager's Update. The season is stored only in _isSummer, which the
 * Seasone property reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.Database.Common;
using ZalbeNex.Database.DAO.Entities;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.Views
{
    /// <summary>
    /// Grid of seasonal fuel figures per vehicle. The radio buttons switch between summer and
    /// winter columns, and ApplyChanges saves the figures for the season selected at that moment.
    /// </summary>
    public class FuelOptionsView : UserControl, IFuelOptions, IVehicleContainer
    {
        /// <summary>
        /// The only store of the season. Seasone reads it, and the winter radio handler writes it.
        /// </summary>
        private bool _isSummer;
        /// <summary>
        /// Cleared at the end of every FillTable. Set by the radio handler and by the first edit of
        /// each vehicle.
        /// </summary>
        private bool _isChanged;
        private readonly IDatabaseManager _databaseManager;

        private IContainer components;
        private RadPanel seasonePanel;
        private RadRadioButton winterRadioButton;
        private RadRadioButton summerRadioButton;
        private RadGridView fuelInfoView;
        /// <summary>
        /// Vehicles bound to the grid. Null until UpdateView runs, and replaced with a new list on
        /// every call.
        /// </summary>
        private List<Vehicle> _vehicles;

        #region .ctor

        public FuelOptionsView(SeasoneTime seasone)
        {
            InitializeComponent();

            Text = @"Топливо";
            // The program's database manager, whose vehicles the grid shows and saves.
            _databaseManager = IoC.Container.Resolve<IDatabaseManager>();
            // Load assigns this again from Seasone, which returns this same value, so the radio
            // buttons show the season given here.
            _isSummer = seasone == SeasoneTime.Summer;

            Load += FuelOptionsView_Load;
        }

        #endregion

        #region Event handlers

        private void FuelOptionsView_Load(object sender, EventArgs e)
        {
            // The handler is attached before the radio buttons are set from the season, so setting
            // them raises it and marks the page changed. FillTable then clears the flag again.
            winterRadioButton.ToggleStateChanged += WinterRadioButtonToggleStateChanged;

            // The season passed to the constructor is kept here.
            _isSummer = Seasone == SeasoneTime.Summer;
            // Setting the buttons raises the winter handler when its state changes. The handler
            // sets _isSummer from the winter button, which agrees with the value just used.
            summerRadioButton.IsChecked = _isSummer;
            winterRadioButton.IsChecked = !_isSummer;

            // Rebuilds the columns and clears the _isChanged flag that the button setup may have
            // raised.
            FillTable();
        }

        private void WinterRadioButtonToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The season follows the winter button only; the summer button has no handler.
            _isSummer = !winterRadioButton.IsChecked;
            _isChanged = true;
            // Column visibility is updated only after FillTable has created the named columns.
            if (fuelInfoView.Columns["fsColumn"] != null)
                SetColumnsVisibility();
        }

        #endregion

        #region Methods

        private void FillTable()
        {
            // Every column is a combo box listing the manager's vehicles by Name. Only the columns
            // that get names are addressed by SetColumnsVisibility; this first column has none.
            var column1 = new GridViewComboBoxColumn { HeaderText = Resources.IDS_VEHICLE, DisplayMember = "Name", DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDown };
            column1.DataSource = _databaseManager.Vehicles;
            
            var column2 = new GridViewComboBoxColumn {
                                                         HeaderText = Resources.IDS_FUEL_START,
                                                         Name = "fsColumn",
                                                         DisplayMember = "Name",
                                                         DataType = typeof(double),
                                                         DropDownStyle = RadDropDownStyle.DropDown
                                                     };
            column2.DataSource = _databaseManager.Vehicles;

            var column3 = new GridViewComboBoxColumn
                                        {
                                            HeaderText = Resources.IDS_FUEL_END,
                                            Name = "feColumn",
                                            DisplayMember = "Name",
                                            DataType = typeof(double),
                                            DropDownStyle = RadDropDownStyle.DropDown
                                        };
            column3.DataSource = _databaseManager.Vehicles;

            var column5 = new GridViewComboBoxColumn
                                     {
                                         HeaderText = Resources.IDS_FUEL_COST,
                                         Name = "costColumn",
                                         DisplayMember = "Name",
                                         DataType = typeof(double),
                                         DropDownStyle = RadDropDownStyle.DropDown
                                     };
            column5.DataSource = _databaseManager.Vehicles;

            var column7 = new GridViewComboBoxColumn
                                     {
                                         HeaderText = Resources.IDS_FUEL_DRAIN,
                                         Name = "drainColumn",
                                         DisplayMember = "Name",
                                         DataType = typeof(double),
                                         DropDownStyle = RadDropDownStyle.DropDown
                                     };
            column7.DataSource = _databaseManager.Vehicles;

            var column9 = new GridViewComboBoxColumn
                                     {
                                         HeaderText = Resources.IDS_FUEL_MATERIALIZE,
                                         Name = "materializedColumn",
                                         DisplayMember = "Name",
                                         DataType = typeof(double),
                                         DropDownStyle = RadDropDownStyle.DropDown
                                     };
            column9.DataSource = _databaseManager.Vehicles;

            var column11 = new GridViewComboBoxColumn
                                      {
                                          HeaderText = Resources.IDS_FUEL_IDLE,
                                          Name = "idleColumn",
                                          DisplayMember = "Name",
                                          DataType = typeof(double),
                                          DropDownStyle = RadDropDownStyle.DropDown
                                      };
            column11.DataSource = _databaseManager.Vehicles;

            // Each column is sized to fit all of its cells.
            column1.AutoSizeMode = Telerik.WinControls.UI.BestFitColumnMode.AllCells;
            column2.AutoSizeMode = Telerik.WinControls.UI.BestFitColumnMode.AllCells;
            column3.AutoSizeMode = Telerik.WinControls.UI.BestFitColumnMode.AllCells;
            column5.AutoSizeMode = Telerik.WinControls.UI.BestFitColumnMode.AllCells;
            column7.AutoSizeMode = Telerik.WinControls.UI.BestFitColumnMode.AllCells;
            column9.AutoSizeMode = Telerik.WinControls.UI.BestFitColumnMode.AllCells;
            column11.AutoSizeMode = Telerik.WinControls.UI.BestFitColumnMode.AllCells;

            // The columns are cleared before adding, so repeated FillTable calls do not pile up
            // columns.
            fuelInfoView.MasterTemplate.Columns.Clear();
            fuelInfoView.MasterTemplate.Columns.Add(column1);
            fuelInfoView.MasterTemplate.Columns.Add(column2);
            fuelInfoView.MasterTemplate.Columns.Add(column3);
            fuelInfoView.MasterTemplate.Columns.Add(column5);
            fuelInfoView.MasterTemplate.Columns.Add(column7);
            fuelInfoView.MasterTemplate.Columns.Add(column9);
            fuelInfoView.MasterTemplate.Columns.Add(column11);
            // The grid is bound to the copy kept in _vehicles, so edits change those same Vehicle
            // objects, and ApplyChanges saves them.
            fuelInfoView.DataSource = _vehicles;
      
            // Each FillTable call attaches another CellEndEdit handler. The second handler returns
            // early because the vehicle is already listed.
            fuelInfoView.CellEndEdit += FuelInfoViewCellEndEdit;

            // Must come after the columns are added, because it looks each of them up by name and
            // would fail on a missing one.
            SetColumnsVisibility();

            // Cleared last, after the radio setup and the column work have had their effect.
            _isChanged = false;
        }

        /// <summary>
        /// Summer shows the start and end fuel columns. Winter shows cost and drain instead. Both
        /// seasons show the materialized and idle columns.
        /// </summary>
        private void SetColumnsVisibility()
        {
            if (Seasone == SeasoneTime.Summer)
            {
                fuelInfoView.Columns["fsColumn"].IsVisible = true;
                fuelInfoView.Columns["feColumn"].IsVisible = true;
                fuelInfoView.Columns["costColumn"].IsVisible = false;
                fuelInfoView.Columns["drainColumn"].IsVisible = false;
                fuelInfoView.Columns["materializedColumn"].IsVisible = true;
                fuelInfoView.Columns["idleColumn"].IsVisible = true;
            }
            else
            {
                fuelInfoView.Columns["fsColumn"].IsVisible = false;
                fuelInfoView.Columns["feColumn"].IsVisible = false;
                fuelInfoView.Columns["costColumn"].IsVisible = true;
                fuelInfoView.Columns["drainColumn"].IsVisible = true;
                fuelInfoView.Columns["materializedColumn"].IsVisible = true;
                fuelInfoView.Columns["idleColumn"].IsVisible = true;
            }
        }

        #endregion

        #region IFuelOptions realization

        public bool IsChanged
        {
            get {
                return _isChanged;
            }
        }

        public SeasoneTime Seasone
        {
            get
            {
                // Any false value maps to Winter.
                return _isSummer ? SeasoneTime.Summer : SeasoneTime.Winter;
            }
        }

        /// <summary>
        /// Null until the first edit. Never cleared here, so it keeps vehicles from grids shown
        /// earlier.
        /// </summary>
        public List<Vehicle> ChangedVehicles { get; private set; }

        public void UpdateVehicles(IEnumerable<ZalbeNex.Data.Vehicles.Vehicle> vehicles)
        {
            UpdateView(vehicles);
        }

        public void UpdateView(IEnumerable<ZalbeNex.Data.Vehicles.Vehicle> vehicles)
        {
            if (vehicles == null)
            {
                // A null list gives an empty grid, so the grid is never bound to null.
                _vehicles  = new List<Vehicle>();
            }
            else
            {
                // Matching by Id keeps the manager's own Vehicle objects, in the manager's order.
                // Ids the manager does not know are dropped.
                _vehicles  = _databaseManager.Vehicles.Where(v => vehicles.Any(x => x.Id == v.Id)).ToList();
            }
            // Every call rebuilds the grid and clears IsChanged.
            FillTable();
        }

        public void ApplyChanges()
        {
            _isSummer = Seasone == SeasoneTime.Summer;
            // Only while the database they came from is still the manager's: one that the database page
            // connected meanwhile keeps its own vehicles.
            _databaseManager.Update(_vehicles.Where(v => _databaseManager.Vehicles.Contains(v)).ToList());
        }

        #endregion

        private void FuelInfoViewCellEndEdit(object sender, GridViewCellEventArgs e)
        {
            // Created on the first edit.
            if (ChangedVehicles == null)
                ChangedVehicles = new List<Vehicle>();

            // Rows not bound to a Vehicle give null and are ignored.
            Vehicle vehicle = e.Row.DataBoundItem as Vehicle;

            // Each vehicle is recorded once, matched by getId(), however many of its cells are
            // edited.
            if (vehicle == null || ChangedVehicles.Any(r => r.Id == vehicle.Id))
                return;

            ChangedVehicles.Add(vehicle);
            // Only a vehicle's first edit sets the flag; later edits to the same vehicle leave it
            // unchanged.
            _isChanged = true;
        }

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
            this.seasonePanel = new Telerik.WinControls.UI.RadPanel();
            this.winterRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this.summerRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this.fuelInfoView = new Telerik.WinControls.UI.RadGridView();
            this.seasonePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // seasonePanel
            // 
            this.seasonePanel.Controls.Add(this.winterRadioButton);
            this.seasonePanel.Controls.Add(this.summerRadioButton);
            this.seasonePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.seasonePanel.Location = new System.Drawing.Point(0, 0);
            this.seasonePanel.Name = "seasonePanel";
            this.seasonePanel.Size = new System.Drawing.Size(500, 32);
            this.seasonePanel.TabIndex = 0;
            // 
            // winterRadioButton
            // 
            this.winterRadioButton.Location = new System.Drawing.Point(10, 7);
            this.winterRadioButton.Name = "winterRadioButton";
            this.winterRadioButton.Size = new System.Drawing.Size(60, 18);
            this.winterRadioButton.TabIndex = 0;
            this.winterRadioButton.Text = "Зима";
            // 
            // summerRadioButton
            // 
            this.summerRadioButton.Location = new System.Drawing.Point(80, 7);
            this.summerRadioButton.Name = "summerRadioButton";
            this.summerRadioButton.Size = new System.Drawing.Size(60, 18);
            this.summerRadioButton.TabIndex = 1;
            this.summerRadioButton.Text = "Лето";
            // 
            // fuelInfoView
            // 
            this.fuelInfoView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fuelInfoView.Location = new System.Drawing.Point(0, 32);
            this.fuelInfoView.MasterTemplate.AllowAddNewRow = false;
            this.fuelInfoView.Name = "fuelInfoView";
            this.fuelInfoView.Size = new System.Drawing.Size(500, 288);
            this.fuelInfoView.TabIndex = 1;
            // 
            // FuelOptionsView
            // 
            this.Controls.Add(this.fuelInfoView);
            this.Controls.Add(this.seasonePanel);
            this.Name = "FuelOptionsView";
            this.Size = new System.Drawing.Size(500, 320);
            this.seasonePanel.ResumeLayout(false);
            this.seasonePanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
