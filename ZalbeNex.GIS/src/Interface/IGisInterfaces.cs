/*
 * Declares the contracts a map control and its configuration must meet, plus the mouse enums those
 * controls use. IMapControl combines display state, conversion between screen and geographic
 * coordinates, search, drawing and mouse events, and a set of members that take an opaque object
 * and act on a route or map object; GISRoute relies on those object-taking members.
 * IGoogleMapControlConfig adds GMap.NET settings to the common config, and IWpfMapControl adds WPF
 * canvas layers to a control. IToolbarSupport and IMapTool describe what a control can put on a
 * toolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeNex.GIS.Common.TunnelZoneKit;
using System.Drawing;
using ZalbeNex.GIS.Maps;
using System.Drawing.Drawing2D;
using Scout.Common.Libraries.Helpers;
using System.Data;
using Scout.SystemTables;
using Scout.SystemTables.BusinessObjects;
using System.Windows.Controls;


namespace ZalbeNex.GIS.Interface
{
    /// <summary>
    /// Each value is a separate bit from 1 to 128, so values can be OR-ed, e.g. GIS_LButtonDown |
    /// GIS_MouseMove = 17, though the enum carries no Flags attribute.
    /// </summary>
    public enum GIS_MouseAction
    {
        GIS_LButtonDown = 1,
        GIS_RButtonDown = 2,
        GIS_LButtonUp = 4,
        GIS_RButtonUp = 8,
        GIS_MouseMove = 16,
        GIS_LButtonDblClk = 32,
        GIS_RButtonDblClk = 64,
        GIS_MouseWheel = 128
    }

    /// <summary>
    /// Numbered 0–11 in sequence rather than as bits; MouseLeftType and MouseRightType each hold
    /// one of these values.
    /// </summary>
    public enum GIS_MouseType
    {
        GIS_MouseTypeNull = 0,
        GIS_MouseTypeMove = 1,
        GIS_MouseTypeUp = 2,
        GIS_MouseTypeUpDown = 3,
        GIS_MouseTypeDown = 4,
        GIS_MouseTypeDownUp = 5,
        GIS_MouseTypeRotate = 6,
        GIS_MouseTypeCenter = 7,
        GIS_MouseTypeLocate = 8,
        GIS_MouseTypeZoomWindow = 9,
        GIS_MouseTypeSelectWindow = 10,
        GIS_MouseTypeSelectObject = 11
    }

    /// <summary>
    /// Implemented by MapControlConfigBase, which starts both lists empty and the directory as an
    /// empty string.
    /// </summary>
    public interface IMapControlConfig
    {
        bool IsAtlasSupport { get; set; }
        List<MapInfo> Maps { get; set; }
        List<MapAtlas> Atlases { get; set; }
        string MapsDirectory { get; set; }
    }

    /// <summary>
    /// GMap.NET settings on top of the common config: zoom, last position, map type and tile cache
    /// location.
    /// </summary>
    public interface IGoogleMapControlConfig : IMapControlConfig
    {
        int ZoomLevel { get; set; }
        GMap.NET.PointLatLng LastPosition { get; set; }
        bool UseCustomCacheLocation { get; set; }
        string CacheLocation { get; set; }

        GMap.NET.MapType MapType { get; set; }

        string GmapCacheDatabaseConnectionString { get; set; }
    }

    /// <summary>
    /// GeoHelper's Geo2DevHandler and Dev2GeoHandler match Geo2Dev and Dev2Geo, and GetGeoFrame
    /// returns the GeoFrame bounds type.
    /// </summary>
    public interface IMapControl
    {
        IMapControlConfig MapControlConfig { get; set; }

        /// <summary>
        /// Control and UserControl are written with their System.Windows.Forms names because
        /// System.Windows.Controls, imported for Canvas, has types with the same names.
        /// </summary>
        System.Windows.Forms.Control Control { get; }

        MapType MapType { get; }

        string DisplayName { get; }

        string MapName { get; set; }

        int MapAttached { get; }

        int Height { get; set; }

        int Width { get; set; }

        double CurScale { get; set; }

        void Dev2Geo(int x, int y, out double lat, out double lon);

        void Geo2Dev(double lat, double lon, out int x, out int y);

        void SetGeoCenter(double lat, double lon);

        GeoFrame GetGeoFrame();

        void AddMap(string path);

        double GetMeasure(double[] dist);

        void GetMapInfo(out object typeMap, out int scale, out object paGeoFrame, out object paMetreFrame);

        string FindNearestAddress(double lat, double lon);

        int SearchAddress(string address, out double lat2, out double lon2);

        DataTable Search(string context);

        void Overview();

        int GetMapList(out string[] maplist);

        void ZoomIn();

        void ZoomOut();

        void Refresh();

        DataTable GetInfoRect(double southLat, double westLon, double northLat, double eastLon);

        void SelectObject(Int32 code, Int32 param);

        IGisObject GetObject(Int32 code);

        void GetBitmap(string fileName, double north, double west, double south, double east, int w, int h, int m);

        /// <summary>
        /// GISRoute, the shown IGISRoute, forwards to DeletePoints, AddPoint, CalculateRoute,
        /// GetRoute and the vehicle-type members below, passing its own object handle.
        /// </summary>
        IGISRoute CreateGWRoute(string mapName);

        Size ClientSize { get; }

        System.Windows.Forms.UserControl SettingsView { get; set; }

        /// <summary>
        /// Delegate types come from GIS_EventHandlers; IGisManager declares events of the same
        /// three types.
        /// </summary>
        event GIS_EventHandlers.SelfDrawEventHandler SelfDraw;
        event GIS_EventHandlers.MouseActionEventHandler MouseAction;
        event GIS_EventHandlers.MouseSelectEventHandler MouseSelect;

        DataTable GetInfo(double lat, double lon);
        Rectangle ClientRectangle { get; }

        bool ShowScrollBars { get; set; }
        GIS_MouseType MouseLeftType { get; set; }
        GIS_MouseType MouseRightType { get; set; }
        bool SupportRstCorrection { get; }

        DataTable GetAliasCodes();
        DataTable GetAliasAttributes();


        /// <summary>
        /// From here on, members take an opaque object identifying a route or map object, whose
        /// meaning is up to the control.
        /// </summary>
        double[] GetObjectMetrics(out object paLen, object obj);
        void MarkObject(object obj, int value);
        void DeletePoints(object obj);
        void AddPoint(object obj, double lat, double lon, GIS_RoutePointType pointType, string name, int index);
        int CalculateRoute(object obj);
        DataTable GetRoute(object obj);

        string GetVehicleType(object obj);
        void SetVehicleType(object obj, string vehicleType);
        List<string> GetVehicleTypes(object obj);
        void ScaleMap(List<GeoPoint> geoPoins);
        void DoResize();
        List<Point> BatchGeo2Dev(List<PointF> param);
        string GetMapName(string file);
        void SaveConfig();
        void InitMapList();
        bool IsWpfControl { get; }
    }

    /// <summary>
    /// Lets a control offer its own toolbar items and report whether it supports routing and
    /// geocoding.
    /// </summary>
    public interface IToolbarSupport
    {
        List<ToolStripItem> MapToolStripItems { get; }
        bool SupportRouting { get; }
        bool SupportGeocoding { get; }
    }


    /// <summary>
    /// Adds WPF Canvas layers for tracks, zones, vehicles, marks and a player to a map control;
    /// only the zone layer has a getter.
    /// </summary>
    public interface IWpfMapControl: IMapControl
    {
        event GIS_EventHandlers.SelfDrawWpfEventHandler WpfSelfDraw;
        void SetTrackLayer(Canvas canvas);
        void SetSecondTrackLayer(Canvas canvas);
        void SetZoneLayer(Canvas canvas);
        void SetVehicleLayer(Canvas canvas);
        void SetMarkLayer(Canvas canvas);
        void SetPlayerLayer(Canvas canvas);
        Canvas GetZoneLayer();
        void ClearUserLayers();
        void RedrawMap();
        void Shift();
        void InitMap();
        void AddTrack(object route, IWpfMapControl mapControl, bool debug);
        bool MapsExist { get; set; }
    }

    public interface IMapTool
    {
        System.Windows.Forms.ToolStripButton Button { get; set; }
        Bitmap ToolImage { get; }
    }
}
