/*
 * Draws a route on a GDI+ surface by drawing each of its points in list order, so later points
 * paint over earlier ones. Nothing is drawn for a null route or a null point list.
 */
using System.Drawing;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Wpf.RouteTaskEditor.ViewModels;

namespace ZalbeNex.Wpf.RouteTaskEditor.Drawing {
    internal static class DrawRouteEx {
        public static void Draw(this RouteVm route, Graphics g, IMapControl mapControl) {
            if (route == null || route.GeoPoints == null) {
                return;
            }
            foreach (var geoPointVm in route.GeoPoints)
            {
                geoPointVm.Draw(g, mapControl);
            }
        }
    }
}
