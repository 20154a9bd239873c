/*
 * Renders a geo zone (rectangle, ellipse or polygon) either with GDI+ onto a Graphics or as WPF
 * shapes added to a Canvas. Both paths project the zone's north-west corner to the top-left pixel
 * and its south-east corner to the bottom-right pixel. They find a geographic centre with
 * GetCenterPoint, draw the shape with a translucent fill and an outline, and then place the zone's
 * name 6 pixels above that centre. The GDI+ path stops when no centre can be found, while the WPF
 * path falls back to geographic (0,0). Polygon vertices are projected in list order by GetPoints,
 * which both paths share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Wpf.RouteTaskEditor.Drawing {
    public static class DrawGeoZoneEx {
        public static void Draw(this GeoZone zone, SolidColorBrush brushColor, int opacity, Graphics g, IMapControl gw) {
            int left, top, right, bottom;
            // Opacity is a percentage scaled to an alpha byte with integer arithmetic. For
            // example, 40 gives 40 * 255 / 100 = 102.
            var colorOpacity = opacity * 255 / 100;
            var clr = brushColor.Color;
            var brush = new SolidBrush(System.Drawing.Color.FromArgb(colorOpacity, clr.R, clr.G, clr.B));
            var pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(colorOpacity, System.Drawing.Color.Black));
            // определяем координаты геозоны на экране
            gw.Geo2Dev(zone.NorthLat, zone.WestLon, out left, out top);
            // Width and height below are right - left and bottom - top, so they depend on
            // north/west projecting above and to the left of south/east.
            gw.Geo2Dev(zone.SouthLat, zone.EastLon, out right, out bottom);
            int x, y;
            GeoPoint center = GetCenterPoint(zone);
            // Without a centre, nothing is drawn for the zone, not even the label. This happens
            // for an empty polygon or an unknown shape.
            if (center == null) {
                return;
            }
            gw.Geo2Dev(center.Lat, center.Lon, out x, out y);

            // рисуем геозону
            if (zone.Shape == GeoZoneShapeType.Rectangle) {
                g.FillRectangle(brush, left, top, right - left, bottom - top);
                g.DrawRectangle(pen, left, top, right - left, bottom - top);
            } else if (zone.Shape == GeoZoneShapeType.Ellipse) {
                g.FillEllipse(brush, left, top, right - left, bottom - top);
                g.DrawEllipse(pen, left, top, right - left, bottom - top);
            } else if (zone.Shape == GeoZoneShapeType.Polygon) {
                if (zone.GeoPoints != null) {
                    DrawPolygonZone(zone, g, gw, brush, pen);
                }
            }

            // The label is centred on the zone's projected centre, raised by 6 pixels, using the
            // shared font from DrawControlPointEx.
            DrawControlPointEx.DrawControlPointSignature(zone.Name, g, new System.Drawing.Point(x, y - 6), DrawControlPointEx.ControlPointSignatureFont);
            // The pen and brush are created in this method for each call, so they are released
            // once the shape and label are done.
            pen.Dispose();
            brush.Dispose();
        }

        private static void DrawPolygonZone(GeoZone zone, Graphics g, IMapControl gw, System.Drawing.Brush brush, System.Drawing.Pen pen) {
            // At least two vertices are needed; with fewer, nothing is filled or outlined.
            if (zone.GeoPoints != null && zone.GeoPoints.Count > 1) {
                var outerArray = GetPoints(zone.GeoPoints, gw);
                g.FillPolygon(brush, outerArray);
                g.DrawPolygon(pen, outerArray);
            }
        }

        /// <summary>
        /// Returns one device Point per vertex in the same order, which keeps the polygon's edges
        /// in the order they are stored.
        /// </summary>
        private static System.Drawing.Point[] GetPoints(IList<GeoPoint> geoPointCollection, IMapControl gw) {
            var points = new System.Drawing.Point[geoPointCollection.Count];
            for (var i = 0; i < geoPointCollection.Count; i++) {
                int x, y;
                gw.Geo2Dev(geoPointCollection[i].Lat, geoPointCollection[i].Lon, out x, out y);
                points[i].X = x;
                points[i].Y = y;
            }
            return points;
        }

        /// <summary>
        /// Gives the middle of the shape's bounding box in latitude and longitude, not a centroid.
        /// </summary>
        public static GeoPoint GetCenterPoint(GeoZone zone) {
            if (zone.Shape == GeoZoneShapeType.Rectangle || zone.Shape == GeoZoneShapeType.Ellipse) {
                return new GeoPoint {
                    Lat = (zone.SouthLat + zone.NorthLat)/2.0,
                    Lon = (zone.WestLon + zone.EastLon)/2.0
                };

            }
            if (zone.Shape == GeoZoneShapeType.Polygon) {
                // An empty polygon has no centre, so null is returned and callers must handle it.
                if (zone.GeoPoints.Count <= 0) {
                    return null;
                }
                // The min and max values start from the first vertex and widen over all vertices.
                // For example, latitudes 10, 20 and 14 give a centre latitude of (10 + 20) / 2 =
                // 15.
                double minLat = zone.GeoPoints[0].Lat, maxLat = zone.GeoPoints[0].Lat;
                double minLon = zone.GeoPoints[0].Lon, maxLon = zone.GeoPoints[0].Lon;
                foreach (var p in zone.GeoPoints) {
                    if (p.Lat < minLat) {
                        minLat = p.Lat;
                    }
                    if (p.Lat > maxLat) {
                        maxLat = p.Lat;
                    }
                    if (p.Lon < minLon) {
                        minLon = p.Lon;
                    }
                    if (p.Lon > maxLon) {
                        maxLon = p.Lon;
                    }
                }

                return new GeoPoint {
                    Lat = (minLat + maxLat)/2.0,
                    Lon = (minLon + maxLon)/2.0
                };
            }

            // Any shape other than the three known ones has no centre.
            return null;
        }

        #region drawing with WPF
        /// <summary>
        /// A bold typeface shared by every WPF label, used to measure the name's size.
        /// </summary>
        private static readonly Typeface GeoZoneSignatureTypeFace = new Typeface(new System.Windows.Media.FontFamily("GenericSansSerif"),
            FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);

        public static void DrawWpf(this GeoZone zone, int opacity, Canvas canvas, IMapControl gw) {
            int left, top, right, bottom;

            var colorOpacity = opacity * 255 / 100;
            // An ArgbColor of 0 falls back to LightGreen; any other value uses zone.Color. In both
            // cases the alpha is replaced by the scaled opacity.
            var clr = zone.ArgbColor == 0 ? Colors.LightGreen : zone.Color;
            var brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)colorOpacity, clr.R, clr.G, clr.B));
            var pen = new SolidColorBrush(Colors.DarkBlue);
            // определяем координаты геозоны на экране
            gw.Geo2Dev(zone.NorthLat, zone.WestLon, out left, out top);
            gw.Geo2Dev(zone.SouthLat, zone.EastLon, out right, out bottom);
            var coordGeoPoint = GetCenterPoint(zone);
            // Falling back to geographic (0,0) keeps the WPF path drawing the shape and label even
            // when GetCenterPoint returns null.
            if (coordGeoPoint == null) {
                coordGeoPoint = new GeoPoint
                {
                    Lat = 0,
                    Lon = 0
                };
            }
            int x, y;
            gw.Geo2Dev(coordGeoPoint.Lat, coordGeoPoint.Lon, out x, out y);

            // рисуем геозону
            if (zone.Shape == GeoZoneShapeType.Rectangle) {
                // Shapes are placed by Margin from the canvas origin. The rectangle takes the
                // absolute size, so it stays valid even if the corners project in reversed order.
                var rectangle = new System.Windows.Shapes.Rectangle
                {
                    Width = Math.Abs(right - left),
                    Height = Math.Abs(bottom - top),
                    Stroke = pen,
                    Fill = brush,
                    StrokeThickness = 1,
                    Margin = new System.Windows.Thickness(left, top, 0, 0)
                };
                // This overrides the thickness of 1 set in the initializer, so rectangles get a
                // 3-pixel outline.
                rectangle.StrokeThickness = 3;
                canvas.Children.Add(rectangle);
            }
            else if (zone.Shape == GeoZoneShapeType.Ellipse) {
                var ellipse = new Ellipse
                {
                    Width = right - left,
                    Height = bottom - top,
                    Stroke = pen,
                    Fill = brush,
                    StrokeThickness = 1,
                    Margin = new System.Windows.Thickness(left, top, 0, 0)
                };
                canvas.Children.Add(ellipse);
            }
            else if (zone.Shape == GeoZoneShapeType.Polygon) {
                if (zone.GeoPoints != null) {
                    // Polygon zones require gw to implement IWpfMapControl; otherwise this cast
                    // throws InvalidCastException.
                    DrawPolygonZone(zone, canvas, (IWpfMapControl)gw, brush, pen);
                }
            }

            DrawGeoZoneSignature(zone.Name, canvas, new System.Drawing.Point(x, y - 6), GeoZoneSignatureTypeFace);
        }
        /// <summary>
        /// innerBrush becomes the polygon's fill and brush its 1-pixel outline. Vertices are
        /// projected through the same GetPoints as the GDI+ path.
        /// </summary>
        public static void DrawPolygonZone(GeoZone zone, Canvas canvas, IWpfMapControl gw, System.Windows.Media.Brush innerBrush, System.Windows.Media.Brush brush) {
            if (zone.GeoPoints != null && zone.GeoPoints.Count > 1) {
                var outerArray = GetPoints(zone.GeoPoints, gw);
                var polygonPointCollection = new System.Windows.Media.PointCollection();
                foreach (var point in outerArray) {
                    polygonPointCollection.Add(new System.Windows.Point(point.X, point.Y));
                }
                var polygon = new System.Windows.Shapes.Polygon
                {
                    StrokeThickness = 1,
                    Stroke = brush,
                    Fill = innerBrush,
                    Points = polygonPointCollection
                };
                canvas.Children.Add(polygon);
            }
        }
        private static void DrawGeoZoneSignature(string name, Canvas canvas, System.Drawing.Point point, Typeface font)
        {
            // измерим размеры текста по типографским правилам WPF (в точках)
            var ft = new FormattedText(name, new CultureInfo("ru-ru"), System.Windows.FlowDirection.LeftToRight, font, 12, new SolidColorBrush());

            var vbrush = new VisualBrush();

            // The TextBlock is never added to the canvas; it only appears as the visual painted by
            // the VisualBrush, so its size, weight and family match the measurement above.
            var tb = new TextBlock
            {
                FontSize = 12,
                FontWeight = FontWeights.Bold,
                FontFamily = font.FontFamily,
                Background = new SolidColorBrush(Colors.Transparent),
                Foreground = new SolidColorBrush(Colors.Black)
            };
            vbrush.Visual = tb;

            var r = new System.Windows.Shapes.Rectangle
            {
                Width = ft.Width,
                Height = ft.Height
            };

            tb.Width = r.Width + 4; // рамка
            tb.Height = r.Height;
            tb.Text = name;

            r.Fill = vbrush;
            // отцентруем относительно экранной точки
            r.Margin = new System.Windows.Thickness(point.X - ft.Width / 2, point.Y, 0, 0);
            canvas.Children.Add(r);
        }
        #endregion
    }
}
