/*
 * Draws geographic zones onto a map view, either by painting with a System.Drawing Graphics or by
 * adding WPF shapes to a Canvas. Each zone's latitude and longitude are turned into device pixels
 * through the map control's Geo2Dev, and the zone's shape type picks rectangle, ellipse, polygon
 * or tunnel drawing. The list overloads paint unselected zones first and then the selected, edited
 * and in-progress zones, so those end up on top. Every single-zone draw also adds a name label
 * centred above the zone's bounding-box centre. The static opacity percentage sets the alpha of
 * GeoZone fills and normal outlines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using GMap.NET;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Enums;
using ZalbeNex.Data;
using ZalbeNex.GIS.Common;
using ZalbeNex.GIS.Common.TunnelZoneKit;
using ZalbeNex.GIS.Interface;
using NLog;
using Brush = System.Drawing.Brush;
using Brushes = System.Drawing.Brushes;
using Color = System.Windows.Media.Color;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using EntityGeoPoint = ZalbeNex.Database.DAO.Entities.GeoPoint;
using FontFamily = System.Windows.Media.FontFamily;
using FontStyle = System.Drawing.FontStyle;
using FontStyles = System.Windows.FontStyles;
using FontWeight = System.Windows.FontWeight;
using FontWeights = System.Windows.FontWeights;
using FormattedText = System.Windows.Media.FormattedText;
using GraphicsUnit = System.Drawing.GraphicsUnit;
using Pen = System.Drawing.Pen;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using SolidBrush = System.Drawing.SolidBrush;
using TextBlock = System.Windows.Controls.TextBlock;
using Typeface = System.Windows.Media.Typeface;
using ZalbeNex.Data.MapZones;


namespace ZalbeNex.GIS.Controls
{
    using GeoPoint = Scout.SystemTables.BusinessObjects.GeoPoint;
    /// <summary>
    /// Holds no per-instance state; the static pens, brushes, fonts and opacity below are shared by
    /// every call and are never disposed here.
    /// </summary>
    public class GisRenderer
    {
        /// <summary>
        /// Drawing exceptions are logged here rather than rethrown, so one zone that fails does not
        /// abort the rest of the paint.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 10-pixel sans-serif font for zone labels on the GDI path; GraphicsUnit.Pixel keeps its
        /// size fixed in device pixels whatever the Graphics resolution.
        /// </summary>
        private static readonly Font GeoZoneSignatureFont = new Font(System.Drawing.FontFamily.GenericSansSerif, 10, FontStyle.Regular, GraphicsUnit.Pixel);

        /// <summary>
        /// WPF typeface used on the Canvas path to measure label text; the family name is passed to
        /// FontFamily as given.
        /// </summary>
        private static readonly Typeface GeoZoneSignatureTypeFace = new Typeface(new FontFamily("GenericSansSerif"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

        /// <summary>
        /// Opaque black; its RGB supplies the normal outline colour of GeoZones, and it is used as
        /// is for MapZone outlines.
        /// </summary>
        private static readonly Pen BlackPen = new Pen(System.Drawing.Color.FromArgb(255,0,0,0));
        /// <summary>
        /// Red 2-pixel outline for MapZones in Edit or Add mode; the dash style is set in the
        /// static constructor.
        /// </summary>
        private static readonly Pen EditedGeozonePen = new Pen(System.Drawing.Color.Red, 2);
        /// <summary>
        /// MapZone fill: alpha 0x96 (150 of 255) over light green, so the map stays visible beneath
        /// the zone.
        /// </summary>
        private static readonly SolidBrush RegionBrush = new SolidBrush(System.Drawing.Color.FromArgb(0x96, 0x7f, 0xff, 0x7f));
        /// <summary>
        /// Same alpha in light red, used for MapZones in Select, Edit and Add modes.
        /// </summary>
        private static readonly SolidBrush SelectedRegionBrush = new SolidBrush(System.Drawing.Color.FromArgb(0x96, 0xff, 0x7f, 0x7f));
        
        /// <summary>
        /// Opacity of GeoZone fills as a percentage: 100 gives alpha 255 and 50 gives 12750 / 100 =
        /// 127 through integer division. Values outside 0..100 give an alpha outside the byte
        /// range.
        /// </summary>
        public static int GeoZoneLayerOpacity { get; set; }

        /// <summary>
        /// Runs once before first use, setting the dash on the shared edit pen and the default
        /// opacity of 100 percent.
        /// </summary>
        static GisRenderer()
        {
            EditedGeozonePen.DashStyle = DashStyle.Dash;
            GeoZoneLayerOpacity = 100;
        }
        
        /// <summary>
        /// Paints a full GDI frame in layers: every visible zone that is neither selected nor
        /// edited, then the selected zone in Select mode unless it is deleted or being edited, then
        /// the edited zone in Edit mode only when it is also the selected one, then the vertex
        /// previews of a polygon or tunnel being added. Later steps paint over earlier ones. An
        /// edited zone that is not also the selected one is drawn by none of these steps. nextPoint
        /// is a device-pixel position used only by the tunnel preview.
        /// </summary>
        public static void DrawGeoZones(IList<GeoZoneGroup> groups, Graphics g, IMapControl mapControl, GeoZone selectedZone = null, GeoZone editedZone = null, GeoZone addedZone = null,GeoZone addedTunnelZone = null,Point nextPoint = default(Point), GeoPoint selectedPoint = null)
        {
            foreach (var group in groups)
            {
                // The list overload skips the selected and edited zones, so each is painted once,
                // on top, by the steps below.
                DrawGeoZones(group.GeoZones, g, mapControl, selectedZone, editedZone, addedZone, selectedPoint);
            }
            if (selectedZone != null && selectedZone != editedZone && !selectedZone.IsDeleted)
            {
                DrawGeoZone(selectedZone, g, mapControl, GeoZoneDrawMode.Select, null);
            }
            // selectedPoint is passed only in this step, where it gets a vertex marker.
            if (editedZone != null && selectedZone == editedZone)
            {
                DrawGeoZone(editedZone, g, mapControl, GeoZoneDrawMode.Edit, selectedPoint);
            }
            if (addedZone != null)
            {
                // A polygon under construction is shown as a dashed path with vertex markers, not
                // as a filled shape.
                DrawPolygonPoints(addedZone, g, mapControl);
            }
            if (addedTunnelZone != null)
            {
                // Same preview for a tunnel, plus a dashed segment from its last point to
                // nextPoint.
                DrawTunnelPoints(addedTunnelZone, g, mapControl, nextPoint);
            }
        }

        /// <summary>
        /// Draws one list of zones in Normal mode, skipping hidden zones and the selected and
        /// edited zones, which the caller draws afterwards. The try covers the whole loop, though
        /// DrawGeoZone already catches its own errors.
        /// </summary>
        public static void DrawGeoZones(IList<GeoZone> geoZones, Graphics g, IMapControl mapControl, GeoZone selectedZone, GeoZone editedZone,GeoZone addedZone, GeoPoint selectedPoint)
        {
            try
            {
                foreach (var geoZone in geoZones)
                {
                    if (geoZone != selectedZone && geoZone != editedZone && geoZone.Visible)
                    {
                        DrawGeoZone(geoZone, g, mapControl, GeoZoneDrawMode.Normal, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Draws one GeoZone with GDI+. Rectangles and ellipses use the bounding box from
        /// NorthLat/WestLon and SouthLat/EastLon; polygons and tunnels use GeoPoints. The pen and
        /// brush are created for this call and disposed at its end, and any exception is logged so
        /// the zone is simply left out of the frame.
        /// </summary>
        public static void DrawGeoZone(GeoZone zone, Graphics g, IMapControl gw, GeoZoneDrawMode mode, GeoPoint selectedPoint = null)
        {
            try
            {
                int left, top, right, bottom;
                // Opacity percent to alpha: 100 gives 255, 40 gives 10200 / 100 = 102.
                var transparency = (GeoZoneLayerOpacity * 255) / 100;
                // An ArgbColor of 0 is treated as unset and replaced with light green; only the
                // RGB of the stored colour is kept, as the alpha comes from the opacity.
                var zoneColor = zone.ArgbColor == 0 ? System.Drawing.Color.LightGreen : System.Drawing.Color.FromArgb(zone.ArgbColor);
                var brush = new SolidBrush(System.Drawing.Color.FromArgb(transparency, zoneColor.R, zoneColor.G, zoneColor.B));
                // The normal outline is black at the layer alpha; Select and Edit/Add replace it
                // with fixed opaque pens that ignore the opacity.
                var pen = new Pen(System.Drawing.Color.FromArgb(transparency, BlackPen.Color));
           
                if (mode == GeoZoneDrawMode.Select)
                {
                    pen = new Pen(System.Drawing.Color.DarkBlue, 3);
                }
                else if (mode == GeoZoneDrawMode.Edit || mode == GeoZoneDrawMode.Add)
                {
                    pen = new Pen(System.Drawing.Color.Red, 2) { DashStyle = DashStyle.Dash };
                }
                // The north-west corner maps to the top-left pixel and the south-east corner to
                // the bottom-right, so corners at (100,50) and (300,170) give a box 200 by 120
                // pixels.
                gw.Geo2Dev(zone.NorthLat, zone.WestLon, out left, out top);
                gw.Geo2Dev(zone.SouthLat, zone.EastLon, out right, out bottom);
                // A zone with no centre (an empty point list) takes its label position from
                // latitude 0, longitude 0.
                var centerPoint = GetCenterPoint(zone) ?? new EntityGeoPoint { Lat = 0, Lon = 0 };
                int x, y;
                var point = centerPoint;
                gw.Geo2Dev(point.Lat, point.Lon, out x, out y);
                if (zone.Shape == GeoZoneShapeType.Rectangle)
                {
                    g.FillRectangle(brush, left, top, right - left, bottom - top);
                    g.DrawRectangle(pen, left, top, right - left, bottom - top);
                }
                else if (zone.Shape == GeoZoneShapeType.Ellipse)
                {
                    g.FillEllipse(brush, left, top, right - left, bottom - top);
                    g.DrawEllipse(pen, left, top, right - left, bottom - top);
                }
                else if (zone.Shape == GeoZoneShapeType.Polygon)
                {
                    if (zone.GeoPoints != null)
                    {
                        // Polygons pick their own dashed red outline in Edit and Add modes; only
                        // Normal and Select use the pen built above.
                        if (mode == GeoZoneDrawMode.Edit)
                        {
                            DrawEditedPolygonZone(zone, g, gw, brush, selectedPoint);
                        }
                        else if (mode == GeoZoneDrawMode.Add)
                        {
                            DrawAddedPolygonZone(zone, g, gw, brush);
                        }
                        else
                        {
                            DrawPolygonZone(zone, g, gw, brush, pen);
                        }
    
                    }
                }
                else if (zone.Shape == GeoZoneShapeType.Tunnel)
                {
                    if (zone.GeoPoints != null )
                    {
                        var zl = GeoHelper.ConvertScoutZoomLevel(gw.CurScale);
                        // TunnelStageManager receives the centreline points, the map's Geo2Dev as
                        // a delegate and zone.Width, and paints the fill and outline itself.
                        var tsm = 
                            new TunnelStageManager(zone.GeoPoints,
                                                   new GeoHelper.Geo2DevHandler(gw.Geo2Dev), zone.Width);
                        tsm.DrawTunnelZone(g, brush, pen, 5, 5);
                        // In a tunnel the selected vertex gets the same 8-pixel marker as polygon
                        // vertices.
                        if(selectedPoint!=null)
                        {
                            int xSp, ySp;
                            gw.Geo2Dev(selectedPoint.Lat, selectedPoint.Lon, out xSp, out ySp);
                            DrawPolygonPoint(g, new Point(xSp, ySp));
                        }
                    }
                }

                // The label sits 6 pixels above the centre pixel; the signature method centres it
                // horizontally.
                DrawGeoZoneSignature(zone, g, new Point(x, y - 6), GeoZoneSignatureFont);
                // Disposed here because they were created for this call; the shared static pens
                // and brushes are never disposed.
                pen.Dispose();
                brush.Dispose();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Copies entity points into GMap PointLatLng values; ToList runs the conversion
        /// immediately and returns a new list.
        /// </summary>
        public static IList<PointLatLng> ToPointLatLong(IEnumerable<EntityGeoPoint> geoPoints)
        {
            return geoPoints.Select(gp => new PointLatLng {Lat = gp.Lat, Lng = gp.Lon}).ToList();
        }

        public static double GetKoeficientScale(double scale)
        {
            return 0;
        }

        /// <summary>
        /// MapZone counterpart of the GDI DrawGeoZone. It uses the shared static pen and brushes
        /// instead of per-call ones, so it ignores GeoZoneLayerOpacity and must not dispose them.
        /// Select fills with the red brush but keeps the black outline; Edit and Add also switch to
        /// the dashed red pen.
        /// </summary>
        public static void DrawGeoZone(MapZone zone, Graphics g, IMapControl gw, GeoZoneDrawMode mode, GeoPoint selectedPoint)
        {
            try
            {
                int left, top, right, bottom;
                var brush = RegionBrush;
                var pen = BlackPen;


                if (mode == GeoZoneDrawMode.Select)
                {
                    brush = SelectedRegionBrush;
                }
                else if (mode == GeoZoneDrawMode.Edit || mode == GeoZoneDrawMode.Add)
                {
                    pen = EditedGeozonePen;
                    brush = SelectedRegionBrush;
                }
                gw.Geo2Dev(zone.NorthLat, zone.WestLon, out left, out top);
                gw.Geo2Dev(zone.SouthLat, zone.EastLon, out right, out bottom);
                var centerPoint = GetCenterPoint(zone) ?? new EntityGeoPoint { Lat = 0, Lon = 0 };
                int x, y;
                var point = centerPoint;
                gw.Geo2Dev(point.Lat, point.Lon, out x, out y);

                if (zone.ShapeType == MapZoneShapeType.Rectangle)
                {
                    g.FillRectangle(brush, left, top, right - left, bottom - top);
                    g.DrawRectangle(pen, left, top, right - left, bottom - top);
                }
                else if (zone.ShapeType == MapZoneShapeType.Ellipse)
                {
                    g.FillEllipse(brush, left, top, right - left, bottom - top);
                    g.DrawEllipse(pen, left, top, right - left, bottom - top);
                }
                else if (zone.ShapeType == MapZoneShapeType.Polygon)
                {
                    if (zone.Polygon != null)
                    {
                        if (mode == GeoZoneDrawMode.Edit)
                        {
                            DrawEditedPolygonZone(zone, g, gw, brush, selectedPoint);
                        }
                        else if (mode == GeoZoneDrawMode.Add)
                        {
                            DrawAddedPolygonZone(zone, g, gw, brush);
                        }
                        else
                        {
                            DrawPolygonZone(zone, g, gw, brush, pen);
                        }

                    }
                }
                else if (zone.ShapeType == MapZoneShapeType.Tunnel)
                {
                    // A tunnel MapZone is drawn only in Select mode; in other modes only its label
                    // is drawn, placed from latitude 0, longitude 0 because GetCenterPoint returns
                    // null for tunnels.
                    if (zone.Tunnel != null && mode == GeoZoneDrawMode.Select)
                    {
                        DrawTunnelZone(zone, g, gw, brush, pen);
                    }
                }

                DrawGeoZoneSignature(zone, g, new Point(x, y - 6), GeoZoneSignatureFont);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the label anchor: the midpoint of the bounding box, not the polygon centroid.
        /// For points at latitudes 10, 20 and 14 the result latitude is (10 + 20) / 2 = 15. Polygon
        /// and tunnel zones need a non-null GeoPoints; an empty list, or any other shape, returns
        /// null.
        /// </summary>
        public static EntityGeoPoint GetCenterPoint(GeoZone zone)
        {
            if (zone.Shape == GeoZoneShapeType.Rectangle || zone.Shape == GeoZoneShapeType.Ellipse )
            {
                return new EntityGeoPoint { Lat = (zone.SouthLat + zone.NorthLat) / 2, Lon = (zone.WestLon + zone.EastLon) / 2 };
            }
            else if (zone.Shape == GeoZoneShapeType.Polygon || zone.Shape == GeoZoneShapeType.Tunnel)
            {
                if (zone.GeoPoints.Count <= 0)
                    return null;

                double minLat = zone.GeoPoints[0].Lat;
                double maxLat = zone.GeoPoints[0].Lat;
                double minLon = zone.GeoPoints[0].Lon;
                double maxLon = zone.GeoPoints[0].Lon;

                // The first point seeds the extremes, so comparing it again with itself changes
                // nothing.
                foreach (var geoPoint in zone.GeoPoints)
                {
                    if (geoPoint.Lat < minLat) minLat = geoPoint.Lat;
                    if (geoPoint.Lat > maxLat) maxLat = geoPoint.Lat;
                    if (geoPoint.Lon < minLon) minLon = geoPoint.Lon;
                    if (geoPoint.Lon > maxLon) maxLon = geoPoint.Lon;
                }

                return new EntityGeoPoint { Lat = (minLat+ maxLat) / 2, Lon = (minLon+ maxLon) / 2 };
            }

            return null;
        }

        /// <summary>
        /// Same bounding-box midpoint for MapZone, read from Polygon.Coordinates, which must be
        /// non-null for polygon zones. Tunnel and other shapes return null, as does an empty
        /// coordinate list.
        /// </summary>
        public static EntityGeoPoint GetCenterPoint(MapZone zone)
        {
            if (zone.ShapeType == MapZoneShapeType.Rectangle || zone.ShapeType == MapZoneShapeType.Ellipse)
            {
                return new EntityGeoPoint { Lat = (zone.SouthLat + zone.NorthLat) / 2, Lon = (zone.WestLon + zone.EastLon) / 2 };
            }
            else if (zone.ShapeType == MapZoneShapeType.Polygon)
            {
                if (zone.Polygon.Coordinates.Count <= 0)
                    return null;

                var minLat = zone.Polygon.Coordinates[0].Lat;
                var maxLat = zone.Polygon.Coordinates[0].Lat;
                var minLon = zone.Polygon.Coordinates[0].Lon;
                var maxLon = zone.Polygon.Coordinates[0].Lon;

                foreach (var geoPoint in zone.Polygon.Coordinates)
                {
                    if (geoPoint.Lat < minLat) minLat = geoPoint.Lat;
                    if (geoPoint.Lat > maxLat) maxLat = geoPoint.Lat;
                    if (geoPoint.Lon < minLon) minLon = geoPoint.Lon;
                    if (geoPoint.Lon > maxLon) maxLon = geoPoint.Lon;
                }

                return new EntityGeoPoint { Lat = (minLat + maxLat) / 2, Lon = (minLon + maxLon) / 2 };
            }

            return null;
        }


        /// <summary>
        /// Draws the zone name centred on point.X with a one-pixel WhiteSmoke halo, so the black
        /// text stays readable over any fill or map background. The name is measured on every call
        /// and the size is stored on the zone as SignatureSize. The rendering hint is switched to
        /// ClearType and afterwards set to SystemDefault, not back to the value it had before.
        /// </summary>
        private static void DrawGeoZoneSignature(GeoZone geoZone, Graphics g, Point point, Font font)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            var str = geoZone.Name;
                // Measured even for an empty name, so SignatureSize is refreshed before the length
                // check.
                geoZone.SignatureSize = g.MeasureString(str, font);
            var size = geoZone.SignatureSize;
            if (str.Length > 0)
            {
                // Shifts left by half the width; the cast binds before the division, so a width of
                // 41.7 gives 41 / 2 = 20 pixels.
                point.X = point.X - (int)size.Width / 2;

                var r = new RectangleF(new PointF(point.X, point.Y), new System.Drawing.SizeF(size.Width, size.Height));
                var b = Brushes.WhiteSmoke;

                // The four halo copies land at (-1,-1), (-1,+1), (+1,+1) and (+1,-1) relative to
                // the start position.
                r.Offset(-1, -1);
                g.DrawString(str, font, b, r);
                r.Offset(0, 2);
                g.DrawString(str, font, b, r);
                r.Offset(2, 0);
                g.DrawString(str, font, b, r);
                r.Offset(0, -2);
                g.DrawString(str, font, b, r);
                // Returns r to its start position for the black text drawn over the halo.
                r.Offset(-1, 1);

                g.DrawString(str, font, Brushes.Black, r);
            }
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
        }

        /// <summary>
        /// MapZone label drawn the same way, except the size is measured only while SignatureSize
        /// is empty and the stored value is reused afterwards.
        /// </summary>
        private static void DrawGeoZoneSignature(MapZone geoZone, Graphics g, Point point, Font font)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            var str = geoZone.Name;
            if (geoZone.SignatureSize.IsEmpty)
                geoZone.SignatureSize = g.MeasureString(str, font);
            var size = geoZone.SignatureSize;
            if (str.Length > 0)
            {
                point.X = point.X - (int)size.Width / 2;

                var r = new RectangleF(new PointF(point.X, point.Y), new System.Drawing.SizeF(size.Width, size.Height));
                var b = Brushes.WhiteSmoke;

                r.Offset(-1, -1);
                g.DrawString(str, font, b, r);
                r.Offset(0, 2);
                g.DrawString(str, font, b, r);
                r.Offset(2, 0);
                g.DrawString(str, font, b, r);
                r.Offset(0, -2);
                g.DrawString(str, font, b, r);
                r.Offset(-1, 1);

                g.DrawString(str, font, Brushes.Black, r);
            }
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
        }

        /// <summary>
        /// Needs at least two points; TunnelStageManager gets the map's Geo2Dev as a method-group
        /// delegate along with the zone width.
        /// </summary>
        public static void DrawTunnelZone(GeoZone zone, Graphics g, IMapControl gw, Brush brush, Pen pen)
        {
            if (zone.GeoPoints != null && zone.GeoPoints.Count > 1)
            {
                var tsm = new TunnelStageManager(zone.GeoPoints, gw.Geo2Dev,zone.Width);
                tsm.DrawTunnelZone(g, brush, pen, 5, 5);
            }
        }


        /// <summary>
        /// Copies the MapZone tunnel coordinates into new GeoPoint objects because
        /// TunnelStageManager takes GeoPoints. zone.Tunnel itself must be non-null; the MapZone
        /// DrawGeoZone checks it before calling.
        /// </summary>
        public static void DrawTunnelZone(MapZone zone, Graphics g, IMapControl gw, Brush brush, Pen pen)
        {
            if (zone.Tunnel.Coordinates != null && zone.Tunnel.Coordinates.Count > 1)
            {           
                var tunnel = new List<GeoPoint>(zone.Tunnel.Coordinates.Select(coord => new GeoPoint { Lon = coord.Lon, Lat = coord.Lat }));
                var tsm = new TunnelStageManager(tunnel, gw.Geo2Dev, zone.Tunnel.Width);
                tsm.DrawTunnelZone(g, brush, pen, 5, 5);
            }
        }

        /// <summary>
        /// Fills and then outlines, so the outline stays visible over the fill. Fewer than two
        /// points draws nothing.
        /// </summary>
        public static void DrawPolygonZone(GeoZone zone, Graphics g, IMapControl gw, Brush brush, Pen pen)
        {
            if (zone.GeoPoints != null && zone.GeoPoints.Count > 1)
            {
                var points = GetPoints(zone.GeoPoints, gw);
                g.FillPolygon(brush, points);
                g.DrawPolygon(pen, points);
            }
        }

        /// <summary>
        /// Projects GeoPoints to device pixels by wrapping them as PointLatLng and passing the
        /// map's Geo2Dev to GeoHelper.
        /// </summary>
        private static Point[] GetPoints(IEnumerable<GeoPoint> geoPoints, IMapControl gw)
        {
            var points = geoPoints.Select(p => new PointLatLng { Lat = p.Lat, Lng = p.Lon });
            return GeoHelper.GetPoints(points, gw.Geo2Dev).ToArray();
        }

        /// <summary>
        /// Polygon.Coordinates must be non-null once Polygon is set.
        /// </summary>
        public static void DrawPolygonZone(MapZone zone, Graphics g, IMapControl gw, Brush brush, Pen pen)
        {
            if (zone.Polygon != null && zone.Polygon.Coordinates.Count > 1)
            {
                var points = GetPoints(zone.Polygon.Coordinates, gw);
                g.FillPolygon(brush, points);
                g.DrawPolygon(pen, points);
            }
        }

        /// <summary>
        /// Edit-mode polygon: the caller's fill with a dashed red 2-pixel outline, plus an 8-pixel
        /// marker on selectedPoint when one is given. The pen belongs to the using block; the brush
        /// stays with the caller.
        /// </summary>
        public static void DrawEditedPolygonZone(GeoZone zone, Graphics g, IMapControl gw, Brush brush, GeoPoint selectedPoint)
        {
            if (zone.GeoPoints != null && zone.GeoPoints.Count > 1)
            {
                var points = GetPoints(zone.GeoPoints, gw);                
                using (var pen = new Pen(System.Drawing.Color.Red, 2) {DashStyle = DashStyle.Dash})
                {
                    g.FillPolygon(brush, points);
                    g.DrawPolygon(pen, points);
                    if (selectedPoint != null)
                    {
                        int xSp, ySp;
                        gw.Geo2Dev(selectedPoint.Lat, selectedPoint.Lon, out xSp, out ySp);
                        DrawPolygonPoint(g, new Point(xSp, ySp));
                    }
                }
            }
        }

        /// <summary>
        /// Polygon is not null-checked here; the MapZone DrawGeoZone checks it before calling.
        /// </summary>
        public static void DrawEditedPolygonZone(MapZone zone, Graphics g, IMapControl gw, Brush brush, GeoPoint selectedPoint)
        {
            if (zone.Polygon.Coordinates.Count > 1)
            {
                var points = GetPoints(zone.Polygon.Coordinates, gw);
                using (var pen = new Pen(System.Drawing.Color.Red, 2) { DashStyle = DashStyle.Dash })
                {
                    g.FillPolygon(brush, points);
                    g.DrawPolygon(pen, points);
                    if (selectedPoint != null)
                    {
                        int xSp, ySp;
                        gw.Geo2Dev(selectedPoint.Lat, selectedPoint.Lon, out xSp, out ySp);
                        DrawPolygonPoint(g, new Point(xSp, ySp));
                    }
                }
            }
        }

        /// <summary>
        /// Add-mode polygon: same fill and dashed outline as the edit style but with no vertex
        /// marker.
        /// </summary>
        public static void DrawAddedPolygonZone(GeoZone zone, Graphics g, IMapControl gw, Brush brush)
        {
            if (zone.GeoPoints != null && zone.GeoPoints.Count > 1)
            {
                var points = GetPoints(zone.GeoPoints, gw);
                using (var pen = new Pen(System.Drawing.Color.Red, 2) { DashStyle = DashStyle.Dash })
                {
                    g.FillPolygon(brush, points);
                    g.DrawPolygon(pen, points);
                }
            }
        }

        public static void DrawAddedPolygonZone(MapZone zone, Graphics g, IMapControl gw, Brush brush)
        {
            if (zone.Polygon != null && zone.Polygon.Coordinates.Count > 1)
            {
                var points = GetPoints(zone.Polygon.Coordinates, gw);
                using (var pen = new Pen(System.Drawing.Color.Red, 2) { DashStyle = DashStyle.Dash })
                {
                    g.FillPolygon(brush, points);
                    g.DrawPolygon(pen, points);
                }
            }
        }

        /// <summary>
        /// Shows a polygon under construction as an open dashed path through its vertices with a
        /// marker on each. DrawCurve with tension 0 draws straight segments, and the path does not
        /// return to the first point. Smoothing is set to antialiasing for the drawing and restored
        /// to the caller's setting afterwards.
        /// </summary>
        public static void DrawPolygonPoints(GeoZone zone, Graphics g, IMapControl gw)
        {
            if (zone.GeoPoints != null)
            {
                var smoothingMode = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                var points = GetPoints(zone.GeoPoints, gw);
                if (points.Length > 1)
                {
                    using (var pen = new Pen(System.Drawing.Color.Red, 2) { DashStyle = DashStyle.Dash })
                    {
                        g.DrawCurve(pen, points, 0);
                    }
                }
                // A single vertex still gets its marker even though no line is drawn.
                foreach (var p in points)
                {
                    DrawPolygonPoint(g, p);
                }

                g.SmoothingMode = smoothingMode;
            }   
        }

        /// <summary>
        /// Tunnel under construction: a dashed straight path through the placed centreline points,
        /// a square marker on each, and a dashed line from the last point to nextPoint, a
        /// device-pixel position from the caller. With no points, only the smoothing mode is
        /// touched.
        /// </summary>
        public static void DrawTunnelPoints(GeoZone zone, Graphics g, IMapControl gw, Point nextPoint)
        {
            if (zone.GeoPoints != null)
            {
                var smoothingMode = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                var points = GetPoints(zone.GeoPoints, gw);
                var pen = new Pen(System.Drawing.Color.Red, 2) {DashStyle = DashStyle.Dash};
                if (points.Length > 1)
                {
                    g.DrawCurve(pen, points, 0);
                }
                foreach (var p in points)
                {
                    DrawTunnelPoint(g, p);
                }
               
                // The line to nextPoint is drawn only once at least one point exists.
                if (points.Length > 0)
                {
                    g.DrawLine(pen, points[points.Length - 1], nextPoint);
                }
                g.SmoothingMode = smoothingMode;
                pen.Dispose();
            }   
        }

        /// <summary>
        /// 8-by-8 square centred on p: the corner is 4 pixels up and left, so p = (100,60) gives a
        /// box from (96,56) to (104,64).
        /// </summary>
        private static void DrawTunnelPoint(Graphics g, Point p)
        {
            var r = new Rectangle(p.X - 4, p.Y - 4, 8, 8);
            g.FillRectangle(Brushes.Tomato, r);
            g.DrawRectangle(Pens.Black, r);
        }

        /// <summary>
        /// WPF version of the vertex preview: adds a dashed red Polyline and one 8-pixel Tomato
        /// square per vertex to the canvas. Each call appends new elements; nothing here removes
        /// earlier ones.
        /// </summary>
        public static void DrawPolygonPoints(GeoZone zone, Canvas canvas, IWpfMapControl gw)
        {
            if (zone.GeoPoints != null)
            {
                var points = GetPoints(zone.GeoPoints, gw);
                if (points.Length > 1)
                {
                    var pointCollection = new PointCollection();
                    for (var i = 0; i < points.Length; i++)
                    {
                        pointCollection.Add(new System.Windows.Point(points[i].X, points[i].Y));
                    }
                    // Dash array values are in units of stroke thickness, so {2} with thickness 2
                    // gives 4-pixel dashes and 4-pixel gaps.
                    var polyline = new System.Windows.Shapes.Polyline()
                    {
                        StrokeDashArray = new DoubleCollection { 2 },
                        StrokeDashCap = PenLineCap.Square,
                        StrokeDashOffset = 0,
                        Stroke = System.Windows.Media.Brushes.Red,
                        StrokeThickness = 2,
                        Points = pointCollection
                    };
                    canvas.Children.Add(polyline);
                }
                foreach (var p in points)
                {
                    // With no Canvas.Left or Canvas.Top set, the Margin alone places the square's
                    // top-left corner 4 pixels up and left of the vertex.
                    var marker = new System.Windows.Shapes.Rectangle()
                    {
                        Width = 8,
                        Height = 8,
                        Stroke = System.Windows.Media.Brushes.Black,
                        StrokeThickness = 1,
                        Fill = System.Windows.Media.Brushes.Tomato,
                        Margin = new Thickness(p.X - 4, p.Y - 4, 0, 0)
                    };
                    canvas.Children.Add(marker);
                }
            }
        }

        /// <summary>
        /// Projects LatLon coordinates one by one; assigning through points[i] updates the array
        /// element in place because array elements are variables, not copies of the Point struct.
        /// </summary>
        static Point[] GetPoints(IList<LatLon> geoPointCollection, IMapControl gw)
        {
            var points = new Point[geoPointCollection.Count];
            for (var i = 0; i < geoPointCollection.Count;i++ )
            {
                int x, y;
                gw.Geo2Dev(geoPointCollection[i].Lat, geoPointCollection[i].Lon, out x, out y);
                points[i].X = x;
                points[i].Y = y;
            }
            return points;
        }

        /// <summary>
        /// Vertex marker: the same 8-pixel Tomato square with a black border as the tunnel marker.
        /// </summary>
        public static void DrawPolygonPoint(Graphics g, Point p)
        {
            var r = new Rectangle(p.X - 4, p.Y - 4, 8, 8);
            g.FillRectangle(Brushes.Tomato, r);
            g.DrawRectangle(Pens.Black, r);          
        }

        /// <summary>
        /// WPF counterpart of the GDI DrawGeoZone: adds shapes to the canvas and returns the same
        /// canvas. The zone colour fills each shape and innerBrush strokes its outline. There is no
        /// try block here, and tunnel zones get only a label. Polygon modes cast gw to
        /// IWpfMapControl, so gw must implement it or the cast throws.
        /// </summary>
        public static Canvas DrawGeoZone(GeoZone zone, Canvas canvas, IMapControl gw, GeoZoneDrawMode mode, GeoPoint selectedPoint)
        {
            int left, top, right, bottom;
            // The cast to byte keeps alpha in 0..255 only while GeoZoneLayerOpacity stays within
            // 0..100.
            var transparency = (GeoZoneLayerOpacity * 255) / 100;
            // The colour comes from the zone's Color property, while an ArgbColor of 0 still
            // selects light green.
            var zoneColor = zone.ArgbColor == 0 ? Colors.LightGreen : zone.Color;
            var brush = new SolidColorBrush(Color.FromArgb((byte)transparency, zoneColor.R, zoneColor.G, zoneColor.B));
            var innerBrush = new SolidColorBrush(Color.FromArgb((byte)transparency, Colors.Black.R, Colors.Black.G, Colors.Black.B));


            if (mode == GeoZoneDrawMode.Select)
            {
                innerBrush = new SolidColorBrush(Colors.DarkBlue);
            }
            else if (mode == GeoZoneDrawMode.Edit || mode == GeoZoneDrawMode.Add)
            {
                innerBrush = new SolidColorBrush(Colors.Red);
            }
            gw.Geo2Dev(zone.NorthLat, zone.WestLon, out left, out top);
            gw.Geo2Dev(zone.SouthLat, zone.EastLon, out right, out bottom);
            var centerPoint = GetCenterPoint(zone) ?? new EntityGeoPoint { Lat = 0, Lon = 0 };
            int x, y;
            var point = centerPoint;
            gw.Geo2Dev(point.Lat, point.Lon, out x, out y);
            if (zone.Shape == GeoZoneShapeType.Rectangle)
            {
                // Math.Abs keeps the size non-negative even if the projected corners come out
                // swapped.
                var rect = new System.Windows.Shapes.Rectangle
                {
                    Width = Math.Abs(right - left),
                    Height = Math.Abs(bottom - top),
                    Stroke = innerBrush,
                    Fill = brush,
                    StrokeThickness = 1,
                    Margin = new Thickness(left, top, 0, 0)
                };
                // Selected zones get a 3-pixel outline, matching the width of the GDI Select pen.
                if(mode == GeoZoneDrawMode.Select)
                {
                    rect.StrokeThickness = 3;
                }
                canvas.Children.Add(rect);
            }
            else if (zone.Shape == GeoZoneShapeType.Ellipse)
            {
                var ellipse = new Ellipse
                {
                    Width = right - left,
                    Height = bottom - top,
                    Stroke = innerBrush,
                    Fill = brush,
                    StrokeThickness = 1,
                    Margin = new Thickness(left, top, 0, 0)
                };
                if (mode == GeoZoneDrawMode.Select)
                {
                    ellipse.StrokeThickness = 3;
                }
                canvas.Children.Add(ellipse);
            }
            else if (zone.Shape == GeoZoneShapeType.Polygon)
            {
                if (zone.GeoPoints != null)
                {
                    if (mode == GeoZoneDrawMode.Edit)
                    {
                        DrawEditedPolygonZone(zone, canvas, (IWpfMapControl)gw, brush, selectedPoint);
                    }
                    else if (mode == GeoZoneDrawMode.Add)
                    {
                        DrawAddedPolygonZone(zone, canvas, (IWpfMapControl)gw, brush);
                    }
                    else
                    {
                        DrawPolygonZone(zone, canvas, (IWpfMapControl)gw, brush, innerBrush);
                    }
                }
            }

            // The label is centred horizontally on the centre pixel, 6 pixels above it.
            DrawGeoZoneSignature(zone, canvas, new Point(x, y - 6), GeoZoneSignatureTypeFace);
            return canvas;
        }

        /// <summary>
        /// Adds a filled polygon with a red dashed outline; the dash array {5, 2} times thickness 2
        /// gives 10-pixel dashes and 4-pixel gaps. Fewer than two vertices adds nothing.
        /// </summary>
        public static void DrawAddedPolygonZone(GeoZone zone, Canvas canvas, IWpfMapControl gw, System.Windows.Media.Brush brush)
        {
            if (zone.GeoPoints != null && zone.GeoPoints.Count > 1)
            { 
                var points = GetPoints(zone.GeoPoints, gw);
                var pointCollection = new PointCollection();
                for (var i = 0; i < points.Length; i++)
                {
                    pointCollection.Add(new System.Windows.Point(points[i].X, points[i].Y));
                }
                var polygone = new System.Windows.Shapes.Polygon()
                {
                    StrokeThickness = 2,
                    Stroke = System.Windows.Media.Brushes.Red,
                    StrokeDashArray = { 5, 2 },
                    Fill = brush,
                    Points = pointCollection
                };
                canvas.Children.Add(polygone);
            }
        }

        /// <summary>
        /// Same polygon as the add style, plus an 8-pixel Tomato marker centred on selectedPoint
        /// when one is given.
        /// </summary>
        public static void DrawEditedPolygonZone(GeoZone zone, Canvas canvas, IWpfMapControl gw, System.Windows.Media.Brush brush, GeoPoint selectedPoint)
        {
            if (zone.GeoPoints != null && zone.GeoPoints.Count > 1)
            {
                var points = GetPoints(zone.GeoPoints, gw);
                var pointCollection = new PointCollection();
                for (var i = 0; i < points.Length; i++)
                {
                    pointCollection.Add(new System.Windows.Point(points[i].X, points[i].Y));
                }
                var polygone = new System.Windows.Shapes.Polygon()
                {
                    StrokeThickness = 2,
                    Stroke = System.Windows.Media.Brushes.Red,
                    StrokeDashArray = { 5, 2 },
                    Fill = brush,
                    Points = pointCollection
                };
                canvas.Children.Add(polygone);

                int x, y;
                if (selectedPoint != null)
                {
                    gw.Geo2Dev(selectedPoint.Lat, selectedPoint.Lon, out x, out y);
                    var selp = new System.Windows.Shapes.Rectangle()
                    {
                        Height = 8,
                        Width = 8,
                        Fill = System.Windows.Media.Brushes.Tomato,
                        Stroke = System.Windows.Media.Brushes.Black,                        
                        Margin = new Thickness(x - 4, y - 4, 0, 0)
                    };
                    canvas.Children.Add(selp);
                }
            }
            
        }

        /// <summary>
        /// Normal-mode polygon on the canvas. The fourth argument fills the shape and the fifth
        /// strokes its 1-pixel outline; DrawGeoZone passes the zone colour as the fill and its
        /// outline brush as the stroke.
        /// </summary>
        public static void DrawPolygonZone(GeoZone zone, Canvas canvas, IWpfMapControl gw, System.Windows.Media.Brush innerBrush, System.Windows.Media.Brush brush)
        {
            if (zone.GeoPoints != null && zone.GeoPoints.Count > 1)
            {
                var points = GetPoints(zone.GeoPoints, gw);
                var pointCollection = new PointCollection();
                for (var i = 0; i < points.Length; i++)
                {
                    pointCollection.Add(new System.Windows.Point(points[i].X, points[i].Y));
                }
                var polygone = new System.Windows.Shapes.Polygon()
                { 
                    StrokeThickness = 1,
                    Stroke = brush,
                    Fill = innerBrush,
                    Points = pointCollection
                };
                canvas.Children.Add(polygone);                
            }
        }

        /// <summary>
        /// Canvas version of the per-list loop: Normal mode for visible zones that are neither
        /// selected nor edited, with errors logged.
        /// </summary>
        public static void DrawGeoZones(IList<GeoZone> geoZones, Canvas canvas, IMapControl mapControl, GeoZone selectedZone, GeoZone editedZone, GeoZone addedZone, GeoPoint selectedPoint)
        {
            try
            {
                foreach (var geoZone in geoZones)
                {
                    if (geoZone != selectedZone && geoZone != editedZone && geoZone.Visible)
                    {
                        DrawGeoZone(geoZone, canvas, mapControl, GeoZoneDrawMode.Normal, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Layers the canvas like the GDI version: normal zones, then the selected zone, then the
        /// edited zone only when it is also the selected one, then the vertices of a zone being
        /// added. This version does not check IsDeleted on the selected zone and has no tunnel
        /// preview.
        /// </summary>
        public static void DrawGeoZones(IList<GeoZoneGroup> groups, Canvas canvas, IWpfMapControl mapControl, GeoZone selectedZone, GeoZone editedZone, GeoZone addedZone, GeoPoint selectedPoint)
        {
            foreach (var group in groups)
            {
                DrawGeoZones(group.GeoZones, canvas, mapControl, selectedZone, editedZone, addedZone, selectedPoint);
            }
            if (selectedZone != null && selectedZone != editedZone)
            {
                DrawGeoZone(selectedZone, canvas, mapControl, GeoZoneDrawMode.Select, null);
            }
            if (editedZone != null && selectedZone == editedZone)
            {
                DrawGeoZone(editedZone, canvas, mapControl, GeoZoneDrawMode.Edit, selectedPoint);
            }
            if (addedZone != null)
            {
                DrawPolygonPoints(addedZone, canvas, mapControl);
            }           
        }

        /// <summary>
        /// Renders the name as a Rectangle filled by a VisualBrush over a TextBlock. The rectangle
        /// is sized from FormattedText at size 10 in the given typeface and centred horizontally on
        /// point.X. The TextBlock is never added to the canvas; it exists only as the brush's
        /// visual.
        /// </summary>
        private static void DrawGeoZoneSignature(GeoZone geoZone, Canvas canvas, Point point, System.Windows.Media.Typeface font)
        {
            var formattedText = new FormattedText(geoZone.Name, new System.Globalization.CultureInfo("ru-ru"),System.Windows.FlowDirection.LeftToRight, font, 10, new SolidColorBrush());
            var fillBrush = new VisualBrush();
            var text = new TextBlock()
                           {
                               FontSize = 10,                               
                               FontWeight = FontWeights.DemiBold,
                               FontFamily = font.FontFamily,
                               Background = new SolidColorBrush(Colors.Transparent),
                               Foreground = new SolidColorBrush(Colors.Black)
                           };

            fillBrush.Visual = text;
            var rect = new System.Windows.Shapes.Rectangle { Width = formattedText.Width, Height = formattedText.Height};
            // Gives the TextBlock four extra units of width; the brush then stretches the visual
            // to fill the rectangle.
            text.Width = rect.Width + 4;
            text.Height = rect.Height;
            text.Text = geoZone.Name;
            rect.Fill = fillBrush;
            rect.Margin = new Thickness(point.X - formattedText.Width / 2, point.Y, 0, 0);
            canvas.Children.Add(rect);
        }
    }
}
