/*
 * Records when vehicles enter and leave polygon zones and shows the results in a docked window.
 * The constructor builds one ZoneFormular per zone of the given groups, makes the window and hooks
 * the toolbar button; checking the button shows the window and starts the worker, and unchecking
 * it sets Enabled false, which hides the window and ends the worker's loop. The worker drains
 * events queued in ZoneMonitorDataProcessor and, for each position report, finds on the window's
 * thread the zones holding the point and passes them to VisitZones, whose entered and left zones
 * go to the window. ProcessTracks sends today's stored track points through the same VisitZones
 * path, and visits are kept per vehicle in its ZoneMonitorVehicleParams and per zone in each
 * formular's VisitedVehicles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Scout.Common;
using ZalbeNex.Core.Properties;
using ZalbeNex.Core.Replication;
using ZalbeNex.Data;
using ZalbeNex.Data.Enums;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.DAO.Entities;
using Telerik.WinControls.UI.Docking;
using NLog;
using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

namespace ZalbeNex.Core.ZoneMonitoring
{
    public class ZoneMonitor : IDisposable
    {
        private readonly IPluginHost _host;

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private bool _enabled;

        private IList<GeoZoneGroup> _mapZoneFiles;

        private VehicleCollection _vehicles;

        private ToolStripButton _toolStripButton;

        private ZoneMonitorForm _monitorForm;

        private ZoneFormularCollection _zones;

        private ZoneMonitorDataProcessor _dataProcessor;

        private List<ListViewGroup> _listViewGroups;

        /// <summary>
        /// The zone groups watched. Groups given anew, once the window is made, are listed there in place of the
        /// last ones; a zone still among them keeps its visits.
        /// </summary>
        public IList<GeoZoneGroup> MapZoneFiles
        {
            get
            {
                return _mapZoneFiles;
            }
            set
            {
                _mapZoneFiles = value;

                if (_monitorForm != null)
                {
                    // CreateZoneFormulars replaces _listViewGroups and, since the window exists,
                    // already calls FillZoneTables while _zones still holds the old formulars; the
                    // call below fills the tables again from the merged set.
                    _zones = KeepVisits(CreateZoneFormulars(value));
                    _monitorForm.FillZoneTables();
                }
            }
        }

        public VehicleCollection Vehicles
        {
            get
            {
                return _vehicles;
            }
            set
            {
                _vehicles = value;
            }
        }

        public ToolStripButton ZoneMonitorToolStripButton
        {
            get
            {
                return _toolStripButton;
            }
            set
            {
                _toolStripButton = value;
            }
        }

        public ZoneMonitorForm MonitorForm
        {
            get
            {
                return _monitorForm;
            }
            set
            {
                _monitorForm = value;
            }
        }

        public ZoneFormularCollection Zones
        {
            get
            {
                return _zones;
            }
            set
            {
                _zones = value;
            }
        }

        public ZoneMonitorDataProcessor DataProcessor
        {
            get
            {
                return _dataProcessor;
            }
            set
            {
                _dataProcessor = value;
            }
        }

        public List<ListViewGroup> ListViewGroups
        {
            get
            {
                return _listViewGroups;
            }
            set
            {
                _listViewGroups = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;

                if (!_enabled)
                {
                    Stop();
                }
            }
        }

        public ZoneMonitor(IList<GeoZoneGroup> zoneFiles, VehicleCollection vehicles, ToolStripButton zoneMonitorToolStripButton, IPluginHost host)
        {
            _host = host;

            // The window does not exist yet, so the setter only stores the list; _zones is built
            // on the next line without KeepVisits, and FillZoneTables runs once the window is
            // made.
            MapZoneFiles = zoneFiles;
            Vehicles = vehicles;
            _zones = CreateZoneFormulars(MapZoneFiles);
            _monitorForm = new ZoneMonitorForm(this);
            _monitorForm.FillZoneTables();

            _toolStripButton = zoneMonitorToolStripButton;

            _toolStripButton.CheckStateChanged += ZoneMonitorToolStripButtonCheckStateChanged;

            _dataProcessor = new ZoneMonitorDataProcessor();

            // Needed because Stop calls CancelAsync, which throws InvalidOperationException
            // otherwise; the loop itself ends when Enabled turns false, as it never reads
            // CancellationPending.
            _dataProcessor.WorkerSupportsCancellation = true;

            _dataProcessor.DoWork += DataProcessorDoWork;
        }

        private void Start()
        {
            // RunWorkerAsync throws while the worker is busy. If the button is checked again
            // before the old loop saw Enabled go false, that loop just keeps running, since
            // Enabled is true again.
            if (!_dataProcessor.IsBusy)
            {
                _dataProcessor.RunWorkerAsync(this);
            }
        }

        private void Stop()
        {
            _dataProcessor.CancelAsync();

            HideContent();
        }

        /// <summary>
        /// Makes one formular per zone, each tied to its zone group and to a new ListViewGroup
        /// named after that group. For example, group A with two zones and group B with one give
        /// three formulars and two list groups, all with empty visits.
        /// </summary>
        public ZoneFormularCollection CreateZoneFormulars(IList<GeoZoneGroup> geoZoneGroups)
        {
            ZoneFormularCollection result = new ZoneFormularCollection();

            try
            {
                _listViewGroups = new List<ListViewGroup>();

                for (int i = 0; i < geoZoneGroups.Count; i++)
                {
                    GeoZoneGroup zoneFile = geoZoneGroups[i];

                    string name = zoneFile.Name;

                    ListViewGroup group = new ListViewGroup(name);

                    _listViewGroups.Add(group);

                    for (int j = 0; j < zoneFile.GeoZones.Count; j++)
                    {
                        GeoZone item = zoneFile.GeoZones[j];

                        result.Add(new ZoneFormular(item, zoneFile, group));
                    }
                }

                if (_monitorForm != null)
                {
                    _monitorForm.FillZoneTables();
                }
            }
            catch (Exception e)
            {
                // A failure is logged and shown to the user, and the formulars made before it are
                // still returned.
                _logger.ErrorException("Error", e);
                string information = Localizer.GetString("ErrorCreatingZones");
                information += "\n" + e.Message;
                _host.ShowExceptionWindow(e, information);
            }

            return result;
        }

        /// <summary>
        /// The formulars of the zones still listed (by their Id) stay in the new ones, with their visits and rows, their
        /// zone and group taken anew; the rows of the zones no longer listed leave the window.
        /// </summary>
        private ZoneFormularCollection KeepVisits(ZoneFormularCollection zones)
        {
            // Zones match by Id, not by formular, as Containts compares MapZone.Id; each old zone
            // whose Id is gone has its rows taken out of the window.
            foreach (ZoneFormular formular in _zones)
            {
                if (!zones.Containts(formular))
                {
                    _monitorForm.RemoveZoneRows(formular);
                }
            }

            // Each new formular whose Id was already listed is swapped for the old one, so its
            // visits and rows carry over and the vehicles' open visits, which point to that old
            // object, still match. For example, old Ids 1 and 2 with new Ids 2 and 3 remove the
            // rows of 1, keep the old formular for 2, and leave 3 new.
            for (int i = 0; i < zones.Count; i++)
            {
                ZoneFormular kept = _zones.Cast<ZoneFormular>().FirstOrDefault(z => z.MapZone.Id == zones[i].MapZone.Id);

                if (kept != null)
                {
                    kept.MapZone = zones[i].MapZone;
                    kept.ZoneFile = zones[i].ZoneFile;
                    // Both rows of every kept formular must have been set by now, or this line
                    // throws.
                    kept.AllZonesListViewItem.Text = kept.VisitedZonesListViewItem.Text = kept.MapZone.Name;
                    zones[i] = kept;
                }
            }

            return zones;
        }

        private void DataProcessorDoWork(object sender, DoWorkEventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            ZoneMonitor zoneMonitor = e.Argument as ZoneMonitor;

            if (zoneMonitor == null)
            {
                return;
            }

            while (zoneMonitor.Enabled)
            {
                List<ReplicatorDataEvent> events = zoneMonitor._dataProcessor.PopAll();

                if (events.Count == 0)
                {
                    // Sleeps rather than spinning while the queue is empty, so a change of Enabled
                    // is seen within about 100 ms.
                    Thread.Sleep(100);
                    continue;
                }

                for (int i = 0; i < events.Count; i++)
                {
                    ReplicatorDataEvent args = events[i];

                    ZoneFormularCollection updatedZones = ProcessVehicleData(args);

                    // Checked per event, so after the monitor is disabled the rest of the batch
                    // still updates the visits but is no longer shown.
                    if (zoneMonitor.Enabled)
                    {
                        zoneMonitor.UpdateListView(updatedZones);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the report's position into the vehicle's visits and returns the zones it entered or
        /// left. An empty collection means the event was null, not a position report, had no vehicle
        /// id, or entered and left no zone.
        /// </summary>
        private ZoneFormularCollection ProcessVehicleData(ReplicatorDataEvent arg)
        {
            // return updated zones
            ZoneFormularCollection result = new ZoneFormularCollection();

            try
            {
                if (arg == null)
                {
                    return result;
                }

                // Only position reports carry a point to test; other messages yield no zones.
                if (arg.MessageType != (int)SensorConstants.PositionReport)
                {
                    return result;
                }

                // Find Vehicle Id
                string vehicleId = arg.VehicleId;

                if (vehicleId == null)
                {
                    return result;
                }

                if (_monitorForm.InvokeRequired)
                {
                    // The vehicle lookup, the zone test and VisitZones run on the window's thread,
                    // the same one ProcessTracks uses for them, so visit state is changed on that
                    // one thread.
                    _monitorForm.Invoke(new MethodInvoker(delegate
                    {
                        // A vehicle id that is not an integer makes Convert.ToInt32 throw; Invoke
                        // passes the exception back to this thread, where the catch below logs it
                        // and the empty result is returned.
                        Vehicle vehicle = Vehicles.GetById(Convert.ToInt32(vehicleId));
                        if (vehicle != null)
                        {
                            for (int i = 0; i < _zones.Count; i++)
                            {
                                ZoneFormular zone = _zones[i];

                                if (CheckPointInZone(zone.MapZone, arg.Latitude, arg.Longitude))
                                {
                                    result.Add(zone);
                                }
                            }

                            // Narrows the zones holding the point to those entered or left: a
                            // vehicle that stays inside a zone is not reported for it.
                            result = VisitZones(vehicle, result, arg.DateTime);
                        }
                    }));
                }

                if (result.Count == 0)
                {
                    return result;
                }
            }
            catch (Exception e)
            {
                _logger.ErrorException("ProcessVehicleData", e);
            }

            return result;
        }

        /// <summary>
        /// Takes a vehicle's point at the time into its visits of the zones: a zone that holds the point and did
        /// not hold the vehicle's last one is entered then, and one that held it and holds this no more is left,
        /// the visit's time in the zone taken. A point not later than the vehicle's last one is not taken again.
        /// Gives the zones entered and left.
        /// </summary>
        private ZoneFormularCollection VisitZones(Vehicle vehicle, IEnumerable zonesWithPoint, DateTime time)
        {
            ZoneFormularCollection result = new ZoneFormularCollection();

            VehicleParams vehicleParams = vehicle.ZoneMonitorVehicleParams as VehicleParams;

            // The first point seen for a vehicle starts its tracking with empty open and closed
            // visit lists.
            if (vehicleParams == null)
            {
                vehicleParams = new VehicleParams(vehicle);
                vehicleParams.InputZones = new VehicleFormularCollection();
                vehicleParams.VisitedZones = new VehicleFormularCollection();
                vehicleParams.TrackBeginDateTime = time;
                vehicle.ZoneMonitorVehicleParams = vehicleParams;
            }
            else if (time <= vehicleParams.TrackEndDateTime)
            {
                // Equal times are dropped too, so a repeated report, or a replayed track point the
                // live feed has already passed, changes nothing.
                return result;
            }

            vehicleParams.TrackEndDateTime = time;

            // Contains below compares references, since ZoneFormular does not override Equals, so
            // the given formulars must be the same objects as the visits' Zone.
            List<ZoneFormular> zones = new List<ZoneFormular>(zonesWithPoint.Cast<ZoneFormular>());

            foreach (ZoneFormular zone in zones)
            {
                if (vehicleParams.InputZones.GetFormularByZone(zone) == null)
                {
                    // An open visit has OutputDateTime MinValue and a zero Interval until the
                    // vehicle leaves the zone.
                    VehicleFormular visit = new VehicleFormular(vehicle, zone, time, DateTime.MinValue, TimeSpan.Zero);
                    visit.IsDirty = true;
                    vehicleParams.InputZones.Add(visit);
                    zone.VisitedVehicles.Add(visit);
                    result.Add(zone);
                }
            }

            // Walks backwards because visits are removed inside the loop. For example, a visit
            // entered at 10:00 and a point outside the zone at 10:25 give OutputDateTime 10:25 and
            // Interval 25 minutes, and the visit moves to VisitedZones.
            for (int i = vehicleParams.InputZones.Count - 1; i >= 0; i--)
            {
                VehicleFormular visit = vehicleParams.InputZones[i];

                if (!zones.Contains(visit.Zone))
                {
                    visit.OutputDateTime = time;
                    visit.Interval = time - visit.InputDateTime;
                    visit.IsDirty = true;
                    vehicleParams.InputZones.Remove(visit);
                    vehicleParams.VisitedZones.Add(visit);
                    result.Add(visit.Zone);
                }
            }

            return result;
        }

        /// <summary>
        /// Takes the vehicles' points of the day, from their terminals' databases, into their visits of the zones
        /// and shows them; reports the part of the vehicles done.
        /// </summary>
        public void ProcessTracks(BackgroundWorker worker)
        {
            // Runs on the given worker's thread: tracks load there, and each vehicle's points are
            // matched and shown through Invoke on the window's thread.
            for (int i = 0; i < Vehicles.Count; i++)
            {
                Vehicle vehicle = Vehicles[i];

                if (vehicle.Terminal != null)
                {
                    // Loads the points from midnight today up to now; a point at or before the
                    // vehicle's last taken time is skipped by VisitZones.
                    List<RoutePoint> points = DataLoader.LoadDataTrack(vehicle.Terminal, DateTime.Today, DateTime.Now);

                    _monitorForm.Invoke(new MethodInvoker(delegate
                    {
                        foreach (RoutePoint point in points.Where(p => p.IsValidCoordinate))
                        {
                            UpdateListView(VisitZones(vehicle, GetZonesContaintsPoint(_zones, point), point.DateTime));
                        }
                    }));
                }

                // Vehicles without a terminal still count. For example, with four vehicles the
                // steps are 25, 50, 75 and 100; the worker must have WorkerReportsProgress set, or
                // ReportProgress throws.
                worker.ReportProgress((i + 1) * 100 / Vehicles.Count);
            }
        }

        /// <summary>
        /// Even-odd ray test with longitude as x and latitude as y: each edge that straddles the
        /// point's latitude and crosses it east of the point flips the result. For a square with
        /// corners at latitude and longitude 0 and 10, point (5, 5) crosses only the edge at
        /// longitude 10 and is inside; (5, 12) crosses none and is outside.
        /// </summary>
        public static bool CheckPointInZone(GeoZone zone, double lat, double lon)
        {
            bool result = false;

            try
            {
                double x = lon;
                double y = lat;

                int numVertices = zone.GeoPoints.Count;

                int j = numVertices - 1;

                for (int i = 0; i < numVertices; i++)
                {
                    GeoPoint point = zone.GeoPoints[i];
                    GeoPoint point2 = zone.GeoPoints[j];

                    if (point2 != null)
                    {
                        // continue skips j = i, so a null vertex is bridged and the next edge
                        // starts from the last non-null one.
                        if (point == null)
                        {
                            continue;
                        }

                        double ypos = point.Lat;
                        double yprev = point2.Lat;

                        double xpos = point.Lon;
                        double xprev = point2.Lon;

                        if ((ypos > y) != (yprev > y))
                        {
                            if (x < (xprev - xpos) * (y - ypos) / (yprev - ypos) + xpos)
                            {
                                result = !result;
                            }
                        }
                    }

                    j = i;
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a null zone or point list, is logged and the point counts
                // as outside.
                LogManager.GetCurrentClassLogger().ErrorException("Error CheckPointInZone", e);
            }

            return result;
        }

        private void UpdateListView(ZoneFormularCollection updatedZones)
        {
            if (updatedZones == null)
            {
                return;
            }
            if (updatedZones.Count == 0)
            {
                return;
            }

            _monitorForm.UpdateListView(updatedZones);
        }

        private static List<ZoneFormular> GetZonesContaintsPoint(ZoneFormularCollection zones, RoutePoint point)
        {
            List<ZoneFormular> result = new List<ZoneFormular>();

            foreach (ZoneFormular zone in zones)
            {
                if (CheckPointInZone(zone.MapZone, point.Lat, point.Lon))
                {
                    result.Add(zone);
                }
            }

            return result;
        }

        private void ZoneMonitorToolStripButtonCheckStateChanged(object sender, EventArgs e)
        {
            // Setting Enabled false already calls Stop, which hides the window; the HideContent
            // below then finds it hidden and does nothing.
            Enabled = _toolStripButton.Checked;

            switch (Enabled)
            {
                case true:

                    ShowContent();

                    Start();

                    _logger.Log(LogLevel.Info, Localizer.GetString("LogInfoShowZoneMonitor"));

                    break;

                case false:

                    HideContent();

                    _logger.Log(LogLevel.Info, Localizer.GetString("LogInfoHideZoneMonitor"));

                    break;
            }
        }

        private void HideContent()
        {
            if (_monitorForm.DockState != DockState.Hidden)
            {
                _monitorForm.DockState = DockState.Hidden;
            }
        }

        private void ShowContent()
        {
            _monitorForm.Text = Resources.ZoneMonitor_ShowContent_ZonesMonitoring;
            _monitorForm.DockState = DockState.TabbedDocument;
        }

        public void Dispose()
        {
            Enabled = false;

            if (_dataProcessor != null)
            {
                _dataProcessor.DoWork -= DataProcessorDoWork;

                _dataProcessor.Dispose();
            }
        }
    }
}
