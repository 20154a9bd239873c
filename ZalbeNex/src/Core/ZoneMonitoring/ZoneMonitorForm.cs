/*
 * Shows the zones held by ZoneMonitor in two lists and, under them, the visits of the zone
 * selected in either list. ZoneMonitor creates the form with itself as owner and then calls
 * FillZoneTables. FillZoneTables gives each zone formular one row per list, and each row's Tag
 * holds that zone's visit collection. Live position reports reach UpdateListView from the
 * monitor's worker. That method updates visit counts and colours on the UI thread. The Update
 * button runs a second worker that replays the day's tracks through ZoneMonitor.ProcessTracks and
 * refreshes the vehicle list when it finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZalbeNex.Controls;

using Telerik.WinControls.UI.Docking;

using ZalbeNex.Data.Vehicles;

using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace ZalbeNex.Core.ZoneMonitoring
{
    /// <summary>
    /// Dock panel with two zone lists, all zones and visited zones, over a vehicle list for the
    /// selected zone.
    /// </summary>
    public class ZoneMonitorForm : ToolWindow
    {
        /// <summary>
        /// The owning monitor. Its Zones are read when filling tables, and its Enabled flag and
        /// toolbar button are set on close. Its ProcessTracks runs in the update worker.
        /// </summary>
        private readonly ZoneMonitor _zoneMonitor;

        /// <summary>
        /// A row turns this colour once one of its zone's visits is dirty. Nothing in this file
        /// sets a row back to _unvisitedColor afterwards.
        /// </summary>
        private readonly Color _visitedColor;

        private readonly Color _unvisitedColor;

        private IContainer components;

        public TabControl tab;

        private TabPage tpAllZones;

        private TabPage tpVisitedZones;

        private ListViewExt lvZonesByGroups;

        private ColumnHeader colZone;

        private ColumnHeader colVisitCount;

        private SplitContainer splitContainer1;

        private ListViewExt lvTransport;

        private ColumnHeader colTransport;

        private ColumnHeader colBeginDateTime;

        private ListViewExt lvZonesByVisit;

        private ColumnHeader columnHeader3;

        private ColumnHeader columnHeader4;

        private ColumnHeader colEndDateTime;

        private ColumnHeader colInterval;

        private ToolStrip toolStrip1;

        private ToolStripButton updateToolStripButton;

        private ToolStripProgressBar updateProgressBar;

        /// <summary>
        /// WorkerReportsProgress is set in InitializeComponent and cancellation is not, so a
        /// started update always runs through every vehicle.
        /// </summary>
        private BackgroundWorker updateBackgroundWorker;

        public ZoneMonitorForm(ZoneMonitor zoneMonitorManager)
        {
            // The controls must exist before ZoneMonitor calls FillZoneTables right after this
            // constructor returns.
            InitializeComponent();

            _zoneMonitor = zoneMonitorManager;

            Load += ZoneMonitorForm_Load;

            _visitedColor = Color.FromArgb(211, 255, 192);

            _unvisitedColor = Color.Transparent;
        }

        /// <summary>
        /// Closing the panel unchecks the toolbar button so the two stay in step. The check event
        /// then sets Enabled to false once more, which is harmless.
        /// </summary>
        protected override void OnClosed(DockWindowEventArgs e)
        {
            // Disabling first makes the live worker loop stop polling before the button's check
            // event runs.
            _zoneMonitor.Enabled = false;

            _zoneMonitor.ZoneMonitorToolStripButton.Checked = false;

            base.OnClosed(e);
        }

        public void FillZoneTables()
        {
            if (_zoneMonitor == null)
            {
                return;
            }

            // When called from the monitor's MapZoneFiles setter, Zones is already the new
            // collection, with kept formulars carried over.
            ZoneFormularCollection zones = _zoneMonitor.Zones;

            if (zones == null)
            {
                return;
            }

            // A formular kept from earlier still holds its rows, so AddZoneFormular adds rows only
            // for zones that are new.
            for (int i = 0; i < zones.Count; i++)
            {
                ZoneFormular item = zones[i];

                AddZoneFormular(item);
            }
        }

        /// <summary>
        /// Takes the rows of a zone no longer watched out of the lists, and its visits out of the vehicles' list when
        /// they are shown there.
        /// </summary>
        public void RemoveZoneRows(ZoneFormular formular)
        {
            // Only the first shown visit is compared. If it belongs to this zone, the whole
            // vehicle list was filled from it and is cleared.
            if (lvTransport.Items.Count > 0 && formular.VisitedVehicles.Cast<object>().Contains(lvTransport.Items[0].Tag))
            {
                lvTransport.Items.Clear();
            }

            if (formular.AllZonesListViewItem != null)
            {
                formular.AllZonesListViewItem.Remove();
            }

            if (formular.VisitedZonesListViewItem != null)
            {
                formular.VisitedZonesListViewItem.Remove();
            }
        }

        /// <summary>
        /// Creates each row only if it is missing, so calling FillZoneTables again adds no
        /// duplicate rows.
        /// </summary>
        private void AddZoneFormular(ZoneFormular formular)
        {
            // First item
            if (formular.AllZonesListViewItem == null)
            {
                // The row joins its group before its list, which Mono asks of a row whose group is in no list.
                ListViewItem item1 = lvZonesByGroups.Items.Add(new ListViewItem(formular.MapZone.Name) { Group = formular.ListViewGroup });
                item1.BackColor = _unvisitedColor;

                item1.Group = formular.ListViewGroup;
                // Column 1 starts at "0". UpdateListView later overwrites SubItems[1] with the
                // visit count.
                item1.SubItems.Add("0");

                // UpdateVehiclesListView reads this Tag back as a VehicleFormularCollection to
                // fill the vehicle list.
                item1.Tag = formular.VisitedVehicles;

                formular.AllZonesListViewItem = item1;
            }
            // Second item
            if (formular.VisitedZonesListViewItem == null)
            {
                // The row joins its group before its list, which Mono asks of a row whose group is in no list.
                ListViewItem item2 = lvZonesByVisit.Items.Add(new ListViewItem(formular.MapZone.Name) { Group = formular.ListViewGroup });
                // Lets the visited-zones row's subitems keep their own style apart from the item's
                // colours.
                item2.UseItemStyleForSubItems = false;
                item2.BackColor = _unvisitedColor;

                item2.Group = formular.ListViewGroup;
                item2.SubItems.Add("0");

                // UpdateListView changes only BackColor, so the grey text stays after the zone is
                // visited.
                item2.ForeColor = Color.Gray;

                item2.Tag = formular.VisitedVehicles;

                formular.VisitedZonesListViewItem = item2;
            }
        }

        /// <summary>
        /// Takes the vehicles' tracks of the day into the zones' visits, in the background, with its progress.
        /// </summary>
        private void UpdateToolStripButtonClick(object sender, EventArgs e)
        {
            // The button stays disabled until RunWorkerCompleted, so RunWorkerAsync is never
            // called on a busy worker, which would throw.
            updateToolStripButton.Enabled = false;

            updateBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Marshals itself onto the UI thread, then re-reads each updated zone's vehicle
        /// collection.
        /// </summary>
        public void UpdateListView(ZoneFormularCollection updatedZones)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the calling worker until the UI thread has finished the update.
                Invoke(new MethodInvoker(delegate { UpdateListView(updatedZones); }));

                return;
            }

            foreach (ZoneFormular zone in updatedZones)
            {
                VehicleFormularCollection vehicles = zone.VisitedVehicles;

                if (vehicles == null)
                {
                    continue;
                }

                // don't update individual list view items
                lvZonesByGroups.BeginUpdate();
                lvZonesByVisit.BeginUpdate();

                // The count and colour change only when at least one visit is dirty. A zone whose
                // visits are all clean keeps its row as it is.
                bool isNeedUpdate = false;

                for (int i = 0; i < vehicles.Count; i++)
                {
                    VehicleFormular item = vehicles[i];

                    if (item != null)
                    {
                        if (item.IsDirty)
                        {
                            // Called for every dirty item, so the same collection may be converted
                            // several times in one pass.
                            vehicles.OnCollectionReadyConvert(vehicles);

                            isNeedUpdate = true;
                        }
                    }

                }

                if (isNeedUpdate)
                {
                    // update all related list view items
                    string visitCount = vehicles.Count.ToString();

                    if (zone.AllZonesListViewItem != null)
                    {
                        zone.AllZonesListViewItem.SubItems[1].Text = visitCount;
                        zone.AllZonesListViewItem.BackColor = _visitedColor;
                    }

                    if (zone.VisitedZonesListViewItem != null)
                    {
                        zone.VisitedZonesListViewItem.SubItems[1].Text = visitCount;
                        zone.VisitedZonesListViewItem.BackColor = _visitedColor;
                    }
                }

                // BeginUpdate and EndUpdate are paired inside the loop, so each zone's changes are
                // drawn separately.
                lvZonesByGroups.EndUpdate();
                lvZonesByVisit.EndUpdate();
            }
        }

        /// <summary>
        /// Refreshes the vehicle list only from the tab now shown. Rows without a group are
        /// skipped.
        /// </summary>
        private void UpdateBySelectedPage()
        {
            if (tab.SelectedTab == tpAllZones)
            {
                foreach (ListViewItem lvi in lvZonesByGroups.Items)
                {
                    if (lvi.Group != null)
                    {
                        if (lvi.Selected)
                        {
                            UpdateVehiclesListView(lvi);
                        }
                    }
                }
            }

            if (tab.SelectedTab == tpVisitedZones)
            {
                foreach (ListViewItem lvi in lvZonesByVisit.Items)
                {
                    if (lvi.Group != null)
                    {
                        if (lvi.Selected)
                        {
                            UpdateVehiclesListView(lvi);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The row's Tag holds the zone's vehicle collection. Items are re-indexed from 0 on each
        /// refresh, so the indexes match list order.
        /// </summary>
        private void UpdateVehiclesListView(ListViewItem zoneItem)
        {
            VehicleFormularCollection collection = zoneItem.Tag as VehicleFormularCollection;

            // A row whose Tag is not a visit collection leaves the vehicle list unchanged.
            if (collection == null)
            {
                return;
            }

            lvTransport.BeginUpdate();

            collection.OnCollectionReadyConvert(collection);

            // The list is rebuilt from the collection instead of being patched, so visits removed
            // or reordered since the last fill show correctly.
            lvTransport.Items.Clear();

            for (int i = 0; i < collection.Count; i++)
            {
                VehicleFormular item = collection[i];

                if (item != null)
                {
                    item.Index = i;
                    lvTransport.Items.Add(item.ListViewItem());
                }
            }

            lvTransport.EndUpdate();
        }

        private void TabSelectionChanged(TabControl sender, TabPage oldPage, TabPage newPage)
        {
            UpdateBySelectedPage();
        }

        private void ZonesByGroupsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is false on this list, so the loop handles at most one row.
            ListView listView = (ListView)sender;

            if (listView.SelectedItems.Count > 0)
            {
                ListView.SelectedListViewItemCollection selectedItems = listView.SelectedItems;

                foreach (ListViewItem lvi in selectedItems)
                {
                    UpdateVehiclesListView(lvi);
                }
            }
        }

        private void ZonesByVisitListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvZonesByVisit.SelectedItems.Count > 0)
            {
                // Only the first selected row is used, which is the only one since MultiSelect is
                // false.
                UpdateVehiclesListView(lvZonesByVisit.SelectedItems[0]);
            }
        }

        #region Background Worker Events

        private void UpdateBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread. ProcessTracks loads each track there and invokes the
            // UI thread for the visit and list updates.
            _zoneMonitor.ProcessTracks(updateBackgroundWorker);
        }

        private void UpdateBackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage is (i + 1) * 100 / vehicle count. For example, with 3 vehicles it
            // reports 33, 66 and 100.
            updateProgressBar.Value = e.ProgressPercentage;
        }

        private void UpdateBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Refreshes the vehicle list for the selected zone, because the replayed tracks may
            // have added visits to it.
            UpdateBySelectedPage();

            updateToolStripButton.Enabled = true;
        }

        #endregion

        /// <summary>
        /// Sorting runs on Load rather than in the constructor: first the default sort, then a sort
        /// on the visit count column.
        /// </summary>
        private void ZoneMonitorForm_Load(object sender, EventArgs e)
        {
            lvZonesByGroups.ListViewItemSorter = new ListViewColumnSorter();
            lvZonesByGroups.NumericItemSorter = new ListViewColumnSorterInt();

            lvZonesByVisit.ListViewItemSorter = new ListViewColumnSorter();
            lvZonesByVisit.NumericItemSorter = new ListViewColumnSorterInt();

            lvZonesByGroups.Sort();
            lvZonesByGroups.Sort(1);
            lvZonesByVisit.Sort();
            lvZonesByVisit.Sort(1);
        }

        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here. The monitor and its worker are disposed
            // by ZoneMonitor.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tpAllZones = new Crownwood.DotNetMagic.Controls.TabPage();
            this.lvZonesByGroups = new ZalbeNex.Controls.ListViewExt();
            this.colZone = new System.Windows.Forms.ColumnHeader();
            this.colVisitCount = new System.Windows.Forms.ColumnHeader();
            this.tpVisitedZones = new Crownwood.DotNetMagic.Controls.TabPage();
            this.lvZonesByVisit = new ZalbeNex.Controls.ListViewExt();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.tab = new Crownwood.DotNetMagic.Controls.TabControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lvTransport = new ZalbeNex.Controls.ListViewExt();
            this.colTransport = new System.Windows.Forms.ColumnHeader();
            this.colBeginDateTime = new System.Windows.Forms.ColumnHeader();
            this.colEndDateTime = new System.Windows.Forms.ColumnHeader();
            this.colInterval = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.updateToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.updateProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.updateBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.tpAllZones.SuspendLayout();
            this.tpVisitedZones.SuspendLayout();
            this.tab.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpAllZones
            // 
            this.tpAllZones.Controls.Add(this.lvZonesByGroups);
            this.tpAllZones.Location = new System.Drawing.Point(1, 25);
            this.tpAllZones.Name = "tpAllZones";
            this.tpAllZones.Selected = false;
            this.tpAllZones.Size = new System.Drawing.Size(272, 477);
            this.tpAllZones.TabIndex = 0;
            this.tpAllZones.Title = "Geozones";
            // 
            // lvZonesByGroups
            // 
            this.lvZonesByGroups.AllowColumnReorder = true;
            this.lvZonesByGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colZone,
            this.colVisitCount});
            this.lvZonesByGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvZonesByGroups.FullRowSelect = true;
            this.lvZonesByGroups.GridLines = true;
            this.lvZonesByGroups.HideSelection = false;
            this.lvZonesByGroups.Location = new System.Drawing.Point(0, 0);
            this.lvZonesByGroups.MultiSelect = false;
            this.lvZonesByGroups.Name = "lvZonesByGroups";
            this.lvZonesByGroups.ShowGroups = false;
            this.lvZonesByGroups.Size = new System.Drawing.Size(272, 477);
            this.lvZonesByGroups.TabIndex = 0;
            this.lvZonesByGroups.UseCompatibleStateImageBehavior = false;
            this.lvZonesByGroups.View = System.Windows.Forms.View.Details;
            this.lvZonesByGroups.SelectedIndexChanged += new System.EventHandler(this.ZonesByGroupsListView_SelectedIndexChanged);
            // 
            // colZone
            // 
            this.colZone.Text = "Zone";
            this.colZone.Width = 175;
            // 
            // colVisitCount
            // 
            this.colVisitCount.Text = "Visit Count";
            this.colVisitCount.Width = 75;
            // 
            // tpVisitedZones
            // 
            this.tpVisitedZones.Controls.Add(this.lvZonesByVisit);
            this.tpVisitedZones.Location = new System.Drawing.Point(1, 25);
            this.tpVisitedZones.Name = "tpVisitedZones";
            this.tpVisitedZones.Selected = false;
            this.tpVisitedZones.Size = new System.Drawing.Size(272, 493);
            this.tpVisitedZones.TabIndex = 1;
            this.tpVisitedZones.Title = "Visited Zones";
            // 
            // lvZonesByVisit
            // 
            this.lvZonesByVisit.AllowColumnReorder = true;
            this.lvZonesByVisit.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.lvZonesByVisit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvZonesByVisit.FullRowSelect = true;
            this.lvZonesByVisit.GridLines = true;
            this.lvZonesByVisit.HideSelection = false;
            this.lvZonesByVisit.Location = new System.Drawing.Point(0, 0);
            this.lvZonesByVisit.MultiSelect = false;
            this.lvZonesByVisit.Name = "lvZonesByVisit";
            this.lvZonesByVisit.ShowGroups = false;
            this.lvZonesByVisit.Size = new System.Drawing.Size(272, 493);
            this.lvZonesByVisit.TabIndex = 0;
            this.lvZonesByVisit.UseCompatibleStateImageBehavior = false;
            this.lvZonesByVisit.View = System.Windows.Forms.View.Details;
            this.lvZonesByVisit.SelectedIndexChanged += new System.EventHandler(this.ZonesByVisitListView_SelectedIndexChanged);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Zone";
            this.columnHeader3.Width = 175;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Visit Count";
            this.columnHeader4.Width = 75;
            // 
            // tab
            // 
            this.tab.Appearance = Crownwood.DotNetMagic.Controls.VisualAppearance.MultiDocument;
            this.tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab.HotTrack = true;
            this.tab.IDEPixelArea = true;
            this.tab.IDEPixelBorder = true;
            this.tab.Location = new System.Drawing.Point(0, 0);
            this.tab.Name = "tab";
            this.tab.Size = new System.Drawing.Size(48, 53);
            this.tab.TabIndex = 1;
            this.tab.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
            this.tpAllZones,
            this.tpVisitedZones});
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lvTransport);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tab);
            this.splitContainer1.Size = new System.Drawing.Size(275, 567);
            this.splitContainer1.SplitterDistance = 142;
            this.splitContainer1.TabIndex = 2;
            // 
            // lvTransport
            // 
            this.lvTransport.AllowColumnReorder = true;
            this.lvTransport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTransport,
            this.colBeginDateTime,
            this.colEndDateTime,
            this.colInterval});
            this.lvTransport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTransport.FullRowSelect = true;
            this.lvTransport.GridLines = true;
            this.lvTransport.HideSelection = false;
            this.lvTransport.Location = new System.Drawing.Point(0, 0);
            this.lvTransport.MultiSelect = false;
            this.lvTransport.Name = "lvTransport";
            this.lvTransport.ShowGroups = false;
            this.lvTransport.Size = new System.Drawing.Size(275, 142);
            this.lvTransport.TabIndex = 1;
            this.lvTransport.UseCompatibleStateImageBehavior = false;
            this.lvTransport.View = System.Windows.Forms.View.Details;
            // 
            // colTransport
            // 
            this.colTransport.Text = "Transport";
            this.colTransport.Width = 100;
            // 
            // colBeginDateTime
            // 
            this.colBeginDateTime.Text = "Begin Date Time";
            this.colBeginDateTime.Width = 150;
            // 
            // colEndDateTime
            // 
            this.colEndDateTime.Text = "End Date Time";
            this.colEndDateTime.Width = 150;
            // 
            // colInterval
            // 
            this.colInterval.Text = "Interval";
            this.colInterval.Width = 75;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateToolStripButton,
            this.updateProgressBar});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(275, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // updateToolStripButton
            // 
            this.updateToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.updateToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.updateToolStripButton.Name = "updateToolStripButton";
            this.updateToolStripButton.Size = new System.Drawing.Size(50, 27);
            this.updateToolStripButton.Text = "Update";
            this.updateToolStripButton.Click += new System.EventHandler(this.UpdateToolStripButtonClick);
            // 
            // updateProgressBar
            // 
            this.updateProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.updateProgressBar.Name = "updateProgressBar";
            this.updateProgressBar.Size = new System.Drawing.Size(100, 22);
            // 
            // updateBackgroundWorker
            // 
            this.updateBackgroundWorker.WorkerReportsProgress = true;
            this.updateBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.UpdateBackgroundWorkerDoWork);
            this.updateBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.UpdateBackgroundWorkerProgressChanged);
            this.updateBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.UpdateBackgroundWorkerRunWorkerCompleted);
            // 
            // ZoneMonitorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(275, 592);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ZoneMonitorForm";
            this.Text = "Zone Monitor";
            this.tpAllZones.ResumeLayout(false);
            this.tpVisitedZones.ResumeLayout(false);
            this.tab.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
