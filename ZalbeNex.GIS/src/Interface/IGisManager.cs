/*
 * Defines the events and the manager contract that tie map controls, geozone drawing and address
 * lookup together. GIS_EventHandlers holds only delegate types; IMapControl and IGisManager
 * declare their SelfDraw, MouseAction and MouseSelect events with them, and each event carries one
 * of the argument classes here. IGisManager keeps the list of controls and the current one, with
 * an event when the current one changes, plus plugins and geozone groups, and draws zones either
 * on a GDI+ Graphics or on a WPF Canvas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Scout.SystemTables.BusinessObjects;
using System.Windows.Controls;
using ZalbeNex.GIS.Maps;

namespace ZalbeNex.GIS.Interface
{
    /// <summary>
    /// Used only to group delegate types; it holds no state.
    /// </summary>
    public class GIS_EventHandlers
    {
        #region Delegates
        public delegate void SelfDrawEventHandler(object sender, SelfDrawEventArgs e);
        public delegate void SelfDrawWpfEventHandler(object sender, SelfDrawWpfEventArgs e);
        public delegate void MouseActionEventHandler(object sender, MouseActionEventArgs e);
        public delegate void MouseSelectEventHandler(object sender, MouseSelectEventArgs e);
        #endregion
    }

    public class SelfDrawEventArgs : EventArgs
    {
        public Graphics Graphics;
        public int left;
        public int right;
        public int top;
        public int bottom;

        /// <summary>
        /// Parameters come as left, top, right, bottom, a different order from the field
        /// declarations; right is taken from the fourth argument.
        /// </summary>
        public SelfDrawEventArgs(Graphics set_graphics, int set_left, int set_top, int set_right, int set_bottom)
        {
            Graphics = set_graphics;
            left = set_left;
            right = set_right;
            top = set_top;
            bottom = set_bottom;
        }
    }

    public class MouseActionEventArgs : EventArgs
    {
        /// <summary>
        /// One GIS_MouseAction value saying which button or wheel event happened, with integer x
        /// and y.
        /// </summary>
        public GIS_MouseAction action;
        public int x;
        public int y;

        public MouseActionEventArgs(GIS_MouseAction setAction, int set_x, int set_y)
        {
            action = setAction;
            x = set_x;
            y = set_y;
        }
    }

    public class MouseSelectEventArgs : EventArgs
    {
        /// <summary>
        /// Same south, west, north, east order as IMapControl.GetInfoRect's parameters, so the four
        /// fields can be passed to it unchanged.
        /// </summary>
        public double south;
        public double west;
        public double north;
        public double east;

        /// <summary>
        /// The body assigns in a different order, but each field gets its own matching parameter.
        /// </summary>
        public MouseSelectEventArgs(double set_south, double set_west, double set_north, double set_east)
        {
            east = set_east;
            north = set_north;
            south = set_south;
            west = set_west;
        }
    }

    /// <summary>
    /// Carries no data; raising WpfSelfDraw is the whole signal.
    /// </summary>
    public class SelfDrawWpfEventArgs : EventArgs
    {
        public SelfDrawWpfEventArgs()
        {
        }
    }

    public interface IGisManagerSettings
    {
        bool UseInternalGeocoding { get; set; }
        int GeoZoneLayerOpacity { get; set; }
        bool GeoZoneLayerVisible { get; set; }
    }

    
    public interface IGisManager
    {
        bool GeoZoneEditMode { get; set; }


        event GIS_EventHandlers.SelfDrawEventHandler SelfDraw;
        event GIS_EventHandlers.MouseActionEventHandler MouseAction;
        event GIS_EventHandlers.MouseSelectEventHandler MouseSelect;

        IMapControl CurrentMapControl { get; set; }
        List<IMapControl> MapControls { get; set; }
        IGisManagerSettings Settings { get; set; }
 
        List<IGisPlugin> GisPlugins { get; }

        List<GeoZoneGroup> GeoZoneGroupCollection { get; set; }

        event EventHandler GeoZoneEditorDisposed;

        event EventHandler CurrentMapControlChanged;

        string GetPointAddress(double lat, double lon, bool searchInZones);
        string GetPointAddressbyCourse(double lat, double lon, bool searchInZones, short course, bool drive);

        MapSettings MapSettings { get; }

        void Refresh();
        /// <summary>
        /// GDI+ overload; unlike the Canvas overload it also takes a tunnel zone being added and a
        /// next point. GeoPoint is fully qualified because, inside ZalbeNex.GIS.Interface, the bare
        /// name would resolve to ZalbeNex.GIS.GeoPoint before any using directive is consulted.
        /// </summary>
        void DrawGeoZones(IList<GeoZoneGroup> geoZones, Graphics g, IMapControl mapControl, GeoZone selectedZone, GeoZone editedZone, GeoZone addedZone, GeoZone addedTunnelZone, Point nextPoint, Scout.SystemTables.BusinessObjects.GeoPoint selectedPoint);
        void DrawGeoZones(IList<GeoZoneGroup> geoZones, Canvas canvas, IWpfMapControl mapControl, GeoZone selectedZone, GeoZone editedZone, GeoZone addedZone, Scout.SystemTables.BusinessObjects.GeoPoint selectedPoint);
        void DrawGeoZone(GeoZone geoZone, Graphics g);
        void DrawGeoPoint(IMapControl mapControl, double x, double y, Graphics g);
        void SetUpdateState(bool state);
    }
}
