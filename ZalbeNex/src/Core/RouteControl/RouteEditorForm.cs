/*
 * Edits the route control's routes in a docked window: a list of routes, the zones of the chosen
 * route, and a grid for one of its issue or timetable tables. Picking a route calls FillRoute,
 * which fills the zones list and the table names. Picking a table name binds that DataTable to the
 * grid through FindTable. The handlers change the RouteTrack objects and their data sets in place,
 * and nothing is written until Save. Save calls ControlTracks.Save and then RouteManager.Reinit,
 * in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NLog;
using Telerik.WinControls.UI.Docking;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.UI;

namespace ZalbeNex.Core.RouteControl
{
    /// <summary>
    /// The route control's routes, docked under the map: each route (a track file, *.rtz, among the route
    /// control's routes), its zones in their order, its issues ("Выпуск №N": a row for each trip, a column
    /// for each zone with its planned time) and its timetables (a month's table: a row for each vehicle by
    /// its registration number, the issue it works on each day). Save writes the routes and hands them to
    /// the route control.
    /// </summary>
    public class RouteEditorForm : ToolWindow
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly RouteManager _manager;

        private ToolStrip toolStrip;
        private ToolStripButton tsbAddRoute;
        private ToolStripButton tsbRemoveRoute;
        private ToolStripButton tsbSave;
        public ListBox lbRoutes;
        public ListBox lbZones;
        public ComboBox cbxZones;
        private Button btnAddZone;
        private Button btnRemoveZone;
        public ComboBox cbxTables;
        private Button btnAddIssue;
        private Button btnAddTimeTable;
        public DataGridView dgvTable;

        /// <summary>
        /// editable: the routes can be changed and saved; else they are only shown.
        /// </summary>
        public RouteEditorForm(RouteManager manager, bool editable)
        {
            _manager = manager;
            InitializeComponent();
            Text = Resources.RouteEditorForm_Route;
            CloseAction = DockWindowCloseAction.Hide;
            // The zone combo is filled before the routes, so it is ready when FillRoutes selects
            // the first route.
            FillZones();
            foreach (Control control in new Control[] { btnAddZone, btnRemoveZone, btnAddIssue, btnAddTimeTable })
            {
                control.Enabled = editable;
            }
            // Only the editing controls are disabled, and lbRoutes and cbxTables stay enabled, so
            // a read-only window can still browse every route and table.
            toolStrip.Enabled = dgvTable.Enabled = editable;
            FillRoutes();
        }

        /// <summary>
        /// The route chosen.
        /// </summary>
        public RouteTrack Track
        {
            get { return lbRoutes.SelectedItem as RouteTrack; }
        }

        public void Show(RadDock dockingManager, DockPosition position)
        {
            dockingManager.DockWindow(this, position);
        }

        /// <summary>
        /// Brings the window back, where it was closed.
        /// </summary>
        public void Activate()
        {
            // DockManager is set only once the window has been docked, for example by Show. Before
            // that, Activate does nothing.
            if (DockManager != null)
            {
                DockManager.DockWindow(this, DockPosition.Bottom);
                DockManager.ActivateWindow(this);
            }
        }

        /// <summary>
        /// The zones offered for the routes: the route control's, taken again each time the program's zones change.
        /// </summary>
        public void FillZones()
        {
            cbxZones.Items.Clear();
            // Every zone of every group of every zone file goes into the one combo, with no
            // grouping and no check for duplicates.
            foreach (MapZoneFile file in _manager.MapZoneFiles)
            {
                foreach (MapZoneGroup group in file.Groups)
                {
                    cbxZones.Items.AddRange(group.Zones.Cast<object>().ToArray());
                }
            }
        }

        private void FillRoutes()
        {
            lbRoutes.Items.Clear();
            lbRoutes.Items.AddRange(_manager.ControlTracks.Cast<object>().ToArray());
            lbRoutes.DisplayMember = "Name";
            // Setting SelectedIndex to 0 raises SelectedIndexChanged, and its handler calls
            // FillRoute. With no routes that event never fires, so FillRoute is called directly to
            // empty the zone and table panes.
            if (lbRoutes.Items.Count > 0)
            {
                lbRoutes.SelectedIndex = 0;
            }
            else
            {
                FillRoute();
            }
        }

        private void FillRoute()
        {
            lbZones.Items.Clear();
            cbxTables.Items.Clear();
            // The grid is unbound first, so a route with no tables does not leave the previous
            // route's table showing.
            dgvTable.DataSource = null;
            var track = Track;
            if (track == null)
            {
                return;
            }
            lbZones.Items.AddRange(track.Zones.Cast<object>().ToArray());
            // Issue table names come first, then timetable names. This is the same order FindTable
            // searches in.
            cbxTables.Items.AddRange(track.IssueDataSet.Tables.Cast<DataTable>().Concat(track.TimeTableDataSet.Tables.Cast<DataTable>())
                                          .Select(t => t.TableName).Cast<object>().ToArray());
            // Selecting the first name raises SelectedIndexChanged, and that binds its table to
            // the grid.
            if (cbxTables.Items.Count > 0)
            {
                cbxTables.SelectedIndex = 0;
            }
        }

        private DataTable FindTable(string name)
        {
            var track = Track;
            // Tables are found by name, issues before timetables. If a timetable shares an issue's
            // name, that timetable is never shown. An unknown name, or having no route, unbinds
            // the grid.
            return track == null ? null
                : track.IssueDataSet.Tables.Contains(name) ? track.IssueDataSet.Tables[name]
                : track.TimeTableDataSet.Tables.Contains(name) ? track.TimeTableDataSet.Tables[name] : null;
        }

        private void ShowTable(string name)
        {
            // The name is added only if it is missing, so it appears once. Selecting it binds its
            // table through the SelectedIndexChanged handler.
            if (!cbxTables.Items.Contains(name))
            {
                cbxTables.Items.Add(name);
            }
            cbxTables.SelectedItem = name;
        }

        #region Handlers

        /// <summary>
        /// A new route: its track file, beside the other routes.
        /// </summary>
        private void TsbAddRouteClick(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Title = Resources.RouteEditorForm_AddingRoute, Filter = Resources.RouteEditorForm_RoutesFileType,
                                                     InitialDirectory = _manager.ControlTracks.Dir })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // If the chosen file is already one of the routes, it is refused, so each file
                // stands for at most one route.
                if (_manager.ControlTracks.GetRouteTrack(dialog.FileName) != null)
                {
                    MessageBoxAdv.Show(Resources.RouteEditorForm_SheduleExist, Text, MessageBoxButtons.OK);
                    return;
                }
                // If the file already exists on disk, its saved route is loaded. Otherwise an
                // empty route is created for that path.
                var track = File.Exists(dialog.FileName) ? RouteTrack.Load(dialog.FileName) : new RouteTrack(dialog.FileName);
                _manager.ControlTracks.Add(track);
                FillRoutes();
                // FillRoutes has selected the first route, so the new route is selected again
                // here. This refills the panes for it.
                lbRoutes.SelectedItem = track;
            }
        }

        private void TsbRemoveRouteClick(object sender, EventArgs e)
        {
            if (Track != null)
            {
                // The route is removed from the list in memory only. Removing the route from the
                // route control waits until Save.
                _manager.ControlTracks.Remove(Track);
                FillRoutes();
            }
        }

        /// <summary>
        /// Writes the routes and gives them to the route control.
        /// </summary>
        private void TsbSaveClick(object sender, EventArgs e)
        {
            // Any cell still being edited is committed into its DataTable, so that value is
            // included in the save.
            dgvTable.EndEdit();
            _manager.ControlTracks.Save();
            // Reinit comes after Save, so the route control works with the routes as they were
            // just written.
            _manager.Reinit();
            _logger.Info("{0} routes saved", _manager.ControlTracks.Count);
        }

        /// <summary>
        /// The zone chosen comes last on the route; its issues get a column for its planned times.
        /// </summary>
        private void BtnAddZoneClick(object sender, EventArgs e)
        {
            var zone = cbxZones.SelectedItem as MapZone;
            if (Track == null || zone == null)
            {
                return;
            }
            Track.Zones.Add(zone);
            // Each issue table keeps one column per zone, in the route's zone order. The column
            // for a new zone is appended in both issue data sets.
            foreach (DataTable issue in Track.IssueDataSet.Tables.Cast<DataTable>().Concat(Track.IceIssueDataSet.Tables.Cast<DataTable>()))
            {
                issue.Columns.Add(UniqueColumn(issue, zone.Name), typeof(TimeSpan));
            }
            lbZones.Items.Add(zone);
        }

        /// <summary>
        /// The zone chosen leaves the route, and its column the issues.
        /// </summary>
        private void BtnRemoveZoneClick(object sender, EventArgs e)
        {
            // The list's index is also used as the column index. This relies on column i of each
            // issue being zone i, which adding zones and issues keeps.
            var index = lbZones.SelectedIndex;
            if (Track == null || index < 0)
            {
                return;
            }
            Track.Zones.Remove((MapZone)lbZones.SelectedItem);
            foreach (DataTable issue in Track.IssueDataSet.Tables.Cast<DataTable>().Concat(Track.IceIssueDataSet.Tables.Cast<DataTable>()))
            {
                // A table with fewer columns than the index is left unchanged, which avoids
                // RemoveAt throwing.
                if (index < issue.Columns.Count)
                {
                    issue.Columns.RemoveAt(index);
                }
            }
            lbZones.Items.RemoveAt(index);
        }

        /// <summary>
        /// The route's next issue: a column for each of its zones, a row for each trip.
        /// </summary>
        private void BtnAddIssueClick(object sender, EventArgs e)
        {
            var track = Track;
            if (track == null)
            {
                return;
            }
            var number = 1;
            // The lowest free number is used. For example, with "Выпуск №1" and "Выпуск №3"
            // present, the loop stops at 2.
            while (track.IssueDataSet.Tables.Contains(string.Format("Выпуск №{0}", number)))
            {
                number++;
            }
            var issue = new DataTable(string.Format("Выпуск №{0}", number));
            foreach (MapZone zone in track.Zones)
            {
                // Columns follow the route's zones in order, so the column-by-index rule used when
                // removing zones also holds for new issues.
                issue.Columns.Add(UniqueColumn(issue, zone.Name), typeof(TimeSpan));
            }
            track.IssueDataSet.Tables.Add(issue);
            // The Issue object holds the same DataTable that is in the data set, so edits in the
            // grid reach both.
            track.Issues.Add(new Issue(issue.TableName, false) { Number = number, Table = issue });
            ShowTable(issue.TableName);
        }

        /// <summary>
        /// A month's timetable, the month and year asked for: the registration number of each vehicle, then
        /// the issue of each day.
        /// </summary>
        private void BtnAddTimeTableClick(object sender, EventArgs e)
        {
            var track = Track;
            if (track == null)
            {
                return;
            }
            using (var form = new TimeTableForm())
            {
                // A cancelled dialog, or a month below 1, stops here, before new DateTime, which
                // would throw on a zero month.
                if (form.ShowDialog(this) != DialogResult.OK || form.Month < 1)
                {
                    return;
                }
                // The table name is the month's full name in the current culture followed by the
                // year. The same month and year always give the same name, so the check below
                // catches duplicates.
                var name = string.Format("{0} {1}", new DateTime(form.Year, form.Month, 1).ToString("MMMM"), form.Year);
                if (track.TimeTableDataSet.Tables.Contains(name))
                {
                    MessageBoxAdv.Show(Resources.RouteEditorForm_SheduleExist, Text, MessageBoxButtons.OK);
                    return;
                }
                var timeTable = new DataTable(name);
                timeTable.Columns.Add(Resources.RouteEditorForm_GarageNo, typeof(string));
                // There is one text column per day of that month, 28 to 31 columns, after the
                // vehicle column.
                for (var day = 1; day <= DateTime.DaysInMonth(form.Year, form.Month); day++)
                {
                    timeTable.Columns.Add(day.ToString(), typeof(string));
                }
                track.TimeTableDataSet.Tables.Add(timeTable);
                ShowTable(name);
            }
        }

        private static string UniqueColumn(DataTable table, string name)
        {
            var column = name;
            // Numbering starts at 2. For example, for zone "A" when "A" and "A 2" already exist,
            // this returns "A 3", so a route can pass the same zone twice.
            for (var i = 2; table.Columns.Contains(column); i++)
            {
                column = name + " " + i;
            }
            return column;
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            toolStrip = new ToolStrip();
            tsbAddRoute = new ToolStripButton();
            tsbRemoveRoute = new ToolStripButton();
            tsbSave = new ToolStripButton();
            lbRoutes = new ListBox();
            lbZones = new ListBox();
            cbxZones = new ComboBox();
            btnAddZone = new Button();
            btnRemoveZone = new Button();
            cbxTables = new ComboBox();
            btnAddIssue = new Button();
            btnAddTimeTable = new Button();
            dgvTable = new DataGridView();
            var zonesPanel = new Panel();
            var zoneButtons = new FlowLayoutPanel();
            var tablesPanel = new FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)dgvTable).BeginInit();
            SuspendLayout();

            // toolStrip
            tsbAddRoute.Name = "tsbAddRoute";
            tsbAddRoute.Text = "+";
            tsbAddRoute.ToolTipText = Resources.RouteEditorForm_AddingRoute;
            tsbAddRoute.Click += TsbAddRouteClick;
            tsbRemoveRoute.Name = "tsbRemoveRoute";
            tsbRemoveRoute.Text = "-";
            tsbRemoveRoute.Click += TsbRemoveRouteClick;
            tsbSave.Name = "tsbSave";
            tsbSave.Text = "OK";
            tsbSave.Click += TsbSaveClick;
            toolStrip.Items.AddRange(new ToolStripItem[] { tsbAddRoute, tsbRemoveRoute, tsbSave });
            toolStrip.Name = "toolStrip";

            // lbRoutes
            lbRoutes.Dock = DockStyle.Left;
            lbRoutes.Name = "lbRoutes";
            lbRoutes.Width = 160;
            lbRoutes.SelectedIndexChanged += (sender, e) => FillRoute();

            // the route's zones, and the zone to add
            cbxZones.Dock = DockStyle.Top;
            cbxZones.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxZones.Name = "cbxZones";
            btnAddZone.Name = "btnAddZone";
            btnAddZone.Text = "+";
            btnAddZone.Size = new Size(30, 23);
            btnAddZone.Click += BtnAddZoneClick;
            btnRemoveZone.Name = "btnRemoveZone";
            btnRemoveZone.Text = "-";
            btnRemoveZone.Size = new Size(30, 23);
            btnRemoveZone.Click += BtnRemoveZoneClick;
            zoneButtons.Controls.AddRange(new Control[] { btnAddZone, btnRemoveZone });
            zoneButtons.Dock = DockStyle.Top;
            zoneButtons.Height = 30;
            lbZones.Dock = DockStyle.Fill;
            lbZones.Name = "lbZones";
            zonesPanel.Controls.Add(lbZones);
            zonesPanel.Controls.Add(zoneButtons);
            zonesPanel.Controls.Add(cbxZones);
            zonesPanel.Dock = DockStyle.Left;
            zonesPanel.Width = 180;

            // the route's issues and timetables
            cbxTables.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxTables.Name = "cbxTables";
            cbxTables.Width = 200;
            cbxTables.SelectedIndexChanged += (sender, e) => dgvTable.DataSource = FindTable(cbxTables.SelectedItem as string);
            btnAddIssue.Name = "btnAddIssue";
            btnAddIssue.Text = Resources.RouteEditorForm_Issue;
            btnAddIssue.AutoSize = true;
            btnAddIssue.Click += BtnAddIssueClick;
            btnAddTimeTable.Name = "btnAddTimeTable";
            btnAddTimeTable.Text = "...";
            btnAddTimeTable.AutoSize = true;
            btnAddTimeTable.Click += BtnAddTimeTableClick;
            tablesPanel.Controls.AddRange(new Control[] { cbxTables, btnAddIssue, btnAddTimeTable });
            tablesPanel.Dock = DockStyle.Top;
            tablesPanel.Height = 32;
            dgvTable.Dock = DockStyle.Fill;
            dgvTable.Name = "dgvTable";

            // RouteEditorForm
            Controls.Add(dgvTable);
            Controls.Add(tablesPanel);
            Controls.Add(zonesPanel);
            Controls.Add(lbRoutes);
            Controls.Add(toolStrip);
            Name = "RouteEditorForm";
            Size = new Size(800, 300);
            ((System.ComponentModel.ISupportInitialize)dgvTable).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
