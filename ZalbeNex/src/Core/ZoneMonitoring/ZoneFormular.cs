/*
 * Holds the monitor's state for one zone: the zone and its group, the list-view group it is listed
 * under, the two window rows that show it, and the vehicle visits recorded in it. VisitedVehicles
 * starts as an empty collection and is filled by ZoneMonitor.VisitZones, while the other members
 * stay null until a constructor or caller sets them. The two constructors set different members:
 * the first sets the zone, group and list group, and the second sets the zone and both rows.
 */
using System.Windows.Forms;

using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Core.ZoneMonitoring
{
    public class ZoneFormular
    {
        private GeoZone _mapZone;

        /// <summary>
        /// KeepVisits writes the zone's name into this row and the one below, so both must be set
        /// on any formular that is kept across a reload.
        /// </summary>
        private ListViewItem _allZonesListViewItem;

        private ListViewItem _visitedZonesListViewItem;

        private ListViewGroup _listViewGroup;

        /// <summary>
        /// Created with the object so a visit can be added at once; when zones are reloaded,
        /// KeepVisits keeps the whole formular, so this collection and its visits carry over.
        /// </summary>
        private VehicleFormularCollection _visitedVehicles = new VehicleFormularCollection();

        /// <summary>
        /// Nothing in this class assigns it, so it is null until a caller sets it.
        /// </summary>
        private VehicleFormularCollection _incomeVehicles;

        private GeoZoneGroup _zoneFile;

        public GeoZone MapZone
        {
            get
            {
                return _mapZone;
            }
            set
            {
                _mapZone = value;
            }
        }

        public ListViewItem AllZonesListViewItem
        {
            get
            {
                return _allZonesListViewItem;
            }
            set
            {
                _allZonesListViewItem = value;
            }
        }

        public ListViewItem VisitedZonesListViewItem
        {
            get
            {
                return _visitedZonesListViewItem;
            }
            set
            {
                _visitedZonesListViewItem = value;
            }
        }

        public ListViewGroup ListViewGroup
        {
            get
            {
                return _listViewGroup;
            }
            set
            {
                _listViewGroup = value;
            }
        }

        public VehicleFormularCollection VisitedVehicles
        {
            get
            {
                return _visitedVehicles;
            }
            set
            {
                _visitedVehicles = value;
            }
        }

        public VehicleFormularCollection IncomeVehicles
        {
            get
            {
                return _incomeVehicles;
            }
            set
            {
                _incomeVehicles = value;
            }
        }

        public GeoZoneGroup ZoneFile
        {
            get
            {
                return _zoneFile;
            }
            set
            {
                _zoneFile = value;
            }
        }

        /// <summary>
        /// Constructor the monitor uses. It leaves both rows null so the form builds them later;
        /// both rows' Tag is the zone's VisitedVehicles, which starts empty.
        /// </summary>
        public ZoneFormular(GeoZone zone, GeoZoneGroup zoneFile, ListViewGroup listViewGroup)
        {
            ZoneFile = zoneFile;
            MapZone = zone;
            ListViewGroup = listViewGroup;
        }

        public ZoneFormular(GeoZone zone, ListViewItem allZonesListViewItem, ListViewItem visitedZonesListViewItem)
        {
            MapZone = zone;
            AllZonesListViewItem = allZonesListViewItem;
            VisitedZonesListViewItem = visitedZonesListViewItem;
        }
    }
}
