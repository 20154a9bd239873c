/*
 * Shows vehicles in a dockable tool window as tabbed XPTable grids. One tab holds every vehicle,
 * and each non-empty car group gets a tab of its own; every row keeps its Vehicle in Tag. Init
 * builds the tabs through AddGroupPage, FillTable or FillGroupTable and InitTable, then attaches
 * the caller's handlers, and moving a tab writes the group order back to settings. Mouse-down and
 * selection store the clicked row in _currentRow, which every context-menu action reads. A toolbar
 * text box jumps to a vehicle by plate, and monitor mode runs ObjectMonitorState updates on a
 * background thread paced by a 15-second timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using NLog;
using ZalbeNex.Core.GSM;
using ZalbeNex.Common;
using ZalbeNex.Core.Login;
using ZalbeNex.Core.Other;
using ZalbeNex.Core.Properties;
using ZalbeNex.Core.UI;
using ZalbeNex.Core.UI.Car;
using ZalbeNex.Core.UI.VehicleTrackingData;
using ZalbeNex.Data;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Controls;
using ZalbeNex.UI;
using ZalbeNex.SkywaveMessaging;
using ZalbeNex.SkywaveMessaging.ViewModel;
using ZalbeNex.SkywaveMessaging.Views;
using Scout.Common.Data;
using Scout.Common.Libraries.Utils;
using Scout.Common.Protocols.Enums;
using Scout.Common.Security.Authorization.Static;
using ScoutServer.Core.Entities;
using Telerik.WinControls.UI.Docking;
using XPTable.Events;
using XPTable.Models;
using Timer = System.Timers.Timer;
using Image = System.Drawing.Image;
using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;
using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

namespace ZalbeNex.Core.CurrentData
{
    public partial class CurrentDataForm : ToolWindow
    {
        /// <summary>
        /// The form's log: the notes that could not be loaded.
        /// </summary>
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set by GridMouseDown and GridSelectionChanged and read by every context-menu handler.
        /// Most handlers cast its Tag straight to Vehicle, so the row must hold a vehicle. It is
        /// null until the first selection; only the Skywave handler checks for that.
        /// </summary>
        private Row _currentRow;
        /// <summary>
        /// The collection SaveGroupsConfig writes back. Init replaces it, so a save before Init
        /// would write the placeholder collection built in the constructor.
        /// </summary>
        private CarsGroupCollection _groups;

        /// <summary>
        /// System.Timers.Timer, so Elapsed fires on a thread-pool thread rather than the UI thread.
        /// It starts disabled and is only enabled by the monitor-mode button or menu items.
        /// </summary>
        readonly Timer _taskTimer;
        readonly GisManager _gisManager;
        /// <summary>
        /// Handed to each VehicleTrackingForm opened by the day-route menu item.
        /// </summary>
        readonly BuildRouteDelegate _buildRoute;
        double _oldLat;
        double _oldLon;
        /// <summary>
        /// Read by the SMS menu items and by GridContextMenuStripOpening, none of which check it
        /// for null.
        /// </summary>
        private SmsTranslator _smsTranslator;

        #region Event

        /// <summary>
        /// Raised from GridSelectionChanged with the row index of the selected vehicle in the main
        /// grid, even when the selection was made on a group tab.
        /// </summary>
        public event SelectedRowChangedHandler SelectedRowChanged;

        public SmsTranslator SmsTranslator
        {
            get { return _smsTranslator; }
            set { _smsTranslator = value; }
        }

        #endregion

        #region Construct

        /// <summary>
        /// Height is set before InitializeComponent so the designer layout is applied inside a
        /// 300-pixel panel. The group collection built here is a placeholder until Init replaces
        /// it.
        /// </summary>
        public CurrentDataForm(BuildRouteDelegate aBuildRouteDelegate, SmsTranslator smsTranslator, GisManager gisManager)
        {
            Height = 300;
            InitializeComponent();

            _gisManager = gisManager;
            _buildRoute = aBuildRouteDelegate;
            SmsTranslator = smsTranslator;

            _groups = new CarsGroupCollection( Settings.Default.All );

            // 15000 ms interval: with monitor mode on, the watched objects are refreshed about
            // every 15 seconds, plus however long each refresh takes.
            _taskTimer = new Timer(15000) { Enabled = false,};
            // Elapsed runs TaskTimerTick on a pool thread, which is why the worker reaches the tab
            // control through Invoke.
            _taskTimer.Elapsed += TaskTimerTick;
        }

        #endregion

        /// <summary>
        /// Builds one tab holding a fresh XPTable grid whose columns come from
        /// TableSettings.DefaultColumns. Each column keeps its TableColumnSettings in Tag so
        /// InitTable can match it by Name later.
        /// </summary>
        private Table AddGroupPage(string name)
        {

            // Every page's grid gets the same Name. Handlers find their grid through sender or
            // tab.SelectedTab, never by this name.
            var grid1 = new Table() { Name = "grid1", Dock = DockStyle.Fill };

            // Only this handler attaches the context menu, so the menu appears only after a row
            // has been clicked with a selection.
            grid1.MouseDown += GridMouseDown;

            // Selection drives _currentRow and SelectedRowChanged for every tab, not only the main
            // one.
            grid1.SelectionChanged += GridSelectionChanged;

            var tableModel1 = new TableModel();
            var columnModel = new ColumnModel();

            foreach (var setting in TableSettings.DefaultColumns)
            {

                Column column;

                // Unknown type names fall back to a plain text column, so a bad saved TypeName
                // never leaves the column null.
                switch (setting.TypeName)
                {
                    case "IconTextColumn":
                        column = new IconTextColumn {Text = setting.Text};
                        break;
                    case "NumberColumn":
                        column = new NumberColumn { Text = setting.Text };
                        break;
                    case "TextColumn":
                        column = new TextColumn {Text = setting.Text};
                        break;
                   
                    default:
                        column = new TextColumn {Text = setting.Text};
                        break;
                }

                // These are the defaults. InitTable later overwrites them with a group's own
                // settings where the group has any.
                column.DisplayIndex = setting.DisplayIndex;
                column.Width = setting.Width;
                column.Visible = setting.Visible;
                columnModel.Columns.Add(column);
                // InitTable skips any column whose Tag is not a TableColumnSettings, so this Tag
                // must stay set.
                column.Tag = setting;
            }

            // Seeds one empty row; the Fill methods clear the rows before adding real data.
            tableModel1.Rows.Add(new Row());

            grid1.TableModel = tableModel1;

            // Column tooltips are on for every generated grid.
            columnModel.TooltipsVisible = true;

            grid1.ColumnModel = columnModel;

            // Generated tabs cannot be closed by the user.
            var page1 = new TabPage(name, grid1) {Closable = false};

            // Pages are appended, so the order of AddGroupPage calls is the initial tab order.
            // SaveGroupsConfig turns that order into SortOrder values.
            tab.TabPages.Add(page1);

            return grid1;
        }

        /// <summary>
        /// Builds the "all" tab first, then one tab per non-empty group in SortOrder order.
        /// TabPageMoved is subscribed only after every page is added, so adding pages does not
        /// trigger a save.
        /// </summary>
        public void Init(CarsGroupCollection groups, VehicleCollection vehicles, EventHandler onGridClick, EventHandler onGridDoubleClick,
            SelectTabHandler onTabIndexChanged)
        {
            // Later tab moves save this collection, so it must be the same instance the groups on
            // the tabs come from.
            this._groups = groups;
            
            // Reassigns the grid field from the designer's table to the new all-vehicles table.
            // Everything below, including the caller's click handlers and the search box, then
            // works on this table.
            grid = AddGroupPage("Все");


            // Ascending SortOrder; OrderBy is stable, so groups with equal SortOrder keep their
            // collection order.
            foreach ( var group in groups.OrderBy(o => o.SortOrder))
            {
                // Groups with no vehicles get no tab, so tab indices do not line up with group
                // positions.
                if (group.Vehicles.Count() == 0)
                {
                    continue;
                }
                Table table = AddGroupPage(group.Name);
                // SaveGroupsConfig reads the group back from this Tag to store tab order.
                table.Tag = group;

                // Applies the group's column layout before the rows are filled.
                InitTable(table, group);

                FillGroupTable(table, group);

                // Repeats the per-row invalidation inside one update batch now that the columns
                // are final.
                table.BeginUpdate();

                foreach (Row row in table.TableModel.Rows)
                {
                    Invalidator.Invalidate(null, row, table);
                }

                table.EndUpdate();
            }

            tab.TabPageMoved += TabPageMoved;

            // The all-vehicles tab is filled from the vehicles argument, not from the groups, so
            // it can list vehicles that belong to no group.
            FillTable(grid, vehicles);
            // A null group means the column defaults stored in each column's Tag are used.
            InitTable(grid, null);
        
            // The caller's click handlers are attached only to the all-vehicles grid; group grids
            // do not raise them.
            grid.Click += onGridClick;

            grid.DoubleClick += onGridDoubleClick;

            // Tab switches are forwarded to the caller's handler.
            tab.SelectionChanged += onTabIndexChanged;
        }


        /// <summary>
        /// The grid is hidden and updates are batched while every row is invalidated, so a large
        /// group repaints only once.
        /// </summary>
        private static void FillGroupTable(Table table, CarGroup group)
        {
            // Drops the empty seed row that AddGroupPage added.
            table.TableModel.Rows.Clear();
            
            foreach (var car in group.Vehicles)
            {
                var row = new Row { Tag = car };
                table.TableModel.Rows.Add(row);
            }

            table.Visible = false;
            table.BeginUpdate();
            foreach (Row row in table.TableModel.Rows)
            {
                Invalidator.Invalidate(null, row, table);
            }
            table.EndUpdate();
            table.Visible = true;
            // Requests a repaint now that the grid is visible again.
            table.Invalidate();
        }

        /// <summary>
        /// Applies visibility, width and order per column. Group settings come first in the
        /// concatenation, so they win over defaults. First throws if a default column's Name is
        /// missing from both lists.
        /// </summary>
        private static void InitTable(Table table, CarGroup group)
        {
            // Works by position in the column collection, so index 0 is whatever column is first
            // in that collection at the time of the call.
            var columnModel = table.ColumnModel;

            for (var index = 0; index < columnModel.Columns.Count; ++index)
            {
                var column = columnModel.Columns[index];
                var s = column.Tag as TableColumnSettings;
                if (s == null) continue;
               
                // A null group means the defaults kept in each column's Tag are applied unchanged.
                var def = group == null;
                // Worked example: if the group stores Speed with Width 80 and the defaults give
                // Speed a Width of 50, First meets the group's entry first and picks 80. If the
                // group has no Speed entry, it falls through to the default of 50.
                var visible = def ? s.Visible : group.ColumnSettings.Concat(TableSettings.DefaultColumns).First(o => o.Name == s.Name).Visible;
                var width = def
                                ? s.Width
                                : group.ColumnSettings.Concat(TableSettings.DefaultColumns).First(
                                    o => o.Name == s.Name).Width;
                var displayIndex = def
                                       ? s.DisplayIndex
                                       : group.ColumnSettings.Concat(TableSettings.DefaultColumns).First(
                                           o => o.Name == s.Name).DisplayIndex;

                // The first column always stays visible and at least 60 px wide, so a row can
                // always be seen and clicked. Example: a saved width of 40 becomes 60.
                if (index == 0)
                {
                    visible = true;
                    width = Math.Max(width, 60);
                }
                
                // Display index is set before visibility and width, and the same order is used for
                // every column.
                column.DisplayIndex = displayIndex;
                column.Visible = visible;
                column.Width = width;
            }
        }


        /// <summary>
        /// Fills a grid with one row per vehicle, each keeping its Vehicle in Tag. Unlike
        /// FillGroupTable, it does not hide the grid or batch updates around the invalidation loop.
        /// </summary>
        private static void FillTable(Table table, IEnumerable<Vehicle> vehicles)
        {
            // Removes the seed row and any earlier rows before refilling.
            table.TableModel.Rows.Clear();

            foreach (var car in vehicles)
            {
                var row = new Row { Tag = car };

                table.TableModel.Rows.Add(row);
            }

            foreach (Row row in table.TableModel.Rows)
            {
                Invalidator.Invalidate(null, row, table);
            }
        }

        #region Event handler

        private void GridMouseDown(object sender, MouseEventArgs e)
        {
            var grid1 = sender as Table;

            // With no selection, _currentRow and the grid's menu stay as they were.
            if (grid1 == null || grid1.SelectedItems.Length == 0)
            {
                return;
            }
            
            // Remembers the clicked row so context-menu actions use it. The menu is attached only
            // when a row is selected.
            this._currentRow = grid1.TableModel.Rows[grid1.SelectedItems[0].Index];
            grid1.ContextMenuStrip = this.gridContextMenuStrip;
        }

        private void GridSelectionChanged(object sender, SelectionEventArgs e)
        {
            // An empty new selection is ignored, so _currentRow keeps the last selected row.
            var indicies = e.NewSelectedIndicies;

            if (indicies == null || indicies.Length == 0)
            {
                return;
            }

            // Subscribers receive the index of the row's vehicle in the main grid. A group tab has
            // rows of its own, so its row is found there by the vehicle.
            _currentRow = ((Table)sender).TableModel.Rows[indicies[0]];

            // Copies the delegate to a local so that a subscriber removed between the check and
            // the call cannot turn it null.
            var ev = SelectedRowChanged;

            if (ev != null)
            {
                // The main-grid row is matched by reference equality of Tag. Example: row 0 of a
                // group tab holds the same Vehicle object as row 5 of the main grid, so
                // subscribers receive 5.
                ev(grid.TableModel.Rows.IndexOf(grid.TableModel.Rows.Cast<Row>().FirstOrDefault(row => row.Tag == _currentRow.Tag)));
            }
        }

        /// <summary>
        /// Every tab move saves the full order, not just the moved page.
        /// </summary>
        private void TabPageMoved(TabControl sender, TabPage page, int newIndex)
        {
            SaveGroupsConfig();
        }

        /// <summary>
        /// Unsubscribes while writing positions so the save does not re-enter itself. Each page's
        /// position becomes its current tab index.
        /// </summary>
        private void SaveGroupsConfig()
        {
            tab.TabPageMoved -= TabPageMoved;

            // Each group page's SortOrder becomes its absolute tab index. Pages without a CarGroup
            // Tag are skipped but still count, so with two such pages ahead of it the first group
            // page gets SortOrder 2.
            for (var index = 0; index < tab.TabPages.Count; ++index)
            {
                var carsGroup = tab.TabPages[index].Controls[0].Tag as CarGroup;
                if (carsGroup == null) continue;
                carsGroup.SortOrder = index;
            }

            // Saves every group in _groups, including empty groups that have no tab.
            CarsGroupCollection.Save(_groups, Settings.Default.All);

            tab.TabPageMoved += TabPageMoved;
        }

        private void TsmiOwnerClick(object sender, EventArgs e)
        {
            // Opens the owner dialog for the current row's vehicle. On OK, the row's Tag is
            // replaced with the vehicle the dialog returns.
            var ownerInfoForm = new OwnerInfoForm(_currentRow.Tag as Vehicle);
            try
            {
                if (ownerInfoForm.ShowDialog(this) == DialogResult.OK)
                {
                    _currentRow.Tag = ownerInfoForm.Vehicle;

                    // Only the main grid is invalidated, even when the row came from a group tab.
                    grid.Invalidate();
                }
            }
            finally
            {
                ownerInfoForm.Dispose();
            }
        }

        /// <summary>
        /// Shows the trusted-persons dialog for the current row's vehicle. It is opened without an
        /// owner, unlike the owner dialog.
        /// </summary>
        private void TsmiTrustedPersonsInfoClick(object sender, EventArgs e)
        {
            var persons = new TrustedPersonListForm(_currentRow.Tag as Vehicle);
            try
            {
                persons.ShowDialog();
            }
            finally
            {
                persons.Dispose();

            }
           
        }

        /// <summary>
        /// Opens the vehicle dialog on its first tab; the current-data item uses tab 1.
        /// </summary>
        private void TsmiVehicleInfoClick(object sender, EventArgs e)
        {
            ShowVehicleInfoForm(0);
        }

        /// <summary>
        /// Shows the stop-places dialog modally with this window as owner.
        /// </summary>
        private void TsmiStopPlacesClick(object sender, EventArgs e)
        {
            var vehicle = (Vehicle)this._currentRow.Tag;
            new GarageForm(vehicle).ShowDialog(this);
        }

        /// <summary>
        /// Passes the vehicle's Id along, but the overload prefers the row's Tag, so the Id matters
        /// only when the Tag is not a Vehicle.
        /// </summary>
        private void ShowVehicleInfoForm(int tabPageIndex)
        {
            var vehicle = (Vehicle) _currentRow.Tag;
            ShowVehicleInfoForm(vehicle.Id, tabPageIndex);
        }

        /// <summary>
        /// Uses the current row's vehicle when its Tag is a Vehicle, and only otherwise looks up
        /// vehicleId.
        /// </summary>
        public void ShowVehicleInfoForm(int vehicleId, int tabPageIndex)
        {
            // _currentRow must be set before the call, because its Tag is read before vehicleId is
            // considered.
            var vehicle = _currentRow.Tag as Vehicle
                          ?? VehicleCollection.Instance.GetById(vehicleId);

            var form = new VehicleInfoForm(vehicle);

            using (form)
            {
                // The tab is chosen before ShowDialog, so the dialog opens on it.
                form.Tabs.SelectedIndex = tabPageIndex;

                form.ShowDialog();
            }

           
        }

        private void TsmiRouteForDayClick(object sender, EventArgs e)
        {
            // The day route opens on a single day: from and to are both today (the GIS manager
            // holds no tracking settings' date).
            var date = DateTime.Today;

            // Opens the tracking window modelessly, so it stays open alongside this window.
            var form = new VehicleTrackingForm(_buildRoute);

            form.SetVehicle(((Vehicle)_currentRow.Tag));

            form.DateFrom.Value = date;
            form.DateTo.Value = date;

            // Restores the point types last shown in a tracking window from settings.
            form.DisplayTypes(Settings.Default.TrackingActiveFormLastTypes);
            form.Show();
        }

        private void TsmiAddSmsTranslationClick(object sender, EventArgs e)
        {
            var vehicle = ((Vehicle) _currentRow.Tag);

            // The dialog receives the translator together with the file path from settings.
            var smsTranslationForm = new AddSmsTranslationForm(SmsTranslator, Settings.Default.SmsTranslatorFile, vehicle);
            
            smsTranslationForm.ShowDialog(this);
        }

        private void TsmiRemoveSmsTranslationClick(object sender, EventArgs e)
        {
            var vehicle = ((Vehicle) _currentRow.Tag);

            // Does nothing unless a translation exists for this vehicle's terminal.
            if (!SmsTranslator.ContainTranslation( vehicle.Terminal))
            {
                return;
            }

            SmsTranslator.RemoveTranslation( vehicle.Terminal);
        
            // Persists the removal straight away to the file named in settings.
            SmsTranslator.Save(Settings.Default.SmsTranslatorFile);

            // Hides the context menu once the translation has been removed.
            gridContextMenuStrip.Visible = false;
        }

        /// <summary>
        /// The Add item is enabled only when the vehicle's terminal and the relay both have non-blank
        /// phones and no translation exists yet. Remove is enabled only when a translation exists.
        /// </summary>
        private void GridContextMenuStripOpening(object sender, CancelEventArgs e)
        {
            // Runs on every opening and reads _currentRow, which is set by the same mouse-down
            // that attached this menu.
            var vehicle = ((Vehicle) _currentRow.Tag);

            tsmiRemoveSmsTranslation.Enabled = SmsTranslator.ContainTranslation(vehicle.Terminal);
            tsmiAddSmsTranslation.Enabled = vehicle.Terminal != null && !string.IsNullOrWhiteSpace(vehicle.Terminal.SimNumber) && !string.IsNullOrWhiteSpace(SmsTranslator.Settings.RemotePhone) && !SmsTranslator.ContainTranslation(vehicle.Terminal);
        }

        private void TsmiCurrentDataClick(object sender, EventArgs e)
        {
            ShowVehicleInfoForm(1);
        }

        /// <summary>
        /// Searches only the main grid, not the group tabs.
        /// </summary>
        private void TxtGosNoTextChanged(object sender, EventArgs e)
        {
            var textBox = sender as ToolStripTextBox;

            if (textBox == null)
            {
                return;
            }

            // The match is a case-insensitive substring test on plate, model number or name, and
            // it jumps to the first match. Empty text matches the first vehicle row.
            var text = textBox.Text.ToLower();

            var found = grid.TableModel.Rows.Cast<Row>()
                .Select(r => new { Row = r, Vehicle = r.Tag as Vehicle })
                .Where(a => a.Vehicle != null)
                .FirstOrDefault(a =>
                    a.Vehicle.GosNumber.ToLower().Contains(text) ||
                    Convert.ToString(a.Vehicle.RegNumber).ToLower().Contains(text));

            // With no match, the current selection stays where it was.
            if (found != null)
            {
                SetCursorToRow(grid, found.Row);
            }
        }

        private static void SetCursorToRow(Table table, Row row)
        {
            // The row's index is taken from the grid's own model, so the row must belong to that
            // grid.
            var index = table.TableModel.Rows.IndexOf(row);

            // Selects the row's first cell and scrolls to it inside one update batch, then forces
            // a repaint.
            table.BeginUpdate();
            table.TableModel.Selections.SelectCell(index, 0);
            table.EnsureVisible(index, 0);
            table.EndUpdate();
            table.Refresh();
        }

        /// <summary>
        /// Switches monitor mode on or off, changing the button tooltip and the timer together.
        /// </summary>
        private void ObjectMonitorModeToolStripButtonCheckedChanged(object sender, EventArgs e)
        {
            objectMonitorModeToolStripButton.Image = objectMonitorModeToolStripButton.Checked
                                                         ?Resources.cargroups_16
                                                         :Resources.cargroups_16;

            if (objectMonitorModeToolStripButton.Checked)
            {
                objectMonitorModeToolStripButton.ToolTipText = "Текущие для всех";
                // The first refresh comes one full interval, 15 seconds, after enabling, not at
                // once.
                _taskTimer.Enabled = true;
            }
            else
            {
                objectMonitorModeToolStripButton.ToolTipText = "Текущие для групп";
                // Stops further ticks. A worker that is already running sees the unchecked button
                // and does not re-arm the timer.
                _taskTimer.Enabled = false;
            }
            
        }

        /// <summary>
        /// The timer is stopped before the worker thread starts, so refreshes never overlap.
        /// ObjectMonitorTask re-arms it when it finishes.
        /// </summary>
        private void TaskTimerTick(object sender, System.EventArgs e)
        {
            _taskTimer.Enabled = false;

            // A background thread does not keep the process alive at exit.
            var thread = new Thread(ObjectMonitorTask) {IsBackground = true,};
            thread.Start();
        }

        private void ObjectMonitorTask()
        {
            // This runs on a background thread, so the selected tab is read through Invoke
            // whenever it is called off the UI thread.
            var table = tab.InvokeRequired ? (Table) tab.Invoke((Func<Table>) (() => tab.SelectedTab.Controls[0] as Table)) : tab.SelectedTab.Controls[0] as Table;

            if (table == null)
            {
                return;
            }
            
            // Refreshes the shared monitor state for whatever objects the On and Off menu items
            // have registered; the table found above serves only as a null check.
            ObjectMonitorState.Instance.UpdateState();

            // Re-arms the timer only if monitor mode is still on. An early return above leaves the
            // timer stopped.
            if (objectMonitorModeToolStripButton.Checked)
            {
                _taskTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Registers every vehicle of the main grid with the shared monitor state.
        /// </summary>
        private void MonitorModeOnToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Every vehicle row in the main grid is added to monitoring; rows with no Vehicle tag
            // are skipped.
            foreach (var car in from Row r in grid.TableModel.Rows select r.Tag as ZalbeNex.Data.Vehicles.Vehicle into car where car != null select car)
            {
                ObjectMonitorState.Instance.AddObject(car.Id);
            }

            // Adding objects starts the timer only if the monitor button is checked.
            _taskTimer.Enabled = objectMonitorModeToolStripButton.Checked;
        }

        /// <summary>
        /// Removes every main-grid vehicle from the shared monitor state.
        /// </summary>
        private void MonitorModeOffToolStripMenuItemClick(object sender, EventArgs e)
        {
            foreach (var car in from Row r in grid.TableModel.Rows select r.Tag as ZalbeNex.Data.Vehicles.Vehicle into car where car != null select car)
            {
                ObjectMonitorState.Instance.RemoveObject(car.Id);
            }

            // Stops the timer but leaves the monitor button checked.
            _taskTimer.Enabled = false;
        }

        private void ShowAllObjectsToolStripButtonClick(object sender, EventArgs e)
        {
            // Unchecking removes column 0 whatever it is, and checking inserts a new text column
            // there, so these toggles must stay paired.
            if (!showAllObjectsToolStripButton.Checked)
            {
                grid.ColumnModel.Columns.RemoveAt(0);
                grid.Refresh();
                return;
            }

            // The inserted column carries no TableColumnSettings Tag, so InitTable never resizes
            // or hides it.
            grid.ColumnModel.Columns.Insert(
                0, new TextColumn(@"№ машины", 100)
                       {
                           Alignment = ColumnAlignment.Left,
                       });

            grid.Refresh();
        }

        /// <summary>
        /// The Skywave module's profiles and their message patterns, for an administrator, when the module's
        /// licence allows it.
        /// </summary>
        private void UpdateSkyWaveToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Needs both a module licence and admin access; otherwise the item quietly does
            // nothing.
            if (new ModuleValidator().License == null || GetUserAccess(UserAccessRule.Admin) != UserAccess.Admin)
            {
                return;
            }
            try
            {
                // Only UserInputException is turned into a message box; any other exception
                // propagates.
                new ProfileListEditor(new ProfileListViewModel()).ShowDialog();
            }
            catch (UserInputException ex)
            {
                MessageBoxAdv.Show(ex.Message);
            }
        }

        /// <summary>
        /// A message from the patterns of the Skywave module's default profile that the user may send, to the
        /// current row's vehicle's Skywave terminal, when the module's licence allows it.
        /// </summary>
        private void SendSkywaveMessageToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (new ModuleValidator().License == null)
            {
                return;
            }
            // Here _currentRow may be null, and that case gets a message instead of an exception.
            var vehicle = _currentRow != null ? _currentRow.Tag as Vehicle : null;
            if (vehicle == null)
            {
                MessageBoxAdv.Show(Resources.CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick_ThereIsNoSelectedVehicles);
                return;
            }
            if (vehicle.Terminal == null)
            {
                MessageBoxAdv.Show(string.Format(Resources.CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick_NoTerminalAskDeveloper, vehicle.GosNumber));
                return;
            }
            // Only terminals reporting the SkyWave protocol can receive messages.
            if (vehicle.Terminal.ProtocolCode != ProtocolCode.SkyWave)
            {
                MessageBoxAdv.Show(Resources.CurrentDataForm_SendSkywaveMessageToolStripMenuItemClick_NotSkywave);
                return;
            }
            try
            {
                // The message view model gets the user's access level for the User rule and the
                // terminal's serial number.
                new MessageListSender(new MessageListViewModel(GetUserAccess(UserAccessRule.User), vehicle.Terminal.SerialNo)).ShowDialog();
            }
            catch (UserInputException ex)
            {
                MessageBoxAdv.Show(ex.Message);
            }
        }

        /// <summary>
        /// The current row again, with its vehicle's place at its last point; without a valid last
        /// point the user is told.
        /// </summary>
        private void UpdatePlaceToolStripMenuItemClick(object sender, EventArgs e)
        {
            var vehicle = (Vehicle)_currentRow.Tag;

            // Terminal is checked before LastPoint is read, so a vehicle with no terminal gets the
            // message instead of an exception.
            if (vehicle.Terminal == null || !vehicle.Terminal.LastPoint.IsValidCoordinate)
            {
                MessageBoxAdv.Show(string.Format(Resources.CurrentDataForm_UpdatePlaceToolStripMenuItemClick_InvalidLastData, vehicle.GosNumber));
                return;
            }

            // Redraws the row with the vehicle's data in the grid of the tab currently selected.
            Invalidator.Invalidate(vehicle, _currentRow, (Table)tab.SelectedTab.Controls[0]);
        }

        /// <summary>
        /// Evaluates an access rule against the logged-in user and that user's rights from the
        /// session.
        /// </summary>
        public UserAccess GetUserAccess(UserAccessRule rule)
        {
            return rule.GetUserAccess(SessionParameters.User, SessionParameters.UserRights);
        }

        #region Notes

        /// <summary>
        /// A new note on the current row's vehicle, saved on the tracking server when the user
        /// confirms it.
        /// </summary>
        private void EditNoteToolStripMenuItemClick(object sender, EventArgs e)
        {
            var vehicle = (Vehicle)_currentRow.Tag;

            // The new note is pre-filled with the vehicle's plate as its name and the current
            // time, which NoteForm displays read-only.
            using (var form = new NoteForm(new VehicleNote { VehicleName = vehicle.GosNumber, DateTime = DateTime.Now }))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Uses the notes manager for the current year. The note is taken from the
                    // form, whose bindings have already written the user's text into it.
                    NotesManager.GetInstance(DateTime.Now.Year).AddNote(vehicle, form.VehicleNote);
                }
            }
        }

        /// <summary>
        /// The vehicles' last notes from the tracking server; the user is told how many came.
        /// </summary>
        private void LoadAllNotesToolStripMenuItemClick(object sender, EventArgs e)
        {
            try
            {
                // Loads notes for every vehicle in the shared collection through the current
                // year's notes manager.
                NotesManager.GetInstance(DateTime.Now.Year).LoadNotes(VehicleCollection.Instance);
                // The count is the total across all vehicles after loading. Example: three
                // vehicles holding 2, 0 and 5 notes report 7.
                MessageBoxAdv.Show(string.Format(Resources.CurrentDataForm_SuccessLoad, VehicleCollection.Instance.Sum(v => v.Notes.Count)));
            }
            catch (Exception ex)
            {
                // Any failure while loading or counting is logged and replaced by one generic
                // message.
                _logger.Error(ex, "Cannot load the notes");
                MessageBoxAdv.Show(Resources.CurrentDataForm_ErrorWhileLoad);
            }
        }

        /// <summary>
        /// The notes log of the current row's vehicle.
        /// </summary>
        private void LoadNotesLogToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Vehicle is set in the initializer, before ShowDialog raises Load, which reads it.
            using (var form = new NotesLogForm { Vehicle = (Vehicle)_currentRow.Tag })
            {
                form.ShowDialog(this);
            }
        }

        #endregion

        #endregion

        #region Dispose And Component

        /// <summary>
        /// Disposes the designer components and the monitor timer along with the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_taskTimer != null)
                {
                    // Disposing the timer stops further Elapsed events.
                    _taskTimer.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a tab control holding pageMain with the designer grid, the grid context
        /// menu wired through Opening, and a bottom toolbar with the plate search box and the two
        /// monitor buttons.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.grid = new XPTable.Models.Table();
            this.pageMain = new Crownwood.DotNetMagic.Controls.TabPage();
            this.tab = new Crownwood.DotNetMagic.Controls.TabControl();
            this.gridContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddSmsTranslation = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRemoveSmsTranslation = new System.Windows.Forms.ToolStripMenuItem();
            this.smsToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.sendSkywaveMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updatePlaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCurrentData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiVehicleInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOwnerInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTrustedPersonsInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiStopPlaces = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRouteForDay = new System.Windows.Forms.ToolStripMenuItem();
            this.editNoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadAllNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadNotesLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCurrentData = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtGosNo = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.objectMonitorModeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.monitorModeOnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorModeOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllObjectsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.gridContextMenuStrip.SuspendLayout();
            this.tsCurrentData.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(400, 220);
            this.grid.TabIndex = 2;
            this.grid.Text = "grid";
            // 
            // pageMain
            // 
            this.pageMain.Closable = true;
            this.pageMain.Control = this.grid;
            this.pageMain.Hideable = false;
            this.pageMain.Tag = null;
            this.pageMain.Title = "Текущие данные";
            this.pageMain.ToolTip = null;
            this.pageMain.Visible = true;
            // 
            // tab
            // 
            this.tab.AccessibleName = "";
            this.tab.Appearance = Crownwood.DotNetMagic.Controls.VisualAppearance.MultiBox;
            this.tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab.HideTabsMode = Crownwood.DotNetMagic.Controls.TabControl.HideTabsModes.ShowAlways;
            this.tab.IDEPixelArea = false;
            this.tab.IDEPixelBorder = false;
            this.tab.Location = new System.Drawing.Point(0, 0);
            this.tab.Name = "tab";
            this.tab.PositionTop = false;
            this.tab.ShowArrows = false;
            this.tab.SelectedTab = this.pageMain;
            this.tab.Size = new System.Drawing.Size(400, 245);
            this.tab.TabIndex = 0;
            this.tab.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
            this.pageMain});
            // 
            // gridContextMenuStrip
            // 
            this.gridContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddSmsTranslation,
            this.tsmiRemoveSmsTranslation,
            this.smsToolStripSeparator,
            this.sendSkywaveMessageToolStripMenuItem,
            this.updatePlaceToolStripMenuItem,
            this.toolStripMenuItem3,
            this.tsmiCurrentData,
            this.toolStripMenuItem2,
            this.tsmiVehicleInfo,
            this.tsmiOwnerInfo,
            this.tsmiTrustedPersonsInfo,
            this.toolStripMenuItem1,
            this.tsmiStopPlaces,
            this.tsmiRouteForDay,
            this.editNoneToolStripMenuItem,
            this.loadAllNotesToolStripMenuItem,
            this.loadNotesLogsToolStripMenuItem});
            this.gridContextMenuStrip.Name = "gridContextMenuStrip";
            this.gridContextMenuStrip.Size = new System.Drawing.Size(261, 308);
            this.gridContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.GridContextMenuStripOpening);
            // 
            // tsmiAddSmsTranslation
            // 
            this.tsmiAddSmsTranslation.Name = "tsmiAddSmsTranslation";
            this.tsmiAddSmsTranslation.Size = new System.Drawing.Size(260, 22);
            this.tsmiAddSmsTranslation.Text = "Добавить перевод SMS";
            this.tsmiAddSmsTranslation.Click += new System.EventHandler(this.TsmiAddSmsTranslationClick);
            // 
            // tsmiRemoveSmsTranslation
            // 
            this.tsmiRemoveSmsTranslation.Name = "tsmiRemoveSmsTranslation";
            this.tsmiRemoveSmsTranslation.Size = new System.Drawing.Size(260, 22);
            this.tsmiRemoveSmsTranslation.Text = "Удалить перевод SMS";
            this.tsmiRemoveSmsTranslation.Click += new System.EventHandler(this.TsmiRemoveSmsTranslationClick);
            // 
            // smsToolStripSeparator
            // 
            this.smsToolStripSeparator.Name = "smsToolStripSeparator";
            this.smsToolStripSeparator.Size = new System.Drawing.Size(257, 6);
            // 
            // sendSkywaveMessageToolStripMenuItem
            // 
            this.sendSkywaveMessageToolStripMenuItem.Name = "sendSkywaveMessageToolStripMenuItem";
            this.sendSkywaveMessageToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.sendSkywaveMessageToolStripMenuItem.Text = "Послать сообщение на Skywave";
            this.sendSkywaveMessageToolStripMenuItem.Click += new System.EventHandler(this.SendSkywaveMessageToolStripMenuItemClick);
            // 
            // updatePlaceToolStripMenuItem
            // 
            this.updatePlaceToolStripMenuItem.Name = "updatePlaceToolStripMenuItem";
            this.updatePlaceToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.updatePlaceToolStripMenuItem.Text = "Обновить позицию";
            this.updatePlaceToolStripMenuItem.Click += new System.EventHandler(this.UpdatePlaceToolStripMenuItemClick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(257, 6);
            // 
            // tsmiCurrentData
            // 
            this.tsmiCurrentData.Name = "tsmiCurrentData";
            this.tsmiCurrentData.Size = new System.Drawing.Size(260, 22);
            this.tsmiCurrentData.Tag = "";
            this.tsmiCurrentData.Text = "Текущие данные";
            this.tsmiCurrentData.Click += new System.EventHandler(this.TsmiCurrentDataClick);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(257, 6);
            // 
            // tsmiVehicleInfo
            // 
            this.tsmiVehicleInfo.Name = "tsmiVehicleInfo";
            this.tsmiVehicleInfo.Size = new System.Drawing.Size(260, 22);
            this.tsmiVehicleInfo.Text = "Данные об объекте";
            this.tsmiVehicleInfo.Click += new System.EventHandler(this.TsmiVehicleInfoClick);
            // 
            // tsmiOwnerInfo
            // 
            this.tsmiOwnerInfo.Name = "tsmiOwnerInfo";
            this.tsmiOwnerInfo.Size = new System.Drawing.Size(260, 22);
            this.tsmiOwnerInfo.Text = "Кто владелец объекта";
            this.tsmiOwnerInfo.Click += new System.EventHandler(this.TsmiOwnerClick);
            // 
            // tsmiTrustedPersonsInfo
            // 
            this.tsmiTrustedPersonsInfo.Name = "tsmiTrustedPersonsInfo";
            this.tsmiTrustedPersonsInfo.Size = new System.Drawing.Size(260, 22);
            this.tsmiTrustedPersonsInfo.Text = "Доверенные лица";
            this.tsmiTrustedPersonsInfo.Click += new System.EventHandler(this.TsmiTrustedPersonsInfoClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(257, 6);
            // 
            // tsmiStopPlaces
            // 
            this.tsmiStopPlaces.Name = "tsmiStopPlaces";
            this.tsmiStopPlaces.Size = new System.Drawing.Size(260, 22);
            this.tsmiStopPlaces.Text = "Места стоянок";
            this.tsmiStopPlaces.Click += new System.EventHandler(this.TsmiStopPlacesClick);
            // 
            // tsmiRouteForDay
            // 
            this.tsmiRouteForDay.Name = "tsmiRouteForDay";
            this.tsmiRouteForDay.Size = new System.Drawing.Size(260, 22);
            this.tsmiRouteForDay.Text = "Маршрут за день";
            this.tsmiRouteForDay.Click += new System.EventHandler(this.TsmiRouteForDayClick);
            // 
            // editNoneToolStripMenuItem
            // 
            this.editNoneToolStripMenuItem.Name = "editNoneToolStripMenuItem";
            this.editNoneToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.editNoneToolStripMenuItem.Tag = "";
            this.editNoneToolStripMenuItem.Text = "Создать новую записку";
            this.editNoneToolStripMenuItem.Click += new System.EventHandler(this.EditNoteToolStripMenuItemClick);
            // 
            // loadAllNotesToolStripMenuItem
            // 
            this.loadAllNotesToolStripMenuItem.Name = "loadAllNotesToolStripMenuItem";
            this.loadAllNotesToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.loadAllNotesToolStripMenuItem.Tag = "";
            this.loadAllNotesToolStripMenuItem.Text = "Все записки...";
            this.loadAllNotesToolStripMenuItem.Click += new System.EventHandler(this.LoadAllNotesToolStripMenuItemClick);
            // 
            // loadNotesLogsToolStripMenuItem
            // 
            this.loadNotesLogsToolStripMenuItem.Name = "loadNotesLogsToolStripMenuItem";
            this.loadNotesLogsToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
            this.loadNotesLogsToolStripMenuItem.Tag = "";
            this.loadNotesLogsToolStripMenuItem.Text = "Лог записок...";
            this.loadNotesLogsToolStripMenuItem.Click += new System.EventHandler(this.LoadNotesLogToolStripMenuItemClick);
            // 
            // tsCurrentData
            // 
            this.tsCurrentData.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tsCurrentData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.txtGosNo,
            this.toolStripSeparator2,
            this.objectMonitorModeToolStripButton,
            this.showAllObjectsToolStripButton,
            this.toolStripSeparator3,
            this.toolStripSeparator4});
            this.tsCurrentData.Location = new System.Drawing.Point(0, 245);
            this.tsCurrentData.Name = "tsCurrentData";
            this.tsCurrentData.Size = new System.Drawing.Size(400, 25);
            this.tsCurrentData.TabIndex = 5;
            this.tsCurrentData.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(65, 22);
            this.toolStripLabel1.Text = "Гос №/Назв:";
            // 
            // txtGosNo
            // 
            this.txtGosNo.Name = "txtGosNo";
            this.txtGosNo.Size = new System.Drawing.Size(100, 25);
            this.txtGosNo.ToolTipText = "Госномер или название объекта";
            this.txtGosNo.TextChanged += new System.EventHandler(this.TxtGosNoTextChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // objectMonitorModeToolStripButton
            // 
            this.objectMonitorModeToolStripButton.CheckOnClick = true;
            this.objectMonitorModeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.objectMonitorModeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.objectMonitorModeToolStripButton.Name = "objectMonitorModeToolStripButton";
            this.objectMonitorModeToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.objectMonitorModeToolStripButton.Text = "Режим наблюдения объектов";
            this.objectMonitorModeToolStripButton.CheckedChanged += new System.EventHandler(this.ObjectMonitorModeToolStripButtonCheckedChanged);
            // 
            // monitorModeOnToolStripMenuItem
            // 
            this.monitorModeOnToolStripMenuItem.Name = "monitorModeOnToolStripMenuItem";
            this.monitorModeOnToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            this.monitorModeOnToolStripMenuItem.Click += new System.EventHandler(this.MonitorModeOnToolStripMenuItemClick);
            // 
            // monitorModeOffToolStripMenuItem
            // 
            this.monitorModeOffToolStripMenuItem.Name = "monitorModeOffToolStripMenuItem";
            this.monitorModeOffToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            this.monitorModeOffToolStripMenuItem.Click += new System.EventHandler(this.MonitorModeOffToolStripMenuItemClick);
            // 
            // showAllObjectsToolStripButton
            // 
            this.showAllObjectsToolStripButton.CheckOnClick = true;
            this.showAllObjectsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showAllObjectsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showAllObjectsToolStripButton.Name = "showAllObjectsToolStripButton";
            this.showAllObjectsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.showAllObjectsToolStripButton.Text = "Индикация объектов";
            this.showAllObjectsToolStripButton.Click += new System.EventHandler(this.ShowAllObjectsToolStripButtonClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // CurrentDataForm
            // 
            this.Controls.Add(this.tab);
            this.Controls.Add(this.tsCurrentData);
            this.gridContextMenuStrip.ResumeLayout(false);
            this.tsCurrentData.ResumeLayout(false);
            this.tsCurrentData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }



        #endregion

        #region Components

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// After Init this refers to the all-vehicles table, not the one created in
        /// InitializeComponent.
        /// </summary>
        public XPTable.Models.Table grid;
        private Crownwood.DotNetMagic.Controls.TabPage pageMain;
        /// <summary>
        /// Holds every page; SaveGroupsConfig and the monitor worker both read pages through it.
        /// </summary>
        public Crownwood.DotNetMagic.Controls.TabControl tab;
        private System.Windows.Forms.ContextMenuStrip gridContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmiStopPlaces;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsmiRouteForDay;
        private System.Windows.Forms.ToolStripSeparator smsToolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddSmsTranslation;
        private System.Windows.Forms.ToolStripMenuItem tsmiRemoveSmsTranslation;
        private System.Windows.Forms.ToolStrip tsCurrentData;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox txtGosNo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiCurrentData;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton objectMonitorModeToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem monitorModeOnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem monitorModeOffToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripButton showAllObjectsToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem sendSkywaveMessageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updatePlaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem editNoneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadAllNotesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadNotesLogsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiOwnerInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrustedPersonsInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmiVehicleInfo;

        #endregion
    }
}
