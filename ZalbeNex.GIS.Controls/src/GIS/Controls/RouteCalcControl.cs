/*
 * A user control that builds a route from map clicks as an ordered list of start, intermediate and
 * finish points, shows them in a list view, and lets the user reorder, delete, centre on or import
 * them. Toolbar check buttons set a mode, and the next clean left click on the map adds a point of
 * that kind. After each change the route is recomputed, the list is rebuilt from the track, the
 * track is saved and the map is redrawn. For Google maps the path between points is a straight
 * line of generated sub-points; for other maps a routing object works out each leg. SetGisManager
 * must be called before any map action, because it hooks the mouse and draw events and creates
 * that routing object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using ZalbeNex.Controls.GIS;
using ZalbeNex.Data.Demo.Utils;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.GWRoutes;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Routes;
using ZalbeNex.Database.DAO;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Controls.Properties;

namespace ZalbeNex.GIS.Controls
{
    public partial class RouteCalcControl : UserControl
    {
        /// <summary>
        /// Stored by InitImport; no code in this class reads it.
        /// </summary>
        public string DatabaseConnectionString;

        #region Member variables
        /// <summary>
        /// Set only by SetGisManager. Most handlers use it without a null check, so the control
        /// works only after that call.
        /// </summary>
        private GisManager _gisManager;
        /// <summary>
        /// The track being edited. It starts as an empty track, so point handlers work before a
        /// caller assigns one; Points order is route order.
        /// </summary>
        private RouteTrack _routeTrack = new RouteTrack();
        /// <summary>
        /// Routing object from the map control. It is created lazily by CreateGwRoute or
        /// AutoCalcRoute and can stay null, in which case only Google maps get a computed route.
        /// </summary>
        private IGISRoute _gisRoute;
        /// <summary>
        /// Which point kind the next map click adds; None makes clicks add nothing.
        /// </summary>
        private ControlMode _mode;
        /// <summary>
        /// Starts true so that the constructor's assignment of false counts as a change and really
        /// hides the import button.
        /// </summary>
        private bool _enableImport = true;

        /// <summary>
        /// Set for one pass of MapControlMouseAction when a press and release happen with no move
        /// between them.
        /// </summary>
        private bool _lButtonClick;
        /// <summary>
        /// True between a left button press and the next move or release.
        /// </summary>
        private bool _lButtonDown;
        #endregion

        /// <summary>
        /// Maps each of the three point check buttons to a mode; None means no button is checked.
        /// </summary>
        private enum ControlMode
        {
            None = 0,
            SelectStart = 1,
            SelectIntermid = 2,
            SelectFinish = 3
        }

        #region Properties

        /// <summary>
        /// Hidden from the designer's property grid, as are the other runtime-only properties here.
        /// </summary>
        [Browsable(false)]
        public IGISRoute GisRoute
        {
            get { return _gisRoute; }
            set { _gisRoute = value; }
        }

        [Browsable(false)]
        public RouteTrack RouteTrack
        {
            get { return _routeTrack; }
            // The list and map update only when a different track object is assigned. Assigning
            // the same object again does nothing, so edits made directly to its points need an
            // explicit UpdatePointsListView.
            set
            {
                if (_routeTrack != value)
                {
                    _routeTrack = value;
                    UpdatePointsListView();
                    // Before SetGisManager there is no map to redraw, so only the list is rebuilt.
                    if (_gisManager != null)
                        RefreshMapControl();
                }
            }
        }

        [Browsable(false)]
        public bool EnableImport
        {
            get { return _enableImport; }
            // Visibility changes only on a real change of value.
            set
            {
                if (_enableImport != value)
                {
                    _enableImport = value;
                    routeImportToolStripButton.Visible = _enableImport;
                }
            }
        }

        [Browsable(false)]
        public VehicleCollection Vehicles { get; set; }

        [Browsable(false)]
        public double MinStopSpeed { get; set; }

        [Browsable(false)]
        public TimeSpan MinStopTime { get; set; }

        [Browsable(false)]
        public TimeSpan RouteBreakTime { get; set; }

        [Browsable(false)]
        public bool UseEngineFlag { get; set; }

        [Browsable(false)]
        public double MaxSpeed { get; set; }

        #endregion

        public RouteCalcControl()
        {
            InitializeComponent();
            // The field starts true, so this call passes the change check and hides the import
            // button until a caller turns import on.
            EnableImport = false;
        }

        /// <summary>
        /// Creates the routing object once and fills the vehicle type box from the codes it
        /// reports. It runs only when a map control exists and no route object is set yet. Each
        /// code gets a resource label, and codes other than the three handled ones are left out.
        /// Any exception is shown in a message box and swallowed.
        /// </summary>
        private void CreateGwRoute()
        {
            if (_gisManager.CurrentMapControl != null && _gisRoute == null)
                try
                {
                    _gisRoute = _gisManager.CurrentMapControl.CreateGWRoute("");
                    if (_gisRoute != null)
                    {                        
                        var vt = _gisRoute.VehicleTypes;
                        if (vt.Count > 0)
                        {
                            for (var i = 0; i < vt.Count; i++)
                            {
                                var val = vt[i];
                                // The code "35" gets one label when it is first in the list and
                                // another when it follows other codes. For example, ["35"] shows
                                // the cars-and-cargo label, and ["0","35"] shows the cars label
                                // and then the cargo label.
                                if (vt[i] == "0")
                                {
                                    var item = new ListItem(Resources.RouteCalcControl_Cars, val);
                                    tscbVehicleTypes.Items.Add(item);
                                }
                                else if (vt[i] == "35")
                                {
                                    if (i == 0)
                                    {
                                        var item = new ListItem(
                                            Resources.RouteCalcControl_CarsAndCargo, val);
                                        tscbVehicleTypes.Items.Add(item);
                                    }
                                    else
                                    {
                                        var item = new ListItem(
                                            Resources.RouteCalcControl_Cargo, val);
                                        tscbVehicleTypes.Items.Add(item);
                                    }
                                }
                                else if (vt[i] == "255")
                                {
                                    var item = new ListItem(Resources.RouteCalcControl_AllVehicles,
                                        val);
                                    tscbVehicleTypes.Items.Add(item);
                                }
                            }
                            if (tscbVehicleTypes.Items.Count > 0)
                            {
                                tscbVehicleTypes.Enabled = true;
                                // Setting the index raises SelectedIndexChanged. _gisRoute is
                                // already set at that point, so the first type is applied to the
                                // route and a calculation is attempted.
                                tscbVehicleTypes.SelectedIndex = 0;
                            }
                        }
                        else
                            tscbVehicleTypes.Enabled = false;
                        // This branch handles the case where no routing object could be created:
                        // route calculation stays available only on Google maps, which use the
                        // straight-line sub-point path and need no routing object.
                        tsbCalcRoute.Enabled = true;
                    }
                    else
                        // _gisRoute == null
                        tsbCalcRoute.Enabled = _gisManager.CurrentMapControl.MapType == MapType.GoogleMaps;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                }
        }

        private void RefreshMapControl()
        {
            if (_gisManager.CurrentMapControl != null)
                _gisManager.CurrentMapControl.Refresh();
        }

        /// <summary>
        /// Persists the track in whatever way RouteTrack.Save defines; a null track is skipped.
        /// </summary>
        private void SaveRouteTrack()
        {
            if (_routeTrack != null)
                _routeTrack.Save();
        }

        #region Рекалькуляция маршрута

        /// <summary>
        /// Computes the route leg by leg. For each consecutive pair (i, i+1) the routing object is
        /// cleared and given just that pair, with the point index as its id, so each leg is
        /// computed apart from the others. Each result row writes its distance and sub-points onto
        /// the point named by its id. The method does nothing without a routing object, when
        /// auto-calculation is unchecked, or with fewer than two points.
        /// </summary>
        private void CalculateRoute(RouteTrack rt)
        {
            if (_gisRoute == null || !tsbCalcRoute.Checked) return;
            var points = rt.Points;
            if (points.Count <= 1) return;

            var route_distance = 0;
            for (var i = 0; i < points.Count - 1; i++)
            {
                _gisRoute.DeletePoints();
                // The index passed here comes back in column 3 of the result rows and is used to
                // find the point to update.
                _gisRoute.AddPoint(points[i].Lat, points[i].Lon, GIS_RoutePointType.GIS_RoutePointStart, "0", i);
                _gisRoute.AddPoint(points[i + 1].Lat, points[i + 1].Lon, GIS_RoutePointType.GIS_RoutePointFinish, "1", i + 1);
                _gisRoute.CalculateRoute();
                var table = _gisRoute.GetRoute();

                foreach (DataRow row in table.Rows)
                {
                    // The result columns read are 3 for the point id, 5 for an integer distance
                    // and 7 for a nested table of sub-points.
                    var pId = (int)row[3];
                    var distance = (int)row[5];
                    var subtable = (DataTable)row[7];

                    route_distance += distance;
                    // Each point's stage is its leg distance divided by 10000. For example, a
                    // distance of 12500 gives 1.25.
                    points[pId].Stage = distance / 10000.0f;

                    // The point's old sub-points are replaced by the ones for this leg, each made
                    // from the sub-table's latitude, longitude and address columns.
                    points[pId].SubPoints.Clear();
                    foreach (DataRow subrow in subtable.Rows)
                    {
                        var lat = (double)subrow[0];
                        var lon = (double)subrow[1];
                        var address = (string)subrow[2];
                        points[pId].SubPoints.Add(new RouteTrackPoint("", address, lat, lon, 0.0, RouteTackPointType.Inter));
                    }
                }
            }
            // The last point's stage is overwritten with the sum of all leg distances. For
            // example, legs of 12000 and 8000 give it 2.0.
            if(rt.Points.Count > 0)
                rt.Points[rt.Points.Count - 1].Stage = route_distance / 10000.0f;

            SaveRouteTrack();
        }

        #endregion

        /// <summary>
        /// Rebuilds the list from the track in track order. Each item's Tag holds its
        /// RouteTrackPoint, and the move, delete and show handlers read it back from there. The
        /// buttons that need points are enabled only when the track has points.
        /// </summary>
        public void UpdatePointsListView()
        {
            bool hasData = false;
            if (_routeTrack != null)
            {
                pointsListView.Items.Clear();
                if (_routeTrack.Points != null && (_routeTrack.Points.Count > 0))
                {
                    hasData = true;
                    foreach (RouteTrackPoint trackPoint in _routeTrack.Points)
                    {
                        ListViewItem lvi = pointsListView.Items.Add(trackPoint.Name);
                        switch (trackPoint.PointType)
                        {
                            case RouteTackPointType.Inter:
                                // The image indexes follow the image list's order: red flag 0 for
                                // start, blue flag 1 for intermediate, green flag 2 for finish.
                                lvi.ImageIndex = 1;
                                break;
                            case RouteTackPointType.Start:
                                lvi.ImageIndex = 0;
                                break;
                            case RouteTackPointType.Finish:
                                lvi.ImageIndex = 2;
                                break;
                        }
                        lvi.Tag = trackPoint;
                        lvi.SubItems.Add(trackPoint.Address);
                        // The stage is shown with two decimals, so 0.5 appears as "0.50".
                        lvi.SubItems.Add(trackPoint.Stage.ToString("#0.00"));
                    }
                    // Clearing the items also clears the selection, so after a rebuild the first
                    // item is selected. That raises ItemSelectionChanged.
                    if (pointsListView.SelectedItems.Count == 0)
                        pointsListView.Items[0].Selected = true;
                }
            }
            else
            {
                pointsListView.Items.Clear();
            }

            upToolStripButton.Enabled = hasData;
            downToolStripButton.Enabled = hasData;
            deleteAllPointsToolStripButton.Enabled = hasData;
            deletePointToolStripButton.Enabled = hasData;
            showPointToolStripButton.Enabled = hasData;
            tsbCalcRoute.Enabled = hasData;
        }

        /// <summary>
        /// A click is only recognised as a mouse-down followed by a button-up with no mouse move
        /// between them, so dragging the map adds no point. The point is then added at the
        /// coordinates of the button-up, and the flag is cleared so that one press adds only one point.
        /// </summary>
        private void MapControlMouseAction(object sender, MouseActionEventArgs e)
        {
            if (e.action == GIS_MouseAction.GIS_LButtonDown) _lButtonDown = true;

            if (e.action == GIS_MouseAction.GIS_MouseMove) _lButtonDown = false;

            if ((e.action == GIS_MouseAction.GIS_LButtonUp) && _lButtonDown)
            {
                _lButtonClick = true;
                _lButtonDown = false;
            }
            // In mode None no point is added, but the flag is still reset so a later mode change
            // does not act on an old click.
            if (_lButtonClick)
            {
                _lButtonClick = false;
                switch (_mode)
                {
                    case ControlMode.SelectStart:
                        AddStartPoint(e.x, e.y);
                        break;
                    case ControlMode.SelectIntermid:
                        AddIntermidPoint(e.x, e.y);
                        break;
                    case ControlMode.SelectFinish:
                        AddFinishPoint(e.x, e.y);
                        break;
                }
            }
        }

        /// <summary>
        /// Appends a finish point at the clicked screen position, turned into map coordinates and
        /// looked up for an address. An existing finish at the end is demoted to intermediate
        /// first, so the track keeps one finish at its end.
        /// </summary>
        private void AddFinishPoint(int x, int y)
        {
            if (_routeTrack != null)
            {
                double lat, lon;
                _gisManager.CurrentMapControl.Dev2Geo(x, y, out lat, out lon);
                string address = _gisManager.GetPointAddress(lat, lon, false);
                const string name = "Финиш";
                int count = _routeTrack.Points.Count;
                if (count > 0 && _routeTrack.Points[count - 1].PointType==RouteTackPointType.Finish )
                {
                    //уже была конечная точка, превращаем ее в промежуточную и добавляем новую конечную точку
                    _routeTrack.Points[count - 1].PointType = RouteTackPointType.Inter;
                    // The demoted point is named from the count before the new point is added. For
                    // example, [Start, Inter, Finish] renames the old finish with suffix 2.
                    _routeTrack.Points[count-1].Name= Resources.RouteCalcControl_IntermediatePointName + (_routeTrack.Points.Count - 1);
                }
                var point = new RouteTrackPoint(name, address, lat, lon, 0.0, RouteTackPointType.Finish);
                _routeTrack.Points.Add(point);
                // Unchecking the button ends finish mode through its CheckedChanged handler, so
                // one activation places one finish.
                setFinishToolStripButton.Checked = false;

                if (_gisManager.CurrentMapControl.MapType == MapType.GoogleMaps)
                    CalculateRouteInInternetMap(_routeTrack);
                else
                    CalculateRoute(_routeTrack);
                UpdatePointsListView();
                _gisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// Generates straight-line sub-points for each consecutive pair, storing them on the first
        /// point of the pair. This always runs; the stage is computed and the track saved only when
        /// auto-calculation is checked. Only the last point receives the total length from
        /// GisHelper.CalcStage.
        /// </summary>
        private void CalculateRouteInInternetMap(RouteTrack rt)
        {
            int index = 0;
            //генерируем промежуточные точки:
            for (index = 0; index < rt.Points.Count - 1; index++)
            {
                GenerateSubPoint(rt.Points[index], rt.Points[index + 1]);
            }

            if (!tsbCalcRoute.Checked || rt.Points.Count == 0)
                return;
            //расчет и запись длины пути:
            double stage = GisHelper.CalcStage(rt.Points);
            rt.Points[rt.Points.Count - 1].Stage = stage;
            SaveRouteTrack();
        }
        /// <summary>
        /// генерация между парой(p1,p2) точек промежуточных точек с шагом в 0,0001 градуса.
        /// </summary>
        private void GenerateSubPoint(RouteTrackPoint p1, RouteTrackPoint p2)
        {
            // k and b describe the line lat = k*lon + b through both points. When both longitudes
            // are equal, k is set to 0, the longitude branch below runs with a count of 0, and no
            // sub-points are produced.
            double k = (p2.Lon - p1.Lon) == 0 ? 0 : (p2.Lat - p1.Lat) / (p2.Lon - p1.Lon);
            double b = p2.Lat - k * p2.Lon;
            p1.SubPoints.Clear();//удалим старые вторичные точки
            // Stepping along the axis with the larger change keeps the points evenly spaced. Above
            // a slope of 1.5, latitude advances by 0.0001 per step and longitude is solved from
            // the line. For example, from (50.0, 30.0) to (50.0003, 30.0001) k is 3, giving three
            // points at latitudes 50.0001, 50.0002 and 50.0003.
            if (Math.Abs(k) > 1.5)
            {
                double counts = Math.Abs(p2.Lat - p1.Lat) / 0.0001;
                double dx = 0;
                double dy = p1.Lat;
                // The loop runs while c is below the fractional count, so a count of 2.5 gives
                // three steps and the last point can land just past p2.
                for (int c = 0; c < counts; c++)
                {
                    if (p1.Lat < p2.Lat)
                        dy = dy + 0.0001;
                    else
                        dy = dy - 0.0001;
                    dx = (dy - b) / k;
                    p1.SubPoints.Add(new RouteTrackPoint { Lon = dx, Lat = dy });
                }

            }
            else
            {
              {  double counts = Math.Abs(p2.Lon - p1.Lon) / 0.0001;
                // With a flatter slope, longitude advances by 0.0001 per step and latitude comes
                // from k*dx + b.
                double dx = p1.Lon;
                double dy = 0;
                for (int c = 0; c < counts; c++)
                {
                    if (p1.Lon < p2.Lon)
                        dx = dx + 0.0001;
                    else
                        dx = dx - 0.0001;
                    dy = k * dx + b;
                    p1.SubPoints.Add(new RouteTrackPoint { Lon = dx, Lat = dy });
                }}
            }
        }

        /// <summary>
        /// Adds an intermediate point at the clicked position. If the track ends with a finish, the
        /// point is inserted just before it; otherwise it is appended. With an empty track nothing
        /// is inserted, yet the route is still recalculated and the list rebuilt. The button stays
        /// checked, so each further click adds another point.
        /// </summary>
        private void AddIntermidPoint(int x, int y)
        {
            if (_routeTrack != null)
            {
                double lat, lon;
                _gisManager.CurrentMapControl.Dev2Geo(x, y, out lat, out lon);
                string address = _gisManager.GetPointAddress(lat, lon, false);
                // The name suffix is the point count before insertion. For example, a track of
                // [Start, Finish] gives suffix 2.
                string name = Resources.RouteCalcControl_IntermediatePointName + _routeTrack.Points.Count;
                int count = _routeTrack.Points.Count;
                RouteTrackPoint point = new RouteTrackPoint(name, address, lat, lon, 0.0, RouteTackPointType.Inter);
                if (count > 0)
                {
                    if (_routeTrack.Points[count - 1].PointType == RouteTackPointType.Finish)
                    {
                        //уже была конечная точка, вставляем промежуточную точку перед конечной
                        _routeTrack.Points.Insert(count - 1, point);
                    }
                    else
                    {
                        _routeTrack.Points.Add(point);
                    }
                }

                if (_gisManager.CurrentMapControl.MapType == MapType.GoogleMaps)
                    CalculateRouteInInternetMap(_routeTrack);
                else
                    CalculateRoute(_routeTrack);

                UpdatePointsListView();
                _gisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// Puts a new start point at position 0. An existing start is demoted to intermediate, so
        /// the track keeps a single start at its head.
        /// </summary>
        private void AddStartPoint(int x, int y)
        {
            if (_routeTrack != null)
            {
                double lat, lon;
                _gisManager.CurrentMapControl.Dev2Geo(x, y, out lat, out lon);
                string address = _gisManager.GetPointAddress(lat, lon, false);
                string name = "Старт";

                int count = _routeTrack.Points.Count;
                var point = new RouteTrackPoint(name, address, lat, lon, 0.0, RouteTackPointType.Start);
                if (count > 0)
                {
                    if (_routeTrack.Points[0].PointType == RouteTackPointType.Start)
                    {//изменяем точку с типом Старт на промежуточную точку
                        _routeTrack.Points[0].PointType = RouteTackPointType.Inter;
                        // Intermediate points are renumbered by index plus one before the insert.
                        // After the new start goes in at position 0 they sit at those numbers. For
                        // example, [Start, Inter, Finish] gives suffixes 1 and 2 to the first two
                        // entries, which then move to positions 1 and 2.
                        for (int i= 0; i < _routeTrack.Points.Count; i++)
                        {
                            if (_routeTrack.Points[i].PointType == RouteTackPointType.Inter)
                            {
                                _routeTrack.Points[i].Name= Resources.RouteCalcControl_IntermediatePointName + (i + 1);
                            }
                        }

                    }
                    _routeTrack.Points.Insert(0, point);
                }
                else
                {
                    _routeTrack.Points.Add(point);
                }
                setStartToolStripButton.Checked = false;

                if (_gisManager.CurrentMapControl.MapType == MapType.GoogleMaps)
                    CalculateRouteInInternetMap(_routeTrack);
                else
                    CalculateRoute(_routeTrack);
                UpdatePointsListView();
                _gisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// Draws the track over the map on each map repaint, with anti-aliased lines and ClearType
        /// text. Drawing is left to RouteTrack.Draw, which gets the map control for coordinate
        /// conversion.
        /// </summary>
        private void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            if (_routeTrack != null)
            {
                Graphics graphics = e.Graphics;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                _routeTrack.Draw(graphics, _gisManager.CurrentMapControl);
            }
        }

        /// <summary>
        /// The three point check buttons act as a radio group. The mode is set first, and
        /// unchecking the other two raises their handlers. Their else branch sees this button
        /// checked and leaves the mode alone. Mode returns to None only when the last checked
        /// button is cleared.
        /// </summary>
        private void setStartToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            if (setStartToolStripButton.Checked)
            {
                _mode = ControlMode.SelectStart;
                setIntermidToolStripButton.Checked = false;
                setFinishToolStripButton.Checked = false;
            }
            else
            {
                if (!(setIntermidToolStripButton.Checked || setFinishToolStripButton.Checked))
                    _mode = ControlMode.None;
            }
        }

        private void setIntermidToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            if (setIntermidToolStripButton.Checked)
            {
                _mode = ControlMode.SelectIntermid;
                setStartToolStripButton.Checked = false;
                setFinishToolStripButton.Checked = false;
            }
            else
            {
                if (!(setStartToolStripButton.Checked || setFinishToolStripButton.Checked))
                    _mode = ControlMode.None;
            }
        }

        private void setFinishToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            if (setFinishToolStripButton.Checked)
            {
                _mode = ControlMode.SelectFinish;
                setIntermidToolStripButton.Checked = false;
                setStartToolStripButton.Checked = false;
            }
            else
            {
                if (!(setIntermidToolStripButton.Checked || setStartToolStripButton.Checked))
                    _mode = ControlMode.None;
            }
        }

        private void calcRouteToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            AutoCalcRoute();
        }

        /// <summary>
        /// Recalculates only when the auto-calc button is checked; unchecking leaves the computed
        /// stages and sub-points as they are. It creates the routing object if needed. Google maps
        /// without a routing object still get the straight-line path.
        /// </summary>
        private void AutoCalcRoute()
        {
            var ts = tsbCalcRoute;
            if (ts.Checked)
            {
                if (_gisRoute == null)
                    _gisRoute = _gisManager.CurrentMapControl.CreateGWRoute("");
                if ((_gisRoute != null) && (_routeTrack != null))
                {
                    if (_gisManager.CurrentMapControl.MapType == MapType.GoogleMaps)
                        CalculateRouteInInternetMap(_routeTrack);
                    else
                        CalculateRoute(_routeTrack);
                    UpdatePointsListView();
                    _gisManager.CurrentMapControl.Refresh();
                }
                else if ((_gisManager.CurrentMapControl.MapType == MapType.GoogleMaps) && (_routeTrack != null))
                {
                    CalculateRouteInInternetMap(_routeTrack);
                    UpdatePointsListView();
                }
            }
        }

        /// <summary>
        /// Removes the selected point from both the track and the list through its Tag, then
        /// recalculates, rebuilds the list, saves and redraws. Removing a start or finish does not
        /// promote another point to that role.
        /// </summary>
        private void deletePointToolStripButton_Click(object sender, EventArgs e)
        {
            if (_routeTrack != null && pointsListView.SelectedItems.Count > 0)
            {
                ListViewItem lvi = pointsListView.SelectedItems[0];
                RouteTrackPoint trackPoint = (RouteTrackPoint)lvi.Tag;
                _routeTrack.Points.Remove(trackPoint);
                lvi.Tag = null;
                // The Tag is cleared before the item is removed; the later rebuild makes new items
                // for the remaining points anyway.
                pointsListView.Items.Remove(lvi);
                if (trackPoint.PointType == RouteTackPointType.Start)
                {
                    setStartToolStripButton.Enabled = true;
                }
                if (trackPoint.PointType == RouteTackPointType.Finish)
                {
                    setFinishToolStripButton.Enabled = true;
                }
              
                if (_gisManager.CurrentMapControl.MapType == MapType.GoogleMaps)
                {
                    CalculateRouteInInternetMap(_routeTrack);
                    SaveRouteTrack();
                }
                else
                    CalculateRoute(_routeTrack);
                
                UpdatePointsListView();
                SaveRouteTrack();
                _gisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// Double-clicking a row centres the map on that point, the same as the show button below.
        /// </summary>
        private void pointsListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (pointsListView.SelectedItems.Count > 0)
            {
                ListViewItem lvi = pointsListView.SelectedItems[0];
                RouteTrackPoint trackPoint = (RouteTrackPoint)lvi.Tag;
                if (trackPoint != null)
                {
                    _gisManager.CurrentMapControl.SetGeoCenter(trackPoint.Lat, trackPoint.Lon);
                }
            }
        }

        private void showPointToolStripButton_Click(object sender, EventArgs e)
        {
            if (pointsListView.SelectedItems.Count > 0)
            {
                ListViewItem lvi = pointsListView.SelectedItems[0];
                RouteTrackPoint trackPoint = (RouteTrackPoint)lvi.Tag;
                if (trackPoint != null)
                {
                    _gisManager.CurrentMapControl.SetGeoCenter(trackPoint.Lat, trackPoint.Lon);
                }
            }
        }

        /// <summary>
        /// Sets the move buttons for a newly selected row. Up is off for the first row or a start
        /// point, and down is off for the last row or a finish point. Deselection events change
        /// nothing.
        /// </summary>
        private void pointsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (_routeTrack != null)
            {
                ListViewItem lvi = e.Item;
                if (e.IsSelected)
                {
                    var routeTrackPoint = (RouteTrackPoint)lvi.Tag;
                    if ((routeTrackPoint.PointType == RouteTackPointType.Start) || (lvi.Index == 0))
                    {
                        if (_routeTrack.Points.Count > 0)
                        {
                            upToolStripButton.Enabled = false;
                            downToolStripButton.Enabled = true;
                        }
                        else
                        {
                            upToolStripButton.Enabled = false;
                            downToolStripButton.Enabled = false;
                        }
                    }
                    else if ((routeTrackPoint.PointType == RouteTackPointType.Finish) ||
                             (lvi.Index == pointsListView.Items.Count - 1))
                    {
                        if (_routeTrack.Points.Count > 0)
                        {
                            upToolStripButton.Enabled = true;
                            downToolStripButton.Enabled = false;
                        }
                        else
                        {
                            upToolStripButton.Enabled = false;
                            downToolStripButton.Enabled = false;
                        }
                    }
                    else
                    {
                        upToolStripButton.Enabled = true;
                        downToolStripButton.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the selected point with the one before it in the track. Names are swapped too, so
        /// each name stays with its position, and start and finish types move with the position as
        /// well. The route calculations read only coordinates and order, so the types can be
        /// exchanged after them.
        /// </summary>
        private void upToolStripButton_Click(object sender, EventArgs e)
        {
            if (_routeTrack != null && pointsListView.SelectedItems.Count > 0)
            {
                ListViewItem lvi = pointsListView.SelectedItems[0];
                RouteTrackPoint trackPoint = (RouteTrackPoint)lvi.Tag;
                int index = _routeTrack.Points.IndexOf(trackPoint);
                if (index > 0)
                {
                    RouteTrackPoint prevTrackPoint = _routeTrack.Points[index - 1];
                    _routeTrack.Points[index - 1] = trackPoint;
                    _routeTrack.Points[index] = prevTrackPoint;
                    string temp = prevTrackPoint.Name;
                    prevTrackPoint.Name = trackPoint.Name;
                    trackPoint.Name = temp;
                    if (_gisManager.CurrentMapControl.MapType == MapType.GoogleMaps)
                        CalculateRouteInInternetMap(_routeTrack);
                    else
                        CalculateRoute(_routeTrack);
                    // If the previous point was the start, the moved point becomes the start and
                    // the previous point takes the moved point's old type. For example, [Start A,
                    // Inter B] becomes [Start B, Inter A].
                    if (prevTrackPoint.PointType == RouteTackPointType.Start)
                    {
                        prevTrackPoint.PointType = trackPoint.PointType;
                        trackPoint.PointType = RouteTackPointType.Start;
                    }
                    else if (trackPoint.PointType == RouteTackPointType.Finish)
                    {
                        trackPoint.PointType = prevTrackPoint.PointType;
                        prevTrackPoint.PointType = RouteTackPointType.Finish;
                    }
                    UpdatePointsListView();
                    // Re-selecting the moved row after the rebuild runs the selection handler
                    // again. Because this comes after the rebuild, the up and down states end up
                    // matching the row's new position.
                    pointsListView.SelectedIndices.Clear();
                    pointsListView.SelectedIndices.Add(index - 1);
                    SaveRouteTrack();
                    _gisManager.CurrentMapControl.Refresh();
                }
            }
        }

        /// <summary>
        /// Mirror of the up handler: it swaps with the next point, and start and finish types stay
        /// on the first and last positions.
        /// </summary>
        private void downToolStripButton_Click(object sender, EventArgs e)
        {
            if (_routeTrack != null && pointsListView.SelectedItems.Count > 0)
            {
                ListViewItem lvi = pointsListView.SelectedItems[0];
                RouteTrackPoint trackPoint = (RouteTrackPoint)lvi.Tag;
                int index = _routeTrack.Points.IndexOf(trackPoint);
                // The upper bound keeps the last point from being moved past the end.
                if (index >= 0 && index < _routeTrack.Points.Count - 1)
                {
                    RouteTrackPoint nextTrackPoint = _routeTrack.Points[index + 1];
                    _routeTrack.Points[index + 1] = trackPoint;
                    _routeTrack.Points[index] = nextTrackPoint;
                    string temp = nextTrackPoint.Name;
                    nextTrackPoint.Name = trackPoint.Name;
                    trackPoint.Name = temp;
                    if (_gisManager.CurrentMapControl.MapType == MapType.GoogleMaps)
                        CalculateRouteInInternetMap(_routeTrack);
                    else
                        CalculateRoute(_routeTrack);
                    
                    if (trackPoint.PointType == RouteTackPointType.Start)
                    {
                        trackPoint.PointType = nextTrackPoint.PointType;
                        nextTrackPoint.PointType = RouteTackPointType.Start;
                    }
                    else if (nextTrackPoint.PointType == RouteTackPointType.Finish)
                    {
                        nextTrackPoint.PointType = trackPoint.PointType;
                        trackPoint.PointType = RouteTackPointType.Finish;
                    }
                    UpdatePointsListView();
                    pointsListView.SelectedIndices.Clear();
                    pointsListView.SelectedIndices.Add(index + 1);
                    SaveRouteTrack();
                    _gisManager.CurrentMapControl.Refresh();
                }
            }
        }

        /// <summary>
        /// Empties the track and saves it. The rebuilt list then disables every button that needs
        /// points.
        /// </summary>
        private void deleteAllPointsToolStripButton_Click(object sender, EventArgs e)
        {
            if (_routeTrack != null)
            {
                _routeTrack.Points.Clear();
                UpdatePointsListView();
                SaveRouteTrack();
                _gisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// Imports a vehicle's recorded track into rt. The index refers to Vehicles and matches the
        /// wizard's vehicle box, which is filled in the same order. The dates are turned to UTC
        /// before loading. The raw track is split into periods using the vehicle's own filter
        /// settings, breaks are detected with this control's RouteBreakTime and MinStopTime, and
        /// the result is added to rt.
        /// </summary>
        private void ImportRoute(int index, DateTime beginDateTime, DateTime endDateTime, bool doMessage, RouteTrack rt)
        {
            if (rt == null) return;
            // A vehicle without a terminal has no data source, so the user is warned and nothing
            // is imported.
            if (Vehicles[index].Terminal == null)
            {
                string msg = Resources.NoImportMsg;
                MessageBox.Show(msg, Resources.RouteCalcControl_ImportRoute_NoImport,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            DateTime startTime = beginDateTime.ToUniversalTime();
            DateTime stopTime = endDateTime.ToUniversalTime();

            var track = DemoHelpService.LoadDataTrack(Vehicles[index].Terminal, startTime, stopTime);
            if (track.Count == 0)
            {
                // The empty-data warning is shown only when doMessage is set; the terminal warning
                // above is always shown.
                if (doMessage)
                {
                    string msg = Resources.RouteCalcControl_ImportRoute_NoDataMsg;
                    MessageBox.Show(msg, Resources.RouteCalcControl_ImportRoute_NoData,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return;
            }

            var filterParams = Vehicles[index].Params.FilterOptions;
            var periods = RouteDataProcessor.ProcessRoute(track,
                                                          filterParams.MinStopSpeed,
                                                          filterParams.MinStopTime,
                                                          filterParams.MinBreakTime,
                                                          filterParams.UseEngineFilter,
                                                          filterParams.MaxSpeed,
                                                          filterParams.ValidSatelliteCount,
                                                          filterParams.IsFilterFixPoint);
            periods = RouteDataProcessor.DetectBreaks(periods, RouteBreakTime, MinStopTime);
            RouteToRouteTrack(periods, rt);
        }

        /// <summary>
        /// Сконвентировать список объектов RoutePeriodBase в объект RouteTrack для вывода на карту и выполнения расчета
        /// </summary>
        private void RouteToRouteTrack(IEnumerable<RoutePeriodBase> periods, RouteTrack rt)
        {
            // Flattens the periods into one point list and adds a start point with thinned
            // sub-points at the head of rt, then a finish point at its end. Stop and break periods
            // each give a single point at their location, move periods give all their points, and
            // other period types are skipped. With fewer than two points rt is left unchanged.
            double all_stage = 0.0;
            var pointList = new List<RoutePoint>();

            foreach (var route in periods)
            {
                if (route is RouteStopPeriod)
                {
                    var sp = route as RouteStopPeriod;
                    var p = new RoutePoint { Lat = sp.Lat, Lon = sp.Lon };
                    pointList.Add(p);
                }
                else if (route is RouteMovePeriod)
                {
                    pointList.AddRange(route.Points);
                }
                else if (route is RouteBreakPeriod)
                {
                    var sp = route as RouteBreakPeriod;
                    var p = new RoutePoint { Lat = sp.Lat, Lon = sp.Lon };
                    pointList.Add(p);
                }
            }

            if (pointList.Count > 1)
            {
                // Make start point
                var rtp = new RouteTrackPoint();

                // пропуск итоге не нужных точек:
                int index = 1;
                double dist = 0.0;
                rtp.SubPoints.Add(new RouteTrackPoint("", "",
                    pointList[0].Lat, pointList[0].Lon, 0.0, RouteTackPointType.Inter));

                RoutePoint prev_point = pointList[index - 1];
                for (; index < pointList.Count; index++)
                {
                    var cur_point = pointList[index];
                    double d = GisHelper.CalcStage(_gisManager.CurrentMapControl, prev_point, cur_point);
                    // A point is kept only if it is at least 0.01 from the last kept point,
                    // measured by GisHelper.CalcStage, and the distance is measured from the kept
                    // point, not the previous raw one. For example, kept A, then B at 0.004 and C
                    // at 0.012 from A: B is dropped, C is kept, and 0.012 is added to dist.
                    if (d >= 0.01)
                    {
                        prev_point = pointList[index];
                        rtp.SubPoints.Add(new RouteTrackPoint("", "",
                                    pointList[index].Lat, pointList[index].Lon, 0.0, RouteTackPointType.Inter));
                        dist += d;
                    }
                }

                rtp.Address = _gisManager.GetPointAddress(pointList[0].Lat, pointList[0].Lon, false);
                rtp.Name = "Старт";
                // The start point carries the whole thinned length in its stage.
                rtp.Stage = dist; // Для передачи в расчет
                rtp.Lat = pointList[0].Lat;
                rtp.Lon = pointList[0].Lon;
                rtp.PointType = RouteTackPointType.Start;

                // Inserted before any points already in rt, so an import adds to an existing track
                // instead of replacing it.
                rt.Points.Insert(0, rtp);
                all_stage += dist;

                // The loop always leaves index equal to the list count, so this branch runs
                // whenever there are at least two points. The finish sits on the last raw point
                // even if thinning dropped it, and its stage is the same total as the start's.
                if (index >= pointList.Count)
                {
                    // Make finish point
                    var address = _gisManager.GetPointAddress(pointList[index - 1].Lat, pointList[index - 1].Lon, false);
                    const string name = "Финиш";
                    var point = new RouteTrackPoint(name, address, pointList[index - 1].Lat, pointList[index - 1].Lon, 0.0, RouteTackPointType.Finish);
                    point.Stage = all_stage;
                    point.PointType = RouteTackPointType.Finish;
                    rt.Points.Add(point);
                }
            }
        }

        /// <summary>
        /// Stores the connection string, vehicle list and filter values for the import path. Of
        /// these, only Vehicles, MinStopTime and RouteBreakTime are read by the import code here.
        /// </summary>
        public void InitImport(IMapControl mapControl, string connectionString, VehicleCollection vehicles,
            double minStopSpeed, TimeSpan minStopTime, TimeSpan routeBreakTime, bool useEngineFlag, double maxSpeed)
        {
            SuspendLayout();

            DatabaseConnectionString = connectionString;
            Vehicles = vehicles;
            MinStopSpeed = minStopSpeed;
            MinStopTime = minStopTime;
            RouteBreakTime = routeBreakTime;
            UseEngineFlag = useEngineFlag;
            MaxSpeed = maxSpeed;

            ResumeLayout();
        }

        /// <summary>
        /// Applies the chosen type's code from the ListItem's Data to the routing object and
        /// recalculates. Without a routing object the selection is ignored.
        /// </summary>
        private void tscbVehicleTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tscbVehicleTypes.SelectedIndex >= 0)
            {
                ListItem item = (tscbVehicleTypes.SelectedItem as ListItem);
                if (_gisRoute != null)
                {
                    if (item != null) _gisRoute.VehicleType = item.Data as string;
                    AutoCalcRoute();
                }
            }
        }

        /// <summary>
        /// Hooks this control to the current map control's mouse and draw events, redraws the map
        /// and creates the routing object. _gisManager is assigned first because CreateGwRoute
        /// reads it. The handlers stay attached to this map control until Dispose.
        /// </summary>
        public void SetGisManager(GisManager gm)
        {
            _gisManager = gm;
            gm.CurrentMapControl.MouseAction += MapControlMouseAction;
            gm.CurrentMapControl.SelfDraw += MapControlSelfDraw;
            gm.CurrentMapControl.Refresh();

            CreateGwRoute();
        }

        private void routeImportToolStripButton_Click(object sender, EventArgs e)
        {
            // With no vehicles the wizard is not opened, because the vehicle box below could not
            // select index 0.
            if (Vehicles.Count == 0)
                return;

            using (var form = new RouteImportWizardForm())
            {
                var importWizard = form.routeImportWizard;

                importWizard.cbxVehicles.Items.Clear();

                // Vehicles are listed in collection order, so the selected index doubles as the
                // Vehicles index in ImportRoute.
                foreach (Vehicle vehicle in Vehicles)
                    importWizard.cbxVehicles.Items.Add(vehicle.GosNumber);

                importWizard.cbxVehicles.SelectedIndex = 0;
                if (form.ShowDialog(this) == DialogResult.OK)
                    ImportTrack(importWizard);
            }
        }

        /// <summary>
        /// Runs the import for the chosen vehicle and period. The track is saved, the list is
        /// rebuilt, the track is saved once more, and the map is redrawn.
        /// </summary>
        private void ImportTrack(RouteImportWizard iw)
        {
            if (_routeTrack == null) return;
            if (iw.cbxVehicles.SelectedIndex < 0) return;

            DateTime beginDateTime = iw.GetBeginDateTime();
            DateTime endDateTime = iw.GetEndDateTime();

            ImportRoute(iw.cbxVehicles.SelectedIndex, beginDateTime, endDateTime, true, _routeTrack);
            _routeTrack.Save();
            UpdatePointsListView();
            SaveRouteTrack();
            _gisManager.CurrentMapControl.Refresh();
        }
        /// <summary>
        /// Detaches the draw and mouse handlers first, so the map control, which can outlive this
        /// control, no longer calls into it after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_gisManager != null)
                if (_gisManager.CurrentMapControl != null)
                {
                    _gisManager.CurrentMapControl.SelfDraw -= MapControlSelfDraw;
                    _gisManager.CurrentMapControl.MouseAction -= MapControlMouseAction;
                }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    }
