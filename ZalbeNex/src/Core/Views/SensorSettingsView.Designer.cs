using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors;

namespace ZalbeNex.Core.Views
{
	partial class SensorSettingsView 
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition2 = new Telerik.WinControls.UI.TableViewDefinition();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tcVehicleSensors = new Telerik.WinControls.UI.RadPageView();
            this.tpAnalogInputs = new Telerik.WinControls.UI.RadPageViewPage();
            this.ainRadGridView = new Telerik.WinControls.UI.RadGridView();
            this.analogSensorCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tpDigitalInputs = new Telerik.WinControls.UI.RadPageViewPage();
            this.dinRadGridView = new Telerik.WinControls.UI.RadGridView();
            this.digitalSensorCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tpExtraSensors = new Telerik.WinControls.UI.RadPageViewPage();
            this.extraSensorsPanel = new System.Windows.Forms.Panel();
            this.tsExtraSensors = new System.Windows.Forms.ToolStrip();
            this.extraSensorsToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.tsbAddSensor = new System.Windows.Forms.ToolStripButton();
            this.tsbRemoveSensor = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.tcVehicleSensors)).BeginInit();
            this.tcVehicleSensors.SuspendLayout();
            this.tpAnalogInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ainRadGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.analogSensorCollectionBindingSource)).BeginInit();
            this.tpDigitalInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dinRadGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitalSensorCollectionBindingSource)).BeginInit();
            this.tpExtraSensors.SuspendLayout();
            this.extraSensorsPanel.SuspendLayout();
            this.tsExtraSensors.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcVehicleSensors
            // 
            this.tcVehicleSensors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcVehicleSensors.ItemSize = new System.Drawing.SizeF(50F, 23F);
            this.tcVehicleSensors.Location = new System.Drawing.Point(6, 6);
            this.tcVehicleSensors.Name = "tcVehicleSensors";
            this.tcVehicleSensors.Pages.AddRange(new Telerik.WinControls.UI.RadPageViewPage[] {
            this.tpAnalogInputs,
            this.tpDigitalInputs,
            this.tpExtraSensors});
            this.tcVehicleSensors.SelectedPage = this.tpDigitalInputs;
            this.tcVehicleSensors.Size = new System.Drawing.Size(404, 466);
            this.tcVehicleSensors.StripAlignment = Telerik.WinControls.UI.StripViewAlignment.Top;
            this.tcVehicleSensors.TabIndex = 0;
            this.tcVehicleSensors.Text = "tcVehicleSensors";
            // 
            // tpAnalogInputs
            // 
            this.tpAnalogInputs.Controls.Add(this.ainRadGridView);
            this.tpAnalogInputs.ItemSize = new System.Drawing.SizeF(66F, 23F);
            this.tpAnalogInputs.Location = new System.Drawing.Point(10, 30);
            this.tpAnalogInputs.Name = "tpAnalogInputs";
            this.tpAnalogInputs.Size = new System.Drawing.Size(383, 424);
            this.tpAnalogInputs.Text = "Analog Inputs";
            // 
            // ainRadGridView
            // 
            this.ainRadGridView.BackColor = System.Drawing.SystemColors.Control;
            this.ainRadGridView.BindingContext = new System.Windows.Forms.BindingContext();
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            this.ainRadGridView.DefaultDataGridViewCellStyle = dataGridViewCellStyle1;
            this.ainRadGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ainRadGridView.FilterMenuAction = Telerik.WinControls.UI.RadFilterMenuAction.None;
            this.ainRadGridView.MasterGridViewTemplate.AllowAddNewRow = false;
            this.ainRadGridView.MasterGridViewTemplate.AllowColumnHeaderContextMenu = false;
            this.ainRadGridView.MasterGridViewTemplate.AllowColumnReorder = false;
            this.ainRadGridView.MasterGridViewTemplate.AllowCutPaste = false;
            this.ainRadGridView.MasterGridViewTemplate.AllowDeleteRow = false;
            this.ainRadGridView.MasterGridViewTemplate.AllowEditRow = false;
            this.ainRadGridView.MasterGridViewTemplate.AllowMoveColumn = false;
            this.ainRadGridView.MasterGridViewTemplate.AllowRowResize = false;
            this.ainRadGridView.MasterGridViewTemplate.AllowSearchRow = true;
            this.ainRadGridView.MasterGridViewTemplate.AllowSearching = false;
            this.ainRadGridView.MasterGridViewTemplate.AllowSorting = false;
            this.ainRadGridView.MasterGridViewTemplate.EnableFiltering = true;
            this.ainRadGridView.MasterGridViewTemplate.EnableGrouping = false;
            this.ainRadGridView.MasterGridViewTemplate.ShowColumnHeaders = false;
            this.ainRadGridView.MasterGridViewTemplate.ShowFilteringRow = false;
            this.ainRadGridView.MasterGridViewTemplate.ShowHeaderCellButtons = true;
            this.ainRadGridView.MasterGridViewTemplate.ShowRowHeaderColumn = false;
            this.ainRadGridView.MasterGridViewTemplate.ViewDefinition = tableViewDefinition1;
            this.ainRadGridView.Name = "ainRadGridView";
            this.ainRadGridView.ReadOnly = true;
            this.ainRadGridView.ShowGroupPanel = false;
            this.ainRadGridView.Size = new System.Drawing.Size(383, 424);
            this.ainRadGridView.TabIndex = 2;
            this.ainRadGridView.CommandCellClick += new System.EventHandler(this.AinRadGridViewCommandCellClick);
            // 
            // analogSensorCollectionBindingSource
            // 
            this.analogSensorCollectionBindingSource.DataSource = typeof(ZalbeNex.Data.DeviceProfiles.Sensors.Analog.AnalogSensor);
            // 
            // tpDigitalInputs
            // 
            this.tpDigitalInputs.Controls.Add(this.dinRadGridView);
            this.tpDigitalInputs.ItemSize = new System.Drawing.SizeF(64F, 23F);
            this.tpDigitalInputs.Location = new System.Drawing.Point(10, 30);
            this.tpDigitalInputs.Name = "tpDigitalInputs";
            this.tpDigitalInputs.Size = new System.Drawing.Size(383, 424);
            this.tpDigitalInputs.Text = "Digital Inputs";
            // 
            // dinRadGridView
            // 
            this.dinRadGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dinRadGridView.BackColor = System.Drawing.SystemColors.Control;
            this.dinRadGridView.BindingContext = new System.Windows.Forms.BindingContext();
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            this.dinRadGridView.DefaultDataGridViewCellStyle = dataGridViewCellStyle2;
            this.dinRadGridView.FilterMenuAction = Telerik.WinControls.UI.RadFilterMenuAction.None;
            this.dinRadGridView.MasterGridViewTemplate.AllowAddNewRow = false;
            this.dinRadGridView.MasterGridViewTemplate.AllowColumnHeaderContextMenu = false;
            this.dinRadGridView.MasterGridViewTemplate.AllowColumnReorder = false;
            this.dinRadGridView.MasterGridViewTemplate.AllowCutPaste = false;
            this.dinRadGridView.MasterGridViewTemplate.AllowDeleteRow = false;
            this.dinRadGridView.MasterGridViewTemplate.AllowEditRow = false;
            this.dinRadGridView.MasterGridViewTemplate.AllowMoveColumn = false;
            this.dinRadGridView.MasterGridViewTemplate.AllowRowResize = false;
            this.dinRadGridView.MasterGridViewTemplate.AllowSearchRow = true;
            this.dinRadGridView.MasterGridViewTemplate.AllowSearching = false;
            this.dinRadGridView.MasterGridViewTemplate.AllowSorting = false;
            this.dinRadGridView.MasterGridViewTemplate.EnableFiltering = true;
            this.dinRadGridView.MasterGridViewTemplate.EnableGrouping = false;
            this.dinRadGridView.MasterGridViewTemplate.ShowColumnHeaders = false;
            this.dinRadGridView.MasterGridViewTemplate.ShowFilteringRow = false;
            this.dinRadGridView.MasterGridViewTemplate.ShowHeaderCellButtons = true;
            this.dinRadGridView.MasterGridViewTemplate.ShowRowHeaderColumn = false;
            this.dinRadGridView.MasterGridViewTemplate.ViewDefinition = tableViewDefinition2;
            this.dinRadGridView.Name = "dinRadGridView";
            this.dinRadGridView.ReadOnly = true;
            this.dinRadGridView.ShowGroupPanel = false;
            this.dinRadGridView.Size = new System.Drawing.Size(383, 424);
            this.dinRadGridView.TabIndex = 2;
            // 
            // digitalSensorCollectionBindingSource
            // 
            this.digitalSensorCollectionBindingSource.DataSource = typeof(ZalbeNex.Data.DeviceProfiles.Sensors.Digital.DigitalSensor);
            // 
            // tpExtraSensors
            // 
            this.tpExtraSensors.Controls.Add(this.extraSensorsPanel);
            this.tpExtraSensors.ItemSize = new System.Drawing.SizeF(71F, 23F);
            this.tpExtraSensors.Location = new System.Drawing.Point(10, 30);
            this.tpExtraSensors.Name = "tpExtraSensors";
            this.tpExtraSensors.Size = new System.Drawing.Size(383, 424);
            this.tpExtraSensors.Text = "Extra Sensors";
            // 
            // extraSensorsPanel
            // 
            this.extraSensorsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.extraSensorsPanel.Controls.Add(this.tsExtraSensors);
            this.extraSensorsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extraSensorsPanel.Location = new System.Drawing.Point(0, 0);
            this.extraSensorsPanel.Name = "extraSensorsPanel";
            this.extraSensorsPanel.Size = new System.Drawing.Size(383, 424);
            this.extraSensorsPanel.TabIndex = 0;
            // 
            // tsExtraSensors
            // 
            this.tsExtraSensors.Dock = System.Windows.Forms.DockStyle.Top;
            this.tsExtraSensors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.extraSensorsToolStripComboBox,
            this.tsbAddSensor,
            this.tsbRemoveSensor});
            this.tsExtraSensors.Location = new System.Drawing.Point(0, 100);
            this.tsExtraSensors.Name = "tsExtraSensors";
            this.tsExtraSensors.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tsExtraSensors.Size = new System.Drawing.Size(383, 25);
            this.tsExtraSensors.Stretch = true;
            this.tsExtraSensors.TabIndex = 4;
            // 
            // extraSensorsToolStripComboBox
            // 
            this.extraSensorsToolStripComboBox.AutoSize = false;
            this.extraSensorsToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.extraSensorsToolStripComboBox.Name = "extraSensorsToolStripComboBox";
            this.extraSensorsToolStripComboBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.extraSensorsToolStripComboBox.Size = new System.Drawing.Size(240, 23);
            this.extraSensorsToolStripComboBox.Sorted = true;
            this.extraSensorsToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.ExtraSensorsToolStripComboBoxSelectedIndexChanged);
            // 
            // tsbAddSensor
            // 
            this.tsbAddSensor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddSensor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAddSensor.Name = "tsbAddSensor";
            this.tsbAddSensor.Size = new System.Drawing.Size(34, 34);
            this.tsbAddSensor.ToolTipText = "Add new sensor";
            this.tsbAddSensor.Click += new System.EventHandler(this.AddSensorToolStripButtonClick);
            // 
            // tsbRemoveSensor
            // 
            this.tsbRemoveSensor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRemoveSensor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbRemoveSensor.Name = "tsbRemoveSensor";
            this.tsbRemoveSensor.Size = new System.Drawing.Size(34, 34);
            this.tsbRemoveSensor.ToolTipText = "Remove selected sensor";
            this.tsbRemoveSensor.Click += new System.EventHandler(this.DeleteSensorToolStripButtonClick);
            // 
            // SensorSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tcVehicleSensors);
            this.Name = "SensorSettingsView";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.Size = new System.Drawing.Size(416, 478);
            ((System.ComponentModel.ISupportInitialize)(this.tcVehicleSensors)).EndInit();
            this.tcVehicleSensors.ResumeLayout(false);
            this.tpAnalogInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ainRadGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.analogSensorCollectionBindingSource)).EndInit();
            this.tpDigitalInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dinRadGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitalSensorCollectionBindingSource)).EndInit();
            this.tpExtraSensors.ResumeLayout(false);
            this.extraSensorsPanel.ResumeLayout(false);
            this.extraSensorsPanel.PerformLayout();
            this.tsExtraSensors.ResumeLayout(false);
            this.tsExtraSensors.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		private Telerik.WinControls.UI.RadPageView tcVehicleSensors;
		private Telerik.WinControls.UI.RadPageViewPage tpAnalogInputs;
		private Telerik.WinControls.UI.RadPageViewPage tpDigitalInputs;
        private Telerik.WinControls.UI.RadPageViewPage tpExtraSensors;
		private System.Windows.Forms.Panel extraSensorsPanel;
		private System.Windows.Forms.ToolStrip tsExtraSensors;
		private System.Windows.Forms.ToolStripComboBox extraSensorsToolStripComboBox;
		private System.Windows.Forms.ToolStripButton tsbAddSensor;
		private System.Windows.Forms.ToolStripButton tsbRemoveSensor;
        private Telerik.WinControls.UI.RadGridView ainRadGridView;
        private BindingSource analogSensorCollectionBindingSource;
        private BindingSource digitalSensorCollectionBindingSource;
        private Telerik.WinControls.UI.RadGridView dinRadGridView;
	}
}
