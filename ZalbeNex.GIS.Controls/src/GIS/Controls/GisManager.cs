/*
 * GisManager collects the map controls and GIS plugins behind one WinForms GisForm. The
 * constructor loads the plugins, appends them to the map control list, and subscribes to every
 * control's draw and mouse events, which it re-raises as its own events. It then builds the form,
 * the map tools and the map list, and loads geozone groups from the system tables repository. It
 * turns coordinates into readable addresses by trying address-search zones first, then internal
 * geocoding, then the current map control with settlement fallbacks. It also keeps a locked table
 * of the route each vehicle is followed on, for route positions and map centring.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NLog;
using ZalbeNex.Controls;
using ZalbeNex.GIS.Controls.Forms;
using ZalbeNex.Data;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using ZalbeNex.GIS.Controls.Properties;
using ZalbeNex.GIS.GeocodingDao.Entities;
using ZalbeNex.GIS.Common;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Maps;
using Scout.Common.Libraries.MicrosoftUnity;
using Scout.SystemTables.BusinessLogic.ZoneKit;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Repository;
using Scout.SystemTables.Synchronization;
using ZalbeNex.ClientAccessService.SystemTables;
using System.Windows.Threading;
using ZalbeNex.UI;

namespace ZalbeNex.GIS.Controls
{
	using GeoPoint = Scout.SystemTables.BusinessObjects.GeoPoint;
	/// <summary>
	/// It serves as the plugin host handed to GisPluginManager.Load and as the manager the rest of
	/// the UI talks to.
	/// </summary>
	public class GisManager : IGisPluginHost, IGisManager
	{
		/// <summary>
		/// This is the dispatcher of the thread that runs the constructor, captured as its last
		/// step.
		/// </summary>
		private readonly Dispatcher _currentDispatcher;

		/// <summary>
		/// AddMonitoringWindow and DeleteMonitoringWindow fill and empty this list, and
		/// UpdateNewWindowMonitors scans it by terminal serial number.
		/// </summary>
		private List<AdditionalMonitoringForm> _monitoringForms;

		/// <summary>
		/// Held while the address lookups read GeoZoneGroupCollection.
		/// </summary>
		private readonly object _syncObject = new object();

		private List<IMapTool> _mapTools = new List<IMapTool>();

		private IMapControl _currentMapControl;

		/// <summary>
		/// These compass names line up by index with _neswdeg, so index 2 pairs the East resource
		/// with 90 degrees.
		/// </summary>
		private readonly string[] _nesw =
		{
			Resources.GisManager_GetPointAddressbyCourse_North,
			Resources.GisManager_GetPointAddressbyCourse_Northeast,
			Resources.GisManager_GetPointAddressbyCourse_East,
			Resources.GisManager_GetPointAddressbyCourse_South_East,
			Resources.GisManager_GetPointAddressbyCourse_South,
			Resources.GisManager_GetPointAddressbyCourse_South_West,
			Resources.GisManager_GetPointAddressbyCourse_West,
			Resources.GisManager_GetPointAddressbyCourse_North_West
		};

		private readonly short[] _neswdeg = { 0, 45, 90, 135, 180, 225, 270, 315 };

		public bool GeoZoneEditMode { get; set; }

		private readonly Logger _logger = LogManager.GetCurrentClassLogger();

		public event EventHandler CurrentMapControlChanged;

		/// <summary>
		/// Every assignment raises CurrentMapControlChanged with null arguments, even one that sets
		/// the same control again.
		/// </summary>
		public IMapControl CurrentMapControl
		{
			get
			{
				return _currentMapControl;
			}
			set
			{
				_currentMapControl = value;
				if (CurrentMapControlChanged != null)
				{
					CurrentMapControlChanged(this, null);
				}
			}
		}

		public List<IMapControl> MapControls { get; set; }

		public GisForm GisForm { get; set; }

		public ToolStripComboBox MapsComboBox
		{
			get
			{
				return GisForm.mapsComboBox;
			}
			set
			{
				GisForm.mapsComboBox = value;
			}
		}

		public bool CanDraw
		{
			get { return GisForm.CanDraw; }
		}

		public MapSettings MapSettings { get; set; }

		public event EventHandler GeoZoneEditorDisposed;

		/// <summary>
		/// Serialises reloads of GeoZoneGroupCollection in UpdateGeoZoneGroupCollection.
		/// </summary>
		private readonly object _syncLock = new object();

		public IGisManagerSettings Settings { get; set; }

		private GeocodingManager _geocodingManager;

		private List<IGisPlugin> _plugins;

		public List<IGisPlugin> GisPlugins
		{
			get
			{
				return _plugins;
			}
		}

		public bool IsFullScreen { get; set; }

		/// <summary>
		/// True while subscribed to the system tables worker's DatabaseUpdated event, so
		/// SetUpdateState never subscribes twice.
		/// </summary>
		private bool UpdateFromDbState { get; set; }

		/// <summary> Геозоны группами </summary>
		public List<GeoZoneGroup> GeoZoneGroupCollection { get; set; }

		/// <summary>
		/// The order matters: GisForm must exist before InitMapTools and InitMaps, because both
		/// reach into the form.
		/// </summary>
		public GisManager(List<IMapControl> mapControls, MapSettings mapSettings, IDatabaseManager databaseManager, GisManagerSettings settings, bool isDemo)
		{
			_monitoringForms = new List<AdditionalMonitoringForm>();
			Settings = settings;
			MapControls = mapControls;

			// A loaded plugin that is not an IMapControl fails this cast and throws out of the
			// constructor.
			_plugins = GisPluginManager.Load(this, AppDomain.CurrentDomain.BaseDirectory);
			foreach (var gisPlugin in _plugins)
			{
				MapControls.Add((IMapControl)gisPlugin);
			}
			// mapControls is the same list object as MapControls, so the plugin controls appended
			// above also get the handlers in this loop.
			foreach (var mapControl in mapControls)
			{
				mapControl.SelfDraw += MapControlSelfDraw;
				mapControl.MouseAction += MapControlMouseAction;
				mapControl.MouseSelect += MapControlMouseSelect;
				// WPF map controls also relay their WpfSelfDraw event.
				if (mapControl.IsWpfControl)
				{
					((IWpfMapControl)mapControl).WpfSelfDraw += MapControlWpfSelfDraw;
				}
			}
			MapSettings = mapSettings;

			GisForm = new GisForm(this, isDemo);
			GisForm.ZoneEditorClosed += ZoneEditorClosed;

			InitMapTools();
			InitMaps();
			InitGeoCoding();
			// The manager subscribes to database changes and sets UpdateFromDbState only when a
			// worker is resolved.
			var systemTablesWorker = IoC.Container.Resolve<ISystemTablesWorker>();

			if (systemTablesWorker != null)
			{
				systemTablesWorker.DatabaseUpdated += SystemTablesWorkerDatabaseUpdated;
				UpdateFromDbState = true;
			}
			// Without a worker this reload changes nothing, and GeoZoneGroupCollection stays null.
			UpdateGeoZoneGroupCollection();

			_currentDispatcher = Dispatcher.CurrentDispatcher;
		}

		/// <summary>
		/// The handler reloads only when the changed object, passed as sender, is a zone, a zone
		/// group or a geo point; changes to other tables are ignored.
		/// </summary>
		private void SystemTablesWorkerDatabaseUpdated(object sender, DatabaseUpdatedEventArgs e)
		{
			if (sender is GeoZone || sender is GeoZoneGroup || sender is GeoPoint)
			{
				UpdateGeoZoneGroupCollection();
			}
		}

		/// <summary>
		/// Setting the current state again does nothing. Switching on reloads first, so edits made
		/// while unsubscribed are picked up, then subscribes. Switching off unsubscribes. If no
		/// worker resolves, the state stays as it was.
		/// </summary>
		public void SetUpdateState(bool state)
		{
			if (UpdateFromDbState == state)
				return;

			if (state)
			{
				UpdateGeoZoneGroupCollection();
				var systemTablesWorker = IoC.Container.Resolve<ISystemTablesWorker>();
				if (systemTablesWorker != null)
				{
					systemTablesWorker.DatabaseUpdated += SystemTablesWorkerDatabaseUpdated;
					UpdateFromDbState = true;
				}

				return;
			}

			var systemTablesWorker2 = IoC.Container.Resolve<ISystemTablesWorker>();
			if (systemTablesWorker2 != null)
			{
				systemTablesWorker2.DatabaseUpdated -= SystemTablesWorkerDatabaseUpdated;
				UpdateFromDbState = false;
			}
		}

		public void DeleteMonitoringWindow(AdditionalMonitoringForm form)
		{
			_monitoringForms.Remove(form);
		}

		public void AddMonitoringWindow(AdditionalMonitoringForm form)
		{
			_monitoringForms.Add(form);
		}

		/// <summary>
		/// The whole list reference is replaced with a fresh GetAll result, and the repository
		/// factory is disposed after that single read.
		/// </summary>
		private void UpdateGeoZoneGroupCollection()
		{
			lock (_syncLock)
			{
				var systemTablesWorker = IoC.Container.Resolve<ISystemTablesWorker>();
				if (systemTablesWorker != null)
				{
					using (var systemTablesFactory = new RepositoryFactory(systemTablesWorker.DataBaseId))
					{
						GeoZoneGroupCollection = systemTablesFactory.GetGeoZoneGroupRepository().GetAll();
					}
				}
			}
		}

		/// <summary>
		/// Forwards the editor's closing to GeoZoneEditorDisposed subscribers with the original
		/// sender, then leaves full screen.
		/// </summary>
		private void ZoneEditorClosed(object sender, EventArgs e)
		{
			if (GeoZoneEditorDisposed != null)
			{
				GeoZoneEditorDisposed(sender, e);
			}
			IsFullScreen = false;
		}

		private void InitGeoCoding()
		{
			_geocodingManager = new GeocodingManager();
		}

		/// <summary>
		/// Функция определения адреса по курсу движения объекта
		/// </summary>
		/// <param name="lat">Широта точки</param>
		/// <param name="lon">Долгота точки</param>
		/// <param name="searchInZones">Искать ли точку в зонах, если да, то выдаёт название зоны, где находится точка</param>
		/// <param name="course">Текущий курс объекта</param>
		/// <param name="drive">Объект движется или стоит</param>
		public string GetPointAddressbyCourse(double lat, double lon, bool searchInZones, short course, bool drive)
		{
			var address = "";
			var movingType = "";
			var fromKeyWord = "";
			var transitionCharacter = "";
			var transitionCharacter2 = "";
			var range = "";
			if (searchInZones)
			{
				lock (_syncObject)
				{
					address = "";
				}
				if (address != "")
				{
					return address;
				}
			}
			// When the nearest address is found, every other piece stays empty and the format pads
			// it, so "X" comes back as three spaces, X, then two spaces.
			if (Settings.UseInternalGeocoding && (_geocodingManager != null))
			{
				//ищем по КЛАДР
				address = _geocodingManager.FindNearestAddress(lat, lon);
				if (address == "" || address == "0")
				{
					//ищем по нашей базе поселков
					address = Resources.GisManager_NoData;

					// A non-zero Stage builds a sentence from a settlement, distance and
					// direction. A zero Stage with a known settlement returns the InSettlement
					// text. Otherwise only the NoData text is formatted.
					var settlementInfo = _geocodingManager.FindNearestSettlementCourse(lat, lon);
					if (settlementInfo.Stage != 0)
					{
						var settlement = (Settlement)settlementInfo.Settlement;
						address = settlement.Text;
						address = Resources.GisManager_Sat2 + address;
						// The distance is rounded to two places, so a Stage of 3.456 gives 3.46
						// followed by the km resource.
						range = Math.Round(settlementInfo.Stage, 2) + Resources.GisManager_km;

						// course1 is the smaller angle between the bearing to the settlement and
						// the vehicle heading, wrapped at 360. For example, a bearing of 10 and a
						// heading of 350 gives 20.
						var course1 = Math.Abs(settlementInfo.Course - course);
						if (course1 > 180)
						{
							course1 = 360 - course1;
						}
						// While driving with course1 under 80, the heading reversed by 180 is
						// used, otherwise the heading itself. When standing, the settlement's
						// course reversed by 180 is used. For example, standing with a settlement
						// course of 30 gives 210.
						var neswCourse = drive ?
							(course1 < 80 ? (course >= 180 ? course - 180 : course + 180) : course) :
							(settlementInfo.Course >= 180 ? settlementInfo.Course - 180 : settlementInfo.Course + 180);

						// Values just above 337.2 are named North here, before the bucket search
						// below.
						if (neswCourse > 337.2 && neswCourse < 382.5)
						{
							movingType = _nesw[0]; 
						}
						else
						{
							if (neswCourse > 382.5)
							{
								neswCourse -= 360;
							}
							// Each bucket accepts neswCourse in [w-22.5, w+22.5). For example, 210
							// matches only 225, which gives South-West, and 100 matches only 90,
							// which gives East. The buckets do not overlap, so at most one index
							// is kept.
							var cidx = _neswdeg.Select((w, ind) => new { Flag = (w <= neswCourse + 22.5) && (w > neswCourse - 22.5), Index = ind });
							foreach (var c in cidx)
							{
								if (c.Flag)
								{
									movingType = _nesw[c.Index];
								}
							}
						}
						// course1 picks the wording: 80 to 100 uses DroveBy, above 100 uses
						// MoveAway, and below 80 uses Come.
						if (drive)
						{
							if (course1 >= 80 && course1 <= 100)
							{
								fromKeyWord = Resources.GisManager_DroveBy;	
							}
							else if (course1 > 100)
							{
								fromKeyWord = Resources.GisManager_MoveAway;
							}
							else
							{
								fromKeyWord = Resources.GisManager_Come;
							}
							
							// For the DroveBy case the direction moves after the address, joined
							// with the From resource, and its own slot is cleared, so it is not
							// printed twice.
							if (course1 >= 80 && course1 <= 100)
							{
								transitionCharacter = " ";
								transitionCharacter2 = Resources.GisManager_From + movingType;
								movingType = "";
							}
							else if (course1 > 100)
							{
								transitionCharacter = Resources.GisManager_From;
								transitionCharacter2 = ", ";
							}
							else
							{
								transitionCharacter = Resources.GisManager_to;
								transitionCharacter2 = ", ";
							}
						} 
						else
						{
							// A standing object always gets the On and From wording, with the
							// direction before the address.
							transitionCharacter = Resources.GisManager_From;
							fromKeyWord = Resources.GisManager_On;
							transitionCharacter2 = ", ";
						}
					} 
					else if (settlementInfo.Settlement != null)
						return Resources.GisManager_InSettlement + ((Settlement)settlementInfo.Settlement).Text;
				}
			}
			return string.Format("{0} {1} {2} {3} {4} {5}", fromKeyWord, movingType, transitionCharacter, address, transitionCharacter2, range);
		}

		/// <summary> Функция определения адреса </summary>
		/// <param name="lat">Широта точки</param>
		/// <param name="lon">Долгота точки</param>
		/// <param name="searchInZones">Искать ли точку в зонах, если да, то выдаёт название зоны, где находится точка</param>
		public string GetPointAddress(double lat, double lon, bool searchInZones)
		{
			// The lookup order is: address-search zones, then internal geocoding, then the current
			// map control with settlement fallbacks.
			string sPointAddress;
			// определение адреса по зонам
			if (searchInZones)
			{
				lock (_syncObject)
				{
					sPointAddress = GeoZoneGroupCollection != null ? FindZoneName(GeoZoneGroupCollection, lat, lon) : "";
				}
				if (sPointAddress != "")
				{
					return sPointAddress;
				}
			}

			// Once internal geocoding is enabled, this branch always returns, and it falls back to
			// NoData when both lookups give "" or "0".
			if (Settings.UseInternalGeocoding && _geocodingManager != null)
			{
				//ищем по КЛАДР
				sPointAddress = _geocodingManager.FindNearestAddress(lat, lon);
				if (sPointAddress == "" || sPointAddress == "0")
				{
					//ищем по нашей базе поселков
					sPointAddress = _geocodingManager.FindNearestSettlement(lat, lon);
					if (sPointAddress == "" || sPointAddress == "0")
					{
						sPointAddress = Resources.GisManager_NoData;
					}
				}
				return sPointAddress;
			}

			if (CurrentMapControl == null)
            {
				return Resources.GisManager_NoData;
            }

            // A point outside the current map's frame gets NoData without asking the map.
            if (!CheckPointInMap(lat, lon))
            {
				return Resources.GisManager_NoData;
            }

			sPointAddress = CurrentMapControl.FindNearestAddress(lat, lon);
			
			// Google Maps results are returned as they are, with no distance or settlement checks.
			if (CurrentMapControl.MapType == MapType.GoogleMaps)
			{
				return sPointAddress != "" ? sPointAddress : Resources.GisManager_NoData;
			}
			
			if (CurrentMapControl is IGisPlugin)
			{
				var plugin = (IGisPlugin)CurrentMapControl;
				if (plugin.PluginName == "CityGuide")
				{
					sPointAddress = CurrentMapControl.FindNearestAddress(lat, lon);
					if (sPointAddress == "")
						return Resources.GisManager_NoData;
					if (sPointAddress != "")
						return sPointAddress;
				}
			}

			// The distance is in km and becomes metres below. An address more than 500 m away, or
			// a negative distance, triggers the settlement fallback.
			var lLen = GisHelper.CalcLengthToAddress2(CurrentMapControl, sPointAddress, lat, lon);

			var lLenM = lLen * 1000;

			if (lLenM > 500 || lLenM < 0)
			{
				var sCurSattl = GisHelper.FindSettlement(CurrentMapControl, lat, lon);

				if (sCurSattl == "")
				{
					double lMinDist;

					sCurSattl = GisHelper.FindNearestSettlement(CurrentMapControl, lat, lon, out lMinDist);
					// The nearest settlement replaces the address when it is closer, in the same
					// unit as lLen, or when the address distance is negative. For example, an
					// address 800 m away and a settlement at 0.5 give the settlement text, while a
					// settlement at 1.2 gives the address followed by "(800" and the metres
					// resource.
					if (sCurSattl != "" && lMinDist >= 0 &&
						((lMinDist < (lLenM / 1000) && lLenM > 0) || lLenM < 0))
					{
						sPointAddress = String.Format(Resources.GisManager_Sattlement, sCurSattl, lMinDist.ToString(Resources.GisManager_StageFormat));
					}
					else if (lLenM > 0)
					{
						sPointAddress = sPointAddress + " (" + lLenM.ToString("##0") + Resources.GisManager_Metres;
					}
					else
					{
						sPointAddress = Resources.GisManager_AddressNoData;
					}
				}
				else
				{
					sPointAddress = Resources.GisManager_Sat + sCurSattl;
				}
			}

			// An empty result falls back to the current map's name.
			return sPointAddress != "" ? sPointAddress : CurrentMapControl.MapName;
		}

		/// <summary>
		/// Groups whose IsAddressSearch is null count as searchable. A zone must also have its own
		/// flag set. The first matching zone in collection order wins, and "" means none matched.
		/// </summary>
		private static string FindZoneName(IEnumerable<GeoZoneGroup> groups, double lat, double lon)
		{
			foreach (
				var group in groups.Where(group => group.IsAddressSearch == true || group.IsAddressSearch == null))
			{
				foreach (var zone in group.GeoZones)
				{
					if (zone.IsAddressSearch && AreaTool.CheckPointInZone(zone, lat, lon))
					{
						return zone.Name;
					}
				}
			}

			return "";
		}

		/// <summary>
		/// Both edges of the frame count as inside. There is no current map control, the result is
		/// false.
		/// </summary>
		private bool CheckPointInMap(double lat, double lon)
        {
				if (CurrentMapControl != null)
				{
					var geoFrame = CurrentMapControl.GetGeoFrame();
					if (geoFrame.NorthLat >= lat && geoFrame.SouthLat <= lat &&
						geoFrame.EastLon >= lon && geoFrame.WestLon <= lon)
					{
						return true;
					}
				}

				return false;
        }

		#region IGisManager methods

		/// <summary>
		/// This needs GisForm, because the tool is bound to its RST correction toolbar button.
		/// </summary>
		private void InitMapTools()
		{
			AddMapTool(new RstLocationChangeForm(this, GisForm.tsbRstCorrection));
		}

		/// <summary> Добавление инструмента карты. </summary>
		/// <param name="mapTool"> Инструмент карты. </param>
		private void AddMapTool(IMapTool mapTool)
		{
			_mapTools.Add(mapTool);
		}

		/// <summary> Событие выбора на карте. </summary>
		/// <param name="sender"> Отправитель. </param>
		/// <param name="e"> Аргументы события. </param>
		private void MapControlMouseSelect(object sender, MouseSelectEventArgs e)
		{
			if (MouseSelect != null)
			{
				MouseSelect(sender, e);
			}
		}

		/// <summary> Событие действия мыши. </summary>
		/// <param name="sender"> Отправитель. </param>
		/// <param name="e"> Аргументы события. </param>
		private void MapControlMouseAction(object sender, MouseActionEventArgs e)
		{
			if (MouseAction != null)
			{
				MouseAction(sender, e);
			}
		}

		/// <summary> Событие перерисовки. </summary>
		/// <param name="sender"> Отправитель. </param>
		/// <param name="e"> Аргументы события. </param>
		private void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
		{
			if (SelfDraw != null)
			{
				SelfDraw(sender, e);
			}
		}

		private void MapControlWpfSelfDraw(object sender, SelfDrawWpfEventArgs e)
		{
			if (WpfSelfDraw != null)
			{
				WpfSelfDraw(sender, e);
			}
		}
		/// <summary> Событие перерисовки. </summary>
		public event GIS_EventHandlers.SelfDrawEventHandler SelfDraw;

		/// <summary> Событие действия мыши. </summary>
		public event GIS_EventHandlers.MouseActionEventHandler MouseAction;

		/// <summary> Событие выбора на карте. </summary>
		public event GIS_EventHandlers.MouseSelectEventHandler MouseSelect;

		/// <summary> Wpf self draw event </summary>
		public event GIS_EventHandlers.SelfDrawWpfEventHandler WpfSelfDraw;

		/// <summary>
		/// This returns false when GisForm is null or when any step throws, and the exception is
		/// logged. A failure after the swap has begun leaves the old control removed and
		/// CurrentMapControl already changed. Selecting the same control again skips the swap but
		/// still sets GisForm.MapControl and Dock.
		/// </summary>
		public bool SelectMapControl(IMapControl mapControl)
		{
			try
			{
				if (GisForm != null)
				{
					if (CurrentMapControl != mapControl)
					{
						GisForm.SuspendLayout();
						if (CurrentMapControl != null)
						{
							GisForm.Controls.Remove(CurrentMapControl.Control);
							if (CurrentMapControl is IToolbarSupport)
							{
								var wms = (IToolbarSupport)CurrentMapControl;
								foreach (var wmsButton in wms.MapToolStripItems)
								{
									GisForm.MapToolStrip.Items.Remove(wmsButton);
								}
							}
							GisForm.Controls.Remove(CurrentMapControl.Control);
						}

						CurrentMapControl = mapControl;
						((System.ComponentModel.ISupportInitialize)(CurrentMapControl.Control)).BeginInit();
						GisForm.Font = new Font("Arial", 8F);
						GisForm.Controls.Add(CurrentMapControl.Control);

						CurrentMapControl = mapControl;
						CurrentMapControl.Control.BringToFront();
						
						if (CurrentMapControl is IToolbarSupport)
						{
							var wms = (IToolbarSupport)CurrentMapControl;
							var index = GisForm.MapToolStrip.Items.IndexOf(GisForm.MapsComboBox);
							foreach (var wmsButton in wms.MapToolStripItems)
							{
								// Each item is inserted at the same index just after the maps
								// combo box, which reverses their order: items A, B, C end up as
								// C, B, A.
								GisForm.MapToolStrip.Items.Insert(index + 1, wmsButton);
							}
						}
						((System.ComponentModel.ISupportInitialize)(CurrentMapControl.Control)).EndInit();
						GisForm.ResumeLayout(false);
						GisForm.PerformLayout();
					}

					GisForm.MapControl = CurrentMapControl;
					CurrentMapControl.Control.Dock = DockStyle.Fill;
					return true;
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}
			return false;
		}

		public void InitMaps()
		{
			GisForm.InitMaps();
		}

		/// <summary> Перерисовка текущей карты. </summary>
		public void Refresh()
		{
			if (CurrentMapControl != null)
			{
				CurrentMapControl.Refresh();
			}
		}

		/// <summary>
		/// All failures, including a missing map control, are caught here and shown in a message
		/// box, so nothing reaches the caller.
		/// </summary>
		public void LoadMap(MapInfoBase map)
		{
			try
			{
				// This takes the first control of that type in MapControls. The constructor
				// appends plugins after the given controls, so a given control of the same type
				// comes first.
				var mapControl = FindMapControl(map.MapType);
				if (mapControl == null)
				{
					throw new Exception("Ошибка при загрузке карты (отсутсвует контрол карты!)");
				}
				if (SelectMapControl(mapControl))
				{
					if (map is MapInfo)
					{
						var mapInfo = (MapInfo)map;
						var path = mapInfo.Path;
						var name = mapInfo.Name;
						if (CurrentMapControl.MapName != path)
						{
							if (GisForm.SearchAddressTool != null && GisForm.SearchAddressTool.Visible)
							{
								GisForm.SearchAddressTool.Close();
							}
							// The control's MapName is set only when the settings name differs or
							// no map is attached.
							if (MapSettings.CurrentMapName != name || CurrentMapControl.MapAttached == 0)
							{
								CurrentMapControl.MapName = path;
								MapSettings.CurrentMapName = name;
							}
						}
					}
					else if (map is MapAtlas)
					{
						var mapAtlas = (MapAtlas)map;
						if (mapAtlas.Name != MapSettings.CurrentMapName || CurrentMapControl.MapAttached == 0)
						{
							// MapName is cleared before every atlas map path is added. Each atlas
							// entry is cast to MapInfo, so any other kind throws. CurrentMapName
							// is updated even when nothing was reloaded.
							CurrentMapControl.MapName = ""; //имитация выхода из карты
							foreach (MapInfoBase info in mapAtlas.Maps)
							{
								CurrentMapControl.AddMap(((MapInfo)info).Path);
							}
							if (GisForm.SearchAddressTool != null && GisForm.SearchAddressTool.Visible)
							{
								GisForm.SearchAddressTool.Close();
							}
						}
						MapSettings.CurrentMapName = mapAtlas.Name;
					}

				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(), Resources.GisManager_LoadMap_ErrorAtLoadingMap);
			}
		}

		private IMapControl FindMapControl(MapType mapType)
		{
			return MapControls.FirstOrDefault(t => t.MapType == mapType);
		}

		/// <summary>
		/// Отображение созданных зон на карте
		/// </summary>
		public void DrawGeoZones(Graphics g)
		{
			// The opacity is copied into GisRenderer before every draw, because the renderer reads
			// it from its own static property.
			GisRenderer.GeoZoneLayerOpacity = Settings.GeoZoneLayerOpacity;
			GisRenderer.DrawGeoZones(GeoZoneGroupCollection, g, CurrentMapControl);
		}

		/// <summary>
		/// Duplicates are found by reference and rejected with false. The list is created on first
		/// use if Load left it null.
		/// </summary>
		public bool Register(IGisPlugin plugin)
		{
			if (_plugins == null)
			{
				_plugins = new List<IGisPlugin>();
			}
			if (_plugins.Find(o => o == plugin) != null)
			{
				return false;
			}
			_plugins.Add(plugin);
			return true;
		}

		/// <summary>
		/// This saves the configuration of every map control, plugins included.
		/// </summary>
		public void SaveConfig()
		{
			foreach (var map in MapControls)
			{
				map.SaveConfig();
			}
		}
		#endregion

		#region IGisPluginHost Members


		public void DrawGeoZones(IList<GeoZoneGroup> geoZones,
			Graphics g, IMapControl mapControl, GeoZone selectedZone, GeoZone editedZone, GeoZone addedZone,
			GeoZone addedTunnelZone, Point nextPoint, GeoPoint selectedPoint)
		{
			GisRenderer.GeoZoneLayerOpacity = Settings.GeoZoneLayerOpacity;
			GisRenderer.DrawGeoZones(geoZones, g, mapControl, selectedZone, editedZone, addedZone, addedTunnelZone, nextPoint, selectedPoint);
		}

		public void DrawGeoZone(GeoZone geoZone, Graphics g)
		{
			GisRenderer.DrawGeoZone(geoZone, g, _currentMapControl, GeoZoneDrawMode.Normal);
		}

		public void DrawGeoPoint(IMapControl mapControl, double x, double y, Graphics g)
		{
			int ix, iy;
			// This converts the geographic pair to device pixels of the given control, then draws
			// one polygon point marker there.
			mapControl.Geo2Dev(x, y, out ix, out iy);
			GisRenderer.DrawPolygonPoint(g, new Point(ix, iy));
		}

		public void DrawGeoZones(IList<GeoZoneGroup> geoZones, System.Windows.Controls.Canvas canvas, IWpfMapControl mapControl, 
			GeoZone selectedZone, GeoZone editedZone, GeoZone addedZone, GeoPoint selectedPoint)
		{
			GisRenderer.GeoZoneLayerOpacity = Settings.GeoZoneLayerOpacity;
			GisRenderer.DrawGeoZones(geoZones, canvas, mapControl, selectedZone, editedZone, addedZone, selectedPoint);
		}

		public void DrawGeoZones(System.Windows.Controls.Canvas canvas)
		{

		}

		#endregion

		#region The route control's places on its routes

		/// <summary>
		/// The route that the route control follows each vehicle on.
		/// </summary>
		private readonly Dictionary<ZalbeNex.Data.Vehicles.Vehicle, ZalbeNex.Data.Routes.RouteTrack> _controlTracks =
			new Dictionary<ZalbeNex.Data.Vehicles.Vehicle, ZalbeNex.Data.Routes.RouteTrack>();

		/// <summary>
		/// This holds the place from the most recent SearchWayPoint for any vehicle, including null
		/// after a failed search. It is written outside the lock.
		/// </summary>
		private ZalbeNex.Data.Routes.TrackPlaceFormular? _lastTrackWayPoint;

		/// <summary>
		/// The map shown.
		/// </summary>
		public IMapControl MapControl
		{
			get { return CurrentMapControl; }
		}

		/// <summary>
		/// The route that the route control follows the vehicle on; null: none.
		/// </summary>
		public void SetControlTrack(ZalbeNex.Data.Vehicles.Vehicle vehicle, ZalbeNex.Data.Routes.RouteTrack track)
		{
			// Removing before adding replaces an existing track, and a null track just clears it.
			// The dictionary itself is the lock for every access.
			lock (_controlTracks)
			{
				_controlTracks.Remove(vehicle);
				if (track != null)
				{
					_controlTracks.Add(vehicle, track);
				}
			}
		}

		/// <summary>
		/// The place of the vehicle's route nearest to where the vehicle is now; false, with the reason in
		/// message, when the route control follows it on no route or its route has no points.
		/// </summary>
		public bool SearchWayPoint(ZalbeNex.Data.Vehicles.Vehicle vehicle, ref ZalbeNex.Data.Routes.TrackPlaceFormular point, ref string message)
		{
			ZalbeNex.Data.Routes.RouteTrack track;
			lock (_controlTracks)
			{
				if (vehicle == null || !_controlTracks.TryGetValue(vehicle, out track))
				{
					track = null;
				}
			}
			// Only the lookup runs under the lock; the nearest waypoint is computed outside it. A
			// null vehicle gives "no route". On failure, point is left untouched.
			var place = track == null ? null : track.GetNearestWayPoint(vehicle.Lat, vehicle.Lon);
			_lastTrackWayPoint = place;
			if (place == null)
			{
				message = track == null ? "no route" : "the route has no points";
				return false;
			}
			point = place.Value;
			return true;
		}

		/// <summary>
		/// The same for the vehicle of this registration number.
		/// </summary>
		public bool SearchWayPoint(string regNumber, out ZalbeNex.Data.Routes.TrackPlaceFormular point, out string message)
		{
			// The out values are set first, so a failed search returns a default place and, for an
			// unknown number, "no route".
			point = new ZalbeNex.Data.Routes.TrackPlaceFormular();
			message = string.Empty;
			ZalbeNex.Data.Vehicles.Vehicle vehicle;
			lock (_controlTracks)
			{
				// This is a linear scan that takes the first vehicle with this registration number
				// among the tracked ones.
				vehicle = _controlTracks.Keys.FirstOrDefault(v => v.RegNumber == regNumber);
			}
			if (vehicle == null)
			{
				_lastTrackWayPoint = null;
				message = "no route";
				return false;
			}
			return SearchWayPoint(vehicle, ref point, ref message);
		}

		/// <summary>
		/// How far, in km, the vehicle has gone along its route; 0 without one.
		/// </summary>
		public double GetTrackPos(ZalbeNex.Data.Vehicles.Vehicle vehicle)
		{
			var point = new ZalbeNex.Data.Routes.TrackPlaceFormular();
			var message = string.Empty;
			// 0 comes back both without a route and for a place whose Distance is 0.
			return SearchWayPoint(vehicle, ref point, ref message) ? point.Distance : 0.0;
		}

		/// <summary>
		/// The route's point that the last search found; null when it found none.
		/// </summary>
		public ZalbeNex.GIS.GeoPoint GetLastTrackWayPoint()
		{
			// The result reflects the latest search for any vehicle, not a particular one.
			return _lastTrackWayPoint == null ? null : _lastTrackWayPoint.Value.GisPoint;
		}

		/// <summary>
		/// Centres the map on the place.
		/// </summary>
		public void DoSelectedObject(ZalbeNex.Data.Routes.TrackPlaceFormular point)
		{
			// This does nothing without a current map or a point, and otherwise centres the map
			// and redraws it.
			if (CurrentMapControl != null && point.GisPoint != null)
			{
				CurrentMapControl.SetGeoCenter(point.GisPoint.Lat, point.GisPoint.Lon);
				Refresh();
			}
		}

		#endregion

		public void UpdateNewWindowMonitors(Terminal terminal)
		{
			// Every form's Vehicle.Terminal must be non-null. The matches are copied to a list
			// first, so the loop does not enumerate _monitoringForms itself while forms refresh.
			var monitors = _monitoringForms.Where(x => x.Vehicle.Terminal.SerialNo == terminal.SerialNo).ToList();

			foreach (var form in monitors)
			{
				form.RefreshPosition();
			}
		}
	}
}
