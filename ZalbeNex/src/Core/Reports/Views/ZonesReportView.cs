/*
 * Keeps a grid of chosen zones and zone groups, edited by the add, remove and clear buttons, and
 * turns it into the zones report's parameters. FillParams writes into the object set through
 * Options, so Options must be set before FillParams runs; setting it also shows its
 * TimeBetweenVisits in the time picker. Groups in the grid are expanded into their member zones,
 * and the check boxes, both column sets and the picker's time are copied alongside. Zone events
 * from ReportManager refresh the cached zone groups from CurrentMapZoneGroups, and Dispose
 * detaches those handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Columns;
using ZalbeNex.Reporting.Options.Params;
using Telerik.WinControls.UI;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Properties;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Settings panel for the zones report: the grid holds the chosen zones and zone groups, and
	/// FillParams turns the grid and check boxes into a ZonesReportParams.
	/// </summary>
	public class ZonesReportView : BaseReportView2
	{
		/// <summary>
		/// Backing field for Options; FillParams changes this same object and then stores it back
		/// here.
		/// </summary>
		ZonesReportParams _reportOptions;
		/// <summary>
		/// Both column sets are made once in the constructor and handed to the report by reference
		/// on every FillParams, so visibility chosen in the columns dialog persists across runs.
		/// </summary>
		readonly ZonesGroupedByZoneReportColumns _zonesColumns;
		readonly ZonesGroupedByVehicleReportColumns _vehiclesColumns;
		/// <summary>
		/// Zone-group cache that the zone handlers replace with CurrentMapZoneGroups; their later
		/// checks call Any on it, so it must hold a collection before one of those checks runs.
		/// </summary>
		MapZoneGroupCollection _mapZoneGroups;
		bool _isInit;

		private System.ComponentModel.IContainer components;
		private Telerik.WinControls.UI.RadGroupBox groupBox2;
		public Telerik.WinControls.UI.RadCheckBox onlyResultsCheckBox;
		private Telerik.WinControls.UI.RadLabel label1;
		public Telerik.WinControls.UI.RadCheckBox groupByVehicleCheckBox;
		public Telerik.WinControls.UI.RadCheckBox groupByZonesCheckBox;
		private Telerik.WinControls.UI.RadCheckBox unvisitedCheckBox;
		private Telerik.WinControls.UI.RadGroupBox groupBox1;
		private Telerik.WinControls.UI.RadButton btnSelectVehicleColumns;
		private Telerik.WinControls.UI.RadButton btnSelectZoneColumns;
		private System.Windows.Forms.BindingSource zonesReportParamsBindingSource;
		private Telerik.WinControls.UI.RadGridView zonesGrid;
		private System.Windows.Forms.ToolTip dynamicZoneToolTip;
		private Telerik.WinControls.UI.RadLabel radLabel1;
		private Telerik.WinControls.UI.RadDateTimePicker timeBetweenVisits;
		private Telerik.WinControls.UI.RadCheckBox filterByZoneCheckBox;
		private Telerik.WinControls.RootRadElement object_c612d857_6ce2_455b_a678_1a3df28378ed;
		public Telerik.WinControls.UI.RadButton clearListButton;
		public Telerik.WinControls.UI.RadButton removeZoneButton;
		public Telerik.WinControls.UI.RadButton addZoneButton;
		private System.Windows.Forms.Panel paramsPanel;
		
		public ZonesReportView()
		{
			InitializeComponent();

			_zonesColumns = new ZonesGroupedByZoneReportColumns();
			_vehiclesColumns = new ZonesGroupedByVehicleReportColumns();
		}

		/// <summary>
		/// The report's parameters, which FillParams writes; the least time between visits shows
		/// theirs.
		/// </summary>
		public ZonesReportParams Options
		{
			get { return _reportOptions; }
			set
			{
				_reportOptions = value;
				// Seconds are added to today's midnight so the picker's time of day shows them:
				// 5400 shows 01:30:00. Values of 86400 or more roll into the next day, so 90000
				// shows 01:00:00. The value must not be null.
				timeBetweenVisits.Value = DateTime.Today.AddSeconds(value.TimeBetweenVisits);
			}
		}

		#region IReportView Members
		/// <summary>
		/// Fills the report's parameters with a fresh zone list on every call, so no zone from an
		/// earlier call carries over; the report manager gives them the period and the vehicles.
		/// </summary>
		public override void FillParams()
		{
			// opt is the object the caller set through Options, so the caller sees every change
			// made below.
			ZonesReportParams opt = Options;
			opt.ReportZones = new List<IMapZone>();

			foreach (var row in zonesGrid.Rows)
			{
				// Zones are tried before groups; a row whose item is neither is skipped.
				var zone = row.DataBoundItem as IMapZone;
				if (zone != null)
				{
					opt.ReportZones.Add(zone);
					continue;
				}

				var group = row.DataBoundItem as MapZoneGroup;
				if (group != null)
				{
					// No duplicate check here, so a zone listed on its own and also inside a
					// chosen group is added twice.
					opt.ReportZones.AddRange(group.Zones.Cast<IMapZone>());
				}
			}

			// filterByZoneCheckBox is hidden and unvisitedCheckBox is disabled in the designer, so
			// the user cannot change either of these two values in this view.
			opt.IsNeedStopFiltration = filterByZoneCheckBox.Checked;
			opt.GroupByZones = groupByZonesCheckBox.Checked;
			opt.GroupByVehicles = groupByVehicleCheckBox.Checked;

			opt.OnlyResults = onlyResultsCheckBox.Checked;
			opt.ShowUnvisited = unvisitedCheckBox.Checked;
			// The columns travel with their visible flags, as the columns dialog set them.
			opt.ZonesColumns = _zonesColumns;
			opt.VehiclesColumns = _vehiclesColumns;
			// Only the time of day of the picker is used, so the value is 0 to 86399 seconds;
			// 01:30:00 gives 5400.
			opt.TimeBetweenVisits = (int)timeBetweenVisits.Value.TimeOfDay.TotalSeconds;

			// opt came from Options, so this assignment leaves the field pointing at the same
			// object.
			_reportOptions = opt;
		}

		/// <summary>
		/// The report needs at least one zone.
		/// </summary>
		public override ValidationResult ValidateOptions()
		{
			// This counts rows, not zones, so a grid holding only an empty group passes even
			// though FillParams then produces an empty zone list.
			return zonesGrid.Rows.Count == 0 ? new ValidationResult(false, Resources.ZonesReportView_NoZones) : new ValidationResult(true, "");
		}
		#endregion

		/// <summary>
		/// The columns dialog shows or hides the columns of the report grouped by zones.
		/// </summary>
		void BtnSelectZoneColumnsClick(object sender, System.EventArgs e)
		{
			ReportColumnsSelectionForm.SelectColumns(_zonesColumns);
		}

		/// <summary>
		/// Opens the columns dialog for the report grouped by vehicle.
		/// </summary>
		void BtnSelectVehicleColumnsClick(object sender, System.EventArgs e)
		{
			ReportColumnsSelectionForm.SelectColumns(_vehiclesColumns);
		}

		void AddZoneButtonClick(object sender, EventArgs e)
		{
			// The picker offers the program's zones; Cancel leaves the list as it was.
			var zones = new MapZoneCollection();
			ReportZonesSelectionForm.SelectZones(ReportBuilder.Name, ref zones, ReportManager);
			// Each picked item goes through AddZone, so items already in the grid are dropped.
			foreach (var zone in zones)
			{
				AddZone(zone);
			}
		}
		
		/// <summary>
		/// Skips a zone or group already in the grid, compared with Equals, so the same item is
		/// never listed twice.
		/// </summary>
		void AddZone(IMapZone zone)
		{
			// The two checks differ only in the type test. An item that is neither a MapZone nor a
			// MapZoneGroup matches neither, so it is always added.
			if (zone is MapZone
				 && zonesGrid.Rows.Any(row => zone.Equals(row.DataBoundItem)))
			{
				return;
			}

			if (zone is MapZoneGroup
				 && zonesGrid.Rows.Any(row => zone.Equals(row.DataBoundItem)))
			{
				return;
			}

			// Each row's values are the item itself and its ZoneName.
			zonesGrid.Rows.Add(zone, zone.ZoneName);
		}

		void RemoveZoneButtonClick(object sender, EventArgs e)
		{
			// Copied into a list first, because removing rows while walking SelectedRows would
			// change that collection mid-loop.
			var selectedRows = zonesGrid.SelectedRows.Where(r => r.DataBoundItem is IMapZone).ToList();
			foreach (var row in selectedRows)
			{
				zonesGrid.Rows.Remove(row);
			}
		}

		void ClearListButtonClick(object sender, EventArgs e)
		{
			// After clearing, ValidateOptions fails until a zone is added again.
			zonesGrid.Rows.Clear();
		}

		/// <summary>
		/// Every path ends by reloading the cached zone groups from the source; the early return
		/// skips that reload for a plain zone that is not in the grid.
		/// </summary>
		void ReportManagerZoneAdded(object sender, MapZoneEventArgs e)
		{
			// With a null e.Zone this check fails, and every later path reloads the cache.
			if (e.Zone != null
				 && zonesGrid.Rows.All(row => (row.DataBoundItem as MapZone).Equals(e.Zone) == false))
			{
				return;
			}

			if (_mapZoneGroups.Any(g => g.Zones.Any(z => z.Equals(e.Zone)))
				 && zonesGrid.Rows.All(row => (row.DataBoundItem as MapZone).Equals(e.Zone) == false))
			{
				_mapZoneGroups = CurrentMapZoneGroups;
				return;
			}

			if (_mapZoneGroups.Any(g => g.Zones.Any(z => z.Equals(e.Zone)) && g.Equals(e.Zone))
				 && zonesGrid.Rows.All(row => (row.DataBoundItem as MapZoneGroup).Equals(e.Zone) == false))
			{
				_mapZoneGroups = CurrentMapZoneGroups;
				return;
			}

			_mapZoneGroups = CurrentMapZoneGroups;
		}

		/// <summary>
		/// Mirrors ReportManagerZoneAdded, but compares only e.NewZone; the zone's earlier state is
		/// not consulted.
		/// </summary>
		void ReportManagerZoneChanged(object sender, MapZoneChangedEventArgs e)
		{
			if (e.NewZone != null
				 && zonesGrid.Rows.All(row => (row.DataBoundItem as MapZone).Equals(e.NewZone) == false))
			{
				return;
			}

			// Here the grid test sits inside the Any lambda, but both outcomes of this check
			// reload the cache, as does falling through.
			if (_mapZoneGroups.Any(g => g.Zones.Any(z => z.Equals(e.NewZone))
				&& zonesGrid.Rows.All(row => (row.DataBoundItem as MapZone).Equals(e.NewZone) == false)))
			{
				_mapZoneGroups = CurrentMapZoneGroups;
				return;
			}

			if (_mapZoneGroups.Any(g => g.Zones.Any(z => z.Equals(e.NewZone)) && g.Equals(e.NewZone))
				 && zonesGrid.Rows.All(row => (row.DataBoundItem as MapZoneGroup).Equals(e.NewZone) == false))
			{
				_mapZoneGroups = CurrentMapZoneGroups;
				return;
			}

			_mapZoneGroups = CurrentMapZoneGroups;
		}

		/// <summary>
		/// Same shape as ReportManagerZoneAdded, checking the removed zone against the grid and the
		/// cached groups.
		/// </summary>
		void ReportManagerZoneRemoved(object sender, MapZoneEventArgs e)
		{
			if (e.Zone != null
				 && zonesGrid.Rows.All(row => (row.DataBoundItem as MapZone).Equals(e.Zone) == false))
			{
				return;
			}

			// Taking this branch or falling through both reload the cache, so only the first check
			// changes the outcome.
			if (_mapZoneGroups.Any(g => g.Zones.Any(z => z.Equals(e.Zone))
				 && zonesGrid.Rows.All(row => (row.DataBoundItem as MapZone).Equals(e.Zone) == false)))
			{
				_mapZoneGroups = CurrentMapZoneGroups;
				return;
			}

			if (_mapZoneGroups.Any(g => g.Zones.Any(z => z.Equals(e.Zone)) && g.Equals(e.Zone))
				 && zonesGrid.Rows.All(row => (row.DataBoundItem as MapZoneGroup).Equals(e.Zone) == false))
			{
				_mapZoneGroups = CurrentMapZoneGroups;
				return;
			}

			_mapZoneGroups = CurrentMapZoneGroups;
		}

		#region Disposing
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Unsubscribes from the source's zone events so the source no longer keeps this view
			// alive; this runs only when components is not null.
			if (disposing && (components != null))
			{
				ReportManager.ZoneAdded -= ReportManagerZoneAdded;
				ReportManager.ZoneChanged -= ReportManagerZoneChanged;
				ReportManager.ZoneRemoved -= ReportManagerZoneRemoved;

				components.Dispose();
			}
			// The base class is disposed on both paths, including when disposing is false.
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZonesReportView));
			this.groupBox2 = new Telerik.WinControls.UI.RadGroupBox();
			this.onlyResultsCheckBox = new Telerik.WinControls.UI.RadCheckBox();
			this.label1 = new Telerik.WinControls.UI.RadLabel();
			this.groupByVehicleCheckBox = new Telerik.WinControls.UI.RadCheckBox();
			this.groupByZonesCheckBox = new Telerik.WinControls.UI.RadCheckBox();
			this.unvisitedCheckBox = new Telerik.WinControls.UI.RadCheckBox();
			this.groupBox1 = new Telerik.WinControls.UI.RadGroupBox();
			this.btnSelectVehicleColumns = new Telerik.WinControls.UI.RadButton();
			this.btnSelectZoneColumns = new Telerik.WinControls.UI.RadButton();
			this.zonesReportParamsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.zonesGrid = new Telerik.WinControls.UI.RadGridView();
			this.dynamicZoneToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.object_c612d857_6ce2_455b_a678_1a3df28378ed = new Telerik.WinControls.RootRadElement();
			this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
			this.timeBetweenVisits = new Telerik.WinControls.UI.RadDateTimePicker();
			this.filterByZoneCheckBox = new Telerik.WinControls.UI.RadCheckBox();
			this.clearListButton = new Telerik.WinControls.UI.RadButton();
			this.removeZoneButton = new Telerik.WinControls.UI.RadButton();
			this.addZoneButton = new Telerik.WinControls.UI.RadButton();
			this.paramsPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.onlyResultsCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupByVehicleCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupByZonesCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.unvisitedCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnSelectVehicleColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSelectZoneColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.zonesReportParamsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.zonesGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeBetweenVisits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterByZoneCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clearListButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removeZoneButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.addZoneButton)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.filterByZoneCheckBox);
			this.groupBox2.Controls.Add(this.timeBetweenVisits);
			this.groupBox2.Controls.Add(this.radLabel1);
			this.groupBox2.Controls.Add(this.onlyResultsCheckBox);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.groupByVehicleCheckBox);
			this.groupBox2.Controls.Add(this.groupByZonesCheckBox);
			this.groupBox2.Controls.Add(this.unvisitedCheckBox);
			this.groupBox2.HeaderText = "Report Param";
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(294, 177);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.Text = "Report Param";
			// 
			// onlyResultsCheckBox
			// 
			this.onlyResultsCheckBox.Location = new System.Drawing.Point(9, 96);
			this.onlyResultsCheckBox.Name = "onlyResultsCheckBox";
			// 
			// 
			// 
			this.onlyResultsCheckBox.RootElement.StretchVertically = true;
			((Telerik.WinControls.UI.RadCheckBoxElement)(this.onlyResultsCheckBox.GetChildAt(0))).Text = resources.GetString("onlyResultsCheckBox.Text");
			((Telerik.WinControls.Primitives.ToggleButtonPrimitive)(this.onlyResultsCheckBox.GetChildAt(0).GetChildAt(0))).ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
			((Telerik.WinControls.Primitives.ToggleButtonPrimitive)(this.onlyResultsCheckBox.GetChildAt(0).GetChildAt(0))).Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			((Telerik.WinControls.Primitives.TextPrimitive)(this.onlyResultsCheckBox.GetChildAt(0).GetChildAt(1))).Text = resources.GetString("onlyResultsCheckBox.Text");
			((Telerik.WinControls.Primitives.TextPrimitive)(this.onlyResultsCheckBox.GetChildAt(0).GetChildAt(1))).Alignment = System.Drawing.ContentAlignment.TopLeft;
			this.onlyResultsCheckBox.Size = new System.Drawing.Size(157, 18);
			this.onlyResultsCheckBox.TabIndex = 14;
			this.onlyResultsCheckBox.TabStop = false;
			this.onlyResultsCheckBox.Text = "Плановые точки построенных Маршрутов";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(9, 30);
			this.label1.Name = "label1";
			this.label1.RootElement.StretchVertically = true;
            this.label1.Text = resources.GetString("label1.Text");
			((Telerik.WinControls.Primitives.TextPrimitive)(this.label1.GetChildAt(0))).Text = resources.GetString("label1.Text");
			this.label1.Size = new System.Drawing.Size(264, 18);
			this.label1.TabIndex = 12;
			this.label1.TabStop = false;
			this.label1.Text = "Не посещённые геозоны за период отчета";
			this.label1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupByVehicleCheckBox
			// 
			this.groupByVehicleCheckBox.Location = new System.Drawing.Point(44, 73);
			this.groupByVehicleCheckBox.Name = "groupByVehicleCheckBox";
			// 
			// 
			// 
			this.groupByVehicleCheckBox.RootElement.StretchVertically = true;
            ((Telerik.WinControls.Primitives.ToggleButtonPrimitive)(this.groupByVehicleCheckBox.GetChildAt(0).GetChildAt(0))).ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            ((Telerik.WinControls.Primitives.TextPrimitive)(this.groupByVehicleCheckBox.GetChildAt(0).GetChildAt(1))).Text = resources.GetString("groupByVehicleCheckBox.Text");
			this.groupByVehicleCheckBox.Size = new System.Drawing.Size(158, 18);
			this.groupByVehicleCheckBox.TabIndex = 9;
			this.groupByVehicleCheckBox.TabStop = false;
			this.groupByVehicleCheckBox.Text = "Группировка по машинам";
			// 
			// groupByZonesCheckBox
			// 
			this.groupByZonesCheckBox.Location = new System.Drawing.Point(9, 50);
			this.groupByZonesCheckBox.Name = "groupByZonesCheckBox";
			// 
			// 
			// 
			this.groupByZonesCheckBox.RootElement.StretchVertically = true;
			((Telerik.WinControls.Primitives.ToggleButtonPrimitive)(this.groupByZonesCheckBox.GetChildAt(0).GetChildAt(0))).ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
			((Telerik.WinControls.Primitives.TextPrimitive)(this.groupByZonesCheckBox.GetChildAt(0).GetChildAt(1))).Text = resources.GetString("groupByZonesCheckBox.Text");
			this.groupByZonesCheckBox.Size = new System.Drawing.Size(139, 18);
			this.groupByZonesCheckBox.TabIndex = 9;
			this.groupByZonesCheckBox.TabStop = false;
			this.groupByZonesCheckBox.Text = "Группировать по геозонам";
			// 
			// unvisitedCheckBox
			// 
			this.unvisitedCheckBox.Location = new System.Drawing.Point(9, 144);
			this.unvisitedCheckBox.Name = "unvisitedCheckBox";
			// 
			// 
			// 
			this.unvisitedCheckBox.RootElement.StretchVertically = true;
            this.unvisitedCheckBox.Enabled = false;
            ((Telerik.WinControls.Primitives.ToggleButtonPrimitive)(this.unvisitedCheckBox.GetChildAt(0).GetChildAt(0))).ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
			((Telerik.WinControls.Primitives.TextPrimitive)(this.unvisitedCheckBox.GetChildAt(0).GetChildAt(1))).Text = resources.GetString("unvisitedCheckBox.Text");
			this.unvisitedCheckBox.Size = new System.Drawing.Size(157, 18);
			this.unvisitedCheckBox.TabIndex = 10;
			this.unvisitedCheckBox.TabStop = false;
			this.unvisitedCheckBox.Text = "Не посещённые геозоны";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnSelectVehicleColumns);
			this.groupBox1.Controls.Add(this.btnSelectZoneColumns);
			this.groupBox1.HeaderText = "Columns";
			this.groupBox1.Location = new System.Drawing.Point(8, 191);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(294, 58);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.Text = "Columns";
			// 
			// btnSelectVehicleColumns
			// 
			this.btnSelectVehicleColumns.Location = new System.Drawing.Point(146, 21);
			this.btnSelectVehicleColumns.Name = "btnSelectVehicleColumns";
			// 
			// 
			// 
			this.btnSelectVehicleColumns.RootElement.StretchVertically = true;
            this.btnSelectVehicleColumns.Text = resources.GetString("btnSelectVehicleColumns.Text");
			((Telerik.WinControls.Primitives.TextPrimitive)(this.btnSelectVehicleColumns.GetChildAt(0).GetChildAt(1))).Text = resources.GetString("btnSelectVehicleColumns.Text");
			this.btnSelectVehicleColumns.Size = new System.Drawing.Size(135, 23);
			this.btnSelectVehicleColumns.TabIndex = 7;
			this.btnSelectVehicleColumns.Text = "Machine columns...";
			this.btnSelectVehicleColumns.Click += new System.EventHandler(this.BtnSelectVehicleColumnsClick);
			// 
			// btnSelectZoneColumns
			// 
			this.btnSelectZoneColumns.Location = new System.Drawing.Point(5, 21);
			this.btnSelectZoneColumns.Name = "btnSelectZoneColumns";
			// 
			// 
			// 
			this.btnSelectZoneColumns.RootElement.StretchVertically = true;
            this.btnSelectZoneColumns.Text = resources.GetString("btnSelectZoneColumns.Text");
			((Telerik.WinControls.Primitives.TextPrimitive)(this.btnSelectZoneColumns.GetChildAt(0).GetChildAt(1))).Text = resources.GetString("btnSelectZoneColumns.Text");
			this.btnSelectZoneColumns.Size = new System.Drawing.Size(135, 23);
			this.btnSelectZoneColumns.TabIndex = 6;
			this.btnSelectZoneColumns.Text = "Zone columns...";
			this.btnSelectZoneColumns.Click += new System.EventHandler(this.BtnSelectZoneColumnsClick);
			// 
			// zonesGrid
			// 
			this.zonesGrid.EnableAlternatingRowColor = true;
			this.zonesGrid.Location = new System.Drawing.Point(6, 305);
			// 
			// 
			// 
			this.zonesGrid.MasterTemplate.AllowAddNewRow = false;
			this.zonesGrid.MasterTemplate.AutoGenerateColumns = false;
			this.zonesGrid.Name = "zonesGrid";
			// 
			// 
			// 
			this.zonesGrid.RootElement.StretchVertically = true;
            this.zonesGrid.Size = new System.Drawing.Size(294, 91);
			this.zonesGrid.TabIndex = 1;
			// 
			// radLabel1
			// 
			this.radLabel1.Location = new System.Drawing.Point(9, 119);
			this.radLabel1.Name = "radLabel1";
			this.radLabel1.RootElement.StretchVertically = true;
            this.radLabel1.Text = resources.GetString("radLabel1.Text");
			((Telerik.WinControls.Primitives.TextPrimitive)(this.radLabel1.GetChildAt(0))).Text = resources.GetString("radLabel1.Text");
			this.radLabel1.Size = new System.Drawing.Size(158, 18);
			this.radLabel1.TabIndex = 15;
			this.radLabel1.TabStop = false;
			this.radLabel1.Text = "Min Время посещения, s";
			// 
			// timeBetweenVisits
			// 
			this.timeBetweenVisits.CustomFormat = "HH:mm:ss";
			this.timeBetweenVisits.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.timeBetweenVisits.Location = new System.Drawing.Point(184, 119);
			this.timeBetweenVisits.Name = "timeBetweenVisits";
			// 
			// 
			// 
			this.timeBetweenVisits.RootElement.StretchVertically = true;
            this.timeBetweenVisits.ShowUpDown = true;
			this.timeBetweenVisits.Size = new System.Drawing.Size(100, 20);
			this.timeBetweenVisits.TabIndex = 16;
			this.timeBetweenVisits.TabStop = false;
			// 
			// filterByZoneCheckBox
			// 
			this.filterByZoneCheckBox.Location = new System.Drawing.Point(9, 96);
			this.filterByZoneCheckBox.Name = "filterByZoneCheckBox";
			// 
			// 
			// 
			this.filterByZoneCheckBox.RootElement.StretchVertically = true;
			this.filterByZoneCheckBox.Size = new System.Drawing.Size(178, 18);
			this.filterByZoneCheckBox.TabIndex = 17;
			this.filterByZoneCheckBox.TabStop = false;
			this.filterByZoneCheckBox.Text = "Учитывать заданные геозоны";
			this.filterByZoneCheckBox.Visible = false;
			// 
			// clearListButton
			// 
			this.clearListButton.Location = new System.Drawing.Point(153, 276);
			this.clearListButton.Name = "clearListButton";
			// 
			// 
			// 
			this.clearListButton.RootElement.StretchVertically = true;
            this.clearListButton.Text = resources.GetString("clearListButton.Text");
			((Telerik.WinControls.Primitives.TextPrimitive)(this.clearListButton.GetChildAt(0).GetChildAt(1))).Text = resources.GetString("clearListButton.Text");
			this.clearListButton.Size = new System.Drawing.Size(140, 23);
			this.clearListButton.TabIndex = 3;
			this.clearListButton.Text = "Clear List";
			this.clearListButton.Click += new System.EventHandler(this.ClearListButtonClick);
			// 
			// removeZoneButton
			// 
			this.removeZoneButton.Location = new System.Drawing.Point(85, 276);
			this.removeZoneButton.Name = "removeZoneButton";
			// 
			// 
			// 
			this.removeZoneButton.RootElement.StretchVertically = true;
            this.removeZoneButton.Text = resources.GetString("removeZoneButton.Text");
			((Telerik.WinControls.Primitives.TextPrimitive)(this.removeZoneButton.GetChildAt(0).GetChildAt(1))).Text = resources.GetString("removeZoneButton.Text");
			this.removeZoneButton.Size = new System.Drawing.Size(70, 23);
			this.removeZoneButton.TabIndex = 4;
			this.removeZoneButton.Text = "Remove";
			this.removeZoneButton.Click += new System.EventHandler(this.RemoveZoneButtonClick);
			// 
			// addZoneButton
			// 
			this.addZoneButton.Location = new System.Drawing.Point(5, 276);
			this.addZoneButton.Name = "addZoneButton";
			// 
			// 
			// 
			this.addZoneButton.RootElement.StretchVertically = true;
            this.addZoneButton.Text = resources.GetString("addZoneButton.Text");
			((Telerik.WinControls.Primitives.TextPrimitive)(this.addZoneButton.GetChildAt(0).GetChildAt(1))).Text = resources.GetString("addZoneButton.Text");
			this.addZoneButton.Size = new System.Drawing.Size(40, 23);
			this.addZoneButton.TabIndex = 5;
			this.addZoneButton.Text = "Add...";
			this.addZoneButton.Click += new System.EventHandler(this.AddZoneButtonClick);
			// 
			// paramsPanel
			// 
			this.paramsPanel.Controls.Add(this.addZoneButton);
			this.paramsPanel.Controls.Add(this.removeZoneButton);
			this.paramsPanel.Controls.Add(this.clearListButton);
			this.paramsPanel.Controls.Add(this.zonesGrid);
			this.paramsPanel.Controls.Add(this.groupBox1);
			this.paramsPanel.Controls.Add(this.groupBox2);
			this.paramsPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.paramsPanel.Size = new System.Drawing.Size(310, 400);
			// 
			// ZonesReportView
			// 
			this.Controls.Add(this.paramsPanel);
			this.Name = "ZonesReportView";
			this.Size = new System.Drawing.Size(304, 260);
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.onlyResultsCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupByVehicleCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupByZonesCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.unvisitedCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.btnSelectVehicleColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSelectZoneColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.zonesReportParamsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.zonesGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.object_c612d857_6ce2_455b_a678_1a3df28378ed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeBetweenVisits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterByZoneCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clearListButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removeZoneButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.addZoneButton)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
