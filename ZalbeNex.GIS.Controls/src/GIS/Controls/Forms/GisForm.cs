using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls.UI.Docking;
using ZalbeNex.Controls.GIS.Tools;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Maps;

namespace ZalbeNex.GIS.Controls.Forms
{
	/// <summary>
	/// Окно карты: текущий контрол карты GisManager и панель инструментов карты (выбор карты, линейка,
	/// расчёт маршрута, поиск адреса, привязка растра). Главное окно помещает его в свой RadDock.
	/// </summary>
	public class GisForm : DocumentWindow
	{
		private readonly GisManager _gisManager;

		private IMapControl _mapControl;

		private MeasureForm _measureForm;

		private RouteCalcForm _routeCalcForm;

		private WpfGeoZoneEditor _zoneEditor;

		/// <summary> Панель инструментов карты; кнопки контрола карты встают за списком карт. </summary>
		public ToolStrip MapToolStrip;

		/// <summary> Список карт всех контролов карты. </summary>
		public ToolStripComboBox mapsComboBox;

		public ToolStripButton tsbMeasure;

		public ToolStripButton tsbRouteCalc;

		public ToolStripButton searchAddressToolStripButton;

		/// <summary> Кнопка привязки растра: её ведёт RstLocationChangeForm. </summary>
		public ToolStripButton tsbRstCorrection;

		/// <summary> Кнопка редактора геозон: пока она нажата, редактор стоит рядом с картой. </summary>
		public ToolStripButton tsbZoneEditor;

		/// <summary> Закрыт редактор геозон. </summary>
		public event EventHandler ZoneEditorClosed;

		/// <summary>
		/// The window is the same in the demo (<paramref name="isDemo"/>): the demo differs in its data, not in its maps.
		/// </summary>
		public GisForm(GisManager gisManager, bool isDemo)
		{
			_gisManager = gisManager;
			Text = "Карта";
			Name = "GisForm";

			mapsComboBox = new ToolStripComboBox { Name = "mapsComboBox", DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 200 };
			mapsComboBox.ComboBox.DisplayMember = "Name";
			mapsComboBox.SelectedIndexChanged += MapsComboBoxSelectedIndexChanged;
			tsbMeasure = new ToolStripButton("Линейка") { Name = "tsbMeasure", CheckOnClick = true };
			tsbMeasure.CheckedChanged += TsbMeasureCheckedChanged;
			tsbRouteCalc = new ToolStripButton("Расчёт маршрута") { Name = "tsbRouteCalc", CheckOnClick = true };
			tsbRouteCalc.CheckedChanged += TsbRouteCalcCheckedChanged;
			searchAddressToolStripButton = new ToolStripButton("Поиск адреса") { Name = "searchAddressToolStripButton", CheckOnClick = true };
			searchAddressToolStripButton.CheckedChanged += SearchAddressToolStripButtonCheckedChanged;
			tsbRstCorrection = new ToolStripButton("Привязка растра") { Name = "tsbRstCorrection", CheckOnClick = true, Visible = false };
			tsbZoneEditor = new ToolStripButton("Редактор геозон") { Name = "tsbZoneEditor", CheckOnClick = true };
			tsbZoneEditor.CheckedChanged += TsbZoneEditorCheckedChanged;
			MapToolStrip = new ToolStrip { Name = "MapToolStrip" };
			MapToolStrip.Items.AddRange(new ToolStripItem[] { mapsComboBox, new ToolStripSeparator(), tsbMeasure, tsbRouteCalc, searchAddressToolStripButton, tsbRstCorrection, tsbZoneEditor });
			Controls.Add(MapToolStrip);
		}

		public ToolStripComboBox MapsComboBox
		{
			get { return mapsComboBox; }
			set { mapsComboBox = value; }
		}

		/// <summary> Окно поиска адреса, пока оно открыто. </summary>
		public SearchAddressForm SearchAddressTool { get; private set; }

		/// <summary> На карте можно рисовать: в окне контрол карты с открытой картой. </summary>
		public bool CanDraw
		{
			get { return _mapControl != null && _mapControl.MapAttached != 0; }
		}

		/// <summary>
		/// The map control shown in the window; the tools that it does not support are hidden.
		/// </summary>
		public IMapControl MapControl
		{
			get { return _mapControl; }
			set
			{
				_mapControl = value;
				var toolbarSupport = value as IToolbarSupport;
				searchAddressToolStripButton.Enabled = toolbarSupport == null || toolbarSupport.SupportGeocoding;
				tsbRstCorrection.Visible = value != null && value.SupportRstCorrection;
			}
		}

		/// <summary>
		/// Fills the list with the maps and atlases of each map control, or the control itself where it has
		/// none (a web map), and loads the settings' current map, else the first; the maps of a control that
		/// shows an error of its own come after the others.
		/// </summary>
		public void InitMaps()
		{
			mapsComboBox.Items.Clear();
			MapInfoBase current = null;
			foreach (var mapControl in _gisManager.MapControls.OrderBy(ShowsOwnError))
			{
				var config = mapControl.MapControlConfig;
				var maps = new MapInfoBaseCollection();
				if (config != null)
				{
					maps.AddRange(config.Maps);
					maps.AddRange(config.Atlases);
				}
				if (maps.Count == 0)
				{
					maps.Add(new MapInfo(mapControl.DisplayName, mapControl.MapType, mapControl.MapName));
				}
				foreach (var map in maps)
				{
					mapsComboBox.Items.Add(map);
					if (current == null || map.Name == _gisManager.MapSettings.CurrentMapName)
					{
						current = map;
					}
				}
			}
			mapsComboBox.SelectedItem = current;
		}

		/// <summary>
		/// The control's plug-in shows an error of its own in the map's place (Resident's keeps it in its
		/// _errorMessage, as when its component is not registered).
		/// </summary>
		private static bool ShowsOwnError(IMapControl mapControl)
		{
			var field = mapControl.GetType().GetField("_errorMessage", BindingFlags.NonPublic | BindingFlags.Instance);
			return field != null && !string.IsNullOrEmpty(field.GetValue(mapControl) as string);
		}

		private void MapsComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			var map = mapsComboBox.SelectedItem as MapInfoBase;
			if (map != null)
			{
				_gisManager.LoadMap(map);
			}
		}

		private void TsbMeasureCheckedChanged(object sender, EventArgs e)
		{
			if (tsbMeasure.Checked && _gisManager.CurrentMapControl != null)
			{
				_measureForm = new MeasureForm(_gisManager.CurrentMapControl, tsbMeasure);
				_measureForm.Show(this);
			}
			else if (!tsbMeasure.Checked && _measureForm != null && !_measureForm.IsDisposed)
			{
				_measureForm.Close();
			}
		}

		private void TsbRouteCalcCheckedChanged(object sender, EventArgs e)
		{
			if (tsbRouteCalc.Checked && _gisManager.CurrentMapControl != null)
			{
				_routeCalcForm = new RouteCalcForm(_gisManager, tsbRouteCalc);
				_routeCalcForm.Show(this);
			}
			else if (!tsbRouteCalc.Checked && _routeCalcForm != null && !_routeCalcForm.IsDisposed)
			{
				_routeCalcForm.Close();
			}
		}

		/// <summary>
		/// The geozone editor (ZalbeNex.Wpf.GeoZoneEditor's WPF view in its host), docked beside the map with the firm's zone groups
		/// loaded; it closes with the button, and its closing is told through ZoneEditorClosed.
		/// </summary>
		private void TsbZoneEditorCheckedChanged(object sender, EventArgs e)
		{
			if (tsbZoneEditor.Checked && _zoneEditor == null)
			{
				_zoneEditor = new WpfGeoZoneEditor();
				_zoneEditor.Disposed += ZoneEditorDisposed;
				DockManager.DockWindow(_zoneEditor, DockPosition.Right);
				_zoneEditor.AddZoneGroupViewModel();
			}
			else if (!tsbZoneEditor.Checked && _zoneEditor != null)
			{
				_zoneEditor.Close();
			}
		}

		private void ZoneEditorDisposed(object sender, EventArgs e)
		{
			_zoneEditor = null;
			tsbZoneEditor.Checked = false;
			if (ZoneEditorClosed != null)
			{
				ZoneEditorClosed(this, e);
			}
		}

		private void SearchAddressToolStripButtonCheckedChanged(object sender, EventArgs e)
		{
			if (searchAddressToolStripButton.Checked && _gisManager.CurrentMapControl != null)
			{
				SearchAddressTool = new SearchAddressForm(_gisManager.CurrentMapControl, searchAddressToolStripButton) { frm = this };
				SearchAddressTool.Show(this);
			}
			else if (!searchAddressToolStripButton.Checked && SearchAddressTool != null && !SearchAddressTool.IsDisposed)
			{
				SearchAddressTool.Close();
			}
		}
	}
}
