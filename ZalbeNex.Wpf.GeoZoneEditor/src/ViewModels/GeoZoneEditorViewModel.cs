/*
 * Loads geozone groups from the system tables into a tree of group and zone view models, draws
 * them on the current map control, and turns mouse input on the map into new or reshaped zones.
 * Edits made in the tree or on the map are copied into the GeoZone and GeoZoneGroup business
 * objects and handed to the resolved ISystemTablesWorker. Single changes are queued with
 * AddNewBuissnessObjectChanges; bulk saves go as one list through
 * AddNewBuissnessObjectChangesSync. PropertyChanged handlers attached to the rows through
 * ZoneGroups_OnChanged and Zones_OnChanged carry tree edits to the objects. The drafts, the edited
 * zone and the chosen vertex are kept in fields shared by the mouse handlers, the draw handlers
 * and the commands. Import, group deletion, download and upload run on worker tasks and come back
 * to the UI thread through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using Microsoft.Win32;

using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Data;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.MapZones;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.GeoZoneEditor.Helpers;
using ZalbeNex.Wpf.GeoZoneEditor.Models;

using NLog;

using Telerik.Windows.Controls;

using Color = System.Windows.Media.Color;
using MessageBox = System.Windows.MessageBox;
using Point = System.Drawing.Point;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Enums;
using Brushes = System.Windows.Media.Brushes;
using Canvas = System.Windows.Controls.Canvas;
using Scout.Common.Libraries.Helpers;
using ZalbeNex.Wpf.GeoZoneEditor.Properties;
using Scout.Common.Libraries.MicrosoftUnity;
using Scout.SystemTables.Repository;
using EllipseGeometry = System.Windows.Media.EllipseGeometry;
using Task = System.Threading.Tasks.Task;

namespace ZalbeNex.Wpf.GeoZoneEditor.ViewModels
{
    /// <summary>
    /// ViewModel для таблицы геозон.
    /// </summary>
    public class GeoZoneEditorViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Receives the exceptions of failed import tasks and the messages of failed server
        /// downloads and uploads.
        /// </summary>
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The tree that shows ZoneGroups; a successful search expands all its rows, and adding a
        /// group selects its last item.
        /// </summary>
        private RadTreeListView _treeview;
        private ObservableCollection<GeoZoneGroupViewModel> _zoneGroups;
        /// <summary>
        /// Device position of the mouse during tunnel drawing, updated on every tunnel-mode mouse
        /// event and passed to DrawGeoZones only on the GDI draw path.
        /// </summary>
        private Point _nextPoint;
        /// <summary>
        /// Replaced whenever the GIS manager reports a new current map control, and the event
        /// handlers move with it.
        /// </summary>
        private IMapControl _mapControl;
        private readonly IGisManager _gisManager;
        private readonly IDatabaseManager _databaseManager;
        /// <summary>
        /// True while a rectangle or ellipse is open for reshaping or after a vertex was chosen;
        /// MapControl_MouseSelect then changes _editedZone instead of creating a zone, and a left
        /// click moves _selectedPoint.
        /// </summary>
        private bool _isEdit;
        /// <summary>
        /// Shape chosen by the last drawing command that had a group; MapControl_MouseAction and
        /// MapControl_MouseSelect read it to decide what a click or a dragged window creates.
        /// </summary>
        private GeoZoneShapeType _zoneSelectShapeType;
        /// <summary>
        /// Zone whose shape is open for editing; set by EditZone and cleared when the edit closes
        /// or when the tunnel or polygon mode is switched off.
        /// </summary>
        private GeoZone _editedZone;
        /// <summary>
        /// Polygon being drawn: created on the first click in polygon mode, it gains one vertex per
        /// click until a double click or a mode change finishes it through AddPolygonZone.
        /// </summary>
        private GeoZone _addedZone;
        /// <summary>
        /// Tunnel being drawn, built click by click like _addedZone and finished through
        /// AddTunnelZone.
        /// </summary>
        private GeoZone _addedTunnelZone;
        /// <summary>
        /// Vertex of _editedZone that the next left click moves and that the add and delete vertex
        /// commands act on.
        /// </summary>
        private GeoPoint _selectedPoint;

        #endregion

        /// <summary>
        /// Text of the search box; an empty query means no filter is wanted.
        /// </summary>
        private string searchQuery = string.Empty;
        /// <summary>
        /// Outcome of the last search: null when no search applies, true when something matched,
        /// false when nothing did.
        /// </summary>
        private bool? _isMatch;

        public bool? IsMatch
        {
            get { return _isMatch; }
            set
            {
                _isMatch = value;
                OnPropertyChanged("IsMatch");
            }
        }

        /// <summary>
        /// Always executable; each run goes through OnFindZones.
        /// </summary>
        public DelegateCommand FindZonesCommand { get; private set; }

        public DelegateCommand RefreshCommand { get; private set; }

        /// <summary>
        /// Set from outside when the view closes; ImportZoneFile checks it before every group and
        /// zone and stops early.
        /// </summary>
        public bool ViewClose = false;

        /// <summary>
        /// True while ZoneGroups holds a filtered search result instead of the full list, so the
        /// next search or Refresh reloads every group first.
        /// </summary>
        private bool _isNeedToRefresh = false;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public GeoZoneEditorViewModel(RadTreeListView treeView)
        {
            // Kept for expanding all rows after a search and for selecting a newly added group
            // row.
            _treeview = treeView;

            SelectedPolygonePoints = new ObservableCollection<GeoPointViewModel>();
        
            // The parameter is ignored and the command can always run.
            FindZonesCommand = new DelegateCommand((obj) =>
            {
                OnFindZones();
            }, (param) =>
            {
                return true;
            });

            RefreshCommand = new DelegateCommand((obj) => Refresh());

            // Without both managers from GeoZoneDataSource nothing is hooked to a map, and
            // _mapControl and _gisManager stay null.
            if (GeoZoneDataSource.DbManager != null && GeoZoneDataSource.GisManager != null)
            {
                // нужно для возможности откатить изменения в базе
                _databaseManager = GeoZoneDataSource.DbManager;
                _gisManager = GeoZoneDataSource.GisManager;

                // Tells the GIS manager that the zone editor is active; GeoZoneEditorDisposed sets
                // it back to false.
                _gisManager.GeoZoneEditMode = true;

                _mapControl = _gisManager.CurrentMapControl;
                // Three map events drive this view model: SelfDraw paints the zones, MouseAction
                // delivers clicks and moves, MouseSelect delivers a dragged rectangle.
                _mapControl.SelfDraw += MapControl_SelfDraw;
                _mapControl.MouseAction += MapControl_MouseAction;
                _mapControl.MouseSelect += MapControl_MouseSelect;
                _gisManager.CurrentMapControlChanged += GisManager_CurrentMapChanged;
                // The cast is made only when IsWpfControl reports a WPF control, which then also
                // paints through MapControl_WpfSelfDraw.
                if (_mapControl.IsWpfControl) ((IWpfMapControl) _mapControl).WpfSelfDraw += MapControl_WpfSelfDraw;
                // Setting these dependency properties runs their change callbacks, which write the
                // same values back into the GIS manager's settings; a value equal to the default
                // (opacity 100, not visible) raises no callback.
                GeoZoneLayerOpacity = _gisManager.Settings.GeoZoneLayerOpacity;
                GeoZoneLayerVisible = _gisManager.Settings.GeoZoneLayerVisible;

                // Lets the GIS manager tell the editor to undo its subscriptions.
                _gisManager.GeoZoneEditorDisposed += GeoZoneEditorDisposed;
            }

            // Overrides the Collapsed default of IsSyncButtonsVisible.
            IsSyncButtonsVisible = Visibility.Visible;
        }

        /// <summary>
        /// CheckRefreshState may first reload the full list; after a match the filtered result
        /// replaces ZoneGroups, so the flag records that the full list must be reloaded later, and
        /// every row is expanded to show the matched zones.
        /// </summary>
        private void OnFindZones()
        {
            if (!CheckRefreshState())
                return;

            FindZonesAndChangeContext();
            if (IsMatch == true)
            {
                _isNeedToRefresh = true;
                _treeview.ExpandAllHierarchyItems();
            }
        }

        /// <summary>
        /// Decides whether a search goes on. No filter shown and an empty query: IsMatch is cleared
        /// and no search runs. Filter shown and an empty query: the full list is reloaded, the flag
        /// cleared, no search. Filter shown and a query: the full list is reloaded so the new query
        /// searches every group, then the search runs. No filter and a query: the search runs on
        /// the current list.
        /// </summary>
        private bool CheckRefreshState()
        {
            bool result = true;

            if (!_isNeedToRefresh && SearchQuery == string.Empty)
            {
                IsMatch = null;

                result = false;
            }
            else if (SearchQuery == string.Empty && _isNeedToRefresh)
            {
                IsMatch = null;

                _isNeedToRefresh = false;
                AddZoneGroupViewModel();

                result = false;
            }
            else if (_isNeedToRefresh)
            {
                AddZoneGroupViewModel();
            }

            return result;
        }

        /// <summary>
        /// Undoes a search: clears the query and the match state and reloads all groups from the
        /// repository; with no filtered result shown it does nothing.
        /// </summary>
        private void Refresh()
        {
            if (!_isNeedToRefresh)
                return;

            _isNeedToRefresh = false;

            SearchQuery = string.Empty;
            IsMatch = null;

            _isNeedToRefresh = false;
            AddZoneGroupViewModel();
        }

        /// <summary>
        /// Moves the four subscriptions from the old map control to the new current one, so drawing
        /// and mouse handling follow whichever map the GIS manager switches to; mouse modes set on
        /// the old control are not carried over.
        /// </summary>
        private void GisManager_CurrentMapChanged(object sender, EventArgs e)
        {
            _mapControl.SelfDraw -= MapControl_SelfDraw;
            _mapControl.MouseAction -= MapControl_MouseAction;
            _mapControl.MouseSelect -= MapControl_MouseSelect;
            if (_mapControl.IsWpfControl) ((IWpfMapControl)_mapControl).WpfSelfDraw -= MapControl_WpfSelfDraw;

            _mapControl = null;

            _mapControl = _gisManager.CurrentMapControl;
            _mapControl.SelfDraw += MapControl_SelfDraw;
            _mapControl.MouseAction += MapControl_MouseAction;
            _mapControl.MouseSelect += MapControl_MouseSelect;
            if (_mapControl.IsWpfControl) ((IWpfMapControl) _mapControl).WpfSelfDraw += MapControl_WpfSelfDraw;
        }

        #region Events

        /// <summary>
        /// Undoes the constructor's wiring: unhooks the map events, resets the left button to no
        /// action and the right to panning, leaves edit mode here and in the manager, and removes
        /// its own GIS manager subscriptions, this handler included.
        /// </summary>
        private void GeoZoneEditorDisposed(object sender, EventArgs e)
        {
            _mapControl.SelfDraw -= MapControl_SelfDraw;
            _mapControl.MouseAction -= MapControl_MouseAction;
            _mapControl.MouseSelect -= MapControl_MouseSelect;
            if (_mapControl.IsWpfControl) ((IWpfMapControl)_mapControl).WpfSelfDraw -= MapControl_WpfSelfDraw;
            _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
            _mapControl.MouseRightType = GIS_MouseType.GIS_MouseTypeMove;

            _gisManager.GeoZoneEditMode = false;
            ZoneEditMode = false;

            _gisManager.CurrentMapControlChanged -= GisManager_CurrentMapChanged;
            _gisManager.GeoZoneEditorDisposed -= GeoZoneEditorDisposed;
        }

        /// <summary>
        /// Rebuilds ZoneGroups from the geozone group repository, sorted by name; without a system
        /// tables worker the list comes out empty. The new collection is assigned through the
        /// setter, which attaches no CollectionChanged handler, so ZoneGroups_OnChanged is called
        /// by hand with every group as a new item to hook its handlers.
        /// </summary>
        public void AddZoneGroupViewModel(object obj = null)
        {
            var groupsVm = new ObservableCollection<GeoZoneGroupViewModel>();
            var groups = new List<GeoZoneGroup>();
            // Resolved on each call; a null worker skips the database read.
            var sws = IoC.Container.Resolve<ISystemTablesWorker>();
            if (sws != null)
            {
                // The repository factory is disposed right after the read.
                using (var repositoryFactory = new RepositoryFactory(sws.DataBaseId))
                {
                    groups = repositoryFactory.GetGeoZoneGroupRepository().GetAll();
                }
            }

            // Culture-sensitive comparison of the names, ascending.
            groups.Sort((s1, s2) => s1.Name.CompareTo(s2.Name));
        
            foreach (GeoZoneGroup group in groups)
            {
                var groupVm = new GeoZoneGroupViewModel(group);

                groupsVm.Add(groupVm);
            }

            ZoneGroups = groupsVm;
            ZoneGroups_OnChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, groupsVm));
        }

        /// <summary>
        /// Central handler for the zone rows: it copies the changed value into the GeoZone object,
        /// queues the zone with the system tables worker and repaints the map. Which work is done
        /// depends on the property name; names not listed are ignored.
        /// </summary>
        internal void GeoZonePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var vm = ((GeoZoneViewModel) sender);
            if (e.PropertyName == "IsSelected")
            {
                // Leaving a zone while ZoneEditMode is on closes its edit: with the mode already
                // false, OnEditZone takes EditZone's closing branch, which saves a polygon or
                // tunnel and clears _editedZone.
                if (SelectedGeoZone != null && ZoneEditMode)
                {
                    ZoneEditMode = false;
                    OnEditZone();
                }

                if (vm != null)
                {
                    // A newly selected zone clears the group selection; a deselected zone clears
                    // SelectedGeoZone only when a group is now selected, so a plain deselect keeps
                    // the old zone.
                    if (vm.IsSelected)
                    {
                        SelectedGeoZoneGroup = null;
                        SelectedGeoZone = vm;
                        SelectedGeoZone.Zone = vm.Zone;
                    }
                    else if (SelectedGeoZoneGroup != null)
                    {
                        SelectedGeoZone = null;
                    }
                }
                GeoZoneDataSource.GisManager.Refresh();
            }
            else if (e.PropertyName == "Color")
            {
                // The color goes straight into the zone and is queued; a group color change
                // arrives here once for each of its zone rows.
                vm.Zone.Color = vm.Color;
                var sws = IoC.Container.Resolve< ISystemTablesWorker>();
                if (sws != null)
                {
                    sws.AddNewBuissnessObjectChanges(vm.Zone, true);
                }

                GeoZoneDataSource.GisManager.Refresh();
            }
            else if (e.PropertyName == "IsVisible")
            {
                // Finds the group row whose name and tri-state IsVisible still agree with the
                // zone's group object, a row whose flag this change has not touched yet.
                GeoZoneGroupViewModel groupVm = null;
                foreach (var zoneGroupVm in ZoneGroups)
                {
                    if (zoneGroupVm.Name == vm.Zone.GeoZoneGroup.Name && zoneGroupVm.IsVisible == vm.Zone.GeoZoneGroup.Visible)
                    {
                        groupVm = zoneGroupVm;
                        break;
                    }
                }

                // The group row changes only when the zone now differs from its group's flag. With
                // more than one zone the group becomes mixed (null). With a single zone, its
                // Visible still holds the old value, so the count is 0, 0 + 1 equals 1, and the
                // group flag follows the zone.
                if (vm.IsVisible != vm.Zone.GeoZoneGroup.Visible && groupVm != null)
                {
                    // проверяем общий флаг группы
                    if (groupVm.GeoZoneGroup.GeoZones.Count > 1)
                    {
                        groupVm.IsVisible = null;
                    }
                    else
                    {
                        // у него всего 1 зона и она в группе - значит, меняем общий флаг
                        if (groupVm.GeoZoneGroup.GeoZones.Where(zone => zone.Visible == vm.IsVisible).Count() + 1 == vm.Zone.GeoZoneGroup.GeoZones.Count)
                        {
                            groupVm.IsVisible = vm.IsVisible;
                        }
                    }
                }

                // не забываем применить изменения и к зоне
                vm.Zone.Visible = vm.IsVisible;
                // Queued after the zone object took the new flag, so the change carries it.
                var sws = IoC.Container.Resolve<ISystemTablesWorker>();
                if (sws != null)
                {
                    sws.AddNewBuissnessObjectChanges(vm.Zone, true);
                }

                GeoZoneDataSource.GisManager.Refresh();
            }
            else if (e.PropertyName == "IsAddressSearch")
            {
                // Same search as for visibility, matching on the address search flag instead.
                GeoZoneGroupViewModel groupVm = null;
                foreach (var zoneGroupVm in ZoneGroups)
                {
                    if (zoneGroupVm.Name == vm.Zone.GeoZoneGroup.Name && zoneGroupVm.IsAddressSearch == vm.Zone.GeoZoneGroup.IsAddressSearch)
                    {
                        groupVm = zoneGroupVm;
                        break;
                    }
                }

                // Unlike visibility, a group already mixed (null) goes to the count test: with
                // three zones of which the two others already have the new value, 2 + 1 equals 3
                // and the group flag takes that value.
                if (vm.IsAddressSearch != vm.Zone.GeoZoneGroup.IsAddressSearch && groupVm != null)
                {
                    // проверяем общий флаг группы
                    bool? isAddressSearch = vm.Zone.GeoZoneGroup.IsAddressSearch;
                    if (isAddressSearch != null && groupVm.GeoZoneGroup.GeoZones.Count > 1)
                    {
                        groupVm.IsAddressSearch = null;
                    }
                    else
                    {
                        // у него всего 1 зона и она в группе - значит, меняем общий флаг
                        if (groupVm.GeoZoneGroup.GeoZones.Where(zone => zone.IsAddressSearch == vm.IsAddressSearch).Count() + 1 == vm.Zone.GeoZoneGroup.GeoZones.Count)
                        {
                            groupVm.IsAddressSearch = vm.IsAddressSearch;
                        }
                    }
                }

                // не забываем применить изменения и к зоне
                vm.Zone.IsAddressSearch = vm.IsAddressSearch;
                var sws = IoC.Container.Resolve<ISystemTablesWorker>();
                if (sws != null)
                {
                    sws.AddNewBuissnessObjectChanges(vm.Zone, true);
                }

                GeoZoneDataSource.GisManager.Refresh();
            }
            else if (e.PropertyName == "IsInEditMode" || e.PropertyName == "Width")
            {
                vm.Zone.Name = vm.Name;
                vm.Zone.Comments = vm.Description;
                vm.Zone.Width = vm.Width;

                foreach (var separateGeoZone in ZoneGroups)
                {
                    separateGeoZone.Zones.Sort(n => n.Name);
                }

                var sws = IoC.Container.Resolve<ISystemTablesWorker>();
                if (sws != null)
                {
                    sws.AddNewBuissnessObjectChanges(vm.Zone, true);
                }

                GeoZoneDataSource.GisManager.Refresh();
            }
        }

        /// <summary>
        /// Handler for the group rows: mirrors selection and flags into the GeoZoneGroup object and
        /// pushes color, visibility and address search down to the group's zone rows, whose own
        /// handlers then save each zone.
        /// </summary>
        private void GeoZoneGroupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var vm = ((GeoZoneGroupViewModel) sender);
            if (e.PropertyName == "IsSelected")
            {
                // Mirror of the zone case: a selected group clears the zone selection, and a
                // deselected group clears SelectedGeoZoneGroup only when a zone is now selected.
                if (vm.IsSelected)
                {
                    SelectedGeoZone = null;
                    SelectedGeoZoneGroup = vm;
                    GeoZoneDataSource.GisManager.Refresh();
                }
                else if (SelectedGeoZone != null)
                {
                    SelectedGeoZoneGroup = null;
                }
            }
            else if (e.PropertyName == "Color")
            {
                // Setting each zone's color raises that zone's Color change, which saves the zone.
                // The group color itself is queued below.
                vm.GeoZoneGroup.Color = vm.Color;
                // Each zone row takes the group color, so its Color handler updates and queues
                // that zone.
                foreach (var geoZoneViewModel in vm.Zones)
                {
                    geoZoneViewModel.Color = vm.Color;
                }
                var colorSws = IoC.Container.Resolve<ISystemTablesWorker>();
                if (colorSws != null)
                {
                    colorSws.AddNewBuissnessObjectChanges(vm.GeoZoneGroup, true);
                }
                GeoZoneDataSource.GisManager.Refresh();
            }
            else if (e.PropertyName == "IsVisible")
            {
                // A mixed (null) group flag leaves the zones as they are; only a definite true or
                // false is pushed down.
                if (vm.IsVisible is bool)
                {
                    foreach (var geoZoneViewModel in vm.Zones)
                    {
                        geoZoneViewModel.IsVisible = vm.IsVisible.Value;
                    }
                }
                vm.GeoZoneGroup.Visible = vm.IsVisible;
                GeoZoneDataSource.GisManager.Refresh();
            }
            else if (e.PropertyName == "IsAddressSearch")
            {
                // As for visibility, only a definite value reaches the zones; the group's own flag
                // is then copied and the group queued.
                if (vm.IsAddressSearch is bool)
                {
                    foreach (var geoZoneViewModel in vm.Zones)
                    {
                        geoZoneViewModel.IsAddressSearch = vm.IsAddressSearch.Value;
                    }
                }
                vm.GeoZoneGroup.IsAddressSearch = vm.IsAddressSearch;
                var sws =  IoC.Container.Resolve<ISystemTablesWorker>();
                if (sws != null)
                {
                    sws.AddNewBuissnessObjectChanges(vm.GeoZoneGroup, true);
                }
            }
            else if (e.PropertyName == "IsInEditMode")
            {
                // A rename commit: the name is copied, the groups are re-sorted with SortEx, and
                // the group is queued.
                vm.GeoZoneGroup.Name = vm.Name;
                ZoneGroups.SortEx();
                var sws = IoC.Container.Resolve<ISystemTablesWorker>();
                if (sws != null)
                {
                    sws.AddNewBuissnessObjectChanges(vm.GeoZoneGroup, true);
                }

                GeoZoneDataSource.GisManager.Refresh();
            }
        }

        /// <summary>
        /// Handles raw mouse events from the map; device coordinates are first turned into latitude
        /// and longitude. In tunnel mode a left click adds a vertex, a double click finishes, and
        /// any other action repaints to follow the cursor. Polygon mode works the same but does not
        /// repaint on other actions. When editing, a left click moves the chosen vertex.
        /// </summary>
        private void MapControl_MouseAction(object sender, MouseActionEventArgs e)
        {
            double lat, lng;
            _mapControl.Dev2Geo(e.x, e.y, out lat, out lng);
            if (_zoneSelectShapeType == GeoZoneShapeType.Tunnel && SelectTunnelMode)
            {
                // Kept for every tunnel-mode event so the GDI draw handler gets the current cursor
                // position.
                _nextPoint.X = e.x;
                _nextPoint.Y = e.y;
                if (e.action == GIS_MouseAction.GIS_LButtonDown)
                {

                    if (_addedTunnelZone == null)
                    {
                        // The bounds stay zero until AddPolygon computes them from the vertices;
                        // 10 is the tunnel's starting width.
                        _addedTunnelZone = new GeoZone
                        {
                            Name = "Новая зона",
                            Shape = GeoZoneShapeType.Tunnel,
                            SouthLat = 0,
                            WestLon = 0,
                            NorthLat = 0,
                            EastLon = 0,
                            Width = 10
                        };
                    }
                    if (_addedTunnelZone.GeoPoints == null)
                    {
                        _addedTunnelZone.GeoPoints = new List<GeoPoint>();
                    }
                    _addedTunnelZone.GeoPoints.Add(new GeoPoint { Lat = lat, Lon = lng });

                    _mapControl.Refresh();
                }
                else if (e.action == GIS_MouseAction.GIS_LButtonDblClk)
                {
                    // AddTunnelZone requires at least two vertices before it saves the tunnel.
                    AddTunnelZone();
                }
                else
                {
                    _mapControl.Refresh();
                }
            }
            if (_zoneSelectShapeType == GeoZoneShapeType.Polygon && SelectPolygoneMode)
            {
                if (e.action == GIS_MouseAction.GIS_LButtonDown)
                {
                    if (_addedZone == null)
                    {
                        // Bounds stay zero until AddPolygon computes them from the vertices.
                        _addedZone = new GeoZone
                        {
                            Name = "Новая зона",
                            Shape = GeoZoneShapeType.Polygon,
                            SouthLat = 0,
                            WestLon = 0,
                            NorthLat = 0,
                            EastLon = 0
                        };
                    }
                    if (_addedZone.GeoPoints == null)
                    {
                        _addedZone.GeoPoints = new List<GeoPoint>();
                    }
                    _addedZone.GeoPoints.Add(new GeoPoint { Lat = lat, Lon = lng });

                    _mapControl.Refresh();
                }
                else if (e.action == GIS_MouseAction.GIS_LButtonDblClk)
                {
                    // AddPolygonZone requires at least three vertices before it saves the polygon.
                    AddPolygonZone();
                }
            }

            // Moving a vertex: the chosen point takes the clicked position, and Update queues the
            // zone with all its vertices.
            if (_isEdit && e.action == GIS_MouseAction.GIS_LButtonDown)
            {
                if (_editedZone != null && _editedZone.GeoPoints != null && _selectedPoint != null)
                {
                    _selectedPoint.Lat = lat;
                    _selectedPoint.Lon = lng;
                    _mapControl.Refresh();
                    Update(_editedZone);
                }
            }
        }

        /// <summary>
        /// Finishes the tunnel being drawn: with fewer than two vertices a warning is shown and the
        /// draft stays, so clicks can go on; otherwise AddPolygon saves it in the chosen group and
        /// the draft is dropped. Every drawing command calls this first, so switching modes
        /// finishes a pending tunnel.
        /// </summary>
        private void AddTunnelZone()
        {
            if (_addedTunnelZone != null)
            {
                if (_addedTunnelZone.GeoPoints != null)
                {
                    if (_addedTunnelZone.GeoPoints.Count < 2)
                    {
                        MessageBox.Show(Resources.GeoZoneEditorViewModel_MapControlMouseAction_FewVertexesMsg,   Resources.GeoZoneEditorViewModel_MapControlMouseAction_FewVertexes, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                    AddPolygon(_addedTunnelZone);
                    _addedTunnelZone = null;
                    _mapControl.Refresh();
                }
            }
        }

        /// <summary>
        /// Polygon version of AddTunnelZone, with a minimum of three vertices; also called first by
        /// every drawing command.
        /// </summary>
        private void AddPolygonZone()
        {
            if (_addedZone != null)
            {
                if (_addedZone.GeoPoints != null)
                {
                    if (_addedZone.GeoPoints.Count < 3)
                    {
                        MessageBox.Show(Resources.GeoZoneEditorViewModel_MapControlMouseAction_FewVertexesMsg,  Resources.GeoZoneEditorViewModel_MapControlMouseAction_FewVertexes, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                    AddPolygon(_addedZone);
                    _addedZone = null;
                    _mapControl.Refresh();
                }
            }
        }

        /// <summary>
        /// GDI draw path: before each paint, every group object's GeoZones list is rebuilt from its
        /// zone rows, so the zones added or removed in the tree are the ones drawn and held in the
        /// manager's GeoZoneGroupCollection. The selected zone, edited zone, drafts, cursor point
        /// and chosen vertex are passed so they are drawn over the stored zones.
        /// </summary>
        private void MapControl_SelfDraw(object sender, SelfDrawEventArgs e)
        {
            var lstGeoZoneGroups = new List<GeoZoneGroup>();
            foreach (var zg in ZoneGroups)
            {
                if(zg.GeoZoneGroup.GeoZones != null)
                {
                    zg.GeoZoneGroup.GeoZones.Clear();
                }

                zg.GeoZoneGroup.GeoZones = new List<GeoZone>();
                foreach (var z in zg.Zones)
                {
                    zg.GeoZoneGroup.GeoZones.Add(z.Zone);
                }

                lstGeoZoneGroups.Add(zg.GeoZoneGroup);

            }
            _gisManager.GeoZoneGroupCollection = lstGeoZoneGroups;
            // The current opacity is copied into the settings before every paint.
            _gisManager.Settings.GeoZoneLayerOpacity = GeoZoneLayerOpacity;
            _gisManager.DrawGeoZones(lstGeoZoneGroups, e.Graphics, _mapControl, SelectedGeoZone == null ? null : SelectedGeoZone.Zone, _editedZone, _addedZone, _addedTunnelZone, _nextPoint, _selectedPoint);
        }

        /// <summary>
        /// WPF draw path: a new Canvas is filled by DrawGeoZones on each paint and handed to the
        /// map as its zone layer. Unlike the GDI path it does not rebuild the groups' GeoZones
        /// lists and passes neither the tunnel draft nor the cursor point.
        /// </summary>
        private void MapControl_WpfSelfDraw(object sender, SelfDrawWpfEventArgs e)
        {
            Canvas mapCanvas = new Canvas();
            List<GeoZoneGroup> lstGeoZoneGroups = new List<GeoZoneGroup>();
            foreach (var zg in ZoneGroups)
            {
                lstGeoZoneGroups.Add(zg.GeoZoneGroup);
            }
            _gisManager.Settings.GeoZoneLayerOpacity = GeoZoneLayerOpacity;
            _gisManager.DrawGeoZones(lstGeoZoneGroups, mapCanvas, (IWpfMapControl) _gisManager.CurrentMapControl, SelectedGeoZone == null ? null : SelectedGeoZone.Zone, _editedZone, _addedZone, _selectedPoint);
            ((IWpfMapControl)_gisManager.CurrentMapControl).SetZoneLayer(mapCanvas);
        }

        /// <summary>
        /// Turns a finished polygon or tunnel draft into a stored zone of the chosen group: a new
        /// numbered name, the group's color, a back reference on each vertex, and a bounding box
        /// from the vertices. Vertices at latitudes 55.1, 55.4 and 55.2 give south 55.1 and north
        /// 55.4. SaveGeoZone writes it synchronously before its row is added. Without a chosen
        /// group nothing is saved; in both cases every drawing mode ends and the right button
        /// returns to panning.
        /// </summary>
        private void AddPolygon(GeoZone geoZone)
        {
            var group = SelectedGeoZoneGroup;
            if (group != null)
            {
                geoZone.Name = GetNewZoneName();
                geoZone.GeoZoneGroup = group.GeoZoneGroup;
                geoZone.SouthLat = geoZone.GeoPoints.Min(o => o.Lat);
                geoZone.WestLon = geoZone.GeoPoints.Min(o => o.Lon);
                geoZone.NorthLat = geoZone.GeoPoints.Max(o => o.Lat);
                geoZone.EastLon = geoZone.GeoPoints.Max(o => o.Lon);
                geoZone.Color = geoZone.GeoZoneGroup.Color;

                foreach (var point in geoZone.GeoPoints)
                {
                    point.GeoZone = geoZone;
                }

                SaveGeoZone(geoZone);

                var zoneVm = new GeoZoneViewModel(geoZone);
                zoneVm.PropertyChanged += GeoZonePropertyChanged;
                group.Zones.Add(zoneVm);
                group.IsExpanded = true;
            }

            _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
            _mapControl.MouseRightType = GIS_MouseType.GIS_MouseTypeMove;
            SelectRectangleMode = false;
            SelectEllipseMode = false;
            SelectPolygoneMode = false;
            SelectTunnelMode = false;
        }

        /// <summary>
        /// Receives the rectangle dragged with the selection window. Outside editing it becomes a
        /// new rectangle or ellipse, per _zoneSelectShapeType, in the chosen group: saved, added,
        /// selected and opened for renaming, after which all drawing modes end. While editing, it
        /// gives the edited zone new bounds.
        /// </summary>
        private void MapControl_MouseSelect(object sender, MouseSelectEventArgs e)
        {
            if (!_isEdit)
            {
                var group = SelectedGeoZoneGroup;
                if (group != null)
                {
                    var name = GetNewZoneName();

                    var newZone = new GeoZone
                    {
                        Name = name,
                        Shape = _zoneSelectShapeType,
                        SouthLat = e.south,
                        WestLon = e.west,
                        NorthLat = e.north,
                        EastLon = e.east,
                        Color = group.Color,
                        GeoZoneGroup = group.GeoZoneGroup
                    };
                    SaveGeoZone(newZone);

                    var zoneVm = new GeoZoneViewModel(newZone);
                    zoneVm.PropertyChanged += GeoZonePropertyChanged;
                    group.Zones.Add(zoneVm);
                    group.IsExpanded = true;
                    // Selecting the new row lets GeoZonePropertyChanged make it the selected zone;
                    // edit mode opens the in-place rename.
                    zoneVm.IsSelected = true;
                    zoneVm.IsInEditMode = true;

                    _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
                    _mapControl.MouseRightType = GIS_MouseType.GIS_MouseTypeMove;
                    SelectRectangleMode = false;
                    SelectEllipseMode = false;
                    SelectPolygoneMode = false;
                    SelectTunnelMode = false;
                    _mapControl.Refresh();
                }
            }
            else if (_editedZone.Shape == GeoZoneShapeType.Ellipse || _editedZone.Shape == GeoZoneShapeType.Rectangle)
            {
                _editedZone.EastLon = e.east;
                _editedZone.NorthLat = e.north;
                _editedZone.SouthLat = e.south;
                _editedZone.WestLon = e.west;
                Update(_editedZone);
                _mapControl.Refresh();
            }
        }

        /// <summary>
        /// Имя для новой зоны выбранной группы.
        /// </summary>
        private string GetNewZoneName()
        {
            // Starts from the count of names with the prefix and moves past any numeric suffix at
            // or above the current value. Names prefix1 and prefix3 give a count of 2; 1 is below
            // 2, 3 is at least 2, so the result is prefix4. A suffix that is not a number only
            // adds to the count; without a chosen group the result is prefix0.
            var prefix = Resources.GeoZoneEditorView_ZonePrefix;
            var zoneNumber = 0;
            if (SelectedGeoZoneGroup != null)
            {
                var zonesWithPrefix = SelectedGeoZoneGroup.Zones.Where(zone => zone.Name.StartsWith(prefix)).ToList();
                zoneNumber = zonesWithPrefix.Count;
                foreach (var zone in zonesWithPrefix)
                {
                    int number;
                    if (Int32.TryParse(zone.Name.Substring(prefix.Length), out number) && number >= zoneNumber)
                    {
                        zoneNumber = number + 1;
                    }
                }
            }

            return string.Concat(prefix, zoneNumber);
        }

        /// <summary>
        /// Queues a zone and, for polygons and tunnels, each of its vertices before it, then
        /// repaints the map.
        /// </summary>
        public void Update(GeoZone geoZone, bool isPolygone = false)
        {
            var sws = IoC.Container.Resolve<ISystemTablesWorker>();
            if (sws != null)
            {
                if (geoZone.Shape == GeoZoneShapeType.Polygon || geoZone.Shape == GeoZoneShapeType.Tunnel)
                {
                    foreach (var geoPoint in geoZone.GeoPoints)
                    {
                        sws.AddNewBuissnessObjectChanges(geoPoint, true);
                    }
                }
                sws.AddNewBuissnessObjectChanges(geoZone, true);
            }

            GeoZoneDataSource.GisManager.Refresh();
        }

        /// <summary>
        /// Writes many zones and all their vertices in one synchronous call. Each zone is prepared
        /// by BeforeSerializate, and each vertex gets its zone, the zone's UniqueId and a Position.
        /// Position runs on across zones: a first zone with three vertices gives 1 to 3, and the
        /// next zone's first vertex gets 4.
        /// </summary>
        public void SaveGeoZones(List<GeoZone> geoZones, bool isInvokeDatabaseUpdated = false)
        {
            var position = 1;
            var sws = IoC.Container.Resolve<ISystemTablesWorker>();
            if (sws != null)
            {
                var changedBusinessObjects = new List<BusinessObject>();
                foreach (var geoZone in geoZones)
                {
                    geoZone.BeforeSerializate();
                    changedBusinessObjects.Add(geoZone);
                    if (geoZone.GeoPoints != null)
                    {
                        foreach (var geoPoint in geoZone.GeoPoints)
                        {
                            geoPoint.GeoZone = geoZone;
                            geoPoint.ZoneId = geoZone.UniqueId;
                            geoPoint.Position = position;
                            position++;
                        }
                        changedBusinessObjects.AddRange(geoZone.GeoPoints);
                    }
                }

                sws.AddNewBuissnessObjectChangesSync(changedBusinessObjects, isInvokeDatabaseUpdated);
            }
        }

        /// <summary>
        /// Single-zone form of SaveGeoZones: the zone goes first in the list, its vertices follow
        /// with positions from 1, and the flag is passed to the worker unchanged.
        /// </summary>
        public void SaveGeoZone(GeoZone geoZone, bool isInvokeDatabaseUpdated = false)
        {
            var position = 1;
            var sws = IoC.Container.Resolve<ISystemTablesWorker>();
            if (sws != null)
            {
                geoZone.BeforeSerializate();
                var changedBusinessObjects = new List<BusinessObject> { geoZone };
                if (geoZone.GeoPoints != null)
                {
                    foreach (var geoPoint in geoZone.GeoPoints)
                    {
                        geoPoint.GeoZone = geoZone;
                        geoPoint.ZoneId = geoZone.UniqueId;
                        geoPoint.Position = position;
                        position++;
                    }
                    changedBusinessObjects.AddRange(geoZone.GeoPoints);
                }

                sws.AddNewBuissnessObjectChangesSync(changedBusinessObjects, isInvokeDatabaseUpdated);
            }
        }

        /// <summary>
        /// Attaches or detaches the handlers of group rows, their zone rows and their zone
        /// collections. It is the CollectionChanged handler of a lazily created ZoneGroups, and it
        /// is also called by hand with a made-up Add event after the list is replaced or filled.
        /// </summary>
        private void ZoneGroups_OnChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count != 0)
            {
                foreach (GeoZoneGroupViewModel groupVm in e.NewItems)
                {
                    groupVm.PropertyChanged += GeoZoneGroupPropertyChanged;
                    foreach (var zoneVm in groupVm.Zones)
                    {
                        zoneVm.PropertyChanged += GeoZonePropertyChanged;
                    }
                    groupVm.Zones.CollectionChanged += Zones_OnChanged;
                }
            }

            if (e.OldItems != null && e.OldItems.Count != 0)
            {
                foreach (GeoZoneGroupViewModel groupVm in e.OldItems)
                {
                    groupVm.PropertyChanged -= GeoZoneGroupPropertyChanged;
                    foreach (var zoneVm in groupVm.Zones)
                    {
                        zoneVm.PropertyChanged -= GeoZonePropertyChanged;
                    }
                    groupVm.Zones.CollectionChanged -= Zones_OnChanged;
                }
            }
        }

        /// <summary>
        /// Keeps the zone rows of a hooked group wired as rows are added to or removed from its
        /// collection.
        /// </summary>
        private void Zones_OnChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count != 0)
            {
                foreach (GeoZoneViewModel zoneVm in e.NewItems)
                {
                    zoneVm.PropertyChanged += GeoZonePropertyChanged;
                }
            }

            if (e.OldItems != null && e.OldItems.Count != 0)
            {
                foreach (GeoZoneViewModel zoneVm in e.OldItems)
                {
                    zoneVm.PropertyChanged -= GeoZonePropertyChanged;
                }
            }
        }

        #endregion

        #region Search

        /// <summary>
        /// Builds a filtered copy of the tree. A group whose name matches is kept whole, and each
        /// group with matching zones adds a new group row holding only those zones. The query
        /// "park" over a group "Parks" with zones "North" and "Park A" gives "Parks" whole plus a
        /// second "Parks" row holding "Park A". ZoneGroups is replaced only when something matched;
        /// with no match the list stays and IsMatch becomes false.
        /// </summary>
        public void FindZonesAndChangeContext(object obj = null)
        {
            var foundGroups = new ObservableCollection<GeoZoneGroupViewModel>();

            // SearchQuery is matched as literal text, ignoring case. An empty query matches
            // everything.
            var matchedGroups = ZoneGroups
                .Where(geoZoneGroupViewModel => Regex.IsMatch(geoZoneGroupViewModel.Name, Regex.Escape(SearchQuery), RegexOptions.IgnoreCase))
                .AsParallel()
                .ToList();
            matchedGroups.ForEach(foundGroups.Add);

            foreach (var group in ZoneGroups)
            {
                var matchedZones = group.Zones
                    .Where(zone => Regex.IsMatch(zone.Name, Regex.Escape(SearchQuery), RegexOptions.IgnoreCase))
                    .AsParallel()
                    .ToList();

                if (matchedZones.Count > 0)
                {
                    // The new group row wraps the same GeoZoneGroup object as the full row.
                    foundGroups.Add(new GeoZoneGroupViewModel(group.GeoZoneGroup)
                    {
                        Zones = new SortedObservableCollection<GeoZoneViewModel>(matchedZones)
                    });
                }
            }

            if (foundGroups.Count == 0)
            {
                IsMatch = false;
                return;
            }

            IsMatch = true;
            ZoneGroups = foundGroups;
        }

        #endregion

        #region Labels

        #region IsSyncButtonsVisible

        /// <summary>
        /// Shown by the constructor; the registered default is Collapsed.
        /// </summary>
        public static readonly DependencyProperty IsSyncButtonsVisibleProperty = DependencyProperty.Register(
            "IsSyncButtonsVisible", typeof (Visibility), typeof (GeoZoneEditorViewModel), new UIPropertyMetadata(Visibility.Collapsed));

        public Visibility IsSyncButtonsVisible
        {
            get { return (Visibility)GetValue(IsSyncButtonsVisibleProperty); }
            set { SetValue(IsSyncButtonsVisibleProperty, value); }
        }

        #endregion

        #region IsStatusLabelVisible

        /// <summary>
        /// Shown when import or group deletion starts, hidden again by ImportFinish and
        /// DeleteFinish.
        /// </summary>
        public static readonly DependencyProperty IsStatusLabelVisibleProperty = DependencyProperty.Register(
            "IsStatusLabelVisible", typeof(Visibility), typeof(GeoZoneEditorViewModel), new UIPropertyMetadata(Visibility.Collapsed));

        public Visibility IsStatusLabelVisible
        {
            get { return (Visibility)GetValue(IsStatusLabelVisibleProperty); }
            set { SetValue(IsStatusLabelVisibleProperty, value); }
        }

        #endregion

        #region IsBusy

        /// <summary>
        /// Binds two-way by default; set true when import, group deletion, download or upload
        /// starts, false by ImportFinish, DeleteFinish or UpdateStatusLabel.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(GeoZoneEditorViewModel), new FrameworkPropertyMetadata(false,FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        #endregion

        #region BusyText

        /// <summary>
        /// Progress text of import and group deletion, set through the Dispatcher from the worker
        /// tasks.
        /// </summary>
        public static readonly DependencyProperty BusyTextProperty = DependencyProperty.Register(
            "BusyText", typeof(string), typeof(GeoZoneEditorViewModel), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string BusyText
        {
            get { return (string)GetValue(BusyTextProperty); }
            set { SetValue(BusyTextProperty, value); }
        }

        #endregion

        #region StatusText

        /// <summary>
        /// Result text of download and upload, set at the start and by UpdateStatusLabel at the
        /// end.
        /// </summary>
        public static readonly DependencyProperty StatusTextProperty = DependencyProperty.Register(
            "StatusText", typeof(string), typeof(GeoZoneEditorViewModel), new FrameworkPropertyMetadata("Ожидание", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string StatusText
        {
            get { return (string)GetValue(StatusTextProperty); }
            set { SetValue(StatusTextProperty, value); }
        }

        #endregion

        #region SelectedPoint

        /// <summary>
        /// The vertex row picked in the list; its change callback makes a non-null choice the
        /// vertex moved by map clicks.
        /// </summary>
        public static readonly DependencyProperty SelectedPointProperty = DependencyProperty.Register(
            "SelectedPoint", typeof(GeoPointViewModel), typeof(GeoZoneEditorViewModel), new PropertyMetadata(null, SelectedPointChanged));

        public GeoPointViewModel SelectedPoint
        {
            get { return (GeoPointViewModel)GetValue(SelectedPointProperty); }
            set { SetValue(SelectedPointProperty, value); }
        }

        /// <summary>
        /// A null value, as when the list is cleared, is ignored, so _selectedPoint keeps its last
        /// vertex.
        /// </summary>
        private static void SelectedPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vm = (GeoZoneEditorViewModel)d;
            if (e.NewValue != null)
            {
                vm.SetSelectedPoint((GeoPointViewModel)e.NewValue);
            }
        }

        /// <summary>
        /// Picking a vertex also turns on _isEdit, so the next left click on the map moves this
        /// vertex.
        /// </summary>
        private void SetSelectedPoint(GeoPointViewModel value)
        {
            _isEdit = true;
            _selectedPoint = value.GeoPoint;
            _gisManager.Refresh();
        }
        #endregion

        #region PolygoneEditMode

        /// <summary>
        /// Set true by EditZone for polygons and tunnels and false for rectangles and ellipses.
        /// </summary>
        public static readonly DependencyProperty PolygoneEditModeProperty =
            DependencyProperty.Register("PolygoneEditMode", typeof(bool), typeof(GeoZoneEditorViewModel), (new UIPropertyMetadata(false)));

        public bool PolygoneEditMode
        {
            get { return (bool)GetValue(PolygoneEditModeProperty); }
            set { SetValue(PolygoneEditModeProperty, value); }
        }

        #endregion
  
        #region GeoZoneLayerVisible

        /// <summary>
        /// Default false; the callback writes every change into the GIS manager's settings without
        /// repainting.
        /// </summary>
        public static readonly DependencyProperty GeoZoneLayerVisibleProperty = DependencyProperty.Register(
            "GeoZoneLayerVisible", typeof(bool), typeof(GeoZoneEditorViewModel), new PropertyMetadata(false, GeoZoneLayerVisibleChanged));

        public bool GeoZoneLayerVisible
        {
            get { return (bool)GetValue(GeoZoneLayerVisibleProperty); }
            set { SetValue(GeoZoneLayerVisibleProperty, value); }
        }

        private static void GeoZoneLayerVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneDataSource.GisManager.Settings.GeoZoneLayerVisible = (bool)e.NewValue;
        }
        #endregion

        #region GeoZoneLayerOpacity

        /// <summary>
        /// Default 100; the callback stores the value in the settings and repaints, and both draw
        /// handlers copy it again before each paint.
        /// </summary>
        public static readonly DependencyProperty GeoZoneLayerOpacityProperty = DependencyProperty.Register(
            "GeoZoneLayerOpacity", typeof(int), typeof(GeoZoneEditorViewModel), new PropertyMetadata(100, GeoZoneLayerOpacityChangedCallback));

        public int GeoZoneLayerOpacity
        {
            get { return (int)GetValue(GeoZoneLayerOpacityProperty); }
            set { SetValue(GeoZoneLayerOpacityProperty, value); }
        }

        private static void GeoZoneLayerOpacityChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneDataSource.GisManager.Settings.GeoZoneLayerOpacity = (int) e.NewValue;
            GeoZoneDataSource.GisManager.Refresh();
        }
        #endregion

        #region ZoneEditMode

        /// <summary>
        /// Toggled from the view; EditZone reads it to decide whether the edit command opens or
        /// closes an edit.
        /// </summary>
        public static readonly DependencyProperty ZoneEditModeProperty = DependencyProperty.Register(
            "ZoneEditMode", typeof(bool), typeof(GeoZoneEditorViewModel), (new UIPropertyMetadata(false)));

        public bool ZoneEditMode
        {
            get { return (bool)GetValue(ZoneEditModeProperty); }
            set { SetValue(ZoneEditModeProperty, value); }
        }
        #endregion

        #region SelectTunnelMode

        /// <summary>
        /// The four drawing-mode toggles; the matching command reads the new value, and turning one
        /// on switches the others off.
        /// </summary>
        public static readonly DependencyProperty SelectTunnelModeProperty = DependencyProperty.Register(
            "SelectTunnelMode", typeof(bool), typeof(GeoZoneEditorViewModel), (new UIPropertyMetadata(false)));

        public bool SelectTunnelMode
        {
            get { return (bool)GetValue(SelectTunnelModeProperty); }
            set { SetValue(SelectTunnelModeProperty, value); }
        }
        #endregion

       #region SelectRectangleMode

        public static readonly DependencyProperty SelectRectangleModeProperty = DependencyProperty.Register(
            "SelectRectangleMode", typeof(bool), typeof(GeoZoneEditorViewModel), (new UIPropertyMetadata(false)));

        public bool SelectRectangleMode
        {
            get { return (bool)GetValue(SelectRectangleModeProperty); }
            set { SetValue(SelectRectangleModeProperty, value); }
        }
        #endregion

        #region SelectEllipseMode

        public static readonly DependencyProperty SelectEllipseModeProperty =
            DependencyProperty.Register("SelectEllipseMode", typeof(bool), typeof(GeoZoneEditorViewModel), (new UIPropertyMetadata(false)));

        public bool SelectEllipseMode
        {
            get { return (bool)GetValue(SelectEllipseModeProperty); }
            set { SetValue(SelectEllipseModeProperty, value); }
        }
        #endregion

        #region SelectPolygonMode

        public static readonly DependencyProperty SelectPolygonModeProperty =
            DependencyProperty.Register("SelectPolygoneMode", typeof(bool), typeof(GeoZoneEditorViewModel), (new UIPropertyMetadata(false)));

        public bool SelectPolygoneMode
        {
            get { return (bool)GetValue(SelectPolygonModeProperty); }
            set { SetValue(SelectPolygonModeProperty, value); }
        }
        #endregion

        #endregion

        #region SearchQuery

        /// <summary>
        /// Raises a change notice on every set, equal value or not.
        /// </summary>
        public string SearchQuery
        {
            set
            {
                searchQuery = value;
                OnPropertyChanged("SearchQuery");
            }
            get { return searchQuery; }
        }

        #endregion

        #region ZoneGroups

        /// <summary>
        /// Список групп геозон.
        /// </summary>
        public ObservableCollection<GeoZoneGroupViewModel> ZoneGroups
        {
            // Created lazily with ZoneGroups_OnChanged attached; a collection assigned through the
            // setter gets no such handler, so callers hook its rows by calling
            // ZoneGroups_OnChanged themselves.
            get
            {
                if (_zoneGroups == null)
                {
                    _zoneGroups = new ObservableCollection<GeoZoneGroupViewModel>();
                    _zoneGroups.CollectionChanged += ZoneGroups_OnChanged;
                }
                return _zoneGroups;
            }
            set
            {
                _zoneGroups = value;
                OnPropertyChanged("ZoneGroups");
            }
        }

        #endregion

        #region SelectedGeoZoneGroup

        /// <summary>
        /// Выбранная группа геозон.
        /// </summary>
        public GeoZoneGroupViewModel SelectedGeoZoneGroup { get; set; }

        #endregion

        #region SelectedGeoZone

        /// <summary>
        /// Выбранная геозона.
        /// </summary>
        public GeoZoneViewModel SelectedGeoZone { get; set; }

        #endregion

        #region SelectedPolygonePoints
        /// <summary>
        /// Vertex rows of the zone being edited, rebuilt by UpdateSelectedPoints with positions
        /// from 1.
        /// </summary>
        public ObservableCollection<GeoPointViewModel> SelectedPolygonePoints { get; set; }
        #endregion

        #region Commands

        /// <summary>
        /// Добавление группы геозон.
        /// </summary>
        private RelayCommand _addGeoZoneGroupCommand;

        /// <summary>
        /// Удление группы геозон.
        /// </summary>
        private RelayCommand _deleteZoneGroupCommand;

        /// <summary>
        /// Удление геозоны.
        /// </summary>
        private RelayCommand _deleteZoneCommand;

        /// <summary>
        /// Экспорт геозон.
        /// </summary>
        private RelayCommand _exportGeoZonesCommand;

        /// <summary>
        /// Импорт геозон.
        /// </summary>
        private RelayCommand _importGeoZonesCommand;

        /// <summary>
        /// EditZone.
        /// </summary>
        private RelayCommand _editZoneCommand;

        /// <summary>
        /// SelectRectangle.
        /// </summary>
        private RelayCommand _selectRectangleCommand;

        /// <summary>
        /// SelectEllipse.
        /// </summary>
        private RelayCommand _selectEllipseCommand;

        /// <summary>
        /// SelectPolygone.
        /// </summary>
        private RelayCommand _selectPolygoneCommand;

        /// <summary>
        /// SelectTunnel.
        /// </summary>
        private RelayCommand _selectTunnelCommand;

        /// <summary>
        /// Переименовать
        /// </summary>
        private RelayCommand _renameCommand;

        /// <summary>
        /// Изменить описание
        /// </summary>
        private RelayCommand _changeDescription;

        /// <summary>
        /// SelectRecnagleZone.
        /// </summary>
        private RelayCommand _selectRecnagleZoneCommand;

        /// <summary>
        /// Добавить точку
        /// </summary>
        private ICommand _addGeoPointCommand;

        /// <summary>
        /// Удалить точку
        /// </summary>
        private ICommand _deleteGeoPointCommand;

        /// <summary>
        /// Показать/скрыть.
        /// </summary>
        private ICommand _setVisibleCommand;

        /// <summary>
        /// Загрузить зоны с сервера
        /// </summary>
        private ICommand _downLoadGeoZonesCommand;

        /// <summary>
        /// Выгрузить зоны на сервер
        /// </summary>
        private ICommand _uploadGeoZonesCommand;

        /// <summary>
        /// Центрует на карте выбранную зону
        /// </summary>
        private ICommand _centerGeoZoneCommand;

        /// <summary>
        /// Обработчик добавления группы геозон.
        /// </summary>
        public ICommand AddGeoZoneGroupCommand
        {
            get
            {
                if (_addGeoZoneGroupCommand == null)
                {
                    // Created on first use and reused on each later read.
                    _addGeoZoneGroupCommand = new RelayCommand(param => OnAddGeoZoneGroup());
                }

                return _addGeoZoneGroupCommand;
            }
        }

        /// <summary>
        /// Creates a group named with the next free number after the group prefix, by the same rule
        /// as GetNewZoneName, adds and selects its row, opens it for renaming and saves it
        /// synchronously. The group is then read back by UniqueId so the in-memory object carries
        /// the Id the database assigned.
        /// </summary>
        public void OnAddGeoZoneGroup()
        {
            string GEO_ZONE_GROUP_PREFIX = Resources.GeoZoneEditorView_ZoneGroupPrefix;
            var lstGeoZoneGroups = ZoneGroups.Where(zg => zg.Name.StartsWith(GEO_ZONE_GROUP_PREFIX)).ToList();
            int groupMaxNumber = lstGeoZoneGroups.Count;
            int n;
            foreach (var zoneGroupViewModel in lstGeoZoneGroups)
            {
                if (Int32.TryParse(zoneGroupViewModel.Name.Substring(GEO_ZONE_GROUP_PREFIX.Length), out n))
                {
                    if (n >= groupMaxNumber) groupMaxNumber = n + 1;
                }
            }

            var prefix = string.Format("{0}{1}", GEO_ZONE_GROUP_PREFIX, groupMaxNumber);
            
            {
                var newGeoZoneGroup = new GeoZoneGroup() { Name = prefix, UniqueId = Guid.NewGuid()};
                var newZoneGroup = new GeoZoneGroupViewModel(newGeoZoneGroup);
                // Hooked here directly; rows of a ZoneGroups collection assigned through its
                // setter are hooked only when ZoneGroups_OnChanged is called for them.
                newZoneGroup.PropertyChanged += GeoZoneGroupPropertyChanged;
                ZoneGroups.Add(newZoneGroup);
                newZoneGroup.IsInEditMode = true;
                newZoneGroup.IsSelected = true;
                SelectedGeoZoneGroup = newZoneGroup;
                // Selects the tree's last item, the row just added at the end of ZoneGroups.
                _treeview.SelectedItem = _treeview.Items[_treeview.Items.Count - 1];

                var sws = IoC.Container.Resolve<ISystemTablesWorker>();
                if (sws != null)
                {
                    // The synchronous call returns before the read-back below.
                    sws.AddNewBuissnessObjectChangesSync(new List<BusinessObject> { newGeoZoneGroup }, true);

                    using (var factory = new RepositoryFactory(sws.DataBaseId))
                    {
                        var groupAfterSynch = factory.GetGeoZoneGroupRepository().GetObjectById(newGeoZoneGroup.UniqueId);
                        newGeoZoneGroup.Id = groupAfterSynch.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик удаления группы геозон.
        /// </summary>
        public ICommand DeleteZoneGroupCommand
        {
            get
            {
                if (_deleteZoneGroupCommand == null)
                {
                    _deleteZoneGroupCommand = new RelayCommand(param => OnDeleteZoneGroup(), param => CanDeleteZoneGroup());
                }

                return _deleteZoneGroupCommand;
            }
        }

        /// <summary>
        /// Asks for confirmation, then shows the busy state, collapses the group row and deletes
        /// the selected group on a worker task; the map repaints right away whatever the answer.
        /// </summary>
        public void OnDeleteZoneGroup()
        {
            var result = MessageBox.Show(Resources.GeoZoneEditorViewModel_DeleteGroupZone, "", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                IsStatusLabelVisible = Visibility.Visible;
                IsBusy = true;
                SelectedGeoZoneGroup.IsExpanded = false;
                Task.Factory.StartNew(() => DeleteZoneGroup());
            }
            _mapControl.Refresh();
        }

        /// <summary>
        /// Runs on a worker task. Takes the selected group and clears the selection, marks the
        /// group, its zones and the vertices of polygons and tunnels as deleted, and sends them in
        /// one synchronous call. Removing the row and ending the busy state are then queued on the
        /// UI thread.
        /// </summary>
        public void DeleteZoneGroup()
        {
            var groupViewModel = SelectedGeoZoneGroup;
            SelectedGeoZoneGroup = null;

            ChangeBusyText changeBusyText = text => BusyText = text;
            // BeginInvoke with Send priority queues the text without waiting.
            Dispatcher.BeginInvoke(DispatcherPriority.Send, changeBusyText, string.Format("Удаление группы"));
            var sws = IoC.Container.Resolve<ISystemTablesWorker>();
            if (sws != null)
            {
                var changedBusinessObjects = new List<BusinessObject>();
                
                // The zone list is copied on the UI thread through Dispatcher.Invoke, and the loop
                // works on that copy.
                var geoZones = (List<GeoZone>)Dispatcher.Invoke(DispatcherPriority.Send, new Func<List<GeoZone>>(() => groupViewModel.GeoZoneGroup.GeoZones.ToList()));
                foreach (var geoZone in geoZones)
                {
                    changedBusinessObjects.Add(geoZone);

                    if (geoZone.Shape == GeoZoneShapeType.Polygon || geoZone.Shape == GeoZoneShapeType.Tunnel)
                    {
                        foreach (var geoPoint in geoZone.GeoPoints)
                        {
                            geoPoint.IsDeleted = true;
                            changedBusinessObjects.Add(geoPoint);
                        }
                    }

                    geoZone.IsDeleted = true;
                }

                groupViewModel.GeoZoneGroup.IsDeleted = true;
                changedBusinessObjects.Add(groupViewModel.GeoZoneGroup);
                
                sws.AddNewBuissnessObjectChangesSync(changedBusinessObjects, true);
            }

            // Queued with the same priority as the finish call below, so the row is removed before
            // DeleteFinish hides the busy state.
            DelZoneGroup delZoneGroup = group => ZoneGroups.Remove(group);
            Dispatcher.BeginInvoke(DispatcherPriority.Send, delZoneGroup, groupViewModel);

            // DeleteFinish fits the ImportFinished delegate type, which takes one object argument.
            ImportFinished onDeleteFinished = DeleteFinish;
            Dispatcher.BeginInvoke(DispatcherPriority.Send, onDeleteFinished, new Object());
       }

        /// <summary>
        /// Проверяет возможность удаления группы геозон.
        /// </summary>
        public bool CanDeleteZoneGroup()
        {
            var selectedZoneGroup = SelectedGeoZoneGroup;
            if (selectedZoneGroup != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Обработчик удаления геозоны.
        /// </summary>
        public ICommand DeleteZoneCommand
        {
            get
            {
                if (_deleteZoneCommand == null)
                {
                    _deleteZoneCommand = new RelayCommand(param => OnDeleteZone(), param => CanDeleteZone());
                }

                return _deleteZoneCommand;
            }
        }

        /// <summary>
        /// Removes the selected zone. With needToDeleteFromDB the zone and, for polygons and
        /// tunnels, its vertices are marked deleted and queued first. The row then leaves the first
        /// group row that holds it, found by reference, and the zone leaves that group's GeoZones
        /// list.
        /// </summary>
        public void OnDeleteZone(bool needToDeleteFromDB = true)
        {

            var item = SelectedGeoZone;
            SelectedGeoZone = null;

            if (item != null)
            {
                if (needToDeleteFromDB)
                {
                    var sws = IoC.Container.Resolve<ISystemTablesWorker>();
                    if (sws != null)
                    {
                        if (item.Zone.Shape == GeoZoneShapeType.Polygon || item.Zone.Shape == GeoZoneShapeType.Tunnel)
                        {
                            foreach (var geoPoint in item.Zone.GeoPoints)
                            {
                                geoPoint.IsDeleted = true;
                                sws.AddNewBuissnessObjectChanges(geoPoint, true);
                            }
                        }
                        item.Zone.IsDeleted = true;
                        sws.AddNewBuissnessObjectChanges(item.Zone, true);
                    }
                }

                var lstGroup = ZoneGroups.Where(o => o.Zones.Contains(item)).ToList();
                if (lstGroup.Count > 0)
                {
                    lstGroup[0].Zones.Remove(item);
                    lstGroup[0].GeoZoneGroup.GeoZones.Remove(item.Zone);
                }
                else
                {
                    SelectedGeoZone = null;
                }


                _mapControl.Refresh();
            }
        }

        /// <summary>
        /// Проверяет возможность удаления геозоны.
        /// </summary>
        public bool CanDeleteZone()
        {
            // No deleting while any drawing mode is on.
            return SelectedGeoZone != null && !SelectRectangleMode && !SelectEllipseMode && !SelectPolygoneMode && !SelectTunnelMode;
        }



        /// <summary>
        /// Обработчик экспорта геозон.
        /// </summary>
        public ICommand ExportGeoZonesCommand
        {
            get
            {
                if (_exportGeoZonesCommand == null)
                {
                    _exportGeoZonesCommand = new RelayCommand(param => OnExportGeoZones());
                }
                
                return _exportGeoZonesCommand;
            }
        }

        /// <summary>
        /// Writes every group now in ZoneGroups to a .zon file the user picks; while a search
        /// result is shown, only the filtered groups are in ZoneGroups.
        /// </summary>
        public void OnExportGeoZones()
        {
            var dlg = new SaveFileDialog
                          {
                              DefaultExt = "zon",
                              InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + "zones",
                              Title = "Экспорт геозон в файл",
                              Filter = "Файлы геозон (*.zon)|*.zon",
                              FilterIndex = 0,
                              RestoreDirectory = true
                          };
            if (dlg.ShowDialog() == true)
            {
                var path = dlg.FileName;

                var groups = new List<GeoZoneGroup>();
                foreach (var separateGroupVM in ZoneGroups)
                {
                    groups.Add(separateGroupVM.GeoZoneGroup);
                }
                var zonesFile = GeoZoneFileConverter.ToZoneFile(path, groups);

                zonesFile.Save();
            }
        }

        public ICommand SelectRectangleCommand
        {
            get
            {
                if (_selectRectangleCommand == null)
                {
                    // CanAddZone receives the command parameter and also makes that group the
                    // chosen one when none is.
                    _selectRectangleCommand = new RelayCommand(OnSelectRectangleZone, CanAddZone);
                }
                return _selectRectangleCommand;
            }
        }

        /// <summary>
        /// Reads SelectRectangleMode as already set by the toggle or by OnSelectRectagleZone.
        /// Pending tunnel and polygon drafts are finished first. Turning on switches off the other
        /// modes and editing and sets the left button to drag a selection window, which
        /// MapControl_MouseSelect turns into a rectangle; without a group the toggle is reset.
        /// Turning off returns the right button to panning.
        /// </summary>
        public void OnSelectRectangleZone(object item)
        {
            {
                AddTunnelZone();
                AddPolygonZone();
                if (SelectRectangleMode)
                {
                    SelectEllipseMode = false;
                    SelectPolygoneMode = false;
                    SelectTunnelMode = false;
                    ZoneEditMode = false;
                    _isEdit = false;
                    
                    var group = SelectedGeoZoneGroup;
                    if (group != null)
                    {
                        _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeSelectWindow;
                        _zoneSelectShapeType = GeoZoneShapeType.Rectangle;
                    }
                    else
                    {
                        SelectRectangleMode = false;
                    }
                }
                else
                {
                    _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
                    _mapControl.MouseRightType = GIS_MouseType.GIS_MouseTypeMove;
                }
            }
        }

        public ICommand SelectTunnelCommand
        {
            get
            {
                if (_selectTunnelCommand == null)
                {
                    _selectTunnelCommand = new RelayCommand(OnSelectTunnelZone, CanAddZone);
                }
                return _selectTunnelCommand;
            }
        }

        /// <summary>
        /// Tunnel vertices come from clicks handled in MapControl_MouseAction, so the left button
        /// gets no map action instead of a selection window. Turning off also drops _editedZone and
        /// ends editing.
        /// </summary>
        public void OnSelectTunnelZone(object item)
        {
            AddTunnelZone();
            AddPolygonZone();
            if (SelectTunnelMode)
            {
                SelectRectangleMode = false;
                SelectEllipseMode = false;
                SelectPolygoneMode = false;
                ZoneEditMode = false;
                _isEdit = false;
                
                var group = SelectedGeoZoneGroup;
                if (group != null)
                {
                    _zoneSelectShapeType = GeoZoneShapeType.Tunnel;
                    _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
                }
                else
                {
                    SelectTunnelMode = false;
                }
            } 
            else
            {
                _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
                _mapControl.MouseRightType = GIS_MouseType.GIS_MouseTypeMove;
                _editedZone = null;
                _isEdit = false;
            }
        }

        public ICommand SelectEllipseCommand
        {
            get
            {
                if (_selectEllipseCommand == null)
                {
                    _selectEllipseCommand = new RelayCommand(OnSelectEllipseZone, CanAddZone);
                }
                return _selectEllipseCommand;
            }
        }

        /// <summary>
        /// Like the rectangle command, with the dragged window giving an ellipse's bounds.
        /// </summary>
        public void OnSelectEllipseZone(object item)
        {
            AddTunnelZone();
            AddPolygonZone();
            if (SelectEllipseMode)
            {
                SelectRectangleMode = false;
                SelectPolygoneMode = false;
                SelectTunnelMode = false;
                ZoneEditMode = false;
                _isEdit = false;
                
                var group = SelectedGeoZoneGroup;
                if (group != null)
                {
               
                    _zoneSelectShapeType = GeoZoneShapeType.Ellipse;
                    _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeSelectWindow;
                }
                else
                {
                    SelectEllipseMode = false;
                }
            }
            else
            {
                _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
                _mapControl.MouseRightType = GIS_MouseType.GIS_MouseTypeMove;
            }
        }

        public ICommand ChangeDescriptionCommand
        {
            get
            {
                if (_changeDescription == null)
                {
                    _changeDescription = new RelayCommand(param => OnChangeDescription(), param => CanChangeDescription());
                }

                return _changeDescription;
            }
        }

        /// <summary>
        /// Opens the chosen zone's description for in-place editing.
        /// </summary>
        public void OnChangeDescription()
        {
            var item = SelectedGeoZone;
            if (item != null)
            {
                item.IsDescriptionInEditMode = true;
            }
        }

        public bool CanChangeDescription()
        {
            var selectedGeoZone = SelectedGeoZone;
            if (selectedGeoZone != null)
            {
                return true;
            }

            return false;
        }

        public ICommand RenameCommand
        {
            get
            {
                if (_renameCommand == null)
                {
                    _renameCommand = new RelayCommand(param => OnRename(), param => CanRename());
                }

                return _renameCommand;
            }
        }

        /// <summary>
        /// A group and a zone may both be chosen, and both are then opened. Each IsInEditMode
        /// change, this one included, makes the row handlers copy the name and queue the object.
        /// </summary>
        public void OnRename()
        {
            var group = SelectedGeoZoneGroup;
            if (group != null)
            {
                group.IsInEditMode = true;
            }
            var zone = SelectedGeoZone;
            if (zone != null)
            {
                zone.IsInEditMode = true;
            }
        }

        public bool CanRename()
        {
            var group = SelectedGeoZoneGroup;
            var zone = SelectedGeoZone;
            if (group != null || zone != null)
            {
                return true;
            }

            return false;
        }

        public ICommand SelectPolygoneCommand
        {
            get
            {
                if (_selectPolygoneCommand == null)
                {
                    _selectPolygoneCommand = new RelayCommand(OnSelectPolygoneZone, CanAddZone);
                }
                return _selectPolygoneCommand;
            }
        }

        /// <summary>
        /// Like the tunnel command: polygon vertices come from clicks, and turning off drops
        /// _editedZone and ends editing.
        /// </summary>
        public void OnSelectPolygoneZone(object item)
        {
            AddTunnelZone();
            AddPolygonZone();
            if (SelectPolygoneMode)
            {
                SelectRectangleMode = false;
                SelectEllipseMode = false;
                SelectTunnelMode = false;
                ZoneEditMode = false;
                _isEdit = false;
                
                var group = SelectedGeoZoneGroup;
                if (group != null)
                {
                    _zoneSelectShapeType = GeoZoneShapeType.Polygon;
                    _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
                }
                else
                {
                    SelectPolygoneMode = false;
                }
            }
            else
            {
                _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
                _mapControl.MouseRightType = GIS_MouseType.GIS_MouseTypeMove;
                _editedZone = null;
                _isEdit = false;
            }
        }

        /// <summary>
        /// Enabled only when the command parameter is a group row; as a side effect that row
        /// becomes SelectedGeoZoneGroup when none is chosen.
        /// </summary>
        public bool CanAddZone(object item)
        {
            if (item != null && item is GeoZoneGroupViewModel)
            {
                if (SelectedGeoZoneGroup == null)
                {
                    SelectedGeoZoneGroup = item as GeoZoneGroupViewModel;
                }

                return true;
            }

            return false;
        }

        public ICommand EditZoneCommand
        {
            get
            {
                if (_editZoneCommand == null)
                {
                    _editZoneCommand = new RelayCommand(p => OnEditZone(), p => CanEditZone());
                }

                return _editZoneCommand;
            }
        }

        /// <summary>
        /// Runs after ZoneEditMode changed, and from GeoZonePropertyChanged with the mode set false
        /// to close an edit.
        /// </summary>
        public void OnEditZone()
        {
            {
                EditZone();
                _mapControl.Refresh();
            }
        }

        public bool CanEditZone()
        {
            var selectedGeoZone = SelectedGeoZone;
            if (selectedGeoZone != null)
            {
                return true;
            }

            return false;
        }

       
        /// <summary>
        /// With ZoneEditMode on, opens the chosen zone: polygons and tunnels fill the vertex list
        /// and pick the first vertex, whose change callback sets _isEdit and _selectedPoint;
        /// rectangles and ellipses switch the left button to a selection window so a new drag gives
        /// new bounds. With the mode off, a polygon or tunnel is queued through Update and the edit
        /// state is cleared.
        /// </summary>
        private void EditZone()
        {
            if (ZoneEditMode)
            {
                SelectRectangleMode = false;
                SelectEllipseMode = false;
                SelectPolygoneMode = false;
                SelectTunnelMode = false;
                if (SelectedGeoZone != null)
                {
                    var zone = SelectedGeoZone.Zone;
                    _editedZone = zone;
                    if (zone.Shape  == GeoZoneShapeType.Polygon || zone.Shape  == GeoZoneShapeType.Tunnel)
                    {
                        PolygoneEditMode = true;
                        // Cleared first; UpdateSelectedPoints then picks the first vertex through
                        // SelectedPoint, which sets it again.
                        _selectedPoint = null;
                        _editedZone = zone;

                        // обновление списка точек
                        UpdateSelectedPoints(zone);

                        _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
                        return;
                    }
                    if (zone.Shape == GeoZoneShapeType.Rectangle || zone.ShapeType == (int)GeoZoneShapeType.Ellipse)
                    {
                        PolygoneEditMode = false;
                        _editedZone = zone;
                        _isEdit = true;
                   
                        _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeSelectWindow;
                        return;
                    }
                }
            }
            else
            {
                // Rectangles and ellipses were already queued on each drag by
                // MapControl_MouseSelect; only vertex-based shapes are queued here.
                if (_editedZone.Shape == GeoZoneShapeType.Polygon || _editedZone.Shape == GeoZoneShapeType.Tunnel)
                {
                    Update(_editedZone, true);
                }
                _selectedPoint = null;
                _editedZone = null;
                _mapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
            }
        }

        /// <summary>
        /// Rebuilds the vertex rows with positions from 1, so three vertices give rows 1, 2 and 3,
        /// and picks the first row; an empty zone leaves SelectedPoint as it was.
        /// </summary>
        private void UpdateSelectedPoints(GeoZone zone)
        {
            SelectedPolygonePoints.Clear();

            var position = 1;
            foreach (var point in zone.GeoPoints)
            {
                SelectedPolygonePoints.Add(new GeoPointViewModel(point, position));
                position++;
            }

            if (SelectedPolygonePoints.Count > 0)
                SelectedPoint = SelectedPolygonePoints[0];
        }

        /// <summary>
        /// Fills the vertex list again from the zone; with setOldListIndex the vertex at the index chosen before is
        /// chosen again (after an insert, the new vertex), else the first.
        /// </summary>
        private void UpdatePointListBox(GeoZone mapZone, bool setOldListIndex)
        {
            // Taken before the rebuild, since the new rows are new objects and only the index
            // carries over.
            var index = SelectedPolygonePoints.IndexOf(SelectedPoint);
            UpdateSelectedPoints(mapZone);
            if (setOldListIndex && index >= 0 && index < SelectedPolygonePoints.Count)
            {
                SelectedPoint = SelectedPolygonePoints[index];
            }
        }

        public ICommand ImportGeoZonesCommand
        {
            get
            {
                if (_importGeoZonesCommand == null)
                {
                    _importGeoZonesCommand = new RelayCommand(param => OnImportGeoZones());
                }

                return _importGeoZonesCommand;
            }
        }

        /// <summary>
        /// Each chosen .zon file is loaded on the UI thread and imported on its own worker task, so
        /// several files can import at once. A faulted task logs the exception, shows an error box
        /// and ends the busy state; a task that succeeds ends it through ImportFinish.
        /// </summary>
        public void OnImportGeoZones()
        {
            var dlg = new OpenFileDialog
                          {
                              DefaultExt = "zon",
                              InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + "zones",
                              Multiselect = true,
                              CheckFileExists = true,
                              Title = "Импорт файлов геозон",
                              Filter = "Файлы геозон (*.zon)|*.zon",
                              FilterIndex = 0,
                              RestoreDirectory = true
                          };

            if (dlg.ShowDialog() != true)
            {
                return;
            }

            var files = dlg.FileNames;
            foreach (var srcFile in files)
            {
                var ext = Path.GetExtension(srcFile);
                // The comparison is case-sensitive, so only the lower-case extension is imported.
                if (ext == ".zon")
                {
                    var zoneFile = MapZoneFile.Load(srcFile);
                    IsStatusLabelVisible = Visibility.Visible;
                    IsBusy = true;
                    Task.Factory.StartNew(() => ImportZoneFile(zoneFile)).ContinueWith(t =>
                    {
                        _logger.Error(t.Exception.ToString());
                        Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                        {
                            ShowErrorMessage();
                            ImportFinish();
                        }));
                    }, TaskContinuationOptions.OnlyOnFaulted);
                }
            }
            
           // Runs as soon as the tasks are started, over the rows present at that moment;
           // ImportFinish repeats it after each import ends.
           ZoneGroups_OnChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, ZoneGroups));
            _mapControl.Refresh();
        }

        /// <summary>
        /// Delegate types for Dispatcher.Invoke and BeginInvoke, which take a delegate plus its
        /// arguments.
        /// </summary>
        public delegate void ChangeBusyText(string text);
        public delegate void AddZoneGroup(GeoZoneGroup group);
        public delegate void AddGeoZone(GeoZone zone);
        public delegate void DelZoneGroup(GeoZoneGroupViewModel group);
        public delegate void DelegateUpdateStatusLabel(string text);
        public delegate void ImportFinished(object o);
        public delegate void DelegateUpdateZonesList(List<ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_GROUP> list);
        public delegate IEnumerable<GeoZoneGroup> DelegateGetGeoZoneGroups();

        /// <summary>
        /// Worker-task import of one file. For each group it converts the group and its zones,
        /// reports progress every 100 zones, saves the group and then its zones synchronously, and
        /// adds a row on the UI thread. ViewClose stops it between groups or zones; a group cut off
        /// midway is still saved with the zones read so far. A group of 250 zones reports at 100
        /// and 200.
        /// </summary>
        private void ImportZoneFile(MapZoneFile zoneFile)
        {
            int groupCount = 0;
            foreach (var group in zoneFile.Groups)
            {
                var zoneCount = 0;
                groupCount++;
                if (ViewClose)
                {
                    break;
                }

                var geoZoneGroup = GeoZoneFileConverter.ToGeoZoneGroup(group);
                
                var bufferZones = new List<GeoZone>();

                foreach (var zone in group.Zones)
                {
                    zoneCount++;
                    if (ViewClose)
                    {
                        break;
                    }

                    var newZone = GeoZoneFileConverter.ToGeoZone(zone, geoZoneGroup);

                    bufferZones.Add(newZone);

                    if (zoneCount % 100 == 0)
                    {
                        ChangeBusyText changeBusyText = text => BusyText = text; 
                        Dispatcher.Invoke(DispatcherPriority.Send, changeBusyText,
                                          string.Format("Загружено {0}/{1}, группа {2}/{3}", zoneCount, group.Zones.Count, groupCount, zoneFile.Groups.Count));
                    }
                }

                var sws = IoC.Container.Resolve<ISystemTablesWorker>();
                if (sws != null)
                {
                    // The group is sent first, with the flag false; its zones follow through
                    // SaveGeoZones, also with false.
                    sws.AddNewBuissnessObjectChangesSync(new List<BusinessObject>{geoZoneGroup}, false);
                }
                SaveGeoZones(bufferZones);
                 
                // Rows are built on the UI thread, where ZoneGroups is bound to the tree; the new
                // row is hooked later by ImportFinish.
                Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                {
                    var groupVM = new GeoZoneGroupViewModel(geoZoneGroup);
                    var geoZoneVMs = new List<GeoZoneViewModel>();
                    foreach (var zone in bufferZones)
                    {
                        geoZoneVMs.Add(new GeoZoneViewModel(zone));
                    }

                    groupVM.Zones = new SortedObservableCollection<GeoZoneViewModel>(geoZoneVMs);
                    ZoneGroups.Add(groupVM);
                }));

                Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                {
                    BusyText = string.Format("Загружена группа {0}/{1}", groupCount, zoneFile.Groups.Count);
                }));
            }

            Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(ImportFinish));
        }
        
        /// <summary>
        /// Hides the busy state, hooks the handlers of every row through a made-up Add event,
        /// re-sorts the groups and repaints. Runs once per imported file, and also after a failed
        /// import.
        /// </summary>
        public void ImportFinish()
        {
            IsStatusLabelVisible = Visibility.Hidden;
            IsBusy = false;
           
            ZoneGroups_OnChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, ZoneGroups));
            ZoneGroups.SortEx();
            _mapControl.Refresh();
        }
        /// <summary>
        /// Ends the busy state after a group deletion; the argument is not used.
        /// </summary>
        public void DeleteFinish(object o)
        {
            IsStatusLabelVisible = Visibility.Hidden;
            IsBusy = false;
        }

        public ICommand SelectRecnagleZoneCommand
        {
            get
            {
                if (_selectRecnagleZoneCommand == null)
                {
                    _selectRecnagleZoneCommand = new RelayCommand(param => OnSelectRectagleZone());
                }

                return _selectRecnagleZoneCommand;
            }
        }

        /// <summary>
        /// Turns on the drawing of a rectangle zone in the chosen group, as pressing the rectangle mode does: the
        /// map's selection window then gives the new zone's bounds.
        /// </summary>
        public void OnSelectRectagleZone()
        {
            // Set first because OnSelectRectangleZone acts on the mode's current value.
            SelectRectangleMode = true;
            OnSelectRectangleZone(SelectedGeoZoneGroup);
        }

        public ICommand AddGeoPointCommand
        {
            get
            {
                if (_addGeoPointCommand == null)
                {
                    _addGeoPointCommand = new RelayCommand(param => OnAddGeoPoint());
                }

                return _addGeoPointCommand;
            }
        }

        /// <summary>
        /// Inserts a vertex halfway between the chosen vertex and the one before it. A previous
        /// vertex at (10, 20) and a chosen one at (12, 24) give a new vertex at (11, 22). Position
        /// and IdOnServer are renumbered, the new vertex becomes the chosen one, the zone is queued
        /// and the list is rebuilt around it.
        /// </summary>
        public void OnAddGeoPoint()
        {
            if (_editedZone != null && _editedZone.GeoPoints != null && _selectedPoint != null)
            {
                var selectedPointIndex = _editedZone.GeoPoints.IndexOf(_selectedPoint);
                GeoPoint prevPoint;
                // When the first vertex is chosen, the previous one is the last, since the outline
                // is closed.
                if (selectedPointIndex >= 1) prevPoint = _editedZone.GeoPoints[selectedPointIndex - 1];
                else prevPoint = _editedZone.GeoPoints[_editedZone.GeoPoints.Count - 1];

                var newPoint = new GeoPoint()
                                   {
                                       Lat = _selectedPoint.Lat + (prevPoint.Lat - _selectedPoint.Lat)/2, 
                                       Lon = _selectedPoint.Lon + (prevPoint.Lon - _selectedPoint.Lon)/2,
                                       GeoZone = _editedZone
                                   };
                // Inserting at the chosen index moves the chosen vertex one place on, so the new
                // vertex lands between it and the previous one.
                _editedZone.GeoPoints.Insert(selectedPointIndex, newPoint);
                for (var i = 0; i < _editedZone.GeoPoints.Count; i++ )
                {
                    // Both are set to the list index, counting from 0, while SaveGeoZone counts
                    // Position from 1.
                    _editedZone.GeoPoints[i].Position = _editedZone.GeoPoints[i].IdOnServer = i;
                }

                _selectedPoint = newPoint;

                var sws = IoC.Container.Resolve<ISystemTablesWorker>();
                if (sws != null)
                {
                    sws.AddNewBuissnessObjectChanges(_editedZone, true);
                }

                // обновление списка точек
                UpdatePointListBox(_editedZone, true);

                _mapControl.Refresh();
            } 
        }

        public ICommand DeleteGeoPointCommand
        {
            get
            {
                if (_deleteGeoPointCommand == null)
                {
                    _deleteGeoPointCommand = new RelayCommand(param => OnDeleteGeoPoint());
                }

                return _deleteGeoPointCommand;
            }
        }

        /// <summary>
        /// Removes the chosen vertex, matched by UniqueId, unless the shape would become too small:
        /// a polygon keeps at least 3 vertices and a tunnel at least 2. A polygon with 3 is
        /// refused; a tunnel with 3 drops to 2; a tunnel with 2 is refused. The removed vertex is
        /// marked deleted and queued together with the zone.
        /// </summary>
        public void OnDeleteGeoPoint()
        {
            if (_editedZone != null && _selectedPoint != null)
            {
                for (var i = 0; i < _editedZone.GeoPoints.Count; i++)
                {
                    var point = _editedZone.GeoPoints[i];
                    if (point.UniqueId == _selectedPoint.UniqueId)
                    {
                        if (_editedZone.GeoPoints.Count <= 3 && (_editedZone.Shape != GeoZoneShapeType.Tunnel || _editedZone.GeoPoints.Count <= 2)) // удалить зону нельзя
                        {
                            break;
                        }

                        point.IsDeleted = true;
                        _editedZone.GeoPoints.RemoveAt(i);
                        // Cleared here; UpdateSelectedPoints then picks the first vertex again.
                        _selectedPoint = null;

                        var sws = IoC.Container.Resolve<ISystemTablesWorker>();
                        if (sws != null)
                        {
                            sws.AddNewBuissnessObjectChanges(point, true);
                            sws.AddNewBuissnessObjectChanges(_editedZone, true);
                        }

                        // обновление списка точек
                        UpdateSelectedPoints(_editedZone);

                        _mapControl.Refresh();
                        break;
                    }
                }
            }
        }

        public ICommand SetVisibleCommand
        {
            get
            {
                if (_setVisibleCommand == null)
                {
                    _setVisibleCommand = new RelayCommand(param => OnSetVisible());
                }

                return _setVisibleCommand;
            }
        }

        /// <summary>
        /// Shows or hides the chosen zone, or every zone of the chosen group; their IsVisible handlers keep the
        /// change in the system tables and redraw the map.
        /// </summary>
        public void OnSetVisible()
        {
            if (SelectedGeoZone != null)
            {
                SelectedGeoZone.IsVisible = !SelectedGeoZone.IsVisible;
            }
            else if (SelectedGeoZoneGroup != null)
            {
                // A mixed group becomes visible: true gives false, false gives true, and null
                // gives true because null differs from true.
                SelectedGeoZoneGroup.IsVisible = SelectedGeoZoneGroup.IsVisible != true;
            }
        }

        public ICommand DownLoadGeoZonesCommand
        {
            get
            {
                return _downLoadGeoZonesCommand ??
                       (_downLoadGeoZonesCommand = new RelayCommand(param => OnDownLoadGeoZones()));
            }
        }

        /// <summary>
        /// Takes the server's zone groups, off the UI thread; UpdateZonesList puts them into the system tables and the
        /// tree.
        /// </summary>
        public void OnDownLoadGeoZones()
        {
            // Delegates made on the UI thread for Dispatcher.Invoke from the task.
            DelegateUpdateZonesList updateZonesList = UpdateZonesList;
            DelegateUpdateStatusLabel updateStatusLabel = UpdateStatusLabel;

            IsBusy = true;
            StatusText = Resources.GeoZoneEditorView_DownloadGeoZones;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    var list = GeoZoneDataSource.DownloadGeoZoneGroups();
                    // Invoke waits while UpdateZonesList runs on the UI thread; its exceptions
                    // come back to this task and are caught below.
                    Dispatcher.Invoke(updateZonesList, list);
                }
                catch (Exception e)
                {
                    // Only the exception message is logged, and the status text reports the
                    // failure.
                    _logger.Error(string.Format("Ошибка при загрузке геозон с сервера: {0}", e.Message));
                    Dispatcher.Invoke(updateStatusLabel, "Геозоны не загружены с сервера");
                }
            });
        }

        private static void ShowErrorMessage()
        {
            System.Windows.Forms.MessageBox.Show(Resources.GeoZoneEditorViewModel_ShowErrorMessage, Resources.GeoZoneEditorViewModel_ShowErrorMessage_Caption, 
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Each of the server's groups, with its zones and their vertices, becomes a group of the system tables, written
        /// through the system tables' worker as an imported file's group is, and a group of the tree; one that an earlier
        /// download gave them is written over.
        /// </summary>
        void UpdateZonesList(List<ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_GROUP> groups)
        {
            // A null or empty answer ends the busy state with a message and leaves ZoneGroups
            // unchanged.
            if (groups == null || groups.Count == 0)
            {
                UpdateStatusLabel("Геозоны на сервере не найдены");
                return;
            }

            var sws = IoC.Container.Resolve<ISystemTablesWorker>();
            var groupVms = new List<GeoZoneGroupViewModel>();
            foreach (var group in groups)
            {
                // Missing values fall back to defaults: visible 1, address search 0, color, zoom
                // and group id 0, empty name; the UniqueId follows the server id, so repeated
                // downloads give the same id.
                var geoZoneGroup = new GeoZoneGroup
                {
                    Name = group.NAME ?? string.Empty,
                    ZoomLevel = group.ZOOM_LEVEL ?? 0,
                    IsVisible = (short)(group.IS_VISIBLE ?? 1),
                    AddressSearch = (short)(group.ADDRESS_SEARCH ?? 0),
                    ArgbColor = group.ARGB_COLOR ?? 0,
                    GroupId = group.GROUP_ID ?? 0,
                    UniqueId = ServerUniqueId(group.ID_ON_SERVER, 1)
                };

                var zones = new List<GeoZone>();
                // A null zone or vertex array counts as empty.
                foreach (var zone in group.GEO_ZONES ?? new ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE[0])
                {
                    var geoZone = new GeoZone
                    {
                        Name = zone.NAME ?? string.Empty,
                        Comments = zone.DESCRIPTION ?? string.Empty,
                        ShapeType = (byte)(zone.SHAPE_TYPE ?? 0),
                        SouthLat = zone.SOUTH_LAT ?? 0,
                        WestLon = zone.WEST_LON ?? 0,
                        NorthLat = zone.NORTH_LAT ?? 0,
                        EastLon = zone.EAST_LON ?? 0,
                        ZoomLevel = zone.ZOOM_LEVEL ?? 0,
                        SignatureZoomLevel = zone.SIGNATURE_ZOOM_LEVEL ?? 0,
                        IsVisible = (short)(zone.IS_VISIBLE ?? 1),
                        AddressSearch = (short)(zone.ADDRESS_SEARCH ?? 0),
                        ArgbColor = zone.ARGB_COLOR ?? 0,
                        GroupId = zone.GROUP_ID ?? 0,
                        GeoZoneGroup = geoZoneGroup,
                        UniqueId = ServerUniqueId(zone.ID_ON_SERVER, 2)
                    };
                    foreach (var point in zone.GEO_ZONE_POINTS ?? new ZalbeNex.RouteMonitorService.RouteMonitorReference.GEO_ZONE_POINT[0])
                    {
                        // Vertices keep the server's order; Position is set later by SaveGeoZones.
                        geoZone.GeoPoints.Add(new GeoPoint { Lat = point.LAT ?? 0, Lon = point.LON ?? 0, IdOnServer = point.ID_ON_SERVER ?? 0, GeoZone = geoZone });
                    }
                    zones.Add(geoZone);
                }

                // A group that the firm already holds, the same group on the server, is written over, its zones too
                // (their vertices replaced); its zones that the server does not list stay, and its row gives way.
                var held = ZoneGroups.FirstOrDefault(zg => zg.GeoZoneGroup.UniqueId == geoZoneGroup.UniqueId);
                // replaced gathers the old vertices of zones the server sends again, marked
                // deleted so the new vertex set takes their place; kept gathers zones held only
                // locally.
                var replaced = new List<BusinessObject>();
                var kept = new List<GeoZone>();
                if (held != null)
                {
                    // The held group's database Id is carried over to the new object.
                    geoZoneGroup.Id = held.GeoZoneGroup.Id;
                    foreach (var heldZone in held.GeoZoneGroup.GeoZones)
                    {
                        // Held zones A and B against server zones A and C: A's old vertices are
                        // deleted and A written again, C is added, and B is kept.
                        if (zones.All(z => z.UniqueId != heldZone.UniqueId))
                        {
                            kept.Add(heldZone);
                            continue;
                        }
                        foreach (var point in heldZone.GeoPoints)
                        {
                            point.IsDeleted = true;
                            replaced.Add(point);
                        }
                    }
                    // The old row leaves here and a new row for the same group is added below.
                    ZoneGroups.Remove(held);
                }

                if (sws != null)
                {
                    // The group and the deleted vertices go in one synchronous call, before the
                    // zones.
                    sws.AddNewBuissnessObjectChangesSync(new List<BusinessObject> { geoZoneGroup }.Concat(replaced).ToList(), false);
                }
                // SaveGeoZones numbers Position across all of the group's zones and sends them
                // with the flag true.
                SaveGeoZones(zones, true);

                // The group object lists the downloaded zones followed by the kept ones, and the
                // new row is built from it.
                geoZoneGroup.GeoZones = zones.Concat(kept).ToList();
                var groupVm = new GeoZoneGroupViewModel(geoZoneGroup);
                groupVms.Add(groupVm);
                ZoneGroups.Add(groupVm);
            }

            // As after an import, the handlers are attached to the new groups and their zones, and the groups sorted.
            ZoneGroups_OnChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, groupVms));
            ZoneGroups.SortEx();
            _mapControl.Refresh();
            // The count is that of the server's groups.
            UpdateStatusLabel(string.Format("Загружено групп геозон: {0}", groups.Count));
        }

        /// <summary>
        /// The UniqueId of a group (kind 1) or zone (kind 2) of the server's by its id there, the same at each download,
        /// so that the system tables write over what they already hold; without an id, a new one.
        /// </summary>
        private static Guid ServerUniqueId(int? idOnServer, short kind)
        {
            // Without a server id a fresh Guid is made on every call, so such a group never
            // matches a held one and is added as new at every download.
            return idOnServer.HasValue ? new Guid(idOnServer.Value, kind, 0, new byte[8]) : Guid.NewGuid();
        }

        #region UploadGeoZonesCommand

        public ICommand UploadGeoZonesCommand
        {
            get
            {
                return _uploadGeoZonesCommand ??
                       (_uploadGeoZonesCommand = new RelayCommand(param => OnUploadGeoZones()));
            }
        }

        /// <summary>
        /// Sends every group of the tree, with its zones and their vertices, to the server through the system tables'
        /// worker, off the UI thread.
        /// </summary>
        public void OnUploadGeoZones()
        {
            DelegateGetGeoZoneGroups getGeoZoneGroups = GetGeoZoneGroups;
            DelegateUpdateStatusLabel updateStatusLabel = UpdateStatusLabel;

            IsBusy = true;
            StatusText = Resources.GeoZoneEditorView_UploadGeoZones;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The groups come from GetGeoZoneGroups through the Dispatcher; each is sent
                    // alone, then its zones through SaveGeoZones, group after group.
                    var groups = ((IEnumerable<GeoZoneGroup>)Dispatcher.Invoke(getGeoZoneGroups)).ToList();
                    var sws = IoC.Container.Resolve<ISystemTablesWorker>();
                    if (sws != null)
                    {
                        foreach (var group in groups)
                        {
                            sws.AddNewBuissnessObjectChangesSync(new List<BusinessObject> { group }, false);
                            SaveGeoZones(group.GeoZones.ToList(), true);
                        }
                    }
                    Dispatcher.Invoke(updateStatusLabel, string.Format("Выгружено групп геозон: {0}", groups.Count));
                }
                catch (Exception e)
                {
                    _logger.Error(string.Format("Ошибка при выгрузке геозон на сервер: {0}", e.Message));
                    Dispatcher.Invoke(updateStatusLabel, "Геозоны не выгружены на сервер");
                }
            });
        }

        #endregion

        /// <summary>
        /// Shared end of download and upload, the empty-download case included: shows the text and
        /// clears IsBusy.
        /// </summary>
        private void UpdateStatusLabel(string text)
        {
            StatusText = text;
            IsBusy = false;
        }

        /// <summary>
        /// A lazy projection over ZoneGroups, enumerated when the caller lists it.
        /// </summary>
        private IEnumerable<GeoZoneGroup> GetGeoZoneGroups()
        {
            return ZoneGroups.Select(zoneGroupVm => zoneGroupVm.GeoZoneGroup);
        }

        #region CenterGeoZoneCommand

        public ICommand CenterGeoZoneCommand
        {
            get
            {
                if (_centerGeoZoneCommand == null)
                {
                    _centerGeoZoneCommand = new RelayCommand(param => OnCenterGeoZone(), param => CanCenterZone());
                }

                return _centerGeoZoneCommand;
            }
        }

        /// <summary>
        /// Fits the map to the zone's bounding box through GisHelper.ScaleMap, passing 1.1 as the
        /// scale factor.
        /// </summary>
        public void OnCenterGeoZone()
        {
            if (SelectedGeoZone != null)
            {
                var zone = SelectedGeoZone.Zone;
                GisHelper.ScaleMap(_mapControl, 1.1f, zone.SouthLat, zone.WestLon, zone.NorthLat, zone.EastLon);
            }
        }

        /// <summary>
        /// Centering needs a chosen zone.
        /// </summary>
        public bool CanCenterZone()
        {
            return SelectedGeoZone != null;
        }

        #endregion

        #endregion
    }
}
