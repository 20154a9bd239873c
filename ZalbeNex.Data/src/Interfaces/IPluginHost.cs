using System;
using System.Windows.Forms;
using ZalbeNex.Common;
using ZalbeNex.Data.Demo.Abstract;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.Interface;
using Telerik.WinControls.UI.Docking;

namespace ZalbeNex.Data.Interfaces
{
	/// <summary>
	/// Everything the main application exposes to plugins: data collections, UI surfaces, map
	/// access and route operations.
	/// </summary>
	public interface IPluginHost
	{
		/// <summary>
		/// Spelled OnRouteBuilded; subscribers must use this exact name.
		/// </summary>
		event OnRouteBuildHandler OnRouteBuilded;

		event OnRouteDeleteHandler OnRouteDeleted;

		event OnVehiclesUpdateHandler OnVehicleUpdated;

		event OnSelectedVehicleChangedHandler OnSelectedVehicleChanged;

		/// <summary>
		///     Текущая рассылка ошибок.
		/// </summary>
		IWarningMessageNotifier WarningMessageNotifier { get; }

		/// <summary>
		/// Provides the current date used by the application.
		/// </summary>
		ICurrentDateController CurrentDateController { get; }

		/// <summary>
		///     Все профили устройств.
		///     Доступны из плагина.
		/// </summary>
		DeviceProfileCollection Profiles { get; }

		/// <summary>
		///     Все описания датчиков.
		///     Доступны из плагина.
		/// </summary>
		SensorCollection Sensors { get; }

		/// <summary>
		/// Обновляет профили устройств до последней версии
		/// </summary>
		DeviceProfileUpdater DeviceProfileUpdater { get; set; }

		/// <summary>
		///     Текущий Database менеджер, может быть null если ArchiveStorage/Terminal
		///     Доступны из плагина.
		/// </summary>
		IDatabaseManager DatabaseManager { get; set; }

		/// <summary>
		///     Текущий менеджер базы данных.
		/// </summary>
		IDatabaseManagerControl DatabaseManagerControl { get; }

		/// <summary>
		///     Все терминалы.
		///     Доступны из плагина.
		/// </summary>
		/// <value>The terminals.</value>
		TerminalCollection Terminals { get; set; }

		/// <summary>
		///     Все транспортные средства.
		///     Доступны из плагина.
		/// </summary>
		/// <value>The vehicles.</value>
		VehicleCollection Vehicles { get; set; }

		/// <summary>
		/// Connection string for the active database.
		/// </summary>
		string ConnectionString { get; }
		/// <summary>
		/// Form that owns plugin windows.
		/// </summary>
		Form PluginOwnerForm { get; }
		IMapControl MapControl { get; }
		ILoginManager LoginManager { get; }
		IGisManager GisManager { get; }

		/// <summary>
		/// Replicator profile now in use.
		/// </summary>
		IReplicatorOptionsProfile CurrentProfile { get; }

		/// <summary>
		///     Маршруты.
		///     Доступны из плагина.
		/// </summary>
		/// <value>The routes.</value>
		RouteCollection Routes { get; }

		/// <summary>
		///     Панель основных кнопок.
		///     Доступна из плагина.
		/// </summary>
		/// <value>The main tool strip.</value>
		ToolStrip MainToolStrip { get; }

		/// <summary>
		///     Панель кнопок на картах.
		/// </summary>
		ToolStrip MapToolStrip { get; }

		/// <summary>
		/// Telerik dock manager where plugins place their tool windows.
		/// </summary>
		RadDock DockingManager { get; }

		/// <summary>
		///     Коллекция изображений.
		///     Доступна из плагина.
		/// </summary>
		/// <value>The docking manager image list.</value>
		ImageList DockingManagerImageList { get; }

		/// <summary>
		///     Форма содержащая остальные формы.
		///     Доступна из плагина.
		/// </summary>
		/// <value>The Mdi owner.</value>
		Form MdiOwner { get; }

		/// <summary>
		///     Рисовать ли текущие состояния.
		/// </summary>
		bool CanDrawCurrentStates { get; set; }

		/// <summary>
		///     Регистрирует плагин и возвращает true в случае если регистрация прошла успешно. Иначе - false.
		/// </summary>
		/// <param name="plugin">Плагин для регистрации.</param>
		bool Register(IPlugin plugin);

		/// <summary>
		/// Brings the map into view.
		/// </summary>
		void ShowMap();

		/// <summary>
		/// Fits the map view to the given route.
		/// </summary>
		void ScaleMap(Route route);

		void ToggleFullScreenMode();

		/// <summary>
		/// Resolves coordinates to an address; searchInZones lets zone names be used.
		/// </summary>
		string GetPointAddress(double lat, double lon, bool searchInZones);

		void SelectVehicle(Vehicle vehicle);

		/// <summary>
		/// Returns the route manager as object, so callers must cast it.
		/// </summary>
		object GetRouteManager();

		/// <summary>
		/// Tells the host a route was removed.
		/// </summary>
		void RouteDeleted(Route r);

		bool BuildRoute(Vehicle vehicle, DateTime time, DateTime dateTime, bool scale, bool message, bool @checked);

		/// <summary>
		/// Покадровое обновление дистанций
		/// </summary>
		void UpdateRouteDistance();

		/// <summary>
		///     Выставление параметров отчетов.
		/// </summary>
		/// <param name="vehicle"> ТС</param>
		/// <param name="begin">Начало</param>
		/// <param name="end">Конец</param>
		void SetReportParams(Vehicle vehicle, DateTime begin, DateTime end);

		void ShowReportWizard();

		/// <summary>
		/// Stops the route player's playing, if it plays.
		/// </summary>
		void StopRoutePlaying();

		/// <summary>
		/// Refreshes current position data for vehicles.
		/// </summary>
		void UpdateCurrentPositionData();

		void Close();

		/// <summary>
		/// Applies database options and returns the vehicles that result.
		/// </summary>
		VehicleCollection UpdateDatabase(IDatabaseOptions options);

		void ShowExclamation(string message);

		/// <summary>
		/// Tells the user of an error, with what was being done when it came.
		/// </summary>
		void ShowExceptionWindow(Exception exception, string information);

		/// <summary>
		///     Проверяет доступность указанного файла базы данных для открытия.
		/// </summary>
		bool IsDataBaseValid(string path);

		/// <summary>
		/// Opens a monitoring window for one vehicle.
		/// </summary>
		void AddMonitoringWindow(Vehicle vehicle);
	}

	/// <summary>
	/// Raised when the selected vehicle changes.
	/// </summary>
	public delegate void OnSelectedVehicleChangedHandler(object sender, Vehicle v);

	/// <summary>
	/// Raised when vehicles are updated; no details are passed.
	/// </summary>
	public delegate void OnVehiclesUpdateHandler(object sender);

	/// <summary>
	/// Raised after a route is deleted.
	/// </summary>
	public delegate void OnRouteDeleteHandler(object sender, Route r);

	/// <summary>
	/// Raised after a route is built.
	/// </summary>
	public delegate void OnRouteBuildHandler(object sender, Route r);
}
