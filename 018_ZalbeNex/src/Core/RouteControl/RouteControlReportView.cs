using System;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using ZalbeNex.Controls;
using ZalbeNex.Controls.GridView;
using ZalbeNex.Data.Devices;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Events;
using ZalbeNex.Data.Events.DataSets;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Users;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Environment;
using ZalbeNex.GIS.EventHandling;
using ZalbeNex.GIS.Layers;
using ZalbeNex.GIS.Primitives;
using ZalbeNex.GIS.Rendering.Routes;
using ZalbeNex.GIS.Rendering.Routes.Engines;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Base.Implementation;
using ZalbeNex.Data;
using ZalbeNex.Data.Routes;
using Encoding = System.Text.Encoding;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WindowsFormsApplication19.Controls;


namespace ZalbeNex.Core.RouteControl
{
    public partial class RouteControlReportView : System.Windows.Forms.UserControl, ZalbeNex.Reporting.Base.IReportParamsView, IRouteControlReportView
    {
        public RouteControlReportView()
        {
            InitializeComponent();
        }

        public bool IsVisible { get; set; }
        public RouteManager RouteManager { get; set; }

        public ZalbeNex.Reporting.Base.IReportManager ReportManager { get; set; }

        public ZalbeNex.Reporting.Base.IReportBuilder ReportBuilder { get; set; }

        public System.DateTime BeginDateTime { get; set; }

        public System.DateTime EndDateTime { get; set; }

        public System.Collections.Generic.List<ZalbeNex.Data.Vehicles.Vehicle> Vehicles { get; set; }

        public ZalbeNex.Data.Vehicles.Vehicle SelectedVehicle { get; set; }

        public ZalbeNex.Data.DeviceProfiles.Sensors.SensorCollection Sensors { get; set; }

        public System.Windows.Forms.CheckedListBox TracksCheckedListBox { get; set; }

        public ZalbeNex.Controls.VehiclesTreeView ObjectsTreeView { get; set; }

        public void FillParams()
        {
        }

        public ZalbeNex.Reporting.Base.ValidationResult ValidateOptions()
        {
            return default(ZalbeNex.Reporting.Base.ValidationResult);
        }

        public void SetParams(ZalbeNex.Data.Vehicles.Vehicle vehicle, System.DateTime begin, System.DateTime end)
        {
        }

        private void VehiclesTreeViewAfterCheck(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Checks entries in both the vehicle tree and the route list, whichever is shown, so
        /// ObjectsTreeView and TracksCheckedListBox must both be set.
        /// </summary>
        private void CheckAll()
        {
            // Only top-level nodes are set here; it does not walk their children.
            foreach (RadTreeNode item in ObjectsTreeView.Nodes)
                item.Checked = true;

            for (var i = 0; i < TracksCheckedListBox.Items.Count; i++)
                TracksCheckedListBox.SetItemChecked(i, true);

        }

        private void UncheckAll()
        {
            // Walks CheckedNodes rather than all Nodes, so only nodes that are checked now get
            // unchecked.
            foreach (RadTreeNode item in ObjectsTreeView.CheckedNodes)
                item.Checked = false;

            for (var i = 0; i < TracksCheckedListBox.Items.Count; i++)
                TracksCheckedListBox.SetItemChecked(i, false);
        }

        private void RadioButtonCheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons raise this handler, so it goes by the current state of
            // rbtnVehicles rather than by the sender.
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

        private void FillVehicles(VehiclesTreeView tvVehicles)
        {
            // pnlObjects holds one list at a time; clearing it first removes the other list before
            // this one is added.
            pnlObjects.Controls.Clear();
            pnlObjects.Controls.Add(tvVehicles);
            pnlObjects.Dock = DockStyle.Fill;
            tvVehicles.Top = 0;
            tvVehicles.Left = 0;
            tvVehicles.Width = pnlObjects.Width;
            tvVehicles.Height = pnlObjects.Height;
            // The same tree instance is reused on each switch, so old nodes are cleared to avoid
            // duplicate vehicles.
            tvVehicles.Nodes.Clear();
            tvVehicles.SearchMode = TreeViewSearchModes.ShowSelected;

            tvVehicles.Dock = DockStyle.Fill;
            // Vehicles must be assigned before the Vehicles option is picked; a null list throws
            // here.
            foreach (var item in Vehicles)
            {
                VehicleNode node = new VehicleNode() { Text = item.FullName, Vehicle = item };
                // A blank child node is added so each vehicle node has something to expand.
                node.Nodes.Add(string.Empty);
                node.Expanded= false;
                tvVehicles.Nodes.Add(node);
            }

            ObjectsTreeView.TopLevel = false;

            // Expands each vehicle node right after filling, so its blank child node is shown.
            foreach (RadTreeNode item in ObjectsTreeView.Nodes)
                item.Expand();

            ObjectsTreeView.AfterCheck += VehiclesTreeViewAfterCheck;
        }

        private void FillRoutes(CheckedListBox routes)
        {
            pnlObjects.Controls.Clear();
            pnlObjects.Controls.Add(routes);
            routes.Width = pnlObjects.Width;
            routes.Height = pnlObjects.Height;
            // Items are cleared and not refilled here, so the route list stays empty after this
            // call.
            routes.Items.Clear();
            routes.SelectionMode = SelectionMode.One;


            routes.Dock = DockStyle.Fill;
            routes.BringToFront();
        }

        /// <summary>
        /// Drives both lists together through CheckAll or UncheckAll.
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
