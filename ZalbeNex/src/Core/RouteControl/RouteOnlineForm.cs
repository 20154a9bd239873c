/*
 * Shows route control in a dock window with two tabs: a live table with one row for each vehicle
 * it gets messages for, and the event journal. RouteManager owns the single instance and feeds it
 * from its control thread. Each tick's messages reach UpdateRow, on the window's thread once its
 * handle exists, and UpdateEvents rebuilds the journal from the manager's Events. Rows are cached
 * in the manager's ListViewItems by registration number, so a vehicle's row is updated in place
 * and can be added back after the route selector clears the table. The route selector filters rows
 * by descriptor, and the report menus pass the selected vehicle, or the selected route, to the
 * manager's ReportBuilder for today or the day before.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NLog;
using Scout.Common.Security.Authorization.Static;
using ZalbeNex.Controls;
using ZalbeNex.Core.Properties;
using ZalbeNex.GIS;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.Controls;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reports.Fuel;
using ZalbeNex.RouteControl;
using System.Collections.Generic;
using System.Windows.Forms.VisualStyles;
using ZalbeNex.Common;
using ZalbeNex.Helpers;
using ZalbeNex.UI;
using Telerik.WinControls.UI.Docking;

namespace ZalbeNex.Core.RouteControl
{
    /// <summary>
    /// Dock window that shows the live status table for the selected route and the event journal;
    /// it hides rather than disposes when closed.
    /// </summary>
    public class RouteOnlineForm : ToolWindow
    {
        #region private fields declaration

        /// <summary>
        /// Shared with the manager that owns this form. The form reads its ControlFormulars,
        /// Events, Vehicles, ListViewItems, ReportBuilder, GisManager and MapControl, and unchecks
        /// its RouteOnlineButton on close.
        /// </summary>
        private readonly RouteManager  _manager;
        private readonly Logger _logger;
        private IContainer components;
        private ColumnHeader colRegNumber;
        private ColumnHeader colRoute;
        private ColumnHeader colDelta;
        private ColumnHeader colSpeed;
        private ColumnHeader colPlace;
        /// <summary>
        /// Both tables draw their images from this list, so every row's and every event's
        /// ImageIndex is a position in it, fixed by the order of the Images.Add calls in the
        /// constructor.
        /// </summary>
        public ImageList imageList;
        /// <summary>
        /// Its Tag holds the selected RouteList, which the report handlers read as the route when
        /// no row is selected.
        /// </summary>
        public ListViewExt lvwOnLineRoutes;
        private ColumnHeader colPlanZone;
        private ColumnHeader colStatus;
        public Crownwood.DotNetMagic.Controls.TabControl tab;
        private Crownwood.DotNetMagic.Controls.TabPage tpAllVehicles;
        private Crownwood.DotNetMagic.Controls.TabPage tpJournal;
        private ToolStrip toolStrip1;
        private ToolStripLabel toolStripLabel1;
        /// <summary>
        /// Holds one RouteList for each entry of the manager's ControlFormulars; it is filled only
        /// by InitRoutesList, when the form is constructed.
        /// </summary>
        private ToolStripComboBox tscbRoutes;
        private ToolStripComboBox tscbTransportView;
        private ToolStripDropDownButton tsbReport;
        private ToolStripMenuItem tsmiReportForDay;
        private ContextMenuStrip cmsRoutes;
        private ToolStripMenuItem tsmiReportByDay;
        private ToolStripSeparator toolStripSeparator1;
        private ColumnHeader colIssue;
        private ColumnHeader colVehicleTime;
        private ToolStripMenuItem tsmiPrevDayReport2;
        private ToolStripMenuItem tsmiPrevDayReport;
        public ListView lvwEvents;
        private ColumnHeader colJournalRegNumber;
        private ColumnHeader colJournalMessage;
        private ColumnHeader colJournalTime;
        private ColumnHeader colJournalPlace;
        private ColumnHeader colPlanTime;

        #endregion

        #region constructors

        public RouteOnlineForm(RouteManager manager)
        {
            _logger = LogManager.GetCurrentClassLogger();
            InitializeComponent();
            Text = "Маршрут-контроль";
            // Must be assigned before InitOnlineListView and InitRoutesList, which read the
            // manager's Events, Vehicles and ControlFormulars.
            _manager = manager;
            // Runs before the route list exists, so the SelectedIndexChanged handler is already
            // attached by the time InitRoutesList selects item 0, and that selection clears the
            // table.
            InitOnlineListView();

            // RouteManager builds this form before it seeds or loads its formulars, so at that
            // point ControlFormulars is empty, no route gets selected, and UpdateRow takes its
            // unfiltered branch.
            InitRoutesList();
            // The order of these calls fixes the indices 0 to 13: ProcessEvents' image 11 is
            // greenPoligon, 8 is orangeLamp and 10 is whiteLamp, so inserting or reordering an
            // image changes what the journal shows. Journal rows made above already carry these
            // indices; they resolve when drawn.
            imageList.Images.Add("issue", Resources.issue);
            imageList.Images.Add("green", Resources.green);
            imageList.Images.Add("orange", Resources.orange);
            imageList.Images.Add("red", Resources.red);
            imageList.Images.Add("violet", Resources.violet);
            imageList.Images.Add("bricks", Resources.bricks);
            imageList.Images.Add("bricks_north", Resources.bricks_north);
            imageList.Images.Add("greenLamp", Resources.greenLamp);
            imageList.Images.Add("orangeLamp", Resources.orangeLamp);
            imageList.Images.Add("redLamp", Resources.redLamp);
            imageList.Images.Add("whiteLamp", Resources.lampWhite);
            imageList.Images.Add("greenPoligon", Resources.greenPoligon);
            imageList.Images.Add("redPoligon", Resources.redPoligon);
            imageList.Images.Add("whitePoligon", Resources.whitePoligon);
            // Every dock state except floating is allowed.
            AllowedDockState = AllowedDockState.All & ~AllowedDockState.Floating;
            // Hiding on close keeps the single instance held by RouteManager usable after it is
            // reopened.
            CloseAction = DockWindowCloseAction.Hide;

        }

        #endregion

        #region protected methods

        /// <summary>
        /// OnClosed event handler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(DockWindowEventArgs e)
        {
            // Keeps the manager's toggle button in step with the window being closed.
            _manager.RouteOnlineButton.Checked = false;
            base.OnClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ImageList and the context menu created in InitializeComponent,
            // so disposing it frees both.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Rebuilds the whole journal from _manager.Events on every call; the initial capacity is
        /// only a size hint.
        /// </summary>
        private void FillEventsListView()
        {
            // Rows are named by registration number, so several events of one vehicle share a
            // Name; Tag keeps the event itself.
            lvwEvents.Items.Clear();
            IEnumerable<RouteControlJournalEvent> messages = _manager.Events;
            IList<ListViewItem> itemList = new List<ListViewItem>(_manager.Vehicles.Count + 1);
            
            foreach (var eventItem in messages)
            {
                var item = new ListViewItem(eventItem.RegNumber);
                item.ImageIndex = eventItem.ImageIndex;
                item.Name = item.Text;
                item.Tag = eventItem;


                item.SubItems.Add(eventItem.EventMessage);
                item.SubItems.Add($"{eventItem.EventTime:g}");
                // Shows at most six decimals, rounded, and drops leading zeros: 53.90123456
                // becomes 53.901235 and 0.5 becomes .5.
                item.SubItems.Add($"{eventItem.Lat:##.######} {eventItem.Long:##.######}");
                item.SubItems.Add(eventItem.CurrentSummaryTime);

                itemList.Add(item);

            }
            
            lvwEvents.Items.AddRange(itemList.ToArray());
        }

        private void InitRoutesList()
        {
            tscbRoutes.Items.Clear();

            // Each route item copies the four descriptor fields that UpdateRow compares against a
            // vehicle's descriptor.
            foreach (var item in _manager.ControlFormulars)
            {
                var newItem = new RouteList()
                {
                    Direction = item.Desc.Direction,
                    ProductionNumber = item.Desc.ProductionNumber,
                    TrackName = item.Desc.TrackName,
                    VehicleType = item.Desc.VehicleType
                };
                tscbRoutes.Items.Add(newItem);
            }

            if (tscbRoutes.Items.Count > 0)
            {
                tscbRoutes.SelectedIndex = 0;
                // The selection handler has already set the same Tag. An empty list leaves Tag as
                // it was, which is null on a new form.
                lvwOnLineRoutes.Tag = tscbRoutes.Items[0];
            }
            
        }

        /// <summary>
        /// Column widths come from the current user's saved layout. Each call subscribes the route
        /// selector handler again, and RouteManager calls this every time the form is shown.
        /// </summary>
        public void InitOnlineListView()
        {
            // Loaded for the session user on every call, so each time the window is docked the
            // widths return to the saved layout.
            var columnsVisibility = RouteDesc.DBAccess.LoadColumnsVisibility(SessionParameters.User);

            // colRoute is not part of the saved layout and keeps its designer width of 100.
            colRegNumber.Width = columnsVisibility.CarNumberWidth;
            colStatus.Width = columnsVisibility.StatusWidth;
            colIssue.Width = columnsVisibility.IssueWidth;
            colVehicleTime.Width = columnsVisibility.VehicleTime;
            colPlanTime.Width = columnsVisibility.PlanTime;
            colPlanZone.Width = columnsVisibility.PlanWidth;
            colPlace.Width = columnsVisibility.PlaceWidth;
            colSpeed.Width = columnsVisibility.SpeedWidth;
            colDelta.Width = columnsVisibility.DeltaTimeWidth;

            // Rebuilds the journal while the window is being docked, before the control thread's
            // UpdateEvents can post to it.
            FillEventsListView();
            tscbRoutes.SelectedIndexChanged += TscbRoutesSelectedIndexChanged;
        }

        /// <summary>
        /// Adds or updates the row for the vehicle named in the message. When a route is selected,
        /// vehicles whose descriptor differs in direction, production number, track name or vehicle
        /// type are skipped.
        /// </summary>
        public void UpdateRow(RouteControlMessage message)
        {
            // RouteManager calls this once for each message of a tick, through BeginInvoke once
            // the window has its handle.
            RouteList currentRoute = tscbRoutes.SelectedItem as RouteList;
            if (currentRoute != null)
            {
                // Visible is false while the table or one of its parents is hidden. Messages are
                // then dropped rather than kept, and the row catches up with a later message. The
                // unfiltered branch has no such check.
                if (!lvwOnLineRoutes.Visible)
                {
                    return;
                }

                string registrationNumber = message.Name;
                // The formular is found by exact registration number, while the row cache below
                // compares case-insensitively; a vehicle without a formular gets no row.
                VehicleControlFormular vehicleFormular = this._manager.ControlFormulars.SelectMany(f => f.ControlFormulars).FirstOrDefault(v => v.Vehicle.RegNumber == registrationNumber);
                if (vehicleFormular != null)
                {

                    // A vehicle is shown only if all four descriptor fields equal those of the
                    // selected route; any difference drops the message.
                    if (vehicleFormular.Desc.Direction != currentRoute.Direction ||
                        vehicleFormular.Desc.ProductionNumber != currentRoute.ProductionNumber ||
                        vehicleFormular.Desc.TrackName != currentRoute.TrackName ||
                        vehicleFormular.Desc.VehicleType != currentRoute.VehicleType)
                    {
                        return;
                    }
                    else
                    {
                        // Every return path below ends with EndUpdate, which pairs with this call.
                        lvwOnLineRoutes.BeginUpdate();

                        // The helper is built for the vehicle's type and gives the row's image
                        // from the vehicle's state, as an index into imageList.
                        ResourceImageHelper helper = new ResourceImageHelper(vehicleFormular.Vehicle.Type);
                        
                        const int SUBITEM_COUNT = 10;
                        // Upper-casing both sides makes the lookup case-insensitive, so AB123 and
                        // ab123 share one cached row.
                        var listViewItem = _manager.ListViewItems.FirstOrDefault(o => o.Text.ToUpper().Equals(vehicleFormular.Vehicle.RegNumber.ToUpper()));
                

                        // A row cached in ListViewItems may have been cleared from the view when
                        // the route changed; IndexOf then returns -1 and the index falls back to
                        // the append position.
                        message.Index = (listViewItem == null) ? this.lvwOnLineRoutes.Items.Count : this.lvwOnLineRoutes.Items.IndexOf(listViewItem);
                        if (message.Index == -1)
                        {
                            message.Index = this.lvwOnLineRoutes.Items.Count;
                        }

                        // The 10 subitems hold name, route, place, speed, delta, status, issue,
                        // plan, vehicle time and plan time, one for each of the table's 10 columns.
                        if (listViewItem != null && listViewItem.SubItems.Count > 0)
                        {
                            listViewItem.SubItems[0].Text = message.Name;
                            listViewItem.SubItems[1].Text = message.Route;
                            listViewItem.SubItems[2].Text = message.Place;
                            listViewItem.SubItems[3].Text = message.Speed;
                            listViewItem.SubItems[4].Text = message.Delta;
                            listViewItem.SubItems[5].Text = message.Status;
                            listViewItem.SubItems[6].Text = message.Issue;
                            listViewItem.SubItems[7].Text = message.Plan;
                            listViewItem.SubItems[8].Text = message.VehicleTime;
                            listViewItem.SubItems[9].Text = message.PlanTime;

                            // A cached row that the route selector cleared has no ListView. It is
                            // put back here after its text is updated, so the index taken below is
                            // a real one.
                            if (listViewItem.ListView == null)
                            {
                                lvwOnLineRoutes.Items.Add(listViewItem);
                            }

                            message.Index = this.lvwOnLineRoutes.Items.IndexOf(listViewItem);
                            listViewItem.ImageIndex = helper.VehicleStateIndex(vehicleFormular.Vehicle);
                            lvwOnLineRoutes.Refresh();

                            lvwOnLineRoutes.EndUpdate();
                            return;
                        }

                        // Only a vehicle with no cached row gets here; the ten values follow the
                        // column order set in InitializeComponent.
                        string[] items = new string[SUBITEM_COUNT];
                        items[0] = message.Name;
                        items[1] = message.Route;
                        items[2] = message.Place;
                        items[3] = message.Speed;
                        items[4] = message.Delta;
                        items[5] = message.Status;
                        // Issue is a string, so ToString only makes the null check explicit.
                        items[6] = message.Issue == null ? "---" : message.Issue.ToString();
                        items[7] = message.Plan;
                        items[8] = message.VehicleTime;
                        items[9] = message.PlanTime;

                       
                        // The first value becomes the row's Text, which the cache lookup, the
                        // double-click handler and the report handlers read as the registration
                        // number.
                        listViewItem = new ListViewItem(items, helper.VehicleStateIndex(vehicleFormular.Vehicle));
                        // The row is cached before it is added to the view, so later messages
                        // update it in place rather than adding a duplicate.
                        _manager.ListViewItems.Add(listViewItem);
                        lvwOnLineRoutes.Items.Add(listViewItem);

                        message.Index = this.lvwOnLineRoutes.Items.IndexOf(listViewItem);
                        lvwOnLineRoutes.EndUpdate();
                        return;
                    
                    }
                }
            }
            else
            {
                // No route is selected, which is the case while the route list is empty. Every
                // vehicle that has a formular gets a row, and the table's visibility is not
                // checked.
                string registrationNumber = message.Name;
                VehicleControlFormular vehicleFormular = _manager.ControlFormulars.SelectMany(f => f.ControlFormulars).
                    FirstOrDefault(v => v.Vehicle.RegNumber == registrationNumber);
                if (vehicleFormular != null)
                {
                    lvwOnLineRoutes.BeginUpdate();

                    ResourceImageHelper helper = new ResourceImageHelper(vehicleFormular.Vehicle.Type);
                    
                    const int SUBITEM_COUNT = 10;
                    var listViewItem = _manager.ListViewItems.FirstOrDefault(o => o.Text.ToUpper().Equals(vehicleFormular.Vehicle.RegNumber.ToUpper()));

                    message.Index = (listViewItem == null) ? this.lvwOnLineRoutes.Items.Count : this.lvwOnLineRoutes.Items.IndexOf(listViewItem);
                    if (message.Index == -1)
                    {
                        message.Index = this.lvwOnLineRoutes.Items.Count;
                    }

                    if (listViewItem != null && listViewItem.SubItems.Count > 0)
                    {
                        listViewItem.SubItems[0].Text = message.Name;
                        listViewItem.SubItems[1].Text = message.Route;
                        listViewItem.SubItems[2].Text = message.Place;
                        listViewItem.SubItems[3].Text = message.Speed;
                        listViewItem.SubItems[4].Text = message.Delta;
                        listViewItem.SubItems[5].Text = message.Status;
                        listViewItem.SubItems[6].Text = message.Issue;
                        listViewItem.SubItems[7].Text = message.Plan;
                        listViewItem.SubItems[8].Text = message.VehicleTime;
                        listViewItem.SubItems[9].Text = message.PlanTime;

                        listViewItem.ImageIndex = helper.VehicleStateIndex(vehicleFormular.Vehicle);

                        lvwOnLineRoutes.Refresh();

                        lvwOnLineRoutes.EndUpdate();
                        return;
                    }

                    string[] items = new string[SUBITEM_COUNT];
                    items[0] = message.Name;
                    items[1] = message.Route;
                    items[2] = message.Place;
                    items[3] = message.Speed;
                    items[4] = message.Delta;
                    items[5] = message.Status;
                    items[6] = message.Issue == null ? "---" : message.Issue.ToString();
                    items[7] = message.Plan;
                    items[8] = message.VehicleTime;
                    items[9] = message.PlanTime;

                    listViewItem = new ListViewItem(items, helper.VehicleStateIndex(vehicleFormular.Vehicle));
                    _manager.ListViewItems.Add(listViewItem);
                    lvwOnLineRoutes.Items.Add(listViewItem);

                    message.Index = lvwOnLineRoutes.Items.IndexOf(listViewItem);
                    lvwOnLineRoutes.EndUpdate();

                }
            }
        }
        
        /// <summary>
        /// Adds one journal row from an event. Here the summary time comes before the coordinates,
        /// the reverse of the order FillEventsListView uses.
        /// </summary>
        private void AddMessageToListView(RouteControlJournalEvent message)
        {
            const int SUBITEM_COUNT = 6;
            string[] items = new string[SUBITEM_COUNT];
            items[0] = message.RegNumber;
            items[1] = message.EventMessage;

            items[2] = $"{message.EventTime:g}";
            items[3] = message.CurrentSummaryTime;
            items[4] = $"{message.Lat:##.######} {message.Long:##.######}";

            var listViewItem = new ListViewItem(items, message.ImageIndex);
            lvwEvents.Items.Add(listViewItem);
        }

        #region events handling

        #region tscbRoutes handling

        private void TscbRoutesSelectedIndexChanged(object sender, EventArgs e)
        {
            if (tscbRoutes.SelectedItem != null)
            {
                var selectedItem = (RouteList) tscbRoutes.SelectedItem;
                if (selectedItem != null)
                {
                    // Rows of the newly selected route reappear only as their vehicles' next
                    // messages arrive through UpdateRow.
                    lvwOnLineRoutes.Tag = selectedItem;
                    // Clears the view but not _manager.ListViewItems, which is why UpdateRow has
                    // the -1 index fallback.
                    lvwOnLineRoutes.Items.Clear();
                }
            }
        }

        #endregion

        #region lvwOnLineRoutes handling

        private void LvwOnLineRoutesMouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewExt listViewExt = (ListViewExt)sender;
            if (listViewExt.SelectedItems.Count > 0)
            {
                ListViewItem listViewItem = listViewExt.SelectedItems[0];
                string regNumber = listViewItem.Text;
                // The row's Text is the registration number. With no selected row, or a vehicle
                // without a formular, the map stays as it is.
                VehicleControlFormular vehicleFormular = _manager.ControlFormulars.SelectMany(f => f.ControlFormulars).FirstOrDefault(v => v.Vehicle.RegNumber == regNumber);
                if (vehicleFormular != null)
                {
                    Vehicle vehicle = vehicleFormular.Vehicle;
                    // Coordinates at or below epsilon are treated as having no fix, so the map is
                    // not recentred to the origin.
                    if (vehicle.Lat > double.Epsilon && vehicle.Lon > double.Epsilon)
                    {
                        _manager.MapControl.SetGeoCenter(vehicle.Lat, vehicle.Lon);
                    }
                }
            }
            // Subscribes again on every double click, so selection handling repeats once per
            // double click made so far.
            lvwOnLineRoutes.SelectedIndexChanged += LvwOnLineRoutesSelectedIndexChanged;
        }

        private void LvwOnLineRoutesSelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvwOnLineRoutes.SelectedIndices.Count <= 0)
            {
                return;
            }

            string name = lvwOnLineRoutes.SelectedItems[0].Text;
            TrackPlaceFormular currentPoint;
            string message;
            // Uses the overload that searches by registration number. The point is selected on the
            // map only when the search succeeds and the GisManager has a last track waypoint,
            // which replaces the point's own GisPoint.
            bool result = _manager.GisManager.SearchWayPoint(name, out currentPoint, out message);
            GeoPoint lastTrackWayPoint = _manager.GisManager.GetLastTrackWayPoint();

            if (result && lastTrackWayPoint != null)
            {
                currentPoint.GisPoint = lastTrackWayPoint;
                _manager.GisManager.DoSelectedObject(currentPoint);
            }
        }

        #region tsmiReportForDay handling

        private void TsmiReportForDayClick(object sender, EventArgs e)
        {
            var currentDate = DateTime.Now;
            if (lvwOnLineRoutes.SelectedItems.Count == 0)
            {
                // With nothing selected, the report covers the whole route; Tag is the selected
                // RouteList, or null if there are no routes. ReportBuilder is null until online
                // control has been enabled.
                if (_manager.ReportBuilder == null || lvwOnLineRoutes.Tag == null)
                {
                    return;
                }

                _manager.ReportBuilder.PrepareReportByRouteName(lvwOnLineRoutes.Tag.ToString(), currentDate);
            }
            else
            {
                // With a row selected, the report is for that vehicle, named by the registration
                // number in the row's Text.
                string vehicle = lvwOnLineRoutes.SelectedItems[0].Text;
                _manager.ReportBuilder.PrepareReportForVehicle(vehicle, currentDate);

            }
        }

        #endregion

        #region tscbTransportView handling

        private void TscbTransportViewSelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = tscbTransportView.SelectedIndex;
            if (tscbTransportView.SelectedIndex != -1)
            {
                // The combo items are listed in System.Windows.Forms.View enum order, so the
                // selected index casts straight to a View value.
                lvwOnLineRoutes.View = (System.Windows.Forms.View)selectedIndex;
            }
        }

        #endregion

        #region tsmiPrevDayReport handling

        private void TsmiPrevDayReportClick(object sender, EventArgs e)
        {
            // The previous day is relative to the current local clock time, not midnight.
            var dateTime = DateTime.Now.AddDays(-1.0);
            if (lvwOnLineRoutes.SelectedItems.Count == 0)
            {
                if (_manager.ReportBuilder != null && lvwOnLineRoutes.Tag != null)
                {
                    _manager.ReportBuilder.PrepareReportByRouteName(lvwOnLineRoutes.Tag.ToString(), dateTime);
                }
                return;
            }

            // Makes the same choice as the today report, reporting the selected vehicle for the
            // day before.
            var vehicle = lvwOnLineRoutes.SelectedItems[0].Text;
            _manager.ReportBuilder.PrepareReportForVehicle(vehicle, dateTime);
        }

        #endregion

        #endregion

        #endregion

        public void UpdateEvents(IEnumerable<RouteControlJournalEvent> messages)
        {
            // The messages argument is ignored; the journal is always rebuilt from the manager's
            // Events, on the window's thread once it has its handle, where they have changed; before
            // that, InitOnlineListView fills it as the window is docked.
            if (!IsHandleCreated)
            {
                return;
            }
            if (InvokeRequired)
            {
                // Only a change in count posts a rebuild: with 12 journal rows and 13 events one
                // is posted, while equal counts post nothing, so a tick without new events causes
                // no repaint.
                if (lvwEvents.Items.Count != _manager.Events.Count)
                {
                    BeginInvoke(new MethodInvoker(FillEventsListView));
                }
                return;
            }
            // On the window's own thread the journal is rebuilt whatever the counts.
            FillEventsListView();
        }

        #endregion

        #region designer

        /// <summary>
        /// Builds both tables and their menus. The online table's ten columns run in the order in
        /// which UpdateRow fills its values, and the journal has four columns. The toolbar's report
        /// items and the context menu's items share the same two click handlers. The view combo
        /// starts with no selection, so the table stays in Details view until one is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            imageList = new ImageList(components);
            tab = new Crownwood.DotNetMagic.Controls.TabControl();
            tpAllVehicles = new Crownwood.DotNetMagic.Controls.TabPage();
            tpJournal = new Crownwood.DotNetMagic.Controls.TabPage();
            lvwOnLineRoutes = new ListViewExt();
            colRegNumber = new ColumnHeader();
            colRoute = new ColumnHeader();
            colPlace = new ColumnHeader();
            colSpeed = new ColumnHeader();
            colDelta = new ColumnHeader();
            colStatus = new ColumnHeader();
            colIssue = new ColumnHeader();
            colPlanZone = new ColumnHeader();
            colVehicleTime = new ColumnHeader();
            colPlanTime = new ColumnHeader();
            cmsRoutes = new ContextMenuStrip(components);
            tsmiReportByDay = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            tsmiPrevDayReport2 = new ToolStripMenuItem();
            toolStrip1 = new ToolStrip();
            toolStripLabel1 = new ToolStripLabel();
            tscbRoutes = new ToolStripComboBox();
            tscbTransportView = new ToolStripComboBox();
            tsbReport = new ToolStripDropDownButton();
            tsmiReportForDay = new ToolStripMenuItem();
            tsmiPrevDayReport = new ToolStripMenuItem();
            lvwEvents = new ListView();
            colJournalRegNumber = new ColumnHeader();
            colJournalMessage = new ColumnHeader();
            colJournalTime = new ColumnHeader();
            colJournalPlace = new ColumnHeader();
            cmsRoutes.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();

            // imageList
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            imageList.TransparentColor = Color.Transparent;

            // colRegNumber .. colPlanTime
            colRegNumber.Text = "Гос. номер";
            colRegNumber.Width = 100;
            colRoute.Text = "Маршрут";
            colRoute.Width = 100;
            colPlace.Text = "Местоположение";
            colPlace.Width = 150;
            colSpeed.Text = "Скорость";
            colSpeed.Width = 70;
            colDelta.Text = "Отклонение";
            colDelta.Width = 80;
            colStatus.Text = "Статус";
            colStatus.Width = 90;
            colIssue.Text = "Путевой лист";
            colIssue.Width = 100;
            colPlanZone.Text = "Плановая зона";
            colPlanZone.Width = 120;
            colVehicleTime.Text = "Время ТС";
            colVehicleTime.Width = 90;
            colPlanTime.Text = "Плановое время";
            colPlanTime.Width = 100;

            // lvwOnLineRoutes
            lvwOnLineRoutes.Columns.AddRange(new[]
            {
                colRegNumber, colRoute, colPlace, colSpeed, colDelta, colStatus,
                colIssue, colPlanZone, colVehicleTime, colPlanTime
            });
            lvwOnLineRoutes.ContextMenuStrip = cmsRoutes;
            lvwOnLineRoutes.Dock = DockStyle.Fill;
            lvwOnLineRoutes.FullRowSelect = true;
            lvwOnLineRoutes.HideSelection = false;
            lvwOnLineRoutes.MultiSelect = false;
            lvwOnLineRoutes.LargeImageList = imageList;
            lvwOnLineRoutes.SmallImageList = imageList;
            lvwOnLineRoutes.Name = "lvwOnLineRoutes";
            lvwOnLineRoutes.View = System.Windows.Forms.View.Details;
            lvwOnLineRoutes.MouseDoubleClick += LvwOnLineRoutesMouseDoubleClick;

            // cmsRoutes
            cmsRoutes.Items.AddRange(new ToolStripItem[] { tsmiReportByDay, toolStripSeparator1, tsmiPrevDayReport2 });
            cmsRoutes.Name = "cmsRoutes";
            tsmiReportByDay.Name = "tsmiReportByDay";
            tsmiReportByDay.Text = "Отчёт за сегодня";
            tsmiReportByDay.Click += TsmiReportForDayClick;
            toolStripSeparator1.Name = "toolStripSeparator1";
            tsmiPrevDayReport2.Name = "tsmiPrevDayReport2";
            tsmiPrevDayReport2.Text = "Отчёт за вчера";
            tsmiPrevDayReport2.Click += TsmiPrevDayReportClick;

            // colJournal*
            colJournalRegNumber.Text = "Гос. номер";
            colJournalRegNumber.Width = 100;
            colJournalMessage.Text = "Событие";
            colJournalMessage.Width = 250;
            colJournalTime.Text = "Время";
            colJournalTime.Width = 120;
            colJournalPlace.Text = "Координаты";
            colJournalPlace.Width = 150;

            // lvwEvents
            lvwEvents.Columns.AddRange(new[] { colJournalRegNumber, colJournalMessage, colJournalTime, colJournalPlace });
            lvwEvents.Dock = DockStyle.Fill;
            lvwEvents.FullRowSelect = true;
            lvwEvents.HideSelection = false;
            lvwEvents.SmallImageList = imageList;
            lvwEvents.Name = "lvwEvents";
            lvwEvents.View = System.Windows.Forms.View.Details;

            // tpAllVehicles
            tpAllVehicles.Controls.Add(lvwOnLineRoutes);
            tpAllVehicles.Name = "tpAllVehicles";
            tpAllVehicles.Title = "Все ТС";

            // tpJournal
            tpJournal.Controls.Add(lvwEvents);
            tpJournal.Name = "tpJournal";
            tpJournal.Title = "Журнал";

            // tab
            tab.Dock = DockStyle.Fill;
            tab.Name = "tab";
            tab.TabPages.Add(tpAllVehicles);
            tab.TabPages.Add(tpJournal);

            // toolStrip1
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripLabel1, tscbRoutes, tscbTransportView, tsbReport });
            toolStrip1.Name = "toolStrip1";
            toolStripLabel1.Name = "toolStripLabel1";
            toolStripLabel1.Text = "Маршрут:";
            tscbRoutes.DropDownStyle = ComboBoxStyle.DropDownList;
            tscbRoutes.Name = "tscbRoutes";
            tscbRoutes.Size = new Size(200, 25);
            tscbTransportView.DropDownStyle = ComboBoxStyle.DropDownList;
            tscbTransportView.Items.AddRange(new object[] { "Крупные значки", "Таблица", "Мелкие значки", "Список", "Плитка" });
            tscbTransportView.Name = "tscbTransportView";
            tscbTransportView.Size = new Size(120, 25);
            tscbTransportView.SelectedIndexChanged += TscbTransportViewSelectedIndexChanged;
            tsbReport.DropDownItems.AddRange(new ToolStripItem[] { tsmiReportForDay, tsmiPrevDayReport });
            tsbReport.Name = "tsbReport";
            tsbReport.Text = "Отчёт";
            tsmiReportForDay.Name = "tsmiReportForDay";
            tsmiReportForDay.Text = "Отчёт за сегодня";
            tsmiReportForDay.Click += TsmiReportForDayClick;
            tsmiPrevDayReport.Name = "tsmiPrevDayReport";
            tsmiPrevDayReport.Text = "Отчёт за вчера";
            tsmiPrevDayReport.Click += TsmiPrevDayReportClick;

            // RouteOnlineForm
            Controls.Add(tab);
            Controls.Add(toolStrip1);
            Name = "RouteOnlineForm";
            Size = new Size(800, 300);
            cmsRoutes.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
