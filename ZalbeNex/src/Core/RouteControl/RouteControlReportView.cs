/*
 * Collects the parameters of the route control report in a panel. The designer builds the fixed
 * controls, and the constructor adds a vehicles tree view and a routes checked list that are
 * created in code. The radio buttons swap one of these two lists into pnlObjects. The Options
 * setter copies a parameters object into the controls, and FillParams copies the controls back
 * into that same object. ValidateOptions checks that something is chosen in the list the radio
 * buttons select.
 */
using System;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using ZalbeNex.Controls;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Data;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Options.Params;
using Encoding = System.Text.Encoding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;


namespace ZalbeNex.Core.RouteControl
{
    /// <summary>
    /// The parameters of the route trips report: the period, the report by vehicles (those checked) or by
    /// routes (the route control's routes checked), only the trips off their plan, the zones' visits, the
    /// difference (minutes) by which a visit still matches its plan, and the issues (ordinary or ice).
    /// </summary>
    public partial class RouteControlReportView : System.Windows.Forms.UserControl, ZalbeNex.Reporting.Base.IReportParamsView, IRouteControlReportView
    {
        /// <summary>
        /// When set, this overrides the route manager the RouteManager getter would otherwise fetch
        /// from the report host.
        /// </summary>
        private RouteManager _routeManager;
        private List<Vehicle> _vehicles;
        private RouteControlReportParams _options = new RouteControlReportParams();

        /// <summary>
        /// The issue items must be added before Options is assigned, because the Options setter
        /// clamps the issue index against the item count. With no items the clamp would give -1.
        /// </summary>
        public RouteControlReportView()
        {
            InitializeComponent();
            ObjectsTreeView = new VehiclesTreeView();
            TracksCheckedListBox = new CheckedListBox { CheckOnClick = true };
            cbxIssueGroups.Items.AddRange(new object[] { "Выпуски", "Ледовые выпуски" });
            Options = _options;
        }

        public bool IsVisible { get; set; }

        /// <summary>
        /// The route control whose routes the report takes; unless one is given, the program's.
        /// </summary>
        public RouteManager RouteManager
        {
            // The `as` cast yields null when the host returns something that is not a
            // RouteManager, and callers below treat null as having no routes.
            get { return _routeManager ?? (ReportManager == null || ReportManager.Host == null ? null : ReportManager.Host.GetRouteManager() as RouteManager); }
            set { _routeManager = value; }
        }

        public ZalbeNex.Reporting.Base.IReportManager ReportManager { get; set; }

        public ZalbeNex.Reporting.Base.IReportBuilder ReportBuilder { get; set; }

        public System.DateTime BeginDateTime
        {
            get { return IntervalSelectControl.BeginDateTime; }
            set { IntervalSelectControl.BeginDateTime = value; }
        }

        public System.DateTime EndDateTime
        {
            get { return IntervalSelectControl.EndDateTime; }
            set { IntervalSelectControl.EndDateTime = value; }
        }

        /// <summary>
        /// The vehicles to choose from; the vehicles' list is shown with them.
        /// </summary>
        public System.Collections.Generic.List<ZalbeNex.Data.Vehicles.Vehicle> Vehicles
        {
            get { return _vehicles; }
            set
            {
                _vehicles = value;
                // If the vehicles button is already checked, setting IsChecked would not raise
                // CheckedChanged, so the handler is called directly to rebuild the tree from the
                // new list.
                if (rbtnVehicles.IsChecked)
                {
                    RadioButtonCheckedChanged(rbtnVehicles, EventArgs.Empty);
                }
                else
                {
                    rbtnVehicles.IsChecked = true;
                }
            }
        }

        public ZalbeNex.Data.Vehicles.Vehicle SelectedVehicle
        {
            // Returns null when no vehicle is checked.
            get { return SelectedVehicles.FirstOrDefault(); }
            set
            {
                // A null vehicle is ignored, so the earlier checks stay as they were.
                if (value != null)
                {
                    SelectedVehicles = new List<Vehicle> { value };
                }
            }
        }

        public ZalbeNex.Data.DeviceProfiles.Sensors.SensorCollection Sensors { get; set; }

        public System.Windows.Forms.CheckedListBox TracksCheckedListBox { get; set; }

        public ZalbeNex.Controls.VehiclesTreeView ObjectsTreeView { get; set; }

        /// <summary>
        /// The vehicles checked; setting checks these.
        /// </summary>
        public List<Vehicle> SelectedVehicles
        {
            get { return ObjectsTreeView.CheckedVehicles; }
            set
            {
                // Only top-level nodes are visited. A node is checked exactly when its Tag is a
                // Vehicle in value, and every other node is unchecked.
                foreach (RadTreeNode node in ObjectsTreeView.TreeView.Nodes)
                {
                    node.Checked = value.Contains(node.Tag as Vehicle);
                }
            }
        }

        /// <summary>
        /// The report's parameters, which the view shows and fills.
        /// </summary>
        public RouteControlReportParams Options
        {
            get { return _options; }
            set
            {
                _options = value;
                chkOnlyWrongs.IsChecked = value.IsOnlyWrongs;
                chkShowZoneFormulars.IsChecked = value.IsShowZoneFormulars;
                // The spin editor's Maximum is 1440. For example, a Differense of 30 hours (1800
                // minutes) is shown as 1440.
                DifferenseNumericUpDown.Value = Math.Min(DifferenseNumericUpDown.Maximum, (decimal)value.Differense.TotalMinutes);
                // This clamps the index into the item range. With the two items, 5 becomes 1 and
                // -3 becomes 0.
                cbxIssueGroups.SelectedIndex = Math.Min(Math.Max(value.IssueGroup, 0), cbxIssueGroups.Items.Count - 1);
            }
        }

        /// <summary>
        /// The user's access rule limits none of these parameters.
        /// </summary>
        public void ApplyUserRuleSettings() {}

        public void FillParams()
        {
            // MaxDeltaTime comes from the program's route manager settings, not from any control
            // in this view.
            var settings = Config.Instance.RouteManagerSettings;
            _options.Begin = BeginDateTime;
            _options.End = EndDateTime;
            _options.Vehicles = SelectedVehicles;
            // AllTracks receives every control track of the route manager, whether checked or not.
            // Tracks below receives only the checked ones.
            _options.AllTracks = RouteManager == null ? new List<RouteTrack>() : RouteManager.ControlTracks.ToList();
            // This cast works because FillRoutes fills the list only with ControlTracks elements.
            _options.Tracks = TracksCheckedListBox.CheckedItems.Cast<RouteTrack>().ToList();
            _options.BuildRoutesReport = rbtnRoutes.IsChecked;
            _options.BuildVehiclesReport = rbtnVehicles.IsChecked;
            _options.IsOnlyWrongs = chkOnlyWrongs.IsChecked;
            _options.IsShowZoneFormulars = chkShowZoneFormulars.IsChecked;
            // This is the reverse of the Options setter. For example, a spin value of 15 becomes a
            // TimeSpan of 15 minutes.
            _options.Differense = TimeSpan.FromMinutes((double)DifferenseNumericUpDown.Value);
            // SelectedIndex is -1 when nothing is selected, which is stored as 0 (the first issue
            // group).
            _options.IssueGroup = Math.Max(cbxIssueGroups.SelectedIndex, 0);
            _options.MaxDeltaTime = settings.MaxDeltaTime;
        }

        /// <summary>
        /// The report by vehicles needs a vehicle checked, the report by routes a route.
        /// </summary>
        public ZalbeNex.Reporting.Base.ValidationResult ValidateOptions()
        {
            // Only the list matching the checked radio button is checked. The message names the
            // missing route or vehicle.
            if (rbtnRoutes.IsChecked ? TracksCheckedListBox.CheckedItems.Count == 0 : SelectedVehicles.Count == 0)
            {
                return new ZalbeNex.Reporting.Base.ValidationResult(false, rbtnRoutes.IsChecked ? "Отчет нельзя построить. Не выбран ни один маршрут"
                                                                                                 : "Отчет нельзя построить. Не выбрано ни одно ТС");
            }
            return new ZalbeNex.Reporting.Base.ValidationResult();
        }

        /// <summary>
        /// A null vehicle leaves the checked vehicles unchanged but still sets the period.
        /// </summary>
        public void SetParams(ZalbeNex.Data.Vehicles.Vehicle vehicle, System.DateTime begin, System.DateTime end)
        {
            SelectedVehicle = vehicle;
            BeginDateTime = begin;
            EndDateTime = end;
        }

        private void VehiclesTreeViewAfterCheck(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
        {
        }

        private void CheckAll()
        {
            // CheckAll checks both lists, including the one that is not currently shown in
            // pnlObjects.
            foreach (RadTreeNode item in ObjectsTreeView.TreeView.Nodes)
                item.Checked = true;

            for (var i = 0; i < TracksCheckedListBox.Items.Count; i++)
                TracksCheckedListBox.SetItemChecked(i, true);

        }

        /// <summary>
        /// This unchecks every checked tree node and every route item.
        /// </summary>
        private void UncheckAll()
        {
            foreach (RadTreeNode item in ObjectsTreeView.TreeView.CheckedNodes)
                item.Checked = false;

            for (var i = 0; i < TracksCheckedListBox.Items.Count; i++)
                TracksCheckedListBox.SetItemChecked(i, false);
        }

        /// <summary>
        /// Both radio buttons share this handler. It reads rbtnVehicles rather than the sender, so
        /// the result is the same whichever button raised the event.
        /// </summary>
        private void RadioButtonCheckedChanged(object sender, EventArgs e)
        {
            if (rbtnVehicles.IsChecked)
            {
                FillVehicles(ObjectsTreeView);
                objectsKryptonLabel.Text = "Transport";
            }
            else
            {
                FillRoutes(TracksCheckedListBox);
                objectsKryptonLabel.Text = "Routes";
            }
        }

        /// <summary>
        /// This replaces whatever pnlObjects holds with the tree view. It then rebuilds the nodes
        /// from Vehicles, so it needs Vehicles to be set. The Vehicles setter is what triggers it.
        /// </summary>
        private void FillVehicles(VehiclesTreeView tvVehicles)
        {
            pnlObjects.Controls.Clear();
            pnlObjects.Controls.Add(tvVehicles);
            pnlObjects.Dock = DockStyle.Fill;
            tvVehicles.Top = 0;
            tvVehicles.Left = 0;
            tvVehicles.Width = pnlObjects.Width;
            tvVehicles.Height = pnlObjects.Height;
            tvVehicles.TreeView.Nodes.Clear();

            tvVehicles.Dock = DockStyle.Fill;
            foreach (var item in Vehicles)
            {
                VehicleNode node = new VehicleNode() { Text = item.ToString(), Vehicle = item };
                // Each vehicle node gets one child node with empty text.
                node.Nodes.Add(string.Empty);
                node.Expanded= false;
                tvVehicles.TreeView.Nodes.Add(node);
            }

            // After the rebuild, every top-level node is expanded.
            foreach (RadTreeNode item in ObjectsTreeView.TreeView.Nodes)
                item.Expand();

            // Removing the handler before adding it keeps a single subscription, however many
            // times the tree is refilled.
            ObjectsTreeView.NodeCheckedChanged -= VehiclesTreeViewAfterCheck;
            ObjectsTreeView.NodeCheckedChanged += VehiclesTreeViewAfterCheck;
        }

        /// <summary>
        /// This replaces the panel's content with the routes list and refills it from the route
        /// manager's control tracks. Any earlier checks are lost.
        /// </summary>
        private void FillRoutes(CheckedListBox routes)
        {
            pnlObjects.Controls.Clear();
            pnlObjects.Controls.Add(routes);
            routes.Width = pnlObjects.Width;
            routes.Height = pnlObjects.Height;
            // The route control's routes, none checked.
            routes.Items.Clear();
            // With no route manager, the list stays empty, so validating the routes report then
            // fails.
            if (RouteManager != null)
                routes.Items.AddRange(RouteManager.ControlTracks.Cast<object>().ToArray());
            // Each track is shown by its Name property.
            routes.DisplayMember = "Name";
            routes.SelectionMode = SelectionMode.One;


            routes.Dock = DockStyle.Fill;
            routes.BringToFront();
        }

        /// <summary>
        /// The checkbox drives both CheckAll and UncheckAll, so checking or clearing it affects the
        /// vehicles and the routes together.
        /// </summary>
        private void CheckAllKryptonCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if (checkAllKryptonCheckBox.IsChecked)
                CheckAll();
            else
                UncheckAll();
        }
    }
}
